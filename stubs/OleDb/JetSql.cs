// Stand-in support for System.Data.OleDb (Jet/ACE and SQL Server OLE DB providers), which does not exist under
// Mono or on Linux. This file turns the Access/T-SQL dialect the program sends into SQLite SQL. It is not a
// general translator: it rewrites only what the program's own statements use (calveMexHelper, WJOSQL):
//   SELECT [DISTINCT] TOP n ...      -> SELECT ... LIMIT n
//   #2024-05-01#, #5/1/2024 13:00#   -> '2024-05-01', '2024-05-01 13:00:00' (the stored date text, see FormatDate)
//   N'text'                          -> 'text'
//   a & b                            -> a || b
//   x + IIF(IsNumeric(...             -> x || IIF(IsNumeric(...   (T-SQL concatenation as SqlDigitsOnly writes it)
//   Mid( / SUBSTRING( / Len(         -> substr( / substr( / length(
//   DDL: AUTOINCREMENT, COUNTER, int IDENTITY(1,1) -> INTEGER PRIMARY KEY AUTOINCREMENT; nvarchar(MAX) -> nvarchar;
//        MEMO/LONGTEXT -> TEXT; YESNO -> BOOLEAN
// IIF, [bracketed] names, ? parameters and ALTER TABLE ... ADD col type are native SQLite. IsNumeric is a
// function the connection registers (SqliteNative.RegisterFunctions).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        private enum K { Space, Comment, Str, Ident, Word, Num, Op, LParen, RParen, Comma, Semi }

        private sealed class Tok
        {
            public K Kind;
            public string Text;
            public Tok(K kind, string text) { Kind = kind; Text = text; }
        }

        private static readonly string[] DateFormats =
        {
            "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd H:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd H:mm",
            "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
            "M/d/yyyy", "M/d/yyyy H:mm:ss", "M/d/yyyy H:mm", "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt",
            "HH:mm:ss", "H:mm:ss", "H:mm"
        };

        /// <summary>
        /// The text a date is stored as: ISO date, plus the time to the second when it is not midnight.
        /// Such texts sort and compare in date order, and '2024-05-01' written as a literal matches the
        /// same date bound as a parameter.
        /// </summary>
        public static string FormatDate(DateTime value)
        {
            return value.TimeOfDay.Ticks == 0
                ? value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                : value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static bool TryParseDate(string text, out DateTime value)
        {
            text = text.Trim();
            if (DateTime.TryParseExact(text, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
            {
                // A time alone belongs to Access's day zero.
                if (text.IndexOf('-') < 0 && text.IndexOf('/') < 0)
                    value = new DateTime(1899, 12, 30) + value.TimeOfDay;
                return true;
            }
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
        }

        /// <summary>Splits the command text into statements and rewrites each for SQLite.</summary>
        public static List<string> Translate(string sql)
        {
            var statements = new List<string>();
            var current = new List<Tok>();
            foreach (var tok in Tokenize(sql ?? string.Empty))
            {
                if (tok.Kind == K.Semi)
                {
                    AddStatement(statements, current);
                    current = new List<Tok>();
                }
                else
                    current.Add(tok);
            }
            AddStatement(statements, current);
            return statements;
        }

        private static void AddStatement(List<string> statements, List<Tok> toks)
        {
            bool empty = true;
            foreach (var t in toks)
                if (t.Kind != K.Space && t.Kind != K.Comment)
                    empty = false;
            if (empty)
                return;
            RewriteTokens(toks);
            RewriteTop(toks);
            RewriteDdl(toks);
            var sb = new StringBuilder();
            foreach (var t in toks)
                sb.Append(t.Text);
            statements.Add(sb.ToString().Trim());
        }

        private static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i]))
                        i++;
                    list.Add(new Tok(K.Space, s.Substring(start, i - start)));
                }
                else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
                {
                    while (i < s.Length && s[i] != '\n')
                        i++;
                    list.Add(new Tok(K.Comment, s.Substring(start, i - start)));
                }
                else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
                {
                    int end = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? s.Length : end + 2;
                    list.Add(new Tok(K.Comment, s.Substring(start, i - start)));
                }
                else if (c == '\'')
                {
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == '\'')
                        {
                            if (i + 1 < s.Length && s[i + 1] == '\'')
                                i += 2;
                            else
                            {
                                i++;
                                break;
                            }
                        }
                        else
                            i++;
                    }
                    list.Add(new Tok(K.Str, s.Substring(start, i - start)));
                }
                else if (c == '"' || c == '[' || c == '`')
                {
                    char close = c == '[' ? ']' : c;
                    int end = s.IndexOf(close, i + 1);
                    i = end < 0 ? s.Length : end + 1;
                    list.Add(new Tok(K.Ident, s.Substring(start, i - start)));
                }
                else if (c == '#')
                {
                    int end = s.IndexOf('#', i + 1);
                    if (end > i + 1 && end - i < 40 && TryParseDate(s.Substring(i + 1, end - i - 1), out DateTime d))
                    {
                        list.Add(new Tok(K.Str, "'" + FormatDate(d) + "'"));
                        i = end + 1;
                    }
                    else
                    {
                        list.Add(new Tok(K.Op, "#"));
                        i++;
                    }
                }
                else if (char.IsLetter(c) || c == '_' || ((c == '@' || c == '$' || c == ':') && i + 1 < s.Length && (char.IsLetter(s[i + 1]) || s[i + 1] == '_')))
                {
                    i++;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '$'))
                        i++;
                    list.Add(new Tok(K.Word, s.Substring(start, i - start)));
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.'))
                        i++;
                    if (i < s.Length && (s[i] == 'e' || s[i] == 'E'))
                    {
                        int j = i + 1;
                        if (j < s.Length && (s[j] == '+' || s[j] == '-'))
                            j++;
                        if (j < s.Length && char.IsDigit(s[j]))
                        {
                            i = j;
                            while (i < s.Length && char.IsDigit(s[i]))
                                i++;
                        }
                    }
                    list.Add(new Tok(K.Num, s.Substring(start, i - start)));
                }
                else if (c == '(')
                {
                    list.Add(new Tok(K.LParen, "("));
                    i++;
                }
                else if (c == ')')
                {
                    list.Add(new Tok(K.RParen, ")"));
                    i++;
                }
                else if (c == ',')
                {
                    list.Add(new Tok(K.Comma, ","));
                    i++;
                }
                else if (c == ';')
                {
                    list.Add(new Tok(K.Semi, ";"));
                    i++;
                }
                else
                {
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : null;
                    if (two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "||" || two == "==")
                    {
                        list.Add(new Tok(K.Op, two));
                        i += 2;
                    }
                    else
                    {
                        list.Add(new Tok(K.Op, c.ToString()));
                        i++;
                    }
                }
            }
            return list;
        }

        private static bool IsWord(Tok t, string word)
        {
            return t != null && t.Kind == K.Word && string.Equals(t.Text, word, StringComparison.OrdinalIgnoreCase);
        }

        // Index of the next token that is not blank or a comment, or -1.
        private static int Next(List<Tok> t, int i)
        {
            for (int j = i + 1; j < t.Count; j++)
                if (t[j].Kind != K.Space && t[j].Kind != K.Comment)
                    return j;
            return -1;
        }

        private static Tok At(List<Tok> t, int i) => i >= 0 && i < t.Count ? t[i] : null;

        private static void Blank(Tok t)
        {
            t.Kind = K.Space;
            t.Text = " ";
        }

        private static void RewriteTokens(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                var tok = t[i];
                if (tok.Kind == K.Word)
                {
                    if ((tok.Text == "N" || tok.Text == "n") && i + 1 < t.Count && t[i + 1].Kind == K.Str)
                    {
                        tok.Kind = K.Space;
                        tok.Text = string.Empty;
                    }
                    else if (IsWord(tok, "DISTINCTROW"))
                        tok.Text = "DISTINCT";
                    else if (At(t, Next(t, i))?.Kind == K.LParen)
                    {
                        if (IsWord(tok, "Mid") || IsWord(tok, "SUBSTRING"))
                            tok.Text = "substr";
                        else if (IsWord(tok, "Len"))
                            tok.Text = "length";
                    }
                }
                else if (tok.Kind == K.Op && tok.Text == "&")
                    tok.Text = "||";
                else if (tok.Kind == K.Op && tok.Text == "+")
                {
                    int a = Next(t, i);
                    int b = a < 0 ? -1 : Next(t, a);
                    int c = b < 0 ? -1 : Next(t, b);
                    // Only a `+` followed by `IIF(IsNumeric(` becomes `||`; every other `+` stays
                    // SQLite arithmetic, so `'a' + 'b'` adds numerically here, whereas SQL Server
                    // joins the two strings.
                    if (IsWord(At(t, a), "IIF") && At(t, b)?.Kind == K.LParen && IsWord(At(t, c), "IsNumeric"))
                        tok.Text = "||";
                }
            }
        }

        private static void RewriteTop(List<Tok> t)
        {
            for (int s = t.Count - 1; s >= 0; s--)
            {
                if (!IsWord(t[s], "SELECT"))
                    continue;
                int j = Next(t, s);
                if (IsWord(At(t, j), "DISTINCT") || IsWord(At(t, j), "ALL"))
                    j = Next(t, j);
                if (!IsWord(At(t, j), "TOP"))
                    continue;
                int k = Next(t, j);
                int end;
                string count;
                if (At(t, k)?.Kind == K.Num)
                {
                    count = t[k].Text;
                    end = k;
                }
                else if (At(t, k)?.Kind == K.LParen && At(t, Next(t, k))?.Kind == K.Num && At(t, Next(t, Next(t, k)))?.Kind == K.RParen)
                {
                    count = t[Next(t, k)].Text;
                    end = Next(t, Next(t, k));
                }
                else
                    continue;
                // `TOP n PERCENT` is left untranslated here, while Jet returns that percentage of
                // the rows.
                if (IsWord(At(t, Next(t, end)), "PERCENT"))
                    continue;
                for (int x = j; x <= end; x++)
                    Blank(t[x]);
                int depth = 0, insertAt = t.Count;
                for (int m = end + 1; m < t.Count; m++)
                {
                    if (t[m].Kind == K.LParen)
                        depth++;
                    else if (t[m].Kind == K.RParen)
                    {
                        if (depth == 0)
                        {
                            insertAt = m;
                            break;
                        }
                        depth--;
                    }
                }
                // `LIMIT n` cuts off at exactly n rows, whereas Jet's `TOP n` also returns the
                // rows that tie with the last one on the ORDER BY, so a tied sort can give fewer
                // rows here than under Access.
                t.Insert(insertAt, new Tok(K.Space, " LIMIT " + count + " "));
            }
        }

        private static void RewriteDdl(List<Tok> t)
        {
            int first = Next(t, -1);
            int second = Next(t, first);
            bool create = IsWord(At(t, first), "CREATE");
            if (create && (IsWord(At(t, second), "TEMP") || IsWord(At(t, second), "TEMPORARY")))
                second = Next(t, second);
            if (!IsWord(At(t, second), "TABLE") || !(create || IsWord(At(t, first), "ALTER")))
                return;

            var segments = new List<List<int>>();
            if (create)
            {
                int open = -1;
                for (int i = second; i < t.Count; i++)
                    if (t[i].Kind == K.LParen)
                    {
                        open = i;
                        break;
                    }
                if (open < 0)
                    return;
                int depth = 0;
                var seg = new List<int>();
                for (int i = open + 1; i < t.Count; i++)
                {
                    var k = t[i].Kind;
                    if (k == K.LParen)
                        depth++;
                    else if (k == K.RParen && depth-- == 0)
                        break;
                    if (k == K.Comma && depth == 0)
                    {
                        segments.Add(seg);
                        seg = new List<int>();
                    }
                    else if (k != K.Space && k != K.Comment)
                        seg.Add(i);
                }
                segments.Add(seg);
            }
            else
            {
                int i = second;
                while (i >= 0 && !IsWord(t[i], "ADD"))
                    i = Next(t, i);
                if (i < 0)
                    return;
                i = Next(t, i);
                if (IsWord(At(t, i), "COLUMN"))
                    i = Next(t, i);
                var seg = new List<int>();
                for (; i >= 0; i = Next(t, i))
                    seg.Add(i);
                segments.Add(seg);
            }

            bool tablePrimaryKey = false;
            foreach (var seg in segments)
                if (seg.Count > 0 && IsTableConstraint(t[seg[0]]))
                    foreach (int i in seg)
                        if (IsWord(t[i], "PRIMARY"))
                            tablePrimaryKey = true;

            foreach (var seg in segments)
            {
                if (seg.Count < 2 || IsTableConstraint(t[seg[0]]) || t[seg[1]].Kind != K.Word)
                    continue;
                var type = t[seg[1]];
                switch (type.Text.ToUpperInvariant())
                {
                    case "MEMO":
                    case "LONGTEXT":
                    case "LONGCHAR":
                    case "NOTE":
                    case "HYPERLINK":
                        type.Text = "TEXT";
                        break;
                    case "YESNO":
                    case "LOGICAL":
                        type.Text = "BOOLEAN";
                        break;
                }
                if (seg.Count >= 5 && t[seg[2]].Kind == K.LParen && IsWord(t[seg[3]], "MAX") && t[seg[4]].Kind == K.RParen)
                {
                    Blank(t[seg[2]]);
                    Blank(t[seg[3]]);
                    Blank(t[seg[4]]);
                }

                bool auto = IsWord(type, "AUTOINCREMENT") || IsWord(type, "COUNTER");
                foreach (int i in seg)
                    if (IsWord(t[i], "IDENTITY"))
                        auto = true;
                if (!auto)
                    continue;
                for (int n = 2; n < seg.Count; n++)
                {
                    var tok = t[seg[n]];
                    if (IsWord(tok, "PRIMARY") || IsWord(tok, "KEY") || IsWord(tok, "AUTOINCREMENT"))
                        Blank(tok);
                    else if (IsWord(tok, "IDENTITY") || (n == 2 && tok.Kind == K.LParen))
                    {
                        // IDENTITY(1,1) or COUNTER(1,1): the seed list goes with the keyword.
                        int p = IsWord(tok, "IDENTITY") ? n + 1 : n;
                        Blank(tok);
                        if (p < seg.Count && t[seg[p]].Kind == K.LParen)
                        {
                            while (p < seg.Count && t[seg[p]].Kind != K.RParen)
                                Blank(t[seg[p++]]);
                            if (p < seg.Count)
                                Blank(t[seg[p]]);
                            n = p;
                        }
                    }
                }
                // Unlike Jet and SQL Server, where a COUNTER or IDENTITY column is not a key by
                // itself, a CREATE TABLE without a table-level primary key makes it the primary
                // key here. With such a key, or under ALTER TABLE ADD, it becomes plain `INTEGER`.
                // Jet and SQL Server still number such a column, but here it gets no generated
                // values.
                type.Text = create && !tablePrimaryKey ? "INTEGER PRIMARY KEY AUTOINCREMENT" : "INTEGER";
            }
        }

        private static bool IsTableConstraint(Tok t)
        {
            return IsWord(t, "CONSTRAINT") || IsWord(t, "PRIMARY") || IsWord(t, "UNIQUE") || IsWord(t, "FOREIGN") || IsWord(t, "CHECK");
        }
    }
}
