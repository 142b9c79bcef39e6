/*
 * Wraps the FTD2XX_NET managed library through reflection, loading it at run time instead of
 * referencing it. Every call goes through one shared FTDI instance held in static fields. LoadDLL
 * finds and loads the assembly once and creates that instance. GetListOfDevices calls LoadDLL
 * itself, but the other wrappers except Close use the static type and instance directly, so
 * loading must already have succeeded before they are called. Most wrappers look a method up by
 * name, pass boxed arguments, copy out-parameters back from the argument array, and report success
 * only when the returned status text is FT_OK.
 */
using System;
using System.IO;
using System.Reflection;
namespace AcuVis2
{
    // Purposefully not using FTDI dll to avoid issue when certain Operating Systems
    // do not recognize the manufacturer.  Force user to load appropriate driver.
    public class FTDIruntime
    {
        /// <summary>
        /// Null until LoadDLL loads the assembly, and used as the guard that makes loading happen
        /// only once.
        /// </summary>
        private static Assembly DLL;
        /// <summary>
        /// The FTD2XX_NET.FTDI type and the single instance of it that every wrapper invokes on;
        /// the opened device is held inside that instance.
        /// </summary>
        private static Type typeFTDI = null;
        private static Object objFTDI = null;

        /// <summary>
        /// Returns true when the assembly is already loaded or is found and loaded now. Returns
        /// false if the driver check fails, or if no copy of the file is found, after showing a
        /// message in that case.
        /// </summary>
        public static bool LoadDLL()
        {


            if (FTDIruntime.DLL == null)
            {
                // The driver check comes first, so nothing is searched or loaded unless the driver
                // is installed.
                if (!Sensor_USB.IsDriverInstalled())
                    return false;

                string path = System.Windows.Forms.Application.StartupPath;
                string fileToMatch = "FTD2XX_NET.dll";

                FileInfo fi_DLL = new FileInfo( Path.Combine(path, fileToMatch) );
                // Walks up from the startup folder. In each folder it tests the file itself
                // through the loop condition, then an "FTDI drivers" subfolder. For example,
                // starting in App\bin it tests App\bin\FTD2XX_NET.dll, then App\bin\FTDI
                // drivers\FTD2XX_NET.dll, then App\FTD2XX_NET.dll, and so on up to the root.
                while (!fi_DLL.Exists)
                {
                    // Search this folder and its parents for an "FTDI drivers" subfolder holding the file.
                    if (Directory.Exists(Path.Combine(fi_DLL.Directory.ToString(), "FTDI drivers")))
                    {
                        string fn = fi_DLL.Directory.ToString() + "\\FTDI drivers\\" + fileToMatch;
                        if (File.Exists(fn))
                        {
                            fi_DLL = new FileInfo(fn);
                            break;
                        }
                        else
                        {
                            // At the root there is no parent left to try, so the search ends with
                            // a message and false.
                            if (fi_DLL.Directory.Parent == null)
                            {
                                System.Windows.Forms.MessageBox.Show("This application has not been properly installed, there is a file missing.");
                                return false;
                            }
                            // Moves to the parent folder with the same file name, so the loop
                            // condition next tests the file directly in the parent.
                            fi_DLL = new FileInfo(Path.Combine(fi_DLL.Directory.Parent.FullName, fi_DLL.Name));
                        }
                    }
                    else
                    {
                        if (fi_DLL.Directory.Parent == null)
                        {
                            System.Windows.Forms.MessageBox.Show("This application has not been properly installed, there is a file missing.");
                            return false;
                        }
                        fi_DLL = new FileInfo(Path.Combine(fi_DLL.Directory.Parent.FullName, fi_DLL.Name));
                    }
                }

                // LoadFile loads from the exact path that was found. The instance created below is
                // the one whose open device all later calls act on.
                FTDIruntime.DLL = System.Reflection.Assembly.LoadFile(fi_DLL.FullName);
                FTDIruntime.typeFTDI = DLL.GetType("FTD2XX_NET.FTDI");
                FTDIruntime.objFTDI = Activator.CreateInstance(typeFTDI);
            }

            return true;
        }

