/*
 * Runs a tree-driven settings dialog: a TreeView on the left picks which settings page is visible,
 * and every page sits docked and stacked in the right panel of a split container. On Load every
 * page loads its values. The Templates branch gets one child node per template from the templates
 * page's binding source, and the saved window geometry is restored. Page change events set a
 * shared dirty flag that adds an asterisk to the title; OK and Apply save every page, clear the
 * flag and raise UpdatedSettings, while Cancel asks before leaving unsaved changes. Template nodes
 * and the binding source position follow each other in both directions, so a template's tree index
 * and list index must stay equal.
 */
using System;
using System.Windows.Forms;

namespace Lanrolin.Interface
{
    /// <summary>
    /// Each page is paired with a tree node only by the node's Name string, matched in
    /// tvSelect_AfterSelect. Renaming a node in InitializeComponent without changing that method
    /// leaves its page unreachable.
    /// </summary>
    public class SettingsWindow : Form
    {
        /// <summary>
        /// Dirty flag: set by Controls_SettingsChanged, cleared by FireUpdatedSettings and twice in
        /// SettingsWindow_Load, and read only by btnCancel_Click to decide whether to prompt. Each
        /// time it changes, Text switches between the plain title and the one with a trailing
        /// asterisk.
        /// </summary>
        private bool bChanged = false;

        // create controls
        private readonly SettingsControls.SettingsGeneral settingsGeneral;

        /// <summary>
        /// Settings pages are created in the constructor, not in InitializeComponent, and added to
        /// spltTreeProperties.Panel2. All start hidden, and tvSelect_AfterSelect leaves at most one
        /// of them visible at a time.
        /// </summary>
        private readonly SettingsControls.SettingsProxy settingsProxy;
        private readonly SettingsControls.SettingsSignature settingsSignature;
        private readonly SettingsControls.SettingsArchive settingsArchive;
        private readonly SettingsControls.SettingsMail settingsMail;
        private readonly SettingsControls.SettingsFax settingsFax;
        private readonly SettingsControls.SettingsPOD settingsPOD;
        private readonly SettingsControls.SettingsDocCycle settingsDocCycle;
        private readonly SettingsControls.SettingsDocServer settingsDocServer;
        private readonly SettingsControls.SettingsTemplates settingsTemplates;
        private readonly SettingsControls.SettingsTemplate settingsTemplate;
        private readonly SettingsControls.SettingsSignPad settingsSignPad;
        private readonly SettingsControls.SettingsConverters settingsConverters;
        private readonly SettingsControls.SettingsConverterPCL settingsConverterPCL;
        private readonly SettingsControls.SettingsConverterPS settingsConverterPS;
        private readonly SettingsControls.SettingsConverterXML settingsConverterXML;
        private readonly SettingsControls.SettingsConverterCSV settingsConverterCSV;
        private readonly SettingsControls.SettingsConverterTXT settingsConverterTXT;
        private readonly SettingsControls.SettingsServicesMonitor settingsServicesMonitor;
        private readonly SettingsControls.SettingsServicesCollector settingsServicesCollector;
        private readonly SettingsControls.SettingsServicesProcessor settingsServicesProcessor;
        private readonly SettingsControls.SettingsServicesUploader settingsServicesUploader;
        private readonly SettingsControls.SettingsiTax settingsiTax;
        private readonly SettingsControls.SettingsRemoteStorage settingsRemoteStorage;

        /// <summary>
        /// Stays null in the shown code; Dispose checks for null before disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel pnlControls;
        private Button btnCancel;
        private Button btnOK;
        private Button btnApply;
        private SplitContainer spltTreeProperties;
        /// <summary>
        /// Navigation tree. Its nodes' Name values, such as tvnGeneral or tvnTemplates, are the
        /// keys looked up by tvSelect_AfterSelect, FillTree and settingsTemplates_TemplateSelected.
        /// </summary>
        private TreeView tvSelect;
        private Button btnHelp;

        ///<summary>
        /// Indicates that settings have been updated and clients should update themselves.
        ///</summary>
        public event EventHandler UpdatedSettings;

