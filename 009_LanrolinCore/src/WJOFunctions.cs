/*
 * Exposes script-callable helpers as the "Functions" object: INI and text-file access, numbered
 * file handles, file and printer lookups, copying and signing files, string filtering and
 * encoding, launching processes, PDF queries through the shared Statics.QPDF engine, and base64
 * conversion. Every void method carries UseCall and no value-returning one does. Handle calls
 * share the files list: FileOpen issues a handle, the seek, read, write and EOF calls look it up,
 * and FileClose closes and drops it. PDF helpers that load, extract or switch pages save the
 * current QPDF selection and put it back afterwards. Script errors are raised as LanrolinException
 * tagged as Script messages.
 */
using EAGetMail;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Printing;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Lanrolin.Core.Helpers;

namespace Lanrolin.Core
{
    [ComVisible(true)]
    public class WJOFunctions : LanrolinJobObject
    {
        /// <summary>
        /// Key that Encode passes to Crypto.EncryptStringAES and Decode passes to
        /// Crypto.DecryptStringAES, so both calls read this one constant.
        /// </summary>
        private const string AESSecret = "AES_SECRET_PLACEHOLDER";

        /// <summary>
        /// Maps the integer handles given to scripts onto open streams. Keys stay sorted, which
        /// FileOpen relies on to find the highest handle. A stream stays open until FileClose is
        /// called with its handle.
        /// </summary>
        private readonly SortedList<int, FileStream> files;
        /// <summary>
        /// Per-page tracking data keyed by page number, filled by SetTrackingUserData and read by
        /// other code through the UserData property.
        /// </summary>
        private readonly SortedList<int, string> userData;

        /// <summary>
        /// Starts with no open files and no user data. Ctl goes to the base class, and WriteToLog
        /// and Base64 later read Ctl.Log and Ctl.JobNumber from it.
        /// </summary>
        public WJOFunctions(JobControl Ctl) : base(Ctl)
        {
            files = new SortedList<int, FileStream>();
            userData = new SortedList<int, string>();
        }

        /// <summary>
        /// Script runner used by LoadTemplateAs. It is not set in this class, so it must be
        /// assigned before a template is loaded, or that call fails on a null reference.
        /// </summary>
        public ScriptHelper Scripter;

        /// <summary>
        /// Exposes the live list, not a copy, so callers see later SetTrackingUserData changes.
        /// </summary>
        public SortedList<int, string> UserData => userData;

        #region Standard

        public static bool Include => true;
        /// <summary>
        /// The tooltips write every call with this same "Functions." prefix.
        /// </summary>
        public static string ObjectName => "Functions";

        #endregion

        #region Ini Files

        /// <summary>
        /// Hands the text straight to Bidi.Convert and returns its result unchanged.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Text)")]
        [Tooltip("Functions.BidiConvert(String Text)", "String. Converts <Text> containing Hebrew using BiDi algorythm.")]
        public string BidiConvert(string text)
        {
            return Bidi.Convert(text);
        }

        /// <summary>
        /// Builds a new IniFile for each call and writes one value, so nothing is cached between
        /// calls.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Filename, Section, Key, Value)")]
        [Tooltip("Functions.WriteToIniFile(String Filename, String Section, String Key, String Value)", "Writes a <Value> into a Settings (INI) file in the specified <Section> and <Key>.")]
        public void WriteToIniFile(string filename, string section, string key, string value)
        {
            var ini = new IniFile(filename);
            ini.WriteValue(section, key, value);
        }

        /// <summary>
        /// Builds a new IniFile for each call and returns whatever ReadValue gives for the section
        /// and key.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Filename, Section, Key)")]
        [Tooltip("Functions.ReadFromIniFile(String Filename, String Section, String Key)", "String. Reads from a Settings (INI) file from the specified <Section> and <Key>. If the specific key does not exist - return an empty string.")]
        public string ReadFromIniFile(string filename, string section, string key)
        {
            var ini = new IniFile(filename);
            var value = ini.ReadValue(section, key);
            return value;
        }

        #endregion

        #region Direct File Read / Write

        /// <summary>
        /// Maps the encoding argument to an Encoding, then reads the whole file in one go.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Filename)")]
        [Tooltip("Functions.ReadFromTextFile(String Filename, [String Encoding])", "String. Reads and returns the text from a text file <Filename>.")]
        public string ReadFromTextFile(string filename, string encoding = "Default")
        {
            var lstEncodings = new Dictionary<string, Encoding>
            {
             { "Default", Encoding.Default }, { "Unicode", Encoding.Unicode }, { "UTF8", Encoding.UTF8 }, { "UTF7", Encoding.UTF7 }, { "UTF32", Encoding.UTF32 }, { "ASCII", Encoding.ASCII }
            };
            Encoding fileEncoding = null;
            // A numeric string is taken as a code page number. A listed name is then checked and
            // wins over the number, and anything else leaves fileEncoding null and throws below.
            if (int.TryParse(encoding, out int codePage)) { fileEncoding = Encoding.GetEncoding(codePage); }
            if (lstEncodings.Keys.Contains(encoding)) { fileEncoding = lstEncodings[encoding]; }
            if (fileEncoding == null) { throw new LanrolinException("Illegal parameter in Functions.ReadFromTextFile command: encoding.", LogFile.MessageType.Script); }
            // This StreamReader constructor still detects byte order marks, so a file that starts
            // with a BOM is read in the encoding the BOM names, whatever encoding was asked for.
            var sr = new StreamReader(filename, fileEncoding);
            var txt = sr.ReadToEnd();
            sr.Close();
            return txt;
        }

        /// <summary>
        /// Opens or creates the file, creating its directory first when it is missing, and
        /// registers the stream under a new handle. OpenOrCreate keeps existing content and starts
        /// at position 0, so writes overwrite from the start and do not truncate.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Filename)")]
        [Tooltip("Functions.FileOpen(String Filename)", "Int. Opens a file <Filename> for reading and writing. Returns the file handle number.")]
        public int FileOpen(string filename)
        {
            if (!Directory.Exists(Path.GetDirectoryName(filename)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filename));
            }
            var file = new FileStream(filename, FileMode.OpenOrCreate);
            // The new handle is one past the highest handle still open, or 1 when none is.
            // Example: with handles 1 and 3 open it gives 4, and after 3 is closed the next open
            // reuses 3.
            int handle = files.Keys.LastOrDefault() + 1;
            files.Add(handle, file);
            return handle;
        }

