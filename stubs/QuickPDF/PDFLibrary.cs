// Stands in for the native Quick PDF Library wrapper class QuickPDFDLL.PDFLibrary that Lanrolin reaches through Statics.QPDF.
// One process-wide engine holding any number of documents, one of them selected; every member works on the selected
// document (and its selected page). Return codes follow the library: 0 means failure, IDs are never 0.
// This part: documents, files, file lists, errors. PDF work is done by PDFsharp; text positions by PdfPig; a loaded
// document's encryption is written again by qpdf (Debian's qpdf), which PDFsharp can't do without the owner password.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace QuickPDFDLL
{
    public partial class PDFLibrary
    {
        private readonly List<QDocument> documents = new List<QDocument>();
        private readonly Dictionary<string, List<string>> fileLists = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        private QDocument selected;
        private int lastError;
        private int nextDocumentId;
        private string tempPath = Path.GetTempPath();

        // Error codes LastErrorCode reports (set by the call that failed, cleared by one that loads).
        private const int ErrorNone = 0;
        private const int ErrorFileNotFound = 1;
        private const int ErrorNotPdf = 2;
        private const int ErrorPassword = 3;
        private const int ErrorWrite = 4;
        private const int ErrorBadArgument = 5;

        public PDFLibrary()
        {
        }

        /// <summary>The selected document; a blank one-page document exists whenever none is loaded.</summary>
        private QDocument Doc
        {
            get
            {
                if (selected == null)
                {
                    selected = documents.LastOrDefault() ?? AddDocument(NewBlankPdf());
                }
                return selected;
            }
        }

        private static PdfDocument NewBlankPdf()
        {
            var pdf = Pdfs.New();
            var page = pdf.AddPage();
            page.MediaBox = new PdfRectangle(new PdfSharp.Drawing.XPoint(0, 0), new PdfSharp.Drawing.XPoint(612, 792));
            return pdf;
        }

        private QDocument AddDocument(PdfDocument pdf)
        {
            var d = new QDocument(++nextDocumentId, pdf);
            documents.Add(d);
            return d;
        }

        private QDocument Find(int id) => documents.FirstOrDefault(d => d.Id == id);

        /// <summary>Paths written for Windows (C:\x\y) are tried with '/' where the file system uses '/'.</summary>
        private static string LocalPath(string path, bool forWriting = false)
        {
            if (string.IsNullOrEmpty(path) || Path.DirectorySeparatorChar == '\\' || path.IndexOf('\\') < 0)
            {
                return path;
            }
            var alt = path.Replace('\\', '/');
            if (forWriting)
            {
                var dir = Path.GetDirectoryName(path);
                return !string.IsNullOrEmpty(dir) && Directory.Exists(dir) ? path : alt;
            }
            return File.Exists(path) ? path : alt;
        }

        /// <summary>Opens PDF bytes for changing; a document that may not be changed without its owner password is rebuilt page by page.</summary>
        private static PdfDocument OpenPdf(byte[] data, string password, out bool encrypted)
        {
            try
            {
                var pdf = Pdfs.Open(new MemoryStream(data), password ?? "", PdfDocumentOpenMode.Modify);
                encrypted = pdf.SecurityHandler.Elements.ContainsKey("/Filter");
                return pdf;
            }
            catch (Exception modifyError)
            {
                PdfDocument source;
                try
                {
                    source = Pdfs.Open(new MemoryStream(data), password ?? "", PdfDocumentOpenMode.Import);
                }
                catch (Exception)
                {
                    throw modifyError;
                }
                encrypted = source.SecurityHandler.Elements.ContainsKey("/Filter");
                var copy = Pdfs.New();
                foreach (var page in source.Pages)
                {
                    copy.AddPage(page);
                }
                return copy;
            }
        }

        private static int ErrorFor(Exception ex)
        {
            return ex.Message.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0 ? ErrorPassword : ErrorNotPdf;
        }

        public int LoadFromFile(string FileName, string Password)
        {
            var path = LocalPath(FileName);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                lastError = ErrorFileNotFound;
                return 0;
            }
            try
            {
                var data = File.ReadAllBytes(path);
                var pdf = OpenPdf(data, Password, out bool encrypted);
                if (pdf.PageCount == 0)
                {
                    lastError = ErrorNotPdf;
                    return 0;
                }
                selected = AddDocument(pdf);
                if (encrypted)
                {
                    // The library keeps a loaded document's security when it saves it again.
                    selected.EncryptedSource = data;
                    selected.SourcePassword = Password ?? "";
                }
                lastError = ErrorNone;
                return 1;
            }
            catch (Exception ex)
            {
                lastError = ErrorFor(ex);
                return 0;
            }
        }

        public int SaveToFile(string FileName)
        {
            try
            {
                var d = Doc;
                var data = d.EncryptedSource == null ? d.GetBytes() : CopyEncryption(d.GetBytes(), d.EncryptedSource, d.SourcePassword);
                File.WriteAllBytes(LocalPath(FileName, true), data);
                return 1;
            }
            catch (Exception)
            {
                lastError = ErrorWrite;
                return 0;
            }
        }

        /// <summary>
        /// The PDF bytes encrypted as the encrypted file was: its passwords, permissions and key, so both its passwords
        /// still open it. qpdf copies them, given a password that opens that file.
        /// </summary>
        private byte[] CopyEncryption(byte[] data, byte[] encryptedFile, string password)
        {
            var name = Path.Combine(tempPath, "qpdf" + Guid.NewGuid().ToString("N"));
            try
            {
                File.WriteAllBytes(name + ".enc", encryptedFile);
                File.WriteAllBytes(name + ".in", data);
                // One argument a line, so passwords and paths need no quoting.
                File.WriteAllLines(name + ".args", new[] { "--copy-encryption=" + name + ".enc", "--encryption-file-password=" + password, name + ".in", name + ".out" });
                var start = new ProcessStartInfo("qpdf", "\"@" + name + ".args\"") { UseShellExecute = false, RedirectStandardError = true };
                using (var qpdf = Process.Start(start))
                {
                    var error = qpdf.StandardError.ReadToEnd();
                    qpdf.WaitForExit();
                    // 3: written with warnings.
                    if (qpdf.ExitCode != 0 && qpdf.ExitCode != 3)
                    {
                        throw new IOException("qpdf: " + error);
                    }
                }
                return File.ReadAllBytes(name + ".out");
            }
            finally
            {
                foreach (var ext in new[] { ".enc", ".in", ".args", ".out" })
                {
                    File.Delete(name + ext);
                }
            }
        }

        public int SelectedDocument()
        {
            return Doc.Id;
        }

        public int SelectDocument(int DocumentID)
        {
            var d = Find(DocumentID);
            if (d == null)
            {
                return 0;
            }
            selected = d;
            return 1;
        }

        public int RemoveDocument(int DocumentID)
        {
            var d = Find(DocumentID);
            if (d == null)
            {
                return 0;
            }
            d.Close();
            documents.Remove(d);
            if (selected == d)
            {
                selected = null;
            }
            return 1;
        }

        public int LastErrorCode()
        {
            return lastError;
        }

        public int SetTempPath(string NewTempPath)
        {
            var path = LocalPath(NewTempPath, true);
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                // A Windows folder such as "C:\Temp\" does not exist here; the system temp folder stays in use.
                return 0;
            }
            tempPath = path;
            return 1;
        }

        /// <summary>The permission flags (PDF /P value) for the eight yes/no permissions.</summary>
        public int EncodePermissions(int CanPrint, int CanCopy, int CanChange, int CanAddNotes, int CanFillFields, int CanCopyAccess, int CanAssemble, int CanPrintFull)
        {
            int p = unchecked((int)0xFFFFF0C0);
            if (CanPrint != 0) p |= 1 << 2;
            if (CanChange != 0) p |= 1 << 3;
            if (CanCopy != 0) p |= 1 << 4;
            if (CanAddNotes != 0) p |= 1 << 5;
            if (CanFillFields != 0) p |= 1 << 8;
            if (CanCopyAccess != 0) p |= 1 << 9;
            if (CanAssemble != 0) p |= 1 << 10;
            if (CanPrintFull != 0) p |= 1 << 11;
            return p;
        }

        /// <summary>
        /// Encrypts the selected document with the standard security handler from its next save on: Strength 0 is
        /// 40-bit RC4, 1 128-bit RC4, 2 128-bit AES, 3 256-bit AES; Permissions is the /P value EncodePermissions gives.
        /// </summary>
        public int Encrypt(string Owner, string User, int Strength, int Permissions)
        {
            var d = Doc;
            var handler = d.Pdf.SecurityHandler;
            switch (Strength)
            {
                case 0: handler.SetEncryptionToV1(); break;
                case 1: handler.SetEncryptionToV2With128Bits(); break;
                case 2: handler.SetEncryptionToV4UsingAES(); break;
                case 3: handler.SetEncryptionToV5(); break;
                default:
                    lastError = ErrorBadArgument;
                    return 0;
            }
            handler.OwnerPassword = Owner ?? "";
            handler.UserPassword = User ?? "";
            // PDFsharp has no setting for every permission bit, so /P is written as given.
            handler.Elements.SetInteger("/P", Permissions);
            d.Password = string.IsNullOrEmpty(Owner) ? User ?? "" : Owner;
            d.EncryptedSource = null;
            d.Touch();
            return 1;
        }

        /// <summary>Stores a string under /Key in the document catalog.</summary>
        public int SetCatalogInformation(string Key, string NewValue)
        {
            if (string.IsNullOrEmpty(Key))
            {
                lastError = ErrorBadArgument;
                return 0;
            }
            var d = Doc;
            var key = Key.StartsWith("/") ? Key : "/" + Key;
            d.Pdf.Internals.Catalog.Elements[key] = Forms.MakeString(NewValue ?? "");
            d.Touch();
            return 1;
        }

        private List<string> FileList(string name)
        {
            if (!fileLists.TryGetValue(name ?? "", out var list))
            {
                list = new List<string>();
                fileLists[name ?? ""] = list;
            }
            return list;
        }

        public int AddToFileList(string ListName, string FileName)
        {
            var list = FileList(ListName);
            list.Add(FileName);
            return list.Count;
        }

        public int ClearFileList(string ListName)
        {
            FileList(ListName).Clear();
            return 1;
        }

        public int FileListCount(string ListName)
        {
            return FileList(ListName).Count;
        }

        public string FileListItem(string ListName, int Index)
        {
            var list = FileList(ListName);
            return Index >= 1 && Index <= list.Count ? list[Index - 1] : "";
        }

        /// <summary>
        /// Appends every PDF of the list into one new file. The list "&lt;ListName&gt;Result" gets one line per file
        /// ("File merged successfully" or the reason it failed). Returns how many files merged.
        /// </summary>
        public int MergeFileListFast(string ListName, string OutputFileName)
        {
            var files = FileList(ListName).ToList();
            var results = FileList(ListName + "Result");
            results.Clear();
            var output = Pdfs.New();
            int merged = 0;
            foreach (var file in files)
            {
                try
                {
                    var path = LocalPath(file);
                    if (!File.Exists(path))
                    {
                        results.Add("File not found");
                        continue;
                    }
                    var source = Pdfs.Open(new MemoryStream(File.ReadAllBytes(path)), PdfDocumentOpenMode.Import);
                    foreach (var page in source.Pages)
                    {
                        output.AddPage(page);
                    }
                    results.Add("File merged successfully");
                    merged++;
                }
                catch (Exception ex)
                {
                    results.Add("File could not be merged: " + ex.Message);
                }
            }
            if (output.PageCount == 0)
            {
                return 0;
            }
            try
            {
                output.Save(LocalPath(OutputFileName, true));
            }
            catch (Exception)
            {
                lastError = ErrorWrite;
                return 0;
            }
            return merged;
        }

        /// <summary>Closing the current path of a drawing: nothing stays open between calls here, so this only reports success.</summary>
        public int ClosePath()
        {
            return 1;
        }
    }
}