        /// <summary>
        /// InitializeComponent must run first, because it creates spltTreeProperties and tvSelect,
        /// which the page setup below adds to and configures. Each page is then docked to fill
        /// Panel2, hidden, and in most cases hooked to Controls_SettingsChanged so its edits mark
        /// the window dirty.
        /// </summary>
        public SettingsWindow()
        {
            InitializeComponent();

            this.settingsTemplate = new SettingsControls.SettingsTemplate();
            this.settingsTemplates = new SettingsControls.SettingsTemplates();
            this.settingsMail = new SettingsControls.SettingsMail();
            this.settingsFax = new SettingsControls.SettingsFax();
            this.settingsPOD = new SettingsControls.SettingsPOD();
            this.settingsDocCycle = new SettingsControls.SettingsDocCycle();
            this.settingsDocServer = new SettingsControls.SettingsDocServer();
            this.settingsArchive = new SettingsControls.SettingsArchive();
            this.settingsSignature = new SettingsControls.SettingsSignature();
            this.settingsProxy = new SettingsControls.SettingsProxy();
            this.settingsGeneral = new SettingsControls.SettingsGeneral();
            this.settingsSignPad = new SettingsControls.SettingsSignPad();
            this.settingsConverters = new SettingsControls.SettingsConverters();
            this.settingsConverterPCL = new SettingsControls.SettingsConverterPCL();
            this.settingsConverterPS = new SettingsControls.SettingsConverterPS();
            this.settingsConverterXML = new SettingsControls.SettingsConverterXML();
            this.settingsConverterCSV = new SettingsControls.SettingsConverterCSV();
            this.settingsConverterTXT = new SettingsControls.SettingsConverterTXT();
            this.settingsServicesMonitor = new SettingsControls.SettingsServicesMonitor();
            this.settingsServicesCollector = new SettingsControls.SettingsServicesCollector();
            this.settingsServicesProcessor = new SettingsControls.SettingsServicesProcessor();
            this.settingsServicesUploader = new SettingsControls.SettingsServicesUploader();
            this.settingsiTax = new SettingsControls.SettingsiTax();
            this.settingsRemoteStorage = new SettingsControls.SettingsRemoteStorage();

            //
            //settingsTemplate
            //
            this.settingsTemplate.Dock = DockStyle.Fill;
            // Location and Size are superseded by DockStyle.Fill once the page sits in Panel2, so
            // the page always takes the panel's full area.
            this.settingsTemplate.Location = new System.Drawing.Point(0, 0);
            this.settingsTemplate.Margin = new Padding(3, 2, 3, 2);
            this.settingsTemplate.Name = "settingsTemplate";
            this.settingsTemplate.Size = new System.Drawing.Size(824, 602);
            this.settingsTemplate.TabIndex = 6;
            this.settingsTemplate.Visible = false;
            //
            //settingsTemplates
            //
            this.settingsTemplates.Dock = DockStyle.Fill;
            this.settingsTemplates.Location = new System.Drawing.Point(0, 0);
            this.settingsTemplates.Margin = new Padding(3, 2, 3, 2);
            this.settingsTemplates.Name = "settingsTemplates";
            this.settingsTemplates.Size = new System.Drawing.Size(824, 602);
            this.settingsTemplates.TabIndex = 5;
            this.settingsTemplates.Visible = false;
            this.settingsTemplates.SettingsChanged += Controls_SettingsChanged;
            // When the templates page reports a selection, the tree is rebuilt and the selection
            // moves to the template that page made current; see
            // settingsTemplates_TemplateSelected.
            this.settingsTemplates.TemplateSelected += new System.EventHandler(this.settingsTemplates_TemplateSelected);
            // Adding, removing or moving a template (a reset) renumbers the template nodes.
            this.settingsTemplates.templateBindingSource.ListChanged += (s, e) =>
            {
                // Only these structural change types rebuild the tree. Other types, such as
                // ItemChanged when a template's fields are edited, leave the existing nodes and
                // their ID text unchanged.
                if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded || e.ListChangedType == System.ComponentModel.ListChangedType.ItemDeleted ||
                    e.ListChangedType == System.ComponentModel.ListChangedType.Reset)
                {
                    // After the rebuild, node N again stands for list item N, which the position
                    // mapping in tvSelect_AfterSelect depends on.
                    FillTree();
                }
            };
            //
            //settingsMail
            //
            this.settingsMail.Dock = DockStyle.Fill;
            this.settingsMail.Location = new System.Drawing.Point(0, 0);
            this.settingsMail.Margin = new Padding(3, 2, 3, 2);
            this.settingsMail.Name = "settingsMail";
            this.settingsMail.Size = new System.Drawing.Size(824, 602);
            this.settingsMail.TabIndex = 4;
            this.settingsMail.Visible = false;
            this.settingsMail.SettingsChanged += Controls_SettingsChanged;
            //
            //settingsFax
            //
            this.settingsFax.Dock = DockStyle.Fill;
            this.settingsFax.Location = new System.Drawing.Point(0, 0);
            this.settingsFax.Margin = new Padding(3, 2, 3, 2);
            this.settingsFax.Name = "settingsFax";
            this.settingsFax.Size = new System.Drawing.Size(824, 602);
            this.settingsFax.TabIndex = 3;
            this.settingsFax.Visible = false;
            this.settingsFax.SettingsChanged += Controls_SettingsChanged;
            //settingsArchive
            //
            this.settingsArchive.Dock = DockStyle.Fill;
            this.settingsArchive.Location = new System.Drawing.Point(0, 0);
            this.settingsArchive.Margin = new Padding(3, 2, 3, 2);
            this.settingsArchive.Name = "settingsArchive";
            this.settingsArchive.Size = new System.Drawing.Size(824, 602);
            this.settingsArchive.TabIndex = 2;
            this.settingsArchive.Visible = false;
            this.settingsArchive.SettingsChanged += Controls_SettingsChanged;
            //
            // settingsPOD
            //
            this.settingsPOD.Dock = DockStyle.Fill;
            this.settingsPOD.Location = new System.Drawing.Point(0, 0);
            this.settingsPOD.Margin = new Padding(3, 2, 3, 2);
            this.settingsPOD.Name = "settingsPOD";
            this.settingsPOD.Size = new System.Drawing.Size(824, 602);
            this.settingsPOD.TabIndex = 2;
            this.settingsPOD.Visible = false;
            this.settingsPOD.SettingsChanged += Controls_SettingsChanged;
            //
            // settingsDocCycle
            //
            this.settingsDocCycle.Dock = DockStyle.Fill;
            this.settingsDocCycle.Location = new System.Drawing.Point(0, 0);
            this.settingsDocCycle.Margin = new Padding(3, 2, 3, 2);
            this.settingsDocCycle.Name = "settingsDocCycle";
            this.settingsDocCycle.Size = new System.Drawing.Size(824, 602);
            this.settingsDocCycle.TabIndex = 2;
            this.settingsDocCycle.Visible = false;
            this.settingsDocCycle.SettingsChanged += Controls_SettingsChanged;
            //settingsDocServer
            //
            this.settingsDocServer.Dock = DockStyle.Fill;
            this.settingsDocServer.Location = new System.Drawing.Point(0, 0);
            this.settingsDocServer.Margin = new Padding(3, 2, 3, 2);
            this.settingsDocServer.Name = "settingsDocServer";
            this.settingsDocServer.Size = new System.Drawing.Size(824, 602);
            this.settingsDocServer.TabIndex = 2;
            this.settingsDocServer.Visible = false;
            this.settingsDocServer.SettingsChanged += Controls_SettingsChanged;
            //
            //settingsSignature
            //
            this.settingsSignature.Dock = DockStyle.Fill;
            this.settingsSignature.Location = new System.Drawing.Point(0, 0);
            this.settingsSignature.Margin = new Padding(3, 2, 3, 2);
            this.settingsSignature.Name = "settingsSignature";
            this.settingsSignature.Size = new System.Drawing.Size(824, 602);
            this.settingsSignature.TabIndex = 1;
            this.settingsSignature.Visible = false;
            this.settingsSignature.SettingsChanged += Controls_SettingsChanged;
            //
            //settingsProxy
            //
            this.settingsProxy.Dock = DockStyle.Fill;
            this.settingsProxy.Location = new System.Drawing.Point(0, 0);
            this.settingsProxy.Margin = new Padding(3, 2, 3, 2);
            this.settingsProxy.Name = "settingsProxy";
            this.settingsProxy.Size = new System.Drawing.Size(824, 602);
            this.settingsProxy.TabIndex = 1;
            this.settingsProxy.Visible = false;
            this.settingsProxy.SettingsChanged += Controls_SettingsChanged;
            //
            //settingsGeneral
            //
            this.settingsGeneral.Dock = DockStyle.Fill;
            this.settingsGeneral.Location = new System.Drawing.Point(0, 0);
            this.settingsGeneral.Margin = new Padding(3, 2, 3, 2);
            this.settingsGeneral.Name = "settingsGeneral";
            this.settingsGeneral.Size = new System.Drawing.Size(824, 602);
            this.settingsGeneral.TabIndex = 0;
            this.settingsGeneral.Visible = false;
            // settingsGeneral exposes UpdatedSettings rather than SettingsChanged, and it is
            // routed to the same dirty-marking handler.
            this.settingsGeneral.UpdatedSettings += Controls_SettingsChanged;
            //
            //settingsSignPad
            //
            this.settingsSignPad.Dock = DockStyle.Fill;
            this.settingsSignPad.Location = new System.Drawing.Point(0, 0);
            this.settingsSignPad.Margin = new Padding(3, 2, 3, 2);
            this.settingsSignPad.Name = "settingsSignPad";
            this.settingsSignPad.Size = new System.Drawing.Size(824, 602);
            this.settingsSignPad.TabIndex = 6;
            this.settingsSignPad.Visible = false;
            //
            //settingsConverters
            //
            this.settingsConverters.Dock = DockStyle.Fill;
            this.settingsConverters.Location = new System.Drawing.Point(0, 0);
            this.settingsConverters.Margin = new Padding(3, 2, 3, 2);
            this.settingsConverters.Name = "settingsConverters";
            this.settingsConverters.Size = new System.Drawing.Size(824, 602);
            this.settingsConverters.TabIndex = 3;
            this.settingsConverters.Visible = false;
            this.settingsConverters.SettingsChanged += new System.EventHandler(this.Controls_SettingsChanged);
            //
            //settingsConverterPCL
            //
            this.settingsConverterPCL.Dock = DockStyle.Fill;
            this.settingsConverterPCL.Location = new System.Drawing.Point(0, 0);
            this.settingsConverterPCL.Margin = new Padding(3, 2, 3, 2);
            this.settingsConverterPCL.Name = "settingsConverterPCL";
            this.settingsConverterPCL.Size = new System.Drawing.Size(824, 602);
            this.settingsConverterPCL.TabIndex = 3;
            this.settingsConverterPCL.Visible = false;
            this.settingsConverterPCL.SettingsChanged += new System.EventHandler(this.Controls_SettingsChanged);
            //
            //settingsConverterPS
            //
            this.settingsConverterPS.Dock = DockStyle.Fill;
            this.settingsConverterPS.Location = new System.Drawing.Point(0, 0);
            this.settingsConverterPS.Margin = new Padding(3, 2, 3, 2);
            this.settingsConverterPS.Name = "settingsConverterPS";
            this.settingsConverterPS.Size = new System.Drawing.Size(824, 602);
            this.settingsConverterPS.TabIndex = 3;
            this.settingsConverterPS.Visible = false;
            this.settingsConverterPS.SettingsChanged += new System.EventHandler(this.Controls_SettingsChanged);
            //
            //settingsConverterXML
            //
            this.settingsConverterXML.Dock = DockStyle.Fill;
            this.settingsConverterXML.Location = new System.Drawing.Point(0, 0);
            this.settingsConverterXML.Margin = new Padding(3, 2, 3, 2);
            this.settingsConverterXML.Name = "settingsConverterXML";
            this.settingsConverterXML.Size = new System.Drawing.Size(824, 602);
            this.settingsConverterXML.TabIndex = 7;
            this.settingsConverterXML.Visible = false;
            this.settingsConverterXML.SettingsChanged += Controls_SettingsChanged;
            //
            //settingsConverterCSV
            //
            this.settingsConverterCSV.Dock = DockStyle.Fill;
            this.settingsConverterCSV.Location = new System.Drawing.Point(0, 0);
            this.settingsConverterCSV.Margin = new Padding(3, 2, 3, 2);
            this.settingsConverterCSV.Name = "settingsConverterCSV";
            this.settingsConverterCSV.Size = new System.Drawing.Size(824, 602);
            this.settingsConverterCSV.TabIndex = 7;
            this.settingsConverterCSV.Visible = false;
            this.settingsConverterCSV.SettingsChanged += Controls_SettingsChanged;
            //
            //settingsConverterTXT
            //
            this.settingsConverterTXT.Dock = DockStyle.Fill;
            this.settingsConverterTXT.Location = new System.Drawing.Point(0, 0);
            this.settingsConverterTXT.Margin = new Padding(3, 2, 3, 2);
            this.settingsConverterTXT.Name = "settingsConverterTXT";
            this.settingsConverterTXT.Size = new System.Drawing.Size(824, 602);
            this.settingsConverterTXT.TabIndex = 7;
            this.settingsConverterTXT.Visible = false;
            this.settingsConverterTXT.SettingsChanged += Controls_SettingsChanged;
            //
            //settingsServicesMonitor
            //
            this.settingsServicesMonitor.Dock = DockStyle.Fill;
            this.settingsServicesMonitor.Location = new System.Drawing.Point(0, 0);
            this.settingsServicesMonitor.Margin = new Padding(3, 2, 3, 2);
            this.settingsServicesMonitor.Name = "settingsServicesMonitor";
            this.settingsServicesMonitor.Size = new System.Drawing.Size(824, 602);
            this.settingsServicesMonitor.TabIndex = 8;
            this.settingsServicesMonitor.Visible = false;
            this.settingsServicesMonitor.SettingsChanged += Controls_SettingsChanged;
            //
            //settingsServicesCollector
            //
            this.settingsServicesCollector.Dock = DockStyle.Fill;
            this.settingsServicesCollector.Location = new System.Drawing.Point(0, 0);
            this.settingsServicesCollector.Margin = new Padding(3, 2, 3, 2);
            this.settingsServicesCollector.Name = "settingsServicesCollector";
            this.settingsServicesCollector.Size = new System.Drawing.Size(824, 602);
            this.settingsServicesCollector.TabIndex = 9;
            this.settingsServicesCollector.Visible = false;
            this.settingsServicesCollector.SettingsChanged += Controls_SettingsChanged;
            //
            //settingsServicesProcessor
            //
            this.settingsServicesProcessor.Dock = DockStyle.Fill;
            this.settingsServicesProcessor.Location = new System.Drawing.Point(0, 0);
            this.settingsServicesProcessor.Margin = new Padding(3, 2, 3, 2);
            this.settingsServicesProcessor.Name = "settingsServicesProcessor";
            this.settingsServicesProcessor.Size = new System.Drawing.Size(824, 602);
            this.settingsServicesProcessor.TabIndex = 10;
            this.settingsServicesProcessor.Visible = false;
            this.settingsServicesProcessor.SettingsChanged += Controls_SettingsChanged;
            //
            //settingsServicesUploader
            //
            this.settingsServicesUploader.Dock = DockStyle.Fill;
            this.settingsServicesUploader.Location = new System.Drawing.Point(0, 0);
            this.settingsServicesUploader.Margin = new Padding(3, 2, 3, 2);
            this.settingsServicesUploader.Name = "settingsServicesUploader";
            this.settingsServicesUploader.Size = new System.Drawing.Size(824, 602);
            this.settingsServicesUploader.TabIndex = 10;
            this.settingsServicesUploader.Visible = false;
            this.settingsServicesUploader.SettingsChanged += Controls_SettingsChanged;
            //
            // settingsiTax
            //
            this.settingsiTax.Dock = DockStyle.Fill;
            this.settingsiTax.Location = new System.Drawing.Point(0, 0);
            this.settingsiTax.Margin = new Padding(3, 2, 3, 2);
            this.settingsiTax.Name = "settingsiTax";
            this.settingsiTax.Size = new System.Drawing.Size(824, 602);
            this.settingsiTax.TabIndex = 10;
            this.settingsiTax.Visible = false;
            this.settingsiTax.SettingsChanged += Controls_SettingsChanged;
            //
            // settingsRemoteStorage
            //
            this.settingsRemoteStorage.Dock = DockStyle.Fill;
            this.settingsRemoteStorage.Location = new System.Drawing.Point(0, 0);
            this.settingsRemoteStorage.Margin = new Padding(3, 2, 3, 2);
            this.settingsRemoteStorage.Name = "settingsRemoteStorage";
            this.settingsRemoteStorage.Size = new System.Drawing.Size(824, 602);
            this.settingsRemoteStorage.TabIndex = 10;
            this.settingsRemoteStorage.Visible = false;
            this.settingsRemoteStorage.SettingsChanged += Controls_SettingsChanged;
            // add the settings pages to the properties panel
            spltTreeProperties.Panel2.Controls.Add(this.settingsTemplate);
            spltTreeProperties.Panel2.Controls.Add(this.settingsTemplates);
            spltTreeProperties.Panel2.Controls.Add(this.settingsSignPad);
            spltTreeProperties.Panel2.Controls.Add(this.settingsMail);
            spltTreeProperties.Panel2.Controls.Add(this.settingsFax);
            spltTreeProperties.Panel2.Controls.Add(this.settingsArchive);
            spltTreeProperties.Panel2.Controls.Add(this.settingsPOD);
            spltTreeProperties.Panel2.Controls.Add(this.settingsDocCycle);
            spltTreeProperties.Panel2.Controls.Add(this.settingsDocServer);
            spltTreeProperties.Panel2.Controls.Add(this.settingsSignature);
            spltTreeProperties.Panel2.Controls.Add(this.settingsProxy);
            spltTreeProperties.Panel2.Controls.Add(this.settingsGeneral);
            spltTreeProperties.Panel2.Controls.Add(this.settingsConverters);
            spltTreeProperties.Panel2.Controls.Add(this.settingsConverterPCL);
            spltTreeProperties.Panel2.Controls.Add(this.settingsConverterPS);
            spltTreeProperties.Panel2.Controls.Add(this.settingsConverterTXT);
            spltTreeProperties.Panel2.Controls.Add(this.settingsConverterXML);
            spltTreeProperties.Panel2.Controls.Add(this.settingsConverterCSV);
            spltTreeProperties.Panel2.Controls.Add(this.settingsServicesMonitor);
            spltTreeProperties.Panel2.Controls.Add(this.settingsServicesCollector);
            spltTreeProperties.Panel2.Controls.Add(this.settingsServicesProcessor);
            spltTreeProperties.Panel2.Controls.Add(this.settingsServicesUploader);
            spltTreeProperties.Panel2.Controls.Add(this.settingsiTax);
            spltTreeProperties.Panel2.Controls.Add(this.settingsRemoteStorage);

