using System;

namespace AcuVis2.Commands
{
    /// <summary>
    /// One host command of the sensor, as XmlSerializer writes it in the command list. The
    /// public members are the elements.
    /// </summary>
    [Serializable()]
    public class FThostCommand
    {
        /// <summary>
        /// The command's position in the full list; the list views keep it in their first column.
        /// </summary>
        public int Num;
        public string MainCmd;
        /// <summary>
        /// "-" when the command has no sub command.
        /// </summary>
        public string SubCmd;
        /// <summary>
        /// "R" for a query.
        /// </summary>
        public string Rw;
        public string CmdDescription;
        /// <summary>
        /// The whole frame, e.g. "$//,HTL25,09*//". A query without parameters can be sent as it
        /// stands.
        /// </summary>
        public string CommandSyntax;
        public string CommandSyntaxDescription;
        public string AnswerFormat;
        public string AnswerFormatDescription;
        public string Platforms;
        /// <summary>
        /// "key:value" lines: prm, len, regex, min, max, allow.
        /// </summary>
        public string Comment;
        public string DescriptionToShow;
        /// <summary>
        /// One entry per platform, in the order of the list's PlatformList.
        /// </summary>
        public bool[] Flag;
        public bool visible = true;

        /// <summary>
        /// MainCmd, then "?" for a query, then SubCmd unless it is "-". Example: MainCmd "HT",
        /// Rw "R", SubCmd "L" gives "HT?L".
        /// </summary>
        public string comparableName()
        {
            string name = MainCmd;
            if (Rw == "R")
            {
                name = name + "?";
            }
            if (SubCmd != "-")
            {
                name = name + SubCmd;
            }
            return name;
        }
    }
}
