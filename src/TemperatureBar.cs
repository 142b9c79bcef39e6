using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace AcuVis2
{
    /// <summary>
    /// The temperature bar beside the dials: the bar picture stretched over the control, a column
    /// rising to the sensor temperature, and markers for the heater setpoint (left of the column)
    /// and the acoustic temperature (right of it).
    /// An empty designer category makes the IDE open this file as code.
    /// </summary>
    [DesignerCategory("")]
    public class TemperatureBar : System.Windows.Forms.Control
    {
        // The scale runs from -45 to +85 C, the range Analogue accepts for an acoustic reading,
        // which also holds every heater setpoint (at most 55). Values outside it stop at its ends.
        private const float scaleBottom = -45f;
        private const float scaleTop = 85f;
        private const int labelStep = 20;       // numbers at -40, -20 ... 80

        // The column fills the middle 12% of the width, from 92% of the height (-45 C) up to
        // 6% (+85 C).
        private const float columnWidthRatio = 0.12f;
        private const float bottomRatio = 0.92f;
        private const float topRatio = 0.06f;

        private int tempSensor;
        private int tempSetpoint;
        private double tempAcoustic;
        private bool temperatureSetPointEnabled;
        private bool tempAcousticEnabled;

        // Tuning offsets in pixels, 0 = none, to fit the column to the picture: (x, y) moves the
        // column's bottom left corner and (x1, y1) its top right corner.
        private float offsetX, offsetY, offsetX1, offsetY1;

        [Browsable(true)]
        [Category("TempSensor"), Description("Sensor temperature in C, drawn as the column")]
        public int TempSensor
        {
            get => this.tempSensor;
            set
            {
                this.tempSensor = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("TempSetpoint"), Description("Heater setpoint in C")]
        public int TempSetpoint
        {
            get => this.tempSetpoint;
            set
            {
                this.tempSetpoint = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("TempAcoustic"), Description("Acoustic temperature in C")]
        public double TempAcoustic
        {
            get => this.tempAcoustic;
            set
            {
                this.tempAcoustic = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("TemperatureSetPointEnabled"), Description("Show the setpoint marker (heater on)")]
        public bool TemperatureSetPointEnabled
        {
            get => this.temperatureSetPointEnabled;
            set
            {
                this.temperatureSetPointEnabled = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("TempAcousticEnabled"), Description("Show the acoustic temperature marker")]
        public bool TempAcousticEnabled
        {
            get => this.tempAcousticEnabled;
            set
            {
                this.tempAcousticEnabled = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Tuning"), Description("Moves the column's left edge right, in pixels")]
        public float x
        {
            get => this.offsetX;
            set
            {
                this.offsetX = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Tuning"), Description("Moves the bottom of the scale down, in pixels")]
        public float y
        {
            get => this.offsetY;
            set
            {
                this.offsetY = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Tuning"), Description("Moves the column's right edge right, in pixels")]
        public float x1
        {
            get => this.offsetX1;
            set
            {
                this.offsetX1 = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Tuning"), Description("Moves the top of the scale down, in pixels")]
        public float y1
        {
            get => this.offsetY1;
            set
            {
                this.offsetY1 = value;
                this.Invalidate();
            }
        }

        public TemperatureBar()
        {
            // Double buffering keeps the repaint after each reading from flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            int w = ClientSize.Width;
            int h = ClientSize.Height;
            // The main window sets the width to 0 when it is too narrow for the bar.
            if (w <= 0 || h <= 0)
                return;

            Graphics gr = e.Graphics;
            gr.SmoothingMode = SmoothingMode.AntiAlias;
            gr.InterpolationMode = InterpolationMode.HighQualityBilinear;

            gr.Clear(this.BackColor);
            gr.DrawImage(Image_language.TemperatureBarImage, 0, 0, w, h);

            float columnWidth = w * columnWidthRatio;
            float left = (w - columnWidth) / 2 + offsetX;
            float right = (w + columnWidth) / 2 + offsetX1;
            float bottom = h * bottomRatio + offsetY;
            float top = h * topRatio + offsetY1;
            // The markers are triangles as tall as the column is wide (at least 6 px), with their
            // tips on the column's edges.
            float m = Math.Max(6f, right - left);

            // empty tube, then the column from the bottom up to the sensor temperature
            using (Brush tube = new SolidBrush(Color.White))
            using (Brush column = new SolidBrush(Color.Red))
            using (Pen outline = new Pen(Color.DimGray))
            {
                gr.FillRectangle(tube, left, top, right - left, bottom - top);
                float t = TemperatureToY(tempSensor, bottom, top);
                gr.FillRectangle(column, left, t, right - left, bottom - t);
                gr.DrawRectangle(outline, left, top, right - left, bottom - top);
            }

            // scale numbers, right-aligned left of the setpoint markers, with a tick each
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Far;
            sf.LineAlignment = StringAlignment.Center;
            using (Brush text = new SolidBrush(this.ForeColor))
            using (Pen tick = new Pen(Color.DimGray))
            {
                for (int t = (int)scaleBottom / labelStep * labelStep; t <= scaleTop; t += labelStep)
                {
                    float ty = TemperatureToY(t, bottom, top);
                    gr.DrawLine(tick, left - 4, ty, left, ty);
                    gr.DrawString(t.ToString(), this.Font, text, left - m - 2, ty, sf);
                }
            }

            if (temperatureSetPointEnabled)
            {
                float sy = TemperatureToY(tempSetpoint, bottom, top);
                PointF[] pointsRight = { new PointF(left - m, sy - m / 2), new PointF(left - m, sy + m / 2), new PointF(left, sy) };
                using (Brush b = new SolidBrush(Color.DarkOrange))
                {
                    gr.FillPolygon(b, pointsRight);
                }
            }

            if (tempAcousticEnabled)
            {
                float ay = TemperatureToY((float)tempAcoustic, bottom, top);
                PointF[] pointsLeft = { new PointF(right + m, ay - m / 2), new PointF(right + m, ay + m / 2), new PointF(right, ay) };
                using (Brush b = new SolidBrush(Color.RoyalBlue))
                {
                    gr.FillPolygon(b, pointsLeft);
                }
            }
        }

        /// <summary>
        /// Height on the control of a temperature, kept within the scale: -45 C gives bottom,
        /// +85 C gives top, and 20 C lies half way between them.
        /// </summary>
        private static float TemperatureToY(float t, float bottom, float top)
        {
            if (t < scaleBottom) t = scaleBottom;
            if (t > scaleTop) t = scaleTop;
            return bottom + (top - bottom) * (t - scaleBottom) / (scaleTop - scaleBottom);
        }
    }
}
