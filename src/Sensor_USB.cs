/*
 * Drives a sensor over an FTDI USB cable through the static FTDIruntime wrapper. Connect opens and
 * configures a cable, Command and Query send framed ASCII lines, and Disconnect closes it. Each
 * framed line goes through Start_Transmission_bytes, which writes it, waits for the transmit queue
 * to drain and, for queries, polls Receive_USB_Data until a CR LF ends the reply in the shared
 * 60-byte Rx_Buffer. The is_port_open flag, the two buffer structs and USB_lock are static state
 * shared by all of these, and Connect, Command, Query, Disconnect and ReadEEPROM each take
 * USB_lock. GetStatus runs a separate binary exchange at 19200 baud and turns the hex lines it
 * receives into a pass or fail report, while the remaining methods check or install the cable
 * driver and turn bytes into text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Resources;
using System.IO;
using Microsoft.Win32;

namespace AcuVis2
{
    public static class Sensor_USB
    {
        /// <summary>
        /// Set only by Connect and cleared only by Disconnect. Start_Transmission_bytes sends
        /// nothing while it is false, and Query calls Connect first when it is false.
        /// </summary>
        static bool is_port_open;
        /// <summary>
        /// Holds the serial number of the last cable Connect opened, so that a later Connect() with
        /// no argument reopens the same cable.
        /// </summary>
        public static string lastConnectionIdentifier = "";
        public static ResourceManager Local_Resource;
        public static ProgressBar ProgressBarReference;

        /// <summary>
        /// Holds the whole decoded reply of the last Query, including trailing NUL bytes unless
        /// logging has removed them. It is reset to "" at the start of each Query.
        /// </summary>
        public static string fullResponse;
        public static string fullCommandSent;
        public static bool LogTxRx = false;
        /// <summary>
        /// Holds the tx, rx and hex rx log lines while LogTxRx is true. It is null after
        /// StopLogging, so it may only be written while LogTxRx is set.
        /// </summary>
        public static List<string> logging;
        public static byte[] logRecd;

        /// <summary>
        /// Creates a fresh list before LogTxRx is set, so the transmit and receive paths never add
        /// to a null list.
        /// </summary>
        public static void StartLogging()
        {
            logging = new List<string>();
            logging.Add("cmd Logging started:" + System.DateTime.Now.ToString());
            LogTxRx = true;
        }

        public static void StopLogging()
        {
            LogTxRx = false;
            logging = null;
        }

        /// <summary>
        /// Applied by Connect and restored by GetStatus after its 19200 baud exchange.
        /// Receive_USB_Data polls more slowly when this is below 9600.
        /// </summary>
        static uint baudRate = 9600;

        public static uint BaudRate
        {
            get { return baudRate; }
            set { baudRate = value; }
        }

        /// <summary>
        /// Runs before the first use of any member, so the FTDI library is loaded before Connect or
        /// any other call reaches FTDIruntime.
        /// </summary>
        static Sensor_USB()
        {

            Local_Resource = AcuVis2_main.Local_Resource;
            FTDIruntime.LoadDLL();
          
            is_port_open = false;
        }

        static object USB_lock = new object();

        /// <summary>
        /// An empty ConnectionIdentifier falls back to the last cable opened, and then to the first
        /// device FTDIruntime lists. Returns false when no device is attached or both open attempts
        /// fail.
        /// </summary>
        public static bool Connect(string ConnectionIdentifier = "", SensorIdentification SI = null)
        {
            // Processes pending window messages before the lock is taken.
            Application.DoEvents();
            lock (USB_lock)
            {
                bool retry_allowed = true;


                if (ConnectionIdentifier == "" && lastConnectionIdentifier != "")
                {
                    ConnectionIdentifier = lastConnectionIdentifier;
                }

                bool opened;
                while (true)
                {

                    if (ConnectionIdentifier == "")
                    {
                        string[] devices = FTDIruntime.GetListOfDevices();
                        if (devices.Length != 0)
                        {
                            ConnectionIdentifier = devices[0];
                        }
                        else
                            return false;
                    }

                    if (SI != null)
                    {
                        SI.TxtCableSerialNumber = ConnectionIdentifier;
                    }

                    // Clears the link flags and gives Rx_Buffer a new 60-byte array before each
                    // open attempt. Receive_USB_Data and Start_Transmission_bytes rely on Data
                    // being non-null with this length.
                    SCI_Interface.Connected = false;
                    SCI_Interface.Busy = false;
                    SCI_Interface.ACK = false;
                    Rx_Buffer.Length = 0;
                    Rx_Buffer.Data = new byte[60];
                    Rx_Buffer.ACK = false;

                    opened = FTDIruntime.OpenBySerialNumber(ConnectionIdentifier);

                    // The retry_allowed flag permits exactly one retry. The first failure clears
                    // the identifier so the next pass opens devices[0]. A second failure leaves the
                    // loop because retry_allowed is already false.
                    if ((opened == false) && (retry_allowed == true))
                    {
                        retry_allowed = false;
                        ConnectionIdentifier = "";
                    }
                    else
                        break;

                }

                // Advances the shared progress bar once per connect attempt, whether or not the
                // cable opened.
                if (Sensor_USB.ProgressBarReference.Enabled)
                    Sensor_USB.ProgressBarReference.PerformStep();

                if (opened)
                {
                    // Configures the open cable: baud rate from BaudRate, a 64-byte input transfer
                    // size, a purge of stale data, 16 ms latency and 500 ms read and write
                    // timeouts. Only after this is the port marked open.
                    FTDIruntime.SetBaudRate(BaudRate);
                    FTDIruntime.SetDataCharacteristics();
                    FTDIruntime.InTransferSize(64);
                    FTDIruntime.Purge();
                    FTDIruntime.SetLatency(16);
                    FTDIruntime.SetTimeouts(500, 500);
                    is_port_open = true;
                    lastConnectionIdentifier = ConnectionIdentifier;
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Starts the cable driver setup program. A debug text file is written to the public users
        /// folder only when an exception is thrown, and the value of line records how far the steps
        /// got before the failure.
        /// </summary>
        internal static void DeployDriver()
        {
            string file_name_folder = "c:\\users\\public\\";
            string file_name = "AcuVis_cdi.txt";
            int line = 0;
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.AppendLine("Acu-Vis Cable Driver Install Error Debug File");
                line = 1;

                //Start with counter at 0 so that if the standard filename exists the first
                //alternative filename ends in -1, then -2 and so on.
                int counter = 0;

                while (File.Exists(file_name_folder + file_name))
                {

                    file_name = "AcVvis_cdi" + "-" + (++counter) + ".txt";
                }
                line = 2;
                sb.AppendLine("Test install " + DateTime.Now);
                sb.AppendLine(" Application.StartupPath = " + Application.StartupPath);
                line = 3;

                // Looks first in the FTDI drivers subfolder of the startup path, then falls back
                // to the startup folder itself.
                string fn = Application.StartupPath + @"\FTDI drivers\" + "Cable_Driver_Setup.exe";
                sb.AppendLine(fn);

                line = 4;
                //check for old structure with the setup file directly in the startup folder
                if (!File.Exists(fn))
                {
                    fn = Application.StartupPath + @"\" + "Cable_Driver_Setup.exe";
                    sb.AppendLine("Not found, trying " + fn);
                }

                line = 5;
                sb.AppendLine("File exists - " + File.Exists(fn));
                line = 6;
                Process p = new Process();
                p.StartInfo.FileName = fn;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                line = 7;
                // Starts the setup program and does not wait for it to finish.
                p.Start();
                line = 8;

            }
            catch (Exception e)
            {
                sb.AppendLine("Error at point " + line);
                // Writes to the unused filename chosen by the loop above, so earlier debug files
                // are not overwritten.
                using (StreamWriter outfile = new StreamWriter(file_name_folder + file_name))
                {

                    outfile.Write(sb.ToString());
                    outfile.WriteLine("Exception:" + e.GetType().ToString());
                    outfile.WriteLine(e.Message);
                }
            }
        }



        public static bool Are_we_connected()
        {
            return is_port_open;
        }

        /// <summary>
        /// Sends a command that expects no reply, then waits a fixed 400 ms inside the lock so the
        /// next transfer cannot start during that time.
        /// </summary>
        public static void Command(string commandString)
        {

            Application.DoEvents();

            lock (USB_lock)
            {
                if (!commandString.StartsWith("$"))
                    commandString = "$//," + commandString + "*//" + "\r\n";

                if (!commandString.EndsWith("\r\n"))
                    commandString += "\r\n";

                if (Sensor_USB.ProgressBarReference.Enabled)
                    Sensor_USB.ProgressBarReference.PerformStep();

                // Clearing Bytes_To_Rx makes Start_Transmission_bytes return after the write
                // drains, without polling for a reply.
                SCI_Interface.Bytes_To_Rx = false;
                Start_Transmission(commandString);
                fullCommandSent = commandString;
                if (Sensor_USB.ProgressBarReference.Enabled)
                    Sensor_USB.ProgressBarReference.PerformStep();

                Stopwatch timer = new Stopwatch();
                timer.Reset();
                timer.Start();

                while (timer.ElapsedMilliseconds < 400)
                {
                    Thread.Sleep(10);
                }

                timer.Stop();
                if (Sensor_USB.ProgressBarReference.Enabled)
                    Sensor_USB.ProgressBarReference.PerformStep();
            }


        }

        /// <summary>
        /// Sends a query and returns the text between the first '=' (or the first ',' when
        /// fromComma is set) and the next '*'. For a reply "$A=12*", lhs is 2 and rhs is 5, giving
        /// "12". Without an '=' the whole decoded buffer is returned, and without an acknowledged
        /// reply the result is "".
        /// </summary>
        public static string Query(string QueryCommand, bool fromComma = false)
        {
            fullResponse = "";
            lock (USB_lock)
            {
                // Connect takes USB_lock too. A Monitor lock can be re-entered by the thread that
                // holds it, so this nested call does not block.
                if (!is_port_open)
                    Sensor_USB.Connect();

                // Queries must contain '?'; anything else throws before any bytes are sent.
                if (!QueryCommand.Contains("?"))
                    throw new Exception("Query '" + QueryCommand + "' does not contain '?' symbol");

                if (!QueryCommand.StartsWith("$"))
                    QueryCommand = "$//," + QueryCommand + "*//" + "\r\n";
                else if (!QueryCommand.EndsWith("\r\n"))
                    QueryCommand += "\r\n";

                if (Sensor_USB.ProgressBarReference.Enabled)
                    Sensor_USB.ProgressBarReference.PerformStep();

                // Setting Bytes_To_Rx makes Start_Transmission_bytes poll Receive_USB_Data until a
                // CR LF arrives or 1 s passes.
                SCI_Interface.Bytes_To_Rx = true;
                fullCommandSent = QueryCommand;
                Start_Transmission(QueryCommand);
                if (Sensor_USB.ProgressBarReference.Enabled)
                    Sensor_USB.ProgressBarReference.PerformStep();

                // Busy is still true only if the receive polling timed out. This gives the reply
                // up to another 400 ms.
                if (SCI_Interface.Busy == true)
                {

                    Stopwatch timer = new Stopwatch();
                    timer.Start();

                    while (timer.ElapsedMilliseconds < 400)
                    {
                        Thread.Sleep(5);
                        Application.DoEvents();
                        if (SCI_Interface.Busy == false)
                            break;
                    }
                    timer.Stop();
                }

                if (Sensor_USB.ProgressBarReference.Enabled)
                    Sensor_USB.ProgressBarReference.PerformStep();
                string s = "";

                if (SCI_Interface.ACK)
                {
                    // Decodes all 60 bytes of Rx_Buffer.Data, so bytes after the reply appear as
                    // NUL characters.
                    s = Encoding.ASCII.GetString(Rx_Buffer.Data);

                    fullResponse = s;

                    int lhs = s.IndexOf("=");
                    if (lhs >= 0)
                    {
                        if (fromComma)
                            lhs = s.IndexOf(",");

                        int rhs = s.IndexOf("*", lhs);
                        // The match is taken only when both positions are above 0, so a '=' in the
                        // first byte leaves s as the full reply.
                        if (lhs > 0 && rhs > 0)
                            s = s.Substring(lhs + 1, rhs - lhs - 1);
                    }
                }

                if (LogTxRx)
                {
                    // Removes the NUL padding before the reply is logged. This also changes the
                    // fullResponse value that callers see.
                    fullResponse = fullResponse.Replace("\0", "");
                    logging.Add("rx:" + fullResponse);
                }
                return s;
            }
        }

        /// <summary>
        /// Closes the cable under the lock and marks the port closed, so later Query calls
        /// reconnect first.
        /// </summary>
        public static void Disconnect()
        {

            lock (USB_lock)
            {


                FTDIruntime.Close();
                is_port_open = false;

            }
        }

        /// <summary>
        /// ASCII control codes with their standard byte values.
        /// </summary>
        public enum ControlChar : byte
        {
            ACK = 6,
            BS = 8,
            LF = 10,
            CR = 13,
            NAK = 21,
        }

        /// <summary>
        /// Receive state: Data is the reply buffer, Length is the number of bytes filled, and ACK
        /// is set once a CR LF ending is found.
        /// </summary>
        public struct RX_BUFFER_T
        {
            public byte[] Data;
            public Int32 Length;
            public bool ACK;
        };

        public struct SCI_BUFFER_T
        {
            public bool Connecting;
            public bool Connected;
            public Int32 Baud;
            public bool ACK;
            public bool Busy;
            public bool Bytes_To_Rx;
        };

        /// <summary>
        /// Structs held in static fields. Assignments such as Rx_Buffer.Length = 0 change these
        /// fields in place.
        /// </summary>
        static RX_BUFFER_T Rx_Buffer = new RX_BUFFER_T();
        static SCI_BUFFER_T SCI_Interface = new SCI_BUFFER_T();


        /// <summary>
        /// Logs the message without its last two characters, which hold the CR LF ending after
        /// Command or Query framing, then sends it as ASCII bytes.
        /// </summary>
        static void Start_Transmission(string tx_message)
        {
            // This method takes an input message and sends it on its way
            // If we are logging then we append the sentence to the list

            if (Sensor_USB.LogTxRx)
            {
                string s = tx_message;
                if (s.Length > 2)
                    s = s.Substring(0, s.Length - 2);
                logging.Add("tx:" + s);
            }
            Start_Transmission_bytes(System.Text.Encoding.ASCII.GetBytes(tx_message));
        }

        /// <summary>
        /// Sends only while the port is open. It purges, writes, clears the reply state, waits up
        /// to about 1 s for the transmit queue to empty, and for queries polls for a reply for up
        /// to another second.
        /// </summary>
        static void Start_Transmission_bytes(byte[] tx_message)
        {
            System.Diagnostics.Stopwatch timer = new System.Diagnostics.Stopwatch();


            if (is_port_open == true)
            {
                uint bytes_Written = 0;

                FTDIruntime.Purge();

                FTDIruntime.Write(tx_message, tx_message.Length, ref bytes_Written);
                // The reply flags and buffer are cleared after the write and before any polling,
                // so an ACK can only come from data read after this send.
                Rx_Buffer.ACK = false;
                Rx_Buffer.Length = 0;
                SCI_Interface.ACK = false;
                SCI_Interface.Busy = true;
                Array.Clear(Rx_Buffer.Data, 0, Rx_Buffer.Data.Length);

                uint So_far = (uint)(tx_message.Length);
                timer.Reset();
                timer.Start();
                // So_far starts at the message length and is refreshed from the driver's transmit
                // queue count; the loop ends when it reaches 0 or after 1 s.
                while (So_far > 0)
                {
                    FTDIruntime.GetTxBytesWaiting(ref So_far);

                    Thread.Sleep(10);
                    System.Windows.Forms.Application.DoEvents();
                    if (timer.ElapsedMilliseconds > 1000)
                        break;
                }
                timer.Stop();

                timer.Reset();
                timer.Start();
                if (SCI_Interface.Bytes_To_Rx == true)
                {
                    // Receive_USB_Data clears Busy when it finds a CR LF ending; otherwise the
                    // loop stops after 1 s.
                    while (SCI_Interface.Busy == true)
                    {
                        Receive_USB_Data();
                        Thread.Sleep(10);
                        System.Windows.Forms.Application.DoEvents();
                        if (timer.ElapsedMilliseconds > 1000)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Waits until the driver's receive count stops growing, reads that many bytes, and appends
        /// them to Rx_Buffer. When a CR LF ending is found it sets ACK and clears Busy.
        /// </summary>
        static void Receive_USB_Data()
        {
            const int ACSCII_CARRIAGE_RETURN = 13;

            uint RxBytesInDriver = 0;
            uint Read_so_far = 0;
            byte[] RxDataDeQ;
            uint Rx_DataSize = 0;

            const int Available_attempts = 25;

            StringBuilder hexInCapture = new StringBuilder();
            // Polls up to 25 times and stops once the count is non-zero and no larger than at the
            // last poll. For counts 0, 12, 30, 30 it stops on the fourth poll and reads 30 bytes.
            for (int i = 0; i < Available_attempts; i++)
            {
                FTDIruntime.GetRxBytesAvailable(ref RxBytesInDriver);

                if (RxBytesInDriver > 0 && RxBytesInDriver <= Rx_DataSize)
                    break;
                Rx_DataSize = RxBytesInDriver;
                if (BaudRate < 9600)

                    Thread.Sleep(50);
                else
                    Thread.Sleep(10);
            }

            FTDIruntime.Read(out RxDataDeQ, RxBytesInDriver, ref Read_so_far);
            if (Sensor_USB.LogTxRx)
            {
                logRecd = new byte[Read_so_far];
                System.Array.Copy(RxDataDeQ, logRecd, Read_so_far);
                hexInCapture.Append(ByteArrayToHexString(logRecd));
            }

            if (Read_so_far > 0)
            {
                // A chunk starting with '$' or a NUL byte starts a new reply, so the buffer is
                // refilled from position 0.
                if (RxDataDeQ[0] == '$' || RxDataDeQ[0] == 0)
                    Rx_Buffer.Length = 0;

                // A chunk is appended only if the total stays below the buffer size; with the
                // 60-byte buffer, 50 bytes held plus a 12-byte chunk is not appended.
                if (Rx_Buffer.Length + Read_so_far < Rx_Buffer.Data.Length)
                {
                    Array.Copy(RxDataDeQ, 0, Rx_Buffer.Data, Rx_Buffer.Length, Read_so_far);

                    Rx_Buffer.Length += (int)Read_so_far;
                }
            }

            if (Rx_Buffer.Length > 2)
            {
                // Scans backwards from the end of the filled data for a CR followed by LF. Only
                // pairs starting at index 6 or later count, because idex stops above 7.
                for (Int32 idex = Rx_Buffer.Length; idex > 7; idex--)
                {
                    if ((Rx_Buffer.Data[idex - 2] == ACSCII_CARRIAGE_RETURN) && (Rx_Buffer.Data[idex - 1] == '\n'))
                    {
                        Rx_Buffer.ACK = true;
                        SCI_Interface.ACK = true;
                        SCI_Interface.Busy = false;
                        break;
                    }
                }
            }
            if (Sensor_USB.LogTxRx)
            {
                logging.Add("Hex rx:" + hexInCapture.ToString());
            }
        }

        /// <summary>
        /// Encodes the string as ASCII and returns two hex digits per byte.
        /// </summary>
        public static string AscStringToHexString(string str)
        {
            return ByteArrayToHexString(System.Text.Encoding.ASCII.GetBytes(str));
        }

        /// <summary>
        /// Uses two uppercase hex digits per byte, so {0x0A, 0xFF} becomes "0AFF" and an empty
        /// array gives "".
        /// </summary>
        static string ByteArrayToHexString(byte[] bytes)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                builder.Append(bytes[i].ToString("X2"));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Keeps bytes 32 to 122 as their ASCII characters and turns every other byte, including
        /// 123 to 126, into '.'. For example, {0x41, 0x0D, 0x7E} becomes "A..".
        /// </summary>
        static string AscCharsOnly(byte[] bytes)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] > 31 && bytes[i] <= 122)
                    builder.Append(System.Text.Encoding.ASCII.GetString(new byte[1] { bytes[i] }));
                else
                    builder.Append(".");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Reads the cable's user EEPROM area as UTF-8 text. It returns "" when either FTDI call
        /// reports failure and "Error" on any exception.
        /// </summary>
        public static string ReadEEPROM()
        {
            lock (USB_lock)
            {
                uint size = 0;
                string result = "";

                try
                {
                    //First find out how big the EEPROM space is
                    if (FTDIruntime.EEUserAreaSize(ref size))
                    {
                        //Now read in the data from the EEPROM
                        byte[] Eeprom_data;
                        if (FTDIruntime.EEReadUserArea(out Eeprom_data, ref size))
                        {
                            // Decodes only the number of bytes the read reported in size.
                            result = new System.Text.UTF8Encoding().GetString(Eeprom_data, 0, (int)size);
                        }
                    }
                }
                catch (Exception)
                {
                    return "Error";
                }
                return result;
            }
        }

        /// <summary>
        /// Gathers the serial number, device and temperature by Query, then sends a binary request
        /// and collects hex lines at 19200 baud. The lines go to ResultsProcessor.CheckResults,
        /// which sets result, and the method returns a text report.
        /// </summary>
        public static string GetStatus(out bool result)
        {
            string identifier = Sensor_USB.Query("SN?");

            // Keeps only the part of the SN? reply before the first comma.
            int index = identifier.IndexOf(",");

            if (index > 0)
            {
                identifier = identifier.Substring(0, index);
            }

            string device = Query("PT?P");

            string s = Sensor_USB.Query("PR?");
            // Reads the temperature as the two hex digits at positions 12 and 13 of the PR? reply.
            // A reply shorter than 14 characters or holding non-hex digits there throws.
            int temp = int.Parse(s.Substring(12, 2), System.Globalization.NumberStyles.HexNumber);

            string gain_string = Query("PR?");
            char tx_gain = '8';
            // The transmitter gain is the character at position 16 of a 20-character PR? reply.
            // Any other length keeps the default '8'.
            if (gain_string.Length == 20)
                tx_gain = gain_string[16];

            StringBuilder sb_resp = new StringBuilder();

            uint bytes_written = 0;

            int scan_freq = 75;

            byte[] binary_data = new byte[] { 0x9A, 0x85, 0x47, 0xDA, 0x10, 0xB2, 0x99, 0xBF, 0xE3, 0x98, 0xAE, 0x98, 0x4E, 0xC1, 0xF5, 0xA5, 0x99, 0xCB, 0xDB, 0x8C, 0xAA, 0x85, 0x46, 0xBE, 0xF2, 0x94, 0x91, 0xB7, 0xDB, 0x8A, 0xA6, 0x85, 0x46, 0xB8, 0xED, 0x94, 0x91, 0xB7, 0xDB, 0x86, 0xA6, 0x85, 0x46, 0xB8, 0xED, 0x94, 0x91, 0xB9, 0xE2, 0x99, 0xA0, 0x84, 0x45, 0x95, 0xC7 };

            string s_cleaned = "";
            char[] chars_clean = new char[binary_data.Length];

            int scey_scale = 4;
            for (int i = chars_clean.Length - 1; i >= 0; i--)
            {
                chars_clean[i] = (char)((binary_data[i] - AdvancedTest.e[scey_scale]) & 0xFF);
                scey_scale++;
                if (scey_scale == AdvancedTest.e.Length)
                    scey_scale = 0;
            }

            s_cleaned = new string(chars_clean);

            Encoding ascii = Encoding.ASCII;
            byte[] barr = ascii.GetBytes(s_cleaned);

            // Writes the gain character into the six bytes at indices 6, 8, 10, 12, 14 and 16 of
            // the outgoing message.
            for (int idx = 6; idx < 17; idx += 2)
            {
                barr[idx] = (byte)tx_gain;
            }

            // Writes the raw bytes directly instead of through Start_Transmission_bytes, so the
            // reply state, Busy flag and logging are not touched.
            FTDIruntime.Purge();
            FTDIruntime.Write(barr, barr.Length, ref bytes_written);

            // Forces at least one 90 ms wait before the transmit queue is checked. A queue that
            // has not emptied within about 1 s is given up on, as in Start_Transmission_bytes.
            bytes_written = 1;
            Stopwatch timer = Stopwatch.StartNew();

            while (bytes_written > 0)
            {
                Thread.Sleep(90);
                FTDIruntime.GetTxBytesWaiting(ref bytes_written);
                if (timer.ElapsedMilliseconds > 1000)
                    break;
            }

            // The reply is read at 19200 baud with flow control. The purge first discards anything
            // already received.
            FTDIruntime.SetBaudRate(19200);
            FTDIruntime.SetDataCharacteristics();
			FTDIruntime.SetFlowControl();
            FTDIruntime.Purge();

            uint Rx_bytes = 0;
            byte[] buffer_in;
            uint actual_bytes_read = 0;
            // Setting i to 0 after each read restarts the idle count, so reading only stops after
            // about a second with no new data.
            for (int i = 0; i < 100; i++)
            {
                Thread.Sleep(10);
                FTDIruntime.GetRxBytesAvailable(ref Rx_bytes);
                if (Rx_bytes > 0)
                {
                    FTDIruntime.Read(out buffer_in, Rx_bytes, ref actual_bytes_read);
                    if (actual_bytes_read > 0)
                    {
                        string s_response = ascii.GetString(buffer_in).Substring(0, (int)actual_bytes_read);


                        i = 0;
                        sb_resp.Append(s_response);
                        if (Sensor_USB.ProgressBarReference.Enabled)
                            Sensor_USB.ProgressBarReference.PerformStep();
                    }
                }
            }

            // Restores the configured baud rate. The data characteristics and flow control set
            // above are left in place.
            FTDIruntime.SetBaudRate(Sensor_USB.BaudRate);


            string[] NA_Response_Data = sb_resp.ToString().Split('\n');

            int No_Of_Repetitions = NA_Response_Data.Length;

            // Split leaves an empty last entry when the data ends with '\n', and that entry is not
            // counted.
            if (NA_Response_Data[No_Of_Repetitions - 1] == "")
                No_Of_Repetitions--;

            StringBuilder SbOut = new StringBuilder();

            StringBuilder sbResults = new StringBuilder();
            int[] MyfOut;
            MyfOut = WriteData(NA_Response_Data, No_Of_Repetitions, sbResults);

            ResultsProcessor RP = new ResultsProcessor();
            // The 30000 passed here is the same start frequency printed in the report, and
            // scan_freq gives the 75.00 line.
            result = RP.CheckResults(MyfOut, false, 30000, scan_freq, temp);


            SbOut.Append("Test result:");
            if (result == true)
                SbOut.Append("Pass");
            else
                SbOut.Append("Fail");

            SbOut.Append("\r\n");
            SbOut.AppendLine(RP.FailedResultSummary);

            SbOut.Append("\r\n");
            SbOut.AppendLine("Results file");
            SbOut.AppendLine("Date : " + DateTime.Today.ToString("dd/MM/yyyy"));
            SbOut.AppendLine("Serial Number : " + identifier);
            SbOut.AppendLine("Platform and Variant : " + device);
            SbOut.AppendLine("Transmitter Gain : " + tx_gain.ToString());
            SbOut.AppendLine("Material Temperature : " + temp);
            SbOut.AppendLine("Start Frequency : 30000");
            SbOut.AppendLine(scan_freq + ".00");
            SbOut.Append(sbResults);

            return SbOut.ToString();
            
        }

        /// <summary>
        /// Turns each line of at least 12 characters into two signed values from its first two
        /// 6-digit hex fields. Each pair is appended to sbOut as two lines and to the returned
        /// array, and a line that fails to parse is skipped.
        /// </summary>
        static int[] WriteData(string[] NA_Response_Data, int No_Of_Repetitions, StringBuilder sbOut)
        {
            // This function takes the processed response from the sensor and writes the data to the results text.

            // Declare networking analyser data variables and data read out per frequency

            // S11 - h1 - forward reflected

            int idex;
            string str1 = "";
            string str2 = "";
            string realpart_strint = "";
            string imagpart_strint = "";

            List<int> h = new List<int>();
            // Iterate through each of the lines.
            for (idex = 0; idex < No_Of_Repetitions; idex++)
            {
                bool process_line = NA_Response_Data[idex].Length >= 12;
                if (process_line == true)
                {
                    try
                    {
                        str1 = NA_Response_Data[idex].Substring(0, 6); // Forward reflected channel
                        str2 = NA_Response_Data[idex].Substring(6, 6); // First response channel

                        // A first digit of '8' or above marks a negative 24-bit value. Padding
                        // with F to eight digits makes int.Parse return the 32-bit negative, so
                        // FFFFFE becomes FFFFFFFE, which is -2.
                        if (str1[0] >= '8')
                            str1 = str1.PadLeft(8, 'F');

                        if (str2[0] >= '8')
                            str2 = str2.PadLeft(8, 'F');

                        // D6 pads the value to six digits, so 255 prints as 000255 and -2 as
                        // -000002.
                        realpart_strint = int.Parse(str1, System.Globalization.NumberStyles.HexNumber).ToString("D6");
                        imagpart_strint = int.Parse(str2, System.Globalization.NumberStyles.HexNumber).ToString("D6");

                    }
                    catch (Exception)
                    {
                        process_line = false;
                    }
                }
                if (process_line == true)
                {
                    sbOut.AppendLine(realpart_strint);

                    sbOut.AppendLine(imagpart_strint);
                    // Parses the padded strings again, so the array holds the same signed values
                    // as the text lines.
                    h.Add(int.Parse(str1, System.Globalization.NumberStyles.HexNumber));
                    h.Add(int.Parse(str2, System.Globalization.NumberStyles.HexNumber));
                }
            }
            return h.ToArray();
        }


        /// <summary>
        /// Reads the FTDI DLL and extract the list of attached cables.
        /// </summary>
        /// <returns>An array of strings, each string is the connection string for the appropriate cable.</returns>
        public static string[] GetListOfDevices(bool called_from_PopulateListOfUSBcables = false)
        {
            string[] usbIDs;

            usbIDs = FTDIruntime.GetListOfDevices();

            // Passing true skips handing the list to Analogue.Main.PopulateListOfUSBcables, and an
            // empty list is never handed on.
            if (usbIDs.Length != 0 && !called_from_PopulateListOfUSBcables)
            {
                Analogue.Main.PopulateListOfUSBcables(usbIDs);
            }

            return usbIDs;
        }

        /// <summary>
        /// Returns true if either ftd2xx.dll or drivers\ftdibus.sys exists in the Windows system
        /// folder.
        /// </summary>
        public static bool IsDriverInstalled()
        {
            //system32\Ftd2xx.dll
            //system32\drivers\FTDIBUS.SYS

            //Environment.SpecialFolder.System will find \windows\system32

            //Get system folder
            string s = Environment.GetFolderPath(Environment.SpecialFolder.System);
            // Ends the folder path with a backslash so the relative file names can be appended to
            // it.
            if (!s.EndsWith("\\"))
                s += "\\";

            string[] filesToCheck = { "ftd2xx.dll", @"drivers\ftdibus.sys" };

            //See how many files we have
            int Installed = 0;
            foreach (string t in filesToCheck)
                if (File.Exists(s + t)) Installed++;

            //If at least one file, then yes we have the driver installed
            if (Installed >= 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Throws when the DevicePath registry value is missing. Otherwise it returns true if any
        /// file in that folder with one of two exact byte lengths has FTDIBUS.INF or FTDIPORT.INF
        /// in its first line.
        /// </summary>
        public static bool IsDriverDeployed()
        {
            string devicePath = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion", "DevicePath", null);
            if (devicePath == null) throw new Exception("Driver inf path not found in registry");
            Console.WriteLine(devicePath);

            bool foundA = false;
            bool foundB = false;

            DirectoryInfo info = new DirectoryInfo(devicePath);
            FileInfo[] files = info.GetFiles();

            foreach (FileInfo di in files)
            {
                if (di.Length == 5477 || di.Length == 5382)
                {
                    using (StreamReader f = new StreamReader(di.FullName))
                    {
                        Console.Write(di.Name + " = ");
                        string firstLine = f.ReadLine();
                        // Drops the first two characters of the line before searching it.
                        if (firstLine.Length > 2)
                            firstLine = firstLine.Substring(2);
                        Console.WriteLine(firstLine);

                        if (firstLine.Contains("FTDIBUS.INF")) foundA = true;
                        if (firstLine.Contains("FTDIPORT.INF")) foundB = true;
                        f.Close();
                    }
                }
            }

            if (foundA || foundB) return true;
            else
                return false;
        }

    }
}
