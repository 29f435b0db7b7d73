namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsGeneral
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblProcess = new System.Windows.Forms.Label();
            this.txtProcess = new System.Windows.Forms.TextBox();
            this.btnProcessBrowse = new System.Windows.Forms.Button();
            this.chkWaitProcess = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.nudLastJobNumber = new System.Windows.Forms.NumericUpDown();
            this.btnSpoolFolderBrowse = new System.Windows.Forms.Button();
            this.txtSpoolFolder = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chkPrintOnError = new System.Windows.Forms.CheckBox();
            this.chkDeleteFiles = new System.Windows.Forms.CheckBox();
            this.clbLogTypes = new System.Windows.Forms.CheckedListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnLogBrowse = new System.Windows.Forms.Button();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ofdProcessBrowse = new System.Windows.Forms.OpenFileDialog();
            this.fbdSpoolBrowse = new System.Windows.Forms.FolderBrowserDialog();
            this.ofdLogBrowse = new System.Windows.Forms.OpenFileDialog();
            this.chkSaveOnError = new System.Windows.Forms.CheckBox();
            this.txtCommandLine = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkSendOnError = new System.Windows.Forms.CheckBox();
            this.txtErrorAddress = new System.Windows.Forms.TextBox();
            this.grpTrack = new System.Windows.Forms.GroupBox();
            this.txtTrackConn = new System.Windows.Forms.TextBox();
            this.rdoTrackConn = new System.Windows.Forms.RadioButton();
            this.btnTrackPath = new System.Windows.Forms.Button();
            this.txtTrackPath = new System.Windows.Forms.TextBox();
            this.rdoTrackPath = new System.Windows.Forms.RadioButton();
            this.ofdTrackPath = new System.Windows.Forms.OpenFileDialog();
            this.txtErrorPrinter = new System.Windows.Forms.TextBox();
            this.chkErrorOverride = new System.Windows.Forms.CheckBox();
            this.nudRefreshRate = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.txtIgnoreIf = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.nudDeleteIfOlder = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudLastJobNumber)).BeginInit();
            this.grpTrack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRefreshRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDeleteIfOlder)).BeginInit();
            this.SuspendLayout();
            // 
            // lblProcess
            // 
            this.lblProcess.AutoSize = true;
            this.lblProcess.Location = new System.Drawing.Point(15, 17);
            this.lblProcess.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblProcess.Name = "lblProcess";
            this.lblProcess.Size = new System.Drawing.Size(45, 13);
            this.lblProcess.TabIndex = 0;
            this.lblProcess.Text = "Process";
            // 
            // txtProcess
            // 
            this.txtProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtProcess.Location = new System.Drawing.Point(64, 15);
            this.txtProcess.Margin = new System.Windows.Forms.Padding(2);
            this.txtProcess.Name = "txtProcess";
            this.txtProcess.Size = new System.Drawing.Size(313, 20);
            this.txtProcess.TabIndex = 1;
            // 
            // btnProcessBrowse
            // 
            this.btnProcessBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProcessBrowse.Image = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.btnProcessBrowse.Location = new System.Drawing.Point(381, 13);
            this.btnProcessBrowse.Margin = new System.Windows.Forms.Padding(2);
            this.btnProcessBrowse.Name = "btnProcessBrowse";
            this.btnProcessBrowse.Size = new System.Drawing.Size(18, 20);
            this.btnProcessBrowse.TabIndex = 2;
            this.btnProcessBrowse.UseVisualStyleBackColor = true;
            this.btnProcessBrowse.Click += new System.EventHandler(this.btnProcessBrowse_Click);
            // 
            // chkWaitProcess
            // 
            this.chkWaitProcess.AutoSize = true;
            this.chkWaitProcess.Location = new System.Drawing.Point(17, 78);
            this.chkWaitProcess.Margin = new System.Windows.Forms.Padding(2);
            this.chkWaitProcess.Name = "chkWaitProcess";
            this.chkWaitProcess.Size = new System.Drawing.Size(148, 17);
            this.chkWaitProcess.TabIndex = 3;
            this.chkWaitProcess.Text = "Wait until process finishes";
            this.chkWaitProcess.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 103);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Last Job Number";
            // 
            // nudLastJobNumber
            // 
            this.nudLastJobNumber.Location = new System.Drawing.Point(106, 101);
            this.nudLastJobNumber.Margin = new System.Windows.Forms.Padding(2);
            this.nudLastJobNumber.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.nudLastJobNumber.Name = "nudLastJobNumber";
            this.nudLastJobNumber.Size = new System.Drawing.Size(80, 20);
            this.nudLastJobNumber.TabIndex = 5;
            // 
            // btnSpoolFolderBrowse
            // 
            this.btnSpoolFolderBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSpoolFolderBrowse.Image = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.btnSpoolFolderBrowse.Location = new System.Drawing.Point(381, 125);
            this.btnSpoolFolderBrowse.Margin = new System.Windows.Forms.Padding(2);
            this.btnSpoolFolderBrowse.Name = "btnSpoolFolderBrowse";
            this.btnSpoolFolderBrowse.Size = new System.Drawing.Size(18, 20);
            this.btnSpoolFolderBrowse.TabIndex = 8;
            this.btnSpoolFolderBrowse.UseVisualStyleBackColor = true;
            this.btnSpoolFolderBrowse.Click += new System.EventHandler(this.btnSpoolFolderBrowse_Click);
            // 
            // txtSpoolFolder
            // 
            this.txtSpoolFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSpoolFolder.Location = new System.Drawing.Point(86, 127);
            this.txtSpoolFolder.Margin = new System.Windows.Forms.Padding(2);
            this.txtSpoolFolder.Name = "txtSpoolFolder";
            this.txtSpoolFolder.Size = new System.Drawing.Size(291, 20);
            this.txtSpoolFolder.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 129);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Spool Folder";
            // 
            // chkPrintOnError
            // 
            this.chkPrintOnError.AutoSize = true;
            this.chkPrintOnError.Location = new System.Drawing.Point(17, 149);
            this.chkPrintOnError.Margin = new System.Windows.Forms.Padding(2);
            this.chkPrintOnError.Name = "chkPrintOnError";
            this.chkPrintOnError.Size = new System.Drawing.Size(138, 17);
            this.chkPrintOnError.TabIndex = 9;
            this.chkPrintOnError.Text = "Print original file on error";
            this.chkPrintOnError.UseVisualStyleBackColor = true;
            // 
            // chkDeleteFiles
            // 
            this.chkDeleteFiles.AutoSize = true;
            this.chkDeleteFiles.Location = new System.Drawing.Point(17, 199);
            this.chkDeleteFiles.Margin = new System.Windows.Forms.Padding(2);
            this.chkDeleteFiles.Name = "chkDeleteFiles";
            this.chkDeleteFiles.Size = new System.Drawing.Size(244, 17);
            this.chkDeleteFiles.TabIndex = 10;
            this.chkDeleteFiles.Text = "Delete temporary files at the end of processing";
            this.chkDeleteFiles.UseVisualStyleBackColor = true;
            this.chkDeleteFiles.CheckedChanged += new System.EventHandler(this.chkDeleteFiles_CheckedChanged);
            // 
            // clbLogTypes
            // 
            this.clbLogTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.clbLogTypes.FormattingEnabled = true;
            this.clbLogTypes.Location = new System.Drawing.Point(17, 392);
            this.clbLogTypes.Margin = new System.Windows.Forms.Padding(2);
            this.clbLogTypes.Name = "clbLogTypes";
            this.clbLogTypes.Size = new System.Drawing.Size(382, 64);
            this.clbLogTypes.TabIndex = 15;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 376);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(122, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Don't log events of type:";
            // 
            // btnLogBrowse
            // 
            this.btnLogBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLogBrowse.Image = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.btnLogBrowse.Location = new System.Drawing.Point(381, 346);
            this.btnLogBrowse.Margin = new System.Windows.Forms.Padding(2);
            this.btnLogBrowse.Name = "btnLogBrowse";
            this.btnLogBrowse.Size = new System.Drawing.Size(18, 20);
            this.btnLogBrowse.TabIndex = 13;
            this.btnLogBrowse.UseVisualStyleBackColor = true;
            this.btnLogBrowse.Click += new System.EventHandler(this.btnLogBrowse_Click);
            // 
            // txtLog
            // 
            this.txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLog.Location = new System.Drawing.Point(44, 348);
            this.txtLog.Margin = new System.Windows.Forms.Padding(2);
            this.txtLog.Name = "txtLog";
            this.txtLog.Size = new System.Drawing.Size(333, 20);
            this.txtLog.TabIndex = 12;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 351);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(25, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Log";
            // 
            // ofdProcessBrowse
            // 
            this.ofdProcessBrowse.DefaultExt = "exe";
            this.ofdProcessBrowse.Filter = "Executables|*.exe|All files|*.*";
            this.ofdProcessBrowse.SupportMultiDottedExtensions = true;
            // 
            // fbdSpoolBrowse
            // 
            this.fbdSpoolBrowse.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // ofdLogBrowse
            // 
            this.ofdLogBrowse.DefaultExt = "Log";
            this.ofdLogBrowse.Filter = "Log files|*.Log|Text files|*.txt|All files|*.*";
            // 
            // chkSaveOnError
            // 
            this.chkSaveOnError.AutoSize = true;
            this.chkSaveOnError.Location = new System.Drawing.Point(17, 246);
            this.chkSaveOnError.Margin = new System.Windows.Forms.Padding(2);
            this.chkSaveOnError.Name = "chkSaveOnError";
            this.chkSaveOnError.Size = new System.Drawing.Size(111, 17);
            this.chkSaveOnError.TabIndex = 16;
            this.chkSaveOnError.Text = "Save files on error";
            this.chkSaveOnError.UseVisualStyleBackColor = true;
            // 
            // txtCommandLine
            // 
            this.txtCommandLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCommandLine.Location = new System.Drawing.Point(96, 321);
            this.txtCommandLine.Margin = new System.Windows.Forms.Padding(2);
            this.txtCommandLine.Name = "txtCommandLine";
            this.txtCommandLine.Size = new System.Drawing.Size(303, 20);
            this.txtCommandLine.TabIndex = 18;
            this.txtCommandLine.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.txtCommandLine_HelpRequested);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 324);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Command Line";
            // 
            // chkSendOnError
            // 
            this.chkSendOnError.AutoSize = true;
            this.chkSendOnError.Location = new System.Drawing.Point(17, 296);
            this.chkSendOnError.Margin = new System.Windows.Forms.Padding(2);
            this.chkSendOnError.Name = "chkSendOnError";
            this.chkSendOnError.Size = new System.Drawing.Size(96, 17);
            this.chkSendOnError.TabIndex = 19;
            this.chkSendOnError.Text = "Mail on error to";
            this.chkSendOnError.UseVisualStyleBackColor = true;
            // 
            // txtErrorAddress
            // 
            this.txtErrorAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtErrorAddress.Location = new System.Drawing.Point(116, 294);
            this.txtErrorAddress.Margin = new System.Windows.Forms.Padding(2);
            this.txtErrorAddress.Name = "txtErrorAddress";
            this.txtErrorAddress.Size = new System.Drawing.Size(283, 20);
            this.txtErrorAddress.TabIndex = 20;
            // 
            // grpTrack
            // 
            this.grpTrack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpTrack.Controls.Add(this.txtTrackConn);
            this.grpTrack.Controls.Add(this.rdoTrackConn);
            this.grpTrack.Controls.Add(this.btnTrackPath);
            this.grpTrack.Controls.Add(this.txtTrackPath);
            this.grpTrack.Controls.Add(this.rdoTrackPath);
            this.grpTrack.Location = new System.Drawing.Point(16, 472);
            this.grpTrack.Name = "grpTrack";
            this.grpTrack.Size = new System.Drawing.Size(382, 75);
            this.grpTrack.TabIndex = 21;
            this.grpTrack.TabStop = false;
            this.grpTrack.Text = "Track";
            // 
            // txtTrackConn
            // 
            this.txtTrackConn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTrackConn.Location = new System.Drawing.Point(79, 49);
            this.txtTrackConn.Margin = new System.Windows.Forms.Padding(2);
            this.txtTrackConn.Name = "txtTrackConn";
            this.txtTrackConn.Size = new System.Drawing.Size(298, 20);
            this.txtTrackConn.TabIndex = 17;
            // 
            // rdoTrackConn
            // 
            this.rdoTrackConn.AutoSize = true;
            this.rdoTrackConn.Location = new System.Drawing.Point(11, 50);
            this.rdoTrackConn.Name = "rdoTrackConn";
            this.rdoTrackConn.Size = new System.Drawing.Size(63, 17);
            this.rdoTrackConn.TabIndex = 16;
            this.rdoTrackConn.TabStop = true;
            this.rdoTrackConn.Text = "External";
            this.rdoTrackConn.UseVisualStyleBackColor = true;
            // 
            // btnTrackPath
            // 
            this.btnTrackPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTrackPath.Image = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.btnTrackPath.Location = new System.Drawing.Point(359, 21);
            this.btnTrackPath.Margin = new System.Windows.Forms.Padding(2);
            this.btnTrackPath.Name = "btnTrackPath";
            this.btnTrackPath.Size = new System.Drawing.Size(18, 20);
            this.btnTrackPath.TabIndex = 15;
            this.btnTrackPath.UseVisualStyleBackColor = true;
            this.btnTrackPath.Click += new System.EventHandler(this.btnTrackPath_Click);
            // 
            // txtTrackPath
            // 
            this.txtTrackPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTrackPath.Location = new System.Drawing.Point(79, 21);
            this.txtTrackPath.Margin = new System.Windows.Forms.Padding(2);
            this.txtTrackPath.Name = "txtTrackPath";
            this.txtTrackPath.Size = new System.Drawing.Size(276, 20);
            this.txtTrackPath.TabIndex = 14;
            // 
            // rdoTrackPath
            // 
            this.rdoTrackPath.AutoSize = true;
            this.rdoTrackPath.Location = new System.Drawing.Point(11, 22);
            this.rdoTrackPath.Name = "rdoTrackPath";
            this.rdoTrackPath.Size = new System.Drawing.Size(67, 17);
            this.rdoTrackPath.TabIndex = 0;
            this.rdoTrackPath.TabStop = true;
            this.rdoTrackPath.Text = "Local file";
            this.rdoTrackPath.UseVisualStyleBackColor = true;
            // 
            // ofdTrackPath
            // 
            this.ofdTrackPath.CheckFileExists = false;
            this.ofdTrackPath.DefaultExt = "Mdb";
            this.ofdTrackPath.Filter = "MDB files|*.Mdb|All files|*.*";
            // 
            // txtErrorPrinter
            // 
            this.txtErrorPrinter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtErrorPrinter.Location = new System.Drawing.Point(146, 171);
            this.txtErrorPrinter.Margin = new System.Windows.Forms.Padding(2);
            this.txtErrorPrinter.Name = "txtErrorPrinter";
            this.txtErrorPrinter.Size = new System.Drawing.Size(253, 20);
            this.txtErrorPrinter.TabIndex = 23;
            // 
            // chkErrorOverride
            // 
            this.chkErrorOverride.AutoSize = true;
            this.chkErrorOverride.Location = new System.Drawing.Point(40, 173);
            this.chkErrorOverride.Margin = new System.Windows.Forms.Padding(2);
            this.chkErrorOverride.Name = "chkErrorOverride";
            this.chkErrorOverride.Size = new System.Drawing.Size(102, 17);
            this.chkErrorOverride.TabIndex = 22;
            this.chkErrorOverride.Text = "Override Printer:";
            this.chkErrorOverride.UseVisualStyleBackColor = true;
            this.chkErrorOverride.CheckedChanged += new System.EventHandler(this.chkErrorOverride_CheckedChanged);
            // 
            // nudRefreshRate
            // 
            this.nudRefreshRate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.nudRefreshRate.Location = new System.Drawing.Point(186, 267);
            this.nudRefreshRate.Margin = new System.Windows.Forms.Padding(2);
            this.nudRefreshRate.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.nudRefreshRate.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.nudRefreshRate.Name = "nudRefreshRate";
            this.nudRefreshRate.Size = new System.Drawing.Size(189, 20);
            this.nudRefreshRate.TabIndex = 25;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 269);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(157, 13);
            this.label6.TabIndex = 24;
            this.label6.Text = "Refresh Rate (0-Auto, -1-Never)";
            // 
            // txtIgnoreIf
            // 
            this.txtIgnoreIf.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIgnoreIf.Location = new System.Drawing.Point(119, 48);
            this.txtIgnoreIf.Margin = new System.Windows.Forms.Padding(2);
            this.txtIgnoreIf.Name = "txtIgnoreIf";
            this.txtIgnoreIf.Size = new System.Drawing.Size(280, 20);
            this.txtIgnoreIf.TabIndex = 27;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 51);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 13);
            this.label7.TabIndex = 26;
            this.label7.Text = "Ignore if Starts With";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(59, 224);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(109, 13);
            this.label8.TabIndex = 28;
            this.label8.Text = "Delete files older than";
            // 
            // nudDeleteIfOlder
            // 
            this.nudDeleteIfOlder.Location = new System.Drawing.Point(171, 223);
            this.nudDeleteIfOlder.Margin = new System.Windows.Forms.Padding(2);
            this.nudDeleteIfOlder.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.nudDeleteIfOlder.Name = "nudDeleteIfOlder";
            this.nudDeleteIfOlder.Size = new System.Drawing.Size(44, 20);
            this.nudDeleteIfOlder.TabIndex = 29;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(219, 224);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 13);
            this.label10.TabIndex = 31;
            this.label10.Text = "days";
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(377, 269);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(20, 13);
            this.label11.TabIndex = 32;
            this.label11.Text = "ms";
            // 
            // SettingsGeneral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.nudDeleteIfOlder);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtIgnoreIf);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.nudRefreshRate);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtErrorPrinter);
            this.Controls.Add(this.chkErrorOverride);
            this.Controls.Add(this.grpTrack);
            this.Controls.Add(this.txtErrorAddress);
            this.Controls.Add(this.chkSendOnError);
            this.Controls.Add(this.txtCommandLine);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.chkSaveOnError);
            this.Controls.Add(this.btnLogBrowse);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.clbLogTypes);
            this.Controls.Add(this.chkDeleteFiles);
            this.Controls.Add(this.chkPrintOnError);
            this.Controls.Add(this.btnSpoolFolderBrowse);
            this.Controls.Add(this.txtSpoolFolder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nudLastJobNumber);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkWaitProcess);
            this.Controls.Add(this.btnProcessBrowse);
            this.Controls.Add(this.txtProcess);
            this.Controls.Add(this.lblProcess);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SettingsGeneral";
            this.Size = new System.Drawing.Size(407, 575);
            ((System.ComponentModel.ISupportInitialize)(this.nudLastJobNumber)).EndInit();
            this.grpTrack.ResumeLayout(false);
            this.grpTrack.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRefreshRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDeleteIfOlder)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblProcess;
        private System.Windows.Forms.TextBox txtProcess;
        private System.Windows.Forms.Button btnProcessBrowse;
        private System.Windows.Forms.CheckBox chkWaitProcess;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudLastJobNumber;
        private System.Windows.Forms.Button btnSpoolFolderBrowse;
        private System.Windows.Forms.TextBox txtSpoolFolder;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkPrintOnError;
        private System.Windows.Forms.CheckBox chkDeleteFiles;
        private System.Windows.Forms.CheckedListBox clbLogTypes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnLogBrowse;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.OpenFileDialog ofdProcessBrowse;
        private System.Windows.Forms.FolderBrowserDialog fbdSpoolBrowse;
        private System.Windows.Forms.OpenFileDialog ofdLogBrowse;
        private System.Windows.Forms.CheckBox chkSaveOnError;
        private System.Windows.Forms.TextBox txtCommandLine;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chkSendOnError;
        private System.Windows.Forms.TextBox txtErrorAddress;
        private System.Windows.Forms.GroupBox grpTrack;
        private System.Windows.Forms.TextBox txtTrackConn;
        private System.Windows.Forms.RadioButton rdoTrackConn;
        private System.Windows.Forms.Button btnTrackPath;
        private System.Windows.Forms.TextBox txtTrackPath;
        private System.Windows.Forms.RadioButton rdoTrackPath;
        private System.Windows.Forms.OpenFileDialog ofdTrackPath;
        private System.Windows.Forms.TextBox txtErrorPrinter;
        private System.Windows.Forms.CheckBox chkErrorOverride;
        private System.Windows.Forms.NumericUpDown nudRefreshRate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtIgnoreIf;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown nudDeleteIfOlder;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
    }
}
