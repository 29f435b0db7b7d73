/*
 * Edits the remote storage container list in a grid and replaces the whole stored list on save.
 * The protocol column offers the names of RemoteProtocol, so loading writes Protocol.ToString()
 * and saving parses that name back. WireChanges only handles text, check, radio, number and combo
 * controls, so the grid's own cell and delete events raise SettingsChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// The remote storage containers, one grid row each: name, protocol and the protocol's
    /// options string.
    /// </summary>
    public partial class SettingsRemoteStorage : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsRemoteStorage()
        {
            InitializeComponent();

            // These names have to be in the combo column before LoadSettings adds rows, because
            // each loaded protocol string must match one of these items.
            dgvcProtocol.Items.AddRange(Enum.GetNames(typeof(Settings.RemoteStorageContainer.RemoteProtocol)));
            dgvContainers.CellValueChanged += (s, e) => FireSettingsChanged(s, e);
            dgvContainers.UserDeletedRow += (s, e) => FireSettingsChanged(s, e);
        }

        public void LoadSettings()
        {
            dgvContainers.Rows.Clear();
            foreach (Settings.RemoteStorageContainer container in Settings.RemoteStorageContainers)
            {
                dgvContainers.Rows.Add(container.Name, container.Protocol.ToString(), container.Options);
            }
        }

        /// <summary>
        /// Rows without a name are dropped; a row without a protocol gets the first one.
        /// </summary>
        public void SaveSettings()
        {
            List<Settings.RemoteStorageContainer> containers = new List<Settings.RemoteStorageContainer>();
            foreach (DataGridViewRow row in dgvContainers.Rows)
            {
                string name = row.Cells[dgvcName.Index].Value as string;
                // This skips the grid's blank entry row. It also drops a row whose name is empty
                // or only spaces, even if its protocol and options are filled in.
                if (row.IsNewRow || string.IsNullOrWhiteSpace(name))
                {
                    continue;
                }
                // An empty protocol cell saves as the enum's zero value. Any other text goes
                // through Enum.Parse, which accepts the names the column offers.
                string protocol = row.Cells[dgvcProtocol.Index].Value as string;
                containers.Add(new Settings.RemoteStorageContainer
                {
                    Name = name,
                    Protocol = string.IsNullOrEmpty(protocol) ? default : (Settings.RemoteStorageContainer.RemoteProtocol)Enum.Parse(typeof(Settings.RemoteStorageContainer.RemoteProtocol), protocol),
                    Options = row.Cells[dgvcOptions.Index].Value as string ?? string.Empty
                });
            }
            // The stored list is replaced as a whole, so deleted rows disappear and the saved
            // order follows the grid's row order.
            Settings.RemoteStorageContainers = containers;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
