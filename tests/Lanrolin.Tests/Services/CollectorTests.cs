/*
 * Drives the Collector service through Start and Stop against real folders and checks the spool
 * jobs it writes. SetFolderIntake puts Settings into a known state with only the folder source on.
 * RunOneTick relies on the first tick running inside Start, so one call does one scan. Each test
 * then adds its own settings, writes input files, runs ticks and reads back the control files, the
 * job counter, the backup folder and the recorded process runs.
 */
using System;
using System.IO;
using Lanrolin.Core;
using Xunit;

namespace Lanrolin.Tests.Services
{
    public class CollectorTests
    {
        /// <summary>
        /// The folder intake only: a short stability wait, a long sampling so that only the first
        /// tick (run inside Start) scans, and no other source.
        /// </summary>
        internal static void SetFolderIntake(ServiceScope scope, string folder)
        {
            // Every source flag is set here, so settings left by an earlier test cannot add mail,
            // remote or command checks.
            Settings.ServicesCollectorFolder = folder;
            Settings.ServicesCollectorSubfolders = false;
            Settings.ServicesCollectorFiletype = "*.pdf";
            Settings.ServicesCollectorSampling = 600000;
            Settings.ServicesCollectorTimeout = 20;
            Settings.ServicesCollectorCounter = 2;
            Settings.ServicesCollectorWaitForProcess = true;
            Settings.ServicesCollectorLog = Path.Combine(scope.Dir, "collector.log");
            Settings.ServicesCollectorDetailed = true;
            Settings.ServicesCollectorBackup = false;
            Settings.ServicesCollectorPOD = false;
            Settings.ServicesCollectorEmailCheck = false;
            Settings.ServicesCollectorRemote = false;
            Settings.ServicesCollectorCmdCheck = false;
            Settings.ServicesCollectorPerFileCmdCheck = false;
            // Counter back to 0 so the first job a test makes is 00000001.
            Settings.LastJobNumber = 0;
        }

        /// <summary>
        /// A new Collector on each call, so two calls give two separate first-tick scans, as the
        /// remote test uses.
        /// </summary>
        internal static void RunOneTick()
        {
            var collector = new global::Lanrolin.Core.Services.Collector();
            collector.Start();
            collector.Stop();
        }

        [Fact]
        public void DroppedPdfBecomesNumberedSpoolJobAndStartsTheProcess()
        {
            using (var scope = new ServiceScope())
            {
                string input = Path.Combine(scope.Dir, "In");
                string backup = Path.Combine(scope.Dir, "Backup");
                SetFolderIntake(scope, input);
                Settings.ServicesCollectorBackup = true;
                Settings.ServicesCollectorBackupFolder = backup;
                // With the counter at 41 the next job is 42, written as the eight-digit 00000042
                // for the .ctl, .org and .json files.
                Settings.LastJobNumber = 41;
                scope.UseProcessRecorder(null);
                Directory.CreateDirectory(input);
                byte[] pdf = ServiceScope.MakePdf("Invoice 42");
                File.WriteAllBytes(Path.Combine(input, "invoice.pdf"), pdf);
                // invoice.json shares the PDF's base name, so it travels with the job as
                // 00000042.json; notes.txt does not match *.pdf and is ignored.
                File.WriteAllText(Path.Combine(input, "invoice.json"), "{\"customer\":\"ACME\"}");
                File.WriteAllText(Path.Combine(input, "notes.txt"), "not a job");
                DateTime before = DateTime.Now.AddSeconds(-1);

                RunOneTick();

                string ctl = Path.Combine(scope.Spool, "00000042.ctl");
                Assert.True(File.Exists(ctl), "no control file; log: " + ServiceScope.ReadLog(Settings.ServicesCollectorLog));
                Assert.Equal(42, Settings.LastJobNumber);
                Assert.Equal(pdf, File.ReadAllBytes(Path.Combine(scope.Spool, "00000042.org")));
                Assert.Equal("{\"customer\":\"ACME\"}", File.ReadAllText(Path.Combine(scope.Spool, "00000042.json")));
                var job = new IniFile(ctl);
                Assert.Equal("42", job.ReadString("General", "OrigJobID"));
                Assert.Equal("invoice.pdf", job.ReadString("General", "Document"));
                Assert.Equal("Collector", job.ReadString("General", "SrcPrinterName"));
                Assert.Equal("PDF", job.ReadString("General", "Datatype"));
                // TotalSize is the byte length of the input PDF.
                Assert.Equal(pdf.Length.ToString(), job.ReadString("General", "TotalSize"));
                var control = new JobControl(ctl);
                Assert.Equal(Path.Combine(scope.Spool, "00000042.org"), control.OrgFile);
                Assert.Equal(Path.Combine(scope.Spool, "00000042.json"), control.JsonFile);

                // The input left the folder for the backup; other file types stay.
                Assert.False(File.Exists(Path.Combine(input, "invoice.pdf")));
                Assert.Equal(pdf, File.ReadAllBytes(Path.Combine(backup, "invoice.pdf")));
                Assert.True(File.Exists(Path.Combine(backup, "invoice.json")));
                Assert.True(File.Exists(Path.Combine(input, "notes.txt")));

                var runs = scope.ProcessRuns();
                Assert.Single(runs);
                Assert.Equal(new[] { ctl, "-p" }, runs[0]);
                Assert.True(Settings.ServicesCollectorLifesign > before);
            }
        }

