// Stands in for one loaded document of the native Quick PDF Library: the PDF itself (held by PDFsharp) plus the
// per-document state the library keeps (selected page, origin, fonts, images, text/line/fill settings, content stream).
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace QuickPDFDLL
{
    internal sealed class QFont
    {
        public int Id;
        public string Name;        // what FontName() returns (a document font: its base font name without subset tag)
        public string Family;      // the family PDFsharp draws it with
        public bool Bold;
        public bool Italic;
        public int FormFont;       // index in the form font list once AddFormFont was called (0 = not yet)
    }

    internal sealed class QImage
    {
        public int Id;
        public byte[] Data;
        public XImage Image;        // netstandard2.0: drawn by PDFsharp
        public byte[] Rgb;          // .NET Framework: zlib-compressed RGB samples
        public byte[] Alpha;        // .NET Framework: zlib-compressed alpha samples, null when opaque
        public int PixelWidth;
        public int PixelHeight;
        public double DpiX = 72;
        public double DpiY = 72;
    }

    /// <summary>Creates and opens PDFsharp documents with the write options this runtime needs.</summary>
    internal static class Pdfs
    {
        public static PdfDocument New()
        {
            return Prepare(new PdfDocument());
        }

        public static PdfDocument Open(Stream stream, PdfDocumentOpenMode mode)
        {
            return Prepare(PdfReader.Open(stream, mode));
        }

        public static PdfDocument Open(Stream stream, string password, PdfDocumentOpenMode mode)
        {
            return Prepare(PdfReader.Open(stream, password, mode));
        }

        /// <summary>
        /// PDFsharp 6.2.4 takes its compressed bytes after DeflateStream.Flush: under Mono that leaves the streams empty,
        /// elsewhere it leaves out the zlib checksum. New streams are therefore written uncompressed (images on
        /// .NET Framework are compressed here, see AddImage); streams read from a file keep their encoding.
        /// </summary>
        private static PdfDocument Prepare(PdfDocument pdf)
        {
            pdf.Options.NoCompression = true;
            pdf.Options.CompressContentStreams = false;
            return pdf;
        }
    }

    internal sealed class QDocument
    {
        private byte[] bytes;
        private bool dirty = true;
        private UglyToad.PdfPig.PdfDocument pig;

        public QDocument(int id, PdfDocument pdf)
        {
            Id = id;
            Pdf = pdf;
        }

        public int Id { get; }
        public PdfDocument Pdf { get; private set; }
        public int Page = 1;
        public string Password = "";        // the password the saved bytes are opened again with once Encrypt was called
        public byte[] EncryptedSource;      // the encrypted file the document was loaded from, until Encrypt
        public string SourcePassword = "";  // the password that opened EncryptedSource
        public int Origin;
        public int Stream;                  // selected content stream (1-based), 0 = the last one
        public readonly List<QFont> Fonts = new List<QFont>();
        public int SelectedFont;
        public double TextSize = 12;
        public int TextAlign;
        public XColor TextColor = XColors.Black;
        public int Underline;
        public XColor LineColor = XColors.Black;
        public double LineWidth = 1;
        public double DashOn;
        public double DashOff;
        public int LineCap;
        public int LineJoin;
        public XColor FillColor = XColors.Black;
        public readonly Dictionary<int, QImage> Images = new Dictionary<int, QImage>();
        public int SelectedImage;
        public int HtmlFont;
        public readonly Dictionary<string, string> PageText = new Dictionary<string, string>();

        public PdfPage CurrentPage
        {
            get
            {
                if (Page < 1 || Page > Pdf.PageCount)
                {
                    Page = Math.Max(1, Math.Min(Page, Pdf.PageCount));
                }
                return Pdf.Pages[Page - 1];
            }
        }

        /// <summary>Marks the document changed: the next snapshot saves it again, cached text is dropped.</summary>
        public void Touch()
        {
            dirty = true;
            PageText.Clear();
            if (pig != null)
            {
                pig.Dispose();
                pig = null;
            }
        }

        /// <summary>
        /// The document as PDF bytes. PDFsharp can save a document only once, so the document is opened again
        /// from the saved bytes; page and field objects fetched before this call are stale afterwards.
        /// </summary>
        public byte[] GetBytes()
        {
            if (dirty || bytes == null)
            {
                using (var ms = new MemoryStream())
                {
                    Pdf.Save(ms, false);
                    bytes = ms.ToArray();
                }
                Pdf = Pdfs.Open(new MemoryStream(bytes), Password, PdfDocumentOpenMode.Modify);
                dirty = false;
            }
            return bytes;
        }

        /// <summary>The document as PdfPig sees it, for text with positions and for rendering.</summary>
        public UglyToad.PdfPig.PdfDocument Pig
        {
            get
            {
                var data = GetBytes();
                if (pig == null)
                {
                    pig = UglyToad.PdfPig.PdfDocument.Open(data);
                }
                return pig;
            }
        }

        public void Close()
        {
            if (pig != null)
            {
                pig.Dispose();
                pig = null;
            }
        }

        // Coordinates: the library measures in points on the unrotated page (its media box), from the corner SetOrigin chose:
        // 0 bottom-left (PDF's own), 1 top-left, 2 top-right, 3 bottom-right.

        public bool YDown => Origin == 1 || Origin == 2;

        public bool XLeft => Origin == 2 || Origin == 3;

        /// <summary>Library coordinates to PDF user space.</summary>
        public XPoint ToPdf(PdfPage page, double x, double y)
        {
            var mb = page.MediaBox;
            return new XPoint(XLeft ? mb.X2 - x : mb.X1 + x, YDown ? mb.Y2 - y : mb.Y1 + y);
        }

        /// <summary>PDF user space to library coordinates.</summary>
        public XPoint FromPdf(PdfPage page, double px, double py)
        {
            var mb = page.MediaBox;
            return new XPoint(XLeft ? mb.X2 - px : px - mb.X1, YDown ? mb.Y2 - py : py - mb.Y1);
        }

        /// <summary>A box given by its top-left corner (as the library names it) and size, as a PDF rectangle.</summary>
        public PdfRectangle BoxToPdf(PdfPage page, double left, double top, double width, double height)
        {
            var a = ToPdf(page, left, top);
            var b = ToPdf(page, left + width, YDown ? top + height : top - height);
            return new PdfRectangle(new XPoint(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y)), new XPoint(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y)));
        }

        /// <summary>PDF user space to the coordinates XGraphics uses on this page (y down from the media box height).</summary>
        public static XPoint ToGfx(PdfPage page, double px, double py)
        {
            return new XPoint(px, page.Height.Point - py);
        }

        public static XRect ToGfx(PdfPage page, PdfRectangle r)
        {
            return new XRect(r.X1, page.Height.Point - r.Y2, r.Width, r.Height);
        }
    }
}
