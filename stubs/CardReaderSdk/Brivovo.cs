// Stand-in for the com.brivovo SDK (the Java side of 003_Com's Com.Brivovo bindings): reader
// discovery, the SPP connection, card events, the contact EMV kernel, stripe data and raw APDUs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Bluetooth;
using Android.Content;
using Android.Host;

namespace CardReaderSdk
{
    [JavaClass("com/brivovo/enums/CardDetected")]
    sealed class CardDetected : JavaObject
    {
        static readonly CardDetected[] all = { new CardDetected("INSERTED"), new CardDetected("SWIPED"), new CardDetected("REMOVED"), new CardDetected("MAGERR") };

        CardDetected(string name) { Name = name; }
        public string Name { get; }

        internal static CardDetected Of(string name) => all.First(c => c.Name == name);

        [Java("INSERTED.Lcom/brivovo/enums/CardDetected;")] static CardDetected Inserted => Of("INSERTED");
        [Java("SWIPED.Lcom/brivovo/enums/CardDetected;")] static CardDetected Swiped => Of("SWIPED");
        [Java("REMOVED.Lcom/brivovo/enums/CardDetected;")] static CardDetected Removed => Of("REMOVED");
        [Java("MAGERR.Lcom/brivovo/enums/CardDetected;")] static CardDetected Magerr => Of("MAGERR");
    }

    [JavaClass("com/brivovo/emv/EMVConstants")]
    sealed class EMVConstants : JavaObject
    {
        /// <summary>Selection flag of an application whose AID a card's may extend.</summary>
        [Java("PART_MATCH.I")] static readonly int PartMatch = 1;
    }

    /// <summary>The contact EMV kernel, run on the card in the reader's chip slot.</summary>
    [JavaClass("com/brivovo/emv/EMVHandler")]
    abstract class EMVHandler : Bean
    {
        readonly List<object> emvListeners = new List<object>();
        readonly Dictionary<int, string> tags = new Dictionary<int, string>();
        EMVParam param;

        protected abstract Card ChipCard { get; }

        [Java("addEMVListener.(Lcom/brivovo/emv/EMVListener;)V")]
        void AddEMVListener(object listener) => emvListeners.Add(listener);

        [Java("kernelInit.(Lcom/brivovo/emv/EMVParam;)V")]
        void KernelInit(EMVParam p) => param = p;

        [Java("icReset.()Ljava/lang/String;")]
        string IcReset() => ChipCard == null ? "ff 3f" : Hex.Spaced(ChipCard.Atr);

        /// <summary>The EMV steps; the listener picks among several applications and may stop
        /// before the records; unless the parameters say read-only, the data is then submitted.</summary>
        [Java("process.()V")]
        void Process()
        {
            var card = ChipCard ?? throw new Java.Lang.IllegalStateException("no card in the chip slot");
            if (param == null) throw new Java.Lang.IllegalStateException("kernelInit first");
            var listener = emvListeners.LastOrDefault();
            Kernel.Run(card.Answer, "1PAY.SYS.DDF01", param.Apps.Select(a => (string)a["AID"]),
                aids => listener == null ? 0 : (int)JavaSide.Call(listener, "onSelectApp", "(Ljava/util/List;)I", aids.Cast<object>().ToList()),
                () => listener == null || (bool)JavaSide.Call(listener, "onReadData", "()Z"), tags);
            if (listener != null && !(bool)(param["readOnly"] ?? false))
            {
                JavaSide.Call(listener, "onSubmitData", "()Lcom/brivovo/emv/EMVResponse;");
                JavaSide.Call(listener, "onConfirmData", "()V");
            }
        }

        [Java("icOff.()V")]
        void IcOff() { }

        [Java("getTLVData.(I)Ljava/lang/String;")]
        string GetTLVData(int tag) => tags.TryGetValue(tag, out var v) ? v : null;
    }

    [JavaClass("com/brivovo/emv/EMVParam")]
    sealed class EMVParam : Bean
    {
        internal readonly List<Bean> Apps = new List<Bean>(), Capks = new List<Bean>(), Revocs = new List<Bean>();

        [Java("addApp.(Lcom/brivovo/emv/EMVApp;)V")] void AddApp(Bean app) => Apps.Add(app);
        [Java("addCapk.(Lcom/brivovo/emv/EMVCapk;)V")] void AddCapk(Bean capk) => Capks.Add(capk);
        [Java("addRecov.(Lcom/brivovo/emv/EMVRevoc;)V")] void AddRecov(Bean revoc) => Revocs.Add(revoc);
    }

    [JavaClass("com/brivovo/spp/SppHandler")]
    sealed class SppHandler : EMVHandler
    {
        readonly List<object> listeners = new List<object>();
        System.IO.Stream link;
        internal CardReader Reader;

        protected override Card ChipCard => Reader?.Inserted;

        [Java("<init>.(Landroid/content/Context;)V")]
        void Init(Context context) { }

        [Java("addSppListener.(Lcom/brivovo/spp/SppListener;)V")]
        void AddSppListener(object listener) => listeners.Add(listener);

