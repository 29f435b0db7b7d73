/*
 * Reads positioned text from the selected page of the shared Statics.QPDF document and filters it
 * by a rectangle. GetStrings parses the page's text records, either from QPDF or from a strings
 * file with page-prefixed lines, into rows sorted by y and then by x. GetText, GetLine and
 * GetEmail build their results from those rows. GetFont parses the same records to find a font id.
 * Unsig and FlattenAnnot load a file, change it, save it to a target and reselect the previous
 * document. The calls change QPDF's origin and selection, so they rely on the caller having
 * selected the intended document and page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Lanrolin.Core
{
    public class PDFHelper
    {
        public struct PageRange
        {
            public string FileName;
            public int PageFrom, PageTo;
            public bool Unsig, FlattenAnnot;

            public PageRange(string filename, int pagefrom, int pageto, bool unsig, bool flattenAnnot)
            {
                FileName = filename;
                PageFrom = pagefrom;
                PageTo = pageto;
                Unsig = unsig;
                FlattenAnnot = flattenAnnot;
            }
        }

        public static SortedList<double, SortedList<double, string>> GetStrings(
            double top, double left, double height, double width, string stringsFilePath = "")
        {
            // Pages rotated by 90 or 270 degrees get origin 0, and the x and y columns are swapped
            // below; for rotation 270, 270/90 = 3 and 3 % 2 = 1. Other rotations get origin 1.
            Statics.QPDF.SetOrigin(Statics.QPDF.PageRotation() / 90 % 2 == 1 ? 0 : 1);
            string pageTextData = "";
            // An existing strings file takes precedence; otherwise the text comes from
            // GetPageText(3).
            if (File.Exists(stringsFilePath))
            {
                pageTextData = ExtractPageTextFromStringsFile(stringsFilePath, Statics.QPDF.SelectedPage());
            }
            else
            {
                pageTextData = Statics.QPDF.GetPageText(3);
            }
            SortedList<double, SortedList<double, string>> output = new SortedList<double, SortedList<double, string>>();
            // Splitting on a quote followed by CRLF removes each record's closing quote. That
            // leaves the text field's opening quote unmatched, so the quote-aware comma split
            // finds almost no fields until the quote is added back below.
            foreach (string s in Regex.Split(pageTextData, "\"\r\n"))
            {
                // A record that fails to parse, or that has no field 11, is skipped by the empty
                // catch.
                try
                {
                    // A piece shorter than 5 characters, such as the empty remainder after the
                    // last record, ends the loop, and nothing after it is read.
                    if (s.Length < 5)
                        break;
                    string a = s;
                    if (Regex.Split(s, ",(?=(?:(?:[^\"]*\"){2})*[^\"]*$)").Count() < 11)
                    {
                        a = s + "\"";
                    }
                    // Field 3 is x and field 4 is y, swapped on rotated pages to match the origin
                    // set above. Invariant culture makes the dot the decimal point.
                    double x = double.Parse(Regex.Split(a, ",(?=(?:(?:[^\"]*\"){2})*[^\"]*$)")[Statics.QPDF.PageRotation() / 90 % 2 == 1 ? 4 : 3], CultureInfo.InvariantCulture),
                        y = double.Parse(Regex.Split(a, ",(?=(?:(?:[^\"]*\"){2})*[^\"]*$)")[Statics.QPDF.PageRotation() / 90 % 2 == 1 ? 3 : 4], CultureInfo.InvariantCulture);
                    // The text runs from field 11 to the end of the piece, so commas inside it are
                    // kept. Outer quotes are trimmed and backslash-quote becomes a plain quote.
                    string text = s.Substring(a.IndexOf(Regex.Split(a, ",(?=(?:(?:[^\"]*\"){2})*[^\"]*$)")[11])).Replace("\r", "").Trim(new char[] { '"' }).Replace("\\\"", "\"");
                    // An all-zero rectangle turns the filter off and keeps every record. Otherwise
                    // the point must lie inside the closed rectangle: top 100 with height 20 keeps
                    // y from 100 to 120.
                    double bottom = top + height, right = left + width;
                    if (((top == 0 && left == 0 && bottom == 0 && right == 0) ||
                        (x >= left && x <= right && y >= top && y <= bottom)))
                    {
                        // Rows are keyed by exact y, so blocks share a row only when their y
                        // values are identical.
                        if (!output.ContainsKey(y))
                            output.Add(y, new SortedList<double, string>());
                        // Blocks at the same position are nudged right by 1e-13, or by a small
                        // relative step where 1e-13 is too fine, so that none is lost to a
                        // duplicate key.
                        while (output[y].ContainsKey(x))
                        {
                            double nudged = x + 0.0000000000001;
                            // With x = 10000, adding 1e-13 is below double precision and leaves x
                            // unchanged, so the step becomes 10000 × 1e-15 = 1e-11.
                            x = nudged != x ? nudged : x + Math.Abs(x) * 0.000000000000001;
                        }
                        output[y].Add(x, text);
                    }
                }
                catch { }
            }
            // The origin is set to 1, not back to its value before the call.
            Statics.QPDF.SetOrigin(1);
            return output;
        }
        public static string GetText(double top, double left, double height, double width, string stringsFilePath = "")
        {
            SortedList<double, SortedList<double, string>> output = GetStrings(top, left, height, width, stringsFilePath);

            if (output.Count == 0)
                return string.Empty;
            // Returns the lowest-x block of the row with the lowest y key.
            return output.First().Value.First().Value;
        }
        public static string GetLine(double top, double left, double height, double width, bool breaklines = false, string seperator = " ", bool rtl = false, string stringsFilePath = "")
        {
            SortedList<double, SortedList<double, string>> output = GetStrings(top, left, height, width, stringsFilePath);
            if (output.Count == 0)
                return string.Empty;
            string result = string.Empty;
            foreach (KeyValuePair<double, SortedList<double, string>> line in output)
            {
                // Rows are separated by '\n' only when breaklines is set. Otherwise they run
                // together, and only the separator rule below may add a gap.
                if (breaklines && result != string.Empty)
                    result += '\n';
                string rtlLine = string.Empty;
                foreach (KeyValuePair<double, string> str in line.Value)
                {
                    if (rtl)
                    {
                        // In right-to-left mode each block is prepended, and a separator goes at
                        // the join unless a space is already there. Blocks "a" at x=1 and "b" at
                        // x=2 give "b a ", with a trailing separator.
                        if (!rtlLine.StartsWith(" ") && !str.Value.EndsWith(" "))
                            rtlLine = seperator + rtlLine;
                        rtlLine = str.Value + rtlLine;
                    }
                    else
                    {
                        // The separator is added before any block unless the result already ends
                        // with a space, so "a" and "b" on one row with a space separator give " a
                        // b".
                        if (!result.EndsWith(" ") && !str.Value.StartsWith(" "))
                            result += seperator;
                        result += str.Value;
                    }
                }
                // Empty in left-to-right mode; in right-to-left mode it appends the reversed row.
                result += rtlLine;
            }
            return result;
        }

        public static string GetEmail(
            double top, double left, double height, double width, string stringsFilePath = "")
        {
            // Both patterns are anchored at ^ and $, so the whole trimmed block must match: the
            // first takes one address of word characters, hyphens and dots, and the second a list
            // of them separated by whitespace, ';', ',' or '|'.
            string MatchEmailPattern = @"^(\w|" + Regex.Escape("-") + @")*(?:[" + Regex.Escape(".") + @"](\w|" + Regex.Escape("-") + @")*)*@(\w|" + Regex.Escape("-") + @")*(?:[" + Regex.Escape(".") + @"](\w|" + Regex.Escape("-") + @")*)+$",
                MatchMultipleEmailPattern = @"^((\w|" + Regex.Escape("-") + @")+(?:[" + Regex.Escape(".") + @"](\w|" + Regex.Escape("-") + @")*)*@(\w|" + Regex.Escape("-") + @")*(?:[" + Regex.Escape(".") + @"](\w|" + Regex.Escape("-") + @")*)+)(?:(\s*[\s|;|,]\s*)(\w|" + Regex.Escape("-") + @")*(?:[" + Regex.Escape(".") + @"](\w|" + Regex.Escape("-") + @")*)*@(\w|" + Regex.Escape("-") + @")*(?:[" + Regex.Escape(".") + @"](\w|" + Regex.Escape("-") + @")*)+)*$";
            Regex emailRegex = new Regex(MatchEmailPattern),
                multipleEmailRegex = new Regex(MatchMultipleEmailPattern);
            foreach (KeyValuePair<double, SortedList<double, string>> line in GetStrings(top, left, height, width, stringsFilePath))
            {
                foreach (KeyValuePair<double, string> str in line.Value)
                {
                    string s = str.Value.Trim(new char[] { ':' }).Trim();
                    // Characters with codes 1 to 14, which include tab, LF and CR, become '-'.
                    for (int i = 1; i < 15; i++)
                    {
                        s = s.Replace((char)i, '-');
                    }
                    // The list pattern is tried first, so a block holding several addresses is
                    // returned whole. The first matching block in row order wins.
                    if (multipleEmailRegex.Match(s).Success)
                        return multipleEmailRegex.Match(s).Value;
                    if (emailRegex.Match(s).Success)
                        return emailRegex.Match(s).Value;
                }
            }
            return string.Empty;
        }

        public static int GetFont(double top, double left, double height, double width)
        {
            // The font selected on entry is saved here and selected again before returning.
            int newFontId = Statics.QPDF.SelectedFont();
            Statics.QPDF.SetOrigin(Statics.QPDF.PageRotation() / 90 % 2 == 1 ? 0 : 1);
            string pdfStrings = Statics.QPDF.GetPageText(3), font = "";
            // Parses records the same way as GetStrings, but splits on plain CRLF, uses no strings
            // file and has no catch, so a record that fails to parse throws to the caller.
            foreach (string s in Regex.Split(pdfStrings, "\r\n"))
            {
                if (s.Length < 5)
                    break;
                string a = s;
                if (Regex.Split(s, ",(?=(?:(?:[^\"]*\"){2})*[^\"]*$)").Count() < 11)
                {
                    a = s + "\"";
                }
                double x = double.Parse(Regex.Split(a, ",(?=(?:(?:[^\"]*\"){2})*[^\"]*$)")[Statics.QPDF.PageRotation() / 90 % 2 == 1 ? 4 : 3], CultureInfo.InvariantCulture),
                    y = double.Parse(Regex.Split(a, ",(?=(?:(?:[^\"]*\"){2})*[^\"]*$)")[Statics.QPDF.PageRotation() / 90 % 2 == 1 ? 3 : 4], CultureInfo.InvariantCulture);
                double bottom = top + height, right = left + width;
                if (((top == 0 && left == 0 && bottom == 0 && right == 0) ||
                    (x >= left && x <= right && y >= top && y <= bottom)))
                {
                    // Field 0 without its quotes is the font name. Each later match overwrites it,
                    // so the last record inside the rectangle decides.
                    font = Regex.Split(a, ",(?=(?:(?:[^\"]*\"){2})*[^\"]*$)")[0].Replace("\"", "");
                }
            }
            Statics.QPDF.FindFonts();
            int fontId = 0;
            // Keeps the id of the last font whose name equals the one found; 0 is returned when
            // none matched.
            for (int j = 0; j <= Statics.QPDF.FontCount(); j++)
            {
                Statics.QPDF.SelectFont(Statics.QPDF.GetFontID(j));
                if (Statics.QPDF.FontName() == font)
                    fontId = Statics.QPDF.SelectedFont();
            }
            Statics.QPDF.SetOrigin(1);
            Statics.QPDF.SelectFont(newFontId);
            return fontId;
        }

        public static void Unsig(string source, string target)
        {

            // The document selected after loading is taken as the new one, so the earlier
            // selection is saved first and restored after the save.
            int oldDoc = Statics.QPDF.SelectedDocument();

            if (Statics.QPDF.LoadFromFile(source, "") == 0)
            {
                throw new LanrolinException("Failed to load document `" + source + "`. (ErrorCode: " + Statics.QPDF.LastErrorCode().ToString() + ")", LogFile.MessageType.QuickPDF);
            }
            int doc = Statics.QPDF.SelectedDocument();

            // Fields are walked from the last index down to 1, so a deletion never shifts an index
            // still to be visited. Fields of type 6 and invisible fields are removed.
            for (int i = Statics.QPDF.FormFieldCount(); i > 0; i--)
            {
                if (Statics.QPDF.GetFormFieldType(i) == 6 || Statics.QPDF.GetFormFieldVisible(i) == 0)
                {
                    Statics.QPDF.DeleteFormField(i);
                }
            }

            if (Statics.QPDF.SaveToFile(target) == 0)
            {
                throw new LanrolinException("Failed to save document `" + target + "`.", LogFile.MessageType.QuickPDF);
            }
            Statics.QPDF.RemoveDocument(doc);
            Statics.QPDF.SelectDocument(oldDoc);
        }

        public static void FlattenAnnot(string source, string target)
        {

            // Both the document and the page are saved, because the loop below changes the
            // selected page.
            int oldDoc = Statics.QPDF.SelectedDocument(),
                oldPage = Statics.QPDF.SelectedPage();
            if (Statics.QPDF.LoadFromFile(source, "") == 0)
            {
                throw new LanrolinException("Failed to load document `" + source + "`. (ErrorCode: " + Statics.QPDF.LastErrorCode().ToString() + ")", LogFile.MessageType.QuickPDF);
            }
            int doc = Statics.QPDF.SelectedDocument();

            // Pages and annotations are walked from the last index down, so any removal during
            // flattening leaves the indexes still to be visited unchanged.
            for (int i = Statics.QPDF.PageCount(); i >= 1; i--)
            {
                Statics.QPDF.SelectPage(i);
                for(int j = Statics.QPDF.AnnotationCount(); j >= 1; j--)
                {
                    Statics.QPDF.FlattenAnnot(j, 0);
                }
            }

            if (Statics.QPDF.SaveToFile(target) == 0)
            {
                throw new LanrolinException("Failed to save document `" + target + "`.", LogFile.MessageType.QuickPDF);
            }
            Statics.QPDF.RemoveDocument(doc);
            Statics.QPDF.SelectDocument(oldDoc);
            Statics.QPDF.SelectPage(oldPage);
        }

        /// <summary>
        /// Collects the lines that start with the page number and a comma, strips that prefix and
        /// keeps each CRLF, giving the record layout GetStrings parses. For page 2, "2,..." lines
        /// are kept and "12,..." lines are not, because the match is anchored at the start of a
        /// line. A final line with no CRLF is not collected.
        /// </summary>
        public static string ExtractPageTextFromStringsFile(string stringsFilePath, int page)
        {
            string pageDataStrings = "";
            if (File.Exists(stringsFilePath))
            {
                foreach (Match pageDataMatch in Regex.Matches(File.ReadAllText(stringsFilePath), "^" + page.ToString() + @",.*\r\n", RegexOptions.Multiline))
                {
                    pageDataStrings += Regex.Replace(pageDataMatch.Value, "^" + page.ToString() + ",", "");
                }
            }
            return pageDataStrings;
        }
    }
	}
