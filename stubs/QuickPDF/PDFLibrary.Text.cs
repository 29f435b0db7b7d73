// Stands in for the text and font members of the native Quick PDF Library (QuickPDFDLL.PDFLibrary): the page text with
// positions (GetPageText), the origin, the document's fonts, and drawing text (plain, rotated, simple HTML).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using UglyToad.PdfPig.Content;

namespace QuickPDFDLL
{
    public partial class PDFLibrary
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private int nextFontId;

        /// <summary>0 bottom-left (default), 1 top-left, 2 top-right, 3 bottom-right: the corner all coordinates count from.</summary>
        public int SetOrigin(int Origin)
        {
            if (Origin < 0 || Origin > 3)
            {
                return 0;
            }
            Doc.Origin = Origin;
            return 1;
        }

        /// <summary>
        /// The text of the selected page. Option 3 gives one CSV record per text block, each ending in "\r\n:
        /// "font",color,size,x1,y1,x2,y2,x3,y3,x4,y4,"text" — the corners (bottom-left at the baseline, top-left,
        /// top-right, bottom-right) in the current origin's coordinates on the unrotated page; quotes in the text as \".
        /// Other options give the plain text, one line per block.
        /// </summary>
        public string GetPageText(int ExtractOptions)
        {
            var d = Doc;
            var key = d.Page + "/" + d.Origin + "/" + ExtractOptions;
            if (d.PageText.TryGetValue(key, out var cached))
            {
                return cached;
            }
            string text;
            try
            {
                var blocks = TextBlocks(d);
                var pdfPage = d.CurrentPage;
                var sb = new StringBuilder();
                foreach (var b in blocks)
                {
                    if (ExtractOptions != 3)
                    {
                        sb.Append(b.Text).Append("\r\n");
                        continue;
                    }
                    sb.Append('"').Append(b.Font).Append("\",");
                    sb.Append(b.Color).Append(',');
                    sb.Append(b.Size.ToString("0.###", Inv));
                    foreach (var corner in b.Corners)
                    {
                        var p = d.FromPdf(pdfPage, corner.X, corner.Y);
                        sb.Append(',').Append(p.X.ToString("0.####", Inv)).Append(',').Append(p.Y.ToString("0.####", Inv));
                    }
                    sb.Append(",\"").Append(b.Text.Replace("\"", "\\\"")).Append("\"\r\n");
                }
                text = sb.ToString();
            }
            catch (Exception)
            {
                text = "";
            }
            d.PageText[key] = text;
            return text;
        }

        private sealed class Block
        {
            public string Font;
            public string Color;
            public double Size;
            public XPoint[] Corners;    // PDF user space on the unrotated page
            public string Text;
        }

        /// <summary>A letter in PDF user space of the unrotated page (PdfPig reports positions as the page is displayed).</summary>
        private sealed class Glyph
        {
            public string Value;
            public string Font;
            public double Size;
            public XPoint Start;
            public XPoint End;
            public double Height;
            public string Color;
        }

        /// <summary>Maps between PdfPig's displayed-page coordinates and PDF user space of the unrotated page.</summary>
        private sealed class PigSpace
        {
            private readonly int rotation;
            private readonly double x0, y0, w, h;

            public PigSpace(Page page)
            {
                rotation = ((page.Rotation.Value % 360) + 360) % 360;
                var mb = page.MediaBox.Bounds;
                x0 = mb.Left;
                y0 = mb.Bottom;
                w = mb.Width;
                h = mb.Height;
            }

            public double DisplayWidth => rotation % 180 == 0 ? w : h;

            public double DisplayHeight => rotation % 180 == 0 ? h : w;

            public XPoint ToPdf(double x, double y)
            {
                double u, v;
                switch (rotation)
                {
                    case 90: u = w - y; v = x; break;
                    case 180: u = w - x; v = h - y; break;
                    case 270: u = y; v = h - x; break;
                    default: u = x; v = y; break;
                }
                return new XPoint(u + x0, v + y0);
            }

            public XPoint ToDisplay(XPoint p)
            {
                double u = p.X - x0, v = p.Y - y0;
                switch (rotation)
                {
                    case 90: return new XPoint(v, w - u);
                    case 180: return new XPoint(w - u, h - v);
                    case 270: return new XPoint(h - v, u);
                    default: return new XPoint(u, v);
                }
            }
        }

