using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using AcuVis2.Commands;
namespace AcuVis2
{
    /// <summary>
    /// This class contains most of the code for the GUI.  It contains the
    /// form definitions, the code for the tabs 2 to 5, and some startup and
    /// shutdown code.  Another large part of the Main program is defined in
    /// the sensor_id partial class file.
    /// </summary>
    public partial class AcuVis2_main : Form
    {
        /// <summary>
        /// Asks the sensor for its output mode with the "DF?" query and stores the reply in the
        /// warnings and history record.
        /// </summary>
        public static void RecordSensorOutputMode()
        {
            string returnStr = Sensor_USB.Query("DF?", false);
            // An empty reply is not recorded, so the stored output mode keeps its earlier value.
            if (returnStr != "")
                WarningsForm.RecordInfo(WarningsForm.RecordDataType.OutputMode, returnStr);
        }

        /// <summary>
        /// Resets the command history list to an empty three-column detail view and clears the
        /// command box.
        /// </summary>
        public void InitialiseCommandTab()
        {
            lvCommandHistory.Items.Clear();
            // The columns are cleared before they are added, so calling this more than once does
            // not stack duplicate columns. The widths are 100, 200 and 400 pixels.
            lvCommandHistory.Columns.Clear();
            lvCommandHistory.View = View.Details;
            lvCommandHistory.Columns.Add(Local_Resource.GetString("lgx_Command_Query"), 100);
            lvCommandHistory.Columns.Add(Local_Resource.GetString("lgx_Data"), 200);
            lvCommandHistory.Columns.Add(Local_Resource.GetString("lgx_Detail"), 400);
            txtCommand.Text = "";
        }

        /// <summary>
        /// Adds one row to the command history and returns it so the caller can change it further.
        /// </summary>
        private ListViewItem AddToCommandHistory(CommandDetail.QCM qcm, string result, string desc = "")
        {
            string detail = CommandDetail.GetCommandDetail(qcm, result);
            // The caller's description is only a fallback, used when CommandDetail has nothing to
            // say about this command and result.
            if (detail == "") detail = desc;
            ListViewItem lvi = new ListViewItem(new[] { qcm.ToString(), result, detail });
            lvCommandHistory.Items.Add(lvi);
            return lvi;
        }

        private void LvCommands_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing can be built until the command form that holds the command list exists.
            if (objFormSensorCommand == null) return;
            ListView.SelectedListViewItemCollection selectedCmd = lvCommands.SelectedItems;
            FThostCommand tcmd;
            if (selectedCmd.Count > 0)
            {
                // The text is rewritten several times below. The flag stops txtCommand_TextChanged
                // from reformatting each partial state, and it is cleared at the end so the
                // handler can run once on the finished text.
                ignoreTxtCommand_TextChanged = true;
                int cmdNum = int.Parse(selectedCmd[0].Text);
                // The list item's text is the command number. First throws if no command in the
                // full list has that number.
                tcmd = objFormSensorCommand.hostCommands.GetFullCommandList().First(ea => ea.Num == cmdNum);
                string sendStr = "$//," + tcmd.comparableName();

                if (tcmd.Rw == "R")
                {
                    sendStr += "*//";
                    txtCommand.Text = sendStr;
                }
                else
                {
                    // The "prm" value from the command's comment gives the parameter length. If it
                    // is missing or not a number, prm stays 0 and no underscores are added.
                    string strprm = frmSensorCommand.GetCommandCommentParam(tcmd, "prm");
                    int prm = 0;
                    if (int.TryParse(strprm, out int parsedPrm))
                    {
                        prm = parsedPrm;
                    }
                    txtCommand.Text = sendStr;
                    // tlen is the text length before the parameter placeholder, so it is where the
                    // user's typing should begin.
                    int tlen = txtCommand.TextLength;
                    if (prm > 0)
                    {
                        txtCommand.SelectionStart = tlen;
                        txtCommand.SelectionLength = prm;
                        txtCommand.SelectionBackColor = Color.LightBlue;
                        txtCommand.AppendText(new string('_', prm));
                        txtCommand.SelectionBackColor = txtCommand.BackColor;
                    }
                    txtCommand.AppendText("*//");
                    txtCommand.SelectionStart = tlen;
                    txtCommand.SelectionLength = 0;
                }

                // The box now holds the chosen command, not the one executed last.
                commandWasJustExecuted = false;
                ignoreTxtCommand_TextChanged = false;
                // Called directly, now that the flag is clear, so the finished text is validated
                // and the Execute button state is set.
                txtCommand_TextChanged(this, null);
                FillCommandInfo(tcmd);
            }
        }

        public void SetHighlightInRichTextBox(RichTextBox b, int start, int len)
        {
            string s = b.Text;
            // Truncating the text first and appending the rest piece by piece is what lets each
            // appended piece carry its own selection colour.
            b.Text = s.Substring(0, start);
            b.SelectionStart = start;
            b.SelectionLength = len;
            b.SelectionBackColor = Color.LightBlue;
            b.AppendText(s.Substring(start, len));
            // The colour is reset to the command box's background, not b's own.
            b.SelectionBackColor = txtCommand.BackColor;
            b.AppendText(s.Substring(start + len));
        }

