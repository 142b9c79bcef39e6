using System;
using System.Collections.Generic; // for usage of Dictionary
using System.Resources;  // Note ResourceManager is non STATIC!!


namespace AcuVis2
{
    public class Warnings_Language_Text
    {
        /// <summary>
        /// Strings are looked up once here using the current UI culture, so a later culture change
        /// needs a new instance to take effect. AcuVis2_main.Local_Resource must already be set, or
        /// the first lookup throws. A key missing from the resources gives a null text rather than
        /// an exception.
        /// </summary>
        public Warnings_Language_Text()
        {
            // NOTE:     chicken and egg problem here.  DICTIONARY must get built in constructor.
            //                                          dictionary must get built using LOCALE strings
            //                                          must have Local_Resource which points 
            //                                          to AcuVis2_main.Local_Resource
            //                                          must have AcuVis2_main.Local_Resource point
            //                                          to the static Local_Resource within AcuVis2_main
            //                                          must have AcuVis2_main.Local_Resource
            //                                          constructed as Local_Resource
            //                                          must do AcuVis2_main.Local_Resource = Local_Resource 
            //                                             before constructing AcuVis2_main
            dictTextForWarningTypes = new Dictionary<WarningsForm.RecordDataType, string>
            {
                {WarningsForm.RecordDataType.AcousticTemperatureUnits,Local_Resource.GetString("lgx_Acoustic_Temperature_Units")},
                {WarningsForm.RecordDataType.SensorSerialNumber,Local_Resource.GetString("lgx_Sensor_Serial_Number")},
                {WarningsForm.RecordDataType.SensorProductName,Local_Resource.GetString("lgx_Sensor_Product_Name")},
                {WarningsForm.RecordDataType.SensorSoftwareVersion,Local_Resource.GetString("lgx_Sensor_Software_Version")},
                {WarningsForm.RecordDataType.CableName,Local_Resource.GetString("lgx_Cable_Name")},
                {WarningsForm.RecordDataType.CableSerialNumber,Local_Resource.GetString("lgx_Cable_Serial_Number")},
                {WarningsForm.RecordDataType.Continuous_update,Local_Resource.GetString("lgx_Continuous_Update")},
                {WarningsForm.RecordDataType.Baud_rate,Local_Resource.GetString("lgx_Baud_rate")},
                {WarningsForm.RecordDataType.DataFormat,Local_Resource.GetString("lgx_Data_format")},
                {WarningsForm.RecordDataType.HeaterSetPoint,Local_Resource.GetString("lgx_Heater_Setpoint")},
                {WarningsForm.RecordDataType.DatumOffset,Local_Resource.GetString("lgx_Datum_Offset")},
                {WarningsForm.RecordDataType.Readings_non_polar,Local_Resource.GetString("lgx_Readings_non_polar")},
                {WarningsForm.RecordDataType.UserCalibrationTable,Local_Resource.GetString("lgx_User_Calibration_Table")},
                {WarningsForm.RecordDataType.UserCalibrationTableData,Local_Resource.GetString("lgx_User_Calibration_Table_Data")},
                {WarningsForm.RecordDataType.SelectiveFilter,Local_Resource.GetString("lgx_Selective_Filter")},
                {WarningsForm.RecordDataType.SelectiveFilterSpeed,Local_Resource.GetString("lgx_Selective_Filter_Length")},
                {WarningsForm.RecordDataType.Overspeed,Local_Resource.GetString("lgx_Overspeed")},
                {WarningsForm.RecordDataType.SpeedAndDirectionFilter,Local_Resource.GetString("lgx_Speed_And_Direction_Filter")},
                {WarningsForm.RecordDataType.SpeedAndDirectionFilterLength,Local_Resource.GetString("lgx_Speed_And_Direction_Filter_Len")},
                {WarningsForm.RecordDataType.HeaterCurrentLimit,Local_Resource.GetString("lgx_Heater_Current_Limit")},
                {WarningsForm.RecordDataType.CurrentLoopSettings,Local_Resource.GetString("lgx_Current_Loop_Settings")},
                {WarningsForm.RecordDataType.OutputMode,Local_Resource.GetString("lgx_Sensor_output_mode")},
            };
        }
        /// <summary>
        /// Throws KeyNotFoundException for any RecordDataType without an entry in the constructor,
        /// so every new type needs one there.
        /// </summary>
        public string GetTextForWarningType( WarningsForm.RecordDataType w )
        {
            return dictTextForWarningTypes[w];
        }
        
        private void NotUsed()      // This is just so the literal will get loaded into the resxource file
        {
                                    // Which by the way also causes it to get loaded into the satellite dll's!!!
            Local_Resource.GetString("lgx_Acoustic_Temperature");
        }

        Dictionary<WarningsForm.RecordDataType, string> dictTextForWarningTypes;
        /// <summary>
        /// Read through on every use, so it always reflects the current
        /// AcuVis2_main.Local_Resource.
        /// </summary>
        ResourceManager Local_Resource { get { return AcuVis2_main.Local_Resource; } }
    }
}
