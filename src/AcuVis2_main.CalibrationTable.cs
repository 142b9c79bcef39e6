/*
 * Reads the sensor's UCT over Sensor_USB into the dgvUCT grid and into a float[,] held by
 * ucTgraphic1, lets the user edit, sort and check rows in the grid or build them from a
 * percentage, and writes the table back with verification. ucTgraphic1.UCTarray is the shared
 * working copy: loading, cell edits and the percentage builder replace it, the graphic draws it
 * and ReprogramUCT writes from it. Column 0 holds the existing sensor speed and column 1 the
 * modified speed, matching the grid. Sensor work connects, disables analogue current loops, and
 * afterwards re-enables them and disconnects. blockProcessPercent and nodeSelect are flags shared
 * between event handlers.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace AcuVis2
{
    public partial class AcuVis2_main : Form
    {
        /// <summary>
        /// Runs the sensor read only while UCTloaded is false; LoadUCTfromSensor sets it only when
        /// the sensor reports at least one row, so an empty table is read again each time the tab
        /// is shown.
        /// </summary>
        private void InitialiseTabUCT()
        {
            // Called from tab change, to carry out things that are needed when
            // the User Calibration Table tab is made visible.
            if (!UCTloaded)
            {
                btnRandom.Visible = false;
                // scale is the upper speed limit later used by AllowedNumber, SetUCTbyPercent and
                // CreateRandomUTCtable.
                scale = ucTgraphic1.UCTScale;
                LoadUCTfromSensor();
            }
        }


        /// <summary>
        /// Any exception inside the loop leads to a Retry/Cancel box; Retry starts the whole read
        /// again from a cleared grid, Cancel switches to tabFeatures, and both then fall through to
        /// the shared cleanup that re-enables the button.
        /// </summary>
        public void LoadUCTfromSensor()
        {
            lblUCTheading.Text = Local_Resource.GetString("lgx_Please_wait____");
            Sensor_USB.Connect();
            if (SI.Is_analogue)
            {
                Analogue.Disable_current_loops_and_continuous_update_on_connect();
            }
            // Disabled for the duration so the DoEvents calls below cannot start a second load
            // from the button.
            btnLoadUCTfromSensor.Enabled = false;

            // This bit of code reads the UCT table from sensor and puts it
            // in the grid. It parses the table text into two floats that can be
            // added to the grid (as floats) and the same floats can be copied
            // to a float[,] array that is used to show a UCT graphic at the bottom
            // of the window.
            // A retry loop is implemented, in the case of a failed attempt to read
            // in the UCT data (which would also likely fail when the table text
            // is set and tested. This just adds a bit of resilience if things don't work
            // the first time.

            Sensor_USB.Connect();
            StartProgressBar();

            while (true)
            {
                try
                {
                    // The reply's first two characters are the row count; if the reply was too
                    // short CheckIfUCTEnabled returns "", Substring throws, and the catch block
                    // offers a retry.
                    string S = CheckIfUCTEnabled();

                    lblUCTheading.Text = Local_Resource.GetString("lgx_Please_wait____");

                    // For example a reply starting "05" gives 5 rows.
                    int rows = int.Parse(S.Substring(0, 2));
                    float[,] array = new float[rows, 2];

                    dgvUCT.Rows.Clear();
                    dgvUCT.Columns[0].HeaderText = Local_Resource.GetString("lgx_Existing_Speed_Output__m_s_");
                    dgvUCT.Columns[1].HeaderText = Local_Resource.GetString("lgx_Modified_Speed_Output__m_s_");
                    dgvUCT.Refresh();
                    txtUCTtext.Text = "";

                    lblStatus.Text = Local_Resource.GetString("lgx_Loading_UCT_table_from_sensor");

                    for (int i = 0; i < rows; i++)
                    {
                        // Row numbers are sent as two digits, so row 3 is queried as "UC?R03" and
                        // row 12 as "UC?R12".
                        string j = (i + 1).ToString();
                        if (j.Length == 1) j = "0" + j;
                        string Response = Sensor_USB.Query("UC?R" + j);
                        // A reply under 14 characters cannot hold both five-character fields at
                        // positions 3–7 and 9–13; after one re-query a still-short reply makes
                        // Substring throw into the retry dialog.
                        if (Response.Length < 14)
                        {
                            Response = Sensor_USB.Query("UC?R" + j); //retry if response packet was short
                        }
                        float c1 = float.Parse(Response.Substring(3, 5), numberStyle, invariantCulture);
                        float c2 = float.Parse(Response.Substring(9, 5), numberStyle, invariantCulture);
                        // The two reply fields go to the array in swapped order: the second field
                        // (c2) becomes column 0 and the first (c1) column 1.
                        array[i, 0] = c2;
                        array[i, 1] = c1;

                        // Rows not yet read take this row's c2 and a zero, so the graphic redrawn
                        // after each row shows placeholders for the rest; each is overwritten when
                        // its own row is read.
                        for (int i2 = i + 1; i2 < rows; i2++)
                        {
                            array[i2, 0] = c2; //if the table is shortened, blank the rows that are no longer needed.
                            array[i2, 1] = 0;
                        }

                        // The row takes the grid's cell layout from its columns (under Mono a clone of row 0
                        // shares row 0's style and keeps its cells' selection, shown as blank cells).
                        DataGridViewRow r = new DataGridViewRow();
                        r.CreateCells(dgvUCT);
                        r.Cells[0].Value = c2; //Original Sensor Speed
                        r.Cells[1].Value = c1; //User Calibrated Speed
                        dgvUCT.Rows.Add(r);
                        dgvUCT.Refresh();
                        SetTableWidthOnIfScrollBarVisible();

                        //the graphic is built from the "array" float array, which is updated with each displayed line from
                        //the response text, to give the side-by side drawn line graph.
                        ucTgraphic1.UCTarray = array;
                        // Lets the grid and graphic repaint while the sensor is still being
                        // queried row by row.
                        Application.DoEvents();
                    }
                    string Response3 = Sensor_USB.Query("UC?T");
                    Response3 = CleanString(Response3);
                    // After CleanString any control or non-ASCII byte shows as '?', so any '?'
                    // empties the whole text.
                    if (Response3.Contains("?")) Response3 = ""; //never arrives
                    txtUCTtext.Text = Response3.Trim();

                    // WasThisUCTcomputedFromApercentage reads the last row, so it is only called
                    // when there is at least one row.
                    if (rows > 0)
                    {
                        UCTloaded = true;
                        lblUCTheading.Text = Local_Resource.GetString("lgx_UCT_table_loaded");
                        double pct;
                        if (WasThisUCTcomputedFromApercentage(array, out pct))
                        {
                            // Raised so that setting txtPercent.Text does not run ProcessPercent
                            // through TextChanged, which would rebuild the table just read.
                            blockProcessPercent = true;
                            // pct is a fraction, so it is multiplied by 100 for display with a "%"
                            // suffix.
                            txtPercent.Text = ((pct * 100).ToString()) + "%";
                            blockProcessPercent = false;
                        }
                        else
                        {
                            blockProcessPercent = true;
                            txtPercent.Text = Local_Resource.GetString("lgx_N_A");
                            blockProcessPercent = false;
                        }
                    }
                    else
                    {
                        lblUCTheading.Text = Local_Resource.GetString("lgx_No_UCT_table_rows_in_this_sens");
                        // An empty array gives the graphic nothing to draw and gives later edits a
                        // zero-length table.
                        ucTgraphic1.UCTarray = new float[0, 0];
                    }
                    SetLblStatus("");
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                    string cs = Local_Resource.GetString("lgx_Please_press_retry_to_try_agai");
                    DialogResult dialogResult = MessageBox.Show(Local_Resource.GetString("lgx_There_was_an_error_while_attem") + "\n\n" + cs, Local_Resource.GetString("lgx_Problem"), MessageBoxButtons.RetryCancel);
                    if (dialogResult == DialogResult.Retry)
                    {
                        continue;
                    }
                    else if (dialogResult == DialogResult.Cancel)
                    {
                        tabControl1.SelectedTab = tabFeatures;
                    }
                }
                // Reached after success or Cancel; Retry's continue skips it.
                break;
            }

            // Runs on success and on Cancel, ending the progress bar, restoring the current loops
            // and freeing the link.
            StopProgressBar();
            Analogue.Enable_current_loops_as_we_disconnect();
            Sensor_USB.Disconnect();
            btnLoadUCTfromSensor.Enabled = true;
        }

        /// <summary>
        /// Control bytes other than CR and LF become '?', so "AB\tC" gives "AB?C"; characters
        /// outside ASCII already come out of Encoding.ASCII as '?'.
        /// </summary>
        private string CleanString(string s)
        {
            Byte[] b = Encoding.ASCII.GetBytes(s);
            for (int i = 0; i < b.Length; i++)
            {
                if (b[i] > 127 || (b[i] < 32 && b[i] != 13 && b[i] != 10))
                {
                    b[i] = 63; //question mark
                }
            }
            return new string(Encoding.ASCII.GetChars(b));
        }

        /// <summary>
        /// Numeric input rebuilds a 70x3 work array from every grid row, flags and colours bad
        /// rows, and only when none are bad sorts by column 0, marks spacing and order errors, and
        /// hands the trimmed array to the graphic. Text input handles "D" (delete row), "I" (insert
        /// blank row) or otherwise restores the stored value. Save stays enabled only if no row is
        /// flagged and no error text is set.
        /// </summary>
        private void dgvUCT_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            //Here is all the hard work of validation of entered cell values and allowing the table to be sorted
            //into speed order, when the user leaves a speed value entry field.
            int d = -1;
            if (ucTgraphic1.UCTarray != null)
            {
                // d is the graphic's row count before this edit, or -1 when it has no array.
                d = ucTgraphic1.UCTarray.GetLength(0);
            }

            object o = dgvUCT[e.ColumnIndex, e.RowIndex].Value;
            if (o == null) return;
            string cellbox = o.ToString().ToUpper().Trim(); //cellbox here means the text in the table cell that is exited
            // Accepts a decimal comma, so "1,5" is parsed as 1.5.
            cellbox = cellbox.Replace(",", ".");

            if (float.TryParse(cellbox, numberStyle, invariantCulture, out _)) //the cellbox text has converted into a number OK
            {
                lblUCTheading.Text = Local_Resource.GetString("lgx_UCT_Modifications");
                // With the partner cell still empty the row is left unchecked; a one-shot timer
                // moves the cursor into the partner cell after 200 ms.
                if (dgvUCT[1 - e.ColumnIndex, e.RowIndex].Value == null) //no corresponding data in other column
                {
                    //wait 200ms so that data in the other column can be accepted and then put cursor in the corresponding
                    //data entry cell (for User Calibrated Speed) as a convenience for data entry.
                    Timer timer = new Timer();
                    timer.Interval = 200;
                    timer.Tick += (x, args) =>
                    {
                        // Disabling in the first Tick makes the timer fire once.
                        timer.Enabled = false;
                        dgvUCT.CurrentCell = dgvUCT[1 - e.ColumnIndex, e.RowIndex];
                    };
                    timer.Enabled = true;
                    return;
                }
                // Enabled here and switched off again below by any flagged row or error text.
                btnSaveUCTtoSensor.Enabled = true;

                // Column 2 is a per-row flag: 0 for a valid pair, 1 for a missing, unparsable or
                // disallowed value, 2 for a row moved by the sort.
                float[,] array = new float[70, 3];
                // The grid's last row is its empty new-entry row, so it is left out.
                int rows = dgvUCT.Rows.Count - 1; //final row is new one, this  is "for" range
                for (int r = 0; r < rows; r++)
                {
                    // Each row starts flagged and is cleared only when both cells parse and pass
                    // AllowedNumber, so a row with an empty cell stays flagged.
                    array[r, 2] = 1;        //flag used for row incorrect - sort needed
                    object cell0obj = dgvUCT.Rows[r].Cells[0].Value;
                    object cell1obj = dgvUCT.Rows[r].Cells[1].Value;
                    if (cell0obj != null && cell1obj != null)
                    {
                        if (float.TryParse(cell0obj.ToString().Replace(",", "."), numberStyle, invariantCulture, out float c0)
                        && float.TryParse(cell1obj.ToString().Replace(",", "."), numberStyle, invariantCulture, out float c1))
                        {
                            if (AllowedNumber(c0) && AllowedNumber(c1))
                            {
                                array[r, 0] = c0;
                                array[r, 1] = c1;
                                array[r, 2] = 0;        //flag cleared - row entry has correct pattern for 2 numbers.
                            }
                            else
                            {
                                array[r, 2] = 1; //flag row as incorrect
                                array[r, 0] = c0;
                                array[r, 1] = c1;
                                //add another row because one of the two entries in the row is incorrect
                                if (r == rows - 1)
                                {
                                    // Extending the count brings the trailing new-entry row into
                                    // this loop and the colouring loop.
                                    rows++;
                                }
                            }
                        }
                    }
                }
                //This section does the validation and gives errors in an incremental or decremental sequence of values
                int tfcount = 0;
                for (int r = 0; r < rows; r++)
                {
                    System.Drawing.Color rowColour = SystemColors.Window;
                    if (array[r, 2] == 1)
                    {
                        rowColour = Color.Pink;
                        tfcount++;
                        btnSaveUCTtoSensor.Enabled = false;
                    }
                    dgvUCT.Rows[r].DefaultCellStyle.BackColor = rowColour;
                }

                // Sorting and spacing checks run only when every row holds a valid pair.
                if (tfcount == 0)
                {
                    //sorting section below - uses flag =2 for rows swapped, so their values are rewritten in the grid
                    for (int r = 1; r < rows; r++)
                    {
                        if (array[r - 1, 0] > array[r, 0])
                        {
                            float newValue = array[r - 1, 0]; array[r - 1, 0] = array[r, 0]; array[r, 0] = newValue;
                            newValue = array[r - 1, 1]; array[r - 1, 1] = array[r, 1]; array[r, 1] = newValue;
                            array[r - 1, 2] = 2;
                            array[r, 2] = 2;
                            if (r > 1) r = r - 2;
                        }
                    }
                    // All error texts are cleared first so only errors from this pass remain, and
                    // only swapped rows are rewritten in the grid.
                    for (int r = 0; r < rows; r++)
                    {
                        dgvUCT.Rows[r].Cells[0].ErrorText = "";
                        dgvUCT.Rows[r].Cells[1].ErrorText = "";
                        if (array[r, 2] == 2)
                        {
                            dgvUCT.Rows[r].Cells[0].Value = array[r, 0];
                            dgvUCT.Rows[r].Cells[1].Value = array[r, 1];
                        }
                    }
                    // size check and error placement
                    string errText1 = Local_Resource.GetString("lgx_Must_be_a_least_0_5_m_s_differ");
                    string errText2 = Local_Resource.GetString("lgx_Speeds_must_be_in_ascending_or");
                    // Adjacent values must differ by at least 0.5: 2.0 followed by 2.4 marks both
                    // cells with errText1.
                    for (int r = 1; r < rows; r++)
                    {
                        if (array[r, 0] < array[r - 1, 0] + 0.5f)
                        {
                            dgvUCT.Rows[r - 1].Cells[0].ErrorText = errText1;
                            dgvUCT.Rows[r].Cells[0].ErrorText = errText1;
                        }
                        if (array[r, 1] < array[r - 1, 1] + 0.5f)
                        {
                            dgvUCT.Rows[r - 1].Cells[1].ErrorText = errText1;
                            dgvUCT.Rows[r].Cells[1].ErrorText = errText1;
                        }
                        //rows must be in magnitude order after the sort done above
                        if (array[r - 1, 0] > array[r, 0])
                        {
                            dgvUCT.Rows[r].Cells[0].ErrorText = errText2;
                        }
                        if (array[r - 1, 1] > array[r, 1])
                        {
                            dgvUCT.Rows[r].Cells[1].ErrorText = errText2;
                        }
                        if (dgvUCT.Rows[r].Cells[0].ErrorText != "" || dgvUCT.Rows[r].Cells[1].ErrorText != "")
                        {
                            btnSaveUCTtoSensor.Enabled = false;
                        }
                    }

                    dgvUCT.Refresh();
                    // Only the counted rows go to the graphic, dropping the unused part of the
                    // 70-row work array.
                    array = ResizeArray(array, rows, 2);
                    ucTgraphic1.UCTarray = array;
                }
            }
            else
            { //something was entered that will not convert into a number
                cellbox = cellbox.ToUpper().Trim();
                // arr indexes match the grid, row for row and column for column, so arr[row, col]
                // is the stored value of a cell.
                float[,] arr = ucTgraphic1.UCTarray;
                bool rowRemoved = false;
                if (cellbox == "D") //delete row
                {
                    int rows = arr.GetLength(0);
                    // The new-entry row is never removed; "D" there leaves rowRemoved false and
                    // shows the number prompt.
                    if (rows > 0 && rows >= e.RowIndex)
                    {
                        if (!dgvUCT.Rows[e.RowIndex].IsNewRow)
                        {
                            dgvUCT.Rows.Remove(dgvUCT.Rows[e.RowIndex]);
                            rowRemoved = true;
                            if (rows > e.RowIndex)
                            {
                                // Later array rows move up one to close the gap left by the
                                // removed grid row.
                                for (int i = e.RowIndex + 1; i < rows; i++)
                                {
                                    arr[i - 1, 0] = arr[i, 0];
                                    arr[i - 1, 1] = arr[i, 1];
                                }
                                arr = ResizeArray(arr, arr.GetLength(0) - 1, 2);
                                // d now equals the shortened array's length.
                                d--;
                                // The graphic is updated here when the deleted row was the last;
                                // otherwise the restore block below hands it the shortened array.
                                if (d == e.RowIndex)
                                {
                                    ucTgraphic1.UCTarray = arr;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no stored row for this index the typed text is simply cleared.
                        dgvUCT[e.ColumnIndex, e.RowIndex].Value = "";
                    }
                }
                // For a row inside the array the cell gets back its stored value: after a delete
                // this is the row that moved up, for "I" the row about to be pushed down, and for
                // other text the value before editing.
                if (e.RowIndex < d)
                {
                    dgvUCT[e.ColumnIndex, e.RowIndex].Value = arr[e.RowIndex, e.ColumnIndex];
                    ucTgraphic1.UCTarray = arr;
                }

                if (cellbox == "I") //insert blank row
                {
                    int rows = arr.GetLength(0);
                    // Only the grid gets a blank row; the graphic's array is unchanged until a
                    // later numeric edit rebuilds it.
                    dgvUCT.Rows.Insert(e.RowIndex, new DataGridViewRow());
                    // Set here as well so that "I" does not trigger the number prompt below.
                    rowRemoved = true;
                }
                if (!rowRemoved)
                {
                    MessageBox.Show(Local_Resource.GetString("lgx_Enter_a_number")); //"You must enter a number";
                }
            }
            SetTableWidthOnIfScrollBarVisible();
            return;
        }

        /// <summary>
        /// A value is allowed when it is between 0 and scale inclusive and has at most two
        /// decimals: 1.25 gives "1.25" with the point at 1, not below 4−3, so it passes; 1.255 has
        /// the point at 1, below 5−3, and fails.
        /// </summary>
        private bool AllowedNumber(float f)
        {
            if (f < 0 || f > scale)
                return false;
            string s = f.ToString(invariantCulture);
            int i = s.IndexOf(".");
            if (i > -1)
            {
                if (i < s.Length - 3)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// pct is the last row's column 1 over column 0 minus 1, rounded to two decimals; the table
        /// counts as percentage-made when each row's own ratio differs from pct by less than 0.018
        /// in total. E.g. rows (1, 1.05) and (2, 2.10) give pct 0.05 and a total near 0, so true.
        /// The array must have at least one row.
        /// </summary>
        private bool WasThisUCTcomputedFromApercentage(float[,] array, out double pct)
        {

            int rowcount = array.GetLength(0);
            pct =Math.Round(array[rowcount - 1, 1] / array[rowcount - 1, 0] - 1, 2, MidpointRounding.AwayFromZero);
            double offset = 0;
            for (int i = 0; i < rowcount; i++)
            {
                double wasPct = array[i, 1] / array[i, 0] - 1;
                offset += Math.Abs(pct - wasPct);
            }
            double limit = 0.018;
            if (pct == 0.06 || pct == 0.84) limit = 0.025;//rounding to 2 d.p. only bites you sometimes - noticeable at these pct values when scale=7
            return offset < limit;

        }

        /// <summary>
        /// Insert and Delete are turned into the "I" and "D" cell commands and sent straight to
        /// dgvUCT_CellEndEdit for the first selected cell.
        /// </summary>
        private void dgvUCT_KeyDown(object sender, KeyEventArgs e)
        {
            //Some keyboard operations are implemented, to move focus between cells and to insert or delete rows.
            if (e.KeyCode == Keys.Insert) //Insert key   (user can also enter 'i')
            {
                dgvUCT.SelectedCells[0].Value = "I";
                dgvUCT_CellEndEdit(this, new DataGridViewCellEventArgs(dgvUCT.SelectedCells[0].ColumnIndex, dgvUCT.SelectedCells[0].RowIndex));
            }
            if (e.KeyCode == Keys.Delete) //Delete key   (user can also enter 'd')
            {
                dgvUCT.SelectedCells[0].Value = "D";
                dgvUCT_CellEndEdit(this, new DataGridViewCellEventArgs(dgvUCT.SelectedCells[0].ColumnIndex, dgvUCT.SelectedCells[0].RowIndex));
            }
            if (e.KeyCode == Keys.Tab)
            {
                DataGridViewCell currentcell = dgvUCT.CurrentCell;

                // The edit is checked before the cursor moves, and e.Handled stops the grid's own
                // Tab handling.
                dgvUCT_CellEndEdit(this, new DataGridViewCellEventArgs(dgvUCT.SelectedCells[0].ColumnIndex, dgvUCT.SelectedCells[0].RowIndex));
                dgvUCT.CurrentCell = GetNextCell(currentcell);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Moves right, then to column 0 of the next row, but stays on the last row: in a 3-row
        /// grid (1,1) goes to (0,2) and (1,2) stays on row 2. An empty column 0 cell keeps the
        /// cursor where it is.
        /// </summary>
        private DataGridViewCell GetNextCell(DataGridViewCell currentCell)
        {

            int ci = currentCell.ColumnIndex;
            int ri = currentCell.RowIndex;
            string txt = "";
            if (currentCell.Value != null)
            {
                txt = currentCell.Value.ToString();
            }
            if (ci == 0 && txt.Trim() == "") return currentCell;
            ci++;
            if (ci > 1) 
            { 
                ci = 0;
                ri++;
            }
            if (ri >= dgvUCT.RowCount) ri--;
            return dgvUCT.Rows[ri].Cells[ci];
        }

        #region Interaction between grid and graphic
        private void UctGraphicSetEvents()
        {
            ucTgraphic1.UctNodeMouseNear += new EventHandler(UctNodeMouseNear_nodeSelected);
            ucTgraphic1.UctMouseDown += new EventHandler(UctNodeMouseNear_mouseDown);
            // Mono parses an edit to the type of the value the cell holds, so a letter typed over a number
            // read from the sensor ("D", "I") would be refused before dgvUCT_CellEndEdit: a cell being edited
            // holds its text, as a typed cell does.
            dgvUCT.CellBeginEdit += (s, e) => dgvUCT[e.ColumnIndex, e.RowIndex].Value = dgvUCT[e.ColumnIndex, e.RowIndex].Value?.ToString();
            // Brought to the front so the graphic is drawn over any control it overlaps and
            // receives the mouse.
            ucTgraphic1.BringToFront();
            
        }

        /// <summary>
        /// While nodeSelect is on, the grid row whose index matches the graphic's nearest node is
        /// selected and the grid scrolls to show it: with sel 20 and the top row at 3, 20−3 exceeds
        /// 8 so row 12 becomes the top.
        /// </summary>
        public void UctNodeMouseNear_nodeSelected(object sender, EventArgs e)
        {
            int sel = ucTgraphic1.nearest;
            if (nodeSelect)
            {
                for(int i=0;i<dgvUCT.Rows.Count;i++)
                {
                    if (i != sel)
                    {
                        dgvUCT.Rows[i].Selected = false;
                    }
                    else
                    {
                        dgvUCT.Rows[sel].Selected = true;
                    }
                }
                int inDisplay = dgvUCT.FirstDisplayedScrollingRowIndex;
                if (sel < 5) inDisplay = 0;
                if (sel - inDisplay > 8) inDisplay = sel - 8;
                dgvUCT.FirstDisplayedScrollingRowIndex = inDisplay;
            }
        }

        public void UctNodeMouseNear_mouseDown(object sender, EventArgs e)
        {
            // Each click on the graphic toggles between following the mouse and keeping the last
            // selected row.
            nodeSelect = !nodeSelect;
            if (nodeSelect)
            {
                lblUctInfo.Text = Local_Resource.GetString("lgx_Move_mouse_over_graph_to_selec");
            }
            else
            {
                lblUctInfo.Text = Local_Resource.GetString("lgx_Node_selected__Click_graph_to_");
            }
        }

        #endregion

        //=======================================================================================
        #region After the validation, the Save Button - write the table to sensor
        private void SaveUTCtoSensor_Click()
        {
            // A non-empty result is shown to the user and nothing is sent to the sensor.
            string s = ValidateUCTtext();
            if (s != "")
            {
                MessageBox.Show(Local_Resource.GetString("lgx_One_or_more_characters__as_dis") + "\n\n" + s, Local_Resource.GetString("lgx_UCT_Text_string"));
                return;
            }

            Sensor_USB.Connect();
            Analogue.Disable_current_loops_and_continuous_update_on_connect();
            // ReprogramUCT starts the progress bar and stops it only on its later steps, so early
            // failures rely on StopProgressBar below.
            ucte result = ReprogramUCT();
            Sensor_USB.Disconnect();
            switch (result)
            {
                case (ucte.success):
                    lblStatus.Text = Local_Resource.GetString("lgx_UCT_saved_to_sensor_successful");
                    break;
                default:
                    // no_text_string already showed its own message inside ReprogramUCT; other
                    // results show the resource named "ucte_" plus the enum name.
                    if (result != ucte.no_text_string)
                    {
                        MessageBox.Show(Local_Resource.GetString("lgx_These_was_a_problem_reprogramm") + "\n" + Local_Resource.GetString("ucte_" + result));
                    }
                    lblStatus.Text = Local_Resource.GetString("lgx_Problem_setting_sensor_UCT");
                    break;
            }
            lblStatus.ForeColor = SystemColors.ControlText;
            lblUctInfo.ForeColor = SystemColors.ControlText;

            StopProgressBar();
            Analogue.Enable_current_loops_as_we_disconnect();
        }


        /// <summary>
        /// Steps run in a fixed order: check the text, confirm overwriting an existing table,
        /// UCCLEAR and confirm zero rows, write each row with UCW and read its verify code, send
        /// the padded text, UCS, then compare row count and the two reply checksum fields, send UCE
        /// and compare the text. The first failure returns its ucte code and leaves the remaining
        /// steps unsent.
        /// </summary>
        private ucte ReprogramUCT()
        {
            // As the Ucte enum tells you, loads of things can go wrong here ;)
            //However, if reprogramming succeeds there is nothing like a thorough verification
            //that warms the cockles of the coder's heart, as we check everything over and over.
            //We can verify that the UTC table in the sensor is exactly what is intended because
            //the flash checksum and memory checksum have to match, rows must be correct etc.. a
            //thorough check of the operation.
            Sensor_USB.Connect();
            Analogue.Disable_current_loops_and_continuous_update_on_connect();
            string uctText = txtUCTtext.Text;
            // The text must be non-blank and at most 32 characters, the length it is padded to
            // below.
            if (uctText.Trim().Length == 0 || uctText.Length > 32)
            {
                MessageBox.Show(Local_Resource.GetString("lgx_Please_enter_a_text_string_of_"));
                return ucte.no_text_string;
            }


            string Response = Sensor_USB.Query("UC?");
            if (Response == "")
            {
                return ucte.sensor_did_not_respond;
            }
            // An existing table is reported by a non-zero two-digit count, which triggers the
            // overwrite confirmation.
            int UCT_rows = int.Parse(Response.Substring(0, 2));

            if (UCT_rows > 0)
            {
                string message = string.Format(Local_Resource.GetString("lgx_Existing_calibration_table_con"), UCT_rows);
                if (MessageBox.Show(message, Local_Resource.GetString("lgx_Warning"), MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return ucte.user_cancelled;
                }
            }

            StartProgressBar();

            Sensor_USB.Command("UCCLEAR");
            Response = Sensor_USB.Query("UC?");
            if (Response == "")
            {
                return ucte.sensor_did_not_respond;
            }
            // Rows left after UCCLEAR mean the clear failed, so nothing is written.
            UCT_rows = int.Parse(Response.Substring(0, 2));
            if (UCT_rows > 0)
            {
                return ucte.table_failed_to_clear;
            }

            float[,] arr = ucTgraphic1.UCTarray;
            int rows = arr.GetLength(0);
            for (int i = 0; i < rows; i++)
            {
                // Column 1 is sent first and column 0 second, mirroring the read, where reply
                // characters 3–7 went to column 1.
                string cmd_ex_output = FormatNumber(arr[i, 1].ToString());
                string cmd_usr_output = FormatNumber(arr[i, 0].ToString());

                string cmd = "UCW" + cmd_ex_output + "," + cmd_usr_output;
                lblStatus.ForeColor = Color.Blue;
                int a = i + 1;
                int b = arr.GetLength(0);
                string cc = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower();
                if (cc == "ko") // otherwise shows row 5 of 1 instead of 1 of 5!
                {
                    int swap = a;
                    a = b;
                    b = swap;
                }
                lblStatus.Text = Local_Resource.GetString("lgx_Writing_UCT_") + a.ToString() + Local_Resource.GetString("lgx__of_") + b.ToString();
                Application.DoEvents();
                Sensor_USB.Command(cmd);
                // "0" accepts the row; codes 1 to 5 map to ucte values, and any other non-empty
                // code lets the loop carry on.
                string cmdResponse = Sensor_USB.Query("UC?W");
                if (cmdResponse == "")
                    return ucte.did_not_give_verify_code_after_write;
                if (cmdResponse != "0")
                {
                    switch (cmdResponse)
                    {
                        case ("1"):
                            return ucte.v1_sensor_speed_out_of_order;
                        case ("2"):
                            return ucte.v2_speed_increment_too_small;
                        case ("3"):
                            return ucte.v3_unspecified;
                        case ("4"):
                            return ucte.v4_data_entry_not_allowed;
                        case ("5"):
                            return ucte.v5_calibration_table_full;
                    }
                }
            }
            lblStatus.Text = Local_Resource.GetString("lgx_Writing_UCT_text");
            // The sensor text is always sent as 32 characters, space-padded.
            while (uctText.Length < 32)
            {
                uctText = uctText + " ";
            }
            Sensor_USB.Command("UCT" + uctText);
            lblStatus.Text = Local_Resource.GetString("lgx_Saving_UCT_to_flash_memory");
            Sensor_USB.Command("UCS");
            lblStatus.Text = Local_Resource.GetString("lgx_Verifying");

            //carry out verification of the written table
            string Resp = Sensor_USB.Query("UC?");
            if (Resp == "")
            {
                return ucte.sensor_did_not_respond;
            }
            if (int.Parse(Resp.Substring(0, 2)) != rows)
            {
                return ucte.verification_of_saved_rowcount_failed;
            }
            // Characters 5–8 and 10–13 of the reply are compared as the memory and flash
            // checksums.
            if (Resp.Substring(5, 4) != Resp.Substring(10, 4))
            {
                return ucte.verification_of_memory_and_flash_checksum_failed;
            }
            // UCE is the same command EnableDisableUCT sends for the enabled state.
            Sensor_USB.Command("UCE");
            StopProgressBar();

            // Both sides are trimmed, since the text was sent space-padded.
            if (Sensor_USB.Query("UC?T").Trim() != uctText.Trim())
            {
                return ucte.text_string_failed_to_save;
            }

            lblStatus.Text = Local_Resource.GetString("lgx_Please_wait");
            // The read-back table is recorded in WarningsForm only after all checks have passed.
            RecordUCTtableToInformation();

            lblStatus.Text = Local_Resource.GetString("lgx_UCT_written_and_passed_all_che");
            Analogue.Enable_current_loops_as_we_disconnect();
            return ucte.success;
        }

        /// <summary>
        /// Reads the row count through CheckIfUCTEnabled, then records the table text from
        /// ReadUCTintoString, or "-" when the count does not parse; a reply under two characters
        /// records nothing.
        /// </summary>
        public void RecordUCTtableToInformation()
        {

            string S = CheckIfUCTEnabled();
            if (S.Length<2) return;
            string t;
            if (int.TryParse(S.Substring(0, 2), out int rows))
            {
                string inf = "";
                // Row progress is shown in the status label only for tables of more than two rows.
                if (rows > 2)
                    inf = Local_Resource.GetString("lgx_Loading_UCT_table_from_sensor");
                t = ReadUCTintoString(rows, inf);
            }
            else
            {
                t = "-";
            }
            WarningsForm.RecordInfo(WarningsForm.RecordDataType.UserCalibrationTableData, t);

        }

        private string FormatNumber(string f)
        {
            //the text going to sensor has to be in the form 0.00
            string r = f.Replace(",", ".");
            // A value without a point gets the lgx__00 resource text appended.
            if (r.IndexOf(".") < 0) r = r + Local_Resource.GetString("lgx__00");
            if (r.Substring(r.Length - 2, 1) == ".") r = r + "0";
            // Results are padded to five characters: "2.5" becomes "2.50" and then "02.50", while
            // "12.50" stays as it is.
            if (r.Substring(1, 1) == ".") r = "0" + r;
            return r;
        }

        #endregion

        private void SetTableWidthOnIfScrollBarVisible()
        {
            var scrollControl = dgvUCT.Controls.OfType<VScrollBar>().FirstOrDefault();
            if (scrollControl != null && scrollControl.Visible == true)
            {
                // 236 and 219 are pixel widths for the grid with and without its vertical
                // scrollbar.
                dgvUCT.Width = 236; //widen the grid to allow room for the scrollbar
            }
            else
            {
                dgvUCT.Width = 219;
            }
        }

        /// <summary>
        /// Values start and grow by random steps of at least scale hundredths and below scale+2499
        /// hundredths, stopping at 64 rows or when either column would exceed scale (top is
        /// scale×100+1 hundredths).
        /// </summary>
        private void CreateRandomUTCtable()
        {
            //for fault finding purposes, creates a random UCT table to test resizing and behaviour of the table
            Random r = new Random();
            int m1 = scale;
            int m2 = scale + r.Next(1, 2500);
            int x = r.Next(m1, m2);
            int y = r.Next(m1, m2);
            dgvUCT.Rows.Clear();
            float[,] arr = new float[64, 2];
            int top = scale * 100 + 1;
            int i = 0;
            while (x < top && y < top && i < 64)
            {
                dgvUCT.Rows.Add(new object[] { x / 100f, y / 100f });
                arr[i, 0] = x / 100f;
                arr[i, 1] = y / 100f;
                i++;
                x = x + r.Next(m1, m2);
                y = y + r.Next(m1, m2);
            }
            arr = ResizeArray(arr, i, 2);
            ucTgraphic1.UCTarray = arr;
            ucTgraphic1.Refresh();
            SetTableWidthOnIfScrollBarVisible();
            lblUctInfo.Text = Local_Resource.GetString("lgx_UCT_rows_") + i + Local_Resource.GetString("lgx__of_maximum_of_64");
        }

        //Enable or disable calibration table
        public void EnableDisableUCT()
        {
            StartProgressBar();

            Sensor_USB.Connect();
            Analogue.Disable_current_loops_and_continuous_update_on_connect();
            if (rbUCTe.Checked)
            {
                Sensor_USB.Command("UCE");
            }
            if (rbUCTd.Checked)
            {
                Sensor_USB.Command("UCD");
            }
            // Reads the state back from the sensor so the status box and radio buttons show what
            // the sensor reports rather than what was requested.
            CheckIfUCTEnabled();

            Sensor_USB.Disconnect();
            StopProgressBar();
            Analogue.Enable_current_loops_as_we_disconnect();
            SetLblStatus(Local_Resource.GetString("lgx_Update_successful"));
        }

        /// <summary>
        /// Character 3 of the "UC?" reply decides the shown state: "E" is enabled and anything else
        /// disabled. A reply shorter than four characters makes Substring throw, leaves the
        /// controls unchanged and returns "", which callers parsing the row count treat as failure.
        /// </summary>
        public string CheckIfUCTEnabled()
        {
            string res = Sensor_USB.Query("UC?");
            WarningsForm.RecordInfo(WarningsForm.RecordDataType.UserCalibrationTable, res);
            try
            {
                if (res.Substring(3, 1) == "E")
                {
                    txtUCTenabledStatus.Text = Local_Resource.GetString("lgx_Enabled");
                    rbUCTe.Checked = true;
                }
                else
                {
                    txtUCTenabledStatus.Text = Local_Resource.GetString("lgx_Disabled");
                    rbUCTd.Checked = true;
                }
            }
            catch (Exception)
            {
                res = "";
            }
            return res;
        }

        /// <summary>
        /// blockProcessPercent lets code set the box without rebuilding the table.
        /// </summary>
        private void txtPercent_TextChanged(object sender, EventArgs e)
        {
            if (!blockProcessPercent)
                ProcessPercent();
        }
        /// <summary>
        /// The box text without a trailing "%" is parsed with the current culture and change is
        /// added. Text that does not parse turns the box red and, on OK, resets it to change (0 by
        /// default) and rebuilds from that.
        /// </summary>
        private void ProcessPercent(float change = 0)
        {
            string t = txtPercent.Text;
            if (t.EndsWith("%"))
            {
                t = t.Substring(0, t.Length - 1);
            }
            if (float.TryParse(t, out float pct))
            {
                pct = pct + change;
                // The box is rewritten on each key: typing goes on where the caret was.
                int caret = txtPercent.SelectionStart;
                txtPercent.Text = pct.ToString() + "%";
                txtPercent.SelectionStart = caret;
                txtPercent.ForeColor = SystemColors.ControlText;
                SetUCTbyPercent(pct);
            }
            else
            {
                txtPercent.ForeColor = Color.Red;
                if (MessageBox.Show(Local_Resource.GetString("lgx_This_will_replace_the_displaye"),
                    "", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    txtPercent.Text = change.ToString() + "%";
                    txtPercent.ForeColor = SystemColors.ControlText;
                    SetUCTbyPercent(change);
                }
            }
        }
        /// <summary>
        /// For each step of interval up to scale, two rows are made from v2 (v clamped to 0.5 …
        /// scale−0.5): (v2, v2×factor) and (v2÷factor, v2). With 5% and v2 = 2 these are (2, 2.10)
        /// and (1.90, 2). Rows outside the range or closer than 0.5 to a neighbour get 1000, sort
        /// to the end and are dropped.
        /// </summary>
        private void SetUCTbyPercent(float pct)
        {
            float[,] arr = new float[64, 2];

            int p = 0;
            pct = 1 + pct / 100;
            for (float v = 0; v <= scale; v = v + interval)
            {
                float v2 = v;
                if (v2 < 0.5) v2 = 0.5f;
                if (v2 > scale - 0.5) v2 = scale - 0.5f;
                arr[p, 0] = v2;
                arr[p, 1] = dp2(v2 * pct);
                p++;
                arr[p, 0] = dp2(v2 / pct);
                arr[p, 1] = v2;
                p++;
            }
            // Any value below 0.5 or above scale−0.5 marks the whole row with 1000, which sorts
            // after every real speed.
            for (int j = 0; j < p; j++)
            {
                if (arr[j, 0] < 0.5)
                {
                    arr[j, 0] = 1000;
                }
                if (arr[j, 0] > scale - 0.5)
                {
                    arr[j, 0] = 1000;
                }
                if (arr[j, 1] < 0.5)
                {
                    arr[j, 0] = 1000;
                }
                if (arr[j, 1] > scale - 0.5)
                {
                    arr[j, 0] = 1000;
                }
                if (arr[j, 0] == 1000)
                {
                    arr[j, 1] = 1000;
                }
            }
            for (int j = 0; j < p - 1; j++)
            {
                // Because && binds before ||, the j > 0 condition applies only to the column 1
                // test.
                if (Math.Abs(arr[j, 0] - arr[j + 1, 0]) < 0.5 ||
                    Math.Abs(arr[j, 1] - arr[j + 1, 1]) < 0.5 && j > 0)
                {
                    // When the current row lies on the interval grid the next row is dropped,
                    // otherwise the current one.
                    if (arr[j, 0] % interval == 0)
                    {
                        arr[j + 1, 0] = 1000;
                        arr[j + 1, 1] = 1000;
                    }
                    else
                    {
                        arr[j, 0] = 1000;
                        arr[j, 1] = 1000;
                    }
                }
                // Same pairwise sort with step-back as in dgvUCT_CellEndEdit, which moves rows
                // marked 1000 towards the end.
                if (arr[j, 0] > arr[j + 1, 0])
                {
                    float s = arr[j, 0]; arr[j, 0] = arr[j + 1, 0]; arr[j + 1, 0] = s;
                    s = arr[j, 1]; arr[j, 1] = arr[j + 1, 1]; arr[j + 1, 1] = s;
                    if (j > 0) j = j - 2;
                }
            }
            // Trailing marked rows are cut, always keeping at least one row.
            while (arr[p - 1, 0] == 1000 && p > 1) { p--; }
            int ic = 0;
            for (int j = 0; j < p; j++)
            {
                if (arr[j, 0] % interval == 0)
                {
                    ic++;
                }
            }
            // With more than two rows on the interval grid, off-grid rows other than the first and
            // last are marked in column 0, sorted to the end and cut.
            if (ic > 2)
            {
                for (int j = 1; j < p - 1; j++)
                {
                    if (arr[j, 0] % interval != 0)
                    {
                        arr[j, 0] = 1000;
                    }
                }
                for (int j = 0; j < p - 1; j++)
                {
                    if (arr[j, 0] > arr[j + 1, 0])
                    {
                        float s = arr[j, 0]; arr[j, 0] = arr[j + 1, 0]; arr[j + 1, 0] = s;
                        s = arr[j, 1]; arr[j, 1] = arr[j + 1, 1]; arr[j + 1, 1] = s;
                        if (j > 0) j = j - 2;
                    }
                }
                while (arr[p - 1, 0] == 1000 && p > 1) { p--; }
            }
            arr = ResizeArray(arr, p, 2);
            dgvUCT.Rows.Clear();
            for (int j = 0; j < p; j++)
            {
                dgvUCT.Rows.Add(new object[] { arr[j, 0], arr[j, 1] });
            }
            ucTgraphic1.UCTarray = arr;
            lblUCTheading.Text = Local_Resource.GetString("lgx_UCT_modification__Percentage_");

        }

        /// <summary>
        /// Cuts to two decimals toward zero rather than rounding, e.g. 1.909 gives 1.90; float
        /// error under a thousandth of a hundredth is not cut, so 2 × 1.05 gives 2.10.
        /// </summary>
        private float dp2(float f)
        {
            return ((int)Math.Round(f * 100, 3)) / 100f;
        }


        /// <summary>
        /// Each row is added as "c1,c2;" (reply characters 3–7 then 9–13), followed by "$" and the
        /// cleaned text, e.g. "1.05,1;2.1,2;$TEXT". An exception restarts the whole read with an
        /// empty builder.
        /// </summary>
        public string ReadUCTintoString(int UCTrows, string inf = "")
        {
            StringBuilder a = new StringBuilder();

            int attempts = 5;

            while (true)
            {
                try
                {
                    a = new StringBuilder();

                    for (int i = 0; i < UCTrows; i++)
                    {
                        string j = (i + 1).ToString();
                        if (j.Length == 1) j = "0" + j;
                        if (inf != "")
                            SetLblStatus(inf + " " + (i + 1) + "/" + UCTrows);
                        string Response = Sensor_USB.Query("UC?R" + j);
                        if (Response.Length < 14)
                        {
                            Response = Sensor_USB.Query("UC?R" + j); //retry if response packet was short
                        }
                        float c1 = float.Parse(Response.Substring(3, 5), numberStyle, invariantCulture);
                        float c2 = float.Parse(Response.Substring(9, 5), numberStyle, invariantCulture);
                        a.Append(c1.ToString(invariantCulture) + ",");
                        a.Append(c2.ToString(invariantCulture) + ";");

                    }
                    string Response3 = Sensor_USB.Query("UC?T");
                    Response3 = CleanString(Response3);
                    // Unlike LoadUCTfromSensor, the '?' text is emptied only when there are no
                    // rows.
                    if (UCTrows == 0 && Response3.Contains("?")) Response3 = ""; //never arrives
                    a.Append("$" + Response3);
                    SetLblStatus("");
                }
                catch (Exception)
                {
                    // attempts counts 5 down to 1, giving five retries after the first try; after
                    // that the loop ends and the partly built text is returned.
                    if (attempts-- > 0) continue;
                }
                break;
            }
            return a.ToString();
        }
    }
}
