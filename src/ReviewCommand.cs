/*
 * Builds a read-only window that shows one host command's fields, each as a caption with a text
 * box beneath it. The constructor calls AddField once per field. Each call places its controls at
 * nextTop and then moves nextTop down, so the order of the calls is the order on screen. After the
 * last field, nextTop is the height used, and that height sizes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AcuVis2.Commands;

namespace AcuVis2
{
    /// <summary>
    /// Shows one command's fields, read-only.
    /// </summary>
    public class ReviewCommand : Form
    {
        int nextTop = 12;

        public ReviewCommand(FThostCommand command)
        {
            AddField("Command", command.comparableName(), false);
            AddField("Number", command.Num.ToString(), false);
            AddField("Description", command.CmdDescription, false);
            AddField("Command Syntax", command.CommandSyntax, false);
            AddField("Command Syntax Description", command.CommandSyntaxDescription, true);
            AddField("Answer Format", command.AnswerFormat, false);
            AddField("Answer Format Description", command.AnswerFormatDescription, true);
            AddField("Platforms", command.Platforms, false);
            AddField("Comment", command.Comment, true);
            AddField("Description to show", command.DescriptionToShow, true);
            // With six single-line and four multiline fields, nextTop ends at 12 + 6×44 + 4×84 =
            // 612, which becomes the client height.
            ClientSize = new Size(484, nextTop);
            AutoScroll = true;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Review Command " + command.comparableName();
        }

        /// <summary>
        /// A caption and below it a read-only box holding the value.
        /// </summary>
        void AddField(string caption, string value, bool multiline)
        {
            int height = multiline ? 60 : 20;
            Label label = new Label { Text = caption, AutoSize = true, Location = new Point(12, nextTop) };
            TextBox box = new TextBox { Text = frmSensorCommand.ExpandEolChars(value), ReadOnly = true, Multiline = multiline, Location = new Point(12, nextTop + 16), Size = new Size(460, height) };
            if (multiline)
            {
                box.ScrollBars = ScrollBars.Vertical;
            }
            Controls.Add(label);
            Controls.Add(box);
            // The box sits 16 px below its caption, and 24 covers that plus an 8 px gap, so a
            // single-line field takes 44 px and a multiline one 84.
            nextTop += height + 24;
        }
    }
}
