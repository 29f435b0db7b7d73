using System.Windows.Forms;

namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsConverterPCLGhostScript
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
            this.txtGhostPCLFolder = new System.Windows.Forms.TextBox();
            this.lblGhostPCLFolder = new System.Windows.Forms.Label();
            this.fbdGhostPCLFolderBrowse = new System.Windows.Forms.FolderBrowserDialog();
            this.txtJobHeaderFile = new System.Windows.Forms.TextBox();
            this.ofdPCLFontBrowse = new System.Windows.Forms.OpenFileDialog();
            this.btnFontBrowse = new System.Windows.Forms.Button();
            this.btnFolderBrowse = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.tlpReplacements = new System.Windows.Forms.TableLayoutPanel();
            this.chkJobHeader = new CheckBox();
            this.chkPageHeader = new CheckBox();
            this.htxtPageHeader = new HexTextBox(components);
            this.SuspendLayout();
            // 
            // txtGhostPCLFolder
            // 
            this.txtGhostPCLFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtGhostPCLFolder.Location = new System.Drawing.Point(107, 21);
            this.txtGhostPCLFolder.Margin = new System.Windows.Forms.Padding(2);
            this.txtGhostPCLFolder.Name = "txtGhostPCLFolder";
            this.txtGhostPCLFolder.Size = new System.Drawing.Size(185, 20);
            this.txtGhostPCLFolder.TabIndex = 7;
            // 
            // lblGhostPCLFolder
            // 
            this.lblGhostPCLFolder.AutoSize = true;
            this.lblGhostPCLFolder.Location = new System.Drawing.Point(16, 24);
            this.lblGhostPCLFolder.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblGhostPCLFolder.Name = "lblGhostPCLFolder";
            this.lblGhostPCLFolder.Size = new System.Drawing.Size(87, 13);
            this.lblGhostPCLFolder.TabIndex = 6;
            this.lblGhostPCLFolder.Text = "GhostPCL Folder";
            // 
            // txtJobHeaderFile
            // 
            this.txtJobHeaderFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJobHeaderFile.Enabled = false;
            this.txtJobHeaderFile.Location = new System.Drawing.Point(52, 73);
            this.txtJobHeaderFile.Margin = new System.Windows.Forms.Padding(2);
            this.txtJobHeaderFile.Name = "txtJobHeaderFile";
            this.txtJobHeaderFile.Size = new System.Drawing.Size(240, 20);
            this.txtJobHeaderFile.TabIndex = 10;
            // 
            // ofdPCLFontBrowse
            // 
            this.ofdPCLFontBrowse.Filter = "PCL files|*.pcl;*.prn|All Files|*.*";
            // 
            // btnFontBrowse
            // 
            this.btnFontBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFontBrowse.Image = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.btnFontBrowse.Location = new System.Drawing.Point(296, 73);
            this.btnFontBrowse.Margin = new System.Windows.Forms.Padding(2);
            this.btnFontBrowse.Name = "btnFontBrowse";
            this.btnFontBrowse.Size = new System.Drawing.Size(18, 20);
            this.btnFontBrowse.TabIndex = 11;
            this.btnFontBrowse.UseVisualStyleBackColor = true;
            this.btnFontBrowse.Click += new System.EventHandler(this.btnFontBrowse_Click);
            // 
            // btnFolderBrowse
            // 
            this.btnFolderBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderBrowse.Image = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.btnFolderBrowse.Location = new System.Drawing.Point(296, 21);
            this.btnFolderBrowse.Margin = new System.Windows.Forms.Padding(2);
            this.btnFolderBrowse.Name = "btnFolderBrowse";
            this.btnFolderBrowse.Size = new System.Drawing.Size(18, 20);
            this.btnFolderBrowse.TabIndex = 8;
            this.btnFolderBrowse.UseVisualStyleBackColor = true;
            this.btnFolderBrowse.Click += new System.EventHandler(this.btnFolderBrowse_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(265, 222);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(49, 26);
            this.btnAdd.TabIndex = 18;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // tlpReplacements
            // 
            this.tlpReplacements.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpReplacements.AutoScroll = true;
            this.tlpReplacements.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tlpReplacements.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpReplacements.ColumnCount = 1;
            this.tlpReplacements.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpReplacements.Location = new System.Drawing.Point(13, 160);
            this.tlpReplacements.Name = "tlpReplacements";
            this.tlpReplacements.RowCount = 1;
            this.tlpReplacements.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpReplacements.Size = new System.Drawing.Size(246, 150);
            this.tlpReplacements.TabIndex = 17;
            //
            //chkJobHeader
            //
            this.chkJobHeader.AutoSize = true;
            this.chkJobHeader.Location = new System.Drawing.Point(19, 51);
            this.chkJobHeader.Name = "chkJobHeader";
            this.chkJobHeader.Size = new System.Drawing.Size(110, 17);
            this.chkJobHeader.TabIndex = 19;
            this.chkJobHeader.Text = "Insert Job Header";
            this.chkJobHeader.UseVisualStyleBackColor = true;
            this.chkJobHeader.CheckedChanged += new System.EventHandler(this.chkJobHeader_CheckedChanged);
            //
            // chkPageHeader
            //
            this.chkPageHeader.AutoSize = true;
            this.chkPageHeader.Location = new System.Drawing.Point(19, 110);
            this.chkPageHeader.Name = "chkPageHeader";
            this.chkPageHeader.Size = new System.Drawing.Size(118, 17);
            this.chkPageHeader.TabIndex = 20;
            this.chkPageHeader.Text = "Insert Page Header";
            this.chkPageHeader.UseVisualStyleBackColor = true;
            this.chkPageHeader.CheckedChanged += new System.EventHandler(this.chkPageHeader_CheckedChanged);
            //
            // htxtPageHeader
            // 
            this.htxtPageHeader.AllowPlaceHolders = false;
            this.htxtPageHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.htxtPageHeader.Bytes = new byte[0];
            this.htxtPageHeader.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.htxtPageHeader.Enabled = false;
            this.htxtPageHeader.Font = new System.Drawing.Font("Lucida Sans Typewriter", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.htxtPageHeader.Location = new System.Drawing.Point(52, 132);
            this.htxtPageHeader.Margin = new System.Windows.Forms.Padding(2);
            this.htxtPageHeader.Name = "htxtPageHeader";
            this.htxtPageHeader.Size = new System.Drawing.Size(262, 20);
            this.htxtPageHeader.TabIndex = 14;
            // 
            // SettingsConverterPCLGhostScript
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkPageHeader);
            this.Controls.Add(this.chkJobHeader);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.tlpReplacements);
            this.Controls.Add(this.htxtPageHeader);
            this.Controls.Add(this.btnFontBrowse);
            this.Controls.Add(this.txtJobHeaderFile);
            this.Controls.Add(this.btnFolderBrowse);
            this.Controls.Add(this.txtGhostPCLFolder);
            this.Controls.Add(this.lblGhostPCLFolder);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SettingsConverterPCLGhostScript";
            this.Size = new System.Drawing.Size(325, 325);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Button btnFolderBrowse;
        private TextBox txtGhostPCLFolder;
        private Label lblGhostPCLFolder;
        private FolderBrowserDialog fbdGhostPCLFolderBrowse;
        private Button btnFontBrowse;
        private TextBox txtJobHeaderFile;
        private OpenFileDialog ofdPCLFontBrowse;
        private HexTextBox htxtPageHeader;
        private Button btnAdd;
        private TableLayoutPanel tlpReplacements;
        private CheckBox chkJobHeader;
        private CheckBox chkPageHeader;
    }
}
