/*
 * Tests drive the unlock dialog and the Command tab of the main window through the Harness
 * helpers. The constructor copies the test command list over the program's saved list file, opens
 * the main window on a one-cable profile and connects. Dispose closes the window and removes that
 * file. Each test opens the tab with OpenCommandTab, picks rows with Select or types into
 * txtCommand, presses Execute, then reads list columns with Column. The assertions cover the rows
 * shown, the command history, the message boxes answered and whether Execute is enabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcuVis2.Commands;
using AcuVis2.MoreForms;
using Xunit;

namespace AcuVis2.Tests
{
    /// <summary>
    /// The unlock dialog and the Command tab behind it. Each test starts connected to a P24 sensor, with
    /// Data/commands.xml as the saved command list: of it the P24 sensor gets SV?, HT?L, UC?R, HTL and RSU.
    /// </summary>
    public class CommandTabTests : IDisposable
    {
        /// <summary>
        /// Used for the path of the saved list file, which the constructor fills and Dispose
        /// deletes, and in one test to load, edit and re-save that list.
        /// </summary>
        readonly FThostCommandList list = new FThostCommandList();
        readonly AcuVis2_main main;

        public CommandTabTests()
        {
            // Overwrite is true, so a file left behind by an earlier run is replaced and every
            // test starts from the same list.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "commands.xml"), list.PathToTempConfigXMLfile(), true);
            // A cable line with no sensor lines after it gives the P24 sensor, as with the same
            // cable type in the connection tests.
            main = Harness.OpenMain("cable FTS00044 FT057");
            // Connecting identifies the sensor before any test opens the tab, so the platform
            // filter has a sensor to go by.
            Harness.Connect(main);
        }

        public void Dispose()
        {
            // The window is closed first, then the copied list is removed so the next constructor
            // copies it afresh.
            Harness.Dispose(main);
            File.Delete(list.PathToTempConfigXMLfile());
        }

        // The tab as an unlock would show it; ShowTabPage selects it without loading it, so the user goes to
        // the Features tab and back. Returns the message boxes shown.
        List<string> OpenCommandTab()
        {
            main.ShowTabPage(main.tabCommand);
            main.tabControl1.SelectedTab = main.tabFeatures;
            // Message boxes raised while re-entering the tab are answered OK and their texts
            // returned, which is how the no-commands test sees its warning.
            return Harness.AnswerMessageBoxes(() => main.tabControl1.SelectedTab = main.tabCommand, DialogResult.OK);
        }

        static string[] Column(ListView view, int column)
        {
            // One text per row in display order, so asserts check order as well as content. In
            // lvCommands column 1 is the name; in the history, column 0 is the kind, 1 the frame
            // and 2 the description.
            return view.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
        }

        void Select(string command)
        {
            main.lvCommands.SelectedItems.Clear();
            // Clearing first leaves exactly one row selected. First throws when the name is not
            // listed, which fails the test.
            main.lvCommands.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == command).Selected = true;
        }

        [Fact]
        public void UnlockRefusesACodeAndAnEmptyBoxAndTheTabsStayHidden()
        {
            // The click shows the FeatureUnlock dialog; once it is open the block fills in codes
            // and presses OK, while the boxes it raises are answered OK.
            List<string> messages = Harness.AnswerMessageBoxes(() => Harness.During(main.btnUnlock.PerformClick, () => Application.OpenForms.OfType<FeatureUnlock>().Any(), () =>
            {
                FeatureUnlock unlock = Application.OpenForms.OfType<FeatureUnlock>().First();
                // A wrong code and then an empty box; each refusal gives one of the two messages
                // asserted below.
                foreach (string code in new[] { "1234-5678", "" })
                {
                    unlock.txtCode.Text = code;
                    unlock.btnOK.PerformClick();
                }
                // Closing the dialog lets the unlock click return.
                unlock.Close();
            }), DialogResult.OK);
            Assert.Equal(new[] { "The unlock code was not accepted.", "The unlock code was not accepted." }, messages);
            // All three must be false: neither tab page is added and the static permitAny is not
            // set by a refused code.
            Assert.False(main.tabControl1.TabPages.Contains(main.tabCommand) || main.tabControl1.TabPages.Contains(main.tabUCT) || AcuVis2_main.permitAny);
        }

        [Fact]
        public void TabListsThisSensorsCommandsAndTheSearchBoxFiltersThem()
        {
            OpenCommandTab();
            // The P24 rows in file order, with the V22-only DL? left out by the platform filter.
            Assert.Equal(new[] { "SV?", "HT?L", "UC?R", "HTL", "RSU" }, Column(main.lvCommands, 1));
            main.txtSearchCommands.Text = "HT";
            Assert.Equal(new[] { "HT?L", "HTL" }, Column(main.lvCommands, 1));
            // "version" appears in no name, so the filter also matches SV?'s description text.
            main.txtSearchCommands.Text = "version";
            Assert.Equal(new[] { "SV?" }, Column(main.lvCommands, 1));

            // Back on the tab: the whole list again, under the same four columns.
            OpenCommandTab();
            // Re-entering the tab clears the filter back to all five rows, and the column count
            // stays four rather than growing on reload.
            Assert.Equal(5, main.lvCommands.Items.Count);
            Assert.Equal(4, main.lvCommands.Columns.Count);
        }

        [Fact]
        public void SelectingACommandPutsItsFrameInTheCommandBox()
        {
            OpenCommandTab();
            Select("SV?");
            Assert.Equal("$//,SV?*//", main.txtCommand.Text);
            Assert.Equal("Shows the sensor's software version.", main.lblDescriptionToShow.Text);
            Assert.True(main.btnExecCmd.Enabled);
            // This leaves the box holding a command that has already been executed.
            main.btnExecCmd.PerformClick();
            Select("HTL");
            // A key typed after choosing the next command fills it in, and does not wipe it as it wipes an executed one.
            Harness.Raise(main.txtCommand, "OnKeyPress", new KeyPressEventArgs('2'));
            // The frame keeps HTL's parameter placeholders, so it is not a complete command and
            // Execute is disabled until they are filled.
            Assert.Equal("$//,HTL_____*//", main.txtCommand.Text);
            Assert.False(main.btnExecCmd.Enabled);
        }

        [Fact]
        public void ExecuteSendsTheCommandAndTheHistoryShowsTheReply()
        {
            OpenCommandTab();
            Select("SV?");
            main.btnExecCmd.PerformClick();
            // Typed with its parameters and sent with Enter, then read back.
            main.txtCommand.Text = "$//,HTL25,09*//";
            // Enter sends the box contents as Execute does.
            Harness.Raise(main.txtCommand, "OnKeyPress", new KeyPressEventArgs('\r'));
            main.txtCommand.Text = "$//,HT?L*//";
            main.btnExecCmd.PerformClick();
            // Each query gets a Response row after it and the set command gets none, so three
            // sends give five rows.
            Assert.Equal(new[] { "Query", "Response", "Command", "Query", "Response" }, Column(main.lvCommandHistory, 0));
            // Frames are logged with their CR LF endings, both as sent and as received.
            Assert.Equal(new[] { "$//,SV?*//\r\n", "$//,SV=7.60*//\r\n", "$//,HTL25,09*//\r\n", "$//,HT?L*//\r\n", "$//,HT=2.5,09*//\r\n" }, Column(main.lvCommandHistory, 1));
            // Sent rows take the list's description; responses have none.
            Assert.Equal(new[] { "Software version", "", "Set the heater current limit", "Heater current limit", "" }, Column(main.lvCommandHistory, 2));

            // A letter in a numeric parameter makes the frame invalid, so Execute is disabled.
            main.txtCommand.Text = "$//,HTL2X,09*//";
            Assert.False(main.btnExecCmd.Enabled);
        }

        [Fact]
        public void SaveWritesTheLoggedTrafficAndTypingIsCheckedAfterIt()
        {
            OpenCommandTab();
            Select("SV?");
            main.btnExecCmd.PerformClick();
            // With SAVE in the box, Execute saves the diagnostic log; SaveAs answers the file
            // dialog with the path.
            main.txtCommand.Text = "SAVE";
            // A GUID in the name keeps runs apart, and the file is deleted as soon as it has been
            // read.
            string path = Path.Combine(Path.GetTempPath(), "acuvis2-log-" + Guid.NewGuid().ToString("N") + ".txt");
            List<string> messages = Harness.AnswerMessageBoxes(() => Harness.SaveAs(main.btnExecCmd.PerformClick, path), DialogResult.OK);
            string[] log = File.ReadAllLines(path);
            File.Delete(path);
            Assert.Equal(new[] { "The diagnostic file has been saved." }, messages);
            // Logged lines carry tx: or rx: before the frame; ReadAllLines drops the CR LF.
            Assert.Contains("tx:$//,SV?*//", log);
            Assert.Contains("rx:$//,SV=7.60*//", log);

            // Checks that validation still runs after the save.
            main.txtCommand.Text = "$//,HTL2X,09*//";
            Assert.False(main.btnExecCmd.Enabled);
        }

        [Fact]
        public void ResetReconnectsAndIdentifiesTheSensorAgain()
        {
            OpenCommandTab();
            // BR3 (not in the list, let through by permitAny) gives the sensor a new baud rate at the reset.
            AcuVis2_main.permitAny = true;
            main.txtCommand.Text = "BR3";
            main.btnExecCmd.PerformClick();
            Select("RSU");
            main.btnExecCmd.PerformClick();
            // Row 0 is the BR3 command, which has no response, so RSU is row 1.
            Assert.Equal("$//,RSU*//\r\n", main.lvCommandHistory.Items[1].SubItems[1].Text);
            Assert.True(AcuVis2_main.SI.Is_sensor_responding);
            // The connection is now at 4800, so the program found the sensor again at its new
            // rate.
            Assert.Equal(4800u, Sensor_USB.BaudRate);
            Sensor_USB.BaudRate = 9600; // as the next start begins
        }

        [Fact]
        public void ResetIdentifiesASensorSwappedOnTheCableAfresh()
        {
            OpenCommandTab();
            // A pre-V5 LM sensor (2 A heater limit, no product version) in place of the P24, then a P24 again.
            foreach (var swap in new[] { Tuple.Create(new[] { "SV? 4.20", "CC?O 0E", "ID? 01WI" }, "|True"), Tuple.Create(new string[0], "P24|False") })
            {
                // Only the sensor lines change; the same cable line stays, so the reset meets a
                // different sensor on the same cable.
                Harness.Profile(new[] { "cable FTS00044 FT057" }.Concat(swap.Item1).ToArray());
                Select("RSU");
                main.btnExecCmd.PerformClick();
                // Both values must be read afresh at each reset: an empty product version with the
                // 2 A limit for the pre-V5 sensor, then P24 without the limit.
                Assert.Equal(swap.Item2, AcuVis2_main.SI.FT_product_version + "|" + AcuVis2_main.SI.Limit_current_to_2A);
            }
        }

        [Fact]
        public void ASensorWithNoCommandsInTheListIsToldSo()
        {
            // The list's platforms are V22 then P24, so clearing Flag[1] on every command takes
            // them all away from P24 before saving over the file.
            list.DeserializeFromEmbeddedXML();
            foreach (FThostCommand c in list.GetFullCommandList())
                c.Flag[1] = false;
            list.SerializeToFile();
            // The tab reads the saved list when it opens, so the change shows as this box and an
            // empty list.
            Assert.Equal(new[] { "There are no commands available for this sensor." }, OpenCommandTab());
            Assert.Empty(main.lvCommands.Items);
        }

        [Fact]
        public void ExecuteWithNothingSelectedSendsAnEmptyFrame()
        {
            OpenCommandTab();
            // With nothing selected the bare frame is sent as it is, and Execute stays enabled.
            main.btnExecCmd.PerformClick();
            Assert.Equal(new[] { "Command" }, Column(main.lvCommandHistory, 0));
            Assert.Equal(new[] { "$//,*//\r\n" }, Column(main.lvCommandHistory, 1));
            Assert.True(main.btnExecCmd.Enabled);
        }

        [Fact]
        public void TheDeveloperListTakesNoCommentSaveOrGetBeforeACommandIsSelected()
        {
            // The handler is private, so it is invoked by reflection with the window as sender; it
            // returns with the form still open.
            main.GetType().GetMethod("btnDbgCommandList_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(main, new object[] { main, EventArgs.Empty });
            var form = Application.OpenForms.OfType<frmSensorCommand>().Single();
            try
            {
                Harness.Field<TextBox>(form, "txtComment").Text = "a note";
                Harness.Field<Button>(form, "btnSaveDescriptionToShow").PerformClick();
                Harness.Field<Button>(form, "btnGet").PerformClick();
                // Neither the comment save nor Get picks a command while none is selected.
                Assert.Null(form.selectedCommand);
            }
            finally
            {
                // Disposed in finally so that no other test finds this form among
                // Application.OpenForms.
                form.Dispose();
            }
        }
    }
}