            // required to make nodes work marked text
            this.tvSelect.HideSelection = false;
            // Owner-drawing only the text makes DrawNode run for every node, while HideSelection
            // set to false keeps the selected node highlighted after focus moves into a page.
            this.tvSelect.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this.tvSelect.DrawNode += (s, e) =>
            {
                // The TreeView still draws the node itself; the handler only picks the text
                // colour, white for the selected node and black otherwise.
                e.DrawDefault = true;
                // Set only on a change: setting it repaints the node, and on Mono that would paint
                // it again without end.
                var color = e.State == TreeNodeStates.Selected ? System.Drawing.Color.White : System.Drawing.Color.Black;
                if (e.Node.ForeColor != color)
                {
                    e.Node.ForeColor = color;
                }
            };
        }

        /// <summary>
        /// Rebuilds the children of the Templates node from the templates page's binding list, one
        /// node per template in list order. Each node shows the template's ID and stores its Path
        /// in Tag. The cast requires the binding source's List to be a BindingList of
        /// Core.Template. With an empty list the Templates node is left with no children.
        /// </summary>
        private void FillTree()
        {
            var tvnT = tvSelect.Nodes["tvnTemplates"];
            tvnT.Nodes.Clear();
            var tBindingSource = this.settingsTemplates.templateBindingSource;
            var tx = (System.ComponentModel.BindingList<Core.Template>)tBindingSource.List;
            for (int t = 0; t < tx.Count; t++)
            {
                // Nodes.Count is read before Add, so for the third template it is 2 and the name
                // is tvnt2. Node Index therefore equals list index.
                var tn = new TreeNode() { Text = tx[t].ID, Name = "tvnt" + tvnT.Nodes.Count.ToString(), Tag = tx[t].Path };
                tvnT.Nodes.Add(tn);
            }
        }

