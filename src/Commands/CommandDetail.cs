using System;

namespace AcuVis2.Commands
{
    public static class CommandDetail
    {
        /// <summary>
        /// The kind of a row in the command history; the names are shown there.
        /// </summary>
        public enum QCM { Query, Response, Command }

        /// <summary>
        /// The detail known for a history row's text, "" when none, so the caller's description shows.
        /// No details beyond the command list's descriptions are held.
        /// </summary>
        public static string GetCommandDetail(QCM qcm, string text)
        {
            return "";
        }

        /// <summary>
        /// The body of a typed or framed command: as much of the "$//," prefix as is there, and
        /// everything from the first "*", are dropped, and so are line ends. "$//,HTL25,09*//"
        /// gives "HTL25,09", "$//,S" gives "S", "$//" gives "". "?" and "_" are kept.
        /// </summary>
        public static string Simplify(string command)
        {
            string s = command.Replace("\r", "").Replace("\n", "");
            string frame = "$//,";
            int i = 0;
            while (i < s.Length && i < frame.Length && s[i] == frame[i])
            {
                i++;
            }
            s = s.Substring(i);
            int star = s.IndexOf("*");
            if (star > -1)
            {
                s = s.Substring(0, star);
            }
            return s;
        }
    }
}
