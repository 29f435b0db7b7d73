using Lanrolin.Core;
using System;
using System.Drawing.Printing;

namespace Lanrolin.Interface
{
    partial class MainWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            try
            {
                base.Dispose(disposing);
            }
            catch  { }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.ribbonMenu = new System.Windows.Forms.Ribbon();
            this.rbtnOrbClose = new System.Windows.Forms.RibbonOrbOptionButton();
            this.rbtnHelpMenu = new System.Windows.Forms.RibbonButton();
            this.rbtnHelpAbout = new System.Windows.Forms.RibbonButton();
            this.rbtnHelpShow = new System.Windows.Forms.RibbonButton();
            this.rtabGeneral = new System.Windows.Forms.RibbonTab();
            this.rpnlGeneralInterface = new System.Windows.Forms.RibbonPanel();
            this.rbtnGeneralInterfaceSave = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralInterfaceRefresh = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralInterfaceFreeze = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralInterfaceSettings = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralInterfacePrinters = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralInterfaceLog = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralJobLogLocateFile = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralInterfaceTraker = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralInterfaceSearch = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralInterfaceSearchNext = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralInterfaceFilter = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralInterfaceFilterReapply = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralInterfaceFilterClear = new System.Windows.Forms.RibbonButton();
            this.rpnlGeneralOnError = new System.Windows.Forms.RibbonPanel();
            this.rbtnGeneralOnErrorSave = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralOnErrorPrint = new System.Windows.Forms.RibbonButton();
            this.rpnlGeneralJob = new System.Windows.Forms.RibbonPanel();
            this.rbtnGeneralJobReprint = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralJobProcess = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralJobView = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralJobDelete = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralJobLog = new System.Windows.Forms.RibbonButton();
            this.rpnlGeneralLicense = new System.Windows.Forms.RibbonPanel();
            this.rbtnGeneralLicenseCode = new System.Windows.Forms.RibbonButton();
            this.rbtnGeneralLicenseDevices = new System.Windows.Forms.RibbonButton();
            this.rtabTools = new System.Windows.Forms.RibbonTab();
            this.rpnlToolsEncoding = new System.Windows.Forms.RibbonPanel();
            this.rbtnToolsEncodingEncryptor = new System.Windows.Forms.RibbonButton();
            this.rpnlToolsMisc = new System.Windows.Forms.RibbonPanel();
            this.rbtnToolsMiscBackup = new System.Windows.Forms.RibbonButton();
            this.rbtnToolsMiscRecoverJobs = new System.Windows.Forms.RibbonButton();
            this.rbtnToolsMiscEmbeddedDataViewer = new System.Windows.Forms.RibbonButton();
            this.jobControlBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dgvJobs = new System.Windows.Forms.DataGridView();
            this.cmsJobs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiJobsView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiJobsPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiJobsDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiJobsLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiJobsLogLocateFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProcess = new System.Windows.Forms.ToolStripMenuItem();
            this.stsStatus = new System.Windows.Forms.StatusStrip();
            this.tsslJobsNumberLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslJobsNumber = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslLastJobLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslLastJobNumber = new System.Windows.Forms.ToolStripStatusLabel();
            this.fswSpool = new System.IO.FileSystemWatcher();
            this.dlgPrint = new System.Windows.Forms.PrintDialog();
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            this.pathDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.saveDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.errorDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.jobNumberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.jobNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.documentDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.userNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sourcePrinterDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spoolDateTimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sizeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pagesCnvDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pagesJobDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.orgFileDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cnvFileDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.jobFileDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.logDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.templateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TemplateID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.actionPrintDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.actionSignDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.actionArchiveDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.actionMailDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.jobControlBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvJobs)).BeginInit();
            this.cmsJobs.SuspendLayout();
            this.stsStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fswSpool)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonMenu
            // 
            this.ribbonMenu.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ribbonMenu.Location = new System.Drawing.Point(0, 0);
            this.ribbonMenu.Margin = new System.Windows.Forms.Padding(2);
            this.ribbonMenu.Minimized = false;
            this.ribbonMenu.Name = "ribbonMenu";
            // 
            // 
            // 
            this.ribbonMenu.OrbDropDown.BorderRoundness = 8;
            this.ribbonMenu.OrbDropDown.Location = new System.Drawing.Point(0, 0);
            this.ribbonMenu.OrbDropDown.Name = "";
            this.ribbonMenu.OrbDropDown.OptionItems.Add(this.rbtnOrbClose);
            this.ribbonMenu.OrbDropDown.Size = new System.Drawing.Size(527, 72);
            this.ribbonMenu.OrbDropDown.TabIndex = 0;
            this.ribbonMenu.OrbImage = null;
            // 
            // 
            // 
            this.ribbonMenu.QuickAcessToolbar.AltKey = null;
            this.ribbonMenu.QuickAcessToolbar.Image = null;
            this.ribbonMenu.QuickAcessToolbar.Items.Add(this.rbtnHelpMenu);
            this.ribbonMenu.QuickAcessToolbar.Tag = null;
            this.ribbonMenu.QuickAcessToolbar.Text = null;
            this.ribbonMenu.QuickAcessToolbar.ToolTip = null;
            this.ribbonMenu.QuickAcessToolbar.ToolTipImage = null;
            this.ribbonMenu.QuickAcessToolbar.ToolTipTitle = null;
            this.ribbonMenu.Size = new System.Drawing.Size(732, 138);
            this.ribbonMenu.TabIndex = 0;
            this.ribbonMenu.Tabs.Add(this.rtabGeneral);
            this.ribbonMenu.Tabs.Add(this.rtabTools);
            this.ribbonMenu.TabSpacing = 6;
            this.ribbonMenu.Text = "ribbonMenu";
            // 
            // rbtnOrbClose
            // 
            this.rbtnOrbClose.AltKey = null;
            this.rbtnOrbClose.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnOrbClose.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnOrbClose.Image = global::Lanrolin.Interface.Properties.Resources.Exit16;
            this.rbtnOrbClose.SmallImage = global::Lanrolin.Interface.Properties.Resources.Exit16;
            this.rbtnOrbClose.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnOrbClose.Tag = null;
            this.rbtnOrbClose.Text = "Close";
            this.rbtnOrbClose.ToolTip = null;
            this.rbtnOrbClose.ToolTipImage = null;
            this.rbtnOrbClose.ToolTipTitle = null;
            this.rbtnOrbClose.Click += new System.EventHandler(this.rbtnOrbClose_Click);
            // 
            // rbtnHelpMenu
            // 
            this.rbtnHelpMenu.AltKey = null;
            this.rbtnHelpMenu.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnHelpMenu.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnHelpMenu.DropDownItems.Add(this.rbtnHelpAbout);
            this.rbtnHelpMenu.DropDownItems.Add(this.rbtnHelpShow);
            this.rbtnHelpMenu.Image = global::Lanrolin.Interface.Properties.Resources.Help32;
            this.rbtnHelpMenu.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
            this.rbtnHelpMenu.SmallImage = global::Lanrolin.Interface.Properties.Resources.Help16;
            this.rbtnHelpMenu.Style = System.Windows.Forms.RibbonButtonStyle.DropDown;
            this.rbtnHelpMenu.Tag = null;
            this.rbtnHelpMenu.Text = "Help Menu";
            this.rbtnHelpMenu.ToolTip = null;
            this.rbtnHelpMenu.ToolTipImage = null;
            this.rbtnHelpMenu.ToolTipTitle = null;
            // 
            // rbtnHelpAbout
            // 
            this.rbtnHelpAbout.AltKey = null;
            this.rbtnHelpAbout.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.rbtnHelpAbout.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnHelpAbout.Image = global::Lanrolin.Interface.Properties.Resources.Help32;
            this.rbtnHelpAbout.SmallImage = global::Lanrolin.Interface.Properties.Resources.Help16;
            this.rbtnHelpAbout.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnHelpAbout.Tag = null;
            this.rbtnHelpAbout.Text = "About";
            this.rbtnHelpAbout.ToolTip = null;
            this.rbtnHelpAbout.ToolTipImage = null;
            this.rbtnHelpAbout.ToolTipTitle = null;
            this.rbtnHelpAbout.Click += new System.EventHandler(this.rbtnHelpAbout_Click);
            // 
            // rbtnHelpShow
            // 
            this.rbtnHelpShow.AltKey = null;
            this.rbtnHelpShow.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.rbtnHelpShow.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnHelpShow.Image = global::Lanrolin.Interface.Properties.Resources.Help32;
            this.rbtnHelpShow.SmallImage = global::Lanrolin.Interface.Properties.Resources.Help16;
            this.rbtnHelpShow.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnHelpShow.Tag = null;
            this.rbtnHelpShow.Text = "Show Help";
            this.rbtnHelpShow.ToolTip = null;
            this.rbtnHelpShow.ToolTipImage = null;
            this.rbtnHelpShow.ToolTipTitle = null;
            this.rbtnHelpShow.Click += new System.EventHandler(this.rbtnHelpShow_Click);
            // 
            // rtabGeneral
            // 
            this.rtabGeneral.Panels.Add(this.rpnlGeneralInterface);
            this.rtabGeneral.Panels.Add(this.rpnlGeneralOnError);
            this.rtabGeneral.Panels.Add(this.rpnlGeneralJob);
            this.rtabGeneral.Panels.Add(this.rpnlGeneralLicense);
            this.rtabGeneral.Tag = null;
            this.rtabGeneral.Text = "General";
            // 
            // rpnlGeneralInterface
            // 
            this.rpnlGeneralInterface.Items.Add(this.rbtnGeneralInterfaceSave);
            this.rpnlGeneralInterface.Items.Add(this.rbtnGeneralInterfaceRefresh);
            this.rpnlGeneralInterface.Items.Add(this.rbtnGeneralInterfaceSettings);
            this.rpnlGeneralInterface.Items.Add(this.rbtnGeneralInterfacePrinters);
            this.rpnlGeneralInterface.Items.Add(this.rbtnGeneralInterfaceLog);
            this.rpnlGeneralInterface.Items.Add(this.rbtnGeneralInterfaceTraker);
            this.rpnlGeneralInterface.Items.Add(this.rbtnGeneralInterfaceSearch);
            this.rpnlGeneralInterface.Items.Add(this.rbtnGeneralInterfaceFilter);
            this.rpnlGeneralInterface.Tag = null;
            this.rpnlGeneralInterface.Text = "Interface";
            // 
            // rbtnGeneralInterfaceSave
            // 
            this.rbtnGeneralInterfaceSave.AltKey = null;
            this.rbtnGeneralInterfaceSave.CheckOnClick = true;
            this.rbtnGeneralInterfaceSave.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralInterfaceSave.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralInterfaceSave.Image = global::Lanrolin.Interface.Properties.Resources.Save32;
            this.rbtnGeneralInterfaceSave.SmallImage = global::Lanrolin.Interface.Properties.Resources.Save16;
            this.rbtnGeneralInterfaceSave.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralInterfaceSave.Tag = null;
            this.rbtnGeneralInterfaceSave.Text = "Save";
            this.rbtnGeneralInterfaceSave.ToolTip = "Keep the job files as they are processed.";
            this.rbtnGeneralInterfaceSave.ToolTipImage = global::Lanrolin.Interface.Properties.Resources.Help16;
            this.rbtnGeneralInterfaceSave.ToolTipTitle = "Save Jobs";
            this.rbtnGeneralInterfaceSave.Click += new System.EventHandler(this.rbtnGeneralInterfaceSave_Click);
            // 
            // rbtnGeneralInterfaceRefresh
            // 
            this.rbtnGeneralInterfaceRefresh.AltKey = null;
            this.rbtnGeneralInterfaceRefresh.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralInterfaceRefresh.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralInterfaceRefresh.DropDownItems.Add(this.rbtnGeneralInterfaceFreeze);
            this.rbtnGeneralInterfaceRefresh.Image = global::Lanrolin.Interface.Properties.Resources.Refresh32;
            this.rbtnGeneralInterfaceRefresh.SmallImage = global::Lanrolin.Interface.Properties.Resources.Refresh16;
            this.rbtnGeneralInterfaceRefresh.Style = System.Windows.Forms.RibbonButtonStyle.SplitDropDown;
            this.rbtnGeneralInterfaceRefresh.Tag = null;
            this.rbtnGeneralInterfaceRefresh.Text = "Refresh";
            this.rbtnGeneralInterfaceRefresh.ToolTip = "Refresh the job list.";
            this.rbtnGeneralInterfaceRefresh.ToolTipImage = global::Lanrolin.Interface.Properties.Resources.Help16;
            this.rbtnGeneralInterfaceRefresh.ToolTipTitle = "Refresh Jobs";
            this.rbtnGeneralInterfaceRefresh.Click += new System.EventHandler(this.rbtnGeneralInterfaceRefresh_Click);
            // 
            // rbtnGeneralInterfaceFreeze
            // 
            this.rbtnGeneralInterfaceFreeze.AltKey = null;
            this.rbtnGeneralInterfaceFreeze.CheckOnClick = true;
            this.rbtnGeneralInterfaceFreeze.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.rbtnGeneralInterfaceFreeze.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralInterfaceFreeze.Image = global::Lanrolin.Interface.Properties.Resources.Snowflake32;
            this.rbtnGeneralInterfaceFreeze.SmallImage = global::Lanrolin.Interface.Properties.Resources.Snowflake16;
            this.rbtnGeneralInterfaceFreeze.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralInterfaceFreeze.Tag = null;
            this.rbtnGeneralInterfaceFreeze.Text = "Freeze";
            this.rbtnGeneralInterfaceFreeze.ToolTip = "Freeze the refresh rate of the job list";
            this.rbtnGeneralInterfaceFreeze.ToolTipImage = null;
            this.rbtnGeneralInterfaceFreeze.ToolTipTitle = "Freeze";
            this.rbtnGeneralInterfaceFreeze.Click += new System.EventHandler(this.rbtnGeneralInterfaceFreeze_Click);
            // 
            // rbtnGeneralInterfaceSettings
            // 
            this.rbtnGeneralInterfaceSettings.AltKey = null;
            this.rbtnGeneralInterfaceSettings.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralInterfaceSettings.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralInterfaceSettings.Image = global::Lanrolin.Interface.Properties.Resources.Settings32;
            this.rbtnGeneralInterfaceSettings.SmallImage = global::Lanrolin.Interface.Properties.Resources.Settings16;
            this.rbtnGeneralInterfaceSettings.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralInterfaceSettings.Tag = null;
            this.rbtnGeneralInterfaceSettings.Text = "Settings";
            this.rbtnGeneralInterfaceSettings.ToolTip = null;
            this.rbtnGeneralInterfaceSettings.ToolTipImage = null;
            this.rbtnGeneralInterfaceSettings.ToolTipTitle = null;
            this.rbtnGeneralInterfaceSettings.Click += new System.EventHandler(this.rbtnGeneralInterfaceSettings_Click);
            // 
            // rbtnGeneralInterfacePrinters
            // 
            this.rbtnGeneralInterfacePrinters.AltKey = null;
            this.rbtnGeneralInterfacePrinters.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralInterfacePrinters.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralInterfacePrinters.Image = global::Lanrolin.Interface.Properties.Resources.Print32;
            this.rbtnGeneralInterfacePrinters.SmallImage = global::Lanrolin.Interface.Properties.Resources.Print16;
            this.rbtnGeneralInterfacePrinters.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralInterfacePrinters.Tag = null;
            this.rbtnGeneralInterfacePrinters.Text = "Printers";
            this.rbtnGeneralInterfacePrinters.ToolTip = null;
            this.rbtnGeneralInterfacePrinters.ToolTipImage = null;
            this.rbtnGeneralInterfacePrinters.ToolTipTitle = null;
            this.rbtnGeneralInterfacePrinters.Click += new System.EventHandler(this.rbtnGeneralInterfacePrinters_Click);
            // 
            // rbtnGeneralInterfaceLog
            // 
            this.rbtnGeneralInterfaceLog.AltKey = null;
            this.rbtnGeneralInterfaceLog.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralInterfaceLog.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralInterfaceLog.Image = global::Lanrolin.Interface.Properties.Resources.EventLog32;
            this.rbtnGeneralInterfaceLog.SmallImage = global::Lanrolin.Interface.Properties.Resources.EventLog16;
            this.rbtnGeneralInterfaceLog.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralInterfaceLog.Tag = null;
            this.rbtnGeneralInterfaceLog.Text = "Log";
            this.rbtnGeneralInterfaceLog.ToolTip = null;
            this.rbtnGeneralInterfaceLog.ToolTipImage = null;
            this.rbtnGeneralInterfaceLog.ToolTipTitle = null;
            this.rbtnGeneralInterfaceLog.Click += new System.EventHandler(this.rbtnGeneralInterfaceLog_Click);
            // 
            // rbtnGeneralInterfaceTraker
            // 
            this.rbtnGeneralInterfaceTraker.AltKey = null;
            this.rbtnGeneralInterfaceTraker.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralInterfaceTraker.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralInterfaceTraker.Image = global::Lanrolin.Interface.Properties.Resources.Tracking32;
            this.rbtnGeneralInterfaceTraker.SmallImage = global::Lanrolin.Interface.Properties.Resources.Tracking16;
            this.rbtnGeneralInterfaceTraker.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralInterfaceTraker.Tag = null;
            this.rbtnGeneralInterfaceTraker.Text = "Tracking";
            this.rbtnGeneralInterfaceTraker.ToolTip = null;
            this.rbtnGeneralInterfaceTraker.ToolTipImage = null;
            this.rbtnGeneralInterfaceTraker.ToolTipTitle = null;
            this.rbtnGeneralInterfaceTraker.Click += new System.EventHandler(this.rbtnGeneralInterfaceTraker_Click);
            // 
            // rbtnGeneralInterfaceSearch
            // 
            this.rbtnGeneralInterfaceSearch.AltKey = null;
            this.rbtnGeneralInterfaceSearch.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralInterfaceSearch.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralInterfaceSearch.DropDownItems.Add(this.rbtnGeneralInterfaceSearchNext);
            this.rbtnGeneralInterfaceSearch.Image = global::Lanrolin.Interface.Properties.Resources.Browse32;
            this.rbtnGeneralInterfaceSearch.SmallImage = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.rbtnGeneralInterfaceSearch.Style = System.Windows.Forms.RibbonButtonStyle.SplitDropDown;
            this.rbtnGeneralInterfaceSearch.Tag = null;
            this.rbtnGeneralInterfaceSearch.Text = "Search";
            this.rbtnGeneralInterfaceSearch.ToolTip = null;
            this.rbtnGeneralInterfaceSearch.ToolTipImage = null;
            this.rbtnGeneralInterfaceSearch.ToolTipTitle = null;
            this.rbtnGeneralInterfaceSearch.Click += new System.EventHandler(this.rbtnGeneralInterfaceSearch_Click);
            // 
            // rbtnGeneralInterfaceSearchNext
            // 
            this.rbtnGeneralInterfaceSearchNext.AltKey = null;
            this.rbtnGeneralInterfaceSearchNext.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.rbtnGeneralInterfaceSearchNext.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralInterfaceSearchNext.Image = global::Lanrolin.Interface.Properties.Resources.Play32;
            this.rbtnGeneralInterfaceSearchNext.SmallImage = global::Lanrolin.Interface.Properties.Resources.Play16;
            this.rbtnGeneralInterfaceSearchNext.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralInterfaceSearchNext.Tag = null;
            this.rbtnGeneralInterfaceSearchNext.Text = "Find Next";
            this.rbtnGeneralInterfaceSearchNext.ToolTip = null;
            this.rbtnGeneralInterfaceSearchNext.ToolTipImage = null;
            this.rbtnGeneralInterfaceSearchNext.ToolTipTitle = null;
            this.rbtnGeneralInterfaceSearchNext.Click += new System.EventHandler(this.rbtnGeneralInterfaceSearchNext_Click);
            // 
            // rbtnGeneralInterfaceFilter
            // 
            this.rbtnGeneralInterfaceFilter.AltKey = null;
            this.rbtnGeneralInterfaceFilter.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralInterfaceFilter.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralInterfaceFilter.DropDownItems.Add(this.rbtnGeneralInterfaceFilterReapply);
            this.rbtnGeneralInterfaceFilter.DropDownItems.Add(this.rbtnGeneralInterfaceFilterClear);
            this.rbtnGeneralInterfaceFilter.Image = global::Lanrolin.Interface.Properties.Resources.Filter32;
            this.rbtnGeneralInterfaceFilter.SmallImage = global::Lanrolin.Interface.Properties.Resources.Filter16;
            this.rbtnGeneralInterfaceFilter.Style = System.Windows.Forms.RibbonButtonStyle.SplitDropDown;
            this.rbtnGeneralInterfaceFilter.Tag = null;
            this.rbtnGeneralInterfaceFilter.Text = "Filter";
            this.rbtnGeneralInterfaceFilter.ToolTip = null;
            this.rbtnGeneralInterfaceFilter.ToolTipImage = null;
            this.rbtnGeneralInterfaceFilter.ToolTipTitle = null;
            this.rbtnGeneralInterfaceFilter.Click += new System.EventHandler(this.rbtnGeneralInterfaceFilter_Click);
            // 
            // rbtnGeneralInterfaceFilterReapply
            // 
            this.rbtnGeneralInterfaceFilterReapply.AltKey = null;
            this.rbtnGeneralInterfaceFilterReapply.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.rbtnGeneralInterfaceFilterReapply.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralInterfaceFilterReapply.Image = global::Lanrolin.Interface.Properties.Resources.FilterReapply32;
            this.rbtnGeneralInterfaceFilterReapply.SmallImage = global::Lanrolin.Interface.Properties.Resources.FilterReapply16;
            this.rbtnGeneralInterfaceFilterReapply.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralInterfaceFilterReapply.Tag = null;
            this.rbtnGeneralInterfaceFilterReapply.Text = "Reapply";
            this.rbtnGeneralInterfaceFilterReapply.ToolTip = null;
            this.rbtnGeneralInterfaceFilterReapply.ToolTipImage = null;
            this.rbtnGeneralInterfaceFilterReapply.ToolTipTitle = null;
            this.rbtnGeneralInterfaceFilterReapply.Click += new System.EventHandler(this.rbtnGeneralInterfaceFilterReapply_Click);
            // 
            // rbtnGeneralInterfaceFilterClear
            // 
            this.rbtnGeneralInterfaceFilterClear.AltKey = null;
            this.rbtnGeneralInterfaceFilterClear.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.rbtnGeneralInterfaceFilterClear.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralInterfaceFilterClear.Image = global::Lanrolin.Interface.Properties.Resources.FilterClear32;
            this.rbtnGeneralInterfaceFilterClear.SmallImage = global::Lanrolin.Interface.Properties.Resources.FilterClear16;
            this.rbtnGeneralInterfaceFilterClear.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralInterfaceFilterClear.Tag = null;
            this.rbtnGeneralInterfaceFilterClear.Text = "Clear";
            this.rbtnGeneralInterfaceFilterClear.ToolTip = null;
            this.rbtnGeneralInterfaceFilterClear.ToolTipImage = null;
            this.rbtnGeneralInterfaceFilterClear.ToolTipTitle = null;
            this.rbtnGeneralInterfaceFilterClear.Click += new System.EventHandler(this.rbtnGeneralInterfaceFilterClear_Click);
            // 
            // rpnlGeneralOnError
            // 
            this.rpnlGeneralOnError.Items.Add(this.rbtnGeneralOnErrorSave);
            this.rpnlGeneralOnError.Items.Add(this.rbtnGeneralOnErrorPrint);
            this.rpnlGeneralOnError.Tag = null;
            this.rpnlGeneralOnError.Text = "On Error";
            // 
            // rbtnGeneralOnErrorSave
            // 
            this.rbtnGeneralOnErrorSave.AltKey = null;
            this.rbtnGeneralOnErrorSave.CheckOnClick = true;
            this.rbtnGeneralOnErrorSave.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralOnErrorSave.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralOnErrorSave.Image = global::Lanrolin.Interface.Properties.Resources.SaveError32;
            this.rbtnGeneralOnErrorSave.SmallImage = global::Lanrolin.Interface.Properties.Resources.SaveError16;
            this.rbtnGeneralOnErrorSave.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralOnErrorSave.Tag = null;
            this.rbtnGeneralOnErrorSave.Text = "Save";
            this.rbtnGeneralOnErrorSave.ToolTip = null;
            this.rbtnGeneralOnErrorSave.ToolTipImage = null;
            this.rbtnGeneralOnErrorSave.ToolTipTitle = null;
            this.rbtnGeneralOnErrorSave.Click += new System.EventHandler(this.rbtnGeneralOnErrorSave_Click);
            // 
            // rbtnGeneralOnErrorPrint
            // 
            this.rbtnGeneralOnErrorPrint.AltKey = null;
            this.rbtnGeneralOnErrorPrint.CheckOnClick = true;
            this.rbtnGeneralOnErrorPrint.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralOnErrorPrint.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralOnErrorPrint.Image = global::Lanrolin.Interface.Properties.Resources.PrintError32;
            this.rbtnGeneralOnErrorPrint.SmallImage = global::Lanrolin.Interface.Properties.Resources.PrintError16;
            this.rbtnGeneralOnErrorPrint.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralOnErrorPrint.Tag = null;
            this.rbtnGeneralOnErrorPrint.Text = "Print";
            this.rbtnGeneralOnErrorPrint.ToolTip = null;
            this.rbtnGeneralOnErrorPrint.ToolTipImage = null;
            this.rbtnGeneralOnErrorPrint.ToolTipTitle = null;
            this.rbtnGeneralOnErrorPrint.Click += new System.EventHandler(this.rbtnGeneralOnErrorPrint_Click);
            // 
            // rpnlGeneralJob
            // 
            this.rpnlGeneralJob.Items.Add(this.rbtnGeneralJobReprint);
            this.rpnlGeneralJob.Items.Add(this.rbtnGeneralJobProcess);
            this.rpnlGeneralJob.Items.Add(this.rbtnGeneralJobView);
            this.rpnlGeneralJob.Items.Add(this.rbtnGeneralJobDelete);
            this.rpnlGeneralJob.Items.Add(this.rbtnGeneralJobLog);
            this.rpnlGeneralJob.Tag = null;
            this.rpnlGeneralJob.Text = "Job";
            // 
            // rbtnGeneralJobReprint
            // 
            this.rbtnGeneralJobReprint.AltKey = null;
            this.rbtnGeneralJobReprint.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralJobReprint.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralJobReprint.Image = global::Lanrolin.Interface.Properties.Resources.Print32;
            this.rbtnGeneralJobReprint.SmallImage = global::Lanrolin.Interface.Properties.Resources.Print16;
            this.rbtnGeneralJobReprint.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralJobReprint.Tag = null;
            this.rbtnGeneralJobReprint.Text = "Print";
            this.rbtnGeneralJobReprint.ToolTip = null;
            this.rbtnGeneralJobReprint.ToolTipImage = null;
            this.rbtnGeneralJobReprint.ToolTipTitle = null;
            this.rbtnGeneralJobReprint.Click += new System.EventHandler(this.rbtnGeneralJobReprint_Click);
            // 
            // rbtnGeneralJobProcess
            // 
            this.rbtnGeneralJobProcess.AltKey = null;
            this.rbtnGeneralJobProcess.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralJobProcess.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralJobProcess.Image = global::Lanrolin.Interface.Properties.Resources.Play32;
            this.rbtnGeneralJobProcess.SmallImage = global::Lanrolin.Interface.Properties.Resources.Play16;
            this.rbtnGeneralJobProcess.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralJobProcess.Tag = null;
            this.rbtnGeneralJobProcess.Text = "Process";
            this.rbtnGeneralJobProcess.ToolTip = null;
            this.rbtnGeneralJobProcess.ToolTipImage = null;
            this.rbtnGeneralJobProcess.ToolTipTitle = null;
            this.rbtnGeneralJobProcess.Click += new System.EventHandler(this.rbtnGeneralJobProcess_Click);
            // 
            // rbtnGeneralJobView
            // 
            this.rbtnGeneralJobView.AltKey = null;
            this.rbtnGeneralJobView.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralJobView.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralJobView.Image = global::Lanrolin.Interface.Properties.Resources.View32;
            this.rbtnGeneralJobView.SmallImage = global::Lanrolin.Interface.Properties.Resources.View16;
            this.rbtnGeneralJobView.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralJobView.Tag = null;
            this.rbtnGeneralJobView.Text = "View";
            this.rbtnGeneralJobView.ToolTip = "View Job";
            this.rbtnGeneralJobView.ToolTipImage = global::Lanrolin.Interface.Properties.Resources.Help16;
            this.rbtnGeneralJobView.ToolTipTitle = "View Job graphics and information";
            this.rbtnGeneralJobView.Click += new System.EventHandler(this.rbtnGeneralJobView_Click);
            // 
            // rbtnGeneralJobDelete
            // 
            this.rbtnGeneralJobDelete.AltKey = null;
            this.rbtnGeneralJobDelete.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralJobDelete.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralJobDelete.Image = global::Lanrolin.Interface.Properties.Resources.Delete32;
            this.rbtnGeneralJobDelete.SmallImage = global::Lanrolin.Interface.Properties.Resources.Delete16;
            this.rbtnGeneralJobDelete.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralJobDelete.Tag = null;
            this.rbtnGeneralJobDelete.Text = "Delete";
            this.rbtnGeneralJobDelete.ToolTip = null;
            this.rbtnGeneralJobDelete.ToolTipImage = null;
            this.rbtnGeneralJobDelete.ToolTipTitle = null;
            this.rbtnGeneralJobDelete.Click += new System.EventHandler(this.rbtnGeneralJobDelete_Click);
            // 
            // rbtnGeneralJobLog
            // 
            this.rbtnGeneralJobLog.AltKey = null;
            this.rbtnGeneralJobLog.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralJobLog.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralJobLog.DropDownItems.Add(this.rbtnGeneralJobLogLocateFile);
            this.rbtnGeneralJobLog.Image = global::Lanrolin.Interface.Properties.Resources.Log32;
            this.rbtnGeneralJobLog.SmallImage = global::Lanrolin.Interface.Properties.Resources.Log16;
            this.rbtnGeneralJobLog.Style = System.Windows.Forms.RibbonButtonStyle.SplitDropDown;
            this.rbtnGeneralJobLog.Tag = null;
            this.rbtnGeneralJobLog.Text = "Log";
            this.rbtnGeneralJobLog.ToolTip = null;
            this.rbtnGeneralJobLog.ToolTipImage = null;
            this.rbtnGeneralJobLog.ToolTipTitle = null;
            this.rbtnGeneralJobLog.Click += new System.EventHandler(this.rbtnGeneralJobLog_Click);
            // 
            // rbtnGeneralJobLogLocateFile
            // 
            this.rbtnGeneralJobLogLocateFile.AltKey = null;
            this.rbtnGeneralJobLogLocateFile.CheckOnClick = true;
            this.rbtnGeneralJobLogLocateFile.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.rbtnGeneralJobLogLocateFile.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralJobLogLocateFile.Image = global::Lanrolin.Interface.Properties.Resources.Browse32;
            this.rbtnGeneralJobLogLocateFile.SmallImage = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.rbtnGeneralJobLogLocateFile.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralJobLogLocateFile.Tag = null;
            this.rbtnGeneralJobLogLocateFile.Text = "Locate File";
            this.rbtnGeneralJobLogLocateFile.ToolTip = "Open File Location";
            this.rbtnGeneralJobLogLocateFile.ToolTipImage = null;
            this.rbtnGeneralJobLogLocateFile.ToolTipTitle = null;
            this.rbtnGeneralJobLogLocateFile.Click += new System.EventHandler(this.rbtnGeneralJobLogLocateFile_Click);
            // 
            // rpnlGeneralLicense
            // 
            this.rpnlGeneralLicense.Items.Add(this.rbtnGeneralLicenseCode);
            this.rpnlGeneralLicense.Items.Add(this.rbtnGeneralLicenseDevices);
            this.rpnlGeneralLicense.Tag = null;
            this.rpnlGeneralLicense.Text = "License";
            // 
            // rbtnGeneralLicenseCode
            // 
            this.rbtnGeneralLicenseCode.AltKey = null;
            this.rbtnGeneralLicenseCode.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralLicenseCode.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralLicenseCode.Image = global::Lanrolin.Interface.Properties.Resources.License32;
            this.rbtnGeneralLicenseCode.SmallImage = global::Lanrolin.Interface.Properties.Resources.License16;
            this.rbtnGeneralLicenseCode.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralLicenseCode.Tag = null;
            this.rbtnGeneralLicenseCode.Text = "Code";
            this.rbtnGeneralLicenseCode.ToolTip = null;
            this.rbtnGeneralLicenseCode.ToolTipImage = null;
            this.rbtnGeneralLicenseCode.ToolTipTitle = null;
            this.rbtnGeneralLicenseCode.Click += new System.EventHandler(this.rbtnGeneralLicenseCode_Click);
            // 
            // rbtnGeneralLicenseDevices
            // 
            this.rbtnGeneralLicenseDevices.AltKey = null;
            this.rbtnGeneralLicenseDevices.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnGeneralLicenseDevices.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnGeneralLicenseDevices.Image = global::Lanrolin.Interface.Properties.Resources.Devices32;
            this.rbtnGeneralLicenseDevices.SmallImage = global::Lanrolin.Interface.Properties.Resources.Devices16;
            this.rbtnGeneralLicenseDevices.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnGeneralLicenseDevices.Tag = null;
            this.rbtnGeneralLicenseDevices.Text = "Ports";
            this.rbtnGeneralLicenseDevices.ToolTip = "Ports And Devices";
            this.rbtnGeneralLicenseDevices.ToolTipImage = global::Lanrolin.Interface.Properties.Resources.Help16;
            this.rbtnGeneralLicenseDevices.ToolTipTitle = "Choose the ports of the outgoing printing devices licensed.";
            this.rbtnGeneralLicenseDevices.Click += new System.EventHandler(this.rbtnGeneralLicenseDevices_Click);
            // 
            // rtabTools
            // 
            this.rtabTools.Panels.Add(this.rpnlToolsMisc);
            this.rtabTools.Panels.Add(this.rpnlToolsEncoding);
            this.rtabTools.Tag = null;
            this.rtabTools.Text = "Tools";
            // 
            // rpnlToolsEncoding
            // 
            this.rpnlToolsEncoding.Items.Add(this.rbtnToolsEncodingEncryptor);
            this.rpnlToolsEncoding.Tag = null;
            this.rpnlToolsEncoding.Text = "Encoding";
            // 
            // rbtnToolsEncodingEncryptor
            // 
            this.rbtnToolsEncodingEncryptor.AltKey = null;
            this.rbtnToolsEncodingEncryptor.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnToolsEncodingEncryptor.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnToolsEncodingEncryptor.Image = global::Lanrolin.Interface.Properties.Resources.LockT32;
            this.rbtnToolsEncodingEncryptor.SmallImage = global::Lanrolin.Interface.Properties.Resources.LockT16;
            this.rbtnToolsEncodingEncryptor.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnToolsEncodingEncryptor.Tag = null;
            this.rbtnToolsEncodingEncryptor.Text = "Encrypt";
            this.rbtnToolsEncodingEncryptor.ToolTip = null;
            this.rbtnToolsEncodingEncryptor.ToolTipImage = null;
            this.rbtnToolsEncodingEncryptor.ToolTipTitle = null;
            this.rbtnToolsEncodingEncryptor.Click += new System.EventHandler(this.rbtnToolsEncodingEncryptor_Click);
            // 
            // rpnlToolsMisc
            // 
            this.rpnlToolsMisc.Items.Add(this.rbtnToolsMiscBackup);
            this.rpnlToolsMisc.Items.Add(this.rbtnToolsMiscRecoverJobs);
            this.rpnlToolsMisc.Items.Add(this.rbtnToolsMiscEmbeddedDataViewer);
            this.rpnlToolsMisc.Tag = null;
            this.rpnlToolsMisc.Text = "Misc";
            // 
            // rbtnToolsMiscBackup
            // 
            this.rbtnToolsMiscBackup.AltKey = null;
            this.rbtnToolsMiscBackup.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnToolsMiscBackup.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnToolsMiscBackup.Image = global::Lanrolin.Interface.Properties.Resources.Zip32;
            this.rbtnToolsMiscBackup.SmallImage = global::Lanrolin.Interface.Properties.Resources.Zip16;
            this.rbtnToolsMiscBackup.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnToolsMiscBackup.Tag = null;
            this.rbtnToolsMiscBackup.Text = "Save Backup";
            this.rbtnToolsMiscBackup.ToolTip = null;
            this.rbtnToolsMiscBackup.ToolTipImage = null;
            this.rbtnToolsMiscBackup.ToolTipTitle = null;
            this.rbtnToolsMiscBackup.Click += new System.EventHandler(this.rbtnToolsMiscBackup_Click);
            // 
            // rbtnToolsMiscRecoverJobs
            // 
            this.rbtnToolsMiscRecoverJobs.AltKey = null;
            this.rbtnToolsMiscRecoverJobs.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnToolsMiscRecoverJobs.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnToolsMiscRecoverJobs.Image = global::Lanrolin.Interface.Properties.Resources.FileCogs32;
            this.rbtnToolsMiscRecoverJobs.SmallImage = global::Lanrolin.Interface.Properties.Resources.FileCogs16;
            this.rbtnToolsMiscRecoverJobs.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnToolsMiscRecoverJobs.Tag = null;
            this.rbtnToolsMiscRecoverJobs.Text = "Recover Jobs";
            this.rbtnToolsMiscRecoverJobs.ToolTip = null;
            this.rbtnToolsMiscRecoverJobs.ToolTipImage = null;
            this.rbtnToolsMiscRecoverJobs.ToolTipTitle = null;
            this.rbtnToolsMiscRecoverJobs.Click += new System.EventHandler(this.rbtnToolsMiscRecoverJobs_Click);
            // 
            // rbtnToolsMiscEmbeddedDataViewer
            // 
            this.rbtnToolsMiscEmbeddedDataViewer.AltKey = null;
            this.rbtnToolsMiscEmbeddedDataViewer.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.rbtnToolsMiscEmbeddedDataViewer.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.rbtnToolsMiscEmbeddedDataViewer.Image = global::Lanrolin.Interface.Properties.Resources.Script16;
            this.rbtnToolsMiscEmbeddedDataViewer.SmallImage = global::Lanrolin.Interface.Properties.Resources.Script16;
            this.rbtnToolsMiscEmbeddedDataViewer.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.rbtnToolsMiscEmbeddedDataViewer.Tag = null;
            this.rbtnToolsMiscEmbeddedDataViewer.Text = "Embedded Data Viewer";
            this.rbtnToolsMiscEmbeddedDataViewer.ToolTip = null;
            this.rbtnToolsMiscEmbeddedDataViewer.ToolTipImage = null;
            this.rbtnToolsMiscEmbeddedDataViewer.ToolTipTitle = null;
            this.rbtnToolsMiscEmbeddedDataViewer.Click += new System.EventHandler(this.rbtnToolsMiscEmbeddedDataViewer_Click);
            // 
            // jobControlBindingSource
            // 
            this.jobControlBindingSource.DataSource = new Lanrolin.Core.SortableBindingList<Lanrolin.Core.JobControl>();
            // 
            // dgvJobs
            // 
            this.dgvJobs.AllowUserToAddRows = false;
            this.dgvJobs.AllowUserToOrderColumns = true;
            this.dgvJobs.AutoGenerateColumns = false;
            this.dgvJobs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvJobs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvJobs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.pathDataGridViewTextBoxColumn,
            this.saveDataGridViewCheckBoxColumn,
            this.errorDataGridViewTextBoxColumn,
            this.jobNumberDataGridViewTextBoxColumn,
            this.jobNameDataGridViewTextBoxColumn,
            this.documentDataGridViewTextBoxColumn,
            this.userNameDataGridViewTextBoxColumn,
            this.sourcePrinterDataGridViewTextBoxColumn,
            this.spoolDateTimeDataGridViewTextBoxColumn,
            this.sizeDataGridViewTextBoxColumn,
            this.pagesCnvDataGridViewTextBoxColumn,
            this.pagesJobDataGridViewTextBoxColumn,
            this.orgFileDataGridViewTextBoxColumn,
            this.cnvFileDataGridViewTextBoxColumn,
            this.jobFileDataGridViewTextBoxColumn,
            this.logDataGridViewTextBoxColumn,
            this.templateDataGridViewTextBoxColumn,
            this.TemplateID,
            this.actionPrintDataGridViewCheckBoxColumn,
            this.actionSignDataGridViewCheckBoxColumn,
            this.actionArchiveDataGridViewCheckBoxColumn,
            this.actionMailDataGridViewCheckBoxColumn});
            this.dgvJobs.ContextMenuStrip = this.cmsJobs;
            this.dgvJobs.DataSource = this.jobControlBindingSource;
            this.dgvJobs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvJobs.EnableHeadersVisualStyles = false;
            this.dgvJobs.Location = new System.Drawing.Point(0, 138);
            this.dgvJobs.Margin = new System.Windows.Forms.Padding(2);
            this.dgvJobs.Name = "dgvJobs";
            this.dgvJobs.RowTemplate.Height = 24;
            this.dgvJobs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvJobs.Size = new System.Drawing.Size(732, 200);
            this.dgvJobs.TabIndex = 1;
            this.dgvJobs.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvJobs_CellDoubleClick);
            this.dgvJobs.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvJobs_CellFormatting);
            this.dgvJobs.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.dgvJobs_RowPrePaint);
            this.dgvJobs.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvJobs_RowPostPaint);
            this.dgvJobs.RowHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvJobs_RowHeaderMouseDoubleClick);
            this.dgvJobs.Sorted += new System.EventHandler(this.dgvJobs_Sorted);
            this.dgvJobs.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgvJobs_UserDeletingRow);
            this.dgvJobs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvJobs_KeyDown);
            this.dgvJobs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvJobs_MouseDown);
            // 
            // cmsJobs
            // 
            this.cmsJobs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiJobsView,
            this.tsmiJobsPrint,
            this.tsmiJobsDelete,
            this.tsmiJobsLog,
            this.tsmiProcess,
            this.tsmiSave});
            this.cmsJobs.Name = "cmsJobs";
            this.cmsJobs.Size = new System.Drawing.Size(142, 136);
            // 
            // tsmiJobsView
            // 
            this.tsmiJobsView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsmiJobsView.Name = "tsmiJobsView";
            this.tsmiJobsView.Size = new System.Drawing.Size(141, 22);
            this.tsmiJobsView.Text = "View";
            this.tsmiJobsView.Click += new System.EventHandler(this.rbtnGeneralJobView_Click);
            // 
            // tsmiJobsPrint
            // 
            this.tsmiJobsPrint.Name = "tsmiJobsPrint";
            this.tsmiJobsPrint.Size = new System.Drawing.Size(141, 22);
            this.tsmiJobsPrint.Text = "Print";
            this.tsmiJobsPrint.Click += new System.EventHandler(this.rbtnGeneralJobReprint_Click);
            // 
            // tsmiJobsDelete
            // 
            this.tsmiJobsDelete.Name = "tsmiJobsDelete";
            this.tsmiJobsDelete.Size = new System.Drawing.Size(141, 22);
            this.tsmiJobsDelete.Text = "Delete";
            this.tsmiJobsDelete.Click += new System.EventHandler(this.rbtnGeneralJobDelete_Click);
            // 
            // tsmiJobsLog
            // 
            this.tsmiJobsLog.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiJobsLogLocateFile});
            this.tsmiJobsLog.Name = "tsmiJobsLog";
            this.tsmiJobsLog.Size = new System.Drawing.Size(141, 22);
            this.tsmiJobsLog.Text = "Log";
            this.tsmiJobsLog.Click += new System.EventHandler(this.rbtnGeneralJobLog_Click);
            // 
            // tsmiJobsLogLocateFile
            // 
            this.tsmiJobsLogLocateFile.Name = "tsmiJobsLogLocateFile";
            this.tsmiJobsLogLocateFile.Size = new System.Drawing.Size(141, 22);
            this.tsmiJobsLogLocateFile.Text = "Open File Location";
            this.tsmiJobsLogLocateFile.Click += new System.EventHandler(this.rbtnGeneralJobLogLocateFile_Click);
            // 
            // tsmiProcess
            // 
            this.tsmiProcess.Name = "tsmiProcess";
            this.tsmiProcess.Size = new System.Drawing.Size(141, 22);
            this.tsmiProcess.Text = "Process";
            this.tsmiProcess.Click += new System.EventHandler(this.tsmiProcess_Click);
            // 
            // stsStatus
            // 
            this.stsStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslJobsNumberLabel,
            this.tsslJobsNumber,
            this.tsslLastJobLabel,
            this.tsslLastJobNumber});
            this.stsStatus.Location = new System.Drawing.Point(0, 338);
            this.stsStatus.Name = "stsStatus";
            this.stsStatus.Padding = new System.Windows.Forms.Padding(1, 0, 10, 0);
            this.stsStatus.Size = new System.Drawing.Size(732, 22);
            this.stsStatus.TabIndex = 2;
            this.stsStatus.Text = "statusStrip1";
            this.stsStatus.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.stsStatus_ItemClicked);
            // 
            // tsslJobsNumberLabel
            // 
            this.tsslJobsNumberLabel.Name = "tsslJobsNumberLabel";
            this.tsslJobsNumberLabel.Size = new System.Drawing.Size(97, 17);
            this.tsslJobsNumberLabel.Text = "Number of Jobs: ";
            // 
            // tsslJobsNumber
            // 
            this.tsslJobsNumber.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Right | System.Windows.Forms.ToolStripStatusLabelBorderSides.None)));
            this.tsslJobsNumber.Name = "tsslJobsNumber";
            this.tsslJobsNumber.Size = new System.Drawing.Size(4, 17);
            // 
            // tsslLastJobLabel
            // 
            this.tsslLastJobLabel.Name = "tsslLastJobLabel";
            this.tsslLastJobLabel.Size = new System.Drawing.Size(102, 17);
            this.tsslLastJobLabel.Text = "Last Job Number: ";
            // 
            // tsslLastJobNumber
            // 
            this.tsslLastJobNumber.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Right | System.Windows.Forms.ToolStripStatusLabelBorderSides.None)));
            this.tsslLastJobNumber.Name = "tsslLastJobNumber";
            this.tsslLastJobNumber.Size = new System.Drawing.Size(4, 17);
            // 
            // fswSpool
            // 
            this.fswSpool.EnableRaisingEvents = true;
            this.fswSpool.Filter = "*.?tl";
            this.fswSpool.SynchronizingObject = this;
            this.fswSpool.Changed += new System.IO.FileSystemEventHandler(this.fswSpool_Awake);
            this.fswSpool.Created += new System.IO.FileSystemEventHandler(this.fswSpool_Awake);
            this.fswSpool.Deleted += new System.IO.FileSystemEventHandler(this.fswSpool_Awake);
            // 
            // dlgPrint
            // 
            this.dlgPrint.AllowPrintToFile = false;
            this.dlgPrint.AllowSomePages = true;
            this.dlgPrint.UseEXDialog = true;
            // 
            // tsmiSave
            // 
            this.tsmiSave.Name = "tsmiSave";
            this.tsmiSave.Size = new System.Drawing.Size(141, 22);
            this.tsmiSave.Text = "Save/Unsave";
            this.tsmiSave.Click += new System.EventHandler(this.tsmiSave_Click);
            // 
            // pathDataGridViewTextBoxColumn
            // 
            this.pathDataGridViewTextBoxColumn.DataPropertyName = "Path";
            this.pathDataGridViewTextBoxColumn.HeaderText = "Path";
            this.pathDataGridViewTextBoxColumn.Name = "pathDataGridViewTextBoxColumn";
            this.pathDataGridViewTextBoxColumn.ReadOnly = true;
            this.pathDataGridViewTextBoxColumn.Visible = false;
            // 
            // saveDataGridViewCheckBoxColumn
            // 
            this.saveDataGridViewCheckBoxColumn.DataPropertyName = "Save";
            this.saveDataGridViewCheckBoxColumn.HeaderText = "Save";
            this.saveDataGridViewCheckBoxColumn.Name = "saveDataGridViewCheckBoxColumn";
            this.saveDataGridViewCheckBoxColumn.Visible = false;
            // 
            // errorDataGridViewTextBoxColumn
            // 
            this.errorDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.errorDataGridViewTextBoxColumn.DataPropertyName = "Error";
            this.errorDataGridViewTextBoxColumn.HeaderText = "Error";
            this.errorDataGridViewTextBoxColumn.MinimumWidth = 2;
            this.errorDataGridViewTextBoxColumn.Name = "errorDataGridViewTextBoxColumn";
            this.errorDataGridViewTextBoxColumn.ReadOnly = true;
            this.errorDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.errorDataGridViewTextBoxColumn.Visible = false;
            this.errorDataGridViewTextBoxColumn.Width = 2;
            // 
            // jobNumberDataGridViewTextBoxColumn
            // 
            this.jobNumberDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.jobNumberDataGridViewTextBoxColumn.DataPropertyName = "JobNumber";
            this.jobNumberDataGridViewTextBoxColumn.HeaderText = "Job Number";
            this.jobNumberDataGridViewTextBoxColumn.Name = "jobNumberDataGridViewTextBoxColumn";
            this.jobNumberDataGridViewTextBoxColumn.ReadOnly = true;
            this.jobNumberDataGridViewTextBoxColumn.Width = 89;
            // 
            // jobNameDataGridViewTextBoxColumn
            // 
            this.jobNameDataGridViewTextBoxColumn.DataPropertyName = "JobName";
            this.jobNameDataGridViewTextBoxColumn.HeaderText = "Job Name";
            this.jobNameDataGridViewTextBoxColumn.Name = "jobNameDataGridViewTextBoxColumn";
            //
            // documentDataGridViewTextBoxColumn
            // 
            this.documentDataGridViewTextBoxColumn.DataPropertyName = "Document";
            this.documentDataGridViewTextBoxColumn.HeaderText = "Document";
            this.documentDataGridViewTextBoxColumn.Name = "documentDataGridViewTextBoxColumn";
            this.documentDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // userNameDataGridViewTextBoxColumn
            // 
            this.userNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.userNameDataGridViewTextBoxColumn.DataPropertyName = "UserName";
            this.userNameDataGridViewTextBoxColumn.HeaderText = "User Name";
            this.userNameDataGridViewTextBoxColumn.Name = "userNameDataGridViewTextBoxColumn";
            this.userNameDataGridViewTextBoxColumn.ReadOnly = true;
            this.userNameDataGridViewTextBoxColumn.Width = 85;
            // 
            // sourcePrinterDataGridViewTextBoxColumn
            // 
            this.sourcePrinterDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.sourcePrinterDataGridViewTextBoxColumn.DataPropertyName = "SourcePrinter";
            this.sourcePrinterDataGridViewTextBoxColumn.HeaderText = "Printer";
            this.sourcePrinterDataGridViewTextBoxColumn.Name = "sourcePrinterDataGridViewTextBoxColumn";
            this.sourcePrinterDataGridViewTextBoxColumn.ReadOnly = true;
            this.sourcePrinterDataGridViewTextBoxColumn.Width = 62;
            // 
            // spoolDateTimeDataGridViewTextBoxColumn
            // 
            this.spoolDateTimeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.spoolDateTimeDataGridViewTextBoxColumn.DataPropertyName = "SpoolDateTime";
            this.spoolDateTimeDataGridViewTextBoxColumn.HeaderText = "Date & Time";
            this.spoolDateTimeDataGridViewTextBoxColumn.Name = "spoolDateTimeDataGridViewTextBoxColumn";
            this.spoolDateTimeDataGridViewTextBoxColumn.ReadOnly = true;
            this.spoolDateTimeDataGridViewTextBoxColumn.Width = 90;
            // 
            // sizeDataGridViewTextBoxColumn
            // 
            this.sizeDataGridViewTextBoxColumn.DataPropertyName = "Size";
            this.sizeDataGridViewTextBoxColumn.HeaderText = "Size";
            this.sizeDataGridViewTextBoxColumn.Name = "sizeDataGridViewTextBoxColumn";
            this.sizeDataGridViewTextBoxColumn.ReadOnly = true;
            this.sizeDataGridViewTextBoxColumn.Visible = false;
            // 
            // pagesCnvDataGridViewTextBoxColumn
            // 
            this.pagesCnvDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.pagesCnvDataGridViewTextBoxColumn.DataPropertyName = "PagesCnv";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.pagesCnvDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this.pagesCnvDataGridViewTextBoxColumn.HeaderText = "Pages";
            this.pagesCnvDataGridViewTextBoxColumn.Name = "pagesCnvDataGridViewTextBoxColumn";
            this.pagesCnvDataGridViewTextBoxColumn.ReadOnly = true;
            this.pagesCnvDataGridViewTextBoxColumn.Width = 62;
            // 
            // pagesJobDataGridViewTextBoxColumn
            // 
            this.pagesJobDataGridViewTextBoxColumn.DataPropertyName = "PagesJob";
            this.pagesJobDataGridViewTextBoxColumn.HeaderText = "PagesJob";
            this.pagesJobDataGridViewTextBoxColumn.Name = "pagesJobDataGridViewTextBoxColumn";
            this.pagesJobDataGridViewTextBoxColumn.ReadOnly = true;
            this.pagesJobDataGridViewTextBoxColumn.Visible = false;
            // 
            // orgFileDataGridViewTextBoxColumn
            // 
            this.orgFileDataGridViewTextBoxColumn.DataPropertyName = "OrgFile";
            this.orgFileDataGridViewTextBoxColumn.HeaderText = "OrgFile";
            this.orgFileDataGridViewTextBoxColumn.Name = "orgFileDataGridViewTextBoxColumn";
            this.orgFileDataGridViewTextBoxColumn.ReadOnly = true;
            this.orgFileDataGridViewTextBoxColumn.Visible = false;
            // 
            // cnvFileDataGridViewTextBoxColumn
            // 
            this.cnvFileDataGridViewTextBoxColumn.DataPropertyName = "CnvFile";
            this.cnvFileDataGridViewTextBoxColumn.HeaderText = "CnvFile";
            this.cnvFileDataGridViewTextBoxColumn.Name = "cnvFileDataGridViewTextBoxColumn";
            this.cnvFileDataGridViewTextBoxColumn.ReadOnly = true;
            this.cnvFileDataGridViewTextBoxColumn.Visible = false;
            // 
            // jobFileDataGridViewTextBoxColumn
            // 
            this.jobFileDataGridViewTextBoxColumn.DataPropertyName = "JobFile";
            this.jobFileDataGridViewTextBoxColumn.HeaderText = "JobFile";
            this.jobFileDataGridViewTextBoxColumn.Name = "jobFileDataGridViewTextBoxColumn";
            this.jobFileDataGridViewTextBoxColumn.ReadOnly = true;
            this.jobFileDataGridViewTextBoxColumn.Visible = false;
            // 
            // logDataGridViewTextBoxColumn
            // 
            this.logDataGridViewTextBoxColumn.DataPropertyName = "Log";
            this.logDataGridViewTextBoxColumn.HeaderText = "Log";
            this.logDataGridViewTextBoxColumn.Name = "logDataGridViewTextBoxColumn";
            this.logDataGridViewTextBoxColumn.ReadOnly = true;
            this.logDataGridViewTextBoxColumn.Visible = false;
            // 
            // templateDataGridViewTextBoxColumn
            // 
            this.templateDataGridViewTextBoxColumn.DataPropertyName = "Template";
            this.templateDataGridViewTextBoxColumn.HeaderText = "Template Path";
            this.templateDataGridViewTextBoxColumn.Name = "templateDataGridViewTextBoxColumn";
            this.templateDataGridViewTextBoxColumn.ReadOnly = true;
            this.templateDataGridViewTextBoxColumn.Visible = false;
            // 
            // TemplateID
            // 
            this.TemplateID.DataPropertyName = "TemplateID";
            this.TemplateID.HeaderText = "Template";
            this.TemplateID.Name = "TemplateID";
            this.TemplateID.ReadOnly = true;
            // 
            // actionPrintDataGridViewCheckBoxColumn
            // 
            this.actionPrintDataGridViewCheckBoxColumn.DataPropertyName = "ActionPrint";
            this.actionPrintDataGridViewCheckBoxColumn.HeaderText = "ActionPrint";
            this.actionPrintDataGridViewCheckBoxColumn.Name = "actionPrintDataGridViewCheckBoxColumn";
            this.actionPrintDataGridViewCheckBoxColumn.ReadOnly = true;
            this.actionPrintDataGridViewCheckBoxColumn.Visible = false;
            // 
            // actionSignDataGridViewCheckBoxColumn
            // 
            this.actionSignDataGridViewCheckBoxColumn.DataPropertyName = "ActionSign";
            this.actionSignDataGridViewCheckBoxColumn.HeaderText = "ActionSign";
            this.actionSignDataGridViewCheckBoxColumn.Name = "actionSignDataGridViewCheckBoxColumn";
            this.actionSignDataGridViewCheckBoxColumn.ReadOnly = true;
            this.actionSignDataGridViewCheckBoxColumn.Visible = false;
            // 
            // actionArchiveDataGridViewCheckBoxColumn
            // 
            this.actionArchiveDataGridViewCheckBoxColumn.DataPropertyName = "ActionArchive";
            this.actionArchiveDataGridViewCheckBoxColumn.HeaderText = "ActionArchive";
            this.actionArchiveDataGridViewCheckBoxColumn.Name = "actionArchiveDataGridViewCheckBoxColumn";
            this.actionArchiveDataGridViewCheckBoxColumn.ReadOnly = true;
            this.actionArchiveDataGridViewCheckBoxColumn.Visible = false;
            // 
            // actionMailDataGridViewCheckBoxColumn
            // 
            this.actionMailDataGridViewCheckBoxColumn.DataPropertyName = "ActionMail";
            this.actionMailDataGridViewCheckBoxColumn.HeaderText = "ActionMail";
            this.actionMailDataGridViewCheckBoxColumn.Name = "actionMailDataGridViewCheckBoxColumn";
            this.actionMailDataGridViewCheckBoxColumn.ReadOnly = true;
            this.actionMailDataGridViewCheckBoxColumn.Visible = false;
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(732, 360);
            this.Controls.Add(this.dgvJobs);
            this.Controls.Add(this.ribbonMenu);
            this.Controls.Add(this.stsStatus);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::Lanrolin.Interface.Properties.Settings.Default, "MainWindowLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = global::Lanrolin.Interface.Properties.Settings.Default.MainWindowLocation;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "MainWindow";
            this.Text = "Lanrolin";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MainWindow_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.dgvJobs)).EndInit();
            this.cmsJobs.ResumeLayout(false);
            this.stsStatus.ResumeLayout(false);
            this.stsStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fswSpool)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobControlBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Ribbon ribbonMenu;
        private System.Windows.Forms.RibbonTab rtabGeneral;
        private System.Windows.Forms.RibbonTab rtabTools;
        private System.Windows.Forms.RibbonPanel rpnlToolsEncoding;
        private System.Windows.Forms.RibbonButton rbtnToolsEncodingEncryptor;
        private System.Windows.Forms.RibbonPanel rpnlToolsMisc;
        private System.Windows.Forms.RibbonButton rbtnToolsMiscBackup;
        private System.Windows.Forms.RibbonButton rbtnToolsMiscRecoverJobs;
        private System.Windows.Forms.RibbonButton rbtnToolsMiscEmbeddedDataViewer;
        private System.Windows.Forms.DataGridView dgvJobs;
        private System.Windows.Forms.StatusStrip stsStatus;
        private System.IO.FileSystemWatcher fswSpool;
        private System.Windows.Forms.RibbonPanel rpnlGeneralInterface;
        private System.Windows.Forms.RibbonButton rbtnGeneralInterfaceSave;
        private System.Windows.Forms.RibbonButton rbtnGeneralInterfaceRefresh;
        private System.Windows.Forms.BindingSource jobControlBindingSource;
        private System.Windows.Forms.RibbonButton rbtnHelpMenu;
        private System.Windows.Forms.RibbonButton rbtnHelpAbout;
        private System.Windows.Forms.ToolStripStatusLabel tsslJobsNumberLabel;
        private System.Windows.Forms.ToolStripStatusLabel tsslJobsNumber;
        private System.Windows.Forms.ToolStripStatusLabel tsslLastJobLabel;
        private System.Windows.Forms.ToolStripStatusLabel tsslLastJobNumber;
        private System.Windows.Forms.RibbonOrbOptionButton rbtnOrbClose;
        private System.Windows.Forms.RibbonPanel rpnlGeneralJob;
        private System.Windows.Forms.RibbonButton rbtnGeneralJobReprint;
        private System.Windows.Forms.PrintDialog dlgPrint;
        private System.Windows.Forms.RibbonPanel rpnlGeneralLicense;
        private System.Windows.Forms.RibbonButton rbtnGeneralLicenseCode;
        private System.Windows.Forms.RibbonButton rbtnGeneralLicenseDevices;
        private System.Windows.Forms.RibbonButton rbtnGeneralJobView;
        private System.Windows.Forms.RibbonButton rbtnGeneralJobDelete;
        private System.Windows.Forms.ContextMenuStrip cmsJobs;
        private System.Windows.Forms.ToolStripMenuItem tsmiJobsView;
        private System.Windows.Forms.ToolStripMenuItem tsmiJobsPrint;
        private System.Windows.Forms.ToolStripMenuItem tsmiJobsDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmiJobsLog;
        private System.Windows.Forms.ToolStripMenuItem tsmiJobsLogLocateFile;
        private System.Windows.Forms.RibbonButton rbtnGeneralJobLog;
        private System.Windows.Forms.RibbonButton rbtnGeneralJobLogLocateFile;
        private System.Windows.Forms.RibbonButton rbtnGeneralInterfaceSettings;
        private System.Windows.Forms.RibbonButton rbtnGeneralInterfacePrinters;
        private System.Windows.Forms.RibbonButton rbtnGeneralInterfaceLog;
        private System.Windows.Forms.RibbonButton rbtnGeneralOnErrorSave;
        private System.Windows.Forms.RibbonButton rbtnGeneralOnErrorPrint;
        private System.Windows.Forms.RibbonPanel rpnlGeneralOnError;
        private System.Windows.Forms.RibbonButton rbtnHelpShow;
        private System.Windows.Forms.RibbonButton rbtnGeneralInterfaceTraker;
        private System.Windows.Forms.RibbonButton rbtnGeneralInterfaceFreeze;
        private System.Windows.Forms.RibbonButton rbtnGeneralInterfaceSearch;
        private System.Windows.Forms.RibbonButton rbtnGeneralInterfaceSearchNext;
        private System.Windows.Forms.RibbonButton rbtnGeneralInterfaceFilter;
        private System.Windows.Forms.RibbonButton rbtnGeneralInterfaceFilterReapply;
        private System.Windows.Forms.RibbonButton rbtnGeneralInterfaceFilterClear;
        private System.Windows.Forms.ToolStripMenuItem tsmiProcess;
        private System.Windows.Forms.RibbonButton rbtnGeneralJobProcess;
        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
        private System.Windows.Forms.DataGridViewTextBoxColumn pathDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn saveDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn errorDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn jobNumberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn jobNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn documentDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn userNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sourcePrinterDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn spoolDateTimeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sizeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pagesCnvDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pagesJobDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn orgFileDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cnvFileDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn jobFileDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn logDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn templateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TemplateID;
        private System.Windows.Forms.DataGridViewCheckBoxColumn actionPrintDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn actionSignDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn actionArchiveDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn actionMailDataGridViewCheckBoxColumn;
    }
}
