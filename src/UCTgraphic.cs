using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace AcuVis2
{
    /// <summary>
    /// Graph of the user calibration table beside its grid: the modified speed (up) against the
    /// existing speed (across), both from 0 to UCTScale m/s, with a node on each row. The form
    /// follows the mouse through nearest and the two events.
    /// An empty designer category makes the IDE open this file as code.
    /// </summary>
    [DesignerCategory("")]
    public class UCTgraphic : System.Windows.Forms.Control
    {
        private float[,] uctArray;
        private int uctScale = 50;

        private const int nodeRadius = 3;

        /// <summary>
        /// Raised on each mouse move over the graph while the table has rows, after nearest is
        /// updated.
        /// </summary>
        public event EventHandler UctNodeMouseNear;

        /// <summary>
        /// Raised on each mouse button press on the graph; the form holds or releases the
        /// selection.
        /// </summary>
        public event EventHandler UctMouseDown;

        /// <summary>
        /// Row of UCTarray whose node is nearest the mouse on the screen, -1 until the mouse has
        /// moved over a table with rows.
        /// </summary>
        public int nearest { get; private set; } = -1;

        [Browsable(true)]
        [Category("UCTarray"), Description("Table rows in m/s: [i,0] existing speed, [i,1] modified speed")]
        public float[,] UCTarray
        {
            get => this.uctArray;
            set
            {
                // The form edits the array and hands the same one back, so every set repaints.
                this.uctArray = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("UCTScale"), Description("Maximum speed of both axes in m/s (50, 75 or 90)")]
        public int UCTScale
        {
            get => this.uctScale;
            set
            {
                this.uctScale = value;
                this.Invalidate();
            }
        }

        public UCTgraphic()
        {
            // Double buffering keeps the repaint after each row read or edited from flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            int rows = Rows();
            if (rows == 0)
                return;

            // nearest by distance on the screen, so a node is picked the way it looks
            RectangleF plot = PlotArea();
            int n = 0;
            float best = float.MaxValue;
            for (int i = 0; i < rows; i++)
            {
                PointF p = ToScreen(plot, uctArray[i, 0], uctArray[i, 1]);
                float d = (p.X - e.X) * (p.X - e.X) + (p.Y - e.Y) * (p.Y - e.Y);
                if (d < best)
                {
                    best = d;
                    n = i;
                }
            }
            nearest = n;
            UctNodeMouseNear?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            UctMouseDown?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics gr = e.Graphics;
            gr.SmoothingMode = SmoothingMode.AntiAlias;
            gr.Clear(this.BackColor);

            RectangleF plot = PlotArea();
            if (uctScale <= 0 || plot.Width < 10 || plot.Height < 10)
                return;

            // Grid lines every 10 m/s, or every fifth of the scale when 10 does not divide it
            // (15 m/s at 75).
            int step = uctScale % 10 == 0 ? 10 : uctScale / 5;

            StringFormat below = new StringFormat();
            below.Alignment = StringAlignment.Center;
            below.LineAlignment = StringAlignment.Near;
            StringFormat leftOf = new StringFormat();
            leftOf.Alignment = StringAlignment.Far;
            leftOf.LineAlignment = StringAlignment.Center;

            using (Pen gridPen = new Pen(Color.Gainsboro))
            using (Pen axisPen = new Pen(Color.DimGray))
            using (Brush text = new SolidBrush(this.ForeColor))
            {
                for (int v = 0; v <= uctScale; v += step)
                {
                    PointF p = ToScreen(plot, v, v);
                    gr.DrawLine(gridPen, p.X, plot.Top, p.X, plot.Bottom);
                    gr.DrawLine(gridPen, plot.Left, p.Y, plot.Right, p.Y);
                    gr.DrawString(v.ToString(), this.Font, text, p.X, plot.Bottom + 2, below);
                    gr.DrawString(v.ToString(), this.Font, text, plot.Left - 2, p.Y, leftOf);
                }
                gr.DrawRectangle(axisPen, plot.X, plot.Y, plot.Width, plot.Height);

                // Dashed diagonal: a table that changes nothing lies on it.
                axisPen.DashStyle = DashStyle.Dash;
                gr.DrawLine(axisPen, plot.Left, plot.Bottom, plot.Right, plot.Top);
            }

            int rows = Rows();
            if (rows == 0)
                return;

            // Speeds past the scale are cut off at the edge of the plot.
            RectangleF clip = plot;
            clip.Inflate(nodeRadius + 1, nodeRadius + 1);
            gr.SetClip(clip);

            PointF[] points = new PointF[rows];
            for (int i = 0; i < rows; i++)
            {
                points[i] = ToScreen(plot, uctArray[i, 0], uctArray[i, 1]);
            }

            using (Pen curve = new Pen(Color.CornflowerBlue, 2))
            using (Brush node = new SolidBrush(Color.Navy))
            {
                if (rows > 1)
                {
                    gr.DrawLines(curve, points);
                }
                foreach (PointF p in points)
                {
                    gr.FillEllipse(node, p.X - nodeRadius, p.Y - nodeRadius, nodeRadius * 2, nodeRadius * 2);
                }
            }
        }

        /// <summary>
        /// Rows to draw: 0 for no array or an empty one.
        /// </summary>
        private int Rows()
        {
            if (uctArray == null)
                return 0;
            return uctArray.GetLength(0);
        }

        /// <summary>
        /// The area inside the axis numbers: room for a two-digit number on the left and a line of
        /// text below, and about half of that at the top and right so the end numbers fit.
        /// </summary>
        private RectangleF PlotArea()
        {
            float textHeight = this.Font.GetHeight();
            float left = textHeight * 2;
            float bottom = textHeight + 4;
            float top = textHeight / 2 + 2;
            float right = textHeight;
            return new RectangleF(left, top, ClientSize.Width - left - right, ClientSize.Height - top - bottom);
        }

        /// <summary>
        /// Screen point of an (existing, modified) speed pair: 0 m/s at the plot's left or bottom
        /// edge and UCTScale at its right or top edge.
        /// </summary>
        private PointF ToScreen(RectangleF plot, float existing, float modified)
        {
            return new PointF(plot.Left + plot.Width * existing / uctScale, plot.Bottom - plot.Height * modified / uctScale);
        }
    }
}
