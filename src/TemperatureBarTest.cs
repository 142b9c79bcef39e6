/*
 * Provides a window whose scroll bars resize a grid on the main form and whose buttons walk the
 * main form's tab controls. The hsX bar sets the grid's width, and the hsY bar sets the width of
 * its first two columns. Both mirror their value into a label. All scroll handlers then call Inv.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace AcuVis2 {

    public class TemperatureBarTest : Form {

        #region DECLARE GLOBAL VARIABLES
        /// <summary>
        /// Must be assigned by the creator before hsX, hsY or either button is used, because those
        /// handlers read grid and tab members through it.
        /// </summary>
        public AcuVis2_main main;
        #endregion DECLARE GLOBAL VARIABLES

        #region TEMP TEST FORM CONTROLS
        private System.ComponentModel.IContainer components = null;
        private HScrollBar hsX;
        private HScrollBar hsY;
        private HScrollBar hsX1;
        private HScrollBar hsY1;
        private Label lblHsX;
        private Label lblHsY;
        private Button button1;
        private Button button2;
        #endregion TEMP TEST FORM CONTROLS

        #region FORM CONSTRUCTOR SEQUENCE
        public TemperatureBarTest() {
            InitializeComponent();
        }
        #endregion FORM CONSTRUCTOR SEQUENCE

        #region TEMP TEST FORM METHODS
        /// <summary>
        /// With Maximum 400 and the default LargeChange of 10, dragging reaches at most 391 (400 -
        /// 10 + 1).
        /// </summary>
        private void hsX_Scroll(object sender, ScrollEventArgs e) {

            lblHsX.Text = hsX.Value.ToString();
            // The value is applied as pixels, so a thumb at 200 makes the grid 200 pixels wide.
            main.dbg_dgvUCT.Width = hsX.Value;
            Inv();
        }

        private void hsY_Scroll(object sender, ScrollEventArgs e) {

            lblHsY.Text = hsY.Value.ToString();
            // Indexing assumes the grid has at least two columns; with fewer, this line throws.
            DataGridViewColumn col = main.dbg_dgvUCT.Columns[0];
            DataGridViewColumn col2 = main.dbg_dgvUCT.Columns[1];
            
            col.Width = hsY.Value;
            col2.Width = hsY.Value;


            Inv();
        }

        private void hsX1_Scroll(object sender, ScrollEventArgs e) => Inv();

        private void hsY1_Scroll(object sender, ScrollEventArgs e) => Inv();

        private void Inv() {

        }

        private void tempTestFormClosingEvent(object sender, FormClosingEventArgs a) {

        }

        private void button1_Click(object sender, EventArgs e) {

            //DEBUG INVESTIGATION CODE:
            foreach(Control c in main.dbg_TabUCT.GetAllChildren()) {

            }
        }

        private void button2_Click(object sender, EventArgs e) {

            foreach (Control c in main.dbg_SelectedTab.GetAllChildren()) {

                // The exact type comparison skips subclasses of BorderedGroupBox, unlike an `is`
                // test.
                if(c.Visible && c.GetType() == typeof(BorderedGroupBox)) {

                    foreach (Control control in c.GetAllChildren()) {

                        if (control.GetType() == typeof(RoundedButton)) {

                        }
                    }

                }
            }
        }
        #endregion TEMP TEST FORM METHODS

        #region TEMP TEST FORM CLASS CLEARING MACHINE
        /// <summary>
        /// The components container is released only when disposing is true, and only if it was
        /// created.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion TEMP TEST FORM CLASS CLEARING MACHINE

        #region CONTROL: TEMP TEST FORM CONTROLS
        /// <summary>
        /// The Scroll and Click handlers are attached here, so the constructor must run this before
        /// any of them can fire.
        /// </summary>
        private void InitializeComponent() {

            this.hsX = new System.Windows.Forms.HScrollBar();
            this.hsY = new System.Windows.Forms.HScrollBar();
            this.hsX1 = new System.Windows.Forms.HScrollBar();
            this.hsY1 = new System.Windows.Forms.HScrollBar();
            this.lblHsX = new System.Windows.Forms.Label();
            this.lblHsY = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // hsX
            // 
            this.hsX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.hsX.Location = new System.Drawing.Point(37, 395);
            this.hsX.Maximum = 400;
            this.hsX.Name = "hsX";
            this.hsX.Size = new System.Drawing.Size(457, 20);
            this.hsX.TabIndex = 12;
            this.hsX.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hsX_Scroll);
            // 
            // hsY
            // 
            this.hsY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.hsY.Location = new System.Drawing.Point(37, 425);
            this.hsY.Maximum = 400;
            this.hsY.Name = "hsY";
            this.hsY.Size = new System.Drawing.Size(457, 20);
            this.hsY.TabIndex = 13;
            this.hsY.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hsY_Scroll);
            // 
            // hsX1
            // 
            this.hsX1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.hsX1.Location = new System.Drawing.Point(37, 458);
            this.hsX1.Maximum = 400;
            this.hsX1.Name = "hsX1";
            this.hsX1.Size = new System.Drawing.Size(457, 20);
            this.hsX1.TabIndex = 14;
            this.hsX1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hsX1_Scroll);
            // 
            // hsY1
            // 
            this.hsY1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.hsY1.Location = new System.Drawing.Point(37, 489);
            this.hsY1.Maximum = 400;
            this.hsY1.Name = "hsY1";
            this.hsY1.Size = new System.Drawing.Size(457, 20);
            this.hsY1.TabIndex = 15;
            this.hsY1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hsY1_Scroll);
            // 
            // lblHsX
            // 
            this.lblHsX.AutoSize = true;
            this.lblHsX.Location = new System.Drawing.Point(535, 401);
            this.lblHsX.Name = "lblHsX";
            this.lblHsX.Size = new System.Drawing.Size(25, 13);
            this.lblHsX.TabIndex = 16;
            this.lblHsX.Text = "hsX";
            // 
            // lblHsY
            // 
            this.lblHsY.AutoSize = true;
            this.lblHsY.Location = new System.Drawing.Point(538, 431);
            this.lblHsY.Name = "lblHsY";
            this.lblHsY.Size = new System.Drawing.Size(25, 13);
            this.lblHsY.TabIndex = 17;
            this.lblHsY.Text = "hsY";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(62, 261);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(268, 23);
            this.button1.TabIndex = 18;
            this.button1.Text = "Control sizes to output window";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(62, 228);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(268, 23);
            this.button2.TabIndex = 19;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // TemperatureBarTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(721, 551);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lblHsY);
            this.Controls.Add(this.lblHsX);
            this.Controls.Add(this.hsY1);
            this.Controls.Add(this.hsX1);
            this.Controls.Add(this.hsY);
            this.Controls.Add(this.hsX);
            this.Name = "TemperatureBarTest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "THIS FORM IS FOR TESTING PURPOSES ONLY AND WILL BE REMOVED IN THE DEPLOYED VER" +
    "SION";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.tempTestFormClosingEvent);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion CONTROL: TEMP TEST FORM CONTROLS

    }
}
