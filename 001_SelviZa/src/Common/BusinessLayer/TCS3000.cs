using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Threading;
using SelviZa.Common.BusinessLayer.Interface;

namespace SelviZa.Common.BusinessLayer
{
    /// <summary>
    /// TCS 3000 register, read by printer emulation: after a delivery the register prints its
    /// ticket to the handheld as text lines "LABEL: value" and ends it with a form feed (0x0C).
    /// The lines read are TICKET (the sale number), DATE, NET BEGIN and NET END (gallons
    /// corrected to 60F) and PERCENT START and PERCENT END (the tank gauge).
    /// </summary>
    internal static class TCS3000
    {
        internal static MeterData Start(BackgroundWorker worker, IBluetoothCommunications communications)
        {
            var result = new MeterData();
            var ticket = new StringBuilder();
            while (!worker.CancellationPending && ticket.ToString().IndexOf('\f') < 0)
            {
                var bytes = communications.ReceiveBytes();
                if (bytes != null && bytes.Length > 0)
                {
                    MeterCommunications.LogMeter(bytes);
                    ticket.Append(Encoding.ASCII.GetString(bytes));
                }
                else
                    Thread.Sleep(50);
            }
            foreach (var line in ticket.ToString().Split('\r', '\n', '\f'))
            {
                var parts = line.Split(new[] { ':' }, 2);
                if (parts.Length < 2)
                    continue;
                var label = parts[0].Trim().ToUpperInvariant();
                var value = parts[1].Trim();
                decimal number;
                decimal.TryParse(value.TrimEnd('%'), NumberStyles.Number, CultureInfo.InvariantCulture, out number);
                if (label.StartsWith("TICKET"))
                    result.SaleNumber = (int)number;
                else if (label.StartsWith("DATE"))
                    result.DateTime = value;
                else if (label.StartsWith("NET BEGIN"))
                    result.QuantityBeginning = number;
                else if (label.StartsWith("NET END"))
                    result.QuantityEnding = number;
                else if (label.StartsWith("PERCENT START"))
                    result.CapacityBeginning = number;
                else if (label.StartsWith("PERCENT END"))
                    result.CapacityEnding = number;
            }
            result.FuelQuantity = result.QuantityEnding - result.QuantityBeginning;
            result.Success = ticket.ToString().IndexOf('\f') >= 0 && result.SaleNumber > 0;
            if (result.Success)
                worker.ReportProgress(0, "TCS 3000 ticket " + result.SaleNumber + " read...");
            return result;
        }
    }
}
