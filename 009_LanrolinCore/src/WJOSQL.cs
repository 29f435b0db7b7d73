/*
 * Exposes a scripting object that keeps named in-memory tables in one DataSet. It fills them from
 * database queries, from delimited text or cell by cell, and reads values back by row and column
 * index. Two nested designers work on those same tables: ChartDesigner binds a table's columns to
 * a chart kept in the charts dictionary, and TableDesigner copies a table into a grid view kept in
 * tabledata. Every call names its table or chart by string, so a table must be made by RunQuery,
 * ImportData or CreateTable before it is read, styled or charted. Likewise a chart or style must
 * be created before its setters are used, and both Render methods turn the stored chart or grid
 * into PNG bytes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Web.UI.DataVisualization.Charting;
using System.Runtime.InteropServices;

namespace Lanrolin.Core
{
	/// <summary>
	/// Named tables, charts and grid styles all live in one instance, so every script call sees
	/// what earlier calls stored; the designers reach them through their back reference.
	/// </summary>
	[ComVisible(true)]
	public class WJOSQL : LanrolinJobObject
	{
		/// <summary>
		/// One shared designer serves every chart; it keeps no chart of its own and works on the
		/// entries in charts.
		/// </summary>
		readonly ChartDesigner chart;
		// Charts are held late-bound, so the job object loads where the chart library is missing.
		public Dictionary<string, dynamic> charts;

		readonly TableDesigner table;
		/// <summary>
		/// Grid styles are keyed by the same name as the DataSet table they were copied from;
		/// CreateStyle writes an entry, and the TableDesigner setters and Render read it.
		/// </summary>
		public Dictionary<string, TableDesigner.TableData> tabledata;

		/// <summary>
		/// Holds every named table. Looking up a name that is not there returns null from the
		/// DataSet indexer, and RunQuery and ImportData let the resulting exception fall into their
		/// catch blocks.
		/// </summary>
		readonly DataSet data;
		public DataSet Data { get { return data; } }

		/// <summary>
		/// The designers get this instance rather than the tables, so they read data, charts and
		/// tabledata through it at the time of each call.
		/// </summary>
		public WJOSQL(JobControl Ctl) : base(Ctl)
		{
			data = new DataSet();
			chart = new ChartDesigner(this);
			table = new TableDesigner(this);
			charts = new Dictionary<string, dynamic>();
			tabledata = new Dictionary<string, TableDesigner.TableData>();
		}

		public static bool Include { get { return true; } }
		/// <summary>
		/// Name under which scripts reach this object; it matches the SQL prefix in every tooltip.
		/// </summary>
		public static string ObjectName { get { return "SQL"; } }

		/// <summary>
		/// Exposed as sub-objects, so scripts call SQL.Chart and SQL.TableStyle members as the
		/// tooltips show.
		/// </summary>
		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.SubObject]
		public ChartDesigner Chart => chart;

		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.SubObject]
		public TableDesigner TableStyle => table;

		#region WJO Methods

		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.IsMethod]
		[LanrolinJobObject.Parameters("(Connection, Query, Name)")]
		[LanrolinJobObject.Tooltip(
			"SQL.RunQuery(String Connection, String Query, String Name [, Int provider])",
			"Int. Runs a query and stores the recordset under <Name>.\nReturns the number of rows in the recordset.")]
		public int RunQuery(string connectionString, string sqlquery, string name, int provider = 0)
		{
			// Emptying the rows first makes the new result replace, not add to, what an earlier
			// query stored under this name; earlier columns stay and Fill adds any new ones. For a
			// missing table the null lookup throws, the exception is swallowed, and Fill creates
			// the table.
			try { data.Tables[name].Clear(); } catch { }

			string provider_valies;
			// Provider 1 and 2 choose the named factories; 0 and every other number fall back to
			// OLE DB.
			switch (provider)
			{
				case 1:
					provider_valies = "System.Data.ODBC";
					break;
				case 2:
					provider_valies = "System.Data.OracleClient";
					break;
				case 0:
				default:
					provider_valies = "System.Data.OleDb";
					break;
			}
			// One factory builds the connection, command and adapter, so all three come from the
			// same provider; GetFactory throws if that invariant name is not registered.
			var dbProviderFactory = DbProviderFactories.GetFactory(provider_valies);
			DbConnection conn = dbProviderFactory.CreateConnection();
			conn.ConnectionString = connectionString;

			DbCommand cmd = dbProviderFactory.CreateCommand();
			cmd.CommandText = sqlquery;
			cmd.Connection = conn;
			// The timeout is in seconds; the largest int keeps long queries from being cut off at
			// the provider default.
			cmd.CommandTimeout = int.MaxValue;

			DbDataAdapter adapter = dbProviderFactory.CreateDataAdapter();
			adapter.SelectCommand = cmd;

			conn.Open();

			DataTable tmpdata = new DataTable();
			adapter.Fill(tmpdata);
			// Fill with a table name writes into the DataSet table of that name, creating it with
			// columns taken from the result when it does not exist yet.
			adapter.Fill(data, name);
			conn.Close();

			// Because of the Clear above, the count covers only this query's rows: a query
			// returning 12 rows gives 12 even if an earlier run under the same name held 50.
			return data.Tables[name].Rows.Count;
		}


		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.IsMethod]
		[LanrolinJobObject.Parameters("(Name, Data)")]
		[LanrolinJobObject.Tooltip(
			"SQL.ImportData(String Name , String Data[, String ColumnSeperator])",
			"Int. Imports <Data> into the recordset under <Name>.\nReturns the number of rows in the recordset.")]
		public int ImportData(string name, string strData, string columnSeperator = "^")
		{
			// A table that already exists is emptied of rows and columns, and a missing one is
			// created. Any other failure inside Clear also ends up in Add.
			try { data.Tables[name].Clear(); data.Tables[name].Columns.Clear(); }
			catch { data.Tables.Add(name); }

			string[] rows = strData.Replace("\r", "").Split('\n');
            // Every column is added as a string column, so imported numbers come back through
            // GetString; the cast in GetInt fails on them.
            foreach (string Column in rows[0].Split(columnSeperator.ToCharArray()))
                data.Tables[name].Columns.Add(Column);

			for (int i = 1; i < rows.Length; i++)
				if (rows[i] != "")
				{
					DataRowCollection Row = data.Tables[name].Rows;
					// Fields are matched to columns by position; a line with fewer fields leaves
					// the rest at their default, and one with more fields than header columns
					// makes Add throw.
					object[] items = rows[i].Split(columnSeperator.ToCharArray());
					Row.Add(items);
				}

			return data.Tables[name].Rows.Count;
		}

		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.IsMethod]
		[LanrolinJobObject.UseCall]
		[LanrolinJobObject.Parameters("(Table)")]
		[LanrolinJobObject.Tooltip(
			"SQL.CreateTable(String Table)",
			"Creates a new recordset with the name <Table>")]
		public void CreateTable(string table)
		{
			// Removing first drops the old table with its rows and columns, so the name starts
			// empty; removing a name that is not there throws, which is swallowed.
			try { data.Tables.Remove(table); }
			catch { }
			data.Tables.Add(table);
		}

		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.IsMethod]
		[LanrolinJobObject.Parameters("(Table, Name)")]
		[LanrolinJobObject.Tooltip(
			"SQL.AddColumn(String Table, String Name[, Int Type])",
			"Int. Adds A new column to <Table> called <Name> and returns its index. <Type> can be 0 for String, 1 for Int, 2 for Float.")]
		public int AddColumn(string table, string name, int itype = 0)
		{
			Type type;
			// Type code 1 gives int, 2 gives double, and 0 or any other number gives string.
			switch (itype)
			{
				case 1:
					type = typeof(int);
					break;
				case 2:
					type = typeof(double);
					break;
				case 0:
				default:
					type = typeof(string);
					break;
			}

			// Ordinal is the new column's index, e.g. 2 when the table already had two columns;
			// this is the index SetValue and the Get methods take. A name already in the table
			// makes Add throw.
			return data.Tables[table].Columns.Add(name, type).Ordinal;
		}

		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.IsMethod]
		[LanrolinJobObject.Parameters("(Table)")]
		[LanrolinJobObject.Tooltip(
			"SQL.AddRow(String Table)",
			"Int. Adds A new row to <Table> and returns its index.")]
		public int AddRow(string table)
		{
			// NewRow only builds a row with the table's schema; Rows.Add attaches it at the end,
			// so Count - 1 is its index.
			DataRow row = data.Tables[table].NewRow();
			data.Tables[table].Rows.Add(row);
			return data.Tables[table].Rows.Count - 1;
		}

		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.IsMethod]
		[LanrolinJobObject.UseCall]
		[LanrolinJobObject.Parameters("(Table, Column, Row, Value)")]
		[LanrolinJobObject.Tooltip(
			"SQL.SetValue(String Table, Int Column, Int Row, Object Value)",
			"Sets the value in <Table> by <Column> and <Row> to <Value>.")]
		public void SetValue(string table, int column, int row, object value)
		{
			// Column is an ordinal as AddColumn returns it and row an index as AddRow returns it;
			// out-of-range numbers throw here without the named messages the Get methods give.
			data.Tables[table].Rows[row][column] = value;
		}

		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.IsMethod]
		[LanrolinJobObject.Parameters("(Connection, Statement)")]
		[LanrolinJobObject.Tooltip(
			"SQL.Execute(String Connection, String Statement [, Int Provider])",
			"Int. Runs a statement. Returns number of affected rows.")]
		public int Execute(string connectionString, string sqlstatement, int provider = 0)
		{
			string provider_valies;
			// Same mapping as RunQuery, so one provider number means the same database library for
			// both calls.
			switch (provider)
			{
				case 1:
					provider_valies = "System.Data.ODBC";
					break;
				case 2:
					provider_valies = "System.Data.OracleClient";
					break;
				case 0:
				default:
					provider_valies = "System.Data.OleDb";
					break;
			}
			var dbProviderFactory = DbProviderFactories.GetFactory(provider_valies);
			DbConnection conn = dbProviderFactory.CreateConnection();
			conn.ConnectionString = connectionString;

			DbCommand cmd = dbProviderFactory.CreateCommand();
			cmd.CommandText = sqlstatement;
			cmd.Connection = conn;
			cmd.CommandTimeout = int.MaxValue;

			conn.Open();

			// No adapter or DataSet table is involved; the statement runs once and only its
			// affected-row count comes back.
			int aff = cmd.ExecuteNonQuery();
			conn.Close();

			return aff;
		}

		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.IsMethod]
		[LanrolinJobObject.Parameters("(Name)")]
		[LanrolinJobObject.Tooltip(
			"SQL.GetCount(String Name)",
			"Int. Gets the number of rows in the recordset <Name>.\nCreate the recordset by using SQL.RunQuery.")]
		public int GetCount(string name)
		{
			// A name not in the DataSet yields null here, so this throws a NullReferenceException
			// rather than the named error the Get methods raise.
			return data.Tables[name].Rows.Count;
		}

		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.IsMethod]
		[LanrolinJobObject.Parameters("(Name, Column, Row)")]
		[LanrolinJobObject.Tooltip(
			"SQL.GetBoolean(String Name, Int Column, Int Row)",
			"Bool. Gets the value in a specific row and column in recordset <Name>.\nThe value is converted to bool.")]
		public bool GetBoolean(string name, int column, int row)
		{
			try
			{
				// The cell must hold a boxed bool; the cast does not convert, so a string, an int
				// or DBNull goes to the catch.
				return (bool)data.Tables[name].Rows[row][column];
			}
			catch
			{
				// The catch works out what failed by checking in order: table missing, then row at
				// or past the end; anything else is reported as a bad column number.
				if (!data.Tables.Contains(name))
					throw new LanrolinException("Query '" + name + "' not found!", LogFile.MessageType.Script);
				if (data.Tables[name].Rows.Count <= row)
					throw new LanrolinException("Invalid row number '" + row + "' in Query '" + name + "'.", LogFile.MessageType.Script);
				else
					throw new LanrolinException("Invalid column number '" + column + "' in Query '" + name + "'.", LogFile.MessageType.Script);
			}
		}
		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.IsMethod]
		[LanrolinJobObject.Parameters("(Name, Column, Row)")]
		[LanrolinJobObject.Tooltip(
			"SQL.GetInt(String Name, Int Column, Int Row)",
			"Int. Gets the value in a specific row and column in recordset <Name>.\nThe value is converted to int.")]
		public int GetInt(string name, int column, int row)
		{
			try
			{
				// Unboxing needs an int exactly: a query column typed long or decimal, or an
				// ImportData column holding strings, fails the cast and goes to the catch.
				return (int)data.Tables[name].Rows[row][column];
			}
			catch
			{
				if (!data.Tables.Contains(name))
					throw new LanrolinException("Query '" + name + "' not found!", LogFile.MessageType.Script);
				if (data.Tables[name].Rows.Count <= row)
					throw new LanrolinException("Invalid row number '" + row + "' in Query '" + name + "'.", LogFile.MessageType.Script);
				else
					throw new LanrolinException("Invalid column number '" + column + "' in Query '" + name + "'.", LogFile.MessageType.Script);
			}
		}

		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.IsMethod]
		[LanrolinJobObject.Parameters("(Name, Column, Row)")]
		[LanrolinJobObject.Tooltip(
			"SQL.GetDouble(String Name, Int Column, Int Row)",
			"Double. Gets the value in a specific row and column in recordset <Name>.\nThe value is converted to double.")]
		public double GetDouble(string name, int column, int row)
		{
			try
			{
				// Only a boxed double passes, such as a column AddColumn created with type 2; a
				// float, int or decimal cell fails the cast.
				return (double)data.Tables[name].Rows[row][column];
			}
			catch
			{
				if (!data.Tables.Contains(name))
					throw new LanrolinException("Query '" + name + "' not found!", LogFile.MessageType.Script);
				if (data.Tables[name].Rows.Count <= row)
					throw new LanrolinException("Invalid row number '" + row + "' in Query '" + name + "'.", LogFile.MessageType.Script);
				else
					throw new LanrolinException("Invalid column number '" + column + "' in Query '" + name + "'.", LogFile.MessageType.Script);
			}
		}

		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.IsMethod]
		[LanrolinJobObject.Parameters("(Name, Column, Row)")]
		[LanrolinJobObject.Tooltip(
			"SQL.GetString(String Name, Int Column, Int Row)",
			"String. Gets the value in a specific row and column in recordset <Name>.\nThe value is converted to string.")]
		public string GetString(string name, int column, int row)
		{
			try
			{
				// ToString works on any cell type, so this is the read that fits ImportData's
				// string columns.
				return data.Tables[name].Rows[row][column].ToString();
			}
			catch
			{
				if (!data.Tables.Contains(name))
					throw new LanrolinException("Query '" + name + "' not found!", LogFile.MessageType.Script);
				if (data.Tables[name].Rows.Count <= row)
					throw new LanrolinException("Invalid row number '" + row + "' in Query '" + name + "'.", LogFile.MessageType.Script);
				else
					throw new LanrolinException("Invalid column number '" + column + "' in Query '" + name + "'.", LogFile.MessageType.Script);
			}
		}

		[LanrolinJobObject.WJOAttribute]
		[LanrolinJobObject.IsMethod]
		[LanrolinJobObject.Parameters("(Name)")]
		[LanrolinJobObject.Tooltip(
			"SQL.GetTable(String Name)",
			"Export the entire recordset <Name> to be used with EmbeddedData.FromSQL")]
		public DataTable GetTable(string name)
		{
			// Returns the DataSet's own table object, so changes a caller makes to it show up in
			// later reads here; a missing name gives null.
			return data.Tables[name];
		}

		#endregion

		#region Charts

		/// <summary>
		/// Builds charts from DataSet tables and adjusts them by name; the charts live in the
		/// owner's charts dictionary, and this class holds only the back reference to the owner.
		/// </summary>
		[ComVisible(true)]
		public class ChartDesigner
		{
			WJOSQL sql;

			public ChartDesigner(WJOSQL sql)
			{
				this.sql = sql;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Table, X, Y)")]
			[LanrolinJobObject.Tooltip(
				"SQL.Chart.CreateChart(String Name, String Table, Int X, Int Y[, Int Type])",
				"Creates a chart from data in <Table> using column indexes <X> and <Y> and saves it under name <Name>.\nUse <Type>=7 for Bar.")]
			public string CreateChart(string name, string table, int x, int y, int type = 7)
			{
				// Each call builds a new chart with one area, one series and a hidden legend,
				// binds it to the table and stores it under name, replacing any earlier chart of
				// that name.
				var chart = new Chart();

				// Some Fonts
				Font axisFont = new Font("Trebuchet MS", 35, FontStyle.Bold);
				Font axisLabelFont = new Font("Trebuchet MS", 15, FontStyle.Bold);

				// Create a Chart
				chart.Width = 3600;
				chart.Height = 2400;

				// No Legend for single series
				var legend = new Legend
				{
					Enabled = false
				};
				chart.Legends.Add(legend);

				// Axis
				var chartArea = new ChartArea();
				chartArea.Area3DStyle.Enable3D = true;
				chartArea.Area3DStyle.WallWidth = 0;

				// Auto-fit is off on both axes so the label font set here, or later by
				// SetFontAxisX and SetFontAxisY, keeps its size.
				chartArea.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.None;
				chartArea.AxisX.TitleFont = axisFont;
				chartArea.AxisX.LineWidth = 3;
				chartArea.AxisX.MajorGrid.LineWidth = 3;
				chartArea.AxisX.LabelStyle.Font = axisLabelFont;
				chartArea.AxisX.MajorTickMark.LineWidth = 3;

				chartArea.AxisY.LabelAutoFitStyle = LabelAutoFitStyles.None;
				chartArea.AxisY.TitleFont = axisFont;
				chartArea.AxisY.LineWidth = 3;
				chartArea.AxisY.MajorGrid.LineWidth = 3;
				chartArea.AxisY.LabelStyle.Font = axisLabelFont;
				chartArea.AxisY.MajorTickMark.LineWidth = 3;

				chart.ChartAreas.Add(chartArea);

				// Data
				SeriesChartType seriesChartType = (SeriesChartType)type;
				// X and Y are column indexes turned into column names because binding goes by
				// member name; an index past the column count throws here.
				var series = new Series("Series1")
				{
					ChartArea = "ChartArea1",
					XValueMember = sql.data.Tables[table].Columns[x].ColumnName,
					YValueMembers = sql.data.Tables[table].Columns[y].ColumnName,
					Font = new Font("Arial", 42),
					ChartType = seriesChartType,
					BorderWidth = 3
				};
				// The same custom property SetColumnWidth later changes on Series[0]; 120 is the
				// starting width.
				series["PixelPointWidth"] = "120";
				chart.Series.Add(series);
				chart.DataSource = sql.data.Tables[table];
				// DataBind loads the bound table's rows into the series points.
				chart.DataBind();

				// Removing first lets the name be reused, since Dictionary.Add throws on a
				// duplicate key.
				if (sql.charts.ContainsKey(name)) sql.charts.Remove(name);
				sql.charts.Add(name, chart);

				return name;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Family, Size)")]
			[LanrolinJobObject.Tooltip(
				"SQL.Chart.SetFontAxisX(String Name, String Family, Float Size[, Bool Bold])",
				"Sets the X Axis font <Family> and <Size> for chart <Name>.\n")]
			public void SetFontAxisX(string name, string family, float size, bool bold = false)
			{
				// This and every setter below pick the chart by name, then ChartAreas[0] or
				// Series[0], the single area and series CreateChart adds; an unknown name throws
				// KeyNotFoundException from the dictionary.
				Font font = new Font(family, size, bold ? FontStyle.Bold : FontStyle.Regular);
				sql.charts[name].ChartAreas[0].AxisX.LabelStyle.Font = font;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Family, Size)")]
			[LanrolinJobObject.Tooltip(
				"SQL.Chart.SetFontAxisY(String Name, String Family, Float Size[, Bool Bold])",
				"Sets the Y Axis font <Family> and <Size> for chart <Name>.\n")]
			public void SetFontAxisY(string name, string family, float size, bool bold = false)
			{
				Font font = new Font(family, size, bold ? FontStyle.Bold : FontStyle.Regular);
				sql.charts[name].ChartAreas[0].AxisY.LabelStyle.Font = font;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Family, Size)")]
			[LanrolinJobObject.Tooltip(
				"SQL.Chart.SetFontAxisXTitle(String Name, String Family, Float Size[, Bool Bold])",
				"Sets the X Axis title font <Family> and <Size> for chart <Name>.\n")]
			public void SetFontAxisXTitle(string name, string family, float size, bool bold = false)
			{
				Font font = new Font(family, size, bold ? FontStyle.Bold : FontStyle.Regular);
				sql.charts[name].ChartAreas[0].AxisX.TitleFont = font;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Family, Size)")]
			[LanrolinJobObject.Tooltip(
				"SQL.Chart.SetFontAxisYTitle(String Name, String Family, Float Size[, Bool Bold])",
				"Sets the Y Axis title font <Family> and <Size> for chart <Name>.\n")]
			public void SetFontAxisYTitle(string name, string family, float size, bool bold = false)
			{
				Font font = new Font(family, size, bold ? FontStyle.Bold : FontStyle.Regular);
				sql.charts[name].ChartAreas[0].AxisY.TitleFont = font;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Title)")]
			[LanrolinJobObject.Tooltip(
				"SQL.Chart.SetTitleAxisX(String Name, String Title)",
				"Sets the X Axis <Title> for chart <Name>.\n")]
			public void SetTitleAxisX(string name, string title)
			{
				sql.charts[name].ChartAreas[0].AxisX.Title = title;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Title)")]
			[LanrolinJobObject.Tooltip(
				"SQL.Chart.SetTitleAxisY(String Name, String Title)",
				"Sets the Y Axis <Title> for chart <Name>.\n")]
			public void SetTitleAxisY(string name, string title)
			{
				sql.charts[name].ChartAreas[0].AxisY.Title = title;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Min, Max, Interval)")]
			[LanrolinJobObject.Tooltip(
				"SQL.Chart.SetMarkersAxisX(string Name, Double Min, Double Max, Double Interval)",
				"Sets the X Axis <Min>, <Max> and <Interval> for markers on chart <Name>.\n")]
			public void SetMarkersAxisX(string name, double min, double max, double interval)
			{
				// Both bounds at 0 become NaN, which the chart library treats as automatic: (0, 0,
				// 10) keeps the automatic range with interval 10, while (0, 100, 10) fixes the
				// range at 0 to 100.
				if (min == 0 && max == 0) { min = Double.NaN; max = Double.NaN; }
				sql.charts[name].ChartAreas[0].AxisX.Minimum = min;
				sql.charts[name].ChartAreas[0].AxisX.Maximum = max;
				sql.charts[name].ChartAreas[0].AxisX.Interval = interval;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Min, Max, Interval)")]
			[LanrolinJobObject.Tooltip(
				"SQL.Chart.SetMarkersAxisY(string Name, Double Min, Double Max, Double Interval)",
				"Sets the Y Axis <Min>, <Max> and <Interval> for markers on chart <Name>.\n")]
			public void SetMarkersAxisY(string name, double min, double max, double interval)
			{
				// Same zero rule as the X axis.
				if (min == 0 && max == 0) { min = max = Double.NaN; }
				sql.charts[name].ChartAreas[0].AxisY.Minimum = min;
				sql.charts[name].ChartAreas[0].AxisY.Maximum = max;
				sql.charts[name].ChartAreas[0].AxisY.Interval = interval;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Show)")]
			[LanrolinJobObject.Tooltip(
				"SQL.Chart.ShowGrid(String Name, Int Show)",
				"Sets whether to show the grid lines for chart <Name>.\nSet <Show> to 0 for no, 1 to yes, 2 for just X axis, 3 for just Y axis.")]
			public void ShowGrid(string name, int show)
			{
				// Show 1 turns on both axes' grids, 2 only X and 3 only Y; 0 and any other number
				// turn all grid lines off, major and minor alike.
				sql.charts[name].ChartAreas[0].AxisX.MajorGrid.Enabled = (show == 1 || show == 2);
				sql.charts[name].ChartAreas[0].AxisX.MinorGrid.Enabled = (show == 1 || show == 2);
				sql.charts[name].ChartAreas[0].AxisY.MajorGrid.Enabled = (show == 1 || show == 3);
				sql.charts[name].ChartAreas[0].AxisY.MinorGrid.Enabled = (show == 1 || show == 3);
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Red, Green, Blue)")]
			[LanrolinJobObject.Tooltip(
				"SQL.Chart.SetBackgroundColor(String Name, Int Red, Int Green, Int Blue)",
				"Sets backcolor of chart <Name>.")]
			public void SetBackgroundColor(string name, int red, int green, int blue)
			{
				// FromArgb with three components gives an opaque color and throws when a component
				// is outside 0 to 255.
				sql.charts[name].ChartAreas[0].BackColor = Color.FromArgb(red, green, blue);
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Size)")]
			[LanrolinJobObject.Tooltip(
				"SQL.Chart.SetColumnWidth(String Name, Int Width)",
				"Sets the <Width> of the columns in a column chart.\nDefault is 120.")]
			public void SetColumnWidth(string name, int width)
			{
				// The width is stored as a string property, e.g. 80 becomes "80", overriding the
				// 120 that CreateChart set.
				sql.charts[name].Series[0]["PixelPointWidth"] = width.ToString();
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.Parameters("(Name)")]
			[LanrolinJobObject.Tooltip(
				"SQL.Chart.Render(String Name)",
				"Renders the chart <Name> to be drawn using Page.DrawChart")]
			public byte[] Render(string name)
			{
				// Paints into a bitmap of the chart's own size, so nothing is scaled, then tags it
				// 600 dpi; that changes only the stored resolution, so 3600 by 2400 pixels read as
				// 6 by 4 inches.
				byte[] pd;
				using (MemoryStream st = new MemoryStream())
				{
					using (Bitmap bm = new Bitmap(3600, 2400))
					{
						// The Graphics is released before Save, after painting is finished.
						using (Graphics gr = Graphics.FromImage(bm))
							sql.charts[name].Paint(gr, new Rectangle(0, 0, 3600, 2400));
						bm.SetResolution(600, 600);
						bm.Save(st, ImageFormat.Png);
					}
					pd = st.ToArray();
				}
				return pd;
			}
		}

		#endregion

		#region Table Styles

		/// <summary>
		/// Turns a DataSet table into a styled grid view, stored in the owner's tabledata under the
		/// table's name, and renders it to PNG; every setter finds the grid by that name.
		/// </summary>
		[ComVisible(true)]
		public class TableDesigner
		{
			WJOSQL sql;

			public TableDesigner(WJOSQL sql)
			{
				this.sql = sql;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Width, Height)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.CreateStyle(String Name, Int Width, Int Height)",
				"Creates the table style for table <Name>.")]
			public void CreateStyle(string name, int width, int height)
			{
				// The entry is stored before it is filled, and a second call replaces the whole
				// grid, dropping styles set on the earlier one.
				var tabdata = new TableData();
				sql.tabledata[name] = tabdata;
				// Grid columns are named after the table columns and headed by their captions, so
				// the cells below can be addressed by column name.
				foreach (DataColumn column in sql.Data.Tables[name].Columns)
					tabdata.view.Columns.Add(column.ColumnName,column.Caption);

				// Values are copied row by row into new grid rows, so later changes to the DataSet
				// table are not seen until CreateStyle runs again.
				foreach (DataRow row in sql.Data.Tables[name].Rows)
				{
					int rownum = tabdata.view.Rows.Add();
					foreach (DataColumn column in sql.Data.Tables[name].Columns)
						tabdata.view.Rows[rownum].Cells[column.ColumnName].Value = row[column];
				}
				tabdata.view.AutoGenerateColumns = true;
				// Fill mode shares the grid width across columns by their FillWeight, which
				// SetColumnRatio changes.
				tabdata.view.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
				// These replace the 3600 by 2400 size TableData starts with, and Render uses them
				// as the bitmap size.
				tabdata.view.Width = width;
				tabdata.view.Height = height;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Column, Width)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetColumnWidth(String Name, int Column, int Width)",
				"Sets the <Column> <Width> for table style <Name>.")]
			public void SetColumnWidth(string name, int column, int width)
			{
				// Column is the grid index, which follows the DataSet table's column order.
				sql.tabledata[name].view.Columns[column].Width = width;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Column, Ratio)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetColumnRatio(String Name, int Column, double Ratio)",
				"Sets the <Column> <Ratio> for table style <Name>.")]
			public void SetColumnRatio(string name, int column, float ratio)
			{
				// Fill weights are relative: weights 1 and 3 on two columns give them a quarter
				// and three quarters of the width.
				sql.tabledata[name].view.Columns[column].FillWeight = ratio;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Column, Title)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetColumnTitle(String Name, int Column, string Title)",
				"Sets the <Column> <Title> for table style <Name>.")]
			public void SetColumnTitle(string name, int column, string title)
			{
				sql.tabledata[name].view.Columns[column].HeaderText = title;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Visible)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetHeaderVisible(String Name, Bool Visible)",
				"Sets the visibility of headers for table style <Name>.")]
			public void SetHeaderVisible(string name, bool visible)
			{
				sql.tabledata[name].view.ColumnHeadersVisible = visible;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Red, Green, Blue)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetHeaderColor(String Name, int Red, int Green, int Blue)",
				"Sets the header color for table style <Name>.")]
			public void SetHeaderColor(string name, int red, int green, int blue)
			{
				sql.tabledata[name].view.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(red, green, blue);
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Height)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetHeaderHeight(String Name, int Height)",
				"Sets the header height for table style <Name>.")]
			public void SetHeaderHeight(string name, int height)
			{
				// Height 0 switches to automatic header height; any other value turns off resizing
				// first, because in AutoSize mode the set height would not hold.
				if (height == 0)
					sql.tabledata[name].view.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
				else
				{
					sql.tabledata[name].view.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
					sql.tabledata[name].view.ColumnHeadersHeight = height;
				}
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Family, Size)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetHeaderFont(String Name, String Family, Float Size[, Bool Bold])",
				"Sets the header font for table style <Name>.")]
			public void SetHeaderFont(string name, string family, float size, bool bold = false)
			{
				sql.tabledata[name].view.ColumnHeadersDefaultCellStyle.Font = new Font(family, size, bold ? FontStyle.Bold : FontStyle.Regular); ;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, RTL)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetRTL(String Name, Bool RTL)",
				"Sets the table style <Name> to Right-to-Left style or not.")]
			public void SetRTL(string name, bool RTL)
			{
				sql.tabledata[name].view.RightToLeft = (RTL ? System.Windows.Forms.RightToLeft.Yes : System.Windows.Forms.RightToLeft.No);
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Height)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetRowsHeight(String Name, int Height)",
				"Sets the defaut row <Height> for table style <Name>.\nUse 0 for auto")]
			public void SetRowsHeight(string name, int height)
			{
				// Height 0 sizes rows to fit all cells' content; any other value turns auto-sizing
				// off and sets the template height.
				if (height == 0)
					sql.tabledata[name].view.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
				else
				{
					sql.tabledata[name].view.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
					sql.tabledata[name].view.RowTemplate.Height = height;
				}
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Index, Height)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetRowHeight(String Name, int Index, int Height)",
				"Sets the row <Index> <Height> for table style <Name>.")]
			public void SetRowHeight(string name, int index, int height)
			{
				// Index follows the DataSet row order, since CreateStyle added grid rows in that
				// order.
				sql.tabledata[name].view.Rows[index].Height = height;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Index, Red, Green, Blue)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetRowColor(String Name, int Index, int Red, int Green, int Blue)",
				"Sets the row <Index> color for table style <Name>.")]
			public void SetRowColor(string name, int index, int red, int green, int blue)
			{
				sql.tabledata[name].view.Rows[index].DefaultCellStyle.BackColor = Color.FromArgb(red, green, blue);
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Align)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetCellAlignment(String Name, Int Align)",
				"Sets the cell <Align> for table style <Name> to values listed in DataGridViewContentAlignment Enum.\nUse 0 for default, 1 for TopLeft, 2 for TopMiddle, 4 for TopRight")]
			public void SetCellAlignment(string name, int align, int row = -1, int column = -1)
			{
				// Row and column both at -1, the defaults, style the whole grid; otherwise both
				// must be valid indexes and only that cell's style is set. The align number is
				// cast unchecked to the enum.
				if (row == -1 && column == -1)
					sql.tabledata[name].view.DefaultCellStyle.Alignment = (DataGridViewContentAlignment)align;
				else
					sql.tabledata[name].view.Rows[row].Cells[column].Style.Alignment = (DataGridViewContentAlignment)align;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Wrap)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetCellWrap(String Name, Bool Wrap)",
				"Sets the cell <Wrap> for table style <Name>.")]
			public void SetCellWrap(string name, bool wrap, int row = -1, int column = -1)
			{
				// Same -1 rule as SetCellAlignment: both -1 change the grid default, otherwise one
				// cell.
				if (row == -1 && column == -1)
					sql.tabledata[name].view.DefaultCellStyle.WrapMode = (wrap ? DataGridViewTriState.True : DataGridViewTriState.False);
				else
					sql.tabledata[name].view.Rows[row].Cells[column].Style.WrapMode = (wrap ? DataGridViewTriState.True : DataGridViewTriState.False);
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Family, Size)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetCellFont(String Name, String Family, Float Size[, Bool Bold])",
				"Sets the cell font for table style <Name>.")]
			public void SetCellFont(string name, string family, float size, bool bold = false)
			{
				sql.tabledata[name].view.DefaultCellStyle.Font = new Font(family, size, bold ? FontStyle.Bold : FontStyle.Regular);
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.UseCall]
			[LanrolinJobObject.Parameters("(Name, Grid)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.SetGridStyle(String Name, Int Grid)",
				"Sets the cell <Grid> for table style <Name> to values listed in DataGridViewCellBorderStyle Enum.\nUse 4 for None, 1 for Single.")]
			public void SetGridStyle(string name, int style)
			{
				// Cast without a check, so the number is the enum's own value.
				sql.tabledata[name].view.CellBorderStyle = (DataGridViewCellBorderStyle)style;
			}

			[LanrolinJobObject.WJOAttribute]
			[LanrolinJobObject.IsMethod]
			[LanrolinJobObject.Parameters("(Name)")]
			[LanrolinJobObject.Tooltip(
				"SQL.TableStyle.Render(String Name)",
				"Renders the chart <Name> to be drawn using Page.DrawChart")]
			public byte[] Render(string name)
			{
				TableData t;
				// A table with no style yet gets a default 600 by 400 one, so Render works after
				// RunQuery or ImportData alone; the table must still exist in the DataSet.
				if (!sql.tabledata.TryGetValue(name, out t))
				{
					CreateStyle(name, 600, 400);
					t = sql.tabledata[name];
				}
				// Clearing any selection and hiding scroll bars keeps selection marks and bars out
				// of the image.
				t.view.ClearSelection();
				t.view.ScrollBars = ScrollBars.None;

				byte[] pd;
				using (MemoryStream st = new MemoryStream())
				{
					// The bitmap is the grid's own width and height, so a larger grid makes a
					// larger PNG; the 600 dpi tag changes only the stored resolution.
					Bitmap b = new Bitmap(t.view.Width, t.view.Height);
					t.view.DrawToBitmap(b, new Rectangle(0, 0, t.view.Width, t.view.Height));
					b.SetResolution(600, 600);
					b.Save(st, ImageFormat.Png);
					pd = st.ToArray();
				}
				return pd;
			}

			/// <summary>
			/// Holds one grid per styled table; the defaults set here are what CreateStyle's width
			/// and height and the later setters change.
			/// </summary>
			public class TableData
			{
				public DataGridView view;
				public TableData()
				{
					this.view = new DataGridView
					{
						ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize,
						Location = new System.Drawing.Point(0, 0),
						Name = "",
						RowHeadersWidth = 102,
						Size = new System.Drawing.Size(3600, 2400),
						TabIndex = 0,
						ShowEditingIcon = false,
						AllowUserToAddRows = false,
						RowHeadersVisible = false
					};
					this.view.RowTemplate.Height = 100;
					// Selection colors copy the normal ones, so a selected cell draws like any
					// other.
					this.view.DefaultCellStyle.SelectionBackColor = this.view.DefaultCellStyle.BackColor;
					this.view.DefaultCellStyle.SelectionForeColor = this.view.DefaultCellStyle.ForeColor;
					this.view.DefaultCellStyle.Font = new Font("Trebuchet MS", 35, FontStyle.Regular);
				}

				/// <summary>
				/// Paints a cell itself: background, borders and selection first, then the value as
				/// untrimmed text centred vertically, then borders again. It marks the event
				/// handled so the grid adds no drawing of its own.
				/// </summary>
				private void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
				{
					bool isSelected = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;
					e.Paint((Rectangle)e.ClipBounds, 
						DataGridViewPaintParts.Background | 
						DataGridViewPaintParts.Border | 
						DataGridViewPaintParts.ContentBackground | 
						DataGridViewPaintParts.ErrorIcon | 
						DataGridViewPaintParts.Focus | 
						DataGridViewPaintParts.SelectionBackground);

					using (Brush cellForeBrush = new SolidBrush(e.CellStyle.ForeColor))
					using (Brush cellSelectionForeBrush = new SolidBrush(e.CellStyle.SelectionForeColor))
						if (e.Value != null)
						{
							StringFormat sf = new StringFormat
							{
								Trimming = StringTrimming.None
							};
							Brush foreBrush = isSelected ? cellSelectionForeBrush : cellForeBrush;
							SizeF size = e.Graphics.MeasureString(e.Value.ToString(), e.CellStyle.Font);
							// Vertical centring: in a cell 100 high at Top 200 with text 40 high,
							// y is 200 + (100 - 40) / 2 = 230.
							float y = e.CellBounds.Top + (e.CellBounds.Height - size.Height) / 2;
							int x = e.CellBounds.X;
							// Row -1 is the header row, so only the first header cell's text moves
							// 4 pixels right.
							if (e.RowIndex == -1 && e.ColumnIndex == 0) x += 4;
							e.Graphics.DrawString(
									 e.Value.ToString(),
									 e.CellStyle.Font,
									 foreBrush,
									 x,
									 y,
									 sf);
						}
					// Redrawing the border after the text puts it above any text that reaches the
					// cell edge.
					e.Paint((Rectangle)e.ClipBounds, DataGridViewPaintParts.Border);
					e.Handled = true;
				}
			}
		}

		#endregion
	}
}
