using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AcuVis2.Commands;
using Xunit;

namespace AcuVis2.Tests
{
    public class ExportTests : IDisposable
    {
        // Data/commands.xml is the saved command list (see CommandsTests): for a P24 sensor the export
        // sends its queries without parameters, SV? and HT?L.
        readonly string list = new FThostCommandList().PathToTempConfigXMLfile();
        readonly string file = Path.Combine(Path.GetTempPath(), "acuvis2-diagnostics-" + Guid.NewGuid().ToString("N") + ".fff");
        readonly CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

        // The verdict's messages show in an English (or translated) UI: this user's is English.
        public ExportTests()
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "commands.xml"), list, true);
        }

        public void Dispose()
        {
            File.Delete(list);
            File.Delete(file);
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        // Presses Export sensor information; in the save dialog types the test's file name and presses
        // Save, or Cancel; answers each message box with OK and returns their texts.
        List<string> Export(AcuVis2_main main, bool save)
        {
            return Harness.AnswerMessageBoxes(() => Harness.SaveAs(main.btnExportSensorInformation.PerformClick, save ? file : null), DialogResult.OK);
        }

        [Fact]
        public void ExportSavesTheRepliesAndAPassingSelfTestUnlessCancelled()
        {
            var main = Harness.OpenMain("cable FTS00051 FT057");
            try
            {
                Harness.Connect(main);
                Assert.Empty(Export(main, false));
                Assert.False(File.Exists(file));

                Assert.Equal(new[] { "The diagnostic file has been saved." }, Export(main, true));
                string[] lines = File.ReadAllLines(file);
                Assert.Equal(new[] { "\"Software version\",7.60", "\"Heater current limit\",\"4.0,09\"", "Test result:Pass", "" }, lines.Take(4));
                Assert.Contains("Serial Number : 0812345", lines);
                Assert.Contains("Platform and Variant : P24,SM", lines);
                Assert.Contains("Transmitter Gain : 8", lines);
                Assert.Contains("Material Temperature : 20", lines);
                // The sweep: 30000 Hz to 1.5 kHz past the resonance in 75 Hz steps, six paths of two values.
                Assert.Equal(92 * 12, lines.SkipWhile(l => l != "75.00").Skip(1).Count());
                Assert.True(main.Enabled);
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void SensorWithAWeakPathFailsTheSelfTestAndIsTold()
        {
            var main = Harness.OpenMain("cable FTS00052 FT057", "selftest 1,1,0.4,1,1,1");
            try
            {
                Harness.Connect(main);
                List<string> texts = Export(main, true);
                Assert.StartsWith("Testing shows that the sensor's main controller has a fault.", texts[0]);
                Assert.Equal("The diagnostic file has been saved.", texts[1]);
                Assert.Contains("Test result:Fail\r\nCA: Main peak too low\r\n", File.ReadAllText(file));
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void ACableThatStallsAtTheSelfTestRequestFailsTheSelfTestInsteadOfHanging()
        {
            var main = Harness.OpenMain("cable FTS00053 FT057", "stall");
            string profile = Environment.GetEnvironmentVariable("FTD2XX_PROFILE");
            bool hung = false;
            try
            {
                Harness.Connect(main);
                // Should the export wait on the stalled cable for good, the cable is pulled after 20 s, which ends it.
                List<string> texts;
                using (new System.Threading.Timer(_ => { hung = true; File.Delete(profile); }, null, 20000, Timeout.Infinite))
                    texts = Export(main, true);
                Assert.False(hung);
                Assert.StartsWith("Testing shows that the sensor's main controller has a fault.", texts[0]);
                Assert.Equal("The diagnostic file has been saved.", texts[1]);
                Assert.Contains("Test result:Fail\r\n", File.ReadAllText(file));
            }
            finally
            {
                Harness.Dispose(main);
            }
        }
    }
}
