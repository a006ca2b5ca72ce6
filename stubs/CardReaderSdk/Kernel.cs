// Stand-in for the EMV kernels of the reader SDKs: the EMV steps (select the payment directory,
// choose an application the terminal supports, get processing options, read the records) run
// against a card through an APDU exchange, giving the tags read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CardReaderSdk
{
    static class Kernel
    {
        /// <summary>The kernel's results.</summary>
        public const int Done = 0, Failed = -1, NoApplication = -6;

        /// <param name="exchange">Sends a command APDU, gives the reply with its status word (null: no card).</param>
        /// <param name="directory">"1PAY.SYS.DDF01" (contact) or "2PAY.SYS.DDF01" (contactless).</param>
        /// <param name="terminalAids">The applications the kernel was loaded with; a card's may extend one.</param>
        /// <param name="choose">Picks among several candidate applications (their AIDs), by index.</param>
        /// <param name="readData">Asked before the records are read; false stops there.</param>
        public static int Run(Func<byte[], byte[]> exchange, string directory, IEnumerable<string> terminalAids,
            Func<IList<string>, int> choose, Func<bool> readData, Dictionary<int, string> tags)
        {
            tags.Clear();
            var fci = Command(exchange, 0x00, 0xA4, 0x04, 0x00, Encoding.ASCII.GetBytes(directory));
            if (fci == null) return Failed;
            var terminal = terminalAids.Where(a => !string.IsNullOrEmpty(a)).ToList();
            var candidates = Tlv.Parse(fci).Where(t => t.Key == 0x4F).Select(t => Hex.Of(t.Value))
                .Where(aid => terminal.Any(a => aid.StartsWith(a, StringComparison.OrdinalIgnoreCase))).ToList();
            if (candidates.Count == 0) return NoApplication;
            var aidChosen = candidates[candidates.Count > 1 ? choose(candidates) : 0];
            if (Command(exchange, 0x00, 0xA4, 0x04, 0x00, Hex.Bytes(aidChosen)) == null) return Failed;
            var gpo = Command(exchange, 0x80, 0xA8, 0x00, 0x00, new byte[] { 0x83, 0x00 });
            var afl = gpo == null ? null : Tlv.Parse(gpo).FirstOrDefault(t => t.Key == 0x94).Value;
            if (afl == null) return Failed;
            if (!readData()) return Done;
            for (int i = 0; i + 3 < afl.Length; i += 4)
                for (int record = afl[i + 1]; record <= afl[i + 2]; record++)
                {
                    var data = Command(exchange, 0x00, 0xB2, (byte)record, (byte)(afl[i] | 0x04), null);
                    if (data == null) return Failed;
                    foreach (var t in Tlv.Parse(data)) tags[t.Key] = Hex.Of(t.Value);
                }
            tags[0x4F] = aidChosen;
            return Done;
        }

        /// <summary>The reply's data when the card answers 90 00, else null.</summary>
        static byte[] Command(Func<byte[], byte[]> exchange, byte cla, byte ins, byte p1, byte p2, byte[] data)
        {
            var apdu = new List<byte> { cla, ins, p1, p2 };
            if (data != null) { apdu.Add((byte)data.Length); apdu.AddRange(data); }
            apdu.Add(0x00);
            var reply = exchange(apdu.ToArray());
            if (reply == null || reply.Length < 2 || reply[reply.Length - 2] != 0x90 || reply[reply.Length - 1] != 0x00) return null;
            return reply.Take(reply.Length - 2).ToArray();
        }
    }
}
