// Stand-in for a payment card (chip, stripe and contactless), made from the card data given to the
// host: its EMV application is the brand's, and its records carry the number, expiry and name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CardReaderSdk
{
    public sealed class Card
    {
        /// <param name="pan">The card number (digits).</param>
        /// <param name="expiry">The expiry, YYMM.</param>
        /// <param name="name">The holder's name as on the card, e.g. "DOE/JOHN".</param>
        public Card(string pan, string expiry, string name = "")
        {
            if (pan == null || pan.Length < 12 || !pan.All(char.IsDigit)) throw new ArgumentException("card number: 12 digits or more", nameof(pan));
            if (!DateTime.TryParseExact(expiry, "yyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out _)) throw new ArgumentException("expiry: YYMM", nameof(expiry));
            Pan = pan;
            Expiry = expiry;
            Name = name ?? "";
        }

        public string Pan { get; }
        public string Expiry { get; }
        public string Name { get; }
        /// <summary>Answers in the contactless field as a type B card (else type A).</summary>
        public bool TypeB { get; set; }

        /// <summary>The EMV application of the card's brand, by its number.</summary>
        public string Aid =>
            Pan.StartsWith("4") ? "A0000000031010"
            : Pan.StartsWith("34") || Pan.StartsWith("37") ? "A00000002501"
            : Pan.StartsWith("5") || Pan.StartsWith("2") ? "A0000000041010"
            : Pan.StartsWith("6") ? "A0000001523010"
            : "A0000003330101";

        /// <summary>Expiry as EMV tag 5F24 has it: YYMMDD, the month's last day.</summary>
        public string ExpiryDate
        {
            get
            {
                var month = DateTime.ParseExact(Expiry, "yyMM", CultureInfo.InvariantCulture);
                return Expiry + DateTime.DaysInMonth(month.Year, month.Month).ToString("00");
            }
        }

        /// <summary>Track 2 (equivalent data, tag 57): number, separator, expiry, service code 201.</summary>
        public string Track2 => Pan + "D" + Expiry + "201" + (Pan.Length % 2 == 1 ? "F" : "");

        /// <summary>The stripe as a swipe reads it: track 1 (name between carets), then track 2.</summary>
        public string Stripe => "%B" + Pan + "^" + Name + "^" + Expiry + "201?;" + Pan + "=" + Expiry + "201?";

        /// <summary>Answer to reset of the chip (direct convention, no historical bytes).</summary>
        public byte[] Atr => new byte[] { 0x3B, 0x00 };

        byte[] Record => Tlv.Make(0x70, Tlv.Make(0x57, Hex.Bytes(Track2)), Tlv.Make(0x5A, Hex.Bytes(Pan + (Pan.Length % 2 == 1 ? "F" : ""))),
            Tlv.Make(0x5F24, Hex.Bytes(ExpiryDate)), Tlv.Make(0x5F20, Encoding.ASCII.GetBytes(Name)));

        /// <summary>The card's reply (data and status word) to a command APDU.</summary>
        public byte[] Answer(byte[] apdu)
        {
            if (apdu == null || apdu.Length < 4) return Sw(0x6700);
            byte ins = apdu[1], p1 = apdu[2], p2 = apdu[3];
            byte[] data = apdu.Length > 5 ? apdu.Skip(5).Take(apdu[4]).ToArray() : new byte[0];
            var aid = Hex.Bytes(Aid);
            if (ins == 0xA4 && p1 == 0x04)
            {
                string name = Encoding.ASCII.GetString(data);
                if (name == "2PAY.SYS.DDF01" || name == "1PAY.SYS.DDF01")
                    return Ok(Tlv.Make(0x6F, Tlv.Make(0x84, data), Tlv.Make(0xA5, Tlv.Make(0xBF0C,
                        Tlv.Make(0x61, Tlv.Make(0x4F, aid), Tlv.Make(0x87, new byte[] { 1 }))))));
                if (data.Length >= 5 && aid.Take(data.Length).SequenceEqual(data))
                    return Ok(Tlv.Make(0x6F, Tlv.Make(0x84, aid), Tlv.Make(0xA5, Tlv.Make(0x87, new byte[] { 1 }))));
                return Sw(0x6A82);
            }
            if (ins == 0xA8) return Ok(Tlv.Make(0x77, Tlv.Make(0x82, new byte[] { 0x00, 0x00 }), Tlv.Make(0x94, new byte[] { 0x08, 1, 1, 0 })));
            if (ins == 0xB2) return p1 == 1 && (p2 >> 3) == 1 ? Ok(Record) : Sw(0x6A83);
            return Sw(0x6D00);
        }

        static byte[] Ok(byte[] data) => data.Concat(Sw(0x9000)).ToArray();
        static byte[] Sw(int sw) => new[] { (byte)(sw >> 8), (byte)sw };
    }

    static class Hex
    {
        public static byte[] Bytes(string hex)
        {
            hex = new string(hex.Where(c => !char.IsWhiteSpace(c)).ToArray());
            return Enumerable.Range(0, hex.Length / 2).Select(i => byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber)).ToArray();
        }

        public static string Of(IEnumerable<byte> bytes) => string.Concat(bytes.Select(b => b.ToString("X2")));
        public static string Spaced(IEnumerable<byte> bytes) => string.Join(" ", bytes.Select(b => b.ToString("x2")));
    }

    /// <summary>BER-TLV as EMV uses it.</summary>
    static class Tlv
    {
        public static byte[] Make(int tag, params byte[][] values)
        {
            var value = values.SelectMany(v => v).ToArray();
            var t = tag > 0xFF ? new[] { (byte)(tag >> 8), (byte)tag } : new[] { (byte)tag };
            var l = value.Length < 0x80 ? new[] { (byte)value.Length } : new byte[] { 0x81, (byte)value.Length };
            return t.Concat(l).Concat(value).ToArray();
        }

        /// <summary>Every primitive tag in the data, constructed ones opened, as tag → value.</summary>
        public static List<KeyValuePair<int, byte[]>> Parse(byte[] data)
        {
            var found = new List<KeyValuePair<int, byte[]>>();
            for (int i = 0; i < data.Length && data[i] != 0x00 && data[i] != 0xFF;)
            {
                bool constructed = (data[i] & 0x20) != 0;
                int tag = data[i++];
                if ((tag & 0x1F) == 0x1F)
                    do tag = (tag << 8) | data[i]; while ((data[i++] & 0x80) != 0);
                int len = data[i++];
                if (len > 0x80) { int n = len & 0x7F; len = 0; while (n-- > 0) len = (len << 8) | data[i++]; }
                var value = data.Skip(i).Take(len).ToArray();
                i += len;
                if (constructed) found.AddRange(Parse(value));
                else found.Add(new KeyValuePair<int, byte[]>(tag, value));
            }
            return found;
        }
    }
}
