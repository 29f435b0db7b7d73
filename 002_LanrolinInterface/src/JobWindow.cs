/*
 * Shows one print job in a form: its details and log in a side tab, one page of the job's Cnv or
 * Job file rendered through Statics.QPDF, and a rectangle the user drags or types whose text
 * PDFHelper extracts. Every page, zoom and file control changes the page, zoom or file choice and
 * then calls DrawFile, which reloads the document and renders the page into pdfImage. The
 * selection is held twice, as picture-box pixels (pDown, pUp) and as unscaled coordinates (pCDown,
 * pCUp) derived by dividing by zoom/100, and the Top/Left/Height/Width boxes mirror the unscaled
 * form. bHaveMouse marks a drag in progress and also stops Rect_TextChanged from reacting to the
 * box updates the code makes itself. Window position, size, splitter and log column widths are
 * read from Settings on Load and written back on closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Lanrolin.Core;
using Lanrolin.Interface.Properties;
using System.Linq;
using System.ServiceProcess;
using Settings = Lanrolin.Interface.Properties.Settings;

namespace Lanrolin.Interface
{
    public partial class JobWindow : Form
    {
        /// <summary>
        /// Job shown in the window; supplies every detail field, both file paths, the strings file
        /// used for text extraction and the log.
        /// </summary>
        JobControl ctl;
        /// <summary>
        /// Requested page, starting at 1; DrawFile lowers it to the page count when it is too high.
        /// </summary>
        int page;
        /// <summary>
        /// Zoom in percent; the rendered bitmap is the page size times zoom/100, and the zoom
        /// buttons keep it between 25 and 1000.
        /// </summary>
        int zoom;
        /// <summary>
        /// True while the left mouse drag is running, and briefly while Rect_TextChanged applies
        /// typed coordinates, so text box changes made during either are not fed back.
        /// </summary>
        bool bHaveMouse;
        /// <summary>
        /// Drag start and end in picture-box pixels at the current zoom; used to draw the selection
        /// frame.
        /// </summary>
        Point pDown;
        Point pUp;
        /// <summary>
        /// Drag start and end divided by zoom/100; these unscaled values go to the text boxes and
        /// to PDFHelper.
        /// </summary>
        Point pCDown;
        Point pCUp;
        /// <summary>
        /// Clean copy of the last rendered page without any selection frame, redrawn under the box
        /// on every repaint.
        /// </summary>
        Bitmap pdfImage;
        /// <summary>
        /// Id that SelectedDocument returned after the last load; DrawFile renders only when it is
        /// above zero.
        /// </summary>
        int docID;

        private void PopulateFields()
        {
            // Caption reads as job number, a dash, then job name.
            this.Text = ctl.JobNumber + " - " + ctl.JobName;
            txtPath.Text = ctl.Path;
            txtNumber.Text = ctl.JobNumber;
            txtJobName.Text = ctl.JobName;
            txtDocument.Text = ctl.Document;
            txtUserName.Text = ctl.UserName;
            txtPrinter.Text = ctl.SourcePrinter;
            // Fixed day/month/year pattern, so the time reads the same whatever the user's
            // culture.
            txtDateTime.Text = ctl.SpoolDateTime.ToString("dd/MM/yyyy HH:mm:ss");
            txtSize.Text = ctl.Size.ToString();
            txtTemplate.Text = ctl.TemplateID;
            chkActionPrinting.Checked = ctl.ActionPrint;
            chkActionSigning.Checked = ctl.ActionSign;
            chkActionArchiving.Checked = ctl.ActionArchive;
            chkActionMailing.Checked = ctl.ActionMail;

            // The log tab is filled at the same time as the details.
            LoadLog();
        }

        private void DrawFile()
        {
            // A 1x1 placeholder stays if nothing renders; the mouse handlers test for an area of
            // exactly 1 to ignore clicks on it.
            pbViewer.Image = new System.Drawing.Bitmap(1, 1);
            // The document of the previous redraw goes before the next is loaded.
            Statics.QPDF.ClosePath();
            Statics.QPDF.RemoveDocument(docID);
            // Load the file
            Statics.QPDF.LoadFromFile(tsbJobFile.Checked ? ctl.JobFile : ctl.CnvFile, "");
            docID = Statics.QPDF.SelectedDocument();
            // Set the image content
            if (docID > 0)
            {
                // Adjust the requested page if not possible
                if (page > Statics.QPDF.PageCount())
                {
                    // This is what makes the Last button work: it sets page to int.MaxValue and
                    // this clamps it, e.g. to 4 for a four-page file.
                    page = Statics.QPDF.PageCount();
                }
                // Select the page
                Statics.QPDF.SelectPage(page);
                // Combine the Content Streams
                Statics.QPDF.CombineContentStreams();

                Statics.QPDF.SetOrigin(1);
                if (tsbMarkText.Checked)
                {
                    // Text items come from the job's strings file when one is set, otherwise from
                    // the page itself; the text is split into records at a quote followed by CR
                    // LF.
                    foreach (string l in Regex.Split(string.IsNullOrWhiteSpace(ctl.PdfStringsFile) ? Statics.QPDF.GetPageText(3) : PDFHelper.ExtractPageTextFromStringsFile(ctl.PdfStringsFile, Statics.QPDF.SelectedPage()), "\"\r\n"))
                    {
                        // Records with fewer than ten commas are skipped, and any parse failure is
                        // swallowed, so a bad record just gets no marker.
                        try
                        {
                            // 26-11-19 => Check for existing delimiters
                            if (Regex.Matches(l, ",").Count < 10)
                                continue;
                            double Left = Double.Parse(l.Split(",".ToCharArray())[3], CultureInfo.InvariantCulture);
                            double Top = Double.Parse(l.Split(",".ToCharArray())[4], CultureInfo.InvariantCulture);
                            double aLeft = Double.Parse(l.Split(",".ToCharArray())[5], CultureInfo.InvariantCulture);
                            double Path = Double.Parse(l.Split(",".ToCharArray())[6], CultureInfo.InvariantCulture);
                            double Right = Double.Parse(l.Split(",".ToCharArray())[7], CultureInfo.InvariantCulture);
                            double Bottom = Double.Parse(l.Split(",".ToCharArray())[8], CultureInfo.InvariantCulture);
                            double aRight = Double.Parse(l.Split(",".ToCharArray())[9], CultureInfo.InvariantCulture);
                            double aBottom = Double.Parse(l.Split(",".ToCharArray())[10], CultureInfo.InvariantCulture);
                            string Text = l.Split(",".ToCharArray())[11].Replace("\r", "").Replace("\"", "");
                            // Only the Left, Top, Right and Bottom fields are used: a circle of
                            // radius 5 at the top-left corner and a box spanning Left to Right and
                            // Bottom to Top.
                            Statics.QPDF.DrawCircle(Left, Top, 5,0);
                            Statics.QPDF.DrawBox(Left, Bottom, Right - Left, Top - Bottom,0);
                        }
                        catch { }
                    }
                }
                // Display the image
                int Resolution = 72;
                // With Resolution fixed at 72 the last factor is 1, so a page width of 612 at zoom
                // 150 gives 918.
                double origWidth = Statics.QPDF.PageWidth() * (zoom / 100.0) * (Resolution/72.0);
                double origHeight = Statics.QPDF.PageHeight() * (zoom / 100.0) * (Resolution / 72.0);
                // A rotation of 90 or 270 gives 1 from rotation/90 % 2, which swaps width and
                // height so the bitmap matches the turned page.
                Bitmap bmp = new Bitmap(Convert.ToInt32(Statics.QPDF.PageRotation() / 90 % 2 == 0 ? origWidth  : origHeight),
                    Convert.ToInt32(Statics.QPDF.PageRotation() / 90 % 2 != 0 ? origWidth : origHeight));
                
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // The page is rendered straight into the bitmap through its device context,
                    // which is released before the Graphics is disposed.
                    IntPtr hdc = g.GetHdc();
                    Statics.QPDF.SetRenderScale(zoom / 100.0);
                    Statics.QPDF.RenderPageToDC(Resolution, page, hdc);
                    g.ReleaseHdc(hdc);
                }
                pbViewer.Width = bmp.Width;
                pbViewer.Height = bmp.Height;
                pbViewer.Image = bmp;
                // Setting this text can raise tstPageNumber_TextChanged, which calls DrawFile
                // again; it settles once the text already equals the page.
                tstPageNumber.Text = page.ToString();
                tslPages.Text = "/" + Statics.QPDF.PageCount().ToString();
                // Writing the zoom text raises tscZoom_TextChanged and another DrawFile, so it is
                // left alone while the user is typing in the box.
                if (!tscZoom.Focused)
                {
                    tscZoom.Text = zoom.ToString();
                }
                // Kept as a separate copy so the mouse handlers can restore a clean page after
                // drawing frames onto the displayed one.
                pdfImage = (Bitmap)bmp.Clone();
            }
        }

        private void DrawReversibleRectangle(Point p1, Point p2)
        {
            Rectangle scPoints = new Rectangle();
            // Picture-box points are shifted by the split container, its first panel and the
            // picture box position (which moves when the panel scrolls), then turned into screen
            // points for the reversible frame.
            Point scOffset = new Point(scSplitPanels.Left + scSplitPanels.Panel1.Left, scSplitPanels.Top + scSplitPanels.Panel1.Top);
            Point pbOffset = new Point(pbViewer.Left, pbViewer.Top);
            p1.Offset(scOffset);
            p1.Offset(pbOffset);
            p1 = PointToScreen(p1);
            p2.Offset(scOffset);
            p2.Offset(pbOffset);
            p2 = PointToScreen(p2);
            // The frame is normalized so width and height are never negative whichever way the
            // mouse was dragged.
            scPoints.X = (p1.X < p2.X) ? p1.X : p2.X;
            scPoints.Width = (p1.X < p2.X) ? p2.X - p1.X : p1.X - p2.X;
            scPoints.Y = (p1.Y < p2.Y) ? p1.Y : p2.Y;
            scPoints.Height = (p1.Y < p2.Y) ? p2.Y - p1.Y : p1.Y - p2.Y;
            // The frame is XOR-drawn on the screen, so drawing the same rectangle a second time
            // erases it; the mouse handlers rely on this.
            ControlPaint.DrawReversibleFrame(scPoints, Color.Red, FrameStyle.Dashed);
        }

        private void SetCapture()
        {
            // Normalizes the unscaled corners; e.g. pCDown (50,80) and pCUp (20,100) give Left 20,
            // Top 80, Width 30, Height 20.
            Rectangle r = new Rectangle(Math.Min(pCDown.X, pCUp.X), Math.Min(pCDown.Y, pCUp.Y),
                    Math.Abs(pCUp.X - pCDown.X), Math.Abs(pCUp.Y - pCDown.Y));

            // Writing these boxes raises Rect_TextChanged; it does nothing while bHaveMouse is
            // true.
            txtTop.Text = r.Top.ToString();
            txtLeft.Text = r.Left.ToString();
            txtHeight.Text = r.Height.ToString();
            txtWidth.Text = r.Width.ToString();
            // The radio buttons pick the extraction mode; PDFHelper takes top, left, height, width
            // in that order plus the strings file.
            if (rdoSingle.Checked)
            {
                txtExtracted.Text = PDFHelper.GetText(r.Top, r.Left, r.Height, r.Width, ctl.PdfStringsFile);
            }
            if (rdoConcat.Checked)
            {
                txtExtracted.Text = PDFHelper.GetLine(r.Top, r.Left, r.Height, r.Width, false, " ", false, ctl.PdfStringsFile);
            }
            if (rdoEmail.Checked)
            {
                txtExtracted.Text = PDFHelper.GetEmail(r.Top, r.Left, r.Height, r.Width, ctl.PdfStringsFile);
            }
        }

        private void LoadLog()
        {
            // Cleared first so Refresh Log replaces the rows instead of appending.
            dgvLog.Rows.Clear();

            foreach (LogFile.Message m in ctl.Log.GetMessages())
            {
                DataGridViewRow row = new DataGridViewRow();
                // CreateCells builds cells in the grid's column order, so indices 0 to 5 are icon,
                // number, code, event, time and info even if the user has reordered the columns on
                // screen.
                row.CreateCells(dgvLog);
                ((DataGridViewImageCell)row.Cells[0]).Value = m.Type.GetIcon();
                ((DataGridViewImageCell)row.Cells[0]).ValueIsIcon = true;
                ((DataGridViewTextBoxCell)row.Cells[1]).Value = m.Num.ToString();
                ((DataGridViewTextBoxCell)row.Cells[2]).Value = m.Type.Code.ToString();
                ((DataGridViewTextBoxCell)row.Cells[3]).Value = m.Type.Description;
                ((DataGridViewTextBoxCell)row.Cells[4]).Value = m.Time.ToString("dd/MM/yyyy HH:mm:ss");
                ((DataGridViewTextBoxCell)row.Cells[5]).Value = m.Info;

                // Each log message becomes one row, in the order GetMessages returns them.
                dgvLog.Rows.Add(row);
            }
        }

        public JobWindow(JobControl ctl)
        {
            // Controls must exist before the fields below are filled and the first page is drawn.
            InitializeComponent();
            this.ctl = ctl;
            this.page = 1;
            this.zoom = 100;
            this.bHaveMouse = false;
            this.pDown = new Point(0, 0);
            this.pUp = new Point(0, 0);
            this.pCDown = new Point(0, 0);
            this.pCUp = new Point(0, 0);
            // Details and the first render, at page 1 and zoom 100, happen here, before the Load
            // event applies saved window settings.
            PopulateFields();
            DrawFile();
        }

        private void JobWindow_Load(object sender, EventArgs e)
        {
            Location = Settings.Default.JobWindowLocation;
            // A saved X of -32000 is where Windows puts a minimized window, so the window is moved
            // back on screen.
            if (Location.X == -32000) Location = new Point(100, 100);
            Size size = Settings.Default.JobWindowSize;
            Size = Settings.Default.JobWindowSize;
            if (Settings.Default.JobWindowMaximized) WindowState = FormWindowState.Maximized;
            // Restored after the size so the saved splitter position fits the restored width.
            scSplitPanels.SplitterDistance = Settings.Default.JobWindowSplit;

            dgvLog.Columns["colIcon"].Width = Settings.Default.JobWindowGridIcon;
            dgvLog.Columns["colNumber"].Width = Settings.Default.JobWindowGridNo;
            dgvLog.Columns["colCode"].Width = Settings.Default.JobWindowGridCode;
            dgvLog.Columns["colEvent"].Width = Settings.Default.JobWindowGridEvent;
            dgvLog.Columns["colDateTime"].Width = Settings.Default.JobWindowGridTime;
            dgvLog.Columns["colInfo"].Width = Settings.Default.JobWindowGridInfo;
        }

        private void JobWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // docID is the document the last DrawFile loaded; it stays selected while the window is
            // open, so the region text is read from the page shown.
            Statics.QPDF.ClosePath();
            // The QPDF document is removed so it does not stay loaded after the window closes.
            Statics.QPDF.RemoveDocument(docID);

            Settings.Default.JobWindowLocation = Location;
            Settings.Default.JobWindowMaximized = (WindowState == FormWindowState.Maximized);
            // When maximized or minimized, RestoreBounds holds the normal size, so reopening
            // restores that instead of the maximized size.
            if (WindowState == FormWindowState.Normal) Settings.Default.JobWindowSize = Size;
            else Settings.Default.JobWindowSize = RestoreBounds.Size;
            Settings.Default.JobWindowSplit = scSplitPanels.SplitterDistance;

            Settings.Default.JobWindowGridIcon = dgvLog.Columns["colIcon"].Width;
            Settings.Default.JobWindowGridNo = dgvLog.Columns["colNumber"].Width;
            Settings.Default.JobWindowGridCode = dgvLog.Columns["colCode"].Width;
            Settings.Default.JobWindowGridEvent = dgvLog.Columns["colEvent"].Width;
            Settings.Default.JobWindowGridTime = dgvLog.Columns["colDateTime"].Width;
            Settings.Default.JobWindowGridInfo = dgvLog.Columns["colInfo"].Width;

            // Everything set above is only persisted by this Save call.
            Settings.Default.Save();
        }

        private void tsbCnvFile_Click(object sender, EventArgs e)
        {
            // Both buttons toggle on click, so the pair is forced to act like one choice; clicking
            // the checked one leaves it checked.
            tsbCnvFile.Checked = true;
            tsbJobFile.Checked = false;
            DrawFile();
        }

        private void tsbJobFile_Click(object sender, EventArgs e)
        {
            tsbCnvFile.Checked = false;
            tsbJobFile.Checked = true;
            DrawFile();
        }

        private void tsbMarkText_Click(object sender, EventArgs e)
        {
            // Redraws so the text markers appear or vanish according to the button's new checked
            // state.
            DrawFile();
        }

        private void tsbPageFirst_Click(object sender, EventArgs e)
        {
            page = 1;
            DrawFile();
        }

        private void tsbPagePrevious_Click(object sender, EventArgs e)
        {
            // Page never goes below 1 here.
            if (page > 1) page--;
            DrawFile();
        }

        private void tstPageNumber_TextChanged(object sender, EventArgs e)
        {
            // Anything that is not a positive integer puts the current page back into the box,
            // which raises this handler again with a valid value.
            if (int.TryParse(tstPageNumber.Text, out int p) && p > 0)
            {
                page = p;
            }
            else
            {
                tstPageNumber.Text = page.ToString();
            }
            DrawFile();
        }

        private void tsbPageNext_Click(object sender, EventArgs e)
        {
            // No upper check here; DrawFile lowers page to the last page.
            page++;
            DrawFile();
        }

        private void tsbPageLast_Click(object sender, EventArgs e)
        {
            // DrawFile clamps this to the page count.
            page = int.MaxValue;
            DrawFile();
        }

        private void tsbZoomOut_Click(object sender, EventArgs e)
        {
            // Steps by 25 with a floor of 25; e.g. 40 becomes 15 and is raised to 25.
            zoom -= 25;
            if (zoom < 25) zoom = 25;
            DrawFile();
            // Recomputes the on-screen selection from the unscaled text box values at the new zoom
            // so the box stays over the same page area.
            Rect_TextChanged(null, null);
            // Paints the clean page and the rescaled selection straight onto the picture box.
            using (Graphics g = pbViewer.CreateGraphics())
            {
                g.DrawImage(pdfImage, new Point(0, 0));
                g.DrawRectangle(Pens.Red, Math.Min(pDown.X, pUp.X), Math.Min(pDown.Y, pUp.Y),
                                Math.Abs(pDown.X - pUp.X), Math.Abs(pDown.Y - pUp.Y));
            }                            
        }

        private void tscZoom_TextChanged(object sender, EventArgs e)
        {
            if (int.TryParse(tscZoom.Text, out int z) && z > 0)
            {
                // Typed values are capped at 1000, so 1500 becomes 1000; any positive value below
                // 25 is accepted.
                zoom = Math.Min(z, 1000);
            }
            else
            {
                tscZoom.Text = zoom.ToString();
            }
            DrawFile();
            Rect_TextChanged(null, null);
            using (Graphics g = pbViewer.CreateGraphics()) 
            {
                g.DrawImage(pdfImage, new Point(0, 0));
                g.DrawRectangle(Pens.Red, Math.Min(pDown.X, pUp.X), Math.Min(pDown.Y, pUp.Y),
                                Math.Abs(pDown.X - pUp.X), Math.Abs(pDown.Y - pUp.Y));
            }

        }

        private void tscZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every list item is a whole number, so parsing a chosen item succeeds.
            zoom = int.Parse(tscZoom.Text);
            DrawFile();
            Rect_TextChanged(null, null);
            using (Graphics g = pbViewer.CreateGraphics())
            {
                g.DrawImage(pdfImage, new Point(0, 0));
                g.DrawRectangle(Pens.Red, Math.Min(pDown.X, pUp.X), Math.Min(pDown.Y, pUp.Y),
                                Math.Abs(pDown.X - pUp.X), Math.Abs(pDown.Y - pUp.Y));
            }
        }

        private void tsbZoomIn_Click(object sender, EventArgs e)
        {
            // Steps by 25 up to a ceiling of 1000.
            zoom += 25;
            if (zoom > 1000) zoom = 1000;
            DrawFile();
            Rect_TextChanged(null, null);
            using (Graphics g = pbViewer.CreateGraphics())
            {
                g.DrawImage(pdfImage, new Point(0, 0));
                g.DrawRectangle(Pens.Red, Math.Min(pDown.X, pUp.X), Math.Min(pDown.Y, pUp.Y),
                                Math.Abs(pDown.X - pUp.X), Math.Abs(pDown.Y - pUp.Y));
            }
        }

        private void pbViewer_MouseDown(object sender, MouseEventArgs e)
        {
            // A 1x1 image is the placeholder from DrawFile, meaning no page is shown, so the click
            // is ignored.
            if (((pbViewer.Image.Height * pbViewer.Image.Width)) != 1)
            {
                this.bHaveMouse = true;
                // Putting back the clean page removes the frame from the previous selection.
                pbViewer.Image = (Bitmap)this.pdfImage.Clone();
                this.pDown.X = e.X;
                this.pDown.Y = e.Y;
                this.pUp.X = e.X;
                this.pUp.Y = e.Y;
                // Dividing by zoom/100 gives page coordinates; at zoom 200 a click at (300,150)
                // becomes (150,75).
                this.pCDown.X = (int)(this.pDown.X / (this.zoom / 100.0));
                this.pCDown.Y = (int)(this.pDown.Y / (this.zoom / 100.0));
                // Zero-size first frame, so the first MouseMove has something to erase.
                DrawReversibleRectangle(pDown, pUp);
                txtLeft.Text = pCDown.X.ToString();
                txtTop.Text = pCDown.Y.ToString();
                txtHeight.Text = "0";
                txtWidth.Text = "0";
            }
        }

        private void pbViewer_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.bHaveMouse == true)
            {
                // Erases the previous XOR frame before drawing the new one.
                DrawReversibleRectangle(pDown, pUp);
                pUp.X = e.X;
                pUp.Y = e.Y;
                pCUp.X = (int)(this.pUp.X / (this.zoom / 100.0));
                pCUp.Y = (int)(this.pUp.Y / (this.zoom / 100.0));
                DrawReversibleRectangle(pDown, pUp);
                // These updates raise Rect_TextChanged, which returns at once because bHaveMouse
                // is true.
                txtTop.Text = (pCDown.Y < pCUp.Y) ? this.pCDown.Y.ToString() : this.pCUp.Y.ToString();
                txtLeft.Text = (pCDown.X < pCUp.X) ? this.pCDown.X.ToString() : this.pCUp.X.ToString();
                txtHeight.Text = Math.Abs(this.pCUp.Y - this.pCDown.Y).ToString();
                txtWidth.Text = Math.Abs(this.pCUp.X - this.pCDown.X).ToString();
            }
        }

        private void pbViewer_MouseUp(object sender, MouseEventArgs e)
        {
            if (((pbViewer.Image.Height * pbViewer.Image.Width)) != 1)
            {
                this.bHaveMouse = false;
                // The last XOR frame is erased before the lasting red rectangle is painted.
                DrawReversibleRectangle(pDown, pUp);
                pUp.X = e.X;
                pUp.Y = e.Y;
                pCUp.X = (int)(this.pUp.X / (this.zoom / 100.0));
                pCUp.Y = (int)(this.pUp.Y / (this.zoom / 100.0));
                using (Graphics g = pbViewer.CreateGraphics())
                {
                    g.DrawImage(pdfImage, new Point(0, 0));
                    g.DrawRectangle(Pens.Red, Math.Min(pDown.X, pUp.X), Math.Min(pDown.Y, pUp.Y),
                                    Math.Abs(pDown.X - pUp.X), Math.Abs(pDown.Y - pUp.Y));
                }
                // Extraction runs once per finished drag, not on every move.
                SetCapture();
            }
        }

        private void rdoSingle_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button losing the check and for the one gaining it, so
            // switching modes runs the extraction twice.
            SetCapture();
        }

        private void rdoConcat_CheckedChanged(object sender, EventArgs e)
        {
            SetCapture();
        }

        private void rdoEmail_CheckedChanged(object sender, EventArgs e)
        {
            SetCapture();
        }

        private void Rect_TextChanged(object sender, EventArgs e)
        {
            if (this.bHaveMouse == false)
            {
                // Set for the duration so the text box writes done by SetCapture below do not
                // re-enter this handler.
                this.bHaveMouse = true;

                int number;
                // Unparsable text counts as 0.
                this.pCDown.X = int.TryParse(txtLeft.Text, out number) ? number : 0;
                this.pCDown.Y = int.TryParse(txtTop.Text, out number) ? number : 0;
                // The far corner is start plus size, with a negative start counted as 0; e.g. Top
                // 80 and Height 20 give pCUp.Y 100.
                this.pCUp.Y = (int.TryParse(txtHeight.Text, out number) ? number : 0) + Math.Max(this.pCDown.Y, 0);
                this.pCUp.X = (int.TryParse(txtWidth.Text, out number) ? number : 0) + Math.Max(this.pCDown.X, 0);

                // Scales back to picture-box pixels; at zoom 150 a Left of 20 becomes 30.
                this.pDown.X = (int)(this.pCDown.X * (this.zoom / 100.0));
                this.pDown.Y = (int)(this.pCDown.Y * (this.zoom / 100.0));
                this.pUp.X = (int)(this.pCUp.X * (this.zoom / 100.0));
                this.pUp.Y = (int)(this.pCUp.Y * (this.zoom / 100.0));
                using (Graphics g = pbViewer.CreateGraphics())
                {
                    g.DrawImage(pdfImage, new Point(0, 0));
                    g.DrawRectangle(Pens.Red, Math.Min(pDown.X, pUp.X), Math.Min(pDown.Y, pUp.Y),
                                    Math.Abs(pDown.X - pUp.X), Math.Abs(pDown.Y - pUp.Y));
                }

                SetCapture();
                this.bHaveMouse = false;
            }
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Copies as "top, left, height, width", the order btnPaste reads back.
            Clipboard.SetText(txtTop.Text + ", " + txtLeft.Text + ", " + txtHeight.Text + ", " + txtWidth.Text);
        }

        private void btnPaste_Click(object sender, EventArgs e)
        {
            try
            {

                string cpText = Clipboard.GetText();
                // A missing field or a value that is not an integer throws and lands in the catch
                // below.
                int top = int.Parse(cpText.Split(",".ToCharArray())[0].Trim());
                int left = int.Parse(cpText.Split(",".ToCharArray())[1].Trim());
                int height = int.Parse(cpText.Split(",".ToCharArray())[2].Trim());
                int width = int.Parse(cpText.Split(",".ToCharArray())[3].Trim());
                // Each assignment raises Rect_TextChanged, which redraws the box and re-extracts
                // text.
                txtTop.Text = top.ToString();
                txtLeft.Text = left.ToString();
                txtHeight.Text = height.ToString();
                txtWidth.Text = width.ToString();
            }
            catch
            {
                // Nothing is changed when the clipboard holds no usable coordinates.
                MessageBox.Show("No legal Coordinates in clipboard!", "Lanrolin");
            }
        }

        private void dgvLog_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Numbers are stored as strings, so this column is compared as integers to put 10
            // after 9; other columns keep the grid's default compare.
            if (e.Column.Name == "colNumber")
            {
                int a = int.Parse(e.CellValue1.ToString());
                int b = int.Parse(e.CellValue2.ToString());
                e.SortResult = a.CompareTo(b);
                e.Handled = true;
            }
        }

        private void pbViewer_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn before the first successful render.
            if (pdfImage == null) return;
            using (Graphics g = pbViewer.CreateGraphics())
            {
                // Redraws the clean page and the current selection so the box survives repaints.
                g.DrawImage(pdfImage, new Point(0, 0));
                g.DrawRectangle(Pens.Red, Math.Min(pDown.X, pUp.X), Math.Min(pDown.Y, pUp.Y),
                                Math.Abs(pDown.X - pUp.X), Math.Abs(pDown.Y - pUp.Y));
            }
        }

        private void tsbRefreshLog_Click(object sender, EventArgs e)
        {
            LoadLog();
        }


        private void JobWindow_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // F1 opens the web help page for this window.
            WebHelp.ShowHelp(WebHelp.Topic.HelpJobWindow);
        }

        private void menuCopyLog_Click(object sender, EventArgs e)
        {
            // Copies only the Info text of the first selected row; Convert.ToString turns a null
            // value into an empty string.
            if (dgvLog.SelectedRows.Count > 0)
                Clipboard.SetText(Convert.ToString(dgvLog.SelectedRows[0].Cells["colInfo"].Value));
        }

        private void dgvLog_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right-click selects the row under the cursor so the context menu's Copy acts
                // on it; outside any row the selection stays empty and Copy does nothing.
                var hit = dgvLog.HitTest(e.X, e.Y);
                dgvLog.ClearSelection();
                if (hit.RowIndex >= 0)
                    dgvLog.Rows[hit.RowIndex].Selected = true;
            }
        }

    }
}
