/*
 * Holds the list of known data cable types, each matched by two text fragments and carrying part
 * number, variant, product name, notes and three capability flags. One CableType instance acts as
 * the container: Initialise fills its cableTypes array from an XML file beside the executable, or
 * else from a built-in table. When the export flag is set, the file is ignored and the built-in
 * table is written out as that XML file, replacing any existing one. The entries are themselves
 * CableType objects, so their own cableTypes arrays stay null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;


namespace AcuVis2
{

    [Serializable()]
    public class CableType
    {
        const String AcuVis2dataCableConfigFilename = "DataCableConfig.xml";
        static public bool ExportDataCableConfigXMLfile = false;

        /// <summary>
        /// Filled only by Initialise or DeserialiseFromFile; null until one of them runs.
        /// </summary>
        public CableType[] cableTypes;
        String _contains;
        String _orContains;
        String _cablePartNumber;
        String _cableVariant;
        String _productName;
        String _notes;  
        bool _heaterPower;
        bool _analogue;
        bool _compass;



        public String ContainsText { get { return _contains; } set { _contains = value; } }
        public String OrContainsText { get { return _orContains; } set { _orContains = value; } }
        public String CablePartNumber { get { return _cablePartNumber; } set { _cablePartNumber = value; } }
        public String CableVariant { get { return _cableVariant; } set { _cableVariant = value; } }
        public String ProductName { get { return _productName; } set { _productName = value; } }
        public String Notes { get { return _notes; } set { _notes = value; } }
        public bool HeaterPower { get { return _heaterPower; } set { _heaterPower = value; } }
        public bool Analogue { get { return _analogue; } set { _analogue = value; } }
        public bool Compass { get { return _compass; } set { _compass = value; } }


        public void Initialise()
        {
            // The export flag takes priority over an existing file, so setting it always rebuilds
            // from the table and rewrites the file.
            if (!ExportDataCableConfigXMLfile && System.IO.File.Exists(PathCableTypeConfigFile()))
            {
                this.DeserialiseFromFile();
            }
            else
            {
                List<CableType> ct = new List<CableType>();

                for (int i = 0; i < (cableData.GetLength(0)); i += 1)
                {
                    CableType d = new CableType();

                    d.ContainsText = cableData[i, 0];
                    d.OrContainsText = cableData[i, 1];
                    d.CablePartNumber = cableData[i, 2];
                    d.CableVariant = cableData[i, 3];
                    d.ProductName = cableData[i, 4];
                    d.Notes = cableData[i, 5];
                    // Flags are true only for the exact text "Yes"; an empty cell, as in the
                    // Compass column, reads as false.
                    d.HeaterPower = (cableData[i, 6] == "Yes");
                    d.Analogue = (cableData[i, 7] == "Yes");
                    d.Compass = (cableData[i, 8] == "Yes");

                    ct.Add(d);
                }
                cableTypes = ct.ToArray();
                if (ExportDataCableConfigXMLfile)SerializeToFile();
            }
        }

        public void SerializeToFile()
        {
            StreamWriter fa = new StreamWriter(PathCableTypeConfigFile());
            XmlSerializer serializer = new XmlSerializer(cableTypes.GetType());
            serializer.Serialize(fa, cableTypes);
            fa.Close(); 
        }
        public void DeserialiseFromFile()
        {
            // The empty array exists only so GetType() gives the array type for the serializer. If
            // deserialization throws, cableTypes stays empty.
            cableTypes = new CableType[0];
            using (StreamReader fa = new StreamReader(PathCableTypeConfigFile()))
            {
                XmlSerializer serializer = new XmlSerializer(cableTypes.GetType());
                cableTypes = (CableType[])serializer.Deserialize(fa);
            }
        }

        public string PathCableTypeConfigFile() {
            string pathToExe = AppDomain.CurrentDomain.BaseDirectory;
            // Adds the separator when the base directory lacks one, so the file name is not glued
            // onto the last folder name.
            if (!pathToExe.EndsWith("\\")) pathToExe = pathToExe + "\\";
            return pathToExe + AcuVis2dataCableConfigFilename;
        }



        /// <summary>
        /// Columns in order: contains text, or-contains text, part number, variant, product name,
        /// notes, heater power, analogue and compass. Being private, the table is not written into
        /// the XML file.
        /// </summary>
        String[,] cableData =
        {
            { "K052","FT052","FT052","LT"    ,"FT702LT"    ,"may not be used"                ,"Yes","No",""},
            { "K053","FT053","FT053","LT"    ,"FT702LT"    ,"may not be used"                ,"Yes","No",""},
            { "K054","FT054","FT054","LT"    ,"FT702LT"    ,""                               ,"Yes","No",""},
            { "K055","FT055","FT055","LTD"   ,"FT702LT/D"  ,"Analogue sensor Current loops maybe enabled","Yes","Yes",""},
            { "K056","FT056","FT056","LM"    ,"FT702LM"    ,""                               ,"Yes","No","Yes"},
            { "K057","FT057","FT057","LM"    ,"FT702LM"    ,"only USB power - disable heater","Yes","No","Yes"},
            { "K058","FT058","FT058","LM"    ,""           ,""                               ,"Yes","No","Yes"},
            { "K059","FT059","FT059","LM"    ,""           ,""                               ,"Yes","No","Yes"},
            { "K050","FT050","FT050","LW"    ,""           ,"No heater"                      ,"No","No",""}

        };
    }
}