        /// <summary>
        /// Shared save path for OK, Apply and the Yes answer in Cancel. It tells each listed page
        /// to save, then clears the dirty flag and title marker, and only then raises
        /// UpdatedSettings, so listeners are notified after the SaveSettings calls have returned.
        /// </summary>
        private void FireUpdatedSettings(object sender, EventArgs e)
        {
            settingsGeneral.SaveSettings();
            settingsProxy.SaveSettings();
            settingsSignature.SaveSettings();
            settingsArchive.SaveSettings();
            settingsMail.SaveSettings();
            settingsFax.SaveSettings();
            settingsPOD.SaveSettings();
            settingsDocCycle.SaveSettings();
            settingsDocServer.SaveSettings();
            settingsSignPad.SaveSettings();
            settingsTemplates.SaveSettings();
            settingsConverters.SaveSettings();
            settingsConverterPCL.SaveSettings();
            settingsConverterPS.SaveSettings();
            settingsConverterXML.SaveSettings();
            settingsConverterCSV.SaveSettings();
            settingsConverterTXT.SaveSettings();
            settingsServicesMonitor.SaveSettings();
            settingsServicesCollector.SaveSettings();
            settingsServicesProcessor.SaveSettings();
            settingsServicesUploader.SaveSettings();
            settingsiTax.SaveSettings();
            settingsRemoteStorage.SaveSettings();

            // reset dirty label
            bChanged = false;
            // This plain title must match the one set in SettingsWindow_Load and
            // InitializeComponent; Controls_SettingsChanged switches to the version with the
            // asterisk.
            Text = "Lanrolin Settings";

            // The null check skips raising the event when nobody has subscribed. Listeners get
            // this window as sender and the EventArgs of the button click that started the save.
            if (UpdatedSettings != null)
            {
                // notify listeners that the settings were updated
                UpdatedSettings(this, e);
            }
        }

