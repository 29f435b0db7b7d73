using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsiTax : UserControl
    {        
        /// <summary>
        /// Designer layout; controls are created, then configured, then attached, with layout
        /// suspended until the end.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsiTax));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.imgInstall = new System.Windows.Forms.ImageList(this.components);
            this.ofdDBPath = new System.Windows.Forms.OpenFileDialog();
            this.sciTaxer = new System.ServiceProcess.ServiceController("Lanrolin.iTaxer");
            this.tabPageEmergencyNumbers = new System.Windows.Forms.TabPage();
            this.dgvEmergencyNumbers = new System.Windows.Forms.DataGridView();
            this.dgvcENCompanyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcENCompanyVatNummber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcENNumUsers = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcENNumAvailableEmergencyNumbers = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcENUsedEmergencyNumbers = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageUsers = new System.Windows.Forms.TabPage();
            this.pblUsersBottom = new System.Windows.Forms.Panel();
            this.pnlUsersTop = new System.Windows.Forms.Panel();
            this.tblUsers = new System.Windows.Forms.TableLayoutPanel();
            this.dgvAssignedApplications = new System.Windows.Forms.DataGridView();
            this.dgvcAssignedAppName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcCompanyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcVatNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcTokenExpiration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcLastConnection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcBtnConnect = new System.Windows.Forms.DataGridViewButtonColumn();
            this.subpnlUserDetails = new System.Windows.Forms.Panel();
            this.lblUSerId = new System.Windows.Forms.Label();
            this.txtUserId = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.btnTestUserEmail = new System.Windows.Forms.Button();
            this.txtUserEmail = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.dgvAvailableApplications = new System.Windows.Forms.DataGridView();
            this.dgvcAvailableAppName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcAvailableAppCompName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnUnassignApp = new System.Windows.Forms.Button();
            this.btnAssignApp = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnImportExport = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnDeleteUser = new System.Windows.Forms.Button();
            this.cmbUsers = new System.Windows.Forms.ComboBox();
            this.tabPageApplications = new System.Windows.Forms.TabPage();
            this.pnlApplicationsBottom = new System.Windows.Forms.Panel();
            this.btnImportApplications = new System.Windows.Forms.Button();
            this.pnlApplicationsTop = new System.Windows.Forms.Panel();
            this.tblApplications = new System.Windows.Forms.TableLayoutPanel();
            this.tblpnlApplicationsRight = new System.Windows.Forms.Panel();
            this.btnChangeApplicationScope = new System.Windows.Forms.Button();
            this.lblApplicationScope = new System.Windows.Forms.Label();
            this.txtApplicationScope = new System.Windows.Forms.TextBox();
            this.lblApplicationBaseURL = new System.Windows.Forms.Label();
            this.txtApplicationBaseURL = new System.Windows.Forms.TextBox();
            this.nudApplicationAuthPort = new System.Windows.Forms.NumericUpDown();
            this.lblApplicationAuthPort = new System.Windows.Forms.Label();
            this.lblApplicationClientSecret = new System.Windows.Forms.Label();
            this.txtApplicationClientSecret = new System.Windows.Forms.TextBox();
            this.lblApplicationClientID = new System.Windows.Forms.Label();
            this.txtApplicationClientID = new System.Windows.Forms.TextBox();
            this.tblpnlApplicationsLeft = new System.Windows.Forms.Panel();
            this.lblApplicationName = new System.Windows.Forms.Label();
            this.txtApplicationName = new System.Windows.Forms.TextBox();
            this.btnTestApplicationEmail = new System.Windows.Forms.Button();
            this.lblApplicationEmail = new System.Windows.Forms.Label();
            this.txtApplicationEmail = new System.Windows.Forms.TextBox();
            this.lblCompanyVatNumber = new System.Windows.Forms.Label();
            this.txtCompanyVatNumber = new System.Windows.Forms.TextBox();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.txtCompanyName = new System.Windows.Forms.TextBox();
            this.tblpnlApplicationBottom = new System.Windows.Forms.Panel();
            this.btnGetEmergencyNumbers = new System.Windows.Forms.Button();
            this.btnDeleteApplication = new System.Windows.Forms.Button();
            this.cmbApplications = new System.Windows.Forms.ComboBox();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.pnlGeneralBottom = new System.Windows.Forms.Panel();
            this.btnStatistics = new System.Windows.Forms.Button();
            this.btnPCN874 = new System.Windows.Forms.Button();
            this.pnlGeneralTop = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chkSaveJson = new System.Windows.Forms.CheckBox();
            this.lblDelay = new System.Windows.Forms.Label();
            this.nudDelayMilliseconds = new System.Windows.Forms.NumericUpDown();
            this.lblTransmitAttempts = new System.Windows.Forms.Label();
            this.nudAttempts = new System.Windows.Forms.NumericUpDown();
            this.nudMinimumVatAmount = new System.Windows.Forms.NumericUpDown();
            this.chkUseVatAmountPCN = new System.Windows.Forms.CheckBox();
            this.lblVatRate = new System.Windows.Forms.Label();
            this.nudVatRate = new System.Windows.Forms.NumericUpDown();
            this.lblMinSum = new System.Windows.Forms.Label();
            this.nudMinSum = new System.Windows.Forms.NumericUpDown();
            this.grpCertificate = new System.Windows.Forms.GroupBox();
            this.cmbCertStoreLocation = new System.Windows.Forms.ComboBox();
            this.cmbCertStoreName = new System.Windows.Forms.ComboBox();
            this.lblCertThumbprint = new System.Windows.Forms.Label();
            this.txtCertThumbprint = new System.Windows.Forms.TextBox();
            this.rdoCertStore = new System.Windows.Forms.RadioButton();
            this.rdoCertSelfSigned = new System.Windows.Forms.RadioButton();
            this.lblCertFilePass = new System.Windows.Forms.Label();
            this.rdoCertFile = new System.Windows.Forms.RadioButton();
            this.txtCertFile = new System.Windows.Forms.TextBox();
            this.btnBrowseCert = new System.Windows.Forms.Button();
            this.txtCertFilePassword = new System.Windows.Forms.TextBox();
            this.grpInvoicesDB = new System.Windows.Forms.GroupBox();
            this.txtInvoicesDBConnection = new System.Windows.Forms.TextBox();
            this.rdoInvoicesDBConnection = new System.Windows.Forms.RadioButton();
            this.rdoInvoicesDBPath = new System.Windows.Forms.RadioButton();
            this.txtInvoicesDBPath = new System.Windows.Forms.TextBox();
            this.btnConnectInvoicesDB = new System.Windows.Forms.Button();
            this.btnBrowseInvoicesDB = new System.Windows.Forms.Button();
            this.grpService = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.nudTokensRefreshInterval = new System.Windows.Forms.NumericUpDown();
            this.chkRefreshTokens = new System.Windows.Forms.CheckBox();
            this.nudPort = new System.Windows.Forms.NumericUpDown();
            this.lblPort = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnInstall = new System.Windows.Forms.Button();
            this.btnPlay = new System.Windows.Forms.Button();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.grpSettingsDb = new System.Windows.Forms.GroupBox();
            this.txtSettingsDBConnection = new System.Windows.Forms.TextBox();
            this.lblSettingsDBPass = new System.Windows.Forms.Label();
            this.rdoSettingsDBConnection = new System.Windows.Forms.RadioButton();
            this.rdoSettingsDBPath = new System.Windows.Forms.RadioButton();
            this.txtSettingsDBPath = new System.Windows.Forms.TextBox();
            this.btnConnectSettingsDB = new System.Windows.Forms.Button();
            this.btnBrowseSettingsDB = new System.Windows.Forms.Button();
            this.txtSettingsDBPassword = new System.Windows.Forms.TextBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.ofdCSV = new System.Windows.Forms.OpenFileDialog();
            this.ofdCert = new System.Windows.Forms.OpenFileDialog();
            this.applicationsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.usersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.chkBulkEnabled = new System.Windows.Forms.CheckBox();
            this.nudBulkThreshold = new System.Windows.Forms.NumericUpDown();
            this.tabPageEmergencyNumbers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEmergencyNumbers)).BeginInit();
            this.tabPageUsers.SuspendLayout();
            this.pnlUsersTop.SuspendLayout();
            this.tblUsers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAssignedApplications)).BeginInit();
            this.subpnlUserDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAvailableApplications)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPageApplications.SuspendLayout();
            this.pnlApplicationsBottom.SuspendLayout();
            this.pnlApplicationsTop.SuspendLayout();
            this.tblApplications.SuspendLayout();
            this.tblpnlApplicationsRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudApplicationAuthPort)).BeginInit();
            this.tblpnlApplicationsLeft.SuspendLayout();
            this.tblpnlApplicationBottom.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.pnlGeneralBottom.SuspendLayout();
            this.pnlGeneralTop.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDelayMilliseconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAttempts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinimumVatAmount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVatRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinSum)).BeginInit();
            this.grpCertificate.SuspendLayout();
            this.grpInvoicesDB.SuspendLayout();
            this.grpService.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTokensRefreshInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
            this.grpSettingsDb.SuspendLayout();
            this.tabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.applicationsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usersBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBulkThreshold)).BeginInit();
            this.SuspendLayout();
            // 
            // imgInstall
            // 
            this.imgInstall.TransparentColor = System.Drawing.Color.Transparent;
            this.imgInstall.Images.Add("Save32.png", global::Lanrolin.Interface.Properties.Resources.Save32);
            this.imgInstall.Images.Add("SaveError32.png", global::Lanrolin.Interface.Properties.Resources.SaveError32);
            // 
            // ofdDBPath
            // 
            this.ofdDBPath.Filter = "Microsoft Access Database|*.mdb";
            // 
            // sciTaxer
            // 
            // 
            // tabPageEmergencyNumbers
            // 
            this.tabPageEmergencyNumbers.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageEmergencyNumbers.Controls.Add(this.dgvEmergencyNumbers);
            this.tabPageEmergencyNumbers.Location = new System.Drawing.Point(4, 22);
            this.tabPageEmergencyNumbers.Name = "tabPageEmergencyNumbers";
            this.tabPageEmergencyNumbers.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageEmergencyNumbers.Size = new System.Drawing.Size(592, 700);
            this.tabPageEmergencyNumbers.TabIndex = 3;
            this.tabPageEmergencyNumbers.Text = "Emergency Numbers";
            // 
            // dgvEmergencyNumbers
            // 
            this.dgvEmergencyNumbers.AllowUserToAddRows = false;
            this.dgvEmergencyNumbers.AllowUserToDeleteRows = false;
            this.dgvEmergencyNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvEmergencyNumbers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvEmergencyNumbers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcENCompanyName,
            this.dgvcENCompanyVatNummber,
            this.dgvcENNumUsers,
            this.dgvcENNumAvailableEmergencyNumbers,
            this.dgvcENUsedEmergencyNumbers});
            this.dgvEmergencyNumbers.Location = new System.Drawing.Point(6, 39);
            this.dgvEmergencyNumbers.MultiSelect = false;
            this.dgvEmergencyNumbers.Name = "dgvEmergencyNumbers";
            this.dgvEmergencyNumbers.ReadOnly = true;
            this.dgvEmergencyNumbers.RowHeadersVisible = false;
            this.dgvEmergencyNumbers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvEmergencyNumbers.Size = new System.Drawing.Size(580, 209);
            this.dgvEmergencyNumbers.TabIndex = 96;
            // 
            // dgvcENCompanyName
            // 
            this.dgvcENCompanyName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.dgvcENCompanyName.HeaderText = "CompanyName";
            this.dgvcENCompanyName.Name = "dgvcENCompanyName";
            this.dgvcENCompanyName.ReadOnly = true;
            this.dgvcENCompanyName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvcENCompanyName.Width = 85;
            // 
            // dgvcENCompanyVatNummber
            // 
            this.dgvcENCompanyVatNummber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.dgvcENCompanyVatNummber.HeaderText = "VAT Number";
            this.dgvcENCompanyVatNummber.Name = "dgvcENCompanyVatNummber";
            this.dgvcENCompanyVatNummber.ReadOnly = true;
            this.dgvcENCompanyVatNummber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvcENCompanyVatNummber.Width = 74;
            // 
            // dgvcENNumUsers
            // 
            this.dgvcENNumUsers.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.dgvcENNumUsers.HeaderText = "NumUsers";
            this.dgvcENNumUsers.Name = "dgvcENNumUsers";
            this.dgvcENNumUsers.ReadOnly = true;
            this.dgvcENNumUsers.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvcENNumUsers.Width = 62;
            // 
            // dgvcENNumAvailableEmergencyNumbers
            // 
            this.dgvcENNumAvailableEmergencyNumbers.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.dgvcENNumAvailableEmergencyNumbers.HeaderText = "AvailableEmergencyNumbers";
            this.dgvcENNumAvailableEmergencyNumbers.Name = "dgvcENNumAvailableEmergencyNumbers";
            this.dgvcENNumAvailableEmergencyNumbers.ReadOnly = true;
            this.dgvcENNumAvailableEmergencyNumbers.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvcENNumAvailableEmergencyNumbers.Width = 151;
            // 
            // dgvcENUsedEmergencyNumbers
            // 
            this.dgvcENUsedEmergencyNumbers.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcENUsedEmergencyNumbers.HeaderText = "EmergencyNumbersAwaitingTransmition";
            this.dgvcENUsedEmergencyNumbers.Name = "dgvcENUsedEmergencyNumbers";
            this.dgvcENUsedEmergencyNumbers.ReadOnly = true;
            this.dgvcENUsedEmergencyNumbers.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tabPageUsers
            // 
            this.tabPageUsers.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageUsers.Controls.Add(this.pblUsersBottom);
            this.tabPageUsers.Controls.Add(this.pnlUsersTop);
            this.tabPageUsers.Controls.Add(this.btnDeleteUser);
            this.tabPageUsers.Controls.Add(this.cmbUsers);
            this.tabPageUsers.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tabPageUsers.Location = new System.Drawing.Point(4, 22);
            this.tabPageUsers.Name = "tabPageUsers";
            this.tabPageUsers.Size = new System.Drawing.Size(592, 700);
            this.tabPageUsers.TabIndex = 2;
            this.tabPageUsers.Text = "Manage Users";
            // 
            // pblUsersBottom
            // 
            this.pblUsersBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pblUsersBottom.Location = new System.Drawing.Point(0, 650);
            this.pblUsersBottom.Margin = new System.Windows.Forms.Padding(0);
            this.pblUsersBottom.Name = "pblUsersBottom";
            this.pblUsersBottom.Size = new System.Drawing.Size(592, 50);
            this.pblUsersBottom.TabIndex = 2300;
            // 
            // pnlUsersTop
            // 

            this.pnlUsersTop.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlUsersTop.AutoScroll = true;
            this.pnlUsersTop.AutoScrollMinSize = new System.Drawing.Size(360, 320);
            this.pnlUsersTop.Controls.Add(this.tblUsers);
            this.pnlUsersTop.Location = new System.Drawing.Point(0, 35);
            this.pnlUsersTop.Margin = new System.Windows.Forms.Padding(0);
            this.pnlUsersTop.Name = "pnlUsersTop";
            this.pnlUsersTop.Size = new System.Drawing.Size(592, 615);
            this.pnlUsersTop.TabIndex = 2200;
            // 
            // tblUsers
            // 
            this.tblUsers.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblUsers.ColumnCount = 3;
            this.tblUsers.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 71.42857F));
            this.tblUsers.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tblUsers.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.57143F));
            this.tblUsers.Controls.Add(this.dgvAssignedApplications, 0, 2);
            this.tblUsers.Controls.Add(this.subpnlUserDetails, 0, 0);
            this.tblUsers.Controls.Add(this.dgvAvailableApplications, 2, 2);
            this.tblUsers.Controls.Add(this.panel2, 1, 2);
            this.tblUsers.Controls.Add(this.panel1, 0, 3);
            this.tblUsers.Controls.Add(this.label2, 0, 1);
            this.tblUsers.Controls.Add(this.label3, 2, 1);
            this.tblUsers.Location = new System.Drawing.Point(0, 0);
            this.tblUsers.Margin = new System.Windows.Forms.Padding(0);
            this.tblUsers.Name = "tblUsers";
            this.tblUsers.RowCount = 4;
            this.tblUsers.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tblUsers.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tblUsers.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblUsers.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblUsers.Size = new System.Drawing.Size(592, 615);
            this.tblUsers.TabIndex = 2201;
            // 
            // dgvAssignedApplications
            // 
            this.dgvAssignedApplications.AllowUserToAddRows = false;
            this.dgvAssignedApplications.AllowUserToDeleteRows = false;
            this.dgvAssignedApplications.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAssignedApplications.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcAssignedAppName,
            this.dgvcCompanyName,
            this.dgvcVatNum,
            this.dgvcTokenExpiration,
            this.dgvcLastConnection,
            this.dgvcBtnConnect});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.Format = "G";
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvAssignedApplications.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAssignedApplications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAssignedApplications.Location = new System.Drawing.Point(3, 119);
            this.dgvAssignedApplications.MultiSelect = false;
            this.dgvAssignedApplications.Name = "dgvAssignedApplications";
            this.dgvAssignedApplications.ReadOnly = true;
            this.dgvAssignedApplications.RowHeadersVisible = false;
            this.dgvAssignedApplications.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAssignedApplications.Size = new System.Drawing.Size(331, 463);
            this.dgvAssignedApplications.TabIndex = 2230;
            this.dgvAssignedApplications.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAssignedApplications_CellContentClick);
            // 
            // dgvcAssignedAppName
            // 
            this.dgvcAssignedAppName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.dgvcAssignedAppName.DataPropertyName = "ApplicationName";
            this.dgvcAssignedAppName.HeaderText = "Application Name";
            this.dgvcAssignedAppName.MinimumWidth = 60;
            this.dgvcAssignedAppName.Name = "dgvcAssignedAppName";
            this.dgvcAssignedAppName.ReadOnly = true;
            this.dgvcAssignedAppName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvcAssignedAppName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvcAssignedAppName.Width = 87;
            // 
            // dgvcCompanyName
            // 
            this.dgvcCompanyName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcCompanyName.DataPropertyName = "CompanyName";
            this.dgvcCompanyName.HeaderText = "Company Name";
            this.dgvcCompanyName.MinimumWidth = 60;
            this.dgvcCompanyName.Name = "dgvcCompanyName";
            this.dgvcCompanyName.ReadOnly = true;
            this.dgvcCompanyName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcVatNum
            // 
            this.dgvcVatNum.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcVatNum.DataPropertyName = "CompanyVatNumber";
            this.dgvcVatNum.HeaderText = "VAT Number";
            this.dgvcVatNum.Name = "dgvcVatNum";
            this.dgvcVatNum.ReadOnly = true;
            this.dgvcVatNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcTokenExpiration
            // 
            this.dgvcTokenExpiration.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcTokenExpiration.DataPropertyName = "TokenExpirationDate";
            this.dgvcTokenExpiration.HeaderText = "Token Expires On";
            this.dgvcTokenExpiration.Name = "dgvcTokenExpiration";
            this.dgvcTokenExpiration.ReadOnly = true;
            this.dgvcTokenExpiration.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcLastConnection
            // 
            this.dgvcLastConnection.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcLastConnection.DataPropertyName = "LastConnection";
            this.dgvcLastConnection.HeaderText = "Last Connection";
            this.dgvcLastConnection.Name = "dgvcLastConnection";
            this.dgvcLastConnection.ReadOnly = true;
            this.dgvcLastConnection.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcBtnConnect
            // 
            this.dgvcBtnConnect.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.dgvcBtnConnect.HeaderText = "";
            this.dgvcBtnConnect.MinimumWidth = 100;
            this.dgvcBtnConnect.Name = "dgvcBtnConnect";
            this.dgvcBtnConnect.ReadOnly = true;
            this.dgvcBtnConnect.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvcBtnConnect.Text = "Connect";
            this.dgvcBtnConnect.UseColumnTextForButtonValue = true;
            // 
            // subpnlUserDetails
            // 
            this.subpnlUserDetails.Controls.Add(this.lblUSerId);
            this.subpnlUserDetails.Controls.Add(this.txtUserId);
            this.subpnlUserDetails.Controls.Add(this.lblEmail);
            this.subpnlUserDetails.Controls.Add(this.lblUserName);
            this.subpnlUserDetails.Controls.Add(this.btnTestUserEmail);
            this.subpnlUserDetails.Controls.Add(this.txtUserEmail);
            this.subpnlUserDetails.Controls.Add(this.txtUserName);
            this.subpnlUserDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.subpnlUserDetails.Location = new System.Drawing.Point(0, 0);
            this.subpnlUserDetails.Margin = new System.Windows.Forms.Padding(0);
            this.subpnlUserDetails.Name = "subpnlUserDetails";
            this.subpnlUserDetails.Size = new System.Drawing.Size(337, 100);
            this.subpnlUserDetails.TabIndex = 2100;
            // 
            // lblUSerId
            // 
            this.lblUSerId.AutoSize = true;
            this.lblUSerId.Location = new System.Drawing.Point(10, 10);
            this.lblUSerId.Name = "lblUSerId";
            this.lblUSerId.Size = new System.Drawing.Size(70, 13);
            this.lblUSerId.TabIndex = 2999;
            this.lblUSerId.Text = "User ID (ת.ז):";
            // 
            // txtUserId
            // 
            this.txtUserId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUserId.Location = new System.Drawing.Point(134, 7);
            this.txtUserId.Name = "txtUserId";
            this.txtUserId.ReadOnly = true;
            this.txtUserId.Size = new System.Drawing.Size(198, 20);
            this.txtUserId.TabIndex = 2102;
            this.txtUserId.Validating += new System.ComponentModel.CancelEventHandler(this.txtUserId_Validating);
            this.txtUserId.Validated += new System.EventHandler(this.txtUserId_Validated);
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(10, 62);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(96, 13);
            this.lblEmail.TabIndex = 2999;
            this.lblEmail.Text = "Notifications Email:";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(10, 36);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(63, 13);
            this.lblUserName.TabIndex = 2999;
            this.lblUserName.Text = "User Name:";
            // 
            // btnTestUserEmail
            // 
            this.btnTestUserEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTestUserEmail.Location = new System.Drawing.Point(286, 59);
            this.btnTestUserEmail.Name = "btnTestUserEmail";
            this.btnTestUserEmail.Size = new System.Drawing.Size(46, 20);
            this.btnTestUserEmail.TabIndex = 2105;
            this.btnTestUserEmail.Text = "Test";
            this.btnTestUserEmail.UseVisualStyleBackColor = true;
            this.btnTestUserEmail.Click += new System.EventHandler(this.btnTestUserEmail_Click);
            // 
            // txtUserEmail
            // 
            this.txtUserEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUserEmail.Location = new System.Drawing.Point(134, 59);
            this.txtUserEmail.Name = "txtUserEmail";
            this.txtUserEmail.Size = new System.Drawing.Size(148, 20);
            this.txtUserEmail.TabIndex = 2104;
            // 
            // txtUserName
            // 
            this.txtUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUserName.Location = new System.Drawing.Point(134, 33);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(198, 20);
            this.txtUserName.TabIndex = 2103;
            // 
            // dgvAvailableApplications
            // 
            this.dgvAvailableApplications.AllowUserToAddRows = false;
            this.dgvAvailableApplications.AllowUserToDeleteRows = false;
            this.dgvAvailableApplications.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAvailableApplications.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcAvailableAppName,
            this.dgvcAvailableAppCompName});
            this.dgvAvailableApplications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAvailableApplications.Location = new System.Drawing.Point(460, 119);
            this.dgvAvailableApplications.MultiSelect = false;
            this.dgvAvailableApplications.Name = "dgvAvailableApplications";
            this.dgvAvailableApplications.ReadOnly = true;
            this.dgvAvailableApplications.RowHeadersVisible = false;
            this.dgvAvailableApplications.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAvailableApplications.Size = new System.Drawing.Size(129, 463);
            this.dgvAvailableApplications.TabIndex = 2220;
            // 
            // dgvcAvailableAppName
            // 
            this.dgvcAvailableAppName.HeaderText = "ApplicationName";
            this.dgvcAvailableAppName.Name = "dgvcAvailableAppName";
            this.dgvcAvailableAppName.ReadOnly = true;
            this.dgvcAvailableAppName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvcAvailableAppName.Width = 93;
            // 
            // dgvcAvailableAppCompName
            // 
            this.dgvcAvailableAppCompName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcAvailableAppCompName.HeaderText = "Company Name";
            this.dgvcAvailableAppCompName.Name = "dgvcAvailableAppCompName";
            this.dgvcAvailableAppCompName.ReadOnly = true;
            this.dgvcAvailableAppCompName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnRefresh);
            this.panel2.Controls.Add(this.btnUnassignApp);
            this.panel2.Controls.Add(this.btnAssignApp);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(337, 116);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(120, 469);
            this.panel2.TabIndex = 2210;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = global::Lanrolin.Interface.Properties.Resources.Refresh16;
            this.btnRefresh.Location = new System.Drawing.Point(0, 3);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(23, 23);
            this.btnRefresh.TabIndex = 2213;
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnUnassignApp
            // 
            this.btnUnassignApp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUnassignApp.Location = new System.Drawing.Point(22, 114);
            this.btnUnassignApp.Name = "btnUnassignApp";
            this.btnUnassignApp.Size = new System.Drawing.Size(81, 40);
            this.btnUnassignApp.TabIndex = 2212;
            this.btnUnassignApp.Text = ">>\r\nRemove";
            this.btnUnassignApp.UseVisualStyleBackColor = true;
            this.btnUnassignApp.Click += new System.EventHandler(this.btnUnassignUserApp_Click);
            // 
            // btnAssignApp
            // 
            this.btnAssignApp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAssignApp.Location = new System.Drawing.Point(22, 50);
            this.btnAssignApp.Name = "btnAssignApp";
            this.btnAssignApp.Size = new System.Drawing.Size(81, 40);
            this.btnAssignApp.TabIndex = 2211;
            this.btnAssignApp.Text = "<<\r\nAssign";
            this.btnAssignApp.UseVisualStyleBackColor = true;
            this.btnAssignApp.Click += new System.EventHandler(this.btnAssignUserApp_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnImportExport);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 585);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(337, 30);
            this.panel1.TabIndex = 2900;
            // 
            // btnImportExport
            // 
            this.btnImportExport.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImportExport.Location = new System.Drawing.Point(234, 3);
            this.btnImportExport.Name = "btnImportExport";
            this.btnImportExport.Size = new System.Drawing.Size(100, 23);
            this.btnImportExport.TabIndex = 2901;
            this.btnImportExport.Text = "Import\\Export...";
            this.btnImportExport.UseVisualStyleBackColor = true;
            this.btnImportExport.Click += new System.EventHandler(this.btnImportExport_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label2.Location = new System.Drawing.Point(3, 103);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(331, 13);
            this.label2.TabIndex = 2999;
            this.label2.Text = "Assigned Applications:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label3.Location = new System.Drawing.Point(460, 103);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(129, 13);
            this.label3.TabIndex = 2999;
            this.label3.Text = "Available Applications:";
            // 
            // btnDeleteUser
            // 
            this.btnDeleteUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteUser.Location = new System.Drawing.Point(529, 6);
            this.btnDeleteUser.Name = "btnDeleteUser";
            this.btnDeleteUser.Size = new System.Drawing.Size(60, 23);
            this.btnDeleteUser.TabIndex = 2101;
            this.btnDeleteUser.Text = "Delete";
            this.btnDeleteUser.UseVisualStyleBackColor = true;
            this.btnDeleteUser.Click += new System.EventHandler(this.btnDeleteUser_Click);
            // 
            // cmbUsers
            // 
            this.cmbUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbUsers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUsers.FormattingEnabled = true;
            this.cmbUsers.Location = new System.Drawing.Point(3, 7);
            this.cmbUsers.Name = "cmbUsers";
            this.cmbUsers.Size = new System.Drawing.Size(520, 21);
            this.cmbUsers.TabIndex = 2100;
            this.cmbUsers.SelectedIndexChanged += new System.EventHandler(this.cmbUsers_SelectedIndexChanged);
            // 
            // tabPageApplications
            // 
            this.tabPageApplications.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageApplications.Controls.Add(this.pnlApplicationsBottom);
            this.tabPageApplications.Controls.Add(this.pnlApplicationsTop);
            this.tabPageApplications.Controls.Add(this.btnDeleteApplication);
            this.tabPageApplications.Controls.Add(this.cmbApplications);
            this.tabPageApplications.Location = new System.Drawing.Point(4, 22);
            this.tabPageApplications.Name = "tabPageApplications";
            this.tabPageApplications.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageApplications.Size = new System.Drawing.Size(592, 700);
            this.tabPageApplications.TabIndex = 1;
            this.tabPageApplications.Text = "Manage Applications";
            // 
            // pnlApplicationsBottom
            // 
            this.pnlApplicationsBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlApplicationsBottom.Controls.Add(this.btnImportApplications);
            this.pnlApplicationsBottom.Location = new System.Drawing.Point(0, 650);
            this.pnlApplicationsBottom.Margin = new System.Windows.Forms.Padding(0);
            this.pnlApplicationsBottom.Name = "pnlApplicationsBottom";
            this.pnlApplicationsBottom.Size = new System.Drawing.Size(592, 50);
            this.pnlApplicationsBottom.TabIndex = 1900;
            // 
            // btnImportApplications
            // 
            this.btnImportApplications.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImportApplications.Location = new System.Drawing.Point(473, 3);
            this.btnImportApplications.Name = "btnImportApplications";
            this.btnImportApplications.Size = new System.Drawing.Size(116, 37);
            this.btnImportApplications.TabIndex = 1901;
            this.btnImportApplications.Text = "Import from CSV";
            this.btnImportApplications.UseVisualStyleBackColor = true;
            this.btnImportApplications.Click += new System.EventHandler(this.btnImportApplications_Click);
            // 
            // pnlApplicationsTop
            // 
            this.pnlApplicationsTop.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlApplicationsTop.AutoScroll = true;
            this.pnlApplicationsTop.Controls.Add(this.tblApplications);
            this.pnlApplicationsTop.Enabled = false;
            this.pnlApplicationsTop.Location = new System.Drawing.Point(0, 35);
            this.pnlApplicationsTop.Margin = new System.Windows.Forms.Padding(0);
            this.pnlApplicationsTop.Name = "pnlApplicationsTop";
            this.pnlApplicationsTop.Size = new System.Drawing.Size(592, 615);
            this.pnlApplicationsTop.TabIndex = 1000;
            this.pnlApplicationsTop.Validating += new System.ComponentModel.CancelEventHandler(this.pnlApplications_Validating);
            this.pnlApplicationsTop.Validated += new System.EventHandler(this.pnlApplications_Validated);
            // 
            // tblApplications
            // 
            this.tblApplications.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblApplications.ColumnCount = 2;
            this.tblApplications.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblApplications.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblApplications.Controls.Add(this.tblpnlApplicationsRight, 1, 0);
            this.tblApplications.Controls.Add(this.tblpnlApplicationsLeft, 0, 0);
            this.tblApplications.Controls.Add(this.tblpnlApplicationBottom, 0, 1);
            this.tblApplications.Location = new System.Drawing.Point(0, 0);
            this.tblApplications.Name = "tblApplications";
            this.tblApplications.RowCount = 2;
            this.tblApplications.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblApplications.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tblApplications.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblApplications.Size = new System.Drawing.Size(592, 190);
            this.tblApplications.TabIndex = 1001;
            // 
            // tblpnlApplicationsRight
            // 
            this.tblpnlApplicationsRight.Controls.Add(this.btnChangeApplicationScope);
            this.tblpnlApplicationsRight.Controls.Add(this.lblApplicationScope);
            this.tblpnlApplicationsRight.Controls.Add(this.txtApplicationScope);
            this.tblpnlApplicationsRight.Controls.Add(this.lblApplicationBaseURL);
            this.tblpnlApplicationsRight.Controls.Add(this.txtApplicationBaseURL);
            this.tblpnlApplicationsRight.Controls.Add(this.nudApplicationAuthPort);
            this.tblpnlApplicationsRight.Controls.Add(this.lblApplicationAuthPort);
            this.tblpnlApplicationsRight.Controls.Add(this.lblApplicationClientSecret);
            this.tblpnlApplicationsRight.Controls.Add(this.txtApplicationClientSecret);
            this.tblpnlApplicationsRight.Controls.Add(this.lblApplicationClientID);
            this.tblpnlApplicationsRight.Controls.Add(this.txtApplicationClientID);
            this.tblpnlApplicationsRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblpnlApplicationsRight.Location = new System.Drawing.Point(296, 0);
            this.tblpnlApplicationsRight.Margin = new System.Windows.Forms.Padding(0);
            this.tblpnlApplicationsRight.Name = "tblpnlApplicationsRight";
            this.tblpnlApplicationsRight.Size = new System.Drawing.Size(296, 140);
            this.tblpnlApplicationsRight.TabIndex = 1120;
            // 
            // btnChangeApplicationScope
            // 
            this.btnChangeApplicationScope.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangeApplicationScope.Location = new System.Drawing.Point(224, 111);
            this.btnChangeApplicationScope.Name = "btnChangeApplicationScope";
            this.btnChangeApplicationScope.Size = new System.Drawing.Size(66, 20);
            this.btnChangeApplicationScope.TabIndex = 1126;
            this.btnChangeApplicationScope.Text = "Modify...";
            this.btnChangeApplicationScope.UseVisualStyleBackColor = true;
            this.btnChangeApplicationScope.Click += new System.EventHandler(this.btnChangeApplicationScope_Click);
            // 
            // lblApplicationScope
            // 
            this.lblApplicationScope.AutoSize = true;
            this.lblApplicationScope.Location = new System.Drawing.Point(10, 114);
            this.lblApplicationScope.Name = "lblApplicationScope";
            this.lblApplicationScope.Size = new System.Drawing.Size(41, 13);
            this.lblApplicationScope.TabIndex = 1999;
            this.lblApplicationScope.Text = "Scope:";
            // 
            // txtApplicationScope
            // 
            this.txtApplicationScope.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtApplicationScope.Location = new System.Drawing.Point(134, 111);
            this.txtApplicationScope.MinimumSize = new System.Drawing.Size(60, 4);
            this.txtApplicationScope.Name = "txtApplicationScope";
            this.txtApplicationScope.ReadOnly = true;
            this.txtApplicationScope.Size = new System.Drawing.Size(86, 20);
            this.txtApplicationScope.TabIndex = 1125;
            // 
            // lblApplicationBaseURL
            // 
            this.lblApplicationBaseURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblApplicationBaseURL.AutoSize = true;
            this.lblApplicationBaseURL.Location = new System.Drawing.Point(10, 88);
            this.lblApplicationBaseURL.Name = "lblApplicationBaseURL";
            this.lblApplicationBaseURL.Size = new System.Drawing.Size(107, 13);
            this.lblApplicationBaseURL.TabIndex = 1999;
            this.lblApplicationBaseURL.Text = "TaxesOpenAPI URL:";
            // 
            // txtApplicationBaseURL
            // 
            this.txtApplicationBaseURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtApplicationBaseURL.Location = new System.Drawing.Point(134, 85);
            this.txtApplicationBaseURL.MinimumSize = new System.Drawing.Size(60, 4);
            this.txtApplicationBaseURL.Name = "txtApplicationBaseURL";
            this.txtApplicationBaseURL.ReadOnly = true;
            this.txtApplicationBaseURL.Size = new System.Drawing.Size(156, 20);
            this.txtApplicationBaseURL.TabIndex = 1124;
            // 
            // nudApplicationAuthPort
            // 
            this.nudApplicationAuthPort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nudApplicationAuthPort.Location = new System.Drawing.Point(134, 59);
            this.nudApplicationAuthPort.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.nudApplicationAuthPort.MinimumSize = new System.Drawing.Size(60, 0);
            this.nudApplicationAuthPort.Name = "nudApplicationAuthPort";
            this.nudApplicationAuthPort.Size = new System.Drawing.Size(156, 20);
            this.nudApplicationAuthPort.TabIndex = 1123;
            this.nudApplicationAuthPort.Value = new decimal(new int[] {
            3333,
            0,
            0,
            0});
            this.nudApplicationAuthPort.ValueChanged += new System.EventHandler(this.nudApplicationAuthPort_ValueChanged);
            // 
            // lblApplicationAuthPort
            // 
            this.lblApplicationAuthPort.AutoSize = true;
            this.lblApplicationAuthPort.Location = new System.Drawing.Point(10, 62);
            this.lblApplicationAuthPort.Name = "lblApplicationAuthPort";
            this.lblApplicationAuthPort.Size = new System.Drawing.Size(113, 13);
            this.lblApplicationAuthPort.TabIndex = 1999;
            this.lblApplicationAuthPort.Text = "calveMex auth redirect port:";
            // 
            // lblApplicationClientSecret
            // 
            this.lblApplicationClientSecret.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblApplicationClientSecret.AutoSize = true;
            this.lblApplicationClientSecret.Location = new System.Drawing.Point(10, 36);
            this.lblApplicationClientSecret.Name = "lblApplicationClientSecret";
            this.lblApplicationClientSecret.Size = new System.Drawing.Size(93, 13);
            this.lblApplicationClientSecret.TabIndex = 1999;
            this.lblApplicationClientSecret.Text = "calveMex Client Secret:";
            // 
            // txtApplicationClientSecret
            // 
            this.txtApplicationClientSecret.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtApplicationClientSecret.Location = new System.Drawing.Point(134, 33);
            this.txtApplicationClientSecret.MinimumSize = new System.Drawing.Size(60, 4);
            this.txtApplicationClientSecret.Name = "txtApplicationClientSecret";
            this.txtApplicationClientSecret.PasswordChar = '*';
            this.txtApplicationClientSecret.Size = new System.Drawing.Size(156, 20);
            this.txtApplicationClientSecret.TabIndex = 1122;
            // 
            // lblApplicationClientID
            // 
            this.lblApplicationClientID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblApplicationClientID.AutoSize = true;
            this.lblApplicationClientID.Location = new System.Drawing.Point(10, 10);
            this.lblApplicationClientID.Name = "lblApplicationClientID";
            this.lblApplicationClientID.Size = new System.Drawing.Size(120, 13);
            this.lblApplicationClientID.TabIndex = 1999;
            this.lblApplicationClientID.Text = "calveMex Client ID (API Key):";
            // 
            // txtApplicationClientID
            // 
            this.txtApplicationClientID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtApplicationClientID.Location = new System.Drawing.Point(134, 7);
            this.txtApplicationClientID.MinimumSize = new System.Drawing.Size(60, 4);
            this.txtApplicationClientID.Name = "txtApplicationClientID";
            this.txtApplicationClientID.ReadOnly = true;
            this.txtApplicationClientID.Size = new System.Drawing.Size(156, 20);
            this.txtApplicationClientID.TabIndex = 1121;
            // 
            // tblpnlApplicationsLeft
            // 
            this.tblpnlApplicationsLeft.Controls.Add(this.lblApplicationName);
            this.tblpnlApplicationsLeft.Controls.Add(this.txtApplicationName);
            this.tblpnlApplicationsLeft.Controls.Add(this.btnTestApplicationEmail);
            this.tblpnlApplicationsLeft.Controls.Add(this.lblApplicationEmail);
            this.tblpnlApplicationsLeft.Controls.Add(this.txtApplicationEmail);
            this.tblpnlApplicationsLeft.Controls.Add(this.lblCompanyVatNumber);
            this.tblpnlApplicationsLeft.Controls.Add(this.txtCompanyVatNumber);
            this.tblpnlApplicationsLeft.Controls.Add(this.lblCompanyName);
            this.tblpnlApplicationsLeft.Controls.Add(this.txtCompanyName);
            this.tblpnlApplicationsLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblpnlApplicationsLeft.Location = new System.Drawing.Point(0, 0);
            this.tblpnlApplicationsLeft.Margin = new System.Windows.Forms.Padding(0);
            this.tblpnlApplicationsLeft.Name = "tblpnlApplicationsLeft";
            this.tblpnlApplicationsLeft.Size = new System.Drawing.Size(296, 140);
            this.tblpnlApplicationsLeft.TabIndex = 1100;
            // 
            // lblApplicationName
            // 
            this.lblApplicationName.AutoSize = true;
            this.lblApplicationName.Location = new System.Drawing.Point(10, 10);
            this.lblApplicationName.Name = "lblApplicationName";
            this.lblApplicationName.Size = new System.Drawing.Size(93, 13);
            this.lblApplicationName.TabIndex = 1999;
            this.lblApplicationName.Text = "Application Name:";
            // 
            // txtApplicationName
            // 
            this.txtApplicationName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtApplicationName.Location = new System.Drawing.Point(134, 7);
            this.txtApplicationName.Name = "txtApplicationName";
            this.txtApplicationName.ReadOnly = true;
            this.txtApplicationName.Size = new System.Drawing.Size(156, 20);
            this.txtApplicationName.TabIndex = 1101;
            // 
            // btnTestApplicationEmail
            // 
            this.btnTestApplicationEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTestApplicationEmail.Location = new System.Drawing.Point(244, 85);
            this.btnTestApplicationEmail.Name = "btnTestApplicationEmail";
            this.btnTestApplicationEmail.Size = new System.Drawing.Size(46, 20);
            this.btnTestApplicationEmail.TabIndex = 1105;
            this.btnTestApplicationEmail.Text = "Test";
            this.btnTestApplicationEmail.UseVisualStyleBackColor = true;
            this.btnTestApplicationEmail.Click += new System.EventHandler(this.btnTestApplicationEmail_Click);
            // 
            // lblApplicationEmail
            // 
            this.lblApplicationEmail.AutoSize = true;
            this.lblApplicationEmail.Location = new System.Drawing.Point(10, 88);
            this.lblApplicationEmail.Name = "lblApplicationEmail";
            this.lblApplicationEmail.Size = new System.Drawing.Size(96, 13);
            this.lblApplicationEmail.TabIndex = 1999;
            this.lblApplicationEmail.Text = "Notifications Email:";
            // 
            // txtApplicationEmail
            // 
            this.txtApplicationEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtApplicationEmail.Location = new System.Drawing.Point(134, 85);
            this.txtApplicationEmail.Name = "txtApplicationEmail";
            this.txtApplicationEmail.Size = new System.Drawing.Size(106, 20);
            this.txtApplicationEmail.TabIndex = 1104;
            // 
            // lblCompanyVatNumber
            // 
            this.lblCompanyVatNumber.AutoSize = true;
            this.lblCompanyVatNumber.Location = new System.Drawing.Point(10, 62);
            this.lblCompanyVatNumber.Name = "lblCompanyVatNumber";
            this.lblCompanyVatNumber.Size = new System.Drawing.Size(118, 13);
            this.lblCompanyVatNumber.TabIndex = 1999;
            this.lblCompanyVatNumber.Text = "Company VAT Number:";
            // 
            // txtCompanyVatNumber
            // 
            this.txtCompanyVatNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCompanyVatNumber.Location = new System.Drawing.Point(134, 59);
            this.txtCompanyVatNumber.Name = "txtCompanyVatNumber";
            this.txtCompanyVatNumber.Size = new System.Drawing.Size(156, 20);
            this.txtCompanyVatNumber.TabIndex = 1103;
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.AutoSize = true;
            this.lblCompanyName.Location = new System.Drawing.Point(10, 36);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(85, 13);
            this.lblCompanyName.TabIndex = 1999;
            this.lblCompanyName.Text = "Company Name:";
            // 
            // txtCompanyName
            // 
            this.txtCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCompanyName.Location = new System.Drawing.Point(134, 33);
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtCompanyName.Size = new System.Drawing.Size(156, 20);
            this.txtCompanyName.TabIndex = 1102;
            // 
            // tblpnlApplicationBottom
            // 
            this.tblApplications.SetColumnSpan(this.tblpnlApplicationBottom, 2);
            this.tblpnlApplicationBottom.Controls.Add(this.btnGetEmergencyNumbers);
            this.tblpnlApplicationBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblpnlApplicationBottom.Location = new System.Drawing.Point(0, 140);
            this.tblpnlApplicationBottom.Margin = new System.Windows.Forms.Padding(0);
            this.tblpnlApplicationBottom.Name = "tblpnlApplicationBottom";
            this.tblpnlApplicationBottom.Size = new System.Drawing.Size(592, 50);
            this.tblpnlApplicationBottom.TabIndex = 1300;
            // 
            // btnGetEmergencyNumbers
            // 
            this.btnGetEmergencyNumbers.Location = new System.Drawing.Point(3, 3);
            this.btnGetEmergencyNumbers.Name = "btnGetEmergencyNumbers";
            this.btnGetEmergencyNumbers.Size = new System.Drawing.Size(259, 37);
            this.btnGetEmergencyNumbers.TabIndex = 1301;
            this.btnGetEmergencyNumbers.Text = "Check Connection and Get Emergency Numbers";
            this.btnGetEmergencyNumbers.UseVisualStyleBackColor = true;
            this.btnGetEmergencyNumbers.Click += new System.EventHandler(this.btnGetEmergencyNumbers_Click);
            // 
            // btnDeleteApplication
            // 
            this.btnDeleteApplication.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteApplication.Location = new System.Drawing.Point(529, 6);
            this.btnDeleteApplication.Name = "btnDeleteApplication";
            this.btnDeleteApplication.Size = new System.Drawing.Size(60, 23);
            this.btnDeleteApplication.TabIndex = 1011;
            this.btnDeleteApplication.Text = "Delete";
            this.btnDeleteApplication.UseVisualStyleBackColor = true;
            this.btnDeleteApplication.Click += new System.EventHandler(this.btnDeleteApplication_Click);
            // 
            // cmbApplications
            // 
            this.cmbApplications.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbApplications.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbApplications.FormattingEnabled = true;
            this.cmbApplications.Location = new System.Drawing.Point(3, 7);
            this.cmbApplications.Name = "cmbApplications";
            this.cmbApplications.Size = new System.Drawing.Size(520, 21);
            this.cmbApplications.TabIndex = 1010;
            this.cmbApplications.SelectedIndexChanged += new System.EventHandler(this.CmbApplications_SelectedIndexChanged);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageGeneral.Controls.Add(this.pnlGeneralBottom);
            this.tabPageGeneral.Controls.Add(this.pnlGeneralTop);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneral.Size = new System.Drawing.Size(592, 726);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "General";
            // 
            // pnlGeneralBottom
            // 
            this.pnlGeneralBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlGeneralBottom.Controls.Add(this.btnStatistics);
            this.pnlGeneralBottom.Controls.Add(this.btnPCN874);
            this.pnlGeneralBottom.Location = new System.Drawing.Point(0, 676);
            this.pnlGeneralBottom.Margin = new System.Windows.Forms.Padding(0);
            this.pnlGeneralBottom.Name = "pnlGeneralBottom";
            this.pnlGeneralBottom.Size = new System.Drawing.Size(592, 50);
            this.pnlGeneralBottom.TabIndex = 950;
            // 
            // btnStatistics
            // 
            this.btnStatistics.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStatistics.Location = new System.Drawing.Point(473, 3);
            this.btnStatistics.Name = "btnStatistics";
            this.btnStatistics.Size = new System.Drawing.Size(116, 37);
            this.btnStatistics.TabIndex = 952;
            this.btnStatistics.Text = "Usage Statistics";
            this.btnStatistics.UseVisualStyleBackColor = true;
            this.btnStatistics.Click += new System.EventHandler(btnStatistics_Click);
            // 
            // btnPCN874
            // 
            this.btnPCN874.Location = new System.Drawing.Point(3, 3);
            this.btnPCN874.Name = "btnPCN874";
            this.btnPCN874.Size = new System.Drawing.Size(116, 37);
            this.btnPCN874.TabIndex = 951;
            this.btnPCN874.Text = "Open PCN874 Editor";
            this.btnPCN874.UseVisualStyleBackColor = true;
            this.btnPCN874.Click += new System.EventHandler(btnPCN874_Click);
            // 
            // pnlGeneralTop
            // 
            this.pnlGeneralTop.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlGeneralTop.AutoScroll = true;
            this.pnlGeneralTop.Controls.Add(this.panel3);
            this.pnlGeneralTop.Controls.Add(this.grpCertificate);
            this.pnlGeneralTop.Controls.Add(this.grpInvoicesDB);
            this.pnlGeneralTop.Controls.Add(this.grpService);
            this.pnlGeneralTop.Controls.Add(this.grpSettingsDb);
            this.pnlGeneralTop.Location = new System.Drawing.Point(0, 0);
            this.pnlGeneralTop.Margin = new System.Windows.Forms.Padding(0);
            this.pnlGeneralTop.Name = "pnlGeneralTop";
            this.pnlGeneralTop.Size = new System.Drawing.Size(592, 676);
            this.pnlGeneralTop.TabIndex = 10;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.nudBulkThreshold);
            this.panel3.Controls.Add(this.chkBulkEnabled);
            this.panel3.Controls.Add(this.chkSaveJson);
            this.panel3.Controls.Add(this.lblDelay);
            this.panel3.Controls.Add(this.nudDelayMilliseconds);
            this.panel3.Controls.Add(this.lblTransmitAttempts);
            this.panel3.Controls.Add(this.nudAttempts);
            this.panel3.Controls.Add(this.nudMinimumVatAmount);
            this.panel3.Controls.Add(this.chkUseVatAmountPCN);
            this.panel3.Controls.Add(this.lblVatRate);
            this.panel3.Controls.Add(this.nudVatRate);
            this.panel3.Controls.Add(this.lblMinSum);
            this.panel3.Controls.Add(this.nudMinSum);
            this.panel3.Location = new System.Drawing.Point(6, 490);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(574, 169);
            this.panel3.TabIndex = 500;
            // 
            // chkSaveJson
            // 
            this.chkSaveJson.AutoSize = true;
            this.chkSaveJson.Location = new System.Drawing.Point(6, 147);
            this.chkSaveJson.Name = "chkSaveJson";
            this.chkSaveJson.Size = new System.Drawing.Size(76, 17);
            this.chkSaveJson.TabIndex = 516;
            this.chkSaveJson.Text = "Save Json";
            this.chkSaveJson.UseVisualStyleBackColor = true;
            // 
            // lblDelay
            // 
            this.lblDelay.AutoSize = true;
            this.lblDelay.Location = new System.Drawing.Point(5, 123);
            this.lblDelay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDelay.Name = "lblDelay";
            this.lblDelay.Size = new System.Drawing.Size(134, 13);
            this.lblDelay.TabIndex = 599;
            this.lblDelay.Text = "Delay between retries (ms):";
            // 
            // nudDelayMilliseconds
            // 
            this.nudDelayMilliseconds.Location = new System.Drawing.Point(147, 121);
            this.nudDelayMilliseconds.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.nudDelayMilliseconds.Name = "nudDelayMilliseconds";
            this.nudDelayMilliseconds.Size = new System.Drawing.Size(102, 20);
            this.nudDelayMilliseconds.TabIndex = 515;
            // 
            // lblTransmitAttempts
            // 
            this.lblTransmitAttempts.AutoSize = true;
            this.lblTransmitAttempts.Location = new System.Drawing.Point(5, 96);
            this.lblTransmitAttempts.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTransmitAttempts.Name = "lblTransmitAttempts";
            this.lblTransmitAttempts.Size = new System.Drawing.Size(107, 13);
            this.lblTransmitAttempts.TabIndex = 599;
            this.lblTransmitAttempts.Text = "Transmition attempts:";
            // 
            // nudAttempts
            // 
            this.nudAttempts.Location = new System.Drawing.Point(117, 95);
            this.nudAttempts.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudAttempts.Name = "nudAttempts";
            this.nudAttempts.Size = new System.Drawing.Size(40, 20);
            this.nudAttempts.TabIndex = 514;
            this.nudAttempts.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // nudMinimumVatAmount
            // 
            this.nudMinimumVatAmount.Location = new System.Drawing.Point(188, 35);
            this.nudMinimumVatAmount.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.nudMinimumVatAmount.Name = "nudMinimumVatAmount";
            this.nudMinimumVatAmount.ReadOnly = true;
            this.nudMinimumVatAmount.Size = new System.Drawing.Size(102, 20);
            this.nudMinimumVatAmount.TabIndex = 513;
            // 
            // chkUseVatAmountPCN
            // 
            this.chkUseVatAmountPCN.AutoSize = true;
            this.chkUseVatAmountPCN.Location = new System.Drawing.Point(17, 36);
            this.chkUseVatAmountPCN.Name = "chkUseVatAmountPCN";
            this.chkUseVatAmountPCN.Size = new System.Drawing.Size(161, 17);
            this.chkUseVatAmountPCN.TabIndex = 512;
            this.chkUseVatAmountPCN.Text = "Use Vat Amount for PCN874";
            this.chkUseVatAmountPCN.UseVisualStyleBackColor = true;
            // 
            // lblVatRate
            // 
            this.lblVatRate.AutoSize = true;
            this.lblVatRate.Location = new System.Drawing.Point(330, 10);
            this.lblVatRate.Name = "lblVatRate";
            this.lblVatRate.Size = new System.Drawing.Size(52, 13);
            this.lblVatRate.TabIndex = 599;
            this.lblVatRate.Text = "Vat Rate:";
            // 
            // nudVatRate
            // 
            this.nudVatRate.DecimalPlaces = 2;
            this.nudVatRate.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nudVatRate.Location = new System.Drawing.Point(388, 8);
            this.nudVatRate.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudVatRate.Name = "nudVatRate";
            this.nudVatRate.Size = new System.Drawing.Size(50, 20);
            this.nudVatRate.TabIndex = 511;
            // 
            // lblMinSum
            // 
            this.lblMinSum.AutoSize = true;
            this.lblMinSum.Location = new System.Drawing.Point(5, 10);
            this.lblMinSum.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblMinSum.Name = "lblMinSum";
            this.lblMinSum.Size = new System.Drawing.Size(178, 13);
            this.lblMinSum.TabIndex = 599;
            this.lblMinSum.Text = "Minimum invoice sum for transmition:";
            // 
            // nudMinSum
            // 
            this.nudMinSum.Location = new System.Drawing.Point(188, 8);
            this.nudMinSum.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.nudMinSum.Name = "nudMinSum";
            this.nudMinSum.Size = new System.Drawing.Size(102, 20);
            this.nudMinSum.TabIndex = 510;
            // 
            // grpCertificate
            // 
            this.grpCertificate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCertificate.Controls.Add(this.cmbCertStoreLocation);
            this.grpCertificate.Controls.Add(this.cmbCertStoreName);
            this.grpCertificate.Controls.Add(this.lblCertThumbprint);
            this.grpCertificate.Controls.Add(this.txtCertThumbprint);
            this.grpCertificate.Controls.Add(this.rdoCertStore);
            this.grpCertificate.Controls.Add(this.rdoCertSelfSigned);
            this.grpCertificate.Controls.Add(this.lblCertFilePass);
            this.grpCertificate.Controls.Add(this.rdoCertFile);
            this.grpCertificate.Controls.Add(this.txtCertFile);
            this.grpCertificate.Controls.Add(this.btnBrowseCert);
            this.grpCertificate.Controls.Add(this.txtCertFilePassword);
            this.grpCertificate.Location = new System.Drawing.Point(6, 308);
            this.grpCertificate.Name = "grpCertificate";
            this.grpCertificate.Size = new System.Drawing.Size(580, 176);
            this.grpCertificate.TabIndex = 400;
            this.grpCertificate.TabStop = false;
            this.grpCertificate.Text = "Certificate";
            // 
            // cmbCertStoreLocation
            // 
            this.cmbCertStoreLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCertStoreLocation.FormattingEnabled = true;
            this.cmbCertStoreLocation.Location = new System.Drawing.Point(141, 123);
            this.cmbCertStoreLocation.Name = "cmbCertStoreLocation";
            this.cmbCertStoreLocation.Size = new System.Drawing.Size(121, 21);
            this.cmbCertStoreLocation.TabIndex = 413;
            // 
            // cmbCertStoreName
            // 
            this.cmbCertStoreName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCertStoreName.FormattingEnabled = true;
            this.cmbCertStoreName.Location = new System.Drawing.Point(271, 123);
            this.cmbCertStoreName.Name = "cmbCertStoreName";
            this.cmbCertStoreName.Size = new System.Drawing.Size(121, 21);
            this.cmbCertStoreName.TabIndex = 414;
            // 
            // lblCertThumbprint
            // 
            this.lblCertThumbprint.AutoSize = true;
            this.lblCertThumbprint.Location = new System.Drawing.Point(72, 151);
            this.lblCertThumbprint.Name = "lblCertThumbprint";
            this.lblCertThumbprint.Size = new System.Drawing.Size(63, 13);
            this.lblCertThumbprint.TabIndex = 499;
            this.lblCertThumbprint.Text = "Thumbprint:";
            // 
            // txtCertThumbprint
            // 
            this.txtCertThumbprint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCertThumbprint.Location = new System.Drawing.Point(141, 148);
            this.txtCertThumbprint.Margin = new System.Windows.Forms.Padding(1);
            this.txtCertThumbprint.Name = "txtCertThumbprint";
            this.txtCertThumbprint.Size = new System.Drawing.Size(434, 20);
            this.txtCertThumbprint.TabIndex = 415;
            // 
            // rdoCertStore
            // 
            this.rdoCertStore.AutoSize = true;
            this.rdoCertStore.Location = new System.Drawing.Point(6, 124);
            this.rdoCertStore.Name = "rdoCertStore";
            this.rdoCertStore.Size = new System.Drawing.Size(129, 17);
            this.rdoCertStore.TabIndex = 403;
            this.rdoCertStore.TabStop = true;
            this.rdoCertStore.Text = "From Certificate Store:";
            this.rdoCertStore.UseVisualStyleBackColor = true;
            // 
            // rdoCertSelfSigned
            // 
            this.rdoCertSelfSigned.AutoSize = true;
            this.rdoCertSelfSigned.Location = new System.Drawing.Point(6, 19);
            this.rdoCertSelfSigned.Name = "rdoCertSelfSigned";
            this.rdoCertSelfSigned.Size = new System.Drawing.Size(79, 17);
            this.rdoCertSelfSigned.TabIndex = 401;
            this.rdoCertSelfSigned.TabStop = true;
            this.rdoCertSelfSigned.Text = "Self Signed";
            this.rdoCertSelfSigned.UseVisualStyleBackColor = true;
            // 
            // lblCertFilePass
            // 
            this.lblCertFilePass.AutoSize = true;
            this.lblCertFilePass.Location = new System.Drawing.Point(41, 86);
            this.lblCertFilePass.Name = "lblCertFilePass";
            this.lblCertFilePass.Size = new System.Drawing.Size(56, 13);
            this.lblCertFilePass.TabIndex = 499;
            this.lblCertFilePass.Text = "Password:";
            // 
            // rdoCertFile
            // 
            this.rdoCertFile.AutoSize = true;
            this.rdoCertFile.Location = new System.Drawing.Point(6, 59);
            this.rdoCertFile.Name = "rdoCertFile";
            this.rdoCertFile.Size = new System.Drawing.Size(70, 17);
            this.rdoCertFile.TabIndex = 402;
            this.rdoCertFile.TabStop = true;
            this.rdoCertFile.Text = "From File:";
            this.rdoCertFile.UseVisualStyleBackColor = true;
            // 
            // txtCertFile
            // 
            this.txtCertFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCertFile.Location = new System.Drawing.Point(80, 58);
            this.txtCertFile.Margin = new System.Windows.Forms.Padding(1);
            this.txtCertFile.Name = "txtCertFile";
            this.txtCertFile.Size = new System.Drawing.Size(468, 20);
            this.txtCertFile.TabIndex = 410;
            // 
            // btnBrowseCert
            // 
            this.btnBrowseCert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseCert.Image = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.btnBrowseCert.Location = new System.Drawing.Point(551, 58);
            this.btnBrowseCert.Margin = new System.Windows.Forms.Padding(2);
            this.btnBrowseCert.Name = "btnBrowseCert";
            this.btnBrowseCert.Size = new System.Drawing.Size(24, 20);
            this.btnBrowseCert.TabIndex = 411;
            this.btnBrowseCert.UseVisualStyleBackColor = true;
            this.btnBrowseCert.Click += new System.EventHandler(this.btnBrowseCert_Click);
            // 
            // txtCertFilePassword
            // 
            this.txtCertFilePassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCertFilePassword.Location = new System.Drawing.Point(101, 83);
            this.txtCertFilePassword.Margin = new System.Windows.Forms.Padding(1);
            this.txtCertFilePassword.Name = "txtCertFilePassword";
            this.txtCertFilePassword.PasswordChar = '*';
            this.txtCertFilePassword.Size = new System.Drawing.Size(474, 20);
            this.txtCertFilePassword.TabIndex = 412;
            // 
            // grpInvoicesDB
            // 
            this.grpInvoicesDB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpInvoicesDB.Controls.Add(this.txtInvoicesDBConnection);
            this.grpInvoicesDB.Controls.Add(this.rdoInvoicesDBConnection);
            this.grpInvoicesDB.Controls.Add(this.rdoInvoicesDBPath);
            this.grpInvoicesDB.Controls.Add(this.txtInvoicesDBPath);
            this.grpInvoicesDB.Controls.Add(this.btnConnectInvoicesDB);
            this.grpInvoicesDB.Controls.Add(this.btnBrowseInvoicesDB);
            this.grpInvoicesDB.Location = new System.Drawing.Point(6, 218);
            this.grpInvoicesDB.Name = "grpInvoicesDB";
            this.grpInvoicesDB.Size = new System.Drawing.Size(580, 84);
            this.grpInvoicesDB.TabIndex = 300;
            this.grpInvoicesDB.TabStop = false;
            this.grpInvoicesDB.Text = "Invoices DB";
            // 
            // txtInvoicesDBConnection
            // 
            this.txtInvoicesDBConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInvoicesDBConnection.Location = new System.Drawing.Point(80, 58);
            this.txtInvoicesDBConnection.Margin = new System.Windows.Forms.Padding(1);
            this.txtInvoicesDBConnection.Name = "txtInvoicesDBConnection";
            this.txtInvoicesDBConnection.PasswordChar = '*';
            this.txtInvoicesDBConnection.Size = new System.Drawing.Size(420, 20);
            this.txtInvoicesDBConnection.TabIndex = 313;
            // 
            // rdoInvoicesDBConnection
            // 
            this.rdoInvoicesDBConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdoInvoicesDBConnection.AutoSize = true;
            this.rdoInvoicesDBConnection.Location = new System.Drawing.Point(6, 59);
            this.rdoInvoicesDBConnection.Name = "rdoInvoicesDBConnection";
            this.rdoInvoicesDBConnection.Size = new System.Drawing.Size(66, 17);
            this.rdoInvoicesDBConnection.TabIndex = 302;
            this.rdoInvoicesDBConnection.TabStop = true;
            this.rdoInvoicesDBConnection.Text = "External:";
            this.rdoInvoicesDBConnection.UseVisualStyleBackColor = true;
            // 
            // rdoInvoicesDBPath
            // 
            this.rdoInvoicesDBPath.AutoSize = true;
            this.rdoInvoicesDBPath.Location = new System.Drawing.Point(6, 19);
            this.rdoInvoicesDBPath.Name = "rdoInvoicesDBPath";
            this.rdoInvoicesDBPath.Size = new System.Drawing.Size(70, 17);
            this.rdoInvoicesDBPath.TabIndex = 301;
            this.rdoInvoicesDBPath.TabStop = true;
            this.rdoInvoicesDBPath.Text = "Local file:";
            this.rdoInvoicesDBPath.UseVisualStyleBackColor = true;
            // 
            // txtInvoicesDBPath
            // 
            this.txtInvoicesDBPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInvoicesDBPath.Location = new System.Drawing.Point(80, 18);
            this.txtInvoicesDBPath.Margin = new System.Windows.Forms.Padding(1);
            this.txtInvoicesDBPath.Name = "txtInvoicesDBPath";
            this.txtInvoicesDBPath.Size = new System.Drawing.Size(393, 20);
            this.txtInvoicesDBPath.TabIndex = 311;
            // 
            // btnConnectInvoicesDB
            // 
            this.btnConnectInvoicesDB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConnectInvoicesDB.Location = new System.Drawing.Point(503, 17);
            this.btnConnectInvoicesDB.Margin = new System.Windows.Forms.Padding(1);
            this.btnConnectInvoicesDB.Name = "btnConnectInvoicesDB";
            this.btnConnectInvoicesDB.Size = new System.Drawing.Size(73, 63);
            this.btnConnectInvoicesDB.TabIndex = 314;
            this.btnConnectInvoicesDB.Text = "Check Connection";
            this.btnConnectInvoicesDB.UseVisualStyleBackColor = true;
            this.btnConnectInvoicesDB.Click += new System.EventHandler(this.btnConnectInvoicesDB_Click);
            // 
            // btnBrowseInvoicesDB
            // 
            this.btnBrowseInvoicesDB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseInvoicesDB.Image = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.btnBrowseInvoicesDB.Location = new System.Drawing.Point(476, 18);
            this.btnBrowseInvoicesDB.Margin = new System.Windows.Forms.Padding(2);
            this.btnBrowseInvoicesDB.Name = "btnBrowseInvoicesDB";
            this.btnBrowseInvoicesDB.Size = new System.Drawing.Size(24, 20);
            this.btnBrowseInvoicesDB.TabIndex = 312;
            this.btnBrowseInvoicesDB.UseVisualStyleBackColor = true;
            this.btnBrowseInvoicesDB.Click += new System.EventHandler(this.btnBrowseInvoicesDB_Click);
            // 
            // grpService
            // 
            this.grpService.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpService.Controls.Add(this.label1);
            this.grpService.Controls.Add(this.nudTokensRefreshInterval);
            this.grpService.Controls.Add(this.chkRefreshTokens);
            this.grpService.Controls.Add(this.nudPort);
            this.grpService.Controls.Add(this.lblPort);
            this.grpService.Controls.Add(this.btnStop);
            this.grpService.Controls.Add(this.btnInstall);
            this.grpService.Controls.Add(this.btnPlay);
            this.grpService.Controls.Add(this.txtStatus);
            this.grpService.Controls.Add(this.lblStatus);
            this.grpService.Location = new System.Drawing.Point(6, 12);
            this.grpService.Name = "grpService";
            this.grpService.Size = new System.Drawing.Size(580, 84);
            this.grpService.TabIndex = 100;
            this.grpService.TabStop = false;
            this.grpService.Text = "Service";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(268, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 199;
            this.label1.Text = "(minutes)";
            // 
            // nudTokensRefreshInterval
            // 
            this.nudTokensRefreshInterval.Location = new System.Drawing.Point(142, 58);
            this.nudTokensRefreshInterval.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.nudTokensRefreshInterval.Name = "nudTokensRefreshInterval";
            this.nudTokensRefreshInterval.Size = new System.Drawing.Size(120, 20);
            this.nudTokensRefreshInterval.TabIndex = 107;
            // 
            // chkRefreshTokens
            // 
            this.chkRefreshTokens.AutoSize = true;
            this.chkRefreshTokens.Location = new System.Drawing.Point(6, 59);
            this.chkRefreshTokens.Name = "chkRefreshTokens";
            this.chkRefreshTokens.Size = new System.Drawing.Size(130, 17);
            this.chkRefreshTokens.TabIndex = 106;
            this.chkRefreshTokens.Text = "Auto Refresh Tokens:";
            this.chkRefreshTokens.UseVisualStyleBackColor = true;
            // 
            // nudPort
            // 
            this.nudPort.Location = new System.Drawing.Point(39, 19);
            this.nudPort.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.nudPort.Name = "nudPort";
            this.nudPort.Size = new System.Drawing.Size(70, 20);
            this.nudPort.TabIndex = 101;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(5, 21);
            this.lblPort.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(29, 13);
            this.lblPort.TabIndex = 199;
            this.lblPort.Text = "Port:";
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStop.Image = global::Lanrolin.Interface.Properties.Resources.Stop16;
            this.btnStop.Location = new System.Drawing.Point(552, 14);
            this.btnStop.Margin = new System.Windows.Forms.Padding(1);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(24, 27);
            this.btnStop.TabIndex = 105;
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnInstall
            // 
            this.btnInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInstall.ImageIndex = 0;
            this.btnInstall.ImageList = this.imgInstall;
            this.btnInstall.Location = new System.Drawing.Point(500, 14);
            this.btnInstall.Margin = new System.Windows.Forms.Padding(1);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(24, 27);
            this.btnInstall.TabIndex = 103;
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPlay.Image = global::Lanrolin.Interface.Properties.Resources.Play16;
            this.btnPlay.Location = new System.Drawing.Point(526, 14);
            this.btnPlay.Margin = new System.Windows.Forms.Padding(1);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(24, 27);
            this.btnPlay.TabIndex = 104;
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // txtStatus
            // 
            this.txtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStatus.Location = new System.Drawing.Point(181, 18);
            this.txtStatus.Margin = new System.Windows.Forms.Padding(1);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            this.txtStatus.Size = new System.Drawing.Size(317, 20);
            this.txtStatus.TabIndex = 102;
            this.txtStatus.MouseEnter += new System.EventHandler(this.txtStatus_MouseEnter);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(139, 21);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(40, 13);
            this.lblStatus.TabIndex = 199;
            this.lblStatus.Text = "Status:";
            // 
            // grpSettingsDb
            // 
            this.grpSettingsDb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSettingsDb.Controls.Add(this.txtSettingsDBConnection);
            this.grpSettingsDb.Controls.Add(this.lblSettingsDBPass);
            this.grpSettingsDb.Controls.Add(this.rdoSettingsDBConnection);
            this.grpSettingsDb.Controls.Add(this.rdoSettingsDBPath);
            this.grpSettingsDb.Controls.Add(this.txtSettingsDBPath);
            this.grpSettingsDb.Controls.Add(this.btnConnectSettingsDB);
            this.grpSettingsDb.Controls.Add(this.btnBrowseSettingsDB);
            this.grpSettingsDb.Controls.Add(this.txtSettingsDBPassword);
            this.grpSettingsDb.Location = new System.Drawing.Point(6, 102);
            this.grpSettingsDb.Name = "grpSettingsDb";
            this.grpSettingsDb.Size = new System.Drawing.Size(580, 110);
            this.grpSettingsDb.TabIndex = 200;
            this.grpSettingsDb.TabStop = false;
            this.grpSettingsDb.Text = "Settings DB";
            // 
            // txtSettingsDBConnection
            // 
            this.txtSettingsDBConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSettingsDBConnection.Location = new System.Drawing.Point(80, 83);
            this.txtSettingsDBConnection.Margin = new System.Windows.Forms.Padding(1);
            this.txtSettingsDBConnection.Name = "txtSettingsDBConnection";
            this.txtSettingsDBConnection.PasswordChar = '*';
            this.txtSettingsDBConnection.Size = new System.Drawing.Size(420, 20);
            this.txtSettingsDBConnection.TabIndex = 214;
            // 
            // lblSettingsDBPass
            // 
            this.lblSettingsDBPass.AutoSize = true;
            this.lblSettingsDBPass.Location = new System.Drawing.Point(41, 46);
            this.lblSettingsDBPass.Name = "lblSettingsDBPass";
            this.lblSettingsDBPass.Size = new System.Drawing.Size(56, 13);
            this.lblSettingsDBPass.TabIndex = 299;
            this.lblSettingsDBPass.Text = "Password:";
            // 
            // rdoSettingsDBConnection
            // 
            this.rdoSettingsDBConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdoSettingsDBConnection.AutoSize = true;
            this.rdoSettingsDBConnection.Location = new System.Drawing.Point(6, 84);
            this.rdoSettingsDBConnection.Name = "rdoSettingsDBConnection";
            this.rdoSettingsDBConnection.Size = new System.Drawing.Size(66, 17);
            this.rdoSettingsDBConnection.TabIndex = 202;
            this.rdoSettingsDBConnection.TabStop = true;
            this.rdoSettingsDBConnection.Text = "External:";
            this.rdoSettingsDBConnection.UseVisualStyleBackColor = true;
            // 
            // rdoSettingsDBPath
            // 
            this.rdoSettingsDBPath.AutoSize = true;
            this.rdoSettingsDBPath.Location = new System.Drawing.Point(6, 19);
            this.rdoSettingsDBPath.Name = "rdoSettingsDBPath";
            this.rdoSettingsDBPath.Size = new System.Drawing.Size(70, 17);
            this.rdoSettingsDBPath.TabIndex = 201;
            this.rdoSettingsDBPath.TabStop = true;
            this.rdoSettingsDBPath.Text = "Local file:";
            this.rdoSettingsDBPath.UseVisualStyleBackColor = true;
            // 
            // txtSettingsDBPath
            // 
            this.txtSettingsDBPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSettingsDBPath.Location = new System.Drawing.Point(80, 18);
            this.txtSettingsDBPath.Margin = new System.Windows.Forms.Padding(1);
            this.txtSettingsDBPath.Name = "txtSettingsDBPath";
            this.txtSettingsDBPath.Size = new System.Drawing.Size(393, 20);
            this.txtSettingsDBPath.TabIndex = 211;
            // 
            // btnConnectSettingsDB
            // 
            this.btnConnectSettingsDB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConnectSettingsDB.Location = new System.Drawing.Point(503, 17);
            this.btnConnectSettingsDB.Margin = new System.Windows.Forms.Padding(1);
            this.btnConnectSettingsDB.Name = "btnConnectSettingsDB";
            this.btnConnectSettingsDB.Size = new System.Drawing.Size(73, 89);
            this.btnConnectSettingsDB.TabIndex = 215;
            this.btnConnectSettingsDB.Text = "Check Connection";
            this.btnConnectSettingsDB.UseVisualStyleBackColor = true;
            this.btnConnectSettingsDB.Click += new System.EventHandler(this.btnConnectSettingsDB_Click);
            // 
            // btnBrowseSettingsDB
            // 
            this.btnBrowseSettingsDB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseSettingsDB.Image = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.btnBrowseSettingsDB.Location = new System.Drawing.Point(476, 18);
            this.btnBrowseSettingsDB.Margin = new System.Windows.Forms.Padding(2);
            this.btnBrowseSettingsDB.Name = "btnBrowseSettingsDB";
            this.btnBrowseSettingsDB.Size = new System.Drawing.Size(24, 20);
            this.btnBrowseSettingsDB.TabIndex = 212;
            this.btnBrowseSettingsDB.UseVisualStyleBackColor = true;
            this.btnBrowseSettingsDB.Click += new System.EventHandler(this.btnBrowseSettingsDB_Click);
            // 
            // txtSettingsDBPassword
            // 
            this.txtSettingsDBPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSettingsDBPassword.Location = new System.Drawing.Point(101, 43);
            this.txtSettingsDBPassword.Margin = new System.Windows.Forms.Padding(1);
            this.txtSettingsDBPassword.Name = "txtSettingsDBPassword";
            this.txtSettingsDBPassword.PasswordChar = '*';
            this.txtSettingsDBPassword.Size = new System.Drawing.Size(399, 20);
            this.txtSettingsDBPassword.TabIndex = 213;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageApplications);
            this.tabControl.Controls.Add(this.tabPageUsers);
            this.tabControl.Controls.Add(this.tabPageEmergencyNumbers);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(600, 752);
            this.tabControl.TabIndex = 0;
            this.tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Selecting);
            this.tabControl.VisibleChanged += new System.EventHandler(this.SettingsiTaxGeneral_VisibleChanged);
            // 
            // ofdCSV
            // 
            this.ofdCSV.Filter = "CSV (comma delimited)|*.csv";
            // 
            // ofdCert
            // 
            this.ofdCert.Filter = "PKCS #12|*.pfx";
            // 
            // chkBulkEnabled
            // 
            this.chkBulkEnabled.AutoSize = true;
            this.chkBulkEnabled.Location = new System.Drawing.Point(8, 70);
            this.chkBulkEnabled.Name = "chkBulkEnabled";
            this.chkBulkEnabled.Size = new System.Drawing.Size(279, 17);
            this.chkBulkEnabled.TabIndex = 600;
            this.chkBulkEnabled.Text = "Enable Multi Approval if invoices count is greater than";
            this.chkBulkEnabled.UseVisualStyleBackColor = true;
            // 
            // nudBulkThreshold
            // 
            this.nudBulkThreshold.Location = new System.Drawing.Point(293, 69);
            this.nudBulkThreshold.Name = "nudBulkThreshold";
            this.nudBulkThreshold.Size = new System.Drawing.Size(120, 20);
            this.nudBulkThreshold.TabIndex = 602;
            // 
            // SettingsiTax
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tabControl);
            this.Name = "SettingsiTax";
            this.Size = new System.Drawing.Size(600, 752);
            this.tabPageEmergencyNumbers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvEmergencyNumbers)).EndInit();
            this.tabPageUsers.ResumeLayout(false);
            this.pnlUsersTop.ResumeLayout(false);
            this.tblUsers.ResumeLayout(false);
            this.tblUsers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAssignedApplications)).EndInit();
            this.subpnlUserDetails.ResumeLayout(false);
            this.subpnlUserDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAvailableApplications)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPageApplications.ResumeLayout(false);
            this.pnlApplicationsBottom.ResumeLayout(false);
            this.pnlApplicationsTop.ResumeLayout(false);
            this.tblApplications.ResumeLayout(false);
            this.tblpnlApplicationsRight.ResumeLayout(false);
            this.tblpnlApplicationsRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudApplicationAuthPort)).EndInit();
            this.tblpnlApplicationsLeft.ResumeLayout(false);
            this.tblpnlApplicationsLeft.PerformLayout();
            this.tblpnlApplicationBottom.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.pnlGeneralBottom.ResumeLayout(false);
            this.pnlGeneralTop.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDelayMilliseconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAttempts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinimumVatAmount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVatRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinSum)).EndInit();
            this.grpCertificate.ResumeLayout(false);
            this.grpCertificate.PerformLayout();
            this.grpInvoicesDB.ResumeLayout(false);
            this.grpInvoicesDB.PerformLayout();
            this.grpService.ResumeLayout(false);
            this.grpService.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTokensRefreshInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
            this.grpSettingsDb.ResumeLayout(false);
            this.grpSettingsDb.PerformLayout();
            this.tabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.applicationsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usersBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBulkThreshold)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ImageList imgInstall;
        private System.Windows.Forms.OpenFileDialog ofdDBPath;
        private System.ServiceProcess.ServiceController sciTaxer;
        private System.Windows.Forms.TabPage tabPageEmergencyNumbers;
        private System.Windows.Forms.DataGridView dgvEmergencyNumbers;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcENCompanyName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcENCompanyVatNummber;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcENNumUsers;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcENNumAvailableEmergencyNumbers;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcENUsedEmergencyNumbers;
        private System.Windows.Forms.TabPage tabPageUsers;
        private System.Windows.Forms.Panel pblUsersBottom;
        private System.Windows.Forms.Panel pnlUsersTop;
        private System.Windows.Forms.TableLayoutPanel tblUsers;
        private System.Windows.Forms.DataGridView dgvAssignedApplications;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcAssignedAppName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcCompanyName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcVatNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcTokenExpiration;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcLastConnection;
        private System.Windows.Forms.DataGridViewButtonColumn dgvcBtnConnect;
        private System.Windows.Forms.Panel subpnlUserDetails;
        private System.Windows.Forms.Label lblUSerId;
        private System.Windows.Forms.TextBox txtUserId;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Button btnTestUserEmail;
        private System.Windows.Forms.TextBox txtUserEmail;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.DataGridView dgvAvailableApplications;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcAvailableAppName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcAvailableAppCompName;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnUnassignApp;
        private System.Windows.Forms.Button btnAssignApp;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnImportExport;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnDeleteUser;
        private System.Windows.Forms.ComboBox cmbUsers;
        private System.Windows.Forms.TabPage tabPageApplications;
        private System.Windows.Forms.Panel pnlApplicationsBottom;
        private System.Windows.Forms.Button btnImportApplications;
        private System.Windows.Forms.Panel pnlApplicationsTop;
        private System.Windows.Forms.TableLayoutPanel tblApplications;
        private System.Windows.Forms.Panel tblpnlApplicationsRight;
        private System.Windows.Forms.Button btnChangeApplicationScope;
        private System.Windows.Forms.Label lblApplicationScope;
        private System.Windows.Forms.TextBox txtApplicationScope;
        private System.Windows.Forms.Label lblApplicationBaseURL;
        private System.Windows.Forms.TextBox txtApplicationBaseURL;
        private System.Windows.Forms.NumericUpDown nudApplicationAuthPort;
        private System.Windows.Forms.Label lblApplicationAuthPort;
        private System.Windows.Forms.Label lblApplicationClientSecret;
        private System.Windows.Forms.TextBox txtApplicationClientSecret;
        private System.Windows.Forms.Label lblApplicationClientID;
        private System.Windows.Forms.TextBox txtApplicationClientID;
        private System.Windows.Forms.Panel tblpnlApplicationsLeft;
        private System.Windows.Forms.Label lblApplicationName;
        private System.Windows.Forms.TextBox txtApplicationName;
        private System.Windows.Forms.Button btnTestApplicationEmail;
        private System.Windows.Forms.Label lblApplicationEmail;
        private System.Windows.Forms.TextBox txtApplicationEmail;
        private System.Windows.Forms.Label lblCompanyVatNumber;
        private System.Windows.Forms.TextBox txtCompanyVatNumber;
        private System.Windows.Forms.Label lblCompanyName;
        private System.Windows.Forms.TextBox txtCompanyName;
        private System.Windows.Forms.Panel tblpnlApplicationBottom;
        private System.Windows.Forms.Button btnGetEmergencyNumbers;
        private System.Windows.Forms.Button btnDeleteApplication;
        private System.Windows.Forms.ComboBox cmbApplications;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.Panel pnlGeneralBottom;
        private System.Windows.Forms.Button btnStatistics;
        private System.Windows.Forms.Button btnPCN874;
        private System.Windows.Forms.Panel pnlGeneralTop;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox chkSaveJson;
        private System.Windows.Forms.Label lblDelay;
        private System.Windows.Forms.NumericUpDown nudDelayMilliseconds;
        private System.Windows.Forms.Label lblTransmitAttempts;
        private System.Windows.Forms.NumericUpDown nudAttempts;
        private System.Windows.Forms.NumericUpDown nudMinimumVatAmount;
        private System.Windows.Forms.CheckBox chkUseVatAmountPCN;
        private System.Windows.Forms.Label lblVatRate;
        private System.Windows.Forms.NumericUpDown nudVatRate;
        private System.Windows.Forms.Label lblMinSum;
        private System.Windows.Forms.NumericUpDown nudMinSum;
        private System.Windows.Forms.GroupBox grpCertificate;
        private System.Windows.Forms.ComboBox cmbCertStoreLocation;
        private System.Windows.Forms.ComboBox cmbCertStoreName;
        private System.Windows.Forms.Label lblCertThumbprint;
        private System.Windows.Forms.TextBox txtCertThumbprint;
        private System.Windows.Forms.RadioButton rdoCertStore;
        private System.Windows.Forms.RadioButton rdoCertSelfSigned;
        private System.Windows.Forms.Label lblCertFilePass;
        private System.Windows.Forms.RadioButton rdoCertFile;
        private System.Windows.Forms.TextBox txtCertFile;
        private System.Windows.Forms.Button btnBrowseCert;
        private System.Windows.Forms.TextBox txtCertFilePassword;
        private System.Windows.Forms.GroupBox grpInvoicesDB;
        private System.Windows.Forms.TextBox txtInvoicesDBConnection;
        private System.Windows.Forms.RadioButton rdoInvoicesDBConnection;
        private System.Windows.Forms.RadioButton rdoInvoicesDBPath;
        private System.Windows.Forms.TextBox txtInvoicesDBPath;
        private System.Windows.Forms.Button btnConnectInvoicesDB;
        private System.Windows.Forms.Button btnBrowseInvoicesDB;
        private System.Windows.Forms.GroupBox grpService;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudTokensRefreshInterval;
        private System.Windows.Forms.CheckBox chkRefreshTokens;
        private System.Windows.Forms.NumericUpDown nudPort;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.GroupBox grpSettingsDb;
        private System.Windows.Forms.TextBox txtSettingsDBConnection;
        private System.Windows.Forms.Label lblSettingsDBPass;
        private System.Windows.Forms.RadioButton rdoSettingsDBConnection;
        private System.Windows.Forms.RadioButton rdoSettingsDBPath;
        private System.Windows.Forms.TextBox txtSettingsDBPath;
        private System.Windows.Forms.Button btnConnectSettingsDB;
        private System.Windows.Forms.Button btnBrowseSettingsDB;
        private System.Windows.Forms.TextBox txtSettingsDBPassword;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.OpenFileDialog ofdCSV;
        private System.Windows.Forms.OpenFileDialog ofdCert;
        private System.Windows.Forms.BindingSource applicationsBindingSource;
        private System.Windows.Forms.BindingSource usersBindingSource;
        private System.Windows.Forms.CheckBox chkBulkEnabled;
        private System.Windows.Forms.NumericUpDown nudBulkThreshold;
    }
}
