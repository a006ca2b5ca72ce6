/*
 * Runs propane meter exchanges over a Bluetooth link on behalf of a BackgroundWorker. The worker
 * must report progress, because all status text goes out through ReportProgress. Open retries the
 * link first. ReadMeter and ClearMeter then loop on the protocol handler chosen by
 * HandheldClassSettings.MeterTransfer until the worker is cancelled or, for reads, a reading
 * succeeds. The parent object is cast to an Activity only for LCR II direct readings.
 */
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Common.Utilities;
using System;
using System.ComponentModel;
using System.Threading;
using SelviZa.Common.BusinessLayer.Interface;
using Android.App;


namespace SelviZa.Common.BusinessLayer
{
    public class MeterCommunications
    {
        IBluetoothCommunications meterCommunications;
        object parent;
        private BackgroundWorker worker;

        public bool IsPortOpen
        {
            get
            {
                return meterCommunications.IsOpen;
            }
        }

        /// <summary>
        /// With 100 ms between tries, Open gives up after about two seconds plus the time the
        /// attempts themselves take.
        /// </summary>
        int CommunicationRetries = 20;
        /// <summary>
        /// Guards Open against re-entry while an attempt is running; a call made meanwhile only
        /// reports the current port state.
        /// </summary>
        bool attemptingToOpen;

        public MeterCommunications(object parent, IBluetoothCommunications communications, BackgroundWorker readMeterWorker)
        {
            this.parent = parent;
            worker = readMeterWorker;
            meterCommunications = communications;
        }

        /// <summary>
        /// Stores the raw bytes of one meter exchange, stamped with the current time, as a
        /// PropaneMeterComms row in the transaction database.
        /// </summary>
        internal static void LogMeter(byte[] meterBytes)
        {
            var meterBerLog = new PropaneMeterComms();
            meterBerLog.DateTime = DateHelper.CurrentTime;
            meterBerLog.Data = meterBytes;
            DataAccess.TransactionDatabase.Insert(meterBerLog);
        }

        /// <summary>
        /// Always returns an empty string. For an LCR II black box it calls LCRII.Clear repeatedly
        /// until the worker is cancelled, so the caller must cancel to end it. Other meter types do
        /// nothing.
        /// </summary>
        internal object ClearMeter()
        {
            var result = "";
            if (HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIBlackbox)
            {
                if (meterCommunications.IsOpen)
                {
                    while (!worker.CancellationPending)
                    {
                        worker.ReportProgress(0, "Communicating with LCR II Meter...");

                        LCRII.Clear(worker, this.meterCommunications);
                    }
                }
                else
                    worker.ReportProgress(0, "BT communications port has not been opened!");
            }
            return result;
        }
        /// <summary>
        /// Returns a default MeterData with Success false when the port is closed. Otherwise it
        /// reruns the configured meter type's handler until one returns Success or the worker is
        /// cancelled. presetQuantity and usePrinterEmulation reach only the LCR II direct handler.
        /// An unlisted meter type leaves the result unchanged, so the loop runs until cancellation.
        /// </summary>
        internal MeterData ReadMeter(Decimal presetQuantity, bool usePrinterEmulation = false)
        {
            var result = new MeterData();
                if (meterCommunications.IsOpen)
                {
                        switch (HandheldClassSettings.MeterTransfer)
                    {
                        case MeterTransferType.LCRIIBlackbox:
                           worker.ReportProgress(0, "Communicating with LCR II Meter...");
                            break;
                        case MeterTransferType.TCS3000:
                            worker.ReportProgress(0, "Communicating with TCS 3000 Meter...");
                            break;
                    }

                while (!worker.CancellationPending && !result.Success)
                    {
                            switch (HandheldClassSettings.MeterTransfer)
                            {
                                case MeterTransferType.LCRIIBlackbox:
                                    result = LCRII.Start(worker, this.meterCommunications);
                                    break;
                                case MeterTransferType.LCRIIDirect:
                                    result = LCRIIDirect.Start(worker, this.meterCommunications, presetQuantity, (Activity)parent, usePrinterEmulation);
                                    break;
                                case MeterTransferType.TCS3000:
                                    result = TCS3000.Start(worker, this.meterCommunications);
                                    break;
                            }
                    }
                }
                else
                    worker.ReportProgress(0, "BT communications port has not been opened!");

               return result;

        }

        /// <summary>
        /// The read and clear loops check CancellationPending and stop on their next pass after
        /// this request.
        /// </summary>
        public void CancelCommunications()
        {
            if (worker != null && worker.IsBusy)
            {
                worker.CancelAsync();
            }
        }

        /// <summary>
        /// Retries happen by recursion: each failed attempt sleeps 100 ms and calls Open with tries
        /// + 1. It stops when the port opens, the worker is cancelled or tries reaches
        /// CommunicationRetries. Every level sends its own progress report, so a failing run
        /// reports once per attempt.
        /// </summary>
        public bool Open(int tries = 0)
        {
            var open = IsPortOpen;
            if (!attemptingToOpen && !IsPortOpen)
            {
                attemptingToOpen = true;
                if (meterCommunications != null)
                {
                    open = meterCommunications.Open();
                }
                attemptingToOpen = false;
                if (!worker.CancellationPending && !IsPortOpen && tries < CommunicationRetries)
                {
                    tries++;
                    Thread.Sleep(100);
                    open = Open(tries);
                }
            }
            if (open)
                worker.ReportProgress(0, "Succesfully opened communications port...");
            else
                worker.ReportProgress(0, $"Failed to open communications port [{tries}]...");
            return open;
        }

        public void Close()
        {
            meterCommunications.Close();
        }
    }
}