        private static Glyph ToGlyph(Letter l, PigSpace space)
        {
            var start = space.ToPdf(l.StartBaseLine.X, l.StartBaseLine.Y);
            var end = space.ToPdf(l.EndBaseLine.X, l.EndBaseLine.Y);
            double dx = end.X - start.X, dy = end.Y - start.Y, len = Math.Sqrt(dx * dx + dy * dy);
            double ux = len > 0.001 ? dx / len : 1, uy = len > 0.001 ? dy / len : 0;
            double height = 0;
            var r = l.GlyphRectangle;
            foreach (var c in new[] { r.TopLeft, r.TopRight, r.BottomLeft, r.BottomRight })
            {
                var p = space.ToPdf(c.X, c.Y);
                height = Math.Max(height, -(p.X - start.X) * uy + (p.Y - start.Y) * ux);
            }
            string color = "000000";
            try
            {
                var rgb = l.Color?.ToRGBValues();
                if (rgb.HasValue)
                {
                    color = string.Format(Inv, "{0:X2}{1:X2}{2:X2}", (int)Math.Round(rgb.Value.r * 255), (int)Math.Round(rgb.Value.g * 255), (int)Math.Round(rgb.Value.b * 255));
                }
            }
            catch (Exception)
            {
                // Colour spaces PdfPig cannot turn into RGB are reported as black.
            }
            return new Glyph { Value = l.Value, Font = NormalizeFont(l.FontName), Size = l.PointSize, Start = start, End = end, Height = height, Color = color };
        }

        /// <summary>
        /// Groups the page's letters (PdfPig, in content order) into blocks: one font and size, one baseline, and no gap wider
        /// than about an em; a smaller gap without a space glyph becomes a space.
        /// </summary>
        private static List<Block> TextBlocks(QDocument d, int pageNumber = 0)
        {
            var page = d.Pig.GetPage(pageNumber > 0 ? pageNumber : d.Page);
            var space = new PigSpace(page);
            var result = new List<Block>();
            var run = new List<Glyph>();
            var text = new StringBuilder();
            Action flush = () =>
            {
                var t = text.ToString().Trim();
                if (t.Length > 0 && run.Count > 0)
                {
                    result.Add(MakeBlock(run, t));
                }
                run.Clear();
                text.Clear();
            };
            Glyph prev = null;
            foreach (var letter in page.Letters)
            {
                if (letter.Value == null || letter.Value.Length == 0 || letter.Value.Any(char.IsControl))
                {
                    continue;
                }
                var l = ToGlyph(letter, space);
                if (prev != null)
                {
                    double size = Math.Max(1, Math.Max(prev.Size, l.Size));
                    double dx = prev.End.X - prev.Start.X, dy = prev.End.Y - prev.Start.Y;
                    double len = Math.Sqrt(dx * dx + dy * dy);
                    double ux = len > 0.001 ? dx / len : 1, uy = len > 0.001 ? dy / len : 0;
                    double gx = l.Start.X - prev.End.X, gy = l.Start.Y - prev.End.Y;
                    double along = gx * ux + gy * uy;
                    double across = -gx * uy + gy * ux;
                    bool sameRun = l.Font == prev.Font && Math.Abs(l.Size - prev.Size) < 0.05
                        && Math.Abs(across) < size * 0.2 && along > -size * 0.5 && along < size;
                    if (!sameRun)
                    {
                        flush();
                    }
                    else if (along > size * 0.2 && l.Value != " " && !text.ToString().EndsWith(" "))
                    {
                        text.Append(' ');
                    }
                }
                run.Add(l);
                text.Append(l.Value);
                prev = l;
            }
            flush();
            return result;
        }

