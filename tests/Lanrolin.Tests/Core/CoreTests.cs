using System;
using System.IO;
using Lanrolin.Core;
using Xunit;

namespace Lanrolin.Tests.Core
{
    public class CoreTests
    {
        [Fact]
        public void SqlRunQueryReadsRowsThroughTheOleDbProvider()
        {
            // GetTempFileName creates the file, but Catalog.Create must make a new database file
            // at the path, so it is deleted first.
            string db = Path.GetTempFileName();
            File.Delete(db);
            try
            {
                string connection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db;
                new ADOX.Catalog().Create(connection);
                // The connection comes from the provider factory by its invariant name.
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

                // Only ACME has Amount > 10, so one row is stored under "big".
                Assert.Equal(1, sql.RunQuery(connection, "SELECT TOP 1 Name, Amount FROM Customers WHERE Amount > 10", "big"));
                // Row 0, column 0 is Name.
                Assert.Equal("ACME", sql.GetString("big", 0, 0));
            }
            finally
            {
                // Runs even when an assert fails, so no database file is left behind.
                File.Delete(db);
            }
        }
    }
}
