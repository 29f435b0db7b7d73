/*
 * Runs a Windows Forms panel that manages a Windows service, edits its settings in the registry
 * and shows two tables from a .mdb database file. A one-second timer polls the service through
 * ServiceHelper and the shared ServiceController. Each tick refreshes the status text, the Play
 * and Stop buttons, the start-mode combo and the Install or Uninstall caption. The button handlers
 * only send commands, and the next tick shows the outcome. The constructor reads the settings
 * once, and each control's change handler writes its value back. The Load handler points both
 * table adapters at the database file before filling the grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Lanrolin.Core;

namespace Lanrolin.Interface
{
	public class SignPadWindow : Form
	{
		//Ta servis je zakodiran v nazive servisa ("ime paketa" + "service", tako je bil narejen),
		//ker se ga direktno invoka z gumbi.
		private const string serviceName = "LanrolinSignPadService";
		private const string serviceDisplay = "Lanrolin SignPad Service";
		/// <summary>
		/// Full path of the service executable, passed to ServiceHelper.InstallAndStart when the
		/// service is installed.
		/// </summary>
		private readonly string serviceFile;

		/// <summary>
		/// A single controller is reused for every poll and command, so Refresh must run before
		/// Status is read, or the cached status is shown.
		/// </summary>
		private ServiceController sc;
		private IContainer components;
		private Button btnSignPadStop;
		private Button btnSignPadPlay;
		private Label label1;
		private TextBox txtSignPadStatus;
		private Button btnSignPadResetDB;
		private Timer tmrCheckStatus;
		private NumericUpDown nudSignPadInterval;
		private CheckBox chkSignPadLog;
		private Label label2;
		private DataGridView dvgSignPadDocuments;
		private SignPadDataSet signPadDataSet;
		private BindingSource docsBindingSource;
		private SignPadDataSetTableAdapters.DocsTableAdapter docsTableAdapter;
		private DataGridViewTextBoxColumn docIDDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn pathDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn statusDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn padIPDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn portDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn padStatusDataGridViewTextBoxColumn;
		private Label label3;
		private Label label4;
		private DataGridView dvgSignPadSignatures;
		private SignPadDataSet1 signPadDataSet1;
		private BindingSource sigsBindingSource;
		private SignPadDataSet1TableAdapters.SigsTableAdapter sigsTableAdapter;
		private DataGridViewTextBoxColumn sigIDDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn docIDDataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn pageDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn xDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn yDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn wDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn hDataGridViewTextBoxColumn;
		private DataGridViewCheckBoxColumn mandatoryDataGridViewCheckBoxColumn;
		private Label label5;
		private NumericUpDown nudSignPadLongInterval;
		private ComboBox cmbSignPadStartType;
		private Button btnInstall;
		private Button btnRefresh;
		private Label label6;
		private NumericUpDown nudPauseInterval;
		
		public SignPadWindow()
		{
			// Plain concatenation, so LanrolinDirectory must end with a path separator.
			serviceFile = Settings.LanrolinDirectory + "Lanrolin.SignPad.Service.exe";
			sc = new ServiceController(serviceName);
			// Must run first, because every statement below touches controls created here.
			InitializeComponent();
			// One manual tick fills in the status right away instead of after the first one-second
			// interval.
			tmrCheckStatus_Tick(null, new EventArgs());
			tmrCheckStatus.Start();

			//Combo box are restart policy
			cmbSignPadStartType.Items.Clear();
			// Replaces the designer's items with the exact ServiceStartMode names, such as
			// Automatic rather than Auto, so that Enum.GetName results can be selected and
			// Enum.Parse can read the choice back.
			foreach (string type in Enum.GetNames(typeof(ServiceStartMode)))
				cmbSignPadStartType.Items.Add(type);

			//Combo box need initial values
			if (ServiceHelper.ServiceIsInstalled(serviceName))
			{
				cmbSignPadStartType.SelectedItem = Enum.GetName(typeof(ServiceStartMode), ServiceHelper.GetServiceStartMode(serviceName));
				btnInstall.Text = "Uninstall";
			}
			else
			{
				cmbSignPadStartType.SelectedItem = Enum.GetName(typeof(ServiceStartMode), ServiceStartMode.Disabled);
				btnInstall.Text = "Install";
			}

			//Get service data from registry
			nudSignPadInterval.Minimum = 0;
			// Minimum and Maximum are set before Value because NumericUpDown defaults to a maximum
			// of 100, and assigning 1000 first would throw.
			nudSignPadInterval.Maximum = int.MaxValue;
			// GetValue returns null when the key itself is missing, hence the fallback. With no
			// key, 1000.0 becomes "1000" and then decimal 1000. Setting a nonzero Value raises
			// ValueChanged, which writes the value straight back as a string.
			nudSignPadInterval.Value = decimal.Parse((Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\TORDALOR\\Lanrolin", "Interval", 1000.0) ?? 1000.0).ToString());
			nudSignPadLongInterval.Minimum = 0;
			nudSignPadLongInterval.Maximum = int.MaxValue;
			nudSignPadLongInterval.Value = decimal.Parse((Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\TORDALOR\\Lanrolin", "LongInterval", 300000.0) ?? 300000.0).ToString());
			nudPauseInterval.Minimum = 0;
			nudPauseInterval.Maximum = int.MaxValue;
			nudPauseInterval.Value = int.Parse((Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\TORDALOR\\Lanrolin", "PauseInterval", 1000) ?? 1000).ToString());
			// bool.Parse accepts the "True" and "False" strings that chkSignPadLog_CheckedChanged
			// writes, in any letter case.
			chkSignPadLog.Checked = bool.Parse((Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\TORDALOR\\Lanrolin", "Debug", "false") ?? "false").ToString());
		}

		private void btnSignPadPlay_Click(object sender, EventArgs e)
		{
			sc.Start();
		}

		private void btnSignPadStop_Click(object sender, EventArgs e)
		{
			sc.Stop();
		}

		private void btnSignPadResetDB_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// A Running service enables only Stop, a Stopped one only Play, and a Paused one both.
		/// Pending states and unknown values disable both buttons.
		/// </summary>
		private void tmrCheckStatus_Tick(object sender, EventArgs e)
		{
			if (ServiceHelper.ServiceIsInstalled(serviceName))
			{
				sc.Refresh();
				switch (sc.Status)
				{
					case ServiceControllerStatus.ContinuePending:
						txtSignPadStatus.Text = "Continue Pending";
						btnSignPadPlay.Enabled = false;
						btnSignPadStop.Enabled = false;
						break;
					case ServiceControllerStatus.PausePending:
						txtSignPadStatus.Text = "Pause Pending";
						btnSignPadPlay.Enabled = false;
						btnSignPadStop.Enabled = false;
						break;
					case ServiceControllerStatus.Paused:
						txtSignPadStatus.Text = "Paused";
						btnSignPadPlay.Enabled = true;
						btnSignPadStop.Enabled = true;
						break;
					case ServiceControllerStatus.Running:
						txtSignPadStatus.Text = "Running";
						btnSignPadPlay.Enabled = false;
						btnSignPadStop.Enabled = true;
						break;
					case ServiceControllerStatus.StartPending:
						txtSignPadStatus.Text = "Start Pending";
						btnSignPadPlay.Enabled = false;
						btnSignPadStop.Enabled = false;
						break;
					case ServiceControllerStatus.StopPending:
						txtSignPadStatus.Text = "Stop Pending";
						btnSignPadPlay.Enabled = false;
						btnSignPadStop.Enabled = false;
						break;
					case ServiceControllerStatus.Stopped:
						txtSignPadStatus.Text = "Stopped";
						btnSignPadPlay.Enabled = true;
						btnSignPadStop.Enabled = false;
						break;
					default:
						txtSignPadStatus.Text = "Error";
						btnSignPadPlay.Enabled = false;
						btnSignPadStop.Enabled = false;
						break;
				}
				// Assigning SelectedItem in code does not raise SelectionChangeCommitted, so this
				// per-tick resync never changes the service's start mode.
				cmbSignPadStartType.SelectedItem = Enum.GetName(typeof(ServiceStartMode), ServiceHelper.GetServiceStartMode(serviceName));
				btnInstall.Text = "Uninstall";
			}
			else
			{
				txtSignPadStatus.Text = "Uninstalled";
				btnSignPadPlay.Enabled = false;
				btnSignPadStop.Enabled = false;
				cmbSignPadStartType.SelectedItem = Enum.GetName(typeof(ServiceStartMode), ServiceStartMode.Disabled);
				btnInstall.Text = "Install";
			}
		}

		private void nudSignPadInterval_ValueChanged(object sender, EventArgs e)
		{
			// These handlers write string values under HKEY_LOCAL_MACHINE on every change, so the
			// process needs write access to that key.
			Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\TORDALOR\\Lanrolin", "Interval", nudSignPadInterval.Value.ToString());
		}

		private void nudSignPadLongInterval_ValueChanged(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\TORDALOR\\Lanrolin", "LongInterval", nudSignPadLongInterval.Value.ToString());
		}

		private void nudPauseInterval_ValueChanged(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\TORDALOR\\Lanrolin", "PauseInterval", nudPauseInterval.Value.ToString());
		}

		private void chkSignPadLog_CheckedChanged(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\TORDALOR\\Lanrolin", "Debug", chkSignPadLog.Checked.ToString());
		}

		private void SignPadWindow_Load(object sender, EventArgs e)
		{
			// E.g. C:\Lanrolin\Lanrolin.Interface.exe gives C:\Lanrolin\SignPad.mdb.
			string lanrolinDir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SignPad.mdb");
			//Dodamo jet oledb engine type, ker je na 64-bit windowsih default 4 in zato ne dela. Če se namesti Access Database Engine takrat bi 
			//pa moralo bit notri 5. 
			string mdbConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + lanrolinDir + @";Jet OLEDB:Engine Type=5"; 
			
			// The connection strings must be set before the Fill calls below, and both adapters
			// read the same file.
			sigsTableAdapter.Connection.ConnectionString = mdbConnectionString;
			docsTableAdapter.Connection.ConnectionString = mdbConnectionString;

			// ClearBeforeFill is true on both adapters, so this call and btnRefresh_Click replace
			// the rows instead of appending duplicates.
			sigsTableAdapter.Fill(this.signPadDataSet1.Sigs);
			docsTableAdapter.Fill(signPadDataSet.Docs);


		}

		private void cmbSignPadStartType_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void btnInstall_Click(object sender, EventArgs e)
		{
			// The button caption is not changed here, because the next timer tick reads the new
			// install state and updates it.
			if (ServiceHelper.ServiceIsInstalled(serviceName))
			{
				ServiceHelper.Uninstall(serviceName);
				
			}
			else
			{
				//Dodaj listen URL
				ServiceHelper.AddNamespace("http://+:8099/Lanrolin/SignPad/");

				// The listen prefix is reserved before install, so the service can open its HTTP
				// listener on port 8099 as soon as it starts.
				ServiceHelper.InstallAndStart(serviceName, serviceDisplay, serviceFile);
			}
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			sigsTableAdapter.Fill(this.signPadDataSet1.Sigs);
			docsTableAdapter.Fill(signPadDataSet.Docs);
		}

		private void cmbSignPadStartType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// SelectedItem holds a ServiceStartMode name, so Enum.Parse maps "Manual" back to
			// ServiceStartMode.Manual.
			if (ServiceHelper.ServiceIsInstalled(serviceName))
				ServiceHelper.ChangeStartMode(sc.ServiceName, (ServiceStartMode)Enum.Parse(typeof(ServiceStartMode), cmbSignPadStartType.SelectedItem.ToString()));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out all controls and wires their event handlers. The grids show only
		/// their listed columns because AutoGenerateColumns is false. Each grid is bound through a
		/// BindingSource to one table, Docs or Sigs.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.btnSignPadStop = new Button();
			this.btnSignPadPlay = new Button();
			this.label1 = new Label();
			this.txtSignPadStatus = new TextBox();
			this.btnSignPadResetDB = new Button();
			this.tmrCheckStatus = new Timer(this.components);
			this.nudSignPadInterval = new NumericUpDown();
			this.chkSignPadLog = new CheckBox();
			this.label2 = new Label();
			this.dvgSignPadDocuments = new DataGridView();
			this.docIDDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.pathDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.statusDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.padIPDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.portDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.padStatusDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.docsBindingSource = new BindingSource(this.components);
			this.signPadDataSet = new SignPadDataSet();
			this.docsTableAdapter = new SignPadDataSetTableAdapters.DocsTableAdapter();
			this.label3 = new Label();
			this.label4 = new Label();
			this.dvgSignPadSignatures = new DataGridView();
			this.sigIDDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.docIDDataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
			this.pageDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.xDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.yDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.wDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.hDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.mandatoryDataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
			this.sigsBindingSource = new BindingSource(this.components);
			this.signPadDataSet1 = new SignPadDataSet1();
			this.sigsTableAdapter = new SignPadDataSet1TableAdapters.SigsTableAdapter();
			this.label5 = new Label();
			this.nudSignPadLongInterval = new NumericUpDown();
			this.cmbSignPadStartType = new ComboBox();
			this.btnInstall = new Button();
			this.btnRefresh = new Button();
			this.label6 = new Label();
			this.nudPauseInterval = new NumericUpDown();
			((ISupportInitialize)(this.nudSignPadInterval)).BeginInit();
			((ISupportInitialize)(this.dvgSignPadDocuments)).BeginInit();
			((ISupportInitialize)(this.docsBindingSource)).BeginInit();
			((ISupportInitialize)(this.signPadDataSet)).BeginInit();
			((ISupportInitialize)(this.dvgSignPadSignatures)).BeginInit();
			((ISupportInitialize)(this.sigsBindingSource)).BeginInit();
			((ISupportInitialize)(this.signPadDataSet1)).BeginInit();
			((ISupportInitialize)(this.nudSignPadLongInterval)).BeginInit();
			((ISupportInitialize)(this.nudPauseInterval)).BeginInit();
			this.SuspendLayout();
			// 
			// btnSignPadStop
			// 
			this.btnSignPadStop.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnSignPadStop.Image = global::Lanrolin.Interface.Properties.Resources.Stop32;
			this.btnSignPadStop.Location = new Point(382, 12);
			this.btnSignPadStop.Name = "btnSignPadStop";
			this.btnSignPadStop.Size = new Size(31, 34);
			this.btnSignPadStop.TabIndex = 0;
			this.btnSignPadStop.TextImageRelation = TextImageRelation.ImageAboveText;
			this.btnSignPadStop.UseVisualStyleBackColor = true;
			this.btnSignPadStop.Click += new EventHandler(this.btnSignPadStop_Click);
			// 
			// btnSignPadPlay
			// 
			this.btnSignPadPlay.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnSignPadPlay.Image = global::Lanrolin.Interface.Properties.Resources.Play32;
			this.btnSignPadPlay.Location = new Point(420, 12);
			this.btnSignPadPlay.Name = "btnSignPadPlay";
			this.btnSignPadPlay.Size = new Size(31, 34);
			this.btnSignPadPlay.TabIndex = 1;
			this.btnSignPadPlay.TextImageRelation = TextImageRelation.ImageAboveText;
			this.btnSignPadPlay.UseVisualStyleBackColor = true;
			this.btnSignPadPlay.Click += new EventHandler(this.btnSignPadPlay_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 23);
			this.label1.Name = "label1";
			this.label1.Size = new Size(77, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Service status:";
			// 
			// txtSignPadStatus
			// 
			this.txtSignPadStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtSignPadStatus.Location = new Point(95, 20);
			this.txtSignPadStatus.Name = "txtSignPadStatus";
			this.txtSignPadStatus.ReadOnly = true;
			this.txtSignPadStatus.Size = new Size(154, 20);
			this.txtSignPadStatus.TabIndex = 3;
			// 
			// btnSignPadResetDB
			// 
			this.btnSignPadResetDB.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSignPadResetDB.Location = new Point(379, 577);
			this.btnSignPadResetDB.Name = "btnSignPadResetDB";
			this.btnSignPadResetDB.Size = new Size(75, 23);
			this.btnSignPadResetDB.TabIndex = 4;
			this.btnSignPadResetDB.Text = "Reset DB";
			this.btnSignPadResetDB.UseVisualStyleBackColor = true;
			this.btnSignPadResetDB.Click += new EventHandler(this.btnSignPadResetDB_Click);
			// 
			// tmrCheckStatus
			// 
			this.tmrCheckStatus.Interval = 1000;
			this.tmrCheckStatus.Tick += new EventHandler(this.tmrCheckStatus_Tick);
			// 
			// nudSignPadInterval
			// 
			this.nudSignPadInterval.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.nudSignPadInterval.Location = new Point(95, 57);
			this.nudSignPadInterval.Name = "nudSignPadInterval";
			this.nudSignPadInterval.Size = new Size(281, 20);
			this.nudSignPadInterval.TabIndex = 5;
			this.nudSignPadInterval.ValueChanged += new EventHandler(this.nudSignPadInterval_ValueChanged);
			// 
			// chkSignPadLog
			// 
			this.chkSignPadLog.AutoSize = true;
			this.chkSignPadLog.Location = new Point(15, 168);
			this.chkSignPadLog.Name = "chkSignPadLog";
			this.chkSignPadLog.Size = new Size(83, 17);
			this.chkSignPadLog.TabIndex = 6;
			this.chkSignPadLog.Text = "Log Service";
			this.chkSignPadLog.UseVisualStyleBackColor = true;
			this.chkSignPadLog.CheckedChanged += new EventHandler(this.chkSignPadLog_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 59);
			this.label2.Name = "label2";
			this.label2.Size = new Size(42, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "Interval";
			// 
			// dvgSignPadDocuments
			// 
			this.dvgSignPadDocuments.AllowUserToAddRows = false;
			this.dvgSignPadDocuments.AllowUserToDeleteRows = false;
			this.dvgSignPadDocuments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.dvgSignPadDocuments.AutoGenerateColumns = false;
			this.dvgSignPadDocuments.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvgSignPadDocuments.Columns.AddRange(new DataGridViewColumn[] {
				this.docIDDataGridViewTextBoxColumn,
				this.pathDataGridViewTextBoxColumn,
				this.statusDataGridViewTextBoxColumn,
				this.padIPDataGridViewTextBoxColumn,
				this.portDataGridViewTextBoxColumn,
				this.padStatusDataGridViewTextBoxColumn});
			this.dvgSignPadDocuments.DataSource = this.docsBindingSource;
			this.dvgSignPadDocuments.Location = new Point(15, 225);
			this.dvgSignPadDocuments.Name = "dvgSignPadDocuments";
			this.dvgSignPadDocuments.ReadOnly = true;
			this.dvgSignPadDocuments.Size = new Size(436, 167);
			this.dvgSignPadDocuments.TabIndex = 8;
			// 
			// docIDDataGridViewTextBoxColumn
			// 
			this.docIDDataGridViewTextBoxColumn.DataPropertyName = "DocID";
			this.docIDDataGridViewTextBoxColumn.HeaderText = "DocID";
			this.docIDDataGridViewTextBoxColumn.Name = "docIDDataGridViewTextBoxColumn";
			this.docIDDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// pathDataGridViewTextBoxColumn
			// 
			this.pathDataGridViewTextBoxColumn.DataPropertyName = "Path";
			this.pathDataGridViewTextBoxColumn.HeaderText = "Path";
			this.pathDataGridViewTextBoxColumn.Name = "pathDataGridViewTextBoxColumn";
			this.pathDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// statusDataGridViewTextBoxColumn
			// 
			this.statusDataGridViewTextBoxColumn.DataPropertyName = "Status";
			this.statusDataGridViewTextBoxColumn.HeaderText = "Status";
			this.statusDataGridViewTextBoxColumn.Name = "statusDataGridViewTextBoxColumn";
			this.statusDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// padIPDataGridViewTextBoxColumn
			// 
			this.padIPDataGridViewTextBoxColumn.DataPropertyName = "PadIP";
			this.padIPDataGridViewTextBoxColumn.HeaderText = "PadIP";
			this.padIPDataGridViewTextBoxColumn.Name = "padIPDataGridViewTextBoxColumn";
			this.padIPDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// portDataGridViewTextBoxColumn
			// 
			this.portDataGridViewTextBoxColumn.DataPropertyName = "Port";
			this.portDataGridViewTextBoxColumn.HeaderText = "Port";
			this.portDataGridViewTextBoxColumn.Name = "portDataGridViewTextBoxColumn";
			this.portDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// padStatusDataGridViewTextBoxColumn
			// 
			this.padStatusDataGridViewTextBoxColumn.DataPropertyName = "PadStatus";
			this.padStatusDataGridViewTextBoxColumn.HeaderText = "PadStatus";
			this.padStatusDataGridViewTextBoxColumn.Name = "padStatusDataGridViewTextBoxColumn";
			this.padStatusDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// docsBindingSource
			// 
			this.docsBindingSource.AllowNew = true;
			this.docsBindingSource.DataMember = "Docs";
			this.docsBindingSource.DataSource = this.signPadDataSet;
			// 
			// signPadDataSet
			// 
			this.signPadDataSet.DataSetName = "SignPadDataSet";
			this.signPadDataSet.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
			// 
			// docsTableAdapter
			// 
			this.docsTableAdapter.ClearBeforeFill = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 209);
			this.label3.Name = "label3";
			this.label3.Size = new Size(61, 13);
			this.label3.TabIndex = 9;
			this.label3.Text = "Documents";
			// 
			// label4
			// 
			this.label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.label4.AutoSize = true;
			this.label4.Location = new Point(12, 411);
			this.label4.Name = "label4";
			this.label4.Size = new Size(57, 13);
			this.label4.TabIndex = 10;
			this.label4.Text = "Signatures";
			// 
			// dvgSignPadSignatures
			// 
			this.dvgSignPadSignatures.AllowUserToAddRows = false;
			this.dvgSignPadSignatures.AllowUserToDeleteRows = false;
			this.dvgSignPadSignatures.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.dvgSignPadSignatures.AutoGenerateColumns = false;
			this.dvgSignPadSignatures.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvgSignPadSignatures.Columns.AddRange(new DataGridViewColumn[] {
				this.sigIDDataGridViewTextBoxColumn,
				this.docIDDataGridViewTextBoxColumn1,
				this.pageDataGridViewTextBoxColumn,
				this.xDataGridViewTextBoxColumn,
				this.yDataGridViewTextBoxColumn,
				this.wDataGridViewTextBoxColumn,
				this.hDataGridViewTextBoxColumn,
				this.mandatoryDataGridViewCheckBoxColumn});
			this.dvgSignPadSignatures.DataSource = this.sigsBindingSource;
			this.dvgSignPadSignatures.Location = new Point(15, 427);
			this.dvgSignPadSignatures.Name = "dvgSignPadSignatures";
			this.dvgSignPadSignatures.ReadOnly = true;
			this.dvgSignPadSignatures.Size = new Size(436, 140);
			this.dvgSignPadSignatures.TabIndex = 11;
			// 
			// sigIDDataGridViewTextBoxColumn
			// 
			this.sigIDDataGridViewTextBoxColumn.DataPropertyName = "SigID";
			this.sigIDDataGridViewTextBoxColumn.HeaderText = "SigID";
			this.sigIDDataGridViewTextBoxColumn.Name = "sigIDDataGridViewTextBoxColumn";
			this.sigIDDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// docIDDataGridViewTextBoxColumn1
			// 
			this.docIDDataGridViewTextBoxColumn1.DataPropertyName = "DocID";
			this.docIDDataGridViewTextBoxColumn1.HeaderText = "DocID";
			this.docIDDataGridViewTextBoxColumn1.Name = "docIDDataGridViewTextBoxColumn1";
			this.docIDDataGridViewTextBoxColumn1.ReadOnly = true;
			// 
			// pageDataGridViewTextBoxColumn
			// 
			this.pageDataGridViewTextBoxColumn.DataPropertyName = "Page";
			this.pageDataGridViewTextBoxColumn.HeaderText = "Page";
			this.pageDataGridViewTextBoxColumn.Name = "pageDataGridViewTextBoxColumn";
			this.pageDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// xDataGridViewTextBoxColumn
			// 
			this.xDataGridViewTextBoxColumn.DataPropertyName = "X";
			this.xDataGridViewTextBoxColumn.HeaderText = "X";
			this.xDataGridViewTextBoxColumn.Name = "xDataGridViewTextBoxColumn";
			this.xDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// yDataGridViewTextBoxColumn
			// 
			this.yDataGridViewTextBoxColumn.DataPropertyName = "Y";
			this.yDataGridViewTextBoxColumn.HeaderText = "Y";
			this.yDataGridViewTextBoxColumn.Name = "yDataGridViewTextBoxColumn";
			this.yDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// wDataGridViewTextBoxColumn
			// 
			this.wDataGridViewTextBoxColumn.DataPropertyName = "W";
			this.wDataGridViewTextBoxColumn.HeaderText = "W";
			this.wDataGridViewTextBoxColumn.Name = "wDataGridViewTextBoxColumn";
			this.wDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// hDataGridViewTextBoxColumn
			// 
			this.hDataGridViewTextBoxColumn.DataPropertyName = "H";
			this.hDataGridViewTextBoxColumn.HeaderText = "H";
			this.hDataGridViewTextBoxColumn.Name = "hDataGridViewTextBoxColumn";
			this.hDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// mandatoryDataGridViewCheckBoxColumn
			// 
			this.mandatoryDataGridViewCheckBoxColumn.DataPropertyName = "Mandatory";
			this.mandatoryDataGridViewCheckBoxColumn.HeaderText = "Mandatory";
			this.mandatoryDataGridViewCheckBoxColumn.Name = "mandatoryDataGridViewCheckBoxColumn";
			this.mandatoryDataGridViewCheckBoxColumn.ReadOnly = true;
			// 
			// sigsBindingSource
			// 
			this.sigsBindingSource.AllowNew = true;
			this.sigsBindingSource.DataMember = "Sigs";
			this.sigsBindingSource.DataSource = this.signPadDataSet1;
			// 
			// signPadDataSet1
			// 
			this.signPadDataSet1.DataSetName = "SignPadDataSet1";
			this.signPadDataSet1.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
			// 
			// sigsTableAdapter
			// 
			this.sigsTableAdapter.ClearBeforeFill = true;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(12, 99);
			this.label5.Name = "label5";
			this.label5.Size = new Size(69, 13);
			this.label5.TabIndex = 13;
			this.label5.Text = "Long Interval";
			// 
			// nudSignPadLongInterval
			// 
			this.nudSignPadLongInterval.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.nudSignPadLongInterval.Location = new Point(95, 97);
			this.nudSignPadLongInterval.Name = "nudSignPadLongInterval";
			this.nudSignPadLongInterval.Size = new Size(281, 20);
			this.nudSignPadLongInterval.TabIndex = 12;
			this.nudSignPadLongInterval.ValueChanged += new EventHandler(this.nudSignPadLongInterval_ValueChanged);
			// 
			// cmbSignPadStartType
			// 
			this.cmbSignPadStartType.FormattingEnabled = true;
			this.cmbSignPadStartType.Items.AddRange(new object[] {
				"Auto",
				"Manual",
				"Disabled"});
			this.cmbSignPadStartType.Location = new Point(255, 19);
			this.cmbSignPadStartType.Name = "cmbSignPadStartType";
			this.cmbSignPadStartType.Size = new Size(121, 21);
			this.cmbSignPadStartType.TabIndex = 14;
			this.cmbSignPadStartType.SelectedIndexChanged += new EventHandler(this.cmbSignPadStartType_SelectedIndexChanged);
			this.cmbSignPadStartType.SelectionChangeCommitted += new EventHandler(this.cmbSignPadStartType_SelectionChangeCommitted);
			// 
			// btnInstall
			// 
			this.btnInstall.Location = new Point(382, 52);
			this.btnInstall.Name = "btnInstall";
			this.btnInstall.Size = new Size(69, 27);
			this.btnInstall.TabIndex = 15;
			this.btnInstall.UseVisualStyleBackColor = true;
			this.btnInstall.Click += new EventHandler(this.btnInstall_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Location = new Point(382, 192);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new Size(69, 27);
			this.btnRefresh.TabIndex = 16;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new Point(12, 134);
			this.label6.Name = "label6";
			this.label6.Size = new Size(75, 13);
			this.label6.TabIndex = 18;
			this.label6.Text = "Pause Interval";
			// 
			// nudPauseInterval
			// 
			this.nudPauseInterval.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.nudPauseInterval.Location = new Point(95, 132);
			this.nudPauseInterval.Name = "nudPauseInterval";
			this.nudPauseInterval.Size = new Size(281, 20);
			this.nudPauseInterval.TabIndex = 17;
			this.nudPauseInterval.ValueChanged += new EventHandler(this.nudPauseInterval_ValueChanged);
			// 
			// SignPadWindow
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(466, 612);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.nudPauseInterval);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.btnInstall);
			this.Controls.Add(this.cmbSignPadStartType);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.nudSignPadLongInterval);
			this.Controls.Add(this.dvgSignPadSignatures);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.dvgSignPadDocuments);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.chkSignPadLog);
			this.Controls.Add(this.nudSignPadInterval);
			this.Controls.Add(this.btnSignPadResetDB);
			this.Controls.Add(this.txtSignPadStatus);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnSignPadPlay);
			this.Controls.Add(this.btnSignPadStop);
			this.Name = "SignPadWindow";
			this.Text = "SignPadWindow";
			this.Load += new EventHandler(this.SignPadWindow_Load);
			((ISupportInitialize)(this.nudSignPadInterval)).EndInit();
			((ISupportInitialize)(this.dvgSignPadDocuments)).EndInit();
			((ISupportInitialize)(this.docsBindingSource)).EndInit();
			((ISupportInitialize)(this.signPadDataSet)).EndInit();
			((ISupportInitialize)(this.dvgSignPadSignatures)).EndInit();
			((ISupportInitialize)(this.sigsBindingSource)).EndInit();
			((ISupportInitialize)(this.signPadDataSet1)).EndInit();
			((ISupportInitialize)(this.nudSignPadLongInterval)).EndInit();
			((ISupportInitialize)(this.nudPauseInterval)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
