/*
 * Lets an administrator edit the iTaxer and calveMex settings on four tabs and manage the iTaxer's
 * Windows service. LoadSettings fills the General tab from Core.Settings, then reads applications
 * and users through calveMexHelper into two binding lists whose first slot is a blank entry for
 * adding one. If that read fails, databaseError blocks the other tabs and makes SaveSettings write
 * only the General values. Most edits, including deletions held in the two marked lists, reach the
 * database only in SaveSettings; assigning an application, changing a scope, importing a CSV and
 * importing a token write at once. Edits that need the service restarted set
 * Settings.iTaxerRequiresRestart, which stops authorization until the start button clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;

namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsiTax : UserControl
    {
        /// <summary>
        /// Raised through FireSettingsChanged for typed edits, for newly committed applications and
        /// users, and for assignment changes; some callers pass a null sender and null arguments.
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// Names of deleted applications and user/application pairs whose tokens were deleted or
        /// unassigned; their rows are removed from the calveMex database on save.
        /// </summary>
        private readonly List<string> appsMarkedForDeletion = new List<string>();
        /// <summary>
        /// Filled by UnAssign and btnDeleteUser_Click. Assign and txtUserId_Validated remove pairs
        /// again, and SaveSettings removes each pair once its row is deleted.
        /// </summary>
        private readonly List<(string usName, string appName)> tokensMarkedForDeletion = new List<(string usName, string appName)>();

        /// <summary>
        /// One window instance serves every token import and export; btnImportExport_Click clears
        /// its NewToken before and after each use, so each opening starts empty.
        /// </summary>
        private readonly TokenImportExportWindow importExportWindow = new TokenImportExportWindow();

        /// <summary>
        /// Null when the calveMex settings database opened on load; otherwise why it did not. The
        /// applications, users and emergency-number tabs need it.
        /// </summary>
        private string databaseError;

        /// <summary>
        /// Sets up the controls and bindings only; no data is read until LoadSettings runs.
        /// </summary>
        public SettingsiTax()
        {
            InitializeComponent();

            // Both lists hold the boxed enum values, so LoadGeneral can select a stored
            // StoreLocation or StoreName directly and SaveGeneral can pattern-match SelectedItem
            // back to the enum.
            cmbCertStoreLocation.DataSource = Enum.GetValues(typeof(StoreLocation));
            cmbCertStoreName.DataSource = Enum.GetValues(typeof(StoreName));

            // Slot 0 of both lists is the blank "new" entry (see pnlApplications_Validated and
            // txtUserId_Validated).
            applicationsBindingSource.DataSource = new BindingList<ApplicationSettings> { ApplicationSettings.Init() };
            // ValueMember makes SelectedValue the application name, which
            // btnDeleteApplication_Click records as the deletion mark.
            cmbApplications.DataSource = applicationsBindingSource;
            cmbApplications.DisplayMember = "DisplayName";
            cmbApplications.ValueMember = "ApplicationName";
            // Each field is bound to the binding source, not to a fixed entry, so it follows
            // whichever application Position points at; the name and client id bindings are
            // removed and re-added as the blank slot is selected and left.
            txtApplicationName.DataBindings.Add("Text", applicationsBindingSource, "ApplicationName");
            txtApplicationClientID.DataBindings.Add("Text", applicationsBindingSource, "ApplicationID");
            txtApplicationClientSecret.DataBindings.Add("Text", applicationsBindingSource, "ApplicationSecret");
            txtCompanyName.DataBindings.Add("Text", applicationsBindingSource, "CompanyName");
            txtCompanyVatNumber.DataBindings.Add("Text", applicationsBindingSource, "CompanyVatNumber");
            txtApplicationEmail.DataBindings.Add("Text", applicationsBindingSource, "RefusalEmail");
            txtApplicationBaseURL.DataBindings.Add("Text", applicationsBindingSource, "BaseURL");
            txtApplicationScope.DataBindings.Add("Text", applicationsBindingSource, "Scope");
            // The redirect port is bound through Value, so its changes are caught by
            // nudApplicationAuthPort_ValueChanged rather than by the TextBox loop below.
            nudApplicationAuthPort.DataBindings.Add("Value", applicationsBindingSource, "RedirectPort");

            usersBindingSource.DataSource = new BindingList<UserSettings> { new UserSettings() };
            cmbUsers.DataSource = usersBindingSource;
            cmbUsers.DisplayMember = "DisplayName";
            // ValueMember makes cmbUsers.SelectedValue the user id, which the assign, unassign,
            // delete, refresh and import/export handlers all read.
            cmbUsers.ValueMember = "UserId";
            txtUserId.DataBindings.Add("Text", usersBindingSource, "UserId");
            txtUserName.DataBindings.Add("Text", usersBindingSource, "UserName");
            txtUserEmail.DataBindings.Add("Text", usersBindingSource, "WarningEmail");
            dgvAssignedApplications.AutoGenerateColumns = false;
            // The grid uses a child BindingSource over the current user's UserApps, so it switches
            // with the selected user; after that list is changed in place the code calls
            // ResetCurrentItem so the grid shows it.
            dgvAssignedApplications.DataSource = new BindingSource(usersBindingSource, "UserApps");

            // The General tab edits Settings directly; the application and user fields count as
            // changes only when typed (Modified), not when the bindings fill them.
            SettingsPage.WireChanges(tabPageGeneral, FireSettingsChanged);
            // txtUserId, txtApplicationScope and the port are left out: a new user is reported by
            // txtUserId_Validated, the scope changes through its own button, and the port has its
            // own handler.
            foreach (TextBox text in new[] { txtApplicationName, txtApplicationClientID, txtApplicationClientSecret, txtCompanyName, txtCompanyVatNumber, txtApplicationEmail, txtApplicationBaseURL, txtUserName, txtUserEmail })
            {
                text.TextChanged += (s, e) =>
                {
                    // Setting Text from code, as the bindings do when another entry is selected,
                    // leaves Modified false, so only typing raises SettingsChanged.
                    if (((TextBox)s).Modified)
                    {
                        FireSettingsChanged(s, e);
                    }
                };
            }
            // Both inputs feed the displayed VAT amount, so it is recomputed whenever either
            // changes, including when LoadSettings sets them.
            nudMinSum.ValueChanged += (s, e) => ShowMinimumVatAmount();
            nudVatRate.ValueChanged += (s, e) => ShowMinimumVatAmount();
        }

        /// <summary>
        /// Rebuilds every tab from storage and discards unsaved edits and deletion marks. The new
        /// lists are built aside and bound only at the end, so on failure each list still holds at
        /// least its blank slot 0. btnConnectSettingsDB_Click, btnChangeApplicationScope_Click and
        /// the CSV import call it as well.
        /// </summary>
        public void LoadSettings()
        {
            LoadGeneral();

            appsMarkedForDeletion.Clear();
            tokensMarkedForDeletion.Clear();
            BindingList<ApplicationSettings> applications = new BindingList<ApplicationSettings> { ApplicationSettings.Init() };
            BindingList<UserSettings> users = new BindingList<UserSettings> { new UserSettings() };
            dgvEmergencyNumbers.Rows.Clear();
            try
            {
                // Both results are materialised because they are walked several times below and
                // again in FillEmergencyNumbers.
                List<calveMexHelper.calveMexApplication> apps = calveMexHelper.GetApplications().ToList();
                List<calveMexHelper.calveMexUser> appUsers = calveMexHelper.GetUsers().ToList();
                foreach (calveMexHelper.calveMexApplication app in apps)
                {
                    applications.Add(ApplicationSettings.Load(app));
                }
                // One entry per user id, with one assigned application per stored row.
                foreach (var rows in appUsers.GroupBy(u => u.UserId))
                {
                    // The database keeps one row per user and application, so rows are grouped by
                    // user id; name and warning address are taken from the first row of the group.
                    // Example: rows (u1, A) and (u1, B) become one user with two assigned
                    // applications.
                    UserSettings user = new UserSettings { UserId = rows.Key, UserName = rows.First().UserName ?? string.Empty, WarningEmail = rows.First().WarningEmail ?? string.Empty };
                    foreach (calveMexHelper.calveMexUser row in rows)
                    {
                        // Company name and VAT number come from the application of the same name;
                        // a row naming an application that is not stored gets empty strings.
                        calveMexHelper.calveMexApplication app = apps.FirstOrDefault(a => a.ApplicationName == row.ApplicationName);
                        user.UserApps.Add(new UserApp(row.ApplicationName, app?.CompanyName ?? string.Empty, app?.CompanyVatNumber ?? string.Empty, row.TokenExpirationDate, row.LastConnection));
                    }
                    users.Add(user);
                }
                // An exception from any call in this block, up to the bulk threshold, ends in
                // databaseError, while whatever the lists hold by then is still bound below.
                FillEmergencyNumbers(apps, appUsers);

                chkSaveJson.Checked = calveMexHelper.SaveJson;
                SettingsPage.SetValue(nudAttempts, calveMexHelper.NumTries);
                SettingsPage.SetValue(nudDelayMilliseconds, calveMexHelper.DelayMilliseconds);
                SettingsPage.SetValue(nudVatRate, (decimal)calveMexHelper.VatRate);
                chkUseVatAmountPCN.Checked = calveMexHelper.UseVatAmountForPCN874;
                chkBulkEnabled.Checked = calveMexHelper.MultiApproval;
                SettingsPage.SetValue(nudBulkThreshold, calveMexHelper.MultiApprovalThreshold);
                // Cleared only after every read above has succeeded.
                databaseError = null;
            }
            catch (Exception ex)
            {
                databaseError = ex.Message;
            }
            // The minimum sum is read separately: if it fails, nudMinSum keeps its value and
            // databaseError is not touched.
            try
            {
                SettingsPage.SetValue(nudMinSum, calveMexHelper.GetMinimumSum());
            }
            catch (Exception)
            {
            }

            // Swapping the data source moves every bound control onto the freshly read lists in
            // one step.
            applicationsBindingSource.DataSource = applications;
            usersBindingSource.DataSource = users;
            // With nothing selected the selection handlers disable both edit panels and suspend
            // the users binding, so no entry can be edited until one is picked.
            cmbApplications.SelectedIndex = -1;
            cmbUsers.SelectedIndex = -1;
            UpdateStatus();
        }

        /// <summary>
        /// The General values are always written; the rest only when the database was read on load.
        /// Order: helper options, pending edits committed, applications upserted, users upserted,
        /// then marked rows deleted.
        /// </summary>
        public void SaveSettings()
        {
            SaveGeneral();
            // Returning here leaves every value on the database tabs unsaved; there is nothing
            // loaded from the database to write back.
            if (databaseError != null)
            {
                return;
            }

            calveMexHelper.SaveJson = chkSaveJson.Checked;
            // The casts from decimal to int drop any fraction, so the up-down controls'
            // whole-number values are what gets stored.
            calveMexHelper.NumTries = (int)nudAttempts.Value;
            calveMexHelper.DelayMilliseconds = (int)nudDelayMilliseconds.Value;
            calveMexHelper.VatRate = (double)nudVatRate.Value;
            calveMexHelper.UseVatAmountForPCN874 = chkUseVatAmountPCN.Checked;
            calveMexHelper.MultiApproval = chkBulkEnabled.Checked;
            calveMexHelper.MultiApprovalThreshold = (int)nudBulkThreshold.Value;
            calveMexHelper.SetMinimumSum((int)nudMinSum.Value);

            // Pushes a field still being edited into its entry.
            applicationsBindingSource.EndEdit();
            usersBindingSource.EndEdit();
            // Skip(1) leaves out the blank slot 0, and entries without a name are not written.
            // Every remaining application is upserted whether or not it was edited.
            foreach (ApplicationSettings app in applicationsBindingSource.Cast<ApplicationSettings>().Skip(1).Where(a => !string.IsNullOrWhiteSpace(a.ApplicationName)))
            {
                calveMexHelper.UpsertApplication(new calveMexHelper.calveMexApplication
                {
                    ApplicationName = app.ApplicationName,
                    ApplicationId = app.ApplicationId,
                    ApplicationSecret = app.ApplicationSecret,
                    RefusalEmail = app.RefusalEmail,
                    CompanyName = app.CompanyName,
                    CompanyVatNumber = app.CompanyVatNumber,
                    RedirectPort = app.RedirectPort,
                    BaseURL = app.BaseURL,
                    Scope = app.Scope
                });
            }
            // Only rows for assigned applications are written, so a user with no assigned
            // application writes no row and is absent after the next LoadSettings, which builds
            // users from those rows.
            foreach (UserSettings user in usersBindingSource.Cast<UserSettings>().Skip(1).Where(u => !string.IsNullOrWhiteSpace(u.UserId)))
            {
                foreach (UserApp app in user.UserApps)
                {
                    // Token and dates stay as stored; only the name and warning address change here.
                    calveMexHelper.calveMexUser stored = calveMexHelper.GetUser(user.UserId, app.ApplicationName) ?? new calveMexHelper.calveMexUser { UserId = user.UserId, ApplicationName = app.ApplicationName };
                    stored.UserName = user.UserName;
                    stored.WarningEmail = user.WarningEmail;
                    calveMexHelper.UpsertUser(stored);
                }
            }
            // Deleted entries stay marked if their rows could not be removed.
            try
            {
                // The loop runs over a copy because entries are removed from the list inside it,
                // and removing from a List while a foreach walks it throws. Tokens go first; the
                // first failure stops both loops, so later pairs and every application stay marked
                // for the next save.
                foreach ((string userId, string appName) in tokensMarkedForDeletion.ToList())
                {
                    calveMexHelper.DeleteUser(userId, appName);
                    tokensMarkedForDeletion.Remove((userId, appName));
                }
                foreach (string name in appsMarkedForDeletion.ToList())
                {
                    calveMexHelper.DeleteApplication(name);
                    appsMarkedForDeletion.Remove(name);
                }
            }
            catch (Exception ex)
            {
                // The error is only reported; SaveSettings returns normally and the General and
                // upserted values stay saved.
                MessageBox.Show(this, "Deleted users or applications could not be removed:\n\n" + ex.Message, "calveMex Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The null-conditional call skips raising the event when nothing has subscribed.
        /// </summary>
        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }

#region GENERAL TabPage
        /// <summary>
        /// Copies Core.Settings into the General tab controls. Any database type other than Path
        /// selects the connection-string option, and each certificate radio is checked only for its
        /// own type.
        /// </summary>
        private void LoadGeneral()
        {
            rdoSettingsDBPath.Checked = Core.Settings.calveMexSettingsDBType == Core.Settings.DBType.Path;
            rdoSettingsDBConnection.Checked = Core.Settings.calveMexSettingsDBType != Core.Settings.DBType.Path;
            txtSettingsDBPath.Text = Core.Settings.calveMexSettingsDB;
            txtSettingsDBPassword.Text = Core.Settings.calveMexSettingsDBPassword;
            txtSettingsDBConnection.Text = Core.Settings.calveMexSettingsDBConnection;

            rdoInvoicesDBPath.Checked = Core.Settings.calveMexInvoicesDBType == Core.Settings.DBType.Path;
            rdoInvoicesDBConnection.Checked = Core.Settings.calveMexInvoicesDBType != Core.Settings.DBType.Path;
            txtInvoicesDBPath.Text = Core.Settings.calveMexInvoicesDBPath;
            txtInvoicesDBConnection.Text = Core.Settings.calveMexInvoicesDBConnection;

            SettingsPage.SetValue(nudPort, Core.Settings.iTaxerPort);
            chkRefreshTokens.Checked = Core.Settings.iTaxerAutoRefreshTokens;
            SettingsPage.SetValue(nudTokensRefreshInterval, Core.Settings.iTaxerRefreshInterval);

            rdoCertSelfSigned.Checked = Core.Settings.iTaxerCertificateType == Core.Settings.CertificateType.SelfSigned;
            rdoCertFile.Checked = Core.Settings.iTaxerCertificateType == Core.Settings.CertificateType.File;
            rdoCertStore.Checked = Core.Settings.iTaxerCertificateType == Core.Settings.CertificateType.Store;
            // Selecting works because the lists hold the same enum values read back from Settings.
            cmbCertStoreLocation.SelectedItem = Core.Settings.iTaxerCertifiacteStoreLocation;
            cmbCertStoreName.SelectedItem = Core.Settings.iTaxerCertifiacteStoreName;
            txtCertThumbprint.Text = Core.Settings.iTaxerCertifiacteThumbprint;
            txtCertFile.Text = Core.Settings.iTaxerCertifiacteFile;
            txtCertFilePassword.Text = Core.Settings.iTaxerCertifiacteFilePass;
        }

        /// <summary>
        /// A changed port or certificate only takes effect when the iTaxer restarts, so that is
        /// flagged for it.
        /// </summary>
        private void SaveGeneral()
        {
            SaveDatabaseSettings();

            // File wins over Store, and anything else, including no radio checked, saves as
            // SelfSigned.
            Core.Settings.CertificateType certificateType = rdoCertFile.Checked ? Core.Settings.CertificateType.File : rdoCertStore.Checked ? Core.Settings.CertificateType.Store : Core.Settings.CertificateType.SelfSigned;
            // The comparison must run before the assignments below overwrite the stored values.
            // Store location, store name, file password and refresh options are not compared, so
            // changing only those does not set the restart flag.
            if (Core.Settings.iTaxerPort != (int)nudPort.Value || Core.Settings.iTaxerCertificateType != certificateType ||
                Core.Settings.iTaxerCertifiacteThumbprint != txtCertThumbprint.Text || Core.Settings.iTaxerCertifiacteFile != txtCertFile.Text)
            {
                Core.Settings.iTaxerRequiresRestart = true;
            }
            Core.Settings.iTaxerPort = (int)nudPort.Value;
            Core.Settings.iTaxerAutoRefreshTokens = chkRefreshTokens.Checked;
            Core.Settings.iTaxerRefreshInterval = (int)nudTokensRefreshInterval.Value;

            Core.Settings.iTaxerCertificateType = certificateType;
            // The pattern match skips an empty selection, leaving the stored location or name as
            // it was.
            if (cmbCertStoreLocation.SelectedItem is StoreLocation location)
            {
                Core.Settings.iTaxerCertifiacteStoreLocation = location;
            }
            if (cmbCertStoreName.SelectedItem is StoreName name)
            {
                Core.Settings.iTaxerCertifiacteStoreName = name;
            }
            Core.Settings.iTaxerCertifiacteThumbprint = txtCertThumbprint.Text;
            Core.Settings.iTaxerCertifiacteFile = txtCertFile.Text;
            Core.Settings.iTaxerCertifiacteFilePass = txtCertFilePassword.Text;
        }

        /// <summary>
        /// Writes both database choices straight into Core.Settings. SaveGeneral and both Connect
        /// buttons call it, so a connection test uses what is on screen rather than what was last
        /// saved.
        /// </summary>
        private void SaveDatabaseSettings()
        {
            Core.Settings.calveMexSettingsDBType = rdoSettingsDBPath.Checked ? Core.Settings.DBType.Path : Core.Settings.DBType.ConnectionString;
            Core.Settings.calveMexSettingsDB = txtSettingsDBPath.Text;
            Core.Settings.calveMexSettingsDBPassword = txtSettingsDBPassword.Text;
            Core.Settings.calveMexSettingsDBConnection = txtSettingsDBConnection.Text;

            Core.Settings.calveMexInvoicesDBType = rdoInvoicesDBPath.Checked ? Core.Settings.DBType.Path : Core.Settings.DBType.ConnectionString;
            Core.Settings.calveMexInvoicesDBPath = txtInvoicesDBPath.Text;
            Core.Settings.calveMexInvoicesDBConnection = txtInvoicesDBConnection.Text;
        }

        /// <summary>
        /// The VAT due on an invoice of the minimum sum.
        /// </summary>
        private void ShowMinimumVatAmount()
        {
            // Example: a minimum sum of 315 at a rate of 0.175 gives 55.125, which Math.Round on a
            // decimal rounds to the even 55.12.
            SettingsPage.SetValue(nudMinimumVatAmount, Math.Round(nudMinSum.Value * nudVatRate.Value, 2));
        }

        /// <summary>
        /// One row per application's company: users assigned, unused emergency numbers, and numbers
        /// used but not yet reported.
        /// </summary>
        private void FillEmergencyNumbers(List<calveMexHelper.calveMexApplication> apps, List<calveMexHelper.calveMexUser> users)
        {
            // The waiting list is read once for all applications. Each group key is compared with
            // the VAT number after leading zeros are stripped, so 012345678 and 12345678 match,
            // and the counts of all matching groups are added.
            var waiting = calveMexHelper.GetWaitingToTransmit().ToList();
            foreach (calveMexHelper.calveMexApplication app in apps)
            {
                // A missing VAT number is treated as an empty string so TrimStart cannot be called
                // on null.
                string vat = (app.CompanyVatNumber ?? string.Empty).TrimStart('0');
                // Columns in order: company, VAT number, number of user rows for this application,
                // emergency numbers stored for the VAT number, and the waiting total computed
                // above.
                dgvEmergencyNumbers.Rows.Add(
                    app.CompanyName,
                    app.CompanyVatNumber,
                    users.Count(u => u.ApplicationName == app.ApplicationName),
                    calveMexHelper.GetEmergencyNumberCount(app.CompanyVatNumber),
                    waiting.Where(g => (g.Key ?? string.Empty).TrimStart('0') == vat).Sum(g => g.Count()));
            }
        }

        /// <summary>
        /// The editor is shown modally and disposed when closed.
        /// </summary>
        private void btnPCN874_Click(object sender, EventArgs e)
        {
            using (PCNFileEditor editor = new PCNFileEditor())
            {
                editor.ShowDialog(this);
            }
        }

        /// <summary>
        /// Reading the statistics and showing the window share one try, so a failure in either is
        /// reported instead of escaping the click handler.
        /// </summary>
        private void btnStatistics_Click(object sender, EventArgs e)
        {
            try
            {
                IEnumerable<calveMexHelper.calveMexUsageStatistics> statistics = calveMexHelper.GetUsageStatistics();
                using (UsageStatisticsWindow window = new UsageStatisticsWindow(statistics))
                {
                    window.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Usage statistics could not be read:\n\n" + ex.Message, "calveMex Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The text box changes only when the dialog returns OK; a cancel keeps the previous path.
        /// </summary>
        private void btnBrowseCert_Click(object sender, EventArgs e)
        {
            if (ofdCert.ShowDialog(this) == DialogResult.OK)
            {
                txtCertFile.Text = ofdCert.FileName;
            }
        }

        /// <summary>
        /// The file need not exist: the calveMex code creates a missing database.
        /// </summary>
        private void btnBrowseSettingsDB_Click(object sender, EventArgs e)
        {
            // ofdDBPath serves both database buttons, so the setting is applied before each show.
            ofdDBPath.CheckFileExists = false;
            if (ofdDBPath.ShowDialog(this) == DialogResult.OK)
            {
                txtSettingsDBPath.Text = ofdDBPath.FileName;
                // Picking a file also selects the path option, so the file is saved as a path and
                // not ignored under a connection string.
                rdoSettingsDBPath.Checked = true;
            }
        }

        private void btnBrowseInvoicesDB_Click(object sender, EventArgs e)
        {
            // The same shared dialog as for the settings database; choosing a file switches the
            // invoices database to path mode.
            ofdDBPath.CheckFileExists = false;
            if (ofdDBPath.ShowDialog(this) == DialogResult.OK)
            {
                txtInvoicesDBPath.Text = ofdDBPath.FileName;
                rdoInvoicesDBPath.Checked = true;
            }
        }

        /// <summary>
        /// Saves the database choice, then reads the applications through it; on success the tabs
        /// that need the database are filled again.
        /// </summary>
        private void btnConnectSettingsDB_Click(object sender, EventArgs e)
        {
            SaveDatabaseSettings();
            try
            {
                // Count forces the applications to be read, which is the connection test. The
                // following LoadSettings also rereads the General tab from the values just written
                // and discards unsaved edits on the other tabs.
                int count = calveMexHelper.GetApplications().Count();
                MessageBox.Show(this, "Connection OK!\n\n" + count + " applications found.", "calveMex Settings DB", MessageBoxButtons.OK, MessageBoxIcon.Information);
                LoadSettings();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Connection failed:\n\n" + ex.Message, "calveMex Settings DB", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Saves the database choice, drops the open connection and looks an invoice up through the
        /// new one.
        /// </summary>
        private void btnConnectInvoicesDB_Click(object sender, EventArgs e)
        {
            SaveDatabaseSettings();
            try
            {
                // FindInvoice is only a probe: its result is ignored, and getting through it
                // without an exception counts as success.
                calveMexHelper.CloseInvoicesDB();
                calveMexHelper.FindInvoice("0", "0", "0", false, null, null);
                MessageBox.Show(this, "Connection OK!", "calveMex Invoices DB", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Connection failed:\n\n" + ex.Message, "calveMex Invoices DB", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows the service state from sciTaxer in txtStatus and lets SettingsPage adjust
        /// btnInstall to match.
        /// </summary>
        private void UpdateStatus()
        {
            SettingsPage.UpdateStatus(sciTaxer, txtStatus, btnInstall);
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            // Installs or removes the service by name and display name, using the executable found
            // under an iTaxer subfolder.
            SettingsPage.InstallOrUninstall(this, sciTaxer, "Lanrolin.iTaxer", "Lanrolin iTaxer", Path.Combine("iTaxer", "Lanrolin.iTaxer.exe"), txtStatus, btnInstall);
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            // The restart flag is cleared after the call whatever the result, which lets
            // btnAssignUserApp_Click and the Connect cell start authorization again.
            SettingsPage.StartOrStop(this, sciTaxer, "Lanrolin.iTaxer", true, txtStatus, btnInstall);
            Core.Settings.iTaxerRequiresRestart = false;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            SettingsPage.StartOrStop(this, sciTaxer, "Lanrolin.iTaxer", false, txtStatus, btnInstall);
        }

        /// <summary>
        /// The status is refreshed on hover so it reflects a service started or stopped elsewhere.
        /// </summary>
        private void txtStatus_MouseEnter(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        /// <summary>
        /// Refreshes the status each time the tab control becomes visible, not when it is hidden.
        /// </summary>
        private void SettingsiTaxGeneral_VisibleChanged(object sender, EventArgs e)
        {
            if (tabControl.Visible)
            {
                UpdateStatus();
            }
        }

        /// <summary>
        /// The applications, users and emergency-number tabs open only when the calveMex settings
        /// database could be read.
        /// </summary>
        private void tabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // The General tab is always allowed, since that is where a failed database path or
            // connection is corrected; cancelling keeps the current tab selected.
            if (e.TabPage != tabPageGeneral && databaseError != null)
            {
                e.Cancel = true;
                MessageBox.Show(this, "The calveMex settings database could not be opened:\n\n" + databaseError + "\n\nCheck the Settings DB on the General tab.", "calveMex Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Whether the iTaxer's service runs; a service that is not installed does not.
        /// </summary>
        private bool ServiceIsRunning
        {
            get
            {
                try
                {
                    // ServiceController caches Status until Refresh is called, so without it a
                    // stale state would be returned. An exception, as from a service that is not
                    // installed, is reported as not running.
                    sciTaxer.Refresh();
                    return sciTaxer.Status == ServiceControllerStatus.Running;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Sends a message with the saved mail settings.
        /// </summary>
        private bool TestEmail(string to, string subject, string body)
        {
            try
            {
                // Any exception is turned into false and its message dropped, so the callers can
                // show only a general failure message.
                Mailer.SendMail(to, subject, body);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
#endregion

#region APPLICATIONS TabPage
        /// <summary>
        /// Slot 0 is the blank entry for a new application: its name, client id and URL can be
        /// typed there and are unbound until the entry is committed (pnlApplications_Validated), so
        /// the duplicate checks compare the typed text with the real entries only. Existing
        /// applications keep those three fixed.
        /// </summary>
        private void CmbApplications_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 means nothing selected, 0 the blank new entry, and above 0 a stored
            // application; with applications A and B the items are blank, A, B, so index 2 is B.
            int index = cmbApplications.SelectedIndex;
            // The panel opens for the blank entry too, but delete, scope change and emergency
            // numbers need a real application.
            pnlApplicationsTop.Enabled = index >= 0;
            btnDeleteApplication.Enabled = index > 0;
            btnChangeApplicationScope.Enabled = index > 0;
            btnGetEmergencyNumbers.Enabled = index > 0;
            if (index == 0)
            {
                // The base URL stays bound and editable on the blank entry, so what is typed there
                // is written into slot 0 directly.
                foreach (TextBox text in new[] { txtApplicationName, txtApplicationClientID })
                {
                    if (text.DataBindings["Text"] != null)
                    {
                        text.DataBindings.Remove(text.DataBindings["Text"]);
                    }
                    text.Text = string.Empty;
                }
            }
            else if (index > 0)
            {
                // Each binding is added back only if it is missing, because adding a second Text
                // binding to the same control throws.
                if (txtApplicationName.DataBindings["Text"] == null)
                {
                    txtApplicationName.DataBindings.Add("Text", applicationsBindingSource, "ApplicationName");
                }
                if (txtApplicationClientID.DataBindings["Text"] == null)
                {
                    txtApplicationClientID.DataBindings.Add("Text", applicationsBindingSource, "ApplicationID");
                }
            }
            // Index -1 also makes these read-only, though the panel is disabled then anyway.
            txtApplicationName.ReadOnly = index != 0;
            txtApplicationClientID.ReadOnly = index != 0;
            txtApplicationBaseURL.ReadOnly = index != 0;
        }

        /// <summary>
        /// The iTaxer listens on every application's port, so a port typed here needs its restart.
        /// Values the binding brings in on a selection are not changes.
        /// </summary>
        private void nudApplicationAuthPort_ValueChanged(object sender, EventArgs e)
        {
            // Focus separates typed changes from values the binding brings in; the blank entry is
            // excluded because its commit in pnlApplications_Validated sets the flag itself.
            if (nudApplicationAuthPort.ContainsFocus && cmbApplications.SelectedIndex > 0)
            {
                Lanrolin.Core.Settings.iTaxerRequiresRestart = true;
                FireSettingsChanged(sender, e);
            }
        }

        /// <summary>
        /// Runs when focus leaves the panel after pnlApplications_Validating did not cancel.
        /// Commits the blank entry: the unbound name and client id are written into it, it is moved
        /// to the end, and a fresh blank takes slot 0. Example: blank, A becomes blank, A, New,
        /// with New selected.
        /// </summary>
        private void pnlApplications_Validated(object sender, EventArgs e)
        {
            if (cmbApplications.SelectedIndex == 0)
            {
                // The same test as in pnlApplications_Validating: all text empty, port 3333 and
                // the URL empty or Settings.calveMexDefaultURL means there is nothing to add.
                if (
                    string.IsNullOrWhiteSpace(txtApplicationName.Text) &&
                    string.IsNullOrWhiteSpace(txtCompanyName.Text) &&
                    string.IsNullOrWhiteSpace(txtCompanyVatNumber.Text) &&
                    string.IsNullOrWhiteSpace(txtApplicationEmail.Text) &&
                    string.IsNullOrWhiteSpace(txtApplicationClientID.Text) &&
                    string.IsNullOrWhiteSpace(txtApplicationClientSecret.Text) &&
                    nudApplicationAuthPort.Value == 3333 &&
                    (string.IsNullOrEmpty(txtApplicationBaseURL.Text) || Lanrolin.Core.Settings.calveMexDefaultURL.Equals(txtApplicationBaseURL.Text)))
                {
                    return;
                }
                // A new application brings a port the service must listen on, so a restart is
                // needed.
                Lanrolin.Core.Settings.iTaxerRequiresRestart = true;
                FireSettingsChanged(null, null);
                // Slot 0 is current here, so this is the blank entry that becomes the new
                // application.
                ApplicationSettings app = applicationsBindingSource.Current as ApplicationSettings;
                if (txtApplicationName.DataBindings["Text"] == null)
                {
                    app.ApplicationName = txtApplicationName.Text;
                    txtApplicationName.DataBindings.Add("Text", applicationsBindingSource, "ApplicationName");
                }

                if (txtApplicationClientID.DataBindings["Text"] == null)
                {
                    app.ApplicationId = txtApplicationClientID.Text;
                    txtApplicationClientID.DataBindings.Add("Text", applicationsBindingSource, "ApplicationID");
                }
                // SaveSettings upserts before it deletes, so without this a recreated name deleted
                // earlier in the session would be removed again right after being written.
                this.appsMarkedForDeletion.RemoveAll(s => s == app.ApplicationName);//if we were deleting, cancel the delete mark

                // Binding is suspended while slot 0 is replaced and the entry appended, so the
                // bound controls do not jump through the intermediate positions; Position then
                // selects the new entry.
                applicationsBindingSource.SuspendBinding();
                applicationsBindingSource.RemoveAt(0);
                applicationsBindingSource.Insert(0, ApplicationSettings.Init());
                applicationsBindingSource.Add(app);
                applicationsBindingSource.ResumeBinding();
                applicationsBindingSource.Position = applicationsBindingSource.Count - 1;
            }
        }

        /// <summary>
        /// Checks the blank entry as focus leaves the panel. An untouched blank may be left;
        /// otherwise name, client id, URL and scope are required, in that order, and only the first
        /// missing one is named. Example: name typed but client id empty reports Application Client
        /// Id.
        /// </summary>
        private void pnlApplications_Validating(object sender, CancelEventArgs e)
        {
            if (cmbApplications.SelectedIndex == 0)
            {
                if (
                    string.IsNullOrWhiteSpace(txtApplicationName.Text) &&
                    string.IsNullOrWhiteSpace(txtCompanyName.Text) &&
                    string.IsNullOrWhiteSpace(txtCompanyVatNumber.Text) &&
                    string.IsNullOrWhiteSpace(txtApplicationEmail.Text) &&
                    string.IsNullOrWhiteSpace(txtApplicationClientID.Text) &&
                    string.IsNullOrWhiteSpace(txtApplicationClientSecret.Text) &&
                    nudApplicationAuthPort.Value == 3333 &&
                    (string.IsNullOrEmpty(txtApplicationBaseURL.Text) || Lanrolin.Core.Settings.calveMexDefaultURL.Equals(txtApplicationBaseURL.Text)))
                {
                    return;
                }

                string requiredNullField = string.IsNullOrWhiteSpace(txtApplicationName.Text) ? "Application Name" :
                                           string.IsNullOrWhiteSpace(txtApplicationClientID.Text) ? "Application Client Id" :
                                           string.IsNullOrWhiteSpace(txtApplicationBaseURL.Text) ? "Application API URL" :
                                           string.IsNullOrWhiteSpace(txtApplicationScope.Text) ? "Application Scope" : string.Empty;

                if (!string.IsNullOrWhiteSpace(requiredNullField))
                {
                    // OK discards the new entry by replacing slot 0 with a fresh blank and
                    // clearing the selection; Cancel, the default button, sets e.Cancel so focus
                    // stays in the panel for further typing.
                    if (MessageBox.Show($"{requiredNullField} cannot be empty!\n\nApplication settings will not be saved.",
                        "calveMex Settings",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                    {
                        //cancel add
                        applicationsBindingSource.SuspendBinding();
                        applicationsBindingSource.RemoveAt(0);
                        applicationsBindingSource.Insert(0, ApplicationSettings.Init());
                        applicationsBindingSource.ResumeBinding();
                        // Clearing the selection disables the panel through
                        // CmbApplications_SelectedIndexChanged.
                        cmbApplications.SelectedIndex = -1;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    // The new entry itself (slot 0) is not compared: on Mono a removed binding
                    // still writes the typed text into it.
                    // Names and client ids are compared with exact, case-sensitive equality, so
                    // entries differing only in letter case are accepted. A duplicate name returns
                    // early, so only one error is shown.
                    if (!string.IsNullOrWhiteSpace(txtApplicationName.Text) &&
                        applicationsBindingSource.Cast<ApplicationSettings>().Skip(1).Any(a => a.ApplicationName == txtApplicationName.Text))
                    {
                        MessageBox.Show("An Application with the same Name already exists!", "calveMex Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                        return;
                    }

                    // The client id is checked only after the name proved unique.
                    if (!string.IsNullOrWhiteSpace(txtApplicationClientID.Text) &&
                        applicationsBindingSource.Cast<ApplicationSettings>().Skip(1).Any(a => a.ApplicationId == txtApplicationClientID.Text))
                    {
                        MessageBox.Show("An Application with the same Client ID already exists!", "calveMex Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Only the combo box entry is removed; the stored row is deleted by the next save. Users'
        /// assignments to the application are left as they are.
        /// </summary>
        private void btnDeleteApplication_Click(object sender, EventArgs e)
        {

            if (cmbApplications.SelectedIndex > 0 &&
                MessageBox.Show($"Are you sure you want to delete the application \"{cmbApplications.SelectedValue.ToString()}\"?",
                "calveMex Settings", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this.appsMarkedForDeletion.Add(cmbApplications.SelectedValue.ToString());
                applicationsBindingSource.RemoveCurrent();
            }
        }

        /// <summary>
        /// Pending edits are saved before the helper changes the scope, and everything is reloaded
        /// after it. A blank answer or the current scope, after trimming, changes nothing.
        /// </summary>
        private void btnChangeApplicationScope_Click(object sender, EventArgs e)
        {
            if (cmbApplications.SelectedIndex > 0 &&
                MessageBox.Show(this, "Changing application scope nullifies all tokens registered under the applications.\n" +
                "This operation cannot be undone.\n" +
                "Are you sure you want to proceed?",
                "Change application scope", MessageBoxButtons.OKCancel,
                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3) == DialogResult.OK)
            {
                string prevScope = ((ApplicationSettings)applicationsBindingSource.Current).Scope;
                string newScope = Interaction.InputBox("scope:", "Change application scope", prevScope);
                if (string.IsNullOrWhiteSpace(newScope) || newScope.Trim().Equals(prevScope))
                {
                    MessageBox.Show("No changes were made");
                    return;
                }
                // The name is captured before SaveSettings and LoadSettings, because LoadSettings
                // replaces the list that Current points into.
                string appName = ((ApplicationSettings)applicationsBindingSource.Current).ApplicationName;
                SaveSettings();
                calveMexHelper.ChangeApplicationScope(appName, newScope.Trim());
                Lanrolin.Core.Settings.iTaxerRequiresRestart = true;
                LoadSettings();

                // The application is found again by name in the reloaded list and reselected only
                // when it is a real entry, not the blank slot.
                ApplicationSettings application = cmbApplications.Items.Cast<ApplicationSettings>().FirstOrDefault(a => a.ApplicationName == appName);
                int applicationsIndex = cmbApplications.Items.IndexOf(application);
                if (applicationsIndex > 0)
                {
                    cmbApplications.SelectedIndex = applicationsIndex;
                }
                MessageBox.Show("Application scope has been modified and all the registered user tokens have been revoked.\n\nGo to the Users tab or use calveMexClient to re-issue new tokens.");
            }
        }

        /// <summary>
        /// Adds applications from a CSV file straight to the database, then reloads the tabs,
        /// discarding unsaved edits on them. Names that already exist are skipped, not updated.
        /// </summary>
        private void btnImportApplications_Click(object sender, EventArgs e)
        {
            //Name	CompanyName	CompanyVATNumber	ClientID	ClientSecret	AuthPort	TaxbasedURL	RefusalEmail
            if (ofdCSV.ShowDialog() == DialogResult.OK && File.Exists(ofdCSV.FileName))
            {
                int wholeRecords = 0, newRecords = 0;
                using (StreamReader reader = new StreamReader(ofdCSV.FileName))
                {
                    // The first line is taken as the header and not imported.
                    reader.ReadLine();//skip header
                    while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();
                        // A plain comma split is used, so every line read counts as a record but
                        // only lines of exactly eight fields are imported.
                        string[] values = line.Split(',');
                        wholeRecords++;
                        if (values.Length == 8)
                        {
                            try
                            {
                                calveMexHelper.calveMexApplication application = new calveMexHelper.calveMexApplication
                                {
                                    ApplicationName = values[0].Trim(),
                                    CompanyName = values[1].Trim(),
                                    CompanyVatNumber = values[2].Trim(),
                                    ApplicationId = values[3].Trim(),
                                    ApplicationSecret = values[4].Trim(),
                                    RedirectPort = int.Parse(values[5].Trim()),
                                    BaseURL = values[6].Trim(),
                                    RefusalEmail = values[7].Trim(),
                                };
                                if (calveMexHelper.GetApplication(application.ApplicationName) is null)
                                {
                                    calveMexHelper.UpsertApplication(application);
                                    newRecords++;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    reader.Close();
                }
                MessageBox.Show($"{newRecords} applications were added successfully\nout of {wholeRecords} CSV records",
                    "calveMex Settings", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (newRecords > 0)
                {
                    Lanrolin.Core.Settings.iTaxerRequiresRestart = true;
                    MessageBox.Show("calveMex applications settings have been modified.\n\nPlease restart iTaxer Service for the changes to take effect");
                }
                LoadSettings();
            }
        }

        /// <summary>
        /// Loads emergency numbers for the selected company using the stored row for this
        /// application that has a token and the latest TokenExpirationDate. Rows are read from the
        /// database, so assignments exist there as soon as Assign runs.
        /// </summary>
        private void btnGetEmergencyNumbers_Click(object sender, EventArgs e)
        {
            if (cmbApplications.SelectedIndex > 0)
            {
                var selectedApp = (ApplicationSettings)applicationsBindingSource.Current;
                var user = calveMexHelper.GetUsers()
                    .Where(u => u.ApplicationName == selectedApp.ApplicationName && u.Token != null)
                    .OrderByDescending(u => u.TokenExpirationDate)
                    .FirstOrDefault();
                if (user != null)
                {
                    int numOf = 0;
                    string exceptionMessage = string.Empty;
                    try
                    {
                        // On failure the inner exception's message is added, then the locally
                        // stored count is shown instead; if that read fails too the count shown is
                        // 0.
                        numOf = calveMexHelper.LoadEmergencyNumbers(selectedApp.CompanyVatNumber, user.UserId, user.ApplicationName);
                    }
                    catch (Exception ex)
                    {
                        exceptionMessage = ex.Message;
                        if (ex.InnerException != null)
                        {
                            exceptionMessage += $": {ex.InnerException.Message}";
                        }
                        MessageBox.Show($"Failed to retrieve emeregency numbers: {exceptionMessage}", "calveMex Settings",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        try
                        {
                            numOf = calveMexHelper.GetEmergencyNumberCount(selectedApp.CompanyVatNumber);
                        }
                        catch { }
                    }
                    MessageBox.Show($"There are {numOf} available emeregency numbers for company {selectedApp.CompanyVatNumber}",
                        "calveMex Settings", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    MessageBox.Show($"No valid token found for company {selectedApp.CompanyVatNumber}",
                        "calveMex Settings", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Sends to the typed address, which need not be saved yet, through the mail settings used
        /// by TestEmail.
        /// </summary>
        private void btnTestApplicationEmail_Click(object sender, EventArgs e)
        {
            if (TestEmail(txtApplicationEmail.Text, "Test message from Lanrolin calveMex Service", $"Company {txtCompanyName.Text} ({txtCompanyVatNumber.Text})"))
            {
                MessageBox.Show("Email sent successfully!", "iTex Test Email", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Sending mail failed. Please check Email settings.", "iTex Test Email", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
#endregion

#region USERS TabPage
        /// <summary>
        /// The same index scheme as the applications list. On the blank entry only the id can be
        /// typed; name and e-mail open once the id is committed and the new user is selected, after
        /// which the id is fixed.
        /// </summary>
        private void cmbUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnDeleteUser.Enabled = cmbUsers.SelectedIndex > 0;
            pnlUsersTop.Enabled = cmbUsers.SelectedIndex >= 0;
            if (cmbUsers.SelectedIndex == 0)
            {
                txtUserId.ReadOnly = false;
                txtUserName.ReadOnly = true;
                txtUserEmail.ReadOnly = true;
            }
            else if (cmbUsers.SelectedIndex > 0)
            {
                txtUserId.ReadOnly = true;
                txtUserName.ReadOnly = false;
                txtUserEmail.ReadOnly = false;
            }

            // The available grid is rebuilt from every real application the user does not have.
            // Example: applications A, B, C with B assigned give rows A and C.
            dgvAvailableApplications.Rows.Clear();
            if (cmbUsers.SelectedIndex > 0)
            {
                // Combo box items follow the binding list order, so SelectedIndex indexes the
                // binding source directly.
                List<UserApp> userassigned = (usersBindingSource[cmbUsers.SelectedIndex] as UserSettings).UserApps;
                foreach (var app in (from ApplicationSettings a in applicationsBindingSource
                                     select a).Skip(1)
                                     .Where(a => userassigned.All(ua => ua.ApplicationName != a.ApplicationName)))
                {
                    DataGridViewRow row = new DataGridViewRow();
                    row.CreateCells(dgvAvailableApplications);
                    row.Cells[dgvcAvailableAppName.Index].Value = app.ApplicationName;
                    row.Cells[dgvcAvailableAppCompName.Index].Value = app.CompanyName;
                    dgvAvailableApplications.Rows.Add(row);
                }
            }
            btnAssignApp.Enabled = dgvAvailableApplications.RowCount > 0;
            // With no user selected binding is suspended, so the bound text boxes and grid stop
            // following any entry.
            if (cmbUsers.SelectedIndex == -1)
            {
                usersBindingSource.SuspendBinding();
            }
            else
            {
                usersBindingSource.ResumeBinding();
            }
            btnUnassignApp.Enabled = cmbUsers.SelectedIndex > 0 &&
                                      ((UserSettings)usersBindingSource[cmbUsers.SelectedIndex]).UserApps.Count > 0;
        }

        /// <summary>
        /// The binding is removed first so the typed id is not written into the blank entry before
        /// the duplicate check; the check uses exact, case-sensitive equality against real users
        /// only.
        /// </summary>
        private void txtUserId_Validating(object sender, CancelEventArgs e)
        {
            if (cmbUsers.SelectedIndex == 0 && !txtUserId.ReadOnly)
            {
                if (txtUserId.DataBindings["Text"] != null)
                {
                    txtUserId.DataBindings.Remove(txtUserId.DataBindings["Text"]);//remove text binding
                }
                if (!string.IsNullOrWhiteSpace(txtUserId.Text) && usersBindingSource.Cast<UserSettings>().Skip(1).Any(u => u.UserId.Equals(txtUserId.Text)))
                {
                    e.Cancel = true;
                    MessageBox.Show("A User with the same UserId already exists!", "calveMex Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtUserId.SelectAll();
                    txtUserId.Focus();
                }
            }
        }

        private void txtUserId_Validated(object sender, EventArgs e)
        {
            // The binding is missing only after txtUserId_Validating removed it, so the typed id
            // is first written into the current entry and then bound again.
            if (txtUserId.DataBindings["Text"] == null)
            {//re-add the UserId textbox text binding
                (usersBindingSource.Current as UserSettings).UserId = txtUserId.Text;
                txtUserId.DataBindings.Add("Text", usersBindingSource, "UserId");
            }
            if (cmbUsers.SelectedIndex == 0 && !txtUserId.ReadOnly)
            {
                // With all three fields blank there is no user to add and the blank entry stays in
                // slot 0.
                if (
                    string.IsNullOrWhiteSpace(txtUserId.Text) &&
                    string.IsNullOrWhiteSpace(txtUserName.Text) &&
                    string.IsNullOrWhiteSpace(txtUserEmail.Text))
                {
                    return;
                }
                else
                {
                    FireSettingsChanged(null, null);
                    UserSettings user = usersBindingSource.Current as UserSettings;
                    // Re-adding an id deleted earlier in the session drops all pending deletions
                    // for it, so its stored rows are not deleted on save.
                    this.tokensMarkedForDeletion.RemoveAll(ua => ua.usName == user.UserId);//if we were deleting, cancel the delete mark

                    // The same swap as for applications: the new user moves to the end, a fresh
                    // blank takes slot 0, and the new user is selected, which unlocks the name
                    // field that gets focus.
                    usersBindingSource.SuspendBinding();
                    usersBindingSource.RemoveAt(0);
                    usersBindingSource.Insert(0, new UserSettings());
                    usersBindingSource.Add(user);
                    usersBindingSource.ResumeBinding();
                    usersBindingSource.Position = usersBindingSource.Count - 1;

                    txtUserName.Focus();
                }
            }
        }

        /// <summary>
        /// Assigns the selected application, which is written at once by Assign, then starts
        /// authorization only when no restart is pending and the service runs; otherwise a message
        /// says what to do first.
        /// </summary>
        private void btnAssignUserApp_Click(object sender, EventArgs e)
        {
            if (dgvAvailableApplications.SelectedRows.Count == 1)
            {
                // The application name comes from the chosen row and the user id from
                // cmbUsers.SelectedValue.
                string applicationName = (dgvAvailableApplications.SelectedRows[0].Cells[dgvcAvailableAppName.Index]).Value.ToString();
                string userId = cmbUsers.SelectedValue.ToString();
                dgvAvailableApplications.Rows.Remove(dgvAvailableApplications.SelectedRows[0]);
                Assign(userId, applicationName);
                if (Lanrolin.Core.Settings.iTaxerRequiresRestart)
                {
                    MessageBox.Show("calveMex Applications settings have been modified.\nPlease restart iTaxer service before attempting authorization.");
                }
                else if (!ServiceIsRunning)
                {
                    MessageBox.Show("Please make sure iTaxer service is running before attempting authorization.");
                }
                else
                {
                    Authorize(userId, applicationName);
                }
                btnUnassignApp.Enabled = dgvAssignedApplications.RowCount > 0;
                btnAssignApp.Enabled = dgvAvailableApplications.RowCount > 0;
            }
        }

        /// <summary>
        /// Moves the chosen application back to the available grid, with its company name, and
        /// leaves the row's deletion to the next save through UnAssign.
        /// </summary>
        private void btnUnassignUserApp_Click(object sender, EventArgs e)
        {
            if (dgvAssignedApplications.SelectedRows.Count == 1)
            {
                string applicationName = (dgvAssignedApplications.SelectedRows[0].Cells[dgvcAssignedAppName.Index]).Value.ToString();
                string comp_name = dgvAssignedApplications.SelectedRows[0].Cells[dgvcCompanyName.Index].Value.ToString();
                string userId = cmbUsers.SelectedValue.ToString();
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(dgvAvailableApplications);
                row.Cells[dgvcAvailableAppName.Index].Value = applicationName;
                row.Cells[dgvcAvailableAppCompName.Index].Value = comp_name;
                dgvAvailableApplications.Rows.Add(row);
                UnAssign(userId, applicationName);
                btnUnassignApp.Enabled = dgvAssignedApplications.RowCount > 0;
                btnAssignApp.Enabled = dgvAvailableApplications.RowCount > 0;
            }
        }

        /// <summary>
        /// RowIndex 0 or more leaves out the header; only the Connect button column reacts. A token
        /// refresh is tried first; on success the entry's expiry and last connection are updated,
        /// and any failure in it, including Single finding no match, is passed over silently.
        /// Either way the user may then start a new authorization.
        /// </summary>
        private void dgvAssignedApplications_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == dgvcBtnConnect.Index)
            {
                string applicationName = (dgvAssignedApplications[dgvcAssignedAppName.Index, e.RowIndex]).Value.ToString();
                string userId = cmbUsers.SelectedValue.ToString();
                if (Lanrolin.Core.Settings.iTaxerRequiresRestart)
                {
                    MessageBox.Show("calveMex Applications settings have been modified.\nPlease restart iTaxer service before attempting authorization.");
                }
                else if (!ServiceIsRunning)
                {
                    MessageBox.Show("Please make sure iTaxer service is running before attempting authorization.");
                }
                else
                {
                    try
                    {
                        var user = calveMexHelper.RefreshToken(calveMexHelper.GetUser(userId, applicationName));
                        ((UserSettings)usersBindingSource.Current).UserApps.Single(a => a.ApplicationName == applicationName).TokenExpirationDate = user.Token.RefreshExpiresOn;
                        ((UserSettings)usersBindingSource.Current).UserApps.Single(a => a.ApplicationName == applicationName).LastConnection = user.LastConnection;
                        usersBindingSource.ResetCurrentItem();
                        MessageBox.Show("Connection OK!", "calveMex Settings", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch { }
                    if (MessageBox.Show("Begin authentication?", "calveMex Settings", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Authorize(userId, applicationName);
                    }
                }
            }
        }

        private void btnTestUserEmail_Click(object sender, EventArgs e)
        {
            if (TestEmail(txtUserEmail.Text, "Test message from Lanrolin calveMex Service", $"Hello {txtUserName.Text}"))
            {
                MessageBox.Show("Email sent successfully!", "iTex Test Email", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Sending mail failed. Please check Email settings.", "iTex Test Email", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnDeleteUser_Click(object sender, EventArgs e)
        {
            // Position above 0 keeps the blank entry from being deleted. Every assigned
            // application of the user is marked, and the entry leaves only the list until the next
            // save deletes the rows.
            if (usersBindingSource.Position > 0 &&
                MessageBox.Show($"Are you sure you want to delete the user \"{cmbUsers.SelectedValue.ToString()}\"?",
                "calveMex Settings", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                foreach (UserApp token in ((UserSettings)usersBindingSource.Current).UserApps)
                {
                    this.tokensMarkedForDeletion.Add((cmbUsers.SelectedValue.ToString(), token.ApplicationName));
                }
                usersBindingSource.RemoveCurrent();
            }
        }

        /// <summary>
        /// Rereads expiry and last connection of each assigned application from the database; a row
        /// no longer stored sets both to null.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (cmbUsers.SelectedIndex > 0)//user is selected in the combobox
            {
                string userId = cmbUsers.SelectedValue.ToString();
                foreach (UserApp userApp in ((UserSettings)usersBindingSource.Current).UserApps)
                {
                    var updates = calveMexHelper.GetUser(userId,userApp.ApplicationName);
                    userApp.TokenExpirationDate = updates?.TokenExpirationDate;
                    userApp.LastConnection = updates?.LastConnection;
                }
                usersBindingSource.ResetCurrentItem();
            }
        }

        /// <summary>
        /// Needs a real user and one selected assignment. The current token is exported into the
        /// window, and a token confirmed with OK is imported at once, not on save, after which the
        /// dates are reread.
        /// </summary>
        private void btnImportExport_Click(object sender, EventArgs e)
        {
            if (cmbUsers.SelectedIndex > 0 && dgvAssignedApplications.SelectedRows.Count == 1)
            {
                string userId = cmbUsers.SelectedValue.ToString();
                string uDispName = (usersBindingSource.Current as UserSettings).DisplayName;
                // Application, company and VAT number are read from the selected row by column
                // index.
                string appName = dgvAssignedApplications[dgvcAssignedAppName.Index, dgvAssignedApplications.SelectedRows[0].Index].Value.ToString();
                string compName = dgvAssignedApplications[dgvcCompanyName.Index, dgvAssignedApplications.SelectedRows[0].Index].Value.ToString();
                string vatNum = dgvAssignedApplications[dgvcVatNum.Index, dgvAssignedApplications.SelectedRows[0].Index].Value.ToString();                

                this.importExportWindow.UserDisplayName = uDispName;
                this.importExportWindow.ApplicationDisaplyName = $"[{appName}] [{vatNum}] ({compName})";

                this.importExportWindow.CurrentToken = calveMexHelper.ExportToken(userId, appName);
                this.importExportWindow.NewToken = string.Empty;

                if (this.importExportWindow.ShowDialog() == DialogResult.OK)
                {
                    calveMexHelper.ImportToken(userId, appName, this.importExportWindow.NewToken);
                    this.importExportWindow.NewToken = string.Empty;
                    btnRefresh_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Stores the user's row for the application at once, so the authorization that usually
        /// follows finds it.
        /// </summary>
        private void Assign(string userId, string applicationName)
        {
            // Company data comes from the matching application in the list, or empty strings if
            // none matches. Removing the pending deletion for this pair means an unassign followed
            // by assign in the same session keeps the stored row.
            UserSettings user = (UserSettings)usersBindingSource.Current;
            ApplicationSettings app = applicationsBindingSource.Cast<ApplicationSettings>().Skip(1).FirstOrDefault(a => a.ApplicationName == applicationName);
            try
            {
                calveMexHelper.calveMexUser stored = calveMexHelper.GetUser(userId, applicationName) ?? new calveMexHelper.calveMexUser { UserId = userId, ApplicationName = applicationName };
                stored.UserName = user.UserName;
                stored.WarningEmail = user.WarningEmail;
                calveMexHelper.UpsertUser(stored);
                tokensMarkedForDeletion.RemoveAll(ua => ua.usName == userId && ua.appName == applicationName);
                user.UserApps.Add(new UserApp(applicationName, app?.CompanyName ?? string.Empty, app?.CompanyVatNumber ?? string.Empty, stored.TokenExpirationDate, stored.LastConnection));
                usersBindingSource.ResetCurrentItem();
                FireSettingsChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "The application could not be assigned:\n\n" + ex.Message, "calveMex Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The user's row (and token) for the application is deleted on save.
        /// </summary>
        private void UnAssign(string userId, string applicationName)
        {
            // Only the in-memory assignment goes here; the row and its token stay stored until
            // SaveSettings processes the mark.
            UserSettings user = (UserSettings)usersBindingSource.Current;
            user.UserApps.RemoveAll(a => a.ApplicationName == applicationName);
            tokensMarkedForDeletion.Add((userId, applicationName));
            usersBindingSource.ResetCurrentItem();
            FireSettingsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Opens the authority's sign-in page for the application. Its answer comes back to the
        /// iTaxer at the application's redirect address, and the iTaxer stores the token for the
        /// user and application named here (Settings.iTaxerUserId / iTaxerApplicationName).
        /// </summary>
        private void Authorize(string userId, string applicationName)
        {
            // The application is read from the database, so one that exists only in the list gets
            // the warning. The user and application are stored in Settings before the page opens,
            // ready for the answer, and stay until the next call replaces them.
            calveMexHelper.calveMexApplication application = calveMexHelper.GetApplication(applicationName);
            if (application == null)
            {
                MessageBox.Show(this, "Save the application settings before authorizing.", "calveMex Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Lanrolin.Core.Settings.iTaxerUserId = userId;
            Lanrolin.Core.Settings.iTaxerApplicationName = applicationName;
            try
            {
                System.Diagnostics.Process.Start(application.AuthUrl);
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Open this address in a browser to authorize:\n\n" + application.AuthUrl, "calveMex Settings", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds what InitializeComponent created for disposal and may be null when
            // there is none.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
