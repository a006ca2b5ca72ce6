/*
 * Holds one invoice header as a row in a SQLite table, extending Transaction with route, customer,
 * stop, amounts, aging buckets, signatures and status. Most members are plain stored columns.
 * AccountNumber and StopNumber are computed on each read by querying related rows and the current
 * route and handheld settings. The constructor seeds defaults from handheld settings. The nested
 * SaleTypes class gives report names that both resolve to the same sale type.
 */
using SQLite;
using System;
using System.Linq;
using SelviZa.BusinessLayer.Interface;
using Newtonsoft.Json;
using SelviZa.Data.Enum;

namespace SelviZa.Common.DataLayer.Data {
    public class TransactionInvoiceHeader : Transaction, IData {
        #region Database Fields
        /// <summary>
        /// sqlite-net fills this key when the row is inserted.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public String RouteId { get; set; }
        #endregion

        #region Helper Fields
        /// <summary>
        /// [Ignore] keeps sqlite-net from storing this as a column. Json.NET has no JsonIgnore
        /// here, so it still serializes the property, and serializing a header runs the lookups
        /// below.
        /// </summary>
        [Ignore]
        public String AccountNumber {
            // Nothing is cached, so each read can query up to two databases and reflects the
            // current settings and rows at that moment.
            get {
                String accountNumber = "";
                // With IsMango set, the number comes from the Customer row in the main Database
                // whose ID matches CustomerID, and "UNKNOWN" is returned when no such row exists.
                if (DataLayer.Utility.DataAccess.TodaysRouteSettings.IsMango) {
                    Customer c = DataLayer.Utility.DataAccess.Database.Table<Customer>().Where(x => x.ID == CustomerID).FirstOrDefault();
                    if (c == null) {
                        accountNumber = "UNKNOWN";
                    } else {
                        accountNumber = c.AccountNumber;
                    }
                } else {
                    // Otherwise the number is the first six characters of RouteId, so "ABC123-07"
                    // gives "ABC123". This requires RouteId to be non-null and at least six
                    // characters long, or Substring throws.
                    accountNumber = RouteId.Substring(0, 6);
                }

				if ( DataLayer.Utility.DataAccess.HandheldClassSettings.UseNewCustomerWizard ){
					// The static quick-entry customer takes priority over any saved record for a
					// header of the new-customer stop; a header of any other stop keeps its own
					// number while it is set.
					if ( QuickEntryNewCustomer.NewCustomer != null && CustomerStopID == DataLayer.Utility.DataAccess.HandheldClassSettings.NewCustomerStopID ) { // New Customer Added
						accountNumber = QuickEntryNewCustomer.NewCustomer.AccountNumber ;
					} else {
						// The saved new-customer row is read from TransactionDatabase, not
						// Database, and is matched on this header's GUID.
						TransactionNewCustomer tnc = DataLayer.Utility.DataAccess.TransactionDatabase.Find<TransactionNewCustomer>( row => row.TransactionInvoiceHeaderGuid == this.GUID ) ;
						// A missing row or an empty AccountNumber leaves the value from the branch
						// above in place.
						if ( tnc != null && ( tnc.AccountNumber.Length > 0 ) ) {
							accountNumber = tnc.AccountNumber ;
						}
					}
				}
				return accountNumber;
            }
        }

        /// <summary>
        /// Kept out of JSON. It has only a getter and looks up the stop on every read, returning
        /// "UNKNOWN" when no CustomerStop row matches CustomerStopID.
        /// </summary>
        [JsonIgnore]
        public String StopNumber {
            get {
                String stopNumber = "";
                CustomerStop cs = DataLayer.Utility.DataAccess.Database.Table<CustomerStop>().Where(x => x.ID == CustomerStopID).FirstOrDefault();
                if (cs == null) {
                    stopNumber = "UNKNOWN";
                } else {
                    stopNumber = cs.StopNumber;
                }
                return stopNumber;
            }
        }
        public String BillingAccountNumber { get; set; }
        public String AdditionalAccountNumber { get; set; }
        
