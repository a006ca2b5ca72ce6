using System;
using System.Globalization;
using System.IO;
using System.Timers;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Nfc;
using Android.Nfc.Tech;
using Android.OS;
using Com.Brivovo;
using Com.Brivovo.Enums;
using Com.Brivovo.Spp;
using Com.Brivovo.Emv;
using Com.Brivovo.Utils;
using Com.Lorvatec.Sdk.Emv;
using Android.Bluetooth;
using System.Threading;
using SelviZa.Common.Utilities;

namespace SelviZa.Utilities
{
    /// <summary>
    /// Implements NfcAdapter.IReaderCallback so built-in reader mode can deliver tags to
    /// OnTagDiscovered, and ISppListener so the Bluetooth receiver and SPP handler can report
    /// discovery and card events. It derives from Java.Lang.Object because Android and the Java
    /// bindings hold this instance as a listener.
    /// </summary>
    public class MangoMobileCardReader : Java.Lang.Object, NfcAdapter.IReaderCallback, ISppListener
    {
        /// <summary>
        /// Held weakly so this reader does not keep its callback target alive. Every notification
        /// goes through TryGetTarget, so once the target has been collected, status messages and
        /// card data are silently dropped.
        /// </summary>
        WeakReference<Callback> cardDataCallBack;

        MangoMobileActivity activity;
        SppHandler sppHandler;
        EmvHandler emvHandler;
        BTReceiver receiver;
        SelviZa.Common.BusinessLayer.Bluetooth.BluetoothSettings btSettings;
        /// <summary>
        /// Selects the branch StartNfcTransaction takes. It is false while an external reader is
        /// configured or connected. It is true when no reader settings exist. After a discovery
        /// timeout or a failed connection, it is set to whether the phone has an enabled NFC
        /// adapter.
        /// </summary>
        bool useBuiltInNFC = false;
        /// <summary>
        /// Static so the nested EmvListener, which has no reference to the outer instance, can send
        /// APDUs through it. It is replaced each time StartReader finds a configured reader and
        /// stays null when none is configured.
        /// </summary>
        public static Settings Settings = null;

        /// <summary>
        /// Status word that ends a successful response APDU. OnTagDiscovered compares it with the
        /// last two bytes of the read-record response before parsing any card data.
        /// </summary>
        private static readonly byte[] SELECT_OK_SW = new byte[] { 0x90, 0x00 };
        /// <summary>
        /// The external reader's two contactless slots. searchNFCCard switches nfcCardType between
        /// them until one answers reset. nfcCardType is static so EmvListener sends the kernel's
        /// APDUs to the slot that answered.
        /// </summary>
        private static int NFC_CARD_A = Com.Brivovo.Settings.SlotRf;
        private static int NFC_CARD_B = Com.Brivovo.Settings.SlotRfB;
        protected static int nfcCardType = NFC_CARD_A;

        /// <summary>
        /// Passed to EnableReaderMode: the adapter polls all four NFC technologies and skips the
        /// NDEF check, so OnTagDiscovered receives the tag without an NDEF read first.
        /// </summary>
        public NfcReaderFlags READER_FLAGS = NfcReaderFlags.NfcA |
                NfcReaderFlags.NfcB |
                NfcReaderFlags.NfcF |
                NfcReaderFlags.NfcV |
                NfcReaderFlags.SkipNdefCheck;

        /// <summary>
        /// One-shot discovery timeout created in StartReader. OnFindReader stops it when the
        /// configured device is found; otherwise receiverTimer_Elapsed runs the NFC fallback.
        /// </summary>
        System.Timers.Timer receiverTimer;

        /// <summary>
        /// Reader selection starts at once, but StartReader does its work on a new thread. Fields
        /// such as sppHandler, btSettings and receiver may therefore still be null when the
        /// constructor returns.
        /// </summary>
        public MangoMobileCardReader(MangoMobileActivity activity, WeakReference<Callback> cardDataCallBack)
        {
            this.cardDataCallBack = cardDataCallBack;
            this.activity = activity;
            StartReader();
        }

        /// <summary>
        /// Result object passed to Callback.OnCardInfoRecieved. It is filled by all three read
        /// paths: built-in NFC, the external contactless kernel, and inserted or swiped cards.
        /// </summary>
        public class CreditCardData
        {
            /// <summary>
            /// Starts as an empty string so PAN is never null on a fresh instance; the setter
            /// replaces it with the digit prefix of whatever is assigned.
            /// </summary>
            private string pan = "";

            /// <summary>
            /// PAN - Primary Account Number
            /// The number printed on the front of the card and some on the back of the card.
            ///     value - keeps the leading digits of the entered value
            /// </summary>
            public string PAN  {
                get { return pan; }
                // The pattern matches at position 0 and stops at the first non-digit. For example,
                // "5412 7512" keeps "5412", and " 5412" gives an empty string because the
                // zero-length match at the start wins. Regex.Match throws ArgumentNullException
                // for a null value.
                set { pan = Regex.Match(value, @"[0-9]*").Value; }
            }

            /// <summary>
            /// Track2 expiry date from the card.
            /// </summary>
            public DateTime? ExpirationDate { get; set; }

            /// <summary>
            /// Name of the card account holder from the EMV card
            /// </summary>
            public string CardHolder { get; set; }

        }


        /// <summary>
        /// Implemented by the owner of this reader. OnCardInfoRecieved receives validated card
        /// data, and SetCardReaderStatus receives user-facing text. The second EnableNFC flag is
        /// true only on the two fallback paths, after a discovery timeout or a failed Bluetooth
        /// connection.
        /// </summary>
        public interface Callback
        {
            void OnCardInfoRecieved(CreditCardData cardData);

            void EnableNFC(bool enableNFC, bool enableReconnect);

            void SetCardReaderStatus(string statusMessage);
        }


