// Stand-in for a Bluetooth card reader (chip slot, stripe, contactless field), paired with the
// phone; the host gives it cards. The SDK stand-in (Brivovo.cs, Lorvatec.cs) reads them.
using System.Collections.Generic;
using System.IO;
using Android.Host;

namespace CardReaderSdk
{
    public sealed class CardReader : IBluetoothPeer
    {
        static readonly Dictionary<string, CardReader> readers = new Dictionary<string, CardReader>();

        /// <summary>Puts the SDK's Java classes on the Java side (the app carries the SDK).</summary>
        public static void Install() => JavaSide.Register(typeof(CardReader).Assembly);

        /// <summary>Pairs a reader with the phone (address: upper-case hex, colon-separated); the SDK is installed apart (Install).</summary>
        public static CardReader Pair(string name, string address)
        {
            var reader = new CardReader();
            lock (readers) readers[address] = reader;
            Hardware.Pair(name, address, reader);
            return reader;
        }

        internal static CardReader At(string address)
        {
            lock (readers) return readers.TryGetValue(address, out var r) ? r : null;
        }

        public bool PoweredOn = true;
        /// <summary>The battery level the reader reports (null: none reported).</summary>
        public int? Battery;

        /// <summary>The SDK handler connected to the reader, if any.</summary>
        internal SppHandler Handler;
        internal Card Inserted, Swiped, InField;

        /// <summary>The serial link an SDK opens; the SDK's own protocol on it is not modelled.</summary>
        public Stream Connect() => PoweredOn ? Link.Pair(out _) : null;

        /// <summary>Inserts a card into the chip slot; false when no app is connected to hear it.</summary>
        public bool Insert(Card card)
        {
            Inserted = card;
            return Handler?.Detected("INSERTED") ?? false;
        }

        public bool Swipe(Card card)
        {
            Swiped = card;
            return Handler?.Detected("SWIPED") ?? false;
        }

        /// <summary>Holds a card in the contactless field (until Remove).</summary>
        public void Tap(Card card) => InField = card;

        public void Remove()
        {
            bool inserted = Inserted != null;
            Inserted = InField = null;
            if (inserted) Handler?.Detected("REMOVED");
        }
    }
}
