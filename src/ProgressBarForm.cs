/*
 * Shows a progress form centred over the main form and, when visible, disables that form so it
 * behaves like a modal dialog. Closing is refused until the bar reaches its maximum or 30 seconds
 * pass; the owner is then re-enabled. It also offers a save dialog that writes held text to the
 * chosen file. Its open dialog reads a file, decrypts it and passes the result back through the
 * save dialog under a .csv name.
 */
using AcuVis2;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AcuVis2
{
    public partial class Progress : Form
    {
        // note: not sure whether given a method call that takes more than 30 seconds to return, that this will always exit..
        System.Diagnostics.Stopwatch s;
        public Point locate;
        string _fileContents;

        public Progress(AcuVis2_main caller, bool makevisible)
        {
            InitializeComponent();
            // Centres on the caller, e.g. caller Left 100, Width 800 and form Width 400 give X =
            // 100 + (800 - 400) / 2 = 300.
            locate = new Point(
                caller.Left + (caller.Width - Width) / 2,
                caller.Top + (caller.Height - Height) / 2);
            lblActivityDescription.Text = "";
            Visible = makevisible;
            Location = locate;
            // ensure form loads before any computation whatsoever is undertaken
            Application.DoEvents();
            // simulate modal display (allows 'always on top' to also work)
            if (makevisible)
            {
                // Owning plus disabling the caller stands in for ShowDialog, so the form can still
                // be shown modelessly.
                caller.AddOwnedForm(this);
                caller.Enabled = false;
            }
            // timer to prevent form being stuck open for 30 seconds
            s = new System.Diagnostics.Stopwatch();
            s.Start();
        }

        private void Progress_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both conditions must hold to block closing, so either reaching the maximum or 30
            // elapsed seconds lets the form close.
            if ((s.Elapsed < TimeSpan.FromSeconds(30) && progressProgressBar.Value < progressProgressBar.Maximum) == true) { e.Cancel = true; }
            else { Owner.Enabled = true; }
        }

        #region For lockstep only - special exports that require progress bar functionality but won't immediately release other threads when closed
        public void ShowDialogAndSaveFile(string filename,
            string fileContents, string title = "", string defaultExt = "fff")
        {
            // Kept in a field because the text is written later by saveFileDialog1_FileOk, not
            // here.
            this._fileContents = fileContents;
            saveFileDialog1.Title = title;
            saveFileDialog1.FileName = filename;
            saveFileDialog1.DefaultExt = defaultExt;

            saveFileDialog1.ShowDialog();

        }

        private void saveFileDialog1_FileOk(object sender,
        System.ComponentModel.CancelEventArgs e)
        {
            if (!e.Cancel)
            {
                try
                {
                    // Write failures are caught and reported with a message box rather than
                    // thrown.
                    File.WriteAllText(saveFileDialog1.FileName, _fileContents);
                    MessageBox.Show(MainFormStrings.lgx_Diagnostic_file_has_been_saved);
                }
                catch (Exception)
                {
                    MessageBox.Show(MainFormStrings.lgx_An_error_occurred_while_trying);
                }
            }
        }
        #endregion




        public void ShowOpenFileDialogue() //for lockstep
        {
            openFileDialog1.Title = "Select file";
            openFileDialog1.DefaultExt = ".fff";
            openFileDialog1.FileName = "";
            openFileDialog1.ShowDialog();
        }

        private void openFileDialog1_FileOk(object sender,
        System.ComponentModel.CancelEventArgs e)
        {
            if (!e.Cancel)
            {
                string filepath = openFileDialog1.FileName;
                string fileContents = System.IO.File.ReadAllText(filepath);
                Encryption.EncodeDecode.InitialiseKeys();
                string decrypted = Encryption.EncodeDecode.SimpleDecrypt(fileContents, 0);
                if (filepath.EndsWith(".fff"))
                {
                    // Swaps the extension, e.g. "data.fff" becomes "data.csv"; any other name just
                    // gains ".csv", e.g. "data.txt.csv".
                    filepath = filepath.Substring(0, filepath.Length - 4);
                }
                filepath += ".csv";
                // Reuses the save flow, so the decrypted text is written by
                // saveFileDialog1_FileOk.
                ShowDialogAndSaveFile(filepath, decrypted, "", "fff");
            }

        }
    }
}
