/*
 * Main window that connects to a sensor over a USB cable, identifies it, and sets up the display
 * for it: dial scale, setpoint and current limits, labels and language. After connecting, it
 * either starts wind polling or re-enables the current loops, depending on the selected tab.
 * Disconnect, tab changes and closing check wind_polling_loop_active first. While it is set, they
 * only raise wind_polling_disconnect_pressed or wind_polling_loop_exit and return, rather than
 * tearing the connection down. ResetForNewConnection clears all of this per-connection state so
 * the next Connect click starts fresh.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Threading;
using AcuVis2.CustomControls;
using AcuVis2.Commands;
using System.Security.Principal;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using System.Reflection;
using System.Resources;
using Infralution.Localization;

namespace AcuVis2
{
	public partial class AcuVis2_main: Form
	{
		/// <summary>
		/// Assigned in the constructor, so it refers to the most recently constructed main form.
		/// </summary>
		public static AcuVis2_main mainform;

		const float MINIMUM_WIND_SPEED = 0.01f;
		/// <summary>
		/// The connect loop runs while the counter is zero or more, so a value of 5 allows up to
		/// six attempts, 500 ms apart.
		/// </summary>
		const int FAIL_COUNT_LIMIT = 5;
		public static ResourceManager Local_Resource;

		/// <summary>
		/// These flags coordinate with the polling loop. When it is active, the disconnect and
		/// close handlers set wind_polling_disconnect_pressed instead of disconnecting themselves.
		/// </summary>
		bool wind_polling_loop_active = false;
		bool wind_polling_loop_exit = false;
		bool wind_polling_disconnect_pressed = false;

		/// <summary>
		/// Becomes true only after a sensor has been identified and is responding.
		/// ResetForNewConnection clears it.
		/// </summary>
		bool sensor_is_connected = false;
		public bool disconnect_warning_displayed = false;

		public static bool permitAny;

		/// <summary>
		/// Null whenever no sensor is identified. It is created on Connect, and nulled when the
		/// sensor does not respond or the connection is reset.
		/// </summary>
		public static SensorIdentification SI;

		/// <summary>
		/// Set true for non-analogue sensors on each successful connect.
		/// </summary>
		bool disable_usb_pull_warning = false;
		public DialsFullscreen dials_full_screen;

		frmSensorCommand objFormSensorCommand;

		int distanceUnderDialtoBottomOfTab, startingPixelWidthOfTemperatureBar1;

		int pixelWidthOfScaleWindSettings;
		/// <summary>
		/// When true, tabControl1_SelectedIndexChanged returns immediately without doing anything.
		/// </summary>
		bool ignoreTabControl1change = false;

		/// <summary>
		/// Set by the first close attempt, so repeated close requests are swallowed until
		/// ResetForNewConnection clears it.
		/// </summary>
		bool disallow_application_closing = false;
		public bool smallScreen;

		public AfterWindPollingExitDeligate AfterWindPollingCallBack;

		public const bool DEV = false;

		/// <summary>
		/// Once true, FormClosing lets the close proceed instead of cancelling it.
		/// </summary>
		bool finalClosing;
		internal bool UCTloaded;
		bool flop, ignoreTxtCommand_TextChanged, nodeSelect, blockProcessPercent;
		/// <summary>
		/// Standard Windows message and event codes for a device change and a completed device
		/// removal.
		/// </summary>
		const int WM_DEVICECHANGE = 0x0219;
		const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
		int scale = 50;
		const int interval = 10;
		System.Globalization.NumberStyles numberStyle = System.Globalization.NumberStyles.AllowDecimalPoint;
		System.Globalization.CultureInfo invariantCulture = System.Globalization.CultureInfo.InvariantCulture;

		public AcuVis2_main()
		{
			// Assigned before InitializeComponent, so the static reference is already valid for
			// any code that runs from that point on.
			mainform = this;

			InitializeComponent();

			// Default maximum setpoint, used until a connected sensor supplies its own
			// Max_setpoint.
			SetMaxSetpoint(44);

			Local_Resource = new ResourceManager("AcuVis2.MainFormStrings", Assembly.GetExecutingAssembly());
			SetDropdownLanguageOptions();
			SetSelectedLanguageButtonToMatchCurrentLanguage();
			PopulateListOfUSBcables(null);
			SetLblStatus("");

			// The UI stays disabled until a connection finishes and calls
			// Enable_ui_processing_finished.
			Disable_ui_while_busy();
		}

		void AcuVis_main_load(object sender, EventArgs e)
		{
			distanceUnderDialtoBottomOfTab = tabWindSpeedAndDirection.Height - dialWindSpeed.Height;
			startingPixelWidthOfTemperatureBar1 = tabControl1.Width - temperatureBar1.Left;

			pixelWidthOfScaleWindSettings = groupBoxForScaleWindSettings.Width;
			// These fixed pixel values overwrite the three measurements taken just above; only the
			// constants remain in the fields after load.
			distanceUnderDialtoBottomOfTab = 231;
			startingPixelWidthOfTemperatureBar1 = 145; // 145 pixel left of right size of tab form - which is pretty much size of form
			pixelWidthOfScaleWindSettings = 89;

			Local_Resource = new ResourceManager("AcuVis2.MainFormStrings", Assembly.GetExecutingAssembly());
			Apply_language_resources(Thread.CurrentThread.CurrentUICulture);

			Sensor_USB.ProgressBarReference = progressBar1;
			Resize += ResizeDialsToFixResizedForm;
			dials_full_screen = new DialsFullscreen();
			PopulateListOfUSBcables(null);

			UctGraphicSetEvents();

			SetDialLastNumberAndIntervals(10, 10);
			SetupNotConnectedDisplay();

			// The driver is deployed only when it is neither installed nor already deployed. The
			// progress bar (maximum 10) is advanced through 1, 2, 4 and 6, paced by one-second
			// sleeps. Steps 8 and 10, with a second DeployDriver call, happen only if the first
			// deployment is not detected.
			if (!Sensor_USB.IsDriverInstalled() && !Sensor_USB.IsDriverDeployed())
			{
				Progress progress = new Progress(this, true);
				progress.progressProgressBar.Maximum = 10;
				string driverNotfoundMessage = "USB driver not found - installing USB driver";
				string translatedDriverNotFoundMessage = Local_Resource.GetString("lgx_USB_driver_not_found___install");
				// If the lookup returns the English text while the UI culture is not English, the
				// string was not translated, so the generic please-wait text is shown instead.
				if (driverNotfoundMessage == translatedDriverNotFoundMessage && Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName != "en")
				{
					translatedDriverNotFoundMessage = Local_Resource.GetString("lgx_Please_wait");
				}
				progress.lblActivityDescription.Text = translatedDriverNotFoundMessage;
				Application.DoEvents();
				Thread.Sleep(1000);
				progress.progressProgressBar.Value = 1;
				Thread.Sleep(1000);
				progress.progressProgressBar.Value = 2;
				Thread.Sleep(1000);
				progress.progressProgressBar.Value = 4;
				Sensor_USB.DeployDriver();
				progress.progressProgressBar.Value = 6;
				Thread.Sleep(1000);
				if (!Sensor_USB.IsDriverDeployed())
				{
					progress.progressProgressBar.Value = 8;
					Sensor_USB.DeployDriver();
					Thread.Sleep(2000);
					progress.progressProgressBar.Value = 10;
				}

				Enabled = true;
				progress.Hide();
				BringToFront();
			}
		}

		public void BtnConnect_Click(Object sender, EventArgs e)
		{
			Local_Resource = new ResourceManager("AcuVis2.MainFormStrings", Assembly.GetExecutingAssembly());

			picBigGreenConnectButton.Enabled = false;
			// Windows releases the button's mouse capture when it is disabled; Mono keeps it until this handler
			// returns (only once polling ends), sending every click meanwhile here.
			picBigGreenConnectButton.Capture = false;

			wind_polling_loop_active = false;
			wind_polling_disconnect_pressed = false;
			InitialiseCommandTab();

			Image_language.ConnectPressed = true;
			progressBar2.Visible = true;

			SetLblStatus(Local_Resource.GetString("lgx_Connecting____"));

			StartProgressBar();

			WarningsForm.RecordingNewConnection(this);

			// An empty cable list triggers one rescan before giving up with a status message.
			if (cbDeviceList.Items.Count == 0)
			{
				PopulateListOfUSBcables(null);

				if (cbDeviceList.Items.Count == 0)
				{
					SetLblStatus(Local_Resource.GetString("lgx_No_USB_device_cables_appear_to"));
					sensor_is_connected = false;
				}
			}
			// With several cables the user is prompted, but a connection is still attempted if an
			// item is already selected.
			if (cbDeviceList.Items.Count > 1)
			{
				SetLblStatus(Local_Resource.GetString("lgx_Please_select_device_from_list"));
			}
			if (cbDeviceList.SelectedIndex > -1)
			{
				StartProgressBar();
				lblStatusUnconnected.Text = Local_Resource.GetString("lgx_Connecting____");
				Refresh();

				SI = new SensorIdentification();
				bool succesfully_connected = false;

				string portname = cbDeviceList.SelectedItem.ToString();

				int fail_count = FAIL_COUNT_LIMIT;
				// After each failure the cable list is rescanned, and the next attempt uses the
				// first listed cable, or an empty port name if none is listed. With the limit of 5
				// that gives at most six attempts, about three seconds in total.
				while (fail_count >= 0)
				{
					succesfully_connected = Sensor_USB.Connect(portname, SI);
					if (succesfully_connected)
					{
						break;
					}

					PopulateListOfUSBcables(null);
					portname = "";
					if (cbDeviceList.Items.Count > 0)
					{
						portname = cbDeviceList.Items[0].ToString();
					}
					Thread.Sleep(500);
					fail_count--;
				};

				if (succesfully_connected)
				{
					SI.GetCableDetails();
					SI.IdentifySensor();
				}

				if (succesfully_connected && SI != null && SI.Is_sensor_responding)
				{
					// Dial scale: P24 sensors use 90 for Typhoon90 and 75 otherwise; all other
					// sensors use 50.
					if (SI.Is_P24_sensor)
					{
						if (SI.IsTyphoon90)
						{
							ucTgraphic1.UCTScale = 90;
						}
						else
						{
							ucTgraphic1.UCTScale = 75;
						}
					}
					else
					{
						ucTgraphic1.UCTScale = 50;
					}

					SetMaxSetpoint(SI.Max_setpoint);

					// The current limit control allows up to 6 by default, reduced to 2 when the
					// sensor reports the 2 A limit.
					Cur_Lim_UpDown.Maximum = 6;
					if (SI.Limit_current_to_2A)
					{
						Cur_Lim_UpDown.Maximum = 2;
					}

					disable_usb_pull_warning = false;
					if (!SI.Is_analogue)
					{
						disable_usb_pull_warning = true;
					}

					SetLblStatus(Local_Resource.GetString("lgx_Reading_sensor_settings"));              // Warn this might take a while

					Advanced.main = this;
					Advanced.GetAdvancedTabSettings();
					Analogue.GetAndShowWindDirectionFilterInfo();
					if (SI.Is_V22_sensor || SI.Is_P24_sensor)
					{
						RecordUCTtableToInformation();
					}
					PopulateDisplayInformation(SI);

					// Only the first two characters of the radio button label are replaced, so a
					// label starting "75" becomes "90" with the rest kept. If that button is
					// already checked, its handler is re-run so the new scale takes effect.
					if (SI.IsTyphoon90)
					{
						rbScale75.Text = "90" + rbScale75.Text.Substring(2);
					}
					else
					{
						rbScale75.Text = "75" + rbScale75.Text.Substring(2);
					}
					if (rbScale75.Checked)
					{
						rbScale75_CheckedChanged(this, null);
					}

					Analogue.GetMoreSettings(SI);

					SetupDisplayForNewConnection();
					ResizeForm();
					ResizeDialsToFixResizedForm(this, null);

					dialWindDirection.Show_Cardinal_Points = SI.Has_compass;
					dials_full_screen.dialWindDirection.Show_Cardinal_Points = SI.Has_compass;

					var degreesInBrackets = Local_Resource.GetString("lgx__degrees_in_brackets");
					var windDir = Local_Resource.GetString("lgx_Wind_Direction");
					// The degrees suffix is appended only when the sensor has no compass.
					if (!SI.Has_compass)
					{
						windDir += degreesInBrackets;
					}

					dialWindDirection.Text = windDir;
					dialWindDirection.Compass_Point_Language = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

					SetLblStatus(Local_Resource.GetString("lgx_Reading_sensor_settings"));
					if (SI != null && SI.Is_sensor_responding)
					{
						SetLblStatus(Local_Resource.GetString("lgx_Connection_successful"));
						sensor_is_connected = true;
						picDisconnect.Enabled = true;
						WarningsForm.FinishedConnecting();
						WarningsForm.ValidateThenShoworHideWarningButton();
						WarningsForm.ShowPopupContinuousUpdateOnDigitalWarningIfNeeded(SI);

						// On the wind readings tab the USB link is closed before polling starts.
						// On any other tab the current loops are re-enabled instead.
						if (IsWindReadingsTabSelected())
						{
							Sensor_USB.Disconnect();
							Run_WindPollingLoop();
						}
						else
						{
							Analogue.Enable_current_loops_as_we_disconnect();
						}

						Enable_ui_processing_finished();
					}

					StopProgressBar();

					if (!sensor_is_connected)
					{
						SetupNotConnectedDisplay();
					}
				}
				else
				{
					SetLblStatus(Local_Resource.GetString("lgx_Sensor_is_not_responding"));
					SI = null;
					StopProgressBar();
				}
			}
			else
			{
				StopProgressBar();
			}

			// These resets run on every path, successful or not, so the connect button is always
			// usable again afterwards.
			lblStatusUnconnected.ForeColor = Color.Red;
			progressBar2.Visible = false;
			Image_language.ConnectPressed = false;
			Image_language.DisconnectPressed = false;
			picBigGreenConnectButton.Enabled = true;
		}

		#region Disconnect
		void picDisconnect_Click(object sender, EventArgs e)
		{
			tabControl1.Enabled = false;
			picDisconnect.Enabled = false;
			Image_language.DisconnectPressed = true;
			Application.DoEvents();

			// While polling is active, only the flag is raised and the handler returns. The tab
			// control and disconnect button stay disabled in the meantime.
			if (wind_polling_loop_active)
			{
				wind_polling_disconnect_pressed = true;
				return;
			}
			else
			{
				Thread.Sleep(500);
				StartProgressBar();
				Continue_Disconnecting();
			}
		}

		/// <summary>
		/// For digital sensors whose continuous update was enabled, the user is asked whether to
		/// re-enable it. The CU? reply is used only if it is exactly 7 characters long; its last
		/// five characters are sent back after CUE. Analogue sensors get their current loops
		/// re-enabled instead.
		/// </summary>
		public void Continue_Disconnecting()
		{
			if (SI.Is_analogue == false)
			{
				if (WarningsForm.WasContinuousUpdateEnabled())
				{
					var output = Local_Resource.GetString("lgx_Do_you_want_to_re_enable_conti");
					if (MessageBox.Show(output, "", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						if (!Sensor_USB.Are_we_connected())
						{
							Sensor_USB.Connect("", null);
						}
						string s = Sensor_USB.Query("CU?", false);
						if (s.Length == 7)
						{
							s = s.Substring(2);
							Sensor_USB.Command("CUE" + s);
						}
					}
				}
			}
			else
			{
				Analogue.Enable_current_loops_as_we_disconnect();
			}

			StopProgressBar();
			// Without the analogue tab, the current-loop status label is cleared to blank and its
			// default colour.
			if (!tabControl1.TabPages.Contains(tabAnalogue))
			{
				lblCLstatus.Text = "";
				lblCLstatus.BackColor = SystemColors.Control;
			}

			SetupNotConnectedDisplay();
			ResetForNewConnection();
		}

		/// <summary>
		/// Clears every per-connection field so the next Connect starts fresh;
		/// disallow_application_closing is cleared too, so closing works again.
		/// </summary>
		public void ResetForNewConnection()
		{
			SetLblStatus("");

			UCTloaded = false;
			sensor_is_connected = false;
			SI = null;
			objFormSensorCommand = null;
			wind_polling_loop_active = false;
			wind_polling_disconnect_pressed = false;
			wind_polling_loop_exit = false;
			disallow_application_closing = false;
		}
		#endregion

		#region Close Event
		/// <summary>
		/// The first close request is always cancelled. When polling is active, it only raises the
		/// disconnect flag and leaves disallow_application_closing set. Otherwise the current loops
		/// are re-enabled if a sensor was identified, and USB is disconnected. On the unconnected
		/// tab the form closes at once; on any other tab a 900 ms timer sets finalClosing and
		/// closes again, which this handler then lets through.
		/// </summary>
		void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (finalClosing)
			{
				return;
			}
			e.Cancel = true;

			if (disallow_application_closing == true)
			{
				return;
			}
			disallow_application_closing = true;

			if (wind_polling_loop_active)
			{
				wind_polling_disconnect_pressed = true;
				return;
			}
			
			if (SI != null)
			{
				Analogue.Enable_current_loops_as_we_disconnect();
			}
			Sensor_USB.Disconnect();

			if (tabControl1.SelectedTab == tabUnconnected)
			{
				e.Cancel = false;
				return;
			}

			StopProgressBar();

			System.Windows.Forms.Timer endingTimer = new System.Windows.Forms.Timer();
			endingTimer.Interval = 900;
			endingTimer.Tick += (t, args) =>
			{
				endingTimer.Enabled = false;
				timerSize.Enabled = false;

				finalClosing = true;
				Close();
			};
			endingTimer.Enabled = true;
		}
		#endregion

		int bmovey;
		bool Sensor_is_in_combined_mode = false;
		FThostCommand selectedCommand;
		bool commandWasJustExecuted;

		#region tabControl1_SelectedIndexChanged
		public void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ignoreTabControl1change == true)
			{
				return;
			}

			btnDbgCommandList.Visible = false;
			btnDbgShowTemperatureTestForm.Visible = false;

			// Logging is stopped on every tab change.
			Sensor_USB.StopLogging();

			if (sensor_is_connected)
			{
				tabControl1.Enabled = false;
				if (IsWindReadingsTabSelected())
				{
					ResizeDialsToFixResizedForm(this, null);
					// In combined mode the sensor is briefly reconnected to disable its current
					// loops and continuous update, then disconnected again before polling starts.
					if (tabControl1.TabPages.Contains(tabAnalogue))  // we are in combined sensor
					{
						StartProgressBar();
						Application.DoEvents();

						ResizeDialsToFixResizedForm(this, null);

						Application.DoEvents();

						Sensor_USB.Connect(cbDeviceList.SelectedItem.ToString(), null);
						Analogue.Disable_current_loops_and_continuous_update_on_connect();
						Sensor_USB.Disconnect();

						tabControl1.Enabled = true;
					}
					wind_polling_disconnect_pressed = false;
					tabControl1.Enabled = true;
					Run_WindPollingLoop();
				}
				else
				{
					// Leaving the wind tab while polling only raises wind_polling_loop_exit; the
					// loop itself is not stopped here.
					if (wind_polling_loop_active)
					{
						StartProgressBar();
						wind_polling_loop_exit = true;
					}
				}

				tabControl1.Enabled = true;
			}

			// On small screens the buttons are stacked in a column to the right of the group box,
			// starting at its top edge.
			if (tabControl1.SelectedTab == tabFeatures && smallScreen)
			{
				groupBoxOuterBorder.Left = 100;
				bmovey = groupBoxOuterBorder.Top;
				IfButtonHiddenMoveIt(btnWarningsAndHistory);
				IfButtonHiddenMoveIt(btnExportSensorInformation);
				IfButtonHiddenMoveIt(btnUnlock);
			}

			if (tabControl1.SelectedTab == tabCommand)
			{
				// The command form is created on first use and kept until ResetForNewConnection
				// clears it.
				if (objFormSensorCommand == null)
				{
					objFormSensorCommand = new frmSensorCommand();
				}
				objFormSensorCommand.SI = SI;
				lblDescriptionToShow.Text = objFormSensorCommand.CommandStartInstructions;
				objFormSensorCommand.LoadCommandsIntoListView(lvCommands, 0, "");

				txtCommand.Focus();
			}

			if (tabControl1.SelectedTab == tabUCT)
			{
				// While polling is active, UCT initialisation is stored in
				// AfterWindPollingCallBack instead of running immediately.
				if (wind_polling_loop_active)
				{
					AfterWindPollingCallBack = InitialiseTabUCT;
				}
				else
				{
					InitialiseTabUCT();
				}
			}

			if (progressBar1.Enabled == true)
			{
				StopProgressBar();
			}

			Image_language.DisconnectPressed = false;
		}

		/// <summary>
		/// Places the button 10 pixels right of the group box at the current bmovey, then moves
		/// bmovey down by the button height plus 20. For example, top 40 and height 30 put the next
		/// button at 90.
		/// </summary>
		void IfButtonHiddenMoveIt(Button b)
		{
			int newLeft = groupBoxOuterBorder.Left + groupBoxOuterBorder.Width + 10;
			b.Location = new Point(newLeft, bmovey);
			bmovey = bmovey + b.Height + 20;
		}
		#endregion

		#region Analogue Extras
		void UpdateCurrentLoopSettings_btn_Click(object sender, EventArgs e)
		{
			StartProgressBar();
			Analogue.Update_CurrentOffsetBy180Datum_and_errorcurrent();
			StopProgressBar();
		}

		#endregion
		#region Probe Level Control (Heater setpoint)
		void btnSetCurrentLimit_Click(object sender, EventArgs e)
		{
			// Limits above 4.0 require confirmation, and the dialog defaults to No.
			if (Cur_Lim_UpDown.Value > 4.0m)
			{
				if (MessageBox.Show(Local_Resource.GetString("lgx_Are_your_cable_and_power_suppl"), Local_Resource.GetString("lgx_Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
				{
					return;
				}
			}

			DisableButtons_ShowUpdatingSettingsMessage();
			StartProgressBar();

			Sensor_USB.Connect(cbDeviceList.SelectedItem.ToString(), null);

			// If no sensor was identified earlier, it is identified here so the SI calls below
			// have an object to use.
			if (SI == null)
			{
				SI = new SensorIdentification();
				SI.GetCableDetails();
				SI.IdentifySensor();
			}

			// cable might have been unplugged while sensor was plugged in so
            // identify_cable again to find out if cable is plugged in
			SI.GetCableDetails();
			Analogue.Disable_current_loops_and_continuous_update_on_connect();

			// The limit is multiplied by ten and formatted to two digits: a limit of 2.5 sends
			// "HTL25,09" and 6 sends "HTL60,09".
			Sensor_USB.Command("HTL" + (Cur_Lim_UpDown.Value * 10).ToString("00") + ",09");

			Analogue.GetAndShowHeaterCurrentLimit();

			// After the command, the current loops are re-enabled, matching the state left by a
			// normal disconnect.
			Analogue.Enable_current_loops_as_we_disconnect();
			Enable_ui_processing_finished();
			SetLblStatus("");

			StopProgressBar();
		}


		#endregion
	}
}