        /// <summary>
        /// Called by Android on a non-UI thread while reader mode is on. Only tags that support
        /// IsoDep are read. It sends a fixed sequence of SELECT and READ RECORD commands, extracts
        /// the PAN and expiry from the final record, and reports them. Reader mode is always
        /// disabled afterwards, so each call to StartNfcTransaction reads at most one tap.
        /// </summary>
        public void OnTagDiscovered(Tag tag)
        {
            // Test the protocol and other tag tech supported by this tag. 
            Android.Nfc.Tech.IsoDep tech = Android.Nfc.Tech.IsoDep.Get(tag);

            // A null test: IsoDep.Get returns null for a tag without ISO-DEP support, and such
            // tags are ignored without disabling reader mode.
            if (tech is object)
            {
                // Any exception, such as a lost tag, a response too short for the indexing below,
                // or a missing marker, is swallowed and no card data is reported. The finally
                // block still ends reader mode.
                try
                {
                    // Connect to the remote NFC device 
                    tech.Connect();

                    // Build PPSE SELECT command 
                    byte[] selectPPSECommand = HexStringToByteArray("00A4000000");

                    // Send command to remote device 
                    byte[] result = tech.Transceive(selectPPSECommand);

                    // Build SELECT command using DF label returned by previous SELECT command 
                    byte[] selectAppCommand = HexStringToByteArray("00A40400", "0E0192B04A4F604F0D396DD514AA2C", "00");

                    // Send command to remote device 
                    result = tech.Transceive(selectAppCommand);

                    // Build command to request additional data 
                    byte[] u = HexStringToByteArray("00B201", "0C", "00");

                    // Send command to remote device 
                    result = tech.Transceive(u);


                    string resultStr = Encoding.UTF8.GetString(result);


                    // Finds the first 0x4F byte in the read-record response and copies the length
                    // byte after it plus that many bytes, so data keeps its length prefix. For
                    // example, 4F 07 A0 00 00 00 04 10 10 gives src "07A0000000041010". When no
                    // 0x4F occurs, data stays empty and src is "".
                    byte[] data = new byte[] { };
                    for (int i = 0; i < result.Length; i++)
                    {
                        if (result[i] == 0x4F)
                        {
                            int length = result[i + 1];
                            data = new byte[length + 1];
                            System.Array.Copy(result, i + 1, data, 0, length + 1);
                            break;
                        }
                    }

                    string src = ByteArrayToHexString(data);
                    // For this identifier, two extra hex digits are appended, so the SELECT built
                    // next ends with an additional 00 byte. Other identifiers are sent exactly as
                    // extracted.
                    if (src.Contains("A00000002501"))
                    {
                        src = src + "00";
                    }

                    // Now get the track2 equivalent data
                    byte[] command2 = HexStringToByteArray("00A40400", src);
                    // Because src still begins with its length byte, prefixing "00A40400" yields a
                    // complete SELECT-by-name command. For example, "00A40400" +
                    // "07A0000000041010" becomes 00 A4 04 00 07 A0 00 00 00 04 10 10.
                    byte[] result2 = tech.Transceive(command2);



                    // Send command to remote device 
                    byte[] command3 = HexStringToByteArray("00B2010C00");
                    // READ RECORD with P1 01 and P2 0C, which under ISO 7816-4 reads record number
                    // 1 of short file identifier 1; the final 00 is the expected-length byte.
                    byte[] result3 = tech.Transceive(command3);

                    // Splits the response into the body r and the trailing two-byte status word
                    // sw. A response shorter than two bytes throws here and ends in the swallowed
                    // catch.
                    var dataLength = result3.Length;
                    byte[] sw = new byte[] { result3[dataLength - 2], result3[dataLength - 1] };
                    byte[] r = new byte[dataLength - 2];
                    System.Array.Copy(result3, r, dataLength - 2);

                    // Compares the two arrays byte by byte; equal stays true only when the lengths
                    // match and both bytes are 90 00.
                    bool equal = SELECT_OK_SW.Length == sw.Length;
                    for (int i = 0; i < SELECT_OK_SW.Length && i < sw.Length && equal; i++)
                    {
                        equal = SELECT_OK_SW[i] == sw[i];
                        if (!equal)
                            break;
                    }

	                // Only a successful status word leads to parsing; any other status ends the
	                // tap without reporting anything.
	                if (equal) 
		            { 
						// correct SW
                        string outputStr = Encoding.UTF8.GetString(r);

                        string pan = "";
                        string expiryMnthYr = "";
                        // For this exact length-prefixed identifier, the record is searched as
                        // text. The 16 characters after the first "6B" are taken as the PAN, and
                        // the 4 characters after "^ /^" are taken as yyMM.
                        if (src == "07A0000000041010")
                        {
                            pan = outputStr.Substring(outputStr.IndexOf("6B") + 2, 16);
                            expiryMnthYr = outputStr.Substring(outputStr.IndexOf("^ /^") + 4, 4);
                        }
                        else if (src.Contains("A0000000031010") || src.Contains("A00000002501"))
                        {
                            byte[] track2 = new byte[] { };
                            for (int i = 0; i < r.Length; i++)
                            {
                                if (r[i] == 0x57)
                                {
                                    int length = r[i + 1];
                                    track2 = new byte[length];
                                    System.Array.Copy(r, i + 2, track2, 0, length);
                                }
                            }
                            if (track2.Length != 0)
                            {
                                // Re-renders the tag value as uppercase hex, where the field
                                // separator appears as the letter D. For example,
                                // "1234567890123456D2512101" splits below into PAN
                                // "1234567890123456" and expiry "2512".
                                outputStr = string.Join("", track2.Select(d => d.ToString("X2")));
                            }


                            // When no 0x57 byte was found, outputStr is still the UTF-8 text of
                            // the record, and the same split on the first "D" is applied to it.
                            pan = outputStr.Substring(0, outputStr.IndexOf("D"));
                            expiryMnthYr = outputStr.Substring(outputStr.IndexOf("D") + 1, 4);
                        }

                        // "yyMM" with the invariant culture turns "2512" into the first day of
                        // that month. Empty or malformed text leaves expiryDate null instead of
                        // throwing, and UpdateCardInfo decides what to do with it.
                        DateTime parsedValue;
                        DateTime? expiryDate=null;
                        if (DateTime.TryParseExact(expiryMnthYr, "yyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedValue))                            
                            expiryDate = parsedValue;

                        CreditCardData cardData = new CreditCardData
                        {
                            PAN = pan,
                            ExpirationDate = expiryDate,
                        };



                        // Reports the data only if validation in UpdateCardInfo passes.
                        UpdateCardInfo(cardData);
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Runs on every outcome, including success, failure and exceptions. Reader
                    // mode is turned off, and another tap is ignored until StartNfcTransaction is
                    // called again.
                    CancelNFCTransaction();
                }
            }
        }

        /// <summary>
        /// Converts a sequence of bytes into a capital hexadecimal string representation, for example, {0x02, 0xA0} -> "02A0" 
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ByteArrayToHexString(byte[] bytes)
        {
            // Appends two uppercase digits per byte. For example, {0x07, 0xA0} gives "07A0", and
            // an empty array gives "". OnTagDiscovered relies on the uppercase form when comparing
            // src with literal identifiers.
            string outStr = "";

            for (int i = 0; i < bytes.Length; i++)
            {
                outStr += bytes[i].ToString("X2");
            }
            return outStr;
        }

        /// <summary>
        /// Converts a hexadecimal string representation to an equivalent sequence of bytes, for example, "02A0" -> {0x02, 0xA0} 
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static byte[] HexStringToByteArray(params string[] s)
        {
            // Joins all parts first, so a command can be written as header, data and trailer
            // pieces. The output holds len / 2 bytes: for an odd-length string the final single
            // character has no pair and its byte is not produced.
            string str = string.Join("", s);
            int len = str.Length;
            byte[] data = new byte[len / 2];

            for (int i = 0; i < len; i += 2)
            {
                ushort a, b;
                try
                {
                    // Each pair is decoded as the first digit followed by "0" plus "0" followed by
                    // the second digit. For example, "A5" gives 0xA0 + 0x05 = 0xA5. Lowercase
                    // digits are accepted by Convert.ToInt32 with base 16.
                    a = (ushort)(Convert.ToInt32(str[i].ToString() + "0", 16));
                    b = (ushort)(Convert.ToInt32("0" + str[i + 1].ToString(), 16));
                }
                catch (Exception)
                {
                    // A pair that fails to parse, whether from a non-hex character or a missing
                    // second character at the end of an odd-length string, leaves that output byte
                    // at 0 instead of throwing.
                    continue;
                }
                data[i / 2] = (byte)(a + b);
            }
            return data;
        }

        /// <summary>
        /// Drops the data unless CreditCardUtility.ValidateCardInfo accepts the PAN and expiry for
        /// this activity. Otherwise it forwards the data to the callback, if the callback target is
        /// still alive.
        /// </summary>
        private void UpdateCardInfo(CreditCardData cardData)
        {

            if (!CreditCardUtility.ValidateCardInfo(activity, cardData.PAN, cardData.ExpirationDate))
                return;
            if (cardDataCallBack.TryGetTarget(out Callback callback))
                callback.OnCardInfoRecieved(cardData);
        }

        /// <summary>
        /// Forwards to Callback.EnableNFC. Most callers pass only the first flag, so reconnect
        /// defaults to false.
        /// </summary>
        private void CallEnableNFC(bool enableNFC, bool enableReconnect = false)
        {
            if (cardDataCallBack.TryGetTarget(out Callback callback))
                callback.EnableNFC(enableNFC, enableReconnect);
        }


        private void SetCardReaderStatus(string statusMessage)
        {
            if (cardDataCallBack.TryGetTarget(out Callback callback))
                callback.SetCardReaderStatus(statusMessage);
        }

        /// <summary>
        /// All setup runs on a new thread. When Bluetooth.Load returns true, a reader is
        /// configured: the SPP handler and the static Settings are created, this instance is
        /// registered as listener on both handler and receiver, connectDevice is armed, and
        /// discovery starts before the 30-second timer does. When Load returns false, the built-in
        /// NFC path is chosen immediately.
        /// </summary>
        public void StartReader()
        {
            new Thread(() => { 
                btSettings = new SelviZa.Common.BusinessLayer.Bluetooth.BluetoothSettings();
                if (SelviZa.Common.BusinessLayer.Bluetooth.Load(SelviZa.Common.BusinessLayer.Bluetooth.DeviceType.CCReader,
                    ref btSettings))
                {
                    useBuiltInNFC = false;
                    sppHandler = new SppHandler(activity);
                    // Settings wraps this handler. Both searchNFCCard and EmvListener send their
                    // commands through it, so it must exist before any transaction starts.
                    Settings = new Settings(sppHandler);

                    sppHandler.ShowAPDU = true;
                    sppHandler.BlueTooth = true;
                    sppHandler.Debug = false;

                    // adds listener for handling swiper/reader events
                    sppHandler.AddSppListener(this);
                    sppHandler.AddEMVListener(new MPR100EMVListener());


                    /* connects to the MPR-100 over Bluetooth BR/EDR (BTreceiver) */
                    receiverTimer = new System.Timers.Timer();
                    receiverTimer.Elapsed += receiverTimer_Elapsed;
                    // AutoReset false makes the timer fire at most once; OnFindReader stops it
                    // early when the configured device is found.
                    receiverTimer.AutoReset = false;
                    receiverTimer.Interval = 30000;

                    // Armed before receiver.Start, so the first discovery callback for the stored
                    // MAC address is accepted by OnFindReader.
                    connectDevice = true;
                    receiver = new BTReceiver(activity);
                    receiver.AddSppListener(this);
                    receiver.RegisterReceiver();
                    receiver.NeedsPin = false;

                    receiver.Start(); // starts to find the card reader

                    receiverTimer.Start();
                    // The status shows the branded device name from the stored settings followed
                    // by the localized "searching" text.
                    SetCardReaderStatus(SelviZa.BusinessLayer.Printer.BrandName(btSettings.Name) + " - " + activity.GetString(Resource.String.card_reader_search));
                }
                else
                {
                    // No reader is configured, so starting a read is enabled only if the phone has
                    // an enabled NFC adapter. useBuiltInNFC becomes true either way, so
                    // StartNfcTransaction goes to Android reader mode.
                    CallEnableNFC(HasBuiltInNFC(), false);
                    useBuiltInNFC = true;
                }
            }).Start();
        }

        /// <summary>
        /// Runs on a timer thread when discovery has not found the configured device in time. It
        /// stops discovery, closes the SPP handler and reports that the reader was not found. It
        /// then enables reads, with the reconnect flag set, only if built-in NFC is available.
        /// </summary>
        private void receiverTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            receiver.Stop();
            sppHandler.Close();
            SetCardReaderStatus(SelviZa.BusinessLayer.Printer.BrandName(btSettings.Name) + " - " + activity.GetString(Resource.String.card_reader_notfound));
            bool hasNFC = HasBuiltInNFC();
            CallEnableNFC(hasNFC, true);

            useBuiltInNFC = hasNFC;
        }

        /// <summary>
        /// Returns false both when the device has no NFC adapter and when the adapter exists but is
        /// switched off.
        /// </summary>
        private bool HasBuiltInNFC()
        {
            bool hasNFC = false;
            NfcAdapter adapter = NfcAdapter.GetDefaultAdapter(activity);
            if (adapter != null)
                hasNFC = adapter.IsEnabled;
            return hasNFC;
        }

        /// <summary>
        /// True while a search is active, either with reader mode on or with the searchNFCCard loop
        /// running. It is read and written from the UI thread, worker threads and NFC callbacks.
        /// Clearing it is how a running search is cancelled.
        /// </summary>
        bool isSearch;
        /// <summary>
        /// True only between StartReader arming discovery and the first matching OnFindReader, so
        /// later discovery callbacks do not start a second connection.
        /// </summary>
        bool connectDevice = false;
        /// <summary>
        /// Starts an EMVTransaction.
        /// </summary>
        public void StartNfcTransaction()
        {
            if (!useBuiltInNFC)
            {
                new Thread(() =>
                {
                    // copy EMV parameter files
                    CopyEmvFiles();

                    try
                    {
                        // Clearing the flag makes searchNFCCard, running on the other worker
                        // thread, leave its loop and return false. This thread returns
                        // immediately, and its finally block re-enables reads.
                        if (isSearch) // cancel current searching
                        {
                            isSearch = false;
                            return;
                        }
                        // Disables starting another read while this one waits for a card.
                        CallEnableNFC(false);

                        SetCardReaderStatus(activity.GetString(Resource.String.card_reader_waiting));
                        // searchNFCCard returns true when a card answered reset within 5000 ms, so
                        // canceled is true here when a card was found, and false on timeout or
                        // cancellation.
                        bool canceled = searchNFCCard(5000);

                        if (!canceled)
                        {
                            SetCardReaderStatus(activity.GetString(Resource.String.card_reader_card_notfound));
                            return;
                        }
                        else
                        {
                            SetCardReaderStatus(activity.GetString(Resource.String.base_contactless, activity.GetString(Resource.String.card_reader_processing)));
                        }


                        // The same handler instance is reused across calls, which is why its
                        // application and key lists are cleared below before loading.
                        emvHandler = EmvHandler.Instance;


                        EmvTransParam transParam = new EmvTransParam()
                        {
                            TransKernalType = 0x01, // Kernel Type [EMV Data, 0x00-EMV full data; 0x01-EMV kernel data ;0x02-QPBOC data;]
                            TransType = 0x00,
                            IsForceOnline = 0x00,
                            ReaderTTQ = "26000080", // with online pin
                            TerminalSupportIndicator = 0x00,
                            TransNo = "00000001",
                            TransDate = DateTime.Today.ToString("yyMMdd"),
                            TransTime = DateHelper.CurrentTime.ToString("HHmmss"),

                            AmountAuth = "000000000001", // = 0.01
                            AmountOther = "000000000000",
                        };


                        // Clearing first means only this call's lists are loaded: the loadVisaAIDs
                        // entries and the single CAPK from loadMasterCardCapks. Other application
                        // lists are swapped in only by the retry loop below.
                        emvHandler.DelAllApp();
                        emvHandler.DelAllCapk();

                        loadVisaAIDs(emvHandler);
                        loadMasterCardCapks(emvHandler);

                        EmvTermParam emvTermParam = new EmvTermParam();
                        // The kernel is initialised after the lists are loaded, with default
                        // terminal parameters.
                        emvHandler.KernelInit(emvTermParam);

                        byte[] nfcStatus = new byte[1];
                        byte[] pan = new byte[6];
                        byte[] track2Length = new byte[1];


                        EmvListener emvListener = new EmvListener();
                        var ret = -1;
                        // Up to four attempts, stopping at the first return of 0. After a -6, the
                        // application list is replaced: first with loadMasterCardAIDs, then
                        // loadAmericanExpressAIDs, then loadDiscoverAIDs. For example, results -6,
                        // -6, 0 end on the third attempt using the loadAmericanExpressAIDs list.
                        // Other non-zero codes retry with the same list, and the CAPK list is
                        // never changed here.
                        for (int i = 0; ret != 0 && i < 4 /*max 4 times*/; i++)
                        {
                            ret = emvHandler.EmvTrans(transParam, emvListener, nfcStatus, pan, track2Length);
                            if (ret == -6)
                            {
                                emvHandler.DelAllApp();
                                switch (i)
                                {
                                    case 0:
                                        loadMasterCardAIDs(emvHandler);
                                        break;
                                    case 1:
                                        loadAmericanExpressAIDs(emvHandler);
                                        break;
                                    case 2:
                                        loadDiscoverAIDs(emvHandler);
                                        break;
                                }
                            }
                        }

                        // A return of -17 is treated like success: track 2 and PAN are still read
                        // and reported.
                        switch (ret)
                        {
                            case 0:
                            case -17: // App block
                                string[] track2 = new string[1];
                                string[] panTrack2 = new string[1];
                                // Each single-element array acts as an output parameter that the
                                // handler fills.
                                emvHandler.GetTrack2AndPAN(track2, panTrack2);

                                // Expiry starts after the first "D" or, failing that, the first
                                // "=" separator. For example, "1234567890123456=2512101" gives
                                // "2512". With neither separator present, pos stays 0 and the
                                // first four characters are used.
                                int pos = 0;
                                if (track2[0].Contains("D"))
                                    pos = track2[0].IndexOf("D") + 1;
                                else if (track2[0].Contains("="))
                                    pos = track2[0].IndexOf("=") + 1;
                                string expiryMntYr = track2[0].Substring(pos, 4);

                                DateTime parsedValue;
                                DateTime? expiryDate = null;
                                if (DateTime.TryParseExact(expiryMntYr, "yyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedValue))
                                    expiryDate = parsedValue;

                                CreditCardData cardData = new CreditCardData
                                {
                                    PAN = panTrack2[0],
                                    ExpirationDate = expiryDate
                                };

                                // The success status is set after UpdateCardInfo returns, whatever
                                // validation decided.
                                UpdateCardInfo(cardData);
                                SetCardReaderStatus(activity.GetString(Resource.String.card_reader_success));
                                break;
                            case -6: // Reset failed
                                // -6 here means every application list in the retry loop was
                                // tried.
                                SetCardReaderStatus(activity.GetString(Resource.String.base_contactless, activity.GetString(Resource.String.card_reader_reset_failed)));
                                break;
                            default:
                                SetCardReaderStatus(activity.GetString(Resource.String.base_contactless, activity.GetString(Resource.String.card_reader_failed)));
                                break;
                        }
                    } //try
                    catch (Java.Lang.Exception exception)
                    {
                        SetCardReaderStatus(activity.GetString(Resource.String.base_contactless, activity.GetString(Resource.String.card_reader_failed)));
                        // Catch Java exception
                    }
                    catch (Exception exception)
                    {
                        SetCardReaderStatus(activity.GetString(Resource.String.base_contactless, activity.GetString(Resource.String.card_reader_failed)));
                        // Catch .net exception
                    }
                    finally
                    {
                        // Runs after success, failure, not-found, exceptions and the cancelling
                        // early return: reads are enabled again and isSearch is left false.
                        CallEnableNFC(true);
                        isSearch = false;
                    }

                }).Start();
                // The built-in NFC code below runs only when useBuiltInNFC is true.
                return;
            }

            // With no adapter nothing happens. Otherwise reader mode is switched on with this
            // instance as the callback, so OnTagDiscovered receives the next tag, or switched off
            // if a search was already active.
            NfcAdapter nfcAdapter = NfcAdapter.GetDefaultAdapter(activity);
            if (nfcAdapter != null)
            {
                if (isSearch) // cancel current searching
                {
                    isSearch = false;
                    nfcAdapter.DisableReaderMode(activity);
                }
                else
                {
                    isSearch = true;
                    nfcAdapter.EnableReaderMode(activity, this, READER_FLAGS, null);
                }
            }
        }

        /// <summary>
        /// Cancels the NFC transaction.
        /// </summary>
        /// <returns></returns>
        public void CancelNFCTransaction()
        {

            // With an SPP handler present, only the flag is cleared; that stops the searchNFCCard
            // loop. Without one, reader mode is disabled on the default adapter. Any exception is
            // ignored, so this can be called from finally blocks and Close without throwing.
            try
            {
                if (sppHandler != null)
                {
                    isSearch = false;
                }
                else
                {
                    // stop NFC
                    NfcAdapter nfcAdapter = NfcAdapter.GetDefaultAdapter(activity);
                    if (nfcAdapter != null)
                    {
                        isSearch = false;
                        nfcAdapter.DisableReaderMode(activity);
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Cancels any search, then closes the SPP connection when an external reader was set up.
        /// </summary>
        public void Close()
        {
            CancelNFCTransaction();
            if (sppHandler != null)
                sppHandler.Close();
        }

        /// <summary>
        /// Searches the NFC card.
        /// </summary>
        /// <param name="timeout">Timeout.</param>
        /// <returns>true if a card was found, otherwise false</returns>
        public bool searchNFCCard(int timeout)
        {
            // cancel current searching
            CancelNFCTransaction();

            // Each search starts on the type A slot. The loop soft-resets the current slot. A null
            // answer, or one starting "ff 3f" or "fe 3f", means no card, and the slot toggles A to
            // B and back. Any other answer returns true and leaves nfcCardType on the responding
            // slot, which EmvListener then uses. A timeout of zero or less means no time limit:
            // the loop runs until isSearch is cleared elsewhere.
            nfcCardType = NFC_CARD_A;
            isSearch = true;
            var searchStartTime = DateHelper.CurrentTime;


            while (isSearch)
            {
                // Soft Reset
                string answer = Settings.Reset(nfcCardType);

                if (timeout > 0)
                {
                    // The reset above is sent before this check, so one more reset happens after
                    // the timeout expires. Clearing isSearch then ends the loop with false.
                    if ((DateHelper.CurrentTime - searchStartTime).TotalMilliseconds > timeout)
                    {
                        isSearch = false;
                        continue;
                    }
                }

                if (answer == null || answer.StartsWith("ff 3f") || answer.StartsWith("fe 3f"))
                {
                    // Toggles the card type
                    nfcCardType = nfcCardType == NFC_CARD_A ? NFC_CARD_B : NFC_CARD_A;
                    continue;
                }

                // Returns with isSearch still true; the caller's finally block clears it.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies EMV parameter files	
        /// </summary>
        private void CopyEmvFiles()
        {
            // Copy EMV parameter files
            try
            {
                // Copies the asset files only when the parameter directory is missing. Once the
                // directory exists, later calls copy nothing, even if an earlier copy failed
                // partway. An IOException while listing or creating is ignored.
                if (!Directory.Exists(EmvTermParam.EmvParamFilePath))
                {
                    // Create directory
                    string dstDir = EmvTermParam.EmvParamFilePath;
                    Directory.CreateDirectory(dstDir);

                    // list EMV files 
                    string assetEmvDir = "emv";
                    // Assets.List returns names relative to the "emv" asset folder, so each is
                    // combined with both the source folder and the destination directory.
                    string[] assetEmvFiles = activity.Assets.List(assetEmvDir);

                    // Copy EMV files
                    foreach (string fileName in assetEmvFiles)
                    {
                        string dstFile = Path.Combine(dstDir, fileName);
                        string assetEmvFile = Path.Combine(assetEmvDir, fileName); // {assets/emv}/{fileName}
                        try
                        {
                            // Each file is copied independently. An IOException on one file skips
                            // it and the loop continues with the next.
                            using (Stream assetFile = activity.Assets.Open(assetEmvFile))
                            using (FileStream file = File.Create(dstFile))
                                assetFile.CopyTo(file);
                        }
                        catch (IOException e)
                        {
                            //do nothing
                        }
                    }
                }
            }
            catch (IOException e)
            {
                //do nothing
            }
        }

        /// <summary>
        /// Handles a card being inserted or swiped.
        /// </summary>
        /// <param name="status">Status.</param>
        public void OnCardDetected(CardDetected status)
        {
            // Inserted cards are read on a new thread with a contact EMV kernel in read-only mode.
            // Swiped cards are read synchronously on the calling thread from the handler's
            // magnetic-stripe fields. Any other status is ignored.
            if (status == CardDetected.Inserted)
            {
                new Thread(() =>
                {
                    // Sets EMV Kernel param
                    var emvParam = new EMVParam();
                    emvParam.Slot = 0;

                    // read card data only
                    emvParam.ReadOnly = true;

                    emvParam.MerchName = "4368696E61";
                    emvParam.MerchCateCode = "0001";
                    emvParam.MerchId = "313233343536373839303132333435";
                    emvParam.TermId = "3132333435363738";
                    emvParam.TerminalType = 0x22;
                    emvParam.Capability = "E028C8";
                    emvParam.ExCapability = "F00000A001";
                    emvParam.TransCurrExp = 0x02;
                    emvParam.CountryCode = "0840";
                    emvParam.TransCurrCode = "0840";
                    emvParam.TransType = 0x00;

                    emvParam.TransDate = DateTime.Today.ToString("yyMMdd");
                    emvParam.TransTime = DateHelper.CurrentTime.ToString("HHmmss");
                    emvParam.TermIFDSn = "3838383838383838";
                    emvParam.AuthAmnt = 0x7A1200;
                    emvParam.OtherAmnt = 0;

                    // Loads application, key and revocation lists into this parameter object
                    // before KernelInit, grouped by the loader methods named here.
                    loadMasterCardAIDs(emvParam);
                    loadMasterCardCapks(emvParam);
                    loadMasterCardRevocs(emvParam);

                    loadVisaAIDs(emvParam);
                    loadVisaCapks(emvParam);
                    loadVisaRevocs(emvParam);

                    loadDiscoverAIDs(emvParam);
                    loadAmericanExpressAIDs(emvParam);

                    loadChinaAIDs(emvParam);


                    // KernelInit must run after all lists are loaded and before IcReset and
                    // Process, which run the read with these parameters.
                    sppHandler.KernelInit(emvParam);


                    // get the initial response of the ICC
                    var answer = sppHandler.IcReset();

                    // not all cards responds to a software reset
                    if (answer != null && !answer.Equals("ff 3f"))
                        sppHandler.Process();
                    else
                        return;

                    // The card is powered off after processing. The tag values below are read from
                    // data the handler kept, not from the card.
                    sppHandler.IcOff();

                    // Missing tag 5A or 5F24 becomes an empty string. For 5F20, the hex bytes are
                    // converted to bytes, decoded as UTF-8 and trimmed to form the holder name.
                    string tag5A = sppHandler.GetTLVData(0x5A) ?? ""; // get Tag 5A
                    string tag5F24 = sppHandler.GetTLVData(0x5F24) ?? ""; // get Tag 5F24
                    string tag5F20 = Encoding.UTF8.GetString(HexStringToByteArray(sppHandler.GetTLVData(0x5F20))).Trim() ?? ""; // get Tag 5F20


                    DateTime parsedValue;
                    DateTime? expiryDate = null;
                    // The length guard avoids a Substring exception. Only the first four digits
                    // are parsed, so "251231" becomes "2512" in yyMM.
                    if (tag5F24.Length >= 4 && DateTime.TryParseExact(tag5F24.Substring(0, 4), "yyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedValue))
                        expiryDate = parsedValue;



                    CreditCardData cardData = new CreditCardData
                    {
                        PAN = tag5A,
                        ExpirationDate = expiryDate,
                        CardHolder = tag5F20
                    };

                    UpdateCardInfo(cardData);
                }).Start();
            }
            else if (status == CardDetected.Swiped)
            {
                // The holder name is the text between the first and the last '^', trimmed. For
                // example, "...^HOLDER NAME ^..." gives "HOLDER NAME". With a single '^', the
                // computed length is -1, Substring throws, the catch runs and name stays "".
                String s = sppHandler.MagAllData;
                String name = "";
                try
                {
                    if (s != null && s.Contains("^"))
                        name = s.Substring(s.IndexOf("^") + 1, s.LastIndexOf("^") - s.IndexOf("^") - 1).Trim();
                }
                catch { }
                String username = name;



                String panNum = sppHandler.MagPan;
                String expDateStr = sppHandler.MagExpDate;


                DateTime parsedValue;
                DateTime? expiryDate = null;
                // Expects the handler's expiry as four yyMM digits; anything else leaves
                // expiryDate null.
                if (DateTime.TryParseExact(expDateStr, "yyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedValue))
                    expiryDate = parsedValue;

                CreditCardData cardData = new CreditCardData
                {
                    PAN = panNum,
                    ExpirationDate = expiryDate,
                    CardHolder = username
                };

                UpdateCardInfo(cardData);

            }
        }

        /// <summary>
        /// Loads China (T union) AIDs.
        /// </summary>
        /// <param name="ep">EMV param.</param>
        private void loadChinaAIDs(EMVParam ep)
        {
            // The EMVParam loaders feed the contact kernel used by OnCardDetected. Each builds one
            // EMVApp per AID and calls AddApp. Every entry uses the same selection flag, floor
            // limit, action codes, acquirer id and data object lists; only AID and Version differ
            // between loaders.
            EMVApp aid = new EMVApp();

            aid.AppName = "";
            aid.AID = "A0000003330101";
            aid.SelFlag = (sbyte)EMVConstants.PartMatch;
            aid.Priority = 0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimitCheck = 1;
            aid.FloorLimit = 2000;
            aid.Threshold = 0;
            aid.TACDenial = "0000000000";
            aid.TACOnline = "0000001000";
            aid.TACDefault = "0000000000";
            aid.AcquierId = "000000123456";
            aid.DDOL = "039F3704";
            aid.TDOL = "0F9F02065F2A029A039C0195059F3704";
            aid.Version = "0096";
            ep.AddApp(aid);
        }

        /// <summary>
        /// Loads Visa AIDs.
        /// </summary>
        /// <param name="ep">EMV param.</param>
        private void loadVisaAIDs(EMVParam ep)
        {
            // Three separate EMVApp objects are created, one per AID, so each AddApp call receives
            // its own instance.
            EMVApp aid = new EMVApp();

            aid.AppName = "";
            aid.AID = "A0000000031010";
            aid.SelFlag = (sbyte)EMVConstants.PartMatch;
            aid.Priority = 0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimitCheck = 1;
            aid.FloorLimit = 2000;
            aid.Threshold = 0;
            aid.TACDenial = "0000000000";
            aid.TACOnline = "0000001000";
            aid.TACDefault = "0000000000";
            aid.AcquierId = "000000123456";
            aid.DDOL = "039F3704";
            aid.TDOL = "0F9F02065F2A029A039C0195059F3704";
            aid.Version = "008C";
            ep.AddApp(aid);

            aid = new EMVApp();

            aid.AppName = "";
            aid.AID = "A0000000032010";
            aid.SelFlag = (sbyte)EMVConstants.PartMatch;
            aid.Priority = 0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimitCheck = 1;
            aid.FloorLimit = 2000;
            aid.Threshold = 0;
            aid.TACDenial = "0000000000";
            aid.TACOnline = "0000001000";
            aid.TACDefault = "0000000000";
            aid.AcquierId = "000000123456";
            aid.DDOL = "039F3704";
            aid.TDOL = "0F9F02065F2A029A039C0195059F3704";
            aid.Version = "008C";
            ep.AddApp(aid);

            aid = new EMVApp();

            aid.AppName = "";
            aid.AID = "A0000000038010";
            aid.SelFlag = (sbyte)EMVConstants.PartMatch;
            aid.Priority = 0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimitCheck = 1;
            aid.FloorLimit = 2000;
            aid.Threshold = 0;
            aid.TACDenial = "0000000000";
            aid.TACOnline = "0000001000";
            aid.TACDefault = "0000000000";
            aid.AcquierId = "000000123456";
            aid.DDOL = "039F3704";
            aid.TDOL = "0F9F02065F2A029A039C0195059F3704";
            aid.Version = "008C";
            ep.AddApp(aid);
        }

        /// <summary>
        /// Loads Master Card AIDs.
        /// </summary>
        /// <param name="ep">EMV param.</param>
        private void loadMasterCardAIDs(EMVParam ep)
        {
            // Three entries with the same settings as the other EMVParam loaders, differing only
            // in AID.
            EMVApp aid = new EMVApp();

            // master debit 
            aid.AppName = "";
            aid.AID = "A0000000041010";
            aid.SelFlag = (sbyte)EMVConstants.PartMatch;
            aid.Priority = 0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimitCheck = 1;
            aid.FloorLimit = 2000;
            aid.Threshold = 0;
            aid.TACDenial = "0000000000";
            aid.TACOnline = "0000001000";
            aid.TACDefault = "0000000000";
            aid.AcquierId = "000000123456";
            aid.DDOL = "039F3704";
            aid.TDOL = "0F9F02065F2A029A039C0195059F3704";
            aid.Version = "008C";
            ep.AddApp(aid);

            // Maestro 
            aid = new EMVApp();
            aid.AppName = "";
            aid.AID = "A0000000043060";
            aid.SelFlag = (sbyte)EMVConstants.PartMatch;
            aid.Priority = 0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimitCheck = 1;
            aid.FloorLimit = 2000;
            aid.Threshold = 0;
            aid.TACDenial = "0000000000";
            aid.TACOnline = "0000001000";
            aid.TACDefault = "0000000000";
            aid.AcquierId = "000000123456";
            aid.DDOL = "039F3704";
            aid.TDOL = "0F9F02065F2A029A039C0195059F3704";
            aid.Version = "008C";
            ep.AddApp(aid);

            // master card 
            aid = new EMVApp();
            aid.AppName = "";
            aid.AID = "A0000000046000";
            aid.SelFlag = (sbyte)EMVConstants.PartMatch;
            aid.Priority = 0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimitCheck = 1;
            aid.FloorLimit = 2000;
            aid.Threshold = 0;
            aid.TACDenial = "0000000000";
            aid.TACOnline = "0000001000";
            aid.TACDefault = "0000000000";
            aid.AcquierId = "000000123456";
            aid.DDOL = "039F3704";
            aid.TDOL = "0F9F02065F2A029A039C0195059F3704";
            aid.Version = "008C";
            ep.AddApp(aid);
        }

        /// <summary>
        /// Loads American Express AIDs.
        /// </summary>
        /// <param name="ep">EMV param.</param>
        private void loadAmericanExpressAIDs(EMVParam ep)
        {

            // Single entry. Its AID is the same value that OnTagDiscovered checks for when
            // deciding whether to append an extra 00 byte to its SELECT.
            EMVApp aid = new EMVApp();

            aid.AppName = "";
            aid.AID = "A00000002501";
            aid.SelFlag = (sbyte)EMVConstants.PartMatch;
            aid.Priority = 0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimitCheck = 1;
            aid.FloorLimit = 2000;
            aid.Threshold = 0;
            aid.TACDenial = "0000000000";
            aid.TACOnline = "0000001000";
            aid.TACDefault = "0000000000";
            aid.AcquierId = "000000123456";
            aid.DDOL = "039F3704";
            aid.TDOL = "0F9F02065F2A029A039C0195059F3704";
            aid.Version = "008C";
            ep.AddApp(aid);
        }

        /// <summary>
        /// Loads Interac AIDs
        /// </summary>
        /// <param name="ep">EMV param.</param>
        private void loadInteracAIDs(EMVParam ep)
        {
            // Builds one entry in the same format as the other EMVParam loaders.
            EMVApp aid = new EMVApp();

            aid.AppName = "";
            aid.AID = "A0000002771010";
            aid.SelFlag = (sbyte)EMVConstants.PartMatch;
            aid.Priority = 0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimitCheck = 1;
            aid.FloorLimit = 2000;
            aid.Threshold = 0;
            aid.TACDenial = "0000000000";
            aid.TACOnline = "0000001000";
            aid.TACDefault = "0000000000";
            aid.AcquierId = "000000123456";
            aid.DDOL = "039F3704";
            aid.TDOL = "0F9F02065F2A029A039C0195059F3704";
            aid.Version = "008C";
            ep.AddApp(aid);
        }

        /// <summary>
        /// Loads Discover AIDs.
        /// </summary>
        /// <param name="ep">EMV param.</param>
        private void loadDiscoverAIDs(EMVParam ep)
        {
            // One entry with the shared settings. The contactless path loads the same AID through
            // the EmvHandler overload.
            EMVApp aid = new EMVApp();

            aid.AppName = "";
            aid.AID = "A0000001523010";
            aid.SelFlag = (sbyte)EMVConstants.PartMatch;
            aid.Priority = 0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimitCheck = 1;
            aid.FloorLimit = 2000;
            aid.Threshold = 0;
            aid.TACDenial = "0000000000";
            aid.TACOnline = "0000001000";
            aid.TACDefault = "0000000000";
            aid.AcquierId = "000000123456";
            aid.DDOL = "039F3704";
            aid.TDOL = "0F9F02065F2A029A039C0195059F3704";
            aid.Version = "008C";
            ep.AddApp(aid);
        }

        /// <summary>
        /// Loads Visa CAPKs.
        /// </summary>
        /// <param name="ep">EMV param.</param>
        private void loadVisaCapks(EMVParam ep)
        {

            // Each EMVCapk pairs a registered identifier with a key index and carries the modulus,
            // exponent and checksum as hex strings. Every key in this method shares the same RID,
            // and each is added with AddCapk.
            EMVCapk capk = new EMVCapk();

            capk.RID = "A000000003";
            capk.KeyID = (sbyte)0x01;
            capk.Modul = "C696034213D7D8546984579D1D0F0EA519CFF8DEFFC429354CF3A871A6F7183F" +
                    "1228DA5C7470C055387100CB935A712C4E2864DF5D64BA93FE7E63E71F25B1E5" +
                    "F5298575EBE1C63AA617706917911DC2A75AC28B251C7EF40F2365912490B939" +
                    "BCA2124A30A28F54402C34AECA331AB67E1E79B285DD5771B5D9FF79EA630B75";
            capk.Exponent = "03";
            capk.ExpDate = "491231";
            capk.CheckSum = "D34A6A776011C7E7CE3AEC5F03AD2F8CFC5503CC";
            ep.AddCapk(capk);

            capk = new EMVCapk();
            capk.RID = "A000000003";
            capk.KeyID = (sbyte)0x07;
            capk.Modul = "A89F25A56FA6DA258C8CA8B40427D927B4A1EB4D7EA326BBB12F97DED70AE5E4" +
                    "480FC9C5E8A972177110A1CC318D06D2F8F5C4844aC5FA79A4DC470BB11ED635" +
                    "699C17081B90F1B984F12E92C1C529276D8AF8EC7F28492097D8CD5BECEA16FE" +
                    "4088F6CFAB4A1B42328A1B996F9278B0B7E3311CA5EF856C2F888474B83612A8" +
                    "2E4E00D0CD4069A6783140433D50725F";
            capk.Exponent = "03";
            capk.ExpDate = "491231";
            capk.CheckSum = "B4BC56CC4E88324932CBC643D6898F6FE593B172";
            ep.AddCapk(capk);

            capk = new EMVCapk();
            capk.RID = "A000000003";
            capk.KeyID = (sbyte)0x08;
            capk.Modul = "D9FD6ED75D51D0E30664BD157023EAA1FFA871E4DA65672B863D255E81E137A5" +
                    "1DE4F72BCC9E44ACE12127F87E263D3aF9DD9CF35CA4A7B01E907000BA85D249" +
                    "54C2FCA3074825DDD4C0C8F186CB020F683E02F2DEAD3969133F06F7845166AC" +
                    "EB57CA0FC2603445469811D293BFEFBAFAB57631B3DD91E796BF850A25012F1A" +
                    "E38F05AA5C4D6D03B1DC2E568612785938BBC9B3CD3A910C1DA55A5A9218ACE0" +
                    "F7A21287752682F15832A678D6E1ED0B";
            capk.Exponent = "03";
            capk.ExpDate = "491231";
            capk.CheckSum = "20D213126955DE205ADC2FD2822BD22DE21CF9A8";

            ep.AddCapk(capk);

            capk = new EMVCapk();

            capk.RID = "A000000003";
            capk.KeyID = (sbyte)9;
            capk.Modul = "9D912248DE0A4E39C1A7DDE3F6D2588992C1A4095AFBD1824D1BA74847F2BC49" +
                    "26D2EFD904B4B54954CD189A54C5D1179654F8F9B0D2AB5F0357EB642FEDA95D" +
                    "3912C6576945FAB897E7062CAA44A4AA06B8FE6E3DBA18AF6aE3738E30429EE9" +
                    "BE03427C9D64F695FA8CAB4BFE376853EA34AD1D76BFCAD15908C077FFE6DC55" +
                    "21ECEF5D278A96E26F57359FFAEDA19434B937F1AD999DC5C41EB11935B44C18" +
                    "100E857F431A4A5A6BB65114F174C2D7B59FDF237D6BB1DD0916E644D709DED5" +
                    "6481477C75D95CDD68254615F7740EC07F330AC5D67BCD75BF23D28a140826C0" +
                    "26DBDE971A37CD3EF9B8DF644AC385010501EFC6509D7A41";
            capk.Exponent = "03";
            capk.ExpDate = "491231";
            capk.CheckSum = "1FF80A40173F52D7D27E0F26A146A1C8CCB29046";

            ep.AddCapk(capk);

            capk = new EMVCapk();

            capk.RID = "A000000003";
            // Indexes above 0x7F do not fit an sbyte, so the unchecked cast keeps the bit pattern.
            // For example, 0x92 becomes -110, and 0xFE becomes -2.
            capk.KeyID = unchecked((sbyte)0x92);
            capk.Modul = "996AF56F569187D09293C14810450ED8EE3357397B18A2458EFAA92DA3B6DF65" +
                    "14EC060195318FD43BE9B8F0CC669E3F844057CBDDF8BDA191BB64473BC8DC9A" +
                    "730DB8F6B4EDE3924186FFD9B8C7735789C23A36BA0B8AF65372EB57EA5D89E7" +
                    "D14E9C7B6B557460F10885DA16AC923F15AF3758F0F03EBD3C5C2C949CBA306D" +
                    "B44E6A2C076C5F67E281D7EF56785DC4D75945E491F01918800A9E2DC66F6008" +
                    "0566CE0DAF8D17EAD46AD8E30A247C9F";
            capk.Exponent = "03";
            capk.ExpDate = "491231";
            capk.CheckSum = "429C954A3859CEF91295F663C963E582ED6EB253";

            ep.AddCapk(capk);

            capk = new EMVCapk();

            capk.RID = "A000000003";
            capk.KeyID = unchecked((sbyte)0x94);
            capk.Modul = "ACD2B12302EE644F3F835ABD1FC7A6F62CCE48FFEC622AA8EF062BEF6FB8BA8B" +
                    "C68BBF6AB5870EED579BC3973E121303D34841A796D6DCBC41DBF9E52C460979" +
                    "5C0CCF7EE86FA1D5CB041071ED2C51D2202F63F1156C58A92D38BC60BDF424E1" +
                    "776E2BC9648078A03B36FB554375FC53D57C73F5160EA59F3AFC5398EC7B6775" +
                    "8D65C9BFF7828B6B82D4BE124A416AB7301914311EA462C19F771F31B3B57336" +
                    "000DFF732D3B83DE07052D730354D297BEC72871DCCF0E193F171ABA27EE464C" +
                    "6A97690943D59BDABB2A27EB71CEEBDAFA1176046478FD62FEC452D5CA393296" +
                    "530AA3F41927ADFE434A2DF2AE3054F8840657A26E0FC617";
            capk.Exponent = "03";
            capk.ExpDate = "491231";
            capk.CheckSum = "C4A3C43CCF87327D136B804160E47D43B60E6E0F";

            ep.AddCapk(capk);


            capk = new EMVCapk();
            capk.RID = "A000000003";
            capk.KeyID = unchecked((sbyte)0x95);
            capk.Modul = "BE9E1FA5E9A803852999C4AB432DB28600DCD9DAB76DFAAA47355A0FE37B1508" +
                    "AC6BF38860D3C6C2E5B12A3CAAF2A7005A7241EBAA7771112C74CF9A0634652F" +
                    "BCA0E5980C54A64761EA101A114E0F0B5572ADD57D010B7C9C887E104CA4EE12" +
                    "72DA66D997B9A90B5A6D624AB6C57E73C8F919000EB5F684898EF8C3DBEFB330" +
                    "C62660BED88EA78E909AFF05F6DA627B";
            capk.Exponent = "03";
            capk.ExpDate = "491231";
            capk.CheckSum = "EE1511CEC71020A9B90443B37B1D5F6E703030F6";
            ep.AddCapk(capk);
        }


        /// <summary>
        /// Loads Master Card CAPKs.
        /// </summary>
        /// <param name="ep">EMV param.</param>
        private void loadMasterCardCapks(EMVParam ep)
        {
            // Same structure as loadVisaCapks, with a different RID and key indexes; every index
            // here is above 0x7F and needs the unchecked cast.
            EMVCapk capk = new EMVCapk();

            capk.RID = "A000000004";
            capk.KeyID = unchecked((sbyte)0xFE);
            capk.Modul = "A653EAC1C0F786C8724F737F172997D63D1C3251C44402049B865BAE877D0F39" +
                    "8CBFBE8A6035E24AFA086BEFDE9351E54B95708EE672F0968BCD50DCE40F7833" +
                    "22B2ABA04EF137EF18ABF03C7DBC5813AEAEF3AA7797BA15DF7D5BA1CBAF7FD5" +
                    "20B5A482D8D3FEE105077871113E23A49AF3926554A70FE10ED728CF793B62A1";
            capk.Exponent = "03";
            capk.ExpDate = "491231";
            capk.CheckSum = "9A295B05FB390EF7923F57618A9FDA2941FC34E0";
            ep.AddCapk(capk);



            capk = new EMVCapk();

            capk.RID = "A000000004";
            capk.KeyID = unchecked((sbyte)0xF3);
            capk.Modul = "98F0C770F23864C2E766DF02D1E833DFF4FFE92D696E1642F0A88C5694C6479D" +
                    "16DB1537BFE29E4FDC6E6E8AFD1B0EB7EA0124723C333179BF19E93F10658B2F" +
                    "776E829E87DAEDA9C94A8B3382199A350C077977C97AFF08FD11310AC950A72C" +
                    "3CA5002EF513FCCC286E646E3C5387535D509514B3B326E1234F9CB48C36DDD4" +
                    "4B416D23654034A66F403BA511C5EFA3";
            capk.Exponent = "03";
            capk.ExpDate = "491231";
            capk.CheckSum = "A69AC7603DAF566E972DEDC2CB433E07E8B01A9A";
            ep.AddCapk(capk);


            capk = new EMVCapk();

            capk.RID = "A000000004";
            capk.KeyID = unchecked((sbyte)0xF8);
            capk.Modul = "A1F5E1C9BD8650BD43AB6EE56B891EF7459C0A24FA84F9127D1A6C79D4930F6D" +
                    "B1852E2510F18B61CD354DB83A356BD190B88AB8DF04284D02A4204A7B6CB7C5" +
                    "551977A9B36379CA3DE1A08E69F301C95CC1C20506959275F41723DD5D292529" +
                    "0579E5A95B0DF6323FC8E9273D6F849198C4996209166D9BFC973C361CC826E1";
            capk.Exponent = "03";
            capk.ExpDate = "491231";
            capk.CheckSum = "F06ECC6D2AAEBF259B7E755A38D9A9B24E2FF3DD";

            ep.AddCapk(capk);



            capk = new EMVCapk();

            capk.RID = "A000000004";
            capk.KeyID = unchecked((sbyte)(0xFA));
            capk.Modul = "A90FCD55AA2D5D9963E35ED0F440177699832F49C6BAB15CDAE5794BE93F934D" +
                    "4462D5D12762E48C38BA83D8445DEAA74195A301A102B2F114EADA0D180EE5E7" +
                    "A5C73E0C4E11F67A43DDAB5D55683B1474CC0627F44B8D3088A492FFAADAD4F4" +
                    "2422D0E7013536C3C49AD3D0FAE96459B0F6B1B6056538A3D6D44640F94467B1" +
                    "08867DEC40FAAECD740C00E2B7A8852D";
            capk.Exponent = "03";
            capk.ExpDate = "491231";
            capk.CheckSum = "5BED4068D96EA16D2D77E03D6036FC7A160EA99C";

            ep.AddCapk(capk);



            capk = new EMVCapk();
            capk.RID = "A000000004";
            capk.KeyID = unchecked((sbyte)(0xEF));
            capk.Modul = "A191CB87473F29349B5D60A88B3EAEE0973AA6F1A082F358D849FDDFF9C091F8" +
                    "99EDA9792CAF09EF28F5D22404B88A2293EEBBC1949C43BEA4D60CFD879A1539" +
                    "544E09E0F09F60F065B2BF2A13ECC705F3D468B9D33AE77AD9D3F19CA40F23DC" +
                    "F5EB7C04DC8F69EBA565B1EBCB4686CD274785530FF6F6E9EE43AA43FDB02CE0" +
                    "0DAEC15C7B8FD6A9B394BABA419D3F6DC85E16569BE8E76989688EFEA2DF22FF" +
                    "7D35C043338DEAA982A02B866DE5328519EBBCD6F03CDD686673847F84DB651A" +
                    "B86C28CF1462562C577B853564A290C8556D818531268D25CC98A4CC6A0BDFFF" +
                    "DA2DCCA3A94C998559E307FDDF915006D9A987B07DDAEB3B7DEC40FAAECD740C" +
                    "00E2B7A8852D";
            capk.Exponent = "03";
            capk.ExpDate = "491231";
            capk.CheckSum = "21766EBB0EE122AFB65D7845B73DB46BAB65427A";
            ep.AddCapk(capk);


            capk = new EMVCapk();
            capk.RID = "A000000004";
            capk.KeyID = unchecked((sbyte)(0xF1));
            capk.Modul = "A0DCF4BDE19C3546B4B6F0414D174DDE294AABBB828C5A834D73AAE27C99B0B0" +
                    "53A90278007239B6459FF0BBCD7B4B9C6C50AC02CE91368DA1BD21AAEADBC653" +
                    "47337D89B68F5C99A09D05BE02DD1F8C5BA20E2F13FB2A27C41D3F85CAD5CF66" +
                    "68E75851EC66EDBF98851FD4E42C44C1D59F5984703B27D5B9F21B8FA0D93279" +
                    "FBBF69E090642909C9EA27F898959541AA6757F5F624104F6E1D3A9532F2A6E5" +
                    "1515AEAD1B43B3D7835088A2FAFA7BE7";
            capk.Exponent = "03";
            capk.ExpDate = "491231";
            capk.CheckSum = "D8E68DA167AB5A85D8C3D55ECB9B0517A1A5B4BB";
            ep.AddCapk(capk);
        }

        /// <summary>
        /// Loads Visa CAPK revocs.
        /// </summary>
        /// <param name="ep">EMV param.</param>
        private void loadVisaRevocs(EMVParam ep)
        {
            // A revocation entry names an RID, a key index and a certificate serial number.
            // AddRecov adds it to the parameter object alongside that RID's keys.
            EMVRevoc revoc = new EMVRevoc();
            revoc.UCRID = "A000000003";
            revoc.UCIndex = (sbyte)0x50;
            revoc.UCCertSn = "024455";
            ep.AddRecov(revoc);
        }

        /// <summary>
        /// Loads Master Card CAPK revocs.
        /// </summary>
        /// <param name="ep">EMV param.</param>
        private void loadMasterCardRevocs(EMVParam ep)
        {
            // Same structure as loadVisaRevocs. The index uses the unchecked cast because 0xFE is
            // above 0x7F.
            EMVRevoc revoc = new EMVRevoc();
            revoc.UCRID = "A000000004";
            revoc.UCIndex = unchecked((sbyte)0xFE);
            revoc.UCCertSn = "082355";
            ep.AddRecov(revoc);
        }

        /// <summary>
        /// Loads Visa AIDs.
        /// </summary>
        /// <param name="emvHandle">EMV param.</param>
        private void loadVisaAIDs(EmvHandler emvHandle)
        {
            // The EmvHandler overloads build EmvApp entries for the contactless kernel in
            // StartNfcTransaction. Compared with the EMVParam versions, they add online-PIN and
            // contactless limit fields, use SelFlag 0 and a different floor limit. The lists they
            // add are cleared by DelAllApp at the start of each transaction and whenever the retry
            // loop swaps lists.
            EmvApp aid = new EmvApp();

            aid.Aid = "A0000000031010";
            aid.SelFlag = (sbyte)0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimit = 1000;
            aid.OnLinePINFlag = (sbyte)1;
            aid.Threshold = 0;
            aid.TacDefault = "0000000000";
            aid.TacDenial = "0000000000";
            aid.TacOnline = "0000000000";
            aid.SettDOL("0F9F02065F2A029A039C0195059F3704");
            aid.SetdDOL("039F3704");
            aid.Version = "008C";
            aid.ClTransLimit = "000000015000";
            aid.ClOfflineLimit = "000000008000";
            aid.ClCVMLimit = "000000005000";
            aid.EcTTLVal = "000000100000";
            emvHandle.AddApp(aid);


            aid = new EmvApp();

            aid.Aid = "A0000000032010";
            aid.SelFlag = (sbyte)0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimit = 1000;
            aid.OnLinePINFlag = (sbyte)1;
            aid.Threshold = 0;
            aid.TacDefault = "0000000000";
            aid.TacDenial = "0000000000";
            aid.TacOnline = "0000000000";
            aid.SettDOL("0F9F02065F2A029A039C0195059F3704");
            aid.SetdDOL("039F3704");
            aid.Version = "008C";
            aid.ClTransLimit = "000000015000";
            aid.ClOfflineLimit = "000000008000";
            aid.ClCVMLimit = "000000005000";
            aid.EcTTLVal = "000000100000";
            emvHandle.AddApp(aid);



            aid = new EmvApp();

            aid.Aid = "A0000000038010";
            aid.SelFlag = (sbyte)0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimit = 1000;
            aid.OnLinePINFlag = (sbyte)1;
            aid.Threshold = 0;
            aid.TacDefault = "0000000000";
            aid.TacDenial = "0000000000";
            aid.TacOnline = "0000000000";
            aid.SettDOL("0F9F02065F2A029A039C0195059F3704");
            aid.SetdDOL("039F3704");
            aid.Version = "008C";
            aid.ClTransLimit = "000000015000";
            aid.ClOfflineLimit = "000000008000";
            aid.ClCVMLimit = "000000005000";
            aid.EcTTLVal = "000000100000";
            emvHandle.AddApp(aid);
        }

        /// <summary>
        /// Loads Master Card AIDs.
        /// </summary>
        /// <param name="ep">EMV param.</param>
        private void loadMasterCardAIDs(EmvHandler ep)
        {
            // Loaded by the retry loop after the first attempt returns -6, replacing the list from
            // loadVisaAIDs.
            EmvApp aid = new EmvApp();

            aid.Aid = "A0000000041010";
            aid.SelFlag = (sbyte)0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimit = 1000;
            aid.OnLinePINFlag = (sbyte)1;
            aid.Threshold = 0;
            aid.TacDefault = "0000000000";
            aid.TacDenial = "0000000000";
            aid.TacOnline = "0000000000";
            aid.SettDOL("0F9F02065F2A029A039C0195059F3704");
            aid.SetdDOL("039F3704");
            aid.Version = "008C";
            aid.ClTransLimit = "000000015000";
            aid.ClOfflineLimit = "000000008000";
            aid.ClCVMLimit = "000000005000";
            aid.EcTTLVal = "000000100000";
            ep.AddApp(aid);


            aid = new EmvApp();

            aid.Aid = "A0000000043060";
            aid.SelFlag = (sbyte)0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimit = 1000;
            aid.OnLinePINFlag = (sbyte)1;
            aid.Threshold = 0;
            aid.TacDefault = "0000000000";
            aid.TacDenial = "0000000000";
            aid.TacOnline = "0000000000";
            aid.SettDOL("0F9F02065F2A029A039C0195059F3704");
            aid.SetdDOL("039F3704");
            aid.Version = "008C";
            aid.ClTransLimit = "000000015000";
            aid.ClOfflineLimit = "000000008000";
            aid.ClCVMLimit = "000000005000";
            aid.EcTTLVal = "000000100000";
            ep.AddApp(aid);


            aid = new EmvApp();

            aid.Aid = "A0000000046000";
            aid.SelFlag = (sbyte)0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimit = 1000;
            aid.OnLinePINFlag = (sbyte)1;
            aid.Threshold = 0;
            aid.TacDefault = "0000000000";
            aid.TacDenial = "0000000000";
            aid.TacOnline = "0000000000";
            aid.SettDOL("0F9F02065F2A029A039C0195059F3704");
            aid.SetdDOL("039F3704");
            aid.Version = "008C";
            aid.ClTransLimit = "000000015000";
            aid.ClOfflineLimit = "000000008000";
            aid.ClCVMLimit = "000000005000";
            aid.EcTTLVal = "000000100000";
            ep.AddApp(aid);
        }

        /// <summary>
        /// Loads Master Card CAPKs.
        /// </summary>
        /// <param name="emvHandle">EMV param.</param>
        private void loadMasterCardCapks(EmvHandler emvHandle)
        {
            // The only key loaded for the contactless path. DelAllCapk clears the handler first in
            // each StartNfcTransaction call, so this is the only key present during that
            // transaction.
            EmvCapk capk = new EmvCapk();

            capk.KeyID = 0x05;
            capk.RID = "A000000004";
            capk.Modul = "B8048ABC30C90D976336543E3FD7091C8FE4800DF820ED55E7E94813ED00555B" +
                    "573FECA3D84AF6131A651D66CFF4284FB13B635EDD0EE40176D8BF04B7FD1C7B" +
                    "ACF9AC7327DFAA8AA72D10DB3B8E70B2DDD811CB4196525EA386ACC33C0D9D45" +
                    "75916469C4E4F53E8E1C912CC618CB22DDE7C3568E90022E6BBA770202E4522A" +
                    "2DD623D180E215BD1D1507FE3DC90CA310D27B3EFCCD8F83DE3052CAD1E48938" +
                    "C68D095AAC91B5F37E28BB49EC7ED597";
            capk.CheckSum = "EBFA0D5D06D8CE702DA3EAE890701D45E274C845";
            capk.ExpDate = "20211231";

            emvHandle.AddCapk(capk);
        }

        /// <summary>
        /// Loads American Express AIDs.
        /// </summary>
        /// <param name="emvHandle">EMV param.</param>
        private void loadAmericanExpressAIDs(EmvHandler emvHandle)
        {
            // Loaded by the retry loop after the second attempt returns -6.
            EmvApp aid = new EmvApp();

            aid.Aid = "A00000002501";
            aid.SelFlag = (sbyte)0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimit = 1000;
            aid.OnLinePINFlag = (sbyte)1;
            aid.Threshold = 0;
            aid.TacDefault = "0000000000";
            aid.TacDenial = "0000000000";
            aid.TacOnline = "0000000000";
            aid.SettDOL("0F9F02065F2A029A039C0195059F3704");
            aid.SetdDOL("039F3704");
            aid.Version = "008C";
            aid.ClTransLimit = "000000015000";
            aid.ClOfflineLimit = "000000008000";
            aid.ClCVMLimit = "000000005000";
            aid.EcTTLVal = "000000100000";
            emvHandle.AddApp(aid);
        }

        /// <summary>
        /// Loads Discover AIDs.
        /// </summary>
        /// <param name="emvHandle">EMV param.</param>
        private void loadDiscoverAIDs(EmvHandler emvHandle)
        {
            // Loaded by the retry loop after the third attempt returns -6; the fourth attempt uses
            // this list.
            EmvApp aid = new EmvApp();

            aid.Aid = "A0000001523010";
            aid.SelFlag = (sbyte)0;
            aid.TargetPer = 0;
            aid.MaxTargetPer = 0;
            aid.FloorLimit = 1000;
            aid.OnLinePINFlag = (sbyte)1;
            aid.Threshold = 0;
            aid.TacDefault = "0000000000";
            aid.TacDenial = "0000000000";
            aid.TacOnline = "0000000000";
            aid.SettDOL("0F9F02065F2A029A039C0195059F3704");
            aid.SetdDOL("039F3704");
            aid.Version = "008C";
            aid.ClTransLimit = "000000015000";
            aid.ClOfflineLimit = "000000008000";
            aid.ClCVMLimit = "000000005000";
            aid.EcTTLVal = "000000100000";
            emvHandle.AddApp(aid);
        }





        /// <summary>
        /// Connection success and failure are handled from the return value of sppHandler.Connect
        /// in OnFindReader, not from these events.
        /// </summary>
        public void OnConnected()
        {
            
        }

        public void OnDisconnect()
        {
        }

        /// <summary>
        /// Static, so OnFindReader calls are serialised across all instances. Only one concurrent
        /// discovery callback for the configured address can pass the connectDevice check.
        /// </summary>
        private static object receiverLockObject = new object();
        public bool OnFindReader(Android.Bluetooth.BluetoothDevice device)
        {
            lock (receiverLockObject)
            {
                // Only the device whose address equals the stored MAC is accepted, and only once.
                // connectDevice is cleared inside the lock, and the timer is stopped before
                // discovery ends, so the timeout fallback cannot run against this connection.
                if (connectDevice && device.Address == btSettings.MACAddress)
                {
                    connectDevice = false;
                    receiverTimer.Stop();
                    receiver.Stop();
                    // Connecting happens on a new thread so this discovery callback returns
                    // without waiting for the Bluetooth connection.
                    new Thread(() =>
                        {
                            if (sppHandler.Connect(device))
                            {
                                Thread.Sleep(500);

                                string status = SelviZa.BusinessLayer.Printer.BrandName(device.Name) + " - " + activity.GetString(Resource.String.card_reader_ready);
                                if (Settings.Battery != null)
                                {
                                    // Settings.Battery is parsed as hex and divided by 12 as a
                                    // decimal. For example, "3C" gives 60 and then 5, which is
                                    // formatted into the localized battery text.
                                    int battery = int.Parse(Settings.Battery, NumberStyles.HexNumber); // Get reader battery
                                    status += string.Format(activity.GetString(Resource.String.card_reader_battery_status), (decimal)battery / 12);
                                }

                                SetCardReaderStatus(status);
                                CallEnableNFC(true);
                                useBuiltInNFC = false;
                            }
                            else
                            {
                                // A failed connection is handled like the discovery timeout: the
                                // handler is closed, and reads are enabled with the reconnect flag
                                // set only if built-in NFC is available.
                                sppHandler.Close();
                                bool hasNFC = HasBuiltInNFC();
                                SetCardReaderStatus(SelviZa.BusinessLayer.Printer.BrandName(device.Name) + " - " + activity.GetString(Resource.String.card_reader_connect_failed));
                                CallEnableNFC(hasNFC, true);
                                useBuiltInNFC = hasNFC;
                            }
                        }).Start();
                }
            }
            // Returns true for every device, whether or not it matched the stored address.
            return true;
        }

        public void OnFinishedDiscovery()
        {
            
        }

        public void OnParseData(string p0)
        {
            
        }

        public void OnPinPad(PinPadEvent p0)
        {
            
        }

        public void OnStartedDiscovery()
        {
            
        }
        public void OnConfirmData()
        {
            
        }

        /// <summary>
        /// Returns true for every call, with no other action.
        /// </summary>
        public bool OnReadData()
        {
            return true;
        }

        /// <summary>
        /// Returns an empty string for any pair of arguments.
        /// </summary>
        public string OnReadPin(int p0, int p1)
        {
            return "";
        }

        public void OnReversalData()
        {
        }

        /// <summary>
        /// Returns 0 for any list of applications passed in.
        /// </summary>
        public int OnSelectApp(IList<string> p0)
        {
            return 0;
        }


        /// <summary>
        /// The contactless kernel calls OnExchangeApdu for each command. The bytes become hex with
        /// a space after every pair, so "00A4" becomes "00 A4 ". They are sent through the static
        /// Settings to the slot searchNFCCard left in nfcCardType. A null reply or one starting
        /// "ff3f" returns null; otherwise the first two characters are dropped and the rest is
        /// converted back to bytes.
        /// </summary>
        class EmvListener : OnEmvListenerImp
        {
            public override byte[] OnExchangeApdu(byte[] send)
            {
                string inputApdu = StringUtils.ConvertBytesToHex(send);

                inputApdu = Regex.Replace(inputApdu, "(.{2})", "$1 ");
                var recvData = Settings.GetDataWithAPDU(nfcCardType, inputApdu);
                if (recvData != null && !recvData.StartsWith("ff3f"))
                {
                    return StringUtils.ConvertHexToBytes(recvData.Substring(2));
                }
                return null;
            }
        }
    }
}
