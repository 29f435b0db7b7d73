/*
 * Helpers for the processing program: an assembly resolver that loads System.Memory and
 * System.Buffers from the application folder, an archiver that copies a finished file to FTP or to
 * storage-provider paths with retries, and file routines that retry deletion or log rotation until
 * a time limit passes. Retry counts and delays come from Settings. On a script error, the error
 * flag is set in the external ini files named by a script object.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net.Mail;
using Lanrolin.Core;
using System.Collections.Generic;
using System.Linq;
using static Lanrolin.Core.WJOiTax;
using Lanrolin.Core.Helpers;
using Lanrolin.Core.Generals;

namespace Lanrolin.Process
{
    internal partial class Program
    {
        /// <summary>
        /// Handles only the two names checked below and loads them from the base directory; any
        /// other name, or a file that is not there, returns null so the runtime's normal resolution
        /// failure still happens.
        /// </summary>
        private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Get the name of the AssemblyItem the runtime could not resolve.
            // The call to AssemblyName just gets the name of the
            // AssemblyItem, minus the other information, like the version and
            // public key.
            System.Reflection.AssemblyName assemblyName = new System.Reflection.AssemblyName(args.Name);

            if (assemblyName.Name == "System.Memory" || assemblyName.Name == "System.Buffers")
            {
                // Set the path to the dependent AssemblyItem to the same directory
                // as the host AssemblyItem.
                string dependentAssemblyFilename = Path.Combine(
                    AppDomain.CurrentDomain.BaseDirectory,
                    assemblyName.Name + ".dll");

                // Load the dependent AssemblyItem from the specified path.
                if (File.Exists(dependentAssemblyFilename))
                {
                    System.Reflection.Assembly dependentAssembly = System.Reflection.Assembly.LoadFrom(dependentAssemblyFilename);

                    return dependentAssembly;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first destination path written, or an empty string in FTP mode. Throws
        /// LanrolinException once every attempt has failed.
        /// </summary>
        static String DoAutoArchive(WJOMail mail, List<string> arcfiles, string finFile)
        {
            int trys = 1;
            string archived = "";
            int i;
            Core.Generals.StorageProvider s;
            String destinationPath;
            // trys counts attempts from 1 and is set to 0 on success. With ArchiveRetries = 2,
            // attempts run at trys 1, 2 and 3; a third failure makes trys 4, which ends the loop
            // and triggers the throw below.
            while ((trys < Settings.ArchiveRetries + 2) && trys != 0)
            {

                try
                {
                    // FTP mode uploads only to the first entry of arcfiles.
                    if(mail.AutoArchiveFTP)
                        FTPHelper.UploadFtpFile(arcfiles[0], finFile, mail.AutoArchiveUsername, mail.AutoArchivePassword);
                    else
                    {
                        // A failure partway through the list restarts the whole list on the next
                        // attempt. Paths uploaded earlier then exist, so they get a numbered
                        // suffix.
                        for (i = 0; i < arcfiles.Count; i++)
                        {
                            // The provider is chosen for each target, and the path it can use
                            // comes back through destinationPath.
                            s = Core.Generals.StorageProvider.GetStorageProvider(arcfiles[i], out destinationPath);
                            if (s.FileExists(destinationPath))
                            {
                                int num = 1;

                                // Probes _01, _02, ... until a free name is found, e.g.
                                // report.pdf, report_01.pdf taken gives report_02.pdf. The name is
                                // lowercased, so the stored name loses its original casing; the folder
                                // keeps its own.
                                string folder = Path.GetDirectoryName(destinationPath), name = Path.GetFileName(destinationPath).ToLower();
                                while (s.FileExists(Path.Combine(folder, name.Replace(".pdf", "_" + num.ToString("D2") + ".pdf"))))
                                {
                                    num++;
                                }

                                destinationPath = Path.Combine(folder, name.Replace(".pdf", "_" + num.ToString("D2") + ".pdf"));
                                s.UploadFile(finFile, destinationPath);
                            }
                            else
                            {
                                s.UploadFile(finFile, destinationPath);
                            }
                            // Only the first target is recorded. After a retry, the value kept is
                            // still the one from the earliest attempt that got this far.
                            if (archived == "")
                                archived = destinationPath;
                        }
                    }
                    trys = 0;
                }
                catch (Exception e)
                {
                    // Waits ArchiveDelayRetries seconds even after the last failed attempt, before
                    // the loop ends.
                    trys++;
                    Sleep(Settings.ArchiveDelayRetries);
                }
            }

            if (trys >= Settings.ArchiveRetries + 2)
            {
                throw new LanrolinException("AutoArchive error.", LogFile.MessageType.Email);
            }

            return archived;
        }

        /// <summary>
        /// Retries File.Delete with no pause between tries until it succeeds or secondsToTry
        /// seconds have passed. Errors are never reported to the caller.
        /// </summary>
        static void TryDeleteFile(String file, double secondsToTry)
        {
            DateTime startTime = DateTime.Now;
            Boolean keepTrying = true;
            while (keepTrying)
            {
                try
                {
                    
                    File.Delete(file);
                    keepTrying = false;
                }
                catch // Eat all exceptions.
                {
                    if ((DateTime.Now - startTime).TotalSeconds > secondsToTry)
                    {
                        keepTrying = false;
                    }
                }
            }
        }

        /// <summary>
        /// Waits by spinning on the clock rather than yielding the thread, so the CPU stays busy
        /// for the whole delay.
        /// </summary>
        private static void Sleep(double seconds)
        {
            DateTime startTime = DateTime.Now;
            Boolean keepTrying = true;
            while (keepTrying)
            {
                if ((DateTime.Now - startTime).TotalSeconds > seconds)
                {
                    keepTrying = false;
                }
            }
        }

        /// <summary>
        /// Rotates the log only once it reaches 5 MB. Path.ChangeExtension turns app.log into
        /// app.old&lt;yyyyMMddHHmm&gt;.log, using the current minute.
        /// </summary>
        private static void TryRenameLogFile(string logfile, double secondsToTry)
        {
            int maxFileSize = 5 * 1024 * 1024; // 5 MB
                                               // Check file size
            string newLogExtension = ".old" + DateTime.Now.ToString("yyyyMMddHHmm") + ".log";
            string newLogFilename = Path.ChangeExtension(logfile, newLogExtension);

            FileInfo fi;

            try
            {
                fi = new FileInfo(logfile);

                // Returns early when the log is missing or still smaller than the limit.
                if (!fi.Exists || fi.Length < maxFileSize) // No exception in case of fi.Exists = false;
                    return;
            }
            catch // Eat all exceptions. In case of exception (say, process has opened the file) return.
            {
                return;
            }

            // Like TryDeleteFile, keeps retrying the move with no pause until it works or
            // secondsToTry runs out.
            DateTime startTime = DateTime.Now;
            Boolean keepTrying = true;
            while (keepTrying)
            {
                try
                {                    
                    fi.MoveTo(newLogFilename);
                    keepTrying = false;
                }
                catch // Eat all exceptions.
                {
                    if ((DateTime.Now - startTime).TotalSeconds > secondsToTry)
                    {
                        keepTrying = false;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the error flag in the external ini files of the calveMex data
        /// </summary>
        private static void calveMexExternalIniOnScriptError(bool calveMexEnabled, WJOiTax calveMexScriptObject)
        {
            try
            {
                // Nothing is written when the flag is off. Each entry in data gives one ini
                // target.
                if (calveMexEnabled)
                {
                    var iniFiles = calveMexScriptObject.data.Select(d => d.Value.ExternalIniParams);
                    foreach (var iniFile in iniFiles)
                    {
                        // Entries with a blank path or section are skipped.
                        if (!String.IsNullOrWhiteSpace(iniFile.Path) && !String.IsNullOrWhiteSpace(iniFile.Section))
                        {
                            // The inner catch means one ini that fails to write does not stop the
                            // others. The outer catch keeps this error path from ever throwing.
                            try
                            {
                                IniFile file = new IniFile(iniFile.Path);
                                file.WriteValue(iniFile.Section, "error", "1");
                            }
                            catch { }
                        }
                    }
                }
                        
            }
            catch { }
        }
    }
}
