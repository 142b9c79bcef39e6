/*
 * Checks the main window's state before any connection. Harness.OpenMain builds the window from
 * one profile line per cable. The unconnected tab is shown first, and the device list holds the
 * second word of each cable line in order, selected only when there is a single cable. Each test
 * disposes the window in finally, so a failed assertion still closes it.
 */
using System;
using System.Linq;
using Xunit;

namespace AcuVis2.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensOnTheUnconnectedTabWithTheCableListed()
        {
            var main = Harness.OpenMain("cable FTS00042 FT057");
            try
            {
                Assert.Same(main.tabUnconnected, main.tabControl1.SelectedTab);
                Assert.Equal(new[] { "FTS00042" }, main.cbDeviceList.Items.Cast<string>());
                Assert.Equal(0, main.cbDeviceList.SelectedIndex);
                Assert.False(string.IsNullOrEmpty(main.lblHeading.Text));
                Assert.True(main.picBigGreenConnectButton.Visible && main.picBigGreenConnectButton.Image != null);
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void SeveralCablesAreOfferedToChooseFrom()
        {
            var main = Harness.OpenMain("cable FTS00043 FT057", "cable FTS00044 FT055");
            try
            {
                Assert.Equal(new[] { "FTS00043", "FTS00044" }, main.cbDeviceList.Items.Cast<string>());
                // With two cables neither is chosen for the user, so the index stays -1.
                Assert.Equal(-1, main.cbDeviceList.SelectedIndex);
            }
            finally
            {
                Harness.Dispose(main);
            }
        }
    }
}
