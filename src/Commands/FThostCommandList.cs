using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Encryption;

namespace AcuVis2.Commands
{
    /// <summary>
    /// The sensor's host command list and the platform names that each command's Flag entries
    /// refer to.
    /// </summary>
    public class FThostCommandList
    {
        const String HostCommandsFilename = "HostCommands.xml";
        const String EmbeddedHCLresource = "AcuVis2.Commands.HCL.xml";

        FThostCommand[] hostcommandList = new FThostCommand[0];
        public string[] PlatformList = new string[0];

        /// <summary>
        /// A list saved by SerializeToFile is loaded in preference to the embedded one. The
        /// embedded list is encoded; a build without one, and no saved file, gives an empty list.
        /// </summary>
        public void DeserializeFromEmbeddedXML()
        {
            string xml = null;
            if (File.Exists(PathToTempConfigXMLfile()))
            {
                xml = File.ReadAllText(PathToTempConfigXMLfile());
            }
            else
            {
                Stream embedded = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(EmbeddedHCLresource);
                if (embedded != null)
                {
                    using (StreamReader sr = new StreamReader(embedded))
                    {
                        xml = sr.ReadToEnd();
                    }
                    EncodeDecode.InitialiseKeys();
                    xml = EncodeDecode.SimpleDecrypt(xml, 0);
                }
            }

            hostcommandList = new FThostCommand[0];
            PlatformList = new string[0];
            if (xml == null)
            {
                return;
            }
            xmlPackage package;
            XmlSerializer serializer = new XmlSerializer(typeof(xmlPackage));
            using (TextReader textReader = new StringReader(xml))
            {
                package = (xmlPackage)serializer.Deserialize(textReader);
            }
            if (package.hostcommandList != null) hostcommandList = package.hostcommandList;
            if (package.PlatformList != null) PlatformList = package.PlatformList;
        }

        /// <summary>
        /// Writes the current commands and platforms as plain XML; any existing file is overwritten.
        /// </summary>
        public void SerializeToFile()
        {
            xmlPackage package = new xmlPackage();
            package.hostcommandList = hostcommandList;
            package.PlatformList = PlatformList;
            XmlSerializer serializer = new XmlSerializer(typeof(xmlPackage));
            using (StreamWriter sw = new StreamWriter(PathToTempConfigXMLfile()))
            {
                serializer.Serialize(sw, package);
            }
        }

        /// <summary>
        /// The saved list, beside the exe.
        /// </summary>
        public string PathToTempConfigXMLfile()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, HostCommandsFilename);
        }

        /// <summary>
        /// The project's Commands\HCL.xml (the exe is in bin\Debug\net48), which the next build
        /// embeds.
        /// </summary>
        public string PathToEmbedHCLfile()
        {
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "Commands", "HCL.xml"));
        }

        /// <summary>
        /// The live array: changes made to its commands are what SerializeToFile writes.
        /// </summary>
        public FThostCommand[] GetFullCommandList()
        {
            return hostcommandList;
        }

        public FThostCommand[] GetReadOnlyCommandList()
        {
            return hostcommandList.Where(c => c.Rw == "R").ToArray();
        }

        /// <summary>
        /// The queries whose CommandSyntax is their name in a frame, so it can be sent as it
        /// stands. Example: "$//,HT?L*//" is kept, "$//,UC?Rnn*//" is not.
        /// </summary>
        public FThostCommand[] GetReadOnlyWithNoParametersCommandList()
        {
            return hostcommandList.Where(c => c.Rw == "R" && c.CommandSyntax == "$//," + c.comparableName() + "*//").ToArray();
        }

        public string[] GetPlatformList()
        {
            return PlatformList;
        }

        /// <summary>
        /// Keeps the commands whose Flag is set for the sensor's platform, the PlatformList entry
        /// named as its FT_product_version. A platform not in the list throws, unless
        /// throwIfPlatformUnknown is false: then the list is left as it is.
        /// </summary>
        public void RemoveExceptForThisSensor(SensorIdentification si, bool throwIfPlatformUnknown = true)
        {
            int p = Array.IndexOf(PlatformList, si.FT_product_version);
            if (p < 0)
            {
                if (throwIfPlatformUnknown)
                {
                    throw new Exception("Platform '" + si.FT_product_version + "' is not in the command list");
                }
                return;
            }
            hostcommandList = hostcommandList.Where(c => c.Flag != null && p < c.Flag.Length && c.Flag[p]).ToArray();
        }
    }
}
