/*
 * Drives a sensor's analogue current loops over Sensor_USB and copies settings read from the
 * sensor into the controls of the main form. Update and test actions follow the same order:
 * connect, make sure the shared sensor identification in AcuVis2_main.SI is filled, change or test
 * settings, refresh the form through GetMoreSettings, then re-activate the loops and close the
 * port through Enable_current_loops_as_we_disconnect. The static flags loops_enabled and
 * loops_disabled link the enable and disable methods across calls, and Reset_loop_flags clears
 * them. Most responses are parsed by fixed character positions, so their lengths are checked
 * before any Substring call.
 */
namespace AcuVis2
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Resources;
    using System.Text;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;
    
    public static class Analogue
    {
        /// <summary>
        /// Set by the enable method once the loops are shown as activated; an enable call returns
        /// at once while it is true, and a disable call clears it.
        /// </summary>
        public static bool loops_enabled = false;
        /// <summary>
        /// Set by the disable method after it has sent its disable commands; a disable call returns
        /// at once while it is true, and an enable call clears it.
        /// </summary>
        public static bool loops_disabled = false;
        /// <summary>
        /// One-shot flag: when true, the next enable call leaves the port open and clears the flag.
        /// PerformLoopTest sets it so that its test commands can use the port after loop
        /// activation.
        /// </summary>
        public static bool do_not_disconnect_during_ramp_test = false;

        /// <summary>
        /// Read through on each access, so it always gives the main form's current resource
        /// manager.
        /// </summary>
        public static ResourceManager Local_Resource => AcuVis2_main.Local_Resource;

        /// <summary>
        /// Also read through on each access; every UI change in this class goes through this form
        /// instance.
        /// </summary>
        public static AcuVis2_main Main => AcuVis2_main.mainform;

        //  A method to activate current loops ("enable" = "activate")
        //
        public static void Enable_current_loops_as_we_disconnect()
        {
            // The two flags turn repeated calls into no-ops until the other method runs or
            // Reset_loop_flags clears them. A call that returns here does not disconnect either, so
            // the ramp-test flag is spent.
            if (loops_enabled) { do_not_disconnect_during_ramp_test = false; return; }

            // The label is set to this text now and compared with it again at the end, so that the
            // busy text does not stay on the label.
            string stored_lblCLstatus_text = Local_Resource.GetString("Updating_Settings");
            Main.lblCLstatus.Text = stored_lblCLstatus_text;

            //  Connect if not already connected.
            if (!Sensor_USB.Are_we_connected()) Sensor_USB.Connect();

            int byte_value;  //  "byte" is reserved word

            // Uses the shared identification if there is one; otherwise it identifies the sensor
            // here and stores the result for later callers.
            var SI = AcuVis2_main.SI;
            if (SI == null) SI = new SensorIdentification();

            // A null product name means the sensor has not been identified yet; the cable details
            // are read before IdentifySensor is called.
            if (SI.FT_product_name == null)
            {
                SI.GetCableDetails();
                SI.IdentifySensor();
                AcuVis2_main.SI = SI;
            }

            if (SI.Is_analogue)
            {
                //  Activate analogue outputs if they are not already activated.
                if (SI.Is_V22_sensor)
                {
                    Sensor_USB.Command("CLE");
                }
                else
                {
                    //  The Configuration_String can be queried as follows:
                    string Configuration_String = Sensor_USB.Query("CC?O");
                    // The configuration byte comes back as two hex digits. Any other length leaves
                    // the byte as it is, but CUE is still sent.
                    if (Configuration_String.Length == 2)
                    {
                        // Example: "0E" parses to 0x0E; clearing and then setting bit 0 gives
                        // 0x0F, so the command sent is "CCWO0F". A byte that already has bit 0 set
                        // is written back unchanged.
                        byte_value = int.Parse(Configuration_String, System.Globalization.NumberStyles.HexNumber);

                        //  Bit 0 is for activation of current loops; 1 = activate.
                        byte_value &= ~0x01;
                        byte_value |= 0x01;
                        Sensor_USB.Command("CCWO" + byte_value.ToString("X2"));
                    }

                    // This is sent after the configuration byte and only on sensors that are not
                    // V22; V22 sensors use the single CLE command instead.
                    Sensor_USB.Command("CUE00001");      //All CL loops active
                }


                // Only this branch sets loops_enabled. In the other branch both flags stay false,
                // so the next call does all the work again.
                if (SI.Is_analog_loop_unsafe)
                {
                    Main.lblCLstatus.Text = Local_Resource.GetString("Loops_Activated");
                    Main.lblCLstatus.BackColor = Color.Lime;

                    loops_enabled = true;
                    loops_disabled = false;
                }
                else
                {
                    Main.lblCLstatus.Text = "";
                    Main.lblCLstatus.BackColor = SystemColors.Control;
                    Main.BackColor = SystemColors.Control;

                    loops_enabled = false;
                    loops_disabled = false;
                }

                // Lets the label change repaint now, before the disconnect below.
                Application.DoEvents();
            }
            else
            {
                Main.lblCLstatus.Text = "";
                Main.lblCLstatus.BackColor = SystemColors.Control;

                loops_enabled = false;
                loops_disabled = false;
            }

            //  Disconnect
            if (do_not_disconnect_during_ramp_test) do_not_disconnect_during_ramp_test = false;
            else Sensor_USB.Disconnect();

            // If the label still shows the busy text from the start of the method, it is cleared
            // and its default colour is restored.
            if (Main.lblCLstatus.Text == stored_lblCLstatus_text)
            {
                Main.lblCLstatus.Text = "";
                Main.lblCLstatus.BackColor = SystemColors.Control;
            }
        }

        //  A method to disable current loops
        //
        public static void Disable_current_loops_and_continuous_update_on_connect()
        {
            // Skips the work while a previous disable is still in effect.
            if (loops_disabled) return;

            var SI = AcuVis2_main.SI;
            if (SI == null) SI = new SensorIdentification();

            // Identifies the sensor in the same way as the enable method, so either method can run
            // first.
            if (SI.FT_product_name == null)
            {
                SI.GetCableDetails();
                SI.IdentifySensor();
                AcuVis2_main.SI = SI;
            }

            // Only analogue sensors that are not P24 get disable commands. All others clear the
            // label and return without setting loops_disabled, so every later call checks again.
            if (SI.Is_analogue && !SI.Is_P24_sensor)
            {
                Main.lblCLstatus.Text = Local_Resource.GetString("lgx_Disabling_Current_Loops");
                Main.lblCLstatus.BackColor = Color.Salmon;
                // Repaints the warning before the commands below, which hold the UI thread.
                Application.DoEvents();
            }
            else
            {
                Main.lblCLstatus.Text = "";
                Main.BackColor = SystemColors.Control;
                return;
            }
            // Sends SV? both before and after the disable commands. Its result is not used.
            Sensor_USB.Query("SV?");


            if (SI.Is_V22_sensor)
            {
                //  Disable analogue outputs.
                Sensor_USB.Command("CLD");
            }
            else if (! SI.Is_V22_sensor)
            {
                //  Disable analogue outputs.
                Sensor_USB.Command("CUD");
                // Both values leave bit 0 clear: 0x06 on LTD sensors and 0x0E on the others.
                if (SI.Is_LTD_sensor) Sensor_USB.Command("CCWO06");
                else Sensor_USB.Command("CCWO0E");             //  i.e. turn off bit[0] (0x01), of the 2-digit hex "CCWO" value.
            }


            Sensor_USB.Query("SV?");

            Main.lblCLstatus.Text = Local_Resource.GetString("Loops_Disactivated");
            Main.lblCLstatus.BackColor = Color.Salmon;

            // Loops now count as off. Further disable calls return early until an enable call or
            // Reset_loop_flags clears this flag.
            loops_disabled = true;
            loops_enabled = false;

            Application.DoEvents();
        }

        /// <summary>
        /// Clears both flags so that the next enable and disable calls run fully instead of
        /// returning early.
        /// </summary>
        public static void Reset_loop_flags()
        {
            //  Reset flags to reflect status of sensor after (re)connection.
            loops_disabled = false;
            // Clearing only one flag would let the other method keep returning early.
            loops_enabled = false;
        }

        //  A method to test segmented LEDS and analogue outputs.
        //
        public static void PerformLoopTest()
        {
            // Becomes true only if the sensor answers WV? with more than one character. Later it
            // is set back to false for a sensor that is not V22 or P24 and does not give a
            // 4-character ID.
            bool rampTest = false;

            //  Prevent re-entry
            Main.UpdateSettings_btn.Enabled = false;
            // These controls are locked for the whole test, including the wait loop below, and are
            // unlocked together near the end.
            Main.LoopSettings_panel.Enabled = false;
            Main.LoopTest_btn.Enabled = false;
            Main.btnWriteLogfile.Enabled = false;
            Main.picDisconnect.Enabled = false;

            // Disabling the tab control stops the user from leaving the page while DoEvents runs
            // during the wait.
            Main.tabControl1.Enabled = false;

            //  Update sensor - pretty much the same code taken from other places.

            Main.lblStatus.Text = Local_Resource.GetString("Updating_Settings");

            //  Open the comm port.
            //
            Sensor_USB.Connect(Main.cbDeviceList.SelectedItem.ToString());

            // Unlike the loop methods, this checks only for null and does not check
            // FT_product_name.
            var SI = AcuVis2_main.SI;
            if (SI == null)
            {
                SI = new SensorIdentification();
                SI.GetCableDetails();
                SI.IdentifySensor();
                AcuVis2_main.SI = SI;
            }

            // A WV? reply longer than one character is taken as a responding sensor, so the ramp
            // wait is allowed.
            if (Sensor_USB.Query("WV?").Length > 1) rampTest = true;

            // Keeps the port open through the enable call on the next line so that the test
            // commands below can use it. The enable call clears the flag again.
            do_not_disconnect_during_ramp_test = true;
            Enable_current_loops_as_we_disconnect();

            Main.lblStatus.Text = Local_Resource.GetString("Test_In_Progress");

            //  Now do a quick and easy Loop test

            if (SI.Is_V22_sensor || SI.Is_P24_sensor)
            {
                // V22 and P24 sensors take the single CLT test command, with no ID change.
                Sensor_USB.Command("CLT");
            }
            else
            {
                // Other sensors must answer ID? with exactly four characters; any other length
                // cancels the ramp wait.
                string ID_response = Sensor_USB.Query("ID?");
                if (ID_response.Length == 4)
                {
                    // Replaces the third character of the ID with 'Z' and keeps the rest: for
                    // example "ABCD" becomes "ABZD".
                    string ID_command = ID_response.Substring(0, 2) + "Z" + ID_response.Substring(3, 1);

                    // The temporary ID is written and WV? is queried, then the original ID is
                    // written back and WV? is queried again.
                    Sensor_USB.Command("ID" + ID_command);
                    Sensor_USB.Query("WV?");

                    Sensor_USB.Command("ID" + ID_response);

                    Sensor_USB.Query("WV?");
                }
                else
                {
                    rampTest = false;
                }
            }

            //  The ramp test takes between 20 and 30s

            int count = 0;
            // The bar is reset before the wait and again after it, so it starts empty on each
            // test.
            Main.LoopTest_progressBar.Value = 0;

            if (rampTest)
            {
                // 45 passes of ten 100 ms sleeps make a wait of about 45 s. DoEvents runs after
                // each sleep so the form keeps painting.
                while (count < 45)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }

                    // The check against Maximum stops the bar from stepping past its end when
                    // Maximum is below 45.
                    if (Main.LoopTest_progressBar.Value < Main.LoopTest_progressBar.Maximum) Main.LoopTest_progressBar.Increment(1);

                    count++;
                }

                Main.LoopTest_progressBar.Value = 0;
                Main.lblStatus.Text = "";
            }
            else
            {
                // Shown when the WV? check failed or when the ID reply had the wrong length.
                Main.lblStatus.Text = Local_Resource.GetString("lgx_Sensor_is_not_responding");
            }

            // Unlocks the same controls that were disabled at the start, in the same order.
            Main.UpdateSettings_btn.Enabled = true;
            Main.LoopSettings_panel.Enabled = true;
            Main.LoopTest_btn.Enabled = true;
            Main.btnWriteLogfile.Enabled = true;
            Main.picDisconnect.Enabled = true;
            Main.tabControl1.Enabled = true;
            // The port kept open for the test is closed now.
            Sensor_USB.Disconnect();
        }

        /// <summary>
        /// Sends the datum and error-current choices to a V22 or P24 sensor, reads all settings
        /// back into the form, and re-activates the loops as the port is closed.
        /// </summary>
        public static void Update_CurrentOffsetBy180Datum_and_errorcurrent()
        {
            //  Temporarily disable controls to avoid problems.
            Main.UpdateSettings_btn.Enabled = false;
            // Controls are locked while the port is in use. GetMoreSettings also unlocks them, and
            // they are unlocked again at the end.
            Main.LoopSettings_panel.Enabled = false;

            //  Indicate in lblStatus that we are busy updating settings.
            Main.lblStatus.Text = Local_Resource.GetString("Updating_Settings");

            //  Open the comm port.
            //
            Sensor_USB.Connect(Main.cbDeviceList.SelectedItem.ToString());

            // Fills the shared identification here only if it is null.
            var SI = AcuVis2_main.SI;
            if (SI == null)
            {
                SI = new SensorIdentification();
                SI.GetCableDetails();
                SI.IdentifySensor();
                AcuVis2_main.SI = SI;
            }

            //  Quietly stop loops as we connect.
            Disable_current_loops_and_continuous_update_on_connect();

            // Collects error texts for the status label. It stays empty when the write succeeds or
            // when the sensor is not V22 or P24.
            string error = "";

            // The CL reply is at least five characters. Character 0 is the datum (N or O),
            // character 1 is a hex speed-range index, and characters 3 and 4 hold the error
            // current in tenths of a mA.
            if (SI.Is_V22_sensor || SI.Is_P24_sensor)
            {
                //  Offset current
                string CL_response = Sensor_USB.Query("CL?");
                if (CL_response.Length > 4)
                {
                    if (Main.Datum4mA_radioButton.Checked)
                    {
                        // Only the first character changes; N means the 4 mA datum and O means the
                        // 12 mA datum, matching how QueryAndGetCurrentLoopSettings reads it.
                        CL_response = "N" + CL_response.Substring(1);
                    }
                    else
                    {
                        CL_response = "O" + CL_response.Substring(1);
                    }

                    // Example: an up-down value of 3.5 mA gives 35, written as "35". A value of
                    // 0.5 gives "05".
                    string ErrCurrent = (Main.ErrCurrent_UpDown.Value * 10).ToString("00");

                    // Keeps the datum, speed index and the third character, then replaces
                    // everything after them with the new error digits.
                    CL_response = CL_response.Substring(0, 3) + ErrCurrent;

                    // The same string that was written is compared with a fresh CL? reply, so any
                    // difference counts as a failed write.
                    Sensor_USB.Command("CL" + CL_response);

                    if (Sensor_USB.Query("CL?") != CL_response)
                    {
                        //  Failed somehow
                        error += Local_Resource.GetString("lgx_Error");
                    }
                }
                else
                {
                    // Reached when the CL? reply is four characters or shorter.
                    error += Local_Resource.GetString("lgx_Error_setting_offset___error_");
                }
            }

            //              *************************

            GetMoreSettings(SI);

            //              *************************

            //  Quietly reactivate loops as we disconnect.
            Enable_current_loops_as_we_disconnect();

            // Setting the text always replaces the busy message, with an empty string when there
            // was no error.
            Main.lblStatus.Text = error;

            //  Re-enable controls before returning
            Main.UpdateSettings_btn.Enabled = true;
            Main.LoopSettings_panel.Enabled = true;
        }

        /// <summary>
        /// Refreshes the form from the sensor in a fixed order: current loop, temperatures, heater
        /// current limit, wind-direction filter, then datum offset. The port must already be open.
        /// </summary>
        public static void GetMoreSettings(SensorIdentification SI)
        {
            // Also clears the speed-range combo box and fills it again.
            QueryAndGetCurrentLoopSettings();

            UpdateTemperatureAndSetpointDials(false);

            // Needs AcuVis2_main.SI; it returns without changes if SI is null.
            GetAndShowHeaterCurrentLimit();

            GetAndShowWindDirectionFilterInfo();

            QueryAndGetDatumOffsetValue();

            //  Finally, re-enable controls before returning
            Main.UpdateSettings_btn.Enabled = true;
            // Unlocks the same two controls that the update method locks before calling this.
            Main.LoopSettings_panel.Enabled = true;
        }

        //  Query and display new Offset value
        //
        public static void QueryAndGetCurrentLoopSettings()
        {
            // Hidden first, and shown again only if CL? gives nothing usable while WV? still gets
            // an answer.
            Main.lblCurrentLoopNotDetected.Visible = false;

            string CL_response = Sensor_USB.Query("CL?");
            // Five characters are needed because the code reads characters 0, 1, 3 and 4.
            if (CL_response.Length > 4)
            {
                // Gives two tries in all. The query is outside the loop, so the retry parses the
                // same reply again; after the second failure the exception is swallowed and the
                // loop ends.
                int retries = 1;

                while (true)
                {
                    try
                    {
                        if (CL_response[0] == 'N')
                        {
                            Main.OffsetCurrent_textBox.Text = Local_Resource.GetString("lgx_4mA");

                            Main.Datum4mA_radioButton.Checked = true;
                        }
                        else if (CL_response[0] == 'O')
                        {
                            Main.OffsetCurrent_textBox.Text = Local_Resource.GetString("lgx_12mA");

                            Main.Datum12mA_radioButton.Checked = true;
                        }
                        else
                        {
                            // A datum character other than N or O clears the text box and leaves
                            // both radio buttons as they were.
                            Main.OffsetCurrent_textBox.Text = "";
                        }

                        // Turns the two error digits into tenths: "35" is shown as "3.5" followed
                        // by the mA unit text.
                        Main.ErrCurrent_textBox.Text = CL_response.Substring(3, 2).Insert(1, ".");
                        Main.ErrCurrent_textBox.Text += Local_Resource.GetString("lgx_mA");
                        Main.ErrCurrent_UpDown.Enabled = true;
                        var NumberStyle = System.Globalization.NumberStyles.AllowDecimalPoint;
                        var Culture     = System.Globalization.CultureInfo.InvariantCulture;
                        decimal error_value;
                        // TryParse keeps a bad value out of the up-down control. A value outside
                        // the control's range is not checked here, and the exception it raises
                        // goes to the retry handler.
                        if (decimal.TryParse  (CL_response.Substring(3, 2).Insert(1, "."), NumberStyle, Culture, out error_value))
                        {
                            Main.ErrCurrent_UpDown.Value   = error_value;
                        }

                        // The index is one hex digit, so 0 to 15; a non-hex character throws and
                        // goes to the retry handler.
                        int speed_index = int.Parse(CL_response[1].ToString(), System.Globalization.NumberStyles.HexNumber);

                        // P24 sensors may use all 16 map entries; the others use only indices 0 to
                        // 9, where index 9 is "0-70m/s".
                        if (AcuVis2_main.SI.Is_P24_sensor && speed_index < 16)
                        {
                            Main.SpeedRange_textBox.Text = Speed_Range_Map[speed_index];
                        }
                        else if (speed_index  < 10)
                        {
                            Main.SpeedRange_textBox.Text = Speed_Range_Map[speed_index];
                        }
                        else
                        {
                            Main.SpeedRange_textBox.Text = "";
                        }
                        
                        string WindSpeed_CL_info = "";
                        if (speed_index > 0) //   only if not custom
                        {
                            // Example: index 3 gives 25 + 15 = 40 m/s full scale at 20 mA.
                            var max_range = 25 + speed_index * 5;   // e.g. speed index 8 means 65m/s => 8 * 5 + 25
                            WindSpeed_CL_info = Local_Resource.GetString("lgx_Wind_speed_current_loop") + "\n" +
                            Local_Resource.GetString("lgx_4_mA___0_m_s") + "\n" +
                            Local_Resource.GetString("lgx_20_mA___") + max_range + Local_Resource.GetString("lgx__m_s");
                        }
                        Main.lblWindSpeedScaleInfo.Text = WindSpeed_CL_info;

                        //  Clear the combobox for any restore.
                        Main.cbSpeedRangeOptions.Items.Clear();

                        // The list runs in 5 m/s steps from 30 to 70, or to 100 on P24 sensors.
                        // Index 0 gives 25, which is not in the list, so no entry is selected for
                        // a custom range.
                        var top_value = 70;
                        if (AcuVis2_main.SI.Is_P24_sensor) top_value = 100;

                        var current_reported_range = 25 + 5 * speed_index;
                        for (int idx = 30; idx <= top_value; idx += 5)
                        {
                            Main.cbSpeedRangeOptions.Items.Add("0 - " + idx + Local_Resource.GetString("lgx__m_s"));
                            if (idx == current_reported_range)
                            {
                                // Selects the entry that was just added, which is the one matching
                                // the sensor's current range.
                                Main.cbSpeedRangeOptions.SelectedIndex = Main.cbSpeedRangeOptions.Items.Count - 1;
                            }
                        }

                        // Stores the raw CL reply only after parsing has succeeded.
                        WarningsForm.RecordInfo(WarningsForm.RecordDataType.CurrentLoopSettings, CL_response);

                    }
                    catch (Exception)
                    {
                        if (retries > 0)
                        {
                            retries--;
                            continue;
                        }
                    }
                    break;
                }
            }
            else if (Sensor_USB.Query("WV?") != "")
            {
                // The sensor answers WV?, but CL? gave no usable reply, so the label showing that
                // no current loop was detected is made visible.
                Main.lblCurrentLoopNotDetected.Visible = true;
            }
        }

        //  A method to display strings to identify the state of each selection
        //  with a feature to dim a selection when the specified current loop does
        //  not support the option associated with it, i.e. the 12mA selection will
        //  be dimmed if the Datum is set at 4mA.
        //
        public static void QueryAndGetDatumOffsetValue()
        {
            //   offset value

            string acsQueryResult = Sensor_USB.Query("CF?");

            // e.g "CFNE000" or  "CFOB123"

            decimal AC = 0;
            // The offset is read from the last five characters. If they do not parse, TryParse
            // leaves AC at 0, so 0 degrees is recorded and shown.
            if (acsQueryResult.Length > 6)
            {
                //  Success
                var Numberstyle = System.Globalization.NumberStyles.AllowDecimalPoint;
                var culture = System.Globalization.CultureInfo.InvariantCulture;
                if (decimal.TryParse(acsQueryResult.Substring(acsQueryResult.Length - 5), Numberstyle, culture, out AC))
                {
                    if (AC > 180) 
                    {
                        // Brings the angle into the range -180 to 180: for example 270 becomes
                        // -90, while 180 stays 180.
                        AC = AC - 360;
                    }
                }
            }

            WarningsForm.RecordInfo(WarningsForm.RecordDataType.DatumOffset, AC.ToString());

            Main.DatumOffset_textBox.Text = AC.ToString("#0") + Local_Resource.GetString("lgx_degrees_");
            Main.OffsetSlider_textBox.Text = AC.ToString("#0") + Local_Resource.GetString("lgx_degrees_");
            // The cast drops any fraction toward zero; the track bar's range must include the
            // value.
            Main.trackBar1.Value = (int)AC;
        }

        /// <summary>
        /// Without AcousticOnly, this reads heater, compass-mode and acoustic data from the sensor.
        /// With AcousticOnly, it parses only that string as an acoustic reply. ProcessAcousticOnly
        /// true with no string skips the AT? query, so no acoustic value is updated.
        /// </summary>
        public static void UpdateTemperatureAndSetpointDials(Boolean ProcessAcousticOnly, string AcousticOnly = "")
        {
            if ( AcousticOnly == "")
            {
                //  Also fetch current temperature values.
                //
                string heater_temp_response = Sensor_USB.Query("HT?");
                // The HT? reply has the setpoint in characters 0-1, the duty cycle in 3-4 and the
                // sensor temperature from character 6 onward.
                if (heater_temp_response.Length > 8)
                {
                    int HeaterSetpoint_Celsius = 99;
                    int.TryParse(heater_temp_response.Substring(0, 2), out HeaterSetpoint_Celsius);

                    string HeaterSetpoint = heater_temp_response.Substring(0, 2);
                    string HeaterDutyCycle = heater_temp_response.Substring(3, 2);
                    string SensorTemperature = heater_temp_response.Substring(6);

                    string HeaterSetpointHold = HeaterSetpoint;


                    // "99" marks the heater as off; it is shown as the localised Off text instead
                    // of a number.
                    if (HeaterSetpoint == "99")
                    {
                        HeaterSetpoint = Local_Resource.GetString("lgx_Off");
                        Main.radioButtonHeaterOff.Checked = true;
                    }
                    else
                    {
                        Main.radioButtonHeaterOn.Checked = true;
                    }

                    Main.textBoxHeaterSetpoint3.Text = HeaterSetpoint;


                    string appendStatement = Local_Resource.GetString("lgx_degrees_c");
                    string heaterSetpointTemp = HeaterSetpoint;
                    // Only a numeric setpoint gets the degree suffix, so the Off text stays plain.
                    if ( heaterSetpointTemp.Length > 0 && int.TryParse(heaterSetpointTemp, out _) )
                    {
                        heaterSetpointTemp += appendStatement;
                    }
                    // Puts "+" before setpoints that start with a digit: "25" is shown as "+25"
                    // followed by the unit. A reply like "-5" starts with '-' and gets no extra
                    // sign.
                    if (heaterSetpointTemp.Length > 0 && Char.IsNumber(heaterSetpointTemp.Substring(0, 1)[0]) )
                    {
                        heaterSetpointTemp = "+" + heaterSetpointTemp;
                    }
                    Main.txtHeaterSetpoint.Text = heaterSetpointTemp;
                    Main.textBoxHeaterSetpoint3.Text = heaterSetpointTemp;

                    // Parses the raw two digits kept at the start of this block, not the display
                    // text, which may already be Off or carry a sign and suffix.
                    if ( decimal.TryParse(HeaterSetpointHold, out decimal val) )
                    {
                        WarningsForm.RecordInfo(WarningsForm.RecordDataType.HeaterSetPoint, HeaterSetpointHold);

                        NumericUpDown numericUpDownNewSetpoint = Main.numericUpDownNewSetpoint;
                        // The up-down control is updated only when the value fits its range;
                        // otherwise it keeps its old value.
                        if (val >= numericUpDownNewSetpoint.Minimum && 
                            val <= numericUpDownNewSetpoint.Maximum )
                        {
                            numericUpDownNewSetpoint.Value = val;
                        }

                        if ( val < 99 )
                        {
                            Main.temperatureBar1.TempSetpoint = (int)(val);
                            Main.temperatureBar1.TemperatureSetPointEnabled = true;
                        }
                        else
                        {
                            Main.temperatureBar1.TemperatureSetPointEnabled = false;
                        }
                    }

                    Main.txtSensorTemperature.Text = SensorTemperature + appendStatement;
                    Main.txtHeaterDutyCycle.Text = HeaterDutyCycle;

                    float SensorTemperature_float;
                    float.TryParse(SensorTemperature, out SensorTemperature_float );

                    // These lines set the bar's setpoint state again from the integer parse above,
                    // after the decimal-based settings, so these values are the ones left on the
                    // bar.
                    Main.temperatureBar1.TemperatureSetPointEnabled = HeaterSetpoint_Celsius != 99;
                    Main.temperatureBar1.TempSetpoint = HeaterSetpoint_Celsius;
                    Main.temperatureBar1.TempSensor = (int)SensorTemperature_float;

                }


                //        Wind Direction mode/compass reading

                bool ditch_decimal_degree_wind_direction_mode = false;
                // Only compass sensors are asked CF?; a reply starting with "E" makes the
                // direction dials show cardinal points.
                if (AcuVis2_main.SI != null && AcuVis2_main.SI.Has_compass)
                {
                    //  Compass filter (as journals) or true direction (as decimals)?
                    string C_response = Sensor_USB.Query("CF?");
                    if (C_response.Length > 0 && C_response.Substring(0, 1) == "E") ditch_decimal_degree_wind_direction_mode = true;
                }
                Main.dialWindDirection.Show_Cardinal_Points = ditch_decimal_degree_wind_direction_mode == true;
                // The full-screen dial copies the main dial so the two views agree.
                Main.dials_full_screen.dialWindDirection.Show_Cardinal_Points = Main.dialWindDirection.Show_Cardinal_Points;
            }

            //  Now do the acoustic temperature if it works
            //

            if (AcuVis2_main.SI != null && AcuVis2_main.SI.Has_acoustic_temperature)
            {
                string acs_response = "";
                // The string passed in replaces the AT? query, so a reply that arrived elsewhere
                // can be parsed here without using the port.
                if (AcousticOnly == "")
                {
                    if (!ProcessAcousticOnly)
                    {
                        acs_response = Sensor_USB.Query("AT?");
                    }
                }
                else
                {
                    acs_response = AcousticOnly;
                }

                // Characters 0-5 hold the value, character 7 the unit and character 9 a status
                // letter, so at least ten characters are needed.
                if (acs_response.Length >= 10)
                {
                    string units = acs_response.Substring(7, 1);

                    WarningsForm.RecordInfo(WarningsForm.RecordDataType.AcousticTemperatureUnits, units);

                    var NumberStyle = System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint;
                    var ci          = System.Globalization.CultureInfo.InvariantCulture;
                    if (float.TryParse(acs_response.Substring(0, 6), NumberStyle, ci, out float raw_AT))
                    {
                        //  P -> Preferred, F --> Fahrenheit, K --> Kelvins, C --> Celsius

                        switch(units)
                        {
                            // Converts to Celsius: for example 77 F gives (77 - 32) * 5/9 = 25,
                            // and 298.15 K gives 25. Any other unit letter is taken as Celsius
                            // already.
                            case "F": raw_AT = (raw_AT - 32.0f) * 5.0f/9.0f;    break;
                            case "K": raw_AT =  raw_AT - 273.15f;               break;
                            default:  break;
                        }

                        // The reading is shown only when it is from -45 up to but not including 85
                        // °C and the status letter is "A". Otherwise the bar keeps its previous
                        // acoustic value and enabled state.
                        if (raw_AT >= -45f && raw_AT < 85f &&
                            acs_response.Substring(9, 1) == "A")
                        {
                            Main.temperatureBar1.TempAcoustic = raw_AT;
                            Main.temperatureBar1.TempAcousticEnabled = true;
                        }
                    }
                }
            }
            else //  No Acoustic Temperature
            {
                Main.temperatureBar1.TempAcousticEnabled = false;
            }

            // Runs on every path so that the full-screen dials always match the main temperature
            // bar.
            Main.dials_full_screen.CopyTemperatureBarDetails();
        }

        public static void GetAndShowHeaterCurrentLimit()
        {
            // Leaves every heater control unchanged when the sensor has not been identified.
            if (AcuVis2_main.SI == null) return;



            // Heater settings are allowed when the sensor has a heater and either takes heater
            // power from the cable or the cable type is unknown.
            bool heater_settings_appear_to_work = AcuVis2_main.SI.Has_heater && 
                                                  (
                                                  AcuVis2_main.SI.Has_heater_power_from_cable || 
                                                  AcuVis2_main.SI.Cable_Type_unknown
                                                  );
            bool cur_limit_settings_appear_to_work = heater_settings_appear_to_work;


            //   Additional check if it's an FT74 SM cable
            if ( AcuVis2_main.SI.IsFT742SM ) cur_limit_settings_appear_to_work = false;

            Main.groupBoxHeaterSettings.Enabled = heater_settings_appear_to_work;
            Main.lblH1.Visible = ! heater_settings_appear_to_work;
            Main.buttonUpdateHeaterSetpoint.Visible = heater_settings_appear_to_work;

            // On a USB cable, a usable heater still gets the "will not operate" warning made
            // visible. Otherwise the label gets the not-available text and stays visible only when
            // the heater settings are disabled.
            if (AcuVis2_main.SI.onUSBcable && heater_settings_appear_to_work)
            {
                Main.lblH1.Text = Local_Resource.GetString("lgx_Sensors_heater_will_not_operat");
                Main.lblH1.Visible = true;
            }
            else
            {
                Main.lblH1.Text = Local_Resource.GetString("lgx_This_function_is_not_available");
            }


            string hct_response = Sensor_USB.Query("HT?L");

            //  The HTxL?, or HTxL!, response has 9 chars e.g. "1.18 A 000". Note no "CL", or identifier preceding the value
            if (hct_response.Length > 3 && hct_response.Substring(1, 1) == ".")
            {
                Main.Current_Limit_textBox.Text = hct_response.Substring(0, 3) + Local_Resource.GetString("lgx__Amps");    // parsing ignores the inserted units text

                var NumberStyle = System.Globalization.NumberStyles.AllowDecimalPoint;
                var Culture = System.Globalization.CultureInfo.InvariantCulture;
                if (decimal.TryParse(hct_response.Substring(0, 3), NumberStyle, Culture, out decimal current_limit_value))
                {
                    // A limit outside the up-down range is shown in the text box but does not
                    // change the control.
                    if (current_limit_value >= Main.Cur_Lim_UpDown.Minimum && current_limit_value <= Main.Cur_Lim_UpDown.Maximum)
                    {
                        Main.Cur_Lim_UpDown.Value = (current_limit_value);
                    }
                }

                WarningsForm.RecordInfo(WarningsForm.RecordDataType.HeaterCurrentLimit, hct_response);
            }
            else
            {
                // A reply without the expected point disables the current-limit group, even when
                // the heater checks allowed it.
                cur_limit_settings_appear_to_work = false;
            }

            Main.gropBoxCurrentLimit.Enabled = cur_limit_settings_appear_to_work;
            Main.lblH2.Visible = !cur_limit_settings_appear_to_work;
            Main.buttonUpdateHeaterCurrentLimit.Visible = cur_limit_settings_appear_to_work;
        }

        public static void GetAndShowWindDirectionFilterInfo()
        {
            // Allows four tries in all. Parse failures in the FL?L reply throw and restart the
            // loop, which queries the sensor again; after the last failure the exception is
            // swallowed.
            int retries = 3;
            while (true)
            {
                try
                {
                    string fl_response = Sensor_USB.Query("FL?");
                    // "E" turns the filter display on and "D" turns it off; any other reply leaves
                    // the filter controls as they were.
                    if (fl_response.StartsWith ("E"))
                    {
                        Main.WDfilterShowOnOff.Text = Local_Resource.GetString("On_String");
                        Main.WDfilterShowOnOff.Tag = Local_Resource.GetString("lgx_On");

                        Main.WDfilterOn.Checked = true;
                    }

                    if (fl_response.StartsWith ("D"))
                    {
                        Main.WDfilterShowOnOff.Text = Local_Resource.GetString("Off_String");
                        Main.WDfilterShowOnOff.Tag = Local_Resource.GetString("lgx_Off");

                        Main.WDfilterOff.Checked = true;
                    }

                    if (fl_response != "")
                    {
                        WarningsForm.RecordInfo(WarningsForm.RecordDataType.SpeedAndDirectionFilter, fl_response);
                    }


                    //         Lengths settings

                    bool lengths_are_visible = false;
                    var SI = AcuVis2_main.SI;
                    if (SI.Is_P24_sensor || SI.Is_V22_sensor)
                    {
                        //  Speed resolution
                        int speed_resolution = 100;
                        // Each filter-length step is 100 ms on P24 sensors and 200 ms on V22
                        // sensors.
                        if (SI.Is_V22_sensor) speed_resolution = 200;

                        string FLL_response = Sensor_USB.Query("FL?L");

                        // The FL?L reply has the speed length in characters 0-3 and the direction
                        // length in characters 5-8, both in steps.
                        int filter_speed_value = int.Parse(FLL_response.Substring(0, 4));
                        int filter_direction_value = int.Parse(FLL_response.Substring(5, 4));

                        PopulateWDdropdown(Main.txtWDfilterShowSpeed, Main.lblUnitSpd, Main.cbWDfilterS, filter_speed_value, speed_resolution);
                        PopulateWDdropdown(Main.txtWDfilterShowDirection, Main.lblUnitDir, Main.cbWDfilterD, filter_direction_value, speed_resolution);
                        lengths_are_visible = true;

                        WarningsForm.RecordInfo(WarningsForm.RecordDataType.SpeedAndDirectionFilterLength, FLL_response);
                    }

                    // Sensors that are not P24 or V22 get the length controls hidden.
                    Main.SetVisibleWDfilterLengths(lengths_are_visible);
                }
                catch (Exception)
                {
                    if (retries > 0)
                    {
                        retries--;
                        continue;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Fills a combo box with 64 durations in seconds, one for each step from 1 to 64, and
        /// selects the one matching the sensor's step count. Example: index 5 with 200 ms steps
        /// gives 1000 ms, shown as the one-second text; index 10 gives 2000 ms, shown as 2 seconds;
        /// index 3 with 100 ms gives 300 ms.
        /// </summary>
        static void PopulateWDdropdown(TextBox txt, Label lbl, ComboBox c, int index, int msPerUnit)
        {
            lbl.Text = index + Local_Resource.GetString("lgx__x_") + msPerUnit + Local_Resource.GetString("lgx_ms");

            c.Items.Clear();
            for (int i = 1; i <= 64; i++)     //  Boost range to 1 to 64.
            {
                int ms = msPerUnit * i;
                float seconds = ms / 1000f;

                c.Items.Add(seconds);
                
                // The text box is written only when the index falls in 1 to 64. Otherwise it keeps
                // its old text.
                if (index == i)     //  Note that index 0 won't be allowed into the choice list ...
                {
                    string durn = ms + Local_Resource.GetString("lgx__ms");
                    if (ms == 1000) 
                        durn = Local_Resource.GetString("lgx_1_second");
                    else
                    {
                        // Whole seconds other than 1 are written in seconds; any other duration
                        // stays in milliseconds.
                        if ((ms % 1000) == 0) durn = (ms / 1000) + Local_Resource.GetString("lgx__seconds");
                    }
                    txt.Text = durn;
                }
            }

            // Item i sits at position i - 1, so only indices 1 to 64 select an entry. After Clear,
            // any other index leaves the box with nothing selected.
            if (index > 0 &&
                index < (c.Items.Count + 1))    //  Note that index 0 won't be allowed into the choice list ...
                c.SelectedIndex = index - 1;    //  ..  so this normally works when index > 0.
        }

        /// <summary>
        /// Index 0 is the custom range and index n is 0 to 25 + 5n m/s, giving 16 entries for a hex
        /// digit. The resource string is read when the class first initialises, so the main form's
        /// resource manager must exist before then.
        /// </summary>
        private static readonly string[] Speed_Range_Map =
        {
            Local_Resource.GetString("lgx_Custom"), "0-30m/s", "0-35m/s", "0-40m/s", "0-45m/s", "0-50m/s", "0-55m/s", "0-60m/s", "0-65m/s", "0-70m/s", "0-75m/s", "0-80m/s", "0-85m/s", "0-90m/s", "0-95m/s", "0-100m/s"
        };
    }
}
