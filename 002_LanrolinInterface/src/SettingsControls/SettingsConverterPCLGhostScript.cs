/*
 * Edits the GhostPCL settings: the folder, an optional job header file, optional page header
 * bytes, and a list of from/to replacement pairs shown one row per pair. The replacements list is
 * a working copy. LoadSettings fills it from Core.Settings and builds the rows. Add and remove
 * first read the rows back into the list, change the list, then rebuild every row. SaveSettings
 * writes the fields and rebuilds the list from the rows. Edits to the fixed fields, and add or
 * remove, raise UpdatedSettings with this control as sender.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsConverterPCLGhostScript : UserControl
    {
        /// <summary>
        /// Each pair is (from, to). After populateReplacements, an item's index equals its table
        /// row and its entry's Ordinal.
        /// </summary>
        private List<(string, string)> replacements;

        public event EventHandler UpdatedSettings;

        public SettingsConverterPCLGhostScript()
        {
            InitializeComponent();

            replacements = new List<(string, string)>();
            // Only these fields and add/remove raise UpdatedSettings; the replacement rows are not
            // subscribed to here.
            txtGhostPCLFolder.TextChanged += FireUpdatedSettings;
            chkJobHeader.CheckedChanged += FireUpdatedSettings;
            txtJobHeaderFile.TextChanged += FireUpdatedSettings;
            chkPageHeader.CheckedChanged += FireUpdatedSettings;
            htxtPageHeader.TextChanged += FireUpdatedSettings;

        }
        public void LoadSettings()
        {
            txtGhostPCLFolder.Text = Core.Settings.ConverterGhostPCLDirectory;
            // Setting Checked fires CheckedChanged, so the designer handlers also enable or
            // disable the related input to match the loaded value.
            chkJobHeader.Checked = Core.Settings.PCLInsertJobHeader;
            txtJobHeaderFile.Text = Core.Settings.PCLJobHeaderFile;
            chkPageHeader.Checked = Core.Settings.PCLInsertPageHeader;
            htxtPageHeader.Bytes = Core.Settings.PCLPageHeader;

            replacements.Clear();
            replacements.AddRange(Core.Settings.PCLStringReplace);
            populateReplacements();
        }
        public void SaveSettings()
        {
            Core.Settings.ConverterGhostPCLDirectory = txtGhostPCLFolder.Text;
            Core.Settings.PCLInsertJobHeader = chkJobHeader.Checked;
            Core.Settings.PCLJobHeaderFile = txtJobHeaderFile.Text;
            Core.Settings.PCLInsertPageHeader = chkPageHeader.Checked;
            Core.Settings.PCLPageHeader = htxtPageHeader.Bytes;

            replacements.Clear();
            // The rows go into Controls in list order, so index i reads row i. The type check
            // skips any other control.
            for (int i = 0; i < tlpReplacements.RowCount; i++)
            {
                if(tlpReplacements.Controls[i] is SettingsConverterPCLHexReplaceEntry)
                {
                    SettingsConverterPCLHexReplaceEntry entry = (SettingsConverterPCLHexReplaceEntry)tlpReplacements.Controls[i];
                    replacements.Add((entry.ReplaceFrom, entry.ReplaceTo));
                }
            }
            Core.Settings.PCLStringReplace = replacements;
        }

        /// <summary>
        /// The table is hidden and its layout suspended while rows are replaced, so it lays out
        /// once. RowCount follows the list, which can be zero.
        /// </summary>
        private void populateReplacements()
        {
            tlpReplacements.Visible = false;
            tlpReplacements.Controls.Clear();
            tlpReplacements.SuspendLayout();
            tlpReplacements.RowCount = replacements.Count;
            for (int i = 0; i < replacements.Count; i++)
            {
                SettingsConverterPCLHexReplaceEntry entry = new SettingsConverterPCLHexReplaceEntry();
                entry.Anchor = AnchorStyles.Top | AnchorStyles.Left| AnchorStyles.Right;
                entry.ReplaceFrom = replacements[i].Item1;
                entry.ReplaceTo = replacements[i].Item2;
                // ReplaceEntry_RemoveClicked uses Ordinal to know which pair to drop.
                entry.Ordinal = i;
                entry.RemoveClicked += ReplaceEntry_RemoveClicked;

                tlpReplacements.Controls.Add(entry, 0, i);
            }
            tlpReplacements.ResumeLayout();
            tlpReplacements.Visible = true;
        }

        private void FireUpdatedSettings(object sender, EventArgs e)
        {
            UpdatedSettings?.Invoke(this, e);
        }

        /// <summary>
        /// For example, with three rows, removing Ordinal 1 reads the rows, drops pair 1 and
        /// rebuilds two rows; since 1 ≤ 1, the focus goes to the new row 1, which was the old third
        /// row. Removing Ordinal 2 focuses row 1, the new last row. Removing the only row leaves
        /// nothing to focus.
        /// </summary>
        public void ReplaceEntry_RemoveClicked(object sender, System.EventArgs e)
        {
            int index = (sender as SettingsConverterPCLHexReplaceEntry).Ordinal;

            // Reading first keeps unsaved edits in the other rows through the rebuild.
            readReplacements();
            replacements.RemoveAt(index);
            populateReplacements();

            //Focus is lost after list is reordered, find a new control to focus on
            if (index <= tlpReplacements.RowCount -1)
            {
                this.ActiveControl = this.tlpReplacements.Controls[index];
                tlpReplacements.Controls[index].Focus();
            }
            else if (tlpReplacements.RowCount > 0)
            {
                this.ActiveControl = this.tlpReplacements.Controls[tlpReplacements.RowCount - 1];
                tlpReplacements.Controls[tlpReplacements.RowCount - 1].Focus();
            }
            
            // The row is passed as sender, but FireUpdatedSettings always raises the event with
            // this control.
            FireUpdatedSettings(sender, e);
            
        }
        private void readReplacements()
        {
            // Rows hold the current edits; they are in list order.
            replacements.Clear();
            foreach (Control control in tlpReplacements.Controls)
            {
                if (control is SettingsConverterPCLHexReplaceEntry entry)
                {
                    replacements.Add((entry.ReplaceFrom, entry.ReplaceTo));
                }
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            readReplacements();
            // Adds an empty pair as the new last row, which then gets the focus.
            replacements.Add(("", ""));
            populateReplacements();
            this.ActiveControl = this.tlpReplacements.Controls[tlpReplacements.RowCount - 1];
            tlpReplacements.Controls[tlpReplacements.RowCount - 1].Focus();
            FireUpdatedSettings(sender, e);
        }

        private void btnFolderBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens at the saved folder, not at the text box's current text.
            fbdGhostPCLFolderBrowse.SelectedPath = Core.Settings.ConverterGhostPCLDirectory;
            if(fbdGhostPCLFolderBrowse.ShowDialog() == DialogResult.OK)
            {
                txtGhostPCLFolder.Text = fbdGhostPCLFolderBrowse.SelectedPath;
            }

        }

        private void btnFontBrowse_Click(object sender, EventArgs e)
        {
            // Like the folder dialog, this starts from the saved file name, not the text box.
            ofdPCLFontBrowse.FileName = Core.Settings.PCLJobHeaderFile;
            if(ofdPCLFontBrowse.ShowDialog() == DialogResult.OK)
            {
                txtJobHeaderFile.Text = ofdPCLFontBrowse.FileName;
            }
        }

        private void chkJobHeader_CheckedChanged(object sender, EventArgs e)
        {
            txtJobHeaderFile.Enabled = chkJobHeader.Checked;
        }

        private void chkPageHeader_CheckedChanged(object sender, EventArgs e)
        {
            htxtPageHeader.Enabled = chkPageHeader.Checked;
        }
    }
}
