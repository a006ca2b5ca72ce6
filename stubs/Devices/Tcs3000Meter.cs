// Stand-in for a TCS 3000 meter register behind a Bluetooth serial adapter (no meter here), as
// Common/BusinessLayer/TCS3000.cs reads it: when a delivery ends the register prints its ticket to
// the connected handheld as "LABEL: value" lines and a form feed.
using System.Globalization;

namespace Android.Host
{
    public sealed class Tcs3000Meter : MeterRegister
    {
        /// <summary>The delivery tank's capacity in gallons (0: no tank gauge on the ticket).</summary>
        public decimal TankCapacity;
        /// <summary>Gallons in that tank; each delivery adds to it.</summary>
        public decimal TankGallons;

        public readonly TicketPort Port = new TicketPort(null);

        protected override void PrintTicket(decimal gallons)
        {
            string percentStart = TankCapacity > 0 ? Percent() : null;
            TankGallons += gallons;
            Port.Print(new[]
            {
                "TICKET: " + SaleNumber,
                "DATE: " + SaleStart.ToString("MM/dd/yy HH:mm", CultureInfo.InvariantCulture),
                "NET BEGIN: " + Count(StartCount),
                "NET END: " + Count(Totalizer),
                percentStart == null ? "" : "PERCENT START: " + percentStart,
                percentStart == null ? "" : "PERCENT END: " + Percent(),
                "\f"
            });
        }

        string Percent()
        {
            return (TankGallons * 100 / TankCapacity).ToString("F0", CultureInfo.InvariantCulture) + "%";
        }
    }
}
