/*
 * Dialog shown when the sensor link is lost. It offers a reconnect button and, if the user closes
 * it, asks for confirmation before giving up. Reconnecting looks for USB devices, connects to the
 * first one found, then closes the dialog and, 1.5 s later, replays the main form's connect button
 * click. Both routes clear the main form's disconnect_warning_displayed flag and re-enable the
 * owner form. ignoreClosingEvent tells the closing handler which of the two routes is in progress.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Resources;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;


namespace AcuVis2
{
    public class DisconnectWarning : Form
    {
        private AcuVis2_main mainForm;
        private bool ignoreClosingEvent;

        public static ResourceManager Local_Resource
        {
            get { return AcuVis2_main.Local_Resource; }
        }

        public DisconnectWarning(AcuVis2_main main)
        {
            mainForm = main;
            InitializeComponent();

            if (mainForm.smallScreen)
                WindowState = FormWindowState.Maximized;
        }

        private void btn_Reconnect(object sender, EventArgs e)
        {
            // abort routine if no device is found
            string[] ports = Sensor_USB.GetListOfDevices(false);
            // With no device found the dialog stays open and the button stays enabled for another
            // try.
            if (ports.Count() == 0)
            {
                MessageBox.Show(Local_Resource.GetString("lgx_Sensor_is_still_not_detected")); 
                return;
            }

            btnReconnect.Enabled = false;
            btnReconnect.Text = Local_Resource.GetString("lgx_Please_wait");
            // The half-second pause runs on the UI thread, so nothing repaints until DoEvents
            // below.
            Thread.Sleep(500);

            // needed here as we dont want to see the window getting greyed out after press.
            Application.DoEvents();

            // if we reconnect, we want the current loops to be enable if they are open at the time
            // software disables them all at start.
            Analogue.Reset_loop_flags();

            if (Sensor_USB.Connect(ports[0], null))
            {
                Analogue.Enable_current_loops_as_we_disconnect();
            }

            // now simulate a new connection button press

            mainForm.lblCLstatus.Text = Local_Resource.GetString("lgx_Please_reconnect");
            mainForm.lblCLstatus.BackColor = SystemColors.ControlDark;

            // One-shot timer that disables itself on its first tick. It is started whether or not
            // Connect returned true, so the connect click is replayed either way, after this
            // dialog has closed.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 1500;
            timer.Tick += (t, args) =>
            {
                timer.Enabled = false;
                mainForm.BtnConnect_Click(this, null);
            };
            timer.Enabled = true;
            mainForm.disconnect_warning_displayed = false;
            Owner.Enabled = true;
            // Set before Close so that DisconnectWarning_Close skips the confirmation.
            ignoreClosingEvent = true;

            this.Close();
        }

        private void DisconnectWarning_Close(object sender, FormClosingEventArgs e)
        {
            if (!ignoreClosingEvent) // is set when sensor reconnected and closed automagically
            {
                // Only Yes closes the dialog and resets for a new connection; No and Cancel both
                // keep the dialog open.
                if (MessageBox.Show(Local_Resource.GetString("lgx_Are_you_sure_"), Local_Resource.GetString("lgx_Warning"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    mainForm.disconnect_warning_displayed = false;
                    Owner.Enabled = true;
                    mainForm.SetupNotConnectedDisplay();        //definition in AcuVis2_main.Display.cs
                    mainForm.ResetForNewConnection();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnReconnect;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisconnectWarning));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnReconnect = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.btnReconnect);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnReconnect
            // 
            resources.ApplyResources(this.btnReconnect, "btnReconnect");
            this.btnReconnect.Name = "btnReconnect";
            this.btnReconnect.UseVisualStyleBackColor = true;
            this.btnReconnect.Click += new System.EventHandler(this.btn_Reconnect);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // DisconnectWarning
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Red;
            this.Controls.Add(this.panel1);
            this.Name = "DisconnectWarning";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DisconnectWarning_Close);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
