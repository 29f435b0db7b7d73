// Stand-in for System.Data.OleDb.OleDbFactory (.NET Framework's OLE DB provider), which under Mono has no usable
// Instance (DbProviderFactories.GetFactory("System.Data.OleDb") throws). The factory registers itself as
// "System.Data.OleDb" when Lanrolin.Core is loaded (module initializer below), so that GetFactory in WJOSQL and
// calveMexHelper returns it under Mono and on .NET 10 without any configuration.
using System;
using System.Data.Common;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace System.Data.OleDb
{
    public sealed class OleDbFactory : DbProviderFactory
    {
        public static readonly OleDbFactory Instance = new OleDbFactory();

        private OleDbFactory()
        {
        }

        public override DbCommand CreateCommand() => new OleDbCommand();
        public override DbConnection CreateConnection() => new OleDbConnection();
        public override DbDataAdapter CreateDataAdapter() => new OleDbDataAdapter();
        public override DbParameter CreateParameter() => new OleDbParameter();
    }

    internal static class OleDbFactoryRegistration
    {
        /// <summary>
        /// Makes DbProviderFactories.GetFactory("System.Data.OleDb") return OleDbFactory.Instance.
        /// .NET 10 looks the name up among registered factories (RegisterFactory, public there, not in the net48
        /// reference assemblies). Mono 6.8, like .NET Framework, looks it up in its provider table, where the
        /// framework's own OleDb row always comes first and an App.config entry for the same name is dropped; so
        /// that row is pointed at this factory instead.
        /// </summary>
        [ModuleInitializer]
        internal static void Register()
        {
            try
            {
                const string invariant = "System.Data.OleDb";
                var register = typeof(DbProviderFactories).GetMethod("RegisterFactory", new[] { typeof(string), typeof(DbProviderFactory) });
                register?.Invoke(null, new object[] { invariant, OleDbFactory.Instance });

                var getTable = typeof(DbProviderFactories).GetMethod("GetProviderTable", BindingFlags.NonPublic | BindingFlags.Static, null, Type.EmptyTypes, null);
                if (getTable?.Invoke(null, null) is DataTable table)
                {
                    var column = table.Columns["AssemblyQualifiedName"];
                    bool readOnly = column.ReadOnly;
                    column.ReadOnly = false;
                    foreach (DataRow row in table.Rows)
                        if (string.Equals(row["InvariantName"] as string, invariant, StringComparison.OrdinalIgnoreCase))
                            row[column] = typeof(OleDbFactory).AssemblyQualifiedName;
                    column.ReadOnly = readOnly;
                }
            }
            catch (Exception)
            {
                // Registration is best effort: GetFactory then fails as it would without the stand-in.
            }
        }
    }
}

#if !NET5_0_OR_GREATER
namespace System.Runtime.CompilerServices
{
    // Known to the C# compiler by name; net48 lacks it.
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
#endif
