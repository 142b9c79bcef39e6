using System;
using System.IO;
using System.Linq;
using AcuVis2.Commands;
using Xunit;

namespace AcuVis2.Tests
{
    public class CommandsTests : IDisposable
    {
        // Data/commands.xml: platforms V22 and P24; SV? (both), HT?L (P24), UC?Rnn (P24, takes a
        // row number), HTLnn,09 (a set command, both), DL? (V22), RSU (P24). Each test starts with
        // it as the saved list, where DeserializeFromEmbeddedXML looks first.
        readonly FThostCommandList list = new FThostCommandList();

        public CommandsTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "commands.xml"), list.PathToTempConfigXMLfile(), true);
            list.DeserializeFromEmbeddedXML();
        }

        public void Dispose()
        {
            File.Delete(list.PathToTempConfigXMLfile());
        }

        static string[] Names(FThostCommand[] commands)
        {
            return commands.Select(c => c.comparableName()).ToArray();
        }

        // The sensor the program identifies on connecting to a stand-in cable with this profile.
        static SensorIdentification Identified(params string[] sensor)
        {
            var main = Harness.OpenMain(new[] { "cable FTC00001 FT057" }.Concat(sensor).ToArray());
            try
            {
                Harness.Connect(main);
                return AcuVis2_main.SI;
            }
            finally
            {
                Harness.Dispose(main);
            }
        }

        [Fact]
        public void SimplifyAndComparableNameGiveTheFormsTheCommandTabMatches()
        {
            Assert.Equal("HTL25,09", CommandDetail.Simplify("$//,HTL25,09*//"));
            Assert.Equal("SV?", CommandDetail.Simplify("$//,SV?*//\r\n"));
            Assert.Equal("UC?R__", CommandDetail.Simplify("$//,UC?R__*//"));
            Assert.Equal("HT?L", CommandDetail.Simplify("HT?L"));
            Assert.Equal(new[] { "", "", "S" }, new[] { "$", "$//", "$//,S" }.Select(CommandDetail.Simplify).ToArray());
            Assert.Equal(new[] { "SV?", "HT?L", "UC?R", "HTL", "DL?", "RSU" }, Names(list.GetFullCommandList()));
        }

        [Fact]
        public void ListSavedToFileIsWhatTheNextStartLoads()
        {
            list.GetFullCommandList()[3].Comment = "prm:5";
            list.SerializeToFile();

            var next = new FThostCommandList();
            next.DeserializeFromEmbeddedXML();
            Assert.Equal(new[] { "SV?", "HT?L", "UC?R", "HTL", "DL?", "RSU" }, Names(next.GetFullCommandList()));
            Assert.Equal("prm:5", next.GetFullCommandList()[3].Comment);
            Assert.Equal(new[] { "V22", "P24" }, next.GetPlatformList());
            Assert.Equal(new[] { false, true }, next.GetFullCommandList()[1].Flag);

            // No saved file and no list built into this build: nothing to load.
            File.Delete(list.PathToTempConfigXMLfile());
            next.DeserializeFromEmbeddedXML();
            Assert.Empty(next.GetFullCommandList());
        }

        [Fact]
        public void RemoveExceptForThisSensorKeepsOnlyThatPlatformsCommands()
        {
            SensorIdentification p24 = Identified();
            list.RemoveExceptForThisSensor(p24);
            list.RemoveExceptForThisSensor(p24);
            Assert.Equal(new[] { "SV?", "HT?L", "UC?R", "HTL", "RSU" }, Names(list.GetFullCommandList()));

            var v22 = new FThostCommandList();
            v22.DeserializeFromEmbeddedXML();
            v22.RemoveExceptForThisSensor(Identified("SV? 6.40", "PT?P P22,LTD"));
            Assert.Equal(new[] { "SV?", "HTL", "DL?" }, Names(v22.GetFullCommandList()));

            // A platform the list does not name: the command window's call throws (and reports
            // it), the export's call passes over it and leaves the list as it is.
            SensorIdentification preV5 = Identified("SV? 4.20", "CC?O 0E", "ID? 01WI");
            Assert.ThrowsAny<Exception>(() => v22.RemoveExceptForThisSensor(preV5));
            v22.RemoveExceptForThisSensor(preV5, false);
            Assert.Equal(new[] { "SV?", "HTL", "DL?" }, Names(v22.GetFullCommandList()));
        }

        [Fact]
        public void OnlyQueriesWithoutParametersAreListedForSending()
        {
            Assert.Equal(new[] { "SV?", "HT?L", "UC?R", "DL?" }, Names(list.GetReadOnlyCommandList()));
            Assert.Equal(new[] { "SV?", "HT?L", "DL?" }, Names(list.GetReadOnlyWithNoParametersCommandList()));
        }
    }
}
