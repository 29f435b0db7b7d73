/*
 * Runs one spooled print job from its control file to a finished PDF and, when the job is live,
 * its actions. The converted job data picks a template, whose start, per-page and finish scripts
 * run against job objects built for this job; the job object carries the template's action flags
 * through the scripts. The document is then saved as the job PDF, data is embedded in it, and it
 * is reloaded for the actions. Every failure is logged, recorded in the control file's Error and
 * passed to the error actions, and cleanup runs afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;

namespace Lanrolin.Process
{
    internal partial class Program
    {
        /// <summary>
        /// Processes one spooled job: Lanrolin.Process.Exe "&lt;control file&gt;" [-p]. With -p the job's
        /// actions are performed; without it the control file's Act decides, and a job without Act=1 is
        /// a test run. The exit code is 0 whenever the job was handled, failed or not; the job's Error
        /// tells how it ended.
        /// </summary>
        static int Main(string[] args)
        {
            Settings.Initialize();
            if (Settings.CustomAssemblyResolver)
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            TryRenameLogFile(Settings.Log.Path, 5);

            JobControl ctl;
            try
            {
                // With no arguments an empty path is passed, and a LanrolinException from the
                // constructor can only go to the global log because the job has no log of its own
                // yet.
                ctl = new JobControl(args.Length > 0 ? args[0] : "");
            }
            catch (LanrolinException e)
            {
                Settings.Log.LogMessage(e.Message, e.Type);
                return 0;
            }
            // Written at once: the Processor starts every control file whose Error is still empty.
            ctl.Error = JobControl.ErrorCode.NoError;
            // Requiring an index above 0 means "-p" counts only after the control file argument;
            // at position 0 it would be the control file path itself.
            if (Array.IndexOf(args, "-p") > 0)
                ctl.Act = true;
            TryRenameLogFile(ctl.Log.Path, 5);

            // Declared outside the try block so the error handling around the scripts can reach
            // it.
            WJOiTax calveMex = null;
            try
            {
                ctl.Log.LogMessage("Processing job " + ctl.JobNumber + ".", LogFile.MessageType.ProccessStep);
                var data = new Dictionary<string, string>();
                Converter.ConvertJob(ctl, data);

                Template template = Template.MatchList(ctl, Settings.Templates, data);
                ctl.Template = template.Path;
                ctl.Log.LogMessage("Template: " + (template.Path == null || template.Path == "" ? "none" : template.ID) + ".", LogFile.MessageType.ProccessStep);

                Statics.QPDF.LoadFromFile(ctl.CnvFile, "");
                // The converted document's index is kept so it can be selected again after the
                // scripts, whatever documents they load or select.
                int document = Statics.QPDF.SelectedDocument();

                var objects = new Dictionary<string, LanrolinJobObject>();
                var scripter = new ScriptHelper();
                foreach (var type in Statics.GetJobObjects())
                {
                    // Types without a constructor taking a JobControl are skipped, so later
                    // lookups by ObjectName throw KeyNotFoundException if a needed object was
                    // skipped, which ends as UnknownError.
                    if (type.Value.GetConstructor(new[] { typeof(JobControl) }) == null) continue;
                    objects.Add(type.Key, (LanrolinJobObject)Activator.CreateInstance(type.Value, ctl));
                    scripter.AddScriptObject(type.Key, objects[type.Key]);
                }
                var job = (WJOJob)objects[WJOJob.ObjectName];
                var functions = (WJOFunctions)objects[WJOFunctions.ObjectName];
                var page = (WJOPage)objects[WJOPage.ObjectName];
                calveMex = (WJOiTax)objects[WJOiTax.ObjectName];
                functions.Scripter = scripter;
                // The template's flags seed the job object, and the values it holds after the
                // scripts are the ones copied into the control file and used to choose actions.
                job.SetJobData(data);
                job.Print = template.Print;
                job.Sign = template.Sign;
                job.Archive = template.Archive;
                job.Mail = template.Mail;
                job.POD = template.POD;
                job.DocCycle = template.DocCycle;
                job.DocServer = template.DocServer;
                job.Fax = template.Fax;
                job.Command = template.Command;
                job.SignPad = template.SignPad;
                job.Wizard = template.Wizard;
                job.calveMex = template.calveMex;

                try
                {
                    scripter.RunScript("Start", 0, template.ScriptStart ?? "");
                    // NextPage returns 0 once no pages are left, so the Main script runs once per
                    // page number returned before that.
                    for (int number = page.NextPage(); number != 0; number = page.NextPage())
                        scripter.RunScript("Main", number, template.ScriptPage ?? "");
                    scripter.RunScript("Finish", 0, template.ScriptFinish ?? "");
                }
                catch (LanrolinException)
                {
                    // Only LanrolinExceptions from the scripts get this extra step; the rethrow
                    // lets the handlers below still set Error and run OnError.
                    calveMexExternalIniOnScriptError(job.calveMex, calveMex);
                    throw;
                }

                Statics.QPDF.SelectDocument(document);
                // This action runs before the inserted pages are drawn and before the job PDF is
                // saved, and only on a live run.
                if (job.calveMex && ctl.Act)
                    calveMex.PerformAction();
                // The files the scripts inserted (Job.InsertFile) go in at their pages, in the order given.
                foreach (var added in job.AddedPages)
                    job.DrawFile(added.Value.FileName, added.Value.PageFrom, added.Value.PageTo, added.Key, added.Value.Unsig, added.Value.FlattenAnnot);
                // The job PDF sits beside the control file and is named by job number, for example
                // job 123 in C:\Spool gives C:\Spool\123.Pdf.
                ctl.JobFile = Path.Combine(Path.GetDirectoryName(ctl.Path), ctl.JobNumber + ".Pdf");
                ctl.PagesJob = Statics.QPDF.PageCount();
                Statics.QPDF.SaveToFile(ctl.JobFile);
                // The in-memory document is released once saved; data is then embedded into the
                // saved file, not into the released document.
                Statics.QPDF.RemoveDocument(document);
                ((WJOEmbeddedData)objects[WJOEmbeddedData.ObjectName]).DoEmbedData(ctl.JobFile, 1, 0);
                // The actions work on the job document as saved, selected.
                Statics.QPDF.LoadFromFile(ctl.JobFile, "");

                ctl.ActionPrint = job.Print;
                ctl.ActionSign = job.Sign;
                ctl.ActionArchive = job.Archive;
                ctl.ActionMail = job.Mail;
                ctl.ActionPOD = job.POD;
                ctl.ActionDocCycle = job.DocCycle;
                ctl.ActionDocServer = job.DocServer;
                ctl.ActionWizard = job.Wizard;
                ctl.ActionFax = job.Fax;
                ctl.ActionCommand = job.Command;
                ctl.ActionSignPad = job.SignPad;

                // A test run still writes the job PDF and the Action flags; only the actions
                // themselves are left out.
                if (!ctl.Act)
                    ctl.Log.LogMessage("Test run: no action is performed.", LogFile.MessageType.ProccessStep);
                else
                    PerformActions(ctl, template, job, functions, objects);

                ctl.Log.LogMessage("Job " + ctl.JobNumber + " processed.", LogFile.MessageType.ProccessStep);
            }
            catch (calveMexAuthenticationRequired e)
            {
                ctl.Log.LogMessage(e.Message, e.Type);
                ctl.calveMexAuth = new KeyValuePair<string, string>(e.UserID, e.ApplicationName);
                // The calveMexHelper error value is cast into the control file's ErrorCode, so
                // both enums must agree on that number.
                ctl.Error = (JobControl.ErrorCode)calveMexHelper.calveMexError.Authorization_Needs_To_Validate;
                // Kept for the iTaxer, which runs the job again once the user is authorised.
                ctl.Save = true;
                OnError(ctl, e.Message);
            }
            catch (calveMexNoEmergencyNumbers e)
            {
                ctl.Log.LogMessage(e.Message, e.Type);
                ctl.Error = JobControl.ErrorCode.calveMexError;
                // Kept for the iTaxer, which runs the job again when the connection returns.
                ctl.Save = true;
                OnError(ctl, e.Message);
            }
            catch (LanrolinException e)
            {
                ctl.Log.LogMessage(e.Message, e.Type);
                ctl.Error = JobControl.ErrorCode.LanrolinError;
                OnError(ctl, e.Message);
            }
            catch (Exception e)
            {
                // The exception type name is logged with the message because an unexpected
                // exception's message alone may not say what failed.
                ctl.Log.LogMessage(e.GetType().Name + ": " + e.Message, LogFile.MessageType.System);
                ctl.Error = JobControl.ErrorCode.UnknownError;
                OnError(ctl, e.Message);
            }

            // Cleanup runs once any of the handlers above has finished, so a failed job is cleaned
            // up too unless Save was set.
            Cleanup(ctl);
            return 0;
        }

        static void PerformActions(JobControl ctl, Template template, WJOJob job, WJOFunctions functions, Dictionary<string, LanrolinJobObject> objects)
        {
            // Actions run in this fixed order, each only when its job flag is set; an exception in
            // one skips the rest and reaches Main's handlers.
            if (job.Sign)
            {
                var sign = (WJOSign)objects[WJOSign.ObjectName];
                sign.PerformSingle(ctl, ctl.JobFile, sign.SignatureInfo);
            }
            if (job.Print)
                ((WJOPrint)objects[WJOPrint.ObjectName]).PerformAction(functions.UserData);
            if (job.Archive)
                ((WJOArchive)objects[WJOArchive.ObjectName]).PerformAction();
            if (job.Mail)
                PerformMail(ctl, template, (WJOMail)objects[WJOMail.ObjectName], objects);
            if (job.POD)
                ((WJOPOD)objects[WJOPOD.ObjectName]).PerformAction(ctl, objects);
            if (job.DocCycle)
                ((WJODocCycle)objects[WJODocCycle.ObjectName]).PerformAction(ctl, objects);
            if (job.DocServer)
                ((WJODocServer)objects[WJODocServer.ObjectName]).PerformAction();
            if (job.Wizard)
                ((WJOWizard)objects[WJOWizard.ObjectName]).PerformAction(ctl, objects, template.ScriptWizard ?? "");
            // "%1" in the configured command line becomes the job PDF path, so "copy %1 D:\Out"
            // runs as "copy C:\Spool\123.Pdf D:\Out", synchronously in the spool directory.
            if (job.Command && Settings.CommandLine != "")
                Core.Generals.ExecuteCmd.ExecuteSync(Settings.CommandLine.Replace("%1", ctl.JobFile), Path.GetDirectoryName(ctl.Path));
        }

        /// <summary>
        /// SaveOnError keeps the job's files, PrintOnError prints the job to ErrorPrinter and
        /// SendOnError mails the error to ErrorAddress.
        /// </summary>
        static void OnError(JobControl ctl, string message)
        {
            // Setting Save makes Cleanup keep this job's files.
            if (Settings.SaveOnError)
                ctl.Save = true;
            try
            {
                // If the failure came before the job PDF was written, JobFile is empty or missing
                // and the original spooled file is printed instead.
                if (Settings.PrintOnError && Settings.ErrorPrinter != "")
                    PrinterHelper.SendFileToPrinter(Settings.ErrorPrinter, File.Exists(ctl.JobFile) ? ctl.JobFile : ctl.OrgFile, "Lanrolin error: " + ctl.JobName);
                if (Settings.SendOnError && Settings.ErrorAddress != "")
                    SendErrorMail(ctl, message);
            }
            catch (Exception e)
            {
                // Failures of the error actions are only logged, so Main still reaches Cleanup and
                // returns 0.
                ctl.Log.LogMessage("Error action failed: " + e.Message, LogFile.MessageType.System);
            }
        }

        /// <summary>
        /// With DeleteFiles on, a job that is not to be saved leaves no files, and spooled jobs
        /// older than DeleteIfOlder days are removed as well.
        /// </summary>
        static void Cleanup(JobControl ctl)
        {
            if (!Settings.DeleteFiles)
                return;

            var jobs = new List<JobControl>();
            // The current job is removed only when nothing has asked to keep it.
            if (!ctl.Save)
                jobs.Add(ctl);
            // The pattern "*.?tl" matches control files whose three-letter extension ends in "tl";
            // the current job is excluded by path, and saved jobs are never removed.
            if (Settings.DeleteIfOlder > 0)
                foreach (string file in Directory.GetFiles(Path.GetDirectoryName(ctl.Path), "*.?tl"))
                {
                    var old = new JobControl(file);
                    // For example, DeleteIfOlder 7 removes unsaved jobs spooled more than seven
                    // days before now.
                    if (file != ctl.Path && !old.Save && old.SpoolDateTime < DateTime.Now.AddDays(-Settings.DeleteIfOlder))
                        jobs.Add(old);
                }

            foreach (var old in jobs)
            {
                // Empty names are skipped, and the control file comes last, after the files it
                // names.
                foreach (string file in new[] { old.OrgFile, old.CnvFile, old.JobFile, old.JsonFile, old.PdfStringsFile, old.Log.Path, old.Path })
                    if (file != "" && File.Exists(file))
                        TryDeleteFile(file, 5);
            }
        }
    }
}
