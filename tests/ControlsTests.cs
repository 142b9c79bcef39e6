/*
 * Checks how custom controls paint and position their pointer. Paint calls a control's protected
 * OnPaint into an offscreen bitmap, limited to a clip rectangle, and Pixels counts the pixels of
 * one colour in that bitmap. Each paint test then asserts a count of zero or non-zero, and the
 * dial test asserts the pointer's Angle.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace AcuVis2.Tests
{
    public class ControlsTests
    {
        // The control's own paint, as the window system asks for it, of this part of the control, into a bitmap.
        static Bitmap Paint(Control c, Rectangle clip)
        {
            var bitmap = new Bitmap(c.Width, c.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // SetClip keeps drawing inside the clip, so a partial repaint touches only that
                // area, as a real repaint would.
                g.SetClip(clip);
                // OnPaint is protected, so it is called by reflection; the PaintEventArgs carries
                // the same clip the control sees.
                typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new PaintEventArgs(g, clip) });
            }
            return bitmap;
        }

        static int Pixels(Bitmap bitmap, Color color)
        {
            // Colours are compared by ToArgb because Color equality also compares names, and a
            // pixel read back never equals a named colour such as Color.Red.
            int n = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        n++;
            return n;
        }

        [Fact]
        public void DialWithACaptionBeginningWithASpacePaints()
        {
            // Running the paint on a task with a 10 s wait turns a paint that never returns into a
            // failed assert rather than a hung test run.
            using (var dial = new Dial { Size = new Size(200, 200), Text = " Wind speed" })
                Assert.True(Task.Run(() => Paint(dial, dial.ClientRectangle)).Wait(10000));
        }

        [Fact]
        public void PointerStandsAtItsValueOnAScaleNotStartingAtZero()
        {
            using (var dial = new Dial { Angle_start = 150, Angle_End = 390, First_number = 10, Last_number = 20 })
            {
                // 150 to 390 is 240 degrees over 10 units, 24 per unit, with Angle counted from
                // Angle_start: 10 gives 0, and 15 gives 5 × 24 = 120.
                dial.MoveDialToValue(10.0);
                Assert.Equal(0, dial.Angle);
                dial.MoveDialToValue(15.0);
                Assert.Equal(120, dial.Angle);
            }
        }

        // Smaller than their corners, the whole control is all there is to paint.
        [Fact]
        public void TinyGroupBoxAndButtonDrawTheirBorder()
        {
            using (var box = new BorderedGroupBox { Size = new Size(40, 30), BorderColor = Color.Red })
                Assert.NotEqual(0, Pixels(Paint(box, box.ClientRectangle), Color.Red));
            using (var button = new RoundedButton { Size = new Size(60, 12), ButtonBorderColor = Color.Red })
                Assert.NotEqual(0, Pixels(Paint(button, button.ClientRectangle), Color.Red));
        }

        // A repaint of the middle of the button leaves the colour around it to the corners.
        [Fact]
        public void RoundedButtonRepaintedInTheMiddleKeepsItsFace()
        {
            // The clip covers x 40 to 59 of a 100-pixel-wide button, clear of the rounded ends on
            // both sides.
            using (var button = new RoundedButton { Size = new Size(100, 40), ButtonOntopColor = Color.Red })
                Assert.Equal(0, Pixels(Paint(button, new Rectangle(40, 0, 20, 40)), Color.Red));
        }
    }
}
