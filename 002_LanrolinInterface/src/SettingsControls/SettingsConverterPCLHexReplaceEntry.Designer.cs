using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsConverterPCLHexReplaceEntry : UserControl
    {
        private Button btnRemove;
        private Label lblRepFrom;
        private Label lblRepTo;
        private TextBox txtOrd;
        public event EventHandler RemoveClicked;

        public string ReplaceFrom { get { return htxtRepFrom.Text; } set { htxtRepFrom.Text = value; } }
        public string ReplaceTo { get { return htxtRepTo.Text; } set { htxtRepTo.Text = value; } }
        public int Ordinal { get { return int.Parse(txtOrd.Text); } set { txtOrd.Text = value.ToString(); } }

        public SettingsConverterPCLHexReplaceEntry()
        {
            InitializeComponent();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            RemoveClicked?.Invoke(this, EventArgs.Empty);
        }
    }

    #region Component Designer generated code
    partial class SettingsConverterPCLHexReplaceEntry
    {

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private HexTextBox htxtRepTo;
        private HexTextBox htxtRepFrom;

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
            components = new Container();
            this.lblRepFrom = new Label();
            this.lblRepTo = new Label();
            this.btnRemove = new Button();
            this.txtOrd = new TextBox();
            this.htxtRepFrom = new HexTextBox(components);
            this.htxtRepTo = new HexTextBox(components);
            this.SuspendLayout();
            // 
            // lblRepFrom
            // 
            this.lblRepFrom.AutoSize = true;
            this.lblRepFrom.Location = new Point(38, 29);
            this.lblRepFrom.Name = "lblRepFrom";
            this.lblRepFrom.Size = new System.Drawing.Size(73, 13);
            this.lblRepFrom.TabIndex = 0;
            this.lblRepFrom.Text = "Replace From";
            // 
            // lblRepTo
            // 
            this.lblRepTo.AutoSize = true;
            this.lblRepTo.Location = new Point(38, 55);
            this.lblRepTo.Name = "lblRepTo";
            this.lblRepTo.Size = new System.Drawing.Size(63, 13);
            this.lblRepTo.TabIndex = 1;
            this.lblRepTo.Text = "Replace To";
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new Point(3, 3);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(22, 22);
            this.btnRemove.TabIndex = 99;
            this.btnRemove.Text = "X";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // txtOrd
            // 
            this.txtOrd.Location = new Point(4, 37);
            this.txtOrd.Name = "txtOrd";
            this.txtOrd.ReadOnly = true;
            this.txtOrd.Size = new System.Drawing.Size(20, 20);
            this.txtOrd.TabIndex = 99;
            this.txtOrd.TextAlign = HorizontalAlignment.Center;
            // 
            // htxtRepFrom
            // 
            this.htxtRepFrom.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.htxtRepFrom.AllowPlaceHolders = true;
            this.htxtRepFrom.Bytes = new byte[0];
            this.htxtRepFrom.CharacterCasing = CharacterCasing.Upper;
            this.htxtRepFrom.Font = new Font("Lucida Sans Typewriter", 8.25F, ((FontStyle)((FontStyle.Regular))), GraphicsUnit.Point, ((byte)(0)));
            this.htxtRepFrom.Location = new Point(117, 26);
            this.htxtRepFrom.Name = "htxtRepFrom";
            this.htxtRepFrom.Size = new Size(100, 20);
            this.htxtRepFrom.TabIndex = 0;
            // 
            // htxtRepTo
            // 
            this.htxtRepTo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.htxtRepTo.AllowPlaceHolders = true;
            this.htxtRepTo.Bytes = new byte[0];
            this.htxtRepTo.CharacterCasing = CharacterCasing.Upper;
            this.htxtRepTo.Font = new Font("Lucida Sans Typewriter", 8.25F, ((FontStyle)((FontStyle.Regular))), GraphicsUnit.Point, ((byte)(0)));
            this.htxtRepTo.Location = new Point(117, 52);
            this.htxtRepTo.Name = "htxtRepTo";
            this.htxtRepTo.Size = new Size(100, 20);
            this.htxtRepTo.TabIndex = 1;
            // 
            // SettingsConverterPCLHexReplaceEntry
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.txtOrd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.htxtRepFrom);
            this.Controls.Add(this.htxtRepTo);
            this.Controls.Add(this.lblRepTo);
            this.Controls.Add(this.lblRepFrom);
            this.Name = "SettingsConverterPCLHexReplaceEntry";
            this.Size = new Size(238, 86);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
    #endregion
}
