/*
 * Holds one display row for the route input list. Rows are built from a CustomerStop, or filled
 * property by property through the empty constructor for order-based entries. Both colour
 * properties are worked out on every read, from handheld settings and from records reached through
 * ScheduledStopID: the linked ScheduledStop, its CustomerStop, the Customer and finally the
 * MajorAccountCode. A row without a scheduled stop uses only the settings.
 */
using Android.Graphics;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Data;
using SelviZa.Data.Enum;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    public class RouteInputData
    {
        public Int64 ID { get; set; }
        public String Name { get; set; }
        public String Address1 { get; set; }
        public String Address2 { get; set; }
        public String City { get; set; }
        public String State { get; set; }
        public String ZIP { get; set; }
        public Int64? ScheduledStopID { get; set; }
        public Int32 InvoiceCopies { get; set; }
        public Int64? TransactionInvoiceHeaderID { get; set; }
        public Int64? SkipReasonProductID { get; set; }
        public string RouteId { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public Boolean ShowDeliveryDate { get; set; }
        public String KeyNumber { get; set; } // 25
        public String LoadOrderNumber { get; set; } = ""; // 20
        public String DeliveryOrderNumber { get; set; } = ""; // 20
        public Boolean Deleted { get; set; } // Deleted for display in the current route
        public StopFlags StopFlags { get; set; }

        // Order
        public String OrderName { get; set; } // 30
        public String OrderAddress1 { get; set; } // 50
        public String OrderAddress2 { get; set; } // 50
        public String OrderCityStateZIP { get; set; } // 50
        public SelviZa.Data.Data.DeliveryOrderScheduleType ScheduleType { get; set; } // 1
        public DateTime? PromiseTime { get; set; }
        public string AccountNumber { get; set; } // 20

        public RouteInputData()
        {
        }

        /// <summary>
        /// Copies the stop's identity, address, copies, route, key number and flags, then clears
        /// every scheduling and invoice link. The result reads as an unscheduled stop with no
        /// delivery date shown. Order fields such as OrderName and PromiseTime keep their defaults,
        /// so OrderName, the order addresses and AccountNumber stay null. DeliveryOrderNumber keeps
        /// its empty-string initializer.
        /// </summary>
        public RouteInputData(CustomerStop customerStop)
        {
            ID = customerStop.ID;
            Name = customerStop.Name;
            Address1 = customerStop.Address1;
            Address2 = customerStop.Address2;
            City = customerStop.City;
            State = customerStop.State;
            ZIP = customerStop.ZIP;
            ScheduledStopID = null;
            InvoiceCopies = customerStop.InvoiceCopies;
            TransactionInvoiceHeaderID = null;
            SkipReasonProductID = null;
            RouteId = customerStop.RouteId;
            DeliveryDate = null;
            ShowDeliveryDate = false;
            KeyNumber = customerStop.KeyNumber;
            LoadOrderNumber = "";
            StopFlags = customerStop.StopFlags;
        }

        public Color DisplayColor
        {
            get
            {
                // Rebuilds the unserviced-stop setting as an opaque colour from its individual
                // components; the three-argument Color constructor sets alpha to 255.
                Color color = new Color(Color.GetBlueComponent(DataAccess.HandheldClassSettings.StopColor_Unserviced), Color.GetGreenComponent(DataAccess.HandheldClassSettings.StopColor_Unserviced), Color.GetRedComponent(DataAccess.HandheldClassSettings.StopColor_Unserviced));

                // A linked scheduled stop replaces the default entirely with that stop's own
                // DisplayColor.
                if (ScheduledStopID.HasValue)
                {
                    ScheduledStop scheduledStop = DataAccess.Database.Find<ScheduledStop>(ScheduledStopID);

                    color = scheduledStop.DisplayColor;
                }

                return color;
            }
        }

        /// <summary>
        /// Transparent unless a scheduled stop is linked, both major-account colour settings are on
        /// and the customer's major account code has a route input colour.
        /// </summary>
        public Color MajorAccountColor
        {
            get
            {
                Color color = Color.Transparent;

                // All three conditions must hold, and the lookup chain below then runs on every
                // read of the property.
                if (ScheduledStopID.HasValue && DataAccess.HandheldClassSettings.UseMajorAccountCodeColorForUnservicedStop && DataAccess.HandheldClassSettings.ShowMajorAccountCodeColorForAllStops)
                {
                    // Find majorAccountCodeID
                    ScheduledStop scheduledStop = DataAccess.Database.Find<ScheduledStop>(ScheduledStopID);
                    CustomerStop customerStop = DataAccess.Database.Find<CustomerStop>(scheduledStop.CustomerStopID);
                    Customer customer = DataAccess.Database.Find<Customer>(customerStop.CustomerID);

                    // A customer without a major account code, a code ID with no matching row, or
                    // a code without a route input colour each leave the colour transparent.
                    if (customer.MajorAccountCodeID.HasValue)
                    {
                        MajorAccountCode majorAccountCode = DataAccess.Database.Find<MajorAccountCode>(customer.MajorAccountCodeID.Value);

                        if (majorAccountCode != null)
                        {
                            if (majorAccountCode.RouteInputDisplayColor.HasValue)
                            {
                                // Built from the stored colour's components in the same way as the
                                // unserviced colour in DisplayColor, so the result is opaque.
                                color = new Color(Color.GetBlueComponent(majorAccountCode.RouteInputDisplayColor.Value), Color.GetGreenComponent(majorAccountCode.RouteInputDisplayColor.Value), Color.GetRedComponent(majorAccountCode.RouteInputDisplayColor.Value));
                            }
                        }
                    }
                }

                return color;
            }
        }
    }
}
