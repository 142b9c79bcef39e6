/*
 * Lists sensor host commands from an FThostCommandList, filters them, shows the selected command's
 * details, and lets a developer edit per-command platform flags, comments and display
 * descriptions, saving edits through SerializeToFile. The constructor loads the embedded command
 * XML, and the Load event calls LoadCommandsIntoListView, which fills the platform list, trims
 * commands to the identified sensor and then calls PopulateCommandList. Selecting a row sets
 * selectedCommand, which the edit handlers write to. SaveChanges_to_platforms_disabled stops those
 * handlers from saving while the form fills controls itself. It also queries the listed commands
 * over USB, writes the replies to CSV, and validates typed commands against key:value rules stored
 * in each command's Comment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AcuVis2.Commands;
using Encryption;

namespace AcuVis2
{
    public class frmSensorCommand : Form
    {
        /// <summary>
        /// The first list-view column holds each command's Num, and most handlers use it directly
        /// as an index into GetFullCommandList(), so a command's Num and its position in the full
        /// list are expected to agree.
        /// </summary>
        public FThostCommandList hostCommands;

        /// <summary>
        /// Set by BtnRunCommands_Click from the identified sensor and read by btnSaveToFile_Click
        /// to build the CSV name; the Save button only appears after a run, so a value is present
        /// by then.
        /// </summary>
        string serialNumber;

        /// <summary>
        /// Forwards to the main form's resource manager, which supplies the localized column
        /// headers and message texts used below.
        /// </summary>
        public static System.Resources.ResourceManager Local_Resource
        {
            get
            {
                return AcuVis2_main.Local_Resource;
            }
        }

        /// <summary>
        /// When false, LoadCommandsIntoListView removes every command that does not apply to the
        /// identified sensor; when true, the full list is kept.
        /// </summary>
        private bool Developer_mode
        {
            get
            {
                return developer_mode;
            }

            set
            {
                developer_mode = value;
            }
        }

        public string CommandStartInstructions
        {
            get
            {
                // Each AppendLine adds a line break, so the empty strings produce the blank lines
                // between paragraphs.
                StringBuilder myStringBuilder = new StringBuilder();
                myStringBuilder.AppendLine("Type in the 'Search Commands' box to filter the list of commands displayed.");
                myStringBuilder.AppendLine("");
                myStringBuilder.AppendLine("Select a command in the 'Sensor Host Commands' list to put that query or command in the execute command box and to display Information in the panel on the right.");
                myStringBuilder.AppendLine("You will need to enter any parameters needed for the selected command. ");
                myStringBuilder.AppendLine("");
                myStringBuilder.AppendLine("If a command is valid and has had all needed parameters entered you will be able to execute it here by clicking the execute button or pressing enter.");
                myStringBuilder.AppendLine("");
                myStringBuilder.AppendLine("Commands sent to the sensor and the responses it returns will appear in the lower centre window.");
                return myStringBuilder.ToString();
            }
        }

        /// <summary>
        /// Identification of the connected sensor; LoadCommandsIntoListView closes the form when
        /// this is null.
        /// </summary>
        public SensorIdentification SI;
        bool developer_mode;

        /// <summary>
        /// List-view row whose command text equals the whole upper-cased filter.
        /// PopulateCommandList resets it to -1 only when the filter has two characters or fewer;
        /// otherwise it is only overwritten on an exact match.
        /// </summary>
        public int lviCmdIndex;
        /// <summary>
        /// Reset to -1 on every rebuild of the command list.
        /// </summary>
        public int lviQueryMatchIndex;

        /// <summary>
        /// Command last selected in the list; the comment, platform and description editors write
        /// into this object.
        /// </summary>
        public FThostCommand selectedCommand;
        /// <summary>
        /// Only one fade runs at a time: StartFadeHighlightTimer stops any previous timer before
        /// making a new one.
        /// </summary>
        private Timer fadeTimer;
        /// <summary>
        /// One row per platform position after the pending insert: column 0 is the old index, or -1
        /// for the new slot, and column 1 is the new index. The first Add Platform click builds it
        /// and the second click uses it.
        /// </summary>
        private int[,] platformMapping;
        private int newNumOfPlatforms;
        private int newPlatformInsertPoint;
        /// <summary>
        /// True while the form sets list selections or text boxes itself, so the change handlers do
        /// not prompt or save; it starts true so nothing is saved before a command is selected.
        /// </summary>
        public bool SaveChanges_to_platforms_disabled = true;
        /// <summary>
        /// AllowDecimalPoint alone, with the invariant culture, accepts "12.5" but rejects "-3",
        /// "1,000" and values with surrounding spaces, so such min/max parameters fail validation.
        /// </summary>
        private System.Globalization.NumberStyles numberStyle = System.Globalization.NumberStyles.AllowDecimalPoint;
        private System.Globalization.CultureInfo invariantCulture = System.Globalization.CultureInfo.InvariantCulture;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The list always starts from the embedded XML; the read-only box reports that source, and
        /// Embed and Del file stay hidden until needed.
        /// </summary>
        public frmSensorCommand()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            hostCommands = new FThostCommandList();
            hostCommands.DeserializeFromEmbeddedXML();

            txtLoadedFrom.Text = "Embedded XML";
            txtLoadedFrom.BackColor = SystemColors.Control;
            btnToEmbed.Visible = false;
            btnDelFile.Visible = false;
        }

        void btnToFile_Click(object sender, EventArgs e)
        {
            // After writing the file, the buttons swap so the file just written can be deleted
            // again.
            hostCommands.SerializeToFile();
            btnToFile.Visible = false;
            btnDelFile.Visible = true;
        }

        void btnDelFile_Click(object sender, EventArgs e)
        {
            // Deletes the file at the path hostCommands reports for its temporary config XML; the
            // Del file button then hides.
            System.IO.File.Delete(hostCommands.PathToTempConfigXMLfile());
            btnDelFile.Visible = false;
        }

        void btnToEmbed_Click(object sender, EventArgs e)
        {
            // Encrypt the XML and save as an embedded file.
            EncodeDecode.InitialiseKeys();
            // The embedded resource is read only to learn how many commands it holds; the package
            // written later comes from the in-memory list.
            System.IO.StreamReader fs = new System.IO.StreamReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("AcuVis2.Commands.HCL.xml"));
            String Temp = fs.ReadToEnd();
            fs.Close();
            Temp = EncodeDecode.SimpleDecrypt(Temp, 0);

            xmlPackage package = new xmlPackage();
            var serializer = new System.Xml.Serialization.XmlSerializer(package.GetType());
            // read file as string
            using (System.IO.TextReader textReader = new System.IO.StringReader(Temp))
            {
                package = (xmlPackage)serializer.Deserialize(textReader);
            }
            FThostCommand[] cmdList = package.hostcommandList;
            string[] platformList = package.PlatformList;
            fs.Close();

            // If the in-memory list has less commands than the loaded one it means some commands are missing, so do not update the loaded one.
            FThostCommand[] cmdListInUse = hostCommands.GetFullCommandList();
            // Example: a resource with 120 commands and 118 in memory throws here and nothing is
            // written; 120 or more in memory continues.
            if (cmdListInUse.Count() < cmdList.Count())
            {
                throw new Exception("Some commands may be missing - unable to embed");
            }

            // From here on the in-memory commands and platform list replace whatever was read from
            // the resource.
            cmdList = cmdListInUse;
            platformList = hostCommands.GetPlatformList();

            // make a package
            String EmbedFileName = hostCommands.PathToEmbedHCLfile();
            var package2 = new xmlPackage();
            package2.PlatformList = platformList;
            package2.hostcommandList = cmdList;
            var serializer2 = new System.Xml.Serialization.XmlSerializer(package2.GetType());
            // write string then encrypt and store embedded HCL
            String embedString = "";
            using (System.IO.TextWriter textWriter = new System.IO.StringWriter())
            {
                serializer2.Serialize(textWriter, package2);
                // The XML is encrypted as a whole string before it is written.
                embedString = EncodeDecode.SimpleEncrypt(textWriter.ToString());
            }
            // StreamWriter with only a path overwrites any existing file at the embed location.
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(EmbedFileName))
            {
                sw.Write(embedString);
                sw.Close();
            }
            MessageBox.Show("Serialised and written to embedded file location. You need to delete the saved file to ensure the embedded version is loaded on next restart.");
        }

        void frmSensorCommand_Load(object sender, EventArgs e)
        {
            // Passes the combo box's current index and filter text; an index of -1 is mapped to 0
            // inside.
            LoadCommandsIntoListView(lvCommands, cbCommandType.SelectedIndex, txtFilterCommandList.Text);
        }

        public void LoadCommandsIntoListView(ListView lvCommands, int cbCommandTypeSelectedIndex, string txtFilterCommandListText)
        {
            // Hides a button on the main form while this form is in use.
            Analogue.Main.btnSales.Visible = false;
            // Setting the index fires CbCommandType_SelectedIndexChanged when the index actually
            // changes, which rebuilds the list once before the explicit rebuild at the end.
            cbCommandType.SelectedIndex = 0;

            lvCommands.View = View.Details;
            lvCommands.FullRowSelect = true;
            lvCommands.Columns.Clear();
            // Column 0 has width 0: it holds the command Num used as the key but is not shown. The
            // 400-wide last column receives results from Run Commands.
            lvCommands.Columns.Add("", 0);
            lvCommands.Columns.Add(Local_Resource.GetString("lgx_Command"), 60);
            lvCommands.Columns.Add(Local_Resource.GetString("lgx_Description"), 308);
            lvCommands.Columns.Add("", 400);

            lisPlatforms.Items.Clear();
            // The guard keeps the platform and comment handlers from saving while the form fills
            // the controls itself, and until a command is selected.
            SaveChanges_to_platforms_disabled = true;
            // Items are added in PlatformList order, so list item i pairs with each command's
            // Flag[i].
            foreach (String p in hostCommands.PlatformList)
            {
                lisPlatforms.Items.Add(p);
            }
            // Saving is re-enabled here only if a command is already selected.
            SaveChanges_to_platforms_disabled = selectedCommand == null;

            if (SI != null)
            {
                lblSensor.Text = SI.FT_product_name + SI.FT_product_variant;
                lblSensorVer.Text = SI.FT_product_version;
                lblSoftVer.Text = SI.SensorSoftwareVersion;
                if (!Developer_mode)
                {
                    try
                    {
                        // On failure the user is told and the form closes instead of showing a
                        // partial list.
                        hostCommands.RemoveExceptForThisSensor(SI);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(Local_Resource.GetString("lgx_There_was_an_error_getting_inf"));
                        this.Close();
                        return;
                    }
                }
                // If filtering leaves no commands there is nothing to show, so the form closes.
                if (hostCommands.GetFullCommandList().Length == 0)
                {
                    MessageBox.Show(Local_Resource.GetString("lgx_There_are_no_commands_availabl"));
                    this.Close();
                    return;
                }
            }
            else
            {
                this.Close();
            }
            // A combo box with no selection reports -1; that is treated as "All commands".
            if (cbCommandTypeSelectedIndex < 0)
            {
                cbCommandTypeSelectedIndex = 0;
            }
            PopulateCommandList(lvCommands, cbCommandTypeSelectedIndex, txtFilterCommandListText);
        }

        /// <summary>
        /// Rebuilds the list view from one of three sources chosen by the combo index: 0 all
        /// commands, 1 read commands, 2 read commands with no parameters, which also shows Run
        /// Commands. Any other index returns with the list cleared. Only commands marked visible
        /// are listed.
        /// </summary>
        public void PopulateCommandList(ListView lvCommands, int cbCommandTypeSelectedIndex, string txtFilterCommandListText)
        {
            bool PopThis = true;
            if (txtFilterCommandListText.Length <= 2) { lviCmdIndex = -1; }
            if (PopThis) { lvCommands.Items.Clear(); }
            // Run, Save and the saved label are hidden on every rebuild, so Save reappears only
            // after a new run.
            btnRunCommands.Visible = false;
            btnSaveToFile.Visible = false;
            lblSaved.Visible = false;

            FThostCommand[] list;

            switch (cbCommandTypeSelectedIndex)
            {
                default:
                    return;
                case 0:
                    list = hostCommands.GetFullCommandList();
                    break;
                case 1:
                    list = hostCommands.GetReadOnlyCommandList();
                    break;
                case 2:
                    list = hostCommands.GetReadOnlyWithNoParametersCommandList();
                    btnRunCommands.Visible = true;
                    break;
            }

            bool FilterList = txtFilterCommandListText != "";
            string txtFilterUpper = txtFilterCommandListText.ToUpper();
            bool OnlyTwo = (txtFilterUpper.Length == 2);
            lviQueryMatchIndex = -1;
            foreach (FThostCommand c in list)
            {
                if (c.visible)
                {
                    // Display text is MainCmd, then "?" for read commands, then SubCmd unless it
                    // is "-". For example MainCmd "XY", Rw "R" and SubCmd "1" give "XY?1".
                    string strCmd = c.MainCmd;
                    if (c.Rw == "R")
                    {
                        strCmd = strCmd + "?";
                    }
                    if (!(c.SubCmd == "-"))
                    {
                        strCmd = strCmd + c.SubCmd;
                    }

                    // An empty filter shows everything. A two-character filter matches only by
                    // command prefix; longer filters also match the description text. A filter
                    // that begins with the whole command, such as "XY?123" for "XY?", still shows
                    // that command.
                    if (!FilterList || ((!OnlyTwo && c.CmdDescription.ToUpper().Contains(txtFilterUpper)) || strCmd.ToUpper().StartsWith(txtFilterUpper) || (txtFilterUpper.StartsWith(strCmd))))
                    {
                        // Column 0 carries Num, which the selection and run handlers parse back
                        // into an index.
                        ListViewItem lvi = new ListViewItem(new string[] { c.Num.ToString(), strCmd, c.CmdDescription });
                        if (PopThis) { lvCommands.Items.Add(lvi); }
                        int currIndex = lvCommands.Items.Count - 1;
                        // An exact match between the command text and the upper-cased filter
                        // records that row's index.
                        if (strCmd == txtFilterUpper)
                        {
                            lviCmdIndex = currIndex;
                        }
                    }
                }
            }
        }

        void LvCommands_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection si = lvCommands.SelectedItems;
            if (si.Count > 0)
            {
                // The hidden column 0 holds Num, which is used as the index into the full list.
                int numInList = Int32.Parse(si[0].Text);
                selectedCommand = hostCommands.GetFullCommandList()[numInList];
                // Raised before the text boxes are filled, because setting txtComment.Text fires
                // its TextChanged handler, which would otherwise write back and start a save
                // timer.
                SaveChanges_to_platforms_disabled = true;
                txtCommandSyntax.Text = selectedCommand.CommandSyntax;
                txtCommandSyntaxDescription.Text = ExpandEolChars(selectedCommand.CommandSyntaxDescription);
                txtAnswerFormat.Text = selectedCommand.AnswerFormat;
                txtAnswerFormatDescription.Text = ExpandEolChars(selectedCommand.AnswerFormatDescription);
                txtPlatforms.Text = selectedCommand.Platforms;
                txtComment.Text = ExpandEolChars(selectedCommand.Comment);
                txtDescriptionShow.Text = ExpandEolChars(selectedCommand.DescriptionToShow);
                lblNum.Text = selectedCommand.Num.ToString();
                // Get is enabled only when a per-command description file exists for this Num.
                if (DevCmdNumDescIO.Exists(selectedCommand.Num))
                {
                    btnGet.BackColor = System.Drawing.Color.LightGreen;
                    btnGet.Enabled = true;
                }
                else
                {
                    btnGet.BackColor = System.Drawing.Color.Gray;
                    btnGet.Enabled = false;
                    // This button will be green because a file exists on disk. Otherwise it is grey and not enabled.
                }
                // A command with no flags yet gets an all-false array sized to the current
                // platform count; an existing Flag must have at least that many entries for the
                // loop below.
                if (selectedCommand.Flag == null)
                {
                    selectedCommand.Flag = new bool[lisPlatforms.Items.Count];
                }
                // Each SetSelected fires lisPlatforms_SelectedIndexChanged; the guard stops those
                // calls from prompting or saving until all flags are shown.
                SaveChanges_to_platforms_disabled = true;
                for (int i = 0; i < lisPlatforms.Items.Count; i++)
                {
                    lisPlatforms.SetSelected(i, selectedCommand.Flag[i]);
                }
                SaveChanges_to_platforms_disabled = false;
            }
        }

        void btnGet_Click(object sender, EventArgs e)
        {
            if (selectedCommand == null) return;
            // Loads the file's text into the box only; nothing is stored until Save is pressed.
            // Yellow marks that the file was loaded.
            txtDescriptionShow.Text = DevCmdNumDescIO.Load(selectedCommand.Num);
            btnGet.BackColor = System.Drawing.Color.Yellow;
        }

        void CbCommandType_Keypress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = '\0'; // stops the combobox from also showing another item.
        }

        void CbCommandType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Each change of command type rebuilds the list with the current filter.
            PopulateCommandList(lvCommands, cbCommandType.SelectedIndex, txtFilterCommandList.Text);
        }

        void txtFilterCommandList_TextChanged(object sender, System.EventArgs e)
        {
            // Runs on every keystroke, so the list narrows as the user types.
            PopulateCommandList(lvCommands, cbCommandType.SelectedIndex, txtFilterCommandList.Text);
        }

        void btnReviewCommand_Click(object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection si = lvCommands.SelectedItems;
            // Opens a non-modal review window only when exactly one row is selected; zero or
            // several selected rows do nothing.
            if (si.Count == 1)
            {
                int numInList = Int32.Parse(si[0].Text);
                ReviewCommand newForm = new ReviewCommand(hostCommands.GetFullCommandList()[numInList]);
                newForm.Show();
            }
        }

        /// <summary>
        /// Sends every listed command's syntax to the sensor in list order and stores each reply in
        /// the row's fourth column. The button only shows for read commands with no parameters. The
        /// sensor is identified first so the CSV name can carry its serial number.
        /// </summary>
        void BtnRunCommands_Click(object sender, System.EventArgs e)
        {
            Sensor_USB.Connect();
            SensorIdentification si = new SensorIdentification();
            si.IdentifySensor();

            serialNumber = si.TxtSensorSerialNumber.Trim();

            // Current loops and continuous update are switched off for the run and switched back
            // on before disconnecting.
            Analogue.Disable_current_loops_and_continuous_update_on_connect();
            foreach (ListViewItem lvi in lvCommands.Items)
            {
                int intNum = Int32.Parse(lvi.SubItems[0].Text);
                HighlightListViewRow(lvCommands, new ListViewItem[] { lvi });
                lvi.EnsureVisible();
                // Lets the window repaint the highlighted row before the blocking query; it also
                // lets other queued events run during the loop.
                Application.DoEvents();
                string result = Sensor_USB.Query(hostCommands.GetFullCommandList()[intNum].CommandSyntax, false);
                // Rows are built with three subitems, so the first run adds a fourth; later runs
                // overwrite it.
                if (lvi.SubItems.Count < 4)
                {
                    lvi.SubItems.Add("test");
                }
                lvi.SubItems[3].Text = result;
            }
            // An empty array clears every highlight once the run ends.
            HighlightListViewRow(lvCommands, new ListViewItem[] { });
            Analogue.Enable_current_loops_as_we_disconnect();
            Sensor_USB.Disconnect();
            btnSaveToFile.Visible = true;
        }

        /// <summary>
        /// Resets every row to the default colors, then colors the given rows: with blue 0 they
        /// take the system highlight; otherwise the back color is RGB(255,255,blue), a yellow tint
        /// that gets paler as blue rises. Color.FromArgb accepts only 0 to 255, so blue must stay
        /// in that range.
        /// </summary>
        public void HighlightListViewRow(ListView lv, ListViewItem[] lvi, int blue = 0)
        {
            lv.Items.Cast<ListViewItem>().ToList().ForEach((item) =>
            {
                item.BackColor = SystemColors.Window;
                item.ForeColor = SystemColors.WindowText;
            });

            lvi.Cast<ListViewItem>().ToList().ForEach((item) =>
            {
                if (blue == 0)
                {
                    item.BackColor = SystemColors.Highlight;
                    item.ForeColor = SystemColors.HighlightText;
                }
                else
                {
                    item.BackColor = Color.FromArgb(255, 255, blue);
                }
            });
        }

        /// <summary>
        /// Holds the rows in a yellow tint, then fades them to white. Ticks are 100 ms; the first
        /// 10 ticks only count down, about one second. Then blue goes 90, 130, 170, 210, 250, and
        /// at 290 the highlight clears and the timer stops. Lists with more than 10 items skip the
        /// fade and clear on the first tick after the wait.
        /// </summary>
        public void StartFadeHighlightTimer(ListView lv, ListViewItem[] rows)
        {
            int blue = 50;
            int wait = 10;
            if (fadeTimer != null)
            {
                // Stopping the old timer keeps two fades from fighting over the same rows' colors.
                fadeTimer.Stop();
            }

            fadeTimer = new Timer();
            fadeTimer.Interval = 100;
            fadeTimer.Tick += delegate (object t, EventArgs args)
            {
                if (wait > 0)
                {
                    wait--;
                }
                else
                {
                    blue = blue + 40;

                    if (lv.Items.Count > 10)
                    {
                        // 256 is over the limit, so the branch below clears the highlight at once.
                        blue = 256;
                    }

                    if (blue > 255)
                    {
                        rows = new ListViewItem[] { };
                        HighlightListViewRow(lv, rows);
                        fadeTimer.Enabled = false;
                    }
                    else
                    {
                        HighlightListViewRow(lv, rows, blue);
                    }
                }
            };
            fadeTimer.Enabled = true;
        }

        void btnSaveToFile_Click(object sender, EventArgs e)
        {
            // Only the part of the serial number before the first comma goes into the file name.
            int charpos = serialNumber.IndexOf(",");
            if (charpos > -1)
            {
                serialNumber = serialNumber.Substring(0, charpos);
            }
            // The name has minute resolution, so two saves in the same minute for the same sensor
            // use the same name, and the later one overwrites the earlier.
            String filename = DateTime.Now.ToString("yyyyMMdd_HHmm") + "_" + serialNumber + ".csv";
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(SavePath(filename)))
            {
                foreach (ListViewItem lvi in lvCommands.Items)
                {
                    // Writes one line per row: the description in column 2 and the run result in
                    // column 3, which exists only after a run.
                    sw.WriteLine(csvField(lvi.SubItems[2].Text) + "," + csvField(lvi.SubItems[3].Text));
                }
                sw.Close();
            }
            lblSaved.Text = "Saved to " + filename;
            lblSaved.Visible = true;
        }

        /// <summary>
        /// Removes every CR and then turns each LF into CRLF so a multiline TextBox shows the
        /// breaks. "a\r\nb" and "a\nb" both become "a\r\nb", and a lone "\r" is dropped. Null
        /// passes through as null.
        /// </summary>
        public static String ExpandEolChars(String s)
        {
            if (s == null)
            {
                return null;
            }
            else
            {
                return s.Replace("\r", "").Replace("\n", "\r\n");
            }
        }

        /// <summary>
        /// Quotes a CSV field when it contains CR, LF, a space, a comma or a double quote, and
        /// doubles each inner double quote. For example, say "hi" becomes "say ""hi""" with outer
        /// quotes; plain text such as abc is returned unchanged.
        /// </summary>
        private String csvField(String s)
        {
            String d = "\"";
            String chars = "\r\n ," + d;
            bool needsQuotes = false;
            for (int i = 0; i < chars.Length; i++)
            {
                if (s.IndexOf(chars[i]) > -1) { needsQuotes = true; }
            }
            s = s.Replace(d, d + d);
            if (needsQuotes) { s = d + s + d; }
            return s;
        }

        /// <summary>
        /// Builds the path in the user's Personal folder under FTsensorData, creating that folder
        /// on first use; a trailing backslash is added when missing so the parts join correctly.
        /// </summary>
        private string SavePath(String filename)
        {
            String TargetPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (!TargetPath.EndsWith(@"\"))
            {
                TargetPath = TargetPath + @"\";
            }
            string subPath = "FTsensorData";
            if (!System.IO.Directory.Exists(TargetPath + subPath))
            {
                System.IO.Directory.CreateDirectory(TargetPath + subPath);
            }
            TargetPath = TargetPath + subPath + @"\";
            return TargetPath + filename;
        }

        /// <summary>
        /// Works in two clicks, and txtPlatformToAdd.Enabled records which click this is. The first
        /// click checks the list box against PlatformList, inserts a placeholder and labels each
        /// item with its old and new index. The second click, with a name entered, inserts the
        /// platform, remaps every command's flags, saves and exits. An empty name on the second
        /// click does nothing and leaves the box enabled.
        /// </summary>
        void btnAddPlatform_Click(object sender, EventArgs e)
        {
            if (!txtPlatformToAdd.Enabled)
            {
                txtPlatformToAdd.Enabled = true;

                List<String> platforms = hostCommands.PlatformList.ToList();
                int i = 0;
                foreach (object o in lisPlatforms.Items)
                {
                    // The list box must match PlatformList item by item, or the mapping would pair
                    // flags with the wrong platforms.
                    if (o.ToString() != platforms[i++]) { throw new Exception("Error #1"); }
                }
                // The new platform goes after the first selected item; with nothing selected
                // SelectedIndex is -1, so it goes first.
                int newPlatformIndex = lisPlatforms.SelectedIndex + 1;

                lisPlatforms.Items.Insert(newPlatformIndex, "(to go here?)");

                newNumOfPlatforms = lisPlatforms.Items.Count;
                platformMapping = new int[newNumOfPlatforms, 2];

                int oldPlatformIndex = 0;
                // Example: A, B, C with B selected gives insert point 2 and rows (0,0), (1,1),
                // (2,2), (2,3). The old index does not advance past the new slot, so C keeps old
                // index 2; the next line then marks row 2 as -1 for the new slot.
                for (int i2 = 0; i2 < newNumOfPlatforms; i2++)
                {
                    platformMapping[i2, 0] = oldPlatformIndex;
                    platformMapping[i2, 1] = i2;
                    if (i2 != newPlatformIndex) { oldPlatformIndex++; }
                }
                platformMapping[newPlatformIndex, 0] = -1;

                newPlatformInsertPoint = newPlatformIndex;
                for (int i2 = 0; i2 < lisPlatforms.Items.Count; i2++)
                {
                    String newItemName = lisPlatforms.Items[i2].ToString();
                    // Items become labels such as "0,0 A" and "-1,2 (to go here?)", so the list no
                    // longer matches PlatformList until the application restarts.
                    newItemName = platformMapping[i2, 0] + "," + platformMapping[i2, 1] + " " + newItemName;
                    lisPlatforms.Items[i2] = newItemName;
                }
            }
            else
            {
                if (txtPlatformToAdd.Text != "")
                {
                    List<String> platforms = hostCommands.PlatformList.ToList();
                    platforms.Insert(newPlatformInsertPoint, txtPlatformToAdd.Text);
                    hostCommands.PlatformList = platforms.ToArray();

                    FThostCommand[] fullCommands = hostCommands.GetFullCommandList();
                    for (int i2 = 0; i2 < fullCommands.Length; i2++)
                    {
                        bool[] oldFlags = fullCommands[i2].Flag;
                        // The new platform's flag stays false for every command; every other flag
                        // moves from its old index to its new one.
                        bool[] newFlags = new bool[newNumOfPlatforms];
                        for (int i3 = 0; i3 < newNumOfPlatforms; i3++)
                        {
                            if (platformMapping[i3, 0] != -1)
                            {
                                newFlags[platformMapping[i3, 1]] = oldFlags[platformMapping[i3, 0]];
                            }
                        }
                        fullCommands[i2].Flag = newFlags;
                    }
                    // The list box items and in-memory state still carry the temporary labels, so
                    // after saving the application exits and reloads cleanly on the next start.
                    hostCommands.SerializeToFile();
                    MessageBox.Show("Platform added. \r\nNow Terminating application to ensure all previous information is flushed");
                    Application.Exit();
                }
            }
        }

        void lisPlatforms_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Saves a toggle only when the form is not filling the list itself and the Save
            // platform changes box is ticked; each toggle asks for confirmation.
            if (!(SaveChanges_to_platforms_disabled) && chkSavePlatformChanges.Checked)
            {
                if (MessageBox.Show("Update command " + selectedCommand.Num, "", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    for (int i = 0; i < lisPlatforms.Items.Count; i++)
                    {
                        // Yes copies every item's selection state into Flag before saving. No
                        // leaves Flag unchanged while the list keeps the toggle.
                        selectedCommand.Flag[i] = lisPlatforms.GetSelected(i);
                    }
                    hostCommands.SerializeToFile();
                    lvCommands.Focus();
                }
            }
        }

        /// <summary>
        /// Delays comment saves; only the most recent timer stays alive.
        /// </summary>
        System.Windows.Forms.Timer updateShortlyTimer;

        /// <summary>
        /// Each edit stores the text in the command at once but saves only 5 seconds after the last
        /// keystroke. Typing with pauses shorter than 5 seconds therefore writes the file once,
        /// after the final pause.
        /// </summary>
        void txtComment_TextChanged(object sender, EventArgs e)
        {
            if (!(SaveChanges_to_platforms_disabled))
            {
                selectedCommand.Comment = txtComment.Text;

                if (updateShortlyTimer != null)
                {
                    // The previous pending save is cancelled and released so only the latest one
                    // fires.
                    updateShortlyTimer.Stop();
                    updateShortlyTimer.Dispose();
                }

                updateShortlyTimer = new Timer();
                updateShortlyTimer.Interval = 5000;
                updateShortlyTimer.Tick += delegate (object t, EventArgs args)
                {
                    updateShortlyTimer.Enabled = false;
                    hostCommands.SerializeToFile();
                };
                updateShortlyTimer.Enabled = true;
            }
        }
        void txtDescriptionShow_TextChanged(object sender, EventArgs e)
        {

        }

        void btnSaveDescriptionToShow_Click(object sender, EventArgs e)
        {
            // Save writes the whole command list. With Delete File ticked, the per-command file is
            // removed and Get is disabled. With no command selected there is nothing to save.
            if (selectedCommand == null) return;
            // Stores the box text as shown, including the CRLF breaks that ExpandEolChars
            // produced.
            selectedCommand.DescriptionToShow = txtDescriptionShow.Text;
            hostCommands.SerializeToFile();

            if (chkDeleteFileAfterSaveFromFile.Checked)
            {
                if (DevCmdNumDescIO.Exists(selectedCommand.Num))
                {
                    DevCmdNumDescIO.Delete(selectedCommand.Num);
                }
                btnGet.BackColor = System.Drawing.Color.Gray;
                btnGet.Enabled = false;
            }

            lvCommands.Focus();
        }
        /// <summary>
        /// Reads the Comment as lines of key:value and returns the text after the first colon of
        /// the first line whose key matches exactly, case-sensitive and untrimmed. For example,
        /// Comment "len:8\nregex:a:b" gives "8" for "len" and "a:b" for "regex". Returns "" for a
        /// null command, a null Comment or no match.
        /// </summary>
        public static String GetCommandCommentParam(FThostCommand c, String key)
        {
            if (c == null || c.Comment == null) { return ""; }

            foreach (String line in c.Comment.Split('\n'))
            {
                String line2 = line.Replace("\r", "");
                int i = line2.IndexOf(":");
                if (i > -1)
                {
                    string k = line2.Substring(0, i);
                    string v = line2.Substring(i + 1);

                    if (key == k)
                    {
                        return v;
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Checks a typed command against its definition. Read commands need a "?". With no
        /// Comment, the simplified text must equal comparableName exactly. Otherwise each key:value
        /// line of the Comment is applied in order to the parameter text that follows the name.
        /// With ValidIfUnderLength set, input that is not longer than the name, or that is shorter
        /// than a len rule, counts as valid so far.
        /// </summary>
        public bool ValidateEnteredCommand(string strCmd, FThostCommand command, bool ValidIfUnderLength = false)
        {
            strCmd = CommandDetail.Simplify(strCmd);
            bool strCmdIsGood = true;
            if (command.Rw == "R")
            {
                if (!(strCmd.Contains("?")))
                {
                    strCmdIsGood = false;
                }
            }
            int parsedLength = command.comparableName().Length;
            if (command.Comment != null)
            {
                string strValue = "";
                // The parameter text is whatever follows the command name; when the input is no
                // longer than the name it stays empty.
                if (strCmd.Length > parsedLength)
                {
                    strValue = strCmd.Substring(parsedLength);
                }
                else if (ValidIfUnderLength)
                {
                    return true;
                }
                // The prefix check applies only in strict mode; in lenient mode longer input
                // reaches the rules without it.
                if (!ValidIfUnderLength && (!(strCmd.StartsWith(command.comparableName()))))
                {
                    return false;
                }
                foreach (string line in command.Comment.Split('\n'))
                {
                    String line2 = line.Replace("\r", "");
                    int i = line2.IndexOf(":");
                    if (i > -1)
                    {
                        string k = line2.Substring(0, i);
                        string v = line2.Substring(i + 1);

                        if (k == "len")
                        {
                            // len is the required total length of the simplified command. For
                            // len:8, a 6-character input returns true in lenient mode, while 9
                            // characters fail.
                            if (strCmd.Length != Int32.Parse(v))
                            {
                                if (strCmdIsGood && (strCmd.Length < Int32.Parse(v)) && ValidIfUnderLength)
                                {
                                    strCmdIsGood = true;
                                    return strCmdIsGood;
                                }
                                else
                                {
                                    strCmdIsGood = false;
                                }
                            }
                        }
                        if (k == "regex")
                        {
                            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(v);
                            // Match succeeds if the pattern is found anywhere in the parameter
                            // text unless the pattern itself is anchored.
                            if (!(r.Match(strValue).Success))
                            {
                                strCmdIsGood = false;
                            }
                        }
                        if (k == "max" || k == "min")
                        {
                            // The value has the form "PARAM limit": the parameter name, a space,
                            // then the numeric bound.
                            int i2 = v.IndexOf(" ");
                            string paramName = v.Substring(0, i2);
                            decimal limit = Decimal.Parse(v.Substring(i2 + 1), numberStyle, invariantCulture);
                            int n = command.CommandSyntax.IndexOf(paramName) - 4; // Minus 4 to find the corresponding character in the command.
                            int paramLength = paramName.Length;
                            // Example: if PARAM sits at index 10 of CommandSyntax, n is 6 and the
                            // value is read from characters 6 onward, as many as the name is long.
                            // Input too short to hold it fails.
                            if (strCmd.Length >= (n + paramLength))
                            {
                                string val1 = strCmd.Substring(n, paramLength);
                                decimal decValue;
                                if (Decimal.TryParse(val1, numberStyle, invariantCulture, out decValue))
                                {
                                    if (((k == "max") && (decValue > limit)) ||
                                        ((k == "min") && (decValue < limit)))
                                    {
                                        strCmdIsGood = false;
                                    }
                                }
                                else
                                {
                                    strCmdIsGood = false;
                                }
                            }
                            else
                            {
                                strCmdIsGood = false;
                            }
                        }
                        // An allow value equal to the parameter text sets the result back to true,
                        // overriding earlier failures, including the "?" check. Rules on later
                        // lines can still fail it.
                        if (k == "allow" && v == strValue)
                        {
                            strCmdIsGood = true;
                        }
                    }
                }
            }
            else if (!(command.comparableName() == strCmd))
            {
                strCmdIsGood = false;
            }
            return strCmdIsGood;
        }
        /// <summary>
        /// If exactly one row is selected in the main form's command list and the input starts with
        /// that command's name, the selection wins. Otherwise the visible command with the longest
        /// name that prefixes the input is returned, the first one found on a tie, or null when
        /// none matches.
        /// </summary>
        public FThostCommand _FindCommand(string enteredCommand)
        {
            enteredCommand = CommandDetail.Simplify(enteredCommand);
            ListView.SelectedListViewItemCollection si = Analogue.Main.lvCommands.SelectedItems;

            if (si.Count == 1)
            {
                int numInList = Int32.Parse(si[0].Text);
                FThostCommand ctemp = hostCommands.GetFullCommandList().First(ea => ea.Num == numInList);
                if (enteredCommand.StartsWith(ctemp.comparableName()))
                {
                    return ctemp;
                }
            }
            int baselength = 0;
            FThostCommand foundCommand = null;
            foreach (FThostCommand fc in hostCommands.GetFullCommandList())
            {
                if (fc.visible)
                {
                    if (enteredCommand.StartsWith(fc.comparableName()))
                    {
                        if (fc.comparableName().Length > baselength)
                        {
                            baselength = fc.comparableName().Length;
                            foundCommand = fc;
                        }
                    }
                }
            }

            return foundCommand;
        }
        /// <summary>
        /// Input of 0 or 1 characters returns null. Otherwise it first gathers visible commands
        /// whose name prefixes the input and that pass lenient validation. If none are found and
        /// ValidIfUnderLength is set, it also accepts input that is the start of a name, so "XY"
        /// finds "XYZ?". The longest name wins, the first in list order on a tie.
        /// </summary>
        public FThostCommand FindCommand(string enteredCommand, bool ValidIfUnderLength = false)
        {
            FThostCommand foundCommand = null;
            if (enteredCommand.Length > 1)
            {
                List<FThostCommand> possibleMatchList = new List<FThostCommand>();
                enteredCommand = CommandDetail.Simplify(enteredCommand);
                foreach (FThostCommand fc in hostCommands.GetFullCommandList())
                {
                    if (fc.visible && enteredCommand.StartsWith(fc.comparableName()))
                    {
                        if (ValidateEnteredCommand(enteredCommand, fc, true))
                        {
                            possibleMatchList.Add(fc);
                        }
                    }
                }
                if (possibleMatchList.Count() == 0 & ValidIfUnderLength)
                { // Valid if user enters enough of the command to make a valid command incomplete but not too much.
                    foreach (FThostCommand fc in hostCommands.GetFullCommandList())
                    {
                        string fcName = fc.comparableName();
                        // The name is cut to the input's length, so the test asks whether the
                        // input begins the command name.
                        if (fcName.Length > enteredCommand.Length)
                        {
                            fcName = fcName.Substring(0, enteredCommand.Length);
                        }
                        if (fc.visible && enteredCommand.StartsWith(fcName))
                        {
                            possibleMatchList.Add(fc);
                        }
                    }
                }
                int longestLength = 0;
                List<FThostCommand> possibleMatchList2 = new List<FThostCommand>();
                foreach (FThostCommand fc in possibleMatchList)
                {
                    if (fc.comparableName().Length > longestLength)
                    {
                        longestLength = fc.comparableName().Length;
                    }
                }
                if (possibleMatchList.Count > 0)
                {
                    if (possibleMatchList2.Count > 0)
                    {
                        longestLength = possibleMatchList2.Max(x => (x.comparableName().Length));
                        foundCommand = possibleMatchList2.Where(x => (x.comparableName().Length == longestLength)).First();
                    }
                    else
                    {
                        if (longestLength > 0)
                        {
                            foundCommand = possibleMatchList.First(a => (a.comparableName().Length == longestLength));
                        }
                        else
                        {
                            foundCommand = possibleMatchList.First();
                        }
                    }
                }
                else if (ValidIfUnderLength)
                {
                    // Last fallback: any command, visible or not, whose MainCmd prefixes the input
                    // and that passes lenient validation, again preferring the longest name.
                    longestLength = 0;

                    foreach (FThostCommand fc in hostCommands.GetFullCommandList())
                    {
                        if (enteredCommand.StartsWith(fc.MainCmd))
                        {
                            if (ValidateEnteredCommand(enteredCommand, fc, ValidIfUnderLength))
                            {
                                if (fc.comparableName().Length > longestLength)
                                {
                                    foundCommand = fc;
                                    longestLength = fc.comparableName().Length;
                                }
                            }
                        }
                    }
                }
            }
            return foundCommand;
        }

        public bool IsCommandFormatOK(string actual)
        {
            // Strings that do not start with "$" pass, including the empty string. A "$" string
            // passes only when its first "*" is followed by exactly two characters: "$ABC*1F"
            // passes, while "$ABC" and "$A*1" fail.
            return !(actual.StartsWith("$")) || (actual.IndexOf("*") == actual.Length - 3);
        }

        public void SetDeveloperMode()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lvCommands = new System.Windows.Forms.ListView();
            this.cbCommandType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCommandSyntax = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtCommandSyntaxDescription = new System.Windows.Forms.TextBox();
            this.txtAnswerFormat = new System.Windows.Forms.TextBox();
            this.txtAnswerFormatDescription = new System.Windows.Forms.TextBox();
            this.txtPlatforms = new System.Windows.Forms.TextBox();
            this.btnRunCommands = new System.Windows.Forms.Button();
            this.btnSaveToFile = new System.Windows.Forms.Button();
            this.lblSaved = new System.Windows.Forms.Label();
            this.txtFilterCommandList = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnReviewCommand = new System.Windows.Forms.Button();
            this.lisPlatforms = new System.Windows.Forms.ListBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btnAddPlatform = new System.Windows.Forms.Button();
            this.txtPlatformToAdd = new System.Windows.Forms.TextBox();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.lblDevBar = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lblSensor = new System.Windows.Forms.Label();
            this.lblSensorVer = new System.Windows.Forms.Label();
            this.lblSoftVer = new System.Windows.Forms.Label();
            this.txtLoadedFrom = new System.Windows.Forms.TextBox();
            this.btnToFile = new System.Windows.Forms.Button();
            this.btnDelFile = new System.Windows.Forms.Button();
            this.btnToEmbed = new System.Windows.Forms.Button();
            this.chkSavePlatformChanges = new System.Windows.Forms.CheckBox();
            this.txtDescriptionShow = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.btnSaveDescriptionToShow = new System.Windows.Forms.Button();
            this.btnGet = new System.Windows.Forms.Button();
            this.lblNum = new System.Windows.Forms.Label();
            this.chkDeleteFileAfterSaveFromFile = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 182);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Sensor Host Commands";
            //
            // lvCommands
            //
            this.lvCommands.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lvCommands.Location = new System.Drawing.Point(19, 202);
            this.lvCommands.Name = "lvCommands";
            this.lvCommands.Size = new System.Drawing.Size(516, 516);
            this.lvCommands.TabIndex = 2;
            this.lvCommands.UseCompatibleStateImageBehavior = false;
            this.lvCommands.SelectedIndexChanged += new System.EventHandler(this.LvCommands_SelectedIndexChanged);
            //
            // cbCommandType
            //
            this.cbCommandType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCommandType.FormattingEnabled = true;
            this.cbCommandType.Items.AddRange(new object[] {
            "All commands",
            "Read commands",
            "Read commands with no parameters"});
            this.cbCommandType.Location = new System.Drawing.Point(16, 40);
            this.cbCommandType.Name = "cbCommandType";
            this.cbCommandType.Size = new System.Drawing.Size(193, 21);
            this.cbCommandType.TabIndex = 1;
            this.cbCommandType.SelectedIndexChanged += new System.EventHandler(this.CbCommandType_SelectedIndexChanged);
            this.cbCommandType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CbCommandType_Keypress);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(570, 136);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Command Syntax";
            //
            // txtCommandSyntax
            //
            this.txtCommandSyntax.Location = new System.Drawing.Point(570, 153);
            this.txtCommandSyntax.Name = "txtCommandSyntax";
            this.txtCommandSyntax.Size = new System.Drawing.Size(284, 20);
            this.txtCommandSyntax.TabIndex = 4;
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Type of commands";
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(570, 199);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(145, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Command Syntax Description";
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(570, 334);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Answer Format";
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(570, 431);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(133, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Answer Format Description";
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(570, 546);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(50, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "Platforms";
            //
            // txtCommandSyntaxDescription
            //
            this.txtCommandSyntaxDescription.Location = new System.Drawing.Point(570, 225);
            this.txtCommandSyntaxDescription.Multiline = true;
            this.txtCommandSyntaxDescription.Name = "txtCommandSyntaxDescription";
            this.txtCommandSyntaxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtCommandSyntaxDescription.Size = new System.Drawing.Size(281, 90);
            this.txtCommandSyntaxDescription.TabIndex = 10;
            //
            // txtAnswerFormat
            //
            this.txtAnswerFormat.Location = new System.Drawing.Point(570, 351);
            this.txtAnswerFormat.Name = "txtAnswerFormat";
            this.txtAnswerFormat.Size = new System.Drawing.Size(281, 20);
            this.txtAnswerFormat.TabIndex = 11;
            //
            // txtAnswerFormatDescription
            //
            this.txtAnswerFormatDescription.Location = new System.Drawing.Point(570, 448);
            this.txtAnswerFormatDescription.Multiline = true;
            this.txtAnswerFormatDescription.Name = "txtAnswerFormatDescription";
            this.txtAnswerFormatDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtAnswerFormatDescription.Size = new System.Drawing.Size(281, 89);
            this.txtAnswerFormatDescription.TabIndex = 12;
            //
            // txtPlatforms
            //
            this.txtPlatforms.Location = new System.Drawing.Point(570, 562);
            this.txtPlatforms.Name = "txtPlatforms";
            this.txtPlatforms.Size = new System.Drawing.Size(281, 20);
            this.txtPlatforms.TabIndex = 13;
            //
            // btnRunCommands
            //
            this.btnRunCommands.Location = new System.Drawing.Point(231, 10);
            this.btnRunCommands.Name = "btnRunCommands";
            this.btnRunCommands.Size = new System.Drawing.Size(128, 23);
            this.btnRunCommands.TabIndex = 14;
            this.btnRunCommands.Text = "Run Commands";
            this.btnRunCommands.UseVisualStyleBackColor = true;
            this.btnRunCommands.Visible = false;
            this.btnRunCommands.Click += new System.EventHandler(this.BtnRunCommands_Click);
            //
            // btnSaveToFile
            //
            this.btnSaveToFile.Location = new System.Drawing.Point(231, 40);
            this.btnSaveToFile.Name = "btnSaveToFile";
            this.btnSaveToFile.Size = new System.Drawing.Size(128, 23);
            this.btnSaveToFile.TabIndex = 15;
            this.btnSaveToFile.Text = "Save to file";
            this.btnSaveToFile.UseVisualStyleBackColor = true;
            this.btnSaveToFile.Visible = false;
            this.btnSaveToFile.Click += new System.EventHandler(this.btnSaveToFile_Click);
            //
            // lblSaved
            //
            this.lblSaved.AutoSize = true;
            this.lblSaved.Location = new System.Drawing.Point(247, 66);
            this.lblSaved.Name = "lblSaved";
            this.lblSaved.Size = new System.Drawing.Size(55, 13);
            this.lblSaved.TabIndex = 16;
            this.lblSaved.Text = "File saved";
            this.lblSaved.Visible = false;
            //
            // txtFilterCommandList
            //
            this.txtFilterCommandList.Location = new System.Drawing.Point(19, 136);
            this.txtFilterCommandList.Name = "txtFilterCommandList";
            this.txtFilterCommandList.Size = new System.Drawing.Size(196, 20);
            this.txtFilterCommandList.TabIndex = 17;
            this.txtFilterCommandList.TextChanged += new System.EventHandler(this.txtFilterCommandList_TextChanged);
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(19, 117);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(97, 13);
            this.label8.TabIndex = 18;
            this.label8.Text = "Quick Search Filter";
            //
            // btnReviewCommand
            //
            this.btnReviewCommand.Location = new System.Drawing.Point(250, 133);
            this.btnReviewCommand.Name = "btnReviewCommand";
            this.btnReviewCommand.Size = new System.Drawing.Size(192, 23);
            this.btnReviewCommand.TabIndex = 19;
            this.btnReviewCommand.Text = "Review Selected Command";
            this.btnReviewCommand.UseVisualStyleBackColor = true;
            this.btnReviewCommand.Click += new System.EventHandler(this.btnReviewCommand_Click);
            //
            // lisPlatforms
            //
            this.lisPlatforms.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lisPlatforms.FormattingEnabled = true;
            this.lisPlatforms.Location = new System.Drawing.Point(903, 133);
            this.lisPlatforms.Name = "lisPlatforms";
            this.lisPlatforms.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lisPlatforms.Size = new System.Drawing.Size(167, 303);
            this.lisPlatforms.TabIndex = 20;
            this.lisPlatforms.SelectedIndexChanged += new System.EventHandler(this.lisPlatforms_SelectedIndexChanged);
            //
            // label9
            //
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(903, 117);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "Platforms supported";
            //
            // btnAddPlatform
            //
            this.btnAddPlatform.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddPlatform.Location = new System.Drawing.Point(927, 448);
            this.btnAddPlatform.Name = "btnAddPlatform";
            this.btnAddPlatform.Size = new System.Drawing.Size(120, 28);
            this.btnAddPlatform.TabIndex = 22;
            this.btnAddPlatform.Text = "Add Platform";
            this.btnAddPlatform.UseVisualStyleBackColor = true;
            this.btnAddPlatform.Click += new System.EventHandler(this.btnAddPlatform_Click);
            //
            // txtPlatformToAdd
            //
            this.txtPlatformToAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPlatformToAdd.Enabled = false;
            this.txtPlatformToAdd.Location = new System.Drawing.Point(903, 493);
            this.txtPlatformToAdd.Name = "txtPlatformToAdd";
            this.txtPlatformToAdd.Size = new System.Drawing.Size(167, 20);
            this.txtPlatformToAdd.TabIndex = 23;
            //
            // txtComment
            //
            this.txtComment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtComment.Location = new System.Drawing.Point(906, 549);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(167, 169);
            this.txtComment.TabIndex = 24;
            this.txtComment.TextChanged += new System.EventHandler(this.txtComment_TextChanged);
            //
            // label10
            //
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(903, 530);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(51, 13);
            this.label10.TabIndex = 25;
            this.label10.Text = "Comment";
            //
            // lblDevBar
            //
            this.lblDevBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDevBar.AutoSize = true;
            this.lblDevBar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDevBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDevBar.Location = new System.Drawing.Point(881, 10);
            this.lblDevBar.MinimumSize = new System.Drawing.Size(3, 730);
            this.lblDevBar.Name = "lblDevBar";
            this.lblDevBar.Size = new System.Drawing.Size(3, 730);
            this.lblDevBar.TabIndex = 26;
            //
            // label11
            //
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(579, 21);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(67, 13);
            this.label11.TabIndex = 27;
            this.label11.Text = "Sensor Type";
            //
            // label12
            //
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(661, 21);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(42, 13);
            this.label12.TabIndex = 28;
            this.label12.Text = "Version";
            //
            // label13
            //
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(727, 21);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(87, 13);
            this.label13.TabIndex = 29;
            this.label13.Text = "Software Version";
            // 
            // lblSensor
            // 
            this.lblSensor.AutoSize = true;
            this.lblSensor.Location = new System.Drawing.Point(582, 40);
            this.lblSensor.Name = "lblSensor";
            this.lblSensor.Size = new System.Drawing.Size(19, 13);
            this.lblSensor.TabIndex = 30;
            this.lblSensor.Text = "----";
            // 
            // lblSensorVer
            // 
            this.lblSensorVer.AutoSize = true;
            this.lblSensorVer.Location = new System.Drawing.Point(662, 40);
            this.lblSensorVer.Name = "lblSensorVer";
            this.lblSensorVer.Size = new System.Drawing.Size(19, 13);
            this.lblSensorVer.TabIndex = 31;
            this.lblSensorVer.Text = "----";
            // 
            // lblSoftVer
            // 
            this.lblSoftVer.AutoSize = true;
            this.lblSoftVer.Location = new System.Drawing.Point(727, 40);
            this.lblSoftVer.Name = "lblSoftVer";
            this.lblSoftVer.Size = new System.Drawing.Size(19, 13);
            this.lblSoftVer.TabIndex = 32;
            this.lblSoftVer.Text = "----";
            // 
            // txtLoadedFrom
            // 
            this.txtLoadedFrom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.txtLoadedFrom.Location = new System.Drawing.Point(390, 10);
            this.txtLoadedFrom.Name = "txtLoadedFrom";
            this.txtLoadedFrom.ReadOnly = true;
            this.txtLoadedFrom.Size = new System.Drawing.Size(157, 20);
            this.txtLoadedFrom.TabIndex = 33;
            // 
            // btnToFile
            // 
            this.btnToFile.Location = new System.Drawing.Point(390, 40);
            this.btnToFile.Name = "btnToFile";
            this.btnToFile.Size = new System.Drawing.Size(45, 23);
            this.btnToFile.TabIndex = 34;
            this.btnToFile.Text = "To file";
            this.btnToFile.UseVisualStyleBackColor = true;
            this.btnToFile.Click += new System.EventHandler(this.btnToFile_Click);
            // 
            // btnDelFile
            // 
            this.btnDelFile.Location = new System.Drawing.Point(442, 40);
            this.btnDelFile.Name = "btnDelFile";
            this.btnDelFile.Size = new System.Drawing.Size(49, 23);
            this.btnDelFile.TabIndex = 35;
            this.btnDelFile.Text = "Del file";
            this.btnDelFile.UseVisualStyleBackColor = true;
            this.btnDelFile.Click += new System.EventHandler(this.btnDelFile_Click);
            // 
            // btnToEmbed
            // 
            this.btnToEmbed.Location = new System.Drawing.Point(498, 40);
            this.btnToEmbed.Name = "btnToEmbed";
            this.btnToEmbed.Size = new System.Drawing.Size(49, 23);
            this.btnToEmbed.TabIndex = 36;
            this.btnToEmbed.Text = "Embed";
            this.btnToEmbed.UseVisualStyleBackColor = true;
            this.btnToEmbed.Click += new System.EventHandler(this.btnToEmbed_Click);
            // 
            // chkSavePlatformChanges
            // 
            this.chkSavePlatformChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSavePlatformChanges.Enabled = false;
            this.chkSavePlatformChanges.Location = new System.Drawing.Point(903, 10);
            this.chkSavePlatformChanges.Name = "chkSavePlatformChanges";
            this.chkSavePlatformChanges.Size = new System.Drawing.Size(197, 92);
            this.chkSavePlatformChanges.TabIndex = 37;
            this.chkSavePlatformChanges.Text = "Save platform changes.\r\n" +
    "Turn this on to cause any toggle changes to the platform list to be instantly sa" +
    "ved \r\nto the command file";
            this.chkSavePlatformChanges.UseVisualStyleBackColor = true;
            // 
            // txtDescriptionShow
            // 
            this.txtDescriptionShow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescriptionShow.Location = new System.Drawing.Point(570, 633);
            this.txtDescriptionShow.Multiline = true;
            this.txtDescriptionShow.Name = "txtDescriptionShow";
            this.txtDescriptionShow.Size = new System.Drawing.Size(284, 85);
            this.txtDescriptionShow.TabIndex = 38;
            this.txtDescriptionShow.TextChanged += new System.EventHandler(this.txtDescriptionShow_TextChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(573, 614);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(100, 13);
            this.label14.TabIndex = 39;
            this.label14.Text = "Description to show";
            // 
            // btnSaveDescriptionToShow
            // 
            this.btnSaveDescriptionToShow.Location = new System.Drawing.Point(779, 609);
            this.btnSaveDescriptionToShow.Name = "btnSaveDescriptionToShow";
            this.btnSaveDescriptionToShow.Size = new System.Drawing.Size(75, 23);
            this.btnSaveDescriptionToShow.TabIndex = 40;
            this.btnSaveDescriptionToShow.Text = "Save";
            this.btnSaveDescriptionToShow.UseVisualStyleBackColor = true;
            this.btnSaveDescriptionToShow.Click += new System.EventHandler(this.btnSaveDescriptionToShow_Click);
            // 
            // btnGet
            // 
            this.btnGet.Location = new System.Drawing.Point(698, 609);
            this.btnGet.Name = "btnGet";
            this.btnGet.Size = new System.Drawing.Size(75, 23);
            this.btnGet.TabIndex = 41;
            this.btnGet.Text = "Get file";
            this.btnGet.UseVisualStyleBackColor = true;
            this.btnGet.Click += new System.EventHandler(this.btnGet_Click);
            // 
            // lblNum
            // 
            this.lblNum.AutoSize = true;
            this.lblNum.Location = new System.Drawing.Point(170, 181);
            this.lblNum.Name = "lblNum";
            this.lblNum.Size = new System.Drawing.Size(48, 13);
            this.lblNum.TabIndex = 42;
            this.lblNum.Text = "(number)";
            // 
            // chkDeleteFileAfterSaveFromFile
            // 
            this.chkDeleteFileAfterSaveFromFile.AutoSize = true;
            this.chkDeleteFileAfterSaveFromFile.Location = new System.Drawing.Point(698, 588);
            this.chkDeleteFileAfterSaveFromFile.Name = "chkDeleteFileAfterSaveFromFile";
            this.chkDeleteFileAfterSaveFromFile.Size = new System.Drawing.Size(76, 17);
            this.chkDeleteFileAfterSaveFromFile.TabIndex = 43;
            this.chkDeleteFileAfterSaveFromFile.Text = "Delete File";
            this.chkDeleteFileAfterSaveFromFile.UseVisualStyleBackColor = true;
            // 
            // frmSensorCommand
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1122, 742);
            this.Controls.Add(this.chkDeleteFileAfterSaveFromFile);
            this.Controls.Add(this.lblNum);
            this.Controls.Add(this.btnGet);
            this.Controls.Add(this.btnSaveDescriptionToShow);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.txtDescriptionShow);
            this.Controls.Add(this.chkSavePlatformChanges);
            this.Controls.Add(this.btnToEmbed);
            this.Controls.Add(this.btnDelFile);
            this.Controls.Add(this.btnToFile);
            this.Controls.Add(this.txtLoadedFrom);
            this.Controls.Add(this.lblSoftVer);
            this.Controls.Add(this.lblSensorVer);
            this.Controls.Add(this.lblSensor);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.lblDevBar);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.txtPlatformToAdd);
            this.Controls.Add(this.btnAddPlatform);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.lisPlatforms);
            this.Controls.Add(this.btnReviewCommand);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtFilterCommandList);
            this.Controls.Add(this.lblSaved);
            this.Controls.Add(this.btnSaveToFile);
            this.Controls.Add(this.btnRunCommands);
            this.Controls.Add(this.txtPlatforms);
            this.Controls.Add(this.txtAnswerFormatDescription);
            this.Controls.Add(this.txtAnswerFormat);
            this.Controls.Add(this.txtCommandSyntaxDescription);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtCommandSyntax);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbCommandType);
            this.Controls.Add(this.lvCommands);
            this.Controls.Add(this.label1);
            this.Name = "frmSensorCommand";
            this.Text = "Sensor Commands (Developer mode)";
            this.Load += new System.EventHandler(this.frmSensorCommand_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        System.Windows.Forms.Label label1;
        /// <summary>
        /// Columns: 0 hidden Num, 1 command text, 2 description, 3 run result added by Run
        /// Commands.
        /// </summary>
        System.Windows.Forms.ListView lvCommands;
        /// <summary>
        /// Item order must match the cases in PopulateCommandList: 0 all, 1 read, 2 read with no
        /// parameters.
        /// </summary>
        System.Windows.Forms.ComboBox cbCommandType;
        System.Windows.Forms.Label label2;
        System.Windows.Forms.TextBox txtCommandSyntax;
        System.Windows.Forms.Label label3;
        System.Windows.Forms.Label label4;
        System.Windows.Forms.Label label5;
        System.Windows.Forms.Label label6;
        System.Windows.Forms.Label label7;
        System.Windows.Forms.TextBox txtCommandSyntaxDescription;
        System.Windows.Forms.TextBox txtAnswerFormat;
        System.Windows.Forms.TextBox txtAnswerFormatDescription;
        System.Windows.Forms.TextBox txtPlatforms;
        System.Windows.Forms.Button btnRunCommands;
        System.Windows.Forms.Button btnSaveToFile;
        System.Windows.Forms.Label lblSaved;
        System.Windows.Forms.TextBox txtFilterCommandList;
        System.Windows.Forms.Label label8;
        System.Windows.Forms.Button btnReviewCommand;
        /// <summary>
        /// MultiSimple selection, where item i shows and sets the selected command's Flag[i].
        /// </summary>
        System.Windows.Forms.ListBox lisPlatforms;
        System.Windows.Forms.Label label9;
        System.Windows.Forms.Button btnAddPlatform;
        /// <summary>
        /// Its Enabled state marks whether Add Platform is waiting for the second click.
        /// </summary>
        System.Windows.Forms.TextBox txtPlatformToAdd;
        System.Windows.Forms.TextBox txtComment;
        System.Windows.Forms.Label label10;
        System.Windows.Forms.Label lblDevBar;
        System.Windows.Forms.Label label11;
        System.Windows.Forms.Label label12;
        System.Windows.Forms.Label label13;
        System.Windows.Forms.Label lblSensor;
        System.Windows.Forms.Label lblSensorVer;
        System.Windows.Forms.Label lblSoftVer;
        /// <summary>
        /// Shows which source the command list was loaded from.
        /// </summary>
        System.Windows.Forms.TextBox txtLoadedFrom;
        System.Windows.Forms.Button btnToFile;
        System.Windows.Forms.Button btnDelFile;
        System.Windows.Forms.Button btnToEmbed;
        /// <summary>
        /// Must be ticked before platform toggles are written to the command file.
        /// </summary>
        System.Windows.Forms.CheckBox chkSavePlatformChanges;
        System.Windows.Forms.TextBox txtDescriptionShow;
        System.Windows.Forms.Label label14;
        System.Windows.Forms.Button btnSaveDescriptionToShow;
        System.Windows.Forms.Button btnGet;
        /// <summary>
        /// Shows the selected command's Num, which is also the key used for its description file.
        /// </summary>
        System.Windows.Forms.Label lblNum;
        System.Windows.Forms.CheckBox chkDeleteFileAfterSaveFromFile;
    }
}