        [Fact]
        public void FolderRulesForMaskCaseEmptyFilesSubfoldersAndBackupNames()
        {
            using (var scope = new ServiceScope())
            {
                string input = Path.Combine(scope.Dir, "In");
                string backup = Path.Combine(scope.Dir, "Backup");
                SetFolderIntake(scope, input);
                // Subfolders on makes Branch under the input scanned too, and BackupFolderSub
                // sends its backup to the same-named folder under the backup root.
                Settings.ServicesCollectorSubfolders = true;
                Settings.ServicesCollectorBackup = true;
                Settings.ServicesCollectorBackupFolder = backup;
                Settings.ServicesCollectorBackupFolderSub = true;
                scope.UseProcessRecorder(0);
                Directory.CreateDirectory(Path.Combine(input, "Branch"));
                Directory.CreateDirectory(Path.Combine(backup, "Branch"));
                // A zero-byte file matches the mask but must stay in place and take no job number.
                File.WriteAllBytes(Path.Combine(input, "empty.pdf"), new byte[0]);
                File.WriteAllBytes(Path.Combine(input, "Branch", "order.PDF"), ServiceScope.MakePdf("Order"));
                // An existing backup with the same name forces the name-clash handling checked
                // below.
                File.WriteAllText(Path.Combine(backup, "Branch", "order.PDF"), "an earlier order");

                RunOneTick();

                // "*.pdf" takes "order.PDF"; an empty file is left where it is and makes no job.
                Assert.True(File.Exists(Path.Combine(input, "empty.pdf")));
                // Only order.PDF took a number, so the counter moved from 0 to 1.
                Assert.Equal(1, Settings.LastJobNumber);
                var job = new IniFile(Path.Combine(scope.Spool, "00000001.ctl"));
                Assert.Equal("order.PDF", job.ReadString("General", "Document"));
                // A subfolder names the source and the backup subfolder; a name clash gets _00.
                Assert.Equal("CollectorBranch", job.ReadString("General", "SrcPrinterName"));
                Assert.Equal("an earlier order", File.ReadAllText(Path.Combine(backup, "Branch", "order.PDF")));
                // The new backup gets _00 before the extension instead of overwriting the earlier
                // file.
                Assert.True(File.Exists(Path.Combine(backup, "Branch", "order_00.PDF")));
                Assert.Single(scope.ProcessRuns());
            }
        }

        [Fact]
        public void AFileWithBothJsonSidecarsBecomesOneJobWithTheMetadataJson()
        {
            using (var scope = new ServiceScope())
            {
                string input = Path.Combine(scope.Dir, "In");
                SetFolderIntake(scope, input);
                scope.UseProcessRecorder(0);
                Directory.CreateDirectory(input);
                File.WriteAllBytes(Path.Combine(input, "order.pdf"), ServiceScope.MakePdf("Order"));
                // Both sidecars share the PDF's base name; the job's json must come from
                // order.metadata.json, not order.json.
                File.WriteAllText(Path.Combine(input, "order.json"), "{\"plain\":1}");
                File.WriteAllText(Path.Combine(input, "order.metadata.json"), "{\"metadata\":1}");

                RunOneTick();

                // The PDF leaving the input shows that two candidate sidecars still produced a
                // job.
                Assert.False(File.Exists(Path.Combine(input, "order.pdf")), "log: " + ServiceScope.ReadLog(Settings.ServicesCollectorLog));
                Assert.Equal("{\"metadata\":1}", File.ReadAllText(Path.Combine(scope.Spool, "00000001.json")));
                Assert.Single(scope.ProcessRuns());
            }
        }

        [Fact]
        public void RemoteFilesAreTakenSoEachBecomesOneJob()
        {
            using (var scope = new ServiceScope())
            {
                string remote = Path.Combine(scope.Dir, "Remote");
                SetFolderIntake(scope, Path.Combine(scope.Dir, "In"));
                Settings.ServicesCollectorSubfolders = true;
                // With the remote source on, files are taken from the Remote path on each tick;
                // RemoteSubdir and subfolder scanning mirror the Mail setup in the mail test.
                Settings.ServicesCollectorRemote = true;
                Settings.ServicesCollectorRemoteMultiplier = 1;
                Settings.ServicesCollectorRemotePath = remote;
                Settings.ServicesCollectorRemoteSubdir = "Remote";
                scope.UseProcessRecorder(0);
                Directory.CreateDirectory(remote);
                File.WriteAllBytes(Path.Combine(remote, "a.pdf"), ServiceScope.MakePdf("A"));
                File.WriteAllBytes(Path.Combine(remote, "b.pdf"), ServiceScope.MakePdf("B"));

                // Two ticks, two files: two jobs, two process runs and an empty remote folder mean
                // each file was taken once and none became two jobs.
                RunOneTick();
                RunOneTick();

                Assert.Equal(2, Settings.LastJobNumber);
                Assert.Equal(2, scope.ProcessRuns().Count);
                Assert.Empty(Directory.GetFiles(remote));
            }
        }
    }
}
