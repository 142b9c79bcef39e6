using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AcuVis2.Tests
{
    /// <summary>
    /// The sensor's settings on the Settings (Features), Analogue and Advanced tabs, the data log and the settings
    /// history. Each test's sensor has its own serial number, so its history file is its own and is deleted after.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// The Personal special folder; the history file and the data log are both looked for under
        /// it.
        /// </summary>
        static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        /// <summary>
        /// "J9" followed by six random digits, e.g. J9123456, drawn once per test instance.
        /// </summary>
        readonly string serial = "J9" + new Random().Next(100000, 999999);
        AcuVis2_main main;

        /// <summary>
        /// "FTJ9" followed by the serial's six digits, e.g. FTJ9123456 for J9123456.
        /// </summary>
        string Cable => "FTJ9" + serial.Substring(2);
        string History => Path.Combine(Home, "GarneTo_SensorSavedInformation", serial + ".xml");

        /// <summary>
        /// Any WarningsForm the test opened is disposed first, from a copied list, since disposing
        /// changes Application.OpenForms. The history file is deleted last; File.Delete does
        /// nothing when the file is absent.
        /// </summary>
        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.OfType<WarningsForm>().ToList())
                f.Dispose();
            if (main != null)
                Harness.Dispose(main);
            File.Delete(History);
        }

        // Opens the window on a cable with this test's sensor (the profile lines after the cable) and connects.
        AcuVis2_main Connected(string cable, params string[] sensor)
        {
            // A test may call this again to reconnect the same sensor, so the earlier window is
            // disposed before a new one opens on a new profile.
            if (main != null)
                Harness.Dispose(main);
            // The cable line comes first and the serial reply second; the test's extra replies
            // follow.
            main = Harness.OpenMain(new[] { "cable " + Cable + " " + cable, "SN? " + serial }.Concat(sensor).ToArray());
            Harness.Connect(main);
            return main;
        }

        // The user opens the tab from another one.
        void Open(TabPage tab)
        {
            // Selecting Features first makes the second assignment a real change even when the tab
            // is already selected, as the Analogue tab is after connecting the FT055 sensors
            // below.
            main.tabControl1.SelectedTab = main.tabFeatures;
            main.tabControl1.SelectedTab = tab;
        }

        /// <summary>
        /// A left-button press with one click at (0, 0), raised as mouse down, which is the event
        /// the datum arrows act on.
        /// </summary>
        static void Press(Control c)
        {
            Harness.Raise(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        [Fact]
        public void DatumOffsetWrapsAtTheEndsAndIsSentAsAPositiveAngle()
        {
            Connected("FT057");
            // Setting Value does not raise Scroll, so OnScroll is raised by hand to let the form
            // copy the slider into its text box.
            main.trackBar1.Value = 180;
            Harness.Raise(main.trackBar1, "OnScroll", EventArgs.Empty);
            // One step up from 180 wraps to -180, and one step down from -180 wraps back to 180.
            Press(main.pbDatumPlus);
            Assert.Equal("-180" + Harness.Text("lgx_degrees_"), main.OffsetSlider_textBox.Text);
            Press(main.pbDatumMinus);
            Assert.Equal(180, main.trackBar1.Value);

            main.trackBar1.Value = -9;
            Harness.Raise(main.trackBar1, "OnScroll", EventArgs.Empty);
            Press(main.pbDatumMinus);
            // -9 stepped down gives -10, which the sent command carries as 360 - 10 = 350.0.
            Sensor_USB.StartLogging();
            main.button1.PerformClick();
            Assert.Contains("tx:$//,CF350.0*//", Sensor_USB.logging);
            Sensor_USB.StopLogging();
            Assert.Equal("-10" + Harness.Text("lgx_degrees_"), main.DatumOffset_textBox.Text);
        }

        [Fact]
        public void WindFilterAndItsLengthsAreSetAndReadBack()
        {
            Connected("FT057");
            main.WDfilterOn.Checked = true;
            // Index 9 of the speed list reads back as 1 second, and index 4 of the direction list
            // as 500 ms.
            main.cbWDfilterS.SelectedIndex = 9;
            main.cbWDfilterD.SelectedIndex = 4;
            main.btnWDfilterUpdate.PerformClick();
            Assert.Equal(Harness.Text("On_String"), main.WDfilterShowOnOff.Text);
            Assert.Equal(Harness.Text("lgx_1_second"), main.txtWDfilterShowSpeed.Text);
            Assert.Equal("500" + Harness.Text("lgx__ms"), main.txtWDfilterShowDirection.Text);

            main.WDfilterOff.Checked = true;
            main.btnWDfilterUpdate.PerformClick();
            Assert.Equal(Harness.Text("Off_String"), main.WDfilterShowOnOff.Text);
        }

        [Fact]
        public void HeaterCurrentLimitAbove4AIsSentOnlyWhenConfirmed()
        {
            Connected("FT057");
            main.Cur_Lim_UpDown.Value = 2.5m;
            // At 2.5 A no box is shown, so the No answer goes unused and the value is sent.
            Assert.Empty(Harness.AnswerMessageBoxes(() => main.buttonUpdateHeaterCurrentLimit.PerformClick(), DialogResult.No));
            Assert.Equal("2.5" + Harness.Text("lgx__Amps"), main.Current_Limit_textBox.Text);

            main.Cur_Lim_UpDown.Value = 5m;
            // Above 4 A the form asks first: No leaves the shown limit at 2.5 A, and Yes sends 5.0
            // A.
            Assert.Equal(new[] { Harness.Text("lgx_Are_your_cable_and_power_suppl") }, Harness.AnswerMessageBoxes(() => main.buttonUpdateHeaterCurrentLimit.PerformClick(), DialogResult.No));
            Assert.Equal("2.5" + Harness.Text("lgx__Amps"), main.Current_Limit_textBox.Text);
            Harness.AnswerMessageBoxes(() => main.buttonUpdateHeaterCurrentLimit.PerformClick(), DialogResult.Yes);
            Assert.Equal("5.0" + Harness.Text("lgx__Amps"), main.Current_Limit_textBox.Text);
        }

        [Fact]
        public void HeaterSetpointOnAndOffMovesTheTemperatureBarMarker()
        {
            Connected("FT057");
            main.radioButtonHeaterOn.Checked = true;
            main.numericUpDownNewSetpoint.Value = 5;
            main.buttonUpdateHeaterSetpoint.PerformClick();
            // The setpoint reads back signed with two digits, e.g. 5 as "+05".
            Assert.Equal("+05" + Harness.Text("lgx_degrees_c"), main.txtHeaterSetpoint.Text);
            Assert.True(main.temperatureBar1.TemperatureSetPointEnabled);
            Assert.Equal(5, main.temperatureBar1.TempSetpoint);

            main.radioButtonHeaterOff.Checked = true;
            main.buttonUpdateHeaterSetpoint.PerformClick();
            Assert.Equal(Harness.Text("lgx_Off"), main.txtHeaterSetpoint.Text);
            Assert.False(main.temperatureBar1.TemperatureSetPointEnabled);
        }

        [Fact]
        public void DataLogGetsItsHeaderOnceAndARowPerPress()
        {
            // A log already in the folder is moved aside and put back in finally, so the test
            // reads only its own rows.
            string log = Path.Combine(Home, "Data_Log.csv"), kept = log + ".kept";
            if (File.Exists(log))
                File.Move(log, kept);
            try
            {
                Connected("FT055", "SV? 6.40", "PT?P P22,LTD");
                Open(main.tabAnalogue);
                main.btnWriteLogfile.PerformClick();
                main.btnWriteLogfile.PerformClick();
                string[] lines = File.ReadAllLines(log);
                // One header line plus one row per press; the second press adds no second header.
                Assert.Equal(3, lines.Length);
                Assert.StartsWith("Date,Time,Serial No", lines[0]);
                Assert.All(lines.Skip(1), l => Assert.Contains("," + serial + ",6.40,", l));
                // The shown path joins Home and the file name with a backslash.
                Assert.Equal(Home + "\\Data_Log.csv", main.txtLogPathFileSavedTo.Text);
                Assert.True(main.txtLogPathFileSavedTo.Visible);
            }
            finally
            {
                File.Delete(log);
                if (File.Exists(kept))
                    File.Move(kept, log);
            }
        }

        [Fact]
        public void AnalogueLoopDatumErrorCurrentAndRangeAreSetAndReadBack()
        {
            Connected("FT055", "SV? 6.40", "PT?P P22,LTD");
            // Connecting to this sensor already leaves the Analogue tab selected.
            Assert.Same(main.tabAnalogue, main.tabControl1.SelectedTab);
            Open(main.tabAnalogue);
            Assert.True(main.Datum4mA_radioButton.Checked);   // the sensor's datum (CL? N...), not the designer's
            main.Datum12mA_radioButton.Checked = true;
            main.ErrCurrent_UpDown.Value = 3.5m;
            main.UpdateSettings_btn.PerformClick();
            // The settings button leaves the status empty, while the range update below shows
            // success.
            Assert.Equal("", main.lblStatus.Text);
            Assert.Equal(Harness.Text("lgx_12mA"), main.OffsetCurrent_textBox.Text);
            Assert.Equal("3.5" + Harness.Text("lgx_mA"), main.ErrCurrent_textBox.Text);

            main.cbSpeedRangeOptions.SelectedIndex = 4;
            main.btnUpdate_WindSpeedAnalogueLoopRange.PerformClick();
            Assert.Equal("0-50m/s", main.SpeedRange_textBox.Text);
            Assert.Equal(Harness.Text("lgx_Update_successful"), main.lblStatus.Text);
        }

        [Fact]
        public void RangeUpdateSendsNothingWhenTheSensorStopsAnswering()
        {
            Connected("FT055", "SV? 6.40", "PT?P P22,LTD");
            Open(main.tabAnalogue);
            main.cbSpeedRangeOptions.SelectedIndex = 4;
            // The profile is rewritten with the same cable but a sensor that answers nothing,
            // while the window stays connected.
            Harness.Profile("cable " + Cable + " FT055", "silent");
            Sensor_USB.StartLogging();
            main.btnUpdate_WindSpeedAnalogueLoopRange.PerformClick();
            // Any logged transmission that starts with the CL prefix and is exactly 18 characters
            // long counts as the range command.
            Assert.DoesNotContain(Sensor_USB.logging, l => l.StartsWith("tx:$//,CL") && l.Length == 18);
            Sensor_USB.StopLogging();
        }

        [Fact]
        public void RangeUpdateWithACustomRangeAndNoChoiceSendsNothing()
        {
            // It is connected after a sensor with a standard range (0 - 65 m/s chosen), in the same window.
            main = Harness.OpenMain("cable FTK" + serial.Substring(2) + " FT055", "SN? " + serial, "SV? 6.40", "PT?P P22,LTD", "cable " + Cable + " FT055", "SN? " + serial, "SV? 6.40", "PT?P P22,LTD", "CL? N0022");
            main.cbDeviceList.SelectedIndex = 0;
            Harness.Connect(main);
            // The first cable is disconnected before the second is picked from the list, in the
            // same window.
            Harness.Raise(main.picDisconnect, "OnClick", EventArgs.Empty);
            main.cbDeviceList.SelectedIndex = 1;
            Harness.Connect(main);
            Open(main.tabAnalogue);
            Assert.Equal(Harness.Text("lgx_Custom"), main.SpeedRange_textBox.Text);
            // Logging starts after both connections, so any tx: line would come from the update
            // press.
            Sensor_USB.StartLogging();
            main.btnUpdate_WindSpeedAnalogueLoopRange.PerformClick();
            Assert.DoesNotContain(Sensor_USB.logging, l => l.StartsWith("tx:"));
            Sensor_USB.StopLogging();
        }

        [Fact]
        public void LoopTestSendsCLTAndRunsItsProgressBar()
        {
            Connected("FT055", "SV? 6.40", "PT?P P22,LTD");
            Open(main.tabAnalogue);
            Assert.Equal(new[] { Harness.Text("lgx_This_Current_Loop_Test_varies_") }, Harness.AnswerMessageBoxes(() => main.btnLoopTestInfo.PerformClick(), DialogResult.OK));
            int progress = 0;
            Sensor_USB.StartLogging();
            // PerformClick returns only when the loop test is over, so the bar is sampled from
            // inside it once it passes 2.
            Harness.During(() => main.LoopTest_btn.PerformClick(), () => main.LoopTest_progressBar.Value > 2, () => progress = main.LoopTest_progressBar.Value);
            Assert.Contains("tx:$//,CLT*//", Sensor_USB.logging);
            Sensor_USB.StopLogging();
            Assert.True(progress > 2);
            Assert.Equal(0, main.LoopTest_progressBar.Value);
            Assert.True(main.LoopTest_btn.Enabled && main.tabControl1.Enabled);
        }

        [Fact]
        public void SelectiveFilterAboveOneSecondAsksFirstAndOverspeedIsSet()
        {
            Connected("FT057");
            main.tabControl1.SelectedTab = main.tabAdvanced;
            main.rbFilterOn.Checked = true;
            main.cbSelectiveDropdown.SelectedIndex = 5;
            // Index 5 reads back as 500 ms without a question, so Cancel goes unused.
            Assert.Empty(Harness.AnswerMessageBoxes(() => main.btnSelectiveFilterUpdate.PerformClick(), DialogResult.Cancel));
            Assert.Equal(Harness.Text("On_String"), main.txtSelectiveFilterStatus.Text);
            Assert.Equal("500" + Harness.Text("lgx__ms"), main.txtFilterValidityPeriod.Text);

            main.cbSelectiveDropdown.SelectedIndex = 15;
            // Index 15 asks first; Cancel leaves the 500 ms period in place.
            Assert.Equal(new[] { Harness.Text("lgx_Beware_that_increasing_this_to") }, Harness.AnswerMessageBoxes(() => main.btnSelectiveFilterUpdate.PerformClick(), DialogResult.Cancel));
            Assert.Equal("500" + Harness.Text("lgx__ms"), main.txtFilterValidityPeriod.Text);

            main.rbOverSpeedOn.Checked = true;
            main.btnOverSpeedUpdate.PerformClick();
            Assert.Equal(Harness.Text("lgx_Enabled"), main.txtOverspeed.Text);
        }

        [Fact]
        public void ChangedSettingIsFlaggedAgainstTheFirstConnectionAcceptedAndReverted()
        {
            Connected("FT057");
            // The first connection is the baseline, so nothing is flagged yet.
            Assert.False(main.btnViewWarnings.Visible);
            // The same sensor, its datum changed since: the next connection is compared with the first.
            Connected("FT057", "CF? D,350.0");
            Assert.True(main.btnViewWarnings.Visible);
            // The history file counts connections for this serial.
            Assert.Contains("<ConnNumber>2</ConnNumber>", File.ReadAllText(History));

            main.btnViewWarnings.PerformClick();
            var form = Application.OpenForms.OfType<WarningsForm>().Single();
            var rows = Harness.Field<ListView>(form, "lisW").Items;
            // View option 3 lists the first connection's datum, 0.0 and unflagged. Option 0 lists
            // one flagged row: the datum read as 350.0 and shown as -10.0.
            Harness.Field<ComboBox>(form, "cbViewOption").SelectedIndex = 3;
            Assert.Contains(rows.Cast<ListViewItem>(), i => i.SubItems[1].Text == Harness.Text("lgx_Datum_Offset") && i.SubItems[2].Text == "0.0" && i.SubItems[3].Text == "");
            Harness.Field<ComboBox>(form, "cbViewOption").SelectedIndex = 0;
            ListViewItem flagged = rows.Cast<ListViewItem>().Single(i => i.SubItems[3].Text != "");
            Assert.Equal(new[] { Harness.Text("lgx_Datum_Offset"), "-10.0" }, new[] { flagged.SubItems[1].Text, flagged.SubItems[2].Text });
            // Accepting clears the flags, which hides the warnings button.
            Harness.Field<Button>(form, "btnAcceptWarnings").PerformClick();
            Assert.False(main.btnViewWarnings.Visible);

            main.btnWarningsAndHistory.PerformClick();
            // The history button opens a further WarningsForm; Last takes the newest one.
            form = Application.OpenForms.OfType<WarningsForm>().Last();
            flagged = Harness.Field<ListView>(form, "lisW").Items.Cast<ListViewItem>().Single(i => i.SubItems[3].Text != "");
            flagged.Selected = true;
            // Revert asks for Yes, then reports in a box answered OK; the datum goes back to 0.
            var texts = Harness.AnswerMessageBoxes(() => Harness.Field<Button>(form, "btnRevert").PerformClick(), DialogResult.Yes, DialogResult.OK);
            Assert.Equal(new[] { Harness.Text("lgx_Are_you_sure_"), Harness.Text("lgx_All_settings_changed_with_this") }, texts);
            Assert.Equal("0" + Harness.Text("lgx_degrees_"), main.DatumOffset_textBox.Text);
        }

        [Fact]
        public void AnEarlierConnectionsFlaggedRowAndAnUnflaggedTableRowRevertToTheirOriginals()
        {
            Connected("FT057", "UCE");
            Connected("FT057", "UCE", "CF? D,350.0");
            // A setting changed after connecting saves this connection's flags too.
            main.tabControl1.SelectedTab = main.tabAdvanced;
            main.rbOverSpeedOn.Checked = true;
            main.btnOverSpeedUpdate.PerformClick();
            // The next connection reads the second one's rows, flagged, from the file.
            Connected("FT057", "UCE", "CF? D,350.0");
            main.btnWarningsAndHistory.PerformClick();
            var form = Application.OpenForms.OfType<WarningsForm>().Last();
            Harness.Field<ComboBox>(form, "cbViewOption").SelectedIndex = 1;
            var rows = Harness.Field<ListView>(form, "lisW").Items.Cast<ListViewItem>().ToList();
            // A flagged datum row and the unflagged User Calibration Table row are selected
            // together, so one revert handles both.
            rows.Single(i => i.SubItems[1].Text == Harness.Text("lgx_Datum_Offset") && i.SubItems[3].Text != "").Selected = true;
            rows.Single(i => i.SubItems[1].Text == Harness.Text("lgx_User_Calibration_Table")).Selected = true;
            Sensor_USB.StartLogging();
            Harness.AnswerMessageBoxes(() => Harness.Field<Button>(form, "btnRevert").PerformClick(), DialogResult.Yes, DialogResult.OK);
            // Reverting the table row sends UCE, while the datum row sets the datum back to 0.
            Assert.Contains("tx:$//,UCE*//", Sensor_USB.logging);
            Sensor_USB.StopLogging();
            Assert.Equal("0" + Harness.Text("lgx_degrees_"), main.DatumOffset_textBox.Text);
        }
    }
}
