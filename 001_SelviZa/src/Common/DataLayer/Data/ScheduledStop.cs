using System;
using System.Linq;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using Android.Graphics;
using SelviZa.Common.Utilities;
using SelviZa.Common.DataLayer.Data;
using System.Linq.Expressions;
using SQLite;
using Newtonsoft.Json;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// One scheduled stop on a given route and delivery date, linked to a CustomerStop through
    /// CustomerStopID and optionally to a DeliveryOrder.
    /// </summary>
    public class ScheduledStop : IData
    {
        private Nullable<long> deliveryOrderID;
        public Nullable<long> DeliveryOrderID {
            get { return deliveryOrderID; }
            set { deliveryOrderID = value; }
        }

        DeliveryOrder deliveryOrder;
        /// <summary>
        /// Returns the DeliveryOrder for this stop if it has one.
        /// </summary>
        [Ignore]
        public DeliveryOrder DeliveryOrder {
            get {
                // The delivery order is cached after the first successful find. If the lookup
                // returns null, it is tried again on the next read.
                if (deliveryOrderID.HasValue && deliveryOrder == null)
                {
                    deliveryOrder = DataAccess.Database.Find<DeliveryOrder>(deliveryOrderID.Value);
                }
                return deliveryOrder;
            }
        }
        #region Simple Propertys
  
		private String  loadOrderNumber = "";
        public String LoadOrderNumber
        {
            get 
            { 
                return loadOrderNumber;
            }
            set 
            { 
                loadOrderNumber = value;
            }
        }
        #endregion

        #region Internal Storage (db propertys)

        /// <summary>
        /// Main databse storage criteria.  Auto incremented.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public long ID {
            get; set;
        }

        /// <summary>
        /// The IntialRouteData object tells this ScheduledStop object which route it blongs to.
        /// </summary>
        [Indexed]
        public string RouteId {
            get; set;
        }

        /// <summary>
        /// Core/13.12 change
        /// </summary>
        [Indexed]
        public long CustomerStopID {
            get; set;
        }

        /// <summary>
        /// Used when showing a stops dragging status (removed, inserted, etc.)
        /// </summary>
        public string CalendarId
        {
            get;
            set;
        }

        public CalendarType CalendarType
        {
            get;
            set;
        }

        public String DayLabel
        {
            get;
            set;
        }

        public String SequenceNumber
		{
            get;
            set;
		}

        /// <summary>
        ///   Usuage:
        ///      The drag number is used to a numeric output for the user to better understand the numbering layout of the changes made to a route.
        ///      This is applied to changed customers when the route is recieved as a part of the radio signaling that is built into the handheld.
        ///      This was asked for by some juristictions that required them to be able to tell in what sequence something happened even if the stops where
        ///      not in that exact sequence, for example a driver adds stops 2,3,5,6,7,1 and marks them all as a special add. The customer stop table has a
        ///      Radio Management System Rule that says if the time when the stop is updated falls after the special add's time the drag number can not change.
        ///      This allows a more simple catagorization for the print documents, so when combined with the dragNumber for the intialRouteData, the customer
        ///      stop number will give you the driver who had it signal, and the point in the day the change was made.
        ///      The intialRouteData drag number will also come into play when this customer becomes a part of another route assignment (like the next day, or
        ///      when a 10 day route is restarted and the customer still is on that days calendar).
        /// </summary>
        public Int32 DragNumber {
            get; set;
        }

        public String TicketNumber { get; set; }

		public long InvoiceNumber { get; set; }

		public Nullable<long> TransactionInvoiceHeaderID { get; set; }

		public Nullable<long> SkipReasonProductID { get; set; }

        public String OriginalSequenceNumber { get; set; }

        public Boolean Sequenced { get; set; } //Added for #20954

        public Boolean Deleted { get; set; }

        public String RMLiveFileName { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime DeliveryDate { get; set; }

        public Boolean ForcedStop { get; set; }
        public Boolean OffRouteScheduled { get; set; }
        public Boolean Transfered { get; set; }

        public Nullable<TransactionType> TransactionType { get; set; }
        #endregion

		[Ignore]
		public Boolean Serviced {
			get {
				// A stop counts as serviced once any transaction header is linked to it, whether
				// that transaction was a delivery or a skip.
				return TransactionInvoiceHeaderID.HasValue;
			}
		}

		[Ignore]
		public Boolean Skipped {
			get {
				Boolean _skipped = false;
				if (TransactionInvoiceHeaderID.HasValue)
				{
					// Skip status is read from the transaction header, not from this row's
					// SkipReasonProductID.
					var settings = DataAccess.TransactionDatabase.Find < TransactionInvoiceHeader >(TransactionInvoiceHeaderID);
					if (settings != null)
					{
						_skipped = settings.SkipReasonProductID.HasValue;
					}
				}
				return _skipped;
			}
		}

		[Ignore]      
		public String RouteCode {
			get {
				// This uses today's route settings, not this stop's RouteId.
				return DataAccess.TodaysRouteSettings.RouteCode;
			}
		}

		[Ignore]      
		public Boolean RequirePhoto {
			get {
				Boolean _value = false;
				if (DeliveryOrderID.HasValue)
				{
					if (DeliveryOrder == null)
					{
						this.deliveryOrder = DataAccess.Database.Find<DeliveryOrder>(DeliveryOrderID.Value);
					}
					// A DeliveryOrderID that points to a missing row counts as not requiring a photo.
					_value = DeliveryOrder != null && DeliveryOrder.RequirePhoto;
				}
				return _value;
			}
		}

		[Ignore]      
		public Boolean RequireSignature {
			get {
				Boolean _value = false;
				if (DeliveryOrderID.HasValue)
				{
					if (DeliveryOrder == null) 
					{
						this.deliveryOrder = DataAccess.Database.Find<DeliveryOrder>(DeliveryOrderID.Value);
					}
					_value = DeliveryOrder != null && DeliveryOrder.RequireSignature;
				}
				return _value;
			}
		}

        [Ignore]      
        public Color DisplayColor {
            get {
                // Precedence runs removed, then serviced or skipped, then special or trip, then
                // skip calendar, then drag, then the major account colour or the unserviced
                // colour.
                int color = DataAccess.HandheldClassSettings.StopColor_Unserviced;
                if (Deleted)
                {
                    color = DataAccess.HandheldClassSettings.StopColor_Removed;
                }
                else
                if (this.Serviced)
                {
                    if (Skipped)
                    {
                        color = DataAccess.HandheldClassSettings.StopColor_ServiceSkipped;
                    }
                    else {
                        color = DataAccess.HandheldClassSettings.StopColor_Serviced;
                    }

                    //This might seem weird, but .Net defaults to this color
                    if (color == DataAccess.HandheldClassSettings.StopColor_Unserviced) { color = (int)Color.Blue; }

                }else if (this.CalendarType == CalendarType.Special || CalendarType == CalendarType.Trip)
                {
                    // Order numbers that are blank, or an order row that is missing, are treated
                    // as having no order.
                    if (DeliveryOrderID.HasValue && this.DeliveryOrder != null && ! string.IsNullOrWhiteSpace(this.DeliveryOrder.Number))
                    {
                        color = DataAccess.HandheldClassSettings.StopColor_Special;
                        var deliveryOrder = DataAccess.Database.Find<DeliveryOrder>(this.DeliveryOrderID);
                        if(deliveryOrder != null && deliveryOrder.HighPriorityOverride)
                        {
                            color = DataAccess.HandheldClassSettings.StopColor_HighPriority;
                        }
                    }
                    else
                    {
                        color = DataAccess.HandheldClassSettings.StopColor_SpecialNoOrder;
                    }
                }
                else if (CalendarType == CalendarType.Skip)
                {
                    color = DataAccess.HandheldClassSettings.StopColor_SkippedDelivery;
                }
                else if (CalendarType == CalendarType.Drag)
                {
                    color = DataAccess.HandheldClassSettings.StopColor_Drag;
                }
                else {
                    if (DataAccess.HandheldClassSettings.UseMajorAccountCodeColorForUnservicedStop &&
                        !DataAccess.HandheldClassSettings.ShowMajorAccountCodeColorForAllStops)
                    {
                        // Both finds are dereferenced without a null check, so a missing
                        // CustomerStop or Customer throws here.
                        var customerStop = DataAccess.Database.Find<CustomerStop>(CustomerStopID);
                        Customer customer = DataAccess.Database.Find<Customer>(customerStop.CustomerID);
                        if (customer.MajorAccountCodeID.HasValue)
                        {
                            var majorAccountCode = DataAccess.Database.Find<MajorAccountCode>(customer.MajorAccountCodeID.Value);
                            if(majorAccountCode != null)
                            {
                                if(majorAccountCode.RouteInputDisplayColor.HasValue)
                                    color = majorAccountCode.RouteInputDisplayColor.Value;
                            }

                        }

                    }    
                }
                // The red and blue components are swapped when the colour is built, so stored
                // values are treated as BGR order.
                return new Color(Color.GetBlueComponent(color), Color.GetGreenComponent(color), Color.GetRedComponent(color));
            }
        }
    }
}
