/*
 * Plain property bags for the live-dispatch JSON, with no behaviour of their own. A stop order
 * carries its product lines and equipment transactions as lists. A new customer carries deposit
 * codes, default products (each with its own quantity price breaks) and installed equipment.
 * String and list properties start empty rather than null, and values a record may lack, such as a
 * stop's coordinates, dates and current level, are nullable. Neither top-level type holds a
 * reference to the other; both carry RouteId and CustomerName, and coordinates are double? on a
 * stop but strings on a customer, so copying one to the other needs a conversion.
 */
using System;
using System.Collections.Generic;

namespace SelviZa.Data.Data
{
    /// <summary>
    /// An order sent to the route by the live dispatch, as its order file gives it (JSON).
    /// </summary>
    public class MangoLiveStopRMA
    {
        /// <summary>
        /// Starts empty; a deserializer that skips an absent field leaves it so, and the same holds
        /// for every string here.
        /// </summary>
        public string RouteId { get; set; } = "";
        public string PurchaseOrderNumber { get; set; } = "";
        public string DeliveryOrderNumber { get; set; } = "";
        public bool OverridePO { get; set; }
        public string Sequence { get; set; } = "";
        public long OrderReasons { get; set; }
        public string CalendarId { get; set; } = "";
        public bool HighPriority { get; set; }
        public string Message { get; set; } = "";
        public string InvoiceMessage { get; set; } = "";
        public string OrderSalesRep { get; set; } = "";
        public bool AsModified { get; set; }
        /// <summary>
        /// Not nullable, so an order without an invoice number reads as 0.
        /// </summary>
        public long InvoiceNumber { get; set; }
        public string CustomerName { get; set; } = "";
        public string Address1 { get; set; } = "";
        public string Address2 { get; set; } = "";
        public string CityStateZip { get; set; } = "";
        /// <summary>
        /// Null rather than 0 when the order has no position, which keeps a real coordinate of 0
        /// apart from a missing one.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        /// <summary>
        /// A value type, so an absent field leaves the enum's member with value 0.
        /// </summary>
        public DeliveryOrderScheduleType ScheduleType { get; set; }
        /// <summary>
        /// Null when the order gives no promise date, instead of DateTime.MinValue.
        /// </summary>
        public DateTime? PromiseDate { get; set; }
        public bool RequireSignature { get; set; }
        public bool RequirePhoto { get; set; }
        public string PhoneNumber { get; set; } = "";
        /// <summary>
        /// Null means no level was given, which is distinct from a level of 0.
        /// </summary>
        public int? CurrentLevel { get; set; }
        /// <summary>
        /// Starts as an empty list, so it can be enumerated without a null check unless the JSON
        /// sets it to null explicitly.
        /// </summary>
        public List<MangoLiveProductRMA> Products { get; set; } = new List<MangoLiveProductRMA>();
        public List<MangoLiveEquipmentRMA> Equipment { get; set; } = new List<MangoLiveEquipmentRMA>();
    }

    /// <summary>
    /// One line of a stop's Products list.
    /// </summary>
    public class MangoLiveProductRMA
    {
        public string ProductCode { get; set; } = "";
        public string GratisCode { get; set; } = "";
        public bool FixedPrice { get; set; }
        public bool FillUp { get; set; }
        /// <summary>
        /// Decimal keeps prices and quantities exact in base 10, so 0.1 + 0.2 is exactly 0.3,
        /// unlike the double coordinates.
        /// </summary>
        public decimal Price { get; set; }
        public decimal Quantity { get; set; }
        /// <summary>
        /// Guid.Empty when the line carries no identifier.
        /// </summary>
        public Guid GUID { get; set; }
    }

    /// <summary>
    /// One entry of a stop's Equipment list; TransactionType is a plain int with no enum tied to it
    /// here.
    /// </summary>
    public class MangoLiveEquipmentRMA
    {
        public int TransactionType { get; set; }
        public string ServiceFault { get; set; } = "";
        public string EquipmentType { get; set; } = "";
        public string EquipmentStyle { get; set; } = "";
        public string ProductCode { get; set; } = "";
        public string EquipmentSerialNumber { get; set; } = "";
        public string Location { get; set; } = "";
        public string PeriodCode { get; set; } = "";
        public decimal PeriodRate { get; set; }
        public decimal Quantity { get; set; }
        public bool NewEquipment { get; set; }
    }

