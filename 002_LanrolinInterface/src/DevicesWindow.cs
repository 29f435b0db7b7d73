using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface
{
    /// <summary>
    /// Edits the ports of the outgoing printing devices (Settings.Devices). A printer may be
    /// printed to only when its port is among the first ports of this list, as many as the licence
    /// allows.
    /// </summary>
    public partial class DevicesWindow : Form
    {
        public DevicesWindow()
        {
            InitializeComponent();
        }

        private void DevicesWindow_Load(object sender, EventArgs e)
        {
            int licensed = Statics.CurrentLicense.Devices;
            lblLicensed.Text = "Licensed ports: " + (licensed == int.MaxValue ? "unlimited" : licensed.ToString())
                + ". Printing goes only to the ports at the top of the list, as many as are licensed.";
            lstDevices.Items.Clear();
            foreach (string device in Core.Settings.Devices) lstDevices.Items.Add(device);
            ToggleButtons();
        }

        private void ToggleButtons()
        {
            int i = lstDevices.SelectedIndex;
            btnRemove.Enabled = i >= 0;
            btnUp.Enabled = i > 0;
            btnDown.Enabled = i >= 0 && i < lstDevices.Items.Count - 1;
            btnAdd.Enabled = txtDevice.Text.Trim() != string.Empty;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // A port is listed once; port names are not case sensitive.
            string device = txtDevice.Text.Trim();
            if (device == string.Empty) return;
            if (!lstDevices.Items.Cast<string>().Contains(device, StringComparer.OrdinalIgnoreCase))
                lstDevices.Items.Add(device);
            txtDevice.Clear();
            ToggleButtons();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstDevices.SelectedIndex >= 0) lstDevices.Items.RemoveAt(lstDevices.SelectedIndex);
            ToggleButtons();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveSelected(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveSelected(1);
        }

        /// <summary>
        /// Moves the selected port by offset places; the order decides which ports are licensed.
        /// </summary>
        private void MoveSelected(int offset)
        {
            int i = lstDevices.SelectedIndex;
            if (i < 0 || i + offset < 0 || i + offset >= lstDevices.Items.Count) return;
            object item = lstDevices.Items[i];
            lstDevices.Items.RemoveAt(i);
            lstDevices.Items.Insert(i + offset, item);
            lstDevices.SelectedIndex = i + offset;
        }

        private void lstDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToggleButtons();
        }

        private void txtDevice_TextChanged(object sender, EventArgs e)
        {
            ToggleButtons();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Core.Settings.Devices = lstDevices.Items.Cast<string>().ToList();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
