/*
 * Lets the user choose the PCL converter from a drop-down of the PCLConverter enum's names, and
 * hosts one settings panel per converter, showing only the panel that matches the choice.
 * LoadSettings and SaveSettings move Settings.ConverterPCL through the combo by enum name, then
 * pass the call on to both panels whether or not they are visible. A change in the combo or in
 * either panel raises SettingsChanged for the owner.
 */
using static Lanrolin.Core.Converter;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsConverterPCL : UserControl
    {
        /// <summary>
        /// Both panels are filled into pnlSubForms on top of each other, so their Visible flags
        /// alone decide which one shows.
        /// </summary>
        private readonly SettingsConverterPCLVeryDoc settingsConverterPCLVeryDoc;
        private readonly SettingsConverterPCLGhostScript settingsConverterPCLGhostScript;

        public event EventHandler SettingsChanged;

        public SettingsConverterPCL()
        {
            InitializeComponent();
            settingsConverterPCLVeryDoc = new SettingsConverterPCLVeryDoc();
            settingsConverterPCLGhostScript = new SettingsConverterPCLGhostScript();

            // Because Dock is Fill, the layout overrides the Location and Size set below.
            settingsConverterPCLVeryDoc.Dock = DockStyle.Fill;
            settingsConverterPCLVeryDoc.Location = new System.Drawing.Point(0, 308);
            settingsConverterPCLVeryDoc.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            settingsConverterPCLVeryDoc.Name = "settingsConverterPCLVeryDoc";
            settingsConverterPCLVeryDoc.Size = new System.Drawing.Size(611, 96);
            settingsConverterPCLVeryDoc.TabIndex = 3;
            settingsConverterPCLVeryDoc.UpdatedSettings += settingsConverterPCLVeryDoc_UpdatedSettings;

            settingsConverterPCLGhostScript.Dock = DockStyle.Fill;
            settingsConverterPCLGhostScript.Location = new System.Drawing.Point(0, 308);
            settingsConverterPCLGhostScript.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            settingsConverterPCLGhostScript.Name = "settingsConverterPCLVeryDoc";
            settingsConverterPCLGhostScript.Size = new System.Drawing.Size(611, 96);
            settingsConverterPCLGhostScript.TabIndex = 3;
            settingsConverterPCLGhostScript.UpdatedSettings += settingsConverterPCLGhostScript_UpdatedSettings;




            pnlSubForms.Controls.Add(settingsConverterPCLVeryDoc);
            pnlSubForms.Controls.Add(settingsConverterPCLGhostScript);

            cmbConverter.Items.Clear();
            BindingList<string> pclConverters = new BindingList<string>();
            // Enum.GetValues returns the members in order of their underlying values, so the list
            // follows that order.
            foreach (PCLConverter pc in Enum.GetValues(typeof(PCLConverter)))
            {
                pclConverters.Add(Enum.GetName(typeof(PCLConverter), pc));
            }
            // Binding a list of plain strings with empty members makes SelectedValue the name
            // string itself, which SaveSettings and ShowConverterControl parse back into the enum.
            cmbConverter.DataSource = pclConverters;
            cmbConverter.ValueMember = "";
            cmbConverter.DisplayMember = "";

            // This is wired after the DataSource is set, so the first item picked by the binding
            // does not raise SettingsChanged.
            cmbConverter.SelectedIndexChanged += FireSettingsChanged;
            settingsConverterPCLVeryDoc.UpdatedSettings += FireSettingsChanged;
            settingsConverterPCLGhostScript.UpdatedSettings += FireSettingsChanged;
        }
        public void LoadSettings()
        {
            // The saved value is found by its name. If the name is missing, IndexOf gives -1 and
            // nothing is selected.
            cmbConverter.SelectedIndex = cmbConverter.Items.IndexOf(Enum.GetName(typeof(PCLConverter), Settings.ConverterPCL));
            settingsConverterPCLVeryDoc.LoadSettings();
            settingsConverterPCLGhostScript.LoadSettings();
        }
        public void SaveSettings()
        {
            Settings.ConverterPCL = (PCLConverter)Enum.Parse(typeof(PCLConverter), (string)cmbConverter.SelectedValue);
            settingsConverterPCLVeryDoc.SaveSettings();
            settingsConverterPCLGhostScript.SaveSettings();
        }
        /// <summary>
        /// If the choice is VeryPDFCommandLine, only the VeryDoc panel shows. If it is GhostScript,
        /// only the GhostScript panel shows. Any other member hides both.
        /// </summary>
        private void ShowConverterControl()
        {
            PCLConverter conv = (PCLConverter)Enum.Parse(typeof(PCLConverter), (string)cmbConverter.SelectedValue); 
            settingsConverterPCLVeryDoc.Visible = conv == PCLConverter.VeryPDFCommandLine;
            settingsConverterPCLGhostScript.Visible = conv == PCLConverter.GhostScript;
        }

        /// <summary>
        /// This passes on the sender it was given, such as the combo or a panel, not this control.
        /// </summary>
        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }

        private void cmbConverter_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowConverterControl();
        }

        private void settingsConverterPCLVeryDoc_UpdatedSettings(object sender, EventArgs e)
        {

        }
        private void settingsConverterPCLGhostScript_UpdatedSettings(object sender, EventArgs e)
        {

        }
    }
}