    /// <summary>
    /// The customer of an order for a stop the route does not have yet, as its customer file gives it (JSON).
    /// </summary>
    public class MangoLiveCustomerRMA
    {
        public string RouteId { get; set; } = "";
        public string CustomerName { get; set; } = "";
        public string Address1 { get; set; } = "";
        public string Address2 { get; set; } = "";
        public string City { get; set; } = "";
        public string State { get; set; } = "";
        public string PostalCode { get; set; } = "";
        public bool RequireSignature { get; set; }
        /// <summary>
        /// An int that reads 0 when absent.
        /// </summary>
        public int InvoiceCopies { get; set; }
        public bool PrintRemittanceStub { get; set; }
        public string AdditionalAccountNumber { get; set; } = "";
        public string DeliveryRoute { get; set; } = "";
        public bool SuppressBalances { get; set; }
        public bool AllowQuantityDiscountPricing { get; set; }
        public bool UseAlternateInvoiceLabel { get; set; }
        public int PriceLevel { get; set; }
        public string CustomerType { get; set; } = "";
        /// <summary>
        /// No rename attribute is shown, so a serializer binds this by its spelling as it stands.
        /// </summary>
        public decimal AccountBalace { get; set; }
        public decimal CreditLimit { get; set; }
        public string SalesTaxId { get; set; } = "";
        public string CreditClassId { get; set; } = "";
        public string CreditCardServiceFee { get; set; } = "";
        public int Floor { get; set; }
        /// <summary>
        /// Kept as text here, unlike the stop's nullable double coordinates.
        /// </summary>
        public string Latitude { get; set; } = "";
        public string Longitude { get; set; } = "";
        /// <summary>
        /// Like every list here, this starts empty rather than null.
        /// </summary>
        public List<MangoLiveCustomerDepositCodeRMA> DepositCodes { get; set; } = new List<MangoLiveCustomerDepositCodeRMA>();
        public List<MangoLiveDefaultProduct> DefaultProducts { get; set; } = new List<MangoLiveDefaultProduct>();
        public List<MangoLiveCustomerEquipment> Equipment { get; set; } = new List<MangoLiveCustomerEquipment>();
    }

    /// <summary>
    /// A product the customer takes by default, with its pricing options and prepaid and free
    /// balances.
    /// </summary>
    public class MangoLiveDefaultProduct
    {
        public string ProductCode { get; set; } = "";
        public decimal Price { get; set; }
        public decimal Quantity { get; set; }
        public bool QuantityPricing { get; set; }
        public decimal PrePayBalance { get; set; }
        public bool RetainLevelPricing { get; set; }
        public decimal CostPlusAmount { get; set; }
        public bool CostPlusPercent { get; set; }
        public bool CostPlusPricing { get; set; }
        public decimal FreeProductBalance { get; set; }
        /// <summary>
        /// Price breaks as QuantityTo and Price pairs, kept in the order the JSON gives; nothing
        /// here sorts them.
        /// </summary>
        public List<MangoLiveQuantityPrice> QuantityPrice { get; set; } = new List<MangoLiveQuantityPrice>();
    }

    public class MangoLiveQuantityPrice
    {
        public decimal QuantityTo { get; set; }
        public decimal Price { get; set; }
    }

    public class MangoLiveCustomerDepositCodeRMA
    {
        public string DepositCode { get; set; } = "";
        public string ProductCode { get; set; } = "";
        public int Quantity { get; set; }
    }

