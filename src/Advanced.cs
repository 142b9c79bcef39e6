/*
 * Reads and changes two sensor settings shown on the Advanced tab of the main form: the selective
 * filter and overspeed detection. GetAdvancedTabSettings queries the sensor over USB and copies
 * each reply into radio buttons, text boxes and a 256-entry period dropdown. Each Update method
 * sends the chosen setting, then re-queries so the form shows what the sensor reports. The static
 * main form must be assigned before any method runs, because every path writes to its controls.
 */
using System;
using System.Windows.Forms;
using System.Resources;

namespace AcuVis2
{
    public static class Advanced
    {
        /// <summary>
        /// Form whose controls every method reads or writes; null here would fail on the first
        /// control access.
        /// </summary>
        public static AcuVis2_main main;
        public static ResourceManager Local_Resource { get { return AcuVis2_main.Local_Resource; } }

        public static void GetAdvancedTabSettings()
        {
            GetSelectiveFilterStatus();
            GetOverSpeedStatus();
        }

        // ' Oversped detection

        private static void GetOverSpeedStatus()
        {
            // A reply of "E" shows the enabled text and checks the On button; any other first
            // character shows disabled. An empty reply leaves both radio buttons and the text box
            // unchanged, but the group is still enabled.
            string enabled_string = Local_Resource.GetString("lgx_Enabled");
            string disabled_string = Local_Resource.GetString("lgx_Disabled");
            if (AcuVis2_main.SI.Is_P24_sensor)
            {
                string oserr = Sensor_USB.Query("OS?", false);
                string os_str = disabled_string;
                if (oserr.Length >= 1)
                {
                    string os = oserr.Substring(0, 1);
                    if (os == "E")
                    {
                        os_str = enabled_string;
                        main.rbOverSpeedOn.Checked = true;
                    }
                    else
                    {
                        os_str = disabled_string;
                        main.rbOverSpeedOff.Checked = true;
                    }
                    WarningsForm.RecordInfo(WarningsForm.RecordDataType.Overspeed, os);
                    main.txtOverspeed.Text = os_str;
                }
                main.bgbOverspeed.Enabled = true;
                main.lblOverspeed.Visible = false;
            }
            else
            {
                main.bgbOverspeed.Enabled = false;
                main.lblOverspeed.Visible = true;
            }
        }

        // ' Selective filter

        public static bool IsSelectiveFilterAvailable()
        {
            if (AcuVis2_main.SI == null) return false;
            // P24 sensors always qualify; V22 sensors qualify only at software version exactly 5.6
            // or at 6.4 and above.
            return AcuVis2_main.SI.Is_P24_sensor || (AcuVis2_main.SI.Is_V22_sensor && (AcuVis2_main.SI.SoftwareVersionNum == 5.6 || AcuVis2_main.SI.SoftwareVersionNum >= 6.4)); 
        }

        public static void GetSelectiveFilterStatus()
        {
            // Cleared first so an unsupported sensor or an unparsable reply leaves no stale period
            // text.
            main.lblSelectiveFilterInf.Text = "";
            if (!IsSelectiveFilterAvailable()) return;

            string res = Sensor_USB.Query("FL?S", false);
            if (res != "")
            {
                WarningsForm.RecordInfo(WarningsForm.RecordDataType.SelectiveFilter, res);
                if (res.Length >= 5)
                {
                    WarningsForm.RecordInfo(WarningsForm.RecordDataType.SelectiveFilterSpeed, res.Substring(2, 3));
                }
            }

            // One filter count step is 100 ms on P24 sensors and 200 ms on others; the dropdown
            // and the update code both rely on this step.
            int mult;
            if (AcuVis2_main.SI.Is_P24_sensor)
            {
                mult = 100;
            }
            else
            {
                mult = 200;
            }

            if (res.StartsWith("E"))
            {
                main.txtSelectiveFilterStatus.Text = Local_Resource.GetString("On_String");
                main.rbFilterOn.Checked = true;
            }
            if (res.StartsWith("D"))
            {
                main.txtSelectiveFilterStatus.Text = Local_Resource.GetString("Off_String");
                main.rbFilterOff.Checked = true;
            }
            int filterVal = -1;
            int i;
            // Characters 2 to 4 of the reply hold the count. For example, count 10 with a step of
            // 200 gives 2000 ms, shown as 2 plus the seconds text; count 5 gives 1000 ms, shown as
            // the one-second text.
            if (res.Length >= 5 && int.TryParse(res.Substring(2, 3), out i))
            {
                main.lblSelectiveFilterInf.Text = i + Local_Resource.GetString("lgx__x_") + mult + Local_Resource.GetString("lgx_ms");
                filterVal = i * mult;
                int secs = filterVal / 1000;
                string periodText = filterVal + Local_Resource.GetString("lgx__ms");
                if (filterVal == 1000)
                {
                    periodText = Local_Resource.GetString("lgx_1_second");
                }
                else if ((filterVal % 1000) == 0)
                {
                    periodText = secs + Local_Resource.GetString("lgx__seconds");
                }
                main.txtFilterValidityPeriod.Text = periodText;
            }
            // Entry index equals filter count, from 0 to 255, so the parsed count selects its own
            // entry. If parsing failed, filterVal stays -1, nothing matches and entry 0 is
            // selected.
            main.cbSelectiveDropdown.Items.Clear();
            var selectedIndex = 0;
            for (int x = 0; x < 256; x++)
            {
                int val = x * mult;
                if (val == filterVal) selectedIndex = x;
                float secs = val / 1000.0f;
                string s = val + Local_Resource.GetString("lgx__ms");
                if (val == 1000)
                {
                    s = Local_Resource.GetString("lgx_1_second");
                }
                else if ((val % 1000) == 0)
                {
                    s = secs + Local_Resource.GetString("lgx__seconds");
                }
                main.cbSelectiveDropdown.Items.Add(s);
            }
            main.cbSelectiveDropdown.SelectedIndex = selectedIndex;
        }

