/*
 * Exposes a scripting object named "Page" that drives the shared PDF library instance Statics.QPDF
 * for the job's current page. It tracks the current page number, the drawing layer, a cache of
 * loaded image IDs and one MailData entry per page for the mail splitter. Drawing methods call
 * SelectLayer again before they draw, because other calls can leave a different content stream
 * selected. Text lookups go through PDFHelper, mostly with Ctl.PdfStringsFile. Form-field methods
 * return the library's field index minus the static acroIndex, so SetAcroIndex must run before
 * fields are added for those numbers to count from the new fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Lanrolin.Core
{
    /// <summary>
    /// ComVisible(true) makes this public class visible to COM clients as well as to .NET callers.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class WJOPage : LanrolinJobObject
    {
        public static string CurDocIgnore = "CurDocIgnore";

        /// <summary>
        /// Per-page settings for the mail splitter. The CurDoc* properties reach an instance by
        /// indexing the mailData list with Number - 1, so page 1 uses element 0.
        /// </summary>
        public class MailData
        {
            /// <summary>
            /// One entry that AddFileToEndOfCurDoc records for a file to append: the path, the
            /// optional page range and the two flags exactly as the caller passed them.
            /// </summary>
            public struct AddFileInfo
            {
                public string Name;
                public string Range;
                public bool Unsig;
                public bool FlattenAnnot;
            }
            public string Sender;
            public string ReplyTo;
            public string Address;
            public string CC;
            public string BCC;
            public string ID;
            public string Group;
            public string Subject;
            public string Body;
            /// <summary>
            /// Keyed by file path, so adding the same path again replaces the earlier entry and its
            /// range and flags.
            /// </summary>
            public Dictionary<string, AddFileInfo> Files;
            /// <summary>
            /// Maps an attachment's path to its display name. AddAttachmentsToCurDoc ignores a path
            /// that is already present, so the first name given for a path is kept.
            /// </summary>
            public Dictionary<string, string> Attachments;
            /// <summary>
            /// Integer mode set through CurDocAttach; it starts at 0 and is stored without range
            /// checks.
            /// </summary>
            public int AttachSeperatly;
            public bool Sign;
            public string UserPassword;
            public string MasterPassword;
            /// <summary>
            /// Holds the value EncodePermissions builds from eight 0/1 flags. It starts with all
            /// eight flags at 1, the same as SetCurDocSecurity's default arguments.
            /// </summary>
            public int Permissions;
            public string Subfolder;
            

            /// <summary>
            /// Every string starts empty rather than null. The ID and Address setters below keep
            /// that by mapping null to empty, but the other CurDoc* setters store null as given.
            /// </summary>
            public MailData()
            {
                Sender = "";
                ReplyTo = "";
                Address = "";
                ID = "";
                Group = "";
                Subject = "";
                Body = "";
                CC = "";
                BCC = "";
                Files = new Dictionary<string, AddFileInfo>();
                Attachments = new Dictionary<string, string>();
                AttachSeperatly = 0;
                Sign = true;
                UserPassword = "";
                MasterPassword = "";
                // All eight permission flags are 1 here, matching a SetCurDocSecurity call that
                // leaves every Can* argument at its default.
                Permissions = Statics.QPDF.EncodePermissions(1, 1, 1, 1, 1, 1, 1, 1);
                Subfolder = "";
            }
        }
        /// <summary>
        /// Background is 0 and Foreground is 1 by declaration order. These are the integers
        /// SelectLayer accepts and the values the drawing methods pass back into it.
        /// </summary>
        enum Layers { Background, Foreground }

        /// <summary>
        /// The 1-based current page, or 0 before the first NextPage. While it is 0, every CurDoc*
        /// member indexes element -1, and the List indexer throws ArgumentOutOfRangeException.
        /// </summary>
        private int pageNumber;
        /// <summary>
        /// Maps an image file name to the ID AddImageFromFile returned, so a file drawn again is
        /// not reloaded. Keys are compared exactly, and this class only ever adds entries. An ID is
        /// stored only after a load succeeded.
        /// </summary>
        private readonly Dictionary<string, int> pageImages;
        /// <summary>
        /// Remembered so that each drawing method can pass it back into SelectLayer. NextPage
        /// resets it to Foreground.
        /// </summary>
        private Layers selectedLayer;
        /// <summary>
        /// The page whose background content stream SelectLayer made last.
        /// </summary>
        private int backgroundPage;
        /// <summary>
        /// One MailData per page, read only through CurMailData, which first brings its length into
        /// line with the page count.
        /// </summary>
        private readonly List<MailData> mailData;
        /// <summary>
        /// Static, so it is shared by every instance, and each constructor call resets it to 0. It
        /// holds the number of form fields present when SetAcroIndex last ran. The Add* form
        /// methods subtract it from the index they return, and AddFormChoiceItem adds it back.
        /// </summary>
        private static int acroIndex;
        /// <summary>
        /// Static font ID that AddFormText applies to new text fields. The value 0 means no font is
        /// set, and the field keeps the library's default.
        /// </summary>
        private static int formFont;

        /// <summary>
        /// Starts with one empty MailData per page currently in the library document. Because the
        /// constructor zeroes both statics, any SetAcroIndex or SetFormFont call made before it is
        /// lost.
        /// </summary>
        public WJOPage(JobControl Ctl) : base(Ctl)
        {
            pageNumber = 0;
            pageImages = new Dictionary<string, int>();
            selectedLayer = Layers.Foreground;
            // The argument is only the list's initial capacity; the loop below adds the actual
            // entries.
            mailData = new List<MailData>(Statics.QPDF.PageCount());
            for (var i = 0; i < Statics.QPDF.PageCount(); i++)
            {
                mailData.Add(new MailData());
            }
            acroIndex = 0;
            formFont = 0;
        }

        #region Internal methods

        public static bool Include => true;
        /// <summary>
        /// Matches the "Page." prefix that every Tooltip in this class uses.
        /// </summary>
        public static string ObjectName => "Page";

        /// <summary>
        /// Moves to the next page through the Number setter, so the library page is selected and
        /// the origin is set as well. It returns the new number, or 0 once the last page has been
        /// passed. For example, with 3 pages and pageNumber 2 it returns 3, and a further call
        /// returns 0. The layer is only reset in the field; the library's content stream changes
        /// when the next drawing method calls SelectLayer.
        /// </summary>
        public int NextPage()
        {
            if (Statics.QPDF.PageCount() > pageNumber)
            {
                Number++;
                selectedLayer = Layers.Foreground;
                return Number;
            }
            else return 0;
        }

        /// <summary>
        /// Records the current field count so that indices returned afterward are relative to it.
        /// For example, if 5 fields exist and the library numbers the next new field 6, AddFormText
        /// returns 1.
        /// </summary>
        public static void SetAcroIndex()
        {
            acroIndex = Statics.QPDF.FormFieldCount();
        }

        /// <summary>
        /// Sets the font ID for text fields added later by AddFormText. Because it is static, it
        /// also applies to other instances until a constructor resets it.
        /// </summary>
        public static void SetFormFont(int value)
        {
            formFont = value;
        }

        /// <summary>
        /// Every read first resizes the list to PageCount: it appends fresh MailData for new pages
        /// and drops trailing entries when pages are gone. For example, with 3 entries and 5 pages,
        /// two are appended; with 2 pages, the entry at index 2 is removed. Entries stay with their
        /// position, not with page content.
        /// </summary>
        public List<MailData> CurMailData
        {
            get
            {
                var pages = Statics.QPDF.PageCount();
                if (pages > mailData.Count())
                {
                    for (var i = mailData.Count(); i < pages; i++)
                    {
                        mailData.Add(new MailData());
                    }
                }
                else if (pages < mailData.Count())
                {
                    // Removes everything from index pages to the end, so the list ends with
                    // exactly pages entries.
                    mailData.RemoveRange(pages, mailData.Count() - pages);
                }
                return mailData;
            }
        }
        #endregion

        #region Public Methods

        [WJOAttribute,
        Tooltip("Page.Number", "Int. Gets or Sets the current Page in the job.\nSetting this to a number will cause the proccess to jump to that page.")]
        public int Number
        {
            get => pageNumber;
            // There is no range check. Every assignment selects that page in the library and calls
            // SetOrigin(1), and NextPage goes through this setter too.
            set
            {
                pageNumber = value;
                Statics.QPDF.SelectPage(pageNumber);
                Statics.QPDF.SetOrigin(1);
            }
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("()"),
        Tooltip("Page.Normalize()","Resets page origin point for future drawings.")]
        public void Normalize()
        {
            Statics.QPDF.NormalizePage(0);
        }       

        [WJOAttribute,
        IsMethod, Parameters("(Top, Left, Height, Width)"),
        Tooltip("Page.GetText(Double top, Double left, Double height, Double width)", "String. Reads the first text field found in the box created by the coordinates.")]
        public String GetText(double top, double left, double height, double width)
        {
            return PDFHelper.GetText(top, left, height, width, Ctl.PdfStringsFile);
            
        }

        [WJOAttribute,
        IsMethod, Parameters("(Top, Left, Height, Width, Page)"),
        Tooltip("Page.GetText(Double top, Double left, Double height, Double width, Int Page)", "String. Reads the first text field found in the box created by the coordinates on the specified <Page>.")]
        public string GetPageText(double top, double left, double height, double width, int page = 0)
        {
            var origPage = Statics.QPDF.SelectedPage();
            if (page != 0)
            {
                Statics.QPDF.SelectPage(page);
            }
            var rc = GetText(top, left, height, width);
            Statics.QPDF.SelectPage(origPage);
            return rc;
        }

        [WJOAttribute,
        IsMethod, Parameters("(Top, Left, Height, Width)"),
        Tooltip("Page.GetLine(Double top, Double left, Double height, Double width)", "String. Reads and concatenate all the text fields found in the box created by the coordinates.")]
        public String GetLine(double top, double left, double height, double width, Boolean breaklines = false, String seperator = " ", Boolean rtl = false)
        {
            return PDFHelper.GetLine(top, left, height, width, breaklines, seperator, rtl, Ctl.PdfStringsFile);
        }

        [WJOAttribute,
        IsMethod, Parameters("(Top, Left, Height, Width)"),
        Tooltip("Page.GetEmail(Double top, Double left, Double height, Double width)", "String. Reads the first text field that conforms to a legal Email address found in the box created by the coordinates.")]
        public String GetEmail(double top, double left, double height, double width)
        {
            // Passes an empty string as the last argument where GetText and GetLine pass
            // Ctl.PdfStringsFile.
            return PDFHelper.GetEmail(top, left, height, width, "");
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Layer)"),
        Tooltip("Page.SelectLayer(Int Layer)", "Selects the page layer for future drawing actions.\nChoose 0 for Background and 1 for Foreground.")]
        public void SelectLayer(int layer)
        {
            selectedLayer = (Layers)layer;
            if (selectedLayer == Layers.Background)
            {
                // As in DrawBackgroundImage: the page's background is a new content stream moved to
                // the first position, behind the page's content, made once a page; the drawing
                // methods select it again.
                if (backgroundPage != Statics.QPDF.SelectedPage())
                {
                    Statics.QPDF.MoveContentStream(Statics.QPDF.NewContentStream(), 1);
                    backgroundPage = Statics.QPDF.SelectedPage();
                }
                Statics.QPDF.SelectContentStream(1);
            }
            else
                Statics.QPDF.SelectContentStream(Statics.QPDF.ContentStreamCount());
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(XPos, YPos, Text)"),
        Tooltip("Page.DrawText(Double XPos, Double YPos, String Text [,Double Angle[, Int Align[, Double Size]]])", "Draws <Text> on the page on the selected layer.\n<XPos> and <YPos> determine the text bottom left anchor, <Angle> will change the angle of the drawing and <Align> will align the text and <Size> is the size in points.")]
        public void DrawText(double posX, double posY, String text, double angle = 0, int Align = 0, double Size = 0)
        { 
            // Reselects the remembered layer, because another call such as DrawBackgroundImage may
            // have left a different content stream selected.
            SelectLayer((int)selectedLayer);

            var OrigTextSize = Statics.QPDF.GetTextSize();
            Statics.QPDF.SetTextAlign(Align);
            if (Size != 0)
                Statics.QPDF.SetTextSize(Size);
            Statics.QPDF.DrawRotatedText(posX, posY, angle, text);
            Statics.QPDF.SetTextSize(OrigTextSize);
            Statics.QPDF.SetTextAlign(0);
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Top, Left, Height, Width, Text)"),
        Tooltip("Page.DrawHtml(Double top, Double left, Double height, Double width, String Text)", "Draws <Text> on the page on the selected layer.\n<XPos> and <YPos> determine the text bottom left anchor, <Angle> will change the angle of the drawing and <Align> will align the text and <Size> is the size in points.")]
        public void DrawHtml(double top, double left, double height, double width, String text)
        {
            SelectLayer((int)selectedLayer);
            Statics.QPDF.SetHTMLNormalFont("Default", Statics.QPDF.SelectedFont());
            Statics.QPDF.DrawHTMLTextBox(left, top, width, height, text);
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Top, Left, Height, Width, Text, Fontname, Fontsize)"),
        Tooltip("Page.DrawTextAsImage(Double top, Double left, Double height, Double width, String Text, String Fontname, Int Fontsize)", "Draws <Text> on the page on the selected layer.\n<XPos> and <YPos> determine the text bottom left anchor, <Angle> will change the angle of the drawing and <Align> will align the text and <Size> is the size in points.")]
        public void DrawTextAsImage(double top, double left, double height, double width, String text, String fontname, int fontsize)
        {
            // The 1x1 bitmap exists only to give a Graphics object at 1200 dpi for measuring; its
            // pixels are never used.
            var gsc = new Bitmap(1, 1);
            gsc.SetResolution(1200, 1200);
            var graphics = Graphics.FromImage(gsc);
            var drawFont = new Font(fontname, fontsize);
            // The measured string has a dot on each side, so the bitmap is wider than the drawn
            // text, and an empty text still gets a non-zero size. The float sizes are truncated to
            // int.
            var _bmpSize = graphics.MeasureString("." + text + ".", drawFont);
            // This constructor makes a scaled copy of gsc at the measured size. The copy does not
            // keep the 1200 dpi setting, which is why the next line sets it again.
            var bmp_text = new Bitmap(gsc, (int)_bmpSize.Width, (int)_bmpSize.Height);
            bmp_text.SetResolution(1200, 1200);
            graphics = Graphics.FromImage(bmp_text);
            // The text is drawn in black from the top-left corner without the padding dots, so the
            // spare width is left on the right.
            graphics.DrawString(text, drawFont, Brushes.Black, new PointF(0, 0));
            drawFont.Dispose();
            graphics.Flush();
            graphics.Dispose();
            var stream = new MemoryStream();
            bmp_text.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

            // 6 is the same image option that DrawImage, DrawChart and DrawTable mark as allowing
            // PNG alpha.
            var img = Statics.QPDF.AddImageFromString(stream.ToArray(), 6);
            Statics.QPDF.SelectImage(img);
            // The resolution matches the 1200 dpi the bitmap was rendered at. FitImage then places
            // the image in the box using left, top, width, height order.
            Statics.QPDF.SetImageResolution(1200, 1200, 2);
            Statics.QPDF.FitImage(left, top, width, height, 2, 0, 0);
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Top, Left, Height, Width, Data, Code)"),
        Tooltip("Page.DrawBarcode(Double Top, Double Left, Double Height, Double Width, String Data, Int Code [, Int Options [, Int Angle]])", "Draws <Data> as a Barcode on the page on the selected layer in the coordinates specified.\n<Code> chooses the encoding. Use 1 for Code39, 2 for EAN13, 3 for Code128, 4 for PostNet, 5 for 2of5, 6 for QRCode, 7 for PDF417.")]
        public void DrawBarcode(double top, double left, double height, double width, String data, int code, int options = 0, int angle = 0)
        {
            SelectLayer((int)selectedLayer);
            switch (code)
            {
                case 1:     // Code39
                case 2:     // EAN13
                case 3:     // Code128
                case 4:     // PostNet
                case 5:     // 2of5
                    // Only exactly 90, 180 or 270 add a suffix. For example, data "123" at angle
                    // 90 becomes "123/RC", and any other angle, such as 45, passes the data
                    // unchanged.
                    var rotated = angle == 90 ? data + "/RC" : angle == 180 ? data + "/RU" : angle == 270 ? data + "/RA" : data;
                    Statics.QPDF.DrawBarcode(left, top, width, height, rotated, code, options);
                    break;
                case 6:     // QRCode
                    // The smaller of height and width is used as the QR size, so a 100-by-60 box
                    // gives 60. angle / 90 uses integer division: 90 becomes 1, 270 becomes 3, and
                    // 45 becomes 0.
                    Statics.QPDF.DrawQRCode(left, top, Math.Min(height, width), data, options, angle / 90);
                    break;
                case 7:     // PDF417
                    // PDF417 gets no height or width from this box; only left, top and the
                    // quarter-turn count derived from angle are passed.
                    Statics.QPDF.DrawPDF417Symbol(left, top, data, angle / 90);
                    break;
                // Code 8 is accepted and does nothing: no symbol is drawn and no exception is
                // thrown.
                case 8:
                    break;
                default:
                    throw new LanrolinException("Code " + code + " not a valid code in DrawBarcode.", LogFile.MessageType.PDF);
            }
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Top, Left, Height, Width, Filename)"),
        Tooltip("Page.DrawImage(Double Top, Double Left, Double Height, Double Width, String Filename)", "Draws an image file on the page on the selected layer in the coordinates specified.\nLegal image formats are BMP,TIFF,JPEG,PNG,GIF,WMF,EMF.")]
        public void DrawImage(double top, double left, double height, double width, String filename)
        {
            SelectLayer((int)selectedLayer);
            if (!pageImages.ContainsKey(filename))
            {
                // ToLower makes the extension check case-insensitive, so "A.PNG" also uses option
                // 6. Any other extension uses 0.
                var analyze = filename.ToLower().EndsWith(".png") ? 6 : 0;  // allow PNG Alpha
                var imgID = Statics.QPDF.AddImageFromFile(filename, analyze);
                if (imgID == 0)
                {
                    throw new LanrolinException("Failed to load image \"" + filename + "\".", LogFile.MessageType.PDF);
                }
                pageImages.Add(filename, imgID);
            }
            // Cached IDs are selected again on every call, so a failure here points at a stored ID
            // rather than at the file.
            if (Statics.QPDF.SelectImage(pageImages[filename]) == 0)
            {
                throw new LanrolinException("Failed to restore image \"" + filename + "\".", LogFile.MessageType.PDF);
            }
            if (Statics.QPDF.DrawImage(left, top, width, height) == 0)
            {
                throw new LanrolinException("Failed to draw selected image \"" + filename + "\".", LogFile.MessageType.PDF);
            }
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Top, Left, Height, Width, Filename)"),
        Tooltip("Page.DrawBackgroundImage(Double Top, Double Left, Double Height, Double Width, String Filename)", "Draws an image file on the page on the background in the coordinates specified.\nLegal image formats are BMP,TIFF,JPEG,PNG,GIF,WMF,EMF.")]
        public void DrawBackgroundImage(double top, double left, double height, double width, String filename)
        {
            var contentstream = Statics.QPDF.NewContentStream();
            Statics.QPDF.MoveContentStream(contentstream, 1);               // Move to background
            Statics.QPDF.SelectContentStream(1);
            if (!pageImages.ContainsKey(filename))
            {
                var analyze = filename.ToLower().EndsWith(".png") ? 6 : 0;  // allow PNG Alpha
                var imgID = Statics.QPDF.AddImageFromFile(filename, analyze);
                if (imgID == 0)
                    throw new LanrolinException("Failed to load image \"" + filename + "\".", LogFile.MessageType.PDF);
                pageImages.Add(filename, imgID);
            }
            if (Statics.QPDF.SelectImage(pageImages[filename]) == 0)
                throw new LanrolinException("Failed to restore image \"" + filename + "\".", LogFile.MessageType.PDF);
            if (Statics.QPDF.DrawImage(left, top, width, height) == 0)
                throw new LanrolinException("Failed to draw selected image \"" + filename + "\".", LogFile.MessageType.PDF);

            // Reselects the last stream, which is the foreground, even if Background was the
            // selected layer. The next drawing method restores the remembered layer through
            // SelectLayer. If a throw above happens first, stream 1 stays selected.
            Statics.QPDF.SelectContentStream(Statics.QPDF.ContentStreamCount()); // Move back to original stream
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Top, Left, Height, Width, Render)"),
        Tooltip("Page.DrawChart(Double Top, Double Left, Double Height, Double Width, Chart Render)", "Draws a chart from SQL.Chart on the page on the selected layer in the coordinates specified.\nUse SQL.Chart.Render to supply the chart.")]
        public void DrawChart(double top, double left, double height, double width, Byte[] chart)
        {
            SelectLayer((int)selectedLayer);
            var imgID = Statics.QPDF.AddImageFromString(chart, 6);  // allow PNG Alpha
            if (imgID == 0)
            {
                throw new LanrolinException("Failed to load chart.", LogFile.MessageType.PDF);
            }
            if (Statics.QPDF.SelectImage(imgID) == 0)
            {
                throw new LanrolinException("Failed to restore chart image.", LogFile.MessageType.PDF);
            }
            if (Statics.QPDF.DrawImage(left, top, width, height) == 0)
            {
                throw new LanrolinException("Failed to draw chart.", LogFile.MessageType.PDF);
            }
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Top, Left, Height, Width, Render)"),
        Tooltip("Page.DrawTable(Double Top, Double Left, Double Height, Double Width, Table Render)", "Draws a table from SQL.Table on the page on the selected layer in the coordinates specified.\nUse SQL.Table.Render to supply the chart.")]
        public void DrawTable(double top, double left, double height, double width, Byte[] table)
        {
            SelectLayer((int)selectedLayer);
            var imgID = Statics.QPDF.AddImageFromString(table, 6);  // allow PNG Alpha
            if (imgID == 0)
            {
                throw new LanrolinException("Failed to load table.", LogFile.MessageType.PDF);
            }
            if (Statics.QPDF.SelectImage(imgID) == 0)
            {
                throw new LanrolinException("Failed to restore table image.", LogFile.MessageType.PDF);
            }
            if (Statics.QPDF.DrawImage(left, top, width, height) == 0)
            {
                throw new LanrolinException("Failed to draw table.", LogFile.MessageType.PDF);
            }
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Top, Left, Height, Width, URI)"),
        Tooltip("Page.DrawURIArea(Double Top, Double Left, Double Height, Double Width, String URI [, Boolean ShowBorder])", "Draws an clickable area on the page on the selected layer that will open a URI.\nIf [ShowBorder] is set to true the area border will be visible. Default is false.")]
        public void DrawURIArea(double top, double left, double height, double width, String URI, Boolean ShowBorder = false)
        {
            SelectLayer((int)selectedLayer);
            Statics.QPDF.AddLinkToWeb(left, top, width, height, URI, (ShowBorder ? 1 : 0));
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Top, Left, Height, Width, Filename, Page)"),
        Tooltip("Page.DrawPage(Double Top, Double Left, Double Height, Double Width, String Filename, Int Page)", "Draws a page of a PDF or TIFF file on the page on the selected layer in the coordinates specified.")]
        public void DrawPage(double top, double left, double height, double width, String filename, int page)
        {
            var workingDoc = Statics.QPDF.SelectedDocument();
            var workingPage = Statics.QPDF.SelectedPage();
            // A TIFF is first converted to a PDF next to it; "scan.tif" becomes "scan.tif.pdf",
            // and that file is loaded instead. The extension check ignores case.
            if (filename.ToLower().EndsWith(".tif") || filename.ToLower().EndsWith(".tiff"))
            {
                Converter.ConvertFormat(filename, Converter.PrintFormat.TIFF, filename + ".pdf", null, null, "");
                filename = filename + ".pdf";
            }
            if (Statics.QPDF.LoadFromFile(filename, "") == 0)
                throw new LanrolinException("Failed to load file \"" + filename + "\". (ErrorCode: " + Statics.QPDF.LastErrorCode() + ")", LogFile.MessageType.PDF);
            // Loading makes the new document the selected one, so its ID must be read now, before
            // the working document is selected again.
            int loadedDoc = Statics.QPDF.SelectedDocument();

            Statics.QPDF.SelectDocument(workingDoc);
            Statics.QPDF.SelectPage(Statics.QPDF.PageCount());

            // The page number becomes the range string, so page 3 copies range "3" from the loaded
            // document.
            Statics.QPDF.CopyPageRanges(loadedDoc, page.ToString());

            // After the copy, PageCount() is the number of the page just added, and that page is
            // the one captured.
            var captureID = Statics.QPDF.CapturePage(Statics.QPDF.PageCount());
            if (captureID == 0)
            {
                throw new LanrolinException("Failed to capture page " + page + "in file \"" + filename + "\".", LogFile.MessageType.PDF);
            }
            // Both the page and the layer are restored before drawing, because the steps above
            // moved the library's selection to the last page.
            Statics.QPDF.SelectPage(workingPage);
            SelectLayer((int)selectedLayer);
            if (Statics.QPDF.DrawCapturedPage(captureID, left, top, width, height) == 0)
            {
                throw new LanrolinException("No captured Page to draw.", LogFile.MessageType.PDF);
            }
            Statics.QPDF.RemoveDocument(loadedDoc);
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Top, Left, Height, Width, Filename, Page, Angle)"),
        Tooltip("Page.DrawRotatedPage(Double Top, Double Left, Double Height, Double Width, String Filename, Int Page, Int Angle)", "Draws a page of a PDF or TIFF file on the page on the selected layer in the coordinates specified.")]
        public void DrawRotatedPage(double top, double left, double height, double width, String filename, int page, int angle)
        {
            var workingDoc = Statics.QPDF.SelectedDocument();
            var workingPage = Statics.QPDF.SelectedPage();
            if (filename.ToLower().EndsWith(".tif") || filename.ToLower().EndsWith(".tiff"))
            {
                Converter.ConvertFormat(filename, Converter.PrintFormat.TIFF, filename + ".pdf", null, null, "");
                filename = filename + ".pdf";
            }
            if (Statics.QPDF.LoadFromFile(filename, "") == 0)
                throw new LanrolinException("Failed to load file \"" + filename + "\". (ErrorCode: " + Statics.QPDF.LastErrorCode() + ")", LogFile.MessageType.PDF);
            int loadedDoc = Statics.QPDF.SelectedDocument();

            Statics.QPDF.SelectDocument(workingDoc);
            Statics.QPDF.SelectPage(Statics.QPDF.PageCount());

            Statics.QPDF.CopyPageRanges(loadedDoc, page.ToString());

            var captureID = Statics.QPDF.CapturePage(Statics.QPDF.PageCount());
            if (captureID == 0)
            {
                throw new LanrolinException("Failed to capture page " + page + "in file \"" + filename + "\".", LogFile.MessageType.PDF);
            }
            Statics.QPDF.SelectPage(workingPage);
            SelectLayer((int)selectedLayer);
            if (Statics.QPDF.DrawRotatedCapturedPage(captureID, left, top, width, height, angle) == 0)
            {
                throw new LanrolinException("No captured Page to draw.", LogFile.MessageType.PDF);
            }
            Statics.QPDF.RemoveDocument(loadedDoc);
        }

        [WJOAttribute,
        IsMethod, Parameters("(Text)"),
        Tooltip("Page.ContainsText(String Text [, Double Top , Double Left, Double Height, Double Width])", "Bool. Checks if <Text> is contained in one of the text fields on the page.\nCoordinated can be specified to narrow the search area.")]
        public Boolean ContainsText(String text, double top = 0, double left = 0, double height = 0, double width = 0)
        {
            var allpages = PDFHelper.GetStrings(top, left, height, width, Ctl.PdfStringsFile);
            foreach (var page in allpages)
                foreach (var item in page.Value)
                    if (item.Value.Contains(text))
                        return true;
            return false;
        }

        [WJOAttribute,
        IsMethod, Parameters("(Text, Top , Left, Height, Width)"),
        Tooltip("Page.FindTextX(String Text [, Double Top , Double Left, Double Height, Double Width])", "Double. Gets the X Coordinate of the text field containing <Text> on the page.\nCoordinated can be specified to narrow the search area. Returns -1 if <Text> isn't found.")]
        public double FindTextX(string text, double top = 0, double left = 0, double height = 0, double width = 0)
        {
            var allpages = PDFHelper.GetStrings(top, left, height, width, Ctl.PdfStringsFile);
            foreach (var page in allpages)
                foreach (var item in page.Value)
                    if (item.Value.Contains(text))
                        return item.Key;
            return -1;
        }

        [WJOAttribute,
        IsMethod, Parameters("(Text, Top , Left, Height, Width)"),
        Tooltip("Page.FindTextY(String Text [, Double Top , Double Left, Double Height, Double Width])", "Double. Gets the Y Coordinate of the text field containing <Text> on the page.\nCoordinated can be specified to narrow the search area. Returns -1 if <Text> isn't found.")]
        public double FindTextY(string text, double top = 0, double left = 0, double height = 0, double width = 0)
        {
            var allpages = PDFHelper.GetStrings(top, left, height, width, Ctl.PdfStringsFile);
            foreach (var page in allpages)
                foreach (var item in page.Value)
                    if (item.Value.Contains(text))
                        return page.Key;
            return -1;
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Degrees)"),
        Tooltip("Page.Rotate(Int Degrees)", "Rotates the current page by <Degrees> degrees.")]
        public void Rotate(int degrees)
        {
            Statics.QPDF.RotatePage((degrees / 90) * 90);
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Red, Green, Blue, Width)"),
        Tooltip("Page.SetLineStyle(Double Red, Double Green, Double Blue, Double Width [, Double Dashon [, Double Dashoff [, Int Cap [, Int Join]]]])", "Sets the line style for future drawing commands.")]
        public void SetLineStyle(double red, double green, double blue, double width, double dashon = 0, double dashoff = 0, int cap = 0, int join = 0)
        {
            Statics.QPDF.SetLineColor(red, green, blue);
            Statics.QPDF.SetLineWidth(width);
            Statics.QPDF.SetLineDash(dashon, dashoff);
            Statics.QPDF.SetLineCap(cap);
            Statics.QPDF.SetLineJoin(join);
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Red, Green, Blue)"),
        Tooltip("Page.SetFillStyle(Double Red, Double Green, Double Blue)","Sets the fill style for future drawing commands.\nValues are between 0 (0% color) to 1 (100% color).")]
        public void SetFillStyle(double red, double green, double blue)
        {
            // Each component above 1 is read as 0–255 and divided by 255, so 128 becomes about
            // 0.502. A value of 1 stays 1 (full) rather than 1/255, and 0.5 stays 0.5.
            Statics.QPDF.SetFillColor((red > 1) ? red / 255 : red, (green > 1) ? green / 255 : green, (blue > 1) ? blue / 255 : blue);
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Y1, X1, Y2, X2)"),
        Tooltip("Page.DrawLine(Doule Y1, Double X1, Double Y2, Double X2)", "Draws a line from point <X1,Y1> to point <X2,Y2>.")]
        public void DrawLine(double y1, double x1, double y2, double x2)
        {
            Statics.QPDF.DrawLine(x1, y1, x2, y2);
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Top, Left, Height, Width)"),
        Tooltip("Page.DrawBox(Double Top, Double Left, Double Height, Double Width [, Int Options])", "Draws a box with the specified coordinates.\nSet <Options> to 1 to draw just a fill, or to 2 to draw both outline and fill. Default is 0 for outline only.")]
        public void DrawBox(double top, double left, double height, double width, int options = 0)
        {
            Statics.QPDF.DrawBox(left, top, width, height, options);
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Top, Left, Height, Width)"),
        Tooltip("Page.DrawEllipse(Double Top, Double Left, Double Height, Double Width [, Int Options])", "Draws an ellipse with the specified coordinates.\nSet <Options> to 1 to draw just a fill, or to 2 to draw both outline and fill. Default is 0 for outline only.")]
        public void DrawEllipse(double top, double left, double height, double width, int options = 0)
        {
            Statics.QPDF.DrawEllipse(left, top, width, height, options);
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Width, Height)"),
        Tooltip("Page.SetSize(Double Width, Double Height)", "Sets the current page size to the <Height> and <Width> specified.\nUse Page.SetNamedSize to set the page size to a common size like A4 or Letter.")]
        public void SetSize(double width, double height)
        {
            var origRot = Statics.QPDF.PageRotation();
            Statics.QPDF.SetPageDimensions(width, height);
            Statics.QPDF.RotatePage(origRot);
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Size)"),
        Tooltip("Page.SetNamedSize(String Size)", "Sets the current page size to the common named size.\nUse Page.SetSize to set custom size.")]
        public void SetNamedSize(string sizename)
        {
            var origRot = Statics.QPDF.PageRotation();
            Statics.QPDF.SetPageSize(sizename);
            Statics.QPDF.RotatePage(origRot);
        }

        [WJOAttribute,
        IsMethod, Parameters("()"),
        Tooltip("Page.GetWidth()", "Double. Gets the current Page width.")]
        public double GetWidth()
        {
            return Statics.QPDF.PageWidth();
        }

        [WJOAttribute,
        IsMethod, Parameters("()"),
        Tooltip("Page.GetHeight()", "Double. Gets the current Page height.")]
        public double GetHeight()
        {
            return Statics.QPDF.PageHeight();
        }

        [WJOAttribute,
        IsMethod, Parameters("(ID)"),
        Tooltip("Page.SelectFont(Int ID)", "Int. Selects and returns a font using an ID returned by Job.AddFont, Job.AddFontFile or Page.SelectedFont.")]
        public int SelectFont(int fontid)
        {
            return Statics.QPDF.SelectFont(fontid);
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Size)"),
        Tooltip("Page.SetFontSize(Double Size)", "Sets the size of the currently selected font to <Size>.")]
        public void SetFontSize(double size)
        {
            Statics.QPDF.SetTextSize(size);
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Line)"),
        Tooltip("Page.SetFontLine(Int Line)", "Sets the <line> style of the currently selected font.\nUse 0 for none, 1 for single, 2 for double, 3 for strikeout and 4 for over.")]
        public void SetFontLine(int line)
        {
            Statics.QPDF.SetTextUnderline(line);
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Red, Green, Blue)"),
        Tooltip("Page.SetFontColor(Int Red, Int Green, Int Blue)", "Sets the color of the currently selected font. Color values are between 0 and 255.")]
        public void SetFontColor(Int16 red, Int16 green, Int16 blue)
        {
            Statics.QPDF.SetTextColor((double)red / 255, (double)green / 255, (double)blue / 255);
        }

        [WJOAttribute,
        Tooltip("Page.SelectedFont", "Int. Gets the currently selected font ID to be used with Page.SelectFont.")]
        public int SelectedFont => Statics.QPDF.SelectedFont();

        [WJOAttribute,
        IsMethod, Parameters("(Top, Left, Height, Width, Page)"),
        Tooltip("Page.GetFont(Double top, Double left, Double height, Double width[, Int Page])", "Int. Gets the font used int the first text field found in the box created by the coordinates on the specified <Page>.")]
        public int GetFont(double top, double left, double height, double width, int page = 0)
        {
            var origPage = Statics.QPDF.SelectedPage();
            if (page != 0)
            {
                Statics.QPDF.SelectPage(page);
            }
            int rc = PDFHelper.GetFont(top, left, height, width);
            Statics.QPDF.SelectPage(origPage);
            return rc;
        }

        [WJOAttribute,
        Tooltip("Page.CurDocID", "String. Gets or Sets the Doc ID for the automatic mail splitter.\nUse only with Mail.EmailPerPage turned on.")]
        public string CurDocID
        {
            get { return CurMailData[Number - 1].ID; }
            set
            {
                // SetIndex runs only the first time this page gets an ID (its current ID is
                // empty), not on page 1, and only when the value differs from the previous page's
                // ID. For example, if page 2 has ID "A", setting page 3 to "A" makes no call,
                // while "B" calls SetIndex(3). Once page 3 has an ID, later sets make no call.
                if (string.IsNullOrEmpty(CurMailData[Number - 1].ID) && Number > 1 && value != CurMailData[Number - 1].ID && value != CurMailData[Number -2].ID)
                {
                    WJOEmbeddedData.SetIndex(Number);
                }
                // null is stored as an empty string so the emptiness test above keeps working.
                CurMailData[Number - 1].ID = value ?? string.Empty;
            }
        }

        [WJOAttribute,
        Tooltip("Page.CurDocEmail", "String. Gets or Sets the Doc Email address for the automatic mail splitter.\nUse only with Mail.EmailPerPage turned on.")]
        public string CurDocEmail
        {
            get { return CurMailData[Number - 1].Address; }
            // Null becomes empty, like the ID setter.
            set { CurMailData[Number - 1].Address = value ?? string.Empty; }
        }

        [WJOAttribute,
        Tooltip("Page.CurDocCC", "String. Gets or Sets the Doc CC address for the automatic mail splitter.\nUse only with Mail.EmailPerPage turned on.")]
        public string CurDocCC
        {
            get { return CurMailData[Number - 1].CC; }
            set { CurMailData[Number - 1].CC = value; }
        }

        [WJOAttribute,
        Tooltip("Page.CurDocBCC", "String. Gets or Sets the Doc BCC address for the automatic mail splitter.\nUse only with Mail.EmailPerPage turned on.")]
        public string CurDocBCC
        {
            get { return CurMailData[Number - 1].BCC; }
            set { CurMailData[Number - 1].BCC = value; }
        }

        [WJOAttribute,
        Tooltip("Page.CurDocGroup", "String. Gets or Sets the Doc Group for the automatic mail splitter.\nUse only with Mail.EmailPerPage turned on.")]
        public string CurDocGroup
        {
            get { return CurMailData[Number - 1].Group; }
            set { CurMailData[Number - 1].Group = value; }
        }

        [WJOAttribute,
        Tooltip("Page.CurDocSubject", "String. Gets or Sets the Doc subject line for the automatic mail splitter.\nUse only with Mail.EmailPerPage turned on.")]
        public string CurDocSubject
        {
            get { return CurMailData[Number - 1].Subject; }
            set { CurMailData[Number - 1].Subject = value; }
        }

        [WJOAttribute,
        Tooltip("Page.CurDocBody", "String. Gets or Sets the Doc body for the automatic mail splitter.\nUse only with Mail.EmailPerPage turned on.")]
        public string CurDocBody
        {
            get { return CurMailData[Number - 1].Body; }
            set { CurMailData[Number - 1].Body = value; }
        }

        [WJOAttribute,
        Tooltip("Page.CurDocSender", "String. Gets or Sets the Doc sender for the automatic mail splitter.\nUse only with Mail.EmailPerPage turned on.")]
        public string CurDocSender
        {
            get { return CurMailData[Number - 1].Sender; }
            set { CurMailData[Number - 1].Sender = value; }
        }

        [WJOAttribute,
        Tooltip("Page.CurDocReplyTo", "String. Gets or Sets the Doc reply-to for the automatic mail splitter.\nUse only with Mail.EmailPerPage turned on.")]
        public string CurDocReplyTo
        {
            get { return CurMailData[Number - 1].ReplyTo; }
            set { CurMailData[Number - 1].ReplyTo = value; }
        }

        [WJOAttribute,
         Tooltip("Page.CurDocSign", "Boolean. Gets or Sets whether the Doc will be signed by the automatic mail splitter.\nUse only with Mail.EmailPerPage turned on.")]
        public bool CurDocSign
        {
            get { return CurMailData[Number - 1].Sign; }
            set { CurMailData[Number - 1].Sign = value; }
        }

        [WJOAttribute,
         Tooltip("Page.CurDocAttach", "Int. Gets or Sets whether AddFileToEndOfCurDoc files will be seperate attachments instead.\n 0 will merge, 1 will attach, 2 will attach if merging fails, 3 will merge in a seperate file.\nUse only with Mail.EmailPerPage turned on.")]
        public int CurDocAttach
        {
            get { return CurMailData[Number - 1].AttachSeperatly; }
            set { CurMailData[Number - 1].AttachSeperatly = value; }
        }

        [WJOAttribute,
         Tooltip("Page.CurDocSubfolder", "String. Gets or Sets the subfolder for AutoArchiving.\nUse only with Mail.EmailPerPage turned on.")]
        public string CurDocSubfolder
        {
            get { return CurMailData[Number - 1].Subfolder; }
            set { CurMailData[Number - 1].Subfolder = value; }
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(MasterPassword, UserPassword)"),
        Tooltip("Page.SetCurDocSecurity(String MasterPassword, String UserPassword [, Boolean CanPrint [, Boolean CanCopy [, Boolean CanChange [, Boolean CanAddNotes [, Boolean CanFillFields [, Boolean CanCopyAccess [, Boolean CanAssemble [, Boolean CanPrintFull]]]]]]]", "Sets the protection on file.\nUse only with Mail.EmailPerPage turned on.")]
        public void SetCurDocSecurity(string MasterPassword, string UserPassword, bool CanPrint = true, bool CanCopy = true, bool CanChange = true, bool CanAddNotes = true, bool CanFillFields = true, bool CanCopyAccess = true, bool CanAssemble = true, bool CanPrintFull = true)
        {
            CurMailData[Number - 1].UserPassword = UserPassword;
            CurMailData[Number - 1].MasterPassword = MasterPassword;
            CurMailData[Number - 1].Permissions = Statics.QPDF.EncodePermissions(CanPrint ? 1 : 0, CanCopy ? 1 : 0, CanChange ? 1 : 0, CanAddNotes ? 1 : 0, CanFillFields ? 1 : 0, CanCopyAccess ? 1 : 0, CanAssemble ? 1 : 0, CanPrintFull ? 1 : 0);
        }

        // Form fields
        [WJOAttribute,
        IsMethod, Parameters("(Title, Top, Left, Height, Width)"),
        Tooltip("Page.AddFormText(String Title, Double Top, Double Left, Double Height, Double Width [, String Value [, Boolean Required [, Int Alignment [, Int Size [, Boolean Multiline]]]]])", "Int. Adds a form field of type Text titled <Title> in the specified coordinates.\nSet <Value> to set the initial value of the form field. returns the index of the field.")]
        public int AddFormText(string title, double top, double left, double height, double width, string value = "", bool required = true, int alignment = 0, int size = 12, bool multiline = false)
        {
            Statics.QPDF.SetNeedAppearances(1);
            var fld = Statics.QPDF.NewFormField(title, 1);
            Statics.QPDF.SetFormFieldBounds(fld, left, top, width, height);
            Statics.QPDF.SetFormFieldRequired(fld, required ? 1 : 0);
            Statics.QPDF.SetFormFieldValue(fld, value);
            Statics.QPDF.SetFormFieldAlignment(fld, alignment);
            Statics.QPDF.SetFormFieldTextSize(fld, size);
            // multiline is the first of the five text flags; the other four are always 0 here.
            Statics.QPDF.SetFormFieldTextFlags(fld, multiline ? 1 : 0, 0, 0, 0, 0);
            if (formFont != 0)
            {
                Statics.QPDF.SetFormFieldFont(fld, formFont);
            }
            // This is a read-modify-write: the settings are fetched, three members are changed,
            // and the object is written back, so other members keep their values. alignment is
            // cast to the enum without a range check.
            Lanrolin.Core.Helpers.DocCycleHelper.FieldSettings fs = Statics.QPDF.GetFormFieldSettings(fld);
            fs.FontSize = size;
            fs.Alignment = (Lanrolin.Core.Helpers.DocCycleHelper.FieldSettings.Alignments)alignment;
            fs.Multiline = multiline;
            Statics.QPDF.SetFormFieldSettings(fld, fs);
            return fld - acroIndex;
        }

        [WJOAttribute,
        IsMethod, Parameters("(Title, Top, Left, Height, Width)"),
        Tooltip("Page.AddFormGPS(String Title, Double Top, Double Left, Double Height, Double Width [, String Value [, Boolean Required [, Int Alignment]]])", "Int. Adds a form field of type GPS titled <Title> in the specified coordinates.\nSet <Value> to set the initial value of the form field. returns the index of the field.")]
        public int AddFormGPS(string title, double top, double left, double height, double width, string value = "", bool required = true, int alignment = 0)
        {
            Statics.QPDF.SetNeedAppearances(1);
            var fld = Statics.QPDF.NewFormField(title, (int)Helpers.DocCycleHelper.QpdfFormFieldTypes.Text);
            Statics.QPDF.SetFormFieldBounds(fld, left, top, width, height);
            Statics.QPDF.SetFormFieldRequired(fld, required ? 1 : 0);
            Statics.QPDF.SetFormFieldValue(fld, value);
            Statics.QPDF.SetFormFieldAlignment(fld, alignment);
            Lanrolin.Core.Helpers.DocCycleHelper.FieldSettings fs = Statics.QPDF.GetFormFieldSettings(fld);
            fs.SpecialType = Lanrolin.Core.Helpers.DocCycleHelper.FieldSettings.SpecialTypes.GPS;
            fs.Alignment = (Lanrolin.Core.Helpers.DocCycleHelper.FieldSettings.Alignments)alignment;
            Statics.QPDF.SetFormFieldSettings(fld, fs);
            return fld - acroIndex;
        }

        [WJOAttribute,
        IsMethod, Parameters("(Title, Top, Left, Height, Width)"),
        Tooltip("Page.AddFormDate(String Title, Double Top, Double Left, Double Height, Double Width [, String Value [, Boolean Required [, Int Alignment [, Int Size [, Int DateFormat]]]])", "Int. Adds a form field of type Date4 titled <Title> in the specified coordinates.\nSet <Value> to set the initial value of the form field. returns the index of the field.\nSet <DateFormat> to 0 for \"DD/MM/YYYY\", 1 for \"HH:mm\", 2 for \"HH:mm:ss\", 3 for \"DD/MM/YYYY HH:mm\", 4 for \"DD/MM/YYYY HH:mm:ss\"")]
        public int AddFormDate(string title, double top, double left, double height, double width, string value = "", bool required = true, int alignment = 0, int size = 12, int dateFormatOption = 0)
        { 
            Statics.QPDF.SetNeedAppearances(1);
            var fld = Statics.QPDF.NewFormField(title, (int)Helpers.DocCycleHelper.QpdfFormFieldTypes.Text);
            Statics.QPDF.SetFormFieldBounds(fld, left, top, width, height);
            Statics.QPDF.SetFormFieldRequired(fld, required ? 1 : 0);
            Statics.QPDF.SetFormFieldValue(fld, value);
            Statics.QPDF.SetFormFieldAlignment(fld, alignment);
            Statics.QPDF.SetFormFieldTextSize(fld, size);
            string format;
            switch (dateFormatOption)
            {
                case 0:
                    format = "DD/MM/YYYY";
                    break;
                case 1:
                    format = "HH:mm";
                    break;
                case 2:
                    format = "HH:mm:ss";
                    break;
                case 3:
                    format = "DD/MM/YYYY HH:mm";
                    break;
                case 4:
                    format = "DD/MM/YYYY HH:mm:ss";
                    break;
                default:
                    throw new LanrolinException("DateFormatOption " + dateFormatOption + " is not a valid option in AddFormDate.", LogFile.MessageType.PDF);
            }
            Lanrolin.Core.Helpers.DocCycleHelper.FieldSettings fs = Statics.QPDF.GetFormFieldSettings(fld);
            fs.SpecialType = Lanrolin.Core.Helpers.DocCycleHelper.FieldSettings.SpecialTypes.Date;
            fs.FontSize = size;
            fs.Alignment = (Lanrolin.Core.Helpers.DocCycleHelper.FieldSettings.Alignments)alignment;
            fs.DateFormat = format;
            Statics.QPDF.SetFormFieldSettings(fld, fs);
            return fld - acroIndex;
        }

        [WJOAttribute,
        IsMethod, Parameters("(Title)"),
        Tooltip("Page.AddFormAttachment(String Title, [, Int Max  [, Boolean Required])", "Int. Adds a form field of type Attachment titled <Title> in the specified coordinates.\nSet <Max> to set the maximum number of attachment. returns the index of the field.")]
        public int AddFormAttachment(string title, int max = 1, bool required = true)
        {
            Statics.QPDF.SetNeedAppearances(1);
            var fld = Statics.QPDF.NewFormField(title, (int)Helpers.DocCycleHelper.QpdfFormFieldTypes.Text);
            Statics.QPDF.SetFormFieldRequired(fld, required ? 1 : 0);
            Lanrolin.Core.Helpers.DocCycleHelper.FieldSettings fs = Statics.QPDF.GetFormFieldSettings(fld);
            fs.SpecialType = Lanrolin.Core.Helpers.DocCycleHelper.FieldSettings.SpecialTypes.Attachment;
            fs.AttachmentFileCount = max;
            Statics.QPDF.SetFormFieldSettings(fld, fs);
            return fld - acroIndex;
        }

        [WJOAttribute,
        IsMethod, Parameters("(Title, Top, Left, Height, Width)"),
        Tooltip("Page.AddFormCheckbox(String Title, Dbl Top, Dbl Left, Dbl Height, Dbl Width [, String Value [,Int Style [, Int Position [, Bool Required]]]])", "Int. Adds a form field of type Checkbox titled <Title> in the specified coordinates.\nSet <Value> to set the initial value of the form field.\nSet <Style> to change the display: 0 for Cross, 1 for Check, 2 for Dot, 3 for XP Check, 4 for XP Radio, 5 for Diamond, 6 for Square, 7 for Start.\nSet <Position> to 0 for left align, 1 for Center, and 2 for right align. returns the index of the field.")]
        public int AddFormCheckbox(string title, double top, double left, double height, double width, string value = "", short style = 0, short position = 0, bool required = true)
        { 
            Statics.QPDF.SetNeedAppearances(1);
            var fld = Statics.QPDF.NewFormField(title, 3);
            Statics.QPDF.SetFormFieldBounds(fld, left, top, width, height);
            Statics.QPDF.SetFormFieldCheckStyle(fld, style, position);
            Statics.QPDF.SetFormFieldRequired(fld, required ? 1 : 0);
            Statics.QPDF.SetFormFieldValue(fld, value);
            return fld - acroIndex;
        }

        [WJOAttribute,
        IsMethod, Parameters("(Title, Top, Left, Height, Width)"),
        Tooltip("Page.AddFormSignature(String Title, Dbl Top, Dbl Left, Dbl Height, Dbl Width [, Bool Required[, Int Stamp]])", "Int. Adds a form field of type Signature titled <Title> in the specified coordinates. returns the index of the field.")]
        public int AddFormSignature(string title, double top, double left, double height, double width, bool required = true, int stamp = 0)
        { 
            Statics.QPDF.SetNeedAppearances(1);
            var fld = Statics.QPDF.NewFormField(title, (int)Helpers.DocCycleHelper.QpdfFormFieldTypes.Signature);
            Statics.QPDF.SetFormFieldBounds(fld, left, top, width, height);
            Statics.QPDF.SetFormFieldRequired(fld, required ? 1 : 0);
            Lanrolin.Core.Helpers.DocCycleHelper.FieldSettings fs = Statics.QPDF.GetFormFieldSettings(fld);
            fs.AllowStampSignature = stamp;
            Statics.QPDF.SetFormFieldSettings(fld, fs);
            return fld - acroIndex;
        }

        [WJOAttribute,
        IsMethod, Parameters("(Title, Top, Left, Height, Width)"),
        Tooltip("Page.AddFormImage(String Title, Dbl Top, Dbl Left, Dbl Height, Dbl Width [, Bool Required])", "Int. Adds a form field of type Signature titled <Title> in the specified coordinates. returns the index of the field.")]
        public int AddFormImage(string title, double top, double left, double height, double width, bool required = true)
        {
            Statics.QPDF.SetNeedAppearances(1);
            var fld = Statics.QPDF.NewFormField(title, (int)Helpers.DocCycleHelper.QpdfFormFieldTypes.Button);
            Statics.QPDF.SetFormFieldBounds(fld, left, top, width, height);
            Statics.QPDF.SetFormFieldRequired(fld, required ? 1 : 0);
            return fld - acroIndex;
        }

        [WJOAttribute,
        IsMethod, Parameters("(Title, Top, Left, Height, Width)"),
        Tooltip("Page.AddFormChoice(String Title, Dbl Top, Dbl Left, Dbl Height, Dbl Width [, Bool Required[, Int Type]])", "Int. Adds a form field of type Choice titled <Title> in the specified coordinates. returns the index of the field.\nSet <Type> to 1 for list, 2 for drop-down, 3 for multiselect, and 4 for editable drop-down.")]
        public int AddFormChoice(string title, double top, double left, double height, double width, bool required = true, int type = 2)
        {
            Statics.QPDF.SetNeedAppearances(1);
            var fld = Statics.QPDF.NewFormField(title, (int)Helpers.DocCycleHelper.QpdfFormFieldTypes.Choice);
            Statics.QPDF.SetFormFieldChoiceType(fld, type);
            Statics.QPDF.SetFormFieldBounds(fld, left, top, width, height);
            Statics.QPDF.SetFormFieldRequired(fld, required ? 1 : 0);
            return fld - acroIndex;
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Index, Value)"),
        Tooltip("Page.AddFormChoiceItem(Int Index, String Value [, String Text[, Bool Default]])","Adds a choice item to the field in <Index>.")]
        public void AddFormChoiceItem(int index, string value, string text = null, bool Default = false)
        {
            // Here the index is the relative one returned by AddFormChoice, and acroIndex is added
            // back to reach the library's field. The display text defaults to the value.
            Statics.QPDF.AddFormFieldChoiceSub(index + acroIndex, value, text ?? value);
            // Each item added with Default set overwrites the field's value, so the last such item
            // becomes the selection.
            if (Default) { Statics.QPDF.SetFormFieldValue(index + acroIndex, value); }
        }

        [WJOAttribute,
        IsMethod, Parameters("(Title, Value, Top, Left, Height, Width)"),
        Tooltip("Page.AddFormRadiobutton(String Title, String Value, Dbl Top, Dbl Left, Dbl Height, Dbl Width[, Bool Required[, Bool Default]])", "Int. Adds a form field of type Radiobutton titled <Title> in the specified coordinates. returns the index of the field.\nTo create a group of Radoibuttons use the same title for all of them. Each Radiobutton in a group must have a unique value.\nSet <Required> to make the entire group required or optional. Set <Default> for making the newly created radiobutton selected.")]
        public int AddFormRadiobutton(string title, string value, double top, double left, double height, double width, bool required = true, bool Default = false)
        {
            Statics.QPDF.SetNeedAppearances(1);
            var fld = Statics.QPDF.FindFormFieldByTitle(title);
            if (fld == 0 || Statics.QPDF.GetFormFieldType(fld) != (int)Helpers.DocCycleHelper.QpdfFormFieldTypes.Radiobutton) // If the first Radiobutton
            {
                fld = Statics.QPDF.NewFormField(title, (int)Helpers.DocCycleHelper.QpdfFormFieldTypes.Radiobutton);
                
            }
            Statics.QPDF.SetFormFieldRequired(fld, required ? 1 : 0);
            // The child created for this value gets the bounds, check style 2, position 1 and its
            // own value, while Default sets the parent's value.
            var check = Statics.QPDF.AddFormFieldSub(fld, value);
            if (Default)
            {
                Statics.QPDF.SetFormFieldValue(fld, value); 
            }
            Statics.QPDF.SetFormFieldBounds(check, left, top, width, height);
            Statics.QPDF.SetFormFieldCheckStyle(check, 2, 1);
            Statics.QPDF.SetFormFieldValue(check, value);
            // Returns the parent's index, so every button in a group returns the same number.
            return fld - acroIndex;
        }

        [WJOAttribute,
        IsMethod, Parameters("(Title)"),
        Tooltip("Page.AddFormMeta(String Title[, String Value])", "Int. Adds a form field of type Text titled <Title> in the specified coordinates.\nSet <Value> to set the initial value of the form field. returns the index of the field.")]
        public int AddFormMeta(string title, string value = "")
        {
            Statics.QPDF.SetNeedAppearances(1);
            var fld = Statics.QPDF.NewFormField(title, (int)Helpers.DocCycleHelper.QpdfFormFieldTypes.Text);
            Statics.QPDF.SetFormFieldValue(fld, value);
            Statics.QPDF.SetFormFieldVisible(fld, 0);
            return fld - acroIndex;
        }

        [WJOAttribute,
        IsMethod, Parameters("(Title)"),
        Tooltip("Page.GetFormValue(String Title)", "String. Gets the value from an Form field titled <Title> on the page")]
        public String GetFormValue(string title)
        {
            // Looks the field up by title rather than by index, so acroIndex plays no part.
            return Statics.QPDF.GetFormFieldValueByTitle(title);
        }

        [WJOAttribute,
        IsMethod, Parameters("(Title)"),
        Tooltip("Page.GetFormFieldIndex(String Title)", "Int. Gets the index of a Form field titled <Title> on the page")]
        public int GetFormFieldIndex(string title)
        {
            // Unlike the Add* methods, this returns the library's own index without subtracting
            // acroIndex.
            return Statics.QPDF.FindFormFieldByTitle(title);
        }
        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Path)"),
        Tooltip("Page.AddFileToEndOfCurDoc(String Path [, String Range [, Bool Unsig [, Bool FlattenAnnot]]])", "Adds a PDF file to the end of the current doc in the automatic mail splitter. If <Range> is included - only those pages will be added.\nUse only with Mail.EmailPerPage turned on.")]
        public void AddFileToEndOfCurDoc(string path, string range = "", bool unsig = false, bool flattenAnnot = false)
        {
            if (path.Trim() == string.Empty)
            {
                return;
            }
            MailData.AddFileInfo fi = new MailData.AddFileInfo();
            fi.Name = path;
            fi.Range = range;
            fi.Unsig = unsig;
            fi.FlattenAnnot = flattenAnnot;
            bool exists = CurMailData[Number - 1].Files.Keys.Contains(path);
            if (!exists)
            {
                CurMailData[Number - 1].Files.Add(path, fi);
            }
            else
            {
                CurMailData[Number - 1].Files[path] = fi;
            }         
        }

        [WJOAttribute,
        IsMethod, UseCall, Parameters("(Path)"),
        Tooltip("Page.AddAttachmentsToCurDoc(String Path[, String Name])", "Adds a file as an attachment of the current doc in the automatic mail splitter.\nUse only with Mail.EmailPerPage turned on.")]
        public void AddAttachmentsToCurDoc(string path, string name = "")
        {
            if (path.Trim() == string.Empty)
            {
                return;
            }
            if (!CurMailData[Number - 1].Attachments.Keys.Contains(path))
            {
                CurMailData[Number - 1].Attachments.Add(path, name);
            }
        }
        #endregion

    }
}
