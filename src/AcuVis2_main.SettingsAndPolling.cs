/*
 * Handles the main form's sensor settings and live wind readings. Several button handlers follow
 * one pattern: connect to the selected sensor, turn its analogue current loops off, send a short
 * text command such as CL, HT, FL or CF, reread the settings and turn the loops back on. They
 * share SI, creating and identifying it only while it is null. Run_WindPollingLoop reads WV? over
 * and over on the UI thread, pumping events with Application.DoEvents, and drives the speed and
 * direction dials. It ends when its flags clear, the form hides, the sensor stops answering or
 * disconnect is pressed, and then shows a disconnect warning, switches to the not-connected
 * display, or restores the loops and runs a pending callback. Other handlers append displayed
 * settings to a CSV log, export every read-only query reply as an encrypted diagnostics file, and
 * send raw typed commands while recording them in a history list.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Security;
using System.Runtime.InteropServices;
using System.Linq;
using System.Text;
using System.Globalization;

using Encryption;


using AcuVis2.MoreForms;
using System.Diagnostics;

namespace AcuVis2
{
    public partial class AcuVis2_main : Form
    {

        /// <summary>
        /// Reads the chosen speed range and turns its upper bound into a one-hex-digit limit value.
        /// It writes that value into the sensor's CL setting, then checks the refreshed display to
        /// report success.
        /// </summary>
        void btn_UpdateAnalogueLoopWindSpeedScale(Object sender, EventArgs e)
        {

            string speedRange = cbSpeedRangeOptions.SelectedItem?.ToString() ?? "";

            // Takes the digits after the first '-' and skips spaces and any further '-'. A range
            // reading "0 - 50 m/s" yields 50. No range chosen, or text without a '-', yields 0, and
            // the handler returns before touching the sensor.
            int ScaleNumber = 0;
            // i is shared by both loops: the first leaves it on the '-', so the second starts
            // there and accepts the '-' itself before the digits.
            int i = 0;
            // look for the '-' 
            while (i < speedRange.Length)
            {
                if (speedRange[i] == '-') break;
                ++i;
            }
            // get the value after the '-'
            while (i < speedRange.Length && (speedRange[i] == '-' || speedRange[i] == ' ' || Char.IsDigit(speedRange[i])))
            {
                // Builds the number from its digits in order: for "0 - 50" the 5 gives 0*10+5 = 5,
                // then the 0 gives 5*10+0 = 50.
                if (Char.IsDigit(speedRange[i])) ScaleNumber = (ScaleNumber * 10) + (speedRange[i] - '0');
                ++i;
            }
            if (ScaleNumber <= 0) return; // should not happen.

            // Maps the upper bound onto the limit digit in steps of 5 above 25: 25 gives 0, 50
            // gives 5, 75 gives 10 (hex A).
            int current = (ScaleNumber - 25) / 5;

            // now need to update the sensor to get the Limit current value for this range
            StartProgressBar();
            // The buttons stay disabled until Enable_ui_processing_finished, which runs only
            // inside the branch that sends the command.
            DisableButtons_ShowUpdatingSettingsMessage();


            // Connects to the device picked in cbDeviceList; the Query and Command calls below go
            // over that connection.
            Sensor_USB.Connect(cbDeviceList.SelectedItem.ToString());
            // SI is created and identified only once and is then reused by the other handlers, so
            // a sensor already identified is not identified again here.
            if (SI == null)
            {
                SI = new SensorIdentification();
                SI.GetCableDetails();
                SI.IdentifySensor();
            }
            // Loops must be off before the sensor is queried; every path after this line reaches
            // the re-enable call at the end of the handler.
            Analogue.Disable_current_loops_and_continuous_update_on_connect();

            // The current CL setting is read first, so that only its limit digit is changed and
            // its other characters are sent back as they were.
            string limit_loop = Sensor_USB.Query("CL?");

            // Only the second character of the CL? reply is replaced, and only in a reply of at
            // least five characters; a shorter one is not sent below. A single hex digit keeps the
            // reply's length, and that holds for ranges up to 104.
            string HexValue = current.ToString("X").Trim();
            // With a reply of five characters, choosing 50 puts '5' in the second place and keeps
            // characters three to five.
            if (limit_loop.Length > 4) limit_loop = limit_loop.Substring(0, 1) + HexValue + limit_loop.Substring(2, 3);

            // send it off.
            if (limit_loop.Length > 4)
            {
                // Sends CL followed by the edited reply, then GetMoreSettings rereads the sensor
                // so the settings boxes can be checked against the request.
                Sensor_USB.Command("CL" + limit_loop);
                Analogue.GetMoreSettings(SI);
                Enable_ui_processing_finished();
                SetLblStatus("");

                // test that the scale has been changed.
                string new_scale_setting = SpeedRange_textBox.Text;
                // Characters 2–3 of the displayed range are compared with characters 4–5 of the
                // selected option. A match shows the success message, and a mismatch leaves the
                // status empty. A box shorter than four characters gives the failure message
                // instead.
                if (new_scale_setting.Length >= 4)
                {
                    new_scale_setting = new_scale_setting.Substring(2, 2);
                    string ddRequestedScale = cbSpeedRangeOptions.Text.Substring(4, 2);
                    if (new_scale_setting == ddRequestedScale)
                    {
                        SetLblStatus(Local_Resource.GetString("lgx_Update_successful"));
                    }
                }
                else
                {
                    SetLblStatus(Local_Resource.GetString("lgx_Failed_to_get_information_from"));
                }
            }

            // Also runs when the reply was too short to send, so the loops disabled above are
            // turned back on either way.
            Analogue.Enable_current_loops_as_we_disconnect();
            StopProgressBar();
        }

        /// <summary>
        /// Runs the current loop test with the analogue loops switched off, restoring them when the
        /// test returns.
        /// </summary>
        private void LoopTest_btn_Click(object sender, EventArgs e)
        {
            if (sensor_is_connected == false) return; // No action - button should be hidden

            Analogue.Disable_current_loops_and_continuous_update_on_connect();
            // The flag is true only while PerformLoopTest runs.
            disallow_application_closing = true;
            Analogue.PerformLoopTest();
            disallow_application_closing = false;
            Analogue.Enable_current_loops_as_we_disconnect();
        }

        /// <summary>
        /// Appends one row of the displayed sensor settings to Data_Log.csv in the user's Personal
        /// folder. When the file is new, a header in the current culture's language is written
        /// first. FileWrite_progressBar is animated throughout, and errors are reported in a
        /// message box rather than thrown.
        /// </summary>
        private void Write_To_File()
        {
            var ft_folder_home = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            Stopwatch stop_watch = new Stopwatch();

            FileWrite_progressBar.Visible = true;
            // Progress starts at 1, gains one step for a new file's header and one for the row,
            // and is then run up to Maximum in the loop below.
            FileWrite_progressBar.Value = 1;

            // Construct a File name and ensure there is a valid path
            var seperator = "\\";
            bool is_success = true;
            String errMsg = Local_Resource.GetString("lgx_An_error_occurred_while_trying");

            // Creation is attempted only when the Personal folder is absent, and a failure there
            // just marks the write as unsuccessful.
            if (Directory.Exists(ft_folder_home) == false)
            {
                try
                {
                    Directory.CreateDirectory(ft_folder_home);
                }
                catch
                {
                    is_success = false;
                }
            }
            var filepath = ft_folder_home + seperator + "Data_Log.csv";
            // The header is written only when the file is absent, so later calls add rows under
            // the existing header, whatever its language.
            if (File.Exists(filepath) == false)
            {
                FileWrite_progressBar.Value++;
                try
                {
                    string add;

                    // Header language follows CurrentCulture, not CurrentUICulture: fr-FR and
                    // zh-CN get translated headers and any other culture gets the English one.
                    // Each header has eleven columns, matching the eleven fields written per row.
                    if (System.Threading.Thread.CurrentThread.CurrentCulture.Name == "fr-FR")
                    {
                        add = "Date,Heure,No de Série,Version du Logiciel,Courant à la Référence,Courant d'Erreur,Échelle de la Vit,Pt de Déclenchement,Limite de Courant,Filtre de la Vit du Vent,Direction de Référence\n";
                        // The headers are written in UTF-8 (code page 65001), as the rows appended
                        // below through File.AppendText are.
                        System.IO.File.AppendAllText(filepath, add, Encoding.UTF8);
                    }
                    else if (Thread.CurrentThread.CurrentCulture.Name == "zh-CN")
                    {
                        add = "日期,时间,序列号,软件版本,风向基准电流,故障电流,风速范围,加热器设置值,加热电流限制,风速滤波器,风向基准偏移t\n";
                        System.IO.File.AppendAllText(filepath, add, Encoding.UTF8);
                    }
                    else
                    {
                        add = "Date,Time,Serial No,Software Version,Datum Current,Error Current,Wind Speed Range,Heater Setpoint,Heater Current Limit,Wind Velocity Filter,Datum Offset\n";
                        System.IO.File.AppendAllText(filepath, add, Encoding.UTF8);
                    }
                }
                catch
                {
                    is_success = false;
                }
            }

            try
            {
                // File.AppendText opens the file for appending in UTF-8 and creates it if it does
                // not exist.
                using (StreamWriter file_append = File.AppendText(filepath))
                {

                    string fileWriteString = txtSensorSerialNumber.Text;
                    // The serial number text is cut at its first comma so that it fills one
                    // column; with a comma at index 0, or none at all, it is written whole.
                    int c = fileWriteString.IndexOf(",");
                    if (c > 0) fileWriteString = fileWriteString.Substring(0, c);


                    FileWrite_progressBar.Value++;
                    // In a custom date format, '/' becomes the current culture's date separator,
                    // and 'H' is the unpadded 24-hour hour, so these two columns follow the
                    // machine's settings.
                    file_append.Write(DateTime.Today.ToString("d/M/yyyy") + "," + DateTime.Now.ToString("H:mm"));
                    file_append.Write("," + fileWriteString + "," + txtSensorSV.Text.Trim());
                    file_append.Write("," + OffsetCurrent_textBox.Text + "," + ErrCurrent_textBox.Text);
                    file_append.Write("," + SpeedRange_textBox.Text);
                    // NumberOnly drops any text after the first number in the heater setpoint and
                    // datum offset boxes.
                    file_append.Write("," + NumberOnly(txtHeaterSetpoint.Text));
                    file_append.Write("," + Current_Limit_textBox.Text);
                    file_append.Write("," + WDfilterShowOnOff.Text);
                    file_append.WriteLine("," + NumberOnly(DatumOffset_textBox.Text));
                    // Fills the rest of the bar one step every 10 ms, pumping events between steps
                    // so that the bar repaints; the file stays open during this.
                    while (FileWrite_progressBar.Value < FileWrite_progressBar.Maximum)
                    {
                        FileWrite_progressBar.Value++;
                        stop_watch.Reset();
                        stop_watch.Start();
                        while (stop_watch.ElapsedMilliseconds < 10)
                        {
                            Application.DoEvents();
                        }

                        stop_watch.Stop();
                    }
                    file_append.Close();
                }
                // Success is decided by the row append alone: this assignment replaces any false
                // set while creating the folder or writing the header.
                is_success = true;
            }
            catch (Exception e)
            {
                is_success = false;
                // The exception text is added to the localised message, separated by a blank line.
                errMsg += "\r\n\r\n" + e.Message;
            }


            // Waits half a second with events pumped, so the full bar stays visible before it is
            // hidden.
            stop_watch.Reset();
            stop_watch.Start();
            while (stop_watch.ElapsedMilliseconds < 500)
            {
                Application.DoEvents();
            }
            stop_watch.Stop();

            FileWrite_progressBar.Visible = false;

            // The path is always put in the box, but the box and its label are shown only on
            // success.
            txtLogPathFileSavedTo.Text = filepath;
            txtLogPathFileSavedTo.Visible = is_success;
            lblLogPathSavedToLabel.Visible = is_success;

            if (!is_success)
            {
                MessageBox.Show(errMsg);
            }

        }

        /// <summary>
        /// Returns n up to the end of its first run of digits, '.' and ','. Text before that run is
        /// kept: "Set 40 C" gives "Set 40" and "-12.5deg" gives "-12.5". Text with no digit, point
        /// or comma, or with nothing after the number, is returned whole, and an empty string
        /// returns empty.
        /// </summary>
        public string NumberOnly(string n)
        {
            bool digit_or_point_found = false;
            for (int i = 0; i < n.Length; i++)
            {
                if (Char.IsDigit(n[i]) || n[i] == '.' || n[i] == ',')
                {
                    if (!digit_or_point_found) digit_or_point_found = true;
                }
                else
                {
                    if (digit_or_point_found) return n.Substring(0, i);
                }

            }
            return n;
        }

        /// <summary>
        /// The UI stays disabled for the whole write, including the progress animation and the
        /// pauses inside Write_To_File.
        /// </summary>
        private void btnWriteLogfile_Click(object sender, EventArgs e)
        {
            Disable_ui_while_busy();
            Write_To_File();
            Enable_ui_processing_finished();
        }

        private void btnLoopTestInfo_Click(object sender, EventArgs e)
        {
            MessageBox.Show(Local_Resource.GetString("lgx_This_Current_Loop_Test_varies_"),
                            Local_Resource.GetString("lgx_Loop_Test_Information"));

        }


        // This polling loop runs while the Startup Settings form is the currently 
        // selected tab and automatically refreshes the wind speed and direction displays.
        public void Run_WindPollingLoop()
        {
            // Both flags are set before connecting. Clearing wind_polling_loop_active or setting
            // wind_polling_loop_exit from elsewhere ends the loop at its next check.
            wind_polling_loop_exit = false;
            wind_polling_loop_active = true;
            // this controls how often the polling loop does a full poll of current 
            // heat limit and measure sate in addition to battery/speed/dir
            int full_poll_trigger_count = 5;
            // The count starts at 4 against a trigger of 5. The first full poll therefore comes on
            // the second good reading, and later ones on every sixth, because the count runs from
            // 0 to 5 before it triggers again.
            int full_poll_count = 4;


            // connect if we need to connect.

            Sensor_USB.Connect("");
            // The connection is opened with an empty device name, unlike the button handlers,
            // which pass the selected device; SI is identified only if it is still null.
            if (SI == null)
            {
                SI = new SensorIdentification();
                SI.GetCableDetails();
                SI.IdentifySensor();
            }
            Analogue.Disable_current_loops_and_continuous_update_on_connect();

            StopProgressBar();

            // Counts consecutive failed readings; any good reading resets it to 0.
            int error_count = 0;

            // Every condition is checked again on each pass, so hiding the form, losing the
            // connection or pressing disconnect ends polling after the current reading.
            while (wind_polling_loop_active 
                   && !wind_polling_loop_exit 
                   && this.Visible 
                   && sensor_is_connected 
                   && !wind_polling_disconnect_pressed
            )
            {
                // Events are pumped at the start and end of every pass because the loop runs on
                // the UI thread; that is how clicks and tab changes get to change the flags tested
                // above.
                Application.DoEvents();

                bool is_error = false;  // detect broken Speed and Direction text has been sent

                // get Wind Velocity and Direction from the sensor
                string wind_speed_direction_text = Sensor_USB.Query("WV?");
                // An empty reply counts as an error, and both parsers below are skipped.
                if (wind_speed_direction_text == "") is_error = true;

                bool is_Typhoon090 = false;
                // Combined mode is reset on every pass and set again only when a non-Typhoon reply
                // has a third comma.
                Sensor_is_in_combined_mode = false;

                // On the Typhoon090 it returns NMEA variable-wind speed MWV
                float wind_speed = 0;
                float wind_dir = 0;

                // A reply containing "MWV," is parsed as the comma-separated NMEA form below
                // instead of the speed,direction form.
                if (wind_speed_direction_text.Contains("MWV,")) is_Typhoon090 = true;

                // AllowDecimalPoint alone rejects signs, group separators and surrounding spaces,
                // and InvariantCulture needs '.' as the decimal point. So "12.5" parses, but
                // "12,5", "-1.0" and " 12.5" mark an error.
                NumberStyles numFormat = NumberStyles.AllowDecimalPoint;
                CultureInfo provider = CultureInfo.InvariantCulture;

                if (!is_Typhoon090 && !is_error)
                {
                    // The response should be returned in the form 
                    // Speed,Direction,Temperature,Setpoint
                    // where Speed is in m/s with the scale specified by the 5th digit
                    // and direction is 0 to 359.9
                    int c1 = wind_speed_direction_text.IndexOf(",");
                    // A comma at index 0, or no comma at all, is an error; for "12.5,270.0,..." c1
                    // is 4 and the speed is 12.5.
                    if (c1 > 0) { if (float.TryParse(wind_speed_direction_text.Substring(0, c1), numFormat, provider, out wind_speed) == false) is_error = true; }
                    else is_error = true;

                    int c2 = wind_speed_direction_text.IndexOf(",", c1 + 1);
                    // Direction is the text between the first and second commas, 270.0 in that
                    // example; a missing second comma is an error.
                    if (c2 > 0 && c1 > 0 && c2 > c1) { if (float.TryParse(wind_speed_direction_text.Substring(c1 + 1, c2 - c1 - 1), numFormat, provider, out wind_dir) == false) is_error = true; }
                    else is_error = true;


                    // Everything after a third comma goes to the temperature dials and marks
                    // combined mode; without a third comma those dials are not updated here.
                    int c3 = wind_speed_direction_text.IndexOf(",", c2 + 1);
                    if (c3 > 0)
                    {
                        string temperatureAndSetpoint = wind_speed_direction_text.Substring(c3 + 1);
                        Analogue.UpdateTemperatureAndSetpointDials(true, temperatureAndSetpoint);
                        Sensor_is_in_combined_mode = true;
                    }
                }


                // Items are separated with commas.
                // Item 0 is the sensor time stamp
                // Item 1 is wind direction
                // Item 3 is wind speed in m/s
                if (is_Typhoon090 && !is_error)
                {
                    // Needs at least four comma-separated items; a shorter reply counts as an error.
                    string[] items = wind_speed_direction_text.Split(',');
                    if (items.Length < 4) is_error = true;
                    else if (float.TryParse(items[1], numFormat, provider, out wind_dir) == false) is_error = true;
                    else if (float.TryParse(items[3], numFormat, provider, out wind_speed) == false) is_error = true;
                    
                    // The time stamp in the first item is recorded whether or not the parses above
                    // succeeded.
                    WarningsForm.RecordInfo(WarningsForm.RecordDataType.Readings_non_polar, items[0]);
                }


                // if all checks OK, update the dials and displays
                if (!is_error)
                {
                    string units = Local_Resource.GetString("lgx__m_s");
                    // "00.#" pads to two integer digits and shows at most one decimal, using the
                    // current culture's separator. So 7.4 shows as "07.4" and 12 as "12" with no
                    // separator, followed by the localised unit text.
                    textBoxWindSpeed.Text = wind_speed.ToString("00.#" + units);
                    // The main and full-screen dials are moved together so that both views agree.
                    dialWindSpeed.MoveDialToValue(wind_speed);
                    dials_full_screen.dialWindSpeed.MoveDialToValue(wind_speed);
                    SetLblStatus("");


                    // Below MINIMUM_WIND_SPEED, the direction is refreshed only on the pass where
                    // full_poll_count is 0, which is the pass right after a full poll. A low-speed
                    // direction is therefore shown at most once per cycle.
                    if ((wind_speed > MINIMUM_WIND_SPEED || full_poll_count == 0))
                    {
                        string degreeSymbol = Local_Resource.GetString("lgx_degree_symbol");
                        // "00#" rounds to whole degrees and pads to three digits: 5.2 shows as
                        // "005" and 270.6 as "271".
                        textBoxWindDirection.Text = wind_dir.ToString("00#" + degreeSymbol);
                        dialWindDirection.MoveDialToValue(wind_dir, 360);
                        dials_full_screen.dialWindDirection.MoveDialToValue(wind_dir, 360);
                    }
                    // The post-increment compares the old value, so the full poll runs when the
                    // count was 5 before this pass, and the count is then reset to 0.
                    if (full_poll_count++ >= full_poll_trigger_count)
                    {
                        // The full poll refreshes the temperature and setpoint dials, passing
                        // whether the latest reply showed combined mode.
                        Analogue.UpdateTemperatureAndSetpointDials(Sensor_is_in_combined_mode);
                        full_poll_count = 0;
                    }
                    error_count = 0;
                }
                else
                {
                    // The status warning appears from the third consecutive error on, because this
                    // check runs before the increment.
                    if (error_count > 1) SetLblStatus(Local_Resource.GetString("lgx_Sensor_stopped_responding"));
                    // Pauses 250 ms after each failed attempt; the loop ends on error number
                    // FAIL_COUNT_LIMIT + 1.
                    Thread.Sleep(250);
                    error_count++;


                    // after so many consecutive errors, stop polling and give option to disconnect.
                    if (error_count > FAIL_COUNT_LIMIT)
                    {
                        // This condition breaks (drops out) the polling loop.which
                        // then will trigger the sensor disconnection
                        break;
                    }
                }

                Application.DoEvents();


            }

            // If the cause of the polling loop ending was due to an error generated from a command
            // to sensor that is not responding, display the force disconnect warning to the user.

            if (error_count > FAIL_COUNT_LIMIT &&
                disconnect_warning_displayed == false &&
                SI.Is_analogue &&
                SI.Is_analog_loop_unsafe)
            {
                // The warning is shown only once, and the main form is disabled while the owned
                // warning form is open. The method then returns without the cleanup below.
                disconnect_warning_displayed = true;
                DisconnectWarning uns = new DisconnectWarning(this);
                this.AddOwnedForm(uns);
                uns.Show();

                this.Enabled = false;

            }
            // A short pause with events pumped before deciding how polling ended.
            Thread.Sleep(100);
            Application.DoEvents();

            if (disconnect_warning_displayed) return;


            // at this point the polling loop has ended.
            // the cause will be ....
            // 1) user has broken loop by triggering something else (which would have just written over the form).

            // 2) user has pulled sensor / usb cable out.
            if (Sensor_USB.GetListOfDevices().Count() == 0 || error_count > FAIL_COUNT_LIMIT)
            {
                // must be disconnected but could have fallen through here without anything else being triggered
                SetupNotConnectedDisplay();
                // With no devices listed, or too many errors, the display switches to
                // not-connected and both flags are cleared; the loops are not turned back on in
                // this branch.
                wind_polling_loop_active = false;
                sensor_is_connected = false;
            }
            else // user has clicked another tab, so turn on the analog current loops. 
            {
                // When polling is left normally, the loops are turned back on, the dials zeroed
                // and the tab control enabled again.
                Analogue.Enable_current_loops_as_we_disconnect();
                dialWindSpeed.MoveDialToValue(0);
                dialWindDirection.MoveDialToValue(0);
                tabControl1.Enabled = true;

                wind_polling_loop_active = false;
                SetLblStatus("");
                // A pressed disconnect takes priority over the callback. The callback is cleared
                // afterwards, so a pending callback is dropped when disconnect was pressed and
                // otherwise runs once.
                if (wind_polling_disconnect_pressed)
                {
                    Continue_Disconnecting();
                }
                else
                {
                    if (AfterWindPollingCallBack != null) AfterWindPollingCallBack();
                }

                AfterWindPollingCallBack = null;
            }
        }

        /// <summary>
        /// Copies identification text from SI into the information boxes. The sensor serial number
        /// is cut at its last '.', so "AB123.01" shows as "AB123", and a serial with no '.' is
        /// shown whole.
        /// </summary>
        void PopulateDisplayInformation(SensorIdentification SI)
        {
            txtCableName.Text = SI.TxtCableName;
            txtCableSerialNumber.Text = SI.TxtCableSerialNumber;

            string serialNumber = SI.TxtSensorSerialNumber;
            int c = serialNumber.LastIndexOf(".");
            if (c > -1) serialNumber = serialNumber.Substring(0, c);

            txtSensorSerialNumber.Text = serialNumber; 
            textBoxHeaterSetpoint3.Text = SI.TextBoxHeaterSetpoint3;
            textBoxSensorDelay2.Text = SI.TextBoxSensorDelay2;
            txtSensorSV.Text = SI.SensorSoftwareVersion.Trim();
            txtProductName.Text = SI.FT_product_name + SI.FT_product_variant;
            textBoxBaudRate2.Text = SI.ReportedBaudRate;
        }
        /// <summary>
        /// Lays out the two dials, the temperature bar and the scale settings group from the
        /// current tab and form sizes.
        /// </summary>
        private void ResizeDialsToFixResizedForm(Object sender, EventArgs e)
        {
            int dialBottom = panelLowerDialScreen.Top - 34;
            dialWindSpeed.Height = dialWindDirection.Height = dialBottom;
            dialWindSpeed.Top = dialWindDirection.Top = 18;

            // The temperature bar widens by the space beyond gBoxSensorInformation plus 160
            // pixels, capped at 76: with 40 spare pixels it grows by 40, and with 200 it grows by
            // 76.
            int newWidthTemperatureBar = startingPixelWidthOfTemperatureBar1;
            int newTemperatureBarHeight = panelLowerDialScreen.Top;

            // Check for wide screen and expand the dials and temperture bar if available width
            // is greater than the pixel width of available panel space in bottom left corner of tab.
            // Also give space for scale settings panel
            if (tabWindSpeedAndDirection.Width > (gBoxSensorInformation.Width + 160))
            {
                // Move the temperature bar above the bottom set of buttons
                newTemperatureBarHeight = tabWindSpeedAndDirection.Height;
                temperatureBar1.BringToFront();

                int extrawidth = (tabWindSpeedAndDirection.Width - (gBoxSensorInformation.Width + 160));
                if (extrawidth > 76) extrawidth = 76;
                newWidthTemperatureBar += extrawidth;
            }

            // If the overall form is too narrow, don't show the temperature dail at all.
            if (this.Width < 900)
            {
                // A form narrower than 900 pixels hides the bar by giving it zero width, which
                // also leaves the bar's share of the width to the dials.
                newWidthTemperatureBar = 0;
            }

            temperatureBar1.Height = newTemperatureBarHeight;
            temperatureBar1.Width = newWidthTemperatureBar;
            // Keeps the bar aligned to the right edge of the tab.
            temperatureBar1.Left = tabWindSpeedAndDirection.Width - newWidthTemperatureBar;

            // These heights replace the ones set at the top of the method.
            dialWindSpeed.Height = dialWindDirection.Height
                                 = tabWindSpeedAndDirection.Height
                                    - (distanceUnderDialtoBottomOfTab) - 4;

            // For example, tabControl1 1200 wide, a settings group of 200 and a bar of 100 leave
            // 900, so each dial is 900/2 − 8 = 442 wide.
            int newDialsTotalWidth = tabControl1.Width - pixelWidthOfScaleWindSettings - newWidthTemperatureBar;
            dialWindSpeed.Width = dialWindDirection.Width = ((newDialsTotalWidth / 2) - 8);

            // The direction dial starts after the speed dial's width plus the settings group's
            // width, which leaves a gap for the group.
            dialWindDirection.Left = dialWindSpeed.Width + pixelWidthOfScaleWindSettings;
            int midpoint = dialWindSpeed.Left + dialWindSpeed.Width;

            // Centres the group in that gap: with the speed dial at 0 and 442 wide, the direction
            // dial at 642 and a group 200 wide, the group's left is (442 + 642)/2 − 100 = 442.
            groupBoxForScaleWindSettings.Left = ((midpoint + dialWindDirection.Left) / 2) - (pixelWidthOfScaleWindSettings / 2);
        }


        public bool IsWindReadingsTabSelected()
        {
            return tabControl1.SelectedTab == tabWindSpeedAndDirection;
        }

        public bool IsWUnconnectedTabShowing()
        {
            return tabControl1.SelectedTab == tabUnconnected;
        }

        /// <summary>
        /// Each scale button sets the last number and interval count on both dial views;
        /// CheckedChanged fires on unchecking as well as on checking.
        /// </summary>
        private void rbScale10_CheckedChanged(object sender, EventArgs e)
        {
            SetDialLastNumberAndIntervals(10, 10);
        }

        private void rbScale25_CheckedChanged(object sender, EventArgs e)
        {
            SetDialLastNumberAndIntervals(25, 5);
        }

        private void rbScale50_CheckedChanged(object sender, EventArgs e)
        {
            SetDialLastNumberAndIntervals(50, 10);
        }

        /// <summary>
        /// The top scale shows 75 in 15 intervals, or 90 in 9 intervals once SI identifies a
        /// Typhoon90; while SI is still null, the 75 scale is used.
        /// </summary>
        private void rbScale75_CheckedChanged(object sender, EventArgs e)
        {
            // Update main dial
            if (SI == null || !SI.IsTyphoon90) SetDialLastNumberAndIntervals(75, 15);
            else SetDialLastNumberAndIntervals(90, 9);
        }

        /// <summary>
        /// Keeps the main and full-screen dials on the same scale.
        /// </summary>
        private void SetDialLastNumberAndIntervals(int lastnum, int intervals)
        {
            dialWindSpeed.Last_number = lastnum;
            dialWindSpeed.Angle_Intervals = intervals;
            dials_full_screen.dialWindSpeed.Last_number = lastnum;
            dials_full_screen.dialWindSpeed.Angle_Intervals = intervals;
        }


        /// <summary>
        /// Copies the dial text, temperature bar and compass language to the full-screen form. It
        /// sizes that form to the working area of the screen holding the main form before
        /// maximising it, so it opens on that screen, and places the dials after the maximised size
        /// applies.
        /// </summary>
        private void Show_full_screen_Click(object sender, EventArgs e)
        {
            dials_full_screen.SetDialDisplayText(dialWindSpeed.Text, dialWindDirection.Text);
            dials_full_screen.CopyTemperatureBarDetails();
            dials_full_screen.SetCompassLanguage(dialWindDirection.Compass_Point_Language);
            dials_full_screen.StartPosition = FormStartPosition.Manual;
            dials_full_screen.WindowState = FormWindowState.Normal;
            Rectangle sc = Screen.FromControl(this).WorkingArea;
            dials_full_screen.Location = sc.Location;
            dials_full_screen.Size = sc.Size;
            dials_full_screen.Show();

            // Pumps events so that the form appears at its normal bounds before it is maximised.
            Application.DoEvents();

            dials_full_screen.WindowState = FormWindowState.Maximized;
            dials_full_screen.PostionDials();

        }

        /// <summary>
        /// Sends the heater setpoint, updates the temperature bar to match, then rereads the
        /// settings with the loops off.
        /// </summary>
        private void buttonUpdateSetpoint_Click(object sender, EventArgs e)
        {
            StartProgressBar();
            DisableButtons_ShowUpdatingSettingsMessage();
            Sensor_USB.Connect(cbDeviceList.SelectedItem.ToString());
            if (SI == null)
            {
                SI = new SensorIdentification();
                SI.GetCableDetails();
                SI.IdentifySensor();
            }
            Analogue.Disable_current_loops_and_continuous_update_on_connect();

            if (radioButtonHeaterOn.Checked)
            {
                string tempSetpoint = numericUpDownNewSetpoint.Value.ToString().Trim();
                // Pads to two digits: 5 becomes "HT05" and 40 becomes "HT40".
                if (tempSetpoint.Length == 1) tempSetpoint = "0" + tempSetpoint;
                Sensor_USB.Command("HT" + tempSetpoint);
                temperatureBar1.TempSetpoint = (int)numericUpDownNewSetpoint.Value;
                temperatureBar1.TemperatureSetPointEnabled = true;
            }
            else
            {
                // HT99 is what is sent when the heater is off, and the bar's setpoint marker is
                // then disabled.
                Sensor_USB.Command("HT99");
                temperatureBar1.TemperatureSetPointEnabled = false;
            }



            Analogue.GetMoreSettings(SI);
            Analogue.Enable_current_loops_as_we_disconnect();
            Enable_ui_processing_finished();
            SetLblStatus("");
            StopProgressBar();
        }

        private void btnWDfilterUpdate_Click(object sender, EventArgs e)
        {
            DisableButtons_ShowUpdatingSettingsMessage();
            StartProgressBar();
            Sensor_USB.Connect(cbDeviceList.SelectedItem.ToString());
            if (SI == null)
            {
                SI = new SensorIdentification();
                SI.GetCableDetails();
                SI.IdentifySensor();
            }
            // Cable details are read again on every filter update, not only when SI is created.
            SI.GetCableDetails();
            Analogue.Disable_current_loops_and_continuous_update_on_connect();


            String cmd = "";
            if (WDfilterOn.Checked) cmd = "FLE";
            if (WDfilterOff.Checked) cmd = "FLD";
            Sensor_USB.Command(cmd);

            // Filter lengths are sent only while the length controls are visible. Both go through
            // msToUnit, so with SpeedInMS 250 the entries "0,5" and "1" give "FLL0002,0004".
            if (cbWDfilterD.Visible)
            {
                string cmd1 = msToUnit(cbWDfilterS.Text, SI.SpeedInMS);
                string cmd2 = msToUnit(cbWDfilterD.Text, SI.SpeedInMS);
                
                Sensor_USB.Command("FLL" + cmd1 + "," + cmd2);
            }
            // The filter information is read back from the sensor after the change.
            Analogue.GetAndShowWindDirectionFilterInfo();
            Analogue.Enable_current_loops_as_we_disconnect();
            Enable_ui_processing_finished();
            SetLblStatus("");

            StopProgressBar();
        }

        /// <summary>
        /// Returns value × 1000 / ms, rounded to a whole count and left-padded with zeros to four
        /// characters. With ms 250, "0,5" gives 2, sent as "0002", and 1 with ms 300 gives "0003".
        /// float.Parse throws FormatException on non-numeric text.
        /// </summary>
        string msToUnit(string a, int ms)
        {
            // The comma is turned into a point first, so that an entry typed in a comma culture
            // parses under the invariant culture.
            a = a.Replace(",", ".");
            // Math.Round rounds a halfway value to the even count: "0,625" with ms 250 gives 2.5,
            // which rounds to 2. Counts above 9999 are left unpadded and longer than four
            // characters.
            a = Math.Round((float.Parse(a, CultureInfo.InvariantCulture.NumberFormat) * 1000) / ms).ToString();
            while (a.Length < 4) a = "0" + a;
            return a;

        }
        /// <summary>
        /// Shows the slider value with the localised degrees text while it is moved.
        /// </summary>
        private void datumOffsetChanged_Scroll(object sender, EventArgs e)
        {
            String units = Local_Resource.GetString("lgx_degrees_");
            OffsetSlider_textBox.Text = trackBar1.Value.ToString() + units;
        }

        private void btnUpdateDatumOffset_click(Object sender, EventArgs e)
        {
            DisableButtons_ShowUpdatingSettingsMessage();
            StartProgressBar();

            Sensor_USB.Connect(cbDeviceList.SelectedItem.ToString());
            if (SI == null)
            {
                SI = new SensorIdentification();
                SI.GetCableDetails();
                SI.IdentifySensor();
            }

            Analogue.Disable_current_loops_and_continuous_update_on_connect();

            // The offset is sent as CF plus an angle from 0 to 360 with one decimal: −10 becomes
            // 350 and "CF350.0", while 20 gives "CF020.0".
            string command = "CF";
            if (trackBar1.Value < 0)
            {
                command += (trackBar1.Value + 360).ToString("000.0");
            }
            else
            {
                command += (trackBar1.Value).ToString("000.0");
            }
            // The "000.0" format uses the current culture's decimal separator, so a comma from
            // cultures such as fr-FR is turned back into '.'.
            command = command.Replace(",", ".");

            Sensor_USB.Command(command);
            // Reads the datum offset back so the display shows what the sensor now holds.
            Analogue.QueryAndGetDatumOffsetValue();
            Analogue.Enable_current_loops_as_we_disconnect();
            Enable_ui_processing_finished();
            SetLblStatus("");
            StopProgressBar();

        }

        /// <summary>
        /// Queries each visible read-only, parameter-free command for this sensor and writes each
        /// description and reply as a CSV line. It then appends the sensor status, shows the
        /// self-check messages, encrypts the text and offers it for saving as a .fff file.
        /// </summary>
        private void btnExportSensorInformation_click(Object sender, EventArgs e)
        {
            Progress p = new Progress(this, true);
            p.lblActivityDescription.Text = Local_Resource.GetString("lgx_Collecting_sensor_information_");
            objFormSensorCommand = new frmSensorCommand();
            objFormSensorCommand.SI = SI;

            // The command list is narrowed to this sensor before the read-only list is taken; this
            // frmSensorCommand instance serves only that purpose and is disposed at the end.
            objFormSensorCommand.hostCommands.RemoveExceptForThisSensor(SI, false);


            Commands.FThostCommand[] list;
            list = objFormSensorCommand.hostCommands.GetReadOnlyWithNoParametersCommandList();
            // Progress starts at 1 and steps once per visible command; skipped commands take no
            // step, and the bar is set to Maximum after the loop.
            p.progressProgressBar.Maximum = list.Count();
            p.progressProgressBar.Value = 1;

            StringBuilder d = new StringBuilder();

            Sensor_USB.Connect("");
            Analogue.Disable_current_loops_and_continuous_update_on_connect();

            foreach (Commands.FThostCommand cmd in list)
            {
                if (cmd.visible == false) continue;

                string response = Sensor_USB.Query(cmd.CommandSyntax);

                d.AppendLine(csvField(cmd.CmdDescription) + "," + csvField(response));

                p.progressProgressBar.Increment(1);
                // The progress form is repositioned and brought to the front after each query, so
                // it stays visible over the main form.
                p.Location = p.locate;
                p.BringToFront();
            }

            // The serial number for the file name is cut at its first comma.
            string serialNumber = SI.TxtSensorSerialNumber;
            int c = serialNumber.IndexOf(",");
            if (c > -1) serialNumber = serialNumber.Substring(0, c);

            EncodeDecode.InitialiseKeys();

            // "ddMMMyyyy" uses the current culture's abbreviated month name.
            string file_to_save_name = "Diagnostics_" + serialNumber + "_" + DateTime.Today.ToString("ddMMMyyyy") + ".fff";

            // GetStatus returns text for the file and also reports whether the self-check passed.
            d.Append(Sensor_USB.GetStatus(out bool PassedSelfCheck));
            bool FailedSelfCheck = !PassedSelfCheck;

            p.progressProgressBar.Value = p.progressProgressBar.Maximum;
            Application.DoEvents();
            Thread.Sleep(500);


            // Only show warning if: the language is English OR
            //                       the language string translation indicates that translation has been done,
            //                       unless the sensor is version >= 7.6 and passed the self check


            string nl = "\r\n";
            bool b = false;
            // b is set when the failure text is translated (it differs from the English) or when
            // the UI culture name starts with "en". It is then cleared for sensors at version 7.6
            // or later that passed the self-check.
            if (Local_Resource.GetString("lgx_This_sensor_has_failed_testing") != "This sensor has failed testing.") b = true;
            if (Thread.CurrentThread.CurrentUICulture.ToString().ToLower().StartsWith("en")) b = true;
            if (SI.SoftwareVersionNum >= 7.6 && !FailedSelfCheck) b = false;

            if (b)
            {
                // With b set, a failed self-check shows the calibration message pair; a passed
                // one, which here means a version below 7.6, shows the failed-testing pair.
                if (FailedSelfCheck)
                {
                    MessageBox.Show(Local_Resource.GetString("lgx_Testing_shows_that_the_main_co")
                    + nl + Local_Resource.GetString(
                    "lgx_This_sensors_calibration_canno"));

                }
                else
                {
                    MessageBox.Show(Local_Resource.GetString("lgx_This_sensor_has_failed_testing")
                    + nl + nl + Local_Resource.GetString(
                    "lgx_This_suggests_that_either_the_"));
                }
            }

            // The text is encrypted with the keys initialised above before it goes to the save
            // dialog.
            p.ShowDialogAndSaveFile(file_to_save_name, EncodeDecode.SimpleEncrypt(d.ToString()), "", "fff");
            objFormSensorCommand.Dispose();
            objFormSensorCommand = null;
            p.Close();
            p.Dispose();

            // The loops are turned back on only after the save dialog has closed.
            Analogue.Enable_current_loops_as_we_disconnect();
        }

        /// <summary>
        /// Doubles each double quote, then wraps s in quotes when it holds CR, LF, a space, a comma
        /// or a double quote. So OK stays OK, 12,5 becomes "12,5" and a"b becomes "a""b".
        /// </summary>
        private string csvField(string s)
        {
            // need to do 2 things
            // double each " into ""
            // See if the string contains any characters that would need it to be enclosed in quotes
            string q = "\"";
            string escapes = "\r\n ," + q;
            bool quote_required = false;

            for (int i = 0; i < escapes.Length; i++)
            {
                if (s.IndexOf(escapes[i]) > -1) quote_required = true;
            }

            s = s.Replace(q, q + q); // double each " into ""

            if (quote_required) s = q + s + q;
            return s;
        }

        /// <summary>
        /// Builds a path under the FT_sensor_Diagnostics subfolder of the Personal folder, creating
        /// that subfolder if it is missing; the file itself is not created.
        /// </summary>
        string SavePath(string filename)
        {
            var ft_folder_home = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            var ft_filepath = "";
            var seperator = "\\";

            // The separator is added only when absent, so the subfolder name is neither run on nor
            // preceded by two separators.
            if (!ft_folder_home.EndsWith(seperator)) ft_folder_home += seperator;
            var extension = "FT_sensor_Diagnostics";
            // create the diagnostics subfolder if one doesn't already exist
            if (Directory.Exists(ft_folder_home + extension) == false)
            {
                Directory.CreateDirectory(ft_folder_home + extension);
            }
            ft_folder_home += extension + seperator;
            ft_filepath = ft_folder_home + filename;
            return ft_filepath;

        }

        private void btnUnlock_Click(object sender, EventArgs e)
        {
            // Opens the unlock form modally; this handler waits until it closes.
            FeatureUnlock uf = new FeatureUnlock(this);
            uf.ShowDialog();
        }

        private void btnEDupdate_Click(object sender, EventArgs e)
        {
            EnableDisableUCT();
        }

        /// <summary>
        /// Shows or hides the filter length controls and moves the wind filter and datum groups to
        /// match. With vis set, the filter group is 234 tall and the datum group 140 tall at y 276;
        /// without it, both are 187 tall and the datum group is at y 229.
        /// </summary>
        public void SetVisibleWDfilterLengths(bool vis)
        {
            lblFl.Visible = vis;
            lblS.Visible = vis;
            txtWDfilterShowSpeed.Visible = vis;
            lblD.Visible = vis;
            txtWDfilterShowDirection.Visible = vis;
            lblUnitSpd.Visible = vis;
            lblUnitDir.Visible = vis;
            cbWDfilterS.Visible = vis;
            cbWDfilterD.Visible = vis;
            lblS1.Visible = vis;
            lblS2.Visible = vis;

            if (vis)
            {
                groupBoxWindFilter.Size = new Size(311, 234);
                btnWDfilterUpdate.Location = new Point(175, 199);
                groupBoxforDatum.Location = new Point(346, 276);
                groupBoxforDatum.Size = new Size(311, 140);
                DatumOffsetLabel.Location = new Point(29, 27);
                DatumOffset_textBox.Location = new Point(32, 59);
                trackBar1.Location = new Point(164, 27);
                pbDatumMinus.Location = new Point(177, 59);
                OffsetSlider_textBox.Location = new Point(204, 59);
                pbDatumPlus.Location = new Point(259, 59);
                button1.Location = new Point(175, 105);
                bottomRightSeparator.Location = new Point(151, 27);
                bottomRightSeparator.MinimumSize = new Size(3, 95);
                TopRightSeparator.Top = 25;
                TopRightSeparator.MinimumSize = TopRightSeparator.Size = new Size(3, 190);

            }
            else
            {
                groupBoxWindFilter.Location = new Point(346, 22);
                groupBoxWindFilter.Size = new Size(311, 187);
                btnWDfilterUpdate.Location = new Point(175, 152);
                groupBoxforDatum.Location = new Point(346, 229);
                groupBoxforDatum.Size = new Size(311, 187);
                DatumOffsetLabel.Location = new Point(29, 49);
                DatumOffset_textBox.Location = new Point(32, 81);
                trackBar1.Location = new Point(164, 51);
                OffsetSlider_textBox.Location = new Point(204, 81);
                pbDatumMinus.Top = 81;
                pbDatumPlus.Top = 81;
                button1.Top = 152;
                bottomRightSeparator.Location = new Point(151, 12);
                bottomRightSeparator.MinimumSize = new Size(3, 140);
                TopRightSeparator.Top = 16;
                TopRightSeparator.MinimumSize =
                    TopRightSeparator.Size = new Size(3, 150);
            }
        }

        private void btnSelectiveFilterUpdate_Click(object sender, EventArgs e)
        {
            Advanced.SelectiveFilterUpdate();
        }




        private void btnOverSpeedUpdate_Click(object sender, EventArgs e)
        {
            Advanced.OverSpeedUpdate();
        }

        /// <summary>
        /// Blocks '*', and blocks '/' once the text holds a comma; other keys are uppercased. Enter
        /// runs btnExecCmd when that button is enabled. After a command has run, the first key
        /// above a space clears the old text before it is inserted, while space and control keys do
        /// not.
        /// </summary>
        private void txtCommand_Keypress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '*') e.Handled = true; // special characters not permitted
            if (txtCommand.Text.Contains(",") && e.KeyChar == '/') e.Handled = true; // special characters not permitted
            if (!e.Handled)
            {
                e.KeyChar = char.ToUpper(e.KeyChar);
                if (e.KeyChar == '\r')
                {
                    e.Handled = true;
                    if (btnExecCmd.Enabled) { btnExecCmd.PerformClick(); return; }
                }
                if (commandWasJustExecuted && e.KeyChar > 32) txtCommand.Text = "";
                commandWasJustExecuted = false;
            }
        }

        /// <summary>
        /// Sends the typed text to the sensor and records it with its description in
        /// lvCommandHistory; typing SAVE instead saves the TX/RX log. The button and the box are
        /// locked while it runs.
        /// </summary>
        private void btnExecCmd_Click(object sender, EventArgs e)
        {
            btnExecCmd.Enabled = false;
            txtCommand.ReadOnly = true;
            SetLblStatus(Local_Resource.GetString("lgx_Please_wait"));
            // Logging is switched on before the first command runs.
            if (Sensor_USB.LogTxRx == false) Sensor_USB.StartLogging();

            string cmd = txtCommand.Text;
            // Whether this is a query or a command is decided from a '?' in the typed text.
            bool is_query = cmd.Contains("?");

            if (cmd == "SAVE")
            {

                StringBuilder sb = new StringBuilder();
                foreach (var line in Sensor_USB.logging)
                {
                    sb.AppendLine(line);
                }

                Progress p = new Progress(this, false);

                p.ShowDialogAndSaveFile("Logging.txt", sb.ToString(), "", "txt");
            }
            else
            {

                // Remove delimiter '_' from command before executing
                cmd = cmd.Replace("_", "");

                // Underscores were removed above, before the lookup and the send. FindCommand
                // supplies the description for the history, and no match leaves it empty.
                Commands.FThostCommand firstmatch = objFormSensorCommand.FindCommand(cmd, false);
                string descr = "";
                if (firstmatch != null) descr = firstmatch.CmdDescription;

                Sensor_USB.Connect("");
                Analogue.Disable_current_loops_and_continuous_update_on_connect();

                // A query adds two history rows, the sent text and the reply, which are
                // highlighted together; a command adds one.
                if (is_query)
                {
                    Sensor_USB.Query(cmd);
                    // Add to log with description
                    ListViewItem op1 = AddToCommandHistory(Commands.CommandDetail.QCM.Query, Sensor_USB.fullCommandSent, descr);
                    ListViewItem op2 = AddToCommandHistory(Commands.CommandDetail.QCM.Response, Sensor_USB.fullResponse);
                    ListViewItem[] vi = new ListViewItem[] { op1, op2 };

                    objFormSensorCommand.HighlightListViewRow(lvCommandHistory, vi, 50);
                    objFormSensorCommand.StartFadeHighlightTimer(lvCommandHistory, vi);
                }
                else
                {
                    // is a command.
                    Sensor_USB.Command(cmd);

                    // Add to log with description
                    ListViewItem op1 = AddToCommandHistory(Commands.CommandDetail.QCM.Command, Sensor_USB.fullCommandSent, descr);
                    ListViewItem[] vi = new ListViewItem[] { op1 };

                    objFormSensorCommand.HighlightListViewRow(lvCommandHistory, vi, 50);
                    objFormSensorCommand.StartFadeHighlightTimer(lvCommandHistory, vi);

                    // After a reset, the link is reopened and the sensor identified again. If it
                    // does not respond, the loops are turned on, disconnecting continues and the
                    // handler returns early, unlocking the button and the box itself.
                    if (cmd == "$//,RSU*//") // reset
                    {
                        Sensor_USB.Disconnect();
                        Sensor_USB.Connect("");

                        SI.IdentifySensor();
                        if (!SI.Is_sensor_responding)
                        {
                            Analogue.Enable_current_loops_as_we_disconnect();
                            if (!SI.Is_sensor_responding)
                            {
                                Continue_Disconnecting();
                                btnExecCmd.Enabled = true;
                                txtCommand.ReadOnly = false;
                                return;
                            }
                            Analogue.Disable_current_loops_and_continuous_update_on_connect();
                        }
                    }
                    // After any command, the settings, dials, advanced tab, output mode, UCT state
                    // and warnings are all read again.
                    SetLblStatus(MainFormStrings.lgx_Reading_sensor_settings);
                    StartProgressBar();
                    Analogue.GetMoreSettings(SI);
                    Analogue.UpdateTemperatureAndSetpointDials(false);


                    Advanced.GetAdvancedTabSettings();
                    RecordSensorOutputMode();
                    CheckIfUCTEnabled();
                    WarningsForm.ValidateThenShoworHideWarningButton();
                }
                // Scrolls so that the newest history row is visible.
                lvCommandHistory.Items[lvCommandHistory.Items.Count - 1].EnsureVisible();
            }
            Analogue.Enable_current_loops_as_we_disconnect();
            SetLblStatus("");
            // Queries never start the progress bar, so only they skip stopping it.
            if (!is_query)
            {
                StopProgressBar();
            }
            // Lets the key handler clear the box when the next character is typed.
            commandWasJustExecuted = true;
            btnExecCmd.Enabled = true;
            txtCommand.ReadOnly = false;

        }


    }
}
