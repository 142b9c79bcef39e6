using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AcuVis2
{
    /// <summary>
    /// Empty designer category, so the file opens as code rather than in the form designer.
    /// </summary>
    [DesignerCategory("")]
    public class BorderedGroupBox : GroupBox
    {
        //
        // Allow border to stretch all the way round onto a color that may
        //  differ from the background color of the groupbox?
        //
        // *In principle, I could set the background color of the groupbox
        //  to the on top of color, but that would require changes throughout
        //  the various visualization tooltips etc.

        private System.ComponentModel.IContainer components;
        private Color _borderColor = Color.FromArgb(181, 177, 176);
        /// <summary>
        /// Setting this does not invalidate, so a new colour shows only on the next repaint.
        /// </summary>
        public Color BorderColor { get => _borderColor; set => _borderColor = value; }
        private bool roundedCorners = true;

        /// <summary>
        /// Returns a Win32 COLORREF, laid out 0x00BBGGRR, not an ARGB value.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "GetPixel")]
        private static extern int GetPixel(IntPtr hDC, int x, int y);


        [Category("Rounded Border")]
        [Description("Curve the border corners")]
        [Browsable(true)]
        public bool RoundedCorners
        {
            get { return roundedCorners; }
            set
            {
                roundedCorners = value;
                Invalidate();
            }
        }

        private Color onTopOfColor = SystemColors.Control;

        [Category("Button ontop of color")]
        [Description("Color that button is on top of")]
        [Browsable(true)]
        public Color OntopOfColor
        {
            get { return onTopOfColor; }
            set
            {
                onTopOfColor = value;
                Invalidate();
            }
        }

        public BorderedGroupBox()
        {
            InitializeComponent();

            // Each paint clears the whole box before drawing the border and corner fill; double
            // buffering keeps that cleared state off screen.
            DoubleBuffered = true; // required
        }

        /// <summary>
        /// Per-row x extent of the corner fill, with row 0 at the top of the clip rectangle. Rows
        /// past the end of the table get no fill.
        /// </summary>
        private static int[] CachedBorderWidths =
        {
            44,
            18,
            15,
            13,
            11,
            10,
            8,
            7,
            6,
            5,
            5,
            4,
            3,
            3,
            2,
            2,
            1,
            1,
            1,
            0
        };

        private static bool cached = true;

        protected override void OnPaint(PaintEventArgs e)
        {
            const int yTextOffset = 6;
            const int xTextOffset = 20;

            var roundingSize = 45; //make bigger for more obvious round, smaller for less obvious

            var dirtyArea = e.ClipRectangle;
            // All drawing is placed relative to the clip rectangle, so a small partial repaint is
            // turned into a full one instead.
            if (dirtyArea.Width < Math.Min(roundingSize, Width) || dirtyArea.Height < Math.Min(roundingSize, Height))
            {
                Invalidate();
                return;
            }

            // The corner fill relies on exact pixel positions and colours, which antialiased edges
            // would blend.
            e.Graphics.SmoothingMode = SmoothingMode.None; // essential!!

            //erase whole group box before starting to draw the new border
            e.Graphics.Clear(BackColor);

            //usually I would use "this.ClientRectangle" but the clipping rectangle sometimes messes that up
            var borderPaintArea = new Rectangle(0, 0, Width, Height);

            var borderPen = new Pen(BorderColor, 1);
            borderPaintArea.Inflate(-1, -1); //clipping space is exclusive, so make smaller before drawing
            if (RoundedCorners)
            {
                var rounded = RoundedButton.RoundedRectangle(borderPaintArea, roundingSize);
                e.Graphics.DrawPath(borderPen, rounded);
                rounded.Dispose();
            }
            else
            {
                e.Graphics.DrawRectangle(borderPen, borderPaintArea);
            }

            //now the text
            //don't attempt to draw the text if it won't fit, it will only cause the Win32 HeapAlloc access violation during rendering.
            var textSize = TextRenderer.MeasureText(Text, Font);
            var textArea = e.ClipRectangle;
            textArea.X += xTextOffset;
            textArea.Y += yTextOffset;
            // A caption measuring 80x15 gets a 92x15 box at the clip origin plus (20, 6), and is
            // drawn only if that whole box lies inside the clip.
            textArea.Width = (textSize.Width + 12);
            textArea.Height = (textSize.Height);
            if (e.ClipRectangle.Contains(textArea))
            {
                using (var textBrush = new SolidBrush(ForeColor))
                    e.Graphics.DrawString(Text, Font, textBrush, textArea);
            }

            if (roundedCorners)
            {
                // Draw a border across the top right and left corners to fill in the missing lines
                // It's quite hard to reliably know *which* corners you need to draw.

                var ontop = new Pen(onTopOfColor);

                var cornerRowCount = roundingSize; // fixed count, same as the rounding size

                if (!cached)
                {
                    CachedBorderWidths = new int[cornerRowCount];
                    var bordercolor = borderPen.Color.ToArgb();
                    // Swap red and blue and drop alpha to compare with GetPixel: (181,177,176) is
                    // ARGB 0xFFB5B1B0 and COLORREF 0x00B0B1B5.
                    var bordercolorFlip = ((bordercolor & 0xFF0000) >> 16) | (bordercolor & 0x00FF00) | ((bordercolor & 0x0000FF) << 16);
                    for (var i = 0; i < cornerRowCount; i++)
                    {
                        //new attempt that does not set off alarms
                        var y = e.ClipRectangle.Top + i;
                        var x = e.ClipRectangle.X;
                        // Taken per row and released before the next Graphics call, since the
                        // Graphics cannot be used while the handle is held.
                        var hdc = e.Graphics.GetHdc();
                        var xEnd = x + roundingSize;
                        try
                        {
                            // Scan right from the clip's left edge to a border-coloured pixel, at
                            // most roundingSize pixels.
                            while ((GetPixel(hdc, x, y) != bordercolorFlip) && (x < xEnd))
                            {
                                x++;
                            }
                        }
                        catch (Exception)
                        {
                        }
                        e.Graphics.ReleaseHdc(hdc);
                        // Store the last column before the border. If none was found, this is the
                        // clip's left edge plus roundingSize - 1.
                        CachedBorderWidths[i] = x - 1;
                    }

                    // The flag is static, so one table serves every instance. A wide second row
                    // leaves it false and the next paint measures again.
                    if (CachedBorderWidths[1] < 25)
                    {
                        cached = true;
                    }
                }


                for (var k = 0; k < cornerRowCount; k++)
                {
                    var y = e.ClipRectangle.Top + k;

                    if (k >= CachedBorderWidths.Length)
                    {
                        break;
                    }

                    var xOne = CachedBorderWidths[k];
                    var xTwo = e.ClipRectangle.X + e.ClipRectangle.Width;
                    // Top corners are filled only when the repaint starts within roundingSize of
                    // the top.
                    if (dirtyArea.Top < roundingSize)
                    {
                        e.Graphics.DrawLine(ontop, e.ClipRectangle.X, y, xOne, y);
                        e.Graphics.DrawLine(ontop, xTwo - xOne, y, xTwo, y);
                    }

                    // Bottom corners are filled only when the repaint spans nearly the full
                    // height, e.g. more than 155 rows of a 200-high box.
                    if (dirtyArea.Height > Height - roundingSize)
                    {
                        y = e.ClipRectangle.Top + e.ClipRectangle.Height - k;
                        e.Graphics.DrawLine(ontop, e.ClipRectangle.X, y, xOne, y);
                        e.Graphics.DrawLine(ontop, xTwo - xOne, y, xTwo, y);
                    }
                }
                ontop.Dispose();
            }
            borderPen.Dispose();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
