/*
 * Drives Lanrolin's Windows Forms windows against a temporary spool folder. Each test builds a
 * TestJobs with its settings and spools jobs. Inside Ui.Run it then opens a window, works its
 * controls by name, and checks grid rows, files on disk or recorded process starts. Modal dialogs
 * and message boxes are answered in Ui.Answer and Ui.AnswerMessageBox callbacks while the click
 * that opened them is still running. Settings and Statics are process-wide, so each test sets the
 * values it relies on before opening a window. Jobs are spooled before the window opens unless the
 * test is about picking up new jobs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lanrolin.Core;
using Lanrolin.Interface;
using Xunit;

namespace Lanrolin.Tests.Interface
{
    /// <summary>
    /// Lanrolin.exe's windows under Xvfb. The tests start behind the licence check: they create
    /// MainWindow (or the window under test) themselves over a spool folder with jobs.
    /// </summary>
    public class InterfaceTests
    {
        // Refresh on spool events, keep no prompt on closing ("Save Jobs" off).
        private const string WindowSettings = "RefreshRate=0\r\nDeleteFiles=1\r\n";

        /// <summary>
        /// Show followed by DoEvents processes the queued window messages, so work posted while the
        /// window was shown has run before a test reads the grid.
        /// </summary>
        private static MainWindow OpenMain()
        {
            var window = new MainWindow();
            window.Show();
            Application.DoEvents();
            return window;
        }

        /// <summary>
        /// The grid is looked up by its control name on each call, so helpers always read the grid
        /// the window holds at that moment.
        /// </summary>
        private static DataGridView Grid(MainWindow window) => Ui.Find<DataGridView>(window, "dgvJobs");

        /// <summary>
        /// Rows are matched through DataBoundItem, so the grid must be bound to JobControl objects.
        /// Single throws when no row, or more than one row, carries the number, which fails the
        /// test at once if a filter or delete left the list other than expected.
        /// </summary>
        private static DataGridViewRow Row(MainWindow window, string number) =>
            Grid(window).Rows.Cast<DataGridViewRow>().Single(r => ((JobControl)r.DataBoundItem).JobNumber == number);

        /// <summary>
        /// Setting CurrentCell moves the selection to that cell, so ClearSelection runs after it
        /// and the whole row is then marked alone. Callers that need a batch add more rows
        /// afterwards with row.Selected = true.
        /// </summary>
        private static void Select(MainWindow window, DataGridViewRow row)
        {
            DataGridView grid = Grid(window);
            grid.CurrentCell = row.Cells[3];
            grid.ClearSelection();
            row.Selected = true;
        }

        /// <summary>
        /// Ribbon buttons are fetched by field name through Ui.Field rather than through the
        /// Controls tree as Ui.Find does. PerformClick runs the handler synchronously, so any
        /// dialog it opens must be answered by a Ui.Answer callback.
        /// </summary>
        private static void Click(MainWindow window, string ribbonButton) => Ui.Field<RibbonButton>(window, ribbonButton).PerformClick();

        /// <summary>
        /// Sorted so assertions do not depend on the grid's row order, e.g. after a refresh adds
        /// 000103 the result is still 000101, 000102, 000103.
        /// </summary>
        private static string[] Numbers(MainWindow window) =>
            Grid(window).Rows.Cast<DataGridViewRow>().Select(r => ((JobControl)r.DataBoundItem).JobNumber).OrderBy(n => n).ToArray();

        /// <summary>
        /// Points Settings.ProcessPath at a recorder that writes down its arguments, one line per
        /// start, and returns the file it writes.
        /// </summary>
        private static string RecordProcessor(TestJobs jobs)
        {
            // Both files sit in the test's own folder, so they go away with the TestJobs.
            string recorded = Path.Combine(jobs.Folder, "recorded.txt");
            string recorder = Path.Combine(jobs.Folder, "recorder.sh");
            // echo "$@" writes all arguments of one start as one line, e.g. "<control file> -p",
            // appended so several starts add several lines.
            File.WriteAllText(recorder, "#!/bin/sh\necho \"$@\" >> \"" + recorded + "\"\n");
            // WaitForExit makes the script executable before anything can start it; a start before
            // chmod finishes would fail.
            System.Diagnostics.Process.Start("chmod", "+x \"" + recorder + "\"").WaitForExit();
            // ProcessPath is a process-wide setting, so the recorder stays in place for the rest
            // of the test.
            Lanrolin.Core.Settings.ProcessPath = recorder;
            return recorded;
        }

        [Fact]
        public void MainWindowListsTheJobsOfTheSpoolFolder()
        {
            using (var jobs = new TestJobs(WindowSettings))
            {
                // The strings after the number are page texts: the job names asserted below are
                // "Job " plus the number, not "Alpha" or "Beta".
                jobs.NewJob("000101", "Alpha");
                jobs.NewJob("000102", "Beta");
                Ui.Run(() =>
                {
                    using (MainWindow window = OpenMain())
                    {
                        Assert.Equal(new[] { "000101", "000102" }, Numbers(window));
                        Assert.Equal("Job 000102", ((JobControl)Row(window, "000102").DataBoundItem).JobName);

                        // A job spooled while the window is open is listed on the next refresh.
                        jobs.NewJob("000103", "Gamma");
                        // Clicking Refresh makes the check independent of when the spool watcher
                        // fires.
                        Click(window, "rbtnGeneralInterfaceRefresh");
                        Assert.Equal(new[] { "000101", "000102", "000103" }, Numbers(window));
                        window.Close();
                    }
                });
            }
        }

        [Fact]
        public void SearchSelectsTheMatchingJobAndFilterListsOnlyMatches()
        {
            using (var jobs = new TestJobs(WindowSettings))
            {
                foreach (string number in new[] { "000111", "000112", "000113" }) jobs.NewJob(number, "Page");
                Ui.Run(() =>
                {
                    using (MainWindow window = OpenMain())
                    {
                        // Searching runs down from the current row, so the job searched for is the last row.
                        DataGridView grid = Grid(window);
                        // The number is read from the grid's third row instead of assumed, since
                        // the row order is the grid's own.
                        string last = ((JobControl)grid.Rows[2].DataBoundItem).JobNumber;
                        Select(window, grid.Rows[0]);
                        // Because job names are "Job " plus the number, the term "Job " + last
                        // matches one job only.
                        Ui.Answer<SearchWindow>(() => Click(window, "rbtnGeneralInterfaceSearch"), search =>
                        {
                            Ui.Find<ComboBox>(search, "cmbField").SelectedItem = "Job Name";
                            Ui.Find<TextBox>(search, "txtTerm").Text = "Job " + last;
                            Ui.Find<RadioButton>(search, "rdoAll").Checked = true;
                            Ui.Find<Button>(search, "btnOK").PerformClick();
                        });
                        // Exactly one row may be selected after the search, and it must be the one
                        // searched for.
                        Assert.Equal(last, ((JobControl)grid.SelectedRows.Cast<DataGridViewRow>().Single().DataBoundItem).JobNumber);

                        Ui.Answer<FilterWindow>(() => Click(window, "rbtnGeneralInterfaceFilter"), filter =>
                        {
                            // Of 000111, 000112 and 000113 only one number and one name contain
                            // "112".
                            Ui.Find<TextBox>(filter, "txtTerm").Text = "112";
                            Ui.Find<Button>(filter, "btnOK").PerformClick();
                        });
                        Assert.Equal(new[] { "000112" }, Numbers(window));

                        // Negated, the same filter lists the others; cleared, every job.
                        Ui.Answer<FilterWindow>(() => Click(window, "rbtnGeneralInterfaceFilter"), filter =>
                        {
                            // Only the negate box is set here; the term is not retyped, so the
                            // filter window must keep "112" from the last filter for the two
                            // others to be listed.
                            Ui.Find<CheckBox>(filter, "chkNegate").Checked = true;
                            Ui.Find<Button>(filter, "btnOK").PerformClick();
                        });
                        Assert.Equal(new[] { "000111", "000113" }, Numbers(window));
                        Click(window, "rbtnGeneralInterfaceFilterClear");
                        // After clearing, all three spooled jobs are back.
                        Assert.Equal(3, grid.Rows.Count);
                        window.Close();
                    }
                });
            }
        }

        [Fact]
        public void DeleteRemovesTheJobsFilesButNotASavedJobs()
        {
            using (var jobs = new TestJobs(WindowSettings))
            {
                // A log message is written so that the log file exists and the delete must remove
                // it too.
                JobControl doomed = jobs.NewJob("000121", "Delete me");
                doomed.Log.LogMessage("Spooled", LogFile.MessageType.ProccessStep);
                // Read before the delete: once the control file is gone, JobControl.Log would write a new one.
                string[] doomedFiles = { doomed.Path, doomed.OrgFile, doomed.Log.Path };
                JobControl kept = jobs.NewJob("000122", "Keep me");
                // A saved job is only reported with an OK box, and its files stay.
                kept.Save = true;
                // 000124 is saved and sits between 000123 and 000125, which the last batch below
                // relies on.
                JobControl first = jobs.NewJob("000123", "Page"), saved = jobs.NewJob("000124", "Page"), third = jobs.NewJob("000125", "Page"), fourth = jobs.NewJob("000126", "Page");
                saved.Save = true;
                Ui.Run(() =>
                {
                    using (MainWindow window = OpenMain())
                    {
                        Select(window, Row(window, "000122"));
                        Ui.AnswerMessageBox(() => Click(window, "rbtnGeneralJobDelete"), "OK");
                        Assert.True(File.Exists(kept.Path) && File.Exists(kept.OrgFile));

                        Select(window, Row(window, "000121"));
                        Ui.AnswerMessageBox(() => Click(window, "rbtnGeneralJobDelete"), "Yes");
                        // None of the three paths may still exist.
                        Assert.DoesNotContain(doomedFiles, File.Exists);
                        // The spool watcher refreshes the list.
                        Assert.True(Ui.WaitFor(() => Grid(window).Rows.Count == 5));

                        // A batch answered No deletes nothing, and the next delete asks again.
                        Select(window, Row(window, "000125"));
                        // 000125 and 000126 now form a batch of two.
                        Row(window, "000126").Selected = true;
                        Ui.AnswerMessageBox(() => Click(window, "rbtnGeneralJobDelete"), "No");
                        // A No for the batch leaves both jobs' files.
                        Assert.True(File.Exists(third.Path) && File.Exists(fourth.Path));
                        Select(window, Row(window, "000126"));
                        Ui.AnswerMessageBox(() => Click(window, "rbtnGeneralJobDelete"), "Yes");
                        // The new delete asked again: its Yes removes 000126, leaving 000122 to
                        // 000125.
                        Assert.False(File.Exists(fourth.Path));
                        Assert.True(Ui.WaitFor(() => Grid(window).Rows.Count == 4));

                        // A batch that stops at a saved job in its middle leaves no Yes behind for the next delete.
                        Select(window, Row(window, "000123"));
                        // 000123, 000124 and 000125 are selected, with the saved job in the
                        // middle.
                        Row(window, "000124").Selected = true;
                        Row(window, "000125").Selected = true;
                        // The outer answer presses OK on the untitled message box raised for the
                        // saved job while the inner Yes is still pending.
                        Ui.Answer(() => Ui.AnswerMessageBox(() => Click(window, "rbtnGeneralJobDelete"), "Yes"),
                            f => f.GetType().Name.Contains("MessageBox") && f.Text == "", f => Ui.Find<Button>(f, "OK").PerformClick());
                        // Which of 000123 and 000125 survives depends on the order the selected
                        // rows are handled in, so the test only requires that exactly one of them
                        // still exists.
                        JobControl left = new[] { first, third }.Single(j => File.Exists(j.Path));
                        // Four rows drop to three: one job of the batch was deleted.
                        Assert.True(Ui.WaitFor(() => Grid(window).Rows.Count == 3));
                        Select(window, Row(window, left.JobNumber));
                        // Answering No here keeps the job, so the earlier Yes was not carried over
                        // to this delete.
                        Ui.AnswerMessageBox(() => Click(window, "rbtnGeneralJobDelete"), "No");
                        Assert.True(File.Exists(left.Path));
                        window.Close();
                    }
                });
            }
        }

        [Fact]
        public void SaveAndUnsaveMarkTheControlFile()
        {
            using (var jobs = new TestJobs(WindowSettings))
            {
                JobControl job = jobs.NewJob("000131", "Page");
                Ui.Run(() =>
                {
                    using (MainWindow window = OpenMain())
                    {
                        // The Save menu item toggles the mark on the selected job.
                        Select(window, Row(window, "000131"));
                        ToolStripMenuItem save = Ui.Field<ToolStripMenuItem>(window, "tsmiSave");
                        save.PerformClick();
                        Assert.Contains("Save=1", File.ReadAllText(job.Path));
                        save.PerformClick();
                        Assert.Contains("Save=0", File.ReadAllText(job.Path));
                        // A fresh JobControl reads the control file, so the value is checked on
                        // disk and not only in memory.
                        Assert.False(new JobControl(job.Path).Save);
                        window.Close();
                    }
                });
            }
        }

        [Fact]
        public void ProcessStartsTheProcessorOnEachSelectedJob()
        {
            using (var jobs = new TestJobs(WindowSettings))
            {
                string recorded = RecordProcessor(jobs);
                JobControl job = jobs.NewJob("000141", "Page");
                Ui.Run(() =>
                {
                    using (MainWindow window = OpenMain())
                    {
                        Select(window, Row(window, "000141"));
                        Click(window, "rbtnGeneralJobProcess");
                        // The processor runs as a separate process, so the test polls until its
                        // line has been written.
                        Assert.True(Ui.WaitFor(() => File.Exists(recorded) && File.ReadAllText(recorded).Contains("-p")));
                        // One start, with the control file's path followed by -p.
                        Assert.Equal(job.Path + " -p", File.ReadAllText(recorded).Trim());
                        window.Close();
                    }
                });
            }
        }

        [Fact]
        public void ReprintSendsThePageRangesCsvLinesToARawPrinter()
        {
            // Office is a printer of the stand-in and a CUPS queue, so the print dialog lists it.
            string printed = Path.Combine(TestJobs.BinFolder, "Printers", "Office");
            // CSVLines=2 splits the job into pages of two lines; eight lines give four pages.
            using (var jobs = new TestJobs(WindowSettings + "[Converts]\r\nOffice=9\r\n[Converters]\r\nCSVLines=2\r\n"))
            {
                JobControl job = jobs.NewJob("000145", "Page");
                File.WriteAllLines(job.OrgFile, Enumerable.Range(1, 8).Select(n => "line " + n));
                // Output is cleared before the run so that 0001.prn can only come from this
                // reprint; the finally removes it again.
                if (Directory.Exists(printed)) Directory.Delete(printed, true);
                try
                {
                    Ui.Run(() =>
                    {
                        using (MainWindow window = OpenMain())
                        {
                            Select(window, Row(window, "000145"));
                            // The wait sits inside the action: the print dialog must be answered
                            // before the file can appear.
                            Ui.Answer(() =>
                            {
                                Click(window, "rbtnGeneralJobReprint");
                                Assert.True(Ui.WaitFor(() => File.Exists(Path.Combine(printed, "0001.prn"))));
                            }, f => f.Text == "Print", dialog =>
                            {
                                // The printer is the only ComboBox in the Printer group; the range
                                // boxes are taken in order, from and to.
                                Ui.Find<GroupBox>(dialog, "Printer").Controls.OfType<ComboBox>().Single().SelectedItem = "Office";
                                Ui.Find<RadioButton>(dialog, "Pages").Checked = true;
                                TextBox[] range = Ui.Find<GroupBox>(dialog, "Print range").Controls.OfType<TextBox>().ToArray();
                                range[0].Text = "2";
                                range[1].Text = "3";
                                Ui.Find<Button>(dialog, "OK").PerformClick();
                            });
                            // Pages 2 to 3 of two lines each are lines 3 to 6.
                            Assert.Equal(new[] { "line 3", "line 4", "line 5", "line 6" }, File.ReadAllText(Path.Combine(printed, "0001.prn")).Split('\n'));
                            window.Close();
                        }
                    });
                }
                finally
                {
                    if (Directory.Exists(printed)) Directory.Delete(printed, true);
                }
            }
        }

        [Fact]
        public void EmbeddedDataViewerGetsTheChosenPdfAsOneArgument()
        {
            using (var jobs = new TestJobs(WindowSettings))
            {
                // Two spaces in the name check that the path reaches the viewer as one argument,
                // neither split nor collapsed.
                string pdf = Path.Combine(jobs.Folder, "Invoice  March.pdf");
                TestJobs.MakePdf(pdf, "Page");
                Ui.Run(() =>
                {
                    using (MainWindow window = OpenMain())
                    {
                        Ui.Answer(() => Click(window, "rbtnToolsMiscEmbeddedDataViewer"), f => f.Text == "Open", dialog =>
                        {
                            // The file-name box is picked as the one of exact type ComboBox with
                            // empty text, which excludes derived combo boxes.
                            dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = pdf;
                            Ui.Find<Button>(dialog, "Open").PerformClick();
                        });
                        // The viewer's command line, read from /proc while it shows the PDF.
                        (string Folder, string[] Arguments) viewer = default;
                        // /proc/<pid>/cmdline holds the arguments separated by NUL. Entries that
                        // are not processes, or processes that have ended, cannot be read and
                        // yield no arguments.
                        Func<string, string[]> commandLine = d => { try { return File.ReadAllText(Path.Combine(d, "cmdline")).Split('\0'); } catch (Exception) { return new string[0]; } };
                        // The assignment inside the lambda keeps the match; a non-null Folder
                        // means the viewer's process was found with an argument under the test
                        // folder.
                        Assert.True(Ui.WaitFor(() => (viewer = Directory.GetDirectories("/proc").Select(d => (d, commandLine(d))).FirstOrDefault(p =>
                            p.Item2.Any(a => a.EndsWith("EmbeddedDataViewer.exe")) && p.Item2.Any(a => a.StartsWith(jobs.Folder)))).Folder != null));
                        string[] arguments = viewer.Arguments;
                        // The viewer is killed before the assertion so it does not outlive the
                        // test if the check fails.
                        System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(viewer.Folder))).Kill();
                        // The argument right after the program's path must equal the whole PDF
                        // path.
                        Assert.Equal(pdf, arguments[Array.FindIndex(arguments, a => a.EndsWith("EmbeddedDataViewer.exe")) + 1]);
                        window.Close();
                    }
                });
            }
        }

        [Fact]
        public void JobWindowShowsTheJobItsLogItsPageAndTheTextOfARegion()
        {
            using (var jobs = new TestJobs(WindowSettings))
            {
                // Two page texts give a two-page PDF, which the "/2" page label checks.
                JobControl job = jobs.NewJob("000151", "Region text here", "Second page");
                string cnv = Path.Combine(jobs.Spool, "000151.Cnv");
                // The converted file is a copy of the original, so it holds the same two pages.
                File.Copy(job.OrgFile, cnv);
                job.CnvFile = cnv;
                job.Log.LogMessage("Converted", LogFile.MessageType.ProccessStep);
                // Two entries of different message types; the log grid must list both, in the
                // order written.
                job.Log.LogMessage("Template not found", LogFile.MessageType.Script);
                Ui.Run(() =>
                {
                    using (var window = new JobWindow(job))
                    {
                        window.Show();
                        Application.DoEvents();

                        Assert.Equal("000151", Ui.Find<TextBox>(window, "txtNumber").Text);
                        Assert.Equal("Job 000151", Ui.Find<TextBox>(window, "txtJobName").Text);
                        DataGridView log = Ui.Find<DataGridView>(window, "dgvLog");
                        Assert.Equal(new[] { "Converted", "Template not found" }, log.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["colInfo"].Value));

                        // The page is rendered at 100 % (A4, 595 x 842 points) and shows its text.
                        var page = (Bitmap)Ui.Find<PictureBox>(window, "pbViewer").Image;
                        Assert.Equal(new Size(595, 842), page.Size);
                        // Scans a 200 by 100 pixel block from (30, 30) for any pixel with red
                        // below 128; one dark pixel shows that text was drawn.
                        Assert.Contains(Enumerable.Range(30, 100).SelectMany(y => Enumerable.Range(30, 200).Select(x => page.GetPixel(x, y))), c => c.R < 128);
                        Assert.Equal("/2", Ui.Field<ToolStripLabel>(window, "tslPages").Text);

                        // A region typed in page units picks the text inside it.
                        Ui.Find<RadioButton>(window, "rdoConcat").Checked = true;
                        // A region of 0, 0, 400 and 100 covers the first line of text.
                        Ui.Find<TextBox>(window, "txtLeft").Text = "0";
                        Ui.Find<TextBox>(window, "txtTop").Text = "0";
                        Ui.Find<TextBox>(window, "txtWidth").Text = "400";
                        Ui.Find<TextBox>(window, "txtHeight").Text = "100";
                        Assert.Equal("Region text here", Ui.Find<TextBox>(window, "txtExtracted").Text.Trim());
                        // Moved down to 300, the region holds no text and the box is empty.
                        Ui.Find<TextBox>(window, "txtTop").Text = "300";
                        Assert.Equal(string.Empty, Ui.Find<TextBox>(window, "txtExtracted").Text);
                        window.Close();
                    }
                });
            }
        }

        [Fact]
        public void LicenseWindowRecordsTheCodeButRefusesIt()
        {
            using (new TestJobs(WindowSettings))
            {
                // The file is deleted in finally so that a licence file written for the entered
                // code does not carry over into later tests.
                string licence = Path.Combine(TestJobs.BinFolder, "Lanrolin.lic");
                try
                {
                    Ui.Run(() =>
                    {
                        using (var window = new LicenseWindow())
                        {
                            window.Show();
                            Application.DoEvents();
                            Assert.Equal("Not licensed", Ui.Find<Label>(window, "lblState").Text);

                            // Spaces around the code check that it is recorded trimmed.
                            Ui.Find<TextBox>(window, "txtCode").Text = " LANR-0000-1111-2222 ";
                            Ui.Find<Button>(window, "btnOK").PerformClick();

                            // A refused code keeps the window open instead of closing it with OK.
                            Assert.True(window.Visible);
                            Assert.NotEqual(DialogResult.OK, window.DialogResult);
                            Assert.Equal("The licence code was refused.", Ui.Find<Label>(window, "lblMessage").Text);
                            Assert.Equal("LANR-0000-1111-2222", Statics.CurrentLicense.Code);
                            Assert.NotEqual(License.ValidateState.Valid, Statics.CurrentLicense.Validate());
                            window.Close();
                        }
                    });
                }
                finally
                {
                    File.Delete(licence);
                }
            }
        }

        [Fact]
        public void RecoverJobsProcessesTheNumberedJobs()
        {
            using (var jobs = new TestJobs(WindowSettings))
            {
                // 000163 is spooled but not listed, so it must not be processed.
                string recorded = RecordProcessor(jobs);
                JobControl numbered = jobs.NewJob("000161", "Page");
                JobControl second = jobs.NewJob("000162", "Page");
                jobs.NewJob("000163", "Page");
                Ui.Run(() =>
                {
                    using (var window = new RecoverJobs())
                    {
                        window.Show();
                        // Numbers are given as integers and matched to six-digit jobs such as
                        // 000161; 999 has no job.
                        window.LoadNumbers(new[] { 161, 162, 999 });
                        Ui.Find<Button>(window, "btnRecover").PerformClick();

                        // Two lines are awaited because each processed job starts the recorder
                        // once.
                        Assert.True(Ui.WaitFor(() => File.Exists(recorded) && File.ReadAllLines(recorded).Length == 2));
                        // Sorted because the order of the two starts is not fixed.
                        Assert.Equal(new[] { numbered.Path + " -p", second.Path + " -p" }, File.ReadAllLines(recorded).OrderBy(l => l));
                        Assert.Contains("Job 999: not in the spool folder.", Ui.Find<ListBox>(window, "lstResults").Items.Cast<string>());
                        window.Close();
                    }
                });
            }
        }

        [Fact]
        public void TrackerWindowListsTheTrackedActions()
        {
            using (var jobs = new TestJobs(WindowSettings))
            {
                // The tracking database is placed in the test folder; both settings are
                // process-wide.
                Lanrolin.Core.Settings.TrackDBType = Lanrolin.Core.Settings.DBType.Path;
                Lanrolin.Core.Settings.TrackDBPath = Path.Combine(jobs.Folder, "Tracking.mdb");
                TrackHelper.Track("000171", "Job 000171", "invoice.pdf", "anna", "T1", "Print", "1-2", "Printer1", "");
                TrackHelper.Track("000172", "Job 000172", "order.pdf", "ben", "T2", "Archive", "1", "/archive/order.pdf", "");
                Ui.Run(() =>
                {
                    using (var window = new TrackerWindow())
                    {
                        window.Show();
                        Application.DoEvents();
                        DataGridView grid = Ui.Find<DataGridView>(window, "dgvTracking");
                        Assert.Equal(2, grid.Rows.Count);
                        // The status label counts the records listed.
                        Assert.Equal("2 records", Ui.Find<Label>(window, "lblStatus").Text);
                        window.Close();
                    }
                });
            }
        }

        [Fact]
        public void DevicesWindowSavesTheLicensedPortsInTheirOrder()
        {
            using (new TestJobs(WindowSettings))
            {
                // The list starts with LPT1:, so adding lpt1: below must be refused as a
                // duplicate.
                Lanrolin.Core.Settings.Devices = new System.Collections.Generic.List<string> { "LPT1:" };
                Ui.Run(() =>
                {
                    using (var window = new DevicesWindow())
                    {
                        window.Show();
                        Assert.StartsWith("Licensed ports: 0.", Ui.Find<Label>(window, "lblLicensed").Text);
                        TextBox port = Ui.Find<TextBox>(window, "txtDevice");
                        port.Text = "USB001";
                        Ui.Find<Button>(window, "btnAdd").PerformClick();
                        // A port already listed is not added twice, whatever its case.
                        port.Text = "lpt1:";
                        Ui.Find<Button>(window, "btnAdd").PerformClick();
                        // Index 1 is USB001; moving it up gives USB001, then LPT1:.
                        Ui.Find<ListBox>(window, "lstDevices").SelectedIndex = 1;
                        Ui.Find<Button>(window, "btnUp").PerformClick();
                        Ui.Find<Button>(window, "btnOK").PerformClick();
                    }
                });
                // Checked after Ui.Run returns, so OK must already have stored the order in
                // Settings.Devices.
                Assert.Equal(new[] { "USB001", "LPT1:" }, Lanrolin.Core.Settings.Devices);
            }
        }

        [Fact]
        public void EncryptorDecryptsOnlyWithTheKeyItEncryptedWith()
        {
            // No spool folder is set up for this test.
            Ui.Run(() =>
            {
                using (var window = new Lanrolin.Interface.Tools.EncryptorWindow())
                {
                    window.Show();
                    TextBox text = Ui.Find<TextBox>(window, "txtText"), key = Ui.Find<TextBox>(window, "txtKey"), result = Ui.Find<TextBox>(window, "txtResult");
                    text.Text = "Kennwort 42";
                    key.Text = "secret";
                    Ui.Find<Button>(window, "btnEncrypt").PerformClick();
                    // The ciphertext is not empty and differs from the plain text.
                    Assert.NotEqual("", result.Text);
                    Assert.NotEqual("Kennwort 42", result.Text);

                    // The ciphertext is fed back in with the same key.
                    text.Text = result.Text;
                    Ui.Find<Button>(window, "btnDecrypt").PerformClick();
                    Assert.Equal("Kennwort 42", result.Text);

                    key.Text = "other";
                    Ui.Find<Button>(window, "btnDecrypt").PerformClick();
                    // A wrong key yields an empty result together with a message, not a garbled
                    // text.
                    Assert.Equal("", result.Text);
                    Assert.Equal("The text cannot be decrypted with this key.", Ui.Find<Label>(window, "lblMessage").Text);
                    window.Close();
                }
            });
        }
    }
}
