/*
 * Drives receipt and label printers for an Android app. A Printer object picks a device link
 * (Bluetooth, console, USB, built-in or none) from saved or passed-in settings. It turns the
 * abstract fonts A to X and the justifications into each printer model's command bytes and streams
 * text, barcodes and bitmaps through an ISerialCommunications device. Settings live in
 * PrinterConfiguration.XML in the Personal folder: Load reads them and Save writes them. Open
 * connects and sends the model's start-up bytes through Wake, the print calls follow, and Close
 * polls the model's status or an image counter before dropping the link. Every byte goes out
 * through Send, which drops output once CancelPrinting sets the shared cancel flag and pauses by
 * model; the last font sent is cached so lines in the same font skip the font command.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using Android.Graphics;
using SelviZa.BralaDex.BusinessLayer;
using Android.App;
using Android.Content;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer;
using SelviZa.Common.BusinessLayer.Interface;
using Android.OS;
using SelviZa.Utilities;

namespace SelviZa.BusinessLayer
{

    /// <summary>
    /// One instance holds one device link, its settings and the per-job state (open flag, cancel
    /// flag, image count, cached font). Open, the print calls and Close share that state only when
    /// they are made on the same instance.
    /// </summary>
    public class Printer
    {
        /// <summary>
        /// Device link through which every send, receive, open and close passes. It stays null when
        /// detection is off, when no Bluetooth address is known, or when the communication type
        /// builds no device; while it is null every send is dropped and returns false.
        /// </summary>
        private SelviZa.Common.BusinessLayer.Interface.ISerialCommunications printer;
        /// <summary>
        /// Owner object from the constructor. SetupPrinter and SelectPrinter cast it to an Android
        /// Activity, and Print(resourceId) reads string resources from it when it is a
        /// SelviZaActivity.
        /// </summary>
        private object parent;
        /// <summary>
        /// Set by CancelPrinting. While it is true, Send drops output unless told to override,
        /// Print, NewLine, Wake and the image loops do nothing, and Close stops waiting. It is
        /// cleared by Open with tries 0 and by Close.
        /// </summary>
        private bool cancelPrinting;
        /// <summary>
        /// True only while the public PrintImage is running; Send then skips its usual per-send
        /// pauses, keeping a short one for a few models. The public PrintImage resets it in its
        /// finally block.
        /// </summary>
        private bool printingImage;
        /// <summary>
        /// Images printed since Open, a note image counting three and any other image one.
        /// CanCloseSocket counts it down by one per poll for some models, so Close waits about a
        /// second per unit before closing.
        /// </summary>
        private int imagesPrinted;
        /// <summary>
        /// Folder holding PrinterConfiguration.XML, which Load reads, Save writes and Clear
        /// deletes.
        /// </summary>
        public static string ConfigurationPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        /// <summary>
        /// Last font SetFont sent. It starts as Font.None, so the first Print on an instance always
        /// sends a font command. FormatText reads it for the line width, and the image path resets
        /// it to None so the next line sends its font again.
        /// </summary>
        private Printer.Font CurrentFont { get; set; }
        /// <summary>
        /// True from a successful device Open until Close; while it is set, Open does nothing.
        /// </summary>
        private bool isOpen;
        /// <summary>
        /// Stops Open from starting a second attempt while one is running; it is cleared before
        /// each retry so the recursive call can pass the check.
        /// </summary>
        private bool attemptingToOpen;
        /// <summary>
        /// Lets the status-query models in CanCloseSocket send their query once per Close; Close
        /// clears it before polling starts.
        /// </summary>
        private bool sentQueryCommand;

        //used just to avoid bogus compiler warning
        private void FakeMethodToAvoidBogusCompilerWarning()
        {
            printer = null;
        }

        /// <summary>
        /// Abstract print styles. A to X equal the character codes of their letters ('A' is 0x41),
        /// so GetFont(string) and PrintFontSheet turn a letter into a font with a plain cast. Each
        /// model's Get*Font method maps a letter to that model's command bytes, and the
        /// Get*CharactersPerLine tables give its width. Most models repeat the same handful of
        /// styles across the 24 letters.
        /// </summary>
        public enum Font
        {
            /// <summary>
            /// The enum's default value. CurrentFont starts here, and no width table lists it, so a
            /// width lookup for it gives 0.
            /// </summary>
            None = 0,
            A = 0x41,
            B = 0x42,
            C = 0x43,
            D = 0x44,
            E = 0x45,
            F = 0x46,
            G = 0x47,
            H = 0x48,
            I = 0x49,
            J = 0x4A,
            K = 0x4B,
            L = 0x4C,
            M = 0x4D,
            N = 0x4E,
            O = 0x4F,
            P = 0x50,
            Q = 0x51,
            R = 0x52,
            S = 0x53,
            T = 0x54,
            U = 0x55,
            V = 0x56,
            W = 0x57,
            X = 0x58,
            /// <summary>
            /// These two share the values of N and M, so every switch treats them exactly as N and
            /// M.
            /// </summary>
            Bold0_85x11 = N,
            Bold0_55x10 = M,
            // A flag put on a font to print it bold where the printer can.
            BeingBolded = 0x100,
        }

        /// <summary>
        /// Left is 0, and it is what GetJustification returns for anything but C or R.
        /// </summary>
        public enum Justification
        {
            Left = 0,
            Center,
            Right
        }

        /// <summary>
        /// Read-only view of the cancel flag, so calling code can stop building a printout after
        /// CancelPrinting. It reads false again after Close or a fresh Open.
        /// </summary>
        public bool PrintingCancelled
        {
            get { return this.cancelPrinting; }
        }

        /// <summary>
        /// Changing it after construction affects only later casts: SetupPrinter through
        /// ReloadSettings, and Print(resourceId).
        /// </summary>
        public object Parent
        {
            get { return this.parent; }
            set { this.parent = value; }
        }

        /// <summary>
        /// Maps a device name to a model with GetType and then to display text. A name that no test
        /// recognises gives PrinterType.None and so the unknown label.
        /// </summary>
        public static string BrandName(string name)
        {
            return BrandName(GetType(name));
        }
        /// <summary>
        /// Display text per model. Any type without a case, None included, falls to the default
        /// label.
        /// </summary>
        public static string BrandName(PrinterType type)
        {
            string retMsg = "";
            switch (type)
            {
                case PrinterType.BB3: { retMsg = "Mango BB3"; break; }
                case PrinterType.IPCDPP250: { retMsg = "IPC DPP-250"; break; }
                case PrinterType.BB2: { retMsg = "Mango BB2"; break; }
                case PrinterType.PTB3: { retMsg = "Mango PTB3"; break; }
                case PrinterType.T: { retMsg = "BT-4"; break; }
                case PrinterType.WoosimPrinter: { retMsg = "WSP-MC350"; break; }
                case PrinterType.MiNiPrinter: { retMsg = "MiNi Thermal Printer"; break; }
                case PrinterType.IntermecPB51: { retMsg = "Intermec PB51"; break; }
                case PrinterType.IntermecPB21: { retMsg = "Intermec PB21"; break; }
                case PrinterType.IntermecPB42: { retMsg = "Intermec PB42"; break; }
                case PrinterType.PrintekMTP400: { retMsg = "Printek MTP400"; break; }
                case PrinterType.FieldPro_RT_43: { retMsg = "Field Pro RT 43"; break; }
                case PrinterType.ZebraP4T: { retMsg = "Zebra 4\" Mobile Printer"; break; }
                case PrinterType.ZebraMZ320: { retMsg = "Zebra MZ 320"; break; }
                case PrinterType.DatamaxONeilMF4T: { retMsg = "Datamax/O'Neil MF4Te"; break; }
                case PrinterType.CitizenCMP20: { retMsg = "Citizen CMP-10/20"; break; }
                case PrinterType.CitizenCMP30: { retMsg = "Citizen CMP-30"; break; }
                case PrinterType.PTB2: { retMsg = "Mango PTB2"; break; }
                case PrinterType.MeterTransfer: { retMsg = "Propane Meter BT"; break; }
                case PrinterType.MeterTransferV2: { retMsg = "Propane Meter BT v2"; break; }
                case PrinterType.MeterTransferIQ: { retMsg = "LCR.IQ Bluetooth"; break; }
                case PrinterType.StarMicronicsWSPi350: { retMsg = "Star Micronics WSP-i350"; break; }
                case PrinterType.StarMicronicsSMS220i: { retMsg = "Star Micronics SM-S220i"; break; }
                case PrinterType.SeikoDPUS445: { retMsg = "Seiko DPU-S445"; break; }
                case PrinterType.L51: { retMsg = "Mango BB4"; break; }
                case PrinterType.L52: { retMsg = "L52 / MP-A40 BT Printer"; break; }
                case PrinterType.SPRT432_2: { retMsg = "MTP-III"; break; }
                case PrinterType.IPCDPP350: { retMsg = "IPC DPP-350"; break; }
                case PrinterType.EpsonTMT20II: { retMsg = "EPSON TM-T20II"; break; }
                case PrinterType.MangoCardReader: { retMsg = "Mango Card Reader"; break; }
                case PrinterType.K329: { retMsg = "BTU-3"; break; }
                case PrinterType.POSTerminal: { retMsg = "Mango POS Terminal"; break; }
                case PrinterType.Persona: { retMsg = "Persona"; break; }
                default: { retMsg = "<< UNKNOWN >>"; break; }
            }
            return retMsg;
        }

        /// <summary>
        /// Logger for instance methods; the static GetType builds its own because it has no
        /// instance.
        /// </summary>
        private ILogging Log = Logging.SetupLogging();
        /// <summary>
        /// Prints a test page: a centred title in font N, the device name, the configured address,
        /// the current date and time, and the day's driver, then two blank lines. It neither opens
        /// nor closes the device. Any exception inside the try ends the page at that line and is
        /// only logged.
        /// </summary>
        internal void PrintShortSheet()
        {
            // This lookup sits before the try block, so an exception thrown here reaches the
            // caller instead of being logged.
            Employee driver = DataAccess.Database.Find<Employee>(DataAccess.TodaysRouteSettings.DriverEmployeeID);

            try
            {
                this.Print(Font.N, Justification.Center, "Test Print");
                this.Print(Font.A, Justification.Left, "Printer = " + this.printer.Name);
                this.Print(Font.A, Justification.Left, "MAC = " + Settings.MACAddress);
                this.Print(Font.A, Justification.Left, "Date/Time = " + DateHelper.CurrentTime.ToShortDateString() + " / " + DateHelper.CurrentTime.ToShortTimeString());
                this.Print(Font.A, Justification.Left, "Driver = " + driver.Name);
                this.NewLine();
                this.NewLine();
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.PrintShortSheet()", x, true);
            }
        }

        /// <summary>
        /// Tells if the printer is ready to print
        /// </summary>
        public bool ReadyToPrint
        {
            // Readiness is judged from configuration, not from an open link. Bluetooth needs only
            // a device object, console and built-in always count as ready, and USB, UsbLink or
            // None report false. It reads the handheld's configured communication type, so an
            // override passed to the constructor does not change the answer.
            get
            {
                bool retVal = false;

                switch (DataAccess.HandheldClassSettings.PrinterCommunication)
                {
                    case PrinterCommunicationType.Bluetooth:
                        retVal = (this.printer != null);
                        break;
                    case PrinterCommunicationType.Console:
                        retVal = true;
                        break;
                    case PrinterCommunicationType.BuiltIn:
                        retVal = true;
                        break;
                }

                return retVal;

            }
        }

        /// <summary>
        /// Current device settings. The constructor fills parts of it, Load replaces the whole
        /// object from the file, and Save writes it back.
        /// </summary>
        private PrinterSettings settings = new PrinterSettings();

        internal PrinterSettings Settings
        {
            get { return this.settings; }
            set { this.settings = value; }
        }

        /// <summary>
        /// Turns on the per-send pauses in Send. It is private and never reassigned, so the pauses
        /// depend only on whether an image is being printed.
        /// </summary>
        private bool useDelay = true;
        /// <summary>
        /// Extra attempts Open makes after the first, 100 ms apart: up to 21 attempts in all.
        /// </summary>
        private int PrintingRetries = 20;
        /// <summary>
        /// Creates a new Printer class with the values passed in
        /// </summary>
        /// <param name="macAddress"></param>
        /// <param name="type"></param>
        public Printer(object parent, string macAddress = "", PrinterType overrideType = PrinterType.None, PrinterCommunicationType overrideCommunicationType = PrinterCommunicationType.None, bool selectIfNull = true)
        {
            // With detection off, the constructor returns before storing parent or building a
            // device. Every later send is then dropped, Bluetooth readiness is false, and
            // Print(resourceId) prints an empty line because parent stays null.
            if (DataAccess.HandheldClassSettings.PrinterDetection == PrinterDetectionType.None)
            {
                return;
            }

            this.cancelPrinting = false;
            this.parent = parent;
            bool blueToothEnabled = false;

            try
            {
                // Read once here. A disabled adapter sends even an explicit address down the
                // saved-settings branch below, where it leads to device selection when
                // selectIfNull allows.
                blueToothEnabled = AndroidDevice.BluetoothEnabled;
                // An override communication type wins over the handheld's configured one; None
                // means the configuration is used.
                switch (overrideCommunicationType == PrinterCommunicationType.None ? DataAccess.HandheldClassSettings.PrinterCommunication : overrideCommunicationType)
                {
                    case PrinterCommunicationType.Bluetooth:
                        {
                            // Without an explicit address, or with Bluetooth off, the saved file
                            // is tried first and its address is used when it loads. Otherwise the
                            // device-picker activity is started if selectIfNull allows, and this
                            // object is left without a device.
                            if (macAddress.Length == 0 || !blueToothEnabled)
                            {
                                if (blueToothEnabled && this.Load())
                                {
                                    SetupPrinter();
                                }
                                else if (selectIfNull)
                                {
                                    SelectPrinter();
                                }
                            }
                            else
                            {
                                // An explicit address builds the device at once. The model type is
                                // set here only from overrideType; otherwise it stays whatever the
                                // settings object already holds.
                                this.Settings.CommunicationType = PrinterCommunicationType.Bluetooth;
                                if (overrideType != PrinterType.None)
                                {
                                    this.settings.Type = overrideType;
                                }
                                this.Settings.MACAddress = macAddress;
                                SetupPrinter();
                            }
                            break;
                        }
                    case PrinterCommunicationType.Console:
                        {
                            // Console and USB ignore overrideType and the saved file, so
                            // Settings.Type keeps the value of the freshly created settings
                            // object.
                            this.Settings.CommunicationType = PrinterCommunicationType.Console;
                            SetupPrinter();
                            break;
                        }
                    case PrinterCommunicationType.BuiltIn:
                        {
                            this.Settings.CommunicationType = PrinterCommunicationType.BuiltIn;
                            // Built-in accepts an override type, but SetupPrinter builds no device
                            // object for it.
                            if (overrideType != PrinterType.None)
                            {
                                this.settings.Type = overrideType;
                            }
                            SetupPrinter();
                            break;
                        }
                    case PrinterCommunicationType.USB:
                        {
                            this.Settings.CommunicationType = PrinterCommunicationType.USB;
                            SetupPrinter();
                            break;
                        }
                    case PrinterCommunicationType.UsbLink:
                        {
                            // Only the saved configuration is read (its printer's name); no device is made.
                            this.Load();
                            break;
                        }
                }
            }
            catch (Exception x)
            {
                // Errors from building the device or reading the file are logged and swallowed
                // here, so construction does not fail on them.
                Log.Error(LoggingType.Normal, "Error in Printer(object parent, string macAddress = \"\", PrinterType overrideType = PrinterType.None)", x, true);
            }
        }

        /// <summary>
        /// Builds the device object that matches Settings.CommunicationType, then copies the
        /// device's Name into Settings.Name so Save can store it. The constructor and
        /// ReloadSettings call it.
        /// </summary>
        private void SetupPrinter()
        {
            switch (this.Settings.CommunicationType)
            {
                case PrinterCommunicationType.Bluetooth:
                    {
                        // An empty address leaves the device unset.
                        if (this.Settings.MACAddress.Length > 0)
                        {
                            // The parent must be an Activity here; any other type throws
                            // InvalidCastException, which the constructor's catch logs.
                            this.printer = new BluetoothSerialDevice((Activity)this.parent, this.Settings.MACAddress);
                        }
                        break;
                    }
                case PrinterCommunicationType.Console:
                    {
                        this.printer = new ConsolePrinter();
                        break;
                    }
                case PrinterCommunicationType.USB:
                    {
                        // USB takes no address; the device is built from the parent activity
                        // alone.
                        this.printer = new UsbSerialDevice((Activity)this.parent);
                        break;
                    }
                case PrinterCommunicationType.BuiltIn:
                    {
                        break;
                    }
            }
            this.Settings.Name = this.printer.Name;
        }


        /// <summary>
        /// Starts the Bluetooth device list activity for a result, with
        /// Resource.Id.btnCancelPrinting as the request code. The choice comes back later through
        /// the parent activity, so this call sets nothing and returns false.
        /// </summary>
        private bool SelectPrinter()
        {
            bool retVal = false;

            if (this.parent != null)
            {
                Activity parent = (Activity)this.parent;
                parent.StartActivityForResult(typeof(BluetoothDevicesActivity), Resource.Id.btnCancelPrinting);
            }

            return retVal;
        }

        /// <summary>
        /// reads printer settings from file
        /// </summary>
        /// <returns></returns>
        private bool Load()
        {
            // The result is true only when the file exists and deserialises. A missing file or a
            // parse error leaves Settings untouched and returns false, which sends the Bluetooth
            // constructor path to device selection.
            bool retValue = false;
            try
            {
                string settingsFile = System.IO.Path.Combine(Printer.ConfigurationPath, "PrinterConfiguration.XML");

                XmlTextReader r = null;

                if (File.Exists(settingsFile))
                {
                    try
                    {

                        XmlSerializer xmlDeserializer = new XmlSerializer(typeof(PrinterSettings));
                        r = new XmlTextReader(settingsFile);
                        // With no resolver, the reader fetches no external DTD or entity that the
                        // file names.
                        r.XmlResolver = null;
                        // Replaces the whole settings object at once; it is assigned only after
                        // Deserialize returns, so a failed read never leaves a half-filled object.
                        this.Settings = (PrinterSettings)xmlDeserializer.Deserialize(r);
                        retValue = true;
                    }
                    catch (Exception x)
                    {
                        Log.Error(LoggingType.Normal, "Error reading printer configuration [ " + x.Message + " ] ", true);

                    }
                    finally
                    {
                        // The reader is closed even when deserialising fails, so the file handle
                        // is released.
                        if (r != null)
                        {
                            r.Close();
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.Load()", x, true);
            }
            return retValue;
        }

        /// <summary>
        /// dumps printer settings to file
        /// </summary>
        private bool Save()
        {
            // Returns false when opening or writing the file fails. StreamWriter with only a path
            // overwrites the file, so each save replaces the previous one entirely.
            bool retVal = true;

            try
            {
                string settingsFile = System.IO.Path.Combine(Printer.ConfigurationPath, "PrinterConfiguration.XML");

                XmlSerializer xmlSerializer = new XmlSerializer(typeof(PrinterSettings));
                TextWriter r = null;
                try
                {
                    r = new StreamWriter(settingsFile);
                    xmlSerializer.Serialize(r, this.Settings);
                }
                catch (Exception x)
                {
                    Log.Error(LoggingType.Normal, "Error saving printer configuration [ " + x.Message + " ] ", true);
                    retVal = false;
                }
                finally
                {
                    if (r != null)
                    {
                        r.Close();
                    }
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.Save()", x, true);
            }

            return retVal;
        }

        /// <summary>
        /// Deletes the saved settings, so the next Load returns false and the Bluetooth constructor
        /// path turns to device selection. File.Delete does not throw for a missing file, so an
        /// already absent file still counts as success.
        /// </summary>
        public static bool Clear()
        {
            bool retVal = true;

            string settingsFile = System.IO.Path.Combine(Printer.ConfigurationPath, "PrinterConfiguration.XML");

            try
            {
                File.Delete(settingsFile);
            }
            catch
            {

                retVal = false;
            }


            return retVal;
        }

        /// <summary>
        /// Builds a Printer for the chosen address, which creates the device and copies its Name
        /// into the settings, then saves those settings for later Load calls. If the handheld is
        /// not set to Bluetooth, or Bluetooth is off, the address is not applied and whatever
        /// settings the constructor ended with are saved.
        /// </summary>
        internal static bool SetBluetoothPrinter(object parentForm, string macAddress)
        {
            Printer printer = new Printer(parentForm, macAddress);

            return printer.Save();
        }

        /// <summary>
        /// sends length bytes from the buffer to the printer
        /// </summary>
        /// <param name="buffer">buffer to read from</param>
        /// <param name="length">number of bytes to send</param>
        /// <returns></returns>
        public bool Send(byte[] printArray, bool overrideCancelPrinting = false)
        {
            // Sends the whole array. A null array throws here, outside the inner method's try, and
            // reaches the caller.
            return this.Send(printArray, 0, printArray.Length, overrideCancelPrinting);
        }

        /// <summary>
        /// sends length bytes from the buffer to the printer
        /// </summary>
        /// <param name="buffer">buffer to read from</param>
        /// <param name="length">number of bytes to send</param>
        /// <returns></returns>
        public bool Send(byte[] printArray, int offset, int numberOfBytes, bool overrideCancelPrinting = false)
        {
            // Returns the device's own result, or false when printing is cancelled (unless
            // overrideCancelPrinting is set) or when there is no device object. After a send it
            // pauses by model: PTB2 and POSTerminal wait 150 ms, so a Print line made of font
            // command, text and line feed costs about 450 ms on them.
            bool retValue = false;

            try
            {
                if ((!cancelPrinting || overrideCancelPrinting) && printer != null)
                {
                    retValue = printer.Send(printArray, offset, numberOfBytes);

                    // The pauses apply only outside image printing, and types without a case get
                    // none. Because useDelay never changes, the else branch runs only while
                    // printingImage is set, keeping a 20 ms pause per send for T, L51, L52 and
                    // WoosimPrinter.
                    if (!printingImage && useDelay)
                    {
                        switch (settings.Type)
                        {
                            case PrinterType.PTB2:
                            case PrinterType.POSTerminal:
                            {
                                Thread.Sleep(150);
                                break;
                            }
                            case PrinterType.PTB3:
                            case PrinterType.BB3:
                            case PrinterType.BB2:
                            case PrinterType.EpsonTMT20II:
                            case PrinterType.K329:
                                {
                                    Thread.Sleep(50);
                                    break;
                                }
                            case PrinterType.L51: { Thread.Sleep(50); break; }
                            case PrinterType.T:
                            case PrinterType.L52:
                            case PrinterType.WoosimPrinter:
                                {
                                    Thread.Sleep(20);
                                    break;
                                }
                            case PrinterType.MeterTransfer: { Thread.Sleep(150); break; }
                        }
                    }
                    else if (settings.Type == PrinterType.T ||
                            settings.Type == PrinterType.L51 ||
                        settings.Type == PrinterType.L52 ||
                        settings.Type == PrinterType.WoosimPrinter)
                    {
                        ///need to delay more for no delay printers
                        Thread.Sleep(20);
                    }
                }

            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.FormatText(byte[] printArray, int offset, int numberOfBytes, bool overrideCancelPrinting = false)", x, true);
            }

            return retValue;
        }

        /// <summary>
        /// formats a string to the length of the column with the specified justification
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="justification"></param>
        /// <param name="columnWidth"></param>
        /// <returns></returns>
        public string Column(string buffer, Printer.Justification justification, int columnWidth, bool wrap = false)
        {
            // Fits text into a fixed-width cell. Text longer than the cell is cut to columnWidth
            // whatever the justification, and shorter text is padded. Center puts the odd space on
            // the right: "abc" in 8 gets (8 - 3) / 2 = 2 spaces in front, then PadRight(8) gives "
            // abc   ". A null buffer throws inside the try, is logged, and null is returned.
            string retValue = buffer;
            try
            {
                if (buffer.Length > columnWidth)
                {
                    retValue = buffer.Substring(0, columnWidth);
                }
                else
                {
                    switch (justification)
                    {
                        case Justification.Left:
                            {
                                if (buffer.Length < columnWidth)
                                {
                                    retValue = buffer.PadRight(columnWidth);
                                }

                                break;
                            }
                        case Justification.Center:
                            {
                                if (buffer.Length < columnWidth)
                                {
                                    int leftPadding = (columnWidth - buffer.Length) / 2;

                                    retValue = buffer.PadLeft(leftPadding + buffer.Length).PadRight(columnWidth);
                                }
                                break;
                            }
                        case Justification.Right:
                            {
                                if (buffer.Length < columnWidth)
                                {
                                    retValue = buffer.PadLeft(columnWidth);
                                }

                                break;
                            }
                    }
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.FormatText(string buffer, Justification justification, int columnWidth)", x, true);
            }

            return retValue;
        }

        /// <summary>
        /// Formats a string resource with String.Format. This works only when parent is a
        /// SelviZaActivity; otherwise the method prints an empty line in the given font. A format
        /// and argument mismatch throws FormatException out of this method, which has no try.
        /// </summary>
        public bool Print(Font font, Justification justification, int resourceId, params object[] args)
        {
            bool retValue = false;

            if (this.parent != null && typeof(SelviZaActivity).IsAssignableFrom(this.parent.GetType()))
            {
                string format = ((SelviZaActivity)this.parent).GetString(resourceId);

                string message = String.Format(format, args);

                retValue = Print(font, justification, message);
            }
            else
            {
                retValue = this.Print(font, justification, "");
            }
            return retValue;
        }

        /// <summary>
        /// Shorthand that always ends the line.
        /// </summary>
        public bool Print(Font font, Justification justification, string text)
        {
            return this.Print(font, justification, text, true);
        }

        public bool Print(Font font, Justification justification, string text, bool addLineFeed)
        {
            // Order matters here: SetFont runs first because FormatText reads CurrentFont for the
            // line width. The text is then encoded and sent, and the line feed follows only when
            // every earlier step succeeded; a failed font command stops the text from being sent.
            bool success = false;
            Log.Debug(LoggingType.Normal, "Print - START - text = " + text, true);
            try
            {
                if (!cancelPrinting)
                {
                    success = SetFont(font);
                    // Code page 437 gives one byte per character, so the padding FormatText adds
                    // in characters matches the bytes sent; characters the code page lacks are
                    // replaced.
                    byte[] b = Encoding.GetEncoding(437).GetBytes(FormatText(text, justification));
                    success = success && Send(b);

                    if (success && addLineFeed)
                    {
                        success = success && NewLine();
                    }
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.FormatText(Font font, Justification justification, string text)", x, true);
            }

            Log.Debug(LoggingType.Normal, "Print - END - success = " + success.ToString(), true);
            return success;
        }

        /// <summary>
        /// sets the font in the printer and if applicable saves the font parameter in the Printer class
        /// </summary>
        /// <param name="font"></param>
        /// <returns></returns>
        private bool SetFont(Font font)
        {
            // Skips the command when the requested font equals the cached one, unless
            // Settings.RequireFontWithEachLine asks for it on every line. The cache is updated
            // before sending. Models whose font lookup yields no bytes count as success without
            // sending anything.
            bool result = false;
            if (this.CurrentFont != font || Settings.RequireFontWithEachLine)
            {
                this.CurrentFont = font;

                var b = this.GetFont(font);

                if (b.Length > 0)
                {
                    result = Send(b);
                }
                else
                {
                    // do nothing and return true
                    result = true;
                }
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// selects the approriate font function for the printer type
        /// </summary>
        /// <param name="font"></param>
        /// <returns></returns>
        private byte[] GetFont(Font font)
        {
            // Drops the bold flag, then picks the model's byte builder. Models without a case,
            // such as Persona or MeterTransferV2, get an empty array, which SetFont treats as
            // success. GetPB42Font and GetOneilFont send part of their command themselves before
            // returning, so this lookup can itself put bytes on the wire.
            font &= ~Font.BeingBolded;
            byte[] retValue = new byte[0];
            switch (this.Settings.Type)
            {
                case PrinterType.T:
                case PrinterType.StarMicronicsWSPi350:
                case PrinterType.SeikoDPUS445:
                case PrinterType.StarMicronicsSMS220i:
                case PrinterType.L51:
                case PrinterType.L52:
                    {
                        retValue = this.GetBT4Font(font);
                        break;
                    }
                case PrinterType.PTB3:
                case PrinterType.SPRT432_2:
                case PrinterType.IPCDPP350:
                case PrinterType.MiNiPrinter:
                case PrinterType.BB3:
                case PrinterType.IPCDPP250:
                case PrinterType.EpsonTMT20II:
                case PrinterType.K329:
                case PrinterType.WoosimPrinter:
                case PrinterType.POSTerminal:
                    {
                        retValue = this.GetPTB3Font(font);
                        break;
                    }
                case PrinterType.ZebraP4T:
                case PrinterType.ZebraMZ320:
                    {
                        retValue = this.GetZebraFont(font);
                        break;
                    }
                case PrinterType.FieldPro_RT_43:
                case PrinterType.PrintekMTP400:
                    {
                        retValue = this.GetFieldProRT43Font(font);
                        break;
                    }
                case PrinterType.DatamaxONeilMF4T:
                case PrinterType.IntermecPB21:
                case PrinterType.IntermecPB51:
                    {
                        retValue = this.GetOneilFont(font);
                        break;
                    }
                case PrinterType.IntermecPB42:
                    {
                        retValue = this.GetPB42Font(font);
                        break;
                    }
                case PrinterType.CitizenCMP20:
                case PrinterType.CitizenCMP30:
                case PrinterType.PTB2:
                case PrinterType.BB2:
                    {
                        retValue = this.GetCMPFont(font);
                        break;
                    }
                case PrinterType.MeterTransfer:
                    {
                        retValue = this.GetMeterFont(font);
                        break;
                    }
            }
            return retValue;
        }

        /// <summary>
        /// returns the number of characters per line for the configured font and printer type
        /// </summary>
        /// <param name="font"></param>
        /// <returns></returns>
        public int GetCharactersPerLine(Font font = Font.A)
        {
            // Width in characters for a font on the configured model; FormatText, PrintWrap,
            // SeparatorLine, PrintMessages and the font sheet all depend on it. Models with no
            // case return 0, which turns off FormatText's padding and makes separator lines empty.
            // The grouping differs from GetFont: IPCDPP250 shares PTB3's font bytes but has its
            // own table, and the three models built by GetOneilFont each have their own widths.
            font &= ~Font.BeingBolded;
            int charactersPerLine = 0;

            switch (this.Settings.Type)
            {
                case PrinterType.L51:
                    charactersPerLine = this.GetL51CharactersPerLine(font);
                    break;
                case PrinterType.T:
                case PrinterType.L52:
                    charactersPerLine = this.GetBT4CharactersPerLine(font);
                    break;
                case PrinterType.SeikoDPUS445:
                    charactersPerLine = this.GetSeikoDPUS445CharactersPerLine(font);
                    break;
                case PrinterType.PTB3:
                case PrinterType.SPRT432_2:
                case PrinterType.IPCDPP350:
                case PrinterType.MiNiPrinter:
                case PrinterType.BB3:
                case PrinterType.EpsonTMT20II:
                case PrinterType.K329:
                case PrinterType.WoosimPrinter:
                case PrinterType.POSTerminal:
                    charactersPerLine = this.GetPTB3CharactersPerLine(font);
                    break;
                case PrinterType.ZebraP4T:
                case PrinterType.ZebraMZ320:
                    charactersPerLine = this.GetZebraCharactersPerLine(font);
                    break;
                case PrinterType.FieldPro_RT_43:
                case PrinterType.PrintekMTP400:
                    charactersPerLine = this.GetFieldProRT43CharactersPerLine(font);
                    break;
                case PrinterType.IntermecPB21:
                    charactersPerLine = this.GetIntermec2InchCharactersPerLine(font);
                    break;
                case PrinterType.IntermecPB42:
                    charactersPerLine = this.GetPB42CharactersPerLine(font);
                    break;
                case PrinterType.IntermecPB51:
                    charactersPerLine = this.GetPB51InchCharactersPerLine(font);
                    break;
                case PrinterType.DatamaxONeilMF4T:
                    charactersPerLine = this.GetOneil4InchCharactersPerLine(font);
                    break;
                case PrinterType.IPCDPP250:
                    charactersPerLine = this.GetIPCDPP250CharactersPerLine(font);
                    break;
                case PrinterType.CitizenCMP20:
                case PrinterType.PTB2:
                case PrinterType.BB2:
                    charactersPerLine = this.GetCMPCharactersPerLine(font);
                    break;
                case PrinterType.CitizenCMP30:
                    charactersPerLine = this.GetCMP30CharactersPerLine(font);
                    break;
                case PrinterType.MeterTransfer:
                    charactersPerLine = this.GetMeterCharsPerLine(font);
                    break;
                case PrinterType.StarMicronicsSMS220i:
                    charactersPerLine = this.GetStarMicronicsSMS220iCharactersPerLine(font);
                    break;
                case PrinterType.StarMicronicsWSPi350:
                    charactersPerLine = this.GetStarMicronicsWSPi350CharactersPerLine(font);
                    break;
                case PrinterType.Persona:
                    // The USB page printer takes no font commands: one font, 96 a line (the daily transaction report's width).
                    charactersPerLine = 96;
                    break;
            }
            return charactersPerLine;
        }
        /// <summary>
        /// The width follows the two bytes GetPB42Font varies. With 'm' after 'w' and 15 after 0x1D
        /// the width is 58; '+' with 15 gives 43, 'm' with 14 gives 29, and '+' with 14 gives 21.
        /// The 'H' byte, 1 or 2, does not change it. S sits in the 43 group and T in the 29 group.
        /// </summary>
        private int GetPB42CharactersPerLine(Font font)
        {
            int charactersPerLine = 0;
            switch (font)
            {
                case Font.A:
                case Font.C:
                case Font.I:
                case Font.K:
                case Font.Q:
                case Font.U:
                    {
                        charactersPerLine = 58;
                        break;
                    }
                case Font.B:
                case Font.D:
                case Font.J:
                case Font.L:
                case Font.R:
                case Font.S:
                case Font.V:
                    {
                        charactersPerLine = 43;
                        break;
                    }
                case Font.E:
                case Font.G:
                case Font.M:
                case Font.O:
                case Font.T:
                case Font.W:
                    {
                        charactersPerLine = 29;
                        break;
                    }
                case Font.F:
                case Font.H:
                case Font.N:
                case Font.P:
                case Font.X:
                    {
                        charactersPerLine = 21;
                        break;
                    }
            }
            return charactersPerLine;
        }

        /// <summary>
        /// Fixed at 35 whatever the font.
        /// </summary>
        private int GetMeterCharsPerLine(Font font)
        {
            return 35; //configurations not supported yet
        }

        /// <summary>
        /// Fonts whose GetOneilFont command has 15 after 0x1D get 38 characters, and those with 14
        /// get 19; the 'H' and 'D' bytes leave the width alone. The Oneil and PB51 tables below use
        /// the same split at 75/37 and 80/40.
        /// </summary>
        private int GetIntermec2InchCharactersPerLine(Font font)
        {
            int charactersPerLine = 0;
            switch (font)
            {
                case Font.A:
                case Font.B:
                case Font.C:
                case Font.D:
                case Font.Q:
                case Font.R:
                    {
                        charactersPerLine = 38;
                        break;
                    }
                case Font.E:
                case Font.F:
                case Font.G:
                case Font.H:
                case Font.S:
                case Font.T:
                    {
                        charactersPerLine = 19;
                        break;
                    }
                case Font.I:
                case Font.J:
                case Font.K:
                case Font.L:
                case Font.U:
                case Font.V:
                    {
                        charactersPerLine = 38;
                        break;
                    }
                case Font.M:
                case Font.N:
                case Font.O:
                case Font.P:
                case Font.W:
                case Font.X:
                    {
                        charactersPerLine = 19;
                        break;
                    }
            }
            return charactersPerLine;
        }

        /// <summary>
        /// Same letter grouping as the 2-inch table, at 75 and 37.
        /// </summary>
        private int GetOneil4InchCharactersPerLine(Font font)
        {
            int charactersPerLine = 0;
            switch (font)
            {
                case Font.A:
                case Font.B:
                case Font.C:
                case Font.D:
                case Font.Q:
                case Font.R:
                    {
                        charactersPerLine = 75;
                        break;
                    }
                case Font.E:
                case Font.F:
                case Font.G:
                case Font.H:
                case Font.S:
                case Font.T:
                    {
                        charactersPerLine = 37;
                        break;
                    }
                case Font.I:
                case Font.J:
                case Font.K:
                case Font.L:
                case Font.U:
                case Font.V:
                    {
                        charactersPerLine = 75;
                        break;
                    }
                case Font.M:
                case Font.N:
                case Font.O:
                case Font.P:
                case Font.W:
                case Font.X:
                    {
                        charactersPerLine = 37;
                        break;
                    }
            }
            return charactersPerLine;
        }

        /// <summary>
        /// Same grouping again, at 80 and 40.
        /// </summary>
        private int GetPB51InchCharactersPerLine(Font font)
        {
            int charactersPerLine = 0;
            switch (font)
            {
                case Font.A:
                case Font.B:
                case Font.C:
                case Font.D:
                case Font.Q:
                case Font.R:
                    {
                        charactersPerLine = 80;
                        break;
                    }
                case Font.E:
                case Font.F:
                case Font.G:
                case Font.H:
                case Font.S:
                case Font.T:
                    {
                        charactersPerLine = 40;
                        break;
                    }
                case Font.I:
                case Font.J:
                case Font.K:
                case Font.L:
                case Font.U:
                case Font.V:
                    {
                        charactersPerLine = 80;
                        break;
                    }
                case Font.M:
                case Font.N:
                case Font.O:
                case Font.P:
                case Font.W:
                case Font.X:
                    {
                        charactersPerLine = 40;
                        break;
                    }
            }
            return charactersPerLine;
        }

        private int GetZebraCharactersPerLine(Font font)
        {
            int charactersPerLine = 0;
            switch (font)
            {
                case Font.A:
                case Font.B:
                case Font.C:
                case Font.D:
                case Font.Q:
                case Font.R:
                    {
                        charactersPerLine = DataAccess.HandheldClassSettings.DefaultPrinterWidth == 3 ? 43 : 62;
                        break;
                    }
                case Font.E:
                case Font.F:
                case Font.G:
                case Font.H:
                case Font.S:
                case Font.T:
                    {
                        charactersPerLine = DataAccess.HandheldClassSettings.DefaultPrinterWidth == 3 ? 21 : 31;
                        break;
                    }
                case Font.I:
                case Font.J:
                case Font.K:
                case Font.L:
                case Font.U:
                case Font.V:
                    {
                        charactersPerLine = DataAccess.HandheldClassSettings.DefaultPrinterWidth == 3 ? 43 : 62;
                        break;
                    }
                case Font.M:
                case Font.N:
                case Font.O:
                case Font.P:
                case Font.W:
                case Font.X:
                    {
                        charactersPerLine = DataAccess.HandheldClassSettings.DefaultPrinterWidth == 3 ? 21 : 31;
                        break;
                    }
            }
            return charactersPerLine;
        }

        /// <summary>
        /// 32 for every font. GetCMPFont never sets the 0x20 bit that GetPTB3Font's comments call
        /// double width, so no font changes the count.
        /// </summary>
        private int GetCMPCharactersPerLine(Font font)
        {
            int charactersPerLine = 32;
            return charactersPerLine;
        }

        private int GetIPCDPP250CharactersPerLine(Font font)
        {
            int charactersPerLine = 0;
            switch (font)
            {
                case Font.A:
                case Font.B:
                case Font.C:
                case Font.D:
                    {
                        charactersPerLine = 32;
                        break;
                    }
                case Font.Q:
                case Font.R:
                    {
                        charactersPerLine = 42;
                        break;
                    }
                case Font.E:
                case Font.F:
                case Font.G:
                case Font.H:
                    {
                        charactersPerLine = 16;
                        break;
                    }
                case Font.S:
                case Font.T:
                    {
                        charactersPerLine = 21;
                        break;
                    }
                case Font.I:
                case Font.J:
                case Font.K:
                case Font.L:
                    {
                        charactersPerLine = 32;
                        break;
                    }
                case Font.U:
                case Font.V:
                    {
                        charactersPerLine = 42;
                        break;
                    }
                case Font.M:
                case Font.N:
                case Font.O:
                case Font.P:
                    {
                        charactersPerLine = 16;
                        break;
                    }
                case Font.W:
                case Font.X:
                    {
                        charactersPerLine = 21;
                        break;
                    }
            }

            return charactersPerLine;
        }

        /// <summary>
        /// 48 for every font.
        /// </summary>
        private int GetCMP30CharactersPerLine(Font font)
        {
            int charactersPerLine = 48;
            return charactersPerLine;
        }

        private int GetPTB3CharactersPerLine(Font font)
        {
            int charactersPerLine = 0;
            switch (font)
            {
                case Font.A:
                case Font.B:
                case Font.C:
                case Font.D:
                    {
                        charactersPerLine = 48;
                        break;
                    }
                case Font.E:
                case Font.F:
                case Font.G:
                case Font.H:
                    {
                        charactersPerLine = 24;
                        break;
                    }
                case Font.I:
                case Font.J:
                case Font.K:
                case Font.L:
                    {
                        charactersPerLine = 48;
                        break;
                    }
                case Font.M:
                case Font.N:
                case Font.O:
                case Font.P:
                    {
                        charactersPerLine = 24;
                        break;
                    }
                case Font.Q:
                    {
                        charactersPerLine = 64;
                        break;
                    }
                case Font.R:
                    {
                        charactersPerLine = 64;
                        break;
                    }
                case Font.S:
                    {
                        charactersPerLine = 32;
                        break;
                    }
                case Font.T:
                    {
                        charactersPerLine = 32;
                        break;
                    }
                case Font.U:
                    {
                        charactersPerLine = 64;
                        break;
                    }
                case Font.V:
                    {
                        charactersPerLine = 64;
                        break;
                    }
                case Font.W:
                    {
                        charactersPerLine = 32;
                        break;
                    }
                case Font.X:
                    {
                        charactersPerLine = 32;
                        break;
                    }
            }

            return charactersPerLine;
        }

        /// <summary>
        /// Same letter grouping as the BT4 table, at 32 and 16.
        /// </summary>
        private int GetStarMicronicsSMS220iCharactersPerLine(Font font)
        {
            int charactersPerLine = 0;

            switch (font)
            {
                case Font.A:
                case Font.B:
                case Font.C:
                case Font.D:
                case Font.Q:
                case Font.R:
                    {
                        charactersPerLine = 32;
                        break;
                    }
                case Font.E:
                case Font.F:
                case Font.G:
                case Font.H:
                case Font.S:
                case Font.T:
                    {
                        charactersPerLine = 16;
                        break;
                    }
                case Font.I:
                case Font.J:
                case Font.K:
                case Font.L:
                case Font.U:
                case Font.V:
                    {
                        charactersPerLine = 32;
                        break;
                    }
                case Font.M:
                case Font.N:
                case Font.O:
                case Font.P:
                case Font.W:
                case Font.X:
                    {
                        charactersPerLine = 16;
                        break;
                    }
            }

            return charactersPerLine;
        }

        /// <summary>
        /// Same grouping as the BT4 table, at 48 and 24.
        /// </summary>
        private int GetStarMicronicsWSPi350CharactersPerLine(Font font)
        {
            int charactersPerLine = 0;

            switch (font)
            {
                case Font.A:
                case Font.B:
                case Font.C:
                case Font.D:
                case Font.Q:
                case Font.R:
                    {
                        charactersPerLine = 48;
                        break;
                    }
                case Font.E:
                case Font.F:
                case Font.G:
                case Font.H:
                case Font.S:
                case Font.T:
                    {
                        charactersPerLine = 24;
                        break;
                    }
                case Font.I:
                case Font.J:
                case Font.K:
                case Font.L:
                case Font.U:
                case Font.V:
                    {
                        charactersPerLine = 48;
                        break;
                    }
                case Font.M:
                case Font.N:
                case Font.O:
                case Font.P:
                case Font.W:
                case Font.X:
                    {
                        charactersPerLine = 24;
                        break;
                    }
            }

            return charactersPerLine;
        }

        /// <summary>
        /// Same grouping as the BT4 table, at 52 and 26.
        /// </summary>
        private int GetSeikoDPUS445CharactersPerLine(Font font)
        {
            int charactersPerLine = 0;
            switch (font)
            {
                case Font.A:
                case Font.B:
                case Font.C:
                case Font.D:
                case Font.Q:
                case Font.R:
                    {
                        charactersPerLine = 52;
                        break;
                    }
                case Font.E:
                case Font.F:
                case Font.G:
                case Font.H:
                case Font.S:
                case Font.T:
                    {
                        charactersPerLine = 26;
                        break;
                    }
                case Font.I:
                case Font.J:
                case Font.K:
                case Font.L:
                case Font.U:
                case Font.V:
                    {
                        charactersPerLine = 52;
                        break;
                    }
                case Font.M:
                case Font.N:
                case Font.O:
                case Font.P:
                case Font.W:
                case Font.X:
                    {
                        charactersPerLine = 26;
                        break;
                    }
            }
            return charactersPerLine;
        }

        /// <summary>
        /// Fonts to which GetBT4Font gives the double-width bit 0x20 (E to H, M to P, S, T, W, X)
        /// get 34 characters; the rest get 69.
        /// </summary>
        private int GetBT4CharactersPerLine(Font font)
        {
            int charactersPerLine = 0;
            switch (font)
            {
                case Font.A:
                case Font.B:
                case Font.C:
                case Font.D:
                case Font.Q:
                case Font.R:
                    {
                        charactersPerLine = 69;
                        break;
                    }
                case Font.E:
                case Font.F:
                case Font.G:
                case Font.H:
                case Font.S:
                case Font.T:
                    {
                        charactersPerLine = 34;
                        break;
                    }
                case Font.I:
                case Font.J:
                case Font.K:
                case Font.L:
                case Font.U:
                case Font.V:
                    {
                        charactersPerLine = 69;
                        break;
                    }
                case Font.M:
                case Font.N:
                case Font.O:
                case Font.P:
                case Font.W:
                case Font.X:
                    {
                        charactersPerLine = 34;
                        break;
                    }
            }
            return charactersPerLine;
        }

        /// <summary>
        /// Same values as the BT4 table. L51 has its own method here, while GetFont builds its
        /// bytes with GetBT4Font.
        /// </summary>
        private int GetL51CharactersPerLine(Font font)
        {
            int charactersPerLine = 0;
            switch (font)
            {
                case Font.A:
                case Font.B:
                case Font.C:
                case Font.D:
                case Font.Q:
                case Font.R:
                    {
                        charactersPerLine = 69;
                        break;
                    }
                case Font.E:
                case Font.F:
                case Font.G:
                case Font.H:
                case Font.S:
                case Font.T:
                    {
                        charactersPerLine = 34;
                        break;
                    }
                case Font.I:
                case Font.J:
                case Font.K:
                case Font.L:
                case Font.U:
                case Font.V:
                    {
                        charactersPerLine = 69;
                        break;
                    }
                case Font.M:
                case Font.N:
                case Font.O:
                case Font.P:
                case Font.W:
                case Font.X:
                    {
                        charactersPerLine = 34;
                        break;
                    }
            }
            return charactersPerLine;
        }

        /// <summary>
        /// Among the letters GetFieldProRT43Font handles, those sending 'd' after the byte 18 get
        /// 66 and those sending 'D' get 33.
        /// </summary>
        private int GetFieldProRT43CharactersPerLine(Font font)
        {
            int charactersPerLine = 0;
            switch (font)
            {
                case Font.A:
                case Font.B:
                case Font.C:
                case Font.D:
                case Font.Q:
                case Font.R:
                    {
                        charactersPerLine = 66;
                        break;
                    }
                case Font.E:
                case Font.F:
                case Font.G:
                case Font.H:
                case Font.S:
                case Font.T:
                    {
                        charactersPerLine = 33;
                        break;
                    }
                case Font.I:
                case Font.J:
                case Font.K:
                case Font.L:
                case Font.U:
                case Font.V:
                    {
                        charactersPerLine = 66;
                        break;
                    }
                case Font.M:
                case Font.N:
                case Font.O:
                case Font.P:
                case Font.W:
                case Font.X:
                    {
                        charactersPerLine = 33;
                        break;
                    }
            }
            return charactersPerLine;
        }

        /// <summary>
        /// returns font string for Zebra printers
        /// </summary>
        /// <param name="font"></param>
        /// <returns></returns>
        private byte[] GetZebraFont(Font font)
        {
            string fontString = "";
            string lineEnding = "\r\n";
            switch (font)
            {
                case Font.A:
                case Font.Q:
                    {
                        fontString = "! U1 SETLP 7 0 24" + lineEnding + "! U1 SETBOLD 0" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 0 0" + lineEnding;
                        break;
                    }
                case Font.B:
                case Font.R:
                    {
                        fontString = "! U1 SETLP 7 0 24" + lineEnding + "! U1 SETBOLD 1" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 0 0" + lineEnding;
                        break;
                    }
                case Font.C:
                    {
                        fontString = "! U1 SETLP 7 0 24" + lineEnding + "! U1 SETBOLD 0" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 0 0" + lineEnding;
                        break;
                    }
                case Font.D:
                    {
                        fontString = "! U1 SETLP 7 0 24" + lineEnding + "! U1 SETBOLD 1" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 0 0" + lineEnding;
                        break;
                    }
                case Font.E:
                case Font.S:
                    {
                        fontString = "! U1 SETLP 7 0 24" + lineEnding + "! U1 SETBOLD 0" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 2 1" + lineEnding;
                        break;
                    }
                case Font.F:
                case Font.T:
                    {
                        fontString = "! U1 SETLP 7 0 24" + lineEnding + "! U1 SETBOLD 1" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 2 1" + lineEnding;
                        break;
                    }
                case Font.G:
                    {
                        fontString = "! U1 SETLP 7 0 24" + lineEnding + "! U1 SETBOLD 0" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 2 1" + lineEnding;
                        break;
                    }
                case Font.H:
                    {
                        fontString = "! U1 SETLP 7 0 24" + lineEnding + "! U1 SETBOLD 1" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 2 1" + lineEnding;
                        break;
                    }
                case Font.I:
                case Font.U:
                    {
                        fontString = "! U1 SETLP 7 0 48" + lineEnding + "! U1 SETBOLD 0" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 1 2" + lineEnding;
                        break;
                    }
                case Font.J:
                case Font.V:
                    {
                        fontString = "! U1 SETLP 7 0 48" + lineEnding + "! U1 SETBOLD 1" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 1 2" + lineEnding;
                        break;
                    }
                case Font.K:
                    {
                        fontString = "! U1 SETLP 7 0 48" + lineEnding + "! U1 SETBOLD 0" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 1 2" + lineEnding;
                        break;
                    }
                case Font.L:
                    {
                        fontString = "! U1 SETLP 7 0 48" + lineEnding + "! U1 SETBOLD 1" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 1 2" + lineEnding;
                        break;
                    }
                case Font.M:
                case Font.W:
                    {
                        fontString = "! U1 SETLP 7 0 48" + lineEnding + "! U1 SETBOLD 0" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 2 2" + lineEnding;
                        break;
                    }
                case Font.N:
                case Font.X:
                    {
                        fontString = "! U1 SETLP 7 0 48" + lineEnding + "! U1 SETBOLD 1" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 2 2" + lineEnding;
                        break;
                    }
                case Font.O:
                    {
                        fontString = "! U1 SETLP 7 0 48" + lineEnding + "! U1 SETBOLD 0" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 2 2" + lineEnding;
                        break;
                    }
                case Font.P:
                    {
                        fontString = "! U1 SETLP 7 0 48" + lineEnding + "! U1 SETBOLD 1" + lineEnding + "! U1 SETSP 0" + lineEnding + "! U1 SETLF 5" + lineEnding + "! U1 SETMAG 2 2" + lineEnding;
                        break;
                    }
            }

            return Encoding.ASCII.GetBytes(fontString);
        }

        /// <summary>
        ///  returns font string for MeterTransfer printers
        /// </summary>
        /// <param name="font"></param>
        /// <returns></returns>
        private byte[] GetMeterFont(Font font)
        {///Not supported yet
            // An empty command, which SetFont counts as success without sending anything.
            return new byte[] { };
        }

        private byte[] GetCMPFont(Font font)
        {
            // Returns 0x1B 0x21 and a style byte built by adding the bits named in the case
            // comments: 0x8 for bold and 0x10 for the others. J, for example, gives 0x8 + 0x10 =
            // 0x18. A, C, E, G, Q, S and any unlisted font leave the byte at 0.
            byte fontByte = 0;
            switch (font)
            {
                case Font.B:
                case Font.R:
                    {
                        fontByte += 0x8;
                        break;
                    } // bold
                case Font.D:
                    {
                        fontByte += 0x8;
                        break;
                    } // bold
                case Font.F:
                case Font.T:
                    {
                        fontByte += 0x8;
                        break;
                    } // bold
                case Font.H:
                    {
                        fontByte += 0x8;
                        break;
                    } // bold
                case Font.I:
                case Font.U:
                    {
                        fontByte += 0x10;
                        break;
                    } // underline
                case Font.J:
                case Font.V:
                    {
                        fontByte += 0x8; fontByte += 0x10;
                        break;
                    } // bold underline
                case Font.K:
                    {
                        fontByte += 0x10;
                        break;
                    } // underline
                case Font.L:
                    {
                        fontByte += 0x10; fontByte += 0x8;
                        break;
                    } // bold underline
                case Font.M:
                case Font.W:
                    {
                        fontByte += 0x10;
                        break;
                    } // double height
                case Font.N:
                case Font.X:
                    {
                        fontByte += 0x8; fontByte += 0x10;
                        break;
                    } // bold double height
                case Font.O:
                    {
                        fontByte += 0x10;
                        break;
                    } // double height
                case Font.P:
                    {
                        fontByte += 0x8; fontByte += 0x10;
                        break;
                    } // bold double height
            }
            return new byte[] { 0x1B, 0x21, fontByte };
        }

        private byte[] GetPTB3Font(Font font)
        {
            // Same three-byte form. The style byte sums 0x1 (double height), 0x8 (bold), 0x10
            // (underline) and 0x20 (double width), as the line comments say, so X becomes 0x1 +
            // 0x8 + 0x10 + 0x20 = 0x39 while A and C stay 0.
            byte fontByte = 0;
            switch (font)
            {
                case Font.B: { fontByte += 0x8; break; } // bold
                case Font.D: { fontByte += 0x8; break; } // bold
                case Font.E: { fontByte += 0x20; break; } // double width
                case Font.F: { fontByte += 0x8; fontByte += 0x20; break; } // bold double width
                case Font.G: { fontByte += 0x20; break; } // double width
                case Font.H: { fontByte += 0x8; fontByte += 0x20; break; } // bold double width
                case Font.I: { fontByte += 0x10; break; } // underline
                case Font.J: { fontByte += 0x8; fontByte += 0x10; break; } // bold underline
                case Font.K: { fontByte += 0x10; break; } // underline
                case Font.L: { fontByte += 0x10; fontByte += 0x8; break; } // bold underline
                case Font.M: { fontByte += 0x10; fontByte += 0x20; break; } // double width underline
                case Font.N: { fontByte += 0x8; fontByte += 0x10; fontByte += 0x20; break; } // bold double width underline
                case Font.O: { fontByte += 0x10; fontByte += 0x20; break; } // double width underline
                case Font.P: { fontByte += 0x8; fontByte += 0x10; fontByte += 0x20; break; } // bold double width underline
                case Font.Q: { fontByte += 0x1; break; } // double height
                case Font.R: { fontByte += 0x1; fontByte += 0x8; break; } // bold double height
                case Font.S: { fontByte += 0x1; fontByte += 0x20; break; } // double height double width
                case Font.T: { fontByte += 0x1; fontByte += 0x8; fontByte += 0x20; break; } // double height double width
                case Font.U: { fontByte += 0x1; fontByte += 0x10; break; } // double height underline
                case Font.V: { fontByte += 0x1; fontByte += 0x8; fontByte += 0x10; break; } // bold double height underline
                case Font.W: { fontByte += 0x1; fontByte += 0x10; fontByte += 0x20; break; } // double height double width underline
                case Font.X: { fontByte += 0x1; fontByte += 0x8; fontByte += 0x10; fontByte += 0x20; break; } // bold double height double width underline
            }
            return new byte[] { 0x1B, 0x21, fontByte };
        }

        private byte[] GetBT4Font(Font font)
        {
            // Like GetPTB3Font, but it never sets 0x1. Q to X reuse the bits of A, B, E, F, I, J,
            // M and N, so Q and A both give 0 and X and N both give 0x38.
            byte fontByte = 0;
            switch (font)
            {
                case Font.B:
                case Font.R:
                    {
                        fontByte += 0x8;
                        break;
                    } // bold
                case Font.D:
                    {
                        fontByte += 0x8;
                        break;
                    } // bold
                case Font.E:
                case Font.S:
                    {
                        fontByte += 0x20;
                        break;
                    } // double width
                case Font.F:
                case Font.T:
                    {
                        fontByte += 0x8; fontByte += 0x20;
                        break;
                    } // bold double width
                case Font.G:
                    {
                        fontByte += 0x20;
                        break;
                    } // double width
                case Font.H:
                    {
                        fontByte += 0x8; fontByte += 0x20;
                        break;
                    } // bold double width
                case Font.I:
                case Font.U:
                    {
                        fontByte += 0x10;
                        break;
                    } // underline
                case Font.J:
                case Font.V:
                    {
                        fontByte += 0x8;
                        fontByte += 0x10;
                        break;
                    } // bold underline
                case Font.K:
                    {
                        fontByte += 0x10;
                        break;
                    } // underline
                case Font.L:
                    {
                        fontByte += 0x10;
                        fontByte += 0x8;
                        break;
                    } // bold underline
                case Font.M:
                case Font.W:
                    {
                        fontByte += 0x10;
                        fontByte += 0x20;
                        break;
                    } // double width underline
                case Font.N:
                case Font.X:
                    {
                        fontByte += 0x8;
                        fontByte += 0x10;
                        fontByte += 0x20;
                        break;
                    } // bold double width underline
                case Font.O:
                    {
                        fontByte += 0x10;
                        fontByte += 0x20;
                        break;
                    } // double width underline
                case Font.P:
                    {
                        fontByte += 0x8;
                        fontByte += 0x10;
                        fontByte += 0x20;
                        break;
                    } // bold double width underline
            }
            return new byte[] { 0x1B, 0x21, fontByte };
        }

        private byte[] GetPB42Font(Font font)
        {
            byte[] fontBytes = new byte[8];
            switch (font)
            {
                case Font.A:
                case Font.Q:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'m';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 1;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)15;
                        break;
                    }
                case Font.B:
                case Font.R:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'+';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 1;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)15;
                        break;
                    }
                case Font.C:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'m';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 1;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)15;
                        break;
                    }
                case Font.D:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'+';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 1;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)15;
                        break;
                    }
                case Font.E:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'m';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 1;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)14;
                        break;
                    }
                case Font.F:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'+';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 1;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)14;
                        break;
                    }
                case Font.G:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'m';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 1;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)14;
                        break;
                    }
                case Font.H:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'+';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 1;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)14;
                        break;
                    }
                case Font.I:
                case Font.U:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'m';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 2;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)15;
                        break;
                    }
                case Font.J:
                case Font.V:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'+';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 2;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)15;
                        break;
                    }
                case Font.K:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'m';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 2;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)15;
                        break;
                    }
                case Font.L:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'+';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 2;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)15;
                        break;
                    }
                case Font.M:
                case Font.W:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'m';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 2;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)14;
                        break;
                    }
                case Font.N:
                case Font.X:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'+';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 2;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)14;
                        break;
                    }
                case Font.O:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'m';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 2;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)14;
                        break;
                    }
                case Font.P:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'w';
                        fontBytes[2] = (byte)'+';
                        Send(fontBytes, 0, 3);
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 2;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)14;
                        break;
                    }
            }
            return fontBytes;
        }

        private byte[] GetOneilFont(Font font)
        {
            byte[] fontBytes = new byte[8];
            // select medium width font
            fontBytes[0] = 0x1B;
            fontBytes[1] = (byte)'w';
            fontBytes[2] = (byte)'$';
            Send(fontBytes, 0, 3);
            switch (font)
            {
                case Font.A:
                case Font.Q:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 1;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)15;
                        fontBytes[5] = 0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)0;
                        break;
                    }
                case Font.B:
                case Font.R:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = 1;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)15;
                        fontBytes[5] = 0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)6;
                        break;
                    }
                case Font.C:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = (byte)1;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)15;
                        fontBytes[5] = 0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)0;
                        break;
                    }
                case Font.D:
                    {
                        fontBytes[0] = 0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = (byte)1;
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)15;
                        fontBytes[5] = (byte)0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)6;
                        break;
                    }
                case Font.E:
                case Font.S:
                    {
                        fontBytes[0] = (byte)0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = (byte)1;
                        fontBytes[3] = (byte)0x1D;
                        fontBytes[4] = (byte)14;
                        fontBytes[5] = (byte)0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)0;
                        break;
                    }
                case Font.F:
                case Font.T:
                    {
                        fontBytes[0] = (byte)0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = (byte)1;
                        fontBytes[3] = (byte)0x1D;
                        fontBytes[4] = (byte)14;
                        fontBytes[5] = (byte)0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)6;
                        break;
                    }
                case Font.G:
                    {
                        fontBytes[0] = (byte)0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = (byte)1;
                        fontBytes[3] = (byte)0x1D;
                        fontBytes[4] = (byte)14;
                        fontBytes[5] = (byte)0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)0;
                        break;
                    }
                case Font.H:
                    {
                        fontBytes[0] = (byte)0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = (byte)1;
                        fontBytes[3] = (byte)0x1D;
                        fontBytes[4] = (byte)14;
                        fontBytes[5] = (byte)0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)6;
                        break;
                    }
                case Font.I:
                case Font.U:
                    {
                        fontBytes[0] = (byte)0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = (byte)2;
                        fontBytes[3] = (byte)0x1D;
                        fontBytes[4] = (byte)15;
                        fontBytes[5] = (byte)0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)0;
                        break;
                    }
                case Font.J:
                case Font.V:
                    {
                        fontBytes[0] = (byte)0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = (byte)2;
                        fontBytes[3] = (byte)0x1D;
                        fontBytes[4] = (byte)15;
                        fontBytes[5] = (byte)0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)6;
                        break;
                    }
                case Font.K:
                    {
                        fontBytes[0] = (byte)0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = (byte)2;
                        fontBytes[3] = (byte)0x1D;
                        fontBytes[4] = (byte)15;
                        fontBytes[5] = (byte)0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)0;
                        break;
                    }
                case Font.L:
                    {
                        fontBytes[0] = (byte)0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = (byte)2;
                        fontBytes[3] = (byte)0x1D;
                        fontBytes[4] = (byte)15;
                        fontBytes[5] = (byte)0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)6;
                        break;
                    }
                case Font.M:
                case Font.W:
                    {
                        fontBytes[0] = (byte)0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = (byte)2;
                        fontBytes[3] = (byte)0x1D;
                        fontBytes[4] = (byte)14;
                        fontBytes[5] = (byte)0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)0;
                        break;
                    }
                case Font.N:
                case Font.X:
                    {
                        fontBytes[0] = (byte)0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = (byte)2;
                        fontBytes[3] = (byte)0x1D;
                        fontBytes[4] = (byte)14;
                        fontBytes[5] = (byte)0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)6;
                        break;
                    }
                case Font.O:
                    {
                        fontBytes[0] = (byte)0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = (byte)2;
                        fontBytes[3] = (byte)0x1D;
                        fontBytes[4] = (byte)14;
                        fontBytes[5] = (byte)0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)0;
                        break;
                    }
                case Font.P:
                    {
                        fontBytes[0] = (byte)0x1B;
                        fontBytes[1] = (byte)'H';
                        fontBytes[2] = (byte)2;
                        fontBytes[3] = (byte)0x1D;
                        fontBytes[4] = (byte)14;
                        fontBytes[5] = (byte)0x1B;
                        fontBytes[6] = (byte)'D';
                        fontBytes[7] = (byte)6;
                        break;
                    }
            }
            return fontBytes;
        }

        private byte[] GetFieldProRT43Font(Font font)
        {
            byte[] fontBytes = new byte[9]; // enable double byte characters
            fontBytes[0] = 0x1B;
            fontBytes[1] = (byte)'K';
            fontBytes[2] = (byte)7;
            switch (font)
            {
                case Font.A:
                case Font.Q:
                    {
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'d';
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)0;
                        break;
                    }
                case Font.B:
                case Font.R:
                    {
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'d';
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)1;
                        break;
                    }
                case Font.C:
                    {
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'d';
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)0;
                        break;
                    }
                case Font.D:
                    {
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'d';
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)1;
                        break;
                    }
                case Font.E:
                    {
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'D';
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)0;
                        break;
                    }
                case Font.F:
                    {
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'D';
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)1;
                        break;
                    }
                case Font.G:
                    {
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'D';
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)0;
                        break;
                    }
                case Font.H:
                    {
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'D';
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)1;
                        break;
                    }
                case Font.I:
                case Font.U:
                    {
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'d';
                        fontBytes[3] = (byte)0x1C;
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)0;
                        break;
                    }
                case Font.J:
                case Font.V:
                    {
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'d';
                        fontBytes[3] = (byte)0x1C;
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)1;
                        break;
                    }
                case Font.K:
                    {
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'d';
                        fontBytes[3] = (byte)0x1C;
                        fontBytes[6] = 0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)0;
                        break;
                    }
                case Font.L:
                    {
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'d';
                        fontBytes[3] = (byte)0x1C;
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)1;
                        break;
                    }
                case Font.M:
                case Font.W:
                    {
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'D';
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)0;
                        break;
                    }
                case Font.N:
                case Font.X:
                    {
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'D';
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)1;
                        break;
                    }
                case Font.O:
                    {
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'D';
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)0;
                        break;
                    }
                case Font.P:
                    {
                        fontBytes[3] = 0x1D;
                        fontBytes[4] = (byte)18;
                        fontBytes[5] = (byte)'D';
                        fontBytes[6] = (byte)0x1B;
                        fontBytes[7] = (byte)'U';
                        fontBytes[8] = (byte)1;
                        break;
                    }
            }
            return fontBytes;
        }

        /// <summary>
        /// wraps and justifies the text against the current printer
        /// </summary>
        /// <param name="text"></param>
        /// <param name="justification"></param>
        /// <returns></returns>
        private string FormatText(string text, Justification justification)
        {
            // Pads to the current font's width for Center and Right only. Left text, and any text
            // as long as the line or longer, comes back unchanged, so nothing is wrapped or cut
            // here; PrintWrap and PrintMessages wrap before calling Print. With a width of 48,
            // "TOTAL" centred gets (48 - 5) / 2 = 21 spaces before and 22 after. A width of 0 from
            // an unknown model disables padding.
            string retValue = text;

            try
            {
                int maxWidth = this.GetCharactersPerLine(this.CurrentFont);

                switch (justification)
                {
                    case Justification.Center:
                        {
                            if (text.Length < maxWidth)
                            {
                                int leftPadding = (maxWidth - text.Length) / 2;

                                retValue = text.PadLeft(leftPadding + text.Length).PadRight(maxWidth);
                            }
                            break;
                        }
                    case Justification.Right:
                        {
                            if (text.Length < maxWidth)
                            {
                                retValue = text.PadLeft(maxWidth);
                            }

                            break;
                        }
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.FormatText(string text, Justification justification)", x, true);
            }

            return retValue;
        }

        /// <summary>
        /// Reflects only what the last Open or Close recorded.
        /// </summary>
        public bool IsOpen { get { return this.isOpen; } }
        /// <summary>
        /// opens a connection to and activates the printer
        /// </summary>
        /// <returns></returns>
        public bool Open(int tries = 0)
        {
            Log.Debug(LoggingType.Normal, "Print - Open - START", true);
            bool success = false;
            try
            {
                // A first call (tries 0) clears any cancel left from the last job. Retries keep
                // the flag, so a cancel can stop the retry loop.
                if (tries == 0)
                {
                    this.cancelPrinting = false;
                }
                // When the link is already open, or another attempt is running, nothing happens
                // and false is returned; IsOpen tells that case apart from a failure.
                if (!this.attemptingToOpen && !this.isOpen)
                {
                    this.attemptingToOpen = true;

                    if (this.printer != null)
                    {
                        // Once the link opens, Wake sends the model's start-up bytes and its
                        // result becomes Open's result, and the image count restarts at 0 for
                        // CanCloseSocket.
                        this.isOpen = this.printer.Open();
                        if (this.isOpen)
                        {
                            success = this.Wake();
                            this.imagesPrinted = 0;
                        }
                    }

                    // Cleared before retrying so the recursive call below passes the guard.
                    this.attemptingToOpen = false;
                    // Retries by recursion, 100 ms apart, until the link opens, printing is
                    // cancelled, or the 20 extra attempts are spent. With no device object every
                    // attempt fails, so the call spends about two seconds and then returns false.
                    if (!cancelPrinting && !isOpen && tries < this.PrintingRetries)
                    {
                        tries++;
                        Thread.Sleep(100);

                        success = this.Open(tries);
                    }
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.Open()", x, true);
            }
            Log.Debug(LoggingType.Normal, "Print - Open - END", true);
            return success;
        }

        /// <summary>
        /// closes the connection to the printer
        /// </summary>
        public void Close()
        {
            Log.Debug(LoggingType.Normal, "Print - Close - START", true);
            try
            {
                // Only an open link is closed; otherwise every flag, cancelPrinting included,
                // stays as it is.
                if (printer != null && isOpen)
                {
                    // Makes the status-query models send a fresh query for this close.
                    sentQueryCommand = false;
                    int count = 0;
                    // Polls once a second, up to 600 times (about ten minutes), until the model
                    // reports that it may close or printing is cancelled, so a cancel closes at
                    // once.
                    while (!cancelPrinting && (!CanCloseSocket() && count < 600))
                    {
                        count++;
                        Thread.Sleep(1000);
                    }

                    // PTB3 and BB3 get a further two-second pause before the link drops.
                    if (settings.Type == PrinterType.PTB3 || settings.Type == PrinterType.BB3)
                        Thread.Sleep(2000);

                    this.printer.Close();
                    // Closing clears the cancel flag, the open flag and the image count, so the
                    // next Open starts fresh.
                    cancelPrinting = false;
                    isOpen = false;
                    imagesPrinted = 0;
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.Close()", x, true);
            }
            Log.Debug(LoggingType.Normal, "Print - Close - END", true);
        }

        private bool CanCloseSocket()
        {
            // Decides per model whether the job has finished enough to drop the link; Close calls
            // it once a second. Any exception, such as a short status reply, is logged and counts
            // as not done yet.
            bool result = false;

            try
            {
                if (cancelPrinting) return true;

                switch (this.Settings.Type)
                {
                    // Sends the single byte 0x02, waits 200 ms and reads the reply. The four
                    // characters after the first 'B', which must not be the reply's first
                    // character, are parsed as a number, and the job is done only when that number
                    // is 0. "xB0000" closes; "xB0012" gives 12 × 32 = 384 and keeps polling. A
                    // reply with no 'B' also keeps polling.
                    case PrinterType.FieldPro_RT_43:
                    case PrinterType.PrintekMTP400:
                        {
                            string val = "";
                            this.Send(new byte[] { 0x02 });
                            Thread.Sleep(200);
                            val = this.Receive();
                            if (val.Length > 0)
                            {
                                //FPRT543 status response
                                int index = val.IndexOf('B');
                                if (index > 0)
                                {
                                    string bytesStr = val.Substring(index + 1, 4);
                                    int val2 = Convert.ToInt32(bytesStr);
                                    val2 = val2 * 32;
                                    result = val2 == 0;
                                }
                            }
                            break;
                        }
                    // Returns true only once imagesPrinted has reached 0, and counts it down by
                    // one on each poll. After two images the polls see 2, 1 and then 0, so Close
                    // waits about two seconds longer; a note image, counted as three, adds about
                    // three seconds.
                    case PrinterType.T:
                    case PrinterType.StarMicronicsWSPi350:
                    case PrinterType.SeikoDPUS445:
                    case PrinterType.StarMicronicsSMS220i:
                    case PrinterType.L51:
                    case PrinterType.L52:
                    case PrinterType.WoosimPrinter:
                        {
                            result = this.imagesPrinted == 0;
                            this.imagesPrinted--;
                            break;
                        }
                    case PrinterType.ZebraP4T:
                    case PrinterType.ZebraMZ320:
                        {
                            // Sends the getvar query once per close and appends each poll's reply
                            // to queryResponse. Once a '%' appears after the first character, it
                            // ends the page Wake opened with END-PAGE, waits 200 ms and allows the
                            // close.
                            if (!sentQueryCommand)
                            {
                                this.queryResponse = "";
                                this.Send((new ASCIIEncoding()).GetBytes("! U1 getvar \"power.percent_full\"\r\n"));
                                sentQueryCommand = true;
                            }
                            this.queryResponse += this.Receive();
                            if (this.queryResponse.Length > 0)
                            {
                                //Zebra Status Response
                                int index = this.queryResponse.IndexOf('%');
                                if (index > 0)
                                {
                                    result = true;
                                    this.Send((new ASCIIEncoding()).GetBytes("! U1 END-PAGE\r\n"));
                                    Thread.Sleep(200);
                                }
                            }
                            break;
                        }
                    case PrinterType.IntermecPB42:
                        {
                            // Sends the status query and allows the close once the reply text
                            // contains "QST:VR" anywhere.
                            if (!sentQueryCommand)
                            {
                                this.queryResponse = "";
                                this.Send(new byte[] { 0x1B, (byte)'{', (byte)'Q', (byte)'S', (byte)'T', (byte)':', (byte)'V', (byte)'R', (byte)'}' });
                            }
                            this.queryResponse += this.Receive();
                            if (this.queryResponse.Length > 0)
                            {
                                //PB42 status response
                                int index = this.queryResponse.IndexOf("QST:VR");
                                if (index >= 0)
                                {
                                    result = true;
                                }
                            }
                            break;
                        }
                    case PrinterType.DatamaxONeilMF4T:
                    case PrinterType.IntermecPB21:
                    case PrinterType.IntermecPB51:
                        {
                            // Same pattern with this group's own query; the job counts as done
                            // once "BT!" appears in the reply.
                            if (!sentQueryCommand)
                            {
                                this.queryResponse = "";
                                this.Send(new byte[] { 0x1B, (byte)'{', (byte)'B', (byte)'T', (byte)'?', (byte)'}' });
                            }
                            this.queryResponse += this.Receive();
                            if (this.queryResponse.Length > 0)
                            {
                                //PB21 status response
                                int index = this.queryResponse.IndexOf("BT!");
                                if (index >= 0)
                                {
                                    result = true;
                                }
                            }
                            break;
                        }
                    case PrinterType.CitizenCMP20:
                    case PrinterType.PTB2:
                    case PrinterType.MeterTransfer:
                    case PrinterType.CitizenCMP30:
                    case PrinterType.SPRT432_2:
                    case PrinterType.IPCDPP350:
                    case PrinterType.MiNiPrinter:
                    case PrinterType.BB3:
                    case PrinterType.BB2:
                    // The listed models and every model without a case of its own may close at
                    // once.
                    default:
                        {
                            result = true;
                            break;
                        }
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.CanCloseSocket()", x, true);
            }

            return (result);
        }
        /// <summary>
        /// Reply text gathered by the status polls in CanCloseSocket; it is emptied whenever a
        /// query is sent.
        /// </summary>
        private string queryResponse = "";

        /// <summary>
        /// Reads whatever the device has returned, as text; only the status polls in CanCloseSocket
        /// use it.
        /// </summary>
        private string Receive()
        {
            return this.printer.Receive();
        }

        /// <summary>
        /// activates the printer so that it is ready to print using the configuration settings
        /// </summary>
        /// <returns></returns>
        private bool Wake()
        {
            // Sends the model's start-up commands. Open calls it after connecting, and the 8-pin
            // image path calls it before and after a bitmap. The result is that of the last send
            // made, or true for models with nothing to send; types such as CitizenCMP20 and
            // Persona fall into that default.
            Log.Debug(LoggingType.Normal, "Print - Wake", true);
            bool success = false;

            try
            {
                if (!cancelPrinting && printer != null)
                {
                    //Send init/start of print job
                    byte[] b = new byte[0];
                    // Three slots filled per model and sent after the switch in the order b, f, p;
                    // an empty slot is skipped.
                    byte[] f = new byte[0];
                    byte[] p = new byte[0];

                    switch (Settings.Type)
                    {
                        case PrinterType.BB2:
                        case PrinterType.PTB2:
                            {
                                // These two send 0x1B 0x40 at once and ignore its result, then
                                // refill b with a second command.
                                b = new byte[] { 0x1B, 0x40 };
                                Send(b);
                                b = new byte[] { 0x1B, 0x53 };
                                f = new byte[] { 0x1B, 0x33, 30 };
                                break;
                            }
                        case PrinterType.IPCDPP350:
                        case PrinterType.IPCDPP250:
                            {
                                b = new byte[] { 0x1B, 0x40 };
                                f = new byte[] { 0x1B, 0x32 };
                                break;
                            }
                        case PrinterType.PTB3:
                        case PrinterType.T:
                        case PrinterType.SeikoDPUS445:
                        case PrinterType.L51:
                        case PrinterType.L52:
                        case PrinterType.BB3:
                        case PrinterType.EpsonTMT20II:
                        case PrinterType.K329:
                        case PrinterType.WoosimPrinter:
                        case PrinterType.POSTerminal:
                            {
                                // As above, but the first result is overwritten by the later
                                // sends.
                                b = new byte[] { 0x1B, 0x40 };
                                success = Send(b);
                                b = new byte[] { 0x1B, 0x53 };
                                f = new byte[] { 0x1B, 0x32 };
                                break;
                            }
                        case PrinterType.FieldPro_RT_43:
                        case PrinterType.PrintekMTP400:
                            {
                                // A single byte, 24, is all these two models get.
                                b = new byte[] { 24 };
                                break;
                            }
                        case PrinterType.SPRT432_2:
                        case PrinterType.IntermecPB42:
                        case PrinterType.MiNiPrinter:
                            {
                                // Only the one command in b is sent for these models.
                                b = new byte[] { 0x1B, 0x40 };
                                break;
                            }
                        case PrinterType.DatamaxONeilMF4T:
                        case PrinterType.IntermecPB21:
                        case PrinterType.IntermecPB51:
                            {
                                b = new byte[] { 0x1B, 0x40 };
                                p = new byte[] { 0x1B, 0x7B, (byte)'C', (byte)'B', (byte)':', 0, 7, 0x7D };
                                break;
                            }
                        case PrinterType.ZebraMZ320:
                            {
                                // Sets the device language setting to line_print; p then opens a
                                // page with PW 520 here and PW 750 for ZebraP4T. CanCloseSocket
                                // and the image path send END-PAGE against that page.
                                b = System.Text.Encoding.ASCII.GetBytes("! U1 setvar \"device.languages\" \"line_print\"\r\n");
                                p = System.Text.Encoding.ASCII.GetBytes("! U1 BEGIN-PAGE\r\n! U1 PW 520\r\n");
                                break;
                            }
                        case PrinterType.ZebraP4T:
                            {
                                b = System.Text.Encoding.ASCII.GetBytes("! U1 setvar \"device.languages\" \"line_print\"\r\n");
                                p = System.Text.Encoding.ASCII.GetBytes("! U1 BEGIN-PAGE\r\n! U1 PW 750\r\n");
                                break;
                            }
                        case PrinterType.MeterTransfer:
                            {
                                // Seven escape commands sent as one array; 0x01B is the same value
                                // as 0x1B.
                                b = new byte[] {
                                0x01B, 0x26, 0x00,
                                0x01B, 0x32,
                                0x01B, 0x52, 0x00,
                                0x01B, 0x55, 0x00,
                                0x01B, 0x63, 0x34, 0x36,
                                0x01B, 0x7B, 0x00,
                                0x01B, 0x21, 0x00
                            };
                                break;
                            }
                        default:
                            {
                                // Nothing to send counts as success.
                                success = true;
                                break;
                            }
                    }

                    // Each send below overwrites success, so only the last one made decides the
                    // result.
                    if (b.Length > 0)
                    {
                        success = Send(b);
                    }
                    if (f.Length > 0)
                    {
                        success = Send(f);
                    }
                    if (p.Length > 0)
                    {
                        success = Send(p);
                    }
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.Wake()", x, true);
            }
            return success;
        }

        public bool NewLine()
        {
            // Sends CR LF unless printing is cancelled or there is no device; both arrays below
            // hold the same two bytes.
            bool result = false;
            try
            {
                if (!cancelPrinting && printer != null)
                {
                    switch (Settings.Type)
                    {
                        case PrinterType.ZebraP4T:
                        case PrinterType.ZebraMZ320:
                            {
                                result = Send(ZebraCRLF);
                                break;
                            }
                        default:
                            {
                                result = Send(StandardCRLF);
                                break;
                            }
                    }
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.NewLine()", x, true);
            }

            return result;
        }

        private static byte[] ZebraCRLF = new byte[] { 0x0D, 0x0A };
        private static byte[] StandardCRLF = new byte[] { 0x0D, 0x0A };

        public void Eject()
        {
            // Feeds paper at the end of a printout: two, three or four line feeds depending on the
            // model, one escape string for the Oneil and Intermec types, or two feeds plus a short
            // command and a zero byte for EpsonTMT20II and POSTerminal. Types without a case feed
            // nothing. A cancel stops the output through the checks in Send and NewLine.
            Log.Debug(LoggingType.Normal, "Print - Eject", true);
            try
            {
                switch (Settings.Type)
                {
                    case PrinterType.CitizenCMP30:
                        {
                            NewLine();
                            NewLine();
                            NewLine();
                            NewLine();
                            break;
                        }
                    case PrinterType.PTB3:
                    case PrinterType.CitizenCMP20:
                    case PrinterType.PTB2:
                    case PrinterType.BB2:
                    case PrinterType.SPRT432_2:
                    case PrinterType.MiNiPrinter:
                    case PrinterType.BB3:
                    case PrinterType.WoosimPrinter:
                        {
                            NewLine();
                            NewLine();
                            break;
                        }
                    case PrinterType.K329:
                        {
                            NewLine();
                            NewLine();
                            NewLine();
                            break;
                        }
                    case PrinterType.IPCDPP350:
                    case PrinterType.IPCDPP250:
                        {
                            NewLine();
                            NewLine();
                            NewLine();
                            NewLine();
                            break;
                        }
                    case PrinterType.T:
                    case PrinterType.FieldPro_RT_43:
                    case PrinterType.MeterTransfer:
                    case PrinterType.PrintekMTP400:
                    case PrinterType.StarMicronicsSMS220i:
                    case PrinterType.StarMicronicsWSPi350:
                    case PrinterType.SeikoDPUS445:
                    case PrinterType.ZebraP4T:
                    case PrinterType.ZebraMZ320:
                    case PrinterType.L51:
                    case PrinterType.L52:
                        {
                            NewLine();
                            NewLine();
                            NewLine();
                            NewLine();
                            break;
                        }
                    case PrinterType.DatamaxONeilMF4T:
                        {
                            //expand send to EZ{AHEAD:100}{LP}
                            byte[] stuff = new ASCIIEncoding().GetBytes("\x001BEZ{AHEAD:100}{LP}");
                            // The string starts with \x001B because \x reads up to four hex
                            // digits. Written as \x1BEZ, the E that follows would be taken into
                            // the character code.
                            this.Send(stuff);
                            break;
                        }
                    case PrinterType.IntermecPB21:
                        {
                            //expand send to EZ{AHEAD:100}{LP}
                            byte[] stuff = new ASCIIEncoding().GetBytes("\x001BEZ{AHEAD:100}{LP}");
                            this.Send(stuff);
                            break;
                        }
                    case PrinterType.IntermecPB42:
                        {
                            //expand send to EZ{AHEAD:100}{LP}
                            byte[] stuff = new ASCIIEncoding().GetBytes("\x001BEZ{AHEAD:100}{LP}");
                            this.Send(stuff);
                            break;
                        }
                    case PrinterType.IntermecPB51:
                        {
                            //expand send to EZ{AHEAD:100}{LP}
                            byte[] stuff = new ASCIIEncoding().GetBytes("\x001BEZ{AHEAD:100}{LP}");
                            this.Send(stuff);
                            break;
                        }
                    case PrinterType.EpsonTMT20II:
                    case PrinterType.POSTerminal:
                        {
                            NewLine();
                            NewLine();
                            Send(new byte[] { 0x1D, 0x56, 0x41 });
                            Send(new byte[] { 0 });
                            break;
                        }
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.Eject()", x, true);
            }
        }

        public void SeparatorLine()
        {
            this.SeparatorLine('-');
        }

        /// <summary>
        /// Fills the whole Font.A width with the given character, for example 48 dashes on a PTB3.
        /// On a model with no width table the line comes out empty.
        /// </summary>
        public void SeparatorLine(char separatorChar)
        {
            Log.Debug(LoggingType.Normal, "Print - SeparatorLine - START", true);
            this.Print(Font.A, Justification.Left, new string(separatorChar, this.GetCharactersPerLine(Font.A)));
            Log.Debug(LoggingType.Normal, "Print - SeparatorLine - END", true);
        }

        /// <summary>
        /// Half a Font.A line, centred: on a 48-character printer that is 24 characters with 12
        /// spaces on each side.
        /// </summary>
        internal void SeparatorLine(char separatorChar, bool halfLine)
        {
            Log.Debug(LoggingType.Normal, "Print - SeparatorLine - START - CHAR = " + separatorChar.ToString(), true);
            this.Print(Font.A, Justification.Center, new string(separatorChar, this.GetCharactersPerLine(Font.A) / 2));
            Log.Debug(LoggingType.Normal, "Print - SeparatorLine - END", true);
        }

        /// <summary>
        /// cancels printing if it caused an exception or other problem
        /// </summary>
        internal void CancelPrinting()
        {
            // Sets the shared flag that every send path checks. It stays set until the next Open
            // with tries 0 or the next Close.
            Log.Debug(LoggingType.Normal, "Print - CancelPrinting", true);
            this.cancelPrinting = true;
        }

        public bool ReloadSettings()
        {
            // Re-reads the saved file and, only if that works, builds a new device object from it.
            // It returns false and keeps the current device when the file is missing or
            // unreadable. Exceptions from SetupPrinter, such as a parent that is not an Activity,
            // reach the caller because there is no try here.
            Log.Debug(LoggingType.Normal, "Print - ReloadSettings", true);
            bool retVal = false;

            if (Load())
            {
                retVal = true;
                SetupPrinter();
            }

            return retVal;
        }

        public static Font GetFont(string font)
        {
            // A blank or null string gives Font.A. Otherwise the first character, upper-cased, is
            // cast to Font: "b" becomes 'B', which is 0x42, Font.B. A character outside A to X
            // gives an unnamed value that no width table lists, so most models give it a width of
            // 0.
            if (String.IsNullOrWhiteSpace(font)) font = "A";

            return (Font)font.ToUpper()[0];
        }

        public bool Print1DBarcode(string barcode, string humanReadable = "")
        {
            // Prints a barcode on T, PTB3 and BB3 only. Any other model sends no barcode and
            // returns false, yet still prints the readable caption and the final line feed.
            bool retVal = false;

            try
            {
                if (!cancelPrinting && printer != null)
                {
                    switch (this.Settings.Type)
                    {
                        case PrinterType.T:
                            {
                                this.Send(new byte[] { 0x1D, 0x68, 0x40 });
                                this.Send(new byte[] { 0x1D, 0x77, 0x02 });

                                this.Send(new byte[] { 0x1D, 0x48, 0x0 });

                                var l = System.Text.Encoding.ASCII.GetBytes(barcode);

                                // The frame is 0x1D 0x6B 4, the ASCII data and a closing 0. The
                                // array is the data length plus four so that its last slot holds
                                // the 0: "123" gives 1D 6B 04 31 32 33 00.
                                var send = new byte[l.Length + 4];

                                send[0] = 0x1D;
                                send[1] = 0x6B;
                                send[2] = 4;
                                l.CopyTo(send, 3);
                                send[send.Length - 1] = 0;

                                // A space is sent on each side of the barcode, and the caption
                                // gets a leading space to match.
                                this.Send(System.Text.Encoding.ASCII.GetBytes(" "));
                                retVal = this.Send(send);
                                this.Send(System.Text.Encoding.ASCII.GetBytes(" "));
                                this.NewLine();
                                humanReadable = " " + humanReadable;
                                break;
                            }

                        case PrinterType.PTB3:
                            {
                                // Same frame as T, but without the 0x1D 0x77 command.
                                this.Send(new byte[] { 0x1D, 0x68, 0x40 });

                                var l = System.Text.Encoding.ASCII.GetBytes(barcode);

                                var send = new byte[l.Length + 4];

                                send[0] = 0x1D;
                                send[1] = 0x6B;
                                send[2] = 4;
                                l.CopyTo(send, 3);
                                send[send.Length - 1] = 0;

                                this.Send(System.Text.Encoding.ASCII.GetBytes(" "));
                                retVal = this.Send(send);
                                this.Send(System.Text.Encoding.ASCII.GetBytes(" "));
                                this.NewLine();
                                humanReadable = " " + humanReadable;
                                break;
                            }

                        case PrinterType.BB3:
                            {
                                // BB3 takes its first result from this setup command, then the
                                // barcode's. It sends no surrounding spaces and leaves the caption
                                // without a leading space.
                                retVal = this.Send(new byte[] { 0x1D, 0x68, 0x40 });
                                this.Send(new byte[] { 0x1D, 0x77, 0x02 });

                                var l = System.Text.Encoding.ASCII.GetBytes(barcode);

                                var send = new byte[l.Length + 4];

                                send[0] = 0x1D;
                                send[1] = 0x6B;
                                send[2] = 4;
                                l.CopyTo(send, 3);
                                send[send.Length - 1] = 0;

                                retVal = this.Send(send);
                                this.NewLine();

                                break;
                            }
                    }

                    // The caption prints in Font.A, left aligned, only when it has visible text.
                    if (!string.IsNullOrWhiteSpace(humanReadable))
                    {
                        this.Print(Font.A, Justification.Left, humanReadable);
                    }

                    this.NewLine();
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.NewLine()", x, true);
            }

            return retVal;
        }

        public static Justification GetJustification(string p)
        {
            // Case-insensitive: "C" centres, "R" right-aligns, and anything else, "L" included, is
            // Left.
            Justification result = Justification.Left;

            switch (p.ToUpper())
            {
                case "C":
                    result = Justification.Center;
                    break;

                case "R":
                    result = Justification.Right;
                    break;
            }
            return result;
        }

        /// <summary>
        /// sends the passed in array of pixels to the printer
        /// </summary>
        /// <param name="printBuffer"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private void PrintImage(byte[] printBuffer, int width, int height)
        {
            // Sends a prepared bitmap buffer in the model's format. Width and height come in the
            // units the public PrintImage produced: columns and 8-row bands for the 8-pin models,
            // bytes per row and rows for the raster models. Errors are logged, and the caller
            // resets printingImage.
            Log.Debug(LoggingType.Normal, "Print - PrintImage - START", true);
            try
            {
                switch (this.settings.Type)
                {
                    //Bluetooth All 8 Pin printers
                    case PrinterType.T:
                    case PrinterType.StarMicronicsWSPi350:
                    case PrinterType.PTB3:
                    case PrinterType.IPCDPP250:
                    case PrinterType.CitizenCMP20:
                    case PrinterType.PTB2:
                    case PrinterType.StarMicronicsSMS220i:
                    case PrinterType.SeikoDPUS445:
                    case PrinterType.SPRT432_2:
                    case PrinterType.CitizenCMP30:
                    case PrinterType.MiNiPrinter:
                    case PrinterType.BB3:
                    case PrinterType.IPCDPP350:
                    case PrinterType.BB2:
                    case PrinterType.L51:
                    case PrinterType.L52:
                    case PrinterType.EpsonTMT20II:
                    case PrinterType.K329:
                    case PrinterType.WoosimPrinter:
                    case PrinterType.POSTerminal:
                        {
                            // Nothing is printed unless Wake succeeds; it sends the start-up bytes
                            // again before the first band.
                            if (this.Wake())
                            {
                                // One band is a five-byte header plus one byte per head column.
                                // Columns outside the image stay zero, because every band
                                // overwrites the same range.
                                byte[] printData = new byte[Settings.PrintHeadSize + 5];

                                // PTB2 pushes the image to the right edge, and other models centre
                                // it: a 384-column head and a 300-column image give an indent of
                                // 42.
                                int imageIndent = (this.settings.Type == PrinterType.PTB2 ? this.settings.PrintHeadSize - width : (Settings.PrintHeadSize - width) / 2);
                                byte doubleDensity = ((byte)(this.settings.Type == PrinterType.PTB2 ? 0 : 1)); //0 = single density, 1 = double density
                                printData[0] = 0x1B;
                                printData[1] = 0x2A;
                                printData[2] = doubleDensity;
                                // Column count as low byte then high byte: 384 gives 128 and 1.
                                printData[3] = (byte)(Settings.PrintHeadSize % 256);
                                printData[4] = (byte)(Settings.PrintHeadSize / 256);
                                // 0x1B 0x33 1 goes out before the bands and 0x1B 0x33 30 after
                                // them.
                                this.Send(new byte[] { 0x1B, 0x33, 1 });
                                // Marks image mode so Send skips its usual per-send pauses.
                                this.printingImage = true;
                                for (int index = 0; index < height && !this.cancelPrinting; index++)
                                {
                                    Log.Debug(LoggingType.Normal, "Print - PrintImage 2 - LINE :" + index.ToString(), true);
                                    // Band n starts at n × width in the buffer and is copied in
                                    // after the five-byte header and the indent.
                                    Array.Copy(printBuffer, index * width, printData, imageIndent + 5, width);

                                    this.Send(printData);

                                    // AxonModule branches add 25 ms per band.
                                    if (DataAccess.BranchSettings.AxonModule)
                                    {
                                        Thread.Sleep(25);
                                    }

                                    // Models other than these six get CR LF after each band, with
                                    // 50 ms more on MiNiPrinter, SPRT432_2 and POSTerminal. The
                                    // six get no line break, only a pause after the last band.
                                    if (this.settings.Type != PrinterType.PTB2 &&
                                        this.settings.Type != PrinterType.PTB3 &&
                                        this.settings.Type != PrinterType.BB2 &&
                                        this.settings.Type != PrinterType.BB3 &&
                                        this.settings.Type != PrinterType.EpsonTMT20II &&
                                        this.settings.Type != PrinterType.K329)
                                    {
                                        this.Send(new byte[] { 0x0D, 0x0A });
                                        if (this.settings.Type == PrinterType.MiNiPrinter || this.settings.Type == PrinterType.SPRT432_2 || this.settings.Type == PrinterType.POSTerminal)
                                        {
                                            Log.Debug(LoggingType.Normal, "Print - PrintImage 2 - SLEEP", true);
                                            Thread.Sleep(50);
                                        }
                                    }
                                    else if (index == height - 1)
                                    {
                                        if (this.settings.Type == PrinterType.MiNiPrinter || this.settings.Type == PrinterType.SPRT432_2) Thread.Sleep(250);
                                        else Thread.Sleep(100);
                                    }
                                }
                                // Sent with the cancel override, so it reaches the printer even
                                // after CancelPrinting.
                                this.Send(new byte[] { 0x1B, 0x33, 30 }, true);

                                //need to keep all bluetooth printers alive while testing
                                if (this.settings.Type == PrinterType.T ||
                                    this.settings.Type == PrinterType.PTB3 ||
                                    this.settings.Type == PrinterType.L52 ||
                                    this.settings.Type == PrinterType.L51 ||
                                    this.settings.Type == PrinterType.MiNiPrinter ||
                                    this.settings.Type == PrinterType.IPCDPP350 ||
                                    this.settings.Type == PrinterType.IPCDPP250 ||
                                    this.settings.Type == PrinterType.PTB2 ||
                                    this.settings.Type == PrinterType.K329 ||
                                    this.settings.Type == PrinterType.SPRT432_2 ||
                                    this.settings.Type == PrinterType.BB3 ||
                                    this.settings.Type == PrinterType.BB2 ||
                                    this.settings.Type == PrinterType.WoosimPrinter ||
                                    this.settings.Type == PrinterType.EpsonTMT20II ||
                                    this.settings.Type == PrinterType.POSTerminal)
                                {
                                    // Re-wakes the listed models after the image and clears the
                                    // cached font, so the next Print sends its font command again.
                                    Wake();
                                    CurrentFont = Font.None;
                                }
                            }
                            break;
                        }
                    //WiFi printers
                    case PrinterType.ZebraP4T:
                    case PrinterType.ZebraMZ320:
                        {
                            string CRLF = "\r\n";
                            // Ends the page Wake opened, then sends a one-off header with the
                            // height in rows and a CG line with bytes per row and rows, the raw
                            // buffer, PRINT, and a fresh BEGIN-PAGE for the text that follows.
                            byte[] cgFile = new ASCIIEncoding().GetBytes("! 0 200 200 " + height.ToString() + " 1 " + CRLF + "CG " + width.ToString() + " " + height.ToString() + " 0 0 ");

                            this.Send(new ASCIIEncoding().GetBytes("! U1 END-PAGE\r\n"));
                            this.Send(cgFile);
                            this.Send(printBuffer);
                            this.Send(new ASCIIEncoding().GetBytes(CRLF + "PRINT" + CRLF));
                            this.Send(new ASCIIEncoding().GetBytes("! U1 BEGIN-PAGE\r\n"));
                            break;
                        }
                    //Wired or WiFi printers
                    case PrinterType.FieldPro_RT_43:
                    case PrinterType.PrintekMTP400:
                        {
                            // Sends the raster in chunks of at most 255 rows, each preceded by
                            // 0x1B 0x23, its row count and the bytes per row. 600 rows give Y = 2
                            // plus a remainder of 90, so three chunks of 255, 255 and 90 rows
                            // start at rows 0, 255 and 510.
                            int X = width;
                            int Y = height / 0xFF;
                            int segmentSize = 0xFF;
                            if (height % 255 != 0)
                            {
                                Y++;
                            }

                            for (int i = 0; i < Y; i++)
                            {
                                if (i == (Y - 1) && (height % 255) != 0)
                                {
                                    segmentSize = height % 255;
                                }
                                // Chunk i starts i × 255 rows in, which is i × 255 × width bytes
                                // into the buffer.
                                int offset = i * 255 * width;
                                int numberOfBytes = width * segmentSize;
                                this.Send(new byte[] { 0x1B, 0x23, (byte)segmentSize, (byte)width });
                                this.Send(printBuffer, offset, numberOfBytes);
                            }

                            break;
                        }
                    //Wired or Bluetooth printers
                    case PrinterType.IntermecPB51:
                    case PrinterType.IntermecPB21:
                    case PrinterType.IntermecPB42:
                    case PrinterType.DatamaxONeilMF4T:
                        {
                            // Sends the row count as two bytes after 0x1B 0x56 (300 rows give 1
                            // and 44), then every row on its own, placed in a head-wide byte
                            // array.
                            int X = width;
                            int Y = height / 256;
                            int segmentSize = height % 256;

                            // Allocated once, so bytes outside the copied range stay zero on every
                            // row.
                            byte[] printData = new byte[Settings.PrintHeadSize / 8];
                            int imageIndent = (Settings.PrintHeadSize / 8 - width) / 2;
                            int lineEnd = Settings.PrintHeadSize / 8 - width - imageIndent;

                            this.Send(new byte[] { 0x1B, 0x56, (byte)Y, (byte)segmentSize });

                            for (int index = 0; index < height; index++)
                            {
                                // Row n starts at n × width; X equals width, so whole rows are
                                // copied, centred by imageIndent.
                                Array.Copy(printBuffer, index * width, printData, imageIndent, X);

                                Send(printData);
                            }
                            break;
                        }
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.PrintImage(byte[] printBuffer, int width, int height)", x, true);
            }
            Log.Debug(LoggingType.Normal, "Print - PrintImage - END", true);
        }

        /// <summary>
        /// converts the image into individual bits of 1s and 0s to represent black and white data in the form of a byte array
        /// that gets sent to the printer to generate the image
        /// </summary>
        /// <param name="image"></param>
        public void PrintImage(byte[] image, bool printingNote = false, bool headerFooterMessageImage = false, decimal? reduceSignatureOveride = null)
        {
            // Decodes an encoded image, scales it for the model, turns it into a 1-bit buffer in
            // that model's layout and hands it to the private PrintImage. It does nothing for null
            // or empty data, console communication or MeterTransfer. printingNote selects note
            // sizing, headerFooterMessageImage selects header sizing, and any other image is
            // shrunk by the signature percentage.
            Log.Debug(LoggingType.Normal, "Print - PrintImage 2 - START", true);
            try
            {
                if (image != null && image.Length > 0
                    && DataAccess.HandheldClassSettings.PrinterCommunication != PrinterCommunicationType.Console
                    && this.settings.Type != PrinterType.MeterTransfer)
                {
                    int imageSize = 0, lineSize = 0;

                    byte[] printBuffer = null;

                    try
                    {
                        MemoryStream imageData = new MemoryStream(image);
                        // Notes add three to the close delay in CanCloseSocket and other images
                        // one. The count is taken before decoding, so an image that fails to
                        // decode still adds to it.
                        if (printingNote)
                            this.imagesPrinted += 3;
                        else
                            this.imagesPrinted++;

                        // Android's decoder returns null for data it cannot read; the width lookup
                        // below then throws, the error is logged and nothing is printed.
                        Bitmap mainImage = BitmapFactory.DecodeStream(imageData);

                        /* change the resolution by changing the size of the bitmap
                         * You can remove this section or change the resolution
                         * of the step below if the image quality is not the best.
                         * Note that you might need to adjust some conditional statements
                         * in the following steps if you decided to change the resolution.
                         */

                        double widthScale = 1;
                        double heightScale = 1;
                        // widthScale makes the printed width a fraction of PrintHeadSize: 0.8 or
                        // 0.7 for plain images, 0.5 for notes on most models, and 0.85 for header
                        // images on several. heightScale squashes height for the band printers: T
                        // with a 384-dot head and a 600×200 image gets widthScale 0.512 and
                        // heightScale 0.2048, so 307×40 after truncation. Unlisted models keep
                        // scale 1.
                        switch (Settings.Type)
                        {
                            case PrinterType.ZebraP4T:
                            case PrinterType.FieldPro_RT_43:
                            case PrinterType.DatamaxONeilMF4T:
                            case PrinterType.ZebraMZ320:
                            case PrinterType.IntermecPB42:
                            case PrinterType.IntermecPB21:
                            case PrinterType.PrintekMTP400:
                            case PrinterType.IntermecPB51:
                                {
                                    widthScale = Settings.PrintHeadSize * (printingNote ? .5 : .8) / mainImage.Width;
                                    heightScale = widthScale;
                                    break;
                                }
                            case PrinterType.T:
                            case PrinterType.L52:
                            case PrinterType.SeikoDPUS445:
                            case PrinterType.L51:
                            case PrinterType.StarMicronicsWSPi350:
                            case PrinterType.StarMicronicsSMS220i:
                                {
                                    widthScale = Settings.PrintHeadSize * (printingNote ? .5 : .8) / mainImage.Width;
                                    heightScale = widthScale * .4;
                                    break;
                                }
                            case PrinterType.CitizenCMP30:
                                {
                                    widthScale = Settings.PrintHeadSize * (printingNote ? .5 : .7) / mainImage.Width;
                                    heightScale = widthScale * .5;

                                    break;
                                }
                            case PrinterType.IPCDPP350:
                            case PrinterType.IPCDPP250:
                                {
                                    widthScale = Settings.PrintHeadSize * (printingNote ? .5 : headerFooterMessageImage ? .85 : .7) / mainImage.Width;
                                    heightScale = widthScale * .4;
                                    break;
                                }
                            case PrinterType.PTB3:
                            case PrinterType.CitizenCMP20:
                                {
                                    widthScale = Settings.PrintHeadSize * (printingNote ? .5 : (headerFooterMessageImage ? .85 : .7)) / mainImage.Width;
                                    heightScale = widthScale;
                                    break;
                                }
                            case PrinterType.BB3:
                            case PrinterType.EpsonTMT20II:
                            case PrinterType.K329:
                            case PrinterType.BB2:
                            case PrinterType.WoosimPrinter:
                            case PrinterType.POSTerminal:
                                {
                                    widthScale = Settings.PrintHeadSize * (printingNote ? .85 : (headerFooterMessageImage ? .85 : .7)) / mainImage.Width;
                                    heightScale = widthScale / 2.5;
                                    break;
                                }
                            case PrinterType.PTB2:
                                {
                                    widthScale = Settings.PrintHeadSize * (printingNote ? .5 : .7) / mainImage.Width;
                                    heightScale = widthScale;
                                    break;
                                }
                            case PrinterType.SPRT432_2:
                            case PrinterType.MiNiPrinter:
                                {
                                    widthScale = Settings.PrintHeadSize * (printingNote ? .7 : (headerFooterMessageImage ? .85 : .7)) / mainImage.Width;
                                    heightScale = widthScale / 2.75; //aspect ratio 
                                    break;
                                }
                        }

                        // Only plain images are reduced; a value of 20 multiplies both scales by
                        // 0.8. An explicit override wins over the handheld setting.
                        if (!printingNote && !headerFooterMessageImage)
                        {
                            decimal reduceBy = (reduceSignatureOveride == null ? DataAccess.HandheldClassSettings.ReduceSignatureByPercentage : reduceSignatureOveride.Value);
                            heightScale = heightScale * ((100 - (double)reduceBy) / 100);
                            widthScale = widthScale * ((100 - (double)reduceBy) / 100);
                        }

                        // CreateScaledBitmap takes whole pixels, so the products are truncated
                        // toward zero; filtering is turned on.
                        Bitmap image2 = Bitmap.CreateScaledBitmap(mainImage, (int)(mainImage.Width * widthScale), (int)(mainImage.Height * heightScale), true);

                        int offset = 0;
                        //convert the bitmap/image to bits of 1s and 0s to compose the data that needs to be sent to the printer
                        switch (settings.Type)
                        {
                            case PrinterType.T:
                            case PrinterType.SeikoDPUS445:
                            case PrinterType.PTB3:
                            case PrinterType.SPRT432_2:
                            case PrinterType.IPCDPP350:
                            case PrinterType.BB3:
                            case PrinterType.IPCDPP250:
                            case PrinterType.EpsonTMT20II:
                            case PrinterType.K329:
                            case PrinterType.L52:
                            case PrinterType.PTB2:
                            case PrinterType.CitizenCMP20:
                            case PrinterType.StarMicronicsSMS220i:
                            case PrinterType.CitizenCMP30:
                            case PrinterType.BB2:
                            case PrinterType.L51:
                            case PrinterType.MiNiPrinter:
                            case PrinterType.StarMicronicsWSPi350:
                            case PrinterType.WoosimPrinter:
                            case PrinterType.POSTerminal:
                                {
                                    // Column layout for 8-dot bands: one byte per column per band,
                                    // with rows / 8 bands rounded up. Each column is walked top to
                                    // bottom and each pixel is shifted into its band's byte, so
                                    // the top row of a full band ends in the highest bit, and dots
                                    // on rows 0 and 7 make 0x81. In a partial last band the bits
                                    // sit low: three rows fill bits 2 to 0.
                                    lineSize = image2.Width;
                                    imageSize = image2.Height / 8;
                                    if (image2.Height % 8 != 0)
                                        imageSize++;

                                    printBuffer = new byte[imageSize * lineSize];

                                    for (int index = 0; index < image2.Width && !cancelPrinting; index++)
                                    {
                                        for (int page = 0; page < image2.Height; page++)
                                        {
                                            Color pixel = new Color(image2.GetPixel(index, page));
                                            offset = page / 8 * lineSize + index;
                                            // A pixel prints when it is not fully transparent and
                                            // not pure white.
                                            printBuffer[offset] = (byte)((printBuffer[offset] << 1) + (pixel.A > 0 && (pixel.R < 0xFF || pixel.G < 0xFF || pixel.B < 0xFF) ? 1 : 0));
                                        }
                                    }
                                    break;
                                }

                            case PrinterType.ZebraP4T:
                            case PrinterType.ZebraMZ320:
                            case PrinterType.FieldPro_RT_43:
                            case PrinterType.DatamaxONeilMF4T:
                            case PrinterType.IntermecPB42:
                            case PrinterType.IntermecPB21:
                            case PrinterType.IntermecPB51:
                            case PrinterType.PrintekMTP400:
                                {
                                    // Row layout: one byte per 8 pixels, rounded up, plus a left
                                    // indent that centres the image on the head. A 576-dot head is
                                    // 72 bytes; a 400-pixel image takes 50, so the indent is 11
                                    // and each row is 61 bytes. Pixels shift in from the left, so
                                    // the leftmost pixel of a full byte becomes its high bit.
                                    lineSize = image2.Width / 8;
                                    imageSize = image2.Height;
                                    if (image2.Width % 8 != 0)
                                        lineSize++;

                                    int printHeadSizeInBytes = Settings.PrintHeadSize / 8;
                                    int imageIndent = (printHeadSizeInBytes - lineSize) / 2; //calculation to center the image in the middle of the printhead
                                    lineSize += imageIndent;

                                    printBuffer = new byte[imageSize * lineSize];

                                    for (int page = 0; page < image2.Height; page++)
                                    {
                                        for (int index = 0; index < image2.Width && !cancelPrinting; index++)
                                        {
                                            Color pixel = new Color(image2.GetPixel(index, page));
                                            offset = index / 8 + imageIndent + lineSize * page;
                                            printBuffer[offset] = (byte)((printBuffer[offset] << 1) + (pixel.A > 0 && (pixel.R < 0xFF || pixel.G < 0xFF || pixel.B < 0xFF) ? 1 : 0));
                                        }
                                    }
                                    break;
                                }
                        }

                        // A cancel during conversion, or a model with no layout case, leaves the
                        // buffer unsent.
                        if (!cancelPrinting && printBuffer != null)
                            PrintImage(printBuffer, lineSize, imageSize);
                    }
                    catch (Exception x)
                    {
                        Log.Error(LoggingType.Normal, "Error printing image", x, true);
                    }
                    finally
                    {
                        // Cleared even after an error, so Send's per-send pauses come back.
                        printingImage = false;
                    }
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.PrintImage(byte[] image, bool printingNote = false, headerFooterMessageImage = false)", x, true);
            }
            Log.Debug(LoggingType.Normal, "Print - PrintImage 2 - END", true);
        }

        internal void PrintFontSheet()
        {
            // Prints each font from A to X with its name and width, then a digit ruler cut to that
            // width, so each table value can be checked against the paper. The char-to-Font casts
            // work because each font's value is its letter's character code. Like PrintShortSheet,
            // it neither opens nor closes the device.
            try
            {
                this.Print(Font.N, Justification.Center, "Font Sheet");
                this.Print(Font.F, Justification.Center, "Printer = " + this.printer.Name);

                NewLine();

                for (char f = 'A'; f <= 'X'; f++)
                {
                    this.Print((Font)f, Justification.Left, "Font " + f.ToString() + ", " + GetCharactersPerLine((Font)f).ToString() + " Chars");
                    const string testString =
                        "123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890";
                    this.Print((Font)f, Justification.Left, testString.Substring(0, GetCharactersPerLine((Font)f)));
                }
                NewLine();
                NewLine();
                NewLine();
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.PrintFOntSheet()", x, true);
            }
        }

        internal static PrinterType GetType(string name)
        {
            // Works out the model from a device name by ordered substring tests on the upper-cased
            // name; the first test that matches wins, so the order is part of the rule. "xx mobile
            // printer" becomes a ZebraP4T or ZebraMZ320 type through the XX prefix before the
            // MOBILE PRINTER test can pick a Citizen type. A null or unmatched name gives
            // PrinterType.None.
            PrinterType retValue = PrinterType.None;

            try
            {
                string upperName = (name == null ? "" : name.ToUpper());

                // Prefix tests guard Substring with a length check. "FP-" must start the name, and
                // Substring(0, 6).EndsWith("MTP400") means the first six characters are exactly
                // MTP400.
                if (upperName.Contains("330M")) { retValue = PrinterType.PTB3; }
                else if (upperName.Contains("T9") || upperName.Contains("MANGO BB-3")) { retValue = PrinterType.BB3; }
                else if (upperName.Contains("TM-T20")) { retValue = PrinterType.EpsonTMT20II; }
                else if (upperName.Contains("DPP-250")) { retValue = PrinterType.IPCDPP250; }
                else if (upperName.Contains("T12") || upperName.Contains("MANGO BB-2")) { retValue = PrinterType.BB2; }
                else if (upperName.Contains("WOOSIM"))
                {
                    // Several names split on DefaultPrinterWidth; here a width of 3 means
                    // WoosimPrinter and any other value means T.
                    if (DataAccess.HandheldClassSettings.DefaultPrinterWidth == 3)
                    {
                        retValue = PrinterType.WoosimPrinter;
                    }
                    else
                    {
                        retValue = PrinterType.T;
                    }
                }
                else if (upperName.Contains("PB21-")) { retValue = PrinterType.IntermecPB21; }
                else if (upperName.Contains("PB51-")) { retValue = PrinterType.IntermecPB51; }
                else if (upperName.Contains("BLUETOOTH PRINTER")) { retValue = PrinterType.MiNiPrinter; }
                else if (upperName.Contains("PB42-")) { retValue = PrinterType.IntermecPB42; }
                else if (upperName.Contains("CONSOLE PRINTER"))
                {
                    // A console printer is the meter type when meter transfer is set to anything
                    // other than None or BTU3; otherwise the stored console printer type is cast
                    // from Preferences.
                    if (DataAccess.HandheldClassSettings.MeterTransfer != MeterTransferType.None
                        && DataAccess.HandheldClassSettings.MeterTransfer != MeterTransferType.BTU3)
                        retValue = PrinterType.MeterTransfer;
                    else
                        retValue = (PrinterType)Preferences.ConsolePrinterType;
                }
                else if (upperName.Length >= 3 && upperName.Substring(0, 3).Equals("FP-")) { retValue = PrinterType.FieldPro_RT_43; }
                else if (upperName.Length >= 6 && upperName.Substring(0, 6).EndsWith("MTP400")) { retValue = PrinterType.PrintekMTP400; }
                else if ((upperName.Length >= 2 && upperName.Substring(0, 2).Equals("XX") || upperName.Contains("ZEBRA")) && DataAccess.HandheldClassSettings.DefaultPrinterWidth != 3) { retValue = PrinterType.ZebraP4T; }
                else if ((upperName.Length >= 2 && upperName.Substring(0, 2).Equals("XX") || upperName.Contains("ZEBRA")) && DataAccess.HandheldClassSettings.DefaultPrinterWidth == 3) { retValue = PrinterType.ZebraMZ320; }
                else if (upperName.Contains("RECEIPT PRINTER")) { retValue = PrinterType.DatamaxONeilMF4T; }
                else if (upperName.Contains("CMP") || upperName.Contains("CITIZEN") || upperName.Contains("MOBILE PRINTER"))
                {
                    // A width of 3 means CitizenCMP30; anything else means CitizenCMP20.
                    if (DataAccess.HandheldClassSettings.DefaultPrinterWidth == 3) { retValue = PrinterType.CitizenCMP30; }
                    else { retValue = PrinterType.CitizenCMP20; }
                }
                else if (upperName.Contains("320M")) { retValue = PrinterType.PTB2; }
                else if (upperName.Contains("FIREFLY")) { retValue = PrinterType.MeterTransfer; }
                else if (upperName.Contains("ADAPTER")) { retValue = PrinterType.MeterTransferV2; }
                else if (upperName.Contains("LCRIQ")) { retValue = PrinterType.MeterTransferIQ; }
                else if (upperName.Contains("STAR MICRONICS"))
                {
                    // A width of 2 means the SMS220i type; anything else means WSPi350.
                    if (DataAccess.HandheldClassSettings.DefaultPrinterWidth == 2)
                    {
                        retValue = PrinterType.StarMicronicsSMS220i;
                    }
                    else
                    {
                        retValue = PrinterType.StarMicronicsWSPi350;
                    }
                }
                else if (upperName.Contains("DPU-S445")) { retValue = PrinterType.SeikoDPUS445; }
                else if (upperName.Contains("MTP-3")) { retValue = PrinterType.SPRT432_2; }
                else if (upperName.Contains("DPP-350")) { retValue = PrinterType.IPCDPP350; }
                else if (upperName.Contains("L52 BT") || upperName.Contains("MP-A40")) { retValue = PrinterType.L52; }
                else if (upperName.Contains("L51") || upperName.Contains("MANGO-BB4")) { retValue = PrinterType.L51; }
                else if (upperName.Contains("SZZCS")) { retValue = PrinterType.MangoCardReader; }
                else if (upperName.Contains("K329_")) { retValue = PrinterType.K329; }
                else if (upperName.Contains("POS TERMINAL")) { retValue = PrinterType.POSTerminal; }
                else if (upperName.Contains("PERSONA")) { retValue = PrinterType.Persona; }
            }
            catch (Exception x)
            {
                // Static, so it builds its own logger.
                Logging.SetupLogging().Error(LoggingType.Normal, "Error in Printer.GetType(string name)", x, true);
            }

            return retValue;
        }

        public void PrintWrap(Font font, Justification justification, string stringToPrint)
        {
            this.PrintWrap(font, justification, stringToPrint, 0, 0);
        }

        /// <summary>
        /// Word-wraps to the font's width minus both margins, then prints each piece. Left lines
        /// get leftMargin spaces in front; Right lines get rightMargin spaces behind, so after
        /// padding they end that far from the edge; Center lines get no margin. With 48 characters
        /// and margins of 4 and 4, text wraps at 40 and a left line "abc" prints as four spaces
        /// then abc.
        /// </summary>
        public void PrintWrap(Font font, Justification justification, string stringToPrint, int leftMargin, int rightMargin)
        {
            try
            {
                string[] split = stringToPrint.WordWrap(this.GetCharactersPerLine(font) - leftMargin - rightMargin);
                foreach (string c in split)
                {
                    string newLine = c;
                    switch (justification)
                    {
                        case Justification.Left:
                            {
                                newLine = new string(' ', leftMargin) + newLine;
                                break;
                            }
                        case Justification.Right:
                            {
                                newLine = newLine + new string(' ', rightMargin);
                                break;
                            }
                    }
                    this.Print(font, justification, newLine);
                }
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.PrintWrap(Font font, Justification justification, string stringToPrint)", x, true);
            }
        }

        /// <summary>
        /// Prints all the messages set up for the customer or the driver in the utility
        /// </summary>
        /// <param name="type"></param>
        /// <param name="stop"></param>
        public void PrintMessages(InvoiceMessageType messageType, CustomerStop stop = null, bool printAsInvoice = false, bool isShoppingCart = false, bool printAsReceipt = false, bool printPicklist = false)
        {
            //NOTE: THe same method is used by the sales run for messages; the stop is passed in as null because there is none.
            try
            {
                // Prints the ten message slots, 0 to 9, for a message type, then a heading for
                // customer sales. Each slot's text starts with a code: 'I' prints the slot's
                // image; otherwise the first letter is the justification, the second the font, and
                // the rest is word-wrapped to that font's width. "CNThank you" prints Thank you
                // centred in font N.
                Log.Debug(LoggingType.Normal, "Print - PrintMessages - START", true);
                string m;
                /// if the DynamicHeaderCode is used and it exists then we need to get the messages from there
                /// else we are using the HandheldClassSettings messages
                bool isDynamicHeader = messageType == InvoiceMessageType.Customer_Sales && stop != null &&
                    stop.DynamicHeaderCode.Length > 0 && !string.IsNullOrWhiteSpace(stop.DynamicHeaderCode) 
                    && DynamicHeader.Exists(stop.DynamicHeaderCode);

                // Slots come from the stop's dynamic header when it exists for customer sales,
                // otherwise from the handheld settings; that choice is made once for all ten
                // slots.
                for (int index = 0; index < 10; index++)
                {
                    if (isDynamicHeader)
                    {
                        m = DynamicHeader.GetMessage(index, stop.DynamicHeaderCode);
                    }
                    else
                    {
                        m = DataAccess.HandheldClassSettings.GetMessage(index, messageType);
                    }

                    Log.Debug(LoggingType.Normal, "Print - PrintMessages - message = " + m, true);
                    // Empty slots print nothing, and a one-character slot other than "I" is
                    // skipped.
                    if (m.Length > 0)
                    {
                        if (m.Substring(0, 1) == "I")
                        {
                            //shoppingcart doesn't need or want any logo ever so skip
                            if (!isShoppingCart || !DataAccess.HandheldClassSettings.DoNotShowLogoOnShoppingCart)
                            {
                                // Logos are left out of shopping carts when
                                // DoNotShowLogoOnShoppingCart is set, and a slot with no image
                                // prints nothing.
                                byte[] logo;
                                // get the Dynamic Header Message image if we loaded a Dynamic Header and it has a message image
                                if (isDynamicHeader)
                                {
                                    logo = DynamicHeader.GetMessageImage(index, stop.DynamicHeaderCode);
                                }
                                else
                                {
                                    logo = DataAccess.HandheldClassSettings.GetMessageImage(index, messageType);
                                }
                                if (logo != null)
                                {
                                    // Printed with header sizing, so no signature reduction
                                    // applies.
                                    this.PrintImage(logo, false, true);
                                }
                            }
                        }
                        else if (m.Length >= 2)
                        {
                            // The second character picks the font and the first the justification;
                            // a letter outside A to X gives an unnamed font.
                            Font f = GetFont(m.Substring(1, 1));
                            Justification j = GetJustification(m.Substring(0, 1));

                            string[] lines = m.Substring(2).WordWrap(GetCharactersPerLine(f));
                            foreach (string l in lines)
                            {
                                this.Print(f, j, l);
                            }
                        }

                    }
                }

                // The heading block runs for customer sales only, and not at all for AxonModule
                // branches.
                if (messageType == InvoiceMessageType.Customer_Sales)
                {
                    Log.Debug(LoggingType.Normal, "Print - PrintMessages - Header", true);

                    if (!DataAccess.BranchSettings.AxonModule)
                    {
                        ///this doesn't need to be displayed if its an AxonModule which uses the SalesRun for it's entire printout
                        this.NewLine();
                        ///Only required for shopping cart printout
                        if (isShoppingCart)
                        {
                            // Shopping carts get a centred Picklist or Shopping Cart title in font
                            // N.
                            if (printPicklist)
                            {
                                Log.Debug(LoggingType.Normal, "Print - PrintMessages - Picklist", true);
                                this.Print(Font.N, Justification.Center, "Picklist");
                            }
                            else
                            {
                                Log.Debug(LoggingType.Normal, "Print - PrintMessages - Shopping Cart", true);
                                this.Print(Font.N, Justification.Center, "Shopping Cart");
                            }
                            this.NewLine();
                        }
                        ///displayed when printing an invoice
                        else if (DataAccess.HandheldClassSettings.UseInvoiceHeadingByCustomerType)
                        {
                            Log.Debug(LoggingType.Normal, "Print - PrintMessages - UseInvoiceHeadingByCustomerType", true);

                            // Label2 applies when the stop suppresses prices or a receipt is
                            // printed, unless printAsInvoice forces Label1.
                            string label = ((stop.SuppressPrices || printAsReceipt) && !printAsInvoice)
                                ? DataAccess.HandheldClassSettings.InvoiceHeadingByCustomerTypeLabel2
                                : DataAccess.HandheldClassSettings.InvoiceHeadingByCustomerTypeLabel1;

                            this.Print(Font.B, Justification.Center, label);
                            this.NewLine();
                            this.NewLine();
                        }
                    }
                }

                Log.Debug(LoggingType.Normal, "Print - PrintMessages - END", true);
            }
            catch (Exception x)
            {
                Log.Error(LoggingType.Normal, "Error in Printer.PrintMessages(InvoiceMessageType messageType, CustomerStop stop, bool printAsInvoice, bool isShoppingCart = false, bool printAsReceipt = false, bool printPicklist = false)", x, true);
            }
        }

        public string ConnectMethod
        {
            get
            {
                // Passes through the device's connection description, or an empty string when
                // there is no device.
                if (printer != null) { return printer.ConnectMethod; }
                return "";
            }
        }
    }
}
