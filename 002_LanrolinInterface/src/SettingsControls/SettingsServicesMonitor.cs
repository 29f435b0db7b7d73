/*
 * A settings panel that edits how often and what the monitor service watches, lists the local
 * print queues with a checkbox each, and installs, starts, stops and uninstalls the Windows
 * service "Lanrolin.Monitor" through the scMonitor ServiceController. LoadSettings copies
 * Core.Settings into the controls and rebuilds the printer grid, and SaveSettings writes them
 * back. Edits raise SettingsChanged, and the assignments in LoadSettings can raise it too.
 * UpdateStatus reads the service state and sets the install button's image index to 0 or 1, and
 * BtnInstall_Click treats that index as the record of whether the service is installed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows.Forms;

namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsServicesMonitor : UserControl
    {
        /// <summary>
        /// False when the print queues could not be listed, so SaveSettings keeps Monitored.
        /// </summary>
        private bool printersListed = true;

        public SettingsServicesMonitor()
        {
            InitializeComponent();

            // Handlers are attached after InitializeComponent, so the designer's initial values
            // (such as the period amount of 1) raise no SettingsChanged.
            nudPeriodAmount.ValueChanged += FireSettingsChanged;
            cmbPeriodType.SelectedIndexChanged += FireSettingsChanged;
            dgvPrinters.CellValueChanged += FireSettingsChanged;
            chkProcessor.CheckedChanged += FireSettingsChanged;
            chkCollector.CheckedChanged += FireSettingsChanged;
            chkUploader.CheckedChanged += FireSettingsChanged;
            chkiTaxer.CheckedChanged += FireSettingsChanged;

            // The status is re-read each time the control becomes visible, because the service may
            // have changed state while the control was hidden.
            VisibleChanged += (sender, e) =>
            {
                if (Visible)
                {
                    UpdateStatus();
                }
            };
        }

        public void LoadSettings()
        {
            UpdateStatus();

            // The stored amount must lie within the spin box's default range of 0 to 100, or this
            // assignment throws.
            nudPeriodAmount.Value = Core.Settings.ServicesMonitorPeriodAmount;
            // IndexOf returns -1 when the saved type is not one of Minutes, Hours, Days or Weeks,
            // which leaves nothing selected; SaveSettings then keeps the stored type unchanged.
            cmbPeriodType.SelectedIndex = cmbPeriodType.Items.IndexOf(Core.Settings.ServicesMonitorPeriodType);
            chkCollector.Checked = Core.Settings.ServicesMonitorCollector;
            chkProcessor.Checked = Core.Settings.ServicesMonitorProcessor;
            chkUploader.Checked = Core.Settings.ServicesMonitorUploader;
            chkiTaxer.Checked = Core.Settings.ServicesMonitoriTaxer;

            // The grid is cleared first so that calling LoadSettings again does not list the same
            // printers twice.
            dgvPrinters.Rows.Clear();

            try
            {
                AddLocalPrinters();
                printersListed = true;
            }
            catch (System.IO.FileNotFoundException)
            {
                // System.Printing (WPF's print queues) is not on this system: no printer rows,
                // and the saved list is left as it is.
                printersListed = false;
            }
            catch (Exception)
            {
                MessageBox.Show("Error loading Printers. Check if Print Spooler Service is running before continuing");
            }
        }

        /// <summary>
        /// Kept apart because the runtime loads System.Printing when it compiles this method, so a
        /// missing assembly fails the call here, where LoadSettings catches it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddLocalPrinters()
        {
            EnumeratedPrintQueueTypes[] enumerationFlags = { EnumeratedPrintQueueTypes.Local };
            LocalPrintServer localPrintServer = new LocalPrintServer();
            PrintQueueCollection queueList = localPrintServer.GetPrintQueues(enumerationFlags);

            foreach (PrintQueue printer in queueList)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(dgvPrinters);
                // The match ignores case, so a saved "Office" ticks a queue named "OFFICE".
                row.Cells[0].Value = (Core.Settings.Monitored.Contains(printer.Name, StringComparer.OrdinalIgnoreCase));
                row.Cells[1].Value = printer.Name;
                dgvPrinters.Rows.Add(row);
            }
        }

        public void SaveSettings()
        {
            Core.Settings.ServicesMonitorPeriodAmount = (int)nudPeriodAmount.Value;
            if (cmbPeriodType.SelectedIndex >= 0)
                Core.Settings.ServicesMonitorPeriodType = cmbPeriodType.Items[cmbPeriodType.SelectedIndex].ToString();
            Core.Settings.ServicesMonitorProcessor = chkProcessor.Checked;
            Core.Settings.ServicesMonitorCollector = chkCollector.Checked;
            Core.Settings.ServicesMonitorUploader = chkUploader.Checked;
            Core.Settings.ServicesMonitoriTaxer = chkiTaxer.Checked;

            // When the queues could not be listed, the grid is empty, and going on would replace
            // Monitored with an empty list; returning keeps the saved one.
            if (!printersListed)
            {
                return;
            }
            List<string> monitorList = new List<string>();
            foreach (DataGridViewRow row in dgvPrinters.Rows)
            {
                // The cast works because AddLocalPrinters puts a bool in every Monitor cell, and
                // the grid's users cannot add rows.
                if ((bool)row.Cells["dgvcMonitor"].Value)
                    monitorList.Add((string)row.Cells["dgvcPrinter"].Value);
            }
            // The list is replaced as a whole, so names of printers that are not listed now are
            // dropped from it.
            Core.Settings.Monitored = monitorList;
        }

        #region Settings Changed

        public event EventHandler SettingsChanged;

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }

        #endregion Settings Changed

        #region Service Handling

        private void InstallService()
        {
            try
            {
                // The saved setting is checked, not the spin box, so a value the user has not
                // saved yet is not seen here.
                if (Core.Settings.ServicesMonitorPeriodAmount == 0)
                    throw new Exception("Period Amount cannot be 0!");
                // The path is joined without a separator, so LanrolinDirectory must end with one.
                Core.ServiceHelper.InstallAndStart("Lanrolin.Monitor", "Lanrolin Monitor", Core.Settings.LanrolinDirectory + @"Lanrolin.Monitor.Exe");
                UpdateStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error Installing Monitor Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Console.WriteLine(ex.Message);
            }
        }


        private void UnInstallService()
        {
            try
            {
                Core.ServiceHelper.Uninstall("Lanrolin.Monitor");
                UpdateStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error UnInstalling Monitor Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Console.WriteLine(ex.Message);
            }
        }

        #endregion

        private void UpdateStatus()
        {
            try
            {
                scMonitor.Refresh();
                // Status throws when no service of that name is installed, which sends control to
                // the catch. Index 1 therefore means installed, and index 0 means not installed.
                txtStatus.Text = scMonitor.Status.ToString();
                btnInstall.ImageIndex = 1;
            }
            catch (Exception)
            {
                txtStatus.Text = "Uninstalled";
                btnInstall.ImageIndex = 0;
            }
        }

        private void BtnInstall_Click(object sender, EventArgs e)
        {
            try
            {
                // Index 0 installs and index 1 uninstalls. Both methods catch their own errors and
                // show a specific message.
                switch (btnInstall.ImageIndex)
                {
                    case 0:
                        InstallService();
                        break;
                    case 1:
                        UnInstallService();
                        break;
                }
                UpdateStatus();
            }
            catch
            {
                MessageBox.Show("Error. Are you running as an Administrator?");
            }

        }

        private void BtnPlay_Click(object sender, EventArgs e)
        {
            try
            {
                // Start and Stop throw when the service cannot make the change, for example when
                // it is already in that state, and that also ends in the administrator message.
                scMonitor.Start();
                UpdateStatus();
            }
            catch
            {
                MessageBox.Show("Error. Are you running as an Administrator?");
            }
        }

        private void BtnStop_Click(object sender, EventArgs e)
        {
            try
            {
                scMonitor.Stop();
                UpdateStatus();
            }
            catch
            {
                MessageBox.Show("Error. Are you running as an Administrator?");
            }
        }

        private void txtStatus_MouseEnter(object sender, EventArgs e)
        {
            // Hovering over the box re-reads the status, so the text stays current without a
            // timer.
            UpdateStatus();
        }
    }
}
