/*
 * Draws a round analogue gauge as a WinForms control, with a shaded face, tick marks, numeric or
 * compass labels, a caption taken from Text, and a tapered pointer. Values arrive through Angle or
 * MoveDialToValue(float) and go into an ALPFilter. A 33 ms timer ticks that filter and, whenever
 * its output changes, passes the output to MoveDialToValue(double), which turns it into a degree
 * offset from Angle_start and invalidates the control. OnPaint squares the drawing area to the
 * smaller client side, moves the origin to the centre, then paints the face and then the pointer
 * over it. Every layout property setter invalidates, so the next paint uses the new value.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;

namespace AcuVis2
{
    [DesignerCategory("")]
    public class Dial : System.Windows.Forms.Control
    {
        /// <summary>
        /// Pointer offset in degrees from angle_start, set only by MoveDialToValue(double); the
        /// Angle getter returns this offset, not the value last given to its setter.
        /// </summary>
        private int angle;

        private bool show_cardinal_points;
        private string compass_Point_Language;   
        private int first_number;
        /// <summary>
        /// The scale runs clockwise on screen from angle_start to angle_end in degrees, with 0
        /// pointing right, because y grows downward; an end at or before the start is read as end +
        /// 360, so equal values give a full circle.
        /// </summary>
        private int angle_start = 150;
        private int angle_end = 390;
        /// <summary>
        /// Number of gaps between ticks; label values step by (last_number - first_number) /
        /// angle_intervals in integer arithmetic.
        /// </summary>
        private int angle_intervals = 10;
        private int last_number = 10;
        /// <summary>
        /// Vertical offset in pixels of the outer gradient's start point; its end point uses the
        /// negated offset, which tilts the shading band across the rim.
        /// </summary>
        private int outerGradientAngleTweak = -33;

        /// <summary>
        /// Drives the filter and the pointer animation.
        /// </summary>
        Timer refreshTimer = new Timer();
        private ALPFilter alp;
        /// <summary>
        /// Eight labels indexed by value / 45; the array is replaced whenever
        /// Compass_Point_Language is set.
        /// </summary>
        string[] CardinalPoints = { "Language not set!", "", "", "", "", "", "", "" };

        /// <summary>
        /// Side of the square drawing area, refreshed on every paint.
        /// </summary>
        int ClientSizeWidth;
        int ClientSizeHeight;

        float textcircle = 0.441f; // in the 1 radius circle, where do the text numbers appear (if r = 150 px and the ratio is 0.441, the numbers appear at 66px radius);
        int fontsize = 8;
        float dialouter = 0.36f; // 36% radius for the pointer start
        /// <summary>
        /// Negative, so the pointer's tail lies on the opposite side of the centre from its tip.
        /// </summary>
        float dialinner = -0.15f; // 15% radius for the pointer end

        // tick marks
        float tickouter = 0.39f; // 39% radius for tickmark start
        float tickinner = 0.34f;  // 34% radius for tickmark end

        /// <summary>
        /// Sets the relative radus of the inner circle on which numbers are printed
        /// ... was tricky at the beginning since the circle was not updated when the text changed
        /// User can also set the font size
        /// </summary>

        [Browsable(true)]
        [Category("RatioOfRadiusOfTextCircle"), Description("TextCircleRatio")]
        public float RatioOfTextCircle
        {
            get => this.textcircle;
            set
            {
                this.textcircle = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("OuterGradientAngleTweak"), Description("Font size of numbers")]
        public int OuterGradientAngleTweak
        {
            get => this.outerGradientAngleTweak;
            set
            {
                this.outerGradientAngleTweak = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("FontSize"), Description("Font size of numbers")]
        public int FontSize
        {
            get => this.fontsize;
            set
            {
                this.fontsize = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Angle"), Description("Specifies the angle.")]
        public int Angle
        {
            get => this.angle;
            // Does not move the pointer at once: the value goes into the filter and reaches angle
            // on a later timer tick.
            set => this.alp.RecordInput(value);
        }

        [Browsable(true)]
        [Category("AngleStart"), Description("Sets starting angle of scale")]
        public int Angle_start
        {
            get => this.angle_start;
            set
            {
                this.angle_start = value;
                this.Invalidate();
            } 
        } 

        [Browsable(true)]
        [Category("AngleEnd"), Description("Sets ending angle of scale")]
        public int Angle_End
        {
            get => this.angle_end;
            set
            {
                this.angle_end = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("AngleIntervals"), Description("Number of interval marks to draw between start and end angles")]
        public int Angle_Intervals
        {
            get => this.angle_intervals;
            set
            {
                this.angle_intervals = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("FirstNumber"), Description("Number to appear at start of dial scale")]
        public int First_number
        {
            get => this.first_number;
            set
            {
                this.first_number = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("LastNumber"), Description("Last number to appear at end of dial scale")]
        public int Last_number
        {
            get => this.last_number;
            set
            {
                this.last_number = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("ShowCompassPoints"), Description("Switch to show N, E, S, W compass points")]
        public bool Show_Cardinal_Points
        {
            get => this.show_cardinal_points;
            set
            {
                this.show_cardinal_points = value;
                this.Invalidate();
            }
        }

        [Browsable(true)]
        [Category("CompassPointLanguage"), Description("Switch to show N, E, S, W compass points")]
        public string Compass_Point_Language
        {
            get => this.compass_Point_Language;
            set
            {
                // A null language is ignored, which leaves the current labels in place.
                if (value == null)
                {
                    return;
                }
                else
                {
                    this.compass_Point_Language = value;
                    this.CardinalPoints = Image_language.CardinalPointLanguage(value);
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Takes the same path as the Angle setter; a positive r is first stored as the filter's
        /// ReverseModulo, while zero or a negative r leaves it unchanged.
        /// </summary>
        public void MoveDialToValue(float v, int r = 0)
        {
            if (r > 0)
            {
                this.alp.ReverseModulo = r;
            }

            this.alp.RecordInput(v);
        }

        /// <summary>
        /// Maps a value linearly from the First_number..Last_number range onto the scale's sweep
        /// and stores the result as the pointer offset.
        /// </summary>
        public void MoveDialToValue(double v)
        {
            int e1 = this.angle_end;
            
            // check if angles are the same, spans 360° if true
            if (angle_end <= angle_start)
                e1 = angle_end + 360;
            
            // Example: the speed dial (150 to 390, values 0 to 25) with v = 12.5 gives 240 * 0.5 =
            // 120, so DrawPointer aims at 270 degrees, straight up. The cast truncates toward
            // zero, and values outside the range are not clamped, so the pointer can pass the ends
            // of the scale.
            this.angle = (int)((e1 - angle_start) * ((v - first_number) / (last_number - first_number)));
            this.Invalidate();
        }
            
        public Dial()
        {
            this.InitializeComponent();
            // Double buffering with all painting done in WM_PAINT avoids flicker from the frequent
            // invalidations.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // The filter must exist before any Angle or MoveDialToValue call, since both forward
            // to it.
            this.alp = new ALPFilter();

            // About 30 updates per second.
            this.refreshTimer.Interval = 33;
            this.refreshTimer.Tick += this.refreshTimer_Tick;
            this.refreshTimer.Start();
        }

        /// <summary>
        /// Output seen on the previous tick. It starts at 0, so a filter output of 0 on the first
        /// tick does not trigger a redraw.
        /// </summary>
        float lastOutput;
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            this.alp.Tick();
            // Skipping unchanged output avoids a repaint every 33 ms while the value holds steady.
            if (this.alp.Output != this.lastOutput)
            {
                this.MoveDialToValue((double)this.alp.Output);
            }
            this.lastOutput = this.alp.Output;
        }

        /// <summary>
        /// The whole dial scales with the client size, so any resize needs a full repaint.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
  
            e.Graphics.Clear(this.BackColor);
            // All later coordinates are relative to the centre of the client area, with y growing
            // downward.
            e.Graphics.TranslateTransform(ClientSize.Width / 2, ClientSize.Height / 2);


            // Dial is circle, thus we will work with size of ClientSizeHeight, converted to newly created public variable ClientSizeHeight

            ClientSizeHeight = ClientSize.Height;
            ClientSizeWidth = ClientSize.Width;

            // Using the smaller side keeps the dial round and inside the control; after this both
            // fields hold the same value.
            if (ClientSizeWidth > ClientSizeHeight)             //Aspect ratio part to round the dial properly
            {
                ClientSizeWidth = ClientSizeHeight;
            }
            else
            {
                ClientSizeHeight = ClientSizeWidth;
            }

            // Below 20 px only the background is drawn.
            if (ClientSizeHeight < 20)
                return;

   
            // The face goes first so the pointer is painted over it.
            this.DrawDialFace(e.Graphics);
            this.DrawPointer(e.Graphics);

        }

        /// <summary>
        /// Draws the dial face with the scale and numbers
        /// </summary>
        /// <param name="gr">Graphics Engine</param>

        private void DrawDialFace(System.Drawing.Graphics gr)
        {
            // how many scale markings we have
            int major_division_step = (last_number - first_number) / angle_intervals;
            // Integer division: values 0 to 5 over 10 intervals give 0, and the method returns
            // with no face, ticks or caption. The speed dial gives 5 and the direction dial 45.
            if (major_division_step == 0)
            {
                return;
            }

            int current_major_division = first_number;
            bool different_start_end_angle = true;

            // On a full circle the last label would land on the first, so it is suppressed below.
            if (angle_start == angle_end)
            {
                different_start_end_angle = false;
            }

            StringFormat sf = new StringFormat();
            sf.LineAlignment = System.Drawing.StringAlignment.Center;
            sf.Alignment = System.Drawing.StringAlignment.Center;

            using (Pen tickpen = new Pen(Color.White, 3))
            {
                int thickness = 5;      //Thickness of the outer gradient circle
                int halfdialsize = ClientSizeHeight / 2;        //I do not leaave decimals to not mess-up

 
                // The gradient runs left to right across the dial. With the blend below it is dark
                // at both edges and brightest in the middle.
                LinearGradientBrush circ1 = new LinearGradientBrush(new Point(-halfdialsize, outerGradientAngleTweak - 0 ), new Point(halfdialsize, -outerGradientAngleTweak +0 ), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 200, 200, 200));
                float[] relativeIntensities_0_to_1 = { 0f, 0.2f, 1f, 0.2f, 0.0f };
                float[] relativePositions_0_to_1 = { 0.0f, 0.3f, 0.5f, .7f, 1.0f };

                Blend blend = new Blend();
                blend.Factors = relativeIntensities_0_to_1;
                blend.Positions = relativePositions_0_to_1;
                circ1.Blend = blend;


                // The outer disc is inset by thickness / 2, which is 2 px after integer division,
                // and shrunk by thickness. The discs drawn next cover all of it but an outer ring.
                gr.FillEllipse(circ1, -ClientSizeWidth / 2 + thickness / 2, -ClientSizeHeight / 2 + thickness / 2, ClientSizeWidth - thickness, ClientSizeHeight - thickness);
                circ1.Dispose();



                int radpointer = Convert.ToInt32(0.209f * ClientSizeHeight);                 //for 350px dial, the center circle diameter is 75px, i.e. 0.212f
                if (halfdialsize < 1) return;
                //Draw center gradient
                LinearGradientBrush circ2 = new LinearGradientBrush(new Point(0, halfdialsize), new Point(0, -halfdialsize), Color.FromArgb(255, 255, 255, 255), Color.FromArgb(255, 0, 0, 0));
                // This disc's diameter is the dial size minus radpointer. For a 350 px dial that
                // is 350 - 73 = 277 px, inset 36 px from the edge of the square.
                gr.FillEllipse(circ2, -ClientSizeWidth / 2 + radpointer / 2, -ClientSizeHeight / 2 + radpointer / 2, ClientSizeWidth - radpointer, ClientSizeHeight - radpointer);
                circ2.Dispose();

                //Draw pointer stick end shadow
                int radpointer2 = Convert.ToInt32(0.22f * ClientSizeHeight);

                LinearGradientBrush circ4 = new LinearGradientBrush(new Point(10, -halfdialsize), new Point(10, halfdialsize), Color.FromArgb(255, 150, 150, 150), Color.FromArgb(255, 0, 0, 0));
                // A slightly smaller disc (0.22 of the size) is drawn over the previous one,
                // leaving only a thin band of the white-bottom gradient visible between them.
                gr.FillEllipse(circ4, -ClientSizeWidth / 2 + radpointer2 / 2, -ClientSizeHeight / 2 + radpointer2 / 2, ClientSizeWidth - radpointer2, ClientSizeHeight - radpointer2);
                circ4.Dispose();


                // Tick and label radii scale with the full side length, not half of it: on a 300
                // px dial the tick tips sit 117 px from the centre, their inner points 102 px, and
                // the labels 132 px.
                float tickouterwidth = tickouter * ClientSizeWidth;
                float tickouterheight = tickouter * ClientSizeHeight;
                float tickinnerwidth = tickinner * ClientSizeWidth;
                float tickinnerheight = tickinner * ClientSizeHeight;
                float textcirclewidth = textcircle * ClientSizeWidth;
                float textcircleheight = textcircle * ClientSizeHeight;

                // case where the angles are the same need to handle end angle alone
                int _endAngle = angle_end;

                // angle_start== angle_end not allowed, spans 360° if true
                if (angle_end <= angle_start)
                    _endAngle = angle_end + 360;


                // The label font size is worked out once per paint, on the first tick, and reused
                // for every label.
                bool cannotsetsizeoffont = false;
                int fontsize_current = fontsize;


                tickpen.StartCap = LineCap.Triangle;

                // major scale markers drawn in a loop
                // first we need to calculate the step size (float)
                float angleStep = (float)(_endAngle - angle_start) / angle_intervals;

                // loop control variable: refers to angles
                float angle_cursor = angle_start;
                int tick = 0;
                // Angle_Intervals + 1 ticks, labelled First_number to Last_number. The speed dial gets 6
                // ticks at 150, 198 … 390; the direction dial gets 9, and the ninth lands on the first.
                while (tick <= angle_intervals)
                {                    // next degrees from start angle
                    // Degrees to radians; angle_cursor may exceed 360, which cos and sin handle.
                    double radians = Math.PI * ((double)angle_cursor) / 180;


                    // relative step + left end ticker
                    float radians_scale_left_relative = 0.01f;
                    float xpos_scale_left_relative = (float)Math.Cos(radians - radians_scale_left_relative);
                    float ypos_scale_left_relative = (float)Math.Sin(radians - radians_scale_left_relative);
                    // p1 and p2 sit on the outer tick radius 0.01 rad either side of the tick
                    // angle, and p3 on the inner radius at the angle, forming a white triangle
                    // that points at the centre.
                    PointF p1 = new PointF(tickouterwidth * xpos_scale_left_relative, tickouterheight * ypos_scale_left_relative);


                    // relative step + right end ticker
                    float radians_scale_right_relative = 0.01f;
                    float xpos_scale_right_relative = (float)Math.Cos(radians + radians_scale_right_relative);
                    float ypos_scale_right_relative = (float)Math.Sin(radians + radians_scale_right_relative);
                    PointF p2 = new PointF(tickouterwidth * xpos_scale_right_relative, tickouterheight * ypos_scale_right_relative);



                    PointF p3 = new PointF(tickinnerwidth * (float)Math.Cos(radians), tickinnerheight * (float)Math.Sin(radians)); // inside tip of tick mark

                    System.Drawing.PointF[] pts = new PointF[] { p1, p2, p3};
                    SolidBrush myBrush = new SolidBrush(Color.White);
                    gr.FillPolygon(myBrush, pts);
                    myBrush.Dispose();
    

                    Font current_font;

                    if (!cannotsetsizeoffont)
                    {
                        float width_of_approx_string_WINDSPEED;
                        const float width_of_approx_string_DIRECTION_relative = 7.04f / 100;

                        // Grows the font from FontSize until the sample string spans at least
                        // 7.04% of the dial width. fontsize_current is incremented after each
                        // measurement, so the font used is one point larger than the first size
                        // that reached the threshold; if size 8 already fits, the loop runs once
                        // and the labels use 9.
                        do
                        {
                            // The sample width is taken from the widest expected label: two
                            // digits, or two compass characters.
                            string String_format = "18";


                            if (show_cardinal_points)
                            {
                                if (compass_Point_Language == "zh")
                                {
                                    String_format = "西东";
                                }
                                else
                                {
                                    String_format = "NE";
                                }
                            }


                            Font test_size_font = new Font("Arial", fontsize_current);   

                            SizeF text_width = gr.MeasureString(String_format, test_size_font);
                            test_size_font.Dispose();
                            width_of_approx_string_WINDSPEED = text_width.Width / ClientSizeWidth;

                            fontsize_current++;

                        } //wind direction string is smaller so we can limit the fontsize in both dials to these  text sizes
                        while (width_of_approx_string_WINDSPEED < width_of_approx_string_DIRECTION_relative);

                        cannotsetsizeoffont = true;
                    }

                    current_font = new Font("Arial", fontsize_current);   


                    // Skips only the last label of a full-circle scale, where it would overprint
                    // the first.
                    if (!((current_major_division == last_number) & (different_start_end_angle == false)))
                    {
       
                        string printcharacter;
                        if (show_cardinal_points)
                        {
                            // Direction dial labels 0, 45 … 315 give indices 0 to 7; 360 would
                            // give 8 but is skipped by the check above.
                            printcharacter = CardinalPoints[current_major_division / 45];  //cardinal always has 8 
                        }
                        else
                        {
                            printcharacter = current_major_division.ToString();      //not Cardinal                    
                        }
                        
                        // Text is centred on a point at the label radius, taken at the tick angle
                        // minus 0.01 rad.
                        gr.DrawString(printcharacter, current_font, Brushes.LightGray, new PointF(textcirclewidth * xpos_scale_left_relative, textcircleheight * ypos_scale_left_relative), sf);                        //Draw text in the middle

                    }
                    current_font.Dispose();

                    // Recomputed from the tick count rather than added up, so uneven divisions
                    // spread evenly: 0 to 10 over 3 intervals gives 0, 3, 6, 10.
                    current_major_division = first_number + (last_number - first_number) * ++tick / angle_intervals;

                   
                    // The float step keeps ticks on exact angles even when the sweep does not
                    // divide evenly.
                    angle_cursor += angleStep;
                }
            }

            //----------------------------------------------------------------------------------

            // wind speed / directions labeling
            Color windspeed_direction_text_color = Color.FromArgb(255, 150, 150, 150);

            string windspeed_direction_text = this.Text;         //thanks to this, I can then use letter . anywhere inside dial                        

            int indexWS, fontsize1;
            Font fontWindSpeedDirection = null;

            string windspeed_direction_text_splitwords;
            float width_WS_relative;

            // Replaces one space with a line break per pass, so every word of Text ends up on its
            // own line; an empty Text stays empty.
            do
            {
                indexWS = windspeed_direction_text.IndexOf(" ");
                if (indexWS >= 0)
                {
                    // "Goes to []" becomes "Goes to \r\n[]"
                    // rest of the string is the part after splitting
                    windspeed_direction_text = windspeed_direction_text.Substring(0, indexWS) + "\r\n" + windspeed_direction_text.Substring(indexWS + 1);
                }
            }
            while (indexWS > -1);     //we need to split words in texts to new lines each word

            // Only this exact pair is rejoined; other multi-word phrases stay split.
            windspeed_direction_text_splitwords = windspeed_direction_text.Replace("du\r\nvent", "du vent");       //just a hack to keep "du vent" on one line
            fontsize1 = 8;
            const float width_WS_string_relative = 17f / 100;

            // Grows the caption font from 8 pt until six X characters span at least 17% of the
            // dial width. Unlike the label loop, the font kept is the one that was measured, and
            // each rejected font is disposed first.
            do
            {
                fontWindSpeedDirection?.Dispose();
                fontWindSpeedDirection = new Font("Arial", fontsize1);
                width_WS_relative = gr.MeasureString("XXXXXX", fontWindSpeedDirection).Width / ClientSizeWidth;
                fontsize1++;

            } // check for dynamic font size according to selection and  stringlength you can adjust Width of Dial
            while (width_WS_relative < width_WS_string_relative);
            // The caption is centred horizontally, 0.14 of the dial size below the centre.
            using (SolidBrush textBrush = new System.Drawing.SolidBrush(windspeed_direction_text_color))
                gr.DrawString(windspeed_direction_text_splitwords, fontWindSpeedDirection, textBrush, new PointF(0.0f, ((float)0.14 * ClientSizeHeight)), sf);
            fontWindSpeedDirection.Dispose();
            sf.Dispose();
        }


        /// <summary>
        /// Draws the pointer as a tapered quadrilateral along angle_start + angle, with a black
        /// copy 3 px lower as a shadow and a blue hub at the centre.
        /// </summary>
        private void DrawPointer(Graphics gr)
        {
            // calc angle depending on start depending on measured dial value
            // this will always give a displaced angle value for the wind direction
            double radians = Math.PI * ((double)angle_start + this.angle) / 180;

            float xpos_scale_left_relative = (float)Math.Cos(radians);
            float ypos_scale_left_relative = (float)Math.Sin(radians);
            // On a 300 px dial the tip is 108 px from the centre, and the tail reaches 16.2 px
            // (0.36 * 0.15 of the size) past the centre on the opposite side.
            float xoutside_relative = dialouter * ClientSizeWidth;
            float youtside_relative = dialouter * ClientSizeHeight;
            float xinside_relative = dialinner * xoutside_relative;
            float yinside_relative = dialinner * youtside_relative;

            // p1 is the tail point and p2 the tip.
            PointF p1 = new PointF(xinside_relative * xpos_scale_left_relative, yinside_relative * ypos_scale_left_relative);
            PointF p2 = new PointF(xoutside_relative * xpos_scale_left_relative, youtside_relative * ypos_scale_left_relative);

            // dial colors are given here
            Color color_rod = Color.CornflowerBlue;
            Color color_point = Color.Black;


            // width and height are simply p1's x and y. Swapping them with one sign flipped gives
            // a vector perpendicular to the pointer, used to widen its ends.
            float width = xinside_relative * xpos_scale_left_relative;
            float height = yinside_relative * ypos_scale_left_relative;

            // Half-widths are 6% of the tail length at the tip and 15% at the tail, about 1 px and
            // 2.4 px on a 300 px dial.
            float bottomwidth = width * 0.06f;
            float bottomheight = height * 0.06f;

            width = width * 0.15f;
            height = height * 0.15f;

            // The corners run tail side, tail other side, tip, tip other side, so the polygon does
            // not cross itself.
            PointF[] curvePoints =
            {
                new PointF(p1.X - height, p1.Y + width),
                new PointF(p1.X + height, p1.Y - width),
                new PointF(p2.X + bottomheight, p2.Y - bottomwidth),
                new PointF(p2.X - bottomheight, p2.Y + bottomwidth),
            };

            PointF[] shadowcurvePoints = new PointF[4];

            System.Drawing.SolidBrush shadowBrush, pointerbrush;

            // The shadow is the same shape moved 3 px down and is filled before the rod, so the
            // rod covers most of it.
            for (int i = 0; i < 4; i++) {
                shadowcurvePoints[i] = curvePoints[i];
                shadowcurvePoints[i].Y = shadowcurvePoints[i].Y + 3;
            }

            // Create solid brush.
            shadowBrush = new System.Drawing.SolidBrush(color_point); //color_point  = black
            // Draw polygon to screen.
            gr.FillPolygon(shadowBrush, shadowcurvePoints);
            shadowBrush.Dispose();


            pointerbrush = new System.Drawing.SolidBrush(color_rod);      // color_rod = CornflowerBlue
            gr.FillPolygon(pointerbrush, curvePoints);
            pointerbrush.Dispose();



            using (System.Drawing.Brush centerBrush  =new System.Drawing.SolidBrush(color_rod))    //CornflowerBlue
            {
                // The hub radius is 2% of the dial size.
                float dw = 0.02f * ClientSizeWidth;
                float dh = 0.02f * ClientSizeHeight;
                gr.FillEllipse(centerBrush, -dw, -dh, dw * 2, dh * 2);
            }
        }
        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
                // The timer is not in components, so it is disposed directly here, which stops its
                // ticks.
                this.refreshTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
