/*
 * Starts the Windows Forms app with visual styles and runs the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace AcuVis2
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new AcuVis2_main());
        }
    }
}
