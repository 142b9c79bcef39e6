/*
 * Keeps a per-sensor history of settings read from a connected sensor, flags settings that differ
 * from the earliest recorded connection, and lets the user view, accept or revert those
 * differences. RecordingNewConnection resets the shared static list, and RecordInfo appends a
 * record for each changed value. FinishedConnecting merges in the history saved as XML under the
 * sensor's serial number, numbers the new session after it and writes the merged list back.
 * ValidateCurrentSettingsAgainstFirst marks the current connection's latest value of each watched
 * type when it differs from the first value of the earliest connection, which drives the warning
 * label and button on the main window. A form instance lists one connection's records, and its
 * revert button turns selected flagged records into sensor commands sent in a fixed order.
 * History, mode and connection number are static, so they outlive each form instance.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;

namespace AcuVis2
{

    /// <summary>
    /// Static members hold the recording for the whole program, and an instance only displays it,
    /// so recording can run before any form is created.
    /// </summary>
    public class WarningsForm : Form
    {
        // Housekeeping related to warnings and record settings
        private static List<Info> warnings;
        /// <summary>
        /// Set by both the constructor and RecordingNewConnection; used to show or hide the warning
        /// label and button on that window.
        /// </summary>
        private static AcuVis2_main main;
        /// <summary>
        /// Numbers sessions for the current serial: 1 until LoadSettings finds a saved file, then
        /// one more than the highest stored number, e.g. stored connections 1 to 3 give 4.
        /// </summary>
        private static int CurrentConnectionNumber;
        /// <summary>
        /// True once the saved file was read or found absent; SaveSettings will not write over an
        /// existing file while this is false.
        /// </summary>
        public static bool settingsLoaded = false;
        /// <summary>
        /// Lowest connection number in the list, recomputed by cbViewOption_SelectedIndexChanged
        /// for its earliest option; it starts high so any real number is lower. Other methods use
        /// locals of the same name.
        /// </summary>
        private static int earliest = 32767;
        /// <summary>
        /// Created lazily by FillWarningsAndSettingsHistoryForm.
        /// </summary>
        static Warnings_Language_Text WarnText;
        /// <summary>
        /// Set by the accept button and cleared by every stored record, so accepting hides the main
        /// window's indicators only until some setting changes again.
        /// </summary>
        private static bool user_accepted_warnings_for_this_connection;
        /// <summary>
        /// connecting suppresses validation and saving in RecordInfo; FinishedConnecting switches
        /// to afterConnected.
        /// </summary>
        public enum modes { connecting, afterConnected, changed };
        /// <summary>
        /// These types are still recorded and saved; they are only skipped by validation and never
        /// make a row revertable.
        /// </summary>
        public static RecordDataType[] noWarningsFor = new RecordDataType[] {  RecordDataType.Continuous_update,     // Don't warn if these change during the session
                                                                               RecordDataType.SensorSerialNumber,
                                                                               RecordDataType.SensorProductName,
                                                                               RecordDataType.SensorSoftwareVersion,
                                                                               RecordDataType.CableName,
                                                                               RecordDataType.CableSerialNumber  };
        /// <summary>
        /// Shares the main window's resource manager so the nested Info class can look up localized
        /// text.
        /// </summary>
        public static System.Resources.ResourceManager Local_Resource
        {
            get { return AcuVis2_main.Local_Resource; }
        }
        /// <summary>
        /// XmlSerializer stores these values by name, so renaming a member stops saved files from
        /// loading; the declared order is also the order ValidateCurrentSettingsAgainstFirst checks
        /// them in.
        /// </summary>
        public enum RecordDataType
        {   AcousticTemperatureUnits, SensorSerialNumber, SensorProductName, SensorSoftwareVersion, CableName, CableSerialNumber, Continuous_update, Baud_rate, Declination, DataFormat, HeaterSetPoint,
            InterfaceID, ErrorLog, DatumOffset, Readings_non_polar, UserCalibrationTable, UserCalibrationTableData, SelectiveFilter, SelectiveFilterSpeed, Overspeed, SpeedAndDirectionFilter,
            SpeedAndDirectionFilterLength, HeaterCurrentLimit, CurrentLoopSettings, OutputMode
        };
        /// <summary>
        /// One recorded value of one setting type, with the connection it came from and when; its
        /// public fields are what the XML file holds.
        /// </summary>
        public class Info
        {
            public RecordDataType type;
            /// <summary>
            /// True when this record is its connection's latest value of its type and differs from
            /// the earliest connection's first value; recomputed only for the current connection's
            /// records, and cleared by a revert.
            /// </summary>
            public bool Warning;
            /// <summary>
            /// Local time of recording; orders records within a connection, and the earliest one of
            /// a type in the earliest connection counts as the original.
            /// </summary>
            public DateTime dt;
            /// <summary>
            /// Text as read from the sensor, trimmed before validation and saving; Fixp normalizes
            /// it only for comparison.
            /// </summary>
            public string param;
            /// <summary>
            /// Turns the raw value into a localized Enabled or Disabled for the on/off types,
            /// reading the flag letter at index 0, or at index 3 for the calibration table, e.g.
            /// "00,E,0000,0000" shows Enabled; any letter other than E shows Disabled, and a heater
            /// set point of "99" shows Disabled. Other values and types are shown as stored.
            /// </summary>
            public string displayParam()
            {
                string retStr = param;
                switch (type)
                {
                    case RecordDataType.Continuous_update:
                        if (retStr.Length > 0) retStr = EnabledDisabled(retStr[0] == 'E');
                        break;
                    case RecordDataType.SpeedAndDirectionFilter:
                        if (retStr.Length > 0) retStr = EnabledDisabled(retStr[0] == 'E');
                        break;
                    case RecordDataType.UserCalibrationTable:
                        if (retStr.Length > 4) retStr = EnabledDisabled(retStr[3] == 'E');
                        break;
                    case RecordDataType.HeaterSetPoint:
                        if (retStr == "99") retStr = EnabledDisabled(false);
                        break;
                    case RecordDataType.SelectiveFilter:
                        if (retStr.Length > 0) retStr = EnabledDisabled(retStr[0] == 'E');
                        break;
                    case RecordDataType.Overspeed:
                        if (retStr.Length > 0) retStr = EnabledDisabled(retStr[0] == 'E');
                        break;

                    // These pass through unchanged, as does every type without a case.
                    case RecordDataType.UserCalibrationTableData:
                        break;
                    case RecordDataType.SelectiveFilterSpeed:
                        break;
                }
                return retStr;
            }
            private string EnabledDisabled(bool b)
            {
                if (b) return WarningsForm.Local_Resource.GetString("lgx_Enabled");
                return WarningsForm.Local_Resource.GetString("lgx_Disabled");
            }
            /// <summary>
            /// Session number this record belongs to; LoadSettings overwrites it on the records
            /// taken in the current session.
            /// </summary>
            public int ConnNumber;
            /// <summary>
            /// Not saved: LoadSettings sets it again on the flagged records it loads, and
            /// ValidateCurrentSettingsAgainstFirst on this connection's. It indexes warnings, so it holds only while the list is not reordered or
            /// rebuilt.
            /// </summary>
            [XmlIgnore]
            public int original;
        }
        /// <summary>
        /// Root object of the saved file; XmlSerializer writes only the public data property, and
        /// element names come from these class and member names, so renaming them stops older files
        /// from deserializing.
        /// </summary>
        public class fileXmlContainer
        {
            private Info[] Data;
            public Info[] data { get { return Data; } set { Data = value; } }
        }


        /// <summary>
        /// Wires Form_FormClosing besides the designer's This_FormClosing; selecting the first view
        /// option then raises cbViewOption_SelectedIndexChanged, which fills the list with the
        /// current connection, so the static list must exist before the form is built.
        /// </summary>
        public WarningsForm(AcuVis2_main sender)
        {
            main = sender;
            InitializeComponent();
            FormClosing += Form_FormClosing;
            cbViewOption.SelectedIndex = 0;
            // On a small screen the form fills it; otherwise it sits 70 and 170 pixels from the
            // main window's left and top edges.
            if (main.smallScreen)
            {
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                StartPosition = FormStartPosition.Manual;
                Left = main.Left + 70;
                Top = main.Top + 170;
            }
        }

        //=============================================
        // This section below here records information
        //  into a List of Info called  warnings
        //  Functions are
        //    public static void RecordingNewConnection(AcuVis2_main m)
        //    public static void RecordInfo(RecordDataType type, string parameter)
        //    public static bool ValidateThenShoworHideWarningButton()
        //    private void FillWarningsAndSettingsHistoryForm(int conn = -1)
        //=============================================

        public static void RecordingNewConnection(AcuVis2_main m)
        {       // A new connection has been made so start recording afresh
            // Discards the previous recording; records then arrive as connection 1 until
            // FinishedConnecting renumbers them.
            main = m;
            CurrentConnectionNumber = 1;
            mode = modes.connecting;
            warnings = new List<Info>();
        }
        public static void FinishedConnecting()
        {
            // Loading must come first: it assigns the new connection number and appends the saved
            // history, and SaveSettings then writes the merged list back.
            LoadSettings();
            SaveSettings();
            // From here on each stored record triggers validation and a save.
            mode = modes.afterConnected;
        }
        /// <summary>
        /// Highest connection number present, or -1 for an empty list; after loading, the current
        /// session holds the highest number, so its serial names the file.
        /// </summary>
        private static int MostRecentConnection()
        {
            int t = -1;

            foreach (Info x in warnings)
            {
                if (x.ConnNumber > t) t = x.ConnNumber;
            }
            return t;
        }
        /// <summary>
        /// Takes the last serial record of that connection in list order and keeps the text before
        /// its first comma, e.g. " SN123 ,x" gives "SN123"; with no record it returns an empty
        /// string.
        /// </summary>
        static string GetSerialNumber(int conn)
        {
            string sn = "";
            foreach (Info v in warnings)
            {
                if (v.type == RecordDataType.SensorSerialNumber && v.ConnNumber == conn)
                {
                    sn = v.param;
                }
            }
            int index = sn.IndexOf(",");
            if (index > 0)
            {
                sn = sn.Substring(0, index);
            }
            return sn.Trim();
        }
        /// <summary>
        /// Appends a timestamped record for the current connection unless it repeats the latest
        /// value of the same type in that connection, e.g. heater values 10, 10, 20, 10 store 10,
        /// 20, 10. A stored record resets the user's acceptance and, once connecting has finished,
        /// revalidates and rewrites the file at once.
        /// </summary>
        public static void RecordInfo(RecordDataType type, string parameter)
        {
            Info info = new Info();

            info.type = type;
            info.param = parameter;
            info.Warning = false;
            info.dt = DateTime.Now;
            info.ConnNumber = CurrentConnectionNumber;
            // Lets records arrive before RecordingNewConnection has created the list.
            if (warnings == null) warnings = new List<Info>();

            bool unneeded = false;
            // Only the current connection is searched, so a value equal to one from an earlier
            // session is still recorded.
            var match = from t in warnings where t.type == info.type && t.ConnNumber == CurrentConnectionNumber orderby t.dt descending select t;
            if (match.Count() > 0)
            {
                Info u = match.First();
                if (info.param == u.param)  // If the same as the previous recording of the same thing this connection
                {   //.. then don't need to record
                    unneeded = true;
                }
            }
            if (!unneeded)
            {
                warnings.Add(info);
                user_accepted_warnings_for_this_connection = false;
                if (mode != modes.connecting) // Don't check for warnings while connectiong until only after connection
                {                             //  to save the program from slowing down pronounced when connecting
                    ValidateThenShoworHideWarningButton();
                    SaveSettings();
                }
            }
        }
        /// <summary>
        /// Shows the main window's warning label and button when a difference exists and this
        /// connection's warnings were not accepted; hides them when none exists, whatever the
        /// acceptance. Returns whether a difference was found.
        /// </summary>
        public static bool ValidateThenShoworHideWarningButton()
        {
            bool problem = ValidateCurrentSettingsAgainstFirst(AcuVis2_main.SI);


            if (problem)
            {
                if (!user_accepted_warnings_for_this_connection)
                {
                    main.lblWarnings.Visible = true;
                    main.btnViewWarnings.Visible = true;
                }
            }
            else
            {
                main.lblWarnings.Visible = false;
                main.btnViewWarnings.Visible = false;
            }

            return problem;
        }
        /// <summary>
        /// Reduces a raw value to the part compared: a leading E or D for the selective filter and
        /// calibration table, the letter at index 3 of a "00,D,0000,0000"-style table value, and a
        /// dot for a comma in the datum offset, so "12,5" equals "12.5". Other values are compared
        /// as they are.
        /// </summary>
        static string Fixp(string u, RecordDataType t)
        {
            if (t == RecordDataType.SelectiveFilter)
            {
                if (u.StartsWith("E") || u.StartsWith("D")) return u.Substring(0, 1);
            }
            if (t == RecordDataType.UserCalibrationTable)
            {
                if (u.StartsWith("E") || u.StartsWith("D")) return u.Substring(0, 1);
                if (u.Length > 5)
                {
                    if (u.Substring(2, 1) == "," && u.Substring(4, 1) == ",") u = u.Substring(3, 1);
                }
            }
            if (t == RecordDataType.DatumOffset)
            {
                u = u.Replace(",", ".");
            }
            return u;
        }
        /// <summary>
        /// For each watched type, compares the current connection's latest record with the first
        /// record, by time, of the lowest-numbered connection. A differing record gets Warning and,
        /// in original, the list index of that first record. With only one connection both are the
        /// same session, so a value changed during it is compared with its first reading. Table
        /// data does not count toward the result while the current table is disabled.
        /// </summary>
        public static bool ValidateCurrentSettingsAgainstFirst(SensorIdentification SI)
        {
            bool ret = false;
            bool uctDisabled = false;

            // Trimming first keeps surrounding spaces from reading as a change.
            foreach (Info x in warnings.Where(a => (a.param != a.param.Trim())))
            {
                x.param = x.param.Trim();
            }
            int earliest = CurrentConnectionNumber;
            foreach (Info d in warnings)
            {
                if (d.ConnNumber < earliest) earliest = d.ConnNumber;
            }

            foreach (RecordDataType typ in (RecordDataType[])Enum.GetValues(typeof(RecordDataType)))
            {
                if (!noWarningsFor.Contains(typ))
                {
                    // Flags of this type in the current connection are cleared first, so only the
                    // latest record can carry one and a value that went back to the original loses
                    // its flag.
                    foreach (Info w in warnings.Where(wx => wx.ConnNumber == CurrentConnectionNumber && wx.type == typ))
                    {
                        w.Warning = false;
                    }
                    var match = from y in warnings where y.ConnNumber == CurrentConnectionNumber && y.type == typ orderby y.dt descending select y;
                    if (match.Count() > 0)
                    {
                        Info current = match.First();
                        // Ascending time, so the first reading of the earliest session is the
                        // reference.
                        var origMatch = from x in warnings where x.ConnNumber == earliest && x.type == typ orderby x.dt select x;
                        if (origMatch.Count() > 0)
                        {
                            Info first = origMatch.First();
                            RecordDataType i = current.type;

                            // UserCalibrationTable comes before UserCalibrationTableData in the
                            // enum, so uctDisabled is already set when the table data is compared.
                            // Reordering the enum changes which differences count.
                            if ((current.type == RecordDataType.UserCalibrationTable) && (Fixp(current.param, i) == "D")) uctDisabled = true;
                            if (Fixp(first.param, i) != Fixp(current.param, i))
                            {   // History books won't show a warning if you've gone back to the original DF
                                current.Warning = true;
                                // FillWarningsAndSettingsHistoryForm reads the value to restore
                                // through this index.
                                current.original = warnings.FindIndex(a => a == first);
                                if (!(uctDisabled && current.type == RecordDataType.UserCalibrationTableData)) ret = true; // not orignally on either so don't need to send
                            }
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// True when any continuous-update record of the current or the earliest connection starts
        /// with E, in any of its readings, not only the latest.
        /// </summary>
        public static bool WasContinuousUpdateEnabled()
        {
            int earliest = CurrentConnectionNumber;
            foreach (Info d in warnings)
            {
                if (d.ConnNumber < earliest) earliest = d.ConnNumber;
            }
            bool ret = false;
            foreach (Info x in warnings.Where(wx => ((wx.ConnNumber == CurrentConnectionNumber) || (wx.ConnNumber == earliest)) && (wx.type == RecordDataType.Continuous_update) && (wx.param.StartsWith("E"))))
            {
                ret = true;
            }
            return ret;
        }
        //........................................................
        //   FillWarningsAndSettingsHistoryForm
        //........................................................
        private class lisWitem
        {
            /// <summary>
            /// Index into warnings of the record shown on the row at the same position in lisW.
            /// </summary>
            public int warningIndex;
            /// <summary>
            /// Value to restore on revert: the earliest connection's value for a flagged record,
            /// otherwise the record's own value.
            /// </summary>
            public string originalParam;
        }
        /// <summary>
        /// Parallel to lisW.Items: element j describes row j because both are filled in the same
        /// loop; sorting or removing rows would break the mapping the selection and revert handlers
        /// use.
        /// </summary>
        private lisWitem [] lisWitems ;
        public static modes mode = modes.connecting;

        /// <summary>
        /// Maps a date combo index to its connection number; rebuilt each time the view option
        /// changes.
        /// </summary>
        Dictionary<int, int> dictCbDateIndexToConn;
        /// <summary>
        /// Set while cbViewOption_SelectedIndexChanged selects a date, so the date combo's handler
        /// does not fill the list a second time.
        /// </summary>
        static bool noInfiniteLoopsPlease = false;
        /// <summary>
        /// Lists the records of one connection, or of all when conn is -1, in list order; stored
        /// history follows the current session because LoadSettings appends it. Rows turn red, and
        /// the accept button appears, only when the shown connection is the current one; the revert
        /// controls appear for any flagged watched type but stay disabled until a flagged row is
        /// selected.
        /// </summary>
        private void FillWarningsAndSettingsHistoryForm(int conn = -1)
        {
            if (WarnText == null) WarnText = new Warnings_Language_Text();
            List<lisWitem> getList = new List<lisWitem>();
            lisW.Items.Clear();

            lisW.View = View.Details;
            lisW.FullRowSelect = true;

            // Columns are added once per form instance; later fills only replace the rows.
            if (lisW.Columns.Count ==0)
            {
                lisW.Columns.Add(Local_Resource.GetString("lgx_Date_Time"), 133, HorizontalAlignment.Left);
                lisW.Columns.Add(Local_Resource.GetString("lgx_Command"), 177, HorizontalAlignment.Left);
                lisW.Columns.Add(Local_Resource.GetString("lgx_Value"), 130, HorizontalAlignment.Left);
                lisW.Columns.Add(Local_Resource.GetString("lgx_Warning"), 90, HorizontalAlignment.Left);
                lisW.Columns.Add(Local_Resource.GetString("lgx_Note"), 250, HorizontalAlignment.Left);
            }
            bool show = false;
            bool warning = false;
            bool revertable = false;
            foreach (Info a in warnings)
            {
                if (conn == -1 || a.ConnNumber == conn)
                {

                    string warn = "";
                    string note = "";
                    if (a.Warning)
                    {
                        warn = Local_Resource.GetString("lgx_Warning");
                        note = Local_Resource.GetString("lgx_This_is_different_from_the_ori");
                        // A heater set point starting with 99 gets a heater-off note instead of
                        // the general one.
                        if (a.type == RecordDataType.HeaterSetPoint && a.param.StartsWith("99")) note = Local_Resource.GetString("lgx_Heater_is_turned_off");
                        if (!noWarningsFor.Contains(a.type)) revertable = true;
                    }
                    ListViewItem listItem = new ListViewItem(new string[] {a.dt.ToString("dd/MM/yyyy HH:mm:ss"), WarnText.GetTextForWarningType(a.type),a.displayParam(),warn,note });

                    lisWitem p = new lisWitem();
                    p.warningIndex = warnings.IndexOf(a);
                    // original is set only when a warning is raised; a record not flagged is the
                    // same as the original, so it is its own.
                    p.originalParam = a.Warning ? warnings[a.original].param : a.param;
                    getList.Add(p);
                    if (a.Warning && (conn==CurrentConnectionNumber)) { listItem.ForeColor = Color.Crimson; warning = true; };
                    lisW.Items.Add(listItem);
                    // Each added row is scrolled into view, leaving the last row visible.
                    lisW.Items[lisW.Items.Count-1].EnsureVisible();
                    show = true;
                }

            }
            // An empty result, such as connection 0 when the current one is 1, shows a message
            // instead of rows.
            if (!show) MessageBox.Show(Local_Resource.GetString("lgx_Nothing_to_display_"));


            if (warning) { btnAcceptWarnings.Visible = true; } else { btnAcceptWarnings.Visible = false; };
            if (revertable)
            {
                lblRevertText.Visible = true;
                btnRevert.Visible = true;
                btnRevert.Enabled = false;
            }
            lisWitems = getList.ToArray();
            // A one-shot timer scrolls to the last row again after 500 ms; its handler disables
            // the timer on the first tick.
            System.Windows.Forms.Timer scrollTimer = new System.Windows.Forms.Timer();
            scrollTimer.Interval = 500;
            scrollTimer.Tick += (t, args) =>
            {
                scrollTimer.Enabled = false;
                if (lisW.Items.Count > 0)
                {
                    lisW.Items[lisW.Items.Count - 1].EnsureVisible();
                }
            };
            scrollTimer.Enabled = true;
        }
        /// <summary>
        /// Enables revert when at least one selected row is flagged, finding each row's record
        /// through lisWitems by its position.
        /// </summary>
        private void lisW_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool show = false;
            ListView.SelectedListViewItemCollection c = lisW.SelectedItems;
            if (c.Count > 0)
            {
                for (int i = 0; i < c.Count; i++)
                {
                    ListViewItem s = c[i];
                    int j = lisW.Items.IndexOf(s);
                    if (warnings[lisWitems[j].warningIndex].Warning) show = true;
                }
            }
            if (show)
            {
                btnRevert.Enabled = true;
                btnRevert.Visible = true;
            }
            else
                btnRevert.Enabled = false;
        }
        private void btnOK_click(object sender, EventArgs e)
        {
            Close();
            main.BringToFront();
        }
        /// <summary>
        /// Hides the main window's indicators without clearing any flag; they return when
        /// RecordInfo stores a new value and validation still finds a difference.
        /// </summary>
        private void btnAcceptWarnings_click(object sender, EventArgs e)
        {
            user_accepted_warnings_for_this_connection = true;   // So that only warnings about that connection and no further ones are notified about.
            main.lblWarnings.Visible = false;
            main.btnViewWarnings.Visible = false;
            Close();
        }
        /// <summary>
        /// Runs when the form closes while visible: re-enables the owner window, hides this form
        /// and, depending on the main window's selected tab, starts its wind polling loop or loads
        /// the user calibration table from the sensor if it is not loaded yet.
        /// </summary>
        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Visible)
            {
                Owner.Enabled = true;
                Hide();
                main.BringToFront();

                if (Analogue.Main.IsWindReadingsTabSelected())
                {
                    main.Run_WindPollingLoop();
                }
                if (main.tabControl1.SelectedTab == main.tabUCT)
                {
                    if (!main.UCTloaded)
                    {
                        main.LoadUCTfromSensor();
                    }
                }
            }
        }
        private void cbViewOption_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = '\0';   // it can't be modified
        }

        /// <summary>
        /// Revalidates, rebuilds the date combo with one entry per connection, stamped with the
        /// time of that connection's first record in list order, then picks the connection for the
        /// chosen option: 0 the current one, 1 the previous number with the date combo shown, 2 the
        /// lowest connection with a record dated today, 3 the lowest overall.
        /// </summary>
        void cbViewOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            // First need to build a list of connections so we map date_times to connection number
            if (mode != modes.connecting)
            {
                // Only hides the indicators; showing them is left to
                // ValidateThenShoworHideWarningButton, so accepted warnings stay hidden.
                if (! ValidateCurrentSettingsAgainstFirst(AcuVis2_main.SI))
                {
                    main.lblWarnings.Visible = false;
                    main.btnViewWarnings.Visible = false;
                }
            }
            btnRevert.Enabled = false;
            // For option 2 this value stays when nothing is dated today; it matches no connection,
            // so the nothing-to-display message appears.
            int mostRecent = 32767;
            earliest = 32767;

            cbDateTimeSelect.Items.Clear();
            Dictionary<int, int> connToCbDateIndex = new Dictionary<int, int>();
            dictCbDateIndexToConn = new Dictionary<int, int>();
            int sq = 0;
            foreach (Info a in warnings)
            {
                // mostRecent ends as the smallest connection number among records dated today,
                // e.g. today's sessions 3 and 4 give 3.
                if (a.dt.Date == DateTime.Today.Date) if (a.ConnNumber < mostRecent) mostRecent = a.ConnNumber;
                if (a.ConnNumber < earliest) earliest = a.ConnNumber;
                if (!connToCbDateIndex.ContainsKey(a.ConnNumber))
                {
                    cbDateTimeSelect.Items.Add(a.dt.ToString());
                    dictCbDateIndexToConn.Add(sq, a.ConnNumber);
                    connToCbDateIndex.Add(a.ConnNumber, sq++);
                }
            }
            cbDateTimeSelect.Visible = false;
            int showConnection = 0;
            switch (cbViewOption.SelectedIndex)
            {
                case 0: showConnection = CurrentConnectionNumber; break;
                case 1: showConnection = CurrentConnectionNumber - 1;
                    cbDateTimeSelect.Visible = true;
                    break;
                case 2: showConnection = mostRecent; break;
                case 3: showConnection = earliest; break;
                default: break;
            }
            noInfiniteLoopsPlease = true;
            // Setting the index raises cbDateTimeSelect_SelectedIndexChanged; the flag around it
            // makes that handler return, so the list is filled once, below.
            if (connToCbDateIndex.ContainsKey(showConnection)) cbDateTimeSelect.SelectedIndex = connToCbDateIndex[showConnection];
            noInfiniteLoopsPlease = false;
            lisW.Focus();
            lisW.SelectedIndices.Clear();
            FillWarningsAndSettingsHistoryForm(showConnection);

        }

        /// <summary>
        /// Fills the list for the connection whose date was picked, found through
        /// dictCbDateIndexToConn.
        /// </summary>
        private void cbDateTimeSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (noInfiniteLoopsPlease) return;
            int showConnection = dictCbDateIndexToConn[cbDateTimeSelect.SelectedIndex];

            FillWarningsAndSettingsHistoryForm(showConnection);
            lisW.Focus();
            lisW.SelectedIndices.Clear();
        }
        /// <summary>
        /// Second output of RevertCommand: the pass, counted from 5 down to 0, in which
        /// btnRevert_Click sends that command.
        /// </summary>
        int sequence;
        /// <summary>
        /// Builds the sensor command that restores orgParam and sets sequence: filter speed and
        /// filter length 4, most types 3, output mode and table data 2, table enable 1, baud rate
        /// 0. Types without a case return an empty string at sequence 3.
        /// </summary>
        string RevertCommand(RecordDataType type, string currParam, string orgParam)
        {
            sequence = 3; string ret = "";

            switch (type)
            {
                // Listed rates become the sensor's code digits, e.g. 9600 gives BR2; an unlisted
                // rate is sent as stored.
                case RecordDataType.Baud_rate: string baud = orgParam.Trim();
                    if (baud == "38400") orgParam = "0";
                    if (baud == "19200") orgParam = "1";
                    if (baud == "9600") orgParam = "2";
                    if (baud == "4800") orgParam = "3";
                    if (baud == "2400") orgParam = "4";
                    if (baud == "1200") orgParam = "5";
                    // Pass 0 runs last, and after a BR command btnRevert_Click disconnects, so no
                    // other revert is skipped.
                    sequence = 0;
                    ret = "BR" + orgParam;
                    break;
                case RecordDataType.DatumOffset:
                    orgParam = orgParam.Replace(",", ".");
                    // Parsed invariantly after swapping comma for dot; negatives wrap into the 0
                    // to 360 range and the text is padded to five characters, e.g. "-10" gives
                    // 350, then "00350", then CF00350.
                    decimal orgDatum = decimal.Parse(orgParam, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
                    if (orgDatum < 0) orgDatum += 360;
                    orgParam = orgDatum.ToString();
                    while (orgParam.Length < 5) orgParam = "0" + orgParam;
                    // decimal.ToString uses the current culture, so a comma separator is turned
                    // back into a dot here.
                    ret = "CF" + orgParam.Replace(",", ".");
                    break;
                case RecordDataType.DataFormat:
                    ret = "DF" + orgParam;
                    break;
                case RecordDataType.OutputMode:
                    ret = "DF" + orgParam;
                    sequence = 2;
                    break;
                case RecordDataType.HeaterSetPoint:
                    ret = "HT" + orgParam;
                    break;
                case RecordDataType.UserCalibrationTable:
                    // A "00,D,0000,0000"-style value sends the letter at index 3, here UCD;
                    // otherwise the first character is sent.
                    if (orgParam.Length > 4 && orgParam[2] == ',')
                    {
                        ret = "UC" + orgParam[3];
                    }
                    else
                        ret = "UC" + orgParam.Substring(0, 1);
                    sequence = 1;
                    break;

                case RecordDataType.UserCalibrationTableData:
                    // Not a device command: btnRevert_Click sees this marker and hands the
                    // original value to the main window's table restore instead.
                    ret = "#UCT";
                    sequence = 2;
                    break;

                case RecordDataType.SelectiveFilter:
                    sequence = 3;
                    if (orgParam.StartsWith("D"))
                    {
                        ret = "FLSD";
                    }
                    else
                    {
                        // Re-enabling keeps the sensor's present setting by appending three
                        // characters from index 2 of its reply to FL?S; a selected filter-speed
                        // revert runs in pass 4, before this.
                        string dis = Sensor_USB.Query("FL?S").Substring(2, 3);
                        ret = "FLSE" + dis;
                    }
                    break;
                case RecordDataType.SelectiveFilterSpeed:
                    sequence = 4;
                    ret = "FLSE" + orgParam;
                    break;

                case RecordDataType.Overspeed:
                    ret = "OS" + orgParam;
                    break;
                case RecordDataType.SpeedAndDirectionFilter:
                    // Only the leading letter of the stored value is sent.
                    ret = "FL" + orgParam.Substring(0, 1);
                    sequence = 3;
                    break;
                case RecordDataType.SpeedAndDirectionFilterLength:
                    ret = "FLL" + orgParam;
                    sequence = 4;
                    break;
                case RecordDataType.HeaterCurrentLimit:
                    // A dot in the second position is removed, e.g. "1.5" gives HTL15.
                    if (orgParam.Substring(1, 1) == ".")
                    {
                        orgParam = orgParam.Substring(0, 1) + orgParam.Substring(2);
                    }
                    ret = "HTL" + orgParam;
                    break;
                case RecordDataType.CurrentLoopSettings:
                    ret = "CL" + orgParam;
                    break;
                case RecordDataType.AcousticTemperatureUnits:
                    ret = "ATU" + orgParam;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Only a Yes answer proceeds. It reconnects, then for each pass from sequence 5 down to 0
        /// steps the progress bar and sends the revert of each selected flagged row, plus every
        /// selected calibration table row, whose sequence matches. Afterwards it calls the refresh
        /// routines, revalidates and redraws the current connection.
        /// </summary>
        private void btnRevert_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Local_Resource.GetString("lgx_Are_you_sure_"), Local_Resource.GetString("lgx_Revert"), MessageBoxButtons.YesNoCancel) != DialogResult.Yes) return;
            btnRevert.Enabled = false;
            btnAcceptWarnings.Enabled = false;
            btnOK.Enabled = false;
            lblRevertWait.Visible = true;
            main.StartProgressBar();
            ListView.SelectedListViewItemCollection c = lisW.SelectedItems;

            if (c.Count > 0)
            {
                Sensor_USB.Connect("",null);
                Analogue.Disable_current_loops_and_continuous_update_on_connect();
                // First we do aema to match the output mode with the data format
                for (int seq = 5; seq >=0 ; seq--)
                {
                    main.StepProgressBar();
                    for (int i = 0; i < c.Count; i++)
                    {
                        ListViewItem s = c[i];
                        int j = lisW.Items.IndexOf(s);
                        Info info = warnings[lisWitems[j].warningIndex];
                        // Calibration table rows are sent even when not flagged; RevertCommand is
                        // rebuilt on every pass but its command goes out only in the pass equal to
                        // its sequence.
                        if (info.Warning || info.type == RecordDataType.UserCalibrationTable)
                        {
                            string orgParam = lisWitems[j].originalParam;
                            string RevertComd = RevertCommand(info.type, info.param, orgParam);
                            if (sequence == seq)
                            {
                                if (RevertComd == "#UCT")
                                {
                                    main.RevertUCT(orgParam);
                                }
                                else
                                {
                                    Sensor_USB.Command(RevertComd);
                                    // A baud change ends the session: the sensor gets RSU, the
                                    // user is told, the main window disconnects and the form
                                    // closes, so the refresh below is skipped.
                                    if (RevertComd.StartsWith("BR"))
                                    {
                                        Sensor_USB.Command("RSU");
                                        MessageBox.Show(Local_Resource.GetString("lgx_Disconnecting_due_to_change_of"));
                                        main.Continue_Disconnecting();

                                        Close();
                                        return;
                                    }
                                }
                                // Cleared at once; the validation below can flag the type again if
                                // the recorded values still differ.
                                info.Warning = false;
                            }
                        }
                    }
                }
                Analogue.GetMoreSettings(AcuVis2_main.SI);
                Analogue.UpdateTemperatureAndSetpointDials(false, "");
                Advanced.GetAdvancedTabSettings();
                AcuVis2_main.RecordSensorOutputMode();
                main.CheckIfUCTEnabled();
                Analogue.Enable_current_loops_as_we_disconnect();
                btnRevert.Enabled = false;
                btnAcceptWarnings.Enabled = true;
                btnOK.Enabled = true;
                lblRevertWait.Visible = false;
                main.StopProgressBar();
                // We have reverted those that were not no-warning-type changes so now check if anything remains multiple changes - deleted change results in a still a warning
                if (!ValidateThenShoworHideWarningButton())
                {
                    lblRevertText.Visible = false;
                    btnRevert.Visible = false;
                    MessageBox.Show(Local_Resource.GetString("lgx_All_settings_changed_with_this"), Local_Resource.GetString("lgx_Revert"));
                }
                cbViewOption.SelectedIndex = 0;
                // Called directly as well, because assigning the index it already has raises no
                // change event.
                cbViewOption_SelectedIndexChanged(this, null);
            }
        }

        //========================================================
        // Load and save settings for this sensor
        private static void LoadSettings()
        {
            // The history lives in a fixed folder under the user's Documents, one XML file per
            // serial number; without the folder nothing is loaded and the connection number stays
            // as set.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            string folder = @"\GarneTo_SensorSavedInformation";
            string subdir = path + folder + @"\";
            if (Directory.Exists(subdir))
            {
                // All this session's records are still numbered 1 here, so the serial comes from
                // them.
                string serial_number = GetSerialNumber(MostRecentConnection());
                string filename = subdir + serial_number + ".xml";
                int connNumber = 1;
                if (System.IO.File.Exists(filename))
                {
                    Info[] settings = new Info[0];
                    settingsLoaded = false;
                    try
                    {
                        using (StreamReader sr = new StreamReader(filename))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(fileXmlContainer));
                            fileXmlContainer fxc = (fileXmlContainer)serializer.Deserialize(sr);
                            sr.Close();
                            settings = fxc.data;
                            settingsLoaded = true;
                        }
                    }
                    catch (Exception) { }
                    foreach (Info i in settings)
                    {
                        if (i.ConnNumber > connNumber) connNumber = i.ConnNumber;
                    }
                    // The current session becomes one past the highest stored number, so at least
                    // 2 when a file exists.
                    connNumber++;
                    warnings.ForEach(s => s.ConnNumber = connNumber);
                    CurrentConnectionNumber = connNumber;
                    foreach (Info j in settings)
                    {
                        // Word values are rewritten to the raw forms the sensor reports, e.g.
                        // "Disabled" table to "00,D,0000,0000", so Fixp and displayParam read them
                        // the same way.
                        if (j.type == RecordDataType.UserCalibrationTable && j.param == "Disabled") j.param = "00,D,0000,0000";
                        if (j.type == RecordDataType.SpeedAndDirectionFilter && j.param == "Disabled") j.param = "D";
                        if (j.type == RecordDataType.SpeedAndDirectionFilter && j.param == "Enabled") j.param = "E";
                        if (j.type == RecordDataType.SelectiveFilter && j.param == "Disabled") j.param = "D,010" ;
                        warnings.Add(j);
                    }
                    // A record flagged in an earlier session points, as ValidateCurrentSettingsAgainstFirst
                    // sets it, at the first record of its type in the earliest connection.
                    foreach (Info j in settings.Where(s => s.Warning))
                    {
                        // First always finds a record, because j itself was just added to
                        // warnings.
                        j.original = warnings.IndexOf(warnings.Where(x => x.type == j.type).OrderBy(x => x.ConnNumber).ThenBy(x => x.dt).First());
                    }
                }
                else
                {
                    // No file yet for this serial: the session stays connection 1 and the first
                    // save creates the file.
                    CurrentConnectionNumber = 1;
                    settingsLoaded = true;
                }
            }
        }

        private static void SaveSettings()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            string folder = @"\GarneTo_SensorSavedInformation";
            string subdir = path + folder + @"\";
            try
            {
                // If the folder cannot be created the save is dropped without notice.
                if (!Directory.Exists(subdir))
                {
                    Directory.CreateDirectory(subdir);
                }
            }
            catch (Exception)
            {
                return;
            }

            string serial_number = GetSerialNumber(MostRecentConnection());
            string filename = subdir + serial_number + ".xml";
            // An existing file not read yet is loaded first, and left untouched if it still cannot
            // be read.
            if (File.Exists(filename) && !settingsLoaded)
            {
                LoadSettings();
                if (!settingsLoaded)
                {
                    return;
                }
            }
            fileXmlContainer fxc = new fileXmlContainer();
            foreach (Info v in warnings.Where(a =>(a.param != a.param.Trim())))
            {
                v.param = v.param.Trim();
            }
            // The whole list is written each time, the stored history included.
            fxc.data = warnings.ToArray();
            // Up to six attempts: each failure waits 250 ms, and the counter is compared before
            // decrementing, from 4 down to -1, where the loop gives up.
            int retrys = 4;
            while (true)
            {
                try
                {
                    using (StreamWriter sw = new StreamWriter(filename))
                    {
                        XmlSerializer writer = new XmlSerializer(fxc.GetType());
                        writer.Serialize(sw, fxc);
                        sw.Close();
                        break;
                    }
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(250);
                    if (retrys-- < 0) break;
                }
            }

        }

        /// <summary>
        /// Warns once when the current connection has a continuous-update record starting with E
        /// and the sensor is not analogue.
        /// </summary>
        public static void ShowPopupContinuousUpdateOnDigitalWarningIfNeeded(SensorIdentification SI)
        {
            bool w = false;
            foreach (Info g in warnings)
            {
                if (g.ConnNumber == CurrentConnectionNumber)
                {
                    if ((g.type == RecordDataType.Continuous_update) && g.param.StartsWith("E"))
                    {
                        if (!SI.Is_analogue) w = true;
                    }
                }
            }
            if (w) MessageBox.Show(Local_Resource.GetString("lgx_Con1"),  Local_Resource.GetString("lgx_Con0heading"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

        }

        /// <summary>
        /// Dropping the text helper makes the next fill create a new one.
        /// </summary>
        void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            WarnText = null;
        }


        ///////////////////////////////////////////////////////////////////////






        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WarningsForm));
            this.btnOK = new AcuVis2.RoundedButton();
            this.btnAcceptWarnings = new AcuVis2.RoundedButton();
            this.lisW = new System.Windows.Forms.ListView();
            this.cbViewOption = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbDateTimeSelect = new System.Windows.Forms.ComboBox();
            this.btnRevert = new AcuVis2.RoundedButton();
            this.lblRevertWait = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblRevertText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnOK.ButtonOntopColor = System.Drawing.SystemColors.Control;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_click);
            // 
            // btnAcceptWarnings
            // 
            resources.ApplyResources(this.btnAcceptWarnings, "btnAcceptWarnings");
            this.btnAcceptWarnings.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnAcceptWarnings.ButtonOntopColor = System.Drawing.SystemColors.Control;
            this.btnAcceptWarnings.Name = "btnAcceptWarnings";
            this.btnAcceptWarnings.UseVisualStyleBackColor = true;
            this.btnAcceptWarnings.Click += new System.EventHandler(this.btnAcceptWarnings_click);
            // 
            // lisW
            // 
            resources.ApplyResources(this.lisW, "lisW");
            this.lisW.Name = "lisW";
            this.lisW.UseCompatibleStateImageBehavior = false;
            this.lisW.SelectedIndexChanged += new System.EventHandler(this.lisW_SelectedIndexChanged);
            // 
            // cbViewOption
            // 
            this.cbViewOption.FormattingEnabled = true;
            this.cbViewOption.Items.AddRange(new object[] {
            resources.GetString("cbViewOption.Items"),
            resources.GetString("cbViewOption.Items1"),
            resources.GetString("cbViewOption.Items2"),
            resources.GetString("cbViewOption.Items3")});
            resources.ApplyResources(this.cbViewOption, "cbViewOption");
            this.cbViewOption.Name = "cbViewOption";
            this.cbViewOption.SelectedIndexChanged += new System.EventHandler(this.cbViewOption_SelectedIndexChanged);
            this.cbViewOption.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbViewOption_KeyPress);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbDateTimeSelect
            // 
            this.cbDateTimeSelect.FormattingEnabled = true;
            resources.ApplyResources(this.cbDateTimeSelect, "cbDateTimeSelect");
            this.cbDateTimeSelect.Name = "cbDateTimeSelect";
            this.cbDateTimeSelect.SelectedIndexChanged += new System.EventHandler(this.cbDateTimeSelect_SelectedIndexChanged);
            // 
            // btnRevert
            // 
            resources.ApplyResources(this.btnRevert, "btnRevert");
            this.btnRevert.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnRevert.ButtonOntopColor = System.Drawing.SystemColors.Control;
            this.btnRevert.Name = "btnRevert";
            this.btnRevert.UseVisualStyleBackColor = true;
            this.btnRevert.Click += new System.EventHandler(this.btnRevert_Click);
            // 
            // lblRevertWait
            // 
            resources.ApplyResources(this.lblRevertWait, "lblRevertWait");
            this.lblRevertWait.ForeColor = System.Drawing.Color.Red;
            this.lblRevertWait.Name = "lblRevertWait";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Name = "label2";
            // 
            // lblRevertText
            // 
            resources.ApplyResources(this.lblRevertText, "lblRevertText");
            this.lblRevertText.Name = "lblRevertText";
            // 
            // WarningsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblRevertText);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblRevertWait);
            this.Controls.Add(this.btnRevert);
            this.Controls.Add(this.cbDateTimeSelect);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbViewOption);
            this.Controls.Add(this.lisW);
            this.Controls.Add(this.btnAcceptWarnings);
            this.Controls.Add(this.btnOK);
            this.Name = "WarningsForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.This_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private IContainer components;
        private RoundedButton btnOK;
        private RoundedButton btnAcceptWarnings;
        private ListView lisW;
        private ComboBox cbViewOption;
        private Label label1;
        private ComboBox cbDateTimeSelect;
        /// <summary>
        /// Shown by a fill that finds a flagged watched type, and enabled only while a flagged row
        /// is selected.
        /// </summary>
        private RoundedButton btnRevert;
        private Label lblRevertWait;
        private Label label2;
        /// <summary>
        /// Follows btnRevert, and is hidden again once a revert leaves nothing flagged.
        /// </summary>
        private Label lblRevertText;
        #endregion
    }
}