    /// <summary>
    /// Up to three rent lines are kept as parallel numbered properties (RentProduct1..3,
    /// RentRate1..3, the rent dates 1..3 and more) rather than as a list. All values of rent line n
    /// share the suffix n.
    /// </summary>
    public class MangoLiveCustomerEquipment
    {
        public string SerialNumber { get; set; } = "";
        public string SerialNumber2 { get; set; } = "";
        public string EquipmentLocationCode { get; set; } = "";
        public string Location { get; set; } = "";
        public string RentProduct1 { get; set; } = "";
        public string RentProduct2 { get; set; } = "";
        public string RentProduct3 { get; set; } = "";
        public string RentPeriodCode1 { get; set; } = "";
        public string RentPeriodCode2 { get; set; } = "";
        public string RentPeriodCode3 { get; set; } = "";
        public decimal RentRate1 { get; set; }
        public decimal RentRate2 { get; set; }
        public decimal RentRate3 { get; set; }
        public string TankType { get; set; } = "";
        public string Status { get; set; } = "";
        public bool Owned { get; set; }
        public string EquipmentType { get; set; } = "";
        public string EquipmentStyle { get; set; } = "";
        public string FullProduct { get; set; } = "";
        public string EmptyProduct { get; set; } = "";
        public string WeightProduct { get; set; } = "";
        public int Capacity { get; set; }
        /// <summary>
        /// Every date here is nullable, so an unset date is null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? InstallDate { get; set; }
        public DateTime? UninstallDate { get; set; }
        public DateTime? WarrantyDate { get; set; }
        public DateTime? RentStartDate1 { get; set; }
        public DateTime? RentStartDate2 { get; set; }
        public DateTime? RentStartDate3 { get; set; }
        public DateTime? RentLastDate1 { get; set; }
        public DateTime? RentLastDate2 { get; set; }
        public DateTime? RentLastDate3 { get; set; }
        public DateTime? RentStopDate1 { get; set; }
        public DateTime? RentStopDate2 { get; set; }
        public DateTime? RentStopDate3 { get; set; }
        public DateTime? RentPendingDate1 { get; set; }
        public DateTime? RentPendingDate2 { get; set; }
        public DateTime? RentPendingDate3 { get; set; }
        public string RentGroup1 { get; set; } = "";
        public string RentGroup2 { get; set; } = "";
        public string RentGroup3 { get; set; } = "";
        public string Model { get; set; } = "";
        public DateTime? LastChangeDate { get; set; }
        public string BranchId { get; set; } = "";
        public DateTime? FirstInstalledDate { get; set; }
        public DateTime? StatusDate { get; set; }
        public string Manufacturer { get; set; } = "";
        public DateTime? PurchasedDate { get; set; }
        public decimal PurchasedCost { get; set; }
        public bool Finance { get; set; }
        public bool ActiveLease { get; set; }
        public DateTime? ManufacturedDate { get; set; }
        public decimal SoldPrice { get; set; }
        public DateTime? SoldDate { get; set; }
        public int SoldAs { get; set; }
        public decimal DepositAmount { get; set; }
        public string ContractId { get; set; } = "";
        public int RentDay1 { get; set; }
        public int RentDay2 { get; set; }
        public int RentDay3 { get; set; }
        public decimal RentYearlyRevenue1 { get; set; }
        public decimal RentYearlyRevenue2 { get; set; }
        public decimal RentYearlyRevenue3 { get; set; }
        public decimal RentTotalRevenue1 { get; set; }
        public decimal RentTotalRevenue2 { get; set; }
        public decimal RentTotalRevenue3 { get; set; }
        public string BinLocation { get; set; } = "";
        public string AssetCode { get; set; } = "";
        public string CycleProduct { get; set; } = "";
        /// <summary>
        /// Decimal, like the other cycle figures, so fractional counts and multipliers stay exact.
        /// </summary>
        public decimal LastCycleCount { get; set; }
        public DateTime? CyclesLastReadDate { get; set; }
        public decimal CycleRollover { get; set; }
        public decimal FreeCycles { get; set; }
        public bool CycleUseMultiplier { get; set; }
        public decimal CycleMultiplier { get; set; }
        public string MeterSerialNumber { get; set; } = "";
        public string ManifoldSerialNumber { get; set; } = "";
        public int PercentFull { get; set; }
        public DateTime? PercentFullRecordDate { get; set; }
        public int AlarmLow { get; set; }
        public int AlarmCritical { get; set; }
    }
}
