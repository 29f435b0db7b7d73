using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Lanrolin.Core
{
    /// <summary>
    /// Turns spooled print jobs into PDF. PS and PCL go through VeryPDFWrapper.exe or Ghostscript / GhostPCL
    /// (Settings.ConverterPS / ConverterPCL), TIFF frames become PDF pages, and text, CSV, XML and JSON jobs become
    /// one text page per record while their values go into the job data ("PageN_key", read by Job.GetJobData).
    /// </summary>
    public static class Converter
    {
        public enum PrintFormat
        {
            AutoSelect = 0,
            PDF,
            PS,
            PCL,
            TIFF,
            XML,
            CSV,
            TXT,
            JSON,
            raw
        }

        public enum PSConverter
        {
            VeryPDFCommandLine = 0,
            GhostScript = 1
        }

        public enum PCLConverter
        {
            VeryPDFCommandLine = 0,
            GhostScript = 1
        }

        private static bool IsMono => Type.GetType("Mono.Runtime") != null;

        private static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

        private static string ProgramFolder => Path.GetDirectoryName(Statics.SettingsPath);

        /// <summary>
        /// Converts a spooled job's OrgFile into its CnvFile (the control file's name with ".Cnv", a PDF) by the
        /// format set for its source printer (Settings.GetPrinterConvert; Collector jobs use ServicesCollectorFormat),
        /// adds the job data of the file and of a JSON file sent with the job (ctl.JsonFile, keys without page) to
        /// data (may be null), sets ctl.CnvFile and ctl.PagesCnv, and returns the format used (AutoSelect resolved).
        /// </summary>
        public static PrintFormat ConvertJob(JobControl ctl, Dictionary<string, string> data)
        {
            string printer = ctl.SourcePrinter;
            PrintFormat format = printer.StartsWith("Collector", StringComparison.OrdinalIgnoreCase) ? Settings.ServicesCollectorFormat : Settings.GetPrinterConvert(printer);
            if (format == PrintFormat.AutoSelect)
                format = Detect(ctl.OrgFile);
            string target = Path.ChangeExtension(ctl.Path, JobControl.ExtentionCnv);
            ConvertFormat(ctl.OrgFile, format, target, ctl, data, printer);
            if (data != null && format != PrintFormat.JSON && File.Exists(ctl.JsonFile))
                AddJson(File.ReadAllText(ctl.JsonFile, Settings.ConverterJsonEncoding), data);
            ctl.CnvFile = target;
            try
            {
                using (PdfDocument pdf = PdfReader.Open(target, PdfDocumentOpenMode.Import))
                    ctl.PagesCnv = pdf.PageCount;
            }
            catch (PdfReaderException e)
            {
                throw new LanrolinException("The converted job \"" + target + "\" is not a readable PDF: " + e.Message, e, LogFile.MessageType.PDF);
            }
            return format;
        }

        /// <summary>
        /// Writes source as the PDF target. AutoSelect detects the format from the file's first bytes. ctl (may be
        /// null) gets the steps in its log; data (may be null) gets the values of XML, CSV, TXT, JSON and raw jobs.
        /// </summary>
        public static void ConvertFormat(string source, PrintFormat format, string target, JobControl ctl, Dictionary<string, string> data, string printer)
        {
            if (!File.Exists(source))
                throw new LanrolinException("File to convert not found: \"" + source + "\".", LogFile.MessageType.Parameter);
            if (format == PrintFormat.AutoSelect)
                format = Detect(source);
            string how = format == PrintFormat.PS ? " with " + Settings.ConverterPS : format == PrintFormat.PCL ? " with " + Settings.ConverterPCL : "";
            ctl?.Log.LogMessage("Converting " + format + " job" + (string.IsNullOrEmpty(printer) ? "" : " from printer \"" + printer + "\"") + how + ".", LogFile.MessageType.ProccessStep);
            if (File.Exists(target) && !SameFile(source, target))
                File.Delete(target);

            switch (format)
            {
                case PrintFormat.PDF:
                    if (!SameFile(source, target))
                        File.Copy(source, target);
                    break;
                case PrintFormat.PS:
                    if (Settings.ConverterPS == PSConverter.GhostScript)
                        GhostScript(source, target);
                    else
                        VeryPDF("ps", source, target);
                    break;
                case PrintFormat.PCL:
                    if (Settings.ConverterPCL == PCLConverter.GhostScript)
                        GhostPCL(source, target);
                    else
                        VeryPDF("pcl", source, target);
                    break;
                case PrintFormat.TIFF:
                    TiffToPdf(source, target);
                    break;
                default:
                    List<Record> records = Records(source, format);
                    WriteTextPdf(records, target);
                    if (data != null)
                        for (int page = 1; page <= records.Count; page++)
                            foreach (var value in records[page - 1].Values)
                                data["Page" + page + "_" + value.Key] = value.Value;
                    break;
            }
        }

        /// <summary>
        /// The format of a job from its first bytes: PDF, PostScript (also a DOS EPS header), PCL (starts with an
        /// escape), TIFF; a PJL header's ENTER LANGUAGE decides, otherwise what follows it.
        /// </summary>
        public static PrintFormat Detect(string file)
        {
            byte[] head = new byte[4096];
            int count;
            using (FileStream stream = File.OpenRead(file))
                count = stream.Read(head, 0, head.Length);
            string text = new string(head.Take(count).Select(b => (char)b).ToArray());

            if (count >= 4 && head[0] == 0xC5 && head[1] == 0xD0 && head[2] == 0xD3 && head[3] == 0xC6)
                return PrintFormat.PS;
            if (text.StartsWith("II*\0") || text.StartsWith("MM\0*"))
                return PrintFormat.TIFF;
            int start = 0;
            if (text.StartsWith("\x1B%-12345X"))
            {
                Match language = Regex.Match(text, @"@PJL\s+ENTER\s+LANGUAGE\s*=\s*(\w+)", RegexOptions.IgnoreCase);
                if (language.Success)
                {
                    string name = language.Groups[1].Value.ToUpperInvariant();
                    if (name == "POSTSCRIPT")
                        return PrintFormat.PS;
                    if (name == "PDF")
                        return PrintFormat.PDF;
                    if (name.StartsWith("PCL"))
                        return PrintFormat.PCL;
                }
                start = 9;
                while (text.IndexOf("@PJL", start, StringComparison.Ordinal) == start && text.IndexOf('\n', start) > 0)
                    start = text.IndexOf('\n', start) + 1;
            }
            string rest = text.Substring(start).TrimStart(' ', '\t', '\r', '\n', '\f');
            if (rest.StartsWith("%PDF") || (start == 0 && text.IndexOf("%PDF-", 0, Math.Min(count, 1024), StringComparison.Ordinal) >= 0))
                return PrintFormat.PDF;
            if (rest.StartsWith("%!"))
                return PrintFormat.PS;
            if (rest.StartsWith("\x1B"))
                return PrintFormat.PCL;
            throw new LanrolinException("Unknown job format: \"" + file + "\" is neither PDF, PostScript, PCL nor TIFF.", LogFile.MessageType.PDF);
        }

        #region PS and PCL

        /// <summary>
        /// Runs VeryPDFWrapper.exe (beside the programs; under Mono through mono) with the mode and the SDK command
        /// line ["input" "output"]; its exit code is the SDK's result, 0 for success.
        /// </summary>
        private static void VeryPDF(string mode, string source, string target)
        {
            string exe = Path.Combine(ProgramFolder, "VeryPDFWrapper.exe");
            if (!File.Exists(exe))
                throw new LanrolinException("VeryPDFWrapper.exe not found beside the programs (\"" + exe + "\").", LogFile.MessageType.System);
            string arguments = mode + " " + Quote("\"" + source + "\" \"" + target + "\"");
            string output;
            int exitCode = IsMono ? Run("mono", Quote(exe) + " " + arguments, out output) : Run(exe, arguments, out output);
            if (exitCode != 0 || !File.Exists(target))
            {
                string[] reasons = { "", "bad command line", "input file not readable", "conversion failed", "output file not writable" };
                throw new LanrolinException("VeryPDF " + mode.ToUpperInvariant() + " conversion failed (exit code " + exitCode +
                    (exitCode > 0 && exitCode < reasons.Length ? ": " + reasons[exitCode] : "") + ").", LogFile.MessageType.PDF);
            }
        }

        /// <summary>
        /// Ghostscript from Settings.ConverterGSDirectory (gswin64c/gswin32c/gs there or in its bin folder; the PATH
        /// when the setting is empty) with the pdfwrite device.
        /// </summary>
        private static void GhostScript(string source, string target)
        {
            string folder = Settings.ConverterGSDirectory;
            string gs = FindProgram(folder, "gswin64c.exe", "gswin32c.exe", "gs");
            if (gs == null)
                throw new LanrolinException("Ghostscript not found " + Where(folder) + ".", LogFile.MessageType.System);
            RunPdfWrite(gs, "Ghostscript", "-q -dSAFER -dBATCH -dNOPAUSE -sDEVICE=pdfwrite " + Quote("-sOutputFile=" + target.Replace("%", "%%")) + " -f " + Quote(source), target);
        }

        /// <summary>
        /// GhostPCL (gpcl6) from Settings.ConverterGhostPCLDirectory, after the PCL replacements and headers of
        /// Settings (PCLStringReplace, PCLInsertJobHeader/PCLJobHeaderFile, PCLInsertPageHeader/PCLPageHeader).
        /// </summary>
        private static void GhostPCL(string source, string target)
        {
            string folder = Settings.ConverterGhostPCLDirectory;
            string gpcl = FindProgram(folder, "gpcl6win64.exe", "gpcl6win32.exe", "gpcl6");
            if (gpcl == null)
                throw new LanrolinException("The GhostScript PCL converter needs GhostPCL (gpcl6), which was not found " + Where(folder) +
                    ". GhostPCL is not part of Debian: set the GhostPCL folder or choose the VeryPDF PCL converter.", LogFile.MessageType.System);
            string prepared = target + ".pcl";
            File.WriteAllBytes(prepared, PreparePCL(File.ReadAllBytes(source)));
            try
            {
                RunPdfWrite(gpcl, "GhostPCL", "-dSAFER -dBATCH -dNOPAUSE -sDEVICE=pdfwrite " + Quote("-sOutputFile=" + target.Replace("%", "%%")) + " " + Quote(prepared), target);
            }
            finally
            {
                File.Delete(prepared);
            }
        }

        /// <summary>
        /// Applies the hex replacements, then puts the page header at the top of every page (the start and after each
        /// form feed that is not the last byte) and the job header file before everything.
        /// </summary>
        private static byte[] PreparePCL(byte[] pcl)
        {
            foreach ((string from, string to) in Settings.PCLStringReplace)
                pcl = HexReplace(pcl, from, to);
            var result = new List<byte>(pcl.Length);
            if (Settings.PCLInsertJobHeader && File.Exists(Settings.PCLJobHeaderFile))
                result.AddRange(File.ReadAllBytes(Settings.PCLJobHeaderFile));
            byte[] pageHeader = Settings.PCLInsertPageHeader ? Settings.PCLPageHeader : new byte[0];
            result.AddRange(pageHeader);
            for (int i = 0; i < pcl.Length; i++)
            {
                result.Add(pcl[i]);
                if (pcl[i] == 0x0C && i + 1 < pcl.Length)
                    result.AddRange(pageHeader);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Replaces every match of the hex pattern from by to. In from, "??" matches any byte and "?n" (n a digit)
        /// matches any byte and keeps it as n; in to, "?n" writes the byte kept as n and "??" the bytes matched by
        /// from's "??" in their order.
        /// </summary>
        private static byte[] HexReplace(byte[] data, string from, string to)
        {
            // A token is a byte value (0-255), -1 for "??" or -2-n for "?n".
            Func<string, int[]> parse = hex => Enumerable.Range(0, hex.Length / 2).Select(i => hex.Substring(i * 2, 2))
                .Select(t => t == "??" ? -1 : t[0] == '?' ? -2 - (t[1] - '0') : Convert.ToInt32(t, 16)).ToArray();
            int[] pattern = parse(from ?? "");
            int[] replacement = parse(to ?? "");
            if (pattern.Length == 0)
                return data;
            var result = new List<byte>(data.Length);
            var kept = new int[10];
            var wild = new List<byte>();
            int pos = 0;
            while (pos < data.Length)
            {
                wild.Clear();
                int k = 0;
                for (; k < pattern.Length && pos + k < data.Length; k++)
                {
                    byte b = data[pos + k];
                    if (pattern[k] == -1)
                        wild.Add(b);
                    else if (pattern[k] <= -2)
                        kept[-2 - pattern[k]] = b;
                    else if (pattern[k] != b)
                        break;
                }
                if (k < pattern.Length)
                {
                    result.Add(data[pos++]);
                    continue;
                }
                int w = 0;
                foreach (int t in replacement)
                    result.Add((byte)(t >= 0 ? t : t == -1 ? (w < wild.Count ? wild[w++] : 0) : kept[-2 - t]));
                pos += pattern.Length;
            }
            return result.ToArray();
        }

        private static void RunPdfWrite(string program, string name, string arguments, string target)
        {
            string output;
            int exitCode = Run(program, arguments, out output);
            if (exitCode != 0 || !File.Exists(target) || new FileInfo(target).Length == 0)
                throw new LanrolinException(name + " conversion failed (exit code " + exitCode + ")" + (output == "" ? "." : ": " + output), LogFile.MessageType.PDF);
        }

        private static string Where(string folder)
        {
            return string.IsNullOrEmpty(folder) ? "on the PATH" : "in \"" + folder + "\"";
        }

        /// <summary>
        /// The first of names in folder or its bin subfolder, or on the PATH when folder is empty; null if none.
        /// </summary>
        private static string FindProgram(string folder, params string[] names)
        {
            IEnumerable<string> folders = string.IsNullOrEmpty(folder)
                ? (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator).Where(p => p != "")
                : new[] { folder, Path.Combine(folder, "bin") };
            foreach (string dir in folders)
                foreach (string name in names)
                    if (File.Exists(Path.Combine(dir, name)))
                        return Path.Combine(dir, name);
            return null;
        }

        private static string Quote(string argument)
        {
            return "\"" + argument.Replace("\"", "\\\"") + "\"";
        }

        private static int Run(string program, string arguments, out string output)
        {
            var info = new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = ProgramFolder
            };
            try
            {
                using (Process process = Process.Start(info))
                {
                    var error = process.StandardError.ReadToEndAsync();
                    string standard = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    output = (standard + error.Result).Trim();
                    return process.ExitCode;
                }
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                throw new LanrolinException("Cannot start \"" + program + "\": " + e.Message, e, LogFile.MessageType.System);
            }
        }

        private static bool SameFile(string a, string b)
        {
            return string.Equals(Path.GetFullPath(a), Path.GetFullPath(b), IsWindows ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        #endregion

        #region TIFF

        /// <summary>
        /// One PDF page per TIFF frame, sized by the frame's resolution (72 dpi when it has none).
        /// </summary>
        private static void TiffToPdf(string source, string target)
        {
            var streams = new List<MemoryStream>();
            try
            {
                using (var document = new PdfDocument())
                using (Image tiff = Image.FromFile(source))
                {
                    int frames = tiff.GetFrameCount(FrameDimension.Page);
                    for (int frame = 0; frame < frames; frame++)
                    {
                        tiff.SelectActiveFrame(FrameDimension.Page, frame);
                        var png = new MemoryStream();
                        streams.Add(png);
                        tiff.Save(png, ImageFormat.Png);
                        png.Position = 0;
                        double width = tiff.Width * 72.0 / (tiff.HorizontalResolution > 1 ? tiff.HorizontalResolution : 72);
                        double height = tiff.Height * 72.0 / (tiff.VerticalResolution > 1 ? tiff.VerticalResolution : 72);
                        PdfPage page = document.AddPage();
                        page.Width = XUnit.FromPoint(width);
                        page.Height = XUnit.FromPoint(height);
                        using (XGraphics graphics = XGraphics.FromPdfPage(page))
                            graphics.DrawImage(XImage.FromStream(png), 0, 0, width, height);
                    }
                    document.Save(target);
                }
            }
            catch (LanrolinException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new LanrolinException("Can't convert TIFF file \"" + source + "\": " + e.Message, e, LogFile.MessageType.PDF);
            }
            finally
            {
                streams.ForEach(s => s.Dispose());
            }
        }

        #endregion

        #region Text, CSV, XML, JSON and raw

        /// <summary>
        /// One page of a text job: the lines it shows and the values it gives the job data.
        /// </summary>
        private class Record
        {
            public readonly List<string> Lines = new List<string>();
            public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        }

        private static List<Record> Records(string source, PrintFormat format)
        {
            var records = new List<Record>();
            switch (format)
            {
                case PrintFormat.TXT:
                {
                    // Pages end at the separator (hex, form feed by default) and after ConverterTXTLines lines.
                    Encoding encoding = Settings.ConverterTXTEncoding;
                    string text = File.ReadAllText(source, encoding);
                    string separator = Extentions.HexToString(encoding, Settings.ConverterTXTSeparator ?? "");
                    List<string> pages = separator == "" ? new List<string> { text } : text.Split(new[] { separator }, StringSplitOptions.None).ToList();
                    if (pages.Count > 1 && pages.Last().Trim() == "")
                        pages.RemoveAt(pages.Count - 1);
                    foreach (string page in pages)
                        records.AddRange(LinePages(SplitLines(page), Settings.ConverterTXTLines));
                    break;
                }
                case PrintFormat.raw:
                    // As the reprint of raw printers counts pages: ConverterCSVLines lines each.
                    records.AddRange(LinePages(SplitLines(File.ReadAllText(source, Encoding.Default)), Settings.ConverterCSVLines));
                    break;
                case PrintFormat.CSV:
                {
                    // After ConverterCSVSkip lines, ConverterCSVLines lines a page; the page's first line gives CSV1..CSVn.
                    List<string> lines = SplitLines(File.ReadAllText(source, Encoding.Default)).Skip(Math.Max(0, Settings.ConverterCSVSkip)).ToList();
                    char separator = string.IsNullOrEmpty(Settings.ConverterCSVChar) ? ',' : Settings.ConverterCSVChar[0];
                    int perPage = Math.Max(1, Settings.ConverterCSVLines);
                    for (int i = 0; i < lines.Count; i += perPage)
                    {
                        var record = new Record();
                        record.Lines.AddRange(lines.Skip(i).Take(perPage));
                        List<string> fields = CsvFields(lines[i], separator);
                        for (int f = 0; f < fields.Count; f++)
                            record.Values["CSV" + (f + 1)] = fields[f];
                        records.Add(record);
                    }
                    break;
                }
                case PrintFormat.XML:
                {
                    // Each element named ConverterXMLMember is a page (the whole document when it is empty);
                    // its elements without child elements give the values by name.
                    string encodingName = Settings.ConverterXMLEncoding;
                    XDocument xml = string.IsNullOrEmpty(encodingName) || encodingName.Equals("Auto", StringComparison.OrdinalIgnoreCase)
                        ? XDocument.Load(source)
                        : XDocument.Parse(File.ReadAllText(source, Encoding.GetEncoding(encodingName)));
                    string member = Settings.ConverterXMLMember;
                    IEnumerable<XElement> elements = string.IsNullOrEmpty(member) ? new[] { xml.Root } : xml.Descendants().Where(e => e.Name.LocalName == member);
                    foreach (XElement element in elements)
                    {
                        var record = new Record();
                        foreach (XElement leaf in element.DescendantsAndSelf().Where(e => !e.HasElements))
                            if (!record.Values.ContainsKey(leaf.Name.LocalName))
                            {
                                record.Values[leaf.Name.LocalName] = leaf.Value;
                                record.Lines.Add(leaf.Name.LocalName + ": " + leaf.Value);
                            }
                        records.Add(record);
                    }
                    break;
                }
                case PrintFormat.JSON:
                {
                    // An array is one page per item, anything else one page.
                    JToken json = JToken.Parse(File.ReadAllText(source, Settings.ConverterJsonEncoding));
                    foreach (JToken item in json is JArray ? json.Children().ToList() : new List<JToken> { json })
                    {
                        var record = new Record();
                        foreach (var value in JsonValues(item))
                        {
                            record.Values[value.Key] = value.Value;
                            record.Lines.Add(value.Key + ": " + value.Value);
                        }
                        records.Add(record);
                    }
                    break;
                }
                default:
                    throw new LanrolinException("Conversion from " + format + " is not supported.", LogFile.MessageType.PDF);
            }
            return records;
        }

        /// <summary>
        /// Job data from a JSON file sent with a job: an object gives keys without page, an array one page per item.
        /// </summary>
        private static void AddJson(string text, Dictionary<string, string> data)
        {
            JToken json = JToken.Parse(text);
            if (json is JArray)
            {
                int page = 0;
                foreach (JToken item in json.Children())
                {
                    page++;
                    foreach (var value in JsonValues(item))
                        data["Page" + page + "_" + value.Key] = value.Value;
                }
            }
            else
                foreach (var value in JsonValues(json))
                    data[value.Key] = value.Value;
        }

        /// <summary>
        /// The plain values under a JSON token, keyed by their path below it ("name", "address.city", "lines[0]").
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> JsonValues(JToken token)
        {
            int prefix = token.Path.Length;
            foreach (JValue value in (token is JContainer container ? container.DescendantsAndSelf() : new[] { token }).OfType<JValue>())
            {
                string key = value.Path.Substring(Math.Min(prefix, value.Path.Length)).TrimStart('.');
                yield return new KeyValuePair<string, string>(key == "" ? "Value" : key, value.Type == JTokenType.Date
                    ? ((DateTime)value.Value).ToString("o") : Convert.ToString(value.Value, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        private static List<string> SplitLines(string text)
        {
            List<string> lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n').ToList();
            if (lines.Count > 1 && lines.Last() == "")
                lines.RemoveAt(lines.Count - 1);
            return lines;
        }

        /// <summary>
        /// Pages of at most perPage lines (no limit when 0 or less), each line giving the value "LineN".
        /// </summary>
        private static IEnumerable<Record> LinePages(List<string> lines, int perPage)
        {
            if (perPage <= 0)
                perPage = Math.Max(1, lines.Count);
            for (int i = 0; i == 0 || i < lines.Count; i += perPage)
            {
                var record = new Record();
                record.Lines.AddRange(lines.Skip(i).Take(perPage));
                for (int n = 0; n < record.Lines.Count; n++)
                    record.Values["Line" + (n + 1)] = record.Lines[n];
                yield return record;
            }
        }

        /// <summary>
        /// The fields of one CSV line; double quotes enclose a field, and two of them inside stand for one.
        /// </summary>
        private static List<string> CsvFields(string line, char separator)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (c == '"')
                    quoted = !quoted;
                else if (c == separator && !quoted)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                    field.Append(c);
            }
            fields.Add(field.ToString());
            return fields;
        }

        /// <summary>
        /// A4 pages in Courier (a PDF base font, WinAnsi encoding), one per record, the lines fitted to the page
        /// height (at most 10 pt). No record gives one empty page.
        /// </summary>
        private static void WriteTextPdf(List<Record> records, string target)
        {
            const double width = 595, height = 842, margin = 36;
            Encoding winAnsi = Encoding.GetEncoding(1252, EncoderFallback.ReplacementFallback, DecoderFallback.ReplacementFallback);
            using (var document = new PdfDocument())
            {
                var font = new PdfDictionary(document);
                font.Elements.SetName("/Type", "/Font");
                font.Elements.SetName("/Subtype", "/Type1");
                font.Elements.SetName("/BaseFont", "/Courier");
                font.Elements.SetName("/Encoding", "/WinAnsiEncoding");
                document.Internals.AddObject(font);

                foreach (Record record in records.Count == 0 ? new List<Record> { new Record() } : records)
                {
                    PdfPage page = document.AddPage();
                    page.Width = XUnit.FromPoint(width);
                    page.Height = XUnit.FromPoint(height);
                    var fonts = new PdfDictionary(document);
                    fonts.Elements["/F1"] = font.Reference;
                    var resources = new PdfDictionary(document);
                    resources.Elements["/Font"] = fonts;
                    page.Elements["/Resources"] = resources;

                    double leading = Math.Min(12, (height - 2 * margin) / Math.Max(1, record.Lines.Count));
                    var content = new StringBuilder();
                    content.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "BT /F1 {0:0.##} Tf {1:0.##} TL {2} {3:0.##} Td\n", leading * 10 / 12, leading, margin, height - margin - leading);
                    foreach (string line in record.Lines)
                    {
                        content.Append('(');
                        foreach (byte b in winAnsi.GetBytes(line.Replace("\t", "    ")))
                            content.Append(b == '(' || b == ')' || b == '\\' ? "\\" + (char)b : b < 32 || b > 126 ? "\\" + Convert.ToString(b, 8).PadLeft(3, '0') : ((char)b).ToString());
                        content.Append(") Tj T*\n");
                    }
                    content.Append("ET\n");
                    page.Contents.AppendContent().CreateStream(Encoding.ASCII.GetBytes(content.ToString()));
                }
                document.Save(target);
            }
        }

        #endregion
    }
}
