namespace AcuVis2 {
    using System.Drawing;
    using System.Windows.Forms;
    
    
    public partial class AcuVis2_main : System.Windows.Forms.Form {
        
        #region Windows Form Designer generated code
        
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AcuVis2_main));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.SerialPort_Label = new System.Windows.Forms.Label();
            this.cbDeviceList = new System.Windows.Forms.ComboBox();
            this.timerSize = new System.Windows.Forms.Timer(this.components);
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblCLstatus = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabUnconnected = new System.Windows.Forms.TabPage();
            this.lblU5 = new System.Windows.Forms.Label();
            this.lblStatusUnconnected = new System.Windows.Forms.Label();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.picBigGreenConnectButton = new System.Windows.Forms.PictureBox();
            this.lblUdivideLine = new System.Windows.Forms.Label();
            this.lblU4 = new System.Windows.Forms.Label();
            this.lblU3 = new System.Windows.Forms.Label();
            this.lblU2 = new System.Windows.Forms.Label();
            this.lblU1 = new System.Windows.Forms.Label();
            this.lblFollow = new System.Windows.Forms.Label();
            this.lblHeading = new System.Windows.Forms.Label();
            this.tabAnalogue = new System.Windows.Forms.TabPage();
            this.groupBoxOuterAnalogue = new AcuVis2.BorderedGroupBox();
            this.CurrentLoops_groupBox = new AcuVis2.BorderedGroupBox();
            this.lblCurrentLoopNotDetected = new System.Windows.Forms.Label();
            this.LoopSettings_panel = new System.Windows.Forms.Panel();
            this.label33 = new System.Windows.Forms.Label();
            this.Datum12mA_radioButton = new System.Windows.Forms.RadioButton();
            this.Datum4mA_radioButton = new System.Windows.Forms.RadioButton();
            this.ErrCurrent_UpDown = new System.Windows.Forms.NumericUpDown();
            this.UpdateSettings_btn = new AcuVis2.RoundedButton();
            this.label20 = new System.Windows.Forms.Label();
            this.OffsetCurrent_textBox = new System.Windows.Forms.TextBox();
            this.ErrCurrent_textBox = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBoxAnalogueWindSpeed = new AcuVis2.BorderedGroupBox();
            this.lblWindSpeedScaleInfo = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.btnUpdate_WindSpeedAnalogueLoopRange = new AcuVis2.RoundedButton();
            this.cbSpeedRangeOptions = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.SpeedRange_textBox = new System.Windows.Forms.TextBox();
            this.groupBoxAnalogueLoopTest = new AcuVis2.BorderedGroupBox();
            this.btnLoopTestInfo = new AcuVis2.RoundedButton();
            this.lblPowerLoopMsg1 = new System.Windows.Forms.Label();
            this.LoopTest_progressBar = new System.Windows.Forms.ProgressBar();
            this.LoopTest_btn = new AcuVis2.RoundedButton();
            this.groupBoxSensorLogging = new AcuVis2.BorderedGroupBox();
            this.label56 = new System.Windows.Forms.Label();
            this.btnWriteLogfile = new AcuVis2.RoundedButton();
            this.FileWrite_progressBar = new System.Windows.Forms.ProgressBar();
            this.lblLogPathSavedToLabel = new System.Windows.Forms.Label();
            this.txtLogPathFileSavedTo = new System.Windows.Forms.TextBox();
            this.tabWindSpeedAndDirection = new System.Windows.Forms.TabPage();
            this.panelLowerDialScreen = new System.Windows.Forms.Panel();
            this.gBoxSensorInformation = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtSensorTemperature = new System.Windows.Forms.TextBox();
            this.labelSensorTemperature = new System.Windows.Forms.Label();
            this.labelHeaterPower = new System.Windows.Forms.Label();
            this.txtHeaterDutyCycle = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtCableSerialNumber = new System.Windows.Forms.TextBox();
            this.txtCableName = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.txtSensorSerialNumber = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.txtProductName = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.groupBoxWindDisplay = new AcuVis2.BorderedGroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxWindSpeed = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxWindDirection = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.picboxActiVisLogo = new System.Windows.Forms.PictureBox();
            this.groupBoxBasicSettingsDisplay = new System.Windows.Forms.GroupBox();
            this.labelWVstring = new System.Windows.Forms.Label();
            this.txtSensorSV = new System.Windows.Forms.TextBox();
            this.labelSoftwareVersion2 = new System.Windows.Forms.Label();
            this.textBoxBaudRate2 = new System.Windows.Forms.TextBox();
            this.labelBaudRate2 = new System.Windows.Forms.Label();
            this.textBoxSensorDelay2 = new System.Windows.Forms.TextBox();
            this.labelSensorResponseDelay2 = new System.Windows.Forms.Label();
            this.textBoxHeaterSetpoint3 = new System.Windows.Forms.TextBox();
            this.labelHeaterSetpoint3 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.groupBoxForScaleWindSettings = new System.Windows.Forms.GroupBox();
            this.rbScale75 = new System.Windows.Forms.RadioButton();
            this.rbScale50 = new System.Windows.Forms.RadioButton();
            this.rbScale25 = new System.Windows.Forms.RadioButton();
            this.rbScale10 = new System.Windows.Forms.RadioButton();
            this.btnShowFullscreen = new AcuVis2.RoundedButton();
            this.temperatureBar1 = new AcuVis2.TemperatureBar();
            this.dialWindDirection = new AcuVis2.Dial();
            this.dialWindSpeed = new AcuVis2.Dial();
            this.tabFeatures = new System.Windows.Forms.TabPage();
            this.btnUnlock = new AcuVis2.RoundedButton();
            this.btnExportSensorInformation = new AcuVis2.RoundedButton();
            this.btnWarningsAndHistory = new AcuVis2.RoundedButton();
            this.groupBoxOuterBorder = new AcuVis2.BorderedGroupBox();
            this.groupBoxforDatum = new AcuVis2.BorderedGroupBox();
            this.pbDatumPlus = new System.Windows.Forms.PictureBox();
            this.pbDatumMinus = new System.Windows.Forms.PictureBox();
            this.bottomRightSeparator = new System.Windows.Forms.Label();
            this.button1 = new AcuVis2.RoundedButton();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.OffsetSlider_textBox = new System.Windows.Forms.TextBox();
            this.DatumOffsetLabel = new System.Windows.Forms.Label();
            this.DatumOffset_textBox = new System.Windows.Forms.TextBox();
            this.groupBoxWindFilter = new AcuVis2.BorderedGroupBox();
            this.lblS2 = new System.Windows.Forms.Label();
            this.lblS1 = new System.Windows.Forms.Label();
            this.lblUnitDir = new System.Windows.Forms.Label();
            this.lblUnitSpd = new System.Windows.Forms.Label();
            this.cbWDfilterD = new System.Windows.Forms.ComboBox();
            this.cbWDfilterS = new System.Windows.Forms.ComboBox();
            this.lblFl = new System.Windows.Forms.Label();
            this.txtWDfilterShowDirection = new System.Windows.Forms.TextBox();
            this.txtWDfilterShowSpeed = new System.Windows.Forms.TextBox();
            this.lblD = new System.Windows.Forms.Label();
            this.lblS = new System.Windows.Forms.Label();
            this.btnWDfilterUpdate = new AcuVis2.RoundedButton();
            this.TopRightSeparator = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.WDfilterOff = new System.Windows.Forms.RadioButton();
            this.WDfilterOn = new System.Windows.Forms.RadioButton();
            this.WDfilterShowOnOff = new System.Windows.Forms.TextBox();
            this.gropBoxCurrentLimit = new AcuVis2.BorderedGroupBox();
            this.lblH2 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.buttonUpdateHeaterCurrentLimit = new AcuVis2.RoundedButton();
            this.Htr_I_Lim_lbl = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.Current_Limit_textBox = new System.Windows.Forms.TextBox();
            this.Cur_Lim_UpDown = new System.Windows.Forms.NumericUpDown();
            this.groupBoxHeaterSettings = new AcuVis2.BorderedGroupBox();
            this.lblH1 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.radioButtonHeaterOff = new System.Windows.Forms.RadioButton();
            this.radioButtonHeaterOn = new System.Windows.Forms.RadioButton();
            this.numericUpDownNewSetpoint = new System.Windows.Forms.NumericUpDown();
            this.txtHeaterSetpoint = new System.Windows.Forms.TextBox();
            this.buttonUpdateHeaterSetpoint = new AcuVis2.RoundedButton();
            this.labelHeaterSetPoint2 = new System.Windows.Forms.Label();
            this.labelNewSetpoint = new System.Windows.Forms.Label();
            this.labelHeaterOnOff = new System.Windows.Forms.Label();
            this.tabAdvanced = new System.Windows.Forms.TabPage();
            this.borderedGroupBox1 = new AcuVis2.BorderedGroupBox();
            this.bgbOverspeed = new AcuVis2.BorderedGroupBox();
            this.lblOverspeed = new System.Windows.Forms.Label();
            this.btnOverSpeedUpdate = new AcuVis2.RoundedButton();
            this.label55 = new System.Windows.Forms.Label();
            this.rbOverSpeedOff = new System.Windows.Forms.RadioButton();
            this.rbOverSpeedOn = new System.Windows.Forms.RadioButton();
            this.label54 = new System.Windows.Forms.Label();
            this.txtOverspeed = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.bgbSelectiveFilter = new AcuVis2.BorderedGroupBox();
            this.lblSelectiveFilterInf = new System.Windows.Forms.Label();
            this.cbSelectiveDropdown = new System.Windows.Forms.ComboBox();
            this.label49 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.rbFilterOff = new System.Windows.Forms.RadioButton();
            this.rbFilterOn = new System.Windows.Forms.RadioButton();
            this.btnSelectiveFilterUpdate = new AcuVis2.RoundedButton();
            this.label51 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.txtFilterValidityPeriod = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.txtSelectiveFilterStatus = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.tabCommand = new System.Windows.Forms.TabPage();
            this.btnSales = new System.Windows.Forms.Button();
            this.txtCommand = new System.Windows.Forms.RichTextBox();
            this.lblDescriptionToShow = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtSearchCommands = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lvCommandHistory = new System.Windows.Forms.ListView();
            this.btnExecCmd = new AcuVis2.RoundedButton();
            this.lvCommands = new System.Windows.Forms.ListView();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.tabUCT = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label47 = new System.Windows.Forms.Label();
            this.bgbUCTenable = new AcuVis2.BorderedGroupBox();
            this.txtUCTenabledStatus = new System.Windows.Forms.TextBox();
            this.btnEDupdate = new AcuVis2.RoundedButton();
            this.rbUCTd = new System.Windows.Forms.RadioButton();
            this.rbUCTe = new System.Windows.Forms.RadioButton();
            this.btnRandom = new AcuVis2.RoundedButton();
            this.btnSaveUCTtoSensor = new AcuVis2.RoundedButton();
            this.txtUCTtext = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.btnLoadUCTfromSensor = new AcuVis2.RoundedButton();
            this.label48 = new System.Windows.Forms.Label();
            this.pbPercentPlus = new System.Windows.Forms.PictureBox();
            this.pbPercentMinus = new System.Windows.Forms.PictureBox();
            this.txtPercent = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.lblUCTheading = new System.Windows.Forms.Label();
            this.lblUctInfo = new System.Windows.Forms.Label();
            this.lblUCTtableTitle = new System.Windows.Forms.Label();
            this.dgvUCT = new System.Windows.Forms.DataGridView();
            this.col1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rotateLabel1 = new AcuVis2.RotateLabel();
            this.ucTgraphic1 = new AcuVis2.UCTgraphic();
            this.Lang_toolStripSplitBtn = new System.Windows.Forms.ComboBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.About_Button = new AcuVis2.RoundedButton();
            this.label36 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.lblWarnings = new System.Windows.Forms.Label();
            this.btnViewWarnings = new AcuVis2.RoundedButton();
            this.btnDbgCommandList = new AcuVis2.RoundedButton();
            this.btnDbgShowTemperatureTestForm = new AcuVis2.RoundedButton();
            this.cultureManager1 = new Infralution.Localization.CultureManager(this.components);
            this.textBoxAutoSizeEnabler1 = new AcuVis2.CustomControls.TextBoxAutoSizeEnabler(this.components);
            this.picDisconnect = new System.Windows.Forms.PictureBox();
            this.FTlogo = new System.Windows.Forms.PictureBox();
            this.AcuResLogo = new System.Windows.Forms.PictureBox();
            this.tabControl1.SuspendLayout();
            this.tabUnconnected.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBigGreenConnectButton)).BeginInit();
            this.tabAnalogue.SuspendLayout();
            this.groupBoxOuterAnalogue.SuspendLayout();
            this.CurrentLoops_groupBox.SuspendLayout();
            this.LoopSettings_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrCurrent_UpDown)).BeginInit();
            this.groupBoxAnalogueWindSpeed.SuspendLayout();
            this.groupBoxAnalogueLoopTest.SuspendLayout();
            this.groupBoxSensorLogging.SuspendLayout();
            this.tabWindSpeedAndDirection.SuspendLayout();
            this.panelLowerDialScreen.SuspendLayout();
            this.gBoxSensorInformation.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxWindDisplay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picboxActiVisLogo)).BeginInit();
            this.groupBoxBasicSettingsDisplay.SuspendLayout();
            this.groupBoxForScaleWindSettings.SuspendLayout();
            this.tabFeatures.SuspendLayout();
            this.groupBoxOuterBorder.SuspendLayout();
            this.groupBoxforDatum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDatumPlus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDatumMinus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.groupBoxWindFilter.SuspendLayout();
            this.gropBoxCurrentLimit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Cur_Lim_UpDown)).BeginInit();
            this.groupBoxHeaterSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNewSetpoint)).BeginInit();
            this.tabAdvanced.SuspendLayout();
            this.borderedGroupBox1.SuspendLayout();
            this.bgbOverspeed.SuspendLayout();
            this.bgbSelectiveFilter.SuspendLayout();
            this.tabCommand.SuspendLayout();
            this.tabUCT.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.bgbUCTenable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPercentPlus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPercentMinus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUCT)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDisconnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FTlogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AcuResLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // SerialPort_Label
            // 
            resources.ApplyResources(this.SerialPort_Label, "SerialPort_Label");
            this.SerialPort_Label.Name = "SerialPort_Label";
            // 
            // cbDeviceList
            // 
            this.cbDeviceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDeviceList.DropDownWidth = 90;
            resources.ApplyResources(this.cbDeviceList, "cbDeviceList");
            this.cbDeviceList.Name = "cbDeviceList";
            // 
            // timerSize
            // 
            this.timerSize.Tick += new System.EventHandler(this.timerSize_Tick);
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.BackColor = System.Drawing.SystemColors.Control;
            this.progressBar1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.progressBar1.Name = "progressBar1";
            // 
            // lblCLstatus
            // 
            resources.ApplyResources(this.lblCLstatus, "lblCLstatus");
            this.lblCLstatus.BackColor = System.Drawing.SystemColors.Control;
            this.lblCLstatus.Name = "lblCLstatus";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.BackColor = System.Drawing.SystemColors.Control;
            this.lblStatus.Name = "lblStatus";
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabUnconnected);
            this.tabControl1.Controls.Add(this.tabAnalogue);
            this.tabControl1.Controls.Add(this.tabWindSpeedAndDirection);
            this.tabControl1.Controls.Add(this.tabFeatures);
            this.tabControl1.Controls.Add(this.tabAdvanced);
            this.tabControl1.Controls.Add(this.tabCommand);
            this.tabControl1.Controls.Add(this.tabUCT);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabUnconnected
            // 
            this.tabUnconnected.BackColor = System.Drawing.SystemColors.Control;
            this.tabUnconnected.Controls.Add(this.lblU5);
            this.tabUnconnected.Controls.Add(this.lblStatusUnconnected);
            this.tabUnconnected.Controls.Add(this.progressBar2);
            this.tabUnconnected.Controls.Add(this.picBigGreenConnectButton);
            this.tabUnconnected.Controls.Add(this.lblUdivideLine);
            this.tabUnconnected.Controls.Add(this.lblU4);
            this.tabUnconnected.Controls.Add(this.lblU3);
            this.tabUnconnected.Controls.Add(this.lblU2);
            this.tabUnconnected.Controls.Add(this.lblU1);
            this.tabUnconnected.Controls.Add(this.lblFollow);
            this.tabUnconnected.Controls.Add(this.lblHeading);
            resources.ApplyResources(this.tabUnconnected, "tabUnconnected");
            this.tabUnconnected.Name = "tabUnconnected";
            // 
            // lblU5
            // 
            resources.ApplyResources(this.lblU5, "lblU5");
            this.lblU5.Name = "lblU5";
            // 
            // lblStatusUnconnected
            // 
            resources.ApplyResources(this.lblStatusUnconnected, "lblStatusUnconnected");
            this.lblStatusUnconnected.Name = "lblStatusUnconnected";
            // 
            // progressBar2
            // 
            resources.ApplyResources(this.progressBar2, "progressBar2");
            this.progressBar2.Name = "progressBar2";
            // 
            // picBigGreenConnectButton
            // 
            resources.ApplyResources(this.picBigGreenConnectButton, "picBigGreenConnectButton");
            this.picBigGreenConnectButton.Name = "picBigGreenConnectButton";
            this.picBigGreenConnectButton.TabStop = false;
            this.picBigGreenConnectButton.Click += new System.EventHandler(this.BtnConnect_Click);
            // 
            // lblUdivideLine
            // 
            resources.ApplyResources(this.lblUdivideLine, "lblUdivideLine");
            this.lblUdivideLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(112)))), ((int)(((byte)(185)))));
            this.lblUdivideLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblUdivideLine.Name = "lblUdivideLine";
            // 
            // lblU4
            // 
            resources.ApplyResources(this.lblU4, "lblU4");
            this.lblU4.Name = "lblU4";
            // 
            // lblU3
            // 
            resources.ApplyResources(this.lblU3, "lblU3");
            this.lblU3.Name = "lblU3";
            // 
            // lblU2
            // 
            resources.ApplyResources(this.lblU2, "lblU2");
            this.lblU2.Name = "lblU2";
            // 
            // lblU1
            // 
            resources.ApplyResources(this.lblU1, "lblU1");
            this.lblU1.Name = "lblU1";
            // 
            // lblFollow
            // 
            resources.ApplyResources(this.lblFollow, "lblFollow");
            this.lblFollow.Name = "lblFollow";
            // 
            // lblHeading
            // 
            resources.ApplyResources(this.lblHeading, "lblHeading");
            this.lblHeading.Name = "lblHeading";
            // 
            // tabAnalogue
            // 
            this.tabAnalogue.BackColor = System.Drawing.SystemColors.Control;
            this.tabAnalogue.Controls.Add(this.groupBoxOuterAnalogue);
            this.tabAnalogue.Controls.Add(this.lblLogPathSavedToLabel);
            this.tabAnalogue.Controls.Add(this.txtLogPathFileSavedTo);
            resources.ApplyResources(this.tabAnalogue, "tabAnalogue");
            this.tabAnalogue.Name = "tabAnalogue";
            // 
            // groupBoxOuterAnalogue
            // 
            resources.ApplyResources(this.groupBoxOuterAnalogue, "groupBoxOuterAnalogue");
            this.groupBoxOuterAnalogue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.groupBoxOuterAnalogue.Controls.Add(this.CurrentLoops_groupBox);
            this.groupBoxOuterAnalogue.Controls.Add(this.groupBoxAnalogueWindSpeed);
            this.groupBoxOuterAnalogue.Controls.Add(this.groupBoxAnalogueLoopTest);
            this.groupBoxOuterAnalogue.Controls.Add(this.groupBoxSensorLogging);
            this.groupBoxOuterAnalogue.Name = "groupBoxOuterAnalogue";
            this.groupBoxOuterAnalogue.OntopOfColor = System.Drawing.SystemColors.Control;
            this.groupBoxOuterAnalogue.RoundedCorners = true;
            this.groupBoxOuterAnalogue.TabStop = false;
            // 
            // CurrentLoops_groupBox
            // 
            this.CurrentLoops_groupBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.CurrentLoops_groupBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.CurrentLoops_groupBox.Controls.Add(this.lblCurrentLoopNotDetected);
            this.CurrentLoops_groupBox.Controls.Add(this.LoopSettings_panel);
            this.CurrentLoops_groupBox.Controls.Add(this.label20);
            this.CurrentLoops_groupBox.Controls.Add(this.OffsetCurrent_textBox);
            this.CurrentLoops_groupBox.Controls.Add(this.ErrCurrent_textBox);
            this.CurrentLoops_groupBox.Controls.Add(this.label22);
            this.CurrentLoops_groupBox.Controls.Add(this.label23);
            resources.ApplyResources(this.CurrentLoops_groupBox, "CurrentLoops_groupBox");
            this.CurrentLoops_groupBox.Name = "CurrentLoops_groupBox";
            this.CurrentLoops_groupBox.OntopOfColor = System.Drawing.SystemColors.Control;
            this.CurrentLoops_groupBox.RoundedCorners = true;
            this.CurrentLoops_groupBox.TabStop = false;
            // 
            // lblCurrentLoopNotDetected
            // 
            resources.ApplyResources(this.lblCurrentLoopNotDetected, "lblCurrentLoopNotDetected");
            this.lblCurrentLoopNotDetected.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblCurrentLoopNotDetected.Name = "lblCurrentLoopNotDetected";
            // 
            // LoopSettings_panel
            // 
            this.LoopSettings_panel.Controls.Add(this.label33);
            this.LoopSettings_panel.Controls.Add(this.Datum12mA_radioButton);
            this.LoopSettings_panel.Controls.Add(this.Datum4mA_radioButton);
            this.LoopSettings_panel.Controls.Add(this.ErrCurrent_UpDown);
            this.LoopSettings_panel.Controls.Add(this.UpdateSettings_btn);
            resources.ApplyResources(this.LoopSettings_panel, "LoopSettings_panel");
            this.LoopSettings_panel.Name = "LoopSettings_panel";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // Datum12mA_radioButton
            // 
            resources.ApplyResources(this.Datum12mA_radioButton, "Datum12mA_radioButton");
            this.Datum12mA_radioButton.Checked = true;
            this.Datum12mA_radioButton.Name = "Datum12mA_radioButton";
            this.Datum12mA_radioButton.TabStop = true;
            this.Datum12mA_radioButton.UseVisualStyleBackColor = true;
            // 
            // Datum4mA_radioButton
            // 
            resources.ApplyResources(this.Datum4mA_radioButton, "Datum4mA_radioButton");
            this.Datum4mA_radioButton.Name = "Datum4mA_radioButton";
            this.Datum4mA_radioButton.UseVisualStyleBackColor = true;
            // 
            // ErrCurrent_UpDown
            // 
            this.ErrCurrent_UpDown.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ErrCurrent_UpDown.DecimalPlaces = 1;
            resources.ApplyResources(this.ErrCurrent_UpDown, "ErrCurrent_UpDown");
            this.ErrCurrent_UpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.ErrCurrent_UpDown.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            65536});
            this.ErrCurrent_UpDown.Minimum = new decimal(new int[] {
            14,
            0,
            0,
            65536});
            this.ErrCurrent_UpDown.Name = "ErrCurrent_UpDown";
            this.ErrCurrent_UpDown.ReadOnly = true;
            this.ErrCurrent_UpDown.Value = new decimal(new int[] {
            14,
            0,
            0,
            65536});
            // 
            // UpdateSettings_btn
            // 
            this.UpdateSettings_btn.ButtonBorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.UpdateSettings_btn.ButtonOntopColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.UpdateSettings_btn, "UpdateSettings_btn");
            this.UpdateSettings_btn.Name = "UpdateSettings_btn";
            this.UpdateSettings_btn.UseVisualStyleBackColor = true;
            this.UpdateSettings_btn.Click += new System.EventHandler(this.UpdateCurrentLoopSettings_btn_Click);
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label20.Name = "label20";
            // 
            // OffsetCurrent_textBox
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.OffsetCurrent_textBox, true);
            this.OffsetCurrent_textBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.OffsetCurrent_textBox, "OffsetCurrent_textBox");
            this.OffsetCurrent_textBox.Name = "OffsetCurrent_textBox";
            this.OffsetCurrent_textBox.ReadOnly = true;
            // 
            // ErrCurrent_textBox
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.ErrCurrent_textBox, true);
            this.ErrCurrent_textBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.ErrCurrent_textBox, "ErrCurrent_textBox");
            this.ErrCurrent_textBox.Name = "ErrCurrent_textBox";
            this.ErrCurrent_textBox.ReadOnly = true;
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // groupBoxAnalogueWindSpeed
            // 
            this.groupBoxAnalogueWindSpeed.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupBoxAnalogueWindSpeed.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.groupBoxAnalogueWindSpeed.Controls.Add(this.lblWindSpeedScaleInfo);
            this.groupBoxAnalogueWindSpeed.Controls.Add(this.label19);
            this.groupBoxAnalogueWindSpeed.Controls.Add(this.btnUpdate_WindSpeedAnalogueLoopRange);
            this.groupBoxAnalogueWindSpeed.Controls.Add(this.cbSpeedRangeOptions);
            this.groupBoxAnalogueWindSpeed.Controls.Add(this.label12);
            this.groupBoxAnalogueWindSpeed.Controls.Add(this.label21);
            this.groupBoxAnalogueWindSpeed.Controls.Add(this.SpeedRange_textBox);
            resources.ApplyResources(this.groupBoxAnalogueWindSpeed, "groupBoxAnalogueWindSpeed");
            this.groupBoxAnalogueWindSpeed.Name = "groupBoxAnalogueWindSpeed";
            this.groupBoxAnalogueWindSpeed.OntopOfColor = System.Drawing.SystemColors.Control;
            this.groupBoxAnalogueWindSpeed.RoundedCorners = true;
            this.groupBoxAnalogueWindSpeed.TabStop = false;
            // 
            // lblWindSpeedScaleInfo
            // 
            resources.ApplyResources(this.lblWindSpeedScaleInfo, "lblWindSpeedScaleInfo");
            this.lblWindSpeedScaleInfo.Name = "lblWindSpeedScaleInfo";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label19.Name = "label19";
            // 
            // btnUpdate_WindSpeedAnalogueLoopRange
            // 
            this.btnUpdate_WindSpeedAnalogueLoopRange.ButtonBorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnUpdate_WindSpeedAnalogueLoopRange.ButtonOntopColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.btnUpdate_WindSpeedAnalogueLoopRange, "btnUpdate_WindSpeedAnalogueLoopRange");
            this.btnUpdate_WindSpeedAnalogueLoopRange.Name = "btnUpdate_WindSpeedAnalogueLoopRange";
            this.btnUpdate_WindSpeedAnalogueLoopRange.UseVisualStyleBackColor = true;
            this.btnUpdate_WindSpeedAnalogueLoopRange.Click += new System.EventHandler(this.btn_UpdateAnalogueLoopWindSpeedScale);
            // 
            // cbSpeedRangeOptions
            // 
            resources.ApplyResources(this.cbSpeedRangeOptions, "cbSpeedRangeOptions");
            this.cbSpeedRangeOptions.FormattingEnabled = true;
            this.cbSpeedRangeOptions.Name = "cbSpeedRangeOptions";
            this.cbSpeedRangeOptions.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.disallow_KeyPress);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label21
            // 
            this.label21.AutoEllipsis = true;
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // SpeedRange_textBox
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.SpeedRange_textBox, false);
            this.SpeedRange_textBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.SpeedRange_textBox, "SpeedRange_textBox");
            this.SpeedRange_textBox.Name = "SpeedRange_textBox";
            this.SpeedRange_textBox.ReadOnly = true;
            // 
            // groupBoxAnalogueLoopTest
            // 
            this.groupBoxAnalogueLoopTest.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupBoxAnalogueLoopTest.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.groupBoxAnalogueLoopTest.Controls.Add(this.btnLoopTestInfo);
            this.groupBoxAnalogueLoopTest.Controls.Add(this.lblPowerLoopMsg1);
            this.groupBoxAnalogueLoopTest.Controls.Add(this.LoopTest_progressBar);
            this.groupBoxAnalogueLoopTest.Controls.Add(this.LoopTest_btn);
            resources.ApplyResources(this.groupBoxAnalogueLoopTest, "groupBoxAnalogueLoopTest");
            this.groupBoxAnalogueLoopTest.Name = "groupBoxAnalogueLoopTest";
            this.groupBoxAnalogueLoopTest.OntopOfColor = System.Drawing.SystemColors.Control;
            this.groupBoxAnalogueLoopTest.RoundedCorners = true;
            this.groupBoxAnalogueLoopTest.TabStop = false;
            // 
            // btnLoopTestInfo
            // 
            this.btnLoopTestInfo.ButtonBorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnLoopTestInfo.ButtonOntopColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.btnLoopTestInfo, "btnLoopTestInfo");
            this.btnLoopTestInfo.Name = "btnLoopTestInfo";
            this.btnLoopTestInfo.UseVisualStyleBackColor = true;
            this.btnLoopTestInfo.Click += new System.EventHandler(this.btnLoopTestInfo_Click);
            // 
            // lblPowerLoopMsg1
            // 
            resources.ApplyResources(this.lblPowerLoopMsg1, "lblPowerLoopMsg1");
            this.lblPowerLoopMsg1.Name = "lblPowerLoopMsg1";
            // 
            // LoopTest_progressBar
            // 
            this.LoopTest_progressBar.ForeColor = System.Drawing.Color.LimeGreen;
            resources.ApplyResources(this.LoopTest_progressBar, "LoopTest_progressBar");
            this.LoopTest_progressBar.Maximum = 45;
            this.LoopTest_progressBar.Name = "LoopTest_progressBar";
            this.LoopTest_progressBar.Step = 1;
            this.LoopTest_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // LoopTest_btn
            // 
            this.LoopTest_btn.ButtonBorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.LoopTest_btn.ButtonOntopColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.LoopTest_btn, "LoopTest_btn");
            this.LoopTest_btn.Name = "LoopTest_btn";
            this.LoopTest_btn.UseVisualStyleBackColor = true;
            this.LoopTest_btn.Click += new System.EventHandler(this.LoopTest_btn_Click);
            // 
            // groupBoxSensorLogging
            // 
            this.groupBoxSensorLogging.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupBoxSensorLogging.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.groupBoxSensorLogging.Controls.Add(this.label56);
            this.groupBoxSensorLogging.Controls.Add(this.btnWriteLogfile);
            this.groupBoxSensorLogging.Controls.Add(this.FileWrite_progressBar);
            resources.ApplyResources(this.groupBoxSensorLogging, "groupBoxSensorLogging");
            this.groupBoxSensorLogging.Name = "groupBoxSensorLogging";
            this.groupBoxSensorLogging.OntopOfColor = System.Drawing.SystemColors.Control;
            this.groupBoxSensorLogging.RoundedCorners = true;
            this.groupBoxSensorLogging.TabStop = false;
            // 
            // label56
            // 
            resources.ApplyResources(this.label56, "label56");
            this.label56.Name = "label56";
            // 
            // btnWriteLogfile
            // 
            this.btnWriteLogfile.ButtonBorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnWriteLogfile.ButtonOntopColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.btnWriteLogfile, "btnWriteLogfile");
            this.btnWriteLogfile.Name = "btnWriteLogfile";
            this.btnWriteLogfile.UseVisualStyleBackColor = true;
            this.btnWriteLogfile.Click += new System.EventHandler(this.btnWriteLogfile_Click);
            // 
            // FileWrite_progressBar
            // 
            resources.ApplyResources(this.FileWrite_progressBar, "FileWrite_progressBar");
            this.FileWrite_progressBar.Name = "FileWrite_progressBar";
            // 
            // lblLogPathSavedToLabel
            // 
            resources.ApplyResources(this.lblLogPathSavedToLabel, "lblLogPathSavedToLabel");
            this.lblLogPathSavedToLabel.Name = "lblLogPathSavedToLabel";
            // 
            // txtLogPathFileSavedTo
            // 
            resources.ApplyResources(this.txtLogPathFileSavedTo, "txtLogPathFileSavedTo");
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtLogPathFileSavedTo, true);
            this.txtLogPathFileSavedTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtLogPathFileSavedTo.Name = "txtLogPathFileSavedTo";
            this.txtLogPathFileSavedTo.ReadOnly = true;
            // 
            // tabWindSpeedAndDirection
            // 
            this.tabWindSpeedAndDirection.Controls.Add(this.panelLowerDialScreen);
            this.tabWindSpeedAndDirection.Controls.Add(this.groupBoxForScaleWindSettings);
            this.tabWindSpeedAndDirection.Controls.Add(this.btnShowFullscreen);
            this.tabWindSpeedAndDirection.Controls.Add(this.temperatureBar1);
            this.tabWindSpeedAndDirection.Controls.Add(this.dialWindDirection);
            this.tabWindSpeedAndDirection.Controls.Add(this.dialWindSpeed);
            resources.ApplyResources(this.tabWindSpeedAndDirection, "tabWindSpeedAndDirection");
            this.tabWindSpeedAndDirection.Name = "tabWindSpeedAndDirection";
            this.tabWindSpeedAndDirection.UseVisualStyleBackColor = true;
            // 
            // panelLowerDialScreen
            // 
            resources.ApplyResources(this.panelLowerDialScreen, "panelLowerDialScreen");
            this.panelLowerDialScreen.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panelLowerDialScreen.Controls.Add(this.gBoxSensorInformation);
            this.panelLowerDialScreen.Name = "panelLowerDialScreen";
            // 
            // gBoxSensorInformation
            // 
            this.gBoxSensorInformation.Controls.Add(this.groupBox1);
            this.gBoxSensorInformation.Controls.Add(this.panel2);
            this.gBoxSensorInformation.Controls.Add(this.label32);
            this.gBoxSensorInformation.Controls.Add(this.groupBoxWindDisplay);
            this.gBoxSensorInformation.Controls.Add(this.picboxActiVisLogo);
            this.gBoxSensorInformation.Controls.Add(this.groupBoxBasicSettingsDisplay);
            this.gBoxSensorInformation.Controls.Add(this.label25);
            resources.ApplyResources(this.gBoxSensorInformation, "gBoxSensorInformation");
            this.gBoxSensorInformation.Name = "gBoxSensorInformation";
            this.gBoxSensorInformation.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox1.Controls.Add(this.txtSensorTemperature);
            this.groupBox1.Controls.Add(this.labelSensorTemperature);
            this.groupBox1.Controls.Add(this.labelHeaterPower);
            this.groupBox1.Controls.Add(this.txtHeaterDutyCycle);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // txtSensorTemperature
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtSensorTemperature, false);
            this.txtSensorTemperature.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txtSensorTemperature, "txtSensorTemperature");
            this.txtSensorTemperature.Name = "txtSensorTemperature";
            this.txtSensorTemperature.ReadOnly = true;
            // 
            // labelSensorTemperature
            // 
            resources.ApplyResources(this.labelSensorTemperature, "labelSensorTemperature");
            this.labelSensorTemperature.Name = "labelSensorTemperature";
            // 
            // labelHeaterPower
            // 
            resources.ApplyResources(this.labelHeaterPower, "labelHeaterPower");
            this.labelHeaterPower.Name = "labelHeaterPower";
            // 
            // txtHeaterDutyCycle
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtHeaterDutyCycle, true);
            this.txtHeaterDutyCycle.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txtHeaterDutyCycle, "txtHeaterDutyCycle");
            this.txtHeaterDutyCycle.Name = "txtHeaterDutyCycle";
            this.txtHeaterDutyCycle.ReadOnly = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel2.Controls.Add(this.txtCableSerialNumber);
            this.panel2.Controls.Add(this.txtCableName);
            this.panel2.Controls.Add(this.label31);
            this.panel2.Controls.Add(this.label30);
            this.panel2.Controls.Add(this.label29);
            this.panel2.Controls.Add(this.txtSensorSerialNumber);
            this.panel2.Controls.Add(this.label26);
            this.panel2.Controls.Add(this.txtProductName);
            this.panel2.Controls.Add(this.label27);
            this.panel2.Controls.Add(this.label28);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // txtCableSerialNumber
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtCableSerialNumber, false);
            this.txtCableSerialNumber.BackColor = System.Drawing.SystemColors.Control;
            this.txtCableSerialNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtCableSerialNumber, "txtCableSerialNumber");
            this.txtCableSerialNumber.Name = "txtCableSerialNumber";
            this.txtCableSerialNumber.ReadOnly = true;
            // 
            // txtCableName
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtCableName, false);
            this.txtCableName.BackColor = System.Drawing.SystemColors.Control;
            this.txtCableName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtCableName, "txtCableName");
            this.txtCableName.Name = "txtCableName";
            this.txtCableName.ReadOnly = true;
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // txtSensorSerialNumber
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtSensorSerialNumber, false);
            this.txtSensorSerialNumber.BackColor = System.Drawing.SystemColors.Control;
            this.txtSensorSerialNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtSensorSerialNumber, "txtSensorSerialNumber");
            this.txtSensorSerialNumber.Name = "txtSensorSerialNumber";
            this.txtSensorSerialNumber.ReadOnly = true;
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // txtProductName
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtProductName, false);
            this.txtProductName.BackColor = System.Drawing.SystemColors.Control;
            this.txtProductName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtProductName, "txtProductName");
            this.txtProductName.Name = "txtProductName";
            this.txtProductName.ReadOnly = true;
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // groupBoxWindDisplay
            // 
            this.groupBoxWindDisplay.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBoxWindDisplay.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.groupBoxWindDisplay.Controls.Add(this.label1);
            this.groupBoxWindDisplay.Controls.Add(this.textBoxWindSpeed);
            this.groupBoxWindDisplay.Controls.Add(this.label2);
            this.groupBoxWindDisplay.Controls.Add(this.textBoxWindDirection);
            this.groupBoxWindDisplay.Controls.Add(this.label4);
            resources.ApplyResources(this.groupBoxWindDisplay, "groupBoxWindDisplay");
            this.groupBoxWindDisplay.Name = "groupBoxWindDisplay";
            this.groupBoxWindDisplay.OntopOfColor = System.Drawing.SystemColors.Control;
            this.groupBoxWindDisplay.RoundedCorners = false;
            this.groupBoxWindDisplay.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxWindSpeed
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.textBoxWindSpeed, true);
            resources.ApplyResources(this.textBoxWindSpeed, "textBoxWindSpeed");
            this.textBoxWindSpeed.Name = "textBoxWindSpeed";
            this.textBoxWindSpeed.ReadOnly = true;
            this.textBoxWindSpeed.Tag = "Wind Speed";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxWindDirection
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.textBoxWindDirection, true);
            resources.ApplyResources(this.textBoxWindDirection, "textBoxWindDirection");
            this.textBoxWindDirection.Name = "textBoxWindDirection";
            this.textBoxWindDirection.ReadOnly = true;
            this.textBoxWindDirection.Tag = "Wind Direction";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // picboxActiVisLogo
            // 
            resources.ApplyResources(this.picboxActiVisLogo, "picboxActiVisLogo");
            this.picboxActiVisLogo.Name = "picboxActiVisLogo";
            this.picboxActiVisLogo.TabStop = false;
            // 
            // groupBoxBasicSettingsDisplay
            // 
            this.groupBoxBasicSettingsDisplay.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBoxBasicSettingsDisplay.Controls.Add(this.labelWVstring);
            this.groupBoxBasicSettingsDisplay.Controls.Add(this.txtSensorSV);
            this.groupBoxBasicSettingsDisplay.Controls.Add(this.labelSoftwareVersion2);
            this.groupBoxBasicSettingsDisplay.Controls.Add(this.textBoxBaudRate2);
            this.groupBoxBasicSettingsDisplay.Controls.Add(this.labelBaudRate2);
            this.groupBoxBasicSettingsDisplay.Controls.Add(this.textBoxSensorDelay2);
            this.groupBoxBasicSettingsDisplay.Controls.Add(this.labelSensorResponseDelay2);
            this.groupBoxBasicSettingsDisplay.Controls.Add(this.textBoxHeaterSetpoint3);
            this.groupBoxBasicSettingsDisplay.Controls.Add(this.labelHeaterSetpoint3);
            resources.ApplyResources(this.groupBoxBasicSettingsDisplay, "groupBoxBasicSettingsDisplay");
            this.groupBoxBasicSettingsDisplay.Name = "groupBoxBasicSettingsDisplay";
            this.groupBoxBasicSettingsDisplay.TabStop = false;
            // 
            // labelWVstring
            // 
            resources.ApplyResources(this.labelWVstring, "labelWVstring");
            this.labelWVstring.Name = "labelWVstring";
            // 
            // txtSensorSV
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtSensorSV, true);
            resources.ApplyResources(this.txtSensorSV, "txtSensorSV");
            this.txtSensorSV.Name = "txtSensorSV";
            this.txtSensorSV.ReadOnly = true;
            this.txtSensorSV.Tag = "Software Version";
            // 
            // labelSoftwareVersion2
            // 
            resources.ApplyResources(this.labelSoftwareVersion2, "labelSoftwareVersion2");
            this.labelSoftwareVersion2.Name = "labelSoftwareVersion2";
            this.labelSoftwareVersion2.Tag = "Software Version";
            // 
            // textBoxBaudRate2
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.textBoxBaudRate2, true);
            resources.ApplyResources(this.textBoxBaudRate2, "textBoxBaudRate2");
            this.textBoxBaudRate2.Name = "textBoxBaudRate2";
            this.textBoxBaudRate2.ReadOnly = true;
            this.textBoxBaudRate2.Tag = "Baud Rate";
            // 
            // labelBaudRate2
            // 
            resources.ApplyResources(this.labelBaudRate2, "labelBaudRate2");
            this.labelBaudRate2.Name = "labelBaudRate2";
            this.labelBaudRate2.Tag = "Baud Rate";
            // 
            // textBoxSensorDelay2
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.textBoxSensorDelay2, true);
            resources.ApplyResources(this.textBoxSensorDelay2, "textBoxSensorDelay2");
            this.textBoxSensorDelay2.Name = "textBoxSensorDelay2";
            this.textBoxSensorDelay2.ReadOnly = true;
            this.textBoxSensorDelay2.Tag = "Sensor Response Delay";
            // 
            // labelSensorResponseDelay2
            // 
            resources.ApplyResources(this.labelSensorResponseDelay2, "labelSensorResponseDelay2");
            this.labelSensorResponseDelay2.Name = "labelSensorResponseDelay2";
            this.labelSensorResponseDelay2.Tag = "Sensor Response Delay";
            // 
            // textBoxHeaterSetpoint3
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.textBoxHeaterSetpoint3, true);
            resources.ApplyResources(this.textBoxHeaterSetpoint3, "textBoxHeaterSetpoint3");
            this.textBoxHeaterSetpoint3.Name = "textBoxHeaterSetpoint3";
            this.textBoxHeaterSetpoint3.ReadOnly = true;
            this.textBoxHeaterSetpoint3.Tag = "Heater Setpoint";
            // 
            // labelHeaterSetpoint3
            // 
            resources.ApplyResources(this.labelHeaterSetpoint3, "labelHeaterSetpoint3");
            this.labelHeaterSetpoint3.Name = "labelHeaterSetpoint3";
            this.labelHeaterSetpoint3.Tag = "Heater Setpoint";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // groupBoxForScaleWindSettings
            // 
            resources.ApplyResources(this.groupBoxForScaleWindSettings, "groupBoxForScaleWindSettings");
            this.groupBoxForScaleWindSettings.Controls.Add(this.rbScale75);
            this.groupBoxForScaleWindSettings.Controls.Add(this.rbScale50);
            this.groupBoxForScaleWindSettings.Controls.Add(this.rbScale25);
            this.groupBoxForScaleWindSettings.Controls.Add(this.rbScale10);
            this.groupBoxForScaleWindSettings.Name = "groupBoxForScaleWindSettings";
            this.groupBoxForScaleWindSettings.TabStop = false;
            // 
            // rbScale75
            // 
            resources.ApplyResources(this.rbScale75, "rbScale75");
            this.rbScale75.Name = "rbScale75";
            this.rbScale75.UseVisualStyleBackColor = true;
            this.rbScale75.Click += new System.EventHandler(this.rbScale75_CheckedChanged);
            // 
            // rbScale50
            // 
            resources.ApplyResources(this.rbScale50, "rbScale50");
            this.rbScale50.Name = "rbScale50";
            this.rbScale50.UseVisualStyleBackColor = true;
            this.rbScale50.Click += new System.EventHandler(this.rbScale50_CheckedChanged);
            // 
            // rbScale25
            // 
            resources.ApplyResources(this.rbScale25, "rbScale25");
            this.rbScale25.Name = "rbScale25";
            this.rbScale25.UseVisualStyleBackColor = true;
            this.rbScale25.Click += new System.EventHandler(this.rbScale25_CheckedChanged);
            // 
            // rbScale10
            // 
            resources.ApplyResources(this.rbScale10, "rbScale10");
            this.rbScale10.Checked = true;
            this.rbScale10.Name = "rbScale10";
            this.rbScale10.TabStop = true;
            this.rbScale10.UseVisualStyleBackColor = true;
            this.rbScale10.Click += new System.EventHandler(this.rbScale10_CheckedChanged);
            // 
            // btnShowFullscreen
            // 
            resources.ApplyResources(this.btnShowFullscreen, "btnShowFullscreen");
            this.btnShowFullscreen.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnShowFullscreen.ButtonOntopColor = System.Drawing.SystemColors.Window;
            this.btnShowFullscreen.Name = "btnShowFullscreen";
            this.btnShowFullscreen.UseVisualStyleBackColor = true;
            this.btnShowFullscreen.Click += new System.EventHandler(this.Show_full_screen_Click);
            // 
            // temperatureBar1
            // 
            resources.ApplyResources(this.temperatureBar1, "temperatureBar1");
            this.temperatureBar1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.temperatureBar1.Name = "temperatureBar1";
            this.temperatureBar1.TempAcoustic = 0;
            this.temperatureBar1.TempAcousticEnabled = false;
            this.temperatureBar1.TemperatureSetPointEnabled = false;
            this.temperatureBar1.TempSensor = 0;
            this.temperatureBar1.TempSetpoint = 0;
            this.temperatureBar1.x = 0F;
            this.temperatureBar1.x1 = 0F;
            this.temperatureBar1.y = 0F;
            this.temperatureBar1.y1 = 0F;
            // 
            // dialWindDirection
            // 
            this.dialWindDirection.Angle = 0;
            this.dialWindDirection.Angle_End = 270;
            this.dialWindDirection.Angle_Intervals = 8;
            this.dialWindDirection.Angle_start = 270;
            this.dialWindDirection.BackColor = System.Drawing.SystemColors.Window;
            this.dialWindDirection.Compass_Point_Language = null;
            this.dialWindDirection.First_number = 0;
            this.dialWindDirection.FontSize = 10;
            this.dialWindDirection.Last_number = 360;
            resources.ApplyResources(this.dialWindDirection, "dialWindDirection");
            this.dialWindDirection.Name = "dialWindDirection";
            this.dialWindDirection.OuterGradientAngleTweak = -31;
            this.dialWindDirection.RatioOfTextCircle = 0.441F;
            this.dialWindDirection.Show_Cardinal_Points = false;
            // 
            // dialWindSpeed
            // 
            this.dialWindSpeed.Angle = 0;
            this.dialWindSpeed.Angle_End = 390;
            this.dialWindSpeed.Angle_Intervals = 5;
            this.dialWindSpeed.Angle_start = 150;
            this.dialWindSpeed.BackColor = System.Drawing.SystemColors.Window;
            this.dialWindSpeed.Compass_Point_Language = null;
            this.dialWindSpeed.First_number = 0;
            resources.ApplyResources(this.dialWindSpeed, "dialWindSpeed");
            this.dialWindSpeed.FontSize = 10;
            this.dialWindSpeed.Last_number = 25;
            this.dialWindSpeed.Name = "dialWindSpeed";
            this.dialWindSpeed.OuterGradientAngleTweak = -31;
            this.dialWindSpeed.RatioOfTextCircle = 0.441F;
            this.dialWindSpeed.Show_Cardinal_Points = false;
            // 
            // tabFeatures
            // 
            this.tabFeatures.BackColor = System.Drawing.SystemColors.Control;
            this.tabFeatures.Controls.Add(this.btnUnlock);
            this.tabFeatures.Controls.Add(this.btnExportSensorInformation);
            this.tabFeatures.Controls.Add(this.btnWarningsAndHistory);
            this.tabFeatures.Controls.Add(this.groupBoxOuterBorder);
            resources.ApplyResources(this.tabFeatures, "tabFeatures");
            this.tabFeatures.Name = "tabFeatures";
            // 
            // btnUnlock
            // 
            resources.ApplyResources(this.btnUnlock, "btnUnlock");
            this.btnUnlock.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnUnlock.ButtonOntopColor = System.Drawing.SystemColors.Control;
            this.btnUnlock.Name = "btnUnlock";
            this.btnUnlock.UseVisualStyleBackColor = true;
            this.btnUnlock.Click += new System.EventHandler(this.btnUnlock_Click);
            // 
            // btnExportSensorInformation
            // 
            resources.ApplyResources(this.btnExportSensorInformation, "btnExportSensorInformation");
            this.btnExportSensorInformation.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnExportSensorInformation.ButtonOntopColor = System.Drawing.SystemColors.Control;
            this.btnExportSensorInformation.Name = "btnExportSensorInformation";
            this.btnExportSensorInformation.UseVisualStyleBackColor = true;
            this.btnExportSensorInformation.Click += new System.EventHandler(this.btnExportSensorInformation_click);
            // 
            // btnWarningsAndHistory
            // 
            resources.ApplyResources(this.btnWarningsAndHistory, "btnWarningsAndHistory");
            this.btnWarningsAndHistory.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnWarningsAndHistory.ButtonOntopColor = System.Drawing.SystemColors.Control;
            this.btnWarningsAndHistory.Name = "btnWarningsAndHistory";
            this.btnWarningsAndHistory.UseVisualStyleBackColor = true;
            this.btnWarningsAndHistory.Click += new System.EventHandler(this.btnWarningsAndHistory_Click);
            // 
            // groupBoxOuterBorder
            // 
            resources.ApplyResources(this.groupBoxOuterBorder, "groupBoxOuterBorder");
            this.groupBoxOuterBorder.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.groupBoxOuterBorder.Controls.Add(this.groupBoxforDatum);
            this.groupBoxOuterBorder.Controls.Add(this.groupBoxWindFilter);
            this.groupBoxOuterBorder.Controls.Add(this.gropBoxCurrentLimit);
            this.groupBoxOuterBorder.Controls.Add(this.groupBoxHeaterSettings);
            this.groupBoxOuterBorder.Name = "groupBoxOuterBorder";
            this.groupBoxOuterBorder.OntopOfColor = System.Drawing.SystemColors.Control;
            this.groupBoxOuterBorder.RoundedCorners = true;
            this.groupBoxOuterBorder.TabStop = false;
            // 
            // groupBoxforDatum
            // 
            this.groupBoxforDatum.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupBoxforDatum.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.groupBoxforDatum.Controls.Add(this.pbDatumPlus);
            this.groupBoxforDatum.Controls.Add(this.pbDatumMinus);
            this.groupBoxforDatum.Controls.Add(this.bottomRightSeparator);
            this.groupBoxforDatum.Controls.Add(this.button1);
            this.groupBoxforDatum.Controls.Add(this.trackBar1);
            this.groupBoxforDatum.Controls.Add(this.OffsetSlider_textBox);
            this.groupBoxforDatum.Controls.Add(this.DatumOffsetLabel);
            this.groupBoxforDatum.Controls.Add(this.DatumOffset_textBox);
            resources.ApplyResources(this.groupBoxforDatum, "groupBoxforDatum");
            this.groupBoxforDatum.Name = "groupBoxforDatum";
            this.groupBoxforDatum.OntopOfColor = System.Drawing.SystemColors.Control;
            this.groupBoxforDatum.RoundedCorners = true;
            this.groupBoxforDatum.TabStop = false;
            // 
            // pbDatumPlus
            // 
            resources.ApplyResources(this.pbDatumPlus, "pbDatumPlus");
            this.pbDatumPlus.Name = "pbDatumPlus";
            this.pbDatumPlus.TabStop = false;
            this.pbDatumPlus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbDatumPlus_MouseDown);
            // 
            // pbDatumMinus
            // 
            resources.ApplyResources(this.pbDatumMinus, "pbDatumMinus");
            this.pbDatumMinus.Name = "pbDatumMinus";
            this.pbDatumMinus.TabStop = false;
            this.pbDatumMinus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbDatumMinus_MouseDown);
            // 
            // bottomRightSeparator
            // 
            resources.ApplyResources(this.bottomRightSeparator, "bottomRightSeparator");
            this.bottomRightSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bottomRightSeparator.Name = "bottomRightSeparator";
            // 
            // button1
            // 
            this.button1.ButtonBorderColor = System.Drawing.Color.Black;
            this.button1.ButtonOntopColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.btnUpdateDatumOffset_click);
            // 
            // trackBar1
            // 
            resources.ApplyResources(this.trackBar1, "trackBar1");
            this.trackBar1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.trackBar1.Maximum = 180;
            this.trackBar1.Minimum = -180;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.TickFrequency = 30;
            this.trackBar1.Scroll += new System.EventHandler(this.datumOffsetChanged_Scroll);
            // 
            // OffsetSlider_textBox
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.OffsetSlider_textBox, false);
            this.OffsetSlider_textBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.OffsetSlider_textBox, "OffsetSlider_textBox");
            this.OffsetSlider_textBox.Name = "OffsetSlider_textBox";
            this.OffsetSlider_textBox.ReadOnly = true;
            // 
            // DatumOffsetLabel
            // 
            resources.ApplyResources(this.DatumOffsetLabel, "DatumOffsetLabel");
            this.DatumOffsetLabel.Name = "DatumOffsetLabel";
            // 
            // DatumOffset_textBox
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.DatumOffset_textBox, false);
            this.DatumOffset_textBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.DatumOffset_textBox, "DatumOffset_textBox");
            this.DatumOffset_textBox.Name = "DatumOffset_textBox";
            this.DatumOffset_textBox.ReadOnly = true;
            // 
            // groupBoxWindFilter
            // 
            this.groupBoxWindFilter.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupBoxWindFilter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.groupBoxWindFilter.Controls.Add(this.lblS2);
            this.groupBoxWindFilter.Controls.Add(this.lblS1);
            this.groupBoxWindFilter.Controls.Add(this.lblUnitDir);
            this.groupBoxWindFilter.Controls.Add(this.lblUnitSpd);
            this.groupBoxWindFilter.Controls.Add(this.cbWDfilterD);
            this.groupBoxWindFilter.Controls.Add(this.cbWDfilterS);
            this.groupBoxWindFilter.Controls.Add(this.lblFl);
            this.groupBoxWindFilter.Controls.Add(this.txtWDfilterShowDirection);
            this.groupBoxWindFilter.Controls.Add(this.txtWDfilterShowSpeed);
            this.groupBoxWindFilter.Controls.Add(this.lblD);
            this.groupBoxWindFilter.Controls.Add(this.lblS);
            this.groupBoxWindFilter.Controls.Add(this.btnWDfilterUpdate);
            this.groupBoxWindFilter.Controls.Add(this.TopRightSeparator);
            this.groupBoxWindFilter.Controls.Add(this.label18);
            this.groupBoxWindFilter.Controls.Add(this.WDfilterOff);
            this.groupBoxWindFilter.Controls.Add(this.WDfilterOn);
            this.groupBoxWindFilter.Controls.Add(this.WDfilterShowOnOff);
            resources.ApplyResources(this.groupBoxWindFilter, "groupBoxWindFilter");
            this.groupBoxWindFilter.Name = "groupBoxWindFilter";
            this.groupBoxWindFilter.OntopOfColor = System.Drawing.SystemColors.Control;
            this.groupBoxWindFilter.RoundedCorners = true;
            this.groupBoxWindFilter.TabStop = false;
            // 
            // lblS2
            // 
            resources.ApplyResources(this.lblS2, "lblS2");
            this.lblS2.Name = "lblS2";
            // 
            // lblS1
            // 
            resources.ApplyResources(this.lblS1, "lblS1");
            this.lblS1.Name = "lblS1";
            // 
            // lblUnitDir
            // 
            resources.ApplyResources(this.lblUnitDir, "lblUnitDir");
            this.lblUnitDir.Name = "lblUnitDir";
            // 
            // lblUnitSpd
            // 
            resources.ApplyResources(this.lblUnitSpd, "lblUnitSpd");
            this.lblUnitSpd.Name = "lblUnitSpd";
            // 
            // cbWDfilterD
            // 
            this.cbWDfilterD.FormattingEnabled = true;
            resources.ApplyResources(this.cbWDfilterD, "cbWDfilterD");
            this.cbWDfilterD.Name = "cbWDfilterD";
            this.cbWDfilterD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.disallow_KeyPress);
            // 
            // cbWDfilterS
            // 
            this.cbWDfilterS.FormattingEnabled = true;
            resources.ApplyResources(this.cbWDfilterS, "cbWDfilterS");
            this.cbWDfilterS.Name = "cbWDfilterS";
            this.cbWDfilterS.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.disallow_KeyPress);
            // 
            // lblFl
            // 
            resources.ApplyResources(this.lblFl, "lblFl");
            this.lblFl.Name = "lblFl";
            // 
            // txtWDfilterShowDirection
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtWDfilterShowDirection, false);
            this.txtWDfilterShowDirection.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtWDfilterShowDirection, "txtWDfilterShowDirection");
            this.txtWDfilterShowDirection.Name = "txtWDfilterShowDirection";
            this.txtWDfilterShowDirection.ReadOnly = true;
            // 
            // txtWDfilterShowSpeed
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtWDfilterShowSpeed, false);
            this.txtWDfilterShowSpeed.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtWDfilterShowSpeed, "txtWDfilterShowSpeed");
            this.txtWDfilterShowSpeed.Name = "txtWDfilterShowSpeed";
            this.txtWDfilterShowSpeed.ReadOnly = true;
            // 
            // lblD
            // 
            resources.ApplyResources(this.lblD, "lblD");
            this.lblD.Name = "lblD";
            // 
            // lblS
            // 
            resources.ApplyResources(this.lblS, "lblS");
            this.lblS.Name = "lblS";
            // 
            // btnWDfilterUpdate
            // 
            this.btnWDfilterUpdate.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnWDfilterUpdate.ButtonOntopColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.btnWDfilterUpdate, "btnWDfilterUpdate");
            this.btnWDfilterUpdate.Name = "btnWDfilterUpdate";
            this.btnWDfilterUpdate.UseVisualStyleBackColor = true;
            this.btnWDfilterUpdate.Click += new System.EventHandler(this.btnWDfilterUpdate_Click);
            // 
            // TopRightSeparator
            // 
            resources.ApplyResources(this.TopRightSeparator, "TopRightSeparator");
            this.TopRightSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TopRightSeparator.Name = "TopRightSeparator";
            // 
            // label18
            // 
            this.label18.AutoEllipsis = true;
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // WDfilterOff
            // 
            resources.ApplyResources(this.WDfilterOff, "WDfilterOff");
            this.WDfilterOff.Name = "WDfilterOff";
            this.WDfilterOff.TabStop = true;
            this.WDfilterOff.UseVisualStyleBackColor = true;
            // 
            // WDfilterOn
            // 
            resources.ApplyResources(this.WDfilterOn, "WDfilterOn");
            this.WDfilterOn.Checked = true;
            this.WDfilterOn.Name = "WDfilterOn";
            this.WDfilterOn.TabStop = true;
            this.WDfilterOn.UseVisualStyleBackColor = true;
            // 
            // WDfilterShowOnOff
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.WDfilterShowOnOff, true);
            this.WDfilterShowOnOff.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.WDfilterShowOnOff, "WDfilterShowOnOff");
            this.WDfilterShowOnOff.Name = "WDfilterShowOnOff";
            this.WDfilterShowOnOff.ReadOnly = true;
            // 
            // gropBoxCurrentLimit
            // 
            this.gropBoxCurrentLimit.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gropBoxCurrentLimit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.gropBoxCurrentLimit.Controls.Add(this.lblH2);
            this.gropBoxCurrentLimit.Controls.Add(this.label16);
            this.gropBoxCurrentLimit.Controls.Add(this.buttonUpdateHeaterCurrentLimit);
            this.gropBoxCurrentLimit.Controls.Add(this.Htr_I_Lim_lbl);
            this.gropBoxCurrentLimit.Controls.Add(this.label5);
            this.gropBoxCurrentLimit.Controls.Add(this.Current_Limit_textBox);
            this.gropBoxCurrentLimit.Controls.Add(this.Cur_Lim_UpDown);
            resources.ApplyResources(this.gropBoxCurrentLimit, "gropBoxCurrentLimit");
            this.gropBoxCurrentLimit.Name = "gropBoxCurrentLimit";
            this.gropBoxCurrentLimit.OntopOfColor = System.Drawing.SystemColors.Control;
            this.gropBoxCurrentLimit.RoundedCorners = true;
            this.gropBoxCurrentLimit.TabStop = false;
            // 
            // lblH2
            // 
            this.lblH2.ForeColor = System.Drawing.SystemColors.Highlight;
            resources.ApplyResources(this.lblH2, "lblH2");
            this.lblH2.Name = "lblH2";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label16.Name = "label16";
            // 
            // buttonUpdateHeaterCurrentLimit
            // 
            this.buttonUpdateHeaterCurrentLimit.ButtonBorderColor = System.Drawing.Color.Black;
            this.buttonUpdateHeaterCurrentLimit.ButtonOntopColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.buttonUpdateHeaterCurrentLimit, "buttonUpdateHeaterCurrentLimit");
            this.buttonUpdateHeaterCurrentLimit.Name = "buttonUpdateHeaterCurrentLimit";
            this.buttonUpdateHeaterCurrentLimit.UseVisualStyleBackColor = true;
            this.buttonUpdateHeaterCurrentLimit.Click += new System.EventHandler(this.btnSetCurrentLimit_Click);
            // 
            // Htr_I_Lim_lbl
            // 
            this.Htr_I_Lim_lbl.AutoEllipsis = true;
            resources.ApplyResources(this.Htr_I_Lim_lbl, "Htr_I_Lim_lbl");
            this.Htr_I_Lim_lbl.Name = "Htr_I_Lim_lbl";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // Current_Limit_textBox
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.Current_Limit_textBox, false);
            this.Current_Limit_textBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.Current_Limit_textBox, "Current_Limit_textBox");
            this.Current_Limit_textBox.Name = "Current_Limit_textBox";
            this.Current_Limit_textBox.ReadOnly = true;
            // 
            // Cur_Lim_UpDown
            // 
            this.Cur_Lim_UpDown.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Cur_Lim_UpDown.DecimalPlaces = 1;
            resources.ApplyResources(this.Cur_Lim_UpDown, "Cur_Lim_UpDown");
            this.Cur_Lim_UpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.Cur_Lim_UpDown.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.Cur_Lim_UpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.Cur_Lim_UpDown.Name = "Cur_Lim_UpDown";
            this.Cur_Lim_UpDown.ReadOnly = true;
            this.Cur_Lim_UpDown.Value = new decimal(new int[] {
            40,
            0,
            0,
            65536});
            // 
            // groupBoxHeaterSettings
            // 
            this.groupBoxHeaterSettings.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupBoxHeaterSettings.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.groupBoxHeaterSettings.Controls.Add(this.lblH1);
            this.groupBoxHeaterSettings.Controls.Add(this.label8);
            this.groupBoxHeaterSettings.Controls.Add(this.label39);
            this.groupBoxHeaterSettings.Controls.Add(this.radioButtonHeaterOff);
            this.groupBoxHeaterSettings.Controls.Add(this.radioButtonHeaterOn);
            this.groupBoxHeaterSettings.Controls.Add(this.numericUpDownNewSetpoint);
            this.groupBoxHeaterSettings.Controls.Add(this.txtHeaterSetpoint);
            this.groupBoxHeaterSettings.Controls.Add(this.buttonUpdateHeaterSetpoint);
            this.groupBoxHeaterSettings.Controls.Add(this.labelHeaterSetPoint2);
            this.groupBoxHeaterSettings.Controls.Add(this.labelNewSetpoint);
            this.groupBoxHeaterSettings.Controls.Add(this.labelHeaterOnOff);
            resources.ApplyResources(this.groupBoxHeaterSettings, "groupBoxHeaterSettings");
            this.groupBoxHeaterSettings.Name = "groupBoxHeaterSettings";
            this.groupBoxHeaterSettings.OntopOfColor = System.Drawing.SystemColors.Control;
            this.groupBoxHeaterSettings.RoundedCorners = true;
            this.groupBoxHeaterSettings.TabStop = false;
            // 
            // lblH1
            // 
            this.lblH1.ForeColor = System.Drawing.SystemColors.Highlight;
            resources.ApplyResources(this.lblH1, "lblH1");
            this.lblH1.Name = "lblH1";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label8.Name = "label8";
            // 
            // label39
            // 
            resources.ApplyResources(this.label39, "label39");
            this.label39.Name = "label39";
            // 
            // radioButtonHeaterOff
            // 
            resources.ApplyResources(this.radioButtonHeaterOff, "radioButtonHeaterOff");
            this.radioButtonHeaterOff.Name = "radioButtonHeaterOff";
            this.radioButtonHeaterOff.TabStop = true;
            this.radioButtonHeaterOff.UseVisualStyleBackColor = true;
            // 
            // radioButtonHeaterOn
            // 
            resources.ApplyResources(this.radioButtonHeaterOn, "radioButtonHeaterOn");
            this.radioButtonHeaterOn.Checked = true;
            this.radioButtonHeaterOn.Name = "radioButtonHeaterOn";
            this.radioButtonHeaterOn.TabStop = true;
            this.radioButtonHeaterOn.UseVisualStyleBackColor = true;
            // 
            // numericUpDownNewSetpoint
            // 
            resources.ApplyResources(this.numericUpDownNewSetpoint, "numericUpDownNewSetpoint");
            this.numericUpDownNewSetpoint.Maximum = new decimal(new int[] {
            55,
            0,
            0,
            0});
            this.numericUpDownNewSetpoint.Name = "numericUpDownNewSetpoint";
            this.numericUpDownNewSetpoint.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // txtHeaterSetpoint
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtHeaterSetpoint, false);
            this.txtHeaterSetpoint.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtHeaterSetpoint, "txtHeaterSetpoint");
            this.txtHeaterSetpoint.Name = "txtHeaterSetpoint";
            this.txtHeaterSetpoint.ReadOnly = true;
            // 
            // buttonUpdateHeaterSetpoint
            // 
            this.buttonUpdateHeaterSetpoint.ButtonBorderColor = System.Drawing.Color.Black;
            this.buttonUpdateHeaterSetpoint.ButtonOntopColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.buttonUpdateHeaterSetpoint, "buttonUpdateHeaterSetpoint");
            this.buttonUpdateHeaterSetpoint.Name = "buttonUpdateHeaterSetpoint";
            this.buttonUpdateHeaterSetpoint.UseVisualStyleBackColor = true;
            this.buttonUpdateHeaterSetpoint.Click += new System.EventHandler(this.buttonUpdateSetpoint_Click);
            // 
            // labelHeaterSetPoint2
            // 
            resources.ApplyResources(this.labelHeaterSetPoint2, "labelHeaterSetPoint2");
            this.labelHeaterSetPoint2.Name = "labelHeaterSetPoint2";
            // 
            // labelNewSetpoint
            // 
            resources.ApplyResources(this.labelNewSetpoint, "labelNewSetpoint");
            this.labelNewSetpoint.Name = "labelNewSetpoint";
            // 
            // labelHeaterOnOff
            // 
            resources.ApplyResources(this.labelHeaterOnOff, "labelHeaterOnOff");
            this.labelHeaterOnOff.Name = "labelHeaterOnOff";
            // 
            // tabAdvanced
            // 
            this.tabAdvanced.BackColor = System.Drawing.SystemColors.Control;
            this.tabAdvanced.Controls.Add(this.borderedGroupBox1);
            resources.ApplyResources(this.tabAdvanced, "tabAdvanced");
            this.tabAdvanced.Name = "tabAdvanced";
            // 
            // borderedGroupBox1
            // 
            resources.ApplyResources(this.borderedGroupBox1, "borderedGroupBox1");
            this.borderedGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.borderedGroupBox1.Controls.Add(this.bgbOverspeed);
            this.borderedGroupBox1.Controls.Add(this.bgbSelectiveFilter);
            this.borderedGroupBox1.Name = "borderedGroupBox1";
            this.borderedGroupBox1.OntopOfColor = System.Drawing.SystemColors.Control;
            this.borderedGroupBox1.RoundedCorners = true;
            this.borderedGroupBox1.TabStop = false;
            // 
            // bgbOverspeed
            // 
            this.bgbOverspeed.BackColor = System.Drawing.SystemColors.ControlLight;
            this.bgbOverspeed.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.bgbOverspeed.Controls.Add(this.lblOverspeed);
            this.bgbOverspeed.Controls.Add(this.btnOverSpeedUpdate);
            this.bgbOverspeed.Controls.Add(this.label55);
            this.bgbOverspeed.Controls.Add(this.rbOverSpeedOff);
            this.bgbOverspeed.Controls.Add(this.rbOverSpeedOn);
            this.bgbOverspeed.Controls.Add(this.label54);
            this.bgbOverspeed.Controls.Add(this.txtOverspeed);
            this.bgbOverspeed.Controls.Add(this.label53);
            resources.ApplyResources(this.bgbOverspeed, "bgbOverspeed");
            this.bgbOverspeed.Name = "bgbOverspeed";
            this.bgbOverspeed.OntopOfColor = System.Drawing.SystemColors.Control;
            this.bgbOverspeed.RoundedCorners = true;
            this.bgbOverspeed.TabStop = false;
            // 
            // lblOverspeed
            // 
            this.lblOverspeed.ForeColor = System.Drawing.SystemColors.Highlight;
            resources.ApplyResources(this.lblOverspeed, "lblOverspeed");
            this.lblOverspeed.Name = "lblOverspeed";
            // 
            // btnOverSpeedUpdate
            // 
            this.btnOverSpeedUpdate.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnOverSpeedUpdate.ButtonOntopColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.btnOverSpeedUpdate, "btnOverSpeedUpdate");
            this.btnOverSpeedUpdate.Name = "btnOverSpeedUpdate";
            this.btnOverSpeedUpdate.UseVisualStyleBackColor = true;
            this.btnOverSpeedUpdate.Click += new System.EventHandler(this.btnOverSpeedUpdate_Click);
            // 
            // label55
            // 
            resources.ApplyResources(this.label55, "label55");
            this.label55.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label55.Name = "label55";
            // 
            // rbOverSpeedOff
            // 
            resources.ApplyResources(this.rbOverSpeedOff, "rbOverSpeedOff");
            this.rbOverSpeedOff.Checked = true;
            this.rbOverSpeedOff.Name = "rbOverSpeedOff";
            this.rbOverSpeedOff.TabStop = true;
            this.rbOverSpeedOff.UseVisualStyleBackColor = true;
            // 
            // rbOverSpeedOn
            // 
            resources.ApplyResources(this.rbOverSpeedOn, "rbOverSpeedOn");
            this.rbOverSpeedOn.Name = "rbOverSpeedOn";
            this.rbOverSpeedOn.UseVisualStyleBackColor = true;
            // 
            // label54
            // 
            resources.ApplyResources(this.label54, "label54");
            this.label54.Name = "label54";
            // 
            // txtOverspeed
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtOverspeed, true);
            this.txtOverspeed.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtOverspeed, "txtOverspeed");
            this.txtOverspeed.Name = "txtOverspeed";
            this.txtOverspeed.ReadOnly = true;
            // 
            // label53
            // 
            resources.ApplyResources(this.label53, "label53");
            this.label53.Name = "label53";
            // 
            // bgbSelectiveFilter
            // 
            this.bgbSelectiveFilter.BackColor = System.Drawing.SystemColors.ControlLight;
            this.bgbSelectiveFilter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.bgbSelectiveFilter.Controls.Add(this.lblSelectiveFilterInf);
            this.bgbSelectiveFilter.Controls.Add(this.cbSelectiveDropdown);
            this.bgbSelectiveFilter.Controls.Add(this.label49);
            this.bgbSelectiveFilter.Controls.Add(this.label50);
            this.bgbSelectiveFilter.Controls.Add(this.rbFilterOff);
            this.bgbSelectiveFilter.Controls.Add(this.rbFilterOn);
            this.bgbSelectiveFilter.Controls.Add(this.btnSelectiveFilterUpdate);
            this.bgbSelectiveFilter.Controls.Add(this.label51);
            this.bgbSelectiveFilter.Controls.Add(this.label52);
            this.bgbSelectiveFilter.Controls.Add(this.txtFilterValidityPeriod);
            this.bgbSelectiveFilter.Controls.Add(this.label45);
            this.bgbSelectiveFilter.Controls.Add(this.txtSelectiveFilterStatus);
            this.bgbSelectiveFilter.Controls.Add(this.label24);
            resources.ApplyResources(this.bgbSelectiveFilter, "bgbSelectiveFilter");
            this.bgbSelectiveFilter.Name = "bgbSelectiveFilter";
            this.bgbSelectiveFilter.OntopOfColor = System.Drawing.SystemColors.Control;
            this.bgbSelectiveFilter.RoundedCorners = true;
            this.bgbSelectiveFilter.TabStop = false;
            // 
            // lblSelectiveFilterInf
            // 
            resources.ApplyResources(this.lblSelectiveFilterInf, "lblSelectiveFilterInf");
            this.lblSelectiveFilterInf.Name = "lblSelectiveFilterInf";
            // 
            // cbSelectiveDropdown
            // 
            this.cbSelectiveDropdown.FormattingEnabled = true;
            resources.ApplyResources(this.cbSelectiveDropdown, "cbSelectiveDropdown");
            this.cbSelectiveDropdown.Name = "cbSelectiveDropdown";
            this.cbSelectiveDropdown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.disallow_KeyPress);
            // 
            // label49
            // 
            resources.ApplyResources(this.label49, "label49");
            this.label49.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label49.Name = "label49";
            // 
            // label50
            // 
            resources.ApplyResources(this.label50, "label50");
            this.label50.Name = "label50";
            // 
            // rbFilterOff
            // 
            resources.ApplyResources(this.rbFilterOff, "rbFilterOff");
            this.rbFilterOff.Checked = true;
            this.rbFilterOff.Name = "rbFilterOff";
            this.rbFilterOff.TabStop = true;
            this.rbFilterOff.UseVisualStyleBackColor = true;
            // 
            // rbFilterOn
            // 
            resources.ApplyResources(this.rbFilterOn, "rbFilterOn");
            this.rbFilterOn.Name = "rbFilterOn";
            this.rbFilterOn.UseVisualStyleBackColor = true;
            // 
            // btnSelectiveFilterUpdate
            // 
            this.btnSelectiveFilterUpdate.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnSelectiveFilterUpdate.ButtonOntopColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.btnSelectiveFilterUpdate, "btnSelectiveFilterUpdate");
            this.btnSelectiveFilterUpdate.Name = "btnSelectiveFilterUpdate";
            this.btnSelectiveFilterUpdate.UseVisualStyleBackColor = true;
            this.btnSelectiveFilterUpdate.Click += new System.EventHandler(this.btnSelectiveFilterUpdate_Click);
            // 
            // label51
            // 
            resources.ApplyResources(this.label51, "label51");
            this.label51.Name = "label51";
            // 
            // label52
            // 
            resources.ApplyResources(this.label52, "label52");
            this.label52.Name = "label52";
            // 
            // txtFilterValidityPeriod
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtFilterValidityPeriod, true);
            this.txtFilterValidityPeriod.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtFilterValidityPeriod, "txtFilterValidityPeriod");
            this.txtFilterValidityPeriod.Name = "txtFilterValidityPeriod";
            this.txtFilterValidityPeriod.ReadOnly = true;
            // 
            // label45
            // 
            resources.ApplyResources(this.label45, "label45");
            this.label45.Name = "label45";
            // 
            // txtSelectiveFilterStatus
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtSelectiveFilterStatus, true);
            this.txtSelectiveFilterStatus.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtSelectiveFilterStatus, "txtSelectiveFilterStatus");
            this.txtSelectiveFilterStatus.Name = "txtSelectiveFilterStatus";
            this.txtSelectiveFilterStatus.ReadOnly = true;
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // tabCommand
            // 
            this.tabCommand.BackColor = System.Drawing.SystemColors.Control;
            this.tabCommand.Controls.Add(this.btnSales);
            this.tabCommand.Controls.Add(this.txtCommand);
            this.tabCommand.Controls.Add(this.lblDescriptionToShow);
            this.tabCommand.Controls.Add(this.label6);
            this.tabCommand.Controls.Add(this.txtSearchCommands);
            this.tabCommand.Controls.Add(this.label3);
            this.tabCommand.Controls.Add(this.lvCommandHistory);
            this.tabCommand.Controls.Add(this.btnExecCmd);
            this.tabCommand.Controls.Add(this.lvCommands);
            this.tabCommand.Controls.Add(this.label13);
            this.tabCommand.Controls.Add(this.label11);
            resources.ApplyResources(this.tabCommand, "tabCommand");
            this.tabCommand.Name = "tabCommand";
            // 
            // btnSales
            // 
            resources.ApplyResources(this.btnSales, "btnSales");
            this.btnSales.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnSales.Name = "btnSales";
            this.btnSales.UseVisualStyleBackColor = false;
            this.btnSales.Click += new System.EventHandler(this.btnSales_click);
            // 
            // txtCommand
            // 
            resources.ApplyResources(this.txtCommand, "txtCommand");
            this.txtCommand.Name = "txtCommand";
            this.txtCommand.TextChanged += new System.EventHandler(this.txtCommand_TextChanged);
            this.txtCommand.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCommand_Keypress);
            // 
            // lblDescriptionToShow
            // 
            resources.ApplyResources(this.lblDescriptionToShow, "lblDescriptionToShow");
            this.lblDescriptionToShow.BackColor = System.Drawing.SystemColors.Window;
            this.lblDescriptionToShow.Name = "lblDescriptionToShow";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtSearchCommands
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtSearchCommands, true);
            resources.ApplyResources(this.txtSearchCommands, "txtSearchCommands");
            this.txtSearchCommands.Name = "txtSearchCommands";
            this.txtSearchCommands.TextChanged += new System.EventHandler(this.txtSearchCommands_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Name = "label3";
            // 
            // lvCommandHistory
            // 
            resources.ApplyResources(this.lvCommandHistory, "lvCommandHistory");
            this.lvCommandHistory.Name = "lvCommandHistory";
            this.lvCommandHistory.UseCompatibleStateImageBehavior = false;
            // 
            // btnExecCmd
            // 
            resources.ApplyResources(this.btnExecCmd, "btnExecCmd");
            this.btnExecCmd.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnExecCmd.ButtonOntopColor = System.Drawing.SystemColors.Control;
            this.btnExecCmd.Name = "btnExecCmd";
            this.btnExecCmd.UseVisualStyleBackColor = true;
            this.btnExecCmd.Click += new System.EventHandler(this.btnExecCmd_Click);
            // 
            // lvCommands
            // 
            resources.ApplyResources(this.lvCommands, "lvCommands");
            this.lvCommands.Name = "lvCommands";
            this.lvCommands.UseCompatibleStateImageBehavior = false;
            this.lvCommands.SelectedIndexChanged += new System.EventHandler(this.LvCommands_SelectedIndexChanged);
            this.lvCommands.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LvCommands_KeyPress);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // tabUCT
            // 
            this.tabUCT.Controls.Add(this.groupBox2);
            this.tabUCT.Controls.Add(this.label48);
            this.tabUCT.Controls.Add(this.pbPercentPlus);
            this.tabUCT.Controls.Add(this.pbPercentMinus);
            this.tabUCT.Controls.Add(this.txtPercent);
            this.tabUCT.Controls.Add(this.label46);
            this.tabUCT.Controls.Add(this.lblUCTheading);
            this.tabUCT.Controls.Add(this.lblUctInfo);
            this.tabUCT.Controls.Add(this.lblUCTtableTitle);
            this.tabUCT.Controls.Add(this.dgvUCT);
            this.tabUCT.Controls.Add(this.rotateLabel1);
            this.tabUCT.Controls.Add(this.ucTgraphic1);
            resources.ApplyResources(this.tabUCT, "tabUCT");
            this.tabUCT.Name = "tabUCT";
            this.tabUCT.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.label47);
            this.groupBox2.Controls.Add(this.bgbUCTenable);
            this.groupBox2.Controls.Add(this.btnRandom);
            this.groupBox2.Controls.Add(this.btnSaveUCTtoSensor);
            this.groupBox2.Controls.Add(this.txtUCTtext);
            this.groupBox2.Controls.Add(this.label44);
            this.groupBox2.Controls.Add(this.btnLoadUCTfromSensor);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label47
            // 
            this.label47.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.label47, "label47");
            this.label47.Name = "label47";
            // 
            // bgbUCTenable
            // 
            this.bgbUCTenable.BackColor = System.Drawing.SystemColors.ControlLight;
            this.bgbUCTenable.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(177)))), ((int)(((byte)(176)))));
            this.bgbUCTenable.Controls.Add(this.txtUCTenabledStatus);
            this.bgbUCTenable.Controls.Add(this.btnEDupdate);
            this.bgbUCTenable.Controls.Add(this.rbUCTd);
            this.bgbUCTenable.Controls.Add(this.rbUCTe);
            resources.ApplyResources(this.bgbUCTenable, "bgbUCTenable");
            this.bgbUCTenable.Name = "bgbUCTenable";
            this.bgbUCTenable.OntopOfColor = System.Drawing.SystemColors.Window;
            this.bgbUCTenable.RoundedCorners = true;
            this.bgbUCTenable.TabStop = false;
            // 
            // txtUCTenabledStatus
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtUCTenabledStatus, true);
            resources.ApplyResources(this.txtUCTenabledStatus, "txtUCTenabledStatus");
            this.txtUCTenabledStatus.Name = "txtUCTenabledStatus";
            // 
            // btnEDupdate
            // 
            this.btnEDupdate.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnEDupdate.ButtonOntopColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.btnEDupdate, "btnEDupdate");
            this.btnEDupdate.Name = "btnEDupdate";
            this.btnEDupdate.UseVisualStyleBackColor = true;
            this.btnEDupdate.Click += new System.EventHandler(this.btnEDupdate_Click);
            // 
            // rbUCTd
            // 
            resources.ApplyResources(this.rbUCTd, "rbUCTd");
            this.rbUCTd.Name = "rbUCTd";
            this.rbUCTd.TabStop = true;
            this.rbUCTd.UseVisualStyleBackColor = true;
            // 
            // rbUCTe
            // 
            resources.ApplyResources(this.rbUCTe, "rbUCTe");
            this.rbUCTe.Name = "rbUCTe";
            this.rbUCTe.TabStop = true;
            this.rbUCTe.UseVisualStyleBackColor = true;
            // 
            // btnRandom
            // 
            this.btnRandom.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnRandom.ButtonOntopColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnRandom, "btnRandom");
            this.btnRandom.Name = "btnRandom";
            this.btnRandom.UseVisualStyleBackColor = true;
            this.btnRandom.Click += new System.EventHandler(this.btnRandom_Click);
            // 
            // btnSaveUCTtoSensor
            // 
            this.btnSaveUCTtoSensor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnSaveUCTtoSensor.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnSaveUCTtoSensor.ButtonOntopColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnSaveUCTtoSensor, "btnSaveUCTtoSensor");
            this.btnSaveUCTtoSensor.Name = "btnSaveUCTtoSensor";
            this.btnSaveUCTtoSensor.UseVisualStyleBackColor = false;
            this.btnSaveUCTtoSensor.Click += new System.EventHandler(this.btnSaveUCTtoSensor_Click);
            // 
            // txtUCTtext
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtUCTtext, true);
            resources.ApplyResources(this.txtUCTtext, "txtUCTtext");
            this.txtUCTtext.Name = "txtUCTtext";
            this.txtUCTtext.TextChanged += new System.EventHandler(this.txtUCTtext_TextChanged);
            // 
            // label44
            // 
            resources.ApplyResources(this.label44, "label44");
            this.label44.Name = "label44";
            // 
            // btnLoadUCTfromSensor
            // 
            this.btnLoadUCTfromSensor.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnLoadUCTfromSensor.ButtonOntopColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnLoadUCTfromSensor, "btnLoadUCTfromSensor");
            this.btnLoadUCTfromSensor.Name = "btnLoadUCTfromSensor";
            this.btnLoadUCTfromSensor.UseVisualStyleBackColor = true;
            this.btnLoadUCTfromSensor.Click += new System.EventHandler(this.btnLoadUCTfromSensor_Click);
            // 
            // label48
            // 
            resources.ApplyResources(this.label48, "label48");
            this.label48.Name = "label48";
            // 
            // pbPercentPlus
            // 
            resources.ApplyResources(this.pbPercentPlus, "pbPercentPlus");
            this.pbPercentPlus.Name = "pbPercentPlus";
            this.pbPercentPlus.TabStop = false;
            this.pbPercentPlus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbPercentPlus_MouseDown);
            // 
            // pbPercentMinus
            // 
            resources.ApplyResources(this.pbPercentMinus, "pbPercentMinus");
            this.pbPercentMinus.Name = "pbPercentMinus";
            this.pbPercentMinus.TabStop = false;
            this.pbPercentMinus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbPercentMinus_MouseDown);
            // 
            // txtPercent
            // 
            this.textBoxAutoSizeEnabler1.SetAutoSize(this.txtPercent, true);
            this.txtPercent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtPercent, "txtPercent");
            this.txtPercent.Name = "txtPercent";
            this.txtPercent.TextChanged += new System.EventHandler(this.txtPercent_TextChanged);
            // 
            // label46
            // 
            this.label46.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.label46, "label46");
            this.label46.Name = "label46";
            // 
            // lblUCTheading
            // 
            resources.ApplyResources(this.lblUCTheading, "lblUCTheading");
            this.lblUCTheading.Name = "lblUCTheading";
            // 
            // lblUctInfo
            // 
            resources.ApplyResources(this.lblUctInfo, "lblUctInfo");
            this.lblUctInfo.Name = "lblUctInfo";
            // 
            // lblUCTtableTitle
            // 
            this.lblUCTtableTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.lblUCTtableTitle, "lblUCTtableTitle");
            this.lblUCTtableTitle.Name = "lblUCTtableTitle";
            // 
            // dgvUCT
            // 
            this.dgvUCT.AllowUserToResizeColumns = false;
            this.dgvUCT.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvUCT, "dgvUCT");
            this.dgvUCT.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvUCT.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvUCT.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col1,
            this.col2});
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvUCT.DefaultCellStyle = dataGridViewCellStyle9;
            this.dgvUCT.Name = "dgvUCT";
            this.dgvUCT.RowHeadersVisible = false;
            this.dgvUCT.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvUCT_CellEndEdit);
            this.dgvUCT.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvUCT_KeyDown);
            // 
            // col1
            // 
            resources.ApplyResources(this.col1, "col1");
            this.col1.Name = "col1";
            // 
            // col2
            // 
            resources.ApplyResources(this.col2, "col2");
            this.col2.Name = "col2";
            // 
            // rotateLabel1
            // 
            resources.ApplyResources(this.rotateLabel1, "rotateLabel1");
            this.rotateLabel1.Name = "rotateLabel1";
            this.rotateLabel1.RotateAngle = 270;
            this.rotateLabel1.RotatedText = "Measurement reported after UCT (m/s)";
            // 
            // ucTgraphic1
            // 
            resources.ApplyResources(this.ucTgraphic1, "ucTgraphic1");
            this.ucTgraphic1.Name = "ucTgraphic1";
            this.ucTgraphic1.UCTarray = null;
            this.ucTgraphic1.UCTScale = 50;
            // 
            // Lang_toolStripSplitBtn
            // 
            this.Lang_toolStripSplitBtn.Items.AddRange(new object[] {
            resources.GetString("Lang_toolStripSplitBtn.Items"),
            resources.GetString("Lang_toolStripSplitBtn.Items1")});
            resources.ApplyResources(this.Lang_toolStripSplitBtn, "Lang_toolStripSplitBtn");
            this.Lang_toolStripSplitBtn.Name = "Lang_toolStripSplitBtn";
            this.Lang_toolStripSplitBtn.SelectedIndexChanged += new System.EventHandler(this.Lang_toolStripSplitBtn_SelectedIndexChanged);
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.SystemColors.Window;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.About_Button);
            this.panel3.Controls.Add(this.Lang_toolStripSplitBtn);
            this.panel3.Controls.Add(this.cbDeviceList);
            this.panel3.Controls.Add(this.SerialPort_Label);
            this.panel3.Name = "panel3";
            // 
            // About_Button
            // 
            this.About_Button.ButtonBorderColor = System.Drawing.Color.Black;
            this.About_Button.ButtonOntopColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.About_Button, "About_Button");
            this.About_Button.Name = "About_Button";
            this.About_Button.Click += new System.EventHandler(this.About_Button_Click);
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(112)))), ((int)(((byte)(185)))));
            this.label36.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label36.Name = "label36";
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.label37.Name = "label37";
            this.label37.MouseMove += new System.Windows.Forms.MouseEventHandler(this.bottomScreenWarning_mouseover);
            // 
            // lblWarnings
            // 
            resources.ApplyResources(this.lblWarnings, "lblWarnings");
            this.lblWarnings.ForeColor = System.Drawing.Color.Red;
            this.lblWarnings.Name = "lblWarnings";
            // 
            // btnViewWarnings
            // 
            this.btnViewWarnings.BackColor = System.Drawing.Color.Red;
            this.btnViewWarnings.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnViewWarnings.ButtonOntopColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnViewWarnings, "btnViewWarnings");
            this.btnViewWarnings.ForeColor = System.Drawing.Color.White;
            this.btnViewWarnings.Name = "btnViewWarnings";
            this.btnViewWarnings.UseVisualStyleBackColor = false;
            this.btnViewWarnings.Click += new System.EventHandler(this.btnViewWarnings_Click);
            // 
            // btnDbgCommandList
            // 
            resources.ApplyResources(this.btnDbgCommandList, "btnDbgCommandList");
            this.btnDbgCommandList.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnDbgCommandList.ButtonOntopColor = System.Drawing.SystemColors.Control;
            this.btnDbgCommandList.Name = "btnDbgCommandList";
            this.btnDbgCommandList.UseVisualStyleBackColor = true;
            this.btnDbgCommandList.Click += new System.EventHandler(this.btnDbgCommandList_Click);
            // 
            // btnDbgShowTemperatureTestForm
            // 
            resources.ApplyResources(this.btnDbgShowTemperatureTestForm, "btnDbgShowTemperatureTestForm");
            this.btnDbgShowTemperatureTestForm.ButtonBorderColor = System.Drawing.Color.Black;
            this.btnDbgShowTemperatureTestForm.ButtonOntopColor = System.Drawing.SystemColors.Control;
            this.btnDbgShowTemperatureTestForm.Name = "btnDbgShowTemperatureTestForm";
            this.btnDbgShowTemperatureTestForm.UseVisualStyleBackColor = true;
            this.btnDbgShowTemperatureTestForm.Click += new System.EventHandler(this.btnDbgShowTestTemperatureForm_clicked);
            // 
            // cultureManager1
            // 
            this.cultureManager1.ManagedControl = this;
            // 
            // picDisconnect
            // 
            resources.ApplyResources(this.picDisconnect, "picDisconnect");
            this.picDisconnect.ErrorImage = global::AcuVis2.Resources.Resources.Disconnect_button;
            this.picDisconnect.Image = global::AcuVis2.Resources.Resources.Disconnect_button;
            this.picDisconnect.Name = "picDisconnect";
            this.picDisconnect.TabStop = false;
            this.picDisconnect.Click += new System.EventHandler(this.picDisconnect_Click);
            // 
            // FTlogo
            // 
            resources.ApplyResources(this.FTlogo, "FTlogo");
            this.FTlogo.Name = "FTlogo";
            this.FTlogo.TabStop = false;
            // 
            // AcuResLogo
            // 
            resources.ApplyResources(this.AcuResLogo, "AcuResLogo");
            this.AcuResLogo.Name = "AcuResLogo";
            this.AcuResLogo.TabStop = false;
            // 
            // AcuVis2_main
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AcuResLogo);
            this.Controls.Add(this.btnViewWarnings);
            this.Controls.Add(this.lblWarnings);
            this.Controls.Add(this.picDisconnect);
            this.Controls.Add(this.label37);
            this.Controls.Add(this.label36);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.FTlogo);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblCLstatus);
            this.Controls.Add(this.btnDbgCommandList);
            this.Controls.Add(this.btnDbgShowTemperatureTestForm);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.tabControl1);
            this.Name = "AcuVis2_main";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.AcuVis_main_load);
            this.tabControl1.ResumeLayout(false);
            this.tabUnconnected.ResumeLayout(false);
            this.tabUnconnected.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBigGreenConnectButton)).EndInit();
            this.tabAnalogue.ResumeLayout(false);
            this.tabAnalogue.PerformLayout();
            this.groupBoxOuterAnalogue.ResumeLayout(false);
            this.CurrentLoops_groupBox.ResumeLayout(false);
            this.CurrentLoops_groupBox.PerformLayout();
            this.LoopSettings_panel.ResumeLayout(false);
            this.LoopSettings_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrCurrent_UpDown)).EndInit();
            this.groupBoxAnalogueWindSpeed.ResumeLayout(false);
            this.groupBoxAnalogueWindSpeed.PerformLayout();
            this.groupBoxAnalogueLoopTest.ResumeLayout(false);
            this.groupBoxAnalogueLoopTest.PerformLayout();
            this.groupBoxSensorLogging.ResumeLayout(false);
            this.tabWindSpeedAndDirection.ResumeLayout(false);
            this.panelLowerDialScreen.ResumeLayout(false);
            this.gBoxSensorInformation.ResumeLayout(false);
            this.gBoxSensorInformation.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBoxWindDisplay.ResumeLayout(false);
            this.groupBoxWindDisplay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picboxActiVisLogo)).EndInit();
            this.groupBoxBasicSettingsDisplay.ResumeLayout(false);
            this.groupBoxBasicSettingsDisplay.PerformLayout();
            this.groupBoxForScaleWindSettings.ResumeLayout(false);
            this.groupBoxForScaleWindSettings.PerformLayout();
            this.tabFeatures.ResumeLayout(false);
            this.groupBoxOuterBorder.ResumeLayout(false);
            this.groupBoxforDatum.ResumeLayout(false);
            this.groupBoxforDatum.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDatumPlus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDatumMinus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.groupBoxWindFilter.ResumeLayout(false);
            this.groupBoxWindFilter.PerformLayout();
            this.gropBoxCurrentLimit.ResumeLayout(false);
            this.gropBoxCurrentLimit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Cur_Lim_UpDown)).EndInit();
            this.groupBoxHeaterSettings.ResumeLayout(false);
            this.groupBoxHeaterSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNewSetpoint)).EndInit();
            this.tabAdvanced.ResumeLayout(false);
            this.borderedGroupBox1.ResumeLayout(false);
            this.bgbOverspeed.ResumeLayout(false);
            this.bgbOverspeed.PerformLayout();
            this.bgbSelectiveFilter.ResumeLayout(false);
            this.bgbSelectiveFilter.PerformLayout();
            this.tabCommand.ResumeLayout(false);
            this.tabCommand.PerformLayout();
            this.tabUCT.ResumeLayout(false);
            this.tabUCT.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.bgbUCTenable.ResumeLayout(false);
            this.bgbUCTenable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPercentPlus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPercentMinus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUCT)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picDisconnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FTlogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AcuResLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        #endregion

        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.Label SerialPort_Label;
        internal System.Windows.Forms.ComboBox cbDeviceList;
        internal System.Windows.Forms.Timer timerSize;
        internal System.Windows.Forms.ProgressBar progressBar1;
        internal System.Windows.Forms.Label lblCLstatus;
        internal System.Windows.Forms.Label lblStatus;
        internal System.Windows.Forms.TabControl tabControl1;
        internal System.Windows.Forms.TabPage tabUnconnected;
        internal System.Windows.Forms.Label lblU5;
        internal System.Windows.Forms.Label lblStatusUnconnected;
        internal System.Windows.Forms.ProgressBar progressBar2;
        internal System.Windows.Forms.PictureBox picBigGreenConnectButton;
        internal System.Windows.Forms.Label lblUdivideLine;
        internal System.Windows.Forms.Label lblU4;
        internal System.Windows.Forms.Label lblU3;
        internal System.Windows.Forms.Label lblU2;
        internal System.Windows.Forms.Label lblU1;
        internal System.Windows.Forms.Label lblFollow;
        internal System.Windows.Forms.Label lblHeading;
        internal System.Windows.Forms.TabPage tabAnalogue;
        internal AcuVis2.BorderedGroupBox groupBoxOuterAnalogue;
        internal AcuVis2.BorderedGroupBox CurrentLoops_groupBox;
        internal System.Windows.Forms.Label lblCurrentLoopNotDetected;
        internal System.Windows.Forms.Panel LoopSettings_panel;
        internal System.Windows.Forms.Label label33;
        internal System.Windows.Forms.RadioButton Datum12mA_radioButton;
        internal System.Windows.Forms.RadioButton Datum4mA_radioButton;
        internal System.Windows.Forms.NumericUpDown ErrCurrent_UpDown;
        internal AcuVis2.RoundedButton UpdateSettings_btn;
        internal System.Windows.Forms.Label label20;
        internal System.Windows.Forms.TextBox OffsetCurrent_textBox;
        internal System.Windows.Forms.TextBox ErrCurrent_textBox;
        internal System.Windows.Forms.Label label22;
        internal System.Windows.Forms.Label label23;
        internal AcuVis2.BorderedGroupBox groupBoxAnalogueWindSpeed;
        internal System.Windows.Forms.Label lblWindSpeedScaleInfo;
        internal System.Windows.Forms.Label label19;
        internal AcuVis2.RoundedButton btnUpdate_WindSpeedAnalogueLoopRange;
        internal System.Windows.Forms.ComboBox cbSpeedRangeOptions;
        internal System.Windows.Forms.Label label12;
        internal System.Windows.Forms.Label label21;
        internal System.Windows.Forms.TextBox SpeedRange_textBox;
        internal AcuVis2.BorderedGroupBox groupBoxAnalogueLoopTest;
        internal AcuVis2.RoundedButton btnLoopTestInfo;
        internal System.Windows.Forms.Label lblPowerLoopMsg1;
        internal System.Windows.Forms.ProgressBar LoopTest_progressBar;
        internal AcuVis2.RoundedButton LoopTest_btn;
        internal AcuVis2.BorderedGroupBox groupBoxSensorLogging;
        internal System.Windows.Forms.Label label56;
        internal AcuVis2.RoundedButton btnWriteLogfile;
        internal System.Windows.Forms.ProgressBar FileWrite_progressBar;
        internal System.Windows.Forms.Label lblLogPathSavedToLabel;
        internal System.Windows.Forms.TextBox txtLogPathFileSavedTo;
        internal System.Windows.Forms.TabPage tabWindSpeedAndDirection;
        internal System.Windows.Forms.Panel panelLowerDialScreen;
        internal System.Windows.Forms.GroupBox gBoxSensorInformation;
        internal System.Windows.Forms.GroupBox groupBox1;
        internal System.Windows.Forms.TextBox txtSensorTemperature;
        internal System.Windows.Forms.Label labelSensorTemperature;
        internal System.Windows.Forms.Label labelHeaterPower;
        internal System.Windows.Forms.TextBox txtHeaterDutyCycle;
        internal System.Windows.Forms.Panel panel2;
        internal System.Windows.Forms.TextBox txtCableSerialNumber;
        internal System.Windows.Forms.TextBox txtCableName;
        internal System.Windows.Forms.Label label31;
        internal System.Windows.Forms.Label label30;
        internal System.Windows.Forms.Label label29;
        internal System.Windows.Forms.TextBox txtSensorSerialNumber;
        internal System.Windows.Forms.Label label26;
        internal System.Windows.Forms.TextBox txtProductName;
        internal System.Windows.Forms.Label label27;
        internal System.Windows.Forms.Label label28;
        internal System.Windows.Forms.Label label32;
        internal AcuVis2.BorderedGroupBox groupBoxWindDisplay;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.TextBox textBoxWindSpeed;
        internal System.Windows.Forms.Label label2;
        internal System.Windows.Forms.TextBox textBoxWindDirection;
        internal System.Windows.Forms.Label label4;
        internal System.Windows.Forms.PictureBox picboxActiVisLogo;
        internal System.Windows.Forms.GroupBox groupBoxBasicSettingsDisplay;
        internal System.Windows.Forms.Label labelWVstring;
        internal System.Windows.Forms.TextBox txtSensorSV;
        internal System.Windows.Forms.Label labelSoftwareVersion2;
        internal System.Windows.Forms.TextBox textBoxBaudRate2;
        internal System.Windows.Forms.Label labelBaudRate2;
        internal System.Windows.Forms.TextBox textBoxSensorDelay2;
        internal System.Windows.Forms.Label labelSensorResponseDelay2;
        internal System.Windows.Forms.TextBox textBoxHeaterSetpoint3;
        internal System.Windows.Forms.Label labelHeaterSetpoint3;
        internal System.Windows.Forms.Label label25;
        internal System.Windows.Forms.GroupBox groupBoxForScaleWindSettings;
        internal System.Windows.Forms.RadioButton rbScale75;
        internal System.Windows.Forms.RadioButton rbScale50;
        internal System.Windows.Forms.RadioButton rbScale25;
        internal System.Windows.Forms.RadioButton rbScale10;
        internal AcuVis2.RoundedButton btnShowFullscreen;
        internal AcuVis2.TemperatureBar temperatureBar1;
        internal AcuVis2.Dial dialWindDirection;
        internal AcuVis2.Dial dialWindSpeed;
        internal System.Windows.Forms.TabPage tabFeatures;
        internal AcuVis2.RoundedButton btnUnlock;
        internal AcuVis2.RoundedButton btnExportSensorInformation;
        internal AcuVis2.RoundedButton btnWarningsAndHistory;
        internal AcuVis2.BorderedGroupBox groupBoxOuterBorder;
        internal AcuVis2.BorderedGroupBox groupBoxforDatum;
        internal System.Windows.Forms.PictureBox pbDatumPlus;
        internal System.Windows.Forms.PictureBox pbDatumMinus;
        internal System.Windows.Forms.Label bottomRightSeparator;
        internal AcuVis2.RoundedButton button1;
        internal System.Windows.Forms.TrackBar trackBar1;
        internal System.Windows.Forms.TextBox OffsetSlider_textBox;
        internal System.Windows.Forms.Label DatumOffsetLabel;
        internal System.Windows.Forms.TextBox DatumOffset_textBox;
        internal AcuVis2.BorderedGroupBox groupBoxWindFilter;
        internal System.Windows.Forms.Label lblS2;
        internal System.Windows.Forms.Label lblS1;
        internal System.Windows.Forms.Label lblUnitDir;
        internal System.Windows.Forms.Label lblUnitSpd;
        internal System.Windows.Forms.ComboBox cbWDfilterD;
        internal System.Windows.Forms.ComboBox cbWDfilterS;
        internal System.Windows.Forms.Label lblFl;
        internal System.Windows.Forms.TextBox txtWDfilterShowDirection;
        internal System.Windows.Forms.TextBox txtWDfilterShowSpeed;
        internal System.Windows.Forms.Label lblD;
        internal System.Windows.Forms.Label lblS;
        internal AcuVis2.RoundedButton btnWDfilterUpdate;
        internal System.Windows.Forms.Label TopRightSeparator;
        internal System.Windows.Forms.Label label18;
        internal System.Windows.Forms.RadioButton WDfilterOff;
        internal System.Windows.Forms.RadioButton WDfilterOn;
        internal System.Windows.Forms.TextBox WDfilterShowOnOff;
        internal AcuVis2.BorderedGroupBox gropBoxCurrentLimit;
        internal System.Windows.Forms.Label lblH2;
        internal System.Windows.Forms.Label label16;
        internal AcuVis2.RoundedButton buttonUpdateHeaterCurrentLimit;
        internal System.Windows.Forms.Label Htr_I_Lim_lbl;
        internal System.Windows.Forms.Label label5;
        internal System.Windows.Forms.TextBox Current_Limit_textBox;
        internal System.Windows.Forms.NumericUpDown Cur_Lim_UpDown;
        internal AcuVis2.BorderedGroupBox groupBoxHeaterSettings;
        internal System.Windows.Forms.Label lblH1;
        internal System.Windows.Forms.Label label8;
        internal System.Windows.Forms.Label label39;
        internal System.Windows.Forms.RadioButton radioButtonHeaterOff;
        internal System.Windows.Forms.RadioButton radioButtonHeaterOn;
        internal System.Windows.Forms.NumericUpDown numericUpDownNewSetpoint;
        internal System.Windows.Forms.TextBox txtHeaterSetpoint;
        internal AcuVis2.RoundedButton buttonUpdateHeaterSetpoint;
        internal System.Windows.Forms.Label labelHeaterSetPoint2;
        internal System.Windows.Forms.Label labelNewSetpoint;
        internal System.Windows.Forms.Label labelHeaterOnOff;
        internal System.Windows.Forms.TabPage tabAdvanced;
        internal AcuVis2.BorderedGroupBox borderedGroupBox1;
        internal AcuVis2.BorderedGroupBox bgbOverspeed;
        internal System.Windows.Forms.Label lblOverspeed;
        internal AcuVis2.RoundedButton btnOverSpeedUpdate;
        internal System.Windows.Forms.Label label55;
        internal System.Windows.Forms.RadioButton rbOverSpeedOff;
        internal System.Windows.Forms.RadioButton rbOverSpeedOn;
        internal System.Windows.Forms.Label label54;
        internal System.Windows.Forms.TextBox txtOverspeed;
        internal System.Windows.Forms.Label label53;
        internal AcuVis2.BorderedGroupBox bgbSelectiveFilter;
        internal System.Windows.Forms.Label lblSelectiveFilterInf;
        internal System.Windows.Forms.ComboBox cbSelectiveDropdown;
        internal System.Windows.Forms.Label label49;
        internal System.Windows.Forms.Label label50;
        internal System.Windows.Forms.RadioButton rbFilterOff;
        internal System.Windows.Forms.RadioButton rbFilterOn;
        internal AcuVis2.RoundedButton btnSelectiveFilterUpdate;
        internal System.Windows.Forms.Label label51;
        internal System.Windows.Forms.Label label52;
        internal System.Windows.Forms.TextBox txtFilterValidityPeriod;
        internal System.Windows.Forms.Label label45;
        internal System.Windows.Forms.TextBox txtSelectiveFilterStatus;
        internal System.Windows.Forms.Label label24;
        internal System.Windows.Forms.TabPage tabCommand;
        internal System.Windows.Forms.Button btnSales;
        internal System.Windows.Forms.RichTextBox txtCommand;
        internal System.Windows.Forms.Label lblDescriptionToShow;
        internal System.Windows.Forms.Label label6;
        internal System.Windows.Forms.TextBox txtSearchCommands;
        internal System.Windows.Forms.Label label3;
        internal System.Windows.Forms.ListView lvCommandHistory;
        internal AcuVis2.RoundedButton btnExecCmd;
        internal System.Windows.Forms.ListView lvCommands;
        internal System.Windows.Forms.Label label13;
        internal System.Windows.Forms.Label label11;
        internal System.Windows.Forms.TabPage tabUCT;
        internal System.Windows.Forms.GroupBox groupBox2;
        internal System.Windows.Forms.Label label47;
        internal AcuVis2.BorderedGroupBox bgbUCTenable;
        internal System.Windows.Forms.TextBox txtUCTenabledStatus;
        internal AcuVis2.RoundedButton btnEDupdate;
        internal System.Windows.Forms.RadioButton rbUCTd;
        internal System.Windows.Forms.RadioButton rbUCTe;
        internal AcuVis2.RoundedButton btnRandom;
        internal AcuVis2.RoundedButton btnSaveUCTtoSensor;
        internal System.Windows.Forms.TextBox txtUCTtext;
        internal System.Windows.Forms.Label label44;
        internal AcuVis2.RoundedButton btnLoadUCTfromSensor;
        internal System.Windows.Forms.Label label48;
        internal System.Windows.Forms.PictureBox pbPercentPlus;
        internal System.Windows.Forms.PictureBox pbPercentMinus;
        internal System.Windows.Forms.TextBox txtPercent;
        internal System.Windows.Forms.Label label46;
        internal System.Windows.Forms.Label lblUCTheading;
        internal System.Windows.Forms.Label lblUctInfo;
        internal System.Windows.Forms.Label lblUCTtableTitle;
        internal System.Windows.Forms.DataGridView dgvUCT;
        internal System.Windows.Forms.DataGridViewTextBoxColumn col1;
        internal System.Windows.Forms.DataGridViewTextBoxColumn col2;
        internal AcuVis2.RotateLabel rotateLabel1;
        internal AcuVis2.UCTgraphic ucTgraphic1;
        internal System.Windows.Forms.ComboBox Lang_toolStripSplitBtn;
        internal System.Windows.Forms.Panel panel3;
        internal AcuVis2.RoundedButton About_Button;
        internal System.Windows.Forms.Label label36;
        internal System.Windows.Forms.Label label37;
        internal System.Windows.Forms.Label lblWarnings;
        internal AcuVis2.RoundedButton btnViewWarnings;
        internal AcuVis2.RoundedButton btnDbgCommandList;
        internal AcuVis2.RoundedButton btnDbgShowTemperatureTestForm;
        internal Infralution.Localization.CultureManager cultureManager1;
        internal AcuVis2.CustomControls.TextBoxAutoSizeEnabler textBoxAutoSizeEnabler1;
        internal System.Windows.Forms.PictureBox picDisconnect;
        internal System.Windows.Forms.PictureBox FTlogo;
        internal System.Windows.Forms.PictureBox AcuResLogo;
    }
}