        /// <summary>
        /// Closes the stream and removes its handle. An unknown or already closed handle is ignored
        /// without an error.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Handle)")]
        [Tooltip("Functions.FileClose(Int Handle)", "Closes the file previously opened with Functions.FileOpen, using the file <Handle> returned from the FileOpen function.")]
        public void FileClose(int handle)
        {
            if (files.ContainsKey(handle))
            {
                files[handle].Close();
                files.Remove(handle);
            }
        }

        /// <summary>
        /// Moves the stream position after checking that the handle exists and the stream can seek.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Handle, Offset)")]
        [Tooltip("Functions.FileSeek(Int Handle, Int Offset [, Origin])", "Sets the position of the cursor in a file opened by Functions.FileOpen referenced by <Handle>.\nThe position is set to the <Offset> from the <Origin>.\nOrigin can be 0 for begining of file, 1 for the cursor's current position, or -1 for end of file. Default value is 1.")]
        public void FileSeek(int handle, int offset, int origin = 1)
        {
            if (!files.ContainsKey(handle))
            {
                throw new LanrolinException("Error in Functions.FileSeek command: file not opened.", LogFile.MessageType.Script);
            }

            if (!files[handle].CanSeek)
            {
                throw new LanrolinException("Error in Functions.FileSeek command: file is unseekable.", LogFile.MessageType.Script);
            }

            // Origin 0 counts from the start, 1 from the current position and -1 from the end.
            // Example: FileSeek(h, -4, -1) puts the cursor four bytes before the end. Any other
            // origin throws.
            switch (origin)
            {
                case 0:
                    files[handle].Seek(offset, SeekOrigin.Begin);
                    break;
                case 1:
                    files[handle].Seek(offset, SeekOrigin.Current);
                    break;
                case -1:
                    files[handle].Seek(offset, SeekOrigin.End);
                    break;
                default:
                    throw new LanrolinException("Illegal parameter in Functions.FileSeek command: origin.", LogFile.MessageType.Script);
            }
        }

        /// <summary>
        /// Compares the position with the length, so the result is True as soon as the cursor sits
        /// exactly at the end, even before any read has hit it.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Handle)")]
        [Tooltip("Functions.FileReachedEOF(Int Handle)", "Boolean. Checks the current cursor position in a file opened by Functions.FileOpen referenced by <Handle>\nand returns True if reached the end of file.")]
        public bool FileReachedEOF(int handle)
        {
            if (!files.ContainsKey(handle))
            {
                throw new LanrolinException("Error in Functions.FileRead command: file not opened.", LogFile.MessageType.Script);
            }

            if (!files[handle].CanSeek)
            {
                throw new LanrolinException("Error in Functions.FileSeek command: file is unseekable.", LogFile.MessageType.Script);
            }

            return (files[handle].Position == files[handle].Length);
        }

