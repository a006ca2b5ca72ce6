// Stand-in for a Bluetooth receipt printer, or the USB Persona page printer (no printer here), as BusinessLayer/Printer.cs drives it.
// Each connection is one job, kept in the folder as NNNN-<name>.bin (the bytes as sent) and
// NNNN-<name>.txt (the text printed, control sequences dropped). It answers the status queries that
// Printer.CanCloseSocket sends for its family; the Field Pro's real-time query says nothing waits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Android.Host
{
    /// <summary>The printer languages of Printer.cs.</summary>
    public enum PrinterFamily
    {
        /// <summary>ESC/POS (BT-4, Mango, Epson, Citizen, Star...): no status query. Also the Persona's plain text.</summary>
        EscPos,
        /// <summary>Field Pro RT43 / Printek MTP400: STX asks for the 32-byte blocks still to print.</summary>
        FieldPro,
        /// <summary>Zebra line print: "! U1" command lines, CPCL pages for images.</summary>
        Zebra,
        /// <summary>Intermec PB21/PB42/PB51, Datamax/O'Neil: ESC {...} commands.</summary>
        Intermec
    }

    public sealed class BluetoothPrinter : SerialPeer
    {
        sealed class Job
        {
            public Link Link;
            public readonly List<byte> Data = new List<byte>();
            public int Pos;
            public readonly StringBuilder Text = new StringBuilder();
            public bool Braces, Page;
        }

        static readonly char[] cp437;
        static readonly object numbering = new object();
        const int IntermecHeadBytes = 72;   // the head Printer.cs gives these types: 576 dots a row

        static BluetoothPrinter()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            byte[] all = new byte[256];
            for (int i = 0; i < 256; i++) all[i] = (byte)i;
            cp437 = Encoding.GetEncoding(437).GetChars(all);
        }

        public readonly PrinterFamily Family;
        public readonly string Name;
        readonly string folder;

        /// <summary>Battery charge in percent, as the Zebra reports it.</summary>
        public int Battery = 100;

        public BluetoothPrinter(PrinterFamily family, string name, string folder)
        {
            Family = family;
            Name = name;
            this.folder = folder;
        }

        protected override void Serve(Link link)
        {
            Job job = new Job { Link = link };
            byte[] buffer = new byte[4096];
            int n;
            while ((n = link.Read(buffer, 0, buffer.Length)) > 0)
                lock (this)
                {
                    for (int i = 0; i < n; i++) job.Data.Add(buffer[i]);
                    int k;
                    while (job.Pos < job.Data.Count && (k = Element(job, job.Pos)) > 0)
                        job.Pos += k;
                }
            lock (this)
            {
                if (Family == PrinterFamily.Zebra && job.Pos < job.Data.Count)
                    Line(job, Decode(job.Data, job.Pos, job.Data.Count - job.Pos));
                if (job.Data.Count > 0) Save(job);
            }
        }

        /// <summary>Takes the command or character at i: its length, or 0 while it is not all in.</summary>
        int Element(Job job, int i)
        {
            List<byte> d = job.Data;
            int left = d.Count - i;
            byte b = d[i];
            if (Family == PrinterFamily.Zebra)
                return ZebraElement(job, i);
            if (job.Braces && b != '{')
                job.Braces = false;
            if (job.Braces || (Family == PrinterFamily.Intermec && b == 0x1B && left > 1 && d[i + 1] == '{'))
            {
                int open = job.Braces ? i : i + 1, close = d.IndexOf((byte)'}', open);
                if (close < 0) return 0;
                string command = Decode(d, open + 1, close - open - 1);
                if (command == "BT?") Send(job, "{BT!}");
                else if (command == "QST:VR") Send(job, "{QST:VR}");
                return close - i + 1;
            }
            if (b == 0x02 && Family == PrinterFamily.FieldPro)
            {
                // Real-time status: paper in, no blocks of 32 bytes waiting to print.
                Send(job, "OKB0000");
                return 1;
            }
            if (b == 0x1B || b == 0x1D || b == 0x1C)
            {
                if (left < 2) return 0;
                int length = CommandLength(d, i);
                if (length > left) return 0;
                // ESC E Z: the {...} groups that follow are its commands ({AHEAD:100}{LP}).
                job.Braces = Family == PrinterFamily.Intermec && d[i] == 0x1B && d[i + 1] == 'E';
                return length;
            }
            if (b == '\n') job.Text.Append('\n');
            else if (b >= 0x20 && b != 0x7F) job.Text.Append(cp437[b]);
            return 1;
        }

        /// <summary>Bytes in the ESC, GS or FS command at i (or more than there are, until its
        /// data is in), as Printer.cs sends them to this family.</summary>
        int CommandLength(List<byte> d, int i)
        {
            byte c = d[i + 1];
            int left = d.Count - i;
            if (d[i] == 0x1B)
                switch (Family)
                {
                    case PrinterFamily.EscPos:
                        if (c == '3' || c == '!') return 3;
                        if (c == '*') return left < 5 ? int.MaxValue : 5 + (d[i + 3] + d[i + 4] * 256) * (d[i + 2] < 32 ? 1 : 3);
                        return 2;
                    case PrinterFamily.FieldPro:
                        if (c == 'K' || c == 'U') return 3;
                        if (c == '#') return left < 4 ? int.MaxValue : 4 + d[i + 2] * d[i + 3];
                        return 2;
                    default:
                        if (c == 'w' || c == 'H' || c == 'D') return 3;
                        if (c == 'V') return left < 4 ? int.MaxValue : 4 + (d[i + 2] * 256 + d[i + 3]) * IntermecHeadBytes;
                        return c == 'E' ? 3 : 2;
                }
            if (Family == PrinterFamily.EscPos && c == 'k')
            {
                if (left < 3) return int.MaxValue;
                if (d[i + 2] > 6) return left < 4 ? int.MaxValue : 4 + d[i + 3];
                int end = d.IndexOf(0, i + 3);
                return end < 0 ? int.MaxValue : end - i + 1;
            }
            if (Family == PrinterFamily.EscPos && c == 'V')
                return left < 3 ? int.MaxValue : (d[i + 2] >= 65 ? 4 : 3);
            if (Family == PrinterFamily.EscPos) return 3;
            return Family == PrinterFamily.FieldPro ? 3 : 2;
        }

        /// <summary>Zebra: one line (command or text), or a CPCL bitmap "CG w h x y data".</summary>
        int ZebraElement(Job job, int i)
        {
            List<byte> d = job.Data;
            if (job.Page && d.Count - i >= 3 && d[i] == 'C' && d[i + 1] == 'G' && d[i + 2] == ' ')
            {
                int end = i, spaces = 0;
                while (spaces < 5 && end < d.Count && end - i < 40)
                    if (d[end++] == ' ') spaces++;
                if (spaces < 5) return 0;
                string[] header = Decode(d, i, end - i).Split(' ');
                int length = end - i + int.Parse(header[1]) * int.Parse(header[2]);
                return length <= d.Count - i ? length : 0;
            }
            int lf = d.IndexOf((byte)'\n', i);
            if (lf < 0) return 0;
            Line(job, Decode(d, i, lf - i));
            return lf - i + 1;
        }

        void Line(Job job, string line)
        {
            line = line.TrimEnd('\r');
            if (job.Page)
                job.Page = line.Trim() != "PRINT";
            else if (line.StartsWith("! 0 "))
                job.Page = true;
            else if (line.StartsWith("! U1 "))
            {
                if (line.Contains("getvar \"power.percent_full\""))
                    Send(job, "\"" + Battery + "%\"");
            }
            else
                job.Text.Append(line + "\n");
        }

        static void Send(Job job, string reply)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(reply);
            try { job.Link.Write(bytes, 0, bytes.Length); }
            catch (IOException) { }
        }

        static string Decode(List<byte> d, int start, int count)
        {
            char[] chars = new char[count];
            for (int k = 0; k < count; k++) chars[k] = cp437[d[start + k]];
            return new string(chars);
        }

        /// <summary>Writes the job's files.</summary>
        void Save(Job job)
        {
            lock (numbering)
            {
                Directory.CreateDirectory(folder);
                string name = "";
                foreach (char c in Name) name += char.IsLetterOrDigit(c) ? c : '_';
                string file = null;
                for (int n = Directory.GetFiles(folder, "*.bin").Length + 1; file == null || File.Exists(file + ".bin"); n++)
                    file = Path.Combine(folder, n.ToString("D4") + "-" + name);
                File.WriteAllBytes(file + ".bin", job.Data.ToArray());
                File.WriteAllText(file + ".txt", job.Text.ToString());
            }
        }
    }
}
