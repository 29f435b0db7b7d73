// Stands in for the page members of the native Quick PDF Library (QuickPDFDLL.PDFLibrary): page selection, size and
// rotation, inserting/deleting/moving/cloning pages, copying and extracting page ranges, captured pages and content streams.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace QuickPDFDLL
{
    public partial class PDFLibrary
    {
        /// <summary>
        /// Works on the selected document's pages, where the selected page is a 1-based number and
        /// the selected content stream is an index in which 0 stands for the last stream, so new
        /// drawing is appended in new streams. Most changes call Touch afterwards. Pages are copied
        /// by saving a document to bytes with GetBytes and reopening them for import, after which
        /// PruneFields drops form fields whose pages are gone. CapturePage stores a captured page
        /// as a one-page PDF under an ID that starts at 1 and rises by one, and DrawCapture later
        /// turns it into a form XObject placed on the selected page. Draw sends XGraphics output
        /// into the selected stream when one before the last is selected.
        /// </summary>
        private readonly Dictionary<int, byte[]> captures = new Dictionary<int, byte[]>();
        private int nextCaptureId;

        public int PageCount()
        {
            return Doc.Pdf.PageCount;
        }

        public int SelectPage(int PageNumber)
        {
            var d = Doc;
            if (PageNumber < 1 || PageNumber > d.Pdf.PageCount)
            {
                return 0;
            }
            d.Page = PageNumber;
            d.Stream = 0;
            return 1;
        }

        public int SelectedPage()
        {
            var d = Doc;
            var unused = d.CurrentPage;
            return d.Page;
        }

        public int PageRotation()
        {
            return ((Doc.CurrentPage.Rotate % 360) + 360) % 360;
        }

        /// <summary>Sets the page's rotation (a multiple of 90, clockwise as displayed).</summary>
        public int RotatePage(int PageRotation)
        {
            var d = Doc;
            d.CurrentPage.Rotate = (((PageRotation / 90) * 90 % 360) + 360) % 360;
            d.Touch();
            return 1;
        }

        public double PageWidth()
        {
            return Doc.CurrentPage.MediaBox.Width;
        }

        public double PageHeight()
        {
            return Doc.CurrentPage.MediaBox.Height;
        }

        public int SetPageSize(string PaperName)
        {
            var name = (PaperName ?? "").Replace(" ", "").Trim();
            if (!Enum.TryParse(name, true, out PdfSharp.PageSize size) || size == PdfSharp.PageSize.Undefined)
            {
                lastError = ErrorBadArgument;
                return 0;
            }
            var xs = PdfSharp.PageSizeConverter.ToSize(size);
            return SetPageDimensions(xs.Width, xs.Height);
        }

        public int SetPageDimensions(double NewPageWidth, double NewPageHeight)
        {
            if (NewPageWidth <= 0 || NewPageHeight <= 0)
            {
                lastError = ErrorBadArgument;
                return 0;
            }
            var d = Doc;
            var page = d.CurrentPage;
            page.MediaBox = new PdfRectangle(new XPoint(0, 0), new XPoint(NewPageWidth, NewPageHeight));
            page.Elements.Remove("/CropBox");
            page.Elements.Remove("/TrimBox");
            page.Elements.Remove("/BleedBox");
            page.Elements.Remove("/ArtBox");
            d.Touch();
            return 1;
        }

        /// <summary>
        /// Turns the page's rotation and media box offset into content, so the page looks the same with rotation 0
        /// and its lower-left corner at 0,0.
        /// </summary>
        public int NormalizePage(int NormalizeOptions)
        {
            var d = Doc;
            var page = d.CurrentPage;
            var mb = page.MediaBox;
            int rotation = ((page.Rotate % 360) + 360) % 360;
            double w = mb.Width, h = mb.Height;
            // Matrix from the old user space (offset removed) to the new one.
            double a = 1, b = 0, c = 0, e = 0, f = 0, dd = 1;
            switch (rotation)
            {
                case 90: a = 0; b = -1; c = 1; dd = 0; e = 0; f = w; break;
                case 180: a = -1; b = 0; c = 0; dd = -1; e = w; f = h; break;
                case 270: a = 0; b = 1; c = -1; dd = 0; e = h; f = 0; break;
            }
            if (rotation == 0 && mb.X1 == 0 && mb.Y1 == 0)
            {
                return 1;
            }
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            var prefix = string.Format(inv, "q {0} {1} {2} {3} {4} {5} cm 1 0 0 1 {6} {7} cm\n", a, b, c, dd, e, f, -mb.X1, -mb.Y1);
            Forms.SetStream(page.Contents.PrependContent(), System.Text.Encoding.ASCII.GetBytes(prefix));
            Forms.SetStream(page.Contents.AppendContent(), System.Text.Encoding.ASCII.GetBytes("\nQ\n"));
            Func<double, double, XPoint> map = (x, y) => new XPoint(a * (x - mb.X1) + c * (y - mb.Y1) + e, b * (x - mb.X1) + dd * (y - mb.Y1) + f);
            foreach (var annot in Forms.PageAnnots(page))
            {
                var rect = Forms.Box(annot, "/Rect");
                if (rect == null)
                {
                    continue;
                }
                var p1 = map(rect[0], rect[1]);
                var p2 = map(rect[2], rect[3]);
                annot.Elements["/Rect"] = new PdfRectangle(new XPoint(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y)), new XPoint(Math.Max(p1.X, p2.X), Math.Max(p1.Y, p2.Y)));
            }
            double nw = rotation % 180 == 0 ? w : h, nh = rotation % 180 == 0 ? h : w;
            page.MediaBox = new PdfRectangle(new XPoint(0, 0), new XPoint(nw, nh));
            page.Elements.Remove("/CropBox");
            page.Rotate = 0;
            d.Touch();
            return 1;
        }

        /// <summary>Inserts blank pages (the size of the selected page) so the first new page gets number StartPage.</summary>
        public int InsertPages(int StartPage, int PageCount)
        {
            var d = Doc;
            if (PageCount < 1)
            {
                return 0;
            }
            var size = d.CurrentPage.MediaBox;
            int index = Math.Max(0, Math.Min(StartPage - 1, d.Pdf.PageCount));
            for (int i = 0; i < PageCount; i++)
            {
                var page = d.Pdf.InsertPage(index + i);
                page.MediaBox = new PdfRectangle(new XPoint(0, 0), new XPoint(size.Width, size.Height));
            }
            d.Page = index + 1;
            d.Stream = 0;
            d.Touch();
            return 1;
        }

        /// <summary>Deletes PageCount pages from StartPage on; a document keeps at least one page.</summary>
        public int DeletePages(int StartPage, int PageCount)
        {
            var d = Doc;
            int count = d.Pdf.PageCount;
            if (StartPage < 1 || StartPage > count || PageCount < 1)
            {
                return 0;
            }
            int last = Math.Min(count, StartPage + PageCount - 1);
            if (StartPage == 1 && last == count)
            {
                return 0;
            }
            for (int i = last; i >= StartPage; i--)
            {
                d.Pdf.Pages.RemoveAt(i - 1);
            }
            Forms.PruneFields(d.Pdf);
            d.Page = Math.Min(d.Page, d.Pdf.PageCount);
            d.Stream = 0;
            d.Touch();
            return d.Pdf.PageCount;
        }

        /// <summary>Moves the selected page so that it becomes page NewPosition.</summary>
        public int MovePage(int NewPosition)
        {
            var d = Doc;
            int count = d.Pdf.PageCount;
            if (NewPosition < 1 || NewPosition > count)
            {
                return 0;
            }
            var unused = d.CurrentPage;
            if (NewPosition != d.Page)
            {
                d.Pdf.Pages.MovePage(d.Page - 1, NewPosition - 1);
                d.Page = NewPosition;
                d.Touch();
            }
            return 1;
        }

        /// <summary>Appends RepeatCount copies of pages StartPage..EndPage at the end of the document.</summary>
        public int ClonePages(int StartPage, int EndPage, int RepeatCount)
        {
            var d = Doc;
            int count = d.Pdf.PageCount;
            if (StartPage < 1 || EndPage < StartPage || EndPage > count || RepeatCount < 0)
            {
                return 0;
            }
            var pages = new List<int>();
            for (int r = 0; r < RepeatCount; r++)
            {
                for (int p = StartPage; p <= EndPage; p++)
                {
                    pages.Add(p);
                }
            }
            if (pages.Count > 0)
            {
                ImportPages(d, d.GetBytes(), pages);
            }
            return 1;
        }

        /// <summary>Appends pages of another loaded document (a range list such as "1,3-5") to the selected document.</summary>
        public int CopyPageRanges(int DocumentID, string RangeList)
        {
            var source = Find(DocumentID);
            if (source == null)
            {
                lastError = ErrorBadArgument;
                return 0;
            }
            var data = source.GetBytes();
            var pages = ParseRanges(RangeList, source.Pdf.PageCount, false);
            if (pages.Count == 0)
            {
                lastError = ErrorBadArgument;
                return 0;
            }
            ImportPages(Doc, data, pages);
            return 1;
        }

        /// <summary>
        /// Makes a new document of the listed pages (sorted, each once) of the selected document and selects it;
        /// returns its ID. Form fields on those pages go along.
        /// </summary>
        public int ExtractPageRanges(string RangeList)
        {
            var d = Doc;
            var pages = ParseRanges(RangeList, d.Pdf.PageCount, true);
            if (pages.Count == 0)
            {
                lastError = ErrorBadArgument;
                return 0;
            }
            var pdf = Pdfs.Open(new MemoryStream(d.GetBytes()), PdfDocumentOpenMode.Modify);
            var keep = new HashSet<int>(pages);
            for (int i = pdf.PageCount; i >= 1; i--)
            {
                if (!keep.Contains(i))
                {
                    pdf.Pages.RemoveAt(i - 1);
                }
            }
            Forms.PruneFields(pdf);
            selected = AddDocument(pdf);
            return selected.Id;
        }

        /// <summary>
        /// Page numbers of a range list: numbers and a-b ranges separated by commas; reversed ranges count, pages past the
        /// end are left out, other characters are ignored. With sortUnique the pages come sorted and each once.
        /// </summary>
        private static List<int> ParseRanges(string ranges, int pageCount, bool sortUnique)
        {
            var result = new List<int>();
            foreach (var part in (ranges ?? "").Split(','))
            {
                var clean = new string(part.Where(ch => char.IsDigit(ch) || ch == '-').ToArray()).Trim('-');
                if (clean.Length == 0)
                {
                    continue;
                }
                var ends = clean.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                if (!int.TryParse(ends[0], out int from))
                {
                    continue;
                }
                int to = from;
                if (ends.Length > 1 && !int.TryParse(ends[ends.Length - 1], out to))
                {
                    continue;
                }
                int step = to >= from ? 1 : -1;
                for (int p = from; ; p += step)
                {
                    if (p >= 1 && p <= pageCount)
                    {
                        result.Add(p);
                    }
                    if (p == to)
                    {
                        break;
                    }
                }
            }
            return sortUnique ? result.Distinct().OrderBy(p => p).ToList() : result;
        }

        /// <summary>Appends the given pages of a PDF (bytes) to a document, with their form fields.</summary>
        private static void ImportPages(QDocument target, byte[] sourceBytes, List<int> pages)
        {
            var source = Pdfs.Open(new MemoryStream(sourceBytes), PdfDocumentOpenMode.Import);
            var pdf = target.Pdf;
            foreach (var p in pages)
            {
                var added = pdf.AddPage(source.Pages[p - 1]);
                Forms.AdoptWidgets(pdf, added);
            }
            var sourceForm = source.Internals.Catalog.Elements.GetDictionary("/AcroForm");
            if (sourceForm != null && sourceForm.Elements.GetBoolean("/NeedAppearances"))
            {
                Forms.AcroForm(pdf).Elements.SetBoolean("/NeedAppearances", true);
            }
            Forms.PruneFields(pdf);
            target.Touch();
        }

        /// <summary>Takes a page out of the document and keeps it as a drawable object; returns the capture ID.</summary>
        public int CapturePage(int Page)
        {
            var d = Doc;
            int count = d.Pdf.PageCount;
            if (Page < 1 || Page > count || count < 2)
            {
                return 0;
            }
            var single = Pdfs.Open(new MemoryStream(d.GetBytes()), PdfDocumentOpenMode.Modify);
            for (int i = count; i >= 1; i--)
            {
                if (i != Page)
                {
                    single.Pages.RemoveAt(i - 1);
                }
            }
            single.Internals.Catalog.Elements.Remove("/AcroForm");
            single.Pages[0].Elements.Remove("/Annots");
            using (var ms = new MemoryStream())
            {
                single.Save(ms, false);
                captures[++nextCaptureId] = ms.ToArray();
            }
            d.Pdf.Pages.RemoveAt(Page - 1);
            Forms.PruneFields(d.Pdf);
            d.Page = Math.Min(d.Page, d.Pdf.PageCount);
            d.Touch();
            return nextCaptureId;
        }

        public int DrawCapturedPage(int CaptureID, double Left, double Top, double Width, double Height)
        {
            return DrawCapture(CaptureID, Left, Top, Width, Height, 0);
        }

        /// <summary>Draws a captured page into the box, turned by Angle degrees (counter-clockwise) about the box's centre.</summary>
        public int DrawRotatedCapturedPage(int CaptureID, double Left, double Bottom, double Width, double Height, double Angle)
        {
            return DrawCapture(CaptureID, Left, Bottom, Width, Height, Angle);
        }

        private int DrawCapture(int id, double left, double top, double width, double height, double angle)
        {
            if (!captures.TryGetValue(id, out var data))
            {
                return 0;
            }
            var d = Doc;
            var pdf = d.Pdf;
            // The captured page is imported as a page (streams copied as they are), turned into a form XObject, and removed again.
            var source = Pdfs.Open(new MemoryStream(data), PdfDocumentOpenMode.Import);
            var temp = pdf.AddPage(source.Pages[0]);
            var mb = temp.MediaBox;
            var form = Forms.NewObject(pdf);
            form.Elements.SetName("/Type", "/XObject");
            form.Elements.SetName("/Subtype", "/Form");
            form.Elements["/BBox"] = new PdfRectangle(new XPoint(mb.X1, mb.Y1), new XPoint(mb.X2, mb.Y2));
            if (temp.Elements.ContainsKey("/Resources"))
            {
                form.Elements["/Resources"] = temp.Elements["/Resources"];
            }
            var content = new MemoryStream();
            foreach (var item in temp.Contents.Elements.ToList())
            {
                var stream = Forms.Resolve(item)?.Stream;
                if (stream != null)
                {
                    var bytes = stream.UnfilteredValue;
                    content.Write(bytes, 0, bytes.Length);
                    content.WriteByte((byte)'\n');
                }
            }
            Forms.SetStream(form, content.ToArray());
            pdf.Pages.Remove(temp);
            var page = d.CurrentPage;
            var rect = d.BoxToPdf(page, left, top, width, height);
            Forms.PlaceXObject(pdf, page, form, new[] { rect.X1, rect.Y1, rect.X2, rect.Y2 }, new[] { mb.X1, mb.Y1, mb.X2, mb.Y2 }, angle, d.Stream);
            d.Touch();
            return 1;
        }

        public int CombineContentStreams()
        {
            var d = Doc;
            var page = d.CurrentPage;
            var contents = page.Contents;
            if (contents.Elements.Count > 1)
            {
                var all = new MemoryStream();
                foreach (var item in contents.Elements.ToList())
                {
                    var stream = Forms.Resolve(item)?.Stream;
                    if (stream != null)
                    {
                        var bytes = stream.UnfilteredValue;
                        all.Write(bytes, 0, bytes.Length);
                        all.WriteByte((byte)'\n');
                    }
                }
                contents.Elements.Clear();
                Forms.SetStream(contents.AppendContent(), all.ToArray());
                d.Touch();
            }
            d.Stream = 0;
            return 1;
        }

        /// <summary>Adds an empty content stream at the end of the page and selects it; returns its index.</summary>
        public int NewContentStream()
        {
            var d = Doc;
            var page = d.CurrentPage;
            Forms.SetStream(page.Contents.AppendContent(), new byte[0]);
            d.Touch();
            d.Stream = page.Contents.Elements.Count;
            return d.Stream;
        }

        public int ContentStreamCount()
        {
            return Doc.CurrentPage.Contents.Elements.Count;
        }

        public int SelectContentStream(int NewIndex)
        {
            var d = Doc;
            int count = d.CurrentPage.Contents.Elements.Count;
            if (NewIndex < 1 || NewIndex > count)
            {
                return 0;
            }
            d.Stream = NewIndex == count ? 0 : NewIndex;
            return 1;
        }

        public int MoveContentStream(int FromPosition, int ToPosition)
        {
            var d = Doc;
            var elements = d.CurrentPage.Contents.Elements;
            int count = elements.Count;
            if (FromPosition < 1 || FromPosition > count || ToPosition < 1 || ToPosition > count)
            {
                return 0;
            }
            var item = elements[FromPosition - 1];
            elements.RemoveAt(FromPosition - 1);
            elements.Insert(ToPosition - 1, item);
            d.Touch();
            return 1;
        }

        /// <summary>
        /// Draws on the selected page. What is drawn goes into new content streams at the end of the page, or, when an
        /// earlier content stream is selected (a background layer), at the end of that stream.
        /// </summary>
        private static void Draw(QDocument d, Action<XGraphics> draw)
        {
            var page = d.CurrentPage;
            d.Touch();
            int selectedStream = d.Stream;
            using (var g = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
            {
                draw(g);
            }
            var elements = page.Contents.Elements;
            if (selectedStream >= 1 && selectedStream < elements.Count)
            {
                // XGraphics appended one content stream; its content goes at the end of the selected one.
                var added = Forms.Resolve(elements[elements.Count - 1]).Stream.UnfilteredValue;
                elements.RemoveAt(elements.Count - 1);
                var target = Forms.Resolve(elements[selectedStream - 1]);
                Forms.SetStream(target, (target.Stream?.UnfilteredValue ?? new byte[0]).Concat(new[] { (byte)'\n' }).Concat(added).ToArray());
            }
        }
    }
}