        /// <summary>
        /// Reads up to count bytes, not characters, and decodes them as a whole: 0 uses
        /// Encoding.Default, 1 ASCII, 2 UTF-16 (Encoding.Unicode).
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Handle, Count)")]
        [Tooltip("Functions.FileRead(Int Handle, Int Count [, Encoding])", "String. Reads <Count> characters from a file previously opened with Functions.FileOpen using the <Handle> returned by it.\nOptionally Encoding can be set to 1 to read in ASCII or 2 for Unicode.")]
        public string FileRead(int handle, int count, int encoding = 0)
        {
            if (!files.ContainsKey(handle))
            {
                throw new LanrolinException("Error in Functions.FileRead command: file not opened.", LogFile.MessageType.Script);
            }

            if (!files[handle].CanRead)
            {
                throw new LanrolinException("Error in Functions.FileRead command: file is unreadable.", LogFile.MessageType.Script);
            }

            byte[] fileReadTemp = new byte[count];
            int length = count;
            int Start = 0;
            // Stream.Read may return fewer bytes than asked, so it keeps reading into the rest of
            // the buffer until count bytes are in or a read returns 0 at end of file.
            while (length > 0)
            {
                int read = files[handle].Read(fileReadTemp, Start, length);
                if (read == 0)
                    break;
                Start += read;
                length -= read;
            }

            string result;
            switch (encoding)
            {
                case 0:
                    result = Encoding.Default.GetString(fileReadTemp);
                    break;
                case 1:
                    result = Encoding.ASCII.GetString(fileReadTemp);
                    break;
                case 2:
                    result = Encoding.Unicode.GetString(fileReadTemp);
                    break;
                default:
                    throw new LanrolinException("Illegal parameter in Functions.FileRead command: encoding.", LogFile.MessageType.Script);
            }

            return result;
        }

        /// <summary>
        /// Builds the line one decoded unit at a time, so a multi-byte character in encoding 0 is
        /// split across reads.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Handle)")]
        [Tooltip("Functions.FileReadLine(Int Handle [,Encoding])", "String. Reads from the current position to the end of the line in a file previously opened with Functions.FileOpen using the <Handle> returned by it.\nOptionally Encoding can be set to 1 to read in ASCII or 2 for Unicode.")]
        public string FileReadLine(int handle, int encoding = 0)
        {
            if (!files.ContainsKey(handle))
            {
                throw new LanrolinException("Error in Functions.FileReadLine command: file not opened.", LogFile.MessageType.Script);
            }

            if (!files[handle].CanRead)
            {
                throw new LanrolinException("Error in Functions.FileReadLine command: file is unreadable.", LogFile.MessageType.Script);
            }

            string result = string.Empty;
            // Reads and decodes one byte at a time, or two bytes for encoding 2. A line ends at the
            // first "\n", which is consumed but not returned, or at end of file. A preceding "\r"
            // stays in the result, so lines written by FileWriteLine come back ending in "\r".
            var testCharBytes = new byte[encoding == 2 ? 2 : 1];
            while (true)
            {
                // A read of zero bytes means end of file. A line that ends without "\n" is still
                // returned, and at end of file the result is an empty string.
                if (files[handle].Read(testCharBytes, 0, testCharBytes.Length) == 0) { break; }
                string testChar;
                switch (encoding)
                {
                    case 0:
                        testChar = Encoding.Default.GetString(testCharBytes);
                        break;
                    case 1:
                        testChar = Encoding.ASCII.GetString(testCharBytes);
                        break;
                    case 2:
                        testChar = Encoding.Unicode.GetString(testCharBytes);
                        break;
                    default:
                        throw new LanrolinException("Illegal parameter in Functions.FileRead command: encoding.", LogFile.MessageType.Script);
                }
                if (testChar == "\n") { break; }
                result += testChar;
            }
            return result;
        }

        #endregion

        #region Finding Files / Printers

        /// <summary>
        /// Returns the full paths of files directly in the folder, without subfolders. A missing
        /// folder gives an empty array instead of an error.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Path)")]
        [Tooltip("Functions.ListFiles(String Path)", "Array. Returns an array of the files in <Path>.")]
        public object[] ListFiles(string path)
        {
            return Directory.Exists(path) ? Directory.EnumerateFiles(path).ToArray<object>() : new object[0];
        }

        /// <summary>
        /// A path that starts with http: or https:, in any letter case, is checked with an HTTP
        /// HEAD request. Any other path is checked on disk.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Path)")]
        [Tooltip("Functions.FileExists(String Path)", "Boolean. Returns True if the file in <Path> exists.")]
        public bool FileExists(string path)
        {
            if (path.ToLower().StartsWith("http:") || path.ToLower().StartsWith("https:"))
            {
                try
                {
                    var request = HttpHelper.CreateWebRequest(path);
                    request.Method = "HEAD";
                    // A failed request throws and the catch below turns it into false, so only a
                    // reply that completes with status 200 returns True.
                    var response = request.GetResponse() as HttpWebResponse;
                    response.Close();
                    return (response.StatusCode == HttpStatusCode.OK);
                }
                catch { return false; }
            }
            else
            {
                return File.Exists(path);
            }
        }

        /// <summary>
        /// Pattern uses the wildcards of Directory.GetFiles, for example "*.pdf", and only the top
        /// folder is searched. A missing folder gives an empty array.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Path, Pattern)")]
        [Tooltip("Functions.SearchFiles(String Path, String Pattern)", "Array. Returns an array of the files in <Path> that meets <Pattern>.")]
        public object[] SearchFiles(string path, string pattern)
        {
            return Directory.Exists(path) ? Directory.GetFiles(path, pattern).ToArray<object>() : new object[0];
        }

        [WJO]
        [IsMethod]
        [Parameters("(Printer)")]
        [Tooltip("Functions.PrinterExists(String Printer)", "Boolean. Returns True if the printer named <Printer> exists.")]
        public bool PrinterExists(string printer)
        {
            try
            {
                var server = new LocalPrintServer();
                if (server.GetPrintQueue(printer) != null)
                {
                    return true;
                }
            }
            catch { }
            return false;
        }

        #endregion

        /// <summary>
        /// Encodes the text and writes the bytes at the current position. Here 0 is
        /// Encoding.Default, 1 ASCII, 2 UTF-8 and 3 UTF-16 (Encoding.Unicode), while FileRead and
        /// FileReadLine read code 2 as UTF-16.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Handle, Text)")]
        [Tooltip("Functions.FileWrite(Int Handle, Text [,Encoding])", "Writes <Text> to the current position in a file previously opened with Functions.FileOpen using the <Handle> returned by it.\nOptionally Encoding can be set to 1 to write in ASCII or 2 for Unicode.")]
        public void FileWrite(int handle, string text, int encoding = 0)
        {
            if (!files.ContainsKey(handle))
            {
                throw new LanrolinException("Error in Functions.FileRead command: file not opened.", LogFile.MessageType.Script);
            }

            if (!files[handle].CanRead)
            {
                throw new LanrolinException("Error in Functions.FileRead command: file is unreadable.", LogFile.MessageType.Script);
            }

            byte[] bytes;
            switch (encoding)
            {
                case 0:
                    bytes = Encoding.Default.GetBytes(text);
                    break;
                case 1:
                    bytes = Encoding.ASCII.GetBytes(text);
                    break;
                case 2:
                    bytes = Encoding.UTF8.GetBytes(text);
                    break;
                case 3:
                    bytes = Encoding.Unicode.GetBytes(text);
                    break;
                default:
                    throw new LanrolinException("Illegal parameter in Functions.FileRead command: encoding.", LogFile.MessageType.Script);
            }
            files[handle].Write(bytes, 0, bytes.Count());
        }

        /// <summary>
        /// Overload for raw bytes: writes them unchanged at the current position, and the encoding
        /// argument is not used.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Handle, Text)")]
        [Tooltip("Functions.FileWrite(Int Handle, Text [,Encoding])", "Writes <Text> to the current position in a file previously opened with Functions.FileOpen using the <Handle> returned by it.\nOptionally Encoding can be set to 1 to write in ASCII or 2 for Unicode.")]
        public void FileWrite(int handle, byte[] bytes, int encoding = 0)
        {
            if (!files.ContainsKey(handle))
            {
                throw new LanrolinException("Error in Functions.FileRead command: file not opened.", LogFile.MessageType.Script);
            }

            if (!files[handle].CanRead)
            {
                throw new LanrolinException("Error in Functions.FileRead command: file is unreadable.", LogFile.MessageType.Script);
            }

            files[handle].Write(bytes, 0, bytes.Count());
        }

        /// <summary>
        /// Appends "\r\n" and passes the encoding code on to the string overload of FileWrite, so
        /// the same code table applies.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Handle, Text)")]
        [Tooltip("Functions.FileWriteLine(Int Handle, Text [,Encoding])", "Writes <Text> and LineFeed to the current position in a file previously opened with Functions.FileOpen using the <Handle> returned by it.\nOptionally Encoding can be set to 1 to write in ASCII or 2 for Unicode.")]
        public void FileWriteLine(int handle, string text, int encoding = 0)
        {
            FileWrite(handle, text + "\r\n", encoding);
        }

        #region Direct File Managment

        /// <summary>
        /// Calls the ClearFiles extension on the folder. A missing folder is skipped without an
        /// error.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Path)")]
        [Tooltip("Functions.ClearFilesInDirectory(String Path)", "Clears all files in the specified <Path>.")]
        public void ClearFilesInDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                new DirectoryInfo(path).ClearFiles();
            }
        }

        /// <summary>
        /// With createdir, the target's folder is created first, and CreateDirectory does nothing
        /// if it already exists. Without overwrite, File.Copy throws when the target exists.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Source, Target)")]
        [Tooltip("Functions.CopyFile(String Source, String Target [, Boolean Overwrite [, Boolean CreateDir]])", "Copies <Source> path file to <Target> path. Set <Overwrite> to true to overwrite an existing file. Set <CreateDir> To true to create the directory.")]
        public void CopyFile(string source, string target, bool overwrite = false, bool createdir = false)
        {
            if (createdir) { Directory.CreateDirectory(Path.GetDirectoryName(target)); }
            File.Copy(source, target, overwrite);
        }

        /// <summary>
        /// Hands both paths to File.Move, which throws if the source is missing or the target
        /// already exists.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Source, Target)")]
        [Tooltip("Functions.MoveFile(String Source, String Target)", "Copies <Source> path file to <Target> path.")]
        public void MoveFile(string source, string target)
        {
            File.Move(source, target);
        }

        /// <summary>
        /// File.Delete raises no error when the file is absent, but throws when the folder itself
        /// does not exist.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Path)")]
        [Tooltip("Functions.DeleteFile(String Path)", "Deletes a file in the specified <Path>.")]
        public void DeleteFile(string path)
        {
            File.Delete(path);
        }

        /// <summary>
        /// Creates the target folder if needed, then downloads synchronously with WebClient, which
        /// replaces an existing target file.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Source, Target)")]
        [Tooltip("Functions.DownloadFile(String Source, String Target)", "Downloads <Source> url file to <Target> path.")]
        public void DownloadFile(string source, string target)
        {
            if (!Directory.Exists(Path.GetDirectoryName(target))) { Directory.CreateDirectory(Path.GetDirectoryName(target)); }
            using (System.Net.WebClient wc = new System.Net.WebClient())
            {
                wc.DownloadFile(source, target);
            }
        }

        /// <summary>
        /// Loads an RSA key pair from a PEM file, computes a SHA256withRSA signature over the
        /// source bytes, and writes a copy of the source with "signature=" and the base64 signature
        /// appended.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Cert, Source, Target)")]
        [Tooltip("Functions.SignTextFile(String Certificate, String Source, String Target)", "Digitally signs text file <Source> with the <Certificate> private key. The signed file will be save as <Target>.")]
        public void SignTextFile(string cert, string source, string target)
        {
            AsymmetricCipherKeyPair keyPair = default;
            try
            {
                using (StreamReader sr = File.OpenText(cert))
                {
                    using (PemReader pr = new PemReader(sr))
                    {
                        // The cast expects a PEM holding a key pair. Any other object, a missing
                        // file or a parse failure ends up in the catch and is reported as an
                        // unreadable certificate.
                        keyPair = (AsymmetricCipherKeyPair)pr.ReadObject();
                        pr.Reader.Close();
                    }
                    sr.Close();
                }
            }
            catch (Exception ex)
            {
                throw new LanrolinException("Could not read certificate '" + cert + "'! " + ex.GetType().Name + ": " + ex.Message, LogFile.MessageType.Script);
            }

            try
            {
                ISigner signer = SignerUtilities.GetSigner("SHA256withRSA");
                signer.Init(true, keyPair.Private); //for signing

                //Read source file to sign
                using (var fs = File.OpenRead(source))
                {
                    // Feeds the file to the signer one byte at a time, so the signature covers
                    // exactly the original bytes, read before anything is appended.
                    while (fs.Position < fs.Length)
                    {
                        signer.Update((byte)fs.ReadByte());
                    }
                    fs.Close();
                }
                byte[] signature = signer.GenerateSignature();

                //Save signed file to target file
                if (!target.Equals(source, StringComparison.InvariantCultureIgnoreCase))
                {
                    File.Copy(source, target, true/*overwrite if exists*/);
                }
                // The signature line follows the last original byte directly, with no line break
                // added. A verifier has to split it off there to recover the signed bytes.
                File.AppendAllText(target, "signature=" + Convert.ToBase64String(signature));
            }
            catch (Exception ex)
            {
                throw new LanrolinException("Failed to sign file '" + source + "'! " + ex.GetType().Name + ": " + ex.Message, LogFile.MessageType.Script);
            }
        }

        /// <summary>
        /// Delegates to the string extension FilterOut with the given set of characters.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Text, Characters)")]
        [Tooltip("Functions.FilterOut(String Text, String Characters)", "String. Removes all instances of <Characters> from <Text>.")]
        public string FilterOut(string text, string characters)
        {
            return text.FilterOut(characters);
        }

        /// <summary>
        /// Delegates to the string extension FilterIn with the given set of characters.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Text, Characters)")]
        [Tooltip("Functions.FilterIn(String Text, String Characters)", "String. Leaves only instances of <Characters> from <Text>.")]
        public string FilterIn(string text, string characters)
        {
            return text.FilterIn(characters);
        }

        /// <summary>
        /// Replaces every character whose code lies between the two bounds, both included, one code
        /// at a time. Example: bounds 48 and 57 with "#" turn "a1b22" into "a#b##". A start above
        /// the end runs no pass and returns the text unchanged.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Text, StartCharCode, EndCharCode, ReplaceTo)")]
        [Tooltip("Functions.ReplaceRange(String Text, Int StartCharCode, Int EndCharCode, String ReplaceTo)", "String. Replaces all character codes between <StartCharCode> and <EndCharCode> in <Text> to <ReplaceTo>.")]
        public string ReplaceRange(string text, int startCharcode, int endCharcode, string replaceTo)
        {
            string result = text;
            for (int char1 = startCharcode; char1 <= endCharcode; char1++)
            {
                result = result.Replace(((char)char1).ToString(), replaceTo);
            }
            return result;
        }

        /// <summary>
        /// Formats with the current culture. A bad format string is turned into a script error that
        /// quotes both the date and the format.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Date, \"dd/MM/yyyy\")")]
        [Tooltip("Functions.DateToString(Date Date, String Format)", "String. Converts the provided <Date> to string according to the provided <Format>.")]
        public string DateToString(DateTime date, string format)
        {
            try
            {
                return date.ToString(format);
            }
            catch
            {
                throw new LanrolinException("Failed to convert value '" + date.ToString() + "' with the provided format '" + format + "'", LogFile.MessageType.Script);
            }
        }

        /// <summary>
        /// Keeps only the characters in the allowed set, which is letters, digits, underscore and
        /// dot, by going through FilterIn.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Text)")]
        [Tooltip("Functions.MakeFileName(String Text)", "String. Removes all illegal characters in filenames from <Text>.")]
        public string MakeFileName(string text)
        {
            return FilterIn(text, "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz1234567890_.");
        }

        #endregion

        /// <summary>
        /// A wait of 0 or more runs the Executer on the calling thread. Any negative wait starts it
        /// on a background thread and returns at once, and a background thread does not keep the
        /// process alive.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Executable, Parameters, Show, Wait)")]
        [Tooltip("Functions.Run(String Executable, String Parameters[, Bool Show[, Int Wait]])", "Runs an <executable> with <parameters>. Turn <Show> to true to show the window, and set <Wait> to the number of miliseconds to wait before an error is generated. Set <Wait> to 0 to wait indefinetly and to -1 to not wait at all.")]
        public void Run(string executable, string parameters, bool show = false, int wait = 0)
        {
            var exec = new Executer(executable, parameters, show, wait);
            if (wait >= 0)
            {
                exec.Run();
            }
            else
            {
                new System.Threading.Thread(exec.Run) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// With a non-negative wait, it makes retries + 1 attempts and returns the first output it
        /// gets. Example: retries 2 allows three attempts. A negative wait starts the run in the
        /// background and returns "" at once.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Executable, Parameters, Wait)")]
        [Tooltip("Functions.Get(String Executable, String Parameters[[, Int Wait], Retries])", "String. Runs an <executable> with <parameters> and returns the output as String. Set <Wait> to the number of miliseconds to wait before an error is generated. Set <Wait> to 0 to wait indefinetly and to -1 to not wait at all.")]
        public string Get(string executable, string parameters, int wait = 0, int retries = 0)
        {
            var exec = new Executer(executable, parameters, false, wait);
            if (wait >= 0)
            {
                for (int i = 0; i <= retries; i++)
                {
                    try
                    {
                        return exec.RunAndReturn();
                    }
                    catch { continue; }
                }

                throw new LanrolinException("Executable \"" + executable + "\" has timed out.", LogFile.MessageType.Script);
            }
            else
            {
                new System.Threading.Thread(exec.Run) { IsBackground = true }.Start();
                return "";
            }
        }

        /// <summary>
        /// Passes the text and AESSecret to Crypto.EncryptStringAES and returns its string.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Text)")]
        [Tooltip("Functions.Encode(String Text)", "String. Encodes the <Text>.")]
        public string Encode(string text)
        {
            return Crypto.EncryptStringAES(text, AESSecret);
        }

        /// <summary>
        /// Passes the text and the same AESSecret to Crypto.DecryptStringAES, the counterpart of
        /// the call in Encode.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Text)")]
        [Tooltip("Functions.Decode(String Text)", "String. Decodes the <Text>.")]
        public string Decode(string text)
        {
            return Crypto.DecryptStringAES(text, AESSecret);
        }

        #region Language Accessors

        [WJO]
        [Tooltip("Functions.EngUpper", "String. Returns a string containing the capital English letters")]
        public string EngUpper => "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        [WJO]
        [Tooltip("Functions.EngLower", "String. Returns a string containing the lowercase English letters")]
        public string EngLower => "abcdefghijklmnopqrstuvwxyz";

        [WJO]
        [Tooltip("Functions.Hebrew", "String. Returns a string containing the Hebrew letters")]
        public string Hebrew => "אבגדהוזחטיכךלמםנןסעפףצץקרשת";
        #endregion

        /// <summary>
        /// Sets or replaces the data stored for a page, so writing a page twice keeps only the last
        /// value.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Page, Data)")]
        [Tooltip("Functions.SetTrackingUserData(Int Page, String Data)", "Sets the Tracking UserData for the specific page.")]
        public void SetTrackingUserData(int page, string data)
        {
            if (userData.ContainsKey(page))
            {
                userData[page] = data;
            }
            else
            {
                userData.Add(page, data);
            }
        }

        #region Misc

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Error)")]
        [Tooltip("Functions.ThrowError(String Error)", "Throws an error during the script.")]
        public void ThrowError(string error)
        {
            // Throws a plain Exception, not a LanrolinException, so the message is not tagged as a
            // script message type.
            throw new Exception(error);
        }

        /// <summary>
        /// Writes the text into the job's own log as a ProccessStep message.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Log)")]
        [Tooltip("Functions.WriteToLog(String Log)", "Logs a message into the job log.")]
        public void WriteToLog(string log)
        {
            Ctl.Log.LogMessage(log, LogFile.MessageType.ProccessStep);
        }

        #endregion

        /// <summary>
        /// Extracts the requested pages of the current job into a temporary PDF in the spool
        /// folder, reads it back as base64 and deletes it. An empty range means every page, for
        /// example "1-12" for a 12-page job.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("()")]
        [Tooltip("Functions.Base64([String Range])", "String. Returns a base64 encription of the the job. <Range> may be specified for extracting specific pages.\n A valid range consists of two numbers seperated by a hyphen, or a single number. Multiple ranges can be seperated by a comma.\nFor example: \"10,15,18-20,25-35\". Invalid characters and duplicate page numbers in the string will be ignored. Reversed ranges will be accepted.\nThe extracted pages will be sorted in numerical order.")]
        public string Base64(string pageRange = "")
        {
            var origQpdf = Statics.QPDF.SelectedDocument();
            if (pageRange == "") pageRange = "1-" + Statics.QPDF.PageCount().ToString();
            try
            {
                // A return of 0 from QPDF is treated as failure. The document selected after
                // extraction is taken to be the extracted copy, which is saved, then removed, and
                // the original is selected again.
                if (Statics.QPDF.ExtractPageRanges(pageRange) == 0)
                    throw new LanrolinException("Can't extract range from job: \"" + pageRange + "\"", LogFile.MessageType.Script);
                // Temp name is the job number, the range and ".pdf". Example: job 42 with range
                // "1-3" gives "42.1-3.pdf" in Settings.SpoolFolder.
                var fileName = Settings.SpoolFolder + Path.DirectorySeparatorChar + Ctl.JobNumber + "." + pageRange + ".pdf";
                if (Statics.QPDF.SaveToFile(fileName) == 0)
                    throw new LanrolinException("Can't create temp file: \"" + fileName + "\"", LogFile.MessageType.Script);

                int docId = Statics.QPDF.SelectedDocument();
                Statics.QPDF.RemoveDocument(docId);
                Statics.QPDF.SelectDocument(origQpdf);

                var base64 = "";
                var timeout = 2.0;
                var limit = DateTime.Now;
                var go = true;
                Exception exception = null;
                // Retries reading and deleting the temp file with no pause until it succeeds.
                // After more than 2 seconds of failures it logs the first exception it caught and
                // rethrows that one.
                while (go)
                {
                    try
                    {
                        base64 = Convert.ToBase64String(File.ReadAllBytes(fileName));
                        File.Delete(fileName);
                        go = false;
                    }
                    catch (Exception ex)
                    {
                        if (exception == null) { exception = ex; }
                        if ((DateTime.Now - limit).TotalSeconds > timeout)
                        {
                            Ctl.Log.LogMessage("Error converting file to Base64: " + exception.GetType().Name + " '" + exception.Message + "'", LogFile.MessageType.System);
                            Settings.Log.LogMessage("Error reading Base64 at job " + Ctl.JobNumber + ": " + exception.StackTrace, LogFile.MessageType.System);
                            go = false;
                            throw exception;
                        }
                    }
                }
                return base64;
            }
            catch (Exception ex)
            {
                // Any failure selects the original document again before the exception reaches the
                // script.
                Statics.QPDF.SelectDocument(origQpdf);
                throw ex;
            }
        }

        [WJO]
        [IsMethod]
        [Parameters("(Text)")]
        [Tooltip("Functions.IsValidEmail(String Text)", "Boolean. Checks is the Text is valid Emails string.")]
        public bool IsValidEmail(string text)
        {
            Regex regexSingle = new Regex("^(\\w|" + Regex.Escape("-") + ")*(?:[" + Regex.Escape(".") + "](\\w|" + Regex.Escape("-") + ")*)*@(\\w|" + Regex.Escape("-") + ")*(?:[" + Regex.Escape(".") + "](\\w|" + Regex.Escape("-") + ")*)+$");
            Regex regex = new Regex("^((\\w|" + Regex.Escape("-") + ")+(?:[" + Regex.Escape(".") + "](\\w|" + Regex.Escape("-") + ")*)*@(\\w|" + Regex.Escape("-") + ")*(?:[" + Regex.Escape(".") + "](\\w|" + Regex.Escape("-") + ")+)+)(?:[\\s|;|,](\\w|" + Regex.Escape("-") + ")*(?:[" + Regex.Escape(".") + "](\\w|" + Regex.Escape("-") + ")*)*@(\\w|" + Regex.Escape("-") + ")*(?:[" + Regex.Escape(".") + "](\\w|" + Regex.Escape("-") + ")*)+)*$");
            return regex.IsMatch(text) || regexSingle.IsMatch(text);
        }

        #region Text Decoding

        /// <summary>
        /// Turns the text into bytes with the byter encoding, or with source when byter is empty.
        /// It converts those bytes from source to target and decodes the result with target.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Text, SourceEncoding, TargetEncoding)")]
        [Tooltip("Functions.ConvertEncoding(String Text, String SourceEncoding, String TargetEncoding)", "String. Converts the Text from the SourceEncoding to TargetEncoding.\n")]
        public string ConvertEncoding(string text, string source, string target, bool unicoder = false, string byter = "")
        {
            var srcEnc = GetEncoding(source);
            var tgtEnc = GetEncoding(target);
            var bytEnc = String.IsNullOrEmpty(byter) ? srcEnc : GetEncoding(byter);
            if (!unicoder)
            {
                return tgtEnc.GetString(Encoding.Convert(srcEnc, tgtEnc, bytEnc.GetBytes(text)));
            }
            else
            {
                // With unicoder, the UTF-16 bytes of the text are first converted to target, then
                // treated as source bytes and converted to target a second time before decoding.
                return tgtEnc.GetString(Encoding.Convert(srcEnc, tgtEnc, Encoding.Convert(Encoding.Unicode, tgtEnc, Encoding.Unicode.GetBytes(text))));
            }
        }

        /// <summary>
        /// Resolves a name the same way as ReadFromTextFile: a number is taken as a code page, the
        /// six listed names map directly, and any other name goes to Encoding.GetEncoding, which
        /// throws for an unknown name.
        /// </summary>
        private Encoding GetEncoding(string name)
        {
            var lstEncodings = new Dictionary<string, Encoding>
            {
             { "Default", Encoding.Default }, { "Unicode", Encoding.Unicode }, { "UTF8", Encoding.UTF8 }, { "UTF7", Encoding.UTF7 }, { "UTF32", Encoding.UTF32 }, { "ASCII", Encoding.ASCII }
            };
            if (int.TryParse(name, out int codePage))
            {
                return Encoding.GetEncoding(codePage);
            }
            if (lstEncodings.Keys.Contains(name))
            {
                return lstEncodings[name];
            }
            return Encoding.GetEncoding(name);
        }
        #endregion 

        /// <summary>
        /// Holds the calling thread in a loop until the clock passes the target time. Zero or a
        /// negative value returns after one check.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Milliseconds)")]
        [Tooltip("Functions.Sleep(Int Milliseconds)", "The script running will pause for the span of the Milliseconds.")]
        public void Sleep(int milliseconds)
        {
            System.DateTime future = System.DateTime.Now.AddMilliseconds(milliseconds);
            do { } while (System.DateTime.Now < future);
        }

        [WJO]
        [IsMethod]
        [Parameters("(Text, MaxLength)")]
        [Tooltip("Functions.SplitByWords(String Text, Int MaxLength[, Boolean LTR])", "Splits the <Text> into lines of maximum <Length> without cutting words in the middle. <LTR> determines the direction of the text (Default is true).")]
        public object[] SplitByWords(string text, int maxLength, bool ltr = true)
        {
            List<string> lstResult = new List<string>();
            string remainingText = text.Trim();

            // Each pass cuts at the last space within the first maxLength characters. A leading
            // word longer than maxLength with no space before the limit is cut at maxLength.
            while (remainingText.Length > maxLength)
            {
                // For right-to-left text the string is reversed, so each line is cut from the end
                // of the text and reversed back. Example: "aa bb cc" with limit 5 gives ["aa", "bb
                // cc"] left-to-right and ["cc", "aa bb"] right-to-left.
                string directedText = ltr ? remainingText : new string(remainingText.Reverse().ToArray());
                int cutIndex = directedText.Substring(0, maxLength).LastIndexOf(' ');
                string line = directedText.Substring(0, cutIndex > 0 ? cutIndex : Math.Max(maxLength, 1));
                directedText = directedText.Substring(line.Length).Trim();
                remainingText = ltr ? directedText : new string(directedText.Reverse().ToArray());
                lstResult.Add(ltr ? line.Trim() : new string(line.Trim().Reverse().ToArray()));
            }
            // Whatever is left fits within maxLength and becomes the last element. Text that was
            // empty or only spaces gives an empty array.
            if (remainingText.Length > 0)
            {
                lstResult.Add(remainingText);
            }
            return lstResult.ToArray<object>();
        }

        /// <summary>
        /// Converts the double to decimal and hands it to the English (0) or Hebrew (1) cheque
        /// wording. Any other language code returns an empty string.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(Sum, Language)")]
        [Tooltip("Functions.SumInWords(Double Sum, Int Language[, String MajorCurrency[, String MinorCurrency]])", "Returns a word description of the numeric <Sum>. Language can be 0 for English, 1 for Hebrew (default is 1).\nMajorCurrency and MinorCurrency can be set (defualt is NIS and Agorot in hebrew).")]
        public string SumInWords(double sum, int language, string majorCurrency = "ש\"ח", string minorCurrency = "אג'")
        {
            decimal d = new decimal(sum);
            switch (language)
            {
                case 0:
                    return ChequeHelper.SumToWordsEng(d, majorCurrency, minorCurrency);
                case 1:
                    return ChequeHelper.SumToWordsHeb(d, majorCurrency, minorCurrency);
                default:
                    return "";
            }
        }

        /// <summary>
        /// Loads the PDF as an extra document, reads its page count, then removes it and selects
        /// the previous document again. If the load returns 0, the method returns 0 pages without
        /// touching the selection.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(PDF)")]
        [Tooltip("Functions.GetPDFPageCount(String PDF)", "Returns the number of pages in a PDF file.")]
        public int GetPDFPageCount(string pdf)
        {
            int ori = Statics.QPDF.SelectedDocument();
            if (Statics.QPDF.LoadFromFile(pdf, "") == 0) { return 0; }
            int doc = Statics.QPDF.SelectedDocument();
            int pgs = Statics.QPDF.PageCount();
            Statics.QPDF.ClosePath();
            Statics.QPDF.RemoveDocument(doc);
            Statics.QPDF.SelectDocument(ori);
            return pgs;
        }

        /// <summary>
        /// Same load, read and remove pattern as GetPDFPageCount, also saving and restoring the
        /// selected page. A failed load returns 0 width.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(PDF)")]
        [Tooltip("Functions.GetPDFPageWidth(String PDF[, Int Page])", "Double. Returns the width of the specified <Page> in a PDF file.")]
        public double GetPDFPageWidth(string pdf, int page = 1)
        {
            int ori = Statics.QPDF.SelectedDocument();
            int originalPage = Statics.QPDF.SelectedPage();
            if (Statics.QPDF.LoadFromFile(pdf, "") == 0) { return 0; }
            int doc = Statics.QPDF.SelectedDocument();
            Statics.QPDF.SelectPage(page);
            var wdt = Statics.QPDF.PageWidth();
            Statics.QPDF.ClosePath();
            Statics.QPDF.RemoveDocument(doc);
            Statics.QPDF.SelectDocument(ori);
            Statics.QPDF.SelectPage(originalPage);
            return wdt;
        }

        /// <summary>
        /// Same pattern as GetPDFPageWidth, reading the page height. A failed load returns 0.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(PDF)")]
        [Tooltip("Functions.GetPDFPageHeight(String PDF[, Int Page])", "Double. Returns the height of the specified <Page> in a PDF file.")]
        public double GetPDFPageHeight(string pdf, int page = 1)
        {
            int ori = Statics.QPDF.SelectedDocument();
            int originalPage = Statics.QPDF.SelectedPage();
            if (Statics.QPDF.LoadFromFile(pdf, "") == 0) { return 0; }
            int doc = Statics.QPDF.SelectedDocument();
            Statics.QPDF.SelectPage(page);
            double hgt = Statics.QPDF.PageHeight();
            Statics.QPDF.ClosePath();
            Statics.QPDF.RemoveDocument(doc);
            Statics.QPDF.SelectDocument(ori);
            Statics.QPDF.SelectPage(originalPage);
            return hgt;
        }

        [WJO]
        [IsMethod]
        [Parameters("(Text)")]
        [Tooltip("Functions.UniDecode(String Text)", "String. Returns the string after unicode literals are decoded.")]
        public string UniDecode(string text)
        {
            return Regex.Unescape(string.Join("", text.Trim('$').Split('$').Select(d => string.Format(@"\u{0}", int.Parse(d).ToString("X4")))));
        }

        /// <summary>
        /// A name ending in ".xml", in any letter case, is loaded as a file path. Anything else is
        /// matched against the ID of each file in Settings.Templates, and the first match is used.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Template, Script, Name)")]
        [Tooltip("Functions.LoadTemplateAs(String Template, Int Script, String Name)", "Loads a <Template> file <Script> as function, allowing to call it using <Name>.\nUse <Script> 1 for start, 2 for page, 3 for finish, and 4 for after email.")]
        public void LoadTemplateAs(string template, int script, string name)
        {
            var tmp = new Template();
            string text;
            if (template.ToLower().EndsWith(".xml"))
            {
                tmp.Load(template);
            }
            else
            {
                var found = false;
                // The same Template object is reloaded for each candidate, so after a match it
                // holds that template. If nothing matches, the error below is thrown.
                foreach (var file in Settings.Templates)
                {
                    tmp.Load(file);
                    if (tmp.ID == template)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found) throw new LanrolinException("Couldn't find template \"" + template + "\"", LogFile.MessageType.Script);
            }

            // Codes 1 to 4 pick the start, page, finish or email script, and any other value falls
            // back to the page script.
            switch (script)
            {
                case 1:
                    text = tmp.ScriptStart;
                    break;
                case 2:
                    text = tmp.ScriptPage;
                    break;
                case 3:
                    text = tmp.ScriptFinish;
                    break;
                case 4:
                    text = tmp.ScriptEmail;
                    break;
                default:
                    text = tmp.ScriptPage;
                    break;
            }

            // With a name, the script is wrapped in a Sub of that name so it can be called later.
            // Without one, RunScript runs the body directly.
            if (!String.IsNullOrEmpty(name)) { text = "Sub " + name + "()\n" + text + "\nEnd Sub"; }
            Scripter.RunScript(tmp.ID, 0, text);
        }

        /// <summary>
        /// Deletes form fields whose type code is 6 and every field reported as invisible.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("()")]
        [Tooltip("Functions.StripSignatures()", "Tries to remove all signature fields from the file.")]
        public void StripSignatures()
        {
            // Runs from the last field down to 1, so deleting a field does not shift the numbers
            // of fields not yet visited.
            for (int i = Statics.QPDF.FormFieldCount(); i > 0; i--)
            {
                if (Statics.QPDF.GetFormFieldType(i) == 6 || Statics.QPDF.GetFormFieldVisible(i) == 0) { Statics.QPDF.DeleteFormField(i); }
            }
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("()")]
        [Tooltip("Functions.FlattenAnnotations()", "Tries to flatten all annotations on the file.")]
        public void FlattenAnnotations()
        {
            // Flattens every annotation on every page, working backwards through pages and
            // annotations so removals do not renumber items still to be processed. The page
            // selected before the call is selected again at the end.
            var sp = Statics.QPDF.SelectedPage();
            for (int page = Statics.QPDF.PageCount(); page >= 1; page--)
            {
                Statics.QPDF.SelectPage(page);
                for (int annot = Statics.QPDF.AnnotationCount(); annot >= 1; annot--)
                {
                    Statics.QPDF.FlattenAnnot(annot, 0);
                }
            }
            Statics.QPDF.SelectPage(sp);
        }

        /// <summary>
        /// Disposing the image releases the file, because Image.FromFile keeps it locked while the
        /// image is alive.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(File)")]
        [Tooltip("Functions.GetImageWidth(String File)", "Int. Returns the width of an image <File>.")]
        public int GetImageWidth(string file)
        {
            using (var img = System.Drawing.Image.FromFile(file)) { return img.Width; }
        }

        /// <summary>
        /// Disposing the image releases the file, because Image.FromFile keeps it locked while the
        /// image is alive.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(File)")]
        [Tooltip("Functions.GetImageHeight(String File)", "Int. Returns the height of an image <File>.")]
        public int GetImageHeight(string file)
        {
            using (var img = System.Drawing.Image.FromFile(file)) { return img.Height; }
        }

        /// <summary>
        /// Decodes first, so invalid base64 throws before any folder or file is created.
        /// File.Create replaces an existing file.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Path, Base64)")]
        [Tooltip("Functions.FileFromBase64(String Path, String Base64)", "Creates a file in <Path> from <Base64> data")]
        public void FileFromBase64(string path, string base64)
        {
            byte[] bytes = Convert.FromBase64String(base64);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            FileStream fs = File.Create(path);
            fs.Write(bytes, 0, bytes.Length);
            fs.Close();
        }

        /// <summary>
        /// Uses Encoding.Default for the bytes, so the result depends on the machine's default
        /// encoding for non-ASCII text.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(data)")]
        [Tooltip("Functions.StringToBase64(String data)", "String. Returns a base64 encription of the provided string.")]
        public string StringToBase64(string data)
        {
            return Convert.ToBase64String(Encoding.Default.GetBytes(data));
        }

        /// <summary>
        /// Without a range, the whole file is returned as base64. With a range, the PDF is loaded,
        /// the pages are extracted to a temp file named after the job and the source file, both
        /// QPDF documents are removed, and the temp file is read and deleted.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(File)")]
        [Tooltip("Functions.ReadFileAsBase64(String File, [String Range])", "String. Returns a base64 encription of the <File>.\n<pageRange> may be specified for pdf files.")]
        public string ReadFileAsBase64(string file, string pageRange = "")
        {
            byte[] bytes;
            if (string.IsNullOrWhiteSpace(pageRange))
            {
                bytes = File.ReadAllBytes(file);
            }
            else
            {
                var origQpdf = Statics.QPDF.SelectedDocument();
                try
                {
                    // A load or extraction returning 0 is raised as a script error, and the catch
                    // below restores the previously selected document.
                    if (Statics.QPDF.LoadFromFile(file, "") == 0)
                        throw new LanrolinException("Can't read pdf file \"" + file + "\"", LogFile.MessageType.Script);
                    int origDoc = Statics.QPDF.SelectedDocument();
                    if (Statics.QPDF.ExtractPageRanges(pageRange) == 0)
                        throw new LanrolinException("Can't extract range \"" + pageRange + "\" from file \"" + file +"\"", LogFile.MessageType.Script);
                    int docId = Statics.QPDF.SelectedDocument();
                    var fileName = Settings.SpoolFolder + Path.DirectorySeparatorChar + Ctl.JobNumber + "." + Path.GetFileNameWithoutExtension(file) + ".pdf";
                    Statics.QPDF.SaveToFile(fileName);
                    Statics.QPDF.RemoveDocument(docId);
                    Statics.QPDF.RemoveDocument(origDoc);
                    Statics.QPDF.SelectDocument(origQpdf);
                    
                    bytes = File.ReadAllBytes(fileName);
                    File.Delete(fileName);
                }
                catch (Exception ex) { Statics.QPDF.SelectDocument(origQpdf); throw ex; }
            }
            return Convert.ToBase64String(bytes);
        }
    }
}
