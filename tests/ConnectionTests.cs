/*
 * Tests connect the main window to a sensor profile and check the identification, tabs, live
 * readings, dials, full screen, disconnect, a pulled cable and closing. Each test opens the window
 * with profile lines (a cable line, then sensor replies or settings) and disposes it in finally.
 * The helpers build on Harness.During and Harness.Connect so that actions run while the polling
 * loop is live. Polling reads the private loop flag together with the speed box, and WhilePolling
 * runs its steps in order as each one's condition comes true. Private handlers and WndProc are
 * reached by reflection, with the window as sender.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace AcuVis2.Tests
{
    /// <summary>Connecting, the live readings, the dials, full screen, disconnecting, a pulled cable and closing.</summary>
    public class ConnectionTests
    {
        /// <summary>
        /// Both must hold: the private loop flag is set and a first speed is shown, so no step runs
        /// before a reading exists.
        /// </summary>
        static bool Polling(AcuVis2_main main) => Harness.Field<bool>(main, "wind_polling_loop_active") && main.textBoxWindSpeed.Text != "";

        /// <summary>Presses Connect and runs `step` once the first reading is shown; the polling goes on after it.</summary>
        static void ConnectThen(AcuVis2_main main, Action step)
        {
            // The handler is called directly, and step runs once Polling first holds while the
            // connect is still under way.
            Harness.During(() => main.BtnConnect_Click(main, EventArgs.Empty), () => Polling(main), step);
        }

        /// <summary>Presses Connect and, while the program polls, runs each action once its condition holds, in turn.</summary>
        static void WhilePolling(AcuVis2_main main, params (Func<bool> ready, Action act)[] steps)
        {
            // i is captured by the closure and keeps its value across calls of the condition, so
            // each step runs once. Several steps that are ready at once all run in the same call.
            int i = 0;
            Harness.Connect(main, null, () =>
            {
                while (i < steps.Length && steps[i].ready())
                    steps[i++].act();
                // The condition is true only after the last step has run, so the wait lasts until
                // every step has had its turn.
                return i == steps.Length;
            });
        }

        static void Click(object form, string handler)
        {
            // Private handlers are invoked with the form as sender and empty event args, as a
            // control's event would call them.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        /// <summary>
        /// Parameters: the cable type, sensor lines separated by '|', the tab shown, the product
        /// name, the tops of the heater current and setpoint boxes, the UCT scale, and the speed
        /// dial's top after the 75 scale handler. The Typhoon case keeps 90 after it.
        /// </summary>
        [Theory]
        [InlineData("FT057", "", "tabWindSpeedAndDirection", "FT742SM", 6, 55, 75, 75)]                       // P24 digital
        [InlineData("FT055", "SV? 6.40|PT?P P22,LTD", "tabAnalogue", "FT742LTD", 6, 55, 50, 75)]              // V22 analogue
        [InlineData("FT057", "SV? 4.20|CC?O 0E|ID? 01WI", "tabWindSpeedAndDirection", "FT702LM", 2, 44, 50, 75)] // pre-V5 LM
        [InlineData("FT057", "PT? FT752", "tabWindSpeedAndDirection", "FT752SM", 6, 55, 90, 90)]              // Typhoon90 (NMEA)
        public void ConnectIdentifiesTheSensorAndShowsItsTabs(string cable, string lines, string tab, string product, int amps, int setpoint, int uct, int dial)
        {
            // An empty lines string gives no sensor lines, because empty entries are dropped.
            var main = Harness.OpenMain(new[] { "cable FTC00001 " + cable }.Concat(lines.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)).ToArray());
            try
            {
                string shown = null, speed = null;
                // For a digital sensor the action captures the tab while a speed is shown. For the
                // analogue one no speed appears, the action does not run, and the check below
                // falls back to the tab shown after Connect.
                Harness.Connect(main, () => { shown = main.tabControl1.SelectedTab.Name + main.tabControl1.SelectedTab.Visible; speed = main.textBoxWindSpeed.Text; }, () => main.textBoxWindSpeed.Text != "");
                Assert.Equal(tab + true, shown ?? main.tabControl1.SelectedTab.Name + main.tabControl1.SelectedTab.Visible);
                Assert.False(main.tabControl1.TabPages.Contains(main.tabUnconnected));
                Assert.Equal(tab == "tabAnalogue", main.tabControl1.TabPages.Contains(main.tabAnalogue));
                // A digital sensor is polled at once; an analogue one waits on its own tab.
                Assert.Equal(tab == "tabAnalogue" ? null : " m/s", speed?.Substring(4));
                // speed stays null only when no reading came, the analogue case, so the status
                // must show the success text. Above, a reading like "11.6 m/s" gives " m/s" from
                // index 4 on.
                if (speed == null)
                    Assert.Equal(Harness.Text("lgx_Connection_successful"), main.lblStatus.Text);
                Assert.Equal(product, main.txtProductName.Text);
                Assert.Equal(cable, main.txtCableName.Text);
                // The limits follow the identified sensor: 2 A and a top setpoint of 44 for the
                // pre-V5 LM, 6 and 55 for the others.
                Assert.Equal(amps, main.Cur_Lim_UpDown.Maximum);
                Assert.Equal(setpoint, main.numericUpDownNewSetpoint.Maximum);
                Assert.Equal(uct, main.ucTgraphic1.UCTScale);
                // The handler is invoked directly, without checking rbScale75.
                Click(main, "rbScale75_CheckedChanged");
                Assert.Equal(dial, main.dialWindSpeed.Last_number);
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void ConnectWithoutACableOrToASilentSensorSaysSo()
        {
            // Two cases: a profile with no cable at all, and a cable whose sensor is marked
            // silent. Each is paired with the key of its expected status text.
            foreach (var c in new[] { Tuple.Create(new string[0], "lgx_No_USB_device_cables_appear_to"), Tuple.Create(new[] { "cable FTQ00001 FT057", "silent" }, "lgx_Sensor_is_not_responding") })
            {
                var main = Harness.OpenMain(c.Item1);
                try
                {
                    Harness.Connect(main);
                    // Compared with the program's own text for that key.
                    Assert.Equal(Harness.Text(c.Item2), main.lblStatusUnconnected.Text);
                    Assert.True(main.IsWUnconnectedTabShowing());
                }
                finally
                {
                    Harness.Dispose(main);
                }
            }
        }

        [Fact]
        public void ASensorWhoseSoftwareVersionIsNoNumberDoesNotHoldUpConnect()
        {
            // An empty reply counts as no answer; any other one is shown as it is.
            foreach (string version in new[] { "", "X1" })
            {
                // With an empty version the line is just "SV? ", a reply with nothing in it.
                var main = Harness.OpenMain("cable FTV00001 FT057", "SV? " + version);
                // Kept so the fallback below can delete the profile.
                string profile = Environment.GetEnvironmentVariable("FTD2XX_PROFILE");
                DateTime end = DateTime.Now.AddSeconds(30);
                bool hung = false;
                try
                {
                    // Should identification go on for good, the cable is pulled and the window hidden after 30 s, which ends it.
                    Harness.During(() => Harness.Connect(main), () => DateTime.Now > end, () => { hung = true; File.Delete(profile); main.Hide(); });
                    // The version is given as the message, so a failure names the case.
                    Assert.False(hung, version);
                    if (version == "")
                        Assert.Equal(Harness.Text("lgx_Sensor_is_not_responding"), main.lblStatusUnconnected.Text);
                    else
                        Assert.Equal(version, main.txtSensorSV.Text);
                }
                finally
                {
                    Harness.Dispose(main);
                }
            }
        }

        [Fact]
        public void PollingMovesTheReadingsAndDialsAndEverySixthReadingTheTemperatureBar()
        {
            // Readings around speed 12 and direction 200, temperature 10 and setpoint 30, which
            // the ranges below bracket.
            var main = Harness.OpenMain("cable FTR00001 FT057", "wind 12,200", "temp 10", "HT30");
            var bar = main.temperatureBar1;
            try
            {
                // The first step zeroes both bar temperatures once the first speed shows, so
                // TempSensor reaching 30 proves a later temperature update and not the one from
                // the connect.
                WhilePolling(main,
                    (() => main.textBoxWindSpeed.Text != "", () => { bar.TempSensor = 0; bar.TempAcoustic = 0; }),
                    (() => bar.TempSensor == 30 && main.dialWindSpeed.Angle > 0 && main.dialWindDirection.Angle > 0 && main.dials_full_screen.dialWindDirection.Angle > 0, () => { }));
                // The speed shows as 11.6 m/s, or 12 m/s when its tenths are 0.
                Assert.InRange(float.Parse(main.textBoxWindSpeed.Text.Split(' ')[0]), 10.5, 13.5);
                // The first three characters are the bearing, e.g. 200.
                Assert.InRange(int.Parse(main.textBoxWindDirection.Text.Substring(0, 3)), 190, 210);
                Assert.InRange(bar.TempAcoustic, 9.5, 10.5);
                // The setpoint comes from the HT30 line, and enabling it shows the bar took it up.
                Assert.True(bar.TemperatureSetPointEnabled && bar.TempSetpoint == 30);
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void ASensorThatStopsAnsweringEndsThePollingAndTheWindowStillCloses()
        {
            var main = Harness.OpenMain("cable FTR00002 FT057");
            try
            {
                // The sensor moves to 4800 baud: the cable stays, the answers stop.
                ConnectThen(main, () => { Sensor_USB.Command("BR3"); Sensor_USB.Command("RSU"); });
                // The failed reads end the polling and return the window to its unconnected tab.
                Assert.True(main.IsWUnconnectedTabShowing());
                Assert.Equal(Harness.Text("lgx_Sensor_stopped_responding"), main.lblStatus.Text);
                // The next connect finds the sensor at its new baud rate and runs as a first one; closing while it
                // polls disconnects.
                bool shown = false;
                // The state is captured before Close, while the window is still polling.
                ConnectThen(main, () => { shown = main.picDisconnect.Visible && main.tabWindSpeedAndDirection.Visible; main.Close(); });
                Assert.True(shown && main.IsWUnconnectedTabShowing());
                // The condition never holds, so this only waits one second for the disconnect
                // started by the first close before closing again.
                Harness.WaitFor(() => false, 1000);
                main.Close();
                // The second close really closes, and the window is disposed.
                Assert.True(Harness.WaitFor(() => main.IsDisposed));
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void ACutShortTyphoonReadingCountsAsAFailedOneAndEndsThePolling()
        {
            // The wind reply holds only a direction field.
            var main = Harness.OpenMain("cable FTR00003 FT057", "PT? FT752", "WV? $WIMWV,180.0*00");
            try
            {
                // Called without During: it returns once the bad first reading has ended the
                // polling, so the state can be checked straight after.
                main.BtnConnect_Click(main, EventArgs.Empty);
                Assert.True(main.IsWUnconnectedTabShowing());
                Assert.Equal(Harness.Text("lgx_Sensor_stopped_responding"), main.lblStatus.Text);
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void ScaleButtonsSetBothSpeedDials()
        {
            var main = Harness.OpenMain("cable FTB00001 FT057");
            try
            {
                var scales = new List<int>();
                Harness.Connect(main, () =>
                {
                    // Each button differs from the one before, so every click changes the scale.
                    // Both the main dial and the full-screen dial are read each time.
                    foreach (var b in new[] { main.rbScale25, main.rbScale75, main.rbScale50, main.rbScale10 })
                    {
                        b.PerformClick();
                        scales.Add(main.dialWindSpeed.Last_number);
                        scales.Add(main.dials_full_screen.dialWindSpeed.Last_number);
                    }
                }, () => main.textBoxWindSpeed.Text != "");
                Assert.Equal(new[] { 25, 25, 75, 75, 50, 50, 10, 10 }, scales);
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void FullScreenShowsTheDialsAndBarOnTheWindowsScreenFollowsTheReadingsAndAnyKeyOrClickHidesIt()
        {
            var main = Harness.OpenMain("cable FTF00001 FT057", "temp 10", "HT30");
            var full = main.dials_full_screen;
            Rectangle bounds = Rectangle.Empty;
            bool shown = false, points = false, afterKey = true, afterClick = true;
            try
            {
                // The first step opens full screen and zeroes its bar, so the next condition waits
                // for the polling to write fresh values there.
                WhilePolling(main,
                    (() => main.textBoxWindSpeed.Text != "", () => { main.btnShowFullscreen.PerformClick(); full.fullScreenTempBar.TempSensor = 0; }),
                    (() => full.fullScreenTempBar.TempSensor == 30 && full.dialWindSpeed.Angle > 0, () =>
                    {
                        bounds = full.Bounds;
                        shown = full.Visible && full.dialWindSpeed.Visible && full.dialWindDirection.Visible && full.fullScreenTempBar.Width > 0;
                        // The compass points follow the sensor's CF? setting, as on the main direction dial.
                        points = full.dialWindDirection.Show_Cardinal_Points == main.dialWindDirection.Show_Cardinal_Points;
                        // A key press on the full-screen form hides it.
                        Harness.Raise(full, "OnKeyDown", new KeyEventArgs(Keys.A));
                        afterKey = full.Visible;
                        // Shown again so that the click can be tested on its own.
                        main.btnShowFullscreen.PerformClick();
                        // A click message addressed to the main window is fed through the full
                        // screen's message filter, which hides the full screen.
                        var click = Message.Create(main.Handle, 0x0201, IntPtr.Zero, IntPtr.Zero);
                        full.PreFilterMessage(ref click);
                        afterClick = full.Visible;
                    }));
                // Full screen fills the working area of the screen the main window is on.
                Assert.Equal(Screen.FromControl(main).WorkingArea, bounds);
                Assert.True(shown);
                Assert.True(points);
                Assert.False(afterKey || afterClick);
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void DisconnectWhilePollingGivesAnAnalogueSensorItsCurrentLoopsBack()
        {
            var main = Harness.OpenMain("cable FTA00006 FT055", "SV? 6.40", "PT?P P22,LTD");
            try
            {
                Harness.Connect(main);
                bool disabled = false;
                // Selecting the wind tab starts polling for the analogue sensor; during it the
                // loop state is read, then disconnect is pressed.
                Harness.During(() => main.tabControl1.SelectedTab = main.tabWindSpeedAndDirection, () => Polling(main), () =>
                {
                    disabled = Analogue.loops_disabled;
                    Click(main, "picDisconnect_Click");
                });
                Assert.True(disabled);
                Assert.True(main.IsWUnconnectedTabShowing());
                // Disconnect clears the static sensor identification.
                Assert.Null(AcuVis2_main.SI);
                // The sensor's CC?O reply is read after the disconnect, to show the loops were
                // given back.
                Assert.Equal("0F", Sensor_USB.Query("CC?O"));
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void DisconnectOffersADigitalSensorItsContinuousUpdateBack()
        {
            var main = Harness.OpenMain("cable FTD00006 FT057", "CU? E,00001", "SN? 0800006");
            try
            {
                // The first box is answered OK and the second Yes, so the offer to re-enable
                // continuous update is accepted.
                var texts = Harness.AnswerMessageBoxes(() =>
                {
                    Harness.Connect(main);
                    Click(main, "picDisconnect_Click");
                }, DialogResult.OK, DialogResult.Yes);
                Assert.Equal(new[] { Harness.Text("lgx_Con1"), Harness.Text("lgx_Do_you_want_to_re_enable_conti") }, texts);
                // The last frame sent re-enables the update with the setting the profile's CU?
                // reply gave.
                Assert.Equal("$//,CUE00001*//\r\n", Sensor_USB.fullCommandSent);
                Assert.True(main.IsWUnconnectedTabShowing());
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void APulledCableWarnsForAnAnalogueSensorAndReconnectWorksOnceItIsBack()
        {
            var main = Harness.OpenMain("cable FTP00007 FT055", "SV? 6.40", "PT?P P22,LTD");
            string profile = Environment.GetEnvironmentVariable("FTD2XX_PROFILE");
            // Saved so the profile can be written back after its deletion pulls the cable.
            string[] lines = File.ReadAllLines(profile);
            try
            {
                Harness.Connect(main);
                File.Delete(profile);
                var removed = Message.Create(main.Handle, 0x0219, (IntPtr)0x8004, IntPtr.Zero);
                // WndProc is protected, so the device-removal notice is delivered by reflection.
                typeof(AcuVis2_main).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { removed });
                var warning = Application.OpenForms.OfType<DisconnectWarning>().Single();
                // The main window stays disabled while the warning is shown.
                Assert.False(main.Enabled);
                var reconnect = (Button)warning.Controls.Find("btnReconnect", true).Single();
                // The profile is still gone, so the first reconnect reports that the sensor is
                // still not detected.
                Assert.Equal(new[] { Harness.Text("lgx_Sensor_is_still_not_detected") }, Harness.AnswerMessageBoxes(reconnect.PerformClick, DialogResult.OK));
                File.WriteAllLines(profile, lines);
                reconnect.PerformClick();
                // Waits on the private flag until the reconnect has gone through.
                Assert.True(Harness.WaitFor(() => Harness.Field<bool>(main, "sensor_is_connected")));
                Assert.True(warning.IsDisposed && main.Enabled);
                // The analogue sensor returns to its own tab.
                Assert.Same(main.tabAnalogue, main.tabControl1.SelectedTab);
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void ClosingTheWindowUnconnectedConnectedAndWhilePolling()
        {
            // Each state gets a new window.
            foreach (string state in new[] { "unconnected", "connected", "polling" })
            {
                var main = Harness.OpenMain("cable FTW00008 FT057");
                try
                {
                    if (state == "connected")
                        Harness.Connect(main);
                    if (state == "polling")
                    {
                        // Closing while polling only ends the polling and disconnects; the window waits for the next close.
                        ConnectThen(main, main.Close);
                        // The first close only ends the polling, so the window stays visible on
                        // its unconnected tab.
                        Assert.True(main.Visible && main.IsWUnconnectedTabShowing());
                    }
                    Harness.WaitFor(() => false, 1000);
                    main.Close();
                    Assert.True(Harness.WaitFor(() => main.IsDisposed), state);
                }
                finally
                {
                    Harness.Dispose(main);
                }
            }
        }

        [Fact]
        public void WithTwoCablesTheChosenOneStaysChosenAfterPolling()
        {
            var main = Harness.OpenMain("cable FTT00001 FT057", "cable FTT00002 FT057");
            try
            {
                // The second cable is chosen before connecting.
                main.cbDeviceList.SelectedIndex = 1;
                Harness.Connect(main);
                // The chosen cable is still selected after connecting and polling.
                Assert.Equal("FTT00002", main.cbDeviceList.SelectedItem);
                // The Update buttons open the chosen cable.
                main.radioButtonHeaterOn.Checked = true;
                main.numericUpDownNewSetpoint.Value = 25;
                // With the heater on and a setpoint of 25, Update writes to the chosen cable, and
                // the bar then shows 25.
                main.buttonUpdateHeaterSetpoint.PerformClick();
                Assert.Equal(25, main.temperatureBar1.TempSetpoint);
            }
            finally
            {
                Harness.Dispose(main);
            }
        }
    }
}
