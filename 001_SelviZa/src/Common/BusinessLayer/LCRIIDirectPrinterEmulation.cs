/*
 * Drives a Bluetooth link to an LCR II meter from a BackgroundWorker, with all status text sent
 * through ReportProgress. Open connects the port with retries; ClearBuffer or Emulate then loop
 * over the meter routines for as long as CancellationPending stays false. CancelCommunications is
 * what ends those loops, and Close releases the port. LogMeter is separate and stores raw meter
 * bytes with a timestamp in the transaction database.
 */
namespace SelviZa.Common.BusinessLayer
{
    using SelviZa.Common.BusinessLayer.Interface;
    using SelviZa.Common.DataLayer.Data;
    using SelviZa.Common.DataLayer.Utility;
    using SelviZa.Common.Utilities;
    using System;
    using System.ComponentModel;
    using System.Threading;
    using Android.App;

    public class LCRIIDirectPrinterEmulation
    {
        private IBluetoothCommunications printerEmulation;
        private object parent;
        private BackgroundWorker worker;
        /// <summary>
        /// Set only while an open attempt runs, so a call made during that attempt does not start a
        /// second one and only reports the current port state.
        /// </summary>
        private bool attemptingToOpen;
        /// <summary>
        /// Open recurses while tries is below this, so a port that keeps failing gets 21 attempts
        /// spaced 100 ms apart, about two seconds of sleeping in total.
        /// </summary>
        private int CommunicationRetries = 20;

        /// <summary>
        /// Dereferences the communications object, so it throws if the constructor was given null.
        /// </summary>
        public bool IsPortOpen { get { return this.printerEmulation.IsOpen; } }

        public LCRIIDirectPrinterEmulation(object parent, IBluetoothCommunications communications, BackgroundWorker readMeterWorker)
        {
            this.parent = parent;
            this.worker = readMeterWorker;
            this.printerEmulation = communications;
        }

        internal static void LogMeter(byte[] meterBytes)
        {
            PropaneMeterComms comm = new PropaneMeterComms();
            comm.DateTime = DateHelper.CurrentTime;
            comm.Data = meterBytes;

            DataAccess.TransactionDatabase.Insert(comm);
        }

        /// <summary>
        /// Acts only when handheld settings select the LCRIIBlackbox transfer type; otherwise it
        /// returns at once without reporting anything.
        /// </summary>
        internal object ClearBuffer()
        {
            string meter = "";
            if (DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIBlackbox)
            {
                if (this.printerEmulation.IsOpen)
                {
                    // LCRII.Clear is called repeatedly until CancelCommunications or another
                    // cancel request sets CancellationPending.
                    while (!worker.CancellationPending)
                    {
                        worker.ReportProgress(0, "Communicating with LCR II Meter...");
                        LCRII.Clear(this.worker, this.printerEmulation);
                    }
                }
                else
                {
                    worker.ReportProgress(0, "BT communications port has not been opened!");
                }
            }
            return meter;
        }

        internal void Emulate()
        {
            if (this.printerEmulation.IsOpen)
            {
                while (!worker.CancellationPending)
                {
                    // The parent given to the constructor must be an Activity, or this cast throws
                    // on the first pass of the loop.
                    LCRIIDirect.StartEmulation(this.worker, this.printerEmulation, (Activity)parent);
                }
            }
            else
            {
                worker.ReportProgress(0, "Printer Emulation communications port has not been opened!");
            }
        }
        
        public void CancelCommunications()
        {
            if (this.worker != null && this.worker.IsBusy)
            {
                this.worker.CancelAsync();
            }
        }

        public bool Open(int tries = 0)
        {
            bool open = this.IsPortOpen;
            if (!this.attemptingToOpen && !this.IsPortOpen)
            {
                this.attemptingToOpen = true;
                if (printerEmulation != null)
                {
                    open = printerEmulation.Open();
                }
                this.attemptingToOpen = false;

                // The retry runs only after the flag is cleared, so the nested call is not
                // blocked. Every level reports its own message as the recursion unwinds, so one
                // failing call produces a run of failure messages.
                if (!worker.CancellationPending && !this.IsPortOpen && tries < this.CommunicationRetries)
                {
                    tries++;
                    Thread.Sleep(100);
                    open = Open(tries);
                }
            }

            if (open)
            {
                this.worker.ReportProgress(0, "Succesfully opened communications port...");
            }
            else
            {
                this.worker.ReportProgress(0, "Failed to open communications port [" + tries + "]...");
            }
            return open;
        } 

        public void Close()
        {
            this.printerEmulation.Close();
        }
    }
}
