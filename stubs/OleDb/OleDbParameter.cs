// Stand-in for System.Data.OleDb.OleDbParameter, OleDbParameterCollection and OleDbType (.NET Framework's OLE DB
// provider), which do not work under Mono or on Linux. Parameters bind by position, as OLE DB binds `?` markers;
// their names are kept but ignored. Values are stored in SQLite (see OleDbCommand); dates as text (JetSql.FormatDate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;

namespace System.Data.OleDb
{
    /// <summary>OLE DB data types (DBTYPE_* numbers).</summary>
    public enum OleDbType
    {
        Empty = 0,
        SmallInt = 2,
        Integer = 3,
        Single = 4,
        Double = 5,
        Currency = 6,
        Date = 7,
        BSTR = 8,
        IDispatch = 9,
        Error = 10,
        Boolean = 11,
        Variant = 12,
        IUnknown = 13,
        Decimal = 14,
        TinyInt = 16,
        UnsignedTinyInt = 17,
        UnsignedSmallInt = 18,
        UnsignedInt = 19,
        BigInt = 20,
        UnsignedBigInt = 21,
        Filetime = 64,
        Guid = 72,
        Binary = 128,
        Char = 129,
        WChar = 130,
        Numeric = 131,
        DBDate = 133,
        DBTime = 134,
        DBTimeStamp = 135,
        PropVariant = 138,
        VarNumeric = 139,
        VarChar = 200,
        LongVarChar = 201,
        VarWChar = 202,
        LongVarWChar = 203,
        VarBinary = 204,
        LongVarBinary = 205
    }

    public sealed class OleDbParameter : DbParameter
    {
        private OleDbType oleDbType = OleDbType.VarWChar;
        private bool typeSet;
        private string name = string.Empty;
        private string sourceColumn = string.Empty;

        public OleDbParameter()
        {
        }

        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public OleDbParameter(string name, OleDbType dataType)
        {
            ParameterName = name;
            OleDbType = dataType;
        }

        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType)
        {
            Size = size;
        }

