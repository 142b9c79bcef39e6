// Stand-in for FTDI's managed driver FTD2XX_NET.dll (FTDI.cs) and the wind sensor behind it: this is the sensor
// behind each simulated cable. It hears $//,BODY*// frames at its own baud rate, keeps its settings as state, answers
// queries from that state as $//,TAG=VALUE*//, changes it on each set command, and answers any other write (the
// self-test request) with a resonance sweep at 19200 baud.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace FTD2XX_NET
{
    class Sensor
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly uint[] Rates = { 38400, 19200, 9600, 4800, 2400, 1200 };

        public readonly string Serial, UserArea;
        // Replies of the plain queries, and the settings HT (heater setpoint), ATU (temperature unit), UC (table E/D).
        readonly Dictionary<string, string> state = new Dictionary<string, string>();
        // Calibration table in memory, one "aa.aa,bb.bb" per row as UCW gave it; flash is the checksum UCS saved.
        readonly List<string> rows = new List<string>();
        string flash;
        uint rate = 9600;
        double speed = 5, direction = 180, air = 20;
        double[] paths = { 1, 1, 1, 1, 1, 1 };
        bool silent, combined, stall;
        // Bytes a stalled cable holds in its transmit queue.
        public uint Waiting;
        byte[] sweep;
        DateTime sweepAt;
        readonly DateTime born = DateTime.Now;
        readonly Random rnd = new Random();

        // Starts as a healthy P24 digital sensor; the profile changes what differs.
        public Sensor(string serial, string userArea)
        {
            Serial = serial;
            UserArea = userArea;
            string[] d = { "CU?", "D,00001", "SV?", "7.60", "PT?", "FT742", "PT?P", "P24,SM", "CC?O", "0E", "CC?T", "D",
                "ID?", "01AA", "SN?", "0812345", "HT", "99", "HT?L", "4.0,09", "BR?", "2", "DL?", "4", "DF?", "P",
                "CL?", "N8022", "CF?", "D,000.0", "ATU", "C", "FL?", "D", "FL?L", "0005,0005", "FL?S", "D,010", "OS?", "D",
                "UC", "D", "UC?T", new string(' ', 32), "UC?W", "0", "PR?", "00,00,00,00,14,08,00" };
            for (int i = 0; i < d.Length; i += 2)
                state[d[i]] = d[i + 1];
            flash = Sum();
        }

        // One profile line (format in FTDI.cs).
        public void Setup(string line)
        {
            string[] kv = line.Split(new[] { ' ' }, 2);
            string v = kv.Length > 1 ? kv[1].Trim() : "";
            switch (kv[0])
            {
                case "wind": speed = Num(v.Split(',')[0]); direction = Num(v.Split(',')[1]); break;
                case "temp": air = Num(v); break;
                case "selftest": paths = Array.ConvertAll(v.Split(','), Num); break;
                case "silent": silent = true; break;
                case "stall": stall = true; break;
                case "combined": combined = true; break;
                default:
                    if (kv[0].Contains("?"))
                        state[kv[0]] = v;
                    else
                        Command(line);
                    break;
            }
        }

        // Bytes written by the host at hostRate; the reply, or null. The sensor hears nothing unless it talks at that
        // rate. A frame whose body has '?' is a query, answered at once; any other frame is a command, not answered.
        // Any write that is not a $//, frame is the self-test request: its bytes are not looked at. A stalling cable
        // delivers nothing from that request on.
        public byte[] Hear(byte[] data, uint hostRate)
        {
            if (Waiting > 0 || stall && !Encoding.ASCII.GetString(data).StartsWith("$//,"))
            {
                Waiting += (uint)data.Length;
                return null;
            }
            if (silent || hostRate != rate)
                return null;
            string t = Encoding.ASCII.GetString(data).TrimEnd('\r', '\n');
            if (!t.StartsWith("$//,"))
            {
                sweep = Sweep();
                sweepAt = DateTime.Now.AddMilliseconds(500);
                return null;
            }
            int end = t.IndexOf('*', 4);
            string body = end < 0 ? t.Substring(4) : t.Substring(4, end - 4);
            int q = body.IndexOf('?');
            if (q < 0)
            {
                Command(body);
                return null;
            }
            string v = Answer(body);
            if (v == null)
                return null;
            if (!v.StartsWith("$"))
                v = "$//," + body.Substring(0, q) + "=" + v + "*//";
            return Encoding.ASCII.GetBytes(v + "\r\n");
        }

        // The self-test sweep once its measuring time (500 ms) is over. It is sent at 19200 baud, so a host listening
        // at any other rate loses it.
        public byte[] Due(uint hostRate)
        {
            if (sweep == null || DateTime.Now < sweepAt)
                return null;
            byte[] s = sweep;
            sweep = null;
            return hostRate == 19200 ? s : null;
        }

        string Answer(string q)
        {
            string v;
            int r;
            switch (q)
            {
                case "WV?": return state.TryGetValue(q, out v) ? v : Wind();
                case "AT?": return Acoustic();
                case "HT?": return state["HT"] + "," + Duty().ToString("00") + "," + Temperature().ToString("0.0", Inv);
                case "PR?":
                    v = state["PR?"];
                    int m = Math.Max(0, Math.Min(255, (int)Math.Round(Temperature())));
                    return v.Length < 14 ? v : v.Substring(0, 12) + m.ToString("X2") + v.Substring(14);
                case "UC?": return rows.Count.ToString("00") + "," + state["UC"] + "," + Sum() + "," + flash;
            }
            if (q.StartsWith("UC?R") && int.TryParse(q.Substring(4), out r))
                return r >= 1 && r <= rows.Count ? r.ToString("00") + "," + rows[r - 1] : null;
            return state.TryGetValue(q, out v) ? v : null;
        }

        void Command(string c)
        {
            string a;
            string[] f;
            int n, m;
            if (c == "CUD")
                state["CU?"] = "D" + state["CU?"].Substring(1);
            else if (Arg(c, "CUE", out a) && a.Length == 5)
                state["CU?"] = "E," + a;
            else if (c == "CLE" || c == "CLD")
            {
                // Bit 0 of the configuration byte is the current loops' switch.
                int o = Convert.ToInt32(state["CC?O"], 16);
                state["CC?O"] = (c == "CLE" ? o | 1 : o & ~1).ToString("X2");
            }
            else if (Arg(c, "CL", out a) && a.Length == 5)
                state["CL?"] = a;
            else if (Arg(c, "CCWO", out a) && a.Length == 2)
                state["CC?O"] = a;
            else if (Arg(c, "HTL", out a) && a.Length == 5 && int.TryParse(a.Substring(0, 2), out n))
                state["HT?L"] = (n / 10.0).ToString("0.0", Inv) + a.Substring(2);
            else if (Arg(c, "HT", out a) && int.TryParse(a, out n))
                state["HT"] = n.ToString("00");
            else if (Arg(c, "BR", out a) && int.TryParse(a, out n) && n >= 0 && n < 6)
                state["BR?"] = a;
            else if (c == "RSU" && int.TryParse(state["BR?"], out n) && n >= 0 && n < 6)
                rate = Rates[n];
            else if (Arg(c, "ID", out a) && a.Length == 4)
                state["ID?"] = a;
            else if (Arg(c, "DF", out a))
                state["DF?"] = a;
            else if (Arg(c, "CF", out a) && a.Length == 5)
                state["CF?"] = state["CF?"].Substring(0, state["CF?"].Length - 5) + a;
            else if (Arg(c, "ATU", out a))
                state["ATU"] = a;
            else if (c == "FLE" || c == "FLD" || c == "OSE" || c == "OSD")
                state[c.Substring(0, 2) + "?"] = c.Substring(2);
            else if (Arg(c, "FLL", out a) && (f = a.Split(',')).Length == 2 && int.TryParse(f[0], out n) && int.TryParse(f[1], out m))
                state["FL?L"] = n.ToString("0000") + "," + m.ToString("0000");
            else if (Arg(c, "FLSE", out a) && a.Length == 3)
                state["FL?S"] = "E," + a;
            else if (c == "FLSD")
                state["FL?S"] = "D" + state["FL?S"].Substring(1);
            else if (c == "UCCLEAR")
                rows.Clear();
            else if (Arg(c, "UCW", out a))
                state["UC?W"] = AddRow(a);
            else if (c == "UCS")
                flash = Sum();
            else if (c == "UCE" || c == "UCD")
                state["UC"] = c.Substring(2);
            else if (Arg(c, "UCT", out a))
                state["UC?T"] = a.PadRight(32).Substring(0, 32);
        }

        static bool Arg(string c, string prefix, out string a)
        {
            a = c.StartsWith(prefix) ? c.Substring(prefix.Length) : null;
            return a != null;
        }

        static double Num(string s)
        {
            return double.Parse(s.Trim(), NumberStyles.Float, Inv);
        }

        // UCW result: 0 accepted, 1 a value lower than the previous row's, 2 a step under 0.1 m/s, 4 not two numbers,
        // 5 table full (64 rows).
        string AddRow(string a)
        {
            string[] f = a.Split(',');
            double x, y;
            if (f.Length != 2 || !double.TryParse(f[0], NumberStyles.Float, Inv, out x) || !double.TryParse(f[1], NumberStyles.Float, Inv, out y))
                return "4";
            if (rows.Count == 64)
                return "5";
            if (rows.Count > 0)
            {
                string[] p = rows[rows.Count - 1].Split(',');
                double d = Math.Round(Math.Min(x - Num(p[0]), y - Num(p[1])), 2);
                if (d < 0)
                    return "1";
                if (d < 0.1)
                    return "2";
            }
            rows.Add(x.ToString("00.00", Inv) + "," + y.ToString("00.00", Inv));
            return "0";
        }

        // Checksum of the table and its text as they are in memory.
        string Sum()
        {
            int s = 0;
            foreach (char c in string.Join(";", rows) + state["UC?T"])
                s = (s * 31 + c) & 0xFFFF;
            return s.ToString("X4");
        }

        int Setpoint()
        {
            int s;
            return int.TryParse(state["HT"], out s) ? s : 99;
        }

        // The heater (setpoint 99 = off) holds the sensor body at its setpoint when the air is colder.
        double Temperature()
        {
            int s = Setpoint();
            return s != 99 && s > air ? s : air;
        }

        int Duty()
        {
            int s = Setpoint();
            return s != 99 && s > air ? (int)Math.Min(99, (s - air) * 5) : 0;
        }

        double Seconds()
        {
            return (DateTime.Now - born).TotalSeconds;
        }

        // Speed and direction wander slowly about the profile's wind, the direction turned by the datum offset (CF?).
        // A sensor whose PT? is FT752 answers with an NMEA MWV sentence instead.
        string Wind()
        {
            string cf = state["CF?"];
            double datum;
            if (cf.Length < 5 || !double.TryParse(cf.Substring(cf.Length - 5), NumberStyles.Float, Inv, out datum))
                datum = 0;
            double sp = Math.Max(0, speed * (1 + 0.1 * Math.Sin(Seconds() / 2)) + rnd.NextDouble() * 0.2 - 0.1);
            double dir = ((direction + 8 * Math.Sin(Seconds() / 3) + datum) % 360 + 360) % 360;
            if (state["PT?"].StartsWith("FT752"))
            {
                string s = "WIMWV," + dir.ToString("000.0", Inv) + ",R," + sp.ToString("000.00", Inv) + ",M,A";
                int x = 0;
                foreach (char c in s)
                    x ^= c;
                return "$" + s + "*" + x.ToString("X2");
            }
            return sp.ToString("00.00", Inv) + "," + dir.ToString("000.0", Inv) + ",00" + (combined ? "," + Acoustic() : "");
        }

        // Air temperature from the speed of sound, in the unit ATU set: "+21.50,C,A".
        string Acoustic()
        {
            double c = air + 0.2 * Math.Sin(Seconds() / 4);
            string u = state["ATU"];
            double v = u == "F" ? c * 9 / 5 + 32 : u == "K" ? c + 273.15 : c;
            return v.ToString(Math.Abs(v) < 99.99 ? "+00.00;-00.00" : "+000.0;-000.0", Inv) + "," + u + ",A";
        }

        // Self-test sweep: per frequency point from 30000 Hz in 75 Hz steps to 1.5 kHz past the resonance, one line
        // RRRRRRIIIIII (two 24-bit hex values) per path in order AB, CB, CA, BA, BC, AC. Each path is a resonance of
        // half-width 300 Hz at the frequency the speed of sound gives at the body temperature, scaled by the path's
        // peak magnitude from the profile (5,700,000 = 1.0).
        byte[] Sweep()
        {
            double peak = 331.45 * Math.Sqrt((Temperature() + 273.15) / 273.15) / 0.0097;
            var sb = new StringBuilder();
            for (double f = 30000; f <= peak + 1500; f += 75)
            {
                double x = (f - peak) / 300;
                foreach (double p in paths)
                {
                    double mag = p / (1 + x * x) * 5700000;
                    sb.Append(((int)(mag * Math.Cos(Math.Atan(x))) & 0xFFFFFF).ToString("X6"));
                    sb.Append(((int)(mag * Math.Sin(Math.Atan(x))) & 0xFFFFFF).ToString("X6")).Append("\r\n");
                }
            }
            return Encoding.ASCII.GetBytes(sb.ToString());
        }
    }
}
