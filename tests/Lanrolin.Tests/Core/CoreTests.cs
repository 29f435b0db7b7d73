using System;
using System.IO;
using System.Linq;
using Lanrolin.Core;
using Xunit;

namespace Lanrolin.Tests.Core
{
    public class CoreTests
    {
        [Fact]
        public void GetJobObjectsListsEachJobObjectOnceByItsName()
        {
            var objects = Statics.GetJobObjects();

            Assert.Equal(typeof(WJOJob), objects["Job"]);
            Assert.Equal(typeof(WJOPage), objects["Page"]);
            Assert.Equal(typeof(WJODataObject), objects["DataObject"]);
            Assert.Equal(typeof(WJOArchive), objects["Archive"]);
            Assert.Equal(objects.Count, objects.Values.Distinct().Count());
        }

        [Fact]
        public void LogFileReadsBackItsMessagesWithTheirTypes()
        {
            string path = Path.GetTempFileName();
            try
            {
                var log = new LogFile(path);
                log.LogMessage("First step", LogFile.MessageType.ProccessStep);
                log.LogMessage("Broken\r\nscript", LogFile.MessageType.Script);

                var messages = log.GetMessages().ToList();

                Assert.Equal(new[] { 1, 2 }, messages.Select(m => m.Num));
                Assert.Same(LogFile.MessageType.ProccessStep, messages[0].Type);
                Assert.Same(LogFile.MessageType.Script, messages[1].Type);
                Assert.Equal("Broken | script", messages[1].Info);
                Assert.True((DateTime.Now - messages[1].Time).TotalMinutes < 1);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LogFilteredMessageSkipsTheTypesSettingsExclude()
        {
            using (new TestJobs("LogTypesToLog=" + (int)LogFile.MessageType.LogType.Script + "\r\n"))
            {
                string path = Path.GetTempFileName();
                var log = new LogFile(path);
                log.LogFilteredMessage("hidden", LogFile.MessageType.Script);
                log.LogFilteredMessage("shown", LogFile.MessageType.System);

                Assert.Equal(new[] { "shown" }, log.GetMessages().Select(m => m.Info));
                File.Delete(path);
            }
        }

        [Fact]
        public void CryptoRoundTripsOnlyWithTheSameSecret()
        {
            string cipher = Crypto.EncryptStringAES("Grüße 123", "secret");

            Assert.NotEqual("Grüße 123", cipher);
            Assert.Equal("Grüße 123", cipher.DecryptStringAES("secret"));
            Assert.ThrowsAny<Exception>(() => Crypto.DecryptStringAES(cipher, "other"));
        }

        [Fact]
        public void NoLicenceValidatesOnThisMachine()
        {
            using (new TestJobs())
            {
                Assert.NotEqual(License.ValidateState.Valid, Statics.CurrentLicense.Validate());
                Statics.CurrentLicense.Code = "ABCD-EFGH-IJKL";
                Assert.NotEqual(License.ValidateState.Valid, Statics.CurrentLicense.Validate());
                Assert.Equal(License.ValidateState.ModuleNoLicensed, Statics.CurrentLicense.Validate(License.ModuleType.Printing));
                File.Delete(Path.Combine(TestJobs.BinFolder, "Lanrolin.lic"));
            }
        }

        [Fact]
        public void IniFileRoundTripsQuotedValuesAndFallsBackToDefaults()
        {
            string path = Path.GetTempFileName();
            try
            {
                var ini = new IniFile(path);
                ini.WriteValue("General", "Name", "\"  spaced value  \"");
                ini.WriteValue("General", "Count", "7");
                ini.WriteValue("General", "Count", "8");

                File.AppendAllText(path, "[Raw]\r\n  Padded =  \"  kept  \"  \r\n");

                Assert.Equal("\"  spaced value  \"", ini.ReadValue("general", "NAME"));
                Assert.Equal("  kept  ", ini.ReadValue("raw", "padded"));
                Assert.Equal(8, ini.ReadInt32("General", "Count", 3));
                Assert.Equal("", ini.ReadValue("General", "Missing"));
                Assert.Equal(3, ini.ReadInt32("General", "Missing", 3));
                Assert.Equal(1, File.ReadAllLines(path).Count(l => l.StartsWith("Count")));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SqlRunQueryReadsRowsThroughTheOleDbProvider()
        {
            string db = Path.GetTempFileName();
            File.Delete(db);
            try
            {
                string connection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db;
                new ADOX.Catalog().Create(connection);
                var factory = System.Data.Common.DbProviderFactories.GetFactory("System.Data.OleDb");
                using (var conn = factory.CreateConnection())
                {
                    conn.ConnectionString = connection;
                    conn.Open();
                    foreach (string statement in new[] { "CREATE TABLE Customers (ID AUTOINCREMENT PRIMARY KEY, Name Text(50), Amount DOUBLE)",
                        "INSERT INTO Customers (Name, Amount) VALUES ('ACME', 12.5)", "INSERT INTO Customers (Name, Amount) VALUES ('Globex', 3)" })
                    {
                        var command = conn.CreateCommand();
                        command.CommandText = statement;
                        command.ExecuteNonQuery();
                    }
                }
                var sql = new WJOSQL(null);

                Assert.Equal(1, sql.RunQuery(connection, "SELECT TOP 1 Name, Amount FROM Customers WHERE Amount > 10", "big"));
                Assert.Equal("ACME", sql.GetString("big", 0, 0));
            }
            finally
            {
                File.Delete(db);
            }
        }
    }
}