        public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn) : this(name, dataType, size)
        {
            SourceColumn = srcColumn;
        }

        public OleDbType OleDbType
        {
            get => typeSet ? oleDbType : Infer(Value);
            set
            {
                oleDbType = value;
                typeSet = true;
            }
        }

        public override DbType DbType
        {
            get
            {
                switch (OleDbType)
                {
                    case OleDbType.SmallInt: return DbType.Int16;
                    case OleDbType.Integer: return DbType.Int32;
                    case OleDbType.BigInt: return DbType.Int64;
                    case OleDbType.TinyInt: return DbType.SByte;
                    case OleDbType.UnsignedTinyInt: return DbType.Byte;
                    case OleDbType.Single: return DbType.Single;
                    case OleDbType.Double: return DbType.Double;
                    case OleDbType.Currency: return DbType.Currency;
                    case OleDbType.Decimal:
                    case OleDbType.Numeric:
                    case OleDbType.VarNumeric: return DbType.Decimal;
                    case OleDbType.Date:
                    case OleDbType.DBTimeStamp:
                    case OleDbType.Filetime: return DbType.DateTime;
                    case OleDbType.DBDate: return DbType.Date;
                    case OleDbType.DBTime: return DbType.Time;
                    case OleDbType.Boolean: return DbType.Boolean;
                    case OleDbType.Guid: return DbType.Guid;
                    case OleDbType.Binary:
                    case OleDbType.VarBinary:
                    case OleDbType.LongVarBinary: return DbType.Binary;
                    case OleDbType.Char:
                    case OleDbType.VarChar:
                    case OleDbType.LongVarChar: return DbType.AnsiString;
                    case OleDbType.Variant: return DbType.Object;
                    default: return DbType.String;
                }
            }
            set
            {
                switch (value)
                {
                    case DbType.Int16: OleDbType = OleDbType.SmallInt; break;
                    case DbType.Int32: OleDbType = OleDbType.Integer; break;
                    case DbType.Int64: OleDbType = OleDbType.BigInt; break;
                    case DbType.Byte: OleDbType = OleDbType.UnsignedTinyInt; break;
                    case DbType.SByte: OleDbType = OleDbType.TinyInt; break;
                    case DbType.Single: OleDbType = OleDbType.Single; break;
                    case DbType.Double: OleDbType = OleDbType.Double; break;
                    case DbType.Currency: OleDbType = OleDbType.Currency; break;
                    case DbType.Decimal: OleDbType = OleDbType.Decimal; break;
                    case DbType.Date: OleDbType = OleDbType.DBDate; break;
                    case DbType.Time: OleDbType = OleDbType.DBTime; break;
                    case DbType.DateTime:
                    case DbType.DateTime2:
                    case DbType.DateTimeOffset: OleDbType = OleDbType.Date; break;
                    case DbType.Boolean: OleDbType = OleDbType.Boolean; break;
                    case DbType.Guid: OleDbType = OleDbType.Guid; break;
                    case DbType.Binary: OleDbType = OleDbType.VarBinary; break;
                    case DbType.AnsiString:
                    case DbType.AnsiStringFixedLength: OleDbType = OleDbType.VarChar; break;
                    case DbType.Object: OleDbType = OleDbType.Variant; break;
                    default: OleDbType = OleDbType.VarWChar; break;
                }
            }
        }

        /// <summary>
        /// Any value is accepted and kept here, while the .NET OleDbParameter rejects a value that
        /// is not a defined ParameterDirection with an exception.
        /// </summary>
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get => name;
            set => name = value ?? string.Empty;
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get => sourceColumn;
            set => sourceColumn = value ?? string.Empty;
        }

        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }

        public override void ResetDbType()
        {
            typeSet = false;
        }

        public override string ToString() => ParameterName;

        private static OleDbType Infer(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _: return OleDbType.Empty;
                case bool _: return OleDbType.Boolean;
                case byte _: return OleDbType.UnsignedTinyInt;
                case sbyte _: return OleDbType.TinyInt;
                case short _: return OleDbType.SmallInt;
                case ushort _: return OleDbType.UnsignedSmallInt;
                case int _: return OleDbType.Integer;
                case uint _: return OleDbType.UnsignedInt;
                case long _: return OleDbType.BigInt;
                case ulong _: return OleDbType.UnsignedBigInt;
                case float _: return OleDbType.Single;
                case double _: return OleDbType.Double;
                case decimal _: return OleDbType.Decimal;
                case DateTime _: return OleDbType.DBTimeStamp;
                case TimeSpan _: return OleDbType.DBTime;
                case Guid _: return OleDbType.Guid;
                case byte[] _: return OleDbType.VarBinary;
                case char _: return OleDbType.WChar;
                default: return value.GetType().IsEnum ? Infer(Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()))) : OleDbType.VarWChar;
            }
        }

        /// <summary>The value as SQLite stores it: null, long, double, string or byte[].</summary>
        internal object StorageValue()
        {
            object v = Value;
            if (v == null || v is DBNull)
                return null;
            if (typeSet)
                v = Coerce(v, oleDbType);
            switch (v)
            {
                case string s: return s;
                case bool b: return b ? 1L : 0L;
                case char c: return c.ToString();
                case DateTime d: return JetSql.FormatDate(d);
                case DateTimeOffset o: return JetSql.FormatDate(o.DateTime);
                case TimeSpan ts: return JetSql.FormatDate(new DateTime(1899, 12, 30) + ts);
                case Guid g: return g.ToString("B");
                case byte[] bytes: return bytes;
                case float f: return (double)f;
                case double dbl: return dbl;
                case decimal m: return (double)m;
                case ulong ul: return ul > long.MaxValue ? (object)(double)ul : (long)ul;
                case byte _:
                case sbyte _:
                case short _:
                case ushort _:
                case int _:
                case uint _:
                case long _:
                    return Convert.ToInt64(v, CultureInfo.InvariantCulture);
                default:
                    if (v.GetType().IsEnum)
                        return Convert.ToInt64(v, CultureInfo.InvariantCulture);
                    return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        // A value set with an explicit type is turned into that type first, as the OLE DB provider does.
        private static object Coerce(object v, OleDbType type)
        {
            try
            {
                switch (type)
                {
                    case OleDbType.Date:
                    case OleDbType.DBDate:
                    case OleDbType.DBTimeStamp:
                    case OleDbType.Filetime:
                        if (v is string s && JetSql.TryParseDate(s, out DateTime d))
                            return d;
                        return v is DateTime || v is DateTimeOffset ? v : Convert.ToDateTime(v, CultureInfo.CurrentCulture);
                    case OleDbType.Boolean:
                        return Convert.ToBoolean(v, CultureInfo.InvariantCulture);
                    case OleDbType.TinyInt:
                    case OleDbType.SmallInt:
                    case OleDbType.Integer:
                    case OleDbType.BigInt:
                    case OleDbType.UnsignedTinyInt:
                    case OleDbType.UnsignedSmallInt:
                    case OleDbType.UnsignedInt:
                        return v is string ? Convert.ToInt64(v, CultureInfo.CurrentCulture) : Convert.ToInt64(v, CultureInfo.InvariantCulture);
                    case OleDbType.Single:
                    case OleDbType.Double:
                    case OleDbType.Currency:
                    case OleDbType.Decimal:
                    case OleDbType.Numeric:
                    case OleDbType.VarNumeric:
                        return v is string ? Convert.ToDouble(v, CultureInfo.CurrentCulture) : Convert.ToDouble(v, CultureInfo.InvariantCulture);
                    case OleDbType.BSTR:
                    case OleDbType.Char:
                    case OleDbType.WChar:
                    case OleDbType.VarChar:
                    case OleDbType.VarWChar:
                    case OleDbType.LongVarChar:
                    case OleDbType.LongVarWChar:
                        return v is DateTime dt ? JetSql.FormatDate(dt) : Convert.ToString(v, CultureInfo.CurrentCulture);
                    default:
                        return v;
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return v;
            }
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> items = new List<OleDbParameter>();
        private readonly object syncRoot = new object();

        internal OleDbParameterCollection()
        {
        }

        public new OleDbParameter this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        public new OleDbParameter this[string parameterName]
        {
            get => items[RequireIndex(parameterName)];
            set => items[RequireIndex(parameterName)] = value;
        }

        /// <summary>
        /// A parameter that already belongs to another collection, or to this one, is added again
        /// here, while the .NET collection throws an ArgumentException in that case.
        /// </summary>
        public OleDbParameter Add(OleDbParameter value)
        {
            items.Add(value ?? throw new ArgumentNullException(nameof(value)));
            return value;
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType) => Add(new OleDbParameter(parameterName, oleDbType));

        public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size) => Add(new OleDbParameter(parameterName, oleDbType, size));

        public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size, string sourceColumn) =>
            Add(new OleDbParameter(parameterName, oleDbType, size, sourceColumn));

        public OleDbParameter AddWithValue(string parameterName, object value) => Add(new OleDbParameter(parameterName, value));

        public override int Add(object value)
        {
            Add((OleDbParameter)value);
            return items.Count - 1;
        }

        /// <summary>
        /// Each entry is cast and added in turn, so a wrong entry leaves the earlier ones added;
        /// the .NET collection checks the type of every entry before it adds any.
        /// </summary>
        public override void AddRange(Array values)
        {
            foreach (object v in values)
                Add((OleDbParameter)v);
        }

        public override void Clear() => items.Clear();
        public override bool Contains(object value) => items.Contains(value as OleDbParameter);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public override int Count => items.Count;
        public override IEnumerator GetEnumerator() => items.GetEnumerator();
        public override int IndexOf(object value) => items.IndexOf(value as OleDbParameter);

        public override int IndexOf(string parameterName)
        {
            for (int i = 0; i < items.Count; i++)
                if (string.Equals(items[i].ParameterName, parameterName, StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }

        public override void Insert(int index, object value) => items.Insert(index, (OleDbParameter)value);
        public override bool IsFixedSize => false;
        public override bool IsReadOnly => false;
        public override bool IsSynchronized => false;
        /// <summary>
        /// A parameter that is not in the collection is ignored here, as List.Remove just returns
        /// false, while the .NET collection throws an ArgumentException for it.
        /// </summary>
        public override void Remove(object value) => items.Remove((OleDbParameter)value);
        public override void RemoveAt(int index) => items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => items.RemoveAt(RequireIndex(parameterName));
        public override object SyncRoot => syncRoot;

        protected override DbParameter GetParameter(int index) => items[index];
        protected override DbParameter GetParameter(string parameterName) => items[RequireIndex(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => items[index] = (OleDbParameter)value;
        protected override void SetParameter(string parameterName, DbParameter value) => items[RequireIndex(parameterName)] = (OleDbParameter)value;

        private int RequireIndex(string parameterName)
        {
            int i = IndexOf(parameterName);
            if (i < 0)
                throw new IndexOutOfRangeException("An OleDbParameter with ParameterName '" + parameterName + "' is not contained by this OleDbParameterCollection.");
            return i;
        }
    }
}