        /// <summary>
        /// Returns the serial numbers of the connected devices in the order the library lists them.
        /// It returns an empty array when loading fails, when no device is counted, or when the
        /// list call does not return FT_OK.
        /// </summary>
        public static String[] GetListOfDevices()
        {
            if (LoadDLL())
            {
                // Check the number of connected FTDI devices.
                MethodInfo m1 = typeFTDI.GetMethod("GetNumberOfDevices");
                UInt32 numDevs = 0;
                // The count is an out parameter that Invoke writes back into this array, which is
                // why the array is kept and read after the call.
                object[] pArgs1 = new object[1];
                pArgs1[0] = null;

                m1.Invoke(objFTDI, pArgs1);
                numDevs = (UInt32)pArgs1[0];
                // Nested types are named with '+'. The lookup ignores case and throws if the type
                // is missing.
                Type FT_DEVICE_INFO_NODE = DLL.GetType("FTD2XX_NET.FTDI+FT_DEVICE_INFO_NODE", true, true);

                // Get serial number info for each FTDI device.
                if (numDevs == 0)
                {
                    return new String[] { };
                }

                MethodInfo m2 = typeFTDI.GetMethod("GetDeviceList");
                // Builds a typed array of the library's nested node type with one element per
                // counted device. For example, 2 devices give a 2-element array that GetDeviceList
                // fills in.
                Array Aarg = Array.CreateInstance(FT_DEVICE_INFO_NODE, (int)numDevs);

                object statusCode = m2.Invoke(objFTDI, new object[] { Aarg });

                if (statusCode.ToString() == "FT_OK")
                {
                    String[] serial = new String[(int)numDevs];
                    // Reading the typed array as object[] relies on array covariance, which
                    // applies only to arrays of reference types.
                    object[] ObjA = Aarg as object[];
                    for (int i = 0; i < (int)numDevs; i++)
                    {
                        var obj = ObjA[i];
                        // The serial is taken by scanning the node's public fields for the name
                        // SerialNumber, so no compile-time reference to the node type is needed.
                        foreach (FieldInfo fi in obj.GetType().GetFields())
                        {
                            if (fi.Name == "SerialNumber")
                                serial[i] = (String)fi.GetValue(obj);
                        }
                    }
                    return serial;
                }
            }

            return new String[] { };

        }
        /// <summary>
        /// Opens the device whose serial equals conn on the shared instance and returns true only
        /// for FT_OK. It needs LoadDLL to have succeeded, since typeFTDI is null before that.
        /// </summary>
        public static bool OpenBySerialNumber(String conn)
        {
            MethodInfo m = typeFTDI.GetMethod("OpenBySerialNumber");
            return m.Invoke(objFTDI, new object[] { conn }).ToString() == "FT_OK";
        }

        public static bool SetBaudRate(UInt32 baudrate)
        {
            MethodInfo m = typeFTDI.GetMethod("SetBaudRate");
            return m.Invoke(objFTDI, new object[] { baudrate }).ToString() == "FT_OK";
        }

        public static bool SetDataCharacteristics()
        {
            MethodInfo m = typeFTDI.GetMethod("SetDataCharacteristics");
            Byte wordLength = 8;  // FT_DATA_BITS_8
            Byte stopBits = 0;    // FT_STOP_BITS_1
            Byte parity = 0;      // FT_PARITY_NONE
            return m.Invoke(objFTDI, new object[] { wordLength, stopBits, parity }).ToString() == "FT_OK";
        }
        public static bool SetFlowControl()
        {
            MethodInfo m = typeFTDI.GetMethod("SetFlowControl");
            UInt16 flowControl = 0;// FTDI.FT_FLOW_CONTROL.FT_FLOW_NONE;
            Byte xon = 0;
            Byte xoff = 0;
            return m.Invoke(objFTDI, new object[] { flowControl, xon, xoff }).ToString() == "FT_OK";
        }
        /// <summary>
        /// The status returned by Purge is discarded, so a failed purge is not reported to the
        /// caller.
        /// </summary>
        public static void Purge()
        {
            MethodInfo m = typeFTDI.GetMethod("Purge");
            Byte Mask = 1; //(FTDI.FT_PURGE.FT_PURGE_RX
            m.Invoke(objFTDI, new object[] { Mask });
        }

        // GetRxBytesAvailable
        public static bool GetRxBytesAvailable(ref UInt32 bytesAvail)
        {
            MethodInfo m = typeFTDI.GetMethod("GetRxBytesAvailable");
            object[] pArgs1 = new object[1];
            object retVal = m.Invoke(objFTDI, pArgs1);
            bytesAvail = (UInt32)pArgs1[0];
            return retVal.ToString() == "FT_OK";
        }
        // GetTxBytesWaiting
        public static bool GetTxBytesWaiting(ref UInt32 bytesWaiting)
        {
            MethodInfo m = typeFTDI.GetMethod("GetTxBytesWaiting");
            object[] pArgs1 = new object[1];
            object retVal = m.Invoke(objFTDI, pArgs1);
            bytesWaiting = (UInt32)pArgs1[0];
            return retVal.ToString() == "FT_OK";
        }