        /// <summary>
        /// Keyboard shortcuts while the command list has focus. Enter runs the command if the
        /// Execute button is enabled. A letter or digit is typed into the command box.
        /// </summary>
        private void LvCommands_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && btnExecCmd.Enabled)
                btnExecCmd.PerformClick();
            if ((Char.IsLetter(e.KeyChar) || Char.IsDigit(e.KeyChar)))
            {
                string s = txtCommand.Text;
                // The first underscore marks where the next parameter character belongs in the
                // frame.
                int p = s.IndexOf("_");
                if (p > 0)
                {
                    s = s.Substring(0, p) + e.KeyChar.ToString().ToUpper() + s.Substring(p);
                    txtCommand.Text = s;
                    if (txtCommand.Text.Length > p)
                    {
                        // The caret goes after the inserted character so further keys typed in the
                        // box continue the parameter.
                        txtCommand.SelectionStart = p + 1;
                        txtCommand.Focus();
                        e.Handled = true;
                        return;
                    }
                }
                else
                {
                    // With no placeholder, or with an underscore at position 0, the key replaces
                    // the whole box and starts a new typed command.
                    txtCommand.Text = e.KeyChar.ToString().ToUpper();
                    txtCommand.Focus();
                    txtCommand.SelectionStart = txtCommand.Text.Length;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Shows the description for a command, or hides the label when there is no command.
        /// </summary>
        private void FillCommandInfo(FThostCommand selectedCommand)
        {
            if (selectedCommand == null)
            {
                lblDescriptionToShow.Visible = false;
                return;
            }

            // A description stored for the command's number takes precedence over the one the
            // command carries.
            if (DevCmdNumDescIO.Exists(selectedCommand.Num))
                lblDescriptionToShow.Text = DevCmdNumDescIO.Load(selectedCommand.Num);
            else
                lblDescriptionToShow.Text = selectedCommand.DescriptionToShow;
            lblDescriptionToShow.Visible = true;
        }

        private void btnSaveUCTtoSensor_Click(object sender, EventArgs e) { SaveUTCtoSensor_Click(); }

        private void btnLoadUCTfromSensor_Click(object sender, EventArgs e)
        { LoadUCTfromSensor(); }

        private void txtUCTtext_TextChanged(object sender, EventArgs e) { ValidateUCTtext(); }

        private void btnRandom_Click(object sender, EventArgs e) { CreateRandomUTCtable(); }

        //============================================================
        // Change datum.

        private void ChangeDatum(int amt)
        {
            string str = OffsetSlider_textBox.Text;
            // Keeps only the leading run of spaces, minus signs and digits, which drops the
            // localised degrees suffix. For example, "45°" becomes "45".
            for (int i = 0; i < str.Length; i++)
                if (str[i] != ' ' && str[i] != '-' && !char.IsDigit(str[i]))
                {
                    str = str.Substring(0, i);
                    break;
                }
            int num;
            if (int.TryParse(str.Trim(), out num))
            {
                num += amt;
                // Wraps at the ends of the range. For example, 180 + 1 gives -180, and -180 - 1
                // gives 180. If the text does not parse, such as when it is empty, nothing
                // changes.
                if (num < -180) num = 180;
                if (num > 180) num = -180;
                trackBar1.Value = num;
                OffsetSlider_textBox.Text = num.ToString() + Local_Resource.GetString("lgx_degrees_");
            }
        }

        private void pbDatumPlus_MouseDown(object sender, MouseEventArgs e) { ChangeDatum(1); }
        private void pbDatumMinus_MouseDown(object sender, MouseEventArgs e) { ChangeDatum(-1); }

        //============================================================
        // Language-configuration stuff.

        private void SetSelectedLanguageButtonToMatchCurrentLanguage()
        {
            if (Thread.CurrentThread.CurrentUICulture.Name == "en-GB" || Thread.CurrentThread.CurrentUICulture.Name == "en-US")
            {
                Lang_toolStripSplitBtn.SelectedIndex = 0;
            }
            else if (Thread.CurrentThread.CurrentUICulture.Name == "fr-FR")
            {
                Lang_toolStripSplitBtn.SelectedIndex = 1;
            }
            else if (Thread.CurrentThread.CurrentUICulture.Name == "zh-CN" || Thread.CurrentThread.CurrentUICulture.Name == "zh-CHS" || Thread.CurrentThread.CurrentUICulture.Name == "zh-SG")
            {
                Lang_toolStripSplitBtn.SelectedIndex = 2;
            }
            else if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("es"))
            {
                Lang_toolStripSplitBtn.SelectedIndex = 3;
            }
            else if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ko"))
            {
                Lang_toolStripSplitBtn.SelectedIndex = 4;
            }
            else if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ja"))
            {
                Lang_toolStripSplitBtn.SelectedIndex = 5;
            }
        }


        /// <summary>
        /// Maps the displayed language name to a fixed culture and applies it. A name not in the
        /// switch does nothing. Each name must match the text added in SetDropdownLanguageOptions
        /// exactly.
        /// </summary>
        private void Lang_toolStripSplitBtn_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selected = Lang_toolStripSplitBtn.SelectedItem.ToString();
            switch (selected)
            {
                case "English": Apply_language_resources(new System.Globalization.CultureInfo("en-GB")); break;
                case "Français": Apply_language_resources(new System.Globalization.CultureInfo("fr-FR")); break;
                case "中文": Apply_language_resources(new System.Globalization.CultureInfo("zh-CN")); break;
                case "Español": Apply_language_resources(new System.Globalization.CultureInfo("es-ES")); break;
                case "한국어": Apply_language_resources(new System.Globalization.CultureInfo("ko-KR")); break;
                case "日本語": Apply_language_resources(new System.Globalization.CultureInfo("ja-JP")); break;
            }
        }

        private void SetDropdownLanguageOptions()
        {
            // The items are cleared first, so repeated calls leave exactly six entries.
            Lang_toolStripSplitBtn.Items.Clear();
            //The ordering will be also used as index
            Lang_toolStripSplitBtn.Items.AddRange(new object[] {
                "English",
                "Français",
                "中文",
                "Español",
                "한국어",
                "日本語"
            });
        }

        /// <summary>
        /// Switches the whole UI to culture ci: the thread culture, the resource lookup culture,
        /// the culture manager, images, the rotated label, the dial layout, and the compass point
        /// names on the wind direction dial.
        /// </summary>
        private void Apply_language_resources(System.Globalization.CultureInfo ci)
        {
            Thread.CurrentThread.CurrentUICulture = ci;
            MainFormStrings.Culture = ci;
            cultureManager1.UICulture = ci;
            Image_language.SetImageLanguage(ci.TwoLetterISOLanguageName);
            rotateLabel1.RotatedText = Local_Resource.GetString("lgx_Measurement_reported_after_UCT");
            ResizeDialsToFixResizedForm(this, null);
            // Filter length controls are only adjusted once a sensor has been identified. They are
            // shown for V22 and P24 sensors.
            if(SI!=null)
                SetVisibleWDfilterLengths(SI.Is_V22_sensor || SI.Is_P24_sensor);
            // The language button is visible only while the unconnected page is selected.
            Lang_toolStripSplitBtn.Visible = true;
            if (tabControl1.SelectedTab != tabUnconnected)
                Lang_toolStripSplitBtn.Visible = false;
            string degree = Local_Resource.GetString("lgx__degrees_in_brackets");
            string wd = Local_Resource.GetString("lgx_Wind_Direction");
            // The degrees text is added to the wind direction label only for an identified sensor
            // that has no compass.
            if (SI!=null && !SI.Has_compass)
                wd += degree;
            dialWindDirection.Text = wd;
            dialWindDirection.Compass_Point_Language = ci.TwoLetterISOLanguageName;
        }

        //============================================================
        // Show data and setup appropriate tabs.

        public void SetupNotConnectedDisplay()
        {
            Image_language.SetUnconnectedImages();
            picDisconnect.Visible = false;
            progressBar1.Visible = false;
            progressBar2.Visible = false;
            AcuResLogo.Visible = true;
            lblStatusUnconnected.Text = "";
            SetLblStatus(lblStatus.Text);
            this.lblCLstatus.Text = "";
            this.lblCLstatus.BackColor = SystemColors.Control;
            // Flat buttons with a fixed item size of 0 by 1 make the tab headers effectively
            // invisible, so only the unconnected page's content shows.
            tabControl1.Appearance = TabAppearance.FlatButtons;
            tabControl1.ItemSize = new Size(0, 1);
            tabControl1.SizeMode = TabSizeMode.Fixed;
            ShowTabPage(tabUnconnected);
            lblWarnings.Visible = false;
            btnViewWarnings.Visible = false;
            tabControl1.Enabled = true;
            Sensor_USB.ProgressBarReference = progressBar2;
            Image_language.ConnectPressed = false;
            Analogue.Reset_loop_flags();
            timerSize.Enabled = true;

            picBigGreenConnectButton.Enabled = true;
            Lang_toolStripSplitBtn.Visible = true;

            // A one-shot timer enables the connect button again 500 ms later, but only if the
            // unconnected page is still selected then. The timer disables itself on its first
            // tick.
            System.Windows.Forms.Timer tooSoonTimer = new System.Windows.Forms.Timer();
            tooSoonTimer.Interval = 500;
            tooSoonTimer.Tick += delegate (object t, EventArgs args)
            {
                tooSoonTimer.Enabled = false;
                if (tabControl1.SelectedTab == tabUnconnected)
                    picBigGreenConnectButton.Enabled = true;
            };
            tooSoonTimer.Enabled = true;
        }

        /// <summary>
        /// Switches from the unconnected page to the data tabs for a newly connected sensor. SI
        /// must already be set, because SI.Is_analogue is read before the null check further down.
        /// </summary>
        private void SetupDisplayForNewConnection()
        {
            Image_language.DisconnectPressed=false;
            Lang_toolStripSplitBtn.Visible = false;
            HideTabPage(tabUnconnected);
            HideTabPage(tabCommand);
            HideTabPage(tabUCT);
            // Typed commands are again limited to valid ones. txtCommand_TextChanged enables
            // Execute for any text only while permitAny is true.
            permitAny = false;
            if (!Advanced.IsSelectiveFilterAvailable())
                HideTabPage(tabAdvanced);
            else
                ShowTabPage(tabAdvanced);
            if (!SI.Is_analogue)
            {
                HideTabPage(tabAnalogue);
                this.lblCLstatus.Text = "";
                this.lblCLstatus.BackColor = SystemColors.Control;
                tabControl1.SelectedTab = tabWindSpeedAndDirection;
            }
            else
            {
                // For an analogue sensor, the analogue tab is inserted as the first tab.
                ShowTabPage(tabAnalogue, 0);
            }
            // Restores normal tab headers with a size of 42 by 18, undoing the hidden-header style
            // set by SetupNotConnectedDisplay.
            tabControl1.Appearance = TabAppearance.Normal;
            tabControl1.ItemSize = new Size(42, 18);
            tabControl1.SizeMode = TabSizeMode.Normal;
            tabControl1.Enabled = true;
            timerSize.Enabled = true;
            AcuResLogo.Visible = false;
            picDisconnect.Visible = true;
            progressBar1.Visible = true;
            lblLogPathSavedToLabel.Visible = false;
            txtLogPathFileSavedTo.Visible = false;
            // From here on, Sensor_USB advances the progress bar of the connected view.
            Sensor_USB.ProgressBarReference = progressBar1;
            if (SI != null)
            {
                if(SI.Is_analogue)
                    tabControl1.SelectedTab = tabAnalogue;
                else
                    tabControl1.SelectedTab = tabWindSpeedAndDirection;
                tabControl1.SelectedTab.Select();
                // Under Mono, removing the selected tab leaves the next page selected but hidden, and
                // selecting it again does not show it.
                tabControl1.SelectedTab.Show();
                // Processes pending messages so the new tab is painted before the caller goes on
                // with blocking work.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Advances both bars, the unconnected one and the connected one, so whichever is visible
        /// moves.
        /// </summary>
        public void StepProgressBar()
        {
            progressBar1.PerformStep();
            progressBar2.PerformStep();
        }

        public void StartProgressBar()
        {
            progressBar1.Value = 0;
            // Each step adds 3, so StepProgressBar moves the bars up in steps of 3 from 0.
            progressBar1.Step = 3;
            progressBar1.Enabled = true;
            progressBar2.Value = 0;
            progressBar2.Step = 3;
            progressBar2.Enabled = true;
        }

        /// <summary>
        /// Fills both bars, leaves them full for 900 ms so the user sees that the work finished,
        /// then resets them to 0 and disables them. The timer runs once.
        /// </summary>
        public void StopProgressBar()
        {
            progressBar1.Value = 100;
            progressBar2.Value = 100;
            System.Windows.Forms.Timer tooSoonTimer = new System.Windows.Forms.Timer();
            tooSoonTimer.Interval = 900;
            tooSoonTimer.Tick += delegate (object t, EventArgs args)
            {
                tooSoonTimer.Enabled = false;
                progressBar1.Value = 0;
                progressBar1.Enabled = false;
                progressBar2.Value = 0;
                progressBar2.Enabled = false;
            };
            tooSoonTimer.Enabled = true;
        }

        /// <summary>
        /// Replacing the character with '\0' discards every typed key, so the control cannot be
        /// edited from the keyboard. Mono, unlike Windows, takes the '\0' (Enter included) as an edit
        /// that drops the combo box's chosen item; marking the key handled keeps the choice.
        /// </summary>
        private void disallow_KeyPress(object sender, KeyPressEventArgs e) { e.KeyChar = '\0'; e.Handled = true; }

        /// <summary>
        /// Sets the highest value the new setpoint control accepts. Values above m can no longer be
        /// entered there.
        /// </summary>
        private void SetMaxSetpoint(int m)
        {
            numericUpDownNewSetpoint.Maximum = m;
        }

        //============================================================
        // Misc button clicks.

        private void About_Button_Click(object sender, EventArgs e)
        {
            // Shows the About box as an owned form and then disables the main window.
            About objFormAbout = new About();
            AddOwnedForm(objFormAbout);
            objFormAbout.txtAboutText.Text = Local_Resource.GetString("lgx_Software_for_testing_and_confi");
            objFormAbout.btnOK.Text = Local_Resource.GetString("lgx_OK");
            objFormAbout.Visible = true;
            this.Enabled = false;
        }

        private void btnViewWarnings_Click(object sender, EventArgs e)
        {
            ShowWarningsForm();
        }

        private void btnWarningsAndHistory_Click(object sender, EventArgs e)
        {
            ShowWarningsForm();
        }

        /// <summary>
        /// Opens the warnings and history form centred horizontally over the main window, 180
        /// pixels below its top edge. The main window is disabled first.
        /// </summary>
        private void ShowWarningsForm()
        {
            WarningsForm objFormWarning = new WarningsForm(this);
            AddOwnedForm(objFormWarning);
            this.Enabled = false;
            // Asks a running wind polling loop to stop by setting its exit flag.
            if (wind_polling_loop_active)
                wind_polling_loop_exit = true;
            objFormWarning.Show();
            objFormWarning.Top = this.Top + 180;
            objFormWarning.Left = this.Left + this.Width / 2 - objFormWarning.Width / 2;
        }

        //============================================================
        // Find connected USB cable(s).

        /// <summary>
        /// fills combo box with list of USB devices.  Used by timer
        /// to check on devices.
        /// </summary>
        public void PopulateListOfUSBcables(String[] devices = null)
        {
            // With no list passed in, the devices are read from Sensor_USB here.
            if (devices == null)
                devices = Sensor_USB.GetListOfDevices(true);
            // The current choice is saved before Items.Clear, which would otherwise lose it.
            object selected = cbDeviceList.SelectedItem;
            cbDeviceList.Items.Clear();
            foreach (string s in devices)
            {
                cbDeviceList.Items.Add(s);
            }
            // A device is chosen automatically only when exactly one is found. With none or
            // several, the user must pick one; one already picked stays picked while listed.
            if (cbDeviceList.Items.Count == 1)
                cbDeviceList.SelectedIndex = 0;
            else
                cbDeviceList.SelectedItem = selected;
        }

        //============================================================
        // Misc utility functions.

        public void SetLblStatus(string text)
        {
            //Sometimes text is the wind speed too.  This deals with that problem
            if (IsWUnconnectedTabShowing())
            {
                lblStatusUnconnected.Text = text;
                lblStatusUnconnected.ForeColor = SystemColors.ControlText;
                lblStatus.Visible = false;
            }
            else
            {
                lblStatus.Text = text;
                lblStatus.Visible = true;
            }
            // Processes pending messages so the message is painted while the caller may still be
            // busy.
            Application.DoEvents();
        }

        /// <summary>
        /// Timer used while window is being dragged
        /// </summary>
        private void timerSize_Tick(object sender, EventArgs e)
        {
            ResizeForm();
        }

        /// <summary>
        /// This function resizes the form when dragging the form to fit
        /// to the screen when the main window is larger than the screen or
        /// when dragging using the WindowsKey-arrow.
        /// </summary>
        private void ResizeForm()
        {
            if (this.IsDisposed || !this.Visible)
                return;

            TabPage currentTab = this.tabControl1.SelectedTab;
            System.Drawing.Rectangle workingArea = Screen.FromControl(this).WorkingArea;
            if (Control.MouseButtons != MouseButtons.Left)
            {
                // On a screen whose working area is narrower than 1025 pixels, the minimum size is
                // removed and a normal window is maximised.
                if (workingArea.Width < 1025)
                {
                    MinimumSize = new Size(0, 0);
                    smallScreen = true;
                    if(WindowState==FormWindowState.Normal)
                        WindowState = FormWindowState.Maximized;
                }
                else
                {
                    smallScreen = false;
                    //Form centre point:
                    int fc = this.Left + this.Width / 2;
                    int fm = this.Top + this.Height / 2;

                    //Find screen that is nearest half screen height and half screen width:
                    int minscreendist = 10000;
                    // The screen whose working-area centre is nearest the form centre is picked.
                    // Screens 10000 pixels or more away are never chosen, and then the screen
                    // from Screen.FromControl is kept.
                    foreach (Screen s in Screen.AllScreens)
                    {
                        int sc = (s.WorkingArea.Right + s.WorkingArea.Left) / 2;
                        int sm = (s.WorkingArea.Bottom + s.WorkingArea.Top) / 2;
                        // For example, a form centred at (960, 540) and a screen centred at (2880,
                        // 540) are 1920 pixels apart.
                        int dist = (int)Math.Sqrt(differenceSquared(sc, fc) + differenceSquared(sm, fm));
                        if (dist < minscreendist)
                        {
                            minscreendist = dist;
                            workingArea = s.WorkingArea;
                        }
                    }

                    // The unconnected page is always shown as a normal window, never maximised.
                    if (currentTab == tabUnconnected)
                        if (this.WindowState == FormWindowState.Maximized) WindowState = FormWindowState.Normal;

                    // The target size is 1035 by 865 for the unconnected page and 1447 by 1020 for
                    // the data tabs. Each is reduced to fit the working area.
                    int lowlimW = 1035;
                    int lowlimH = 865;
                    bool dataDisplayTabsOpen = false;
                    if (currentTab != tabUnconnected)
                    {
                        lowlimW = 1447;
                        lowlimH = 1020;
                        dataDisplayTabsOpen = true;
                    }
                    if (lowlimW > workingArea.Width) lowlimW = workingArea.Width;
                    if (lowlimH > workingArea.Height) lowlimH = workingArea.Height;
                    int y = this.Top;
                    int x = this.Left;
                    if (this.Left+lowlimW>workingArea.Left+workingArea.Width            //right-edge below working area 
                        || this.Top + lowlimH > workingArea.Top + workingArea.Height    //bottom-edge below working area 
                        || this.Top < workingArea.Top || this.Left < workingArea.Left)  //top or left off screen
                    {
                        // Centres the window in the working area. For example, on a 1920 by 1080
                        // area at (0, 0) with the data tabs, x = 960 - 723 = 237 and y = 540 - 510
                        // = 30.
                        x = (workingArea.Width / 2) - (lowlimW / 2) + workingArea.Left;
                        y = (workingArea.Height / 2) - (lowlimH / 2) + workingArea.Top;
                        // Only the data view is moved here, and the size timer is then stopped.
                        // For the unconnected page, the edge checks below shift the window back
                        // inside the area.
                        if (dataDisplayTabsOpen)
                        {
                            this.Location = new Point(x, y);
                            Size = new Size(lowlimW, lowlimH); //fix width 
                            timerSize.Stop();
                        }
                    }
                    if(Size != new Size(lowlimW, lowlimH))
                        Size = new Size(lowlimW, lowlimH);
                    // Each edge check moves the window just far enough to bring that edge back
                    // inside the working area.
                    if (Left < workingArea.Left) 
                        Left += (workingArea.Left - Left);
                    if (Right > workingArea.Right) 
                        Left -= (Right - workingArea.Right);
                    if (Top < workingArea.Top) 
                        Top += (workingArea.Top - Top);
                    if (Bottom > workingArea.Bottom)
                        Top -= (Bottom - workingArea.Bottom);
                }
            }
            // Lays out the unconnected page. The height left below the divider line, minus 253
            // pixels, is split into 7 parts to give usep, the gap between the lblU labels. For
            // example, a tab 800 high with the divider at 300 gives hi0 = 247, usep = 35 and
            // topul1 = 155, which puts lblU1 at 190 and lblU5 at 330.
            int tabHeight = tabUnconnected.Height;
            const int hi = 253;
            int spaceLine = lblUdivideLine.Top;
            int hi0 = tabHeight - hi - spaceLine;
            int usep = hi0 / 7;
            int leftul1 = (int)(0.34f * tabUnconnected.Width);
            int topul1 = 190 - usep;
            int lblStatusLeft = tabUnconnected.Width / 2;
            int piconnectleft = lblStatusLeft;
            int pibottom = tabHeight - 214;
            // When that gap would be under 20 pixels, a compact layout is used. The follow label
            // and divider are hidden, the labels start just below the heading, and the space down
            // to 50 pixels above the status area is split into 6 gaps.
            if (usep < 20)
            { //Condense the spacing of lblUi to fit the page:
                leftul1 = 20;
                lblStatusLeft = tabUnconnected.Width / 3;
                piconnectleft = tabUnconnected.Width - (tabUnconnected.Width / 6);
                pibottom = tabHeight - 60;
                this.lblFollow.Visible = false;
                this.lblUdivideLine.Visible = false;
                topul1 = lblHeading.Top + lblHeading.Height;
                usep = (pibottom - 50 - topul1) / 6;
            }
            else
            {
                this.lblFollow.Visible = true;
                this.lblUdivideLine.Visible = true;
            }

            // The page must contain controls named lblU1 to lblU5. A missing name returns null and
            // the assignment then throws.
            for (int i = 1; i <= 5; i++)
                tabUnconnected.Controls["lblU" + i].Location = new System.Drawing.Point(leftul1, topul1 + usep * i);
            // The status label and progress bar share the same left edge, 207 pixels left of the
            // status centre line. The label sits 39 pixels above the bar.
            lblStatusUnconnected.Location = new System.Drawing.Point(lblStatusLeft - 207, pibottom - 39);
            progressBar2.Location = new System.Drawing.Point(lblStatusLeft - 207, pibottom);
            picBigGreenConnectButton.Location = new System.Drawing.Point(piconnectleft - 70, tabHeight - 159);
        }

        /// <summary>
        /// Returns the square of the difference between a and b. Used for the distance between the
        /// form's centre and each screen's centre.
        /// </summary>
        private int differenceSquared(int a, int b)
        {
            if (a > b)
                return (a - b) * (a - b);
            else
                return (b - a) * (b - a);
        }

        /// <summary>
        /// Disables the settings, loop, log file and loop test controls while the sensor is being
        /// updated. The tab control itself is not touched here.
        /// </summary>
        private void Disable_ui_while_busy()
        {
            UpdateSettings_btn.Enabled = false;
            LoopSettings_panel.Enabled = false;
            btnWriteLogfile.Enabled = false;
            LoopTest_btn.Enabled = false;
            btnUpdate_WindSpeedAnalogueLoopRange.Enabled = false;
        }

        /// <summary>
        /// Disables the controls and shows the localised "updating settings" status, then processes
        /// pending messages so the change is painted at once.
        /// </summary>
        public void DisableButtons_ShowUpdatingSettingsMessage()
        {
            Disable_ui_while_busy();
            SetLblStatus(Local_Resource.GetString("Updating_Settings"));
            Application.DoEvents();
        }

        /// <summary>
        /// Enables the tab control and every control disabled by Disable_ui_while_busy, then starts
        /// the delayed reset of the progress bars.
        /// </summary>
        public void Enable_ui_processing_finished()
        {
            tabControl1.Enabled = true;
            UpdateSettings_btn.Enabled = true;
            LoopSettings_panel.Enabled = true;
            btnWriteLogfile.Enabled = true;
            LoopTest_btn.Enabled = true;
            btnUpdate_WindSpeedAnalogueLoopRange.Enabled = true;
            StopProgressBar();
        }

        //============================================================
        // Submenus on tab5.

        /// <summary>
        /// Sponsor database files are present.  This opens advanced control
        /// panel for manufacturing command scripts.
        /// </summary>
        /// <param name="developerMode"></param>
        private void HostCommandsLoad(bool developerMode)
        {
            if (developerMode)
            {
                if (objFormSensorCommand != null)
                {
                    objFormSensorCommand.Close();
                }
                objFormSensorCommand = new frmSensorCommand();
                objFormSensorCommand.SetDeveloperMode();
            }
            else
            {
                if (objFormSensorCommand == null || objFormSensorCommand.IsDisposed)
                {
                    objFormSensorCommand = new frmSensorCommand();
                }
                // With no identified sensor, connects to the device chosen in the combo box, which
                // must have a selection. If the connection does not set SI, the cable and sensor
                // are identified here.
                if (SI == null)
                {
                    Sensor_USB.Connect(cbDeviceList.SelectedItem.ToString(), null);
                    if (SI == null)
                    {
                        SI = new SensorIdentification();
                        SI.GetCableDetails();
                        SI.IdentifySensor();
                    }
                    // After connecting this way, the current loops and continuous updates are
                    // disabled.
                    Analogue.Disable_current_loops_and_continuous_update_on_connect();
                }
            }
            // Only developer mode gives the form the sensor description and brings it to the
            // front.
            if (developerMode)
            {
                objFormSensorCommand.SI = SI;
                objFormSensorCommand.Show();
                objFormSensorCommand.BringToFront();
            }
        }

        /// <summary>
        /// Pad to 4 characters
        /// </summary>
        private string s4(string n)
        {
            // For example, "7" becomes "0007". Strings of 4 or more characters are returned
            // unchanged.
            string s = n;
            while (s.Length < 4)
                s = "0" + s;
            return s;
        }

        //============================================================
        // Copied new stuff.

        private void HideTabPage(TabPage tp)
        {
            // The flag is raised around the removal so the selection change it causes can be
            // ignored. Hiding a page that is not present does nothing.
            ignoreTabControl1change = true;
            if (tabControl1.TabPages.Contains(tp))
            {
                tabControl1.TabPages.Remove(tp);
            }
            ignoreTabControl1change = false;
        }
        
        /// <summary>
        /// Appends the page as the last tab, unless it is already shown.
        /// </summary>
        public void ShowTabPage(TabPage tp)
        {
            ignoreTabControl1change = true;
            ShowTabPage(tp, tabControl1.TabPages.Count);
            ignoreTabControl1change = false;
        }

        /// <summary>
        /// Inserts the page at index and selects it. If the page is already present, nothing
        /// changes: it is neither moved nor selected.
        /// </summary>
        private void ShowTabPage(TabPage tp, int index)
        {
            if (tabControl1.TabPages.Contains(tp))
            {
                return;
            }
            ignoreTabControl1change = true;
            InsertTabPage(tp, index);
            ignoreTabControl1change = false;
        }

        /// <summary>
        /// Inserts the page by adding it at the end and then swapping it one place left at a time.
        /// For example, inserting D at index 1 into [A, B, C] goes [A, B, C, D], then [A, B, D, C],
        /// then [A, D, B, C]. index may range from 0 to the tab count before adding, where the top
        /// of the range means append.
        /// </summary>
        private void InsertTabPage(TabPage tabpage, int index)
        {
            if (index < 0 || index > tabControl1.TabCount)
                throw new System.ArgumentException("Tab index out of Range.");

            //swap "Add" TabPage with the 
            //one that is to be inserted...
            tabControl1.TabPages.Add(tabpage);

            //if we werent appending, now
            //the move to final loaction...
            if (index < tabControl1.TabCount - 1)
            {
                do
                {
                    SwapTabPages(tabpage, tabControl1.TabPages[tabControl1.TabPages.IndexOf(tabpage) - 1]);
                }
                while (tabControl1.TabPages.IndexOf(tabpage) != index);
            }
            // The inserted page always becomes the selected tab.
            tabControl1.SelectedTab = tabpage;
        }

        /// <summary>
        /// Exchanges the positions of two pages. Both must already be in the tab control, or an
        /// ArgumentException is thrown.
        /// </summary>
        private void SwapTabPages(TabPage tp1, TabPage tp2)
        {
            if (!tabControl1.TabPages.Contains(tp1) || !tabControl1.TabPages.Contains(tp2))
                throw new System.ArgumentException("TabPages must be in the TabControls TabPageCollection.");

            int Index1 = tabControl1.TabPages.IndexOf(tp1);
            int Index2 = tabControl1.TabPages.IndexOf(tp2);

            tabControl1.TabPages[Index1] = tp2;
            tabControl1.TabPages[Index2] = tp1;
        }
        /// <summary>
        /// Returns a new rows by cols array holding the overlapping top-left block of original.
        /// Cells outside it keep their default value. For example, resizing 3 by 4 to 2 by 5 copies
        /// rows 0 and 1, columns 0 to 3, and leaves column 4 at the default.
        /// </summary>
        private T[,] ResizeArray<T>(T[,] original, int rows, int cols)
        {
            var newArray = new T[rows, cols];
            int minRows = Math.Min(rows, original.GetLength(0));
            int minCols = Math.Min(cols, original.GetLength(1));
            for (int i = 0; i < minRows; i++)
                for (var j = 0; j < minCols; j++)
                    newArray[i, j] = original[i, j];
            return newArray;
        }

        /// <summary>
        /// This detects USB device change- detecting removal here (sender,e)
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // The base handler runs first, so every message gets normal processing before the
            // removal check.
            base.WndProc(ref m);
            if (m.Msg == WM_DEVICECHANGE && m.WParam == (IntPtr)DBT_DEVICEREMOVECOMPLETE)
            {
                // This acts only while the connected view is showing and no USB devices at all
                // remain. Removing one device while another is still present is ignored.
                if (!IsWUnconnectedTabShowing() && Sensor_USB.GetListOfDevices(false).Count() == 0)
                {
                    sensor_is_connected = false;
                    //disconnect_warning_displayed is set true for this case
                    if (!disable_usb_pull_warning)
                    {
                        // The warning dialog is owned by the main window, and the main window is
                        // disabled while the dialog is open.
                        disconnect_warning_displayed = true;
                        DisconnectWarning objDisconnectWarning = new DisconnectWarning(this);
                        AddOwnedForm(objDisconnectWarning);
                        objDisconnectWarning.Show();
                        this.Enabled = false;
                    }
                    else
                    {
                        // Without the warning, the window starts disconnecting itself: it shows a
                        // status message, starts the progress bars, and disables the tabs and the
                        // disconnect button.
                        Image_language.DisconnectPressed = true;
                        StartProgressBar();
                        SetLblStatus(Local_Resource.GetString("lgx_USB_Disconnection_Detected"));
                        tabControl1.Enabled = false;
                        picDisconnect.Enabled = false;
                        // A running wind polling loop is told about the disconnect through its
                        // flag instead of being disconnected here.
                        if (wind_polling_loop_active)
                            wind_polling_disconnect_pressed = true;
                        else
                        {
                            // Closes every other open form before disconnecting. The loop runs
                            // backwards because closing a form removes it from OpenForms.
                            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                            {
                                if (!(Application.OpenForms[i] is AcuVis2_main))
                                    Application.OpenForms[i].Close();
                            }
                            Continue_Disconnecting();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each click widens the wind scale settings group by one pixel and switches the wind
        /// direction filter length controls between shown and hidden using flop.
        /// </summary>
        private void btnDbgShowTestTemperatureForm_clicked(object sender, EventArgs e)
        {
            int newWidth = groupBoxForScaleWindSettings.Width;
            newWidth++;
            groupBoxForScaleWindSettings.Width = newWidth;
            SetVisibleWDfilterLengths(flop);
            flop = !flop;
        }

        /// <summary>
        /// Read-only access to the UCT grid, the UCT tab and the selected tab from outside the
        /// form.
        /// </summary>
        public DataGridView dbg_dgvUCT
        {
            get { return dgvUCT; }
        }
        public TabPage dbg_TabUCT

        {
            get { return tabUCT; }
        }

        public TabPage dbg_SelectedTab

        {
            get { return tabControl1.SelectedTab; }
        }

        /// <summary>
        /// Opens the command form in developer mode.
        /// </summary>
        private void btnDbgCommandList_Click(object sender, EventArgs e)
        {
            HostCommandsLoad(true);
        }
        
        private void bottomScreenWarning_mouseover(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Filters the command list by the search text. Typing just "$" instead clears the search,
        /// moves the "$" into the command box and places the caret after it, so a command can be
        /// typed in full. objFormSensorCommand must exist.
        /// </summary>
        private void txtSearchCommands_TextChanged(object sender, EventArgs e)
        {
            string commandString = txtSearchCommands.Text;
            if (commandString == "$")
            {
                txtSearchCommands.Text = "";
                txtCommand.Text = "$";
                txtCommand.SelectionStart = 1;
                txtCommand.Focus();
                return;
            }
            objFormSensorCommand.PopulateCommandList(lvCommands, 0, commandString);
        }

        /// <summary>
        /// Occurs when command text box edited.  This function restructures what has been
        /// entered and checks the validity.  Function isn't complete.
        /// </summary>
        private void txtCommand_TextChanged(object sender, EventArgs e)
        {
            // Nothing is checked until the command form exists. The flag stops the handler from
            // re-entering itself, since every Text assignment below raises this event again.
            if (objFormSensorCommand == null)
                return;
            if (ignoreTxtCommand_TextChanged)
                return;
            ignoreTxtCommand_TextChanged = true;
            string tmpCommand = txtCommand.Text;
            // The literal "SAVE" is accepted as it is and enables Execute without any framing.
            if (tmpCommand=="SAVE")
            {
                btnExecCmd.Enabled = true;
                ignoreTxtCommand_TextChanged = false;
                return;
            }

            int cp = txtCommand.SelectionStart;
            // The caret position is measured without the 4-character "$//," prefix, so it can be
            // restored after the text is rebuilt.
            if (tmpCommand.StartsWith("$")) cp -= 4;
            if (cp < 0) cp = 0;
            tmpCommand = CommandDetail.Simplify(tmpCommand);
            if (tmpCommand == "")
            {
                ignoreTxtCommand_TextChanged = false;
                return;
            }

            // Trailing placeholder underscores are removed before matching. For example, "AB__"
            // becomes "AB". A first character is always kept.
            if (tmpCommand.Length > 1 && tmpCommand[tmpCommand.Length - 1] == '_')
            {
                int tmpInt = tmpCommand.Length - 1;
                for (; tmpInt > 0 && tmpCommand[tmpInt - 1] == '_'; tmpInt--) ;
                tmpCommand = tmpCommand.Substring(0, tmpInt);
            }
            txtCommand.Text = tmpCommand;
            txtCommand.SelectionStart = cp;
            // selectedCommand is shared with btnSales_click. A string that matches no command sets
            // it to null and hides the description.
            selectedCommand = objFormSensorCommand.FindCommand(tmpCommand, true);
            FillCommandInfo(selectedCommand);
            if (selectedCommand != null)
            {
                string strprm = frmSensorCommand.GetCommandCommentParam(selectedCommand, "prm");
                int cln = selectedCommand.comparableName().Length;
                int ctln = tmpCommand.Length;
                int prm = 0;
                if (int.TryParse(strprm, out int parsedPrm))
                {
                    prm = parsedPrm;
                }
                
                bool cmdOK = objFormSensorCommand.ValidateEnteredCommand(tmpCommand, selectedCommand, false);
                int spaces = (cln + prm - ctln);
                if (cmdOK)
                    spaces = 0;

                // If more was typed than the name and parameter allow and the command does not
                // validate, spaces is negative. The text is then left unframed and Execute stays
                // disabled.
                if (spaces >= 0)
                {
                    // Text typed without the "$" prefix gets 4 added to the caret position, so the
                    // caret keeps its place after "$//," is added in front.
                    if (!txtCommand.Text.StartsWith("$"))
                        cp += 4;
                    string c = "$//," + tmpCommand + new string('_', spaces) + "*//";
                    int s = 4 + tmpCommand.Length;
                    txtCommand.Text = c;
                    txtCommand.SelectionStart = cp;
                    SetHighlightInRichTextBox(txtCommand, s, spaces);
                    // The caret ends at the first placeholder, ready for the next parameter
                    // character.
                    txtCommand.SelectionStart = s;
                }

                if (cmdOK)
                    btnExecCmd.Enabled = true;
                else
                    btnExecCmd.Enabled = false;
            }
            else
            {
                txtCommand.Text = tmpCommand;
                txtCommand.SelectionStart = cp;
                btnExecCmd.Enabled = false;
            }
            ignoreTxtCommand_TextChanged = false;
            // permitAny enables Execute for any text, valid or not. It is set false on each new
            // connection.
            if (permitAny)
                btnExecCmd.Enabled = true;
        }

        /// <summary>
        /// Opens a review window for the command last matched in the command box, or asks the user
        /// to pick one first if there is none.
        /// </summary>
        private void btnSales_click(object sender, EventArgs e)
        {
            if (selectedCommand == null)
            {
                MessageBox.Show(Local_Resource.GetString("lgx_Please_select_or_enter_a_comma"));
                return;
            }
            ReviewCommand rc = new ReviewCommand(selectedCommand);
            rc.Show();
        }

        //============================================================
        // Percent knobs.

        private void pbPercentPlus_MouseDown(object sender, MouseEventArgs e) { ProcessPercent(1); }
        private void pbPercentMinus_MouseDown(object sender, MouseEventArgs e) { ProcessPercent(-1); }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's components container when called from Dispose, then lets the
            // base form release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
