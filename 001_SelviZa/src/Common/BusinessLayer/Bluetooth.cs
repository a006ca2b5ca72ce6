/*
 * Stores per-device-type Bluetooth settings (a name and MAC address) as XML files in the documents
 * folder, and matches device names to a type by substring. Save, Load and Clear each build the
 * same file name from the DeviceType member name, so the file Save writes for a type is the one
 * Load reads and Clear deletes. Load and Save report serialization failures as false instead of
 * throwing.
 */
using System;
using System.Linq;
using Android.Bluetooth;
using System.Xml.Serialization;
using System.IO;
using Android.Content;
using Java.Util;
using System.Net.Sockets;
using Android.Content.Res;

namespace SelviZa.Common.BusinessLayer
{
    public static class Bluetooth
    {
        /// <summary>
        /// Printer takes the value 0, and no member has 1 or 2; the member names become file names,
        /// so renaming one moves where its settings live.
        /// </summary>
        public enum DeviceType
        {
            Printer,
            Meter = 3,
            MeterPrinter = 4,
            CCReader = 5
        };

        private static String ConfigurationPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);

        /// <summary>
        /// Matching lowercases the name and then checks substrings, so "FireFly-123" counts as a
        /// Meter. A null name is always false, and Printer, MeterPrinter or any other type accepts
        /// any non-null name.
        /// </summary>
        public static bool CheckType(DeviceType type, string deviceName)
        {
            if (deviceName != null)
            {
                switch (type)
                {
                    case DeviceType.Meter:
                        {
                            return (deviceName.ToLower().Contains("firefly") || deviceName.ToLower().Contains("serial adapter") || deviceName.ToLower().Contains("lcriq"));
                        }

                    case DeviceType.CCReader:
                        {
                            return (deviceName.ToLower().Contains("szzcs"));
                        }

                    default:
                        {
                            return true;
                        }
                }
            }
            else
            {
                return false;
            }
        }

        [Serializable]
        public class BluetoothSettings
        {
            private string name = "";

            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            private string macAddress = "";

            public string MACAddress
            {
                get { return macAddress; }
                set { macAddress = value; }
            }


        }

        public static bool Save(DeviceType deviceType, BluetoothSettings settings)
        {
            bool passed = false;
            // For example, DeviceType.Meter gives "Meter.XML" inside the documents folder.
            string settingsFileName = Enum.GetName(typeof(DeviceType), deviceType) + ".XML";
            string fullPath = Path.Combine(ConfigurationPath, settingsFileName);
            XmlSerializer serializer = new XmlSerializer(typeof(BluetoothSettings));
            // StreamWriter overwrites any existing file, and it is opened outside the try, so an
            // error opening it propagates to the caller rather than returning false.
            TextWriter writer = new StreamWriter(fullPath);

            try
            {
                serializer.Serialize(writer, settings);
                passed = true;
            }
            catch
            {
                passed = false;
            }
            finally
            {
                // Closing in finally releases the file whether or not serialization succeeded.
                writer.Close();
            }

            return passed;
        }

        /// <summary>
        /// The caller's settings are replaced only after Deserialize returns, so a missing file or
        /// unreadable XML returns false and leaves the passed object unchanged.
        /// </summary>
        public static bool Load(DeviceType deviceType, ref BluetoothSettings settings)
        {
            bool passed = false;
            string settingsFileName = Enum.GetName(typeof(DeviceType), deviceType) + ".XML";
            string fullPath = Path.Combine(ConfigurationPath, settingsFileName);

            if (File.Exists(fullPath))
            {
                System.Xml.XmlTextReader reader = null;
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(BluetoothSettings));
                    reader = new System.Xml.XmlTextReader(fullPath);
                    settings = (BluetoothSettings)serializer.Deserialize(reader);

                    passed = true;
                }
                catch
                {
                    passed = false;
                }
                finally
                {
                    // The reader stays null if its constructor threw.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }

            return passed;
        }

        internal static void Clear(DeviceType deviceType)
        {
            string settingsFileName = Enum.GetName(typeof(DeviceType), deviceType) + ".XML";
            string fullPath = Path.Combine(ConfigurationPath, settingsFileName);
            // File.Delete does not throw for a missing file, and any other error is swallowed;
            // after Clear, Load returns false for that type.
            try
            {
                File.Delete(fullPath);
            }
            catch (Exception)
            {

            }
        }
    }
}
