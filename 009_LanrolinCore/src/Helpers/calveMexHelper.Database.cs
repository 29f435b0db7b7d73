/*
 * Creates, upgrades and reads two OleDb databases: a settings database and an invoices database.
 * CreateSettingsDB and CreateInvoicesDB make a new database file through ADOX and fill it with
 * Jet-style DDL. The Check methods open their own connection and probe a table with SELECT TOP 1.
 * A failed probe on an open connection creates the table in MSSQL or Path dialect, picked by the
 * DB type in Settings; a table that answers is upgraded column by column with ALTER TABLE.
 * GetSetting and SetSetting then read and write name/value rows of calveMex_Settings through the
 * SettingsDB connection.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Configuration;
using System.Windows.Forms;

using Newtonsoft.Json;

using Lanrolin.Core.Helpers;

namespace Lanrolin.Core.Helpers
{
  /// <summary>
  /// Access to calveMex settings and other database methods.
  /// </summary>
  public static partial class calveMexHelper
	{
    /// <summary>
    /// Builds a new settings database from scratch. It creates the file named by
    /// SettingsConnectionString, then runs one CREATE TABLE per command for seven tables, including
    /// calveMex_UsageStatistics. The DDL is Jet dialect (Text, AUTOINCREMENT), so it matches only
    /// the Path branches of the Check methods. If any statement fails, the tables made before it
    /// stay in the file and the error surfaces as a LanrolinException.
    /// </summary>
    private static void CreateSettingsDB()
		{
			// ADOX creates the empty database file itself. The OleDb connection below can only
			// open a file that already exists, so this step must come first.
			new ADOX.Catalog().Create(SettingsConnectionString);

			using (OleDbConnection conn = new OleDbConnection(SettingsConnectionString))
			{
				OleDbCommand cmd = conn.CreateCommand();
				try
				{
					conn.Open();
					// SettingName is the primary key, so each setting has one row. SetSetting
					// relies on this when it tries an UPDATE first and INSERTs only if nothing
					// matched.
					cmd.CommandText = "CREATE TABLE calveMex_Settings "
									+ "([SettingName] Text(50) PRIMARY KEY, "
									+ "[SettingValue] Text);";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "CREATE TABLE calveMex_Applications "
			+ "([ApplicationName] Text(50) PRIMARY KEY, "
			+ "[ApplicationID] Text, "
			+ "[ApplicationSecret] Text, "
			+ "[RefusalEmail] Text, "
			+ "[CompanyName] Text, "
			+ "[CompanyVatNumber] Text(50), "
			+ "[RedirectPort] Integer, "
			+ "[BaseURL] Text, "
			+ "[Scope] Text(50));";
					cmd.ExecuteNonQuery();
					// The key is composite, so one UserID may appear once per ApplicationName; the
					// same user in two applications gives two rows.
					cmd.CommandText = "CREATE TABLE calveMex_Users "
									+ "([UserID] Text(50), "
									+ "[ApplicationName] Text(50), "
									+ "[UserName] Text(50), "
									+ "[Token] Text, "
									+ "[TokenExpirationDate] DateTime, "
									+ "[LastConnection] DateTime, "
									+ "[WarningEmail] Text, "
									+ "[NumWarnings] Integer, "
									+ "CONSTRAINT PK_User PRIMARY KEY (UserID, ApplicationName));";
					cmd.ExecuteNonQuery();
					// AUTOINCREMENT numbers the log rows, so inserts into this table leave ID out.
					cmd.CommandText = "CREATE TABLE calveMex_Log "
									+ "([ID] AUTOINCREMENT PRIMARY KEY, "
									+ "[UserID] Text(50), "
									+ "[ApplicationName] Text(50), "
									+ "[Timestamp] DateTime, "
									+ "[ErrorNum] Integer, "
									+ "[Description] Text);";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "CREATE TABLE calveMex_EmergencyNum "
									+ "([ID] AUTOINCREMENT PRIMARY KEY, "
									+ "[VatNumber] Text(50), "
									+ "[Number] Text(50), "
									+ "[InvNumber] Text(50), "
									+ "[ReceivedAt] DateTime, "
									+ "[ReceivedByUser] Text(50), "
									+ "[ReceivedByApplication] Text(50), "
									+ "[UsedAt] DateTime, "
									+ "[TransmittedAt] DateTime, "
									+ "[TransmittedByUser] Text(50), "
									+ "[TransmittedByApplication] Text(50), "
									+ "[InvoiceData] Text);";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "CREATE TABLE calveMex_UnTransmitted "
									+ "([ID] AUTOINCREMENT PRIMARY KEY, "
									+ "[VatNumber] Text(50), "
									+ "[InvNumber] Text(50), "
									+ "[ReceivedAt] DateTime, "
									+ "[ReceivedByUser] Text(50), "
									+ "[ReceivedByApplication] Text(50), "
									+ "[TransmittedAt] DateTime, "
									+ "[Success] Integer, "
									+ "[InvoiceData] Text, "
									+ "[UpdateConnection] Text, "
									+ "[UpdateProvider] Integer, "
									+ "[UpdateQuery] Text);";
					cmd.ExecuteNonQuery();
					// Month is the primary key, so the counters hold one row per stored DateTime
					// value.
					cmd.CommandText = "CREATE TABLE calveMex_UsageStatistics "
									+ "([Month] DateTime PRIMARY KEY, "
									+ "[TransmittedInvoiceData] Integer, "
									+ "[CheckedInvoiceDataWithoutTransmiting] Integer, "
									+ "[ReusedExistingConfirmationNumber] Integer, "
									+ "[CheckedVendConfirmationNumber] Integer, "
									+ "[TransmittedDonationData] Integer, "
									+ "[ReusedExistingDonationConfirmationNumber] Integer);";
					cmd.ExecuteNonQuery();
				}
				catch (Exception ex)
				{
					// Any DDL failure, including a table that already exists, is wrapped with the
					// Settings message type. The inner exception carries the OleDb error.
					throw new LanrolinException("Could not create tables!", ex, LogFile.MessageType.Settings);
				}
				finally
				{
					// Runs on success and failure. The using block would also dispose the
					// connection, but the command is not covered by it, so it is disposed here.
					conn.Close();
					cmd.Dispose();
				}
			}
		}

    /// <summary>
    /// Brings calveMex_UsageStatistics up to the current column set. Each column is probed with a
    /// SELECT, and the column is added only when the probe throws. This lets databases created by
    /// older schemas gain the newer counters without losing data.
    /// </summary>
    private static void CheckStatisticsTable()
		{
			using (OleDbConnection conn = new OleDbConnection(SettingsConnectionString))
			{
				OleDbCommand cmd = conn.CreateCommand();
				try
				{
					conn.Open();
					// Probes for the table itself. If this throws, control skips every column
					// probe and goes to the outer catch, which builds the whole table with all
					// seven columns.
					cmd.CommandText = "SELECT TOP 1 [Month] FROM calveMex_UsageStatistics";
					cmd.ExecuteScalar();
					try
					{
						cmd.CommandText = "SELECT TOP 1 [TransmittedInvoiceData] FROM calveMex_UsageStatistics";
						cmd.ExecuteScalar();
					}
					catch
					{
						// Integer is written for every DB type here. Jet accepts it, and SQL
						// Server accepts INTEGER as a synonym for int, so the same ALTER serves
						// both backends.
						cmd.CommandText = "ALTER TABLE calveMex_UsageStatistics ADD [TransmittedInvoiceData] Integer";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [CheckedInvoiceDataWithoutTransmiting] FROM calveMex_UsageStatistics";
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE calveMex_UsageStatistics ADD [CheckedInvoiceDataWithoutTransmiting] Integer";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [ReusedExistingConfirmationNumber] FROM calveMex_UsageStatistics";
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE calveMex_UsageStatistics ADD [ReusedExistingConfirmationNumber] Integer";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [CheckedVendConfirmationNumber] FROM calveMex_UsageStatistics";
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE calveMex_UsageStatistics ADD [CheckedVendConfirmationNumber] Integer";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [TransmittedDonationData] FROM calveMex_UsageStatistics";
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE calveMex_UsageStatistics ADD [TransmittedDonationData] Integer";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [ReusedExistingDonationConfirmationNumber] FROM calveMex_UsageStatistics";
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE calveMex_UsageStatistics ADD [ReusedExistingDonationConfirmationNumber] Integer";
						cmd.ExecuteNonQuery();
					}
				}
				catch (Exception ex)
				{
					// A closed connection means the database could not be reached, not that the
					// table is missing, so the error is passed up instead of trying to create
					// anything.
					if (conn.State != ConnectionState.Open)
						throw ex;
					
					// CheckSettingsTables does not create calveMex_UsageStatistics, so this branch
					// is what supplies the table on a database that came through that method.
					switch (Settings.calveMexSettingsDBType)
					{
						case Settings.DBType.MSSQL:
						{
							cmd.CommandText = "CREATE TABLE calveMex_UsageStatistics "
											+ "([Month] DateTime PRIMARY KEY, "
											+ "[TransmittedInvoiceData] int, "
											+ "[CheckedInvoiceDataWithoutTransmiting] int, "
											+ "[ReusedExistingConfirmationNumber] int, "
											+ "[CheckedVendConfirmationNumber] int, "
											+ "[TransmittedDonationData] int, "
											+ "[ReusedExistingDonationConfirmationNumber] int);";
							break;
						}
						case Settings.DBType.Path:
						{
							cmd.CommandText = "CREATE TABLE calveMex_UsageStatistics "
											+ "([Month] DateTime PRIMARY KEY, "
											+ "[TransmittedInvoiceData] Integer, "
											+ "[CheckedInvoiceDataWithoutTransmiting] Integer, "
											+ "[ReusedExistingConfirmationNumber] Integer, "
											+ "[CheckedVendConfirmationNumber] Integer, "
											+ "[TransmittedDonationData] Integer, "
											+ "[ReusedExistingDonationConfirmationNumber] Integer);";
							break;
						}
					}
					cmd.ExecuteNonQuery();
				}
			}
		}

    /// <summary>
    /// Adds the Scope column to calveMex_Applications when it is missing. Any failure of the probe on
    /// an open connection is taken as a missing column.
    /// </summary>
    private static void CheckAppliactionsTable()
		{
			using (OleDbConnection conn = new OleDbConnection(SettingsConnectionString))
			{
				OleDbCommand cmd = conn.CreateCommand();
				try
				{
					conn.Open();
					// A table that answers this probe needs nothing further. Only Scope is
					// checked, so any other missing column in calveMex_Applications goes
					// unnoticed.
					cmd.CommandText = "SELECT TOP 1 [Scope] FROM calveMex_Applications";
					cmd.ExecuteScalar();
				}
				catch
				{
					// A bare throw keeps the original stack trace. An unreachable database
					// propagates here, while a failed probe on an open connection falls through to
					// the ALTER.
					if (conn.State != ConnectionState.Open)
						throw;
					switch (Settings.calveMexSettingsDBType)
					{
						case Settings.DBType.MSSQL:
						{
							// A DB type that matches neither case does nothing, and the missing
							// column stays missing without an error.
							cmd.CommandText = "ALTER TABLE calveMex_Applications ADD [Scope] nvarchar(50)";
							cmd.ExecuteNonQuery();
							break;
						}
						case Settings.DBType.Path:
						{
							cmd.CommandText = "ALTER TABLE calveMex_Applications ADD [Scope] Text(50)";
							cmd.ExecuteNonQuery();
							break;
						}
					}
				}
			}
		}

	  /// <summary>
	  /// Ensures the settings database holds its tables. If calveMex_Settings cannot be read on an open
	  /// connection, every settings table is created, not only calveMex_Settings.
	  /// </summary>
	  private static void CheckSettingsTables()
    {
      using (OleDbConnection conn = new OleDbConnection(SettingsConnectionString))
      {
        OleDbCommand cmd = conn.CreateCommand();
        try
        {
					conn.Open();
					// Reading both columns proves that calveMex_Settings exists with its expected
					// shape. ExecuteScalar succeeds on an empty table as well, returning null.
					cmd.CommandText = "SELECT TOP 1 [SettingValue], [SettingName] FROM calveMex_Settings;";
          cmd.ExecuteScalar();
        }
        catch(Exception ex)
        {
					// Creation is tried only when the connection opened. Then the failure is read
					// as "settings tables absent".
					if (conn.State != ConnectionState.Open)
						throw ex;
					try
					{
						switch (Settings.calveMexSettingsDBType)
						{
							// SQL Server dialect: nvarchar(MAX) stands in for the unbounded Jet
							// Text and IDENTITY for AUTOINCREMENT. The lengths of the key columns
							// match the Path branch.
							case Settings.DBType.MSSQL:
							{
								cmd.CommandText = "CREATE TABLE calveMex_Settings "
                                + "([SettingName] nvarchar(50) PRIMARY KEY, "
                                + "[SettingValue] nvarchar(MAX));";
								cmd.ExecuteNonQuery();
								cmd.CommandText = "CREATE TABLE calveMex_Applications "
				+ "([ApplicationName] nvarchar(50) PRIMARY KEY, "
				+ "[ApplicationID] nvarchar(MAX), "
				+ "[ApplicationSecret] nvarchar(MAX), "
				+ "[RefusalEmail] nvarchar(MAX), "
				+ "[CompanyName] nvarchar(MAX), "
				+ "[CompanyVatNumber] nvarchar(50), "
				+ "[RedirectPort] int, "
				+ "[BaseURL] nvarchar(MAX), "
				+ "[Scope] nvarchar(50));";
								cmd.ExecuteNonQuery();
								// Same composite key as in CreateSettingsDB: one row per user and
								// application pair.
								cmd.CommandText = "CREATE TABLE calveMex_Users "
																	+ "([UserID] nvarchar(50), "
								                  + "[ApplicationName] nvarchar(50), "
								                  + "[UserName] nvarchar(50), "
																	+ "[Token] nvarchar(MAX), "
                                  + "[TokenExpirationDate] DateTime, "
																	+ "[LastConnection] DateTime, "
																	+ "[WarningEmail] nvarchar(MAX), "
																	+ "[NumWarnings] int, "
																	+ "CONSTRAINT PK_User PRIMARY KEY (UserID, ApplicationName));";
                cmd.ExecuteNonQuery();
								cmd.CommandText = "CREATE TABLE calveMex_Log "
                                + "([ID] int PRIMARY KEY IDENTITY, "
                                + "[UserID] nvarchar(50), "
								                + "[ApplicationName] nvarchar(50), "
								                + "[Timestamp] DateTime, "
                                + "[ErrorNum] int, "
                                + "[Description] nvarchar(MAX));";
								cmd.ExecuteNonQuery();
								cmd.CommandText = "CREATE TABLE calveMex_EmergencyNum "
								                + "([ID] int PRIMARY KEY IDENTITY, "
								                + "[VatNumber] nvarchar(50), "
																+ "[Number] nvarchar(50), "
																+ "[InvNumber] nvarchar(50), "
																+ "[ReceivedAt] DateTime, "
																+ "[ReceivedByUser] nvarchar(50), "
													      + "[ReceivedByApplication] nvarchar(50), "
								                + "[UsedAt] DateTime, "
                               	+ "[TransmittedAt] DateTime, "
								                + "[TransmittedByUser] nvarchar(50), "
                                + "[TransmittedByApplication] nvarchar(50), "
                                + "[InvoiceData] nvarchar(MAX));";
								cmd.ExecuteNonQuery();
								cmd.CommandText = "CREATE TABLE calveMex_UnTransmitted "
																	+ "([ID] int PRIMARY KEY IDENTITY, "
																	+ "[VatNumber] nvarchar(50), "
																	+ "[InvNumber] nvarchar(50), "
																	+ "[ReceivedAt] DateTime, "
																	+ "[ReceivedByUser] nvarchar(50), "
																	+ "[ReceivedByApplication] nvarchar(50), "
																	+ "[TransmittedAt] DateTime, "
																	+ "[Success] int, "
																	+ "[InvoiceData] nvarchar(MAX), "
																	+ "[UpdateConnection] nvarchar(MAX), "
																	+ "[UpdateProvider] int, "
																	+ "[UpdateQuery] nvarchar(MAX));";
								cmd.ExecuteNonQuery(); 
								// Six tables are created in this branch; calveMex_UsageStatistics
								// is left to CheckStatisticsTable.
								break;
							}
							case Settings.DBType.Path:
							{
								// These statements repeat the first six tables of
								// CreateSettingsDB. A column change made there must be copied here
								// and in the MSSQL branch, or databases built by the two paths
								// will differ.
								cmd.CommandText = "CREATE TABLE calveMex_Settings "
                                + "([SettingName] Text(50) PRIMARY KEY, "
                                + "[SettingValue] Text);";
								cmd.ExecuteNonQuery();
								cmd.CommandText = "CREATE TABLE calveMex_Applications "
																	+ "([ApplicationName] Text(50) PRIMARY KEY, "
								                  + "[ApplicationID] Text, "
								                  + "[ApplicationSecret] Text, "
                                  + "[RefusalEmail] Text, "
                                  + "[CompanyName] Text, "
																	+ "[CompanyVatNumber] Text(50), "
                                  + "[RedirectPort] Integer, "
																	+ "[BaseURL] Text, "
																	+ "[Scope] Text(50));";
    	  						cmd.ExecuteNonQuery();
								cmd.CommandText = "CREATE TABLE calveMex_Users "
																	+ "([UserID] Text(50), "
								                  + "[ApplicationName] Text(50), "
								                  + "[UserName] Text(50), "
																	+ "[Token] Text, "
                                  + "[TokenExpirationDate] DateTime, "
																	+ "[LastConnection] DateTime, "
																	+ "[WarningEmail] Text, "
																	+ "[NumWarnings] Integer, "
																	+ "CONSTRAINT PK_User PRIMARY KEY (UserID, ApplicationName));";
    	  						cmd.ExecuteNonQuery();
								cmd.CommandText = "CREATE TABLE calveMex_Log "
																	+ "([ID] AUTOINCREMENT PRIMARY KEY, "
																	+ "[UserID] Text(50), "
								                  + "[ApplicationName] Text(50), "
								                  + "[Timestamp] DateTime, "
																	+ "[ErrorNum] Integer, "
																	+ "[Description] Text);";
    	  						cmd.ExecuteNonQuery();
								cmd.CommandText = "CREATE TABLE calveMex_EmergencyNum "
																	+ "([ID] AUTOINCREMENT PRIMARY KEY, "
																	+ "[VatNumber] Text(50), "
																	+ "[Number] Text(50), "
																	+ "[InvNumber] Text(50), "
																	+ "[ReceivedAt] DateTime, "
																	+ "[ReceivedByUser] Text(50), "
																	+ "[ReceivedByApplication] Text(50), "
																	+ "[UsedAt] DateTime, "
																	+ "[TransmittedAt] DateTime, "
																	+ "[TransmittedByUser] Text(50), "
																	+ "[TransmittedByApplication] Text(50), "
																	+ "[InvoiceData] Text);";
    	  						cmd.ExecuteNonQuery();
								cmd.CommandText = "CREATE TABLE calveMex_UnTransmitted "
																	+ "([ID] AUTOINCREMENT PRIMARY KEY, "
																	+ "[VatNumber] Text(50), "
																	+ "[InvNumber] Text(50), "
																	+ "[ReceivedAt] DateTime, "
																	+ "[ReceivedByUser] Text(50), "
																	+ "[ReceivedByApplication] Text(50), "
																	+ "[TransmittedAt] DateTime, "
																	+ "[Success] Integer, "
																	+ "[InvoiceData] Text, "
																	+ "[UpdateConnection] Text, "
																	+ "[UpdateProvider] Integer, "
																	+ "[UpdateQuery] Text);";
    	  						cmd.ExecuteNonQuery();	
		  					break;
							}
						}
					}
					catch (Exception ex2)
					{
						// A table that already exists makes its CREATE fail and stops the
						// remaining statements. A partly present schema therefore ends here with
						// tables still missing.
						throw new LanrolinException("Could not create tables!", ex2, LogFile.MessageType.Settings);
					}
				}
			}
		}

    /// <summary>
    /// Builds a new invoices database file and its two tables, named by
    /// Settings.calveMexInvoicesDBTableName and calveMexInvoicesDBDonationsTableName. The table
    /// names are concatenated into the SQL because identifiers cannot be passed as OleDb
    /// parameters.
    /// </summary>
    private static void CreateInvoicesDB()
    {
			// The file has to exist before the OleDb connection below can open it.
			new ADOX.Catalog().Create(InvoicesConnectionString);

      using (OleDbConnection conn = new OleDbConnection(InvoicesConnectionString))
      {
        OleDbCommand cmd = conn.CreateCommand();
        try
        {
					conn.Open();
					// Each CREATE TABLE statement is sent as its own command text. The column
					// lists must match the Path branches of
					// CheckInvoicesTable and CheckDonationsTable.
					cmd.CommandText = "CREATE TABLE " + Settings.calveMexInvoicesDBTableName
												 + " ([ID] AUTOINCREMENT PRIMARY KEY, "
												 + "[InvNumber] Text(50), "
												 + "[InvReference] Text(50), "
												 + "[InvRefFiltered] Text(50), "
												 + "[InvDate] DateTime, "
												 + "[IssuerVatNumber] Text(50), "
												 + "[ReceiverVatNumber] Text(50), "
												 + "[InvSum] Double, "
												 + "[InvVatSum] Double, "
												 + "[Timestamp] DateTime, "
												 + "[UserId] Text(50), "
												 + "[ConfirmationNum] Text(50), "
												 + "[ConfirmationType] Integer, "
												 + "[ResendTime] DateTime);";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "CREATE TABLE " + Settings.calveMexInvoicesDBDonationsTableName
												 + " ([ID] AUTOINCREMENT PRIMARY KEY, "
												 + "[DonationID] Text(50), "
												 + "[ReceiptNumber] Text(50), "
												 + "[ReceiptNumFiltered] Text(50), "
												 + "[ReceiptDate] DateTime, "
												 + "[CharityAssociationNumber] Text(50), "
												 + "[DonorIdentity] Text(50), "
												 + "[DonationAmount] Double, "
												 + "[Timestamp] DateTime, "
												 + "[UserId] Text(50), "
												 + "[ConfirmationNum] Text(50));";
					cmd.ExecuteNonQuery();
				}
				catch (Exception ex)
				{
					// A failure in either CREATE is wrapped with the Settings message type; a
					// first table that was already created stays in the file.
					throw new LanrolinException("Could not create tables!", ex, LogFile.MessageType.Settings);
				}
				finally
				{
					conn.Close();
					cmd.Dispose();
				}
			}
    }

    /// <summary>
    /// Upgrades or creates the invoice table in the invoices database. A successful ID probe leads
    /// to one probe per column, and each failing probe adds just that column, so running this again
    /// on a current table changes nothing. The column types come from InvoicesDBFieldText,
    /// InvoicesDBFieldDouble and InvoicesDBFieldInteger, so the ALTER text follows whichever DDL
    /// those values spell for the backend.
    /// </summary>
    private static void CheckInvoicesTable()
    {
      using (OleDbConnection conn = new OleDbConnection (InvoicesConnectionString))
      {
        OleDbCommand cmd = conn.CreateCommand();
        try
        {
					conn.Open();
					// ID is probed first. Without the table, every column probe would fail, and
					// each ALTER would fail as well.
					cmd.CommandText = "SELECT TOP 1 [ID] FROM " + Settings.calveMexInvoicesDBTableName;
					cmd.ExecuteScalar();
					try
					{
						cmd.CommandText = "SELECT TOP 1 [InvNumber] FROM " + Settings.calveMexInvoicesDBTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						// InvoicesDBFieldText is concatenated before "(50)". For example, with
						// Text it yields "ADD [InvNumber] Text(50)".
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBTableName + " ADD [InvNumber] " + InvoicesDBFieldText + "(50)";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [InvReference] FROM " + Settings.calveMexInvoicesDBTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBTableName + " ADD [InvReference] " + InvoicesDBFieldText + "(50)";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [InvDate] FROM " + Settings.calveMexInvoicesDBTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBTableName + " ADD [InvDate] DateTime";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [IssuerVatNumber] FROM " + Settings.calveMexInvoicesDBTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBTableName + " ADD [IssuerVatNumber] " + InvoicesDBFieldText + "(50)";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [ReceiverVatNumber] FROM " + Settings.calveMexInvoicesDBTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBTableName + " ADD [ReceiverVatNumber] " + InvoicesDBFieldText + "(50)";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [InvSum] FROM " + Settings.calveMexInvoicesDBTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						// Money columns use InvoicesDBFieldDouble on upgrade. A freshly created
						// MSSQL table gets decimal(18,2) instead.
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBTableName + " ADD [InvSum] " + InvoicesDBFieldDouble;
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [InvVatSum] FROM " + Settings.calveMexInvoicesDBTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBTableName + " ADD [InvVatSum] " + InvoicesDBFieldDouble;
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [Timestamp] FROM " + Settings.calveMexInvoicesDBTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBTableName + " ADD [Timestamp] DateTime";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [UserId] FROM " + Settings.calveMexInvoicesDBTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBTableName + " ADD [UserId] " + InvoicesDBFieldText + "(50)";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [ConfirmationNum] FROM " + Settings.calveMexInvoicesDBTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBTableName + " ADD [ConfirmationNum] " + InvoicesDBFieldText + "(50)";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [ConfirmationType] FROM " + Settings.calveMexInvoicesDBTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBTableName + " ADD [ConfirmationType] " + InvoicesDBFieldInteger;
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [ResendTime] FROM " + Settings.calveMexInvoicesDBTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBTableName + " ADD [ResendTime] DateTime";
						cmd.ExecuteNonQuery();
					}
					// This probe comes after InvReference and InvNumber are ensured. The backfill
					// below reads both columns, so moving it earlier could run the UPDATE against
					// columns that do not exist yet.
					try
					{
						cmd.CommandText = "SELECT TOP 1 [InvRefFiltered] FROM " + Settings.calveMexInvoicesDBTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBTableName + " ADD [InvRefFiltered] " + InvoicesDBFieldText + "(50)";
						cmd.ExecuteNonQuery();
						// Fills the new column once for existing rows, from SqlDigitsOnly applied
						// to InvReference when it has length, else to InvNumber, with 50 as the
						// second argument. For example, a row whose InvReference is empty takes
						// the value derived from InvNumber. Rows inserted later do not pass
						// through here.
						cmd.CommandText = "UPDATE " + Settings.calveMexInvoicesDBTableName + " SET [InvRefFiltered] = " + SqlDigitsOnly("IIF(LEN([InvReference])>0,[InvReference],[InvNumber])", 50);
						cmd.ExecuteNonQuery();
					}
				}
				catch (Exception ex)
				{
					// An open connection with a failed ID probe is read as "table absent", and the
					// table is created below with every current column.
					if (conn.State != ConnectionState.Open)
						throw ex;
					switch (Settings.calveMexInvoicesDBType)
					{
						case Settings.DBType.MSSQL:
						{
							// The MSSQL schema uses decimal(18,2) for the sums where the Path
							// schema uses Double. Values stored in SQL Server are therefore kept
							// to two decimal places.
							cmd.CommandText = "CREATE TABLE " + Settings.calveMexInvoicesDBTableName
														 + " ([ID] int PRIMARY KEY IDENTITY, "
														 + "[InvNumber] nvarchar(50), "
														 + "[InvReference] nvarchar(50), "
														 + "[InvRefFiltered] nvarchar(50), "
														 + "[InvDate] DateTime, "
														 + "[IssuerVatNumber] nvarchar(50), "
														 + "[ReceiverVatNumber] nvarchar(50), "
														 + "[InvSum] decimal(18,2), "
														 + "[InvVatSum] decimal(18,2), "
														 + "[Timestamp] DateTime, "
														 + "[UserId] nvarchar(50), "
														 + "[ConfirmationNum] nvarchar(50), "
														 + "[ConfirmationType] int, "
														 + "[ResendTime] DateTime);";
							break;
						}
						case Settings.DBType.Path:
						{
							cmd.CommandText = "CREATE TABLE " + Settings.calveMexInvoicesDBTableName
														 + " ([ID] AUTOINCREMENT PRIMARY KEY, "
														 + "[InvNumber] Text(50), "
														 + "[InvReference] Text(50), "
														 + "[InvRefFiltered] Text(50), "
														 + "[InvDate] DateTime, "
														 + "[IssuerVatNumber] Text(50), "
														 + "[ReceiverVatNumber] Text(50), "
														 + "[InvSum] Double, "
														 + "[InvVatSum] Double, "
														 + "[Timestamp] DateTime, "
														 + "[UserId] Text(50), "
														 + "[ConfirmationNum] Text(50), "
														 + "[ConfirmationType] Integer, "
														 + "[ResendTime] DateTime);";
							break;
						}
					}
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Upgrades or creates the donations table in the invoices database. It follows the same
		/// probe, add and create pattern as CheckInvoicesTable, keyed by
		/// calveMexInvoicesDBDonationsTableName.
		/// </summary>
		private static void CheckDonationsTable()
		{
			// Same connection string as CheckInvoicesTable: both tables live in the invoices
			// database.
			using (OleDbConnection conn = new OleDbConnection(InvoicesConnectionString))
			{
				OleDbCommand cmd = conn.CreateCommand();
				try
				{
					conn.Open();
					cmd.CommandText = "SELECT TOP 1 [ID] FROM " + Settings.calveMexInvoicesDBDonationsTableName;
					cmd.ExecuteScalar();
					try
					{
						cmd.CommandText = "SELECT TOP 1 [DonationID] FROM " + Settings.calveMexInvoicesDBDonationsTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBDonationsTableName + " ADD [DonationID] " + InvoicesDBFieldText + "(50)";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [ReceiptNumber] FROM " + Settings.calveMexInvoicesDBDonationsTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBDonationsTableName + " ADD [ReceiptNumber] " + InvoicesDBFieldText + "(50)";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [ReceiptNumFiltered] FROM " + Settings.calveMexInvoicesDBDonationsTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						// Unlike InvRefFiltered in the invoice table, no UPDATE follows here, so
						// rows that existed before the column was added keep it empty.
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBDonationsTableName + " ADD [ReceiptNumFiltered] " + InvoicesDBFieldText + "(50)";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [ReceiptDate] FROM " + Settings.calveMexInvoicesDBDonationsTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBDonationsTableName + " ADD [ReceiptDate] DateTime";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [CharityAssociationNumber] FROM " + Settings.calveMexInvoicesDBDonationsTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBDonationsTableName + " ADD [CharityAssociationNumber] " + InvoicesDBFieldText + "(50)";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [DonorIdentity] FROM " + Settings.calveMexInvoicesDBDonationsTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBDonationsTableName + " ADD [DonorIdentity] " + InvoicesDBFieldText + "(50)";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [DonationAmount] FROM " + Settings.calveMexInvoicesDBDonationsTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBDonationsTableName + " ADD [DonationAmount] " + InvoicesDBFieldDouble;
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [Timestamp] FROM " + Settings.calveMexInvoicesDBDonationsTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBDonationsTableName + " ADD [Timestamp] DateTime";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [UserId] FROM " + Settings.calveMexInvoicesDBDonationsTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBDonationsTableName + " ADD [UserId] " + InvoicesDBFieldText + "(50)";
						cmd.ExecuteNonQuery();
					}
					try
					{
						cmd.CommandText = "SELECT TOP 1 [ConfirmationNum] FROM " + Settings.calveMexInvoicesDBDonationsTableName;
						cmd.ExecuteScalar();
					}
					catch
					{
						cmd.CommandText = "ALTER TABLE " + Settings.calveMexInvoicesDBDonationsTableName + " ADD [ConfirmationNum] " + InvoicesDBFieldText + "(50)";
						cmd.ExecuteNonQuery();
					}
				}
				catch (Exception ex)
				{
					// Reached when the donations table is absent on an open connection; it is then
					// created with all current columns for the configured backend.
					if (conn.State != ConnectionState.Open)
						throw ex;
					switch (Settings.calveMexInvoicesDBType)
					{
						case Settings.DBType.MSSQL:
						{
							cmd.CommandText = "CREATE TABLE " + Settings.calveMexInvoicesDBDonationsTableName
														 + " ([ID] int PRIMARY KEY IDENTITY, "
														 + "[DonationID] nvarchar(50), "
														 + "[ReceiptNumber] nvarchar(50), "
														 + "[ReceiptNumFiltered] nvarchar(50), "
														 + "[ReceiptDate] DateTime, "
														 + "[CharityAssociationNumber] nvarchar(50), "
														 + "[DonorIdentity] nvarchar(50), "
														 + "[DonationAmount] decimal(18,2), "
														 + "[Timestamp] DateTime, "
														 + "[UserId] nvarchar(50), "
														 + "[ConfirmationNum] nvarchar(50));";
							break;
						}
						case Settings.DBType.Path:
						{
							cmd.CommandText = "CREATE TABLE " + Settings.calveMexInvoicesDBDonationsTableName
														 + " ([ID] AUTOINCREMENT PRIMARY KEY, "
														 + "[DonationID] Text(50), "
														 + "[ReceiptNumber] Text(50), "
														 + "[ReceiptNumFiltered] Text(50), "
														 + "[ReceiptDate] DateTime, "
														 + "[CharityAssociationNumber] Text(50), "
														 + "[DonorIdentity] Text(50), "
														 + "[DonationAmount] Double, "
														 + "[Timestamp] DateTime, "
														 + "[UserId] Text(50), "
														 + "[ConfirmationNum] Text(50));";
							break;
						}
					}
					cmd.ExecuteNonQuery();
				}
			}
		}

    /// <summary>
    /// Reads one setting through the SettingsDB connection. When no row matches, ExecuteScalar
    /// returns null and defaultvalue is returned unchanged. Otherwise the stored text is converted
    /// to T.
    /// </summary>
    private static T GetSetting<T>(string settingname, T defaultvalue)
    {
      object value = null;
      using (OleDbCommand select = SettingsDB.CreateCommand())
      {
				// OleDb binds ? placeholders by position, so the parameter name added below is
				// only a label. A null settingname is sent as an empty string.
				select.CommandText = "SELECT TOP 1 SettingValue FROM calveMex_Settings WHERE SettingName=?;";
				select.Parameters.AddWithValue("@SettingName", settingname ?? string.Empty);
				value = select.ExecuteScalar();
      }
			// For example, a stored "12" read with GetSetting("x", 0) gives
			// Convert.ChangeType("12", typeof(int)) = 12. Text that cannot be parsed as T throws
			// instead of falling back to defaultvalue.
			return value == null ? defaultvalue : (T)Convert.ChangeType(value, typeof(T));
		}

    /// <summary>
    /// Stores any value as text: an upsert on calveMex_Settings, where SettingName is the key.
    /// Convert.ToString and the Convert.ChangeType in GetSetting both use the current culture, so
    /// numbers and dates read back as written when the culture stays the same.
    /// </summary>
    private static void SetSetting(string settingname, object settingvalue)
    {
			string value = Convert.ToString(settingvalue);
      OleDbCommand upd = SettingsDB.CreateCommand();
      upd.CommandText = "UPDATE calveMex_Settings SET SettingValue = ? WHERE SettingName=?;";
      upd.Parameters.AddWithValue("@SettingValue", value ?? string.Empty);
      upd.Parameters.AddWithValue("@SettingName", settingname ?? string.Empty);
      // The INSERT is built from settings, while the UPDATE uses SettingsDB. Both are prepared
      // before either one runs.
      OleDbCommand ins = settings.CreateCommand();
      ins.CommandText = "INSERT INTO calveMex_Settings (SettingName, SettingValue) VALUES (?, ?);";
      ins.Parameters.AddWithValue("@SettingName", settingname ?? string.Empty);
      ins.Parameters.AddWithValue("@SettingValue", value ?? string.Empty);
      try
      {
        // An UPDATE that touches zero rows means the name is new, so only then is the row
        // inserted. An existing setting is overwritten in place and never duplicated.
        if (upd.ExecuteNonQuery() == 0)
	      ins.ExecuteNonQuery();
      }
      catch
      {
        // An UPDATE that throws also falls back to the INSERT. If the INSERT then fails too, for
        // example on a duplicate key, that exception goes to the caller.
        ins.ExecuteNonQuery();
      }
    }
  }
}
