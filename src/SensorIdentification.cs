/*
 * Identifies the connected cable and sensor and exposes what was found; a Label subclass that
 * draws rotated text sits alongside. GetCableDetails matches the cable EEPROM text against a table
 * of cable types. The resulting cable name and analogue flag then steer IdentifySensor, which
 * probes the sensor through Sensor_USB by asking for CU data, switching it out of other output
 * formats, cycling baud rates and retrying. Once the sensor answers, its software version, product
 * type and variant set the generation flags, setpoint limit and heater and temperature options,
 * and the results are logged through WarningsForm. Callers read the results through properties,
 * and Is_analogue runs cable detection itself while the sensor is not yet identified.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using static AcuVis2.AcuVis2_main;

namespace AcuVis2
{
    /// <summary>
    /// Label that paints RotatedText turned by RotateAngle degrees about the control's centre; both
    /// setters call Invalidate so a change is redrawn on the next paint.
    /// </summary>
    [DesignerCategory("")]
    class RotateLabel : Label
    {
        private int rotateAngle = 0;
        private string rotatedText;
        public int RotateAngle
        {
            get
            {
                return rotateAngle;
            }
            set
            {
                rotateAngle = value;
                Invalidate();
            }
        }
        public string RotatedText
        {
            get
            {
                return rotatedText;
            }
            set
            {
                rotatedText = value;
                Invalidate();
            }
        }
        /// <summary>
        /// The origin moves to the centre (integer halves, so a width of 101 gives 50) before
        /// rotating, so the centred StringFormat draws the text around the middle at any angle;
        /// base.OnPaint then runs on the same, still rotated, Graphics.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Center;

            Brush brush = new SolidBrush(ForeColor);
            e.Graphics.TranslateTransform(Width / 2, Height / 2);
            e.Graphics.RotateTransform(RotateAngle);
            e.Graphics.DrawString(RotatedText, Font, brush, 0, 0, stringFormat);
            brush.Dispose();
            stringFormat.Dispose();
            base.OnPaint(e);
        }

    }

    public class SensorIdentification
    {
        #region Globals

        /// <summary>
        /// Set only at the end of IdentifySensor when the sensor answers, and cleared on its early
        /// exits; Is_analogue reads it to decide whether to run GetCableDetails first.
        /// </summary>
        bool is_sensor_identified;
        /// <summary>
        /// V22 and P24 do not both stay set: a version of 7 or more sets P24 and clears V22.
        /// </summary>
        bool is_V22_sensor;
        bool is_P24_sensor;
        bool is_LTD_sensor;
        bool is_sensor_responding;
        bool limit_current_to_2A;
        /// <summary>
        /// Highest heater setpoint: 30 by default, 44 for analogue cables or the LM variant, 55 for
        /// software version 5 or later; IdentifySensor resets it to 30 on each run.
        /// </summary>
        private int max_setpoint = 30;
        string _FT_product_variant;
        string _FT_product_name;
        string _FT_product_version;
        /// <summary>
        /// These cable flags are written only when GetCableDetails matches a cable entry, so an
        /// unmatched or unread cable leaves earlier values in place.
        /// </summary>
        bool has_heater_power_from_cable;
        bool is_analogue;
        bool has_compass;
        bool has_acoustic_temperature;
        /// <summary>
        /// Starts true on each IdentifySensor run and is cleared for P24 sensors and whenever the
        /// cable is not analogue.
        /// </summary>
        bool is_analog_loop_unsafe;
        bool cable_type_unknown;

        string txtCableName;
        string txtCableSerialNumber;
        string txtSensorSerialNumber;
        /// <summary>
        /// Sensor replies kept as received or lightly formatted for display; IdentifySensor empties
        /// them at the start of each run.
        /// </summary>
        string heaterSetpoint;
        string textBoxSensorDelay2;
        string sensorSoftwareVersion;
        string textBoxBaudRate2;
        double softwareVersionNum = 0;
        /// <summary>
        /// Recreated by every IdentifySensor call and null before the first one, which IsTyphoon90
        /// treats as false.
        /// </summary>
        Typhoon typhoon;
        #endregion

        #region Properties

        public string TxtCableName
        {
            get { return txtCableName; }
        }
        /// <summary>
        /// The setter lets a caller supply the cable serial number; GetCableDetails keeps it and
        /// only turns null into an empty string.
        /// </summary>
        public string TxtCableSerialNumber
        {
            get
            {
                return txtCableSerialNumber;
            }

            set
            {
                txtCableSerialNumber = value;
            }
        }

        public bool Cable_Type_unknown
        {
            get { return cable_type_unknown; }
        }

        public string TxtSensorSerialNumber
        {
            get
            {
                return txtSensorSerialNumber;
            }
        }
        public string TextBoxHeaterSetpoint3
        {
            get { return heaterSetpoint; }
        }
        public string TextBoxSensorDelay2
        {
            get { return textBoxSensorDelay2; }
        }
        public string SensorSoftwareVersion
        {
            get { return sensorSoftwareVersion; }
        }
        public string ReportedBaudRate
        {
            get { return textBoxBaudRate2; }
        }
        public string FT_product_version
        {
            get { return _FT_product_version; }
        }
        public string FT_product_name
        {
            get { return _FT_product_name; }
        }
        public string FT_product_variant
        {
            get { return _FT_product_variant; }
        }
        public bool Is_sensor_responding
        {
            get { return is_sensor_responding; }
        }
        public int Max_setpoint
        {
            get
            {
                return max_setpoint;
            }
            set
            {
                max_setpoint = value;
            }
        }
        public bool Is_LTD_sensor
        {
            get { return is_LTD_sensor; }
        }
        public bool Is_P24_sensor
        {
            get
            {
                return is_P24_sensor;
            }
        }
        public bool Is_V22_sensor
        {
            get
            {
                return is_V22_sensor;
            }
        }
        public bool Has_heater_power_from_cable
        {
            get
            {
                return has_heater_power_from_cable;
            }
        }

        public bool Has_acoustic_temperature
        {
            get => has_acoustic_temperature;
            set => has_acoustic_temperature = value;
        }

        public bool Limit_current_to_2A
        {
            get
            {
                return limit_current_to_2A;
            }
        }

        /// <summary>
        /// Depends on FT_product_name, which IdentifySensor sets to "FT702" by default and to the
        /// PT? reply from version 5; "FT742SM" gives true, "FT742LTD" false.
        /// </summary>
        public bool IsFT742SM
        {
            get
            {
                if ((FT_product_name.StartsWith("FT742") && (FT_product_name.EndsWith("SM"))))
                    return true;
                return false;
            }
        }

        public double SoftwareVersionNum
        {
            get
            {
                return softwareVersionNum;
            }
        }

        public bool Has_compass
        {
            get
            {
                return has_compass;
            }
        }

        public bool Is_analog_loop_unsafe
        {
            get
            {
                return is_analog_loop_unsafe;
            }
        }

        /// <summary>
        /// True for either the V22 or the P24 generation.
        /// </summary>
        public bool has_UCT
        {
            get
            {
                return is_V22_sensor || is_P24_sensor;
            }
        }

        /// <summary>
        /// Runs cable detection on the first read while the sensor is unidentified, so the value
        /// comes from the cable table when an entry matches.
        /// </summary>
        public bool Is_analogue
        {
            get
            {
                if (!is_sensor_identified)
                    GetCableDetails();
                return is_analogue;
            }
        }
        /// <summary>
        /// Time in miliseconds between updates from sensor: 100ms for P24, 200 for all other sensors
        /// </summary>
        public int SpeedInMS
        {
            get
            {
                if (Is_P24_sensor)
                    return 100;
                return 200;
            }
        }

        public bool Has_heater
        {
            set;
            get;
        }

        /// <summary>
        /// Compares the part number found by GetCableDetails; an empty or unknown name gives false.
        /// </summary>
        public bool onUSBcable
        {
            get { return ((txtCableName == "FT057")); }
        }

        public bool IsTyphoon90
        {
            get
            {
                if (typhoon == null)
                    return false;
                else
                    return typhoon.IsTyphoon90;
            }
        }

        #endregion
        #region Class Globals

        /// <summary>
        /// Shares the main form's resource manager, read when this class is first used; it supplies
        /// the unknown-cable name, status texts and the millisecond unit.
        /// </summary>
        public static ResourceManager Local_Resource = AcuVis2_main.Local_Resource;

        #endregion

        /// <summary>
        ///     ///This procedure tries to identify the connected cable
        /// </summary>
        public void GetCableDetails()
        {
            //---------------------------
            // cable check
            //--------------------------
            txtCableName = "";
            // An existing cable serial number is kept across calls; only the cable name and sensor
            // serial are cleared.
            if (txtCableSerialNumber == null)
                txtCableSerialNumber = "";
            txtSensorSerialNumber = "";

            CableType cableType = new CableType();
            cableType.Initialise();
            CableType[] cableTypes;
            cableTypes = cableType.cableTypes;

            string eepromData;
            string cableName = "";

            // On a read error the method returns with an empty cable name and leaves the cable
            // flags and cable_type_unknown as they were.
            eepromData = Sensor_USB.ReadEEPROM();
            if (eepromData == "Error")
            {
                return;
            }

            bool found_something = false;

            // Table order matters: the first entry whose ContainsText or OrContainsText occurs
            // anywhere in the EEPROM text wins and ends the search.
            foreach (CableType ct in cableTypes)
            {
                if ((eepromData.Contains(ct.ContainsText)) || (eepromData.Contains(ct.OrContainsText)))
                {
                    cableName = ct.CablePartNumber;
                    has_heater_power_from_cable = ct.HeaterPower;
                    is_analogue = ct.Analogue;
                    has_compass = ct.Compass;
                    cable_type_unknown = false;
                    found_something = true;
                    break;
                }
            }

            if (!found_something)
            {
                // An unmatched cable shows the localized unknown name and sets cable_type_unknown
                // but keeps the heater, analogue and compass flags of any earlier match.
                cableName = Local_Resource.GetString("lgx_Unknown");
                cable_type_unknown = true;
            }

            txtCableName = cableName;
        }

        /// <summary>
        ///     This function works out whether the connected sensor is one we can understand, and
        /// if so, how to manage it.
        /// </summary>
        public void IdentifySensor()
        {

            // Each run starts from these defaults so a sensor swapped since the last call does not
            // keep stale flags; is_analogue and the cable fields are not reset and still come from
            // GetCableDetails.
            is_V22_sensor = false;  // True if we find a V22 or above sensor
            is_P24_sensor = false;  // True if we find a P24M or higher sensor
            is_LTD_sensor = false;  // I.e. an analogue sensor with a USB cable attached (bootstrap method)
            is_sensor_responding = false;//true if we find a sensor
            _FT_product_variant = "";//will be LT for the LTD or LTDM or "" otherwise
            _FT_product_version = "";
            _FT_product_name = "FT702"; // or FT742SM
            txtSensorSerialNumber = "";//serial number of sensor


            is_analog_loop_unsafe = true;
            has_acoustic_temperature = false;
            limit_current_to_2A = false;
            max_setpoint = 30;

            typhoon = new Typhoon();

            Has_heater = true; // Assume it has one unless it can be unset later
            heaterSetpoint = "";
            textBoxSensorDelay2 = "";
            sensorSoftwareVersion = "";
            textBoxBaudRate2 = "";

            // Counts failed attempts; from the third failure it also selects the next baud rate.
            int delayTime = 1;

            // Loop down through speeds from 9600 if we are unable to connect.
            string reply = "", msg = "";

            // is_CW marks a reply in another output format; has_switched_to_CW_mode marks that a
            // switch back to CU mode was tried and later tags the logged reply with 'E'.
            bool is_CW = false, has_switched_to_CW_mode = false;
            double numResult = 0;
            bool versionIdentified = false;
            bool tryAgain = true;
            int versionTries = 0;

            // The outer loop repeats only when the sensor answered but gave no usable SV? number;
            // the inner loop handles retries and reconnects.
            while (tryAgain)
            {
                tryAgain = false;
                bool sensorResponding = false;
                bool have_tried_CW = false;

                while (true)
                {
                    // First, just send the 'stop' command to the sensor in case it is actually providing data but not responding to queries...

                    if (is_analogue)
                        Sensor_USB.Command("CUD");

                    // Second, try to get data in CU mode, which is what all the types talk in.

                    reply = Sensor_USB.Query("CU?", true);
                    // An FT059 cable that gets no reply is sent CI8 and queried once more before
                    // the reply is judged.
                    if (txtCableName == "FT059" && reply == "")
                    {
                        Sensor_USB.Command("CI8");
                        reply = Sensor_USB.Query("CU?", true);
                    }
                    bool inCUmode = false;
                    if (reply.Length > 1)
                    {
                        // Either form of a CU data line means the sensor already talks in CU mode,
                        // so no mode switch is needed below.
                        if (reply.StartsWith("CU=D,") || reply.StartsWith("D,"))
                        {
                            sensorResponding = true;
                            is_CW = false;
                            inCUmode = true; // Sensor responding, no need to continue.
                        }
                    }

                    // Third, try sending out a command to try to get the instrument to switch to CW mode.

                    if (!sensorResponding & have_tried_CW)
                    {
                        // Runs only on the second round, after CCWO08 has been sent once; FT058
                        // cables get CI2I and count as responding if WV? returns more than five
                        // characters, other cables get CCWO08 again.
                        if (txtCableName == "FT058")
                        {
                            Sensor_USB.Command("CI2I");
                            if (Sensor_USB.Query("WV?", false).Length > 5)
                            {
                                sensorResponding = true;
                            }
                        }
                        else
                        {
                            Sensor_USB.Command("CCWO08");   // WVU,1
                        }

                        // If the sensor still does not answer, a digital cable gets CUD and an
                        // analogue one CLD before CU? is asked once more.
                        if (!sensorResponding)
                        {
                            if (!is_analogue)
                                Sensor_USB.Command("CUD");
                            else
                                Sensor_USB.Command("CLD");
                        }

                        // Again, try to get data in CU mode, which is what all the types talk in.

                        reply = Sensor_USB.Query("CU?", true);
                        if (reply.Length > 1 && reply.StartsWith("CU="))
                        {
                            sensorResponding = true;
                        }

                        // Leaves without marking the sensor identified once mainform is hidden, so
                        // probing stops when the window closes.
                        if (!mainform.Visible)
                        {
                            return;
                        }
                    }

                    // A reply in another output format, or a CU reply marked E, means the sensor
                    // talks but not in CU data mode, so it is flagged for the switch below.
                    if (!inCUmode && (reply.StartsWith("CU=E") || (reply.StartsWith("WVP=")) || (reply.StartsWith("WVR=")) || (reply.Contains("WIMWV,")) || (reply.Contains("WVC="))))
                    {
                        is_CW = true;
                        sensorResponding = true;
                    }

                    // Each miss waits 500 ms. Trace: the first miss makes delayTime 2 and keeps
                    // the baud rate; the second makes it 3 and tries baudList[0] = 9600; the ninth
                    // makes it 10 and tries baudList[7] = 9600, after which the loop stops
                    // continuing.
                    if (!sensorResponding)
                    {
                        Thread.Sleep(500);
                        delayTime++;


                        if (delayTime > 2)
                        {
                            // Eight entries match delayTime values 3 to 10 within one round of
                            // attempts.
                            int[] baudList = { 9600, 4800, 2400, 1200, 9600, 38400, 19200, 9600 };
                            int baud = baudList[delayTime - 3];

                            Analogue.Main?.SetLblStatus(Local_Resource.GetString("lgx_Trying_at_baud_rate__") + baud.ToString());
                            Sensor_USB.BaudRate = (uint)baud;
                            Sensor_USB.Disconnect();
                            // Checked after disconnecting, so if Analogue.Main is gone, hidden or
                            // disposed the run ends with the port closed and both flags cleared.
                            if (Analogue.Main == null || !Analogue.Main.Visible || Analogue.Main.IsDisposed)
                            {
                                is_sensor_identified = false;
                                is_sensor_responding = false;
                                return;
                            }

                            Sensor_USB.Connect("", null);
                        }
                        
                    }

                    // Below ten attempts a silent sensor goes straight back to the top; at ten the
                    // code falls through to the CW attempt or gives up.
                    if (!sensorResponding)
                    {
                        if (delayTime < 10)
                            continue;
                    }

                    if (sensorResponding)
                    {
                        is_sensor_responding = true;
                    }

                    // Up to ten rounds of CUD then CU?; a reply of seven or more characters in CU
                    // data form ends the loop early, otherwise the last reply is used as it is.
                    if (is_CW)
                    {
                        int switch_timeout;

                        switch_timeout = 10;

                        while (switch_timeout > 0)
                        {
                            Sensor_USB.Command("CUD");  // Stop sensor sending data first

                            has_switched_to_CW_mode = true;
                            reply = Sensor_USB.Query("CU?", false); // Query sensor to see if CU mode is successful...

                            if (reply.Length >= 7 && (reply.StartsWith("CU=D,") || reply.StartsWith("D,")))
                            {
                                break; // Exit loop to try to identify sensor in CU mode
                            }
                            switch_timeout--;
                            if (Analogue.Main == null || !Analogue.Main.Visible || Analogue.Main.IsDisposed)
                            {
                                is_sensor_identified = false;
                                is_sensor_responding = false;
                                return;
                            }
                        }
                    }

                    // For digital cables the first five characters are dropped and replaced by
                    // 'D', or 'E' after a switch attempt; "CU=D,12" is logged as "D12".
                    if (!is_analogue)
                    {
                        if (reply.Length > 5)
                        {
                            reply = reply.Substring(5);
                            if (has_switched_to_CW_mode)
                                reply = 'E' + reply;
                            else
                                reply = 'D' + reply;
                        }
                        WarningsForm.RecordInfo(WarningsForm.RecordDataType.Continuous_update, reply);

                    }

                    // Recorded on every pass that reaches here, including passes repeated by the
                    // outer loop.
                    WarningsForm.RecordInfo(WarningsForm.RecordDataType.Baud_rate, Sensor_USB.BaudRate.ToString());

                    AcuVis2_main.RecordSensorOutputMode();


                    // The leading number of the SV? reply decides the generation; the invariant
                    // culture makes the decimal point read the same in any locale.
                    msg = Sensor_USB.Query("SV?", false).Trim();
                    string num = GetNumberOfSoftwareVersion(msg);
                    if (double.TryParse(num, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out numResult))
                    {
                        softwareVersionNum = numResult;
                        typhoon.SoftwareVersion = numResult;
                        is_sensor_responding = true;
                        sensorSoftwareVersion = msg;
                        // The analogue value 44 is replaced by 55 from version 5. Example: 7.2
                        // gives P24, setpoint 55, a safe analogue loop and no acoustic
                        // temperature; 7.5 or more also sets acoustic temperature.
                        if (is_analogue) max_setpoint = 44;
                        if (numResult >= 5)
                        {
                            is_V22_sensor = true;
                            _FT_product_version = "V22";
                            max_setpoint = 55;                        
                            if (numResult >= 7)
                            {
                                is_P24_sensor = true;
                                _FT_product_version = "P24";

                                if (numResult >= 7.5)
                                    has_acoustic_temperature = true;

                                is_analog_loop_unsafe = false;
                                is_V22_sensor = false;
                            }

                            // From version 5 the product type comes from PT?; FT752 is passed on
                            // to typhoon, and a hyphen in the name marks a closed cable.
                            string productType = Sensor_USB.Query("PT?", false);
                            productType = productType.Trim();

                            if (productType.StartsWith("FT752"))
                            {
                                typhoon.SetProductFT752();
                            }
                            // Detect closed cable.
                            bool closedCable = false;
                            if (productType.Contains("-"))
                            {
                                closedCable = true;
                            }

                            _FT_product_name = productType.Trim();
                            if (productType.Contains("LTD"))
                            {
                                is_LTD_sensor = true;
                            }

                            // PT?P may answer "version,variant": "P24,LTD" gives version "P24" and
                            // variant "LTD", sets the LTD flag and turns a name "FT742LTD" into
                            // "FT742". A reply equal to PT? counts as no variant.
                            _FT_product_variant = Sensor_USB.Query("PT?P", false).Trim();

                            if (_FT_product_variant == productType)
                                _FT_product_variant = "";

                            int index;
                            index = _FT_product_variant.IndexOf(",");
                            if (index > 0)
                            {
                                _FT_product_version = (_FT_product_variant.Substring(0, index).Trim());
                                _FT_product_variant = _FT_product_variant.Substring(index + 1).Trim();
                                if (_FT_product_variant == "LTD")
                                {
                                    is_LTD_sensor = true;
                                }

                                if (_FT_product_name.EndsWith(_FT_product_variant))
                                {
                                    _FT_product_name= _FT_product_name.Substring(0, _FT_product_name.Length - _FT_product_variant.Length);
                                }
                                // P22 is reported under the V22 label used elsewhere in this
                                // class.
                                if (_FT_product_version == "P22")
                                    _FT_product_version = "V22";

                                // A closed cable keeps the version taken from PT?P but drops the
                                // variant.
                                if (closedCable) _FT_product_variant = "";
                            }


                            // Below version 6 with an UNDEFINED product type the variant text is
                            // reduced to a short code, checked in the order LTD, LT, LW; other
                            // text is left unchanged.
                            if (numResult < 6 && productType.Equals("UNDEFINED"))  // V5.6-V5.11 LW/LT (but not P24, which we've already done.)
                            {
                                if (_FT_product_variant.Contains("LTD"))
                                {
                                    _FT_product_variant = "LTD";
                                }
                                else
                                {
                                    if (_FT_product_variant.Contains("LT"))
                                        _FT_product_variant = "LT";
                                    else
                                        if (_FT_product_variant.Contains("LW"))
                                        _FT_product_variant = "LW";

                                    
                                }

                            }
                        }


                        else
                        {
                            // Check for pre-V5 LW or LT
                            string cc = "";
                            // Before version 5, CC?O is polled up to five times until it has at
                            // least two characters; if it never does, the run ends with the sensor
                            // not responding.
                            for (int i = 0; i < 5; i++)
                            {
                                cc = Sensor_USB.Query("CC?O", false);
                                if (cc.Length >= 2)
                                {
                                    break;
                                }
                            }

                            if (cc.Length < 2)
                            {
                                is_sensor_responding = false;
                                is_sensor_identified = false;
                                return;
                            }

                            // The reply is read as a hexadecimal byte; with the 8 bit clear it is
                            // LT, otherwise an ID? reply ending in "WI" gives LM with the 2 A
                            // limit and setpoint 44, and anything else LTD.
                            if ((Byte.Parse(cc, System.Globalization.NumberStyles.HexNumber) & 8) == 0)
                            {
                                is_LTD_sensor = true;
                                _FT_product_variant = "LT";
                            }
                            else
                            {
                                if (Sensor_USB.Query("ID?", false).EndsWith("WI"))
                                {
                                    _FT_product_variant = "LM";
                                    limit_current_to_2A = true;
                                    max_setpoint = 44;
                                }
                                else
                                {
                                    // Appears to be older version LTD
                                    _FT_product_variant = "LTD";
                                }
                            }
                        }
                        // A parsed version ends both loops, since tryAgain is still false.
                        versionIdentified = true;
                        break;
                    }

                    // The sensor answered but SV? gave no parsable number, so the outer loop runs
                    // again with sensorResponding and have_tried_CW cleared, up to five passes in
                    // all; then the fallback below decides. delayTime and the current baud rate are
                    // not reset.
                    if (sensorResponding)
                    {
                        tryAgain = ++versionTries < 5;
                        break;
                    }

                    // Reached only after ten silent attempts; the first time, CCWO08 is sent and
                    // attempts restart at delayTime 1 with the CW branch enabled, and the second
                    // time the loop ends with no version and the LTD flag set.
                    is_LTD_sensor = true;
                    if (have_tried_CW)
                        break;

                    Sensor_USB.Command("CCWO08");
                    have_tried_CW = true;
                    delayTime = 1;
                }
            }

            #region Validate sensor
            // When no pass parsed a version, one more SV? decides whether the sensor counts as
            // responding; numResult is 0 unless this reply parses.
            if (!versionIdentified)
            {
                string reply2 = Sensor_USB.Query("SV?", false);
                if (reply2 != "")  // tests software version number of sensor
                {
                    is_sensor_responding = true;
                    sensorSoftwareVersion = reply2;
                    double.TryParse(GetNumberOfSoftwareVersion(reply2), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out numResult);
                }
                else
                {
                    is_sensor_responding = false;
                }
            }

            if (is_sensor_responding)
            {
                // One supplier uses LW sensors that do not support the heater power commands.

                if (_FT_product_variant == "LW")
                {
                    Has_heater = false;
                }

                // Versions below 2.1, including the 0 from an unparsable reply, clear the version
                // label; exactly 2.1 is labelled V10, and higher versions keep the label set
                // earlier.
                if (numResult < 2.1)
                {
                    _FT_product_version = "";
                }

                if (numResult == 2.1)// V10 product
                {
                    _FT_product_version = "V10";
                }

                txtSensorSerialNumber = Sensor_USB.Query("SN?", false);

                // Cuts the serial at its last comma, so "12345,6" becomes "12345"; no comma, or
                // one at position 0, leaves the reply as it is.
                int index = txtSensorSerialNumber.LastIndexOf(",");
                if (index > 0)
                {
                    txtSensorSerialNumber = txtSensorSerialNumber.Substring(0, index);
                }

                if (Has_heater)
                {
                    heaterSetpoint = Sensor_USB.Query("HT?", false);
                }

                string baudRate = Sensor_USB.Query("BR?", false);
                int br;
                // BR? codes 0 to 5 map to a rate, so 2 shows "9600"; any other reply is shown as
                // received.
                if (int.TryParse(baudRate, out br) && br < 6)
                {
                    string[] bauds = { "38400", "19200", "9600", "4800", "2400", "1200" };
                    baudRate = bauds[br];
                }
                textBoxBaudRate2 = baudRate;

                string sensorDelayText = Sensor_USB.Query("DL?", false);
                int sdelay;
                // DL? counts in 50 ms steps, so a reply of 4 shows as "4 (200" followed by the
                // localized unit and ")".
                if (int.TryParse(sensorDelayText, out sdelay))
                {
                    sdelay *= 50;
                    sensorDelayText = sensorDelayText + " (" + sdelay + Local_Resource.GetString("lgx_ms") + ")";
                }
                textBoxSensorDelay2 = sensorDelayText;

                // An LTD variant marks the sensor analogue even when the cable table did not.
                if (_FT_product_variant == "LTD")
                {
                    is_analogue = true;
                }


                // FT205 products get acoustic temperature and no heater; HT? was already queried
                // above, but the heater setpoint is then not recorded below.
                if (_FT_product_name.Trim().ToUpper().StartsWith("FT205"))
                {
                    has_acoustic_temperature = true;
                    Has_heater = false;
                }

                if (!is_analogue)
                {
                    // In case we couldn't tell from cable.
                    is_analog_loop_unsafe = false;
                }

                // Check typhoon enable flag (for 90C sensors) if needed
                if (typhoon.NeedToQueryTyphoonEnableFlag)
                {
                    // Queried only when typhoon asks for it, after its version and product type
                    // were set above.
                    typhoon.CheckEnableResult(Sensor_USB.Query("CC?T", false));
                }

                WarningsForm.RecordInfo(WarningsForm.RecordDataType.SensorSerialNumber, txtSensorSerialNumber);
                WarningsForm.RecordInfo(WarningsForm.RecordDataType.SensorProductName, _FT_product_name);
                WarningsForm.RecordInfo(WarningsForm.RecordDataType.SensorSoftwareVersion, sensorSoftwareVersion);
                WarningsForm.RecordInfo(WarningsForm.RecordDataType.CableName, TxtCableName);
                WarningsForm.RecordInfo(WarningsForm.RecordDataType.CableSerialNumber, txtCableSerialNumber);
                // Only the first two characters of HT? are recorded, so a reply starting "35"
                // records 35; shorter or non-numeric replies are skipped.
                if (Has_heater && heaterSetpoint.Length > 1)
                {
                    int heaterPower;
                    if (int.TryParse(heaterSetpoint.Substring(0, 2), out heaterPower))
                    {
                        WarningsForm.RecordInfo(WarningsForm.RecordDataType.HeaterSetPoint, heaterPower.ToString());
                    }
                }
            }

            if (is_sensor_responding)
            {
                is_sensor_identified = true;
            }

            #endregion
        }

        /// <summary>
        /// Returns the leading decimal number of a version reply, stopping at the first non-digit
        /// or a second point: "5.12 build" gives "5.12", "1.2.3" gives "1.2", and a reply starting
        /// with a letter gives "", which then fails to parse.
        /// </summary>
        public string GetNumberOfSoftwareVersion(string sv)
        {
            bool containsDecimal = false;
            sv = sv.Trim();
            int i = 0;
            for (i = 0; i < sv.Length; i++)
            {
                char c = sv[i];
                if (c == '.')
                {
                    if (containsDecimal)
                        break;
                    containsDecimal = true;
                    // The first point is tested as if it were a digit so it stays in the result.
                    c = '0';
                }
                if (!(Char.IsNumber(c)))
                    break;
            }

            return sv.Substring(0, i);
        }



    }
}
