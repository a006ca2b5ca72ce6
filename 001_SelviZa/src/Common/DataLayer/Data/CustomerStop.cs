/*
 * Holds one customer's stop as a sqlite-net row, with contact, address, purchase-order,
 * water-test, tank-level, schedule and billing columns, plus lookups that reach other tables
 * through DataAccess. Several read-only members marked Ignore compute their value on every read
 * from shared state in DataAccess, QuickEntryNewCustomer or QuickEntryInvoice, so the result
 * depends on that global state at the moment of the call. The Equipment list is loaded lazily once
 * per instance and then feeds HasEquipmentCapacity, GetTankLevelIcon and ShowTankLevelPopup.
 * LoadDepositListItems reads this stop's deposits and links each one to a line of the given
 * invoice detail, adding lines where needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using Android.Graphics;
using SelviZa.Common.Utilities;
using Android.App;
using SelviZa.Data.Enum;
using SelviZa.Common.DataLayer.Data;
using SQLite;
using Newtonsoft.Json;
using SelviZa.Utilities;

namespace SelviZa.Common.DataLayer.Data
{
    [Serializable()]
    public class CustomerStop : IData
    {
        /// <summary>
        /// A public field rather than a property, so sqlite-net stores no column for it, while
        /// Json.NET still includes it when serializing.
        /// </summary>
        public bool ShowGroupDiscountsWithTotal;

        #region Real Property Simples (not new in commercial version)
		/// <summary>
		/// This and the other backing fields in this region start as an empty string, so a fresh
		/// instance returns "" rather than null until a setter runs; the setters store whatever
		/// they are given, null included.
		/// </summary>
		private String  purchaseOrderNumber1 = "";
        public String PurchaseOrderNumber1
        {
            get {
                return purchaseOrderNumber1;
            }
            set {
                purchaseOrderNumber1 = value;
            }
        }

		private String  purchaseOrderNumber2 = "";
        public String PurchaseOrderNumber2
        {
            get { 
                return purchaseOrderNumber2; 
            }
            set { 
                purchaseOrderNumber2 = value; 
            }
        }

		private String  purchaseOrderNumber3 = "";
        public String PurchaseOrderNumber3
        {
            get { 
                return purchaseOrderNumber3; 
            }
            set { 
                purchaseOrderNumber3 = value; 
            }
        }

        private String  storeNumber = "";
        public String StoreNumber
        {
            get 
            {
                return storeNumber; 
            }
            set 
            { 
                storeNumber = value; 
            }
        }

        private String  deliveryOrderRoute = "";
        public String DeliveryOrderRoute
        {
            get 
            { 
                return deliveryOrderRoute; 
            }
            set 
            { 
                deliveryOrderRoute = value;
            }
        }

        private String  subAreaOffRouteSelectSequence = "";
        public String SubAreaOffRouteSelectSequence
        {
            get {
                return subAreaOffRouteSelectSequence; 
            }
            set { 
                subAreaOffRouteSelectSequence = value; 
            }
        }

        private string ePANumber = "";
        public string EPANumber {
            get {
                return ePANumber;
            }set {
                ePANumber = value;
            }
        }
        #endregion

        #region Internal Storage (db propertys)
        /// <summary>
        /// sqlite-net assigns ID on insert; Get(long), the AccountNumber override check, the
        /// deposit query and the Equipment load all key on it.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// Indexed because Get(string) filters stops by RouteId.
        /// </summary>
        [Indexed]
        public String RouteId { get; set; }

        /// <summary>
        /// Indexed so queries that filter stops by customer can use the index.
        /// </summary>
        [Indexed]
        public long CustomerID { get; set; }

        public String Name { get; set; }

        public String FirstName { get; set; }

        public String LastName { get; set; }

        public String Phone { get; set; }

        public String ContactName { get; set; }

        public String WorkPhone { get; set; }

        public String PhoneExtension { get; set; }

        public String WorkPhoneExtension { get; set; }

        public String ContactPhone { get; set; }

        public String MobilePhone { get; set; }

        public String EmailAddress { get; set; }

        public String Address1 { get; set; }

        public String Address2 { get; set; }

        public String City { get; set; }

        public String State { get; set; }

        public String ZIP { get; set; }

        public String Longitude { get; set; }

        public String Latitude { get; set; }

        public String MapCode { get; set; }

        public String KeyNumber { get; set; }

        /// <summary>
        /// Purchase-order slots 1 to 3 each combine a product class, available amount, limit and
        /// expiration with the PurchaseOrderNumber of the same suffix.
        /// </summary>
        public Nullable<long> PurchaseOrderProductClassID1 { get; set; }

        public Decimal PurchaseOrderAvailable1 { get; set; }

        public Decimal PurchaseOrderLimit1 { get; set; }

        /// <summary>
        /// The date properties in this class pass through DateOnlyConverter when read from or
        /// written to JSON, instead of Json.NET's default date handling.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<DateTime> PurchaseOrderExpiration1 { get; set; }

        public Nullable<long> PurchaseOrderProductClassID2 { get; set; }

        public Decimal PurchaseOrderAvailable2 { get; set; }

        public Decimal PurchaseOrderLimit2 { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<DateTime> PurchaseOrderExpiration2 { get; set; }

        public Nullable<long> PurchaseOrderProductClassID3 { get; set; }

        public Decimal PurchaseOrderAvailable3 { get; set; }

        public Decimal PurchaseOrderLimit3 { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<DateTime> PurchaseOrderExpiration3 { get; set; }

        /// <summary>
        /// RouteCode resolves this ID to a RouteMaster row on each read.
        /// </summary>
        public Nullable<long> RouteMasterID { get; set; }

        public String DayLabel { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<DateTime> NextDeliveryDate { get; set; }

        public String OneTimeMessage { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<DateTime> OneTimeBeginDate { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<DateTime> OneTimeEndDate { get; set; }

        public String AlertMessage { get; set; }

        public Boolean PrintRemittanceStub { get; set; }

        public Boolean SignatureRequired { get; set; }

        public Int32 InvoiceCopies { get; set; }

        public Boolean PromptForPhotoAfterDelivery { get; set; }

        public Boolean RequirePhotoAfterDelivery { get; set; }

        public String DriverDirections { get; set; }

        public String SiteInstructions { get; set; }

        public String OpenHours { get; set; }

        public String InvoiceMessage { get; set; }

        //Commercial Tables/Propertys

        public Decimal WaterPH { get; set; }

        public Decimal WaterGPM { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<DateTime> WaterTestDate { get; set; }

        public String WaterTestLocation { get; set; }

        public String WaterWellSource { get; set; }

        public Int32 WaterEWU { get; set; }

        public Int32 WaterTankPressureIn { get; set; }

        public Int32 WaterTankPressureOut { get; set; }

        public Decimal WaterWellDepth { get; set; }

        public Decimal WaterIron { get; set; }

        public Int32 WaterNumberOfOccupants { get; set; }

        public Int32 WaterRegenerationCycle { get; set; }

        public WaterRegeneration WaterRegenerationType { get; set; }

        public Decimal WaterHardness { get; set; }

        public Decimal WaterNitrates { get; set; }

        public Decimal WaterMagnesium { get; set; }

        public Decimal WaterAlkalinity { get; set; }

        public Decimal WaterTannins { get; set; }

        public Decimal WaterChloride { get; set; }

        public Decimal WaterTDS { get; set; }

        public Decimal WaterTurbidity { get; set; }

        public Decimal WaterIronBacteria { get; set; }

        public Decimal WaterHydrogenSulfate { get; set; }

        public Decimal WaterOther { get; set; }

        public Nullable<long> PackagePlanID { get; set; }

        public Boolean UseAlternateInvoiceLabel { get; set; }

        public Boolean ForceQuantityOnHand { get; set; }

        public Nullable<long> StopTypeId { get; set; }

        public long SalesTaxId { get; set; }

        public Boolean SuppressBalances { get; set; }

        // 13.12.0
        public Boolean SuppressPrices { get; set; }

        public Boolean SuppressTotals { get; set; }
        // end 13.12.0

        public Boolean UsePriceList { get; set; }  //HHC may use a price list at a contract or on a invoice by invoice basis

        /// <summary>
        /// Core/13.12 change
        /// Changing these two columns will require a meeging to plan out DB conversions. We do not have two of them on core, and they are 
        /// Not in the right order on 13.12
        /// </summary>
        public Nullable<long> PriceListID { get; set; }  //This may be a silly requirement, but this is a qued row, so if a qued route is different than this, then it will mess it upto

        public Nullable<long> PromotionalPriceListID { get; set; }  //This may be a silly requirement, but this is a qued row, so if a qued route is different than this, then it will mess it upto


        public String DynamicHeaderCode { get; set; }

        public Boolean PrintUnitReference { get; set; }  //Used for specail companies that require out bound dialing on their delivery document to technicians

        public String AdditionalAccountNumber { get; set; }

        public Boolean CyclinderExchange { get; set; }  //This is used to force a cylinder exchange product to be brought up on invoicing.
        public Boolean CyclenderExchangeConsignment { get; set; }

        /// <summary>
        /// ShowLastReading formats this value when the handheld carries the previous ending reading
        /// forward.
        /// </summary>
        public Int32 LastReading { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<DateTime> LastReadingDate { get; set; }

        public Boolean RequirePurchaseOrder { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<DateTime> PackagePlanLastBilledDate { get; set; }

        public Decimal DiscountPercentageOverride { get; set; }   //This is used to override the customer stops discount percentage with a local account code ,but be internal info for drivers to not share with customers

        public Boolean IgnoreDiscountPercentage { get; set; }

        public String FaxNumber { get; set; }

        public Boolean NotificationAlwaysRouteEmail { get; set; }

        public Boolean NotificationAlwaysBillingEmail { get; set; }

        public Boolean NotificationAlwaysRouteFax { get; set; }

        public Boolean NotificationAlwaysBillingFax { get; set; }

        public Boolean BlockPrintingOfInvoiceMessage { get; set; }

        public Boolean BlockPrintingOfNextDeliveryDate { get; set; }

        public Boolean DoNotPayInvoice { get; set; }

        public Boolean PrintDeliveryOrderNumberInPlaceOfInvoiceNumberOnDeliveryDocument { get; set; }

        public Boolean HardWiredEquipment { get; set; } // true if hard wired, equipment cannot be removed/added in mobile rout configuration bug #13698

		//Core
		public Nullable<long> ScheduleAreaID { get; set; }
		public Nullable<long> ScheduleSubAreaID { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<DateTime> LastHalogenTestDate { get; set; }
        public int LastHalogenTestResult { get; set; }
        /// <summary>
        /// Read by GetTankLevelIcon and, divided by 100, by ShowTankLevelPopup.
        /// </summary>
        public int CurrentLevel { get; set; }
        /// <summary>
        /// When above zero, LowLevel replaces the smallest equipment AlarmLow in GetTankLevelIcon,
        /// and 40% of it replaces the smallest AlarmCritical.
        /// </summary>
        public int LowLevel { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<DateTime> RequireGasDate { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<DateTime> OutOfGasDate { get; set; }

        public Boolean AllowFullPaymentDiscounts { get; set; }

        public Nullable<long> PropaneInspectionID { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<DateTime> LastDeliveryDate { get; set; }

        public Nullable<long> CustomerChannelID { get; set; }
        public Nullable<long> CustomerSubChannelID { get; set; }
        public Nullable<long> DeliveryVehicleAssignmentID { get; set; }

        public Int32 Floor { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<DateTime> EPAExpirationDate { get; set; }

        public Boolean ClosedSunday { get; set; }
        public Boolean ClosedMonday { get; set; }
        public Boolean ClosedTuesday { get; set; }
        public Boolean ClosedWednesday { get; set; }
        public Boolean ClosedThursday { get; set; }
        public Boolean ClosedFriday { get; set; }
        public Boolean ClosedSaturday { get; set; }

        public Boolean WillCall { get; set; }

        public StopFlags StopFlags { get; set; }

        /// <summary>
        /// Null until set, unlike the fields in the first region; this is the stored account number
        /// that AccountNumber and MaskedAccountNumber fall back to.
        /// </summary>
        String _internalAccountNumber;
        public String InternalAccountNumber{ 
            get {
                return this._internalAccountNumber;
            }
            set {
                _internalAccountNumber = value;
            }
        }

        String _stopNumber;
        public String StopNumber {
            get {
                return _stopNumber;
            }
            set {
                _stopNumber = value;
            }
        }

        /// <summary>
        /// Ignored by sqlite-net. For the new-customer stop, while a quick-entry new customer exists
        /// and has a non-empty account number, that number is returned instead of this stop's stored
        /// one. It throws if NewCustomer is set but its AccountNumber is null.
        /// </summary>
        [Ignore]     
        public String AccountNumber {
            get {
                string _accountNumber = "";
                // The && chain short-circuits, so NewCustomer is only dereferenced after its null
                // test passes and only for the stop whose ID matches NewCustomerStopID.
                if( QuickEntryNewCustomer.NewCustomer != null && ID == DataAccess.HandheldClassSettings.NewCustomerStopID && QuickEntryNewCustomer.NewCustomer.AccountNumber.Length > 0)
                    _accountNumber = QuickEntryNewCustomer.NewCustomer.AccountNumber;
                else
                    _accountNumber = _internalAccountNumber;
                return _accountNumber;
            }
        }

        [Ignore]
        public String MaskedAccountNumber
        {
            get
            {
                try
                {
                    // Masking applies only when today's route settings exist with IsMango set and
                    // the handheld settings carry a non-blank mask; otherwise the raw stored value
                    // comes back.
                    if (DataAccess.TodaysRouteSettings != null && DataAccess.TodaysRouteSettings.IsMango && DataAccess.HandheldClassSettings != null && !String.IsNullOrWhiteSpace(DataAccess.HandheldClassSettings.AccountNumberMask))
                    {                        
                        // The mask is used as a .NET custom numeric format on the parsed number,
                        // so a mask of "000-000" turns "123456" into "123-456"; parsing drops any
                        // leading zeros in the stored text, leaving the mask to decide padding.
                        return long.Parse(_internalAccountNumber).ToString(DataAccess.HandheldClassSettings.AccountNumberMask);
                    }
                    return this._internalAccountNumber;
                }
                catch
                {
                    // Any failure, such as a non-numeric or null stored value that long.Parse
                    // rejects, falls back to the unmasked text.
                    return this._internalAccountNumber;
                }
            }
        }

        [Ignore]      
        public String RouteCode {
            get {
                String _routeCode = "";
                // Queries the route master on every read; when no row is found the code stays an
                // empty string.
                RouteMaster rm = DataAccess.Database.Find<RouteMaster>(RouteMasterID);
                if (rm != null)
                {
                    _routeCode = rm.Code;
                }
                return _routeCode;
            }
        }
        #endregion

        /// <summary>
        /// Builds the deposit rows for this stop and ties each to a line of invoiceDetail. A
        /// future-order sale returns an empty list and leaves the invoice untouched. Otherwise, on
        /// a first print every deposit row gets a new line through invoiceDetail.Add, while on
        /// reprint an existing deposit line of the same deposit type is reused when there is one,
        /// so the deposit is not added a second time.
        /// </summary>
        internal List<CustomerDepositListItem> LoadDepositListItems(InvoiceDetailData invoiceDetail, bool reprint)
        {
            List<CustomerDepositListItem> returnValue = new List<CustomerDepositListItem>();

            // Future orders are not actual client deposits and should not
            // be mixed and matched as such.
            if (invoiceDetail.Invoice.Header.SaleType != TransactionType.FutureOrder)
            {
                // Reads only CustomerDeposit rows for this stop's ID, joined to their deposit type
                // and ordered by type code; the deposit quantity arrives as OnHandQuantity.
                returnValue = DataAccess.Database.Query<CustomerDepositListItem>
                    ("SELECT CustomerDeposit.ID AS CustomerDepositID, CustomerDeposit.ProductID, CustomerDeposit.CustomerStopID, CustomerDeposit.Quantity AS OnHandQuantity, CustomerDeposit.ProductID, CustomerDeposit.DepositTypeID, DepositType.Code AS DepositTypeCode, DepositType.Description AS DepositTypeDescription FROM CustomerDeposit, DepositType WHERE CustomerDeposit.DepositTypeID = DepositType.ID AND CustomerStopID = ? ORDER BY DepositType.Code", ID);
                foreach (CustomerDepositListItem item in returnValue)
                {
                    if (reprint)
                    {
                        // ReturnedQuantity is the sold quantity for this deposit type less the
                        // quantity on the matching deposit line, or less zero when there is none;
                        // a sold quantity of 5 with an existing line of 2 gives 3.
                        long quantityNotDepositedTwice = invoiceDetail.SoldQuantity(item.DepositTypeID);

                        // Matches only deposit-type products whose DepositTypeID is set and equals
                        // this row's type; the first such line found wins.
                        TransactionInvoiceDetail detailToBump = invoiceDetail.Details
                                                                             .Find(data => data.Product.Type == ProductType.Deposit && 
                                                                                           data.Product.DepositTypeID.HasValue && 
                                                                                           data.Product.DepositTypeID.Value == item.DepositTypeID);

                        item.ReturnedQuantity = quantityNotDepositedTwice - (long)(detailToBump == null ? 0 : detailToBump.Quantity);
                        
                        if (detailToBump == null)
                        {
                            // With no matching line, a new line is added and
                            // item.InvoiceDetail is set to it.
                            item.InvoiceDetail = invoiceDetail.Add(item);
                        }
                        else
                        {
                            item.InvoiceDetail = detailToBump;
                        }
                    }
                    else
                    {
                        // On a first print each deposit row always gets a fresh line, even if the
                        // invoice already has one for that type.
                        item.InvoiceDetail = invoiceDetail.Add(item);
                    }
                }
            }

            return returnValue;
        }
        /// <summary>
        /// Returns null when no stop has this ID, as sqlite-net Find does for a missing key.
        /// </summary>
        public static CustomerStop Get(long customerStopID)
        {
            return DataAccess.Database.Find<CustomerStop>(customerStopID);
        }

        internal String ShowLastReading(Context context)
        {
            // Returns an empty string when the handheld does not carry the previous ending reading
            // forward; otherwise the formatted LastReading is prefixed with a line break so
            // callers can append it to existing text.
            if (!DataAccess.HandheldClassSettings.UsePreviousEndingReadingAsBeginningReading)
            {
                return "";
            }
            else
            {
                return Environment.NewLine + String.Format(context.GetString(Resource.String.ShowLastReading_Format_001), this.LastReading);
            }
        }

        public Boolean RequireSedimentAndWater
        {
            get {
                Boolean require = false;
                // Checks the default products of the stop on the current quick-entry invoice, not
                // necessarily this instance, and only when such an invoice exists and the
                // sediment-and-water button setting is above zero.
                if( QuickEntryInvoice.Instance.CustomerInvoice != null && DataAccess.HandheldClassSettings.ShowSalesButton_SedimentAndWater > 0) {
                    foreach(DefaultProductListItem product in QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.DefaultProducts) {
                        // Only codes shorter than four characters are tried; one that does not
                        // convert, such as "AB", counts as 0 and fails the range test. For example
                        // "150" sets the flag and ends the loop, while "1500" is never parsed.
                        if(product.Code.Length < 4) {
                            Int32 codeNumber = 0;
                            try {
                              codeNumber = Convert.ToInt32(product.Code);
                            } catch {
                                codeNumber = 0;
                            }
                            if(( codeNumber >= 100) 
                                && ( codeNumber <= 199)) {
                                require = true;
                                break;
                            }
                        }
                    }
                }
                return require;
            }
        }

        /// <summary>
        /// Returns the first stop with a matching RouteId, or null when none matches; no ordering
        /// is applied, so which of several matching stops comes back is not fixed here.
        /// </summary>
        static internal CustomerStop Get(string routeId)
        {
            return SelviZa.Common.DataLayer.Utility.DataAccess.Database.Table<CustomerStop>().
                Where(data => data.RouteId == routeId).
                FirstOrDefault();
        }

        /// <summary>
        /// Filled on the first read of Equipment and never refreshed, so equipment rows added or
        /// removed later are not seen by the same instance.
        /// </summary>
        List<Equipment> equipment = null;
        public List<Equipment> Equipment
        {
            get {
                if (equipment == null)
                {
                    equipment = DataAccess.Database.Table<Equipment>().Where(d => d.CustomerStopID == this.ID).ToList();
                }
                return equipment;
            }
        }

        public bool HasEquipmentCapacity
        {
            get {
                // False when the stop has no equipment rows or none of them has a positive
                // capacity.
                return Equipment.Any(d => d.Capacity > 0);
            }
        }

        /// <summary>
        /// Returns null when no equipment has capacity. Otherwise the low threshold is LowLevel
        /// when above zero, else the smallest AlarmLow over all this stop's equipment, including
        /// rows without capacity; the critical threshold is 40% of LowLevel truncated to int, else
        /// the smallest AlarmCritical, so LowLevel 33 gives 13.2, passed as 13. Dark red is passed
        /// as a second color only when some equipment with capacity has a meter, otherwise 0.
        /// </summary>
        public Bitmap GetTankLevelIcon(Rect bounds, bool addText = true) {
            Bitmap icon = null;
            if (HasEquipmentCapacity)
            {
                icon = TankLevelIcon.GetTankLevelIcon(this.CurrentLevel,
                                                      this.LowLevel > 0 ? this.LowLevel : Equipment.Min(d => d.AlarmLow),
                                                      this.LowLevel > 0 ? (int)(this.LowLevel * 0.4M) : Equipment.Min(d => d.AlarmCritical),
                                                      bounds,
                                                      Resource.Color.darkblue,
                                                      Equipment.Any(d => d.Capacity > 0 && d.MeterID.HasValue) ? Resource.Color.darkred : 0,
                                                      addText);
            }
            return icon;
        }

        /// <summary>
        /// Draws the icon in a 200 by 100 box and shows it with the summed equipment capacity and
        /// CurrentLevel divided by 100, so a level of 65 is passed as 0.65; the OK button does
        /// nothing beyond closing the dialog.
        /// </summary>
        public void ShowTankLevelPopup(Context context) {
            Rect bounds = new Rect();
            bounds.Right = 200;
            bounds.Bottom = 100;
            Bitmap icon = this.GetTankLevelIcon(bounds);
            new AlertDialog.Builder(context).
                SetTitle(Resource.String.TankLevel_admin).
                SetIcon(new BitmapDrawable(context.Resources,icon)).
                SetMessage(string.Format(context.GetString(Resource.String.TankLevel_Format_003), this.Equipment.Sum(d => d.Capacity), 
                        this.CurrentLevel / (decimal)100)).
                SetNeutralButton(Resource.String.OK, (s,dialocgClickEventArgs) =>{}).Create().Show();
        }
	}
}
