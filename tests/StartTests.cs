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
        public void ConnectIdentifiesAP24SensorAndPolls()
        {
            var main = Harness.OpenMain("cable FTS00043 FT057");
            try
            {
                string speed = null;
                Harness.Connect(main, () => speed = main.textBoxWindSpeed.Text, () => main.textBoxWindSpeed.Text != "");
                Assert.Contains("m/s", speed);
                Assert.Equal("P24", AcuVis2_main.SI.FT_product_version);
            }
            finally
            {
                Harness.Dispose(main);
            }
        }
    }
}