        /// <summary>
        /// Runs when the form is first shown. It loads every page, fills and wires the template
        /// pages, and selects the Templates node. It then restores window position, size, maximized
        /// state and splitter distance from user settings and expands the tree.
        /// </summary>
        private void SettingsWindow_Load(object sender, EventArgs e)
        {
            bChanged = false;

            settingsGeneral.LoadSettings();
            settingsProxy.LoadSettings();
            settingsSignature.LoadSettings();
            settingsArchive.LoadSettings();
            settingsMail.LoadSettings();
            settingsFax.LoadSettings();
            settingsPOD.LoadSettings();
            settingsDocCycle.LoadSettings();
            settingsDocServer.LoadSettings();
            settingsSignPad.LoadSettings();
            settingsConverters.LoadSettings();
            settingsConverterPCL.LoadSettings();
            settingsConverterPS.LoadSettings();
            settingsConverterXML.LoadSettings();
            settingsConverterCSV.LoadSettings();
            settingsConverterTXT.LoadSettings();
            settingsServicesMonitor.LoadSettings();
            settingsServicesCollector.LoadSettings();
            settingsServicesProcessor.LoadSettings();
            settingsServicesUploader.LoadSettings();
            settingsiTax.LoadSettings();
            settingsRemoteStorage.LoadSettings();

            // The templates page must load before FillTree, which reads its binding list. It must
            // also load before settingsTemplate takes over the same binding source.
            settingsTemplates.LoadSettings();
            FillTree();
            // After this, both template pages hold the same BindingSource object, so the Position
            // that tvSelect_AfterSelect sets is the current template for both. keysBindingSource
            // is then pointed at that source before settingsTemplate loads.
            settingsTemplate.templateBindingSource = settingsTemplates.templateBindingSource;
            settingsTemplate.keysBindingSource.DataSource = settingsTemplate.templateBindingSource;
            settingsTemplate.LoadSettings();

            // Cleared again after loading. If any LoadSettings call raised a change event,
            // Controls_SettingsChanged would already have marked the window dirty and added the
            // asterisk before the user changed anything.
            bChanged = false;
            Text = "Lanrolin Settings";

            // Selecting the node raises AfterSelect, which shows settingsTemplates; until then
            // every page is hidden.
            tvSelect.SelectedNode = tvSelect.Nodes["tvnTemplates"];

            // attempt to restore location
            Location = Lanrolin.Interface.Properties.Settings.Default.SettingsWindowLocation;

            // if invalid location, just default to middle (go for +100,+100)
            if (Location.X == -32000)
            {
                // Windows places minimized windows at -32000, so a position saved while minimized
                // would put the window off screen. Only X is tested.
                Location = new System.Drawing.Point(100, 100);
            }

            // attempt to restore size
            Size = Lanrolin.Interface.Properties.Settings.Default.SettingsWindowSize;

            // attempt to restore maximized
            if (Lanrolin.Interface.Properties.Settings.Default.SettingsWindowMaximized)
            {
                WindowState = FormWindowState.Maximized;
            }

            // restore split position
            spltTreeProperties.SplitterDistance = Lanrolin.Interface.Properties.Settings.Default.SettingsWindowSplit;

            // Expanded last, after FillTree has added the template nodes, so those are shown open
            // as well.
            tvSelect.ExpandAll();
        }

