// Stand-in for the COM "ScriptControl" (Microsoft Script Control, msscript.ocx) and its VBScript engine, as
// 009_LanrolinCore/src/ScriptHelper.cs drives it through Microsoft.VisualBasic.Interaction.CreateObject("ScriptControl"):
// Language, AllowUI, AddObject, ExecuteStatement and Error (Line, Description). It is a plain interpreter for the VBScript
// subset that templates use to drive the job objects (late-bound by reflection on their public members). Anything
// outside that subset fails as a script error whose description ends in "is not supported".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace MSScriptControl
{
    /// <summary>
    /// Only Language, AllowUI, Error, AddObject and ExecuteStatement exist here. The Microsoft
    /// Script Control also has AddCode, Eval, Run, Reset, Timeout, UseSafeSubset, Modules and
    /// Procedures, and none of these can be reached through this stub.
    /// </summary>
    [ComVisible(true)]
    [ProgId("ScriptControl")]
    public class ScriptControl
    {
        private readonly Interp engine = new Interp();

        public string Language { get; set; } = "";

        /// <summary>
        /// Stored but read by nothing in this stub. MsgBox and InputBox fail as "not supported"
        /// whatever its value, whereas in the real control this property decides whether such
        /// script UI may be shown.
        /// </summary>
        public bool AllowUI { get; set; }

        public ScriptError Error { get; } = new ScriptError();

        public void AddObject(string Name, object Object, bool AddMembers = false)
        {
            // AddMembers set to true throws NotSupportedException here. The real control would
            // instead make the object's members callable by their own names, without the object
            // name in front.
            if (AddMembers)
            {
                throw new NotSupportedException("AddObject with AddMembers is not supported");
            }
            engine.Objects[Name] = Object;
        }

        public void ExecuteStatement(string Statement)
        {
            Error.Set("", 0);
            try
            {
                // An empty Language runs as VBScript, and any other language fails with error 445.
                // The real control also runs JScript.
                if (Language.Length > 0 && !Language.Equals("VBScript", StringComparison.OrdinalIgnoreCase))
                {
                    throw new VbError(445, "Language '" + Language + "' is not supported");
                }
                var parser = new Parser(Lexer.Lex(Statement ?? ""));
                Program program = parser.ParseProgram();
                engine.Run(program);
            }
            catch (VbError e)
            {
                Error.Set(e.Message, e.Line > 0 ? e.Line : engine.Line);
                throw new COMException(e.Message, unchecked((int)0x800A0000) | (e.Number & 0xFFFF));
            }
            catch (Exception e)
            {
                // Not expected: an engine fault is still reported as a script error on the current line.
                Error.Set(e.Message, engine.Line);
                throw new COMException(e.Message, e);
            }
        }
    }

    /// <summary>
    /// Gives only Description and Line. The real control's Error object also has Number, Source,
    /// Column, Text, HelpFile, HelpContext and Clear; here the error number reaches the caller only
    /// through the HRESULT of the thrown COMException.
    /// </summary>
    [ComVisible(true)]
    public class ScriptError
    {
        public string Description { get; private set; } = "";

        public int Line { get; private set; }

        internal void Set(string description, int line)
        {
            Description = description;
            Line = line;
        }
    }

    internal sealed class VbError : Exception
    {
        public readonly int Number;
        public int Line;

        public VbError(int number, string message, int line = 0) : base(message)
        {
            Number = number;
            Line = line;
        }

        public static VbError Named(int number, string message, string name) =>
            new VbError(number, string.IsNullOrEmpty(name) ? message : message + ": '" + name + "'");

        public static VbError TypeMismatch(string name = null) => Named(13, "Type mismatch", name);

        public static VbError ObjectRequired(string name = null) => Named(424, "Object required", name);

        public static VbError NoMember(string name) => Named(438, "Object doesn't support this property or method", name);

        public static VbError WrongArgs(string name) => Named(450, "Wrong number of arguments or invalid property assignment", name);

        public static VbError InvalidCall(string name = null) => Named(5, "Invalid procedure call or argument", name);

        public static VbError Subscript() => new VbError(9, "Subscript out of range");

        public static VbError Overflow() => new VbError(6, "Overflow");

        public static VbError NotSupported(string what, int line = 0) => new VbError(445, what + " is not supported", line);

        public static VbError Syntax(string message, int line) => new VbError(1002, message, line);
    }

    /// <summary>The VBScript value Nothing (an object reference to nothing); Empty is null.</summary>
    internal sealed class Nothing
    {
        public static readonly Nothing Value = new Nothing();
    }

    // ------------------------------------------------------------------ lexer

    internal enum TK { Ident, Num, Str, Op, Colon, NewLine, End }

    internal sealed class Token
    {
        public TK Kind;
        public string Text;
        public object Value;
        public int Line;
    }

    internal static class Lexer
    {
        public static List<Token> Lex(string code)
        {
            var list = new List<Token>();
            int line = 1, i = 0, n = code.Length;
            void Add(TK kind, string text, object value = null) => list.Add(new Token { Kind = kind, Text = text, Value = value, Line = line });
            bool AfterOperand() => list.Count > 0 && (list[list.Count - 1].Kind == TK.Ident || (list[list.Count - 1].Kind == TK.Op && list[list.Count - 1].Text == ")"));
            while (i < n)
            {
                char c = code[i];
                if (c == '\n')
                {
                    Add(TK.NewLine, "\n");
                    line++;
                    i++;
                }
                else if (c == ' ' || c == '\t' || c == '\r' || c == '\f' || c == '\v' || c == '\u00A0')
                {
                    i++;
                }
                else if (c == '\'')
                {
                    while (i < n && code[i] != '\n') i++;
                }
                else if (c == '"')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= n || code[i] == '\n') throw VbError.Syntax("Unterminated string constant", line);
                        if (code[i] == '"')
                        {
                            if (i + 1 < n && code[i + 1] == '"')
                            {
                                sb.Append('"');
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        sb.Append(code[i++]);
                    }
                    Add(TK.Str, sb.ToString(), sb.ToString());
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(code[i + 1]) && !AfterOperand()))
                {
                    int s = i;
                    bool real = false;
                    while (i < n && char.IsDigit(code[i])) i++;
                    if (i + 1 < n && code[i] == '.' && char.IsDigit(code[i + 1]))
                    {
                        real = true;
                        i++;
                        while (i < n && char.IsDigit(code[i])) i++;
                    }
                    if (i < n && (code[i] == 'e' || code[i] == 'E'))
                    {
                        int j = i + 1;
                        if (j < n && (code[j] == '+' || code[j] == '-')) j++;
                        if (j < n && char.IsDigit(code[j]))
                        {
                            real = true;
                            i = j;
                            while (i < n && char.IsDigit(code[i])) i++;
                        }
                    }
                    string t = code.Substring(s, i - s);
                    object v = !real && int.TryParse(t, NumberStyles.None, CultureInfo.InvariantCulture, out int iv)
                        ? iv : (object)double.Parse(t, NumberStyles.Float, CultureInfo.InvariantCulture);
                    Add(TK.Num, t, v);
                }
                else if (c == '&' && i + 2 < n && (code[i + 1] == 'h' || code[i + 1] == 'H') && Uri.IsHexDigit(code[i + 2]))
                {
                    int s = i + 2;
                    i = s;
                    while (i < n && Uri.IsHexDigit(code[i])) i++;
                    if (i < n && code[i] == '&') i++;
                    // "&hFFFF" gives 65535 here. VBScript reads a hex literal of up to four digits
                    // as a 16-bit Integer, so it gives -1 unless the literal ends in "&". Octal
                    // "&O" literals are not read as numbers by this lexer.
                    Add(TK.Num, code.Substring(s - 2, i - s + 2), Convert.ToInt32(code.Substring(s, Math.Min(i, n) - s).TrimEnd('&'), 16));
                }
                else if (char.IsLetter(c))
                {
                    int s = i;
                    while (i < n && (char.IsLetterOrDigit(code[i]) || code[i] == '_')) i++;
                    string w = code.Substring(s, i - s);
                    bool atStart = list.Count == 0 || list[list.Count - 1].Kind == TK.NewLine || list[list.Count - 1].Kind == TK.Colon;
                    if (atStart && w.Equals("rem", StringComparison.OrdinalIgnoreCase))
                    {
                        while (i < n && code[i] != '\n') i++;
                    }
                    else
                    {
                        Add(TK.Ident, w);
                    }
                }
                else if (c == '_')
                {
                    // Line continuation: "_" with nothing after it on the line.
                    int j = i + 1;
                    while (j < n && (code[j] == ' ' || code[j] == '\t' || code[j] == '\r')) j++;
                    if (j < n && code[j] != '\n') throw VbError.Syntax("Invalid character", line);
                    line++;
                    i = j + 1;
                }
                else if (c == ':')
                {
                    Add(TK.Colon, ":");
                    i++;
                }
                else if ((c == '<' || c == '>') && i + 1 < n && (code[i + 1] == '=' || (c == '<' && code[i + 1] == '>')))
                {
                    Add(TK.Op, code.Substring(i, 2));
                    i += 2;
                }
                else if ("&+-*/\\=<>(),.^".IndexOf(c) >= 0)
                {
                    Add(TK.Op, c.ToString());
                    i++;
                }
                else if (c == '#')
                {
                    // VBScript accepts date literals such as #...#; this stub fails on them with
                    // error 445.
                    throw VbError.NotSupported("Date literal (#...#)", line);
                }
                else
                {
                    // Square-bracketed identifiers such as "[my name]" also end here as "Invalid
                    // character", although VBScript accepts them.
                    throw VbError.Syntax("Invalid character", line);
                }
            }
            Add(TK.NewLine, "\n");
            Add(TK.End, "");
            return list;
        }
    }

    // ------------------------------------------------------------------ syntax tree

    internal enum Flow { Normal, ExitFor, ExitSub }

    internal abstract class Expr
    {
        public abstract object Eval(Interp it);
    }

    internal sealed class Lit : Expr
    {
        public object Value;

        public override object Eval(Interp it) => Value;
    }

    internal sealed class Unary : Expr
    {
        public string Op;
        public Expr A;

        public override object Eval(Interp it) => Ops.Unary(Op, A.Eval(it));
    }

    internal sealed class Binary : Expr
    {
        public string Op;
        public Expr A, B;

        public override object Eval(Interp it) => Ops.Binary(Op, A.Eval(it), B.Eval(it));
    }

    /// <summary>One part of a name chain: a name and, when written with parentheses, its arguments.</summary>
    internal sealed class Seg
    {
        public string Name;
        public List<Expr> Args;   // null: no parentheses; a null item: an omitted argument
        public int ArgsPos;
    }

    internal sealed class Chain : Expr
    {
        public List<Seg> Segs = new List<Seg>();

        public override object Eval(Interp it) => it.EvalChain(this, Segs.Count);
    }

    internal abstract class Stmt
    {
        public int Line;

        public abstract Flow Exec(Interp it);
    }

    internal sealed class DimStmt : Stmt
    {
        public List<KeyValuePair<string, Expr>> Names = new List<KeyValuePair<string, Expr>>();

        public override Flow Exec(Interp it)
        {
            foreach (var d in Names)
            {
                it.Declare(d.Key, d.Value == null ? null : new object[Ops.ToInteger(d.Value.Eval(it), 0, int.MaxValue - 1) + 1]);
            }
            return Flow.Normal;
        }
    }

    internal sealed class AssignStmt : Stmt
    {
        public Chain Target;
        public Expr Value;

        public override Flow Exec(Interp it)
        {
            it.Assign(Target, Value.Eval(it));
            return Flow.Normal;
        }
    }

    internal sealed class CallStmt : Stmt
    {
        public Chain Target;
        public List<Expr> Args;   // arguments written without parentheses, or null

        public override Flow Exec(Interp it)
        {
            it.CallChain(Target, Args);
            return Flow.Normal;
        }
    }

    internal sealed class IfStmt : Stmt
    {
        public List<KeyValuePair<Expr, List<Stmt>>> Branches = new List<KeyValuePair<Expr, List<Stmt>>>();
        public List<Stmt> Else;

        public override Flow Exec(Interp it)
        {
            foreach (var b in Branches)
            {
                it.Line = Line;
                if (Ops.ToBool(b.Key.Eval(it)))
                {
                    return it.ExecBlock(b.Value);
                }
            }
            return Else == null ? Flow.Normal : it.ExecBlock(Else);
        }
    }

    internal sealed class ForStmt : Stmt
    {
        public string Var;
        public Expr From, To, Step;
        public List<Stmt> Body;

        public override Flow Exec(Interp it)
        {
            object start = Ops.Numeric(From.Eval(it));
            double end = Ops.ToDouble(To.Eval(it));
            object step = Step == null ? 1 : Ops.Numeric(Step.Eval(it));
            double s = Ops.ToDouble(step);
            it.SetVar(Var, start);
            while (true)
            {
                double v = Ops.ToDouble(it.GetVar(Var));
                if (s >= 0 ? v > end : v < end) return Flow.Normal;
                Flow f = it.ExecBlock(Body);
                if (f == Flow.ExitFor) return Flow.Normal;
                if (f == Flow.ExitSub) return f;
                it.Line = Line;
                it.SetVar(Var, Ops.Binary("+", it.GetVar(Var), step));
            }
        }
    }

    internal sealed class ForEachStmt : Stmt
    {
        public string Var;
        public Expr Collection;
        public List<Stmt> Body;

        public override Flow Exec(Interp it)
        {
            object coll = Collection.Eval(it);
            if (!(coll is IEnumerable items) || coll is string) throw new VbError(451, "Object not a collection");
            Type element = coll is Array ? coll.GetType().GetElementType() : typeof(object);
            foreach (object item in items)
            {
                it.SetVar(Var, Ops.ToScript(item, element));
                Flow f = it.ExecBlock(Body);
                if (f == Flow.ExitFor) return Flow.Normal;
                if (f == Flow.ExitSub) return f;
                it.Line = Line;
            }
            return Flow.Normal;
        }
    }

    internal sealed class ExitStmt : Stmt
    {
        public Flow Kind;

        public override Flow Exec(Interp it) => Kind;
    }

    internal sealed class SubDef
    {
        public string Name;
        public List<Stmt> Body;
        public HashSet<string> Dims;
        public bool Explicit;
    }

    internal sealed class Program
    {
        public List<Stmt> Body;
        public HashSet<string> Dims;
        public List<SubDef> Subs;
        public bool Explicit;
    }

    // ------------------------------------------------------------------ parser

    internal sealed class Parser
    {
        private static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "and", "or", "xor", "not", "mod", "is", "then", "to", "step", "else", "elseif", "end", "next", "in", "each",
            "dim", "set", "call", "if", "for", "exit", "sub", "function", "new", "eqv", "imp", "loop", "wend",
            "true", "false", "nothing", "empty", "null",
        };

        /// <summary>
        /// Every statement and keyword in this table exists in VBScript but is rejected here with
        /// error 445. The check happens while parsing, so the whole ExecuteStatement text fails
        /// before any of its statements runs, even if the unsupported part would never be reached.
        /// </summary>
        private static readonly Dictionary<string, string> Unsupported = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["select"] = "Select Case", ["do"] = "Do...Loop", ["loop"] = "Do...Loop", ["while"] = "While...Wend",
            ["wend"] = "While...Wend", ["with"] = "With", ["redim"] = "ReDim", ["on"] = "On Error", ["function"] = "Function",
            ["class"] = "Class", ["const"] = "Const", ["randomize"] = "Randomize", ["erase"] = "Erase", ["private"] = "Private",
            ["public"] = "Public", ["property"] = "Property", ["goto"] = "GoTo", ["stop"] = "Stop", ["execute"] = "Execute",
            ["executeglobal"] = "ExecuteGlobal", ["new"] = "New", ["null"] = "Null", ["eqv"] = "Eqv", ["imp"] = "Imp",
        };

        private readonly List<Token> t;
        private int p;
        private int loops;
        private int blocks;
        private bool inSub;
        private bool explicitSeen;
        private HashSet<string> dims = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<SubDef> subs = new List<SubDef>();

        public Parser(List<Token> tokens)
        {
            t = tokens;
        }

        private Token Peek => t[p];

        private bool IsKw(string k, int offset = 0) => t[p + offset].Kind == TK.Ident && t[p + offset].Text.Equals(k, StringComparison.OrdinalIgnoreCase);

        private bool IsOp(string o) => t[p].Kind == TK.Op && t[p].Text == o;

        private bool AtStmtEnd => Peek.Kind == TK.NewLine || Peek.Kind == TK.Colon || Peek.Kind == TK.End || IsKw("else");

        private VbError Expected(string what) => VbError.Syntax("Expected " + what, Peek.Line);

        private void ExpectKw(string k)
        {
            if (!IsKw(k)) throw Expected("'" + k + "'");
            p++;
        }

        private void ExpectOp(string o)
        {
            if (!IsOp(o)) throw Expected("'" + o + "'");
            p++;
        }

        private string ExpectName()
        {
            if (Peek.Kind != TK.Ident || Reserved.Contains(Peek.Text)) throw Expected("identifier");
            return t[p++].Text;
        }

        public Program ParseProgram()
        {
            var body = ParseBlock(null, () => false);
            foreach (var s in subs) s.Explicit = explicitSeen;
            return new Program { Body = body, Dims = dims, Subs = subs, Explicit = explicitSeen };
        }

        /// <summary>Statements up to the end of the code or until stop() holds at a statement start.</summary>
        private List<Stmt> ParseBlock(string closing, Func<bool> stop)
        {
            var list = new List<Stmt>();
            while (true)
            {
                while (Peek.Kind == TK.NewLine || Peek.Kind == TK.Colon) p++;
                if (Peek.Kind == TK.End)
                {
                    if (closing != null) throw Expected("'" + closing + "'");
                    return list;
                }
                if (stop()) return list;
                if (IsKw("end") || IsKw("next") || IsKw("else") || IsKw("elseif"))
                {
                    throw closing != null ? Expected("'" + closing + "'") : Expected("statement");
                }
                Stmt s = ParseStatement();
                if (s != null) list.Add(s);
                if (!(Peek.Kind == TK.NewLine || Peek.Kind == TK.Colon || Peek.Kind == TK.End)) throw Expected("end of statement");
            }
        }

        /// <summary>The statements of a one-line If part, up to the end of the line (or Else).</summary>
        private List<Stmt> ParseLine(bool stopAtElse)
        {
            var list = new List<Stmt>();
            while (true)
            {
                if (Peek.Kind == TK.Colon)
                {
                    p++;
                    continue;
                }
                if (Peek.Kind == TK.NewLine || Peek.Kind == TK.End || (stopAtElse && IsKw("else"))) return list;
                list.Add(ParseStatement());
                if (!AtStmtEnd) throw Expected("end of statement");
            }
        }

        private Stmt ParseStatement()
        {
            Token tk = Peek;
            int line = tk.Line;
            if (tk.Kind != TK.Ident) throw Expected("statement");
            string k = tk.Text.ToLowerInvariant();
            switch (k)
            {
                case "dim":
                    p++;
                    return ParseDim(line);
                // Set is parsed like a plain assignment. A non-object after Set is stored without
                // complaint, and an assignment without Set stores the object reference itself.
                // VBScript instead requires an object after Set and, without Set, assigns the
                // object's default property value.
                case "set":
                    {
                        p++;
                        Chain c = ParseChain();
                        ExpectOp("=");
                        return new AssignStmt { Line = line, Target = c, Value = ParseExpr() };
                    }
                case "call":
                    {
                        p++;
                        return ParseCall(line, ParseChain());
                    }
                case "if":
                    return ParseIf(line);
                case "for":
                    return ParseFor(line);
                case "exit":
                    p++;
                    if (IsKw("for") && loops > 0)
                    {
                        p++;
                        return new ExitStmt { Line = line, Kind = Flow.ExitFor };
                    }
                    if (IsKw("sub") && inSub)
                    {
                        p++;
                        return new ExitStmt { Line = line, Kind = Flow.ExitSub };
                    }
                    if (IsKw("for") || IsKw("sub")) throw VbError.Syntax("Invalid 'exit' statement", line);
                    // Exit Do, Exit Function and Exit Property exist in VBScript, but here they
                    // fail as "not supported", since the matching blocks cannot be written.
                    throw VbError.NotSupported("Exit " + Peek.Text, line);
                case "sub":
                    ParseSub(line);
                    return null;
                case "option":
                    p++;
                    if (!IsKw("explicit")) throw VbError.NotSupported("Option " + Peek.Text, line);
                    p++;
                    explicitSeen = true;
                    return null;
            }
            if (Unsupported.TryGetValue(k, out string what)) throw VbError.NotSupported(what, line);
            Chain chain = ParseChain();
            if (IsOp("="))
            {
                p++;
                return new AssignStmt { Line = line, Target = chain, Value = ParseExpr() };
            }
            return ParseCall(line, chain);
        }

        private Stmt ParseCall(int line, Chain chain)
        {
            // A call statement written as "Obj.Member(a, b)" with nothing after it is run with
            // both arguments. VBScript rejects parentheses around several arguments of a call made
            // without Call.
            if (AtStmtEnd) return new CallStmt { Line = line, Target = chain };
            // "Obj.Member a, b" or "Obj.Member (a) + 1, b": the arguments follow without enclosing parentheses.
            Seg last = chain.Segs[chain.Segs.Count - 1];
            if (last.Args != null)
            {
                p = last.ArgsPos;
                last.Args = null;
            }
            return new CallStmt { Line = line, Target = chain, Args = ParseArgList() };
        }

        private Stmt ParseDim(int line)
        {
            var d = new DimStmt { Line = line };
            while (true)
            {
                string name = ExpectName();
                Expr size = null;
                if (IsOp("("))
                {
                    p++;
                    // VBScript allows "Dim a()" and resizing with ReDim; this stub accepts only a
                    // fixed one-dimensional size.
                    if (IsOp(")")) throw VbError.NotSupported("Dynamic arrays (ReDim)", line);
                    size = ParseExpr();
                    // Multi-dimensional arrays such as "Dim a(2, 3)" are valid VBScript, but this
                    // stub stops at the comma.
                    if (IsOp(",")) throw VbError.NotSupported("Multi-dimensional arrays", line);
                    ExpectOp(")");
                }
                dims.Add(name);
                d.Names.Add(new KeyValuePair<string, Expr>(name, size));
                if (!IsOp(",")) return d;
                p++;
            }
        }

        private Stmt ParseIf(int line)
        {
            p++;
            var s = new IfStmt { Line = line };
            Expr cond = ParseExpr();
            ExpectKw("then");
            if (Peek.Kind == TK.NewLine || Peek.Kind == TK.End)
            {
                blocks++;
                Func<bool> stop = () => IsKw("elseif") || IsKw("else") || (IsKw("end") && IsKw("if", 1));
                s.Branches.Add(new KeyValuePair<Expr, List<Stmt>>(cond, ParseBlock("End If", stop)));
                while (IsKw("elseif"))
                {
                    p++;
                    Expr c = ParseExpr();
                    ExpectKw("then");
                    s.Branches.Add(new KeyValuePair<Expr, List<Stmt>>(c, ParseBlock("End If", stop)));
                }
                if (IsKw("else"))
                {
                    p++;
                    s.Else = ParseBlock("End If", () => IsKw("end") && IsKw("if", 1));
                }
                ExpectKw("end");
                ExpectKw("if");
                blocks--;
                return s;
            }
            s.Branches.Add(new KeyValuePair<Expr, List<Stmt>>(cond, ParseLine(true)));
            if (IsKw("else"))
            {
                p++;
                s.Else = ParseLine(false);
            }
            return s;
        }

        private Stmt ParseFor(int line)
        {
            p++;
            bool each = IsKw("each");
            if (each) p++;
            string name = ExpectName();
            Expr from = null, to = null, step = null;
            if (each)
            {
                ExpectKw("in");
                from = ParseExpr();
            }
            else
            {
                ExpectOp("=");
                from = ParseExpr();
                ExpectKw("to");
                to = ParseExpr();
                if (IsKw("step"))
                {
                    p++;
                    step = ParseExpr();
                }
            }
            loops++;
            blocks++;
            List<Stmt> body = ParseBlock("Next", () => IsKw("next"));
            loops--;
            blocks--;
            ExpectKw("next");
            if (Peek.Kind == TK.Ident && !IsKw("else"))
            {
                p++;
                if (IsOp(",")) throw VbError.NotSupported("Next with several variables", line);
            }
            if (each) return new ForEachStmt { Line = line, Var = name, Collection = from, Body = body };
            return new ForStmt { Line = line, Var = name, From = from, To = to, Step = step, Body = body };
        }

        private void ParseSub(int line)
        {
            if (inSub || blocks > 0) throw VbError.Syntax("Syntax error", line);
            p++;
            string name = ExpectName();
            if (IsOp("("))
            {
                p++;
                // VBScript Subs can take parameters, and Function is also valid VBScript. Here
                // only parameterless Subs can be defined, so data reaches a Sub only through
                // global variables.
                if (!IsOp(")")) throw VbError.NotSupported("Sub parameters", line);
                p++;
            }
            HashSet<string> outer = dims;
            dims = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            inSub = true;
            List<Stmt> body = ParseBlock("End Sub", () => IsKw("end") && IsKw("sub", 1));
            ExpectKw("end");
            ExpectKw("sub");
            inSub = false;
            subs.Add(new SubDef { Name = name, Body = body, Dims = dims });
            dims = outer;
        }

        private Chain ParseChain()
        {
            var c = new Chain();
            c.Segs.Add(new Seg { Name = ExpectName() });
            ParseSegArgs(c.Segs[0]);
            while (IsOp("."))
            {
                p++;
                if (Peek.Kind != TK.Ident) throw Expected("identifier");
                var seg = new Seg { Name = t[p++].Text };
                c.Segs.Add(seg);
                ParseSegArgs(seg);
            }
            return c;
        }

        private void ParseSegArgs(Seg seg)
        {
            if (!IsOp("(")) return;
            seg.ArgsPos = p;
            p++;
            seg.Args = new List<Expr>();
            if (IsOp(")"))
            {
                p++;
                return;
            }
            while (true)
            {
                seg.Args.Add(IsOp(",") || IsOp(")") ? null : ParseExpr());
                if (IsOp(")"))
                {
                    p++;
                    return;
                }
                ExpectOp(",");
            }
        }

        private List<Expr> ParseArgList()
        {
            var args = new List<Expr>();
            while (true)
            {
                args.Add(IsOp(",") ? null : ParseExpr());
                if (!IsOp(",")) return args;
                p++;
            }
        }

        private Expr ParseExpr() => ParseOr();

        private Expr ParseOr()
        {
            Expr l = ParseAnd();
            // Or and Xor share one precedence level here and group left to right. VBScript gives
            // Xor lower precedence than Or, so "a Xor b Or c" means a Xor (b Or c) there but (a
            // Xor b) Or c here.
            while (IsKw("or") || IsKw("xor"))
            {
                string op = t[p++].Text.ToLowerInvariant();
                l = new Binary { Op = op, A = l, B = ParseAnd() };
            }
            return l;
        }

        private Expr ParseAnd()
        {
            Expr l = ParseNot();
            while (IsKw("and"))
            {
                p++;
                l = new Binary { Op = "and", A = l, B = ParseNot() };
            }
            return l;
        }

        private Expr ParseNot()
        {
            if (!IsKw("not")) return ParseCompare();
            p++;
            return new Unary { Op = "not", A = ParseNot() };
        }

        private Expr ParseCompare()
        {
            Expr l = ParseConcat();
            while (true)
            {
                string op;
                if (IsKw("is")) op = "is";
                else if (Peek.Kind == TK.Op && (Peek.Text == "=" || Peek.Text == "<>" || Peek.Text == "<" || Peek.Text == ">" || Peek.Text == "<=" || Peek.Text == ">=")) op = Peek.Text;
                else return l;
                p++;
                l = new Binary { Op = op, A = l, B = ParseConcat() };
            }
        }

        private Expr ParseConcat()
        {
            Expr l = ParseAdd();
            while (IsOp("&"))
            {
                p++;
                l = new Binary { Op = "&", A = l, B = ParseAdd() };
            }
            return l;
        }

        private Expr ParseAdd()
        {
            Expr l = ParseMod();
            while (IsOp("+") || IsOp("-"))
            {
                string op = t[p++].Text;
                l = new Binary { Op = op, A = l, B = ParseMod() };
            }
            return l;
        }

        private Expr ParseMod()
        {
            Expr l = ParseIntDiv();
            while (IsKw("mod"))
            {
                p++;
                l = new Binary { Op = "mod", A = l, B = ParseIntDiv() };
            }
            return l;
        }

        private Expr ParseIntDiv()
        {
            Expr l = ParseMul();
            while (IsOp("\\"))
            {
                p++;
                l = new Binary { Op = "\\", A = l, B = ParseMul() };
            }
            return l;
        }

        private Expr ParseMul()
        {
            Expr l = ParseUnary();
            while (IsOp("*") || IsOp("/"))
            {
                string op = t[p++].Text;
                l = new Binary { Op = op, A = l, B = ParseUnary() };
            }
            return l;
        }

        private Expr ParseUnary()
        {
            if (IsOp("-"))
            {
                p++;
                return new Unary { Op = "-", A = ParseUnary() };
            }
            if (IsOp("+"))
            {
                p++;
                return ParseUnary();
            }
            return ParsePower();
        }

        private Expr ParsePower()
        {
            Expr l = ParsePrimary();
            while (IsOp("^"))
            {
                p++;
                Expr r = IsOp("-") ? new Unary { Op = "-", A = ParsePrimaryAfter() } : ParsePrimary();
                l = new Binary { Op = "^", A = l, B = r };
            }
            return l;
        }

        private Expr ParsePrimaryAfter()
        {
            p++;
            return ParsePrimary();
        }

        private Expr ParsePrimary()
        {
            Token tk = Peek;
            switch (tk.Kind)
            {
                case TK.Num:
                case TK.Str:
                    p++;
                    return new Lit { Value = tk.Value };
                case TK.Op when tk.Text == "(":
                    {
                        p++;
                        Expr e = ParseExpr();
                        ExpectOp(")");
                        return e;
                    }
                case TK.Ident:
                    switch (tk.Text.ToLowerInvariant())
                    {
                        case "true":
                            p++;
                            return new Lit { Value = true };
                        case "false":
                            p++;
                            return new Lit { Value = false };
                        case "nothing":
                            p++;
                            return new Lit { Value = Nothing.Value };
                        case "empty":
                            p++;
                            return new Lit { Value = null };
                    }
                    if (Unsupported.TryGetValue(tk.Text, out string what)) throw VbError.NotSupported(what, tk.Line);
                    return ParseChain();
            }
            throw Expected("expression");
        }
    }

    // ------------------------------------------------------------------ values and operators

    internal static class Ops
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static bool IsHostObject(object v) =>
            v != null && !(v is string || v is int || v is double || v is bool || v is DateTime || v is Nothing || v is Array);

        /// <summary>A .NET value as the script sees it (numbers as Integer/Double, null as Empty, "" or Nothing).</summary>
        public static object ToScript(object v, Type declared)
        {
            if (v == null)
            {
                if (declared == typeof(string)) return "";
                return declared == typeof(object) || declared == typeof(void) || declared.IsValueType ? null : (object)Nothing.Value;
            }
            switch (v)
            {
                case int _:
                case double _:
                case string _:
                case bool _:
                case DateTime _:
                    return v;
                case Enum e:
                    return Narrow(Convert.ToInt64(e, Inv));
                case byte _:
                case sbyte _:
                case short _:
                case ushort _:
                    return Convert.ToInt32(v, Inv);
                case uint _:
                case long _:
                case ulong _:
                    return Narrow(Convert.ToDouble(v, Inv));
                case float _:
                case decimal _:
                    return Convert.ToDouble(v, Inv);
                case char ch:
                    return ch.ToString();
                case DBNull _:
                    return null;
            }
            return v;
        }

        private static object Narrow(double d) => d >= int.MinValue && d <= int.MaxValue && d == Math.Floor(d) ? (object)(int)d : d;

        private static bool TryParseNumber(string s, out object n)
        {
            s = s.Trim();
            n = null;
            if (s.StartsWith("&h", StringComparison.OrdinalIgnoreCase)
                && long.TryParse(s.Substring(2), NumberStyles.AllowHexSpecifier, Inv, out long h))
            {
                n = Narrow(h);
                return true;
            }
            if (int.TryParse(s, NumberStyles.AllowLeadingSign, Inv, out int i))
            {
                n = i;
                return true;
            }
            if (double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, Inv, out double d)
                || double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d))
            {
                n = d;
                return true;
            }
            return false;
        }

        /// <summary>The value as Integer or Double (Empty 0, True -1, strings parsed, dates as OLE dates).</summary>
        public static object Numeric(object v)
        {
            switch (v)
            {
                case null:
                    return 0;
                case int _:
                case double _:
                    return v;
                case bool b:
                    return b ? -1 : 0;
                case DateTime d:
                    return d.ToOADate();
                case string s:
                    if (TryParseNumber(s, out object n)) return n;
                    break;
            }
            throw VbError.TypeMismatch();
        }

        public static double ToDouble(object v) => Convert.ToDouble(Numeric(v), Inv);

        public static int ToInteger(object v, long min, long max)
        {
            double d = Math.Round(ToDouble(v), MidpointRounding.ToEven);
            if (d < min || d > max) throw VbError.Overflow();
            return (int)d;
        }

        public static bool ToBool(object v)
        {
            if (v is bool b) return b;
            if (v is string s)
            {
                if (s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
                if (s.Trim().Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
            }
            return ToDouble(v) != 0;
        }

        public static string ToStr(object v)
        {
            switch (v)
            {
                case null:
                    return "";
                case string s:
                    return s;
                case bool b:
                    return b ? "True" : "False";
                case int i:
                    return i.ToString(Inv);
                case double d:
                    // Doubles are formatted with the invariant culture, so 1.5 gives "1.5" even
                    // where the locale writes "1,5". VBScript's CStr and "&" use the locale's
                    // decimal separator.
                    return d.ToString("G15", Inv);
                case DateTime dt:
                    if (dt.TimeOfDay == TimeSpan.Zero) return dt.ToString("d", CultureInfo.CurrentCulture);
                    if (dt.Date == new DateTime(1899, 12, 30)) return dt.ToString("T", CultureInfo.CurrentCulture);
                    return dt.ToString("G", CultureInfo.CurrentCulture);
                case Nothing _:
                    throw new VbError(91, "Object variable not set");
                case Array _:
                    throw VbError.TypeMismatch();
            }
            // A .NET object's default member (DISPID_VALUE) is ToString.
            return v.ToString();
        }

        public static object Unary(string op, object a)
        {
            if (op == "not")
            {
                if (a is bool b) return !b;
                return ~ToInteger(a, int.MinValue, int.MaxValue);
            }
            object n = Numeric(a);
            if (n is int i && i != int.MinValue) return -i;
            return -Convert.ToDouble(n, Inv);
        }

        public static object Binary(string op, object a, object b)
        {
            switch (op)
            {
                case "&":
                    return ToStr(a) + ToStr(b);
                case "+":
                    if ((a is string || a == null) && (b is string || b == null) && (a != null || b != null)) return ToStr(a) + ToStr(b);
                    return Arith(op, a, b);
                case "-":
                case "*":
                case "/":
                case "\\":
                case "mod":
                case "^":
                    return Arith(op, a, b);
                case "and":
                case "or":
                case "xor":
                    if (a is bool x && b is bool y) return op == "and" ? x && y : op == "or" ? x || y : x ^ y;
                    {
                        int l = ToInteger(a is bool ba ? (ba ? -1 : 0) : a, int.MinValue, int.MaxValue);
                        int r = ToInteger(b is bool bb ? (bb ? -1 : 0) : b, int.MinValue, int.MaxValue);
                        return op == "and" ? l & r : op == "or" ? l | r : l ^ r;
                    }
                case "is":
                    a = a ?? Nothing.Value;
                    b = b ?? Nothing.Value;
                    if (!(a is Nothing || IsHostObject(a) || a is Array) || !(b is Nothing || IsHostObject(b) || b is Array)) throw VbError.ObjectRequired();
                    return ReferenceEquals(a, b);
            }
            int c = Compare(a, b);
            switch (op)
            {
                case "=": return c == 0;
                case "<>": return c != 0;
                case "<": return c < 0;
                case ">": return c > 0;
                case "<=": return c <= 0;
                default: return c >= 0;
            }
        }

        private static object Arith(string op, object a, object b)
        {
            object x = Numeric(a), y = Numeric(b);
            if (op == "/" || op == "^")
            {
                double dy = Convert.ToDouble(y, Inv);
                if (op == "/" && dy == 0) throw new VbError(11, "Division by zero");
                return op == "/" ? Convert.ToDouble(x, Inv) / dy : Math.Pow(Convert.ToDouble(x, Inv), dy);
            }
            if (op == "\\" || op == "mod")
            {
                long l = ToInteger(x, int.MinValue, int.MaxValue), r = ToInteger(y, int.MinValue, int.MaxValue);
                if (r == 0) throw new VbError(11, "Division by zero");
                return Narrow(op == "mod" ? l % r : l / r);
            }
            if (x is int xi && y is int yi)
            {
                long r = op == "+" ? (long)xi + yi : op == "-" ? (long)xi - yi : (long)xi * yi;
                return Narrow(r);
            }
            double dx = Convert.ToDouble(x, Inv), dy2 = Convert.ToDouble(y, Inv);
            return op == "+" ? dx + dy2 : op == "-" ? dx - dy2 : dx * dy2;
        }

        private static bool IsNumber(object v) => v == null || v is int || v is double || v is bool || v is DateTime;

        public static int Compare(object a, object b)
        {
            if (IsHostObject(a)) a = ToStr(a);
            if (IsHostObject(b)) b = ToStr(b);
            if (a is Nothing || b is Nothing || a is Array || b is Array) throw VbError.TypeMismatch();
            if (a is string || b is string)
            {
                if (a is string || a == null)
                {
                    if (b is string || b == null) return string.CompareOrdinal(ToStr(a), ToStr(b));
                }
                // A number against a string: numerically when the string reads as a number.
                string s = a as string ?? (string)b;
                object other = a is string ? b : a;
                if (TryParseNumber(s, out object n))
                {
                    int c = Convert.ToDouble(n, Inv).CompareTo(ToDouble(other));
                    return a is string ? c : -c;
                }
                return string.CompareOrdinal(ToStr(a), ToStr(b));
            }
            if (IsNumber(a) && IsNumber(b)) return ToDouble(a).CompareTo(ToDouble(b));
            throw VbError.TypeMismatch();
        }

        /// <summary>Converts a script value for a .NET parameter or property; the score ranks overloads (0 = impossible).</summary>
        public static int TryConvert(object v, Type t, out object result)
        {
            result = null;
            if (t.IsByRef) t = t.GetElementType();
            Type under = Nullable.GetUnderlyingType(t);
            if (under != null)
            {
                if (v == null || v is Nothing) return 2;
                t = under;
            }
            if (v is Nothing)
            {
                return t.IsValueType ? 0 : 2;
            }
            if (t == typeof(object))
            {
                result = v;
                return 1;
            }
            if (v != null && t.IsInstanceOfType(v))
            {
                result = v;
                return 3;
            }
            try
            {
                if (t == typeof(string))
                {
                    if (IsHostObject(v) || v is Array) return 0;
                    result = ToStr(v);
                    return 1;
                }
                if (t.IsEnum)
                {
                    result = v is string es && !TryParseNumber(es, out _) ? Enum.Parse(t, es, true) : Enum.ToObject(t, (long)ToInteger(v, int.MinValue, int.MaxValue));
                    return 1;
                }
                if (t == typeof(bool))
                {
                    result = ToBool(v);
                    return 1;
                }
                if (t == typeof(DateTime))
                {
                    if (v is string ds)
                    {
                        result = DateTime.Parse(ds, CultureInfo.CurrentCulture);
                        return 1;
                    }
                    result = DateTime.FromOADate(ToDouble(v));
                    return 1;
                }
                if (t.IsPrimitive && t != typeof(char) && t != typeof(IntPtr) && t != typeof(UIntPtr) || t == typeof(decimal))
                {
                    object n = Numeric(v);
                    result = Convert.ChangeType(n, t, Inv);
                    return v is int || v is double ? 2 : 1;
                }
                if (t.IsArray && v is Array src)
                {
                    Type et = t.GetElementType();
                    Array dst = Array.CreateInstance(et, src.Length);
                    for (int i = 0; i < src.Length; i++)
                    {
                        if (TryConvert(src.GetValue(i), et, out object item) == 0) return 0;
                        dst.SetValue(item, i);
                    }
                    result = dst;
                    return 1;
                }
            }
            catch (Exception e) when (e is VbError || e is FormatException || e is OverflowException || e is InvalidCastException || e is ArgumentException)
            {
                return 0;
            }
            return 0;
        }
    }

    // ------------------------------------------------------------------ interpreter and binding

    internal sealed class Interp
    {
        private const BindingFlags Public = BindingFlags.Public | BindingFlags.Instance;

        public readonly Dictionary<string, object> Objects = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, object> globals = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, SubDef> subs = new Dictionary<string, SubDef>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, object> locals;
        private bool explicitMode;
        private int depth;
        public int Line;

        /// <summary>Runs a parsed block; re-entrant, as a host call may run another block on the same engine.</summary>
        public void Run(Program program)
        {
            foreach (SubDef s in program.Subs) subs[s.Name] = s;
            foreach (string d in program.Dims)
            {
                if (!globals.ContainsKey(d)) globals[d] = null;
            }
            Dictionary<string, object> savedLocals = locals;
            bool savedExplicit = explicitMode;
            int savedLine = Line;
            locals = null;
            explicitMode = program.Explicit;
            try
            {
                ExecBlock(program.Body);
            }
            catch (VbError e)
            {
                if (e.Line == 0) e.Line = Line;
                throw;
            }
            catch (Exception e)
            {
                throw new VbError(51, e.Message, Line);
            }
            finally
            {
                locals = savedLocals;
                explicitMode = savedExplicit;
                Line = savedLine;
            }
        }

        public Flow ExecBlock(List<Stmt> body)
        {
            foreach (Stmt s in body)
            {
                Line = s.Line;
                Flow f = s.Exec(this);
                if (f != Flow.Normal) return f;
            }
            return Flow.Normal;
        }

        // ---- variables

        private bool TryGetVar(string name, out object value)
        {
            if (locals != null && locals.TryGetValue(name, out value)) return true;
            return globals.TryGetValue(name, out value);
        }

        public object GetVar(string name)
        {
            if (TryGetVar(name, out object v)) return v;
            if (explicitMode) throw VbError.Named(500, "Variable is undefined", name);
            return null;
        }

        public void Declare(string name, object initial)
        {
            Dictionary<string, object> scope = locals ?? globals;
            if (!scope.TryGetValue(name, out object v) || (v == null && initial != null)) scope[name] = initial;
        }

        public void SetVar(string name, object value)
        {
            if (locals != null && locals.ContainsKey(name)) locals[name] = value;
            else if (globals.ContainsKey(name)) globals[name] = value;
            else if (Objects.ContainsKey(name) || subs.ContainsKey(name)) throw VbError.Named(501, "Illegal assignment", name);
            else if (explicitMode) throw VbError.Named(500, "Variable is undefined", name);
            else (locals ?? globals)[name] = value;
        }

        private void RunSub(SubDef sub)
        {
            if (depth > 200) throw new VbError(28, "Out of stack space");
            Dictionary<string, object> savedLocals = locals;
            bool savedExplicit = explicitMode;
            int savedLine = Line;
            locals = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (string d in sub.Dims) locals[d] = null;
            explicitMode = sub.Explicit;
            depth++;
            try
            {
                ExecBlock(sub.Body);
            }
            finally
            {
                depth--;
                locals = savedLocals;
                explicitMode = savedExplicit;
            }
            Line = savedLine;
        }

        // ---- name chains

        private List<object> EvalArgs(List<Expr> args)
        {
            var values = new List<object>();
            if (args != null)
            {
                foreach (Expr e in args) values.Add(e == null ? Missing.Value : e.Eval(this));
            }
            return values;
        }

        private static string Describe(Chain c, int count) => string.Join(".", c.Segs.Take(count).Select(s => s.Name));

        /// <summary>Evaluates the first count parts of a chain.</summary>
        public object EvalChain(Chain c, int count, List<object> extraArgs = null, bool asCall = false)
        {
            Seg head = c.Segs[0];
            List<object> args = count == 1 && extraArgs != null ? extraArgs : head.Args == null ? null : EvalArgs(head.Args);
            object cur;
            if (TryGetVar(head.Name, out object v))
            {
                cur = args == null || args.Count == 0 ? v : Index(v, args, head.Name);
            }
            else if (Objects.TryGetValue(head.Name, out object o))
            {
                if (args != null && args.Count > 0) throw VbError.TypeMismatch(head.Name);
                cur = o;
            }
            else if (subs.TryGetValue(head.Name, out SubDef sub))
            {
                if (args != null && args.Count > 0) throw VbError.WrongArgs(head.Name);
                RunSub(sub);
                cur = null;
            }
            else if (Builtins.IsBuiltin(head.Name))
            {
                cur = Builtins.Call(head.Name, args ?? new List<object>());
            }
            else
            {
                if (Builtins.IsUnsupported(head.Name)) throw VbError.NotSupported(head.Name);
                if (explicitMode) throw VbError.Named(500, "Variable is undefined", head.Name);
                if (args != null || (asCall && count == 1)) throw VbError.TypeMismatch(head.Name);
                cur = null;
            }
            for (int i = 1; i < count; i++)
            {
                Seg seg = c.Segs[i];
                List<object> segArgs = i == count - 1 && extraArgs != null ? extraArgs : seg.Args == null ? null : EvalArgs(seg.Args);
                cur = GetMember(cur, seg.Name, segArgs, Describe(c, i), Describe(c, i + 1), asCall && i == count - 1);
            }
            return cur;
        }

        public void CallChain(Chain c, List<Expr> args)
        {
            EvalChain(c, c.Segs.Count, args == null ? null : EvalArgs(args), true);
        }

        public void Assign(Chain c, object value)
        {
            Seg last = c.Segs[c.Segs.Count - 1];
            List<object> args = last.Args == null ? null : EvalArgs(last.Args);
            if (c.Segs.Count == 1)
            {
                if (args == null || args.Count == 0)
                {
                    SetVar(last.Name, value);
                }
                else
                {
                    SetIndex(GetVar(last.Name), args, value, last.Name);
                }
                return;
            }
            object target = EvalChain(c, c.Segs.Count - 1);
            SetMember(target, last.Name, args, value, Describe(c, c.Segs.Count - 1), Describe(c, c.Segs.Count));
        }

        // ---- reflection binding

        private static bool Visible(MemberInfo m)
        {
            var a = m.GetCustomAttribute<ComVisibleAttribute>();
            return a == null || a.Value;
        }

        private static T Pick<T>(IEnumerable<T> members, string name) where T : MemberInfo
        {
            var found = members.Where(m => m.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && Visible(m)).ToList();
            return found.FirstOrDefault(m => m.Name == name) ?? found.FirstOrDefault();
        }

        private static List<MethodInfo> Methods(Type type, string name)
        {
            var list = type.GetMethods(Public)
                .Where(m => !m.IsSpecialName && !m.IsGenericMethodDefinition && m.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && Visible(m))
                .ToList();
            if (list.Count > 0) return list;
            // COM exports overloads as Name, Name_2, Name_3 in declaration order.
            int us = name.LastIndexOf('_');
            if (us > 0 && int.TryParse(name.Substring(us + 1), out int k) && k >= 2)
            {
                var all = Methods(type, name.Substring(0, us)).OrderBy(m => m.MetadataToken).ToList();
                if (k <= all.Count) return new List<MethodInfo> { all[k - 1] };
            }
            return list;
        }

        private object GetMember(object target, string name, List<object> args, string owner, string full, bool asCall = false)
        {
            if (!Ops.IsHostObject(target)) throw VbError.ObjectRequired(owner);
            Type type = target.GetType();
            bool hasArgs = args != null && args.Count > 0;
            PropertyInfo prop = Pick(type.GetProperties(Public).Where(pi => pi.GetIndexParameters().Length == (hasArgs ? args.Count : 0)), name)
                ?? Pick(type.GetProperties(Public).Where(pi => pi.GetIndexParameters().Length == 0), name);
            FieldInfo field = prop == null ? Pick(type.GetFields(Public), name) : null;
            // A name matched exactly wins over one matched without case; else a call with arguments or Call takes the method.
            // The methods are looked up only when no property or field matches exactly.
            MemberInfo data = (MemberInfo)prop ?? field;
            List<MethodInfo> methods = data == null || data.Name != name ? Methods(type, name) : null;
            if (data != null && data.Name != name && methods.Count > 0 && (methods.Any(m => m.Name == name) || hasArgs || asCall))
            {
                prop = null;
                field = null;
            }
            if (prop != null || field != null)
            {
                object value;
                try
                {
                    if (prop != null && prop.GetIndexParameters().Length > 0)
                    {
                        value = Ops.ToScript(prop.GetValue(target, ConvertArgs(prop.GetIndexParameters(), args, full)), prop.PropertyType);
                        return value;
                    }
                    if (prop != null && prop.GetGetMethod() == null) throw VbError.NoMember(full);
                    value = prop != null ? Ops.ToScript(prop.GetValue(target, null), prop.PropertyType) : Ops.ToScript(field.GetValue(target), field.FieldType);
                }
                catch (TargetInvocationException e)
                {
                    throw HostError(e);
                }
                return hasArgs ? Index(value, args, full) : value;
            }
            if (methods.Count == 0) throw VbError.NoMember(full);
            return Invoke(target, methods, args ?? new List<object>(), full);
        }

        private void SetMember(object target, string name, List<object> args, object value, string owner, string full)
        {
            if (!Ops.IsHostObject(target)) throw VbError.ObjectRequired(owner);
            Type type = target.GetType();
            bool hasArgs = args != null && args.Count > 0;
            PropertyInfo prop = Pick(type.GetProperties(Public).Where(pi => pi.GetIndexParameters().Length == (hasArgs ? args.Count : 0)), name)
                ?? (hasArgs ? Pick(type.GetProperties(Public).Where(pi => pi.GetIndexParameters().Length == 0), name) : null);
            FieldInfo field = prop == null ? Pick(type.GetFields(Public), name) : null;
            try
            {
                if (hasArgs && (field != null || (prop != null && prop.GetIndexParameters().Length == 0)))
                {
                    // An element of an array held by a property or field.
                    object holder = prop != null ? prop.GetValue(target, null) : field.GetValue(target);
                    SetIndex(holder, args, value, full);
                    return;
                }
                if (prop != null && prop.GetSetMethod() != null)
                {
                    if (Ops.TryConvert(value, prop.PropertyType, out object converted) == 0) throw VbError.TypeMismatch(full);
                    prop.SetValue(target, converted, hasArgs ? ConvertArgs(prop.GetIndexParameters(), args, full) : null);
                    return;
                }
                if (field != null && !field.IsInitOnly && !field.IsLiteral)
                {
                    if (Ops.TryConvert(value, field.FieldType, out object converted) == 0) throw VbError.TypeMismatch(full);
                    field.SetValue(target, converted);
                    return;
                }
            }
            catch (TargetInvocationException e)
            {
                throw HostError(e);
            }
            if (prop != null || field != null) throw VbError.WrongArgs(full);
            throw VbError.NoMember(full);
        }

        private static object[] ConvertArgs(ParameterInfo[] ps, List<object> args, string full)
        {
            var result = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                if (Ops.TryConvert(i < args.Count ? args[i] : null, ps[i].ParameterType, out result[i]) == 0) throw VbError.TypeMismatch(full);
            }
            return result;
        }

        private object Invoke(object target, List<MethodInfo> methods, List<object> args, string full)
        {
            MethodInfo best = null;
            object[] bestArgs = null;
            int bestScore = -1;
            bool countFits = false;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                bool Given(int i) => i < args.Count && !(args[i] is Missing);
                if (args.Count > ps.Length || Enumerable.Range(0, ps.Length).Any(i => !Given(i) && !ps[i].IsOptional)) continue;
                countFits = true;
                var call = new object[ps.Length];
                int score = 0;
                bool ok = true;
                for (int i = 0; i < ps.Length && ok; i++)
                {
                    if (Given(i))
                    {
                        int s = Ops.TryConvert(args[i], ps[i].ParameterType, out call[i]);
                        score += s;
                        ok = s > 0;
                    }
                    else
                    {
                        call[i] = ps[i].HasDefaultValue && (ps[i].DefaultValue == null || ps[i].ParameterType.IsInstanceOfType(ps[i].DefaultValue))
                            ? ps[i].DefaultValue : Type.Missing;
                    }
                }
                if (ok && score > bestScore)
                {
                    best = m;
                    bestArgs = call;
                    bestScore = score;
                }
            }
            if (best == null) throw countFits ? VbError.TypeMismatch(full) : VbError.WrongArgs(full);
            try
            {
                return Ops.ToScript(best.Invoke(target, bestArgs), best.ReturnType);
            }
            catch (TargetInvocationException e)
            {
                throw HostError(e);
            }
        }

        private static VbError HostError(TargetInvocationException e)
        {
            Exception inner = e.InnerException ?? e;
            return new VbError(inner.HResult & 0xFFFF, inner.Message);
        }

        private object Index(object target, List<object> args, string full)
        {
            args = args.Select(a => a is Missing ? null : a).ToList();
            if (target is Array arr)
            {
                if (args.Count != 1) throw VbError.Subscript();
                int i = Ops.ToInteger(args[0], int.MinValue, int.MaxValue);
                if (i < 0 || i >= arr.Length) throw VbError.Subscript();
                return Ops.ToScript(arr.GetValue(i), arr.GetType().GetElementType());
            }
            if (!Ops.IsHostObject(target)) throw VbError.TypeMismatch(full);
            return GetMember(target, DefaultMemberName(target.GetType()), args, full, full);
        }

        private void SetIndex(object target, List<object> args, object value, string full)
        {
            if (target is Array arr)
            {
                if (args.Count != 1) throw VbError.Subscript();
                int i = Ops.ToInteger(args[0], int.MinValue, int.MaxValue);
                if (i < 0 || i >= arr.Length) throw VbError.Subscript();
                if (Ops.TryConvert(value, arr.GetType().GetElementType(), out object converted) == 0) throw VbError.TypeMismatch(full);
                arr.SetValue(converted, i);
                return;
            }
            if (!Ops.IsHostObject(target)) throw VbError.TypeMismatch(full);
            SetMember(target, DefaultMemberName(target.GetType()), args, value, full, full);
        }

        private static string DefaultMemberName(Type type) => type.GetCustomAttribute<DefaultMemberAttribute>(true)?.MemberName ?? "Item";
    }

    // ------------------------------------------------------------------ built-in functions

    internal static class Builtins
    {
        private static readonly HashSet<string> Names = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "CStr", "CInt", "CLng", "CDbl", "CBool", "Len", "Left", "Right", "Mid", "InStr", "Replace", "Trim", "LTrim", "RTrim",
            "UCase", "LCase", "Split", "Join", "UBound", "LBound", "IsEmpty", "IsNumeric", "IsArray", "Array", "Chr", "Asc",
            "Abs", "Int", "Round", "Year", "Month", "Day", "Now", "Date",
            "vbCrLf", "vbCr", "vbLf", "vbNewLine", "vbTab", "vbNullString", "vbBinaryCompare", "vbTextCompare",
        };

        // Other VBScript functions (the template editor offers them): named in the error.
        private static readonly HashSet<string> Others = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "CDate", "DateAdd", "DateDiff", "DatePart", "DateSerial", "DateValue", "FormatDateTime", "Hour", "IsDate", "Minute",
            "MonthName", "Second", "Time", "Timer", "TimeSerial", "TimeValue", "Weekday", "WeekdayName", "CByte", "CCur", "CSng",
            "Hex", "Oct", "FormatCurrency", "FormatNumber", "FormatPercent", "Atn", "Cos", "Exp", "Fix", "Log", "Rnd", "Sgn", "Sin",
            "Sqr", "Tan", "Filter", "InStrRev", "Space", "StrComp", "String", "StrReverse", "CreateObject", "Eval", "GetLocale",
            "GetObject", "GetRef", "InputBox", "IsObject", "IsNull", "LoadPicture", "MsgBox", "RGB", "SetLocale", "TypeName",
            "VarType", "Err", "Escape", "Unescape", "ScriptEngine",
        };

        public static bool IsBuiltin(string name) => Names.Contains(name);

        public static bool IsUnsupported(string name) => Others.Contains(name);

        private static void Arity(List<object> a, int min, int max, string name)
        {
            if (a.Count < min || a.Count > max || a.Take(min).Any(x => x is Missing)) throw VbError.WrongArgs(name);
            for (int i = 0; i < a.Count; i++)
            {
                if (a[i] is Missing) a[i] = null;
            }
        }

        private static int Int(object v) => Ops.ToInteger(v, int.MinValue, int.MaxValue);

        private static string Str(object v) => Ops.ToStr(v);

        private static Array Arr(object v) => v as Array ?? throw VbError.TypeMismatch();

        private static DateTime Dt(object v)
        {
            if (v is DateTime d) return d;
            if (v is string s && DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) return d;
            return DateTime.FromOADate(Ops.ToDouble(v));
        }

        public static object Call(string name, List<object> a)
        {
            switch (name.ToLowerInvariant())
            {
                case "cstr": Arity(a, 1, 1, name); return Str(a[0]);
                case "cint": Arity(a, 1, 1, name); return Ops.ToInteger(a[0], short.MinValue, short.MaxValue);
                case "clng": Arity(a, 1, 1, name); return Int(a[0]);
                case "cdbl": Arity(a, 1, 1, name); return Ops.ToDouble(a[0]);
                case "cbool": Arity(a, 1, 1, name); return Ops.ToBool(a[0]);
                case "len": Arity(a, 1, 1, name); return Str(a[0]).Length;
                case "trim": Arity(a, 1, 1, name); return Str(a[0]).Trim(' ');
                case "ltrim": Arity(a, 1, 1, name); return Str(a[0]).TrimStart(' ');
                case "rtrim": Arity(a, 1, 1, name); return Str(a[0]).TrimEnd(' ');
                case "ucase": Arity(a, 1, 1, name); return Str(a[0]).ToUpperInvariant();
                case "lcase": Arity(a, 1, 1, name); return Str(a[0]).ToLowerInvariant();
                case "isempty": Arity(a, 1, 1, name); return a[0] == null;
                case "isarray": Arity(a, 1, 1, name); return a[0] is Array;
                case "isnumeric":
                    Arity(a, 1, 1, name);
                    try
                    {
                        // IsNumeric(Empty) gives False here, while VBScript gives True for Empty.
                        return a[0] != null && !(a[0] is Array) && !(a[0] is Nothing) && !(a[0] is DateTime) && !Ops.IsHostObject(a[0]) && Ops.Numeric(a[0]) != null;
                    }
                    catch (VbError)
                    {
                        return false;
                    }
                case "array": return a.Select(x => x is Missing ? null : x).ToArray();
                // Chr casts the code straight to a UTF-16 character, and Asc returns the UTF-16
                // code. VBScript's Chr and Asc go through the ANSI code page instead, so codes
                // from 128 to 255 can give different characters.
                case "chr": Arity(a, 1, 1, name); return ((char)Int(a[0])).ToString();
                case "asc":
                    {
                        Arity(a, 1, 1, name);
                        string s = Str(a[0]);
                        if (s.Length == 0) throw VbError.InvalidCall(name);
                        return (int)s[0];
                    }
                case "abs":
                    {
                        Arity(a, 1, 1, name);
                        object n = Ops.Numeric(a[0]);
                        return n is int i && i != int.MinValue ? Math.Abs(i) : (object)Math.Abs(Convert.ToDouble(n));
                    }
                case "int":
                    {
                        Arity(a, 1, 1, name);
                        object n = Ops.Numeric(a[0]);
                        return n is int ? n : Ops.ToScript(Math.Floor((double)n), typeof(double));
                    }
                case "round":
                    Arity(a, 1, 2, name);
                    return a.Count == 1 || a[1] == null
                        ? Ops.ToScript(Math.Round(Ops.ToDouble(a[0]), MidpointRounding.ToEven), typeof(double))
                        : Math.Round(Ops.ToDouble(a[0]), Int(a[1]), MidpointRounding.ToEven);
                case "year": Arity(a, 1, 1, name); return Dt(a[0]).Year;
                case "month": Arity(a, 1, 1, name); return Dt(a[0]).Month;
                case "day": Arity(a, 1, 1, name); return Dt(a[0]).Day;
                case "vbcrlf": case "vbnewline": Arity(a, 0, 0, name); return "\r\n";
                case "vbcr": Arity(a, 0, 0, name); return "\r";
                case "vblf": Arity(a, 0, 0, name); return "\n";
                case "vbtab": Arity(a, 0, 0, name); return "\t";
                case "vbnullstring": Arity(a, 0, 0, name); return "";
                case "vbbinarycompare": Arity(a, 0, 0, name); return 0;
                case "vbtextcompare": Arity(a, 0, 0, name); return 1;
                case "now": Arity(a, 0, 0, name); return DateTime.Now;
                case "date": Arity(a, 0, 0, name); return DateTime.Today;
                case "left":
                case "right":
                    {
                        Arity(a, 2, 2, name);
                        string s = Str(a[0]);
                        int n = Int(a[1]);
                        if (n < 0) throw VbError.InvalidCall(name);
                        n = Math.Min(n, s.Length);
                        return name.Equals("left", StringComparison.OrdinalIgnoreCase) ? s.Substring(0, n) : s.Substring(s.Length - n);
                    }
                case "mid":
                    {
                        Arity(a, 2, 3, name);
                        string s = Str(a[0]);
                        int start = Int(a[1]);
                        int len = a.Count == 3 && a[2] != null ? Int(a[2]) : int.MaxValue;
                        if (start < 1 || len < 0) throw VbError.InvalidCall(name);
                        if (start > s.Length) return "";
                        return s.Substring(start - 1, Math.Min(len, s.Length - start + 1));
                    }
                case "instr":
                    {
                        Arity(a, 2, 4, name);
                        int start = 1, k = 0;
                        if (a.Count >= 3)
                        {
                            start = Int(a[0]);
                            k = 1;
                        }
                        if (start < 1) throw VbError.InvalidCall(name);
                        string s1 = Str(a[k]), s2 = Str(a[k + 1]);
                        var cmp = a.Count == 4 && Int(a[3]) == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                        if (s1.Length == 0 || start > s1.Length) return 0;
                        if (s2.Length == 0) return start;
                        return s1.IndexOf(s2, start - 1, cmp) + 1;
                    }
                case "replace":
                    {
                        Arity(a, 3, 6, name);
                        string s = Str(a[0]), find = Str(a[1]), with = Str(a[2]);
                        int start = a.Count > 3 && a[3] != null ? Int(a[3]) : 1;
                        int count = a.Count > 4 && a[4] != null ? Int(a[4]) : -1;
                        var cmp = a.Count > 5 && a[5] != null && Int(a[5]) == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                        if (start < 1 || count < -1) throw VbError.InvalidCall(name);
                        s = start > s.Length ? "" : s.Substring(start - 1);
                        if (find.Length == 0) return s;
                        var sb = new StringBuilder();
                        int pos = 0;
                        while (count != 0)
                        {
                            int at = s.IndexOf(find, pos, cmp);
                            if (at < 0) break;
                            sb.Append(s, pos, at - pos).Append(with);
                            pos = at + find.Length;
                            count--;
                        }
                        return sb.Append(s, pos, s.Length - pos).ToString();
                    }
                case "split":
                    {
                        Arity(a, 1, 4, name);
                        string s = Str(a[0]);
                        string delim = a.Count > 1 && a[1] != null ? Str(a[1]) : " ";
                        int count = a.Count > 2 && a[2] != null ? Int(a[2]) : -1;
                        var cmp = a.Count > 3 && a[3] != null && Int(a[3]) == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                        var parts = new List<object>();
                        if (s.Length == 0 || count == 0) return parts.ToArray();
                        int pos = 0;
                        while (delim.Length > 0 && (count < 0 || parts.Count < count - 1))
                        {
                            int at = s.IndexOf(delim, pos, cmp);
                            if (at < 0) break;
                            parts.Add(s.Substring(pos, at - pos));
                            pos = at + delim.Length;
                        }
                        parts.Add(s.Substring(pos));
                        return parts.ToArray();
                    }
                case "join":
                    {
                        Arity(a, 1, 2, name);
                        string delim = a.Count > 1 && a[1] != null ? Str(a[1]) : " ";
                        return string.Join(delim, Arr(a[0]).Cast<object>().Select(Str));
                    }
                case "ubound":
                case "lbound":
                    {
                        Arity(a, 1, 2, name);
                        Array arr = Arr(a[0]);
                        if (a.Count == 2 && a[1] != null && Int(a[1]) != 1) throw VbError.Subscript();
                        return name.Equals("lbound", StringComparison.OrdinalIgnoreCase) ? 0 : arr.Length - 1;
                    }
            }
            throw VbError.NotSupported(name);
        }
    }
}
