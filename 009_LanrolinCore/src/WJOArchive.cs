/*
 * Gives job scripts an Archive object that collects target folders or FTP addresses and copies the
 * job's file to each of them. PerformAction appends FileName, or the job file's own name, to every
 * collected path and passes the full names to PerformSingle. PerformSingle logs each target and
 * retries a failing one with a pause between attempts. For a local target, CopyToArchive creates
 * the folder and handles an existing file as Settings.ArchiveOverwrite says: it fails, picks a
 * free numbered name, or merges the new PDF after the old one through Statics.QPDF.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using static Lanrolin.Core.PDFHelper;

namespace Lanrolin.Core
{
    /// <summary>
    /// The Archive action: copies the job's document to one or more folders (or an FTP address),
    /// following Settings.ArchiveOverwrite and retrying as the Archive settings say.
    /// </summary>
    [ComVisible(true)]
    public class WJOArchive : LanrolinJobObject
    {
        /// <summary>
        /// In info the paths are folders or addresses. In the copy that PerformAction builds, they
        /// are full target file names.
        /// </summary>
        public class ArchiveInfo
        {
            public List<string> Paths = new List<string>();
            public bool FTP;
            public string Username = "";
            public string Password = "";
            public string Address = "";
            public DigitalSignature.DigitalSignatureInfo Sign;
            public bool DefaultSign;
            public List<PageRange> AddedFiles = new List<PageRange>();
        }

        public class ArchiveResult
        {
            public List<string> Files = new List<string>();
        }

        readonly ArchiveInfo info = new ArchiveInfo();

        public WJOArchive(JobControl Ctl) : base(Ctl)
        {
            // When a default folder is configured, it becomes the first path. A script that only
            // calls AddPath therefore archives to the default folder as well, while setting Path
            // replaces it.
            if (Settings.ArchiveDefaultPath != "")
                info.Paths.Add(Settings.ArchiveDefaultPath);
        }

        public static bool Include => true;

        public static new string ObjectName => "Archive";

        [WJO, Tooltip("Archive.Path", "String. Gets or Sets the folder (or FTP address) the job's document is archived to.")]
        public string Path
        {
            // Only the first entry is read or written. With no entries the getter gives "" and the
            // setter adds one.
            get { return info.Paths.Count > 0 ? info.Paths[0] : ""; }
            set { if (info.Paths.Count > 0) info.Paths[0] = value; else info.Paths.Add(value); }
        }

        [WJO, IsMethod, UseCall, Parameters("(Path)"), Tooltip("Archive.AddPath(String Path)", "Adds another folder (or FTP address) to archive the job's document to.")]
        public void AddPath(string path)
        {
            info.Paths.Add(path);
        }

        [WJO, Tooltip("Archive.FileName", "String. Gets or Sets the archived file's name. Empty uses the job's name.")]
        public string FileName { get; set; } = "";

        [WJO, Tooltip("Archive.FTP", "Bool. Gets or Sets whether the paths are FTP addresses.")]
        public bool FTP { get { return info.FTP; } set { info.FTP = value; } }

        [WJO, Tooltip("Archive.Username", "String. Gets or Sets the FTP user name.")]
        public string Username { get { return info.Username; } set { info.Username = value; } }

        [WJO, Tooltip("Archive.Password", "String. Gets or Sets the FTP password.")]
        public string Password { get { return info.Password; } set { info.Password = value; } }

        /// <summary>
        /// Archives the job file to every path of the script's Archive object.
        /// </summary>
        public ArchiveResult PerformAction()
        {
            // With FileName empty, a job file C:\Jobs\Q1.pdf is archived as Q1.pdf.
            string name = FileName != "" ? FileName : System.IO.Path.GetFileName(Ctl.JobFile);
            // A separate list, so info keeps its folder names and a second PerformAction does not
            // append the name twice.
            var job = new ArchiveInfo { Paths = new List<string>(), FTP = info.FTP, Username = info.Username, Password = info.Password };
            foreach (string p in info.Paths)
                job.Paths.Add(info.FTP ? p.TrimEnd('/') + "/" + name : System.IO.Path.Combine(LocalPath(p), name));
            return PerformSingle(Ctl, Ctl.JobFile, job);
        }

        /// <summary>
        /// Archives <paramref name="file"/> to each path of <paramref name="job"/> (each a full file
        /// name). The returned files are the names actually written.
        /// </summary>
        public ArchiveResult PerformSingle(JobControl ctl, string file, ArchiveInfo job)
        {
            var result = new ArchiveResult();
            foreach (string path in job.Paths)
            {
                // tries counts failed attempts, and the filter catches only while tries <
                // ArchiveRetries. With ArchiveRetries = 2 a target is attempted three times. The
                // third failure escapes to the caller and leaves any later targets unarchived.
                for (int tries = 0; ; tries++)
                {
                    try
                    {
                        ctl.Log.LogMessage("Archiving \"" + file + "\" to \"" + path + "\".", LogFile.MessageType.ProccessStep);
                        if (job.FTP)
                        {
                            FTPHelper.UploadFtpFile(path, file, job.Username, job.Password);
                            // For FTP the address itself is recorded, since no renaming applies
                            // there.
                            result.Files.Add(path);
                        }
                        else
                            result.Files.Add(CopyToArchive(file, LocalPath(path)));
                        // After a success, leaves the retry loop and moves on to the next target.
                        break;
                    }
                    catch (Exception e) when (tries < Settings.ArchiveRetries)
                    {
                        ctl.Log.LogMessage("Archive failed, retrying: " + e.Message, LogFile.MessageType.ProccessStep);
                        // The pause before the next attempt is Settings.ArchiveDelayRetries,
                        // passed to Statics.Sleep.
                        Statics.Sleep(Settings.ArchiveDelayRetries);
                    }
                }
            }
            return result;
        }

        private static string CopyToArchive(string file, string target)
        {
            // Creates any missing folders of the target; existing ones are left as they are.
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
            if (File.Exists(target))
            {
                switch (Settings.ArchiveOverwrite)
                {
                    case Settings.Overwrite.None:
                        // This exception is caught by PerformSingle's filter like any other, so it
                        // is retried as well.
                        throw new LanrolinException("Archive file \"" + target + "\" already exists.", LogFile.MessageType.ProccessStep);
                    case Settings.Overwrite.Increment:
                        string stem = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(target), System.IO.Path.GetFileNameWithoutExtension(target));
                        // With D:\A\Q1.pdf and D:\A\Q1_01.pdf present, 01 is taken and 02 is free,
                        // giving D:\A\Q1_02.pdf. D2 pads the number to two digits, and past 99 it
                        // simply grows.
                        int num = 1;
                        while (File.Exists(stem + "_" + num.ToString("D2") + System.IO.Path.GetExtension(target))) num++;
                        target = stem + "_" + num.ToString("D2") + System.IO.Path.GetExtension(target);
                        break;
                    case Settings.Overwrite.Append:
                        string merged = target + ".tmp";
                        // The shared "Archive" list is cleared first so no earlier entries join
                        // the merge. The old file comes first and the new one second, merged into
                        // target.tmp, which then replaces the old file. The return skips the plain
                        // copy below.
                        Statics.QPDF.ClearFileList("Archive");
                        Statics.QPDF.AddToFileList("Archive", target);
                        Statics.QPDF.AddToFileList("Archive", file);
                        Statics.QPDF.MergeFileListFast("Archive", merged);
                        File.Delete(target);
                        File.Move(merged, target);
                        return target;
                }
            }
            // Reached for a new target, for Increment's free name, and for an Overwrite value with
            // no case. In that last case overwrite=true replaces the existing file.
            File.Copy(file, target, true);
            return target;
        }

        private static string LocalPath(string path)
        {
            // Backslashes become the platform's separator, so Windows-style paths also work where
            // '/' is the separator. On Windows the path is unchanged.
            return path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
        }
    }
}
