// Stand-in support for System.Data.OleDb (Jet/ACE OLE DB providers), which does not exist under Mono or on Linux.
// This file is the storage layer under the stand-in: a small P/Invoke binding to the system SQLite library
// (Debian package libsqlite3-0, file libsqlite3.so.0). The same name resolves under Mono and .NET 10, on
// x86-64 and arm64.
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace System.Data.OleDb
{
    internal static class SqliteNative
    {
        private const string Lib = "libsqlite3.so.0";

        public const int SQLITE_OK = 0;
        public const int SQLITE_ROW = 100;
        public const int SQLITE_DONE = 101;

        public const int SQLITE_INTEGER = 1;
        public const int SQLITE_FLOAT = 2;
        public const int SQLITE_TEXT = 3;
        public const int SQLITE_BLOB = 4;
        public const int SQLITE_NULL = 5;

        public const int SQLITE_OPEN_READWRITE = 0x00000002;
        public const int SQLITE_OPEN_CREATE = 0x00000004;
        public const int SQLITE_OPEN_FULLMUTEX = 0x00010000;

        private const int SQLITE_UTF8 = 1;
        private const int SQLITE_DETERMINISTIC = 0x800;

        // SQLITE_TRANSIENT: SQLite copies bound text and blobs before the call returns.
        private static readonly IntPtr Transient = new IntPtr(-1);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ScalarFunction(IntPtr context, int argc, IntPtr argv);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_open_v2(byte[] filename, out IntPtr db, int flags, IntPtr vfs);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_close_v2(IntPtr db);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr sqlite3_errmsg16(IntPtr db);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_busy_timeout(IntPtr db, int ms);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_changes(IntPtr db);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern long sqlite3_last_insert_rowid(IntPtr db);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr sqlite3_libversion();

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_prepare16_v2(IntPtr db, IntPtr sql, int nBytes, out IntPtr stmt, out IntPtr tail);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_step(IntPtr stmt);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_finalize(IntPtr stmt);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_stmt_readonly(IntPtr stmt);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_bind_parameter_count(IntPtr stmt);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_bind_null(IntPtr stmt, int index);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_bind_int64(IntPtr stmt, int index, long value);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_bind_double(IntPtr stmt, int index, double value);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern int sqlite3_bind_text16(IntPtr stmt, int index, string value, int nBytes, IntPtr destructor);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_bind_blob(IntPtr stmt, int index, byte[] value, int nBytes, IntPtr destructor);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_column_count(IntPtr stmt);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr sqlite3_column_name16(IntPtr stmt, int col);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr sqlite3_column_decltype16(IntPtr stmt, int col);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern int sqlite3_column_type(IntPtr stmt, int col);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern long sqlite3_column_int64(IntPtr stmt, int col);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        public static extern double sqlite3_column_double(IntPtr stmt, int col);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr sqlite3_column_text16(IntPtr stmt, int col);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr sqlite3_column_blob(IntPtr stmt, int col);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_column_bytes(IntPtr stmt, int col);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_column_bytes16(IntPtr stmt, int col);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_create_function_v2(IntPtr db, byte[] name, int nArg, int textRep, IntPtr app,
            ScalarFunction func, IntPtr step, IntPtr final, IntPtr destroy);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_value_type(IntPtr value);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr sqlite3_value_text16(IntPtr value);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_value_bytes16(IntPtr value);

        [DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void sqlite3_result_int(IntPtr context, int value);

        public static string LibVersion => Marshal.PtrToStringAnsi(sqlite3_libversion());

        public static int Open(string path, int flags, out IntPtr db)
        {
            var bytes = System.Text.Encoding.UTF8.GetBytes(path + "\0");
            return sqlite3_open_v2(bytes, out db, flags | SQLITE_OPEN_FULLMUTEX, IntPtr.Zero);
        }

        public static string ErrorMessage(IntPtr db)
        {
            if (db == IntPtr.Zero)
                return "out of memory";
            return Marshal.PtrToStringUni(sqlite3_errmsg16(db));
        }

        /// <summary>
        /// Prepares the first statement of sql starting at char offset start. Returns the offset of the
        /// text that follows it; stmt is zero when only blanks or comments were left.
        /// </summary>
        public static int Prepare(IntPtr db, string sql, int start, out IntPtr stmt, out int next)
        {
            var rest = sql.Substring(start);
            IntPtr buffer = Marshal.StringToHGlobalUni(rest);
            try
            {
                int rc = sqlite3_prepare16_v2(db, buffer, rest.Length * 2, out stmt, out IntPtr tail);
                next = tail == IntPtr.Zero ? sql.Length : start + (int)((tail.ToInt64() - buffer.ToInt64()) / 2);
                return rc;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        public static int BindText(IntPtr stmt, int index, string value)
        {
            return sqlite3_bind_text16(stmt, index, value, value.Length * 2, Transient);
        }

        public static int BindBlob(IntPtr stmt, int index, byte[] value)
        {
            return sqlite3_bind_blob(stmt, index, value, value.Length, Transient);
        }

        public static string ColumnName(IntPtr stmt, int col) => Marshal.PtrToStringUni(sqlite3_column_name16(stmt, col));

        public static string ColumnDeclType(IntPtr stmt, int col)
        {
            IntPtr p = sqlite3_column_decltype16(stmt, col);
            return p == IntPtr.Zero ? null : Marshal.PtrToStringUni(p);
        }

        public static string ColumnText(IntPtr stmt, int col)
        {
            IntPtr p = sqlite3_column_text16(stmt, col);
            if (p == IntPtr.Zero)
                return string.Empty;
            return Marshal.PtrToStringUni(p, sqlite3_column_bytes16(stmt, col) / 2);
        }

        public static byte[] ColumnBlob(IntPtr stmt, int col)
        {
            IntPtr p = sqlite3_column_blob(stmt, col);
            int n = sqlite3_column_bytes(stmt, col);
            var result = new byte[n];
            if (n > 0)
                Marshal.Copy(p, result, 0, n);
            return result;
        }

        // The delegate is kept in a static field so that the collector never frees the thunk SQLite calls.
        private static readonly ScalarFunction isNumeric = IsNumeric;
        private static readonly byte[] isNumericName = System.Text.Encoding.ASCII.GetBytes("IsNumeric\0");

        /// <summary>
        /// Adds the Access functions that SQLite lacks and that a plain rename cannot give: IsNumeric.
        /// </summary>
        public static void RegisterFunctions(IntPtr db)
        {
            sqlite3_create_function_v2(db, isNumericName, 1, SQLITE_UTF8 | SQLITE_DETERMINISTIC, IntPtr.Zero,
                isNumeric, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        }

        // Access IsNumeric: true for numbers and for text that reads as a number; Null and blanks are false.
        private static void IsNumeric(IntPtr context, int argc, IntPtr argv)
        {
            IntPtr value = Marshal.ReadIntPtr(argv);
            int result = 0;
            switch (sqlite3_value_type(value))
            {
                case SQLITE_INTEGER:
                case SQLITE_FLOAT:
                    result = 1;
                    break;
                case SQLITE_TEXT:
                    IntPtr p = sqlite3_value_text16(value);
                    string s = p == IntPtr.Zero ? string.Empty : Marshal.PtrToStringUni(p, sqlite3_value_bytes16(value) / 2);
                    s = s.Trim();
                    if (s.Length > 0 && double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out _))
                        result = 1;
                    break;
            }
            sqlite3_result_int(context, result);
        }
    }
}
