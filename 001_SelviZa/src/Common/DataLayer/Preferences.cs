/*
 * Keeps application preferences in a static Settings instance and persists them as XML in the
 * user's personal folder. Save writes Current to the file; Load replaces Current from the file
 * and, by default, applies its locale to the calling thread's culture.
 */
namespace SelviZa.Common.DataLayer
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;

    public static class Preferences
    {
        public static int ConsolePrinterType = 1;
        public static Settings Current = new Settings();
        /// <summary>
        /// Save and Load both combine this with FileName, so changing FileName moves both reads and
        /// writes.
        /// </summary>
        static string ConfigurationPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static string FileName = "Preferences.xml";

        [Serializable]
        public class Settings
        {
            string locale = "en-US";

            public string Locale
            {
                get { return locale; }
                set { locale = value; }
            }
        }

        public static bool Save()
        { 
            bool saved = false;
            string fileName = Path.Combine(ConfigurationPath, FileName);
            XmlSerializer serializer = new XmlSerializer(typeof(Settings));

            // The writer is created outside the try, so a failure to create the file propagates to
            // the caller; only a serialization failure returns false.
            TextWriter writer = new StreamWriter(fileName);
            try
            {           
                serializer.Serialize(writer, Current);
                saved = true;
            }
            catch
            {
                saved = false;
            }
            finally
            {
                writer.Close();
            }
            return saved;
        }

        public static bool Load(bool set = true)
        {
            bool restored = false;
            string fileName = Path.Combine(ConfigurationPath, FileName);

            if (File.Exists(fileName))
            {
                XmlTextReader reader = null;
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Settings));
                    reader = new XmlTextReader(fileName);
                    // Prohibiting DTDs and clearing the resolver keep the reader from processing
                    // document type declarations or fetching external resources.
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    reader.XmlResolver = null;
                    // Current is replaced only when deserialization succeeds; on failure the
                    // previous settings stay and Load returns false.
                    Current = (Settings)serializer.Deserialize(reader);
                    restored = true;
                }
                catch
                {
                    restored = false;
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
                // Only the calling thread's cultures change, and a locale name the runtime does
                // not recognize throws here, outside the try.
                if (restored & set)
                {
                    // Set the threads current culture to the one in our preferences file
                    Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(Current.Locale);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(Current.Locale);
                }
            }

            return restored;
        } 
    }
}