        [Indexed]
        public String InvoiceNumber { get; set; }
        public String RouteCode { get; set; }
        public String DriverInitials { get; set; }
        public String SequenceNumber { get; set; }
        public String DeliveryOrderNumber { get; set; }
        public String SecondaryDeliveryOrderNumber { get; set; }
        public String SalesTaxCode { get; set; }
        public String PurchaseOrderNumber { get; set; }
        public String PackagePlanCode { get; set; }
        public String DayLabel { get; set; }
        public String CalendarId { get; set; }
        public String Longitude { get; set; }
        public String Latitude { get; set; }
        public DateTime RouteDate { get; set; }
        public DateTime TransactionDate { get; set; }
        public DateTime StartTime { get; set; }
        public Decimal Amount { get; set; }
        public Decimal Tax { get; set; }
        public Decimal AccountBalance { get; set; }
        public Decimal PastDueBalance { get; set; }
        public Decimal InventoryQuantityOnTruck { get; set; }
        public Decimal PaymentDiscount { get; set; }
        public Decimal AgingLevel1 { get; set; }
        public Decimal AgingLevel2 { get; set; }
        public Decimal AgingLevel3 { get; set; }
        public Decimal AgingLevel4 { get; set; }
        public Decimal AgingLevel5 { get; set; }
        public Decimal AgingLevel6 { get; set; }
        public Int32 Mileage { get; set; }
        public Int32 PrintWidth { get; set; }
        public Boolean PrintAsInvoice { get; set; }
        public Boolean HalogenTestTaken { get; set; }
        public Int32 Halogen { get; set; }
        public Boolean ChlorDPass { get; set; }
        public Byte[] Signature { get; set; }
        public Byte[] DriverSignature { get; set; }
        public Int64? SkipReasonProductID { get; set; }
        public Int64? SkipReasonID { get; set; }
        public Int64 CustomerID { get; set; }
        public Int64 CustomerStopID { get; set; }
        public Int64? ScheduledStopID { get; set; }
        public Decimal Overage { get; set; }
        public int Override { get; set; }
        public String SigneeName { get; set; }
        /// <summary>
        /// A new header stores an empty string here rather than null unless a caller sets it.
        /// </summary>
        public String CustomerStopSchedule { get; set; } = "";
        public Boolean UsedAlternateHeading { get; set; }
        public BinLevel BinLevel { get; set; }
        public int? Level { get; set; }
        public DateTime? OrderDate { get; set; }
        public String OrderRoute { get; set; }
        public TransactionType SaleType { get; set; }
        public Int64? ShippingWarehouseID { get; set; }
        public String ShippingWarehouseCode { get; set; }
        public String ForwardSalesNote { get; set; }
        public Boolean MultiStopInvoice { get; set; }
        public String Comments { get; set; }
        public Boolean PrintCommentsOnInvoice { get; set; }
        public Boolean SkipPhotoTaken { get; set; }
        public Decimal ContractGallonsUsed { get; set; }
        public Decimal ContractGallonsOriginal { get; set; }
        public Decimal ContractGallonsAvailable { get; set; }

        public int Iteration { get; set; }
        public OrderInvoiceStatus InvoiceStatus { get; set; }
        #endregion

        /// <summary>
        /// Every new header starts with the heading choice taken from
        /// DefaultToAlternateInvoiceLabel and with PrintAsInvoice off.
        /// </summary>
        public TransactionInvoiceHeader() {
            UsedAlternateHeading = DataLayer.Utility.DataAccess.HandheldClassSettings.DefaultToAlternateInvoiceLabel;
            PrintAsInvoice = false;
        }

        /// <summary>
        /// The names the day-end report gives an ordinary sale; whether it was charged shows in
        /// the balance left after its payments.
        /// </summary>
        public static class SaleTypes
        {
            /// <summary>
            /// Both constants equal TransactionType.Sales, so SaleType compares equal to either
            /// one, and the two cannot both appear as case labels in the same switch.
            /// </summary>
            public const TransactionType Cash = TransactionType.Sales;
            public const TransactionType Charge = TransactionType.Sales;
        }
    }
}
