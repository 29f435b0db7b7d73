/*
 * Runs a polling service that uploads PDFs from a watched folder to DocCycle, each guided by a
 * JSON .info file with the same name. A one-shot timer fires CheckFiles, which lists the PDFs
 * oldest first, waits until each stops growing and passes it to ProccessFile. The handler re-arms
 * the timer only while running is set, so scans never overlap and Stop ends the cycle.
 * ProccessFile reads the info file, takes the job id and page range from the PDF name, retries the
 * upload, then backs up or deletes both files. Start must run before Stop, because Start creates
 * the log.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Timers;
using Lanrolin.Core.Helpers;
using Lanrolin.Core.Models;
using WJODocCycle;
using static Lanrolin.Core.WJODocCycle;

namespace Lanrolin.Core.Services
{
    public class Uploader
    {
        /// <summary>
        /// Created in Start from the configured path, not in the constructor.
        /// </summary>
        private LogFile log;

        /// <summary>
        /// Runs as a one-shot timer (AutoReset false) that the elapsed handler restarts after each
        /// scan.
        /// </summary>
        private readonly Timer timer;

        /// <summary>
        /// Guards running together with the timer's Start and Stop, so Stop cannot interleave with
        /// the handler's restart.
        /// </summary>
        private readonly object timerLock = new object();

        /// <summary>
        /// Cleared by Stop; the elapsed handler checks it before re-arming.
        /// </summary>
        private bool running;

        public Uploader()
        {
            timer = new Timer();
        }

        public void Start()
        {
            log = new LogFile(Settings.ServicesUploaderLog);
            try
            {
                timer.Stop();
                timer.AutoReset = false;
                timer.Interval = Settings.ServicesUploaderSampling;
                // Detaching first stops repeated Start calls from attaching the handler twice,
                // which would run two scans for each tick.
                timer.Elapsed -= timer_Elapsed;
                timer.Elapsed += timer_Elapsed;
                // The folder is created up front so that the first scan's enumeration finds it.
                if (!Directory.Exists(Settings.ServicesUploaderFolder))
                {
                    Directory.CreateDirectory(Settings.ServicesUploaderFolder);
                }
                log.LogMessage("Service Starting.", LogFile.MessageType.ProccessStep);

                lock (timerLock)
                {
                    running = true;
                    timer.Start();
                }

                // The flag is set only once the timer has started; on failure it is left as it
                // was, and the exception is logged and passed on to the caller.
                Settings.ServicesUploaderFlag = true;
            }
            catch (Exception ex)
            {
                log.LogMessage("Error starting service: " + ex.Message, LogFile.MessageType.System);
                throw ex;
            }
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // The lifesign is stamped before each scan, so it shows when the last tick began
                // even if the scan runs long.
                Settings.ServicesUploaderLifesign = DateTime.Now;
                CheckFiles();
                if (Settings.ServicesUploaderDetailed)
                {
                    log.LogMessage("Starting Timer for " + timer.Interval + " ms.", LogFile.MessageType.ProccessStep);
                }
            }
            finally
            {
                // Restarting inside finally re-arms the timer even when CheckFiles throws; the
                // next interval counts from the end of the scan, not from its start.
                lock (timerLock)
                {
                    if (running)
                    {
                        timer.Start();
                    }
                }
            }
        }

        public void Stop()
        {
            // Uses the log that Start creates, so calling Stop first would dereference a null log.
            log.LogMessage("Service Stopping.", LogFile.MessageType.ProccessStep);

            lock (timerLock)
            {
                running = false;
                timer.Stop();
            }

            Settings.ServicesUploaderFlag = false;
        }

        private void CheckFiles()
        {
            if (Settings.ServicesUploaderDetailed)
            {
                log.LogMessage("Starting scan", LogFile.MessageType.ProccessStep);
            }
            var dir = Settings.ServicesUploaderFolder;
            // Takes only top-level .pdf files, sorted oldest creation time first; the sort reads
            // every file's info before the loop begins.
            var files = Directory.EnumerateFiles(dir, "*.pdf", SearchOption.TopDirectoryOnly).OrderBy(x => new FileInfo(x).CreationTime);

            foreach (var filePath in files)
            {
                log.LogMessage("File found: " + filePath, LogFile.MessageType.ProccessStep);

                // Wait until file not grows or timeout
                var originalSize = new FileInfo(filePath).Length;
                var tries = 0;

                if (Settings.ServicesUploaderDetailed)
                {
                    log.LogMessage("File size: " + originalSize, LogFile.MessageType.ProccessStep);
                }

                // Empty files are skipped and left in place, so they are checked again on the next
                // tick.
                if (originalSize > 0)
                {
                    // With ServicesUploaderCounter at 3 there are up to four sleep-and-compare
                    // rounds; each change in size sets a new baseline and uses up one round.
                    while (tries <= Settings.ServicesUploaderCounter)
                    {
                        Sleep(Settings.ServicesUploaderTimeout);
                        if (new FileInfo(filePath).Length == originalSize)
                        {
                            // File ready for processing
                            ProccessFile(filePath);
                            // Pushing tries past the limit ends the loop once the file has been
                            // processed.
                            tries = Settings.ServicesUploaderCounter + 1;
                        }
                        else
                        {
                            tries++;
                            originalSize = new FileInfo(filePath).Length;
                            if (Settings.ServicesUploaderDetailed)
                            {
                                log.LogMessage("New file size: " + originalSize, LogFile.MessageType.ProccessStep);
                            }
                        }
                    }
                }

                // A file whose size never settled is also logged here, but it stays in the folder
                // for the next scan.
                log.LogMessage("File Processed: " + filePath, LogFile.MessageType.ProccessStep);
            }
        }

        /// <summary>
        /// Blocks the calling thread by polling the clock in a tight loop until strictly more than
        /// the given milliseconds have passed.
        /// </summary>
        private void Sleep(double milliseconds)
        {
            var time = DateTime.Now;
            var keepWaiting = true;
            while (keepWaiting)
            {
                if ((DateTime.Now - time).TotalMilliseconds > milliseconds)
                {
                    keepWaiting = false;
                }
            }
        }

        private void ProccessFile(string filePath)
        {
            try
            {
                if (Settings.ServicesUploaderDetailed)
                {
                    log.LogMessage("Processing file " + filePath, LogFile.MessageType.ProccessStep);
                }

                var infoFilePath = filePath.Replace(".pdf", ".info");
                // Without the info file the PDF is removed, and the exception thrown here is
                // caught and logged by this method's outer catch.
                if (!File.Exists(infoFilePath))
                {
                    RemoveFile(filePath);
                    throw new LanrolinException("Could not find DocCycle info file " + infoFilePath, LogFile.MessageType.System);
                }

                var infoContent = "";
                using (var sr = new StreamReader(infoFilePath))
                {
                    infoContent = sr.ReadToEnd();
                }
                DocCycleInfo docCycleInfo;
                try
                {
                    docCycleInfo = JsonConvert.DeserializeObject<DocCycleInfo>(infoContent);
                }
                catch
                {
                    // A malformed info file causes both files to be removed, so they are not
                    // picked up again.
                    RemoveFile(filePath);
                    RemoveFile(infoFilePath);
                    throw new LanrolinException("DocCycle info file is not in correct format " + infoContent,
                        LogFile.MessageType.System);
                }

                var file = Path.GetFileNameWithoutExtension(filePath);
                // The name must have the form "jobId(range)": "J17(3-5)" gives jobId "J17" and
                // pagesRange "3 - 5". A name with no "(" makes Substring throw; the outer catch
                // logs it and leaves both files in place for the next scan.
                var jobId = file.Substring(0, file.IndexOf("("));
                var pagesRange = file.Substring(file.IndexOf("(") + 1).Replace(")", "").Replace("-", " - ");

                // Lanrolin.Process names control files ".Ctl", the Collector ".ctl".
                var ctlFilePath = Settings.SpoolFolder + Path.DirectorySeparatorChar + jobId + ".ctl";
                if (!File.Exists(ctlFilePath))
                    ctlFilePath = Path.ChangeExtension(ctlFilePath, ".Ctl");
                // If the control file does not load, ctlLog stays null and the DocCycle helpers
                // get null in place of the job control.
                JobControl jobControl = null;
                LogFile ctlLog;
                try
                {
                    jobControl = new JobControl(ctlFilePath);
                    ctlLog = jobControl.Log;
                }
                catch
                {
                    ctlLog = null;
                }

                if (ctlLog != null)
                {
                    ctlLog.LogMessage("Uploader service DocCyling pages " + pagesRange, LogFile.MessageType.ProccessStep);
                }

                // retry counts attempts from 1 and is set to 0 on success, which allows
                // DocCycleRetries + 1 attempts: 2 retries give attempts 1, 2 and 3. Each attempt
                // reads the file again and reconnects.
                var retry = 1;
                // Starts as a plain exception so that its Message can be read if every attempt
                // fails.
                Exception lastError = new Exception();
                while (retry < Settings.DocCycleRetries + 2 && retry != 0)
                {
                    try
                    {
                        var fileContent = Convert.ToBase64String(File.ReadAllBytes(filePath));
                        var usrPsw = DocCycleHelper.Connect(Settings.DocCycleUrl, docCycleInfo.Username, docCycleInfo.Password, docCycleInfo.Company, ctlLog != null ? jobControl : null);
                        var createCycleResponse = DocCycleHelper.CreateCycle(docCycleInfo, fileContent, usrPsw, ctlLog != null ? jobControl : null);
                        if (ctlLog != null)
                        {
                            ctlLog.LogMessage("Uploader service created Cycle with id " + createCycleResponse.Cycle.Id, LogFile.MessageType.ProccessStep);
                        }
                        // Start cycle
                        if (docCycleInfo.Start)
                        {
                            // Starting the cycle is optional for each info file and uses the id
                            // that CreateCycle returned.
                            DocCycleHelper.StartCycle(createCycleResponse.Cycle.Id, usrPsw, docCycleInfo.Message);
                            if (ctlLog != null)
                            {
                                ctlLog.LogMessage("Uploader service started Cycle " + createCycleResponse.Cycle.Id, LogFile.MessageType.ProccessStep);
                            }
                        }
                        retry = 0;
                        if (ctlLog != null)
                        {
                            ctlLog.LogMessage("Uploader service DocCycle finished pages " + pagesRange, LogFile.MessageType.ProccessStep);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ctlLog != null)
                        {
                            ctlLog.LogMessage("Uploader service error on attempt " + retry + ": " + ex.Message, LogFile.MessageType.DocCycle);
                        }
                        lastError = ex;
                        retry++;
                        // The delay also follows the last failed attempt, before the loop
                        // condition ends it.
                        Statics.Sleep(Settings.DocCycleDelayRetries);
                    }
                }
                // retry is still positive only when no attempt succeeded.
                if (retry > 0)
                {
                    log.LogMessage("DocCycle Error! " + lastError.Message, LogFile.MessageType.DocCycle);
                    if (ctlLog != null)
                    {
                        ctlLog.LogMessage("Uploader service DocCycle Error! " + lastError.Message, LogFile.MessageType.DocCycle);
                    }
                }

                // Both files are removed whether the upload succeeded or not.
                RemoveFile(filePath);
                RemoveFile(infoFilePath);
                log.LogMessage("Processing finished.", LogFile.MessageType.ProccessStep);
            }
            catch (Exception ex)
            {
                log.LogMessage("Error processing file " + filePath + ": " + ex.Message, LogFile.MessageType.System);
            }
        }

        /// <summary>
        /// Moves the file into the backup folder when backups are on, and otherwise deletes it. A
        /// name clash adds a two-digit suffix and takes the first free one: if a.pdf and a_00.pdf
        /// already exist, the file becomes a_01.pdf.
        /// </summary>
        private void RemoveFile(string filePath)
        {
            // Move to backup
            if (Settings.ServicesUploaderBackup)
            {
                var backupFolder = Settings.ServicesUploaderBackupFolder;
                log.LogMessage("Moving file to: " + backupFolder, LogFile.MessageType.ProccessStep);
                if (!Directory.Exists(backupFolder))
                {
                    Directory.CreateDirectory(backupFolder);
                }

                var destFilePath = backupFolder + Path.DirectorySeparatorChar + Path.GetFileName(filePath);
                if (File.Exists(destFilePath))
                {
                    var i = 0;
                    while (File.Exists(backupFolder + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filePath) + "_" + i.ToString("D2") + Path.GetExtension(filePath)))
                    {
                        i++;
                    }

                    destFilePath = backupFolder + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filePath) + "_" + i.ToString("D2") + Path.GetExtension(filePath);
                }
                File.Move(filePath, destFilePath);
                return;
            }
            if (Settings.ServicesUploaderDetailed)
            {
                log.LogMessage("Deleting file", LogFile.MessageType.ProccessStep);
            }
            File.Delete(filePath);
        }
    }
}