        [Java("connect.(Landroid/bluetooth/BluetoothDevice;)Z")]
        bool Connect(BluetoothDevice device)
        {
            var reader = device == null ? null : CardReader.At(device.Address);
            link = reader?.Connect();
            if (link == null) return false;
            Reader = reader;
            reader.Handler = this;
            foreach (var l in listeners) JavaSide.Call(l, "onConnected", "()V");
            return true;
        }

        [Java("close.()V")]
        void Close()
        {
            if (link == null) return;
            link.Dispose();
            link = null;
            if (Reader.Handler == this) Reader.Handler = null;
            Reader = null;
            foreach (var l in listeners) JavaSide.Call(l, "onDisconnect", "()V");
        }

        [Java("getMagAllData.()Ljava/lang/String;")] string MagAllData() => Reader?.Swiped?.Stripe;
        [Java("getMagPan.()Ljava/lang/String;")] string MagPan() => Reader?.Swiped?.Pan;
        [Java("getMagExpDate.()Ljava/lang/String;")] string MagExpDate() => Reader?.Swiped?.Expiry;

        /// <summary>Tells the listeners of a card event; false when none listens.</summary>
        internal bool Detected(string what)
        {
            foreach (var l in listeners) JavaSide.Call(l, "onCardDetected", "(Lcom/brivovo/enums/CardDetected;)V", CardDetected.Of(what));
            return listeners.Count > 0;
        }

        /// <summary>The card a slot reaches: the chip slot (0) or the contactless field (A or B).</summary>
        internal Card CardIn(int slot)
        {
            if (Reader == null) return null;
            if (slot == 0) return Reader.Inserted;
            var card = Reader.InField;
            return card != null && (slot == Settings.SlotRfB) == card.TypeB && (slot == Settings.SlotRf || slot == Settings.SlotRfB) ? card : null;
        }
    }

    [JavaClass("com/brivovo/Settings")]
    sealed class Settings : JavaObject
    {
        [Java("SLOT_RF.I")] internal static readonly int SlotRf = 1;
        [Java("SLOT_RFB.I")] internal static readonly int SlotRfB = 2;

        SppHandler handler;

        [Java("<init>.(Lcom/brivovo/spp/SppHandler;)V")]
        void Init(SppHandler h) => handler = h;

        [Java("getBattery.()Ljava/lang/String;")]
        string Battery() => handler.Reader?.Battery?.ToString("x2");

        /// <summary>Resets the card in the slot: its answer, or "ff 3f" when none answers.</summary>
        [Java("reset.(I)Ljava/lang/String;")]
        string Reset(int slot)
        {
            var card = handler.CardIn(slot);
            return card == null ? "ff 3f" : Hex.Spaced(card.Atr);
        }

        /// <summary>The card's reply after a status byte, as hex; "ff3f" when no card answers.</summary>
        [Java("getDataWithAPDU.(ILjava/lang/String;)Ljava/lang/String;")]
        string GetDataWithAPDU(int slot, string apdu)
        {
            var card = handler.CardIn(slot);
            return card == null ? "ff3f" : "00" + Hex.Of(card.Answer(Hex.Bytes(apdu))).ToLowerInvariant();
        }
    }

    [JavaClass("com/brivovo/spp/BTReceiver")]
    sealed class BTReceiver : Bean
    {
        /// <summary>How long an inquiry takes before it reports what it found.</summary>
        const int InquiryMilliseconds = 500;

        readonly List<object> listeners = new List<object>();
        bool registered;
        volatile bool discovering;

        [Java("<init>.(Landroid/content/Context;)V")]
        void Init(Context context) { }

        [Java("addSppListener.(Lcom/brivovo/spp/SppListener;)V")]
        void AddSppListener(object listener) => listeners.Add(listener);

        [Java("registerReceiver.()V")]
        void RegisterReceiver() => registered = true;

        /// <summary>Discovers the devices in reach (the paired ones), telling each to the listeners.</summary>
        [Java("start.()V")]
        void Start()
        {
            if (!registered) throw new Java.Lang.IllegalStateException("registerReceiver first");
            if (!BluetoothAdapter.DefaultAdapter.IsEnabled) return;
            discovering = true;
            new Thread(() =>
            {
                foreach (var l in listeners) JavaSide.Call(l, "onStartedDiscovery", "()V");
                Thread.Sleep(InquiryMilliseconds);
                foreach (var device in BluetoothAdapter.DefaultAdapter.BondedDevices)
                    foreach (var l in listeners)
                        if (discovering) JavaSide.Call(l, "onFindReader", "(Landroid/bluetooth/BluetoothDevice;)Z", device);
                discovering = false;
                foreach (var l in listeners) JavaSide.Call(l, "onFinishedDiscovery", "()V");
            }) { IsBackground = true }.Start();
        }

        [Java("stop.()V")]
        void Stop() => discovering = false;
    }

    [JavaClass("com/brivovo/utils/StringUtils")]
    sealed class StringUtils : JavaObject
    {
        [Java("convertBytesToHex.([B)Ljava/lang/String;")] static string ConvertBytesToHex(byte[] bytes) => Hex.Of(bytes);
        [Java("convertHexToBytes.(Ljava/lang/String;)[B")] static byte[] ConvertHexToBytes(string hex) => Hex.Bytes(hex);
    }
}
