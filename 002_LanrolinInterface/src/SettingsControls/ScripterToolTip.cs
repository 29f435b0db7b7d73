/*
 * An owner-drawn ToolTip that shows its title in bold above the control's tip text, on a white box
 * with a gray border. The Popup handler measures both strings to set the size, and the Draw
 * handler then paints into those bounds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Lanrolin.Interface.SettingsControls
{
    public class ScripterToolTip : ToolTip
    {
        /// <summary>
        /// Shared by all instances and used only for measuring in OnPopup; drawing uses the event's
        /// own font.
        /// </summary>
        private static readonly Font FONT_BD = new Font("Courier New", 9.75f, FontStyle.Bold, GraphicsUnit.Point);
        private static readonly Font FONT_RG = new Font("Courier New", 9.75f, FontStyle.Regular, GraphicsUnit.Point);
        private static readonly TextFormatFlags TEXT_FORMAT_FLAGS = TextFormatFlags.HorizontalCenter | TextFormatFlags.NoClipping | TextFormatFlags.VerticalCenter | TextFormatFlags.LeftAndRightPadding;

        private IContainer components;

        public ScripterToolTip(IContainer container)
            : base(container)
        {
            // Without OwnerDraw the Draw event is not raised and the default rendering is used.
            this.OwnerDraw = true;
            this.Popup += new PopupEventHandler(this.OnPopup);
            this.Draw += new DrawToolTipEventHandler(this.OnDraw);
        }

        private void OnPopup(object sender, PopupEventArgs e)
        {
            // ToolTipTitle is one value for the whole ToolTip, so every associated control shows
            // the same title.
            string title = (sender as ToolTip).ToolTipTitle;
            string description = (sender as ToolTip).GetToolTip(e.AssociatedControl); ;

            using (Graphics g = e.AssociatedControl.CreateGraphics())
            {
                Size bdSize = TextRenderer.MeasureText(g, title, FONT_BD, Size.Empty, TEXT_FORMAT_FLAGS);
                Size rgSize = TextRenderer.MeasureText(g, description, FONT_RG, Size.Empty, TEXT_FORMAT_FLAGS);

                int height = bdSize.Height + rgSize.Height;
                // The lines are stacked, so heights add and the wider line sets the width: a
                // 120×16 title and a 200×16 text give a 210×37 tooltip.
                int width = Math.Max(bdSize.Width, rgSize.Width);

                e.ToolTipSize = new System.Drawing.Size(width + 10, height + 5); // Space for borders
            }
        }

        private void OnDraw(object sender, DrawToolTipEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            SolidBrush brush = new SolidBrush(Color.FromArgb(255, 87, 87, 87));

            g.FillRectangle(Brushes.White, e.Bounds);
            // DrawRectangle covers one pixel more than the given width and height, so subtracting
            // 1 keeps the right and bottom edges inside the bounds.
            g.DrawRectangle(Pens.Gray, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            g.DrawString((sender as ScripterToolTip).ToolTipTitle, 
                new Font(e.Font, FontStyle.Bold), 
                brush, 
                new PointF(e.Bounds.X + 5, e.Bounds.Y), 
                StringFormat.GenericDefault);
            // The text goes one font height below the title, at the same 5-pixel left inset.
            g.DrawString(e.ToolTipText, 
                e.Font, 
                brush, 
                new PointF(e.Bounds.X + 5, e.Bounds.Y + e.Font.Height), 
                StringFormat.GenericDefault);
            
            brush.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
