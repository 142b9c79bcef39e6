// Stand-in for FTDI's managed driver (FTD2XX_NET.dll) with a simulated wind sensor behind each cable
// (Sensor.cs). No USB cable or sensor exists here: the program reaches this class by reflection from
// FTDIruntime, and the cables it lists come from a profile file (format below).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS { FT_OK, FT_INVALID_HANDLE, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED }

        public class FT_DEVICE_INFO_NODE
        {
            public string SerialNumber;
        }

        // Profile: the file named by the environment variable FTD2XX_PROFILE; with none set, the default
        // below (one FT057 cable with a healthy P24 digital sensor). A file that is named but missing
        // lists no cables (device count 0). Plain text, one item a line, '#' starts a comment line:
        //   cable <serial> <user-area text>   a cable: serial number as listed, and the text of its
        //                                     EEPROM user area (the cable kind, e.g. FT057, FT055)
        // and, under a cable, the starting state of the sensor behind it:
        //   <query> <value>     starting reply of that query, e.g. "SV? 4.20", "PT?P P22,LTD", "BR? 3"
        //                       (the sensor then talks at 4800 baud); any query, also one the table lacks
        //   <COMMAND>           a set command the sensor runs at power-up, e.g. "HT25", "UCW05.00,05.20"
        //   wind <m/s>,<deg>    mean wind speed and direction (default 5,180; readings vary about it);
        //                       a "WV? <reply>" line fixes the reply instead
        //   temp <C>            air temperature (default 20)
        //   selftest <6 x mag>  peak magnitude of each self-test path AB,CB,CA,BA,BC,AC (default all 1)
        //   silent              the sensor never answers
        //   stall               the cable stops sending at the self-test request: from then on what is
        //                       written stays in its transmit queue
        //   combined            WV? replies carry the AT? reply after the third field
        // The file is read again at every driver call when its text (or the variable) has changed, so a
        // test pulls a cable by rewriting or deleting the file. A sensor keeps its state for as long as
        // its cable serial stays in the same profile file (also across being pulled and plugged again);
        // another file gives fresh sensors.
        const string Default = "cable FTS00001 FT057";

        string path, text;
        readonly List<Sensor> cables = new List<Sensor>();
        readonly Dictionary<string, Sensor> known = new Dictionary<string, Sensor>();
        Sensor open;
        uint baud = 9600;
        readonly List<byte> rx = new List<byte>();

        void Refresh()
        {
            string p = Environment.GetEnvironmentVariable("FTD2XX_PROFILE");
            string t = string.IsNullOrEmpty(p) ? Default : File.Exists(p) ? File.ReadAllText(p) : "";
            if (p == path && t == text)
                return;
            path = p;
            text = t;
            cables.Clear();
            Sensor s = null;
            bool fresh = false;
            var started = new List<Sensor>();
            foreach (string raw in t.Split('\n'))
            {
                string line = raw.Trim();
                if (line == "" || line.StartsWith("#"))
                    continue;
                string[] kv = line.Split(new[] { ' ' }, 2);
                if (kv[0] == "cable")
                {
                    string[] c = kv[1].Trim().Split(new[] { ' ' }, 2);
                    fresh = !known.TryGetValue(p + "|" + c[0], out s);
                    if (fresh)
                    {
                        s = known[p + "|" + c[0]] = new Sensor(c[0], c.Length > 1 ? c[1] : "");
                        started.Add(s);
                    }
                    cables.Add(s);
                }
                else if (fresh)
                    s.Setup(line);
            }
            // Power-up: the sensor starts talking at the rate its BR? setting names.
            foreach (Sensor n in started)
                n.Setup("RSU");
        }

        // The open cable's sensor, or null when none is open or its cable has been pulled. A self-test
        // sweep that has become due arrives in the receive queue first, readable only at 19200 baud.
        Sensor Dev()
        {
            Refresh();
            if (open == null || !cables.Contains(open))
                return null;
            byte[] late = open.Due(baud);
            if (late != null)
                rx.AddRange(late);
            return open;
        }

        FT_STATUS Ok()
        {
            return Dev() == null ? FT_STATUS.FT_DEVICE_NOT_OPENED : FT_STATUS.FT_OK;
        }

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            Refresh();
            devcount = (uint)cables.Count;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            Refresh();
            for (int i = 0; i < devicelist.Length && i < cables.Count; i++)
                devicelist[i] = new FT_DEVICE_INFO_NODE { SerialNumber = cables[i].Serial };
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenBySerialNumber(string serialnumber)
        {
            Refresh();
            Sensor s = cables.Find(c => c.Serial == serialnumber);
            if (s == null)
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            open = s;
            baud = 9600;
            rx.Clear();
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            open = null;
            rx.Clear();
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetBaudRate(uint BaudRate)
        {
            FT_STATUS st = Ok();
            if (st == FT_STATUS.FT_OK)
                baud = BaudRate;
            return st;
        }

        public FT_STATUS SetDataCharacteristics(byte DataBits, byte StopBits, byte Parity) { return Ok(); }

        public FT_STATUS SetFlowControl(ushort FlowControl, byte Xon, byte Xoff) { return Ok(); }

        public FT_STATUS InTransferSize(uint InTransferSize) { return Ok(); }

        public FT_STATUS SetLatency(byte Latency) { return Ok(); }

        public FT_STATUS SetTimeouts(uint ReadTimeout, uint WriteTimeout) { return Ok(); }

        // Bit 0 of the mask clears the receive queue (FT_PURGE_RX); there is no transmit queue to clear.
        public FT_STATUS Purge(uint purgemask)
        {
            FT_STATUS st = Ok();
            if (st == FT_STATUS.FT_OK && (purgemask & 1) != 0)
                rx.Clear();
            return st;
        }

        public FT_STATUS GetRxBytesAvailable(ref uint RxQueue)
        {
            FT_STATUS st = Ok();
            RxQueue = (uint)rx.Count;
            return st;
        }

        // Writes go to the sensor at once, so nothing waits to be sent unless the cable has stalled.
        public FT_STATUS GetTxBytesWaiting(ref uint TxQueue)
        {
            Sensor s = Dev();
            TxQueue = s == null ? 0 : s.Waiting;
            return s == null ? FT_STATUS.FT_DEVICE_NOT_OPENED : FT_STATUS.FT_OK;
        }

        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            FT_STATUS st = Ok();
            int n = (int)Math.Min(Math.Min(numBytesToRead, (uint)dataBuffer.Length), (uint)rx.Count);
            rx.CopyTo(0, dataBuffer, 0, n);
            rx.RemoveRange(0, n);
            numBytesRead = (uint)n;
            return st;
        }

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = 0;
            Sensor s = Dev();
            if (s == null)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            byte[] data = new byte[numBytesToWrite];
            Array.Copy(dataBuffer, data, numBytesToWrite);
            byte[] reply = s.Hear(data, baud);
            if (reply != null)
                rx.AddRange(reply);
            numBytesWritten = (uint)numBytesToWrite;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS EEUserAreaSize(ref uint UASize)
        {
            Sensor s = Dev();
            UASize = s == null ? 0 : (uint)Encoding.UTF8.GetByteCount(s.UserArea);
            return s == null ? FT_STATUS.FT_DEVICE_NOT_OPENED : FT_STATUS.FT_OK;
        }

        public FT_STATUS EEReadUserArea(byte[] UserAreaDataBuffer, ref uint numBytesRead)
        {
            numBytesRead = 0;
            Sensor s = Dev();
            if (s == null)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            byte[] ua = Encoding.UTF8.GetBytes(s.UserArea);
            numBytesRead = (uint)Math.Min(ua.Length, UserAreaDataBuffer.Length);
            Array.Copy(ua, UserAreaDataBuffer, numBytesRead);
            return FT_STATUS.FT_OK;
        }
    }
}
