/*
 * Watches a drop folder on a timer and hands each file that has stopped growing to an external
 * processing program, and can also pull new files into that folder from a mobile puller tool, a
 * mailbox or a remote store. Start resets the state, makes the first tick run at once, and arms a
 * one-shot timer that each tick re-arms until Stop clears the running flag under the shared lock.
 * Each tick runs the enabled fetchers every N ticks, using per-source counters, and then scans the
 * folder. A file counts as stable when its size is unchanged across a wait. It is then copied into
 * the spool folder under a new job number, with a control file describing it, and the source is
 * moved to a backup folder or deleted.
 */
namespace Lanrolin.Core.Services
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Security.Principal;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Timers;
    using Lanrolin.Core.Generals;
    using Lanrolin.Core.Helpers;

    using Timer = System.Timers.Timer;

    /// <summary>
    /// Ticks never overlap, because the timer is one-shot and is re-armed only at the end of a
    /// tick, so the counters and the log are touched by one tick at a time.
    /// </summary>
    public class Collector
    {
        /// <summary>
        /// Created by Start; ReceiveEmails and ReceiveRemote are public and may run before Start,
        /// so they use a null check and rethrow their errors when no log exists yet.
        /// </summary>
        private LogFile log;

        private readonly Timer timer;

        /// <summary>
        /// Guards running and the timer restart together, so Stop cannot interleave with the re-arm
        /// in timer_Elapsed.
        /// </summary>
        private readonly object timerLock = new object();

        private bool running;

        /// <summary>
        /// Tick counters, one per fetch source; each fetcher runs when its counter reaches its
        /// multiplier, and the counter then goes back to zero.
        /// </summary>
        private int counterPod;

        private int counterCmd;

        private int counterEmail;

        private int counterRemote;

        /// <summary>
        /// Placeholders replaced in the per-file command parameters with the spool paths of the
        /// input and output files.
        /// </summary>
        private const string PHInFile = "{{InFile}}";
        private const string PHOutFile = "{{OutFile}}";
        /// <summary>
        /// The timer is only created here; its interval, mode and handler are set by Start.
        /// </summary>
        public Collector()
        {
            this.timer = new Timer();
        }

        public void Start()
        {
            this.log = new LogFile(Settings.ServicesCollectorLog);
            // Counters restart at zero, so after a restart each source again waits its full
            // multiplier of ticks, except that a multiplier of 1 or less fires on the first tick.
            this.counterPod = 0;
            this.counterCmd = 0;
            this.counterEmail = 0;
            this.counterRemote = 0;
            try
            {
                this.timer.Stop();
                // One-shot mode: the interval is counted from the end of one tick to the start of
                // the next, so a slow scan delays polling instead of stacking ticks.
                this.timer.AutoReset = false;
                this.timer.Interval = Settings.ServicesCollectorSampling;
                // The handler is detached first, so calling Start again on one instance keeps a
                // single handler attached.
                this.timer.Elapsed -= this.timer_Elapsed;
                this.timer.Elapsed += this.timer_Elapsed;
                // The drop folder is created when absent, so the first scan does not fail on a
                // missing directory.
                if (!Directory.Exists(Settings.ServicesCollectorFolder))
                {
                    Directory.CreateDirectory(Settings.ServicesCollectorFolder);
                }

                this.log.LogMessage("Service Starting.", LogFile.MessageType.ProccessStep);

                this.running = true;
                // The first tick runs synchronously on the caller's thread, so Start returns only
                // after one full fetch and scan; its finally block then arms the timer.
                timer_Elapsed(null, null);
            }
            catch (Exception ex)
            {
                this.log.LogMessage("Error starting service: " + ex.Message, LogFile.MessageType.System);
                // After logging, the error is passed on to the caller, so a failed start is not
                // silent.
                throw ex;
            }
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Stamped at the start of every tick, before any work, even if the tick later
                // fails.
                Settings.ServicesCollectorLifesign = DateTime.Now;
                if (Settings.ServicesCollectorPOD)
                {
                    this.counterPod += 1;
                    // Example: with a sampling of 5000 ms and a multiplier of 12, the mobile
                    // collection runs on every 12th tick, about once a minute plus the time the
                    // ticks take.
                    if (this.counterPod >= Settings.ServicesCollectorPodMultiplier)
                    {
                        this.counterPod = 0;
                        this.CollectSyletorMobile();
                    }
                }

                if (Settings.ServicesCollectorEmailCheck)
                {
                    this.counterEmail += 1;
                    if (this.counterEmail >= Settings.ServicesCollectorEmailMultiplier)
                    {
                        this.counterEmail = 0;
                        this.ReceiveEmails();
                    }
                }

                if (Settings.ServicesCollectorRemote)
                {
                    this.counterRemote += 1;
                    if (this.counterRemote >= Settings.ServicesCollectorRemoteMultiplier)
                    {
                        this.counterRemote = 0;
                        this.ReceiveRemote();
                    }
                }

                if (Settings.ServicesCollectorCmdCheck)
                {
                    this.counterCmd += 1;
                    if (this.counterCmd >= Settings.ServicesCollectorCmdMultiplier)
                    {
                        this.counterCmd = 0;
                        this.RunCmd();
                    }
                }

                // The scan runs after all fetchers, so files saved into the drop folder during
                // this tick are picked up in the same tick.
                this.CheckFiles();
                if (Settings.ServicesCollectorDetailed)
                    this.log.LogMessage("Starting Timer for " + this.timer.Interval + " ms.", LogFile.MessageType.ProccessStep);
            }
            finally
            {
                // The timer is restarted in finally, so an exception in the tick does not stop
                // polling. After Stop it stays stopped, even if a tick was already running.
                lock (this.timerLock)
                {
                    if (this.running)
                    {
                        this.timer.Start();
                    }
                }
            }
        }

        public void Stop()
        {
            this.log.LogMessage("Service Stopping.", LogFile.MessageType.ProccessStep);
            lock (this.timerLock)
            {
                this.running = false;
                this.timer.Stop();
            }
        }

        private void CheckFiles()
        {
            if (Settings.ServicesCollectorDetailed)
                this.log.LogMessage("Starting scan", LogFile.MessageType.ProccessStep);

            List<string> files = new List<string>();
            // Masks come from a comma-separated setting and are not trimmed, so a space after a
            // comma becomes part of the mask.
            foreach (string filetype in Settings.ServicesCollectorFiletype.Split(','))
            {
                // The mask matches without case, as on Windows; on Linux the file-system mask
                // alone is case-sensitive ("*.pdf" would miss "SCAN.PDF").
                files.AddRange(Directory.EnumerateFiles(Path.Combine(Settings.ServicesCollectorFolder),
                    "*",
                    Settings.ServicesCollectorSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).Where(f => FitsMask(Path.GetFileName(f), filetype)));
            }

            foreach (string file in files)
            {
                this.log.LogMessage("File found: " + file, LogFile.MessageType.ProccessStep);
                long size = new FileInfo(file).Length;
                int count = 0;
                if (Settings.ServicesCollectorDetailed)
                    this.log.LogMessage("File size: " + size, LogFile.MessageType.ProccessStep);
                // Empty files are never processed; they are only logged and stay in the folder for
                // later scans.
                if (size > 0)
                {
                    // Stability check: each pass waits the timeout and compares the length.
                    // Example: with a counter of 2, up to three waits are made; if the size
                    // changes at every check, the file is left for a later scan.
                    while (count <= Settings.ServicesCollectorCounter)
                    {
                        this.Sleep(Settings.ServicesCollectorTimeout);
                        if (new FileInfo(file).Length.Equals(size))
                        {
                            this.ProccessFile(file);
                            // Setting the count past the limit ends the loop right after the file
                            // is handed off.
                            count = Settings.ServicesCollectorCounter + 1;
                        }
                        else
                        {
                            count++;
                            size = new FileInfo(file).Length;
                            if (Settings.ServicesCollectorDetailed)
                                this.log.LogMessage("New file size: " + size, LogFile.MessageType.ProccessStep);
                        }
                    }
                }

                // Logged for every file found, including those skipped as empty or still growing.
                log.LogMessage("File Processed: " + file, LogFile.MessageType.ProccessStep);
            }

            if (Settings.ServicesCollectorDetailed)
                this.log.LogMessage("Scan completed", LogFile.MessageType.ProccessStep);
        }

        /// <summary>
        /// Waits by looping on the clock until more than the given milliseconds have passed,
        /// without yielding the thread; the tick's thread is held for the whole wait.
        /// </summary>
        private void Sleep(double milliseconds)
        {
            DateTime now = DateTime.Now;
            var loop = true;
            while (loop)
            {
                if ((DateTime.Now - now).TotalMilliseconds <= milliseconds)
                    continue;
                loop = false;
            }
        }

        private void ProccessFile(string filePath)
        {
            try
            {
                if (Settings.ServicesCollectorDetailed)
                    this.log.LogMessage("Processing File: " + filePath, LogFile.MessageType.ProccessStep);
                // crear org y ctl:
                int jobNum = Settings.LastJobNumber = ++Settings.LastJobNumber;

                // The job number is the stored last number plus one, written back at once; for
                // example 41 becomes 42, giving a control file named 00000042.ctl in the spool
                // folder, with .org, .pre and .json files sharing that base name.
                string filename = Path.Combine(Settings.SpoolFolder,
                    string.Format("{0:D8}", jobNum) +
                    ".ctl");
                // Sub-path of the file's folder under the drop folder, both compared with a
                // trailing separator. Example: drop folder C:\Col\In and a file in C:\Col\In\Scan
                // gives "Scan"; a file directly in the drop folder gives an empty string. The
                // relative URI has any "../In" or "..\In" text removed and its slashes turned into
                // the platform separator.
                string subdir =
                    Settings.ServicesCollectorFolder + (Settings.ServicesCollectorFolder.Last() != Path.DirectorySeparatorChar ? Path.DirectorySeparatorChar.ToString() : "") ==
                    Path.GetDirectoryName(filePath) + (Path.GetDirectoryName(filePath).Last() != Path.DirectorySeparatorChar ? Path.DirectorySeparatorChar.ToString() : "") ? ""
                    : new Uri(Settings.ServicesCollectorFolder + (Settings.ServicesCollectorFolder.Last() != Path.DirectorySeparatorChar ? Path.DirectorySeparatorChar.ToString() : "")).MakeRelativeUri(new Uri(Path.GetDirectoryName(filePath)))
                    .ToString().Replace("../In", "").Replace("..\\In", "").Replace('/', Path.DirectorySeparatorChar);
                int tries = 1;
                if (Settings.ServicesCollectorDetailed)
                    this.log.LogMessage("Creating Org file: " + filename.Replace(".ctl", ".org"), LogFile.MessageType.ProccessStep);
                // The copy to the .org file is attempted at most nine times; a verified copy sets
                // tries to 0, which ends the loop.
                while (tries > 0 && tries < 10)
                {
                    File.Copy(filePath, filename.Replace(".ctl", ".org"));
                    if (File.Exists(filename.Replace(".ctl", ".org")))
                    {
                        if (Settings.ServicesCollectorDetailed)
                            this.log.LogMessage("Org file verified.", LogFile.MessageType.ProccessStep);
                        tries = 0;
                    }
                    else
                    {
                        this.log.LogMessage("Org file not created on try " + tries, LogFile.MessageType.ProccessStep);
                        tries++;
                    }
                }
                if (Settings.ServicesCollectorPerFileCmdCheck)
                {
                    Process process = new Process();
                    process.StartInfo.FileName = Settings.ServicesCollectorPerFileCmdExe;
                    process.StartInfo.CreateNoWindow = true;
                    // When the parameters name an output file, the copy is renamed to .pre and
                    // given as input, so the command writes the .org the rest of the job reads;
                    // otherwise the command gets the .org path as its input.
                    if (Settings.ServicesCollectorPerFileCmdParams.Contains(PHOutFile))
                    {
                        File.Move(filename.Replace(".ctl", ".org"), filename.Replace(".ctl", ".pre"));
                        process.StartInfo.Arguments = Settings.ServicesCollectorPerFileCmdParams.Replace(PHInFile, filename.Replace(".ctl", ".pre")).Replace(PHOutFile, filename.Replace(".ctl", ".org"));
                    }
                    else
                    {
                        process.StartInfo.Arguments = Settings.ServicesCollectorPerFileCmdParams.Replace(PHInFile, filename.Replace(".ctl", ".org"));
                    }
                    if (Settings.ServicesCollectorDetailed)
                        this.log.LogMessage("Running cmd: " + process.StartInfo.FileName + " " + process.StartInfo.Arguments, LogFile.MessageType.ProccessStep);
                    process.Start();
                    // The per-file command must finish before the control file is written and the
                    // source is moved or deleted.
                    process.WaitForExit();
                }
                // Sidecar names: for scan.pdf these are scan.json and scan.metadata.json. A .json
                // source is skipped here, since its plain sidecar path would be the file itself.
                string jsonPath = Path.ChangeExtension(filePath, "json");
                string metadataJsonPath = Path.ChangeExtension(filePath, "metadata.json");
                //determinar si hay un json.. y mover.
                if (Path.GetExtension(filePath).ToLower() != ".json")
                {
                    if (File.Exists(jsonPath))
                        File.Copy(jsonPath, filename.Replace(".ctl", ".json"));
                    // Both sidecars are copied to the same target. If both exist, the metadata
                    // json replaces the plain one.
                    if (File.Exists(metadataJsonPath))
                        File.Copy(metadataJsonPath, filename.Replace(".ctl", ".json"), true);
                }

                if (Settings.ServicesCollectorDetailed)
                    this.log.LogMessage("Creating CTL file: " + filename, LogFile.MessageType.ProccessStep);

                // The control file is an INI file in the spool folder; its keys describe the job,
                // and OrgFile and JsonFile point to the spooled copies.
                IniFile iFile = new IniFile(filename);
                iFile.WriteValue("General", "OrigJobID", jobNum.ToString());
                // The sub-path is appended without a separator, so a file in the Scan subfolder
                // gets the source printer name CollectorScan.
                iFile.WriteValue("General", "SrcPrinterName", "Collector" + subdir);
                iFile.WriteValue("General", "MachineName", Environment.MachineName);
                try
                {
                    // The owner of the source file is read from its access control list; any
                    // exception here writes Unknown instead of failing the job.
                    iFile.WriteValue("General", "UserName", File.GetAccessControl(filePath).GetOwner(typeof(NTAccount)).ToString());
                }
                catch
                {
                    iFile.WriteValue("General", "UserName", "Unknown");
                }
                iFile.WriteValue("General", "Document", Path.GetFileName(filePath));
                iFile.WriteValue("General", "NotifyName", "Collector");
                iFile.WriteValue("General", "Datatype", "PDF");
                iFile.WriteValue("General", "TimeSpooled", DateTime.Now.ToLongTimeString());
                iFile.WriteValue("General", "DateSpooled", DateTime.Now.ToShortDateString());
                // The size is read while the source still exists, so this has to come before the
                // backup move or the delete below.
                iFile.WriteValue("General", "TotalSize", new FileInfo(filePath).Length.ToString());
                iFile.WriteValue("General", "OrgFile", filename.Replace(".ctl", ".org"));
                if (File.Exists(filename.Replace(".ctl", ".json")))
                {
                    iFile.WriteValue("General", "JsonFile", filename.Replace(".ctl", ".json"));
                }
                iFile.WriteValue("General", "DstnPrinterName", "Collector");
                // With backup on, the source goes to the backup folder, optionally under the same
                // sub-path; otherwise it and its sidecars are deleted.
                if (Settings.ServicesCollectorBackup)
                {
                    string backupFolder = Settings.ServicesCollectorBackupFolder + (Settings.ServicesCollectorBackupFolderSub ? Path.DirectorySeparatorChar + subdir : "");
                    this.log.LogMessage("Moving file to: " + backupFolder, LogFile.MessageType.ProccessStep);
                    if (!Directory.Exists(backupFolder))
                        Directory.CreateDirectory(backupFolder);
                    var path = backupFolder + Path.DirectorySeparatorChar + Path.GetFileName(filePath);
                    // Name clash in the backup folder: report.pdf becomes report_00.pdf, or
                    // report_01.pdf if that exists too, and so on, using the first free two-digit
                    // suffix.
                    if (File.Exists(path))
                    {
                        var fileTry = 0;
                        while (File.Exists(backupFolder + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filePath) + "_" + fileTry.ToString("D2") + Path.GetExtension(filePath)))
                            fileTry++;
                        path = backupFolder + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filePath) + "_" + fileTry.ToString("D2") + Path.GetExtension(filePath);
                    }

                    File.Move(filePath, path);
                    // Sidecars follow the source into the backup folder, under the backed-up
                    // file's name with a .json extension.
                    if (File.Exists(jsonPath))
                        File.Move(jsonPath, path.Replace(Path.GetExtension(path), ".json"));
                    if (File.Exists(metadataJsonPath))
                        File.Move(metadataJsonPath, path.Replace(Path.GetExtension(path), ".json"));
                }
                else
                {
                    if (Settings.ServicesCollectorDetailed)
                        this.log.LogMessage("Deleting file", LogFile.MessageType.ProccessStep);
                    File.Delete(filePath);

                    if (File.Exists(jsonPath))
                        File.Delete(jsonPath);
                    if (File.Exists(metadataJsonPath))
                        File.Delete(metadataJsonPath);
                }

                if (Settings.ServicesCollectorDetailed)
                    this.log.LogMessage("Running Lanrolin Process for " + filePath, LogFile.MessageType.ProccessStep);
                // The processing program gets the quoted control file path and the -p switch;
                // unless waiting is configured, the tick goes on without waiting for it to end.
                Process p = new Process();
                p.StartInfo.Arguments = "\"" + filename + "\" -p";
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.FileName = Settings.ProcessPath;
                p.Start();
                if (Settings.ServicesCollectorDetailed)
                    this.log.LogMessage("Process began:" + filename.Replace(".ctl", ".org"), LogFile.MessageType.ProccessStep);
                if (Settings.ServicesCollectorWaitForProcess)
                    p.WaitForExit();
                this.log.LogMessage("Processing finished.", LogFile.MessageType.ProccessStep);
            }
            catch (Exception ex)
            {
                // Any failure is only logged. If it happens before the source is moved or deleted,
                // the file stays in the folder and a later scan spools it again under a new job
                // number.
                this.log.LogMessage("Error processing file " + filePath + ": " + ex.Message, LogFile.MessageType.System);
            }
        }

        private void CollectSyletorMobile()
        {
            if (Settings.ServicesCollectorDetailed)
                this.log.LogMessage("Starting SyletorMobile Collection", LogFile.MessageType.ProccessStep);
            try
            {
                // Each argument is quoted: run, server URL, user, password, organization, and the
                // target folder, which is the drop folder's POD subfolder. The puller lives in the
                // Dlls folder beside the settings file.
                string command = "\"" + Path.Combine(Path.GetDirectoryName(Statics.SettingsPath), "Dlls", "SyletorMobileDocumentsPuller.exe") + "\" " +
                "\"run\" \"" + Settings.ServicesCollectorPODUrl + "\" \"" + Settings.ServicesCollectorPODUser + "\" \"" + Settings.ServicesCollectorPODPassword +
                "\" \"" + Settings.ServicesCollectorPODOrganization + "\" \"" + Path.Combine(Settings.ServicesCollectorFolder, Settings.ServicesCollectorPODSubdir) + "\"";
                // When a password is set, it is replaced by asterisks in the logged command line.
                if (Settings.ServicesCollectorDetailed)
                    this.log.LogMessage("Running command: " + (string.IsNullOrEmpty(Settings.ServicesCollectorPODPassword) ? command : command.Replace(Settings.ServicesCollectorPODPassword, "****")), LogFile.MessageType.ProccessStep);
                // Runs synchronously, with the Dlls folder as working directory, so the tick waits
                // for the puller to finish.
                ExecuteCmd.ExecuteSync(command, Path.Combine(Path.GetDirectoryName(Statics.SettingsPath), "Dlls"));
            }
            catch (Exception ex)
            {
                this.log.LogMessage("Error in SyletorMobile: " + ex.Message, LogFile.MessageType.System);
            }
            if (Settings.ServicesCollectorDetailed)
                this.log.LogMessage("SyletorMobile Collection complete", LogFile.MessageType.ProccessStep);
        }

        /// <summary>
        ///     The receive mails.
        /// </summary>
        public void ReceiveEmails()
        {
            // The null check on log lets this public method run before Start; errors are then
            // thrown instead of logged.
            if (Settings.ServicesCollectorDetailed)
                log?.LogMessage("Starting Email Collection", LogFile.MessageType.ProccessStep);
            // Attachments go to the email subfolder of the drop folder, or to the alternate path
            // when it is enabled and not empty; the message JSON always goes to the email
            // subfolder.
            string emailSubdir = Settings.ServicesCollectorFolder + Path.DirectorySeparatorChar + Settings.ServicesCollectorEmailSubdir;
            string folder = emailSubdir;
            if (Settings.ServicesCollectorEmailAlternatePathEnabled && !string.IsNullOrEmpty(Settings.ServicesCollectorEmailAlternatePath))
                folder = Settings.ServicesCollectorEmailAlternatePath;
            try
            {
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                // The connection always uses SSL, on the configured server, credentials, protocol
                // and port.
                var oServer = new EAGetMail.MailServer(
              Settings.ServicesCollectorEmailServer,
              Settings.ServicesCollectorEmailUser,
              Settings.ServicesCollectorEmailPassword,
              Settings.ServicesCollectorEmailProtocol)
                {
                    Port = (int)Settings.ServicesCollectorEmailPort,
                    SSLConnection = true
                };

                var oClient = new EAGetMail.MailClient("EAGETMAIL-LICENSE-KEY-PLACEHOLDER");

                // Connect mail server
                oClient.Connect(oServer);

                // Retrieve email list
                // GetMailInfosParam.Reset() is necessary if you run GetMailInfos at the second time.
                oClient.GetMailInfosParam.Reset();

                oClient.GetMailInfosParam.GetMailInfosOptions = (EAGetMail.GetMailInfosOptionType)2;

                EAGetMail.MailInfo[] infos = oClient.GetMailInfos();
                if (Settings.ServicesCollectorDetailed)
                    log?.LogMessage("Total {" + infos.Length + "} email(s)", LogFile.MessageType.ProccessStep);
                for (int i = 0; i < infos.Length; i++)
                {
                    EAGetMail.MailInfo info = infos[i];
                    if (Settings.ServicesCollectorDetailed)
                        log?.LogMessage("Index: " + info.Index + "; Size: " + info.Size + "; UIDL: " + info.UIDL, LogFile.MessageType.ProccessStep);
                    EAGetMail.Mail oMail = oClient.GetMail(info);
                    List<string> savedDocuments = new List<string>();
                    // Only attachments whose names match one of the configured file masks are
                    // saved, using the same matching as the folder scan.
                    foreach (EAGetMail.Attachment oAttachment in oMail.Attachments.Where(a => Settings.ServicesCollectorFiletype.Split(',').Any(m => FitsMask(a.Name, m))))
                    {
                        string attAdress = Path.Combine(folder, Path.GetFileName(oAttachment.Name));
                        // Name clash: inv.pdf becomes inv_00.pdf, or the next free two-digit
                        // suffix, the same scheme as the backup folder.
                        if (File.Exists(attAdress))
                        {
                            var fileTry = 0;
                            while (File.Exists(Path.GetDirectoryName(attAdress) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(attAdress) + "_" + fileTry.ToString("D2") + Path.GetExtension(attAdress)))
                                fileTry++;
                            attAdress = Path.GetDirectoryName(attAdress) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(attAdress) + "_" + fileTry.ToString("D2") + Path.GetExtension(attAdress);
                        }
                        // The subject is written first, to the attachment's full name plus the
                        // configured extension, for example inv.pdf.txt for ".txt".
                        if (Settings.ServicesCollectorEmailSaveSubject && !string.IsNullOrEmpty(Settings.ServicesCollectorEmailSubjectFileExt))
                        {
                            File.WriteAllText(attAdress + Settings.ServicesCollectorEmailSubjectFileExt, oMail.Subject);
                        }
                        oAttachment.SaveAs(attAdress, false);
                        savedDocuments.Add(attAdress);
                    }

                    // One JSON per message, only when at least one attachment was saved; it holds
                    // the sender, recipients, dates and subject, and lists the saved paths.
                    if (Settings.ServicesCollectorEmailSaveMessageJson && savedDocuments.Count > 0)
                    {
                        if (!Directory.Exists(emailSubdir))
                            Directory.CreateDirectory(emailSubdir);
                        // A new GUID names each JSON file, so no name clash is possible.
                        var filename = emailSubdir + Path.DirectorySeparatorChar + Guid.NewGuid().ToString() + ".json";
                        JObject saveMessage = new JObject
                        {
                            ["messageInfo"] = new JObject
                            {
                                ["sentDate"] = oMail.SentDate,
                                ["receivedDate"] = oMail.ReceivedDate,
                                ["subject"] = oMail.Subject,
                                ["fromAddress"] = oMail.From.Address,
                                ["toAddress"] = string.Join(";", oMail.To.Select(ma => ma.Address)),
                                ["ccAddress"] = string.Join(";", oMail.Cc.Select(ma => ma.Address))
                            },
                            ["messageAttachments"] = new JArray(savedDocuments)
                        };
                        File.WriteAllText(filename, saveMessage.ToString(), Settings.ConverterJsonEncoding);
                    }

                    // Mark it as read
                    if (Settings.ServicesCollectorEmailProtocol != EAGetMail.ServerProtocol.Pop3) 
                        oClient.MarkAsRead(info, true);

                    // Delete it now
                    if (Settings.ServicesCollectorEmailDelete)
                        oClient.Delete(info);
                }

                // The session is closed only after every message is handled; an exception skips
                // the rest of the messages and the Quit call.
                oClient.Quit();
            }
            catch (Exception ep)
            {
                // Errors are logged under the Email type once Start has created the log.
                if (log == null) throw ep;

                log.LogMessage(ep.Message, LogFile.MessageType.Email);
            }
        }

        /// <summary>
        ///     The receive cmd.
        /// </summary>
        public void RunCmd()
        {
            if (Settings.ServicesCollectorDetailed)
                this.log.LogMessage("Starting Run Commandline", LogFile.MessageType.ProccessStep);
            // The wait setting goes both to the Executer and to the choice below.
            Executer executer = new Executer(Settings.ServicesCollectorCmdExe, Settings.ServicesCollectorCmdParams, false, Settings.ServicesCollectorCmdWait);
            // A wait of zero or more runs the command on the tick's thread, delaying the tick; a
            // negative wait runs it on a background thread, so the tick goes on at once and the
            // thread does not keep the process alive.
            if (Settings.ServicesCollectorCmdWait >= 0)
            {
                executer.Run();
            }
            else
            {
                Thread closeThread = new Thread(executer.Run)
                {
                    IsBackground = true
                };
                closeThread.Start();
            }
        }

        public void ReceiveRemote()
        {
            if (Settings.ServicesCollectorDetailed)
                this.log.LogMessage("Starting Remote Fetching", LogFile.MessageType.ProccessStep);
            try
            {
                // The provider is chosen from the remote path setting, which also yields the path
                // to list from, passed out as origpath.
                var provider = StorageProvider.GetStorageProvider(Settings.ServicesCollectorRemotePath, out string origpath);
                foreach (var filetype in Settings.ServicesCollectorFiletype.Split(','))
                {
                    // Listing is repeated for each file mask, and descends into subfolders when
                    // the collector subfolder setting is on.
                    foreach (var file in provider.ListFiles(origpath, filetype,
                            Settings.ServicesCollectorSubfolders))
                    {
                        try
                        {
                            var dir = provider.DirectoryPath(file, origpath);
                            // Example: a remote file in folder a/b is saved as the remote
                            // subfolder of the drop folder, then a\b, then the file name, keeping
                            // its layout.
                            var path = Path.Combine(Settings.ServicesCollectorFolder,
                                           Settings.ServicesCollectorRemoteSubdir) + Path.DirectorySeparatorChar
                                       + dir.Replace('/', Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar +
                                       provider.GetFileInfo(file).FileName;
                            if(Settings.ServicesCollectorDetailed)
                            this.log.LogMessage("downloading file " + file, LogFile.MessageType.ProccessStep);
                            // The destination keeps the remote folder layout under the remote
                            // subfolder. Files that are already there are overwritten; a file
                            // downloaded completely is removed from the remote side.
                            provider.DownloadFile(file, path, true);
                        }
                        catch (Exception ex)
                        {
                            // The error is logged with the file name and then rethrown, so the
                            // outer handler logs it again and the rest of this run is not fetched.
                            log?.LogMessage("an error occured while fetching remote file " + file + ": " + ex.Message, LogFile.MessageType.System);
                            throw ex;
                        }

                    }
                }
            }
            catch (Exception e)
            {
                // Without a log, meaning Start has not run, the error goes to the caller instead.
                if (log == null) throw e;

                log.LogMessage(e.Message, LogFile.MessageType.System);
            }
        }

        /// <summary>
        ///     Comprueba si el nombre fichero se ajusta a la máscara especificada.
        /// </summary>
        /// <param name="sFileName">Nombre del fichero.</param>
        /// <param name="sFileMask">Máscara.</param>
        /// <returns>True o False en función de si el nombre se ajusta a la máscara o no.</returns>
        private bool FitsMask(string sFileName, string sFileMask)
        {
            // Converts a file mask to a regex that ignores case: "*.pdf" becomes "^.*[.]pdf$", so it
            // matches the whole name, as the file-system mask does.
            Regex mask = new Regex(
                "^" + sFileMask.Replace(".", "[.]").Replace("*", ".*").Replace("?", ".") + "$",
                RegexOptions.IgnoreCase);
            return mask.IsMatch(sFileName);
        }
    }
}
