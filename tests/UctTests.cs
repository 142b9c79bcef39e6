/*
 * Drives the User Calibration Table tab of the main window against a sensor simulated from profile
 * lines. Unlock or Open connect and show the tab, Type edits grid cells, and mouse events and
 * button clicks act on the graph, the percentage knobs and Save/Load. Each test reads the outcome
 * back from the grid (Grid), the graph's array (Graph), row colours and labels. Grid and Graph
 * both yield rows as [first column, second column] pairs, so Rows can build expected values for
 * either. xUnit makes a fresh instance per test, so serial, culture and main belong to one test,
 * and Dispose undoes what that test changed.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AcuVis2.Tests
{
    /// <summary>
    /// The User Calibration Table tab, behind the unlock: each test shows it with the form's own ShowTabPage, as an
    /// unlock does. The sensor (P24, scale 75) starts with the table its profile writes: rows 5 -> 5.25, 10 -> 10.5
    /// and 20 -> 21 (a 5% table), the text "Mast 3", enabled.
    /// </summary>
    public class UctTests : IDisposable
    {
        /// <summary>
        /// Sensor profile lines that Unlock passes after the cable and serial lines; tests that
        /// need another table build their own list or add to this one.
        /// </summary>
        static readonly string[] Table = { "UCW05.25,05.00", "UCW10.50,10.00", "UCW21.00,20.00", "UCTMast 3", "UCS", "UCE" };

        // Its own serial number gives each test's sensor a settings history of its own (a file named after it).
        readonly string serial = "U" + Guid.NewGuid().ToString("N").Substring(0, 7);
        /// <summary>
        /// Captured when xUnit constructs the instance for a test, so Dispose can restore the
        /// culture that the decimal-comma test replaces with de-DE.
        /// </summary>
        readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// Set by Unlock and null if a test fails before connecting, which is why Dispose checks
        /// it; a test that disposes it and calls Open again leaves the second window to Dispose.
        /// </summary>
        AcuVis2_main main;

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culture;
            // The forms are copied to a list first because disposing a form takes it out of
            // Application.OpenForms during the loop; a history window opened by the revert test is
            // closed here.
            foreach (Form f in Application.OpenForms.OfType<WarningsForm>().ToList())
                f.Dispose();
            if (main != null)
                Harness.Dispose(main);
            // Removes the settings history this test's sensor wrote, found in the documents folder
            // under this test's serial.
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "GarneTo_SensorSavedInformation", serial + ".xml"));
        }

        // Connects to the sensor (these profile lines after the cable's) and unlocks the UCT tab from the Settings
        // tab, where polling ended. ShowTabPage selects the tab it shows without the tab change, so nothing is read.
        void Unlock(params string[] sensor)
        {
            // The reply to the serial query makes the simulated sensor report this test's own
            // serial; the caller's lines follow, so an empty call gives a sensor with no table
            // rows.
            main = Harness.OpenMain(new[] { "cable FTU00012 FT057", "SN? " + serial }.Concat(sensor).ToArray());
            Harness.Connect(main);
            main.ShowTabPage(main.tabUCT);
        }

        // Unlocks the tab, and the user goes to Settings and back to it.
        void Open(params string[] sensor)
        {
            Unlock(sensor);
            main.tabControl1.SelectedTab = main.tabFeatures;
            // Only this assignment is a tab change onto the UCT tab, and the form loads the table
            // on that change, which Unlock alone never triggers.
            main.tabControl1.SelectedTab = main.tabUCT;
        }

        // Types into a cell and leaves it.
        void Type(int row, int column, string text)
        {
            main.dgvUCT.CurrentCell = main.dgvUCT[column, row];
            // BeginEdit(true) selects the cell's text, so setting the editing control's text
            // replaces it; EndEdit then commits it and lets the grid's checks run as after a real
            // edit.
            main.dgvUCT.BeginEdit(true);
            main.dgvUCT.EditingControl.Text = text;
            main.dgvUCT.EndEdit();
        }

        float[][] Graph()
        {
            float[,] a = main.ucTgraphic1.UCTarray;
            // UCTarray has one row per node and two columns; copying it into [x, y] pairs lets it
            // be compared with Grid and Rows element by element, e.g. three nodes give three
            // two-element arrays.
            return Enumerable.Range(0, a.GetLength(0)).Select(i => new[] { a[i, 0], a[i, 1] }).ToArray();
        }

        float[][] Grid()
        {
            // The grid's empty new-row placeholder is skipped; a blank cell reads as NaN through
            // Num, so a freshly inserted row shows as a NaN pair.
            return main.dgvUCT.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => new[] { Num(r.Cells[0].Value), Num(r.Cells[1].Value) }).ToArray();
        }

        Color[] Colours()
        {
            return main.dgvUCT.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.DefaultCellStyle.BackColor).ToArray();
        }

        static float Num(object v)
        {
            // Commas become points and parsing uses the invariant culture, so a cell showing 11,25
            // under de-DE still reads as 11.25; null gives NaN.
            return v == null ? float.NaN : float.Parse(v.ToString().Replace(",", "."), CultureInfo.InvariantCulture);
        }

        static float[][] Rows(params float[] v)
        {
            // Pairs a flat list in order: Rows(5, 5.25f, 10, 10.5f) gives [5, 5.25] and [10,
            // 10.5]; integer division drops an unpaired last value.
            return Enumerable.Range(0, v.Length / 2).Select(i => new[] { v[2 * i], v[2 * i + 1] }).ToArray();
        }

        // A mouse or key event on a control, as the window system hands it over.
        static void Mouse(Control c, string handler, int x, int y)
        {
            // Left button, one click, no wheel delta; x and y are relative to the control, so (0,
            // Height) is its bottom-left corner and (Width, 0) its top-right.
            Harness.Raise(c, handler, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        // Presses Save and answers its message boxes; returns their texts.
        string[] Save(params DialogResult[] answers)
        {
            // Answers go to the boxes in the order the boxes appear, so Save(No, OK)[1] is the
            // text of the second box.
            return Harness.AnswerMessageBoxes(() => main.btnSaveUCTtoSensor.PerformClick(), answers).ToArray();
        }

        [Fact]
        public void OpeningTheTabLoadsTheSensorsTable()
        {
            Unlock(Table);
            // Wind readings polls; choosing the tab ends polling, which then loads the table.
            Harness.During(() => main.tabControl1.SelectedTab = main.tabWindSpeedAndDirection, () => Harness.Field<bool>(main, "wind_polling_loop_active"),
                () => main.tabControl1.SelectedTab = main.tabUCT);
            Assert.Equal(Rows(5, 5.25f, 10, 10.5f, 20, 21), Grid());
            Assert.Equal(Grid(), Graph());
            // After the load only the current cell is selected, not a whole row or the table.
            Assert.Equal(new[] { main.dgvUCT.CurrentCell }, main.dgvUCT.SelectedCells.Cast<DataGridViewCell>());
            Assert.Equal("UCT table loaded", main.lblUCTheading.Text);
            Assert.Equal("Mast 3", main.txtUCTtext.Text);
            Assert.Equal("Enabled", main.txtUCTenabledStatus.Text);
            Assert.True(main.rbUCTe.Checked);
            // Every row has the same ratio, 5.25/5 = 10.5/10 = 21/20 = 1.05, so the box shows 5%.
            Assert.Equal("5%", main.txtPercent.Text);
            Harness.Dispose(main);

            // A new window on a sensor given no lines beyond the serial finds no table, and the
            // tab shows its empty state.
            Open();
            Assert.Equal("There are no UCT table rows in this sensor.", main.lblUCTheading.Text);
            Assert.Empty(Grid());
            Assert.Empty(Graph());
        }

        [Fact]
        public void EditedCellsAreCheckedSortedDeletedAndInserted()
        {
            Open(Table);
            Type(1, 0, "I");
            Assert.Equal(Rows(5, 5.25f, float.NaN, float.NaN, 10, 10.5f, 20, 21), Grid());
            // Filling only the first cell leaves the row half-filled.
            Type(1, 0, "30");
            Harness.WaitFor(() => false, 300);   // the grid moves to the other cell of a half-filled row after 200 ms
            Assert.Equal(main.dgvUCT[1, 1], main.dgvUCT.CurrentCell);
            Type(1, 1, "30.5");
            // The completed row (30, 30.5) has moved below the row for 20, so rows are kept sorted
            // by their first column.
            Assert.Equal(Rows(5, 5.25f, 10, 10.5f, 20, 21, 30, 30.5f), Grid());
            Assert.Equal(Grid(), Graph());
            Assert.True(main.btnSaveUCTtoSensor.Enabled);

            // Modified speeds out of order, and a step under 0.5 m/s.
            Type(1, 1, "21.2");
            // With row 1 at 21.2 and row 2 at 21, row 2 drops below the row above and the two
            // differ by only 0.2, so both rows carry an error.
            Assert.Equal("Speeds must be in ascending order.", main.dgvUCT[1, 2].ErrorText);
            Assert.Equal("Must be at least 0.5 m/s different from the row above.", main.dgvUCT[1, 1].ErrorText);
            Assert.False(main.btnSaveUCTtoSensor.Enabled);
            // A third decimal.
            Type(1, 1, "10.555");
            // Three decimals mark only the edited row pink and keep Save off.
            Assert.Equal(new[] { SystemColors.Window, Color.Pink, SystemColors.Window, SystemColors.Window }, Colours());
            Assert.False(main.btnSaveUCTtoSensor.Enabled);
            Type(1, 1, "10.55");
            Assert.All(Colours(), c => Assert.Equal(SystemColors.Window, c));
            // At 10.55 row 1 is again below row 2's 21, so the ordering error on row 2 clears too.
            Assert.Equal("", main.dgvUCT[1, 2].ErrorText);
            Assert.True(main.btnSaveUCTtoSensor.Enabled);

            // D typed in the first column deletes that row, here the one for 20.
            Type(2, 0, "D");
            Assert.Equal(Rows(5, 5.25f, 10, 10.55f, 30, 30.5f), Grid());
            Assert.Equal(Grid(), Graph());
            // A non-number brings up a message box, and the cell keeps its old 5.25.
            Assert.Equal(new[] { "Enter a number." }, Harness.AnswerMessageBoxes(() => Type(0, 1, "abc"), DialogResult.OK));
            Assert.Equal(5.25f, Num(main.dgvUCT[1, 0].Value));
        }

        [Fact]
        public void TheGraphSelectsTheRowOfTheNodeNearTheMouse()
        {
            Open(Table);
            UCTgraphic graph = main.ucTgraphic1;
            // The first click shows the hint and leaves the selection free to follow the mouse.
            Mouse(graph, "OnMouseDown", 10, 10);
            Assert.Equal("Move the mouse over the graph to select a node. Click the graph to hold it.", main.lblUctInfo.Text);
            // The bottom-left corner is nearest the lowest node, row 0; the top-right is nearest
            // the highest, row 2.
            Mouse(graph, "OnMouseMove", 0, graph.Height);
            Assert.True(main.dgvUCT.Rows[0].Selected);
            Mouse(graph, "OnMouseMove", graph.Width, 0);
            Assert.Equal(new[] { 2 }, main.dgvUCT.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));

            // A click holds the node; another releases it.
            Mouse(graph, "OnMouseDown", 10, 10);
            Assert.Equal("Node selected. Click the graph to select another.", main.lblUctInfo.Text);
            Mouse(graph, "OnMouseMove", 0, graph.Height);
            // With the node held, moving to the bottom-left leaves row 2 selected.
            Assert.Equal(new[] { 2 }, main.dgvUCT.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
            Mouse(graph, "OnMouseDown", 10, 10);
            Mouse(graph, "OnMouseMove", 0, graph.Height);
            // The third click releases the node, so the same move selects row 0 again.
            Assert.Equal(new[] { 0 }, main.dgvUCT.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
        }

        [Fact]
        public void LastAndHalfFilledRowsAreCheckedBeforeSaveIsEnabled()
        {
            Open(Table);
            // A last row over the scale, then corrected.
            Type(2, 1, "80");
            Assert.Equal(new[] { SystemColors.Window, SystemColors.Window, Color.Pink }, Colours());
            Type(2, 1, "21");
            Assert.Equal(new[] { SystemColors.Window, SystemColors.Window, SystemColors.Window }, Colours());

            // A half-filled last row while another row is edited.
            Type(3, 0, "30");
            Type(0, 1, "5.5");
            // Editing another row marks the half-filled last row pink, while row 0's first cell
            // keeps its 5.
            Assert.Equal(new[] { SystemColors.Window, SystemColors.Window, SystemColors.Window, Color.Pink }, Colours());
            Assert.Equal(5, Num(main.dgvUCT[0, 0].Value));
            Assert.False(main.btnSaveUCTtoSensor.Enabled);
            Type(3, 1, "30.5");
            Assert.True(main.btnSaveUCTtoSensor.Enabled);

            // A half-filled row does not enable Save for a table with errors.
            Type(1, 1, "25");
            Assert.False(main.btnSaveUCTtoSensor.Enabled);
            // An inserted row given only 7 stays half-filled; once the grid moves to its other
            // cell, Save stays off because the error on the row with 25 remains.
            Type(1, 0, "I");
            Type(1, 0, "7");
            Harness.WaitFor(() => false, 300);   // the grid moves to the other cell of a half-filled row after 200 ms
            Assert.False(main.btnSaveUCTtoSensor.Enabled);
        }

        [Fact]
        public void ADeletedLastRowIsLeftOutOfTheSavedTable()
        {
            Open(Table);
            main.dgvUCT.CurrentCell = main.dgvUCT[1, 2];
            // The Delete key on a cell of row 2 removes the whole row, the one for 20.
            Harness.Raise(main.dgvUCT, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Assert.Equal(Rows(5, 5.25f, 10, 10.5f), Grid());
            Assert.Equal(Grid(), Graph());
            Save(DialogResult.Yes);
            // Reloading from the sensor shows what Save wrote: two rows, without the deleted one.
            main.btnLoadUCTfromSensor.PerformClick();
            Assert.Equal(Rows(5, 5.25f, 10, 10.5f), Grid());
        }

        [Fact]
        public void APercentageMakesTheTableAndTheKnobsStepIt()
        {
            // The ratios differ, 5.2/5 = 1.04 and 10.1/10 = 1.01, so no single percentage
            // describes this table.
            Open("UCW05.20,05.00", "UCW10.10,10.00", "UCTMast 3", "UCS");
            Assert.Equal("N/A", main.txtPercent.Text);

            // From N/A a knob asks first, then makes the table of 1%.
            Assert.Equal(new[] { "This will replace the displayed table with one made from the percentage. Continue?" },
                Harness.AnswerMessageBoxes(() => Mouse(main.pbPercentPlus, "OnMouseDown", 1, 1), DialogResult.OK));
            Assert.Equal("1%", main.txtPercent.Text);
            // Each row above 5 must be 1% up, within 0.003 of a ratio of 1.01.
            Assert.All(Graph().Where(r => r[0] > 5), r => Assert.InRange(r[1] / r[0], 1.007, 1.013));

            // Typed over the whole box, one key at a time.
            main.txtPercent.SelectAll();
            main.txtPercent.SelectedText = "1";
            main.txtPercent.SelectedText = "2";
            Assert.Equal("12%", main.txtPercent.Text);
            Assert.All(Graph().Where(r => r[0] > 5), r => Assert.InRange(r[1] / r[0], 1.117, 1.123));

            // The minus knob steps down by one percent.
            Mouse(main.pbPercentMinus, "OnMouseDown", 1, 1);
            Assert.Equal("11%", main.txtPercent.Text);
            float[][] table = Graph();
            Assert.All(table.Where(r => r[0] > 5), r => Assert.InRange(r[1] / r[0], 1.107, 1.113));
            // The remade table is in the grid as well as the graph.
            Assert.Equal(table, Grid());
            Assert.Equal("UCT modification (percentage)", main.lblUCTheading.Text);
        }

        [Fact]
        public void SaveWritesTheTableToTheSensor()
        {
            Open(Table.Concat(new[] { "UCD" }).ToArray());
            Type(1, 1, "11");
            main.txtUCTtext.Text = "Mast 4";
            // The question counts the 3 rows that the sensor held.
            Assert.Equal(new[] { "The existing calibration table contains 3 rows, which will be replaced. Continue?" }, Save(DialogResult.Yes));
            Assert.Equal("UCT saved to the sensor successfully.", main.lblStatus.Text);

            // The text box is cleared first, so Mast 4 after the reload must come from the sensor.
            main.txtUCTtext.Text = "";
            main.btnLoadUCTfromSensor.PerformClick();
            // Only the edited row changed: 10.5 became 11.
            Assert.Equal(Rows(5, 5.25f, 10, 11, 20, 21), Grid());
            Assert.Equal("Mast 4", main.txtUCTtext.Text);
            Assert.Equal("Enabled", main.txtUCTenabledStatus.Text);
        }

        [Fact]
        public void SaveRefusesAnEmptyTextOneWithDollarOrStarAndNoAtTheQuestion()
        {
            Open(Table);
            Type(1, 1, "11");
            // A single space counts as no text.
            main.txtUCTtext.Text = " ";
            Assert.Equal(new[] { "Please enter a text string of 1 to 32 characters." }, Save(DialogResult.OK));
            main.txtUCTtext.Text = "a$b*";
            // The message lists each refused character after a blank line, here $ and *.
            Assert.Equal(new[] { "One or more characters (as displayed below) cannot be used in the UCT text string.\n\n$*" }, Save(DialogResult.OK));
            main.txtUCTtext.Text = "Mast 4";
            // No to the replace question ends the save, and the second box reports the cancel.
            Assert.Equal("There was a problem reprogramming the UCT:\nCancelled by the user.", Save(DialogResult.No, DialogResult.OK)[1]);

            main.btnLoadUCTfromSensor.PerformClick();
            // The sensor still holds the original table and text.
            Assert.Equal(Rows(5, 5.25f, 10, 10.5f, 20, 21), Grid());
            Assert.Equal("Mast 3", main.txtUCTtext.Text);
        }

        [Fact]
        public void SaveStopsWithAMessageWhenTheSensorStopsAnsweringOnceTheClearIsConfirmed()
        {
            Open(Table);
            Type(1, 1, "11");
            // The callback swaps the sensor profile for one whose sensor line is silent; after Yes
            // to the clear question the save finds no answer, and the second box reports it.
            var texts = Harness.AnswerMessageBoxes(() => main.btnSaveUCTtoSensor.PerformClick(), t => Harness.Profile("cable FTU00012 FT057", "silent"), DialogResult.Yes, DialogResult.OK);
            Assert.Equal("There was a problem reprogramming the UCT:\n" + Harness.Text("ucte_sensor_did_not_respond"), texts[1]);
            // The expected texts come from Harness.Text by key rather than being written out here.
            Assert.Equal(Harness.Text("lgx_Problem_setting_sensor_UCT"), main.lblStatus.Text);
        }

        [Fact]
        public void UpdateEnablesOrDisablesTheTable()
        {
            Open(Table);
            main.rbUCTd.Checked = true;
            main.btnEDupdate.PerformClick();
            Assert.Equal("Disabled", main.txtUCTenabledStatus.Text);
            Assert.Equal("Update successful", main.lblStatus.Text);
            // The radio is set back and the status cleared by hand, so after the load both must
            // come from the sensor, which reports the table disabled.
            main.rbUCTe.Checked = true;
            main.txtUCTenabledStatus.Text = "";
            main.btnLoadUCTfromSensor.PerformClick();
            Assert.True(main.rbUCTd.Checked);

            main.rbUCTe.Checked = true;
            main.btnEDupdate.PerformClick();
            Assert.Equal("Enabled", main.txtUCTenabledStatus.Text);
        }

        [Fact]
        public void OnADecimalCommaMachineTheHistoryRevertsASavedTable()
        {
            // Under de-DE the decimal separator is a comma, so typed values use commas and Num
            // converts them back.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            Open(Table);
            // A third decimal is refused here too.
            Type(1, 1, "11,125");
            Assert.False(main.btnSaveUCTtoSensor.Enabled);
            Type(1, 1, "11,25");
            main.txtUCTtext.Text = "Mast 4";
            Save(DialogResult.Yes);
            // A saved change shows the warnings button, which opens the settings history.
            Assert.True(main.btnViewWarnings.Visible);

            main.btnViewWarnings.PerformClick();
            WarningsForm history = Application.OpenForms.OfType<WarningsForm>().Single();
            ListView list = Harness.Field<ListView>(history, "lisW");
            // The history entry for this save is picked by the new text it records.
            list.Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text.Contains("$Mast 4")).Selected = true;
            // Yes confirms the revert and OK closes the report, whose text is the last one
            // returned.
            string[] texts = Harness.AnswerMessageBoxes(() => Harness.Field<Button>(history, "btnRevert").PerformClick(), DialogResult.Yes, DialogResult.OK).ToArray();
            Assert.Equal("All settings changed with this revert have been restored to their original values.", texts.Last());
            Harness.Field<Button>(history, "btnOK").PerformClick();

            // Closing the history reloads the tab it returns to.
            Assert.Equal(Rows(5, 5.25f, 10, 10.5f, 20, 21), Grid());
            Assert.Equal("Mast 3", main.txtUCTtext.Text);
        }
    }
}