        /// <summary>
        /// Saves window geometry whenever the form closes, whether through OK, Cancel or the title
        /// bar close button. Location is stored as it is, even when the window is minimized;
        /// SettingsWindow_Load handles that case on the next open. Settings.Default.Save writes the
        /// values to the user's settings store.
        /// </summary>
        private void SettingsWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            Lanrolin.Interface.Properties.Settings.Default.SettingsWindowLocation = Location;
            Lanrolin.Interface.Properties.Settings.Default.SettingsWindowMaximized = (WindowState == FormWindowState.Maximized);

            // if maximized, store restore size instead of maximized size
            if (WindowState == FormWindowState.Normal)
            {
                // In Normal state the current Size is the size to restore next time.
                Lanrolin.Interface.Properties.Settings.Default.SettingsWindowSize = Size;
            }
            else
            {
                // This branch covers both Maximized and Minimized. RestoreBounds holds the size
                // the window had in Normal state, so the next open does not start at the maximized
                // or minimized size.
                Lanrolin.Interface.Properties.Settings.Default.SettingsWindowSize = RestoreBounds.Size;
            }

            // store split position
            Lanrolin.Interface.Properties.Settings.Default.SettingsWindowSplit = spltTreeProperties.SplitterDistance;

            // save everything
            Lanrolin.Interface.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Handler for every page change event wired in the constructor. Sender and args are
        /// ignored, so a change on any page marks the whole window dirty until the next save.
        /// </summary>
        private void Controls_SettingsChanged(object sender, EventArgs e)
        {
            bChanged = true;
            Text = "Lanrolin Settings *";
        }