        public static void SelectiveFilterUpdate()
        {
            // Connect and disable the current loops before any command; they are restored once the
            // status has been read back.
            main.DisableButtons_ShowUpdatingSettingsMessage();
            main.StartProgressBar();
            Sensor_USB.Connect("", null);
            Analogue.Disable_current_loops_and_continuous_update_on_connect();
            string val = main.cbSelectiveDropdown.SelectedItem.ToString();
            int i = 0;
            // Reads the leading digits of the dropdown text. Values under 100 can only come from
            // whole-second entries, because the largest is 51 seconds (255 × 200 ms), so they are
            // scaled back to ms. For example, "2 seconds" gives 2, then 2000.
            for (int x = 0; x < val.Length; x++)
            {
                if (!char.IsDigit(val[x])) break;
                i = (10 * i) + (val[x] - '0');
            }
            if (i < 100)
            {
                i *= 1000;
            }
            // Any period over one second asks the user to confirm, with Cancel as the default
            // button.
            bool isBig = i > 1000;
            if (AcuVis2_main.SI.Is_P24_sensor)
            {
                i /= 100;
            }
            else
            {
                i /= 200;
            }
            // The count is zero-padded to three digits. For example, 2000 ms on a 200 ms step
            // gives 10, so the command is "FLSE010".
            string send = i.ToString();
            while (send.Length < 3)
            {
                send = "0" + send;
            }
            bool cancel = false;
            if (isBig)
            {
                if (MessageBox.Show(Local_Resource.GetString("lgx_Beware_that_increasing_this_to"), Local_Resource.GetString("lgx_Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    cancel = true;
                }
            }
            string cmd = "";
            if (main.rbFilterOn.Checked)
            {
                cmd = "FLSE" + send;
            }
            if (main.rbFilterOff.Checked)
            {
                cmd = "FLSD";
            }
            if (!cancel)
            {
                Sensor_USB.Command(cmd);
            }
            // Runs even after Cancel, so the form falls back to the sensor's current setting.
            GetSelectiveFilterStatus();
            Analogue.Enable_current_loops_as_we_disconnect();
            main.Enable_ui_processing_finished() ;
            main.SetLblStatus("");
            main.StopProgressBar();
        }

        // " Oversped detection

        public static void OverSpeedUpdate()
        {
            main.DisableButtons_ShowUpdatingSettingsMessage();
            main.StartProgressBar();
            Sensor_USB.Connect("", null);
            Analogue.Disable_current_loops_and_continuous_update_on_connect();
            if (main.rbOverSpeedOn.Checked)
            {
                Sensor_USB.Command("OSE");
            }
            if (main.rbOverSpeedOff.Checked)
            {
                Sensor_USB.Command("OSD");
            }
            // Reads the setting back so the form shows what the sensor accepted.
            GetOverSpeedStatus();
            Analogue.Enable_current_loops_as_we_disconnect();
            main.Enable_ui_processing_finished();
            main.SetLblStatus("");
            main.StopProgressBar();
        }

    }
}
