using System;
using System.Drawing;
using System.Windows.Forms;

namespace AcuVis2
{
    /// <summary>
    /// The About box. The caller fills the text and the OK caption and disables itself while the box shows.
    /// </summary>
    public class About : Form
    {
        internal TextBox txtAboutText;
        internal Button btnOK;

        public About()
        {
            txtAboutText = new TextBox { Multiline = true, ReadOnly = true, Location = new Point(12, 12), Size = new Size(360, 120), TabStop = false };
            btnOK = new Button { Location = new Point(297, 142), Size = new Size(75, 25) };
            btnOK.Click += new EventHandler(btnOK_Click);
            ClientSize = new Size(384, 179);
            Controls.Add(txtAboutText);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About";
            AcceptButton = btnOK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        // However the box closes (OK, the title bar's X, Alt+F4), the caller gets its window back.
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (Owner != null)
                Owner.Enabled = true;
            base.OnFormClosed(e);
        }
    }
}
