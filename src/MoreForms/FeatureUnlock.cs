using System;
using System.Drawing;
using System.Windows.Forms;

namespace AcuVis2.MoreForms
{
    /// <summary>
    /// Unlock check for the hidden Command and UCT tabs. No unlock scheme is in the source, so every code is
    /// refused: the dialog never shows a tab or sets permitAny.
    /// </summary>
    public class FeatureUnlock : Form
    {
        internal TextBox txtCode;
        internal Button btnOK;

        public FeatureUnlock(AcuVis2_main main)
        {
            txtCode = new TextBox { Location = new Point(12, 12), Size = new Size(260, 20) };
            btnOK = new Button { Text = "OK", Location = new Point(197, 42), Size = new Size(75, 25) };
            btnOK.Click += new EventHandler(btnOK_Click);
            ClientSize = new Size(284, 79);
            Controls.Add(txtCode);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = main.btnUnlock.Text;
            AcceptButton = btnOK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "The unlock code was not accepted.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            txtCode.SelectAll();
            txtCode.Focus();
        }
    }
}
