// Stand-in for the register of a truck's fuel meter (no meter here): the delivery that the LCR-II
// and TCS 3000 stand-ins report, and the ticket it prints when a delivery ends. Once started, product
// flows at FlowRate (and by Pump) until the preset is reached or the delivery is stopped or ended.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;

namespace Android.Host
{
    public abstract class MeterRegister
    {
        /// <summary>Gallons a second while product flows (0: only Pump moves the count).</summary>
        public decimal FlowRate = 10m;
        /// <summary>Net gallons counted before the current delivery ended (the meter's total).</summary>
        public decimal Totalizer;
        /// <summary>The current (or last) delivery's number; each new delivery takes the next.</summary>
        public int SaleNumber;
        /// <summary>Gallons at which flow stops (0: no preset).</summary>
        public decimal Preset;

        protected bool Active, Flowing, Ended, PresetStopped, StopRequested;
        protected DateTime SaleStart = DateTime.Now;
        protected decimal StartCount, ShiftGallons;
        protected int ShiftDeliveries;
        protected DateTime ShiftStart = DateTime.Now;
        decimal delivered;
        DateTime flowSince;

        /// <summary>Decimal places of the counts the register reports.</summary>
        protected virtual int Places { get { return 1; } }

        /// <summary>Gallons of the current (or last) delivery, as the register counts them now.</summary>
        public decimal Delivered { get { lock (this) { Settle(); return Math.Round(delivered, Places); } } }

        /// <summary>Starts a delivery, or resumes the flow of a stopped one.</summary>
        public bool Start()
        {
            lock (this)
            {
                if (!Active)
                {
                    Active = true;
                    Ended = false;
                    SaleNumber++;
                    SaleStart = DateTime.Now;
                    StartCount = Totalizer;
                    delivered = 0;
                }
                PresetStopped = StopRequested = false;
                Flowing = true;
                flowSince = DateTime.UtcNow;
                Settle();
                return true;
            }
        }

        /// <summary>Product through the meter while it flows; false when no flow is open.</summary>
        public bool Pump(decimal gallons)
        {
            lock (this)
            {
                Settle();
                if (!Flowing) return false;
                Add(gallons);
                return true;
            }
        }

        public bool Stop()
        {
            lock (this)
            {
                if (!Active) return false;
                Settle();
                if (Flowing) StopRequested = true;
                Flowing = false;
                return true;
            }
        }

        /// <summary>Ends the delivery and prints its ticket.</summary>
        public bool End()
        {
            lock (this)
            {
                if (!Active) return false;
                Settle();
                Flowing = Active = false;
                Ended = true;
                delivered = Math.Round(delivered, Places);
                Totalizer += delivered;
                ShiftGallons += delivered;
                ShiftDeliveries++;
                PrintTicket(delivered);
                return true;
            }
        }

        protected abstract void PrintTicket(decimal gallons);

        protected string Count(decimal gallons)
        {
            return gallons.ToString("F" + Places, CultureInfo.InvariantCulture);
        }

        /// <summary>Brings the count up to now.</summary>
        protected void Settle()
        {
            if (!Flowing) return;
            DateTime now = DateTime.UtcNow;
            Add((decimal)(now - flowSince).TotalSeconds * FlowRate);
            flowSince = now;
        }

        void Add(decimal gallons)
        {
            delivered += gallons;
            if (Preset > 0 && delivered >= Preset)
            {
                delivered = Preset;
                Flowing = false;
                PresetStopped = true;
            }
        }
    }

    /// <summary>A register's printer port behind a Bluetooth serial adapter: the register prints
    /// its tickets to whoever is connected (to no one when no one is). With a pulse it asks the
    /// printer's status before each line and waits for the 00 (ready) that a printer-emulating
    /// handheld answers.</summary>
    public sealed class TicketPort : SerialPeer
    {
        readonly byte[] pulse;
        readonly Queue<string> lines = new Queue<string>();
        int connections;

        /// <summary>Pause after each line, as the printer prints it.</summary>
        public int LinePause = 100;

        public TicketPort(byte[] pulse) { this.pulse = pulse; }

        /// <summary>A handheld is connected (it waits for a ticket).</summary>
        public bool Connected { get { lock (this) return connections > 0; } }

        /// <summary>A ticket is printing.</summary>
        public bool Busy { get { lock (this) return lines.Count > 0; } }

        /// <summary>Prints the lines (each ends in CR LF) to the connected handheld.</summary>
        public void Print(IEnumerable<string> ticket)
        {
            lock (this)
            {
                if (connections == 0) return;
                foreach (string line in ticket) lines.Enqueue(line + "\r\n");
                Monitor.PulseAll(this);
            }
        }

        protected override void Serve(Link link)
        {
            lock (this) connections++;
            byte[] buffer = new byte[256];
            try
            {
                while (true)
                {
                    string line;
                    lock (this)
                    {
                        while (lines.Count == 0 && !link.Closed) Monitor.Wait(this, 250);
                        if (lines.Count == 0) return;
                        line = lines.Dequeue();
                    }
                    if (pulse != null)
                    {
                        while (link.Available > 0 && link.Read(buffer, 0, buffer.Length) > 0) { }
                        link.Write(pulse, 0, pulse.Length);
                        int n;
                        while ((n = link.Read(buffer, 0, buffer.Length)) > 0 && Array.IndexOf(buffer, (byte)0, 0, n) < 0) { }
                        if (n == 0) return;
                    }
                    byte[] bytes = Encoding.ASCII.GetBytes(line);
                    link.Write(bytes, 0, bytes.Length);
                    if (pulse != null) Thread.Sleep(LinePause);
                }
            }
            finally
            {
                lock (this)
                    if (--connections == 0) lines.Clear();
            }
        }
    }
}
