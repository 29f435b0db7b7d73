namespace Lanrolin.Interface
{
    partial class JobWindow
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tsJobTools = new System.Windows.Forms.ToolStrip();
            this.pnlExtractedText = new System.Windows.Forms.Panel();
            this.scSplitPanels = new System.Windows.Forms.SplitContainer();
            this.pbViewer = new System.Windows.Forms.PictureBox();
            this.tabJobDetails = new System.Windows.Forms.TabControl();
            this.tabPageDetails = new System.Windows.Forms.TabPage();
            this.chkActionMailing = new System.Windows.Forms.CheckBox();
            this.chkActionArchiving = new System.Windows.Forms.CheckBox();
            this.chkActionSigning = new System.Windows.Forms.CheckBox();
            this.chkActionPrinting = new System.Windows.Forms.CheckBox();
            this.txtTemplate = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtSize = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtDateTime = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtPrinter = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtDocument = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtJobName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtNumber = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPageLog = new System.Windows.Forms.TabPage();
            this.dgvLog = new System.Windows.Forms.DataGridView();
            this.colIcon = new System.Windows.Forms.DataGridViewImageColumn();
            this.colNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEvent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cntLogMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuCopyLog = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPaste = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.lblWidth = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.txtLeft = new System.Windows.Forms.TextBox();
            this.lblLeft = new System.Windows.Forms.Label();
            this.txtTop = new System.Windows.Forms.TextBox();
            this.lblTop = new System.Windows.Forms.Label();
            this.txtExtracted = new System.Windows.Forms.TextBox();
            this.lblTextExtracted = new System.Windows.Forms.Label();
            this.rdoEmail = new System.Windows.Forms.RadioButton();
            this.rdoConcat = new System.Windows.Forms.RadioButton();
            this.rdoSingle = new System.Windows.Forms.RadioButton();
            this.tsbCnvFile = new System.Windows.Forms.ToolStripButton();
            this.tsbJobFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMarkText = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbPageFirst = new System.Windows.Forms.ToolStripButton();
            this.tsbPagePrevious = new System.Windows.Forms.ToolStripButton();
            this.tstPageNumber = new System.Windows.Forms.ToolStripTextBox();
            this.tslPages = new System.Windows.Forms.ToolStripLabel();
            this.tsbPageNext = new System.Windows.Forms.ToolStripButton();
            this.tsbPageLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tscZoom = new System.Windows.Forms.ToolStripComboBox();
            this.tsbZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRefreshLog = new System.Windows.Forms.ToolStripButton();
            this.tsJobTools.SuspendLayout();
            this.pnlExtractedText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scSplitPanels)).BeginInit();
            this.scSplitPanels.Panel1.SuspendLayout();
            this.scSplitPanels.Panel2.SuspendLayout();
            this.scSplitPanels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbViewer)).BeginInit();
            this.tabJobDetails.SuspendLayout();
            this.tabPageDetails.SuspendLayout();
            this.tabPageLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLog)).BeginInit();
            this.cntLogMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsJobTools
            // 
            this.tsJobTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbCnvFile,
            this.tsbJobFile,
            this.toolStripSeparator1,
            this.tsbMarkText,
            this.toolStripSeparator2,
            this.tsbPageFirst,
            this.tsbPagePrevious,
            this.tstPageNumber,
            this.tslPages,
            this.tsbPageNext,
            this.tsbPageLast,
            this.toolStripSeparator3,
            this.tsbZoomOut,
            this.tscZoom,
            this.tsbZoomIn,
            this.toolStripSeparator4,
            this.tsbRefreshLog});
            this.tsJobTools.Location = new System.Drawing.Point(0, 0);
            this.tsJobTools.Name = "tsJobTools";
            this.tsJobTools.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.tsJobTools.Size = new System.Drawing.Size(1408, 49);
            this.tsJobTools.TabIndex = 0;
            // 
            // pnlExtractedText
            // 
            this.pnlExtractedText.Controls.Add(this.btnPaste);
            this.pnlExtractedText.Controls.Add(this.btnCopy);
            this.pnlExtractedText.Controls.Add(this.txtWidth);
            this.pnlExtractedText.Controls.Add(this.lblWidth);
            this.pnlExtractedText.Controls.Add(this.txtHeight);
            this.pnlExtractedText.Controls.Add(this.lblHeight);
            this.pnlExtractedText.Controls.Add(this.txtLeft);
            this.pnlExtractedText.Controls.Add(this.lblLeft);
            this.pnlExtractedText.Controls.Add(this.txtTop);
            this.pnlExtractedText.Controls.Add(this.lblTop);
            this.pnlExtractedText.Controls.Add(this.txtExtracted);
            this.pnlExtractedText.Controls.Add(this.lblTextExtracted);
            this.pnlExtractedText.Controls.Add(this.rdoEmail);
            this.pnlExtractedText.Controls.Add(this.rdoConcat);
            this.pnlExtractedText.Controls.Add(this.rdoSingle);
            this.pnlExtractedText.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlExtractedText.Location = new System.Drawing.Point(0, 843);
            this.pnlExtractedText.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.pnlExtractedText.Name = "pnlExtractedText";
            this.pnlExtractedText.Size = new System.Drawing.Size(1408, 203);
            this.pnlExtractedText.TabIndex = 1;
            // 
            // scSplitPanels
            // 
            this.scSplitPanels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scSplitPanels.Location = new System.Drawing.Point(0, 49);
            this.scSplitPanels.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.scSplitPanels.Name = "scSplitPanels";
            // 
            // scSplitPanels.Panel1
            // 
            this.scSplitPanels.Panel1.AutoScroll = true;
            this.scSplitPanels.Panel1.Controls.Add(this.pbViewer);
            // 
            // scSplitPanels.Panel2
            // 
            this.scSplitPanels.Panel2.Controls.Add(this.tabJobDetails);
            this.scSplitPanels.Size = new System.Drawing.Size(1408, 794);
            this.scSplitPanels.SplitterDistance = 936;
            this.scSplitPanels.SplitterWidth = 8;
            this.scSplitPanels.TabIndex = 2;
            // 
            // pbViewer
            // 
            this.pbViewer.Location = new System.Drawing.Point(6, 4);
            this.pbViewer.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.pbViewer.Name = "pbViewer";
            this.pbViewer.Size = new System.Drawing.Size(200, 97);
            this.pbViewer.TabIndex = 0;
            this.pbViewer.TabStop = false;
            this.pbViewer.Paint += new System.Windows.Forms.PaintEventHandler(this.pbViewer_Paint);
            this.pbViewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbViewer_MouseDown);
            this.pbViewer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbViewer_MouseMove);
            this.pbViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbViewer_MouseUp);
            // 
            // tabJobDetails
            // 
            this.tabJobDetails.Controls.Add(this.tabPageDetails);
            this.tabJobDetails.Controls.Add(this.tabPageLog);
            this.tabJobDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabJobDetails.Location = new System.Drawing.Point(0, 0);
            this.tabJobDetails.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.tabJobDetails.Name = "tabJobDetails";
            this.tabJobDetails.SelectedIndex = 0;
            this.tabJobDetails.Size = new System.Drawing.Size(464, 794);
            this.tabJobDetails.TabIndex = 0;
            // 
            // tabPageDetails
            // 
            this.tabPageDetails.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabPageDetails.Controls.Add(this.chkActionMailing);
            this.tabPageDetails.Controls.Add(this.chkActionArchiving);
            this.tabPageDetails.Controls.Add(this.chkActionSigning);
            this.tabPageDetails.Controls.Add(this.chkActionPrinting);
            this.tabPageDetails.Controls.Add(this.txtTemplate);
            this.tabPageDetails.Controls.Add(this.label9);
            this.tabPageDetails.Controls.Add(this.txtSize);
            this.tabPageDetails.Controls.Add(this.label8);
            this.tabPageDetails.Controls.Add(this.txtDateTime);
            this.tabPageDetails.Controls.Add(this.label7);
            this.tabPageDetails.Controls.Add(this.txtPrinter);
            this.tabPageDetails.Controls.Add(this.label6);
            this.tabPageDetails.Controls.Add(this.txtUserName);
            this.tabPageDetails.Controls.Add(this.label5);
            this.tabPageDetails.Controls.Add(this.txtDocument);
            this.tabPageDetails.Controls.Add(this.label4);
            this.tabPageDetails.Controls.Add(this.txtJobName);
            this.tabPageDetails.Controls.Add(this.label3);
            this.tabPageDetails.Controls.Add(this.txtNumber);
            this.tabPageDetails.Controls.Add(this.label2);
            this.tabPageDetails.Controls.Add(this.txtPath);
            this.tabPageDetails.Controls.Add(this.label1);
            this.tabPageDetails.Location = new System.Drawing.Point(10, 48);
            this.tabPageDetails.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.tabPageDetails.Name = "tabPageDetails";
            this.tabPageDetails.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.tabPageDetails.Size = new System.Drawing.Size(444, 736);
            this.tabPageDetails.TabIndex = 0;
            this.tabPageDetails.Text = "Details";
            // 
            // chkActionMailing
            // 
            this.chkActionMailing.AutoCheck = false;
            this.chkActionMailing.AutoSize = true;
            this.chkActionMailing.Enabled = false;
            this.chkActionMailing.Location = new System.Drawing.Point(258, 661);
            this.chkActionMailing.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.chkActionMailing.Name = "chkActionMailing";
            this.chkActionMailing.Size = new System.Drawing.Size(145, 36);
            this.chkActionMailing.TabIndex = 21;
            this.chkActionMailing.Text = "Mailing";
            this.chkActionMailing.UseVisualStyleBackColor = true;
            // 
            // chkActionArchiving
            // 
            this.chkActionArchiving.AutoCheck = false;
            this.chkActionArchiving.AutoSize = true;
            this.chkActionArchiving.Enabled = false;
            this.chkActionArchiving.Location = new System.Drawing.Point(22, 661);
            this.chkActionArchiving.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.chkActionArchiving.Name = "chkActionArchiving";
            this.chkActionArchiving.Size = new System.Drawing.Size(171, 36);
            this.chkActionArchiving.TabIndex = 20;
            this.chkActionArchiving.Text = "Archiving";
            this.chkActionArchiving.UseVisualStyleBackColor = true;
            // 
            // chkActionSigning
            // 
            this.chkActionSigning.AutoCheck = false;
            this.chkActionSigning.AutoSize = true;
            this.chkActionSigning.Enabled = false;
            this.chkActionSigning.Location = new System.Drawing.Point(258, 604);
            this.chkActionSigning.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.chkActionSigning.Name = "chkActionSigning";
            this.chkActionSigning.Size = new System.Drawing.Size(150, 36);
            this.chkActionSigning.TabIndex = 19;
            this.chkActionSigning.Text = "Signing";
            this.chkActionSigning.UseVisualStyleBackColor = true;
            // 
            // chkActionPrinting
            // 
            this.chkActionPrinting.AutoCheck = false;
            this.chkActionPrinting.AutoSize = true;
            this.chkActionPrinting.Enabled = false;
            this.chkActionPrinting.Location = new System.Drawing.Point(22, 604);
            this.chkActionPrinting.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.chkActionPrinting.Name = "chkActionPrinting";
            this.chkActionPrinting.Size = new System.Drawing.Size(151, 36);
            this.chkActionPrinting.TabIndex = 18;
            this.chkActionPrinting.Text = "Printing";
            this.chkActionPrinting.UseVisualStyleBackColor = true;
            // 
            // txtTemplate
            // 
            this.txtTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtTemplate.Location = new System.Drawing.Point(182, 535);
            this.txtTemplate.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.txtTemplate.Name = "txtTemplate";
            this.txtTemplate.ReadOnly = true;
            this.txtTemplate.Size = new System.Drawing.Size(230, 38);
            this.txtTemplate.TabIndex = 17;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(22, 541);
            this.label9.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(134, 32);
            this.label9.TabIndex = 16;
            this.label9.Text = "Template";
            // 
            // txtSize
            // 
            this.txtSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtSize.Location = new System.Drawing.Point(182, 471);
            this.txtSize.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.txtSize.Name = "txtSize";
            this.txtSize.ReadOnly = true;
            this.txtSize.Size = new System.Drawing.Size(230, 38);
            this.txtSize.TabIndex = 15;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(22, 477);
            this.label8.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(71, 32);
            this.label8.TabIndex = 14;
            this.label8.Text = "Size";
            // 
            // txtDateTime
            // 
            this.txtDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtDateTime.Location = new System.Drawing.Point(182, 407);
            this.txtDateTime.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.txtDateTime.Name = "txtDateTime";
            this.txtDateTime.ReadOnly = true;
            this.txtDateTime.Size = new System.Drawing.Size(230, 38);
            this.txtDateTime.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(22, 413);
            this.label7.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(78, 32);
            this.label7.TabIndex = 12;
            this.label7.Text = "Time";
            // 
            // txtPrinter
            // 
            this.txtPrinter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtPrinter.Location = new System.Drawing.Point(182, 343);
            this.txtPrinter.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.txtPrinter.Name = "txtPrinter";
            this.txtPrinter.ReadOnly = true;
            this.txtPrinter.Size = new System.Drawing.Size(230, 38);
            this.txtPrinter.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(22, 349);
            this.label6.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(99, 32);
            this.label6.TabIndex = 10;
            this.label6.Text = "Printer";
            // 
            // txtUserName
            // 
            this.txtUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtUserName.Location = new System.Drawing.Point(182, 279);
            this.txtUserName.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.ReadOnly = true;
            this.txtUserName.Size = new System.Drawing.Size(230, 38);
            this.txtUserName.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 285);
            this.label5.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 32);
            this.label5.TabIndex = 8;
            this.label5.Text = "User";
            // 
            // txtDocument
            // 
            this.txtDocument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtDocument.Location = new System.Drawing.Point(182, 215);
            this.txtDocument.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.txtDocument.Name = "txtDocument";
            this.txtDocument.ReadOnly = true;
            this.txtDocument.Size = new System.Drawing.Size(230, 38);
            this.txtDocument.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 221);
            this.label4.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(144, 32);
            this.label4.TabIndex = 6;
            this.label4.Text = "Document";
            // 
            // txtJobName
            // 
            this.txtJobName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtJobName.Location = new System.Drawing.Point(182, 151);
            this.txtJobName.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.txtJobName.Name = "txtJobName";
            this.txtJobName.ReadOnly = true;
            this.txtJobName.Size = new System.Drawing.Size(230, 38);
            this.txtJobName.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 157);
            this.label3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 32);
            this.label3.TabIndex = 4;
            this.label3.Text = "Name";
            // 
            // txtNumber
            // 
            this.txtNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtNumber.Location = new System.Drawing.Point(182, 87);
            this.txtNumber.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.ReadOnly = true;
            this.txtNumber.Size = new System.Drawing.Size(230, 38);
            this.txtNumber.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 93);
            this.label2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 32);
            this.label2.TabIndex = 2;
            this.label2.Text = "Number";
            // 
            // txtPath
            // 
            this.txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtPath.Location = new System.Drawing.Point(182, 23);
            this.txtPath.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(230, 38);
            this.txtPath.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 29);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 32);
            this.label1.TabIndex = 0;
            this.label1.Text = "Path";
            // 
            // tabPageLog
            // 
            this.tabPageLog.Controls.Add(this.dgvLog);
            this.tabPageLog.Location = new System.Drawing.Point(10, 48);
            this.tabPageLog.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.tabPageLog.Name = "tabPageLog";
            this.tabPageLog.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.tabPageLog.Size = new System.Drawing.Size(444, 736);
            this.tabPageLog.TabIndex = 1;
            this.tabPageLog.Text = "Log";
            this.tabPageLog.UseVisualStyleBackColor = true;
            // 
            // dgvLog
            // 
            this.dgvLog.AllowUserToAddRows = false;
            this.dgvLog.AllowUserToDeleteRows = false;
            this.dgvLog.AllowUserToOrderColumns = true;
            this.dgvLog.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgvLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colIcon,
            this.colNumber,
            this.colCode,
            this.colEvent,
            this.colDateTime,
            this.colInfo});
            this.dgvLog.ContextMenuStrip = this.cntLogMenu;
            this.dgvLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvLog.Location = new System.Drawing.Point(6, 4);
            this.dgvLog.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.dgvLog.Name = "dgvLog";
            this.dgvLog.RowHeadersVisible = false;
            this.dgvLog.RowTemplate.Height = 24;
            this.dgvLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvLog.Size = new System.Drawing.Size(432, 728);
            this.dgvLog.TabIndex = 0;
            this.dgvLog.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dgvLog_SortCompare);
            this.dgvLog.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvLog_MouseDown);
            // 
            // colIcon
            // 
            this.colIcon.HeaderText = "";
            this.colIcon.MinimumWidth = 16;
            this.colIcon.Name = "colIcon";
            this.colIcon.ReadOnly = true;
            this.colIcon.Width = 16;
            // 
            // colNumber
            // 
            this.colNumber.HeaderText = "No.";
            this.colNumber.Name = "colNumber";
            this.colNumber.ReadOnly = true;
            this.colNumber.Width = 55;
            // 
            // colCode
            // 
            this.colCode.HeaderText = "Code";
            this.colCode.Name = "colCode";
            this.colCode.ReadOnly = true;
            this.colCode.Width = 66;
            // 
            // colEvent
            // 
            this.colEvent.HeaderText = "Event";
            this.colEvent.Name = "colEvent";
            this.colEvent.ReadOnly = true;
            this.colEvent.Width = 69;
            // 
            // colDateTime
            // 
            this.colDateTime.HeaderText = "Time";
            this.colDateTime.Name = "colDateTime";
            this.colDateTime.ReadOnly = true;
            this.colDateTime.Width = 64;
            // 
            // colInfo
            // 
            this.colInfo.HeaderText = "Info";
            this.colInfo.Name = "colInfo";
            this.colInfo.ReadOnly = true;
            this.colInfo.Width = 56;
            // 
            // cntLogMenu
            // 
            this.cntLogMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCopyLog});
            this.cntLogMenu.Name = "cntLogMenu";
            this.cntLogMenu.Size = new System.Drawing.Size(167, 50);
            // 
            // menuCopyLog
            // 
            this.menuCopyLog.Name = "menuCopyLog";
            this.menuCopyLog.Size = new System.Drawing.Size(166, 46);
            this.menuCopyLog.Text = "Copy";
            this.menuCopyLog.Click += new System.EventHandler(this.menuCopyLog_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.AutoSize = true;
            this.btnPaste.Image = global::Lanrolin.Interface.Properties.Resources.Paste16;
            this.btnPaste.Location = new System.Drawing.Point(1328, 105);
            this.btnPaste.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new System.Drawing.Size(50, 48);
            this.btnPaste.TabIndex = 14;
            this.btnPaste.UseVisualStyleBackColor = true;
            this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.AutoSize = true;
            this.btnCopy.Image = global::Lanrolin.Interface.Properties.Resources.Copy16;
            this.btnCopy.Location = new System.Drawing.Point(1264, 105);
            this.btnCopy.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(50, 48);
            this.btnCopy.TabIndex = 13;
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // txtWidth
            // 
            this.txtWidth.Location = new System.Drawing.Point(1146, 108);
            this.txtWidth.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(98, 38);
            this.txtWidth.TabIndex = 12;
            this.txtWidth.TextChanged += new System.EventHandler(this.Rect_TextChanged);
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(1040, 114);
            this.lblWidth.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(96, 32);
            this.lblWidth.TabIndex = 11;
            this.lblWidth.Text = "Width:";
            // 
            // txtHeight
            // 
            this.txtHeight.Location = new System.Drawing.Point(926, 108);
            this.txtHeight.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(98, 38);
            this.txtHeight.TabIndex = 10;
            this.txtHeight.TextChanged += new System.EventHandler(this.Rect_TextChanged);
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(808, 114);
            this.lblHeight.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(106, 32);
            this.lblHeight.TabIndex = 9;
            this.lblHeight.Text = "Height:";
            // 
            // txtLeft
            // 
            this.txtLeft.Location = new System.Drawing.Point(694, 108);
            this.txtLeft.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.txtLeft.Name = "txtLeft";
            this.txtLeft.Size = new System.Drawing.Size(98, 38);
            this.txtLeft.TabIndex = 8;
            this.txtLeft.TextChanged += new System.EventHandler(this.Rect_TextChanged);
            // 
            // lblLeft
            // 
            this.lblLeft.AutoSize = true;
            this.lblLeft.Location = new System.Drawing.Point(610, 114);
            this.lblLeft.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(71, 32);
            this.lblLeft.TabIndex = 7;
            this.lblLeft.Text = "Left:";
            // 
            // txtTop
            // 
            this.txtTop.Location = new System.Drawing.Point(496, 108);
            this.txtTop.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.txtTop.Name = "txtTop";
            this.txtTop.Size = new System.Drawing.Size(98, 38);
            this.txtTop.TabIndex = 6;
            this.txtTop.TextChanged += new System.EventHandler(this.Rect_TextChanged);
            // 
            // lblTop
            // 
            this.lblTop.AutoSize = true;
            this.lblTop.Location = new System.Drawing.Point(410, 114);
            this.lblTop.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(72, 32);
            this.lblTop.TabIndex = 5;
            this.lblTop.Text = "Top:";
            // 
            // txtExtracted
            // 
            this.txtExtracted.Location = new System.Drawing.Point(416, 54);
            this.txtExtracted.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.txtExtracted.Name = "txtExtracted";
            this.txtExtracted.ReadOnly = true;
            this.txtExtracted.Size = new System.Drawing.Size(958, 38);
            this.txtExtracted.TabIndex = 4;
            // 
            // lblTextExtracted
            // 
            this.lblTextExtracted.AutoSize = true;
            this.lblTextExtracted.Location = new System.Drawing.Point(18, 14);
            this.lblTextExtracted.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblTextExtracted.Name = "lblTextExtracted";
            this.lblTextExtracted.Size = new System.Drawing.Size(386, 32);
            this.lblTextExtracted.TabIndex = 3;
            this.lblTextExtracted.Text = "Text extracted from selection:";
            // 
            // rdoEmail
            // 
            this.rdoEmail.AutoSize = true;
            this.rdoEmail.Location = new System.Drawing.Point(24, 157);
            this.rdoEmail.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.rdoEmail.Name = "rdoEmail";
            this.rdoEmail.Size = new System.Drawing.Size(124, 36);
            this.rdoEmail.TabIndex = 2;
            this.rdoEmail.Text = "Email";
            this.rdoEmail.UseVisualStyleBackColor = true;
            this.rdoEmail.CheckedChanged += new System.EventHandler(this.rdoEmail_CheckedChanged);
            // 
            // rdoConcat
            // 
            this.rdoConcat.AutoSize = true;
            this.rdoConcat.Location = new System.Drawing.Point(24, 105);
            this.rdoConcat.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.rdoConcat.Name = "rdoConcat";
            this.rdoConcat.Size = new System.Drawing.Size(292, 36);
            this.rdoConcat.TabIndex = 1;
            this.rdoConcat.Text = "Concatenated Text";
            this.rdoConcat.UseVisualStyleBackColor = true;
            this.rdoConcat.CheckedChanged += new System.EventHandler(this.rdoConcat_CheckedChanged);
            // 
            // rdoSingle
            // 
            this.rdoSingle.AutoSize = true;
            this.rdoSingle.Checked = true;
            this.rdoSingle.Location = new System.Drawing.Point(24, 52);
            this.rdoSingle.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.rdoSingle.Name = "rdoSingle";
            this.rdoSingle.Size = new System.Drawing.Size(195, 36);
            this.rdoSingle.TabIndex = 0;
            this.rdoSingle.TabStop = true;
            this.rdoSingle.Text = "Single Text";
            this.rdoSingle.UseVisualStyleBackColor = true;
            this.rdoSingle.CheckedChanged += new System.EventHandler(this.rdoSingle_CheckedChanged);
            // 
            // tsbCnvFile
            // 
            this.tsbCnvFile.Checked = true;
            this.tsbCnvFile.CheckOnClick = true;
            this.tsbCnvFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbCnvFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCnvFile.Image = global::Lanrolin.Interface.Properties.Resources.Ctl16;
            this.tsbCnvFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCnvFile.Name = "tsbCnvFile";
            this.tsbCnvFile.Size = new System.Drawing.Size(23, 46);
            this.tsbCnvFile.Text = "Cnv";
            this.tsbCnvFile.Click += new System.EventHandler(this.tsbCnvFile_Click);
            // 
            // tsbJobFile
            // 
            this.tsbJobFile.CheckOnClick = true;
            this.tsbJobFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbJobFile.Image = global::Lanrolin.Interface.Properties.Resources.Job16;
            this.tsbJobFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbJobFile.Name = "tsbJobFile";
            this.tsbJobFile.Size = new System.Drawing.Size(23, 46);
            this.tsbJobFile.Text = "Job";
            this.tsbJobFile.Click += new System.EventHandler(this.tsbJobFile_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 49);
            // 
            // tsbMarkText
            // 
            this.tsbMarkText.CheckOnClick = true;
            this.tsbMarkText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMarkText.Image = global::Lanrolin.Interface.Properties.Resources.Text16;
            this.tsbMarkText.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMarkText.Name = "tsbMarkText";
            this.tsbMarkText.Size = new System.Drawing.Size(23, 46);
            this.tsbMarkText.Text = "Mark Text";
            this.tsbMarkText.Click += new System.EventHandler(this.tsbMarkText_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 49);
            // 
            // tsbPageFirst
            // 
            this.tsbPageFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPageFirst.Image = global::Lanrolin.Interface.Properties.Resources.First16;
            this.tsbPageFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPageFirst.Name = "tsbPageFirst";
            this.tsbPageFirst.Size = new System.Drawing.Size(23, 46);
            this.tsbPageFirst.Text = "First";
            this.tsbPageFirst.Click += new System.EventHandler(this.tsbPageFirst_Click);
            // 
            // tsbPagePrevious
            // 
            this.tsbPagePrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPagePrevious.Image = global::Lanrolin.Interface.Properties.Resources.Previous16;
            this.tsbPagePrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPagePrevious.Name = "tsbPagePrevious";
            this.tsbPagePrevious.Size = new System.Drawing.Size(23, 46);
            this.tsbPagePrevious.Text = "Previous";
            this.tsbPagePrevious.Click += new System.EventHandler(this.tsbPagePrevious_Click);
            // 
            // tstPageNumber
            // 
            this.tstPageNumber.Name = "tstPageNumber";
            this.tstPageNumber.Size = new System.Drawing.Size(46, 49);
            this.tstPageNumber.TextChanged += new System.EventHandler(this.tstPageNumber_TextChanged);
            // 
            // tslPages
            // 
            this.tslPages.Name = "tslPages";
            this.tslPages.Size = new System.Drawing.Size(30, 46);
            this.tslPages.Text = "/";
            // 
            // tsbPageNext
            // 
            this.tsbPageNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPageNext.Image = global::Lanrolin.Interface.Properties.Resources.Next16;
            this.tsbPageNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPageNext.Name = "tsbPageNext";
            this.tsbPageNext.Size = new System.Drawing.Size(23, 46);
            this.tsbPageNext.Text = "Next Page";
            this.tsbPageNext.Click += new System.EventHandler(this.tsbPageNext_Click);
            // 
            // tsbPageLast
            // 
            this.tsbPageLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPageLast.Image = global::Lanrolin.Interface.Properties.Resources.Last16;
            this.tsbPageLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPageLast.Name = "tsbPageLast";
            this.tsbPageLast.Size = new System.Drawing.Size(23, 46);
            this.tsbPageLast.Text = "Last Page";
            this.tsbPageLast.Click += new System.EventHandler(this.tsbPageLast_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 49);
            // 
            // tsbZoomOut
            // 
            this.tsbZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomOut.Image = global::Lanrolin.Interface.Properties.Resources.ZoomOut16;
            this.tsbZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomOut.Name = "tsbZoomOut";
            this.tsbZoomOut.Size = new System.Drawing.Size(23, 46);
            this.tsbZoomOut.Text = "Zoom Out";
            this.tsbZoomOut.Click += new System.EventHandler(this.tsbZoomOut_Click);
            // 
            // tscZoom
            // 
            this.tscZoom.Items.AddRange(new object[] {
            "400",
            "200",
            "100",
            "80",
            "60",
            "40",
            "20"});
            this.tscZoom.Name = "tscZoom";
            this.tscZoom.Size = new System.Drawing.Size(194, 49);
            this.tscZoom.SelectedIndexChanged += new System.EventHandler(this.tscZoom_SelectedIndexChanged);
            this.tscZoom.TextChanged += new System.EventHandler(this.tscZoom_TextChanged);
            // 
            // tsbZoomIn
            // 
            this.tsbZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomIn.Image = global::Lanrolin.Interface.Properties.Resources.ZoomIn16;
            this.tsbZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomIn.Name = "tsbZoomIn";
            this.tsbZoomIn.Size = new System.Drawing.Size(23, 46);
            this.tsbZoomIn.Text = "Zoom In";
            this.tsbZoomIn.Click += new System.EventHandler(this.tsbZoomIn_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 49);
            // 
            // tsbRefreshLog
            // 
            this.tsbRefreshLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefreshLog.Image = global::Lanrolin.Interface.Properties.Resources.Refresh16;
            this.tsbRefreshLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefreshLog.Name = "tsbRefreshLog";
            this.tsbRefreshLog.Size = new System.Drawing.Size(23, 46);
            this.tsbRefreshLog.Text = "Refresh Log";
            this.tsbRefreshLog.Click += new System.EventHandler(this.tsbRefreshLog_Click);
            // 
            // JobWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1408, 1046);
            this.Controls.Add(this.scSplitPanels);
            this.Controls.Add(this.pnlExtractedText);
            this.Controls.Add(this.tsJobTools);
            this.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.Name = "JobWindow";
            this.Text = "JobWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JobWindow_FormClosing);
            this.Load += new System.EventHandler(this.JobWindow_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.JobWindow_HelpRequested);
            this.tsJobTools.ResumeLayout(false);
            this.tsJobTools.PerformLayout();
            this.pnlExtractedText.ResumeLayout(false);
            this.pnlExtractedText.PerformLayout();
            this.scSplitPanels.Panel1.ResumeLayout(false);
            this.scSplitPanels.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scSplitPanels)).EndInit();
            this.scSplitPanels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbViewer)).EndInit();
            this.tabJobDetails.ResumeLayout(false);
            this.tabPageDetails.ResumeLayout(false);
            this.tabPageDetails.PerformLayout();
            this.tabPageLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLog)).EndInit();
            this.cntLogMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        

        #endregion

        private System.Windows.Forms.ToolStrip tsJobTools;
        private System.Windows.Forms.Panel pnlExtractedText;
        private System.Windows.Forms.SplitContainer scSplitPanels;
        private System.Windows.Forms.PictureBox pbViewer;
        private System.Windows.Forms.TabControl tabJobDetails;
        private System.Windows.Forms.TabPage tabPageDetails;
        private System.Windows.Forms.TabPage tabPageLog;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.TextBox txtWidth;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.TextBox txtHeight;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.TextBox txtLeft;
        private System.Windows.Forms.Label lblLeft;
        private System.Windows.Forms.TextBox txtTop;
        private System.Windows.Forms.Label lblTop;
        private System.Windows.Forms.TextBox txtExtracted;
        private System.Windows.Forms.Label lblTextExtracted;
        private System.Windows.Forms.RadioButton rdoEmail;
        private System.Windows.Forms.RadioButton rdoConcat;
        private System.Windows.Forms.RadioButton rdoSingle;
        private System.Windows.Forms.ToolStripButton tsbCnvFile;
        private System.Windows.Forms.ToolStripButton tsbJobFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbMarkText;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbPageFirst;
        private System.Windows.Forms.ToolStripButton tsbPagePrevious;
        private System.Windows.Forms.ToolStripTextBox tstPageNumber;
        private System.Windows.Forms.ToolStripLabel tslPages;
        private System.Windows.Forms.ToolStripButton tsbPageNext;
        private System.Windows.Forms.ToolStripButton tsbPageLast;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbZoomOut;
        private System.Windows.Forms.ToolStripButton tsbZoomIn;
        private System.Windows.Forms.ToolStripComboBox tscZoom;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtJobName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtNumber;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtDocument;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtPrinter;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtDateTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtSize;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtTemplate;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox chkActionMailing;
        private System.Windows.Forms.CheckBox chkActionArchiving;
        private System.Windows.Forms.CheckBox chkActionSigning;
        private System.Windows.Forms.CheckBox chkActionPrinting;
        private System.Windows.Forms.DataGridView dgvLog;
        private System.Windows.Forms.DataGridViewImageColumn colIcon;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEvent;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbRefreshLog;
        private System.Windows.Forms.Button btnPaste;
        private System.Windows.Forms.ContextMenuStrip cntLogMenu;
        private System.Windows.Forms.ToolStripMenuItem menuCopyLog;
    }
}