        /// <summary>
        /// With no unsaved changes the window closes at once. Otherwise Yes saves through
        /// FireUpdatedSettings and then closes. No closes without any SaveSettings call. Cancel
        /// does nothing in this handler.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (bChanged)
            {
                DialogResult dr = MessageBox.Show("Changes have been made. Do you want to save them?",
                                 "Save Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                switch (dr)
                {
                    case DialogResult.Cancel:
                        break;

                    case DialogResult.Yes:
                        FireUpdatedSettings(sender, e);
                        Close();
                        break;

                    case DialogResult.No:
                        Close();
                        break;
                }
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Maps the selected node to its page by Name. For a child of Templates it first moves the
        /// shared binding source to the node's Index, which equals the list index because FillTree
        /// builds nodes in list order. Each page's Visible then becomes whether its node name
        /// matches, so the matching page shows and all others hide. A node without a page, such as
        /// tvnServices, leaves the panel empty.
        /// </summary>
        private void tvSelect_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Parent != null)
            {
                if (e.Node.Parent.Name == "tvnTemplates")
                {
                    settingsTemplates.templateBindingSource.Position = e.Node.Index;
                }
            }

            settingsGeneral.Visible = e.Node.Name == "tvnGeneral";
            settingsProxy.Visible = e.Node.Name == "tvnProxy";
            settingsSignature.Visible = e.Node.Name == "tvnSignature";
            settingsArchive.Visible = e.Node.Name == "tvnArchive";
            settingsMail.Visible = e.Node.Name == "tvnMail";
            settingsFax.Visible = e.Node.Name == "tvnFax";
            settingsPOD.Visible = e.Node.Name == "tvnPOD";
            settingsDocCycle.Visible = e.Node.Name == "tvnDocCycle";
            settingsDocServer.Visible = e.Node.Name == "tvnDocServer";
            settingsSignPad.Visible = e.Node.Name == "tvnSignPad";
            settingsConverters.Visible = e.Node.Name == "tvnConverters";
            settingsConverterPCL.Visible = e.Node.Name == "tvnPCL";
            settingsConverterPS.Visible = e.Node.Name == "tvnPS";
            settingsConverterXML.Visible = e.Node.Name == "tvnXML";
            settingsConverterCSV.Visible = e.Node.Name == "tvnCSV";
            settingsConverterTXT.Visible = e.Node.Name == "tvnTXT";
            settingsServicesMonitor.Visible = e.Node.Name == "tvnMonitor";
            settingsServicesCollector.Visible = e.Node.Name == "tvnCollector";
            settingsServicesProcessor.Visible = e.Node.Name == "tvnProcessor";
            settingsServicesUploader.Visible = e.Node.Name == "tvnUploader";
            // The node labelled calveMex has the Name tvniTax, so it is the node that shows
            // settingsiTax.
            settingsiTax.Visible = e.Node.Name == "tvniTax";
            settingsRemoteStorage.Visible = e.Node.Name == "tvnRemoteStorage";
            settingsTemplates.Visible = e.Node.Name == "tvnTemplates";
            // Any template child, whatever its tvntN name, shows the single settingsTemplate page.
            // Which template it works on comes from the Position set above.
            settingsTemplate.Visible = e.Node.Parent != null && e.Node.Parent.Name == "tvnTemplates";
        }

        /// <summary>
        /// Rebuilds the tree first so it matches the current list, then selects the node at the
        /// binding source Position. Position is -1 when there is no current item, for example with
        /// an empty list, and indexing Nodes with it would throw, hence the early return. Setting
        /// SelectedNode raises AfterSelect, which writes the same Position back and switches to
        /// settingsTemplate.
        /// </summary>
        private void settingsTemplates_TemplateSelected(object sender, EventArgs e)
        {
            FillTree();
            if (settingsTemplates.templateBindingSource.Position < 0)
            {
                return;
            }
            var tvs = tvSelect.Nodes["tvnTemplates"].Nodes[settingsTemplates.templateBindingSource.Position];
            tvSelect.SelectedNode = tvs;
        }

        /// <summary>
        /// Saves and notifies exactly as OK does, but keeps the window open so more edits can
        /// follow.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            FireUpdatedSettings(sender, e);

