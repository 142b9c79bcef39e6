/*
 * Checks the main window's language drop-down and its About box. Each test opens a window through
 * Harness.OpenMain on its own cable profile and disposes it in a finally block. The first test
 * steps through all six drop-down entries. For each one it checks both cultures, the reloaded
 * heading, the image language, a new connect picture and the dial's west label. The second test
 * compares a snapshot of visible control bounds before and after switching, then checks placement
 * after connecting.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AcuVis2.Tests
{
    public class LanguageTests : IDisposable
    {
        /// <summary>
        /// Read when xUnit builds the class for each test, which is before the test body changes
        /// either culture.
        /// </summary>
        readonly CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
        readonly CultureInfo stringsCulture = MainFormStrings.Culture;

        // The language drop-down sets the thread's UI culture and the strings' culture: later tests get them back.
        public void Dispose()
        {
            Thread.CurrentThread.CurrentUICulture = uiCulture;
            MainFormStrings.Culture = stringsCulture;
        }

        /// <summary>
        /// Lists each visible control as "Name Bounds", followed by its own visible descendants,
        /// depth first. Hidden controls and everything inside them are left out. So a control that
        /// moves, resizes, appears or disappears changes the array.
        /// </summary>
        static string[] Layout(Control parent)
        {
            return parent.Controls.Cast<Control>().Where(c => c.Visible).SelectMany(c => Layout(c).Prepend(c.Name + " " + c.Bounds)).ToArray();
        }

        [Fact]
        public void EachLanguageSetsTheCultureReappliesTheFormAndSwapsPicturesAndCompassPoints()
        {
            var main = Harness.OpenMain("cable FTS00131 FT057");
            try
            {
                // Entry i of each array belongs to drop-down index i; west holds the expected
                // seventh entry of the dial's CardinalPoints for that language.
                string[] cultures = { "en-GB", "fr-FR", "zh-CN", "es-ES", "ko-KR", "ja-JP" };
                string[] west = { "W", "O", "西", "W", "서", "西" };
                for (int i = 0; i < 6; i++)
                {
                    // Cleared first, so the English text read below can only come from the form's
                    // resources being applied again.
                    main.lblHeading.Text = "";
                    // Kept so that NotSame can show the switch loaded a new picture object.
                    Image connect = main.picBigGreenConnectButton.Image;
                    main.Lang_toolStripSplitBtn.SelectedIndex = i;
                    Assert.Equal(cultures[i], Thread.CurrentThread.CurrentUICulture.Name);
                    Assert.Equal(cultures[i], MainFormStrings.Culture.Name);
                    // No translated texts: the form's resources come back in English.
                    Assert.Equal("Connect to a wind sensor", main.lblHeading.Text);
                    // The private static lang holds the culture name's first two letters, e.g.
                    // "zh-CN" gives "zh".
                    Assert.Equal(cultures[i].Substring(0, 2), typeof(Image_language).GetField("lang", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
                    Assert.NotSame(connect, main.picBigGreenConnectButton.Image);
                    Assert.Equal(west[i], Harness.Field<string[]>(main.dialWindDirection, "CardinalPoints")[6]);
                }
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void AfterSwitchingBackAndForthTheLayoutIsUnchangedAndTheSensorConnects()
        {
            var main = Harness.OpenMain("cable FTS00132 FT057");
            try
            {
                Harness.WaitFor(() => false, 500);
                string[] layout = Layout(main);
                // Visits the other five languages and ends on index 0, en-GB, so the final layout
                // can be compared with the one recorded.
                foreach (int i in new[] { 1, 2, 3, 4, 5, 0 })
                    main.Lang_toolStripSplitBtn.SelectedIndex = i;
                Harness.WaitFor(() => false, 500);
                Assert.Equal(layout, Layout(main));
                // The wind tab is hidden while switching: its lower panel stays at the foot of the tab.
                int gap = -1;
                // Measured while polling keeps the wind tab shown; 0 means the panel's bottom edge
                // meets the tab's.
                Harness.Connect(main, () => gap = main.tabWindSpeedAndDirection.Height - main.panelLowerDialScreen.Bottom);
                Assert.Equal(0, gap);
                // A switch after a disconnect, while the window is small and the Disconnect button hidden, keeps its
                // anchoring: on the next connection it lies inside the window.
                Harness.Raise(main.picDisconnect, "OnClick", EventArgs.Empty);
                Harness.WaitFor(() => false, 1000);
                main.Lang_toolStripSplitBtn.SelectedIndex = 1;
                Harness.Connect(main);
                // Maps the button's area to screen coordinates and then to the main window's
                // client coordinates, and requires all of it inside.
                Assert.True(main.ClientRectangle.Contains(main.RectangleToClient(main.picDisconnect.RectangleToScreen(main.picDisconnect.ClientRectangle))));
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void AboutShowsItsTextAndOkClosesItAndEnablesTheMainWindow()
        {
            var main = Harness.OpenMain("cable FTS00133 FT057");
            try
            {
                main.About_Button.PerformClick();
                About about = main.OwnedForms.OfType<About>().Single();
                Assert.True(about.Visible);
                Assert.Equal("Software for testing and configuring ultrasonic wind sensors over a USB cable.", about.txtAboutText.Text);
                Assert.Equal("OK", about.btnOK.Text);
                // While About is open the main window is disabled, and PerformClick has already
                // returned with the box still showing.
                Assert.False(main.Enabled);
                about.btnOK.PerformClick();
                Application.DoEvents();
                Assert.True(about.IsDisposed);
                Assert.True(main.Enabled);
                // Closed by its title bar's X instead, it gives the main window back too.
                main.About_Button.PerformClick();
                about = main.OwnedForms.OfType<About>().Single();
                // Close stands for the title bar's X, so btnOK is not involved.
                about.Close();
                Application.DoEvents();
                Assert.True(about.IsDisposed && main.Enabled);
            }
            finally
            {
                Harness.Dispose(main);
            }
        }
    }
}