        private static Block MakeBlock(List<Glyph> run, string text)
        {
            var first = run[0];
            var last = run[run.Count - 1];
            double size = run.Max(x => x.Size);
            double dx = last.End.X - first.Start.X, dy = last.End.Y - first.Start.Y;
            double len = Math.Sqrt(dx * dx + dy * dy);
            double ux = len > 0.001 ? dx / len : 1, uy = len > 0.001 ? dy / len : 0;
            // The block reaches up to its tallest glyph.
            double height = run.Where(x => x.Value != " ").Select(x => x.Height).DefaultIfEmpty(0).Max();
            if (height <= 0 || height > size * 2)
            {
                height = size * 0.75;
            }
            double nx = -uy * height, ny = ux * height;
            var bl = first.Start;
            var br = new XPoint(first.Start.X + ux * len, first.Start.Y + uy * len);
            return new Block
            {
                Font = first.Font,
                Color = first.Color,
                Size = size,
                Corners = new[] { bl, new XPoint(bl.X + nx, bl.Y + ny), new XPoint(br.X + nx, br.Y + ny), br },
                Text = text.Replace("\r", "").Replace("\n", " "),
            };
        }

        /// <summary>A font's base name without the subset tag (ABCDEF+Arial-BoldMT becomes Arial-BoldMT, Arial,Bold becomes Arial Bold).</summary>
        private static string NormalizeFont(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "";
            }
            if (name.StartsWith("/"))
            {
                name = name.Substring(1);
            }
            int plus = name.IndexOf('+');
            if (plus == 6)
            {
                name = name.Substring(7);
            }
            // Commas and quotes would break the CSV records of GetPageText.
            return name.Replace(",", " ").Replace("\"", "");
        }

        /// <summary>Adds the fonts the document's pages use to the document's font list; returns how many fonts it has.</summary>
        public int FindFonts()
        {
            var d = Doc;
            foreach (var page in d.Pdf.Pages)
            {
                var resources = Forms.Resolve(page.Elements["/Resources"]);
                var fonts = resources == null ? null : Forms.Resolve(resources.Elements["/Font"]);
                if (fonts == null)
                {
                    continue;
                }
                foreach (var key in fonts.Elements.Keys)
                {
                    var font = Forms.Resolve(fonts.Elements[key]);
                    var baseFont = font == null ? "" : NormalizeFont(font.Elements.GetName("/BaseFont"));
                    if (baseFont.Length == 0 || d.Fonts.Any(f => f.Name == baseFont))
                    {
                        continue;
                    }
                    d.Fonts.Add(FontFromName(baseFont));
                }
            }
            return d.Fonts.Count;
        }

        /// <summary>A font entry for a PDF base font name: family and style guessed from the name (Arial-BoldMT, Times-Italic, Arial,Bold).</summary>
        private QFont FontFromName(string baseFont)
        {
            var lower = baseFont.ToLowerInvariant();
            var family = Regex.Replace(baseFont, @"[-, ](Bold|Italic|Oblique|Regular|Roman|BoldItalic|BoldOblique|MT|PS|PSMT|Book|Medium)+.*$", "", RegexOptions.IgnoreCase);
            family = Regex.Replace(family, @"(MT|PS|PSMT)$", "");
            family = Regex.Replace(family, "(?<=[a-z])(?=[A-Z])", " ");
            return new QFont
            {
                Id = ++nextFontId,
                Name = baseFont,
                Family = family,
                Bold = lower.Contains("bold") || lower.Contains("black") || lower.Contains("heavy"),
                Italic = lower.Contains("italic") || lower.Contains("oblique"),
            };
        }

        public int FontCount()
        {
            return Doc.Fonts.Count;
        }

        /// <summary>The ID of the Index-th font (1-based) of the document's font list; 0 if there is none.</summary>
        public int GetFontID(int Index)
        {
            var d = Doc;
            return Index >= 1 && Index <= d.Fonts.Count ? d.Fonts[Index - 1].Id : 0;
        }

        public int SelectFont(int FontID)
        {
            var d = Doc;
            if (!d.Fonts.Any(f => f.Id == FontID))
            {
                return 0;
            }
            d.SelectedFont = FontID;
            return 1;
        }

        public int SelectedFont()
        {
            return Doc.SelectedFont;
        }

        public string FontName()
        {
            var d = Doc;
            return d.Fonts.FirstOrDefault(f => f.Id == d.SelectedFont)?.Name ?? "";
        }

        /// <summary>
        /// Adds an installed font by name, "Family [Bold|Italic|BoldItalic] {codepage}", and selects it; returns its ID.
        /// A family that is not installed is drawn with the closest installed one.
        /// </summary>
        public int AddTrueTypeFont(string FontName, int Embed)
        {
            // Embed is not read here. In Quick PDF Library, Embed chooses whether the font file is
            // embedded in the PDF.
            var m = Regex.Match(FontName ?? "", @"^\s*(?<family>[^\[\{]+?)\s*(\[(?<style>[^\]]*)\])?\s*(\{(?<cp>[^\}]*)\})?\s*$");
            if (!m.Success)
            {
                lastError = ErrorBadArgument;
                return 0;
            }
            var style = m.Groups["style"].Value.ToLowerInvariant();
            var family = m.Groups["family"].Value;
            if (!SystemFonts.Instance.HasAnyFont)
            {
                lastError = ErrorBadArgument;
                return 0;
            }
            return AddFont(new QFont
            {
                Id = ++nextFontId,
                Name = family + (style.Length > 0 ? "," + m.Groups["style"].Value : ""),
                Family = family,
                Bold = style.Contains("bold"),
                Italic = style.Contains("italic"),
            });
        }

        public int AddTrueTypeFontFromFile(string FileName)
        {
            try
            {
                var family = SystemFonts.Instance.AddFile(System.IO.File.ReadAllBytes(LocalPath(FileName)));
                if (family == null)
                {
                    lastError = ErrorNotPdf;
                    return 0;
                }
                return AddFont(new QFont { Id = ++nextFontId, Name = family, Family = family });
            }
            catch (Exception)
            {
                lastError = ErrorFileNotFound;
                return 0;
            }
        }

        private int AddFont(QFont font)
        {
            var d = Doc;
            d.Fonts.Add(font);
            d.SelectedFont = font.Id;
            return font.Id;
        }

        /// <summary>The font text is drawn with: the selected one, or Helvetica added on first use.</summary>
        private QFont CurrentFont(QDocument d, int fontId = 0)
        {
            var font = d.Fonts.FirstOrDefault(f => f.Id == (fontId != 0 ? fontId : d.SelectedFont));
            if (font == null)
            {
                font = new QFont { Id = ++nextFontId, Name = "Helvetica", Family = "Helvetica" };
                d.Fonts.Add(font);
                d.SelectedFont = font.Id;
            }
            return font;
        }

        private static XFont MakeFont(QFont font, double size, bool bold = false, bool italic = false, bool underline = false)
        {
            var resolver = SystemFonts.Instance;
            var style = XFontStyleEx.Regular;
            if (font.Bold || bold) style |= XFontStyleEx.Bold;
            if (font.Italic || italic) style |= XFontStyleEx.Italic;
            if (underline) style |= XFontStyleEx.Underline;
            return new XFont(resolver.ResolveFamily(font.Family) ?? font.Family, Math.Max(0.5, size), style, new XPdfFontOptions(PdfFontEncoding.Unicode));
        }

        public int SetTextSize(double TextSize)
        {
            if (TextSize <= 0)
            {
                return 0;
            }
            Doc.TextSize = TextSize;
            return 1;
        }

        public double GetTextSize()
        {
            return Doc.TextSize;
        }

        /// <summary>0 left, 1 centre, 2 right of the given point.</summary>
        public int SetTextAlign(int TextAlign)
        {
            Doc.TextAlign = TextAlign;
            return 1;
        }

        public int SetTextColor(double Red, double Green, double Blue)
        {
            Doc.TextColor = Color(Red, Green, Blue);
            return 1;
        }

        /// <summary>0 none, 1 single, 2 double, 3 strike-out, 4 over-line.</summary>
        public int SetTextUnderline(int Underline)
        {
            Doc.Underline = Underline;
            return 1;
        }

        private static XColor Color(double r, double g, double b)
        {
            Func<double, int> c = v => (int)Math.Round(Math.Max(0, Math.Min(1, v)) * 255);
            return XColor.FromArgb(c(r), c(g), c(b));
        }

        /// <summary>Draws text with its baseline starting at XPos,YPos, turned Angle degrees counter-clockwise; lines go downwards.</summary>
        public int DrawRotatedText(double XPos, double YPos, double Angle, string Text)
        {
            var d = Doc;
            if (string.IsNullOrEmpty(Text))
            {
                return 1;
            }
            var page = d.CurrentPage;
            var p = d.ToPdf(page, XPos, YPos);
            var anchor = QDocument.ToGfx(page, p.X, p.Y);
            var font = MakeFont(CurrentFont(d), d.TextSize);
            var brush = new XSolidBrush(d.TextColor);
            Draw(d, g =>
            {
                if (Angle != 0)
                {
                    g.RotateAtTransform(-Angle, anchor);
                }
                double y = anchor.Y;
                foreach (var logical in Text.Replace("\r\n", "\n").Split('\n'))
                {
                    var line = Bidi.Visual(logical);
                    double width = g.MeasureString(line, font).Width;
                    double x = anchor.X - (d.TextAlign == 1 ? width / 2 : d.TextAlign == 2 ? width : 0);
                    g.DrawString(line, font, brush, x, y, XStringFormats.BaseLineLeft);
                    DrawTextLines(g, d.Underline, d.TextColor, d.TextSize, x, y, width);
                    y += d.TextSize * 1.2;
                }
            });
            return 1;
        }

        private static void DrawTextLines(XGraphics g, int kind, XColor color, double size, double x, double y, double width)
        {
            if (kind <= 0 || width <= 0)
            {
                return;
            }
            var pen = new XPen(color, Math.Max(0.3, size / 18));
            switch (kind)
            {
                case 1:
                    g.DrawLine(pen, x, y + size * 0.12, x + width, y + size * 0.12);
                    break;
                case 2:
                    g.DrawLine(pen, x, y + size * 0.1, x + width, y + size * 0.1);
                    g.DrawLine(pen, x, y + size * 0.22, x + width, y + size * 0.22);
                    break;
                case 3:
                    g.DrawLine(pen, x, y - size * 0.3, x + width, y - size * 0.3);
                    break;
                case 4:
                    g.DrawLine(pen, x, y - size * 0.8, x + width, y - size * 0.8);
                    break;
            }
        }

        /// <summary>The font DrawHTMLTextBox uses for plain text (FontSet "Default" is the only set kept).</summary>
        public int SetHTMLNormalFont(string FontSet, int FontID)
        {
            // FontSet is not read, so setting a font for any set name replaces the one font kept
            // for every set.
            var d = Doc;
            if (FontID != 0 && !d.Fonts.Any(f => f.Id == FontID))
            {
                return 0;
            }
            d.HtmlFont = FontID;
            return 1;
        }

        /// <summary>
        /// Draws simple HTML (b/strong, i/em, u, br, p, div, font color/size; entities) into a box, wrapping words and
        /// stopping at the box's bottom. Text size and colour start from the current text settings.
        /// </summary>
        public int DrawHTMLTextBox(double Left, double Top, double Width, double Height, string HTMLText)
        {
            var d = Doc;
            var page = d.CurrentPage;
            var box = QDocument.ToGfx(page, d.BoxToPdf(page, Left, Top, Width, Height));
            var baseFont = CurrentFont(d, d.HtmlFont);
            var runs = ParseHtml(HTMLText ?? "", d.TextSize, d.TextColor);
            bool rtl = Bidi.IsRtl(string.Concat(runs.Select(r => r.Text)));
            Draw(d, g =>
            {
                double x = box.X, lineTop = box.Y, lineHeight = 0;
                var line = new List<Tuple<string, XFont, XColor, bool, double>>();
                Action<bool> flushLine = newLine =>
                {
                    double height = line.Count == 0 ? d.TextSize * 1.2 : line.Max(r => r.Item5 * 1.2);
                    if (lineTop + height <= box.Bottom + 0.01)
                    {
                        // Right-to-left text is laid out from the right edge, each word in visual order.
                        double cx = rtl ? box.Right : box.X, baseline = lineTop + height / 1.2;
                        foreach (var r in line)
                        {
                            var shown = rtl ? Bidi.Visual(r.Item1.Trim()) + (r.Item1.EndsWith(" ") ? " " : "") : r.Item1;
                            double w = g.MeasureString(shown, r.Item2).Width;
                            double wx = rtl ? cx - w : cx;
                            g.DrawString(shown, r.Item2, new XSolidBrush(r.Item3), wx, baseline, XStringFormats.BaseLineLeft);
                            if (r.Item4)
                            {
                                DrawTextLines(g, 1, r.Item3, r.Item5, wx, baseline, w);
                            }
                            cx = rtl ? cx - w : cx + w;
                        }
                    }
                    lineTop += height;
                    line.Clear();
                    x = box.X;
                };
                foreach (var run in runs)
                {
                    if (run.Text == "\n")
                    {
                        flushLine(true);
                        continue;
                    }
                    var font = MakeFont(baseFont, run.Size, run.Bold, run.Italic);
                    foreach (var word in Regex.Split(run.Text, @"(?<=\s)"))
                    {
                        if (word.Length == 0)
                        {
                            continue;
                        }
                        double w = g.MeasureString(word, font).Width;
                        if (x + w > box.Right + 0.01 && x > box.X && word.Trim().Length > 0)
                        {
                            flushLine(true);
                        }
                        if (x == box.X && word.Trim().Length == 0)
                        {
                            continue;
                        }
                        line.Add(Tuple.Create(word, font, run.Color, run.Underline, run.Size));
                        x += w;
                    }
                }
                if (line.Count > 0)
                {
                    flushLine(false);
                }
            });
            return 1;
        }

        private sealed class HtmlRun
        {
            public string Text;
            public bool Bold;
            public bool Italic;
            public bool Underline;
            public double Size;
            public XColor Color;
        }

        private static List<HtmlRun> ParseHtml(string html, double size, XColor color)
        {
            var runs = new List<HtmlRun>();
            int bold = 0, italic = 0, underline = 0;
            var sizes = new Stack<double>();
            var colors = new Stack<XColor>();
            sizes.Push(size);
            colors.Push(color);
            foreach (Match m in Regex.Matches(html.Replace("\r", "").Replace("\n", " "), @"<(?<close>/)?(?<tag>[a-zA-Z0-9]+)(?<attrs>[^>]*)>|(?<text>[^<]+)"))
            {
                if (m.Groups["text"].Success)
                {
                    runs.Add(new HtmlRun
                    {
                        Text = WebUtility.HtmlDecode(m.Groups["text"].Value).Replace('\u00A0', ' '),
                        Bold = bold > 0,
                        Italic = italic > 0,
                        Underline = underline > 0,
                        Size = sizes.Peek(),
                        Color = colors.Peek(),
                    });
                    continue;
                }
                var tag = m.Groups["tag"].Value.ToLowerInvariant();
                bool close = m.Groups["close"].Success;
                int delta = close ? -1 : 1;
                switch (tag)
                {
                    case "b":
                    case "strong":
                        bold = Math.Max(0, bold + delta);
                        break;
                    case "i":
                    case "em":
                        italic = Math.Max(0, italic + delta);
                        break;
                    case "u":
                        underline = Math.Max(0, underline + delta);
                        break;
                    case "br":
                        runs.Add(new HtmlRun { Text = "\n" });
                        break;
                    case "p":
                    case "div":
                        if (runs.Count > 0 && runs[runs.Count - 1].Text != "\n")
                        {
                            runs.Add(new HtmlRun { Text = "\n" });
                        }
                        break;
                    case "font":
                        if (close)
                        {
                            if (sizes.Count > 1) sizes.Pop();
                            if (colors.Count > 1) colors.Pop();
                        }
                        else
                        {
                            var attrs = m.Groups["attrs"].Value;
                            var sizeMatch = Regex.Match(attrs, @"size\s*=\s*[""']?([0-9.]+)", RegexOptions.IgnoreCase);
                            var colorMatch = Regex.Match(attrs, @"color\s*=\s*[""']?#?([0-9a-fA-F]{6})", RegexOptions.IgnoreCase);
                            sizes.Push(sizeMatch.Success ? double.Parse(sizeMatch.Groups[1].Value, Inv) : sizes.Peek());
                            colors.Push(colorMatch.Success ? XColor.FromArgb(int.Parse("FF" + colorMatch.Groups[1].Value, NumberStyles.HexNumber, Inv)) : colors.Peek());
                        }
                        break;
                }
            }
            return runs;
        }
    }
}
