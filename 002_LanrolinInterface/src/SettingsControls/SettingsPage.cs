using System;
using System.ServiceProcess;
using System.Windows.Forms;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// Small shared steps of the plain settings pages: change wiring, enum combos and number boxes
    /// that take any stored value without throwing.
    /// </summary>
    internal static class SettingsPage
    {
        /// <summary>
        /// Attaches handler to the change event of every editable control under parent (text
        /// boxes, check boxes, number boxes and combos). Read-only text boxes only display values
        /// and are left out; hosted sub-pages raise their own events.
        /// </summary>
        public static void WireChanges(Control parent, EventHandler handler)
        {
            foreach (Control c in parent.Controls)
            {
                switch (c)
                {
                    case TextBox t when !t.ReadOnly:
                        t.TextChanged += handler;
                        break;
                    case CheckBox k:
                        k.CheckedChanged += handler;
                        break;
                    case RadioButton r:
                        r.CheckedChanged += handler;
                        break;
                    case NumericUpDown n:
                        n.ValueChanged += handler;
                        break;
                    case ComboBox b:
                        b.SelectedIndexChanged += handler;
                        break;
                    case UserControl _:
                        break;
                    default:
                        WireChanges(c, handler);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the combo with the names of the enum's members, so the name is what shows and
        /// what is parsed back.
        /// </summary>
        public static void FillEnum(ComboBox combo, Type enumType)
        {
            combo.Items.Clear();
            combo.Items.AddRange(Enum.GetNames(enumType));
        }

        /// <summary>
        /// Selects the member's name; a stored number that names no member selects the first
        /// entry, so the page still saves a defined value.
        /// </summary>
        public static void SelectEnum(ComboBox combo, Enum value)
        {
            int index = combo.Items.IndexOf(Enum.GetName(value.GetType(), value) ?? string.Empty);
            combo.SelectedIndex = index >= 0 ? index : (combo.Items.Count > 0 ? 0 : -1);
        }

        public static T GetEnum<T>(ComboBox combo) where T : struct
        {
            return (T)Enum.Parse(typeof(T), (string)combo.SelectedItem);
        }

        /// <summary>
        /// Sets the value, clamped to the control's range, so a stored value outside it shows as
        /// the nearest bound instead of throwing.
        /// </summary>
        public static void SetValue(NumericUpDown number, decimal value)
        {
            number.Value = Math.Min(number.Maximum, Math.Max(number.Minimum, value));
        }

        /// <summary>
        /// Images of the install button: 0 = install, 1 = uninstall.
        /// </summary>
        public static void FillInstallImages(ImageList images)
        {
            images.Images.Add("Save16.png", Properties.Resources.Save16);
            images.Images.Add("SaveError16.png", Properties.Resources.SaveError16);
        }

        /// <summary>
        /// Shows the service's state. Status throws when the service is not installed, which reads
        /// as "Uninstalled". The install button's image index doubles as the installed flag: 1
        /// installed, 0 not.
        /// </summary>
        public static void UpdateStatus(ServiceController service, TextBox status, Button install)
        {
            try
            {
                service.Refresh();
                status.Text = service.Status.ToString();
                install.ImageIndex = 1;
            }
            catch (Exception)
            {
                status.Text = "Uninstalled";
                install.ImageIndex = 0;
            }
        }

        /// <summary>
        /// Installs and starts the service from exeName in the Lanrolin folder, or removes it when
        /// the install button shows it installed.
        /// </summary>
        public static void InstallOrUninstall(Control owner, ServiceController service, string serviceName, string displayName, string exeName, TextBox status, Button install)
        {
            try
            {
                if (install.ImageIndex == 0)
                {
                    Core.ServiceHelper.InstallAndStart(serviceName, displayName, System.IO.Path.Combine(Core.Settings.LanrolinDirectory, exeName));
                }
                else
                {
                    Core.ServiceHelper.Uninstall(serviceName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, ex.Message + "\n\nAre you running as an Administrator?", displayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            UpdateStatus(service, status, install);
        }

        /// <summary>
        /// Starts or stops the service; both return without waiting for the new state.
        /// </summary>
        public static void StartOrStop(Control owner, ServiceController service, string serviceName, bool start, TextBox status, Button install)
        {
            try
            {
                if (start)
                {
                    service.Start();
                }
                else
                {
                    service.Stop();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, ex.Message + "\n\nAre you running as an Administrator?", serviceName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            UpdateStatus(service, status, install);
        }
    }
}
