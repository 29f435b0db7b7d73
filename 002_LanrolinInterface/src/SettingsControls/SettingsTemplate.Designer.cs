namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsTemplate
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsTemplate));
            this.tabPages = new System.Windows.Forms.TabControl();
            this.tabPageKeys = new System.Windows.Forms.TabPage();
            this.dgvKeys = new System.Windows.Forms.DataGridView();
            this.typeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Format = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.bidiEnabledDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.valueDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.topDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.leftDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.heightDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.widthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.keysBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.templateBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtTemplateID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tsKeys = new System.Windows.Forms.ToolStrip();
            this.tsmiKeyAdd = new System.Windows.Forms.ToolStripSplitButton();
            this.tsmiMKeyUser = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMKeyPrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMKeyDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMKeyContent = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiKeyUser = new System.Windows.Forms.ToolStripButton();
            this.tsmiKeyPrinter = new System.Windows.Forms.ToolStripButton();
            this.tsmiKeyDocument = new System.Windows.Forms.ToolStripButton();
            this.tsmiKeyContent = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiKeyDelete = new System.Windows.Forms.ToolStripButton();
            this.tabPageScripts = new System.Windows.Forms.TabPage();
            this.tabScripts = new System.Windows.Forms.TabControl();
            this.tabScriptStart = new System.Windows.Forms.TabPage();
            this.codeScriptStart = new FastColoredTextBoxNS.FastColoredTextBox();
            this.tabScriptMain = new System.Windows.Forms.TabPage();
            this.codeScriptMain = new FastColoredTextBoxNS.FastColoredTextBox();
            this.tabScriptFinish = new System.Windows.Forms.TabPage();
            this.codeScriptFinish = new FastColoredTextBoxNS.FastColoredTextBox();
            this.tabScriptEmail = new System.Windows.Forms.TabPage();
            this.codeScriptEmail = new FastColoredTextBoxNS.FastColoredTextBox();
            this.tabScriptWizard = new System.Windows.Forms.TabPage();
            this.codeScriptWizard = new FastColoredTextBoxNS.FastColoredTextBox();
            this.tabActions = new System.Windows.Forms.TabPage();
            this.chkActioniTax = new System.Windows.Forms.CheckBox();
            this.chkActionWizard = new System.Windows.Forms.CheckBox();
            this.chkActionDocServer = new System.Windows.Forms.CheckBox();
            this.chkActionDocCycle = new System.Windows.Forms.CheckBox();
            this.chkActionPOD = new System.Windows.Forms.CheckBox();
            this.chkActionFax = new System.Windows.Forms.CheckBox();
            this.chkActionSignPad = new System.Windows.Forms.CheckBox();
            this.chkActionCommand = new System.Windows.Forms.CheckBox();
            this.chkActionMail = new System.Windows.Forms.CheckBox();
            this.chkActionArchive = new System.Windows.Forms.CheckBox();
            this.chkActionSign = new System.Windows.Forms.CheckBox();
            this.chkActionPrint = new System.Windows.Forms.CheckBox();
            this.scriptImages = new System.Windows.Forms.ImageList(this.components);
            this.ttScript = new ScripterToolTip(this.components);
            this.ttTimer = new System.Windows.Forms.Timer(this.components);
            this.tabPages.SuspendLayout();
            this.tabPageKeys.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvKeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keysBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateBindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.tsKeys.SuspendLayout();
            this.tabPageScripts.SuspendLayout();
            this.tabScripts.SuspendLayout();
            this.tabScriptStart.SuspendLayout();
            this.tabScriptMain.SuspendLayout();
            this.tabScriptFinish.SuspendLayout();
            this.tabScriptEmail.SuspendLayout();
            this.tabScriptWizard.SuspendLayout();
            this.tabActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPages
            // 
            this.tabPages.Controls.Add(this.tabPageKeys);
            this.tabPages.Controls.Add(this.tabPageScripts);
            this.tabPages.Controls.Add(this.tabActions);
            this.tabPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPages.Location = new System.Drawing.Point(0, 0);
            this.tabPages.Margin = new System.Windows.Forms.Padding(5);
            this.tabPages.Name = "tabPages";
            this.tabPages.SelectedIndex = 0;
            this.tabPages.Size = new System.Drawing.Size(1195, 854);
            this.tabPages.TabIndex = 0;
            // 
            // tabPageKeys
            // 
            this.tabPageKeys.Controls.Add(this.dgvKeys);
            this.tabPageKeys.Controls.Add(this.panel1);
            this.tabPageKeys.Controls.Add(this.tsKeys);
            this.tabPageKeys.Location = new System.Drawing.Point(10, 48);
            this.tabPageKeys.Margin = new System.Windows.Forms.Padding(5);
            this.tabPageKeys.Name = "tabPageKeys";
            this.tabPageKeys.Padding = new System.Windows.Forms.Padding(5);
            this.tabPageKeys.Size = new System.Drawing.Size(1175, 796);
            this.tabPageKeys.TabIndex = 0;
            this.tabPageKeys.Text = "Keys";
            this.tabPageKeys.UseVisualStyleBackColor = true;
            // 
            // dgvKeys
            // 
            this.dgvKeys.AllowUserToAddRows = false;
            this.dgvKeys.AutoGenerateColumns = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvKeys.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvKeys.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvKeys.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.typeDataGridViewTextBoxColumn,
            this.Format,
            this.bidiEnabledDataGridViewCheckBoxColumn,
            this.valueDataGridViewTextBoxColumn,
            this.pageDataGridViewTextBoxColumn,
            this.topDataGridViewTextBoxColumn,
            this.leftDataGridViewTextBoxColumn,
            this.heightDataGridViewTextBoxColumn,
            this.widthDataGridViewTextBoxColumn});
            this.dgvKeys.DataSource = this.keysBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvKeys.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvKeys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvKeys.Location = new System.Drawing.Point(5, 77);
            this.dgvKeys.Margin = new System.Windows.Forms.Padding(5);
            this.dgvKeys.MultiSelect = false;
            this.dgvKeys.Name = "dgvKeys";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvKeys.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvKeys.RowTemplate.Height = 24;
            this.dgvKeys.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvKeys.Size = new System.Drawing.Size(1165, 689);
            this.dgvKeys.TabIndex = 3;
            // 
            // typeDataGridViewTextBoxColumn
            // 
            this.typeDataGridViewTextBoxColumn.DataPropertyName = "Type";
            this.typeDataGridViewTextBoxColumn.HeaderText = "Type";
            this.typeDataGridViewTextBoxColumn.Name = "typeDataGridViewTextBoxColumn";
            this.typeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // Format
            // 
            this.Format.DataPropertyName = "Format";
            this.Format.HeaderText = "Format";
            this.Format.Name = "Format";
            // 
            // bidiEnabledDataGridViewCheckBoxColumn
            // 
            this.bidiEnabledDataGridViewCheckBoxColumn.DataPropertyName = "BidiEnabled";
            this.bidiEnabledDataGridViewCheckBoxColumn.HeaderText = "BidiEnabled";
            this.bidiEnabledDataGridViewCheckBoxColumn.Name = "bidiEnabledDataGridViewCheckBoxColumn";
            // 
            // valueDataGridViewTextBoxColumn
            // 
            this.valueDataGridViewTextBoxColumn.DataPropertyName = "Value";
            this.valueDataGridViewTextBoxColumn.HeaderText = "Value";
            this.valueDataGridViewTextBoxColumn.Name = "valueDataGridViewTextBoxColumn";
            // 
            // pageDataGridViewTextBoxColumn
            // 
            this.pageDataGridViewTextBoxColumn.DataPropertyName = "Page";
            this.pageDataGridViewTextBoxColumn.HeaderText = "Page";
            this.pageDataGridViewTextBoxColumn.Name = "pageDataGridViewTextBoxColumn";
            // 
            // topDataGridViewTextBoxColumn
            // 
            this.topDataGridViewTextBoxColumn.DataPropertyName = "Top";
            this.topDataGridViewTextBoxColumn.HeaderText = "Top";
            this.topDataGridViewTextBoxColumn.Name = "topDataGridViewTextBoxColumn";
            // 
            // leftDataGridViewTextBoxColumn
            // 
            this.leftDataGridViewTextBoxColumn.DataPropertyName = "Left";
            this.leftDataGridViewTextBoxColumn.HeaderText = "Left";
            this.leftDataGridViewTextBoxColumn.Name = "leftDataGridViewTextBoxColumn";
            // 
            // heightDataGridViewTextBoxColumn
            // 
            this.heightDataGridViewTextBoxColumn.DataPropertyName = "Height";
            this.heightDataGridViewTextBoxColumn.HeaderText = "Height";
            this.heightDataGridViewTextBoxColumn.Name = "heightDataGridViewTextBoxColumn";
            // 
            // widthDataGridViewTextBoxColumn
            // 
            this.widthDataGridViewTextBoxColumn.DataPropertyName = "Width";
            this.widthDataGridViewTextBoxColumn.HeaderText = "Width";
            this.widthDataGridViewTextBoxColumn.Name = "widthDataGridViewTextBoxColumn";
            // 
            // keysBindingSource
            // 
            this.keysBindingSource.DataMember = "Keys";
            this.keysBindingSource.DataSource = this.templateBindingSource;
            // 
            // templateBindingSource
            // 
            this.templateBindingSource.DataSource = typeof(Lanrolin.Core.Template);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtTemplateID);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Margin = new System.Windows.Forms.Padding(5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1165, 72);
            this.panel1.TabIndex = 2;
            // 
            // txtTemplateID
            // 
            this.txtTemplateID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTemplateID.Location = new System.Drawing.Point(251, 12);
            this.txtTemplateID.Margin = new System.Windows.Forms.Padding(5);
            this.txtTemplateID.Name = "txtTemplateID";
            this.txtTemplateID.Size = new System.Drawing.Size(905, 38);
            this.txtTemplateID.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 17);
            this.label1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(216, 32);
            this.label1.TabIndex = 0;
            this.label1.Text = "Template Name";
            // 
            // tsKeys
            // 
            this.tsKeys.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tsKeys.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiKeyAdd,
            this.tsmiKeyUser,
            this.tsmiKeyPrinter,
            this.tsmiKeyDocument,
            this.tsmiKeyContent,
            this.toolStripSeparator1,
            this.tsmiKeyDelete});
            this.tsKeys.Location = new System.Drawing.Point(5, 766);
            this.tsKeys.Name = "tsKeys";
            this.tsKeys.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.tsKeys.Size = new System.Drawing.Size(1165, 25);
            this.tsKeys.TabIndex = 1;
            this.tsKeys.Text = "Keys";
            // 
            // tsmiKeyAdd
            // 
            this.tsmiKeyAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsmiKeyAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiMKeyUser,
            this.tsmiMKeyPrinter,
            this.tsmiMKeyDocument,
            this.tsmiMKeyContent});
            this.tsmiKeyAdd.Image = global::Lanrolin.Interface.Properties.Resources.KeyAdd16;
            this.tsmiKeyAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmiKeyAdd.Name = "tsmiKeyAdd";
            this.tsmiKeyAdd.Size = new System.Drawing.Size(32, 22);
            this.tsmiKeyAdd.Text = "Add Key";
            this.tsmiKeyAdd.ToolTipText = "Add Key";
            // 
            // tsmiMKeyUser
            // 
            this.tsmiMKeyUser.Image = global::Lanrolin.Interface.Properties.Resources.KeyUser16;
            this.tsmiMKeyUser.Name = "tsmiMKeyUser";
            this.tsmiMKeyUser.Size = new System.Drawing.Size(235, 46);
            this.tsmiMKeyUser.Text = "User";
            this.tsmiMKeyUser.Click += new System.EventHandler(this.tsmiMKeyUser_Click);
            // 
            // tsmiMKeyPrinter
            // 
            this.tsmiMKeyPrinter.Image = global::Lanrolin.Interface.Properties.Resources.KeyPrinter16;
            this.tsmiMKeyPrinter.Name = "tsmiMKeyPrinter";
            this.tsmiMKeyPrinter.Size = new System.Drawing.Size(235, 46);
            this.tsmiMKeyPrinter.Text = "Printer";
            this.tsmiMKeyPrinter.Click += new System.EventHandler(this.tsmiMKeyPrinter_Click);
            // 
            // tsmiMKeyDocument
            // 
            this.tsmiMKeyDocument.Image = global::Lanrolin.Interface.Properties.Resources.KeyDocument16;
            this.tsmiMKeyDocument.Name = "tsmiMKeyDocument";
            this.tsmiMKeyDocument.Size = new System.Drawing.Size(235, 46);
            this.tsmiMKeyDocument.Text = "Document";
            this.tsmiMKeyDocument.Click += new System.EventHandler(this.tsmiMKeyDocument_Click);
            // 
            // tsmiMKeyContent
            // 
            this.tsmiMKeyContent.Image = global::Lanrolin.Interface.Properties.Resources.KeyContent16;
            this.tsmiMKeyContent.Name = "tsmiMKeyContent";
            this.tsmiMKeyContent.Size = new System.Drawing.Size(235, 46);
            this.tsmiMKeyContent.Text = "Content";
            this.tsmiMKeyContent.Click += new System.EventHandler(this.tsmiMKeyContent_Click);
            // 
            // tsmiKeyUser
            // 
            this.tsmiKeyUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsmiKeyUser.Image = global::Lanrolin.Interface.Properties.Resources.KeyUser16;
            this.tsmiKeyUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmiKeyUser.Name = "tsmiKeyUser";
            this.tsmiKeyUser.Size = new System.Drawing.Size(23, 22);
            this.tsmiKeyUser.Text = "User";
            this.tsmiKeyUser.Click += new System.EventHandler(this.tsmiKeyUser_Click);
            // 
            // tsmiKeyPrinter
            // 
            this.tsmiKeyPrinter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsmiKeyPrinter.Image = global::Lanrolin.Interface.Properties.Resources.KeyPrinter16;
            this.tsmiKeyPrinter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmiKeyPrinter.Name = "tsmiKeyPrinter";
            this.tsmiKeyPrinter.Size = new System.Drawing.Size(23, 22);
            this.tsmiKeyPrinter.Text = "Printer";
            this.tsmiKeyPrinter.Click += new System.EventHandler(this.tsmiKeyPrinter_Click);
            // 
            // tsmiKeyDocument
            // 
            this.tsmiKeyDocument.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsmiKeyDocument.Image = global::Lanrolin.Interface.Properties.Resources.KeyDocument16;
            this.tsmiKeyDocument.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmiKeyDocument.Name = "tsmiKeyDocument";
            this.tsmiKeyDocument.Size = new System.Drawing.Size(23, 22);
            this.tsmiKeyDocument.Text = "Document";
            this.tsmiKeyDocument.Click += new System.EventHandler(this.tsmiKeyDocument_Click);
            // 
            // tsmiKeyContent
            // 
            this.tsmiKeyContent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsmiKeyContent.Image = global::Lanrolin.Interface.Properties.Resources.KeyContent16;
            this.tsmiKeyContent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmiKeyContent.Name = "tsmiKeyContent";
            this.tsmiKeyContent.Size = new System.Drawing.Size(23, 22);
            this.tsmiKeyContent.Text = "Content";
            this.tsmiKeyContent.Click += new System.EventHandler(this.tsmiKeyContent_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsmiKeyDelete
            // 
            this.tsmiKeyDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsmiKeyDelete.Image = global::Lanrolin.Interface.Properties.Resources.KeyDelete16;
            this.tsmiKeyDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmiKeyDelete.Name = "tsmiKeyDelete";
            this.tsmiKeyDelete.Size = new System.Drawing.Size(23, 22);
            this.tsmiKeyDelete.Text = "Delete Key";
            this.tsmiKeyDelete.Click += new System.EventHandler(this.tsmiKeyDelete_Click);
            // 
            // tabPageScripts
            // 
            this.tabPageScripts.Controls.Add(this.tabScripts);
            this.tabPageScripts.Location = new System.Drawing.Point(10, 48);
            this.tabPageScripts.Margin = new System.Windows.Forms.Padding(5);
            this.tabPageScripts.Name = "tabPageScripts";
            this.tabPageScripts.Padding = new System.Windows.Forms.Padding(5);
            this.tabPageScripts.Size = new System.Drawing.Size(1175, 796);
            this.tabPageScripts.TabIndex = 1;
            this.tabPageScripts.Text = "Scripts";
            this.tabPageScripts.UseVisualStyleBackColor = true;
            // 
            // tabScripts
            // 
            this.tabScripts.Controls.Add(this.tabScriptStart);
            this.tabScripts.Controls.Add(this.tabScriptMain);
            this.tabScripts.Controls.Add(this.tabScriptFinish);
            this.tabScripts.Controls.Add(this.tabScriptEmail);
            this.tabScripts.Controls.Add(this.tabScriptWizard);
            this.tabScripts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabScripts.Location = new System.Drawing.Point(5, 5);
            this.tabScripts.Margin = new System.Windows.Forms.Padding(5);
            this.tabScripts.Name = "tabScripts";
            this.tabScripts.SelectedIndex = 0;
            this.tabScripts.Size = new System.Drawing.Size(1165, 786);
            this.tabScripts.TabIndex = 0;
            // 
            // tabScriptStart
            // 
            this.tabScriptStart.Controls.Add(this.codeScriptStart);
            this.tabScriptStart.Location = new System.Drawing.Point(10, 48);
            this.tabScriptStart.Margin = new System.Windows.Forms.Padding(5);
            this.tabScriptStart.Name = "tabScriptStart";
            this.tabScriptStart.Padding = new System.Windows.Forms.Padding(5);
            this.tabScriptStart.Size = new System.Drawing.Size(1145, 728);
            this.tabScriptStart.TabIndex = 0;
            this.tabScriptStart.Text = "Before Proccessing";
            this.tabScriptStart.UseVisualStyleBackColor = true;
            // 
            // codeScriptStart
            // 
            this.codeScriptStart.AllowDrop = true;
            this.codeScriptStart.AutoScrollMinSize = new System.Drawing.Size(51, 36);
            this.codeScriptStart.BackBrush = null;
            this.codeScriptStart.CommentPrefix = "'";
            this.codeScriptStart.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.codeScriptStart.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.codeScriptStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.codeScriptStart.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.codeScriptStart.LeftBracket = '(';
            this.codeScriptStart.Location = new System.Drawing.Point(5, 5);
            this.codeScriptStart.Margin = new System.Windows.Forms.Padding(5);
            this.codeScriptStart.Name = "codeScriptStart";
            this.codeScriptStart.Paddings = new System.Windows.Forms.Padding(0);
            this.codeScriptStart.RightBracket = ')';
            this.codeScriptStart.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.codeScriptStart.Size = new System.Drawing.Size(1135, 718);
            this.codeScriptStart.TabIndex = 1;
            this.codeScriptStart.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.codeScriptStart_HelpRequested);
            this.codeScriptStart.Validated += new System.EventHandler(this.fctb_Validated);
            // 
            // tabScriptMain
            // 
            this.tabScriptMain.Controls.Add(this.codeScriptMain);
            this.tabScriptMain.Location = new System.Drawing.Point(10, 48);
            this.tabScriptMain.Margin = new System.Windows.Forms.Padding(5);
            this.tabScriptMain.Name = "tabScriptMain";
            this.tabScriptMain.Padding = new System.Windows.Forms.Padding(5);
            this.tabScriptMain.Size = new System.Drawing.Size(1145, 728);
            this.tabScriptMain.TabIndex = 1;
            this.tabScriptMain.Text = "Each Page";
            this.tabScriptMain.UseVisualStyleBackColor = true;
            // 
            // codeScriptMain
            // 
            this.codeScriptMain.AllowDrop = true;
            this.codeScriptMain.AutoScrollMinSize = new System.Drawing.Size(51, 36);
            this.codeScriptMain.BackBrush = null;
            this.codeScriptMain.CommentPrefix = "'";
            this.codeScriptMain.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.codeScriptMain.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.codeScriptMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.codeScriptMain.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.codeScriptMain.LeftBracket = '(';
            this.codeScriptMain.Location = new System.Drawing.Point(5, 5);
            this.codeScriptMain.Margin = new System.Windows.Forms.Padding(5);
            this.codeScriptMain.Name = "codeScriptMain";
            this.codeScriptMain.Paddings = new System.Windows.Forms.Padding(0);
            this.codeScriptMain.RightBracket = ')';
            this.codeScriptMain.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.codeScriptMain.Size = new System.Drawing.Size(1135, 718);
            this.codeScriptMain.TabIndex = 2;
            this.codeScriptMain.AutoIndentNeeded += new System.EventHandler<FastColoredTextBoxNS.AutoIndentEventArgs>(this.fctb_AutoIndentNeeded);
            this.codeScriptMain.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.codeScriptMain_HelpRequested);
            this.codeScriptMain.Validated += new System.EventHandler(this.fctb_Validated);
            // 
            // tabScriptFinish
            // 
            this.tabScriptFinish.Controls.Add(this.codeScriptFinish);
            this.tabScriptFinish.Location = new System.Drawing.Point(10, 48);
            this.tabScriptFinish.Margin = new System.Windows.Forms.Padding(5);
            this.tabScriptFinish.Name = "tabScriptFinish";
            this.tabScriptFinish.Padding = new System.Windows.Forms.Padding(5);
            this.tabScriptFinish.Size = new System.Drawing.Size(1145, 728);
            this.tabScriptFinish.TabIndex = 2;
            this.tabScriptFinish.Text = "After Proccessing";
            this.tabScriptFinish.UseVisualStyleBackColor = true;
            // 
            // codeScriptFinish
            // 
            this.codeScriptFinish.AllowDrop = true;
            this.codeScriptFinish.AutoScrollMinSize = new System.Drawing.Size(51, 36);
            this.codeScriptFinish.BackBrush = null;
            this.codeScriptFinish.CommentPrefix = "'";
            this.codeScriptFinish.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.codeScriptFinish.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.codeScriptFinish.Dock = System.Windows.Forms.DockStyle.Fill;
            this.codeScriptFinish.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.codeScriptFinish.LeftBracket = '(';
            this.codeScriptFinish.Location = new System.Drawing.Point(5, 5);
            this.codeScriptFinish.Margin = new System.Windows.Forms.Padding(5);
            this.codeScriptFinish.Name = "codeScriptFinish";
            this.codeScriptFinish.Paddings = new System.Windows.Forms.Padding(0);
            this.codeScriptFinish.RightBracket = ')';
            this.codeScriptFinish.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.codeScriptFinish.Size = new System.Drawing.Size(1135, 718);
            this.codeScriptFinish.TabIndex = 3;
            this.codeScriptFinish.AutoIndentNeeded += new System.EventHandler<FastColoredTextBoxNS.AutoIndentEventArgs>(this.fctb_AutoIndentNeeded);
            this.codeScriptFinish.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.codeScriptFinish_HelpRequested);
            this.codeScriptFinish.Validated += new System.EventHandler(this.fctb_Validated);
            // 
            // tabScriptEmail
            // 
            this.tabScriptEmail.Controls.Add(this.codeScriptEmail);
            this.tabScriptEmail.Location = new System.Drawing.Point(10, 48);
            this.tabScriptEmail.Margin = new System.Windows.Forms.Padding(5);
            this.tabScriptEmail.Name = "tabScriptEmail";
            this.tabScriptEmail.Padding = new System.Windows.Forms.Padding(5);
            this.tabScriptEmail.Size = new System.Drawing.Size(1145, 728);
            this.tabScriptEmail.TabIndex = 3;
            this.tabScriptEmail.Text = "After Email";
            this.tabScriptEmail.UseVisualStyleBackColor = true;
            // 
            // codeScriptEmail
            // 
            this.codeScriptEmail.AllowDrop = true;
            this.codeScriptEmail.AutoScrollMinSize = new System.Drawing.Size(51, 36);
            this.codeScriptEmail.BackBrush = null;
            this.codeScriptEmail.CommentPrefix = "'";
            this.codeScriptEmail.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.codeScriptEmail.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.codeScriptEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.codeScriptEmail.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.codeScriptEmail.LeftBracket = '(';
            this.codeScriptEmail.Location = new System.Drawing.Point(5, 5);
            this.codeScriptEmail.Margin = new System.Windows.Forms.Padding(5);
            this.codeScriptEmail.Name = "codeScriptEmail";
            this.codeScriptEmail.Paddings = new System.Windows.Forms.Padding(0);
            this.codeScriptEmail.RightBracket = ')';
            this.codeScriptEmail.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.codeScriptEmail.Size = new System.Drawing.Size(1135, 718);
            this.codeScriptEmail.TabIndex = 4;
            this.codeScriptEmail.AutoIndentNeeded += new System.EventHandler<FastColoredTextBoxNS.AutoIndentEventArgs>(this.fctb_AutoIndentNeeded);
            this.codeScriptEmail.Validated += new System.EventHandler(this.fctb_Validated);
            // 
            // tabScriptWizard
            // 
            this.tabScriptWizard.Controls.Add(this.codeScriptWizard);
            this.tabScriptWizard.Location = new System.Drawing.Point(10, 48);
            this.tabScriptEmail.Margin = new System.Windows.Forms.Padding(5);
            this.tabScriptWizard.Name = "tabScriptWizard";
            this.tabScriptWizard.Padding = new System.Windows.Forms.Padding(5);
            this.tabScriptFinish.Size = new System.Drawing.Size(1145, 728);
            this.tabScriptWizard.TabIndex = 4;
            this.tabScriptWizard.Text = "After Wizard";
            this.tabScriptWizard.UseVisualStyleBackColor = true;
            // 
            // codeScriptWizard
            // 
            this.codeScriptWizard.AllowDrop = true;
            this.codeScriptWizard.AutoScrollMinSize = new System.Drawing.Size(51, 36);
            this.codeScriptWizard.BackBrush = null;
            this.codeScriptWizard.CommentPrefix = "'";
            this.codeScriptWizard.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.codeScriptWizard.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.codeScriptWizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.codeScriptWizard.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.codeScriptWizard.LeftBracket = '(';
            this.codeScriptEmail.Location = new System.Drawing.Point(5, 5);
            this.codeScriptEmail.Margin = new System.Windows.Forms.Padding(5);
            this.codeScriptWizard.Name = "codeScriptWizard";
            this.codeScriptWizard.Paddings = new System.Windows.Forms.Padding(0);
            this.codeScriptWizard.RightBracket = ')';
            this.codeScriptWizard.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.codeScriptWizard.Size = new System.Drawing.Size(1135, 718);
            this.codeScriptWizard.TabIndex = 5;
            this.codeScriptWizard.AutoIndentNeeded += new System.EventHandler<FastColoredTextBoxNS.AutoIndentEventArgs>(this.fctb_AutoIndentNeeded);
            this.codeScriptWizard.Validated += new System.EventHandler(this.fctb_Validated);
            // 
            // tabActions
            // 
            this.tabActions.Controls.Add(this.chkActioniTax);
            this.tabActions.Controls.Add(this.chkActionWizard);
            this.tabActions.Controls.Add(this.chkActionDocServer);
            this.tabActions.Controls.Add(this.chkActionDocCycle);
            this.tabActions.Controls.Add(this.chkActionPOD);
            this.tabActions.Controls.Add(this.chkActionFax);
            this.tabActions.Controls.Add(this.chkActionSignPad);
            this.tabActions.Controls.Add(this.chkActionCommand);
            this.tabActions.Controls.Add(this.chkActionMail);
            this.tabActions.Controls.Add(this.chkActionArchive);
            this.tabActions.Controls.Add(this.chkActionSign);
            this.tabActions.Controls.Add(this.chkActionPrint);
            this.tabActions.Location = new System.Drawing.Point(10, 48);
            this.tabActions.Margin = new System.Windows.Forms.Padding(5);
            this.tabActions.Name = "tabActions";
            this.tabActions.Padding = new System.Windows.Forms.Padding(5);
            this.tabActions.Size = new System.Drawing.Size(1175, 796);
            this.tabActions.TabIndex = 2;
            this.tabActions.Text = "Actions";
            this.tabActions.UseVisualStyleBackColor = true;
            // 
            // chkActioniTax
            // 
            this.chkActioniTax.AutoSize = true;
            this.chkActioniTax.Location = new System.Drawing.Point(438, 110);
            this.chkActioniTax.Margin = new System.Windows.Forms.Padding(5);
            this.chkActioniTax.Name = "chkActioniTax";
            this.chkActioniTax.Size = new System.Drawing.Size(141, 36);
            this.chkActioniTax.TabIndex = 11;
            this.chkActioniTax.Text = "calveMex";
            this.chkActioniTax.UseVisualStyleBackColor = true;
            // 
            // chkActionWizard
            // 
            this.chkActionWizard.AutoSize = true;
            this.chkActionWizard.Location = new System.Drawing.Point(438, 45);
            this.chkActionWizard.Margin = new System.Windows.Forms.Padding(5);
            this.chkActionWizard.Name = "chkActionWizard";
            this.chkActionWizard.Size = new System.Drawing.Size(141, 36);
            this.chkActionWizard.TabIndex = 10;
            this.chkActionWizard.Text = "Wizard";
            this.chkActionWizard.UseVisualStyleBackColor = true;
            // 
            // chkActionDocServer
            // 
            this.chkActionDocServer.AutoSize = true;
            this.chkActionDocServer.Location = new System.Drawing.Point(40, 684);
            this.chkActionDocServer.Margin = new System.Windows.Forms.Padding(5);
            this.chkActionDocServer.Name = "chkActionDocServer";
            this.chkActionDocServer.Size = new System.Drawing.Size(186, 36);
            this.chkActionDocServer.TabIndex = 9;
            this.chkActionDocServer.Text = "DocServer";
            this.chkActionDocServer.UseVisualStyleBackColor = true;
            // 
            // chkActionDocCycle
            // 
            this.chkActionDocCycle.AutoSize = true;
            this.chkActionDocCycle.Location = new System.Drawing.Point(40, 610);
            this.chkActionDocCycle.Margin = new System.Windows.Forms.Padding(5);
            this.chkActionDocCycle.Name = "chkActionDocCycle";
            this.chkActionDocCycle.Size = new System.Drawing.Size(174, 36);
            this.chkActionDocCycle.TabIndex = 8;
            this.chkActionDocCycle.Text = "DocCycle";
            this.chkActionDocCycle.UseVisualStyleBackColor = true;
            // 
            // chkActionPOD
            // 
            this.chkActionPOD.AutoSize = true;
            this.chkActionPOD.Location = new System.Drawing.Point(40, 537);
            this.chkActionPOD.Margin = new System.Windows.Forms.Padding(5);
            this.chkActionPOD.Name = "chkActionPOD";
            this.chkActionPOD.Size = new System.Drawing.Size(114, 36);
            this.chkActionPOD.TabIndex = 7;
            this.chkActionPOD.Text = "POD";
            this.chkActionPOD.UseVisualStyleBackColor = true;
            // 
            // chkActionFax
            // 
            this.chkActionFax.AutoSize = true;
            this.chkActionFax.Location = new System.Drawing.Point(40, 315);
            this.chkActionFax.Margin = new System.Windows.Forms.Padding(5);
            this.chkActionFax.Name = "chkActionFax";
            this.chkActionFax.Size = new System.Drawing.Size(100, 36);
            this.chkActionFax.TabIndex = 6;
            this.chkActionFax.Text = "Fax";
            this.chkActionFax.UseVisualStyleBackColor = true;
            // 
            // chkActionSignPad
            // 
            this.chkActionSignPad.AutoSize = true;
            this.chkActionSignPad.Location = new System.Drawing.Point(40, 460);
            this.chkActionSignPad.Margin = new System.Windows.Forms.Padding(5);
            this.chkActionSignPad.Name = "chkActionSignPad";
            this.chkActionSignPad.Size = new System.Drawing.Size(162, 36);
            this.chkActionSignPad.TabIndex = 5;
            this.chkActionSignPad.Text = "SignPad";
            this.chkActionSignPad.UseVisualStyleBackColor = true;
            // 
            // chkActionCommand
            // 
            this.chkActionCommand.AutoSize = true;
            this.chkActionCommand.Location = new System.Drawing.Point(40, 386);
            this.chkActionCommand.Margin = new System.Windows.Forms.Padding(5);
            this.chkActionCommand.Name = "chkActionCommand";
            this.chkActionCommand.Size = new System.Drawing.Size(183, 36);
            this.chkActionCommand.TabIndex = 4;
            this.chkActionCommand.Text = "Command";
            this.chkActionCommand.UseVisualStyleBackColor = true;
            // 
            // chkActionMail
            // 
            this.chkActionMail.AutoSize = true;
            this.chkActionMail.Location = new System.Drawing.Point(40, 243);
            this.chkActionMail.Margin = new System.Windows.Forms.Padding(5);
            this.chkActionMail.Name = "chkActionMail";
            this.chkActionMail.Size = new System.Drawing.Size(106, 36);
            this.chkActionMail.TabIndex = 3;
            this.chkActionMail.Text = "Mail";
            this.chkActionMail.UseVisualStyleBackColor = true;
            // 
            // chkActionArchive
            // 
            this.chkActionArchive.AutoSize = true;
            this.chkActionArchive.Location = new System.Drawing.Point(40, 176);
            this.chkActionArchive.Margin = new System.Windows.Forms.Padding(5);
            this.chkActionArchive.Name = "chkActionArchive";
            this.chkActionArchive.Size = new System.Drawing.Size(148, 36);
            this.chkActionArchive.TabIndex = 2;
            this.chkActionArchive.Text = "Archive";
            this.chkActionArchive.UseVisualStyleBackColor = true;
            // 
            // chkActionSign
            // 
            this.chkActionSign.AutoSize = true;
            this.chkActionSign.Location = new System.Drawing.Point(40, 110);
            this.chkActionSign.Margin = new System.Windows.Forms.Padding(5);
            this.chkActionSign.Name = "chkActionSign";
            this.chkActionSign.Size = new System.Drawing.Size(264, 36);
            this.chkActionSign.TabIndex = 1;
            this.chkActionSign.Text = "Digital Signature";
            this.chkActionSign.UseVisualStyleBackColor = true;
            // 
            // chkActionPrint
            // 
            this.chkActionPrint.AutoSize = true;
            this.chkActionPrint.Location = new System.Drawing.Point(40, 45);
            this.chkActionPrint.Margin = new System.Windows.Forms.Padding(5);
            this.chkActionPrint.Name = "chkActionPrint";
            this.chkActionPrint.Size = new System.Drawing.Size(112, 36);
            this.chkActionPrint.TabIndex = 0;
            this.chkActionPrint.Text = "Print";
            this.chkActionPrint.UseVisualStyleBackColor = true;
            // 
            // scriptImages
            // 
            this.scriptImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.scriptImages.TransparentColor = System.Drawing.Color.Transparent;
            this.scriptImages.Images.Add("Keyword16.png", global::Lanrolin.Interface.Properties.Resources.Keyword16);
            this.scriptImages.Images.Add("Function16.png", global::Lanrolin.Interface.Properties.Resources.Function16);
            this.scriptImages.Images.Add("Class16.png", global::Lanrolin.Interface.Properties.Resources.Class16);
            this.scriptImages.Images.Add("Method16.png", global::Lanrolin.Interface.Properties.Resources.Method16);
            this.scriptImages.Images.Add("Property16.png", global::Lanrolin.Interface.Properties.Resources.Property16);
            this.scriptImages.Images.Add("Script16.png", global::Lanrolin.Interface.Properties.Resources.Script16);
            // 
            // ttScript
            // 
            this.ttScript.OwnerDraw = true;
            // 
            // ttTimer
            // 
            this.ttTimer.Interval = 500;
            this.ttTimer.Tick += new System.EventHandler(this.ttTimer_Tick);
            // 
            // SettingsTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabPages);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "SettingsTemplate";
            this.Size = new System.Drawing.Size(1195, 854);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SettingsTemplate_HelpRequested);
            this.tabPages.ResumeLayout(false);
            this.tabPageKeys.ResumeLayout(false);
            this.tabPageKeys.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvKeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keysBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateBindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tsKeys.ResumeLayout(false);
            this.tsKeys.PerformLayout();
            this.tabPageScripts.ResumeLayout(false);
            this.tabScripts.ResumeLayout(false);
            this.tabScriptStart.ResumeLayout(false);
            this.tabScriptMain.ResumeLayout(false);
            this.tabScriptFinish.ResumeLayout(false);
            this.tabScriptEmail.ResumeLayout(false);
            this.tabScriptWizard.ResumeLayout(false);
            this.tabActions.ResumeLayout(false);
            this.tabActions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabPages;
        private System.Windows.Forms.TabPage tabPageKeys;
        public System.Windows.Forms.BindingSource templateBindingSource;
        public System.Windows.Forms.BindingSource keysBindingSource;
        private System.Windows.Forms.DataGridView dgvKeys;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtTemplateID;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStrip tsKeys;
        private System.Windows.Forms.ToolStripButton tsmiKeyUser;
        private System.Windows.Forms.ToolStripButton tsmiKeyPrinter;
        private System.Windows.Forms.ToolStripButton tsmiKeyDocument;
        private System.Windows.Forms.ToolStripButton tsmiKeyContent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsmiKeyDelete;
        private System.Windows.Forms.TabPage tabActions;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn Format;
        private System.Windows.Forms.DataGridViewCheckBoxColumn bidiEnabledDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn valueDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pageDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn topDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn leftDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn heightDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn widthDataGridViewTextBoxColumn;
        private System.Windows.Forms.ToolStripSplitButton tsmiKeyAdd;
        private System.Windows.Forms.ToolStripMenuItem tsmiMKeyUser;
        private System.Windows.Forms.ToolStripMenuItem tsmiMKeyPrinter;
        private System.Windows.Forms.ToolStripMenuItem tsmiMKeyDocument;
        private System.Windows.Forms.ToolStripMenuItem tsmiMKeyContent;
        private System.Windows.Forms.ImageList scriptImages;
        private System.Windows.Forms.TabControl tabScripts;
        private System.Windows.Forms.TabPage tabScriptStart;
        private System.Windows.Forms.TabPage tabScriptMain;
        private System.Windows.Forms.TabPage tabScriptFinish;
        private System.Windows.Forms.TabPage tabScriptEmail;
        private System.Windows.Forms.TabPage tabScriptWizard;
        private FastColoredTextBoxNS.FastColoredTextBox codeScriptStart;
        private FastColoredTextBoxNS.FastColoredTextBox codeScriptMain;
        private FastColoredTextBoxNS.FastColoredTextBox codeScriptFinish;
        private FastColoredTextBoxNS.FastColoredTextBox codeScriptEmail;
        private FastColoredTextBoxNS.FastColoredTextBox codeScriptWizard;
        private System.Windows.Forms.CheckBox chkActionMail;
        private System.Windows.Forms.CheckBox chkActionArchive;
        private System.Windows.Forms.CheckBox chkActionSign;
        private System.Windows.Forms.CheckBox chkActionPrint;
        private System.Windows.Forms.CheckBox chkActionCommand;
        private System.Windows.Forms.CheckBox chkActionSignPad;
        private System.Windows.Forms.CheckBox chkActionFax;
        private System.Windows.Forms.TabPage tabPageScripts;
        private System.Windows.Forms.Timer ttTimer;
        private System.Windows.Forms.CheckBox chkActionPOD;
        private System.Windows.Forms.CheckBox chkActionDocCycle;
        private System.Windows.Forms.CheckBox chkActionDocServer;
        private System.Windows.Forms.CheckBox chkActionWizard;
        private System.Windows.Forms.CheckBox chkActioniTax;
        private ScripterToolTip ttScript;
    }
}
