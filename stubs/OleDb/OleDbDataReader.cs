// Stand-in for System.Data.OleDb.OleDbDataReader (.NET Framework's OLE DB provider), which does not work under
// Mono or on Linux. It holds the rows of one SQLite statement and hands them out forward-only. Field types
// follow the declared column types as Jet reports them: Integer/int/AUTOINCREMENT -> Int32, Double -> Double,
// decimal/Currency -> Decimal, Text/nvarchar -> String, DateTime -> DateTime (the stored ISO text is parsed back),
// YesNo/bit -> Boolean. Expressions without a declared type take the type of their first value (integers as Int32
// when they fit, as Jet's COUNT does).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly OleDbCommand command;
        private readonly OleDbConnection connection;
        private readonly CommandBehavior behavior;
        private readonly string[] names;
        private readonly string[] declTypes;
        private readonly Type[] types;
        private readonly List<object[]> rows = new List<object[]>();
        private int position = -1;
        private object[] row;
        private bool closed;
        private readonly int recordsAffected = -1;

        /// <summary>
        /// Runs the prepared statement to its end and keeps the rows, then finalizes the statement. So no SQLite
        /// lock outlives ExecuteReader, and the program may write to the same tables while it walks the rows.
        /// </summary>
        internal OleDbDataReader(OleDbCommand command, OleDbConnection connection, IntPtr stmt, CommandBehavior behavior, bool dml)
        {
            this.command = command;
            this.connection = connection;
            this.behavior = behavior;
            try
            {
                int n = SqliteNative.sqlite3_column_count(stmt);
                names = new string[n];
                declTypes = new string[n];
                types = new Type[n];
                for (int i = 0; i < n; i++)
                {
                    names[i] = SqliteNative.ColumnName(stmt, i);
                    declTypes[i] = SqliteNative.ColumnDeclType(stmt, i);
                }

                int[] storage = new int[n];
                if ((behavior & CommandBehavior.SchemaOnly) == 0 || n == 0)
                {
                    // Every row is fetched here before the reader is handed out, whereas the real
                    // OleDbDataReader fetches rows from the provider only as Read advances.
                    // CommandBehavior.SequentialAccess has no effect, so columns can be read in
                    // any order.
                    while (Step(stmt))
                    {
                        if (rows.Count == 0)
                            for (int i = 0; i < n; i++)
                                storage[i] = SqliteNative.sqlite3_column_type(stmt, i);
                        rows.Add(ReadRaw(stmt, n));
                        if ((behavior & CommandBehavior.SingleRow) != 0)
                            break;
                    }
                    if (dml)
                        recordsAffected = SqliteNative.sqlite3_changes(connection.Handle);
                }
                for (int i = 0; i < n; i++)
                    types[i] = TypeFromDecl(declTypes[i]) ?? TypeFromStorage(storage[i], rows.Count > 0 ? rows[0][i] : null);
                foreach (var values in rows)
                    for (int i = 0; i < n; i++)
                        values[i] = ConvertTo(values[i], types[i]);
            }
            finally
            {
                SqliteNative.sqlite3_finalize(stmt);
            }
        }

        public override int Depth => 0;
        public override int FieldCount => names.Length;
        public override bool HasRows => rows.Count > 0;
        public override bool IsClosed => closed;
        public override int RecordsAffected => recordsAffected;

        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));

        public override bool Read()
        {
            if (closed)
                throw new InvalidOperationException("Invalid attempt to call Read when reader is closed.");
            if (position < rows.Count)
                position++;
            row = position < rows.Count ? rows[position] : null;
            return row != null;
        }

        public override bool NextResult()
        {
            // This always returns false, whereas the real OleDbDataReader moves on to the next
            // result set when the command returns several.
            position = rows.Count;
            row = null;
            return false;
        }

        public override void Close()
        {
            if (closed)
                return;
            closed = true;
            row = null;
            rows.Clear();
            command?.ReaderClosed(this);
            if ((behavior & CommandBehavior.CloseConnection) != 0)
                connection.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        public override string GetName(int ordinal) => names[ordinal];

        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < names.Length; i++)
                if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
                    return i;
            throw new IndexOutOfRangeException(name);
        }

        public override Type GetFieldType(int ordinal) => types[ordinal];

        public override string GetDataTypeName(int ordinal)
        {
            switch (Type.GetTypeCode(types[ordinal]))
            {
                case TypeCode.Int16: return "DBTYPE_I2";
                case TypeCode.Int32: return "DBTYPE_I4";
                case TypeCode.Int64: return "DBTYPE_I8";
                case TypeCode.Byte: return "DBTYPE_UI1";
                case TypeCode.Single: return "DBTYPE_R4";
                case TypeCode.Double: return "DBTYPE_R8";
                case TypeCode.Decimal: return "DBTYPE_DECIMAL";
                case TypeCode.Boolean: return "DBTYPE_BOOL";
                case TypeCode.DateTime: return "DBTYPE_DATE";
                case TypeCode.String: return "DBTYPE_WVARCHAR";
                default: return "DBTYPE_BINARY";
            }
        }

        public override object GetValue(int ordinal)
        {
            if (row == null)
                throw new InvalidOperationException("No data exists for the row/column.");
            return row[ordinal];
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++)
                values[i] = GetValue(i);
            return n;
        }

        public override bool IsDBNull(int ordinal) => GetValue(ordinal) is DBNull;

        public override bool GetBoolean(int ordinal) => Get(ordinal, v => Convert.ToBoolean(v, CultureInfo.InvariantCulture));
        public override byte GetByte(int ordinal) => Get(ordinal, v => Convert.ToByte(v, CultureInfo.InvariantCulture));
        public override char GetChar(int ordinal) => Get(ordinal, v => v is string s && s.Length > 0 ? s[0] : Convert.ToChar(v, CultureInfo.InvariantCulture));
        public override decimal GetDecimal(int ordinal) => Get(ordinal, v => Convert.ToDecimal(v, CultureInfo.InvariantCulture));
        public override double GetDouble(int ordinal) => Get(ordinal, v => Convert.ToDouble(v, CultureInfo.InvariantCulture));
        public override float GetFloat(int ordinal) => Get(ordinal, v => Convert.ToSingle(v, CultureInfo.InvariantCulture));
        public override short GetInt16(int ordinal) => Get(ordinal, v => Convert.ToInt16(v, CultureInfo.InvariantCulture));
        public override int GetInt32(int ordinal) => Get(ordinal, v => Convert.ToInt32(v, CultureInfo.InvariantCulture));
        public override long GetInt64(int ordinal) => Get(ordinal, v => Convert.ToInt64(v, CultureInfo.InvariantCulture));
        public override Guid GetGuid(int ordinal) => Get(ordinal, v => v is Guid g ? g : v is byte[] b ? new Guid(b) : Guid.Parse(Convert.ToString(v, CultureInfo.InvariantCulture)));
        public override string GetString(int ordinal) => Get(ordinal, v => Convert.ToString(v, CultureInfo.InvariantCulture));

        public override DateTime GetDateTime(int ordinal)
        {
            return Get(ordinal, v =>
            {
                if (v is string s)
                {
                    if (JetSql.TryParseDate(s, out DateTime d))
                        return d;
                    throw new InvalidCastException("'" + s + "' is not a date.");
                }
                return Convert.ToDateTime(v, CultureInfo.InvariantCulture);
            });
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            byte[] data = Get(ordinal, v => v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture)));
            if (buffer == null)
                return data.Length;
            int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            Array.Copy(data, dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            string data = GetString(ordinal);
            if (buffer == null)
                return data.Length;
            int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            data.CopyTo((int)dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override IEnumerator GetEnumerator() => new DbEnumerator(this, (behavior & CommandBehavior.CloseConnection) != 0);

        public override DataTable GetSchemaTable()
        {
            var table = new DataTable("SchemaTable") { Locale = CultureInfo.InvariantCulture };
            table.Columns.Add("ColumnName", typeof(string));
            table.Columns.Add("ColumnOrdinal", typeof(int));
            table.Columns.Add("ColumnSize", typeof(int));
            table.Columns.Add("NumericPrecision", typeof(short));
            table.Columns.Add("NumericScale", typeof(short));
            table.Columns.Add("DataType", typeof(Type));
            table.Columns.Add("ProviderType", typeof(int));
            table.Columns.Add("IsLong", typeof(bool));
            table.Columns.Add("AllowDBNull", typeof(bool));
            table.Columns.Add("IsReadOnly", typeof(bool));
            table.Columns.Add("IsRowVersion", typeof(bool));
            table.Columns.Add("IsUnique", typeof(bool));
            table.Columns.Add("IsKey", typeof(bool));
            table.Columns.Add("IsAutoIncrement", typeof(bool));
            table.Columns.Add("BaseSchemaName", typeof(string));
            table.Columns.Add("BaseCatalogName", typeof(string));
            table.Columns.Add("BaseTableName", typeof(string));
            table.Columns.Add("BaseColumnName", typeof(string));
            for (int i = 0; i < names.Length; i++)
            {
                var r = table.NewRow();
                r["ColumnName"] = names[i];
                r["ColumnOrdinal"] = i;
                r["ColumnSize"] = DeclaredSize(declTypes[i], types[i]);
                // Precision, scale and the base schema, catalog and table are left DBNull, and
                // AllowDBNull, IsReadOnly, IsUnique, IsKey and IsAutoIncrement are fixed values.
                // The real OleDbDataReader fills these from the provider's column metadata,
                // including key and base-table details when CommandBehavior.KeyInfo is requested.
                r["NumericPrecision"] = DBNull.Value;
                r["NumericScale"] = DBNull.Value;
                r["DataType"] = types[i];
                r["ProviderType"] = (int)ProviderType(types[i]);
                r["IsLong"] = types[i] == typeof(string) && DeclaredSize(declTypes[i], types[i]) == int.MaxValue;
                r["AllowDBNull"] = true;
                r["IsReadOnly"] = false;
                r["IsRowVersion"] = false;
                r["IsUnique"] = false;
                r["IsKey"] = false;
                r["IsAutoIncrement"] = false;
                r["BaseSchemaName"] = DBNull.Value;
                r["BaseCatalogName"] = DBNull.Value;
                r["BaseTableName"] = DBNull.Value;
                r["BaseColumnName"] = names[i];
                table.Rows.Add(r);
            }
            return table;
        }

        private T Get<T>(int ordinal, Func<object, T> convert)
        {
            object v = GetValue(ordinal);
            if (v is T t)
                return t;
            if (v is DBNull)
                throw new InvalidCastException("Specified cast is not valid: the value is DBNull.");
            // Typed getters convert any non-null value through Convert, so GetInt32 on a Double
            // 2.0 gives 2 and GetBytes on text gives its UTF-8 bytes, whereas the real
            // OleDbDataReader throws InvalidCastException when the column's own type differs from
            // the getter's.
            return convert(v);
        }

        private bool Step(IntPtr stmt)
        {
            int rc = SqliteNative.sqlite3_step(stmt);
            if (rc == SqliteNative.SQLITE_ROW)
                return true;
            if (rc != SqliteNative.SQLITE_DONE)
                throw connection.Error(rc, null);
            return false;
        }

        private static object[] ReadRaw(IntPtr stmt, int n)
        {
            var values = new object[n];
            for (int i = 0; i < n; i++)
            {
                switch (SqliteNative.sqlite3_column_type(stmt, i))
                {
                    case SqliteNative.SQLITE_INTEGER: values[i] = SqliteNative.sqlite3_column_int64(stmt, i); break;
                    case SqliteNative.SQLITE_FLOAT: values[i] = SqliteNative.sqlite3_column_double(stmt, i); break;
                    case SqliteNative.SQLITE_TEXT: values[i] = SqliteNative.ColumnText(stmt, i); break;
                    case SqliteNative.SQLITE_BLOB: values[i] = SqliteNative.ColumnBlob(stmt, i); break;
                    default: values[i] = DBNull.Value; break;
                }
            }
            return values;
        }

        private static Type TypeFromDecl(string decl)
        {
            if (string.IsNullOrEmpty(decl))
                return null;
            string d = decl.ToUpperInvariant();
            if (d.Contains("BLOB") || d.Contains("BINARY") || d.Contains("IMAGE") || d.Contains("OLEOBJECT"))
                return typeof(byte[]);
            if (d.Contains("CHAR") || d.Contains("TEXT") || d.Contains("CLOB") || d.Contains("MEMO") || d.Contains("NOTE") || d.Contains("STRING"))
                return typeof(string);
            if (d.Contains("DATE") || d.Contains("TIME"))
                return typeof(DateTime);
            if (d.Contains("BOOL") || d.Contains("BIT") || d.Contains("YESNO") || d.Contains("LOGICAL"))
                return typeof(bool);
            if (d.Contains("BIGINT") || d.Contains("INT64"))
                return typeof(long);
            if (d.Contains("SMALLINT") || d.Contains("SHORT") || d.Contains("INT16"))
                return typeof(short);
            if (d.Contains("TINYINT") || d == "BYTE")
                return typeof(byte);
            if (d.Contains("INT") || d.Contains("COUNTER") || d.Contains("AUTOINCREMENT") || d == "LONG")
                return typeof(int);
            if (d.Contains("DOUB") || d.Contains("FLOA") || d.Contains("REAL"))
                return typeof(double);
            if (d.Contains("SINGLE"))
                return typeof(float);
            if (d.Contains("DEC") || d.Contains("NUMERIC") || d.Contains("MONEY") || d.Contains("CURRENCY"))
                return typeof(decimal);
            return null;
        }

        private static Type TypeFromStorage(int storage, object first)
        {
            switch (storage)
            {
                case SqliteNative.SQLITE_INTEGER:
                    long l = (long)first;
                    return l >= int.MinValue && l <= int.MaxValue ? typeof(int) : typeof(long);
                case SqliteNative.SQLITE_FLOAT: return typeof(double);
                case SqliteNative.SQLITE_BLOB: return typeof(byte[]);
                default: return typeof(string);
            }
        }

        // Turns a stored value into the column's type. A value that does not convert is returned as stored.
        private static object ConvertTo(object v, Type type)
        {
            if (v is DBNull || v.GetType() == type)
                return v;
            var inv = CultureInfo.InvariantCulture;
            try
            {
                if (type == typeof(string))
                    return v is byte[] b ? Encoding.UTF8.GetString(b) : Convert.ToString(v, inv);
                if (type == typeof(DateTime))
                    return v is string s && JetSql.TryParseDate(s, out DateTime d) ? (object)d : v;
                if (type == typeof(bool))
                {
                    if (v is string s)
                    {
                        if (bool.TryParse(s, out bool flag))
                            return flag;
                        return double.TryParse(s, NumberStyles.Float, inv, out double x) ? (object)(x != 0) : v;
                    }
                    return Convert.ToDouble(v, inv) != 0;
                }
                if (type == typeof(byte[]))
                    return v is string s ? Encoding.UTF8.GetBytes(s) : v;
                if (v is string text)
                {
                    if (!double.TryParse(text, NumberStyles.Float, inv, out double x))
                        return v;
                    if (type == typeof(decimal) && decimal.TryParse(text, NumberStyles.Float, inv, out decimal m))
                        return m;
                    v = x;
                }
                if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte))
                {
                    if (v is double dbl && dbl != Math.Floor(dbl))
                        return v;
                    long l = Convert.ToInt64(v, inv);
                    if (type == typeof(long))
                        return l;
                    if (type == typeof(int))
                        return l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l;
                    if (type == typeof(short))
                        return l >= short.MinValue && l <= short.MaxValue ? (object)(short)l : l;
                    return l >= byte.MinValue && l <= byte.MaxValue ? (object)(byte)l : l;
                }
                return Convert.ChangeType(v, type, inv);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return v;
            }
        }

        private static int DeclaredSize(string decl, Type type)
        {
            if (type != typeof(string))
                return type == typeof(byte[]) ? int.MaxValue : 8;
            if (decl != null)
            {
                int open = decl.IndexOf('('), close = decl.IndexOf(')');
                if (open > 0 && close > open && int.TryParse(decl.Substring(open + 1, close - open - 1).Split(',')[0].Trim(), out int size))
                    return size;
            }
            return int.MaxValue;
        }

        private static OleDbType ProviderType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Int16: return OleDbType.SmallInt;
                case TypeCode.Int32: return OleDbType.Integer;
                case TypeCode.Int64: return OleDbType.BigInt;
                case TypeCode.Byte: return OleDbType.UnsignedTinyInt;
                case TypeCode.Single: return OleDbType.Single;
                case TypeCode.Double: return OleDbType.Double;
                case TypeCode.Decimal: return OleDbType.Decimal;
                case TypeCode.Boolean: return OleDbType.Boolean;
                case TypeCode.DateTime: return OleDbType.Date;
                case TypeCode.String: return OleDbType.WChar;
                default: return OleDbType.Binary;
            }
        }
    }
}