            // don't close, that's OK-only
        }

        /// <summary>
        /// btnOK is also the form's AcceptButton, so pressing Enter can take this path too.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            FireUpdatedSettings(sender, e);
            Close();
        }

        /// <summary>
        /// Raised for F1 help requests on the form; shows the same Settings topic as btnHelp_Click.
        /// </summary>
        private void SettingsWindow_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Core.WebHelp.ShowHelp(Core.WebHelp.Topic.Settings);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Core.WebHelp.ShowHelp(Core.WebHelp.Topic.Settings);
        }

        /// <summary>
        /// Standard dispose pattern: components is disposed only on explicit disposal. The base
        /// Form then disposes its child controls, which include the settings pages added to Panel2.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout: a bottom panel with Help, Cancel, Apply and OK anchored to the
        /// bottom right, and a split container filling the rest with tvSelect in Panel1. Panel2
        /// stays empty until the constructor adds the pages. The tree has three roots, General,
        /// Services and Templates, with Converters nested under General; Templates gets its
        /// children only from FillTree. It also wires Load, FormClosing and HelpRequested, makes
        /// btnOK the AcceptButton and gives btnCancel the Cancel DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            TreeNode proxyNode = new TreeNode("Proxy Settings");
            TreeNode signatureNode = new TreeNode("Digital Signature");
            TreeNode remoteStorageNode = new TreeNode("Remote Storage");
            TreeNode archiveNode = new TreeNode("Archive");
            TreeNode mailNode = new TreeNode("Email");
            TreeNode podNode = new TreeNode("POD");
            TreeNode docCycleNode = new TreeNode("DocCycle");
            TreeNode docServerNode = new TreeNode("DocServer");
            TreeNode faxNode = new TreeNode("Fax");
            TreeNode pclNode = new TreeNode("PCL");
            TreeNode psNode = new TreeNode("PostScript");
            TreeNode xmlNode = new TreeNode("XML");
            TreeNode csvNode = new TreeNode("CSV");
            TreeNode txtNode = new TreeNode("TXT");
            TreeNode convertersNode = new TreeNode("Converters", new TreeNode[] { pclNode, psNode, xmlNode, csvNode, txtNode });
            TreeNode calveMexNode = new TreeNode("calveMex");
            TreeNode generalNode = new TreeNode("General", new TreeNode[] { proxyNode, signatureNode, remoteStorageNode, archiveNode, mailNode, podNode, docCycleNode, docServerNode, faxNode, convertersNode, calveMexNode });
            TreeNode monitorNode = new TreeNode("Monitor");
            TreeNode collectorNode = new TreeNode("Collector");
            TreeNode processorNode = new TreeNode("Processor");
            TreeNode uploaderNode = new TreeNode("Uploader");
            TreeNode servicesNode = new TreeNode("Services", new TreeNode[] { monitorNode, collectorNode, processorNode, uploaderNode });
            TreeNode templatesNode = new TreeNode("Templates");
            this.pnlControls = new Panel();
            this.btnHelp = new Button();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.btnApply = new Button();
            this.spltTreeProperties = new SplitContainer();
            this.tvSelect = new TreeView();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spltTreeProperties)).BeginInit();
            this.spltTreeProperties.Panel1.SuspendLayout();
            this.spltTreeProperties.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlControls
            //
            this.pnlControls.Controls.Add(this.btnHelp);
            this.pnlControls.Controls.Add(this.btnCancel);
            this.pnlControls.Controls.Add(this.btnOK);
            this.pnlControls.Controls.Add(this.btnApply);
            this.pnlControls.Dock = DockStyle.Bottom;
            this.pnlControls.Location = new System.Drawing.Point(0, 412);
            this.pnlControls.Margin = new Padding(2);
            this.pnlControls.Name = "pnlControls";
            this.pnlControls.Size = new System.Drawing.Size(777, 33);
            this.pnlControls.TabIndex = 0;
            //
            // btnHelp
            //
            this.btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnHelp.Location = new System.Drawing.Point(416, 4);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 26);
            this.btnHelp.TabIndex = 6;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            //
            // btnCancel
            //
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(507, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 26);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // btnOK
            //
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(689, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 26);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnApply
            //
            this.btnApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnApply.Location = new System.Drawing.Point(598, 4);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(85, 26);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            //
            // spltTreeProperties
            //
            this.spltTreeProperties.BorderStyle = BorderStyle.Fixed3D;
            this.spltTreeProperties.Dock = DockStyle.Fill;
            this.spltTreeProperties.Location = new System.Drawing.Point(0, 0);
            this.spltTreeProperties.Margin = new Padding(2);
            this.spltTreeProperties.Name = "spltTreeProperties";
            this.spltTreeProperties.Panel1.Controls.Add(this.tvSelect);
            this.spltTreeProperties.Size = new System.Drawing.Size(777, 412);
            this.spltTreeProperties.SplitterDistance = 153;
            this.spltTreeProperties.SplitterWidth = 3;
            this.spltTreeProperties.TabIndex = 1;
            //
            // tvSelect
            //
            this.tvSelect.Dock = DockStyle.Fill;
            this.tvSelect.Location = new System.Drawing.Point(0, 0);
            this.tvSelect.Margin = new Padding(2);
            this.tvSelect.Name = "tvSelect";
            proxyNode.Name = "tvnProxy";
            proxyNode.Text = "Proxy Settings";
            signatureNode.Name = "tvnSignature";
            signatureNode.Text = "Digital Signature";
            remoteStorageNode.Name = "tvnRemoteStorage";
            remoteStorageNode.Text = "Remote Storage";
            archiveNode.Name = "tvnArchive";
            archiveNode.Text = "Archive";
            mailNode.Name = "tvnMail";
            mailNode.Text = "Email";
            podNode.Name = "tvnPOD";
            podNode.Text = "POD";
            docCycleNode.Name = "tvnDocCycle";
            docCycleNode.Text = "DocCycle";
            docServerNode.Name = "tvnDocServer";
            docServerNode.Text = "DocServer";
            faxNode.Name = "tvnFax";
            faxNode.Text = "Fax";
            pclNode.Name = "tvnPCL";
            pclNode.Text = "PCL";
            psNode.Name = "tvnPS";
            psNode.Text = "PostScript";
            xmlNode.Name = "tvnXML";
            xmlNode.Text = "XML";
            csvNode.Name = "tvnCSV";
            csvNode.Text = "CSV";
            txtNode.Name = "tvnTXT";
            txtNode.Text = "TXT";
            convertersNode.Name = "tvnConverters";
            convertersNode.Text = "Converters";
            calveMexNode.Name = "tvniTax";
            calveMexNode.Text = "calveMex";
            generalNode.Name = "tvnGeneral";
            generalNode.Text = "General";
            monitorNode.Name = "tvnMonitor";
            monitorNode.Text = "Monitor";
            collectorNode.Name = "tvnCollector";
            collectorNode.Text = "Collector";
            processorNode.Name = "tvnProcessor";
            processorNode.Text = "Processor";
            uploaderNode.Name = "tvnUploader";
            uploaderNode.Text = "Uploader";
            servicesNode.Name = "tvnServices";
            servicesNode.Text = "Services";
            templatesNode.Name = "tvnTemplates";
            templatesNode.Text = "Templates";
            this.tvSelect.Nodes.AddRange(new TreeNode[] { generalNode, servicesNode, templatesNode });
            this.tvSelect.Size = new System.Drawing.Size(149, 408);
            this.tvSelect.TabIndex = 0;
            this.tvSelect.AfterSelect += new TreeViewEventHandler(this.tvSelect_AfterSelect);
            //
            // SettingsWindow
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(777, 445);
            this.Controls.Add(this.spltTreeProperties);
            this.Controls.Add(this.pnlControls);
            this.Margin = new Padding(2);
            this.Name = "SettingsWindow";
            this.Text = "Lanrolin Settings";
            this.FormClosing += new FormClosingEventHandler(this.SettingsWindow_FormClosing);
            this.Load += new System.EventHandler(this.SettingsWindow_Load);
            this.HelpRequested += new HelpEventHandler(this.SettingsWindow_HelpRequested);
            this.pnlControls.ResumeLayout(false);
            this.spltTreeProperties.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spltTreeProperties)).EndInit();
            this.spltTreeProperties.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
