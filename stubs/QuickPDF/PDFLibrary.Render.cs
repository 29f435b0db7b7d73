// Stands in for the page renderer of the native Quick PDF Library (SetRenderScale, RenderPageToDC). A plain renderer:
// a white page with the page's vector paths, images and text (at their positions, in a system font) drawn with
// System.Drawing onto the device context; on targets without System.Drawing (netstandard2.0) nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuickPDFDLL
{
    public partial class PDFLibrary
    {
        private double renderScale = 1;

        public int SetRenderScale(double RenderScale)
        {
            if (RenderScale <= 0)
            {
                return 0;
            }
            renderScale = RenderScale;
            return 1;
        }

        /// <summary>Draws page Page of the selected document at DPI (times the render scale) onto a GDI device context, rotated as displayed.</summary>
        public int RenderPageToDC(double DPI, int Page, IntPtr DC)
        {
#if NETFRAMEWORK
            var d = Doc;
            if (Page < 1 || Page > d.Pdf.PageCount || DC == IntPtr.Zero || DPI <= 0)
            {
                return 0;
            }
            try
            {
                using (var g = System.Drawing.Graphics.FromHdc(DC))
                {
                    Render(d, Page, g, DPI / 72.0 * renderScale);
                }
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
#else
            return 0;
#endif
        }

#if NETFRAMEWORK
        private static void Render(QDocument d, int pageNumber, System.Drawing.Graphics g, double s)
        {
            var page = d.Pig.GetPage(pageNumber);
            var space = new PigSpace(page);
            double pw = space.DisplayWidth, ph = space.DisplayHeight;
            // PdfPig reports paths and images as the page is displayed (rotated, origin bottom-left).
            g.ResetTransform();
            g.FillRectangle(System.Drawing.Brushes.White, 0, 0, (float)(pw * s), (float)(ph * s));
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.Transform = new System.Drawing.Drawing2D.Matrix((float)s, 0, 0, (float)-s, 0, (float)(s * ph));

            // PdfPig gives images, paths and text apart (not in drawing order): images go first, so a background
            // image leaves the rest visible.
            try
            {
                foreach (var image in page.GetImages())
                {
                    if (!image.TryGetPng(out var png))
                    {
                        continue;
                    }
                    using (var bmp = System.Drawing.Image.FromStream(new MemoryStream(png)))
                    {
                        var b = image.Bounds;
                        var state = g.Save();
                        g.TranslateTransform((float)b.Left, (float)b.Top);
                        g.ScaleTransform(1, -1);
                        g.DrawImage(bmp, 0, 0, (float)b.Width, (float)b.Height);
                        g.Restore(state);
                    }
                }
            }
            catch (Exception)
            {
                // Images PdfPig cannot decode are left out.
            }

            try
            {
                foreach (var path in page.ExperimentalAccess.Paths)
                {
                    if (path.IsClipping || (!path.IsFilled && !path.IsStroked))
                    {
                        continue;
                    }
                    using (var gp = new System.Drawing.Drawing2D.GraphicsPath())
                    {
                        foreach (var sub in path)
                        {
                            gp.StartFigure();
                            foreach (var cmd in sub.Commands)
                            {
                                switch (cmd)
                                {
                                    case UglyToad.PdfPig.Core.PdfSubpath.Line line:
                                        gp.AddLine((float)line.From.X, (float)line.From.Y, (float)line.To.X, (float)line.To.Y);
                                        break;
                                    case UglyToad.PdfPig.Core.PdfSubpath.CubicBezierCurve c:
                                        gp.AddBezier((float)c.StartPoint.X, (float)c.StartPoint.Y, (float)c.FirstControlPoint.X, (float)c.FirstControlPoint.Y,
                                            (float)c.SecondControlPoint.X, (float)c.SecondControlPoint.Y, (float)c.EndPoint.X, (float)c.EndPoint.Y);
                                        break;
                                    case UglyToad.PdfPig.Core.PdfSubpath.Close _:
                                        gp.CloseFigure();
                                        break;
                                }
                            }
                        }
                        if (path.IsFilled)
                        {
                            using (var brush = new System.Drawing.SolidBrush(ToColor(path.FillColor)))
                            {
                                g.FillPath(brush, gp);
                            }
                        }
                        if (path.IsStroked)
                        {
                            using (var pen = new System.Drawing.Pen(ToColor(path.StrokeColor), (float)Math.Max(path.LineWidth, 0.5 / s)))
                            {
                                g.DrawPath(pen, gp);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Pages whose paths PdfPig cannot follow still show their images and text.
            }

            foreach (var block in TextBlocks(d, pageNumber))
            {
                var bl = space.ToDisplay(block.Corners[0]);
                var br = space.ToDisplay(block.Corners[3]);
                double angle = Math.Atan2(br.Y - bl.Y, br.X - bl.X) * 180 / Math.PI;
                var state = g.Save();
                g.TranslateTransform((float)bl.X, (float)bl.Y);
                g.RotateTransform((float)angle);
                g.ScaleTransform(1, -1);
                var style = System.Drawing.FontStyle.Regular;
                var lower = block.Font.ToLowerInvariant();
                if (lower.Contains("bold")) style |= System.Drawing.FontStyle.Bold;
                if (lower.Contains("italic") || lower.Contains("oblique")) style |= System.Drawing.FontStyle.Italic;
                var family = lower.Contains("times") || lower.Contains("serif") && !lower.Contains("sans") ? "Times New Roman" : lower.Contains("courier") || lower.Contains("mono") ? "Courier New" : "Arial";
                using (var font = new System.Drawing.Font(family, (float)Math.Max(1, block.Size), style, System.Drawing.GraphicsUnit.Pixel))
                using (var brush = new System.Drawing.SolidBrush(System.Drawing.ColorTranslator.FromHtml("#" + block.Color)))
                {
                    float ascent = font.Size * font.FontFamily.GetCellAscent(style) / font.FontFamily.GetEmHeight(style);
                    g.DrawString(block.Text, font, brush, 0, -ascent, System.Drawing.StringFormat.GenericTypographic);
                }
                g.Restore(state);
            }
            g.ResetTransform();
        }

        private static System.Drawing.Color ToColor(UglyToad.PdfPig.Graphics.Colors.IColor color)
        {
            try
            {
                if (color == null)
                {
                    return System.Drawing.Color.Black;
                }
                var rgb = color.ToRGBValues();
                Func<double, int> c = v => (int)Math.Round(Math.Max(0, Math.Min(1, v)) * 255);
                return System.Drawing.Color.FromArgb(c(rgb.r), c(rgb.g), c(rgb.b));
            }
            catch (Exception)
            {
                return System.Drawing.Color.Black;
            }
        }
#endif
    }
}
