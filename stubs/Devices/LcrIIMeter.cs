// Stand-in for an LCR-II meter register and its two Bluetooth serial adapters (no meter here).
// RegisterPort answers the framed protocol of Common/BusinessLayer/LCRIIDirect.cs; PrinterPort prints
// each delivery's ticket as a printer-emulating handheld reads it (LCRII.cs, LCRIIDirect's emulation):
// a pulse (ESC v 1) before each line, waiting for the 00.
//
// Frames both ways: 7E 7E <to> <from> <toggle> <length> <payload...> <CRC lo> <CRC hi>; from index 3
// on each 1B or 7E is sent as 1B and the byte; the CRC-16 (polynomial 0x1021, seed 0x7E7E) runs over
// the escaped bytes from index 2. A sync has toggle 2. The payload's first byte is the command:
// 23 machine status, 28 delivery status, 20 f read field f, 21 f v set field f, 24 00/01/02 start,
// stop or end the delivery, 29 activate. A reply's payload is the return code (0: done) and its data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Android.Host
{
    public sealed class LcrIIMeter : MeterRegister
    {
        sealed class Port : SerialPeer
        {
            readonly LcrIIMeter meter;
            public Port(LcrIIMeter meter) { this.meter = meter; }
            protected override void Serve(Link link) { meter.Serve(link); }
        }

        /// <summary>The product name the sync reply gives (one starting "SR1000" is an LCR.iQ).</summary>
        public string Product = "LCR-II";
        public byte ProductId = 1;
        /// <summary>Node address the register answers to (the app's default is 250).</summary>
        public byte Address = 250;
        /// <summary>Switch: 1 run, 2 stop, 3 print, 4 shift print, 5 calibrate.</summary>
        public byte SwitchPosition = 1;
        /// <summary>Ticket required setting: 0 yes, 1 no, 2 skip.</summary>
        public byte TicketRequired;
        /// <summary>Decimals setting: 0 hundredths, 1 tenths, 2 whole gallons.</summary>
        public byte Decimals = 1;
        public string UnitId = "1";
        /// <summary>Status requests answered so far (a handheld in a delivery session polls them).</summary>
        public long Polls;

        public readonly SerialPeer RegisterPort;
        public readonly TicketPort PrinterPort;
        readonly string[] headers = new string[12];
        int headerIndex;

        public LcrIIMeter()
        {
            RegisterPort = new Port(this);
            PrinterPort = new TicketPort(new byte[] { 0x1B, 0x76, 0x01 });
        }

        protected override int Places { get { return Decimals == 0 ? 2 : Decimals == 1 ? 1 : 0; } }

        void Serve(Link link)
        {
            List<byte> buffer = new List<byte>();
            byte[] chunk = new byte[512];
            int n;
            while ((n = link.Read(chunk, 0, chunk.Length)) > 0)
            {
                buffer.AddRange(chunk.Take(n));
                byte[] frame;
                while ((frame = TakeFrame(buffer)) != null)
                {
                    if (frame[2] != Address) continue;
                    byte[] payload = Answer(frame[4], frame.Skip(6).ToArray());
                    byte[] reply = Frame(new byte[] { 0x7E, 0x7E, frame[3], Address, frame[4], (byte)payload.Length }.Concat(payload).ToArray());
                    link.Write(reply, 0, reply.Length);
                }
            }
        }

        /// <summary>The first whole frame in the buffer, unescaped and without its CRC; null until one is in.</summary>
        static byte[] TakeFrame(List<byte> buffer)
        {
            while (true)
            {
                int start = 0;
                while (start + 1 < buffer.Count && !(buffer[start] == 0x7E && buffer[start + 1] == 0x7E)) start++;
                buffer.RemoveRange(0, start);
                if (buffer.Count < 3) return null;
                List<byte> plain = new List<byte> { 0x7E, 0x7E, buffer[2] };
                int j = 3, total = int.MaxValue;
                while (plain.Count < total)
                {
                    if (j < buffer.Count && buffer[j] == 0x1B) j++;
                    if (j >= buffer.Count) return null;
                    plain.Add(buffer[j++]);
                    if (plain.Count == 6) total = 8 + plain[5];
                }
                byte[] frame = plain.Take(total - 2).ToArray();
                bool valid = Frame(frame).SequenceEqual(buffer.Take(j));
                buffer.RemoveRange(0, valid ? j : 2);
                if (valid) return frame;
            }
        }

        /// <summary>Escapes the frame from index 3 on and adds its CRC, as LCRIIDirect.AddCRC does.</summary>
        static byte[] Frame(byte[] plain)
        {
            List<byte> escaped = new List<byte>();
            for (int i = 0; i < plain.Length; i++)
            {
                if (i > 2 && (plain[i] == 0x1B || plain[i] == 0x7E)) escaped.Add(0x1B);
                escaped.Add(plain[i]);
            }
            int crc = 0x7E7E;
            for (int i = 2; i < escaped.Count; i++)
                for (int bit = 7; bit >= 0; bit--)
                {
                    bool top = (crc & 0x8000) != 0;
                    crc = ((crc << 1) | ((escaped[i] >> bit) & 1)) & 0xFFFF;
                    if (top) crc ^= 0x1021;
                }
            foreach (byte b in new[] { (byte)crc, (byte)(crc >> 8) })
            {
                if (b == 0x1B || b == 0x7E) escaped.Add(0x1B);
                escaped.Add(b);
            }
            return escaped.ToArray();
        }

        byte[] Answer(byte toggle, byte[] p)
        {
            lock (this)
            {
                if (toggle == 2)
                    return new byte[] { 0, ProductId }.Concat(Encoding.ASCII.GetBytes(Product)).ToArray();
                switch (p.Length > 0 ? p[0] : -1)
                {
                    case 0x23:
                    case 0x28:
                        {
                            Polls++;
                            Settle();
                            int status = (Ended ? 0x0400 : 0) | (StopRequested ? 0x0200 : 0) | (PresetStopped ? 0x0080 : 0);
                            int code = (Active ? 0x0008 | 0x0001 : 0) | (Flowing ? 0x0004 : 0) | (Active && Preset > 0 ? 0x0020 : 0) | (PresetStopped ? 0x0080 : 0);
                            bool printing = PrinterPort.Busy;
                            List<byte> data = new List<byte> { 0, (byte)(SwitchPosition | (printing ? 0x08 : 0)) };
                            if (p[0] == 0x23) data.Add((byte)(printing ? 0x01 : 0));
                            data.AddRange(new[] { (byte)(status >> 8), (byte)status, (byte)(code >> 8), (byte)code });
                            return data.ToArray();
                        }
                    case 0x20:
                        {
                            byte[] value = p.Length > 1 ? Field(p[1]) : null;
                            return value == null ? new byte[] { 33 } : new byte[] { 0, p[1] }.Concat(value).ToArray();
                        }
                    case 0x21:
                        return new[] { p.Length > 1 ? Set(p[1], p.Skip(2).ToArray()) : (byte)33 };
                    case 0x24:
                        {
                            byte what = p.Length > 1 ? p[1] : (byte)0xFF;
                            if (what == 0 && SwitchPosition != 1) return new byte[] { 119 };
                            bool done = what == 0 ? Start() : what == 1 ? Stop() : what == 2 && End();
                            return new[] { done ? (byte)0 : (byte)120 };
                        }
                    case 0x29:
                        return new byte[] { 0 };
                    default:
                        return new byte[] { 36 };
                }
            }
        }

        byte[] Field(byte field)
        {
            switch (field)
            {
                case 0x02: case 0x03: return Number(Units(Delivered));
                case 0x0D: case 0x0E: return Number(Units(ShiftGallons));
                case 0x0F: return Number(ShiftDeliveries);
                case 0x11: case 0x12: return Number(Units(Totalizer));
                case 0x13: return new byte[] { 0 };  // month/day
                case 0x14: return Text(DateTime.Now.ToString("MM/dd/yy", CultureInfo.InvariantCulture));
                case 0x15: return Text(DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
                case 0x16: return Number(SaleNumber);
                case 0x18: return Text(UnitId);
                case 0x25: return new[] { TicketRequired };
                case 0x27: return new[] { Decimals };
                case 0x46: return Text(ShiftStart.ToString("MM/dd/yy HH:mm:ss", CultureInfo.InvariantCulture));
                case 0x49: return new byte[] { 0 };
                default: return null;
            }
        }

        byte Set(byte field, byte[] value)
        {
            switch (field)
            {
                case 0x06:
                    if (value.Length < 4) return 34;
                    Preset = (value[0] << 24 | value[1] << 16 | value[2] << 8 | value[3]) / (decimal)Math.Pow(10, Places);
                    return 0;
                case 0x10:
                    ShiftGallons = ShiftDeliveries = 0;
                    ShiftStart = DateTime.Now;
                    return 0;
                case 0x1D:
                    if (value.Length < 1 || value[0] >= headers.Length) return 34;
                    headerIndex = value[0];
                    return 0;
                case 0x1E:
                    headers[headerIndex] = Encoding.ASCII.GetString(value.TakeWhile(b => b != 0).ToArray());
                    return 0;
                case 0x25:
                    if (value.Length < 1 || value[0] > 2) return 34;
                    TicketRequired = value[0];
                    return 0;
                case 0x48: case 0x49: return 0;  // unlock, lock
                default: return 33;
            }
        }

        int Units(decimal gallons) { return (int)Math.Round(gallons * (decimal)Math.Pow(10, Places)); }

        static byte[] Number(int value) { return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }; }

        static byte[] Text(string text) { return Encoding.ASCII.GetBytes(text + "\0"); }

        /// <summary>The ticket in the layout LCRII.cs parses for the ESC v pulse.</summary>
        protected override void PrintTicket(decimal gallons)
        {
            List<string> ticket = headers.Where(h => !string.IsNullOrWhiteSpace(h)).ToList();
            ticket.Add("SALE #" + SaleNumber.ToString("D6") + "  DATE " + SaleStart.ToString("MM/dd/yy HH:mm:ss", CultureInfo.InvariantCulture));
            ticket.Add("COUNT: START" + Count(StartCount).PadLeft(9) + " END" + Count(Totalizer).PadLeft(9));
            ticket.Add("NET DELIVERY" + Count(gallons).PadLeft(13));
            ticket.AddRange(new[] { "", "", "" });  // paper feed
            PrinterPort.Print(ticket);
        }
    }
}
