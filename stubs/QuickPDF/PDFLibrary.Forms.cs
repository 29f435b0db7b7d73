// Stands in for the form-field and annotation members of the native Quick PDF Library (QuickPDFDLL.PDFLibrary).
// Fields are numbered 1..FormFieldCount in the order of the AcroForm field tree (a parent, then its kids). Type codes:
// 1 text, 2 push button, 3 check box, 4 radio button, 5 choice, 6 signature (0 unknown). Appearance streams are
// written for text (Latin-1 values), check box and radio widgets; other values rely on /NeedAppearances.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace QuickPDFDLL
{
    public partial class PDFLibrary
    {
        private PdfDictionary Field(QDocument d, int index)
        {
            var fields = Forms.FlatFields(d.Pdf);
            return index >= 1 && index <= fields.Count ? fields[index - 1] : null;
        }

        private static int IndexOf(QDocument d, PdfDictionary field)
        {
            var fields = Forms.FlatFields(d.Pdf);
            for (int i = 0; i < fields.Count; i++)
            {
                if (ReferenceEquals(fields[i], field))
                {
                    return i + 1;
                }
            }
            return 0;
        }

        public int FormFieldCount()
        {
            return Forms.FlatFields(Doc.Pdf).Count;
        }

        /// <summary>Adds a field of the given type on the selected page (bounds 0,0,0,0 until SetFormFieldBounds); returns its index.</summary>
        public int NewFormField(string Title, int FieldType)
        {
            if (FieldType < 1 || FieldType > 6)
            {
                lastError = ErrorBadArgument;
                return 0;
            }
            var d = Doc;
            var pdf = d.Pdf;
            var page = d.CurrentPage;
            var form = Forms.AcroForm(pdf);
            var field = Forms.NewObject(pdf);
            field.Elements["/T"] = Forms.MakeString(Title ?? "");
            switch (FieldType)
            {
                case 1:
                    field.Elements.SetName("/FT", "/Tx");
                    field.Elements.SetString("/DA", "/Helv 0 Tf 0 g");
                    break;
                case 2:
                    field.Elements.SetName("/FT", "/Btn");
                    field.Elements.SetInteger("/Ff", 1 << 16);
                    break;
                case 3:
                    field.Elements.SetName("/FT", "/Btn");
                    field.Elements.SetName("/V", "/Off");
                    field.Elements.SetName("/AS", "/Off");
                    break;
                case 4:
                    field.Elements.SetName("/FT", "/Btn");
                    field.Elements.SetInteger("/Ff", (1 << 15) | (1 << 14));
                    field.Elements.SetName("/V", "/Off");
                    break;
                case 5:
                    field.Elements.SetName("/FT", "/Ch");
                    field.Elements.SetInteger("/Ff", 1 << 17);
                    field.Elements.SetString("/DA", "/Helv 0 Tf 0 g");
                    break;
                case 6:
                    field.Elements.SetName("/FT", "/Sig");
                    break;
            }
            field.Elements["/P"] = page.Reference;
            if (FieldType != 4)
            {
                // A radio group is a parent only; its buttons come with AddFormFieldSub.
                Forms.MakeWidget(field, page);
            }
            form.Elements.GetArray("/Fields").Elements.Add(field.Reference);
            d.Touch();
            return IndexOf(d, field);
        }

        /// <summary>Adds a kid to a field: for a radio group a button whose on-state is SubName, otherwise a kid field named SubName.</summary>
        public int AddFormFieldSub(int Index, string SubName)
        {
            var d = Doc;
            var parent = Field(d, Index);
            if (parent == null)
            {
                return 0;
            }
            var page = d.CurrentPage;
            var kid = Forms.NewObject(d.Pdf);
            kid.Elements["/Parent"] = parent.Reference;
            Forms.MakeWidget(kid, page);
            if (Forms.FieldType(parent) == 4)
            {
                kid.Elements.SetName("/AS", "/Off");
                Forms.SetOnState(kid, SubName);
            }
            else
            {
                kid.Elements["/T"] = Forms.MakeString(SubName ?? "");
            }
            var kids = parent.Elements.GetArray("/Kids");
            if (kids == null)
            {
                kids = new PdfArray(d.Pdf);
                parent.Elements["/Kids"] = kids;
            }
            kids.Elements.Add(kid.Reference);
            d.Touch();
            return IndexOf(d, kid);
        }

        public int FindFormFieldByTitle(string Title)
        {
            var fields = Forms.FlatFields(Doc.Pdf);
            for (int pass = 0; pass < 2; pass++)
            {
                var cmp = pass == 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                for (int i = 0; i < fields.Count; i++)
                {
                    if (fields[i].Elements.ContainsKey("/T") && (string.Equals(Forms.FullName(fields[i]), Title, cmp) || string.Equals(Forms.Text(fields[i].Elements["/T"]), Title, cmp)))
                    {
                        return i + 1;
                    }
                }
            }
            return 0;
        }

        public int GetFormFieldType(int Index)
        {
            var f = Field(Doc, Index);
            return f == null ? 0 : Forms.FieldType(f);
        }

        public int GetFormFieldVisible(int Index)
        {
            var f = Field(Doc, Index);
            if (f == null)
            {
                return 0;
            }
            var widgets = Forms.Widgets(f);
            return widgets.Count == 0 || widgets.Any(w => (w.Elements.GetInteger("/F") & (2 | 32)) == 0) ? 1 : 0;
        }

        public int SetFormFieldVisible(int Index, int Visible)
        {
            var d = Doc;
            var f = Field(d, Index);
            if (f == null)
            {
                return 0;
            }
            foreach (var w in Forms.Widgets(f))
            {
                int flags = w.Elements.GetInteger("/F");
                flags = Visible != 0 ? (flags & ~(2 | 32)) | 4 : (flags | 2) & ~4;
                w.Elements.SetInteger("/F", flags);
            }
            d.Touch();
            return 1;
        }

        public int DeleteFormField(int Index)
        {
            var d = Doc;
            var f = Field(d, Index);
            if (f == null)
            {
                return 0;
            }
            Forms.RemoveField(d.Pdf, f);
            if (!Forms.FlatFields(d.Pdf).Any(x => Forms.FieldType(x) == 6))
            {
                // Without signature fields the document no longer claims to be signed.
                Forms.AcroForm(d.Pdf).Elements.Remove("/SigFlags");
                d.Pdf.Internals.Catalog.Elements.Remove("/Perms");
            }
            d.Touch();
            return 1;
        }

        public int SetFormFieldValue(int Index, string NewValue)
        {
            var d = Doc;
            var f = Field(d, Index);
            if (f == null)
            {
                return 0;
            }
            NewValue = NewValue ?? "";
            int type = Forms.FieldType(f);
            bool isKid = !f.Elements.ContainsKey("/T") && f.Elements.ContainsKey("/Parent");
            if (type == 3)
            {
                bool on = NewValue.Length > 0 && !new[] { "off", "0", "false", "no" }.Contains(NewValue.ToLowerInvariant());
                foreach (var w in Forms.Widgets(f))
                {
                    var onName = Forms.OnState(w) ?? "Yes";
                    if (Forms.OnState(w) == null)
                    {
                        Forms.SetOnState(w, onName);
                    }
                    w.Elements.SetName("/AS", on ? "/" + Forms.NameText(onName) : "/Off");
                    Forms.FieldOwner(w).Elements.SetName("/V", on ? "/" + Forms.NameText(onName) : "/Off");
                }
            }
            else if (type == 4 && isKid)
            {
                // A radio button's value is its on-state (export) name.
                Forms.SetOnState(f, NewValue);
                var parent = Forms.Resolve(f.Elements["/Parent"]);
                var current = parent == null ? "" : Forms.Text(parent.Elements["/V"]);
                f.Elements.SetName("/AS", current == NewValue && NewValue.Length > 0 ? "/" + Forms.NameText(NewValue) : "/Off");
            }
            else if (type == 4)
            {
                f.Elements.SetName("/V", NewValue.Length > 0 ? "/" + Forms.NameText(NewValue) : "/Off");
                foreach (var w in Forms.Widgets(f))
                {
                    w.Elements.SetName("/AS", Forms.OnState(w) == NewValue && NewValue.Length > 0 ? "/" + Forms.NameText(NewValue) : "/Off");
                }
            }
            else
            {
                f.Elements["/V"] = Forms.MakeString(NewValue);
                foreach (var w in Forms.Widgets(f))
                {
                    Forms.TextAppearance(d.Pdf, w);
                }
            }
            d.Touch();
            return 1;
        }

        public string GetFormFieldValueByTitle(string Title)
        {
            int index = FindFormFieldByTitle(Title);
            if (index == 0)
            {
                return "";
            }
            var f = Field(Doc, index);
            return Forms.Text(Forms.Inherited(f, "/V"));
        }

        public int GetFormFieldPage(int Index)
        {
            var d = Doc;
            var f = Field(d, Index);
            return f == null ? 0 : Forms.PageOf(d.Pdf, f);
        }

        public int SetFormFieldBounds(int Index, double Left, double Top, double Width, double Height)
        {
            var d = Doc;
            var f = Field(d, Index);
            if (f == null)
            {
                return 0;
            }
            var widget = Forms.Widgets(f).FirstOrDefault();
            if (widget == null)
            {
                return 0;
            }
            int pageNumber = Forms.PageOf(d.Pdf, widget);
            var page = pageNumber > 0 ? d.Pdf.Pages[pageNumber - 1] : d.CurrentPage;
            widget.Elements["/Rect"] = d.BoxToPdf(page, Left, Top, Width, Height);
            Forms.Refresh(d.Pdf, widget);
            d.Touch();
            return 1;
        }

        public int SetFormFieldRequired(int Index, int Required)
        {
            return SetFlag(Index, 1 << 1, Required != 0);
        }

        public int SetFormFieldAlignment(int Index, int Alignment)
        {
            var d = Doc;
            var f = Field(d, Index);
            if (f == null || Alignment < 0 || Alignment > 2)
            {
                return 0;
            }
            Forms.FieldOwner(f).Elements.SetInteger("/Q", Alignment);
            Forms.RefreshAll(d.Pdf, f);
            d.Touch();
            return 1;
        }

        public int SetFormFieldTextSize(int Index, double NewTextSize)
        {
            var d = Doc;
            var f = Field(d, Index);
            if (f == null || NewTextSize < 0)
            {
                return 0;
            }
            var owner = Forms.FieldOwner(f);
            var da = Forms.Text(Forms.Inherited(owner, "/DA"));
            if (string.IsNullOrEmpty(da))
            {
                da = "/Helv 0 Tf 0 g";
            }
            owner.Elements.SetString("/DA", Regex.Replace(da, @"[-+]?[0-9.]+\s+Tf", NewTextSize.ToString("0.##", CultureInfo.InvariantCulture) + " Tf"));
            Forms.RefreshAll(d.Pdf, f);
            d.Touch();
            return 1;
        }

        public int SetFormFieldTextFlags(int Index, int Multiline, int Password, int FileSelect, int DoNotSpellCheck, int DoNotScroll)
        {
            if (Field(Doc, Index) == null)
            {
                return 0;
            }
            SetFlag(Index, 1 << 12, Multiline != 0);
            SetFlag(Index, 1 << 13, Password != 0);
            SetFlag(Index, 1 << 20, FileSelect != 0);
            SetFlag(Index, 1 << 22, DoNotSpellCheck != 0);
            SetFlag(Index, 1 << 23, DoNotScroll != 0);
            return 1;
        }

        private int SetFlag(int index, int bit, bool on)
        {
            var d = Doc;
            var f = Field(d, index);
            if (f == null)
            {
                return 0;
            }
            var owner = Forms.FieldOwner(f);
            int flags = owner.Elements.GetInteger("/Ff");
            owner.Elements.SetInteger("/Ff", on ? flags | bit : flags & ~bit);
            d.Touch();
            return 1;
        }

        /// <summary>Uses form font FontIndex (see AddFormFont) for the field's text.</summary>
        public int SetFormFieldFont(int Index, int FontIndex)
        {
            var d = Doc;
            var f = Field(d, Index);
            var names = Forms.FormFontNames(d.Pdf);
            if (f == null || FontIndex < 1 || FontIndex > names.Count)
            {
                return 0;
            }
            var owner = Forms.FieldOwner(f);
            var da = Forms.Text(Forms.Inherited(owner, "/DA"));
            if (string.IsNullOrEmpty(da))
            {
                da = "/Helv 0 Tf 0 g";
            }
            owner.Elements.SetString("/DA", Regex.Replace(da, @"/[^\s/]+(\s+[-+]?[0-9.]+\s+Tf)", names[FontIndex - 1] + "$1"));
            d.Touch();
            return 1;
        }

        /// <summary>
        /// Makes a font usable for form fields (an entry of the form's /DR font resources); returns its form font index.
        /// The entry names the font's family over the standard Helvetica encoding: viewers that honour
        /// /NeedAppearances draw field text with their own copy of the font.
        /// </summary>
        public int AddFormFont(int FontID)
        {
            var d = Doc;
            var font = d.Fonts.FirstOrDefault(x => x.Id == FontID);
            if (font == null)
            {
                return 0;
            }
            var pdf = d.Pdf;
            var dr = Forms.FontResources(pdf);
            var key = "/F" + FontID.ToString(CultureInfo.InvariantCulture);
            if (!dr.Elements.ContainsKey(key))
            {
                var fd = Forms.NewObject(pdf);
                fd.Elements.SetName("/Type", "/Font");
                fd.Elements.SetName("/Subtype", "/TrueType");
                fd.Elements.SetName("/BaseFont", "/" + Forms.NameText((font.Family ?? "Arial").Replace(" ", "") + (font.Bold ? ",Bold" : "")));
                fd.Elements.SetName("/Encoding", "/WinAnsiEncoding");
                dr.Elements[key] = fd.Reference;
                d.Touch();
            }
            return Forms.FormFontNames(pdf).IndexOf(key) + 1;
        }

        /// <summary>Check mark style 0 cross, 1 check, 2 dot, 3 check, 4 dot, 5 diamond, 6 square, 7 star; position 0 left, 1 centre, 2 right.</summary>
        public int SetFormFieldCheckStyle(int Index, int CheckStyle, int Position)
        {
            var d = Doc;
            var f = Field(d, Index);
            if (f == null)
            {
                return 0;
            }
            const string marks = "84ll4unH";
            var mark = marks[Math.Max(0, Math.Min(7, CheckStyle))].ToString();
            foreach (var w in Forms.Widgets(f))
            {
                var mk = w.Elements.GetDictionary("/MK");
                if (mk == null)
                {
                    mk = new PdfDictionary(d.Pdf);
                    w.Elements["/MK"] = mk;
                }
                mk.Elements.SetString("/CA", mark);
                mk.Elements.SetInteger("/QPos", Math.Max(0, Math.Min(2, Position)));
                Forms.Refresh(d.Pdf, w);
            }
            d.Touch();
            return 1;
        }

        /// <summary>Choice kind: 1 list, 2 drop-down, 3 multi-select list, 4 editable drop-down.</summary>
        public int SetFormFieldChoiceType(int Index, int ChoiceType)
        {
            var d = Doc;
            var f = Field(d, Index);
            if (f == null || ChoiceType < 1 || ChoiceType > 4)
            {
                return 0;
            }
            var owner = Forms.FieldOwner(f);
            int flags = owner.Elements.GetInteger("/Ff") & ~((1 << 17) | (1 << 18) | (1 << 21));
            switch (ChoiceType)
            {
                case 2: flags |= 1 << 17; break;
                case 3: flags |= 1 << 21; break;
                case 4: flags |= (1 << 17) | (1 << 18); break;
            }
            owner.Elements.SetInteger("/Ff", flags);
            d.Touch();
            return 1;
        }

        public int AddFormFieldChoiceSub(int Index, string SubName, string DisplayName)
        {
            var d = Doc;
            var f = Field(d, Index);
            if (f == null)
            {
                return 0;
            }
            var owner = Forms.FieldOwner(f);
            var opt = owner.Elements.GetArray("/Opt");
            if (opt == null)
            {
                opt = new PdfArray(d.Pdf);
                owner.Elements["/Opt"] = opt;
            }
            if (string.IsNullOrEmpty(DisplayName) || DisplayName == SubName)
            {
                opt.Elements.Add(Forms.MakeString(SubName ?? ""));
            }
            else
            {
                var pair = new PdfArray(d.Pdf);
                pair.Elements.Add(Forms.MakeString(SubName ?? ""));
                pair.Elements.Add(Forms.MakeString(DisplayName));
                opt.Elements.Add(pair);
            }
            d.Touch();
            return 1;
        }

        public int SetNeedAppearances(int NewValue)
        {
            var d = Doc;
            Forms.AcroForm(d.Pdf).Elements.SetBoolean("/NeedAppearances", NewValue != 0);
            d.Touch();
            return 1;
        }

        public int AnnotationCount()
        {
            return Forms.PageAnnots(Doc.CurrentPage).Count;
        }

        /// <summary>Draws annotation Index of the selected page into the page content (its normal appearance) and removes it.</summary>
        public int FlattenAnnot(int Index, int Options)
        {
            var d = Doc;
            var page = d.CurrentPage;
            var annots = Forms.PageAnnots(page);
            if (Index < 1 || Index > annots.Count)
            {
                return 0;
            }
            var annot = annots[Index - 1];
            bool widget = Forms.IsWidget(annot);
            if (widget && Forms.AppearanceOf(annot) == null)
            {
                Forms.Refresh(d.Pdf, annot);
            }
            var ap = Forms.AppearanceOf(annot);
            int flags = annot.Elements.GetInteger("/F");
            var rect = Forms.Box(annot, "/Rect");
            if (ap != null && (flags & (2 | 32)) == 0 && rect != null)
            {
                Forms.DrawAppearance(d.Pdf, page, ap, rect);
            }
            Forms.RemoveAnnot(d.Pdf, page, annot);
            d.Touch();
            return 1;
        }
    }

    /// <summary>Low-level AcroForm and annotation helpers over PDFsharp's object model.</summary>
    internal static class Forms
    {
        private sealed class Same : IEqualityComparer<PdfDictionary>
        {
            public bool Equals(PdfDictionary a, PdfDictionary b) => ReferenceEquals(a, b);
            public int GetHashCode(PdfDictionary o) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
        }

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static PdfItem MakeString(string s)
        {
            return s.All(ch => ch < 128) ? new PdfString(s) : new PdfString(s, PdfStringEncoding.Unicode);
        }

        public static PdfDictionary Resolve(PdfItem item)
        {
            return (item is PdfReference r ? r.Value : item) as PdfDictionary;
        }

        public static string Text(PdfItem item)
        {
            if (item is PdfReference r)
            {
                item = r.Value;
            }
            switch (item)
            {
                case PdfString s: return s.Value;
                case PdfName n: return NameValue(n.Value);
                case null: return "";
                default: return item.ToString();
            }
        }

        /// <summary>A PDF name's text (without '/', #xx escapes decoded as UTF-8).</summary>
        private static string NameValue(string name)
        {
            var s = name.StartsWith("/") ? name.Substring(1) : name;
            if (s.IndexOf('#') < 0)
            {
                return s;
            }
            var bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '#' && i + 2 < s.Length && int.TryParse(s.Substring(i + 1, 2), NumberStyles.HexNumber, Inv, out int b))
                {
                    bytes.Add((byte)b);
                    i += 2;
                }
                else
                {
                    bytes.AddRange(Encoding.UTF8.GetBytes(s[i].ToString()));
                }
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        /// <summary>Text to use after '/' in a PDF name (non-ASCII and delimiters written as #xx of UTF-8).</summary>
        public static string NameText(string s)
        {
            var sb = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(s ?? ""))
            {
                if (b > 32 && b < 127 && "#()<>[]{}/%".IndexOf((char)b) < 0)
                {
                    sb.Append((char)b);
                }
                else
                {
                    sb.Append('#').Append(b.ToString("X2", Inv));
                }
            }
            return sb.ToString();
        }

        public static void SetStream(PdfDictionary dict, byte[] bytes)
        {
            if (dict.Stream == null)
            {
                dict.CreateStream(bytes);
            }
            else
            {
                dict.Stream.Value = bytes;
                dict.Elements.Remove("/Filter");
                dict.Elements.Remove("/DecodeParms");
            }
        }

        public static PdfDictionary NewObject(PdfDocument pdf)
        {
            var dict = new PdfDictionary(pdf);
            pdf.Internals.AddObject(dict);
            return dict;
        }

        public static PdfDictionary AcroForm(PdfDocument pdf)
        {
            var catalog = pdf.Internals.Catalog;
            var form = Resolve(catalog.Elements["/AcroForm"]);
            if (form == null)
            {
                form = NewObject(pdf);
                catalog.Elements["/AcroForm"] = form.Reference;
            }
            if (form.Elements.GetArray("/Fields") == null)
            {
                form.Elements["/Fields"] = new PdfArray(pdf);
            }
            if (!form.Elements.ContainsKey("/DA"))
            {
                form.Elements.SetString("/DA", "/Helv 0 Tf 0 g");
            }
            FontResources(pdf, form);
            return form;
        }

        /// <summary>The form's /DR /Font dictionary (with /Helv and /ZaDb present).</summary>
        public static PdfDictionary FontResources(PdfDocument pdf, PdfDictionary form = null)
        {
            form = form ?? AcroForm(pdf);
            var dr = Resolve(form.Elements["/DR"]);
            if (dr == null)
            {
                dr = new PdfDictionary(pdf);
                form.Elements["/DR"] = dr;
            }
            var fonts = Resolve(dr.Elements["/Font"]);
            if (fonts == null)
            {
                fonts = new PdfDictionary(pdf);
                dr.Elements["/Font"] = fonts;
            }
            if (!fonts.Elements.ContainsKey("/Helv"))
            {
                fonts.Elements["/Helv"] = StandardFont(pdf, "/Helvetica", true).Reference;
            }
            if (!fonts.Elements.ContainsKey("/ZaDb"))
            {
                fonts.Elements["/ZaDb"] = StandardFont(pdf, "/ZapfDingbats", false).Reference;
            }
            return fonts;
        }

        public static List<string> FormFontNames(PdfDocument pdf)
        {
            return FontResources(pdf).Elements.Keys.ToList();
        }

        private static PdfDictionary StandardFont(PdfDocument pdf, string baseFont, bool winAnsi)
        {
            var font = NewObject(pdf);
            font.Elements.SetName("/Type", "/Font");
            font.Elements.SetName("/Subtype", "/Type1");
            font.Elements.SetName("/BaseFont", baseFont);
            if (winAnsi)
            {
                font.Elements.SetName("/Encoding", "/WinAnsiEncoding");
            }
            return font;
        }

        public static void MakeWidget(PdfDictionary field, PdfPage page)
        {
            field.Elements.SetName("/Type", "/Annot");
            field.Elements.SetName("/Subtype", "/Widget");
            field.Elements["/Rect"] = new PdfRectangle(new XPoint(0, 0), new XPoint(0, 0));
            field.Elements.SetInteger("/F", 4);
            field.Elements["/P"] = page.Reference;
            AnnotsArray(page, true).Elements.Add(field.Reference);
        }

        public static PdfArray AnnotsArray(PdfPage page, bool create)
        {
            var item = page.Elements["/Annots"];
            var arr = (item is PdfReference r ? r.Value : item) as PdfArray;
            if (arr == null && create)
            {
                arr = new PdfArray(page.Owner);
                page.Elements["/Annots"] = arr;
            }
            return arr;
        }

        public static List<PdfDictionary> PageAnnots(PdfPage page)
        {
            var arr = AnnotsArray(page, false);
            return arr == null ? new List<PdfDictionary>() : arr.Elements.Select(Resolve).Where(x => x != null).ToList();
        }

        public static bool IsWidget(PdfDictionary d)
        {
            return d.Elements.GetName("/Subtype") == "/Widget";
        }

        /// <summary>The fields in tree order: each field, then its kids.</summary>
        public static List<PdfDictionary> FlatFields(PdfDocument pdf)
        {
            var result = new List<PdfDictionary>();
            var form = Resolve(pdf.Internals.Catalog.Elements["/AcroForm"]);
            var fields = form?.Elements.GetArray("/Fields");
            if (fields != null)
            {
                Walk(fields, result, new HashSet<PdfDictionary>(new Same()));
            }
            return result;
        }

        private static void Walk(PdfArray arr, List<PdfDictionary> result, HashSet<PdfDictionary> seen)
        {
            foreach (var item in arr.Elements)
            {
                var d = Resolve(item);
                if (d == null || !seen.Add(d))
                {
                    continue;
                }
                result.Add(d);
                var kids = d.Elements.GetArray("/Kids");
                if (kids != null)
                {
                    Walk(kids, result, seen);
                }
            }
        }

        public static PdfItem Inherited(PdfDictionary d, string key)
        {
            for (int depth = 0; d != null && depth < 32; depth++)
            {
                if (d.Elements.ContainsKey(key))
                {
                    return d.Elements[key];
                }
                d = Resolve(d.Elements["/Parent"]);
            }
            return null;
        }

        public static int FieldType(PdfDictionary d)
        {
            var ft = Text(Inherited(d, "/FT"));
            var ffItem = Inherited(d, "/Ff");
            int ff = ffItem is PdfInteger i ? i.Value : ffItem is PdfReal r ? (int)r.Value : 0;
            switch (ft)
            {
                case "Tx": return 1;
                case "Btn": return (ff & (1 << 16)) != 0 ? 2 : (ff & (1 << 15)) != 0 ? 4 : 3;
                case "Ch": return 5;
                case "Sig": return 6;
                default: return 0;
            }
        }

        public static string FullName(PdfDictionary d)
        {
            var parts = new List<string>();
            for (int depth = 0; d != null && depth < 32; depth++)
            {
                if (d.Elements.ContainsKey("/T"))
                {
                    parts.Insert(0, Text(d.Elements["/T"]));
                }
                d = Resolve(d.Elements["/Parent"]);
            }
            return string.Join(".", parts);
        }

        /// <summary>The dictionary that holds a field's own entries: a nameless widget kid's parent, otherwise the field itself.</summary>
        public static PdfDictionary FieldOwner(PdfDictionary d)
        {
            if (!d.Elements.ContainsKey("/T") && IsWidget(d))
            {
                var parent = Resolve(d.Elements["/Parent"]);
                if (parent != null && FieldType(parent) != 4)
                {
                    return parent;
                }
            }
            return d;
        }

        /// <summary>The widget annotations of a field: itself, or its widget kids (recursively).</summary>
        public static List<PdfDictionary> Widgets(PdfDictionary d)
        {
            var result = new List<PdfDictionary>();
            if (IsWidget(d))
            {
                result.Add(d);
            }
            var kids = d.Elements.GetArray("/Kids");
            if (kids != null)
            {
                foreach (var kid in kids.Elements.Select(Resolve).Where(k => k != null))
                {
                    result.AddRange(Widgets(kid));
                }
            }
            return result;
        }

        /// <summary>1-based page of a field's first widget (by the pages' /Annots, then by /P), 0 if unknown.</summary>
        public static int PageOf(PdfDocument pdf, PdfDictionary field)
        {
            var widgets = Widgets(field);
            for (int i = 0; i < pdf.PageCount; i++)
            {
                var annots = PageAnnots(pdf.Pages[i]);
                if (widgets.Any(w => annots.Any(a => ReferenceEquals(a, w))))
                {
                    return i + 1;
                }
            }
            var p = (widgets.FirstOrDefault() ?? field).Elements["/P"] as PdfReference;
            if (p != null)
            {
                for (int i = 0; i < pdf.PageCount; i++)
                {
                    if (pdf.Pages[i].Reference != null && pdf.Pages[i].Reference.ObjectID == p.ObjectID)
                    {
                        return i + 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>Adds the root fields of a page's widgets to the form's field list (after importing the page).</summary>
        public static void AdoptWidgets(PdfDocument pdf, PdfPage page)
        {
            var widgets = PageAnnots(page).Where(IsWidget).ToList();
            if (widgets.Count == 0)
            {
                return;
            }
            var fields = AcroForm(pdf).Elements.GetArray("/Fields");
            var present = new HashSet<PdfDictionary>(fields.Elements.Select(Resolve).Where(x => x != null), new Same());
            foreach (var w in widgets)
            {
                var root = w;
                for (int depth = 0; depth < 32; depth++)
                {
                    var parent = Resolve(root.Elements["/Parent"]);
                    if (parent == null)
                    {
                        break;
                    }
                    root = parent;
                }
                if (present.Add(root))
                {
                    fields.Elements.Add(root.Reference != null ? (PdfItem)root.Reference : root);
                }
            }
        }

        /// <summary>Drops widgets that are on no page of the document, and fields left without any widget.</summary>
        public static void PruneFields(PdfDocument pdf)
        {
            var form = Resolve(pdf.Internals.Catalog.Elements["/AcroForm"]);
            var fields = form?.Elements.GetArray("/Fields");
            if (fields == null)
            {
                return;
            }
            var onPages = new HashSet<PdfDictionary>(new Same());
            foreach (var page in pdf.Pages)
            {
                foreach (var a in PageAnnots(page))
                {
                    onPages.Add(a);
                }
            }
            Prune(fields, onPages, 0);
        }

        private static void Prune(PdfArray arr, HashSet<PdfDictionary> onPages, int depth)
        {
            for (int i = arr.Elements.Count - 1; i >= 0; i--)
            {
                var d = Resolve(arr.Elements[i]);
                if (d == null)
                {
                    continue;
                }
                var kids = d.Elements.GetArray("/Kids");
                bool drop;
                if (kids != null && kids.Elements.Count > 0 && depth < 32)
                {
                    Prune(kids, onPages, depth + 1);
                    drop = kids.Elements.Count == 0 && !(IsWidget(d) && onPages.Contains(d));
                }
                else
                {
                    drop = IsWidget(d) && !onPages.Contains(d);
                }
                if (drop)
                {
                    arr.Elements.RemoveAt(i);
                }
            }
        }

        /// <summary>Removes a field with its kids, and their widgets from every page.</summary>
        public static void RemoveField(PdfDocument pdf, PdfDictionary field)
        {
            var widgets = new HashSet<PdfDictionary>(Widgets(field), new Same());
            foreach (var page in pdf.Pages)
            {
                var arr = AnnotsArray(page, false);
                if (arr == null)
                {
                    continue;
                }
                for (int i = arr.Elements.Count - 1; i >= 0; i--)
                {
                    var a = Resolve(arr.Elements[i]);
                    if (a != null && widgets.Contains(a))
                    {
                        arr.Elements.RemoveAt(i);
                    }
                }
            }
            Unlink(pdf, field);
        }

        /// <summary>Takes a field out of its parent's kids (or the form's field list); an emptied parent goes too.</summary>
        private static void Unlink(PdfDocument pdf, PdfDictionary field)
        {
            var parent = Resolve(field.Elements["/Parent"]);
            var arr = parent != null ? parent.Elements.GetArray("/Kids") : AcroForm(pdf).Elements.GetArray("/Fields");
            if (arr == null)
            {
                return;
            }
            for (int i = arr.Elements.Count - 1; i >= 0; i--)
            {
                if (ReferenceEquals(Resolve(arr.Elements[i]), field))
                {
                    arr.Elements.RemoveAt(i);
                }
            }
            if (parent != null && arr.Elements.Count == 0 && !IsWidget(parent))
            {
                Unlink(pdf, parent);
            }
        }

        public static void RemoveAnnot(PdfDocument pdf, PdfPage page, PdfDictionary annot)
        {
            var arr = AnnotsArray(page, false);
            if (arr != null)
            {
                for (int i = arr.Elements.Count - 1; i >= 0; i--)
                {
                    if (ReferenceEquals(Resolve(arr.Elements[i]), annot))
                    {
                        arr.Elements.RemoveAt(i);
                    }
                }
            }
            if (IsWidget(annot))
            {
                Unlink(pdf, annot);
            }
        }

        /// <summary>The on-state (export) name of a check box or radio widget, from its appearance states.</summary>
        public static string OnState(PdfDictionary widget)
        {
            var ap = Resolve(widget.Elements["/AP"]);
            var n = ap == null ? null : Resolve(ap.Elements["/N"]);
            if (n == null || n.Stream != null)
            {
                return null;
            }
            var key = n.Elements.Keys.FirstOrDefault(k => k != "/Off");
            return key == null ? null : Text(new PdfName(key));
        }

        public static void SetOnState(PdfDictionary widget, string name)
        {
            widget.Elements["/QOn"] = new PdfName("/" + NameText(string.IsNullOrEmpty(name) ? "Yes" : name));
            CheckAppearance(widget.Owner, widget);
            widget.Elements.Remove("/QOn");
        }

        /// <summary>Writes the appearance a widget needs after a change of value, bounds or style.</summary>
        public static void Refresh(PdfDocument pdf, PdfDictionary widget)
        {
            int type = FieldType(widget);
            if (type == 3 || type == 4)
            {
                CheckAppearance(pdf, widget);
            }
            else if (type == 1 || type == 5)
            {
                TextAppearance(pdf, widget);
            }
        }

        public static void RefreshAll(PdfDocument pdf, PdfDictionary field)
        {
            foreach (var w in Widgets(field))
            {
                Refresh(pdf, w);
            }
        }

        private static double[] RectOf(PdfDictionary widget)
        {
            var r = Box(widget, "/Rect");
            return r == null ? null : new[] { r[0], r[1], r[2] - r[0], r[3] - r[1] };
        }

        private static PdfDictionary FormStream(PdfDocument pdf, double w, double h, string fontKey, string baseFont, bool winAnsi, string content)
        {
            var form = NewObject(pdf);
            form.Elements.SetName("/Type", "/XObject");
            form.Elements.SetName("/Subtype", "/Form");
            form.Elements["/BBox"] = new PdfRectangle(new XPoint(0, 0), new XPoint(w, h));
            var res = new PdfDictionary(pdf);
            if (fontKey != null)
            {
                var fonts = new PdfDictionary(pdf);
                fonts.Elements[fontKey] = StandardFont(pdf, baseFont, winAnsi).Reference;
                res.Elements["/Font"] = fonts;
            }
            form.Elements["/Resources"] = res;
            form.CreateStream(Encoding.GetEncoding(28591).GetBytes(content));
            return form;
        }

        /// <summary>Check box / radio appearance: the /MK mark in ZapfDingbats for the on-state, empty for /Off.</summary>
        private static void CheckAppearance(PdfDocument pdf, PdfDictionary widget)
        {
            var rect = RectOf(widget);
            if (rect == null)
            {
                return;
            }
            var onName = widget.Elements.GetName("/QOn");
            if (string.IsNullOrEmpty(onName))
            {
                var current = OnState(widget);
                onName = "/" + NameText(current ?? "Yes");
            }
            var mk = Resolve(widget.Elements["/MK"]);
            var mark = mk != null && mk.Elements.ContainsKey("/CA") ? Text(mk.Elements["/CA"]) : (FieldType(widget) == 4 ? "l" : "4");
            int pos = mk != null ? mk.Elements.GetInteger("/QPos") : 1;
            double w = Math.Max(rect[2], 1), h = Math.Max(rect[3], 1);
            double size = Math.Min(w, h) * 0.8;
            double markWidth = size * 0.8;
            double x = pos == 0 ? 1 : pos == 2 ? w - markWidth - 1 : (w - markWidth) / 2;
            double y = (h - size * 0.7) / 2;
            var on = FormStream(pdf, w, h, "/ZaDb", "/ZapfDingbats", false,
                string.Format(Inv, "q BT /ZaDb {0:0.##} Tf 0 g {1:0.##} {2:0.##} Td ({3}) Tj ET Q", size, x, y, Escape(mark)));
            var off = FormStream(pdf, w, h, null, null, false, "");
            var n = new PdfDictionary(pdf);
            n.Elements[onName] = on.Reference;
            n.Elements["/Off"] = off.Reference;
            var ap = new PdfDictionary(pdf);
            ap.Elements["/N"] = n;
            widget.Elements["/AP"] = ap;
            if (!widget.Elements.ContainsKey("/AS"))
            {
                widget.Elements.SetName("/AS", "/Off");
            }
        }

        /// <summary>Text/choice appearance in Helvetica; values outside Latin-1 get none (viewers build one from /NeedAppearances).</summary>
        public static void TextAppearance(PdfDocument pdf, PdfDictionary widget)
        {
            var rect = RectOf(widget);
            if (rect == null || rect[2] <= 0 || rect[3] <= 0)
            {
                return;
            }
            var owner = FieldOwner(widget);
            var value = Text(Inherited(owner, "/V"));
            if (value.Any(ch => ch > 255))
            {
                widget.Elements.Remove("/AP");
                AcroForm(pdf).Elements.SetBoolean("/NeedAppearances", true);
                return;
            }
            var da = Text(Inherited(owner, "/DA"));
            var m = Regex.Match(da ?? "", @"([-+]?[0-9.]+)\s+Tf");
            double size = m.Success ? double.Parse(m.Groups[1].Value, Inv) : 0;
            double w = rect[2], h = rect[3];
            var ffItem = Inherited(owner, "/Ff");
            bool multiline = ffItem is PdfInteger ff && (ff.Value & (1 << 12)) != 0;
            var lines = multiline ? value.Replace("\r\n", "\n").Split('\n') : new[] { value.Replace("\r", " ").Replace("\n", " ") };
            if (size <= 0)
            {
                size = Math.Max(4, Math.Min(12, (h - 2) / (multiline ? Math.Max(1, lines.Length) * 1.15 : 1) * 0.8));
            }
            int q = Inherited(owner, "/Q") is PdfInteger qi ? qi.Value : 0;
            var sb = new StringBuilder("/Tx BMC q 1 1 " + (w - 2).ToString("0.##", Inv) + " " + (h - 2).ToString("0.##", Inv) + " re W n BT /Helv " + size.ToString("0.##", Inv) + " Tf 0 g\n");
            double y = multiline ? h - 2 - size : (h - size * 0.72) / 2;
            foreach (var line in lines)
            {
                double tw = line.Sum(ch => HelveticaWidth(ch)) * size / 1000;
                double x = q == 1 ? (w - tw) / 2 : q == 2 ? w - 2 - tw : 2;
                sb.AppendFormat(Inv, "1 0 0 1 {0:0.##} {1:0.##} Tm ({2}) Tj\n", x, y, Escape(line));
                y -= size * 1.15;
            }
            sb.Append("ET Q EMC");
            var n = FormStream(pdf, w, h, "/Helv", "/Helvetica", true, sb.ToString());
            var ap = new PdfDictionary(pdf);
            ap.Elements["/N"] = n.Reference;
            widget.Elements["/AP"] = ap;
        }

        /// <summary>Rough Helvetica advance widths (1/1000 em) for alignment.</summary>
        private static double HelveticaWidth(char ch)
        {
            if (ch == ' ' || ch == 'i' || ch == 'j' || ch == 'l' || ch == '.' || ch == ',' || ch == '\'' || ch == '|' || ch == '!' || ch == ':' || ch == ';')
            {
                return 278;
            }
            if (char.IsUpper(ch) || ch == 'm' || ch == 'w' || ch == '@')
            {
                return ch == 'I' ? 278 : 722;
            }
            return 556;
        }

        private static string Escape(string s)
        {
            var sb = new StringBuilder();
            foreach (var ch in s)
            {
                if (ch == '(' || ch == ')' || ch == '\\')
                {
                    sb.Append('\\');
                }
                sb.Append(ch <= 255 ? ch : '?');
            }
            return sb.ToString();
        }

        /// <summary>The normal appearance stream of an annotation (for a state dictionary, the one /AS names).</summary>
        public static PdfDictionary AppearanceOf(PdfDictionary annot)
        {
            var ap = Resolve(annot.Elements["/AP"]);
            if (ap == null)
            {
                return null;
            }
            var nItem = ap.Elements["/N"];
            var n = Resolve(nItem);
            if (n == null)
            {
                return null;
            }
            if (n.Stream != null)
            {
                return n;
            }
            var state = annot.Elements.GetName("/AS");
            return string.IsNullOrEmpty(state) ? null : Resolve(n.Elements[state]);
        }

        /// <summary>Draws an appearance form into the page content, fitted to the annotation rectangle.</summary>
        /// <summary>A rectangle entry (array or PdfSharp rectangle) as normalized x1, y1, x2, y2; null if missing.</summary>
        public static double[] Box(PdfDictionary dict, string key)
        {
            var item = dict.Elements[key];
            if (item is PdfReference r)
            {
                item = r.Value;
            }
            double x1, y1, x2, y2;
            if (item is PdfRectangle rect)
            {
                x1 = rect.X1; y1 = rect.Y1; x2 = rect.X2; y2 = rect.Y2;
            }
            else if (item is PdfArray arr && arr.Elements.Count >= 4)
            {
                x1 = arr.Elements.GetReal(0); y1 = arr.Elements.GetReal(1); x2 = arr.Elements.GetReal(2); y2 = arr.Elements.GetReal(3);
            }
            else
            {
                return null;
            }
            return new[] { Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2) };
        }

        public static void DrawAppearance(PdfDocument pdf, PdfPage page, PdfDictionary ap, double[] rect)
        {
            if (!ap.Elements.ContainsKey("/Subtype"))
            {
                ap.Elements.SetName("/Type", "/XObject");
                ap.Elements.SetName("/Subtype", "/Form");
            }
            var bbox = Box(ap, "/BBox") ?? new[] { 0.0, 0.0, rect[2] - rect[0], rect[3] - rect[1] };
            PlaceXObject(pdf, page, ap, rect, bbox, 0, 0);
        }

        /// <summary>
        /// Paints an XObject (form or image) on a page so that its box (bbox; an image's is 0,0,1,1) fills rect (PDF user space),
        /// turned by angle degrees counter-clockwise about the rect's centre. The operators go into a new content stream at the
        /// end of the page, or at the end of content stream intoStream (1-based) when that is given.
        /// </summary>
        public static void PlaceXObject(PdfDocument pdf, PdfPage page, PdfDictionary xobj, double[] rect, double[] bbox, double angle, int intoStream)
        {
            if (xobj.Reference == null)
            {
                pdf.Internals.AddObject(xobj);
            }
            EnsureBalanced(page);
            var resources = Resolve(page.Elements["/Resources"]);
            if (resources == null)
            {
                resources = new PdfDictionary(pdf);
                page.Elements["/Resources"] = resources;
            }
            var xobjects = Resolve(resources.Elements["/XObject"]);
            if (xobjects == null)
            {
                xobjects = new PdfDictionary(pdf);
                resources.Elements["/XObject"] = xobjects;
            }
            int n = 1;
            while (xobjects.Elements.ContainsKey("/QX" + n))
            {
                n++;
            }
            xobjects.Elements["/QX" + n] = xobj.Reference;
            double rw = rect[2] - rect[0], rh = rect[3] - rect[1], bw = bbox[2] - bbox[0], bh = bbox[3] - bbox[1];
            double sx = bw > 0 ? rw / bw : 1, sy = bh > 0 ? rh / bh : 1;
            double tx = rect[0] - sx * bbox[0], ty = rect[1] - sy * bbox[1];
            double cx = (rect[0] + rect[2]) / 2, cy = (rect[1] + rect[3]) / 2;
            double t = angle * Math.PI / 180, cos = Math.Cos(t), sin = Math.Sin(t);
            var ops = string.Format(Inv, "q {0:0.#####} {1:0.#####} {2:0.#####} {3:0.#####} {4:0.####} {5:0.####} cm /QX{6} Do Q\n",
                cos * sx, sin * sx, -sin * sy, cos * sy, cx + cos * (tx - cx) - sin * (ty - cy), cy + sin * (tx - cx) + cos * (ty - cy), n);
            var elements = page.Contents.Elements;
            if (intoStream >= 1 && intoStream < elements.Count)
            {
                var target = Resolve(elements[intoStream - 1]);
                SetStream(target, (target.Stream?.UnfilteredValue ?? new byte[0]).Concat(Encoding.ASCII.GetBytes("\n" + ops)).ToArray());
            }
            else
            {
                SetStream(page.Contents.AppendContent(), Encoding.ASCII.GetBytes(ops));
            }
        }

        /// <summary>Wraps the page content in q/Q when its q and Q operators do not pair up, so added drawing starts from a clean state.</summary>
        private static void EnsureBalanced(PdfPage page)
        {
            var elements = page.Contents.Elements;
            int q = 0, bigQ = 0;
            foreach (var item in elements.ToList())
            {
                var stream = Resolve(item)?.Stream;
                if (stream == null)
                {
                    continue;
                }
                var text = Encoding.GetEncoding(28591).GetString(stream.UnfilteredValue);
                q += Regex.Matches(text, @"(?<=^|[\s\]\)>])q(?=$|[\s\[\(</])").Count;
                bigQ += Regex.Matches(text, @"(?<=^|[\s\]\)>])Q(?=$|[\s\[\(</])").Count;
            }
            if (q != bigQ && elements.Count > 0)
            {
                SetStream(page.Contents.PrependContent(), Encoding.ASCII.GetBytes("q\n"));
                SetStream(page.Contents.AppendContent(), Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("\nQ", 1 + Math.Max(0, q - bigQ))) + "\n"));
            }
        }

    }
}
