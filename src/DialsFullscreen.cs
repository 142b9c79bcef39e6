using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AcuVis2
{
    /// <summary>
    /// As a message filter, the form sees mouse messages for every window on the application's
    /// thread, not only its own.
    /// </summary>
    public class DialsFullscreen : Form, IMessageFilter
    {

        /// <summary>
        /// Copies the main view's bar into the bar reached through Analogue.Main.dials_full_screen,
        /// which need not be this instance.
        /// </summary>
        public void CopyTemperatureBarDetails()
        {
            TemperatureBar tb1 = Analogue.Main.temperatureBar1;
            TemperatureBar tb2 = Analogue.Main.dials_full_screen.fullScreenTempBar;

            tb2.Anchor = tb1.Anchor;
            tb2.TempSensor = tb1.TempSensor;        // internal variable updated here, call to Refresh() method not needed
            tb2.TempSetpoint = tb1.TempSetpoint;
            tb2.TemperatureSetPointEnabled = tb1.TemperatureSetPointEnabled;
            tb2.TempAcoustic = tb1.TempAcoustic;
            tb2.TempAcousticEnabled = tb1.TempAcousticEnabled;
        }

        public void SetCompassLanguage(string lang)
        {
            dialWindDirection.Compass_Point_Language = lang;
        }



        /// <summary>
        /// automated update of local diplay text
        /// Dial objects are used to display windspeed/direction, with display texts in ms-1 set in original fullscreen file
        /// text updated during analogue.updatesensorvalues() calls
        /// </summary>
        /// <param name="TextWindSpeed"></param>
        /// <param name="TextWindDirection"></param>
        public void SetDialDisplayText(string TextWindSpeed, string TextWindDirection)
        {
            dialWindSpeed.Text = TextWindSpeed;
            dialWindDirection.Text = TextWindDirection;
        }



        public DialsFullscreen()
        {
            InitializeComponent();

            // KeyPreview lets the form get key presses even while a dial has focus.
            KeyPreview = true;
            this.KeyDown += FullScreenDials_HandleKeyDown;   // closing fullscreen with my own handler
            Application.AddMessageFilter(this);

        }

        private void FullScreenDials_HandleKeyDown(object sender, EventArgs e)
        {
            // any key press closes the fullscreen view
            Hide();
        }

        private const int WM_LBUTTONDOWN = 0x0201; //"A mouse button is pressed and held." - http://msdn.microsoft.com/en-us/library/windows/desktop/ms645600(v=vs.85).aspx

        //Define the PreFilterMessage method from the IMessageFilter interface so 
        // we can intercept a message and perform an action before it is dispatched.
        public bool PreFilterMessage(ref Message m)
        {
            // Any left click anywhere in the application hides the view while it is shown. Hide
            // keeps the instance for reuse.
            if (m.Msg == WM_LBUTTONDOWN && Visible)
            { Hide(); }

            return false; //Returns true to filter the message and stop it from being dispatched; 
                           //false to allow the message to continue to the next filter or control.
        }

        private void DialsFullscreen_Load(object sender, EventArgs e)
        {
            PreventSleep();
        }



        //Set the display so it doesn't sleep if AcuVis is running
        public void PreventSleep()
        {
            // SetThreadExecutionState returns 0 on failure, so the retry drops away mode, which
            // not every system supports. ES_CONTINUOUS keeps the request in force until the state
            // is set again.
            if (SleepUtil.SetThreadExecutionState(EXECUTION_STATE.ES_SYSTEM_REQUIRED | EXECUTION_STATE.ES_DISPLAY_REQUIRED | EXECUTION_STATE.ES_AWAYMODE_REQUIRED | EXECUTION_STATE.ES_CONTINUOUS) == 0)
                SleepUtil.SetThreadExecutionState(EXECUTION_STATE.ES_SYSTEM_REQUIRED | EXECUTION_STATE.ES_DISPLAY_REQUIRED | EXECUTION_STATE.ES_CONTINUOUS);
        }


        /// <summary>
        /// Re-position the dials - call when the dial monitor settings change
        /// or when the WindowState of the screen changes.
        /// </summary>
        public void PostionDials()
        {
            // Lays out two square dials side by side with the bar in the right sixth. At 966 x
            // 524: spacing is 161, each dial is 402 px, the top offset is 262 - 201 = 61, and the
            // bar starts at x 805.
            int width = this.Width;
            int height = this.Height;

            int spacing; 
            int dial_size;

            //Current Width
            spacing = width / 6;

            int available_width = width - spacing;
            dial_size = height;

            //if window not wide enough rescale it to fit;
            int extra_height_to_remove = 0;
            if (available_width / 2 < height)
            {
                dial_size = available_width / 2;
                extra_height_to_remove = (height / 2) - (dial_size / 2);
            }


            dialWindSpeed.Left = 0;
            dialWindSpeed.Top = extra_height_to_remove;
            dialWindSpeed.Width = dial_size;
            dialWindSpeed.Height = dial_size;


            dialWindDirection.Left = dial_size;
            dialWindDirection.Top = extra_height_to_remove;
            dialWindDirection.Width = dial_size;
            dialWindDirection.Height = dial_size;


            //temp bar
            fullScreenTempBar.Left = width - spacing;
            fullScreenTempBar.Width = spacing;
            fullScreenTempBar.Top = 0;
            fullScreenTempBar.Height = height;
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        public Dial dialWindSpeed;
        public Dial dialWindDirection;
        public TemperatureBar fullScreenTempBar;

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
            this.dialWindDirection = new AcuVis2.Dial();
            this.dialWindSpeed = new AcuVis2.Dial();
            this.fullScreenTempBar = new AcuVis2.TemperatureBar();
            this.SuspendLayout();
            // 
            // dialWindDirection
            // 
            this.dialWindDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dialWindDirection.Angle = 0;
            this.dialWindDirection.Angle_End = 270;
            this.dialWindDirection.Angle_Intervals = 8;
            this.dialWindDirection.Angle_start = 270;
            this.dialWindDirection.First_number = 0;
            this.dialWindDirection.Last_number = 360;
            this.dialWindDirection.Name = "dialWindDirection";
            this.dialWindDirection.OuterGradientAngleTweak = -100;
            this.dialWindDirection.Show_Cardinal_Points = false;
            this.dialWindDirection.TabIndex = 2;
            this.dialWindDirection.Text = "";
            // 
            // dialWindSpeed
            // 
            this.dialWindSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dialWindSpeed.Angle = 0;
            this.dialWindSpeed.Angle_End = 390;
            this.dialWindSpeed.Angle_Intervals = 5;
            this.dialWindSpeed.Angle_start = 150;
            this.dialWindSpeed.First_number = 0;
            this.dialWindSpeed.Last_number = 25;
            this.dialWindSpeed.Name = "dialWindSpeed";
            this.dialWindSpeed.OuterGradientAngleTweak = -100;
            this.dialWindSpeed.Show_Cardinal_Points = false;
            this.dialWindSpeed.TabIndex = 1;
            // 
            // fullScreenTempBar
            // 
            this.fullScreenTempBar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.fullScreenTempBar.Name = "temperatureBar1";
            this.fullScreenTempBar.TempAcoustic = 0D;
            this.fullScreenTempBar.TempAcousticEnabled = false;
            this.fullScreenTempBar.TemperatureSetPointEnabled = false;
            this.fullScreenTempBar.TempSensor = 0;
            this.fullScreenTempBar.TempSetpoint = 0;
            // 
            // DialsFullscreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(966, 524);
            this.Controls.Add(this.dialWindDirection);
            this.Controls.Add(this.dialWindSpeed);
            this.Controls.Add(this.fullScreenTempBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DialsFullscreen";
            this.Text = "fullscreen";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.DialsFullscreen_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