        // Read a given number of bytes, return the number of buyes read.
        public static bool Read(out Byte[] buffer, UInt32 bytestoread, ref UInt32 bytesread)
        {
            Type ftdiType = DLL.GetType("FTD2XX_NET.FTDI");
            MethodInfo m1 = null;
            foreach (MethodInfo mi in ftdiType.GetMethods())
            {
                if (mi.Name == "Read")
                {
                    if (!mi.GetParameters()[0].IsOut)
                    {
                        m1 = mi;
                        break;
                    }
                }
            }
            object[] pArgs1 = new object[3];
            pArgs1[0] = new Byte[1000];
            pArgs1[1] = bytestoread;
            object retVal = m1.Invoke(objFTDI, pArgs1);
            buffer = (Byte[])pArgs1[0];
            bytesread = (UInt32)pArgs1[2];
            return retVal.ToString() == "FT_OK";
        }
        // write a given number of bytes to device.
        public static bool Write(byte[] buffer, int numBytesToWrite, ref UInt32 numBytesWritten)
        {
            Type ftdiType = DLL.GetType("FTD2XX_NET.FTDI");
            MethodInfo m1 = null;
            foreach (MethodInfo mi in ftdiType.GetMethods())
            {
                if (mi.Name == "Write")
                {
                    if (mi.GetParameters()[0].ParameterType.ToString() == "System.Byte[]")
                    {
                        m1 = mi;
                        break;
                    }
                }
            }
            object[] pArgs1 = new object[3];
            pArgs1[0] = buffer;
            pArgs1[1] = numBytesToWrite;
            object retVal = m1.Invoke(objFTDI, pArgs1);
            numBytesWritten = (UInt32)pArgs1[2];
            return retVal.ToString() == "FT_OK";
        }

        public static bool SetLatency(byte latency)
        {
            MethodInfo m = typeFTDI.GetMethod("SetLatency");
            return m.Invoke(objFTDI, new object[] { latency }).ToString() == "FT_OK";
        }

        public static bool SetTimeouts(UInt32 t1, UInt32 t2)
        {
            MethodInfo m = typeFTDI.GetMethod("SetTimeouts");
            return m.Invoke(objFTDI, new object[] { t1, t2 }).ToString() == "FT_OK";
        }
        public static bool InTransferSize(byte size)
        {
            MethodInfo m = typeFTDI.GetMethod("InTransferSize");
            return m.Invoke(objFTDI, new object[] { size }).ToString() == "FT_OK";
        }

        /// <summary>
        /// Returns true without doing anything when the library was never loaded, so it can be
        /// called before any connection was made.
        /// </summary>
        public static bool Close()
        {
            if (FTDIruntime.DLL == null)
                return true;

            MethodInfo m1 = typeFTDI.GetMethod("Close");
            return m1.Invoke(objFTDI, new object[] { }).ToString() == "FT_OK";
        }


        /// <summary>
        /// Asks for the user-area size, then reads the area and decodes it as UTF-8. Both status
        /// results are ignored. nBytes ends up holding the count that EEReadUserArea reports, and
        /// that count bounds the decoded text.
        /// </summary>
        public static String ReadEEPROM()
        {

            UInt32 nBytes = 0;
            EEUserAreaSize(ref nBytes);
            Byte[] bytesToRead;
            EEReadUserArea(out bytesToRead, ref nBytes);
            // Only the bytes read are decoded, not the rest of the 1000-byte buffer.
            return System.Text.Encoding.UTF8.GetString(bytesToRead, 0, (int)nBytes);
        }




        public static bool EEUserAreaSize(ref UInt32 epromSize)
        {
            MethodInfo m = typeFTDI.GetMethod("EEUserAreaSize");
            object[] pArgs1 = new object[1];
            object retVal = m.Invoke(objFTDI, pArgs1);
            epromSize = (UInt32)pArgs1[0];
            return retVal.ToString() == "FT_OK";
        }
        /// <summary>
        /// Passes a fresh 1000-byte buffer and leaves the count slot empty for the library to fill,
        /// then hands back that buffer and count.
        /// </summary>
        public static bool EEReadUserArea(out Byte[] buffer, ref UInt32 numbytesread)
        {
            MethodInfo m = typeFTDI.GetMethod("EEReadUserArea");
            object[] pArgs1 = new object[2];
            pArgs1[0] = new Byte[1000];

            object retVal = m.Invoke(objFTDI, pArgs1);
            buffer = (Byte[])pArgs1[0];
            numbytesread = (UInt32)pArgs1[1];
            return retVal.ToString() == "FT_OK";
        }


    }
}
