/*
 * Draws a button with a rounded border, black by default, and paints the corners outside the
 * border in the color the button sits on. OnPaint lets the base Button draw first, then draws the
 * rounded path two pixels in from the edge. For each clip row it scans pixels from the left with
 * GDI GetPixel until it meets the border color, fills up to that point with the background color,
 * and mirrors the same width on the right. Both color properties invalidate the control, so a
 * change shows on the next paint.
 */
using System;
using System.Drawing;      // for Rectangle
using System.Windows.Forms;
using System.Drawing.Drawing2D;   // for GraphicsPath
using System.Runtime.InteropServices; // For GetPixel
using System.ComponentModel;
namespace AcuVis2
{ 
    [DesignerCategory("")]
    public class RoundedButton : Button
    {
        private IContainer components;
        /// <summary>
        /// This value is used as the width and height of each corner arc's bounding box, so each
        /// corner curve spans 15 pixels.
        /// </summary>
        private const int radius = 15;
        private Color roundedBorderColor = Color.Black;
        private Color onTopOfColor = SystemColors.Control;
        [Category("Border Color"), Description("Button Border Color"), Browsable(true)]
        public Color ButtonBorderColor
        {
            get { return roundedBorderColor; }
            set { roundedBorderColor = value; this.Invalidate(); }
        }

        [Category("Button ontop of color"), Description("Color that button is on top of"), Browsable(true)]
        public Color ButtonOntopColor
        {
            get { return onTopOfColor; }
            set { onTopOfColor = value; this.Invalidate(); }
        }

        [DllImport("gdi32.dll")]
        static extern int GetPixel(IntPtr hDC, int x, int y);

        public RoundedButton()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A clip narrower than the control (the corner fill mirrors each row across the clip) or
            // lower than the corner size turns into a full repaint of the control instead of a partial one.
            if (e.ClipRectangle.Width < Width || e.ClipRectangle.Height < Math.Min(radius, Height))
            {
                this.Invalidate();
                return;
            }
            Pen border = new Pen(roundedBorderColor, 1);
            Pen background = new Pen(onTopOfColor);

            base.OnPaint(e);

            Rectangle r = new Rectangle(0, 0, Width, Height);
            r.Inflate(-2, -2);
            GraphicsPath path = RoundedRectangle(r, radius);

            e.Graphics.DrawPath( border, path);


            int bc = border.Color.ToArgb();
            // GetPixel returns a COLORREF with red in the low byte, while ToArgb puts blue there,
            // so the red and blue bytes are swapped here. For example, ARGB 0xFFFF0000 (red)
            // becomes 0x0000FF.
            int colrgb = ((bc & 0x00FF0000) >> 16) | (bc & 0x0000FF00) | ((bc & 0x000000FF) << 16);
            int yEnd = e.ClipRectangle.Top + e.ClipRectangle.Height;
            for (int y = e.ClipRectangle.Top; y < yEnd; y++)
            {
                int xx = e.ClipRectangle.X;
                // The device context is taken for each row and released before drawing, because
                // Graphics drawing calls fail while its HDC is held.
                IntPtr hdc = e.Graphics.GetHdc();
                // The scan stops at half the clip width plus 10. For example, a clip at X 0 that
                // is 100 pixels wide stops at 60. A row with no border pixel is therefore filled
                // that far from both sides.
                int xEnd = xx + e.ClipRectangle.Width / 2+10;
                try
                {
                    while (GetPixel(hdc, xx, y) != colrgb && xx < xEnd)
                        xx++;
                }
                catch (Exception)
                {
                    ;
                }
                e.Graphics.ReleaseHdc(hdc);
                // Steps back one pixel so the fill ends just left of the border pixel that was
                // found.
                xx--;
                e.Graphics.DrawLine(background, e.ClipRectangle.X, y, xx, y );

                // The left fill width is reused from the right edge, which depends on the path
                // being symmetric.
                int w=xx-e.ClipRectangle.X;
                int xRight = e.ClipRectangle.X + e.ClipRectangle.Width;
                e.Graphics.DrawLine(background, xRight-w, y, xRight, y);
            }
            border.Dispose();
            background.Dispose();
            path.Dispose();

        }

        /// <summary>
        /// A radius greater than the height is capped at the height, and zero or less gives an
        /// empty path. The four arcs run clockwise from the top-left corner, and the path joins
        /// them with straight edges before CloseFigure.
        /// </summary>
        public static GraphicsPath RoundedRectangle(Rectangle bounds, float radius)
        {
            if (radius > bounds.Height )
                radius = bounds.Height;

            GraphicsPath path = new GraphicsPath();
            if (radius > 0)
            {
                path.AddArc(bounds.Left, bounds.Top, radius, radius, 180, 90);
                path.AddArc(bounds.Right - radius, bounds.Top, radius, radius, 270, 90);
                path.AddArc(bounds.Right - radius, bounds.Bottom - radius, radius, radius, 0, 90);
                path.AddArc(bounds.Left, bounds.Bottom - radius, radius, radius, 90, 90);
                path.CloseFigure();
            }
            return path;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
