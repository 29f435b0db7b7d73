/*
 * Keeps a grid of print jobs, one row per control file found in the spool folder, and runs the
 * actions the user picks for the selected rows. PopulateJobs rebuilds that list, keeping the
 * active filter, the last sort and the selected rows. It is called from the constructor, the
 * refresh timer, the spool folder watcher (whose events arrive on the form's thread), F5, the
 * Refresh button and every filter change. Ribbon buttons and context menu items act on the
 * selected rows: DeleteJob deletes with one confirmation per batch, Reprint prints through a
 * dialog, and Process starts an external program. Search and filter remember their last dialog
 * result in fields, and the toggle buttons write straight to Core.Settings.
 */
using Lanrolin.Core;
using EAGetMail;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Lanrolin.Interface.Tools;
using System.CodeDom.Compiler;

namespace Lanrolin.Interface
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Matches Reprint's signature so it can be queued with BeginInvoke from the print click
        /// handler.
        /// </summary>
        private delegate void ShowThePrintDialog();
        /// <summary>
        /// Answer to the delete confirmation, shared across the DeleteJob calls of one batch. While
        /// it is None, the next call asks again.
        /// </summary>
        private DialogResult askDelete = DialogResult.None;
        /// <summary>
        /// Jobs still to be handled in the current delete batch. Once it reaches zero or less,
        /// askDelete goes back to None.
        /// </summary>
        private int countDelete = 0;

        /// <summary>
        /// Replaced by a new window whenever the current one is not visible, so a closed settings
        /// window is never shown again.
        /// </summary>
        private SettingsWindow settingsWindow = new SettingsWindow();
        private readonly Timer refreshTimer = new Timer();
        /// <summary>
        /// Set only around the timer's refresh, so a tick that arrives while a refresh is running
        /// skips its own refresh.
        /// </summary>
        private bool inPopulate = false;

        /// <summary>
        /// Last sort the user applied, saved by dgvJobs_Sorted. Rebinding the grid loses the sort,
        /// so PopulateJobs applies it again from these two fields.
        /// </summary>
        private DataGridViewColumn sortColumn;
        private SortOrder sortOrder;

        private readonly SearchWindow searchWindow = new SearchWindow();
        /// <summary>
        /// OK only after the search dialog was confirmed; Find Next does nothing otherwise.
        /// </summary>
        private DialogResult searching = DialogResult.Cancel;

        private readonly FilterWindow filterWindow = new FilterWindow();
        /// <summary>
        /// Only OK makes FilterCheck test jobs. Cancel lets every job through.
        /// </summary>
        private DialogResult filtering = DialogResult.Cancel;


        public MainWindow()
        {
            InitializeComponent();
            // Set SpoolFolder
            fswSpool.Path = Core.Settings.SpoolFolder;
            // Events are enabled again here because the Path has only just been set to the spool
            // folder.
            fswSpool.EnableRaisingEvents = true;
            // Create list of existing jobs
            PopulateJobs();

            // Start the auto refresh timer if the refresh rate is set.
            if (Core.Settings.RefreshRate > 0)
            {
                // RefreshRate is the timer interval in milliseconds. With zero or a negative value
                // no timer runs, and refreshes come from file events or from the user.
                refreshTimer.Interval = Core.Settings.RefreshRate;
                refreshTimer.Tick += refreshTimer_Tick;
                refreshTimer.Start();
            }
        }

        #region Events
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            if (!inPopulate)
            {
                inPopulate = true;
                PopulateJobs();
                inPopulate = false;
            }
        }

        /// <summary>
        /// Rebuilds the grid from the control files on disk, not from the current rows. Selected
        /// rows are remembered by the value of cell 0, which is the hidden Path column, and
        /// selected again after the reload.
        /// </summary>
        void PopulateJobs()
        {
            List<string> selectedJobs = new List<string>();
            foreach (DataGridViewRow dvr in dgvJobs.SelectedRows)
            {
                selectedJobs.Add(dvr.Cells[0].Value.ToString());
            }

            // Binding is suspended while the list is cleared and refilled, then resumed once the
            // new list is in place.
            jobControlBindingSource.SuspendBinding();
            jobControlBindingSource.Clear();
            
            List<JobControl> jcs = new List<JobControl>();

            // Any control file that cannot be parsed aborts the whole refresh with a
            // LanrolinException that names the file.
            foreach (string ctl in Directory.EnumerateFiles(Core.Settings.SpoolFolder, @"*.?tl"))
            {
                try
                {
                    // Each control file is parsed into a JobControl, and only jobs that pass the
                    // active filter are kept.
                    JobControl ctlJob = new JobControl(ctl);
                    if (FilterCheck(ctlJob)) jcs.Add(ctlJob);
                }
                catch { throw new LanrolinException("File \"" + ctl + "\" is not a valid Control file.", LogFile.MessageType.ControlJob); }
            }
            // A new sortable list replaces the data source. This resets any grid sort, so the sort
            // is applied again just below.
            jobControlBindingSource.DataSource = new SortableBindingList<JobControl>(jcs);
            jobControlBindingSource.ResumeBinding();

            // sortOrder stays None until the user has sorted at least once, so nothing is applied
            // before that.
            if (sortOrder != SortOrder.None) dgvJobs.Sort(sortColumn, sortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // Highlight all selected jobs that can be highlighted.
            try
            {
                // The first row is deselected first because the grid selects it by default after a
                // rebind. If the list is empty this throws, and the empty catch skips restoring
                // the selection.
                dgvJobs.Rows[0].Selected = false;
                foreach (string ctl in selectedJobs)
                {
                    // First throws when a remembered job no longer exists, for example after it
                    // was deleted. Restoring then stops at that job and the catch swallows the
                    // error.
                    DataGridViewRow selected = dgvJobs.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[0].Value.ToString().Equals(ctl)).First();
                    dgvJobs.Rows[selected.Index].Selected = true;
                }
                // Scrolls so the first selected row is the top visible row.
                dgvJobs.FirstDisplayedScrollingRowIndex = dgvJobs.SelectedRows[0].Index; 
            }
            catch { }

            // The count is taken after filtering, so it shows only the jobs that are visible.
            tsslJobsNumber.Text = jobControlBindingSource.Count.ToString();
            tsslLastJobNumber.Text = Core.Settings.LastJobNumber.ToString();

            // Force correct State.
            rbtnGeneralInterfaceSave.Checked = !Core.Settings.DeleteFiles;
            // The toggle buttons are set from Core.Settings on each refresh, so they follow
            // changes made in other windows.
            rbtnGeneralOnErrorSave.Checked = Core.Settings.SaveOnError;
            rbtnGeneralOnErrorPrint.Checked = Core.Settings.PrintOnError;
        }

        /// <summary>
        /// Returns true only when the files were deleted. A false result cancels the grid row
        /// removal in dgvJobs_UserDeletingRow and stops the ribbon delete loop.
        /// </summary>
        private bool DeleteJob(JobControl ctl)
        {
            bool ret = false;
            // A saved job is refused before any question is asked. It still counts against the
            // batch, so the remembered answer is dropped at the right moment.
            if (ctl.Save)
            {
                MessageBox.Show(this, "The Job is marked [Saved] and cannot be deleted. Remove the [Save] status before deleting it.");
                if (--countDelete <= 0) askDelete = DialogResult.None;
                return ret;
            }

            // Asks once per batch. For example, with 3 rows selected the first call asks and sets
            // countDelete to 3, and each call lowers it. After the third call it is 0, so
            // askDelete returns to None and the next delete asks again.
            if (askDelete == DialogResult.None)
            {
                // Button2 (No) is the default, so pressing Enter does not delete.
                askDelete = MessageBox.Show(this, "The files will be permanently deleted. Are you sure?", "Lanrolin - Delete files", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                countDelete = dgvJobs.SelectedRows.Count;
            }

            if (DialogResult.Yes == askDelete)
            {
                ret = true;
                // Each related file is removed only if its path is set and the file exists. The
                // control file is deleted last.
                if (ctl.OrgFile != string.Empty && File.Exists(ctl.OrgFile)) File.Delete(ctl.OrgFile);
                if (ctl.CnvFile != string.Empty && File.Exists(ctl.CnvFile)) File.Delete(ctl.CnvFile);
                if (ctl.JobFile != string.Empty && File.Exists(ctl.JobFile)) File.Delete(ctl.JobFile);
                if (ctl.Log.Path != string.Empty && File.Exists(ctl.Log.Path)) File.Delete(ctl.Log.Path);
                if (ctl.JsonFile != string.Empty && File.Exists(ctl.JsonFile)) File.Delete(ctl.JsonFile);
                // Ideally, this if statement should be under the jobfile != string.empty, but currently
                // doccycle does not do any manipulation to the output which results in a carbon copy of jobfile
                // being created.
                if (File.Exists(ctl.JobFile.ToLower().Replace(".pdf", ".doccycle.pdf")))
                    File.Delete(ctl.JobFile.ToLower().Replace(".pdf", ".doccycle.pdf"));
                // The control file is deleted last. The next PopulateJobs then drops the job from
                // the grid.
                File.Delete(ctl.Path);
            }
            // Counted even when the answer was No, so a refused batch also resets after its last
            // row.
            countDelete--;
            if (countDelete <= 0) askDelete = DialogResult.None;
            return ret;
        }

        /// <summary>
        /// Runs through BeginInvoke after the click handler has returned. The path depends on the
        /// printer chosen in the dialog: printers set to raw conversion get the original file (or
        /// its CSV lines); a page range with a converted file prints those PDF pages; anything else
        /// prints the original file.
        /// </summary>
        private void Reprint()
        {
            // Nothing is printed unless the dialog returns OK.
            if (dlgPrint.ShowDialog() == DialogResult.OK)
            {
                // Open print dialog and print selected jobs.
                if (Core.Settings.GetPrinterConvert(dlgPrint.PrinterSettings.PrinterName) == Converter.PrintFormat.raw)
                {
                    try
                    {
                        // Work around to add CSV print locations.
                        for (int i = 0; i < dgvJobs.SelectedRows.Count; i++)
                        {
                            // Print original csv
                            if (dlgPrint.PrinterSettings.PrintRange == PrintRange.SomePages)
                            {
                                // Maps printed pages onto CSV lines, with ConverterCSVLines lines
                                // per page. With 50 lines per page and pages 2 to 3, this keeps
                                // line indexes 50 through 149.
                                var lines = System.IO.File.ReadAllLines(((JobControl)dgvJobs.SelectedRows[i].DataBoundItem).OrgFile, System.Text.Encoding.Default).Where((s, j) => j >= (dlgPrint.PrinterSettings.FromPage - 1) * Core.Settings.ConverterCSVLines && j < (dlgPrint.PrinterSettings.ToPage * Core.Settings.ConverterCSVLines));
                                // For a page range, the selected CSV lines are joined with
                                // newlines and sent as one string. The job name gets the page
                                // range added.
                                PrinterHelper.SendStringToPrinter(dlgPrint.PrinterSettings.PrinterName,
                                    string.Join("\n", lines),
                                    ((JobControl)dgvJobs.SelectedRows[i].DataBoundItem).JobName + " - Pages: " + dlgPrint.PrinterSettings.FromPage + "-" + dlgPrint.PrinterSettings.ToPage);
                            } else
                            {
                                // With all pages chosen, the whole original file is sent
                                // unchanged.
                                PrinterHelper.SendFileToPrinter(
                                     dlgPrint.PrinterSettings.PrinterName,
                                     ((JobControl)dgvJobs.SelectedRows[i].DataBoundItem).OrgFile,
                                     ((JobControl)dgvJobs.SelectedRows[i].DataBoundItem).JobName);
                            }
                        }
                    }
                    catch
                    {
                        // One message covers a failure on any selected job. Jobs after the failing
                        // one are not printed.
                        MessageBox.Show("Printing Selected Pages Failed. Try to print a different selection or choose All pages to print original file.", "Lanrolin Reprint", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                } else if (dlgPrint.PrinterSettings.PrintRange == PrintRange.SomePages && ((JobControl)dgvJobs.SelectedRows[0].DataBoundItem).CnvFile != string.Empty)
                {
                    // Print a saved range
                    try
                    {
                        // Only the first selected job's CnvFile was checked in the condition
                        // above, but every selected job's converted file is printed with the same
                        // page range.
                        for (int i = 0; i < dgvJobs.SelectedRows.Count; i++)
                        {
                            PrinterHelper.SendPdfToPrinter(
                                ((JobControl)dgvJobs.SelectedRows[i].DataBoundItem).CnvFile,
                                 dlgPrint.PrinterSettings.PrinterName,
                                 dlgPrint.PrinterSettings.FromPage,
                                 dlgPrint.PrinterSettings.ToPage,
                                 ((JobControl)dgvJobs.SelectedRows[i].DataBoundItem).JobName + " - Pages: " + dlgPrint.PrinterSettings.FromPage + "-" + dlgPrint.PrinterSettings.ToPage,
                                 false);
                        }
                    }
                    catch
                    {
                        MessageBox.Show("Printing Selected Pages Failed. Try to print a different selection or choose All pages to print original file.", "Lanrolin Reprint", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                } else
                {
                    // Print original file
                    for (int i = 0; i < dgvJobs.SelectedRows.Count; i++)
                    {
                        // Original files are printed with the Document value as the print job
                        // title, and no try/catch surrounds this call.
                        PrinterHelper.SendFileToPrinter(
                            dlgPrint.PrinterSettings.PrinterName, 
                            ((JobControl)dgvJobs.SelectedRows[i].DataBoundItem).OrgFile,
                            ((JobControl)dgvJobs.SelectedRows[i].DataBoundItem).Document);
                    }
                }
            }
        }
        #endregion

        #region ControlEvents
        private void MainWindow_Load(object sender, EventArgs e)
        {
            // Make sure the window size/location are valid then set them.
            Location = Properties.Settings.Default.MainWindowLocation;
            // A stored X of -32000 is replaced with 100,100 so the window opens at a usable
            // position.
            if (Location.X == -32000) Location = new Point(100, 100);
            Size = Properties.Settings.Default.MainWindowSize;
            if (Properties.Settings.Default.MainWindowMaximized) WindowState = FormWindowState.Maximized;

            // The title shows the days left only for a license with a time limit. At zero days or
            // fewer, the license code dialog opens at once.
            if (Statics.CurrentLicense.ExpiredDate != Core.License.UnlimitedTime)
            {
                this.Text = "Lanrolin - " + Statics.CurrentLicense.DaysLeft.ToString() + " Days remaining";
                if (Statics.CurrentLicense.DaysLeft <= 0) this.rbtnGeneralLicenseCode_Click(this, new EventArgs());
            }
		}

        /// <summary>
        /// When the user answers No, the close is cancelled but the window position is still saved
        /// below.
        /// </summary>
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Warn the user if they are trying to close the application while save
            // is on.
            if (!Core.Settings.DeleteFiles)
                if (MessageBox.Show(this, "The \"Save Jobs\" option is active. This can cause files to accumelate \nand fill the hard-drive if left unattended. Continue closing?", "Lanrolin", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    e.Cancel = true;

            // Save position and size for next time.
            Properties.Settings.Default.MainWindowLocation = this.Location;
            // When the form is not in the Normal state, RestoreBounds gives the normal size. This
            // keeps the maximized size from being stored as the normal size.
            Properties.Settings.Default.MainWindowMaximized = this.WindowState == FormWindowState.Maximized;
            if (WindowState == FormWindowState.Normal)
                Properties.Settings.Default.MainWindowSize = this.Size;
            else
                Properties.Settings.Default.MainWindowSize = this.RestoreBounds.Size;
            // Unbind this so that the program closes faster
            if (!e.Cancel) jobControlBindingSource.SuspendBinding();
            // Clear datagridview so the main application closes faster.
            if (!e.Cancel) dgvJobs.DataSource = null;
            // Settings are saved even when closing was cancelled.
            Properties.Settings.Default.Save();
        }

        private void MainWindow_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            WebHelp.ShowHelp(WebHelp.Topic.LANROLIN_FOLDER);
        }

        /// <summary>
        /// Runs when the settings window reports changes. The timer is stopped first so a new rate
        /// takes effect. With RefreshRate 0 the grid is refreshed once; a negative rate leaves both
        /// the timer and the watcher refreshes off.
        /// </summary>
        private void settingsWindow_UpdatedSettings(object sender, EventArgs e)
        {
            // re-start the automatic refresh (if it's on) because we may have changed the rate.
            refreshTimer.Stop();
            if (Core.Settings.RefreshRate > 0)
            {
                refreshTimer.Interval = Core.Settings.RefreshRate;
                refreshTimer.Tick += refreshTimer_Tick;
                refreshTimer.Start();
            }
            else if (Core.Settings.RefreshRate == 0)
            {
                // Refresh once if refresh rate is set to on events.
                PopulateJobs();
            }
        }

        /// <summary>
        /// Shared by Changed, Created and Deleted events for the watched control files.
        /// </summary>
        private void fswSpool_Awake(object sender, FileSystemEventArgs e)
        {
            // Only refresh if the refresh rate is set to on file events or manual.
            if (Core.Settings.RefreshRate == 0) PopulateJobs();
        }

        private void dgvJobs_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Cancelling keeps the row in the grid when the job was refused or the user answered
            // No.
            e.Cancel = !DeleteJob((JobControl)e.Row.DataBoundItem);
        }

        private void dgvJobs_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5) PopulateJobs();
        }

        private void dgvJobs_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is the column header row, which has no job.
            if (e.RowIndex == -1) return;
            // Opens a non-modal job window, so several job windows can be open at the same time.
            JobWindow w = new JobWindow((JobControl)dgvJobs.Rows[e.RowIndex].DataBoundItem);
            w.Show(this);
        }

        private void dgvJobs_RowHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        /// <summary>
        /// A right click selects only the row under the pointer. When the click is outside any row,
        /// every context menu item is disabled.
        /// </summary>
        private void dgvJobs_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var hit = dgvJobs.HitTest(e.X, e.Y);
                dgvJobs.ClearSelection();

                bool enable = hit.RowIndex >= 0 && hit.RowIndex < dgvJobs.Rows.Count;
                if (enable) dgvJobs.Rows[hit.RowIndex].Selected = true;
                foreach (ToolStripMenuItem i in cmsJobs.Items) i.Enabled = enable;
            }
        }

        private void rbtnOrbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void rbtnHelpAbout_Click(object sender, EventArgs e)
        {
            AboutWindow aw = new AboutWindow();
            aw.ShowDialog();
        }

        private void rbtnGeneralInterfaceSave_Click(object sender, EventArgs e)
        {
            Core.Settings.DeleteFiles = !rbtnGeneralInterfaceSave.Checked;
        }

        private void rbtnGeneralInterfaceRefresh_Click(object sender, EventArgs e)
        {
            PopulateJobs();
        }

        private void rbtnGeneralInterfaceSettings_Click(object sender, EventArgs e)
        {
            // A visible window is reused and brought up again. Each click adds another
            // UpdatedSettings subscription.
            if (!settingsWindow.Visible) settingsWindow = new SettingsWindow();
            settingsWindow.UpdatedSettings += settingsWindow_UpdatedSettings;
            settingsWindow.Show();
        }

        private void rbtnGeneralInterfacePrinters_Click(object sender, EventArgs e)
        {
            PrintersWindow pw = new PrintersWindow();
            pw.ShowDialog(this);
        }

        private void rbtnGeneralInterfaceLog_Click(object sender, EventArgs e)
        {
            Core.Settings.Log.ShowLog();
        }

        private void rbtnGeneralJobReprint_Click(object sender, EventArgs e)
        {
            if (dgvJobs.SelectedRows.Count == 0) return;

            // so that the main thread waits for the blocking (modal) dialog before proceeding
            ShowThePrintDialog showThePrintDialog = new ShowThePrintDialog(Reprint);
            // BeginInvoke queues Reprint on the form's message loop, so the print dialog opens
            // after this handler returns.
            BeginInvoke(showThePrintDialog);
        }

        private void rbtnGeneralJobView_Click(object sender, EventArgs e)
        {
            if (dgvJobs.SelectedRows.Count == 0) return;

            // Only the first selected row is opened.
            JobWindow w = new JobWindow((JobControl)dgvJobs.SelectedRows[0].DataBoundItem);
            w.Show(this);
        }

        private void rbtnGeneralJobDelete_Click(object sender, EventArgs e)
        {
            // RefreshRate is set to 0 during the delete loop and put back on both exit paths.
            int refreshRate = Core.Settings.RefreshRate;
            Core.Settings.RefreshRate = 0;
            foreach (DataGridViewRow dvr in dgvJobs.SelectedRows)
            {
                // Stops at the first job that is not deleted, so later selected jobs are left
                // untouched, and drops the batch's answer, so the next delete asks again.
                if (!DeleteJob((JobControl)dvr.DataBoundItem))
                {
                    askDelete = DialogResult.None;
                    countDelete = 0;
                    Core.Settings.RefreshRate = refreshRate;
                    return;
                }
            }
            Core.Settings.RefreshRate = refreshRate;
        }

        private void rbtnGeneralJobLog_Click(object sender, EventArgs e)
        {
            if (dgvJobs.SelectedRows.Count == 0) return;

            ((JobControl)dgvJobs.SelectedRows[0].DataBoundItem).Log.ShowLog();
        }

        private void rbtnGeneralJobLogLocateFile_Click(object sender, EventArgs e)
        {
            if (dgvJobs.SelectedRows.Count == 0) return;

            // Opens Explorer with the log file of the first selected job selected.
            Process.Start("explorer.exe", "/select,\"" + ((JobControl)dgvJobs.SelectedRows[0].DataBoundItem).Log.Path + "\"");
        }
        #endregion

        private void rbtnGeneralLicenseCode_Click(object sender, EventArgs e)
        {
            LicenseWindow lw = new LicenseWindow();
            lw.ShowDialog();
        }

        private void rbtnGeneralLicenseDevices_Click(object sender, EventArgs e)
        {
            DevicesWindow dw = new DevicesWindow();
            dw.ShowDialog(this);
        }

        /// <summary>
        /// The button is CheckOnClick, so Checked already holds the new state when this runs.
        /// </summary>
        private void rbtnGeneralOnErrorSave_Click(object sender, EventArgs e)
        {
            Core.Settings.SaveOnError = rbtnGeneralOnErrorSave.Checked;
        }

        private void rbtnGeneralOnErrorPrint_Click(object sender, EventArgs e)
        {
            Core.Settings.PrintOnError = rbtnGeneralOnErrorPrint.Checked;
        }

        private void rbtnHelpShow_Click(object sender, EventArgs e)
        {
            WebHelp.ShowHelp(WebHelp.Topic.LANROLIN_FOLDER);
        }

        private void rbtnGeneralInterfaceSignPad_Click(object sender, EventArgs e)
        {
            SignPadWindow spw = new SignPadWindow();
            spw.ShowDialog(this);
        }

        private void rbtnGeneralInterfaceTraker_Click(object sender, EventArgs e)
        {
            TrackerWindow tw = new TrackerWindow();
            tw.ShowDialog(this);
        }

        private void rbtnToolsEncodingEncryptor_Click(object sender, EventArgs e)
        {
            Tools.EncryptorWindow encw = new Tools.EncryptorWindow();
            encw.ShowDialog(this);
        }

        /// <summary>
        /// Writes Settings.ini and the Template folder contents from the settings directory into an
        /// archive chosen by the user. The default file name is "Lanrolin_" followed by today's
        /// date in yyyy-MM-dd form, in the folder above the settings directory.
        /// </summary>
        private void rbtnToolsMiscBackup_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlgZip = new SaveFileDialog();
            dlgZip.Filter = "Zip files|*.zip";
            dlgZip.DefaultExt = "zip";
            dlgZip.AddExtension = true;
            dlgZip.FileName = @"Lanrolin_" + DateTime.Now.ToString(@"yyyy-MM-dd");
            dlgZip.InitialDirectory = Directory.GetParent(Path.GetDirectoryName(Statics.SettingsPath)).FullName;
            if (dlgZip.ShowDialog(this) == DialogResult.OK)
            {
                string zipFile = dlgZip.FileName;
                Process p = new Process();

                // tar runs with -C, so the paths in the archive are relative to the settings
                // directory. The -a flag lets tar pick the archive format from the file's
                // extension.
                p.StartInfo = new ProcessStartInfo()
                {
                    FileName = "tar.exe",
                    Arguments = "-caf \"" + zipFile + "\" -C \"" + Path.GetDirectoryName(Statics.SettingsPath) + "\" \"Settings.ini\" \"" + Path.Combine("Template", "*") + "\"",
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    p.Start();
                    // This blocks the UI until tar exits. Success is judged only by whether the
                    // archive file exists afterward; tar's exit code is not read.
                    p.WaitForExit();
                    Cursor.Current = Cursors.Default;
                    if (File.Exists(zipFile))
                        Process.Start("explorer.exe", "/select,\"" + zipFile + "\"");
                    else
                        MessageBox.Show("Could not create zip file \"" + zipFile + "\"!", "lanrolin backup", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Error creating zip file!\n" + ex.Message, "lanrolin backup", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    p.Dispose();
                }
            }
        }

        private void rbtnToolsMiscRecoverJobs_Click(object sender, EventArgs e)
        {
            var rcj = new RecoverJobs();
            // Job numbers are passed only when more than one row is selected; otherwise the dialog
            // gets an empty list. int.Parse throws if any selected JobNumber is not an integer.
            rcj.LoadNumbers(dgvJobs.SelectedRows.Count > 1
                ? dgvJobs.SelectedRows.Cast<DataGridViewRow>()
                    .Select(r => int.Parse(((JobControl)r.DataBoundItem).JobNumber))
                : Enumerable.Empty<int>());
            rcj.ShowDialog(this);
        }

        private void rbtnToolsMiscEmbeddedDataViewer_Click(object sender, EventArgs e)
        {
            // The dialog opens in the archive path if that folder exists, otherwise in the parent
            // of the Lanrolin directory.
            OpenFileDialog fileDialog = new OpenFileDialog
            {
                Filter = "Pdf Files (*.pdf)|*.pdf",
                InitialDirectory = Directory.Exists(Core.Settings.ArchiveDefaultPath) ? 
                                        Core.Settings.ArchiveDefaultPath : 
                                        Directory.GetParent(Core.Settings.LanrolinDirectory).FullName
            };
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                var p = new Process
                {
                    StartInfo = new ProcessStartInfo()
                    {
                        WorkingDirectory = Core.Settings.LanrolinDirectory,
                        FileName = Path.Combine(Core.Settings.LanrolinDirectory, "EmbeddedDataViewer.exe"),
                        Arguments = "\"" + fileDialog.FileName + "\"",
                        UseShellExecute = false,
                        CreateNoWindow = true,
                    }
                };
                // The viewer is started and not waited for.
                p.Start();
            }
            
        }

        private void jobControlBindingSource_CurrentChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Colors the row header once the job number cell is formatted: green for a saved job,
        /// silver for no error, red for any other error. A Converted job keeps its current color.
        /// The hidden Save and Error columns are still bound, so their values can be read here.
        /// </summary>
        private void dgvJobs_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (dgvJobs.Columns[e.ColumnIndex].Name == "jobNumberDataGridViewTextBoxColumn")
            {
                if ((bool)(dgvJobs.Rows[e.RowIndex].Cells["saveDataGridViewCheckBoxColumn"].Value ?? false))
                    dgvJobs.Rows[e.RowIndex].HeaderCell.Style.BackColor = Color.Green;
                else if (dgvJobs.Rows[e.RowIndex].Cells["errorDataGridViewTextBoxColumn"].Value is JobControl.ErrorCode error)
                {
                    switch (error)
                    {
                        case JobControl.ErrorCode.NoError: dgvJobs.Rows[e.RowIndex].HeaderCell.Style.BackColor = Color.Silver; break;
                        case JobControl.ErrorCode.Converted:
                            break;
                        default: dgvJobs.Rows[e.RowIndex].HeaderCell.Style.BackColor = Color.Red; break;
                    }
                }
            }
        }

        private void dgvJobs_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
        }

        private void dgvJobs_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
        }

        private void rbtnGeneralInterfaceFreeze_Click(object sender, EventArgs e)
        {
            // Freezing stops both refresh sources. Unfreezing enables the watcher again and
            // restarts the timer only for a positive rate.
            if (rbtnGeneralInterfaceFreeze.Checked)
            {
                fswSpool.EnableRaisingEvents = false;
                refreshTimer.Stop();
            } else
            {
                fswSpool.EnableRaisingEvents = true;
                if (Core.Settings.RefreshRate > 0) refreshTimer.Start();
            }
        }

        private void dgvJobs_Sorted(object sender, EventArgs e)
        {
            // Saved so PopulateJobs can apply the same sort again after rebinding.
            sortColumn = dgvJobs.SortedColumn;
            sortOrder = dgvJobs.SortOrder;
        }

        private void rbtnGeneralInterfaceSearch_Click(object sender, EventArgs e)
        {
            searching = searchWindow.ShowDialog(this);

            // Runs a search right after the dialog closes. If the dialog was cancelled, searching
            // is not OK and nothing happens.
            rbtnGeneralInterfaceSearchNext_Click(sender, e);
        }

        private void rbtnGeneralInterfaceSearchNext_Click(object sender, EventArgs e)
        {
            if (searching == DialogResult.OK)
            {
                bool match = false;
                // The search starts one row past the current row in the chosen direction. For
                // example, with row 5 current and "Up", rows 4 to 0 are checked. With no current
                // row, IndexOf gives -1, so a search down starts at row 0.
                int start = dgvJobs.Rows.IndexOf(dgvJobs.CurrentRow) + (searchWindow.Direction == "Up" ? -1 : 1);
                for (int i = start; i >= 0 && i < dgvJobs.Rows.Count; i += (searchWindow.Direction == "Up" ? -1 : 1))
                {
                    DataGridViewRow dgr = dgvJobs.Rows[i];
                    // Field is a column index into the row's cells.
                    string cell = dgr.Cells[searchWindow.Field].Value.ToString();

                    // Column 2 is the Error column. A term of "0" matches rows whose error value
                    // is 0, and any other term matches rows whose value is not 0.
                    if (searchWindow.Field == 2)
                    {
                        cell = ((int)dgr.Cells[searchWindow.Field].Value).ToString();
                        match = searchWindow.Term == "0" ? cell == "0" : cell != "0";
                    }
                    else
                        switch (searchWindow.Type)
                        {
                            case "Part": match = cell.Contains(searchWindow.Term); break;
                            case "All": match = cell == searchWindow.Term; break;
                            case "Start": match = cell.StartsWith(searchWindow.Term); break;
                            default: match = cell.Contains(searchWindow.Term); break;
                        }

                    if (match)
                    {
                        dgvJobs.ClearSelection();
                        dgvJobs.Rows[i].Selected = true;
                        // Column 3 (job number) becomes the current cell when the searched column
                        // is hidden, since a hidden cell cannot be current.
                        dgvJobs.CurrentCell = dgvJobs.Rows[i].Cells[searchWindow.Field].Visible ? dgvJobs.Rows[i].Cells[searchWindow.Field] : dgvJobs.Rows[i].Cells[3];
                        break;
                    }
                }
                if (!match) MessageBox.Show("No matches found!", "Lanrolin Search", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void stsStatus_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        private void tsmiProcess_Click(object sender, EventArgs e)
        {
            if (dgvJobs.SelectedRows.Count == 0) return;

            // Starts the processing program for the first selected job only, passing its control
            // file path and "-p". The ribbon Process button does the same for every selected row.
            new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    FileName = Core.Settings.ProcessPath,
                    Arguments = "\"" + ((JobControl)dgvJobs.SelectedRows[0].DataBoundItem).Path + "\" -p",
                    UseShellExecute = false,
                    CreateNoWindow = true
                }
            }.Start();

        }

        private void tsmiSave_Click(object sender, EventArgs e)
        {
            if (dgvJobs.SelectedRows.Count == 0) return;

            // Flips Save separately for each selected job, so a mixed selection stays mixed.
            foreach (DataGridViewRow dvr in dgvJobs.SelectedRows)
                ((JobControl)dvr.DataBoundItem).Save = !((JobControl)dvr.DataBoundItem).Save;
        }

        private void rbtnGeneralJobProcess_Click(object sender, EventArgs e)
        {
            if (dgvJobs.SelectedRows.Count == 0) return;

            foreach (DataGridViewRow dvr in dgvJobs.SelectedRows)
                new Process()
                {
                    StartInfo = new ProcessStartInfo()
                    {
                        FileName = Core.Settings.ProcessPath,
                        Arguments = "\"" + ((JobControl)dvr.DataBoundItem).Path + "\" -p",
                        UseShellExecute = false,
                        CreateNoWindow = true
                    }
                }.Start();
        }

        private void rbtnGeneralInterfaceFilter_Click(object sender, EventArgs e)
        {
            // Cancelling the filter dialog sets filtering to Cancel, so the refresh below shows
            // every job.
            filtering = filterWindow.ShowDialog(this);

            PopulateJobs();
        }

        private void rbtnGeneralInterfaceFilterReapply_Click(object sender, EventArgs e)
        {
            // Uses the filter window's last Field, Type and Term again without reopening it.
            filtering = DialogResult.OK;

            PopulateJobs();
        }

        private void rbtnGeneralInterfaceFilterClear_Click(object sender, EventArgs e)
        {
            filtering = DialogResult.Cancel;

            PopulateJobs();
        }

        /// <summary>
        /// Decides for one job whether it is listed. The "Error" field compares against NoError,
        /// with "0" meaning no error. Any other field is read by property name through reflection.
        /// Negate reverses the result.
        /// </summary>
        private bool FilterCheck(JobControl job)
        {
            if (filtering != DialogResult.OK) return true;
            bool match = false;
            if (filterWindow.Field == "Error")
            {
                match = filterWindow.Term == "0" ? job.Error == JobControl.ErrorCode.NoError : job.Error != JobControl.ErrorCode.NoError;
            }
            else
            {
                string value;
                // A missing property or a null value throws, so the value becomes empty. An empty
                // value still matches a "Part" or "Start" filter with an empty term.
                try { value = job.GetType().GetProperty(filterWindow.Field).GetValue(job).ToString(); } catch { value = string.Empty; }
                switch (filterWindow.Type)
                {
                    // Matching is ordinal and case-sensitive. Any Type other than All or Start
                    // behaves like Part.
                    case "Part": match = value.Contains(filterWindow.Term); break;
                    case "All": match = value == filterWindow.Term; break;
                    case "Start": match = value.StartsWith(filterWindow.Term); break;
                    default: match = value.Contains(filterWindow.Term); break;
                }
            }
            return filterWindow.Negate ? !match : match;
        }

    }
}
