/*
 * Defines the per-stop customer tables (default products, pricing, deposits, contracts, photos,
 * open items, PAR), most keyed to a stop by an indexed CustomerStopID, and the static helpers that
 * read them. Lookups go through DataAccess.Database, while GetTruckStatusEmpties also reads
 * invoice lines from DataAccess.TransactionDatabase. UpdatePrePayPricing takes list items already
 * built for a stop and overwrites their prices in place. CustomerDepositListItem implements no
 * IData; it carries joined deposit data plus an in-memory invoice line for the current stop, which
 * GetItem finds through QuickEntryInvoice.Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A product a stop takes on every delivery, in the order shown on the screen.
    /// </summary>
    public class DefaultProduct : IData, ICostPlusData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerStopID { get; set; }
        public long ProductID { get; set; }
        public int Order { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public bool QuantityPricing { get; set; }
        public bool RetainLevelPricing { get; set; }
        public bool CostPlusPricing { get; set; }
        public decimal CostPlusAmount { get; set; }
        public CostPlusType CostPlusType { get; set; }
        public decimal PrePayBalance { get; set; }
        public decimal FreeProductBalance { get; set; }

        internal static DefaultProduct Get(long defaultProductID)
        {
            // A primary-key Find yields null when no row has this ID.
            return DataAccess.Database.Find<DefaultProduct>(defaultProductID);
        }

        internal static decimal GetPrePayBalance(long defaultProductID)
        {
            // A missing default product reads as a zero balance, so it never qualifies for prepay
            // pricing.
            return Get(defaultProductID)?.PrePayBalance ?? 0;
        }

        /// <summary>
        /// Items whose default product still has a prepay balance are priced from the product's
        /// prepay product.
        /// </summary>
        internal static void UpdatePrePayPricing(List<SelviZa.Common.BusinessLayer.DefaultProductListItem> items)
        {
            // Items with no default product ID, a balance of zero or less, or an empty prepay code
            // keep their price. Item.Product and its PrePayProductCode must be non-null, because
            // the filter reads both without checks. Each item costs its own default-product
            // lookup.
            foreach (var item in items.Where(d => d.DefaultProductID.HasValue && GetPrePayBalance(d.DefaultProductID.Value) > 0 && d.Product.PrePayProductCode.Length > 0))
            {
                // Takes the first product whose Code matches. For example, if an item's default
                // product has a balance of 3 and its product names prepay code "PP1" with
                // RetailPrice 4.50, the item's price becomes 4.50. When no product matches, the
                // price is left as it was.
                Product prePayProduct = DataAccess.Database.Find<Product>(d => d.Code == item.Product.PrePayProductCode);
                if (prePayProduct != null)
                    item.Price = prePayProduct.RetailPrice;
            }
        }
    }

    public class DefaultProductQuantityDiscount : IData, IDiscountData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerStopID { get; set; }
        public long ProductID { get; set; }
        public decimal QuantityTo { get; set; }
        public decimal Price { get; set; }
    }

    public class CustomPricing : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerStopID { get; set; }
        public long ProductId { get; set; }
        public decimal Price { get; set; }
    }

    public class RecurringCharge : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerStopID { get; set; }
        public long ProductID { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public bool ExcludeSuspendedAccounts { get; set; }
    }

    /// <summary>
    /// The customer's count of each kind of deposit item (bottles, pallets) held at a stop.
    /// </summary>
    public class CustomerDeposit : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerStopID { get; set; }
        public long DepositTypeID { get; set; }
        public long ProductID { get; set; }
        public decimal Quantity { get; set; }
    }

    /// <summary>
    /// A stop's deposit of one type as shown and invoiced at a delivery; read by a join of
    /// CustomerDeposit and DepositType.
    /// </summary>
    public class CustomerDepositListItem
    {
        public long CustomerDepositID { get; set; }
        public long CustomerStopID { get; set; }
        public long ProductID { get; set; }
        public long DepositTypeID { get; set; }
        public string DepositTypeCode { get; set; } = "";
        public string DepositTypeDescription { get; set; } = "";
        public decimal OnHandQuantity { get; set; }
        public long ReturnedQuantity { get; set; }
        [Ignore]
        public TransactionInvoiceDetail InvoiceDetail { get; set; }
        [Ignore]
        public Product Product => DataAccess.Database.Find<Product>(ProductID);

        /// <summary>
        /// The current stop's item for this deposit type; null when it has none.
        /// </summary>
        internal static CustomerDepositListItem GetItem(long? depositTypeID)
        {
            // The null-conditional chain returns null when there is no invoice or current stop,
            // but DepositListItems must be non-null once a stop exists. A null depositTypeID never
            // equals a long, so it matches nothing.
            return QuickEntryInvoice.Instance.CustomerInvoice?.CurrentStop?.DepositListItems.Find(d => d.DepositTypeID == depositTypeID);
        }
    }

    public class DepositType : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string Code { get; set; } = "";
        public string Description { get; set; } = "";
        /// <summary>
        /// Not stored in the table; only GetTruckStatusEmpties fills it, and it reads 0 after a
        /// plain load.
        /// </summary>
        [Ignore]
        public long Quantity { get; set; }

        /// <summary>
        /// Every deposit type, with the empties today's invoices brought onto the truck (the
        /// negated net of their deposit lines) in Quantity.
        /// </summary>
        internal static List<DepositType> GetTruckStatusEmpties()
        {
            List<DepositType> types = DataAccess.Database.Table<DepositType>().OrderBy(d => d.Code).ToList();
            // Loads every deposit line in the transaction database, not just one invoice's lines.
            List<TransactionInvoiceDetail> deposits = DataAccess.TransactionDatabase.Table<TransactionInvoiceDetail>().Where(d => d.Type == LineItemType.Deposit).ToList();
            foreach (DepositType type in types)
                type.Quantity = -(long)deposits.Where(d => d.Product != null && d.Product.DepositTypeID == type.ID).Sum(d => d.Quantity);
            return types;
        }
    }

    public class CustomerCreditCard : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerID { get; set; }
        public bool Monthly { get; set; }
        public bool Vaulted { get; set; }
        public string PaymentKey { get; set; } = "";
        public long? CreditCardFeeID { get; set; }
        /// <summary>
        /// None of the [Ignore] card fields are stored; they hold one authorization's results only
        /// while this object lives.
        /// </summary>
        [Ignore]
        public bool Authorized { get; set; }
        [Ignore]
        public string ApprovalCode { get; set; } = "";
        [Ignore]
        public string OrderId { get; set; } = "";
        [Ignore]
        public string TransactionID { get; set; } = "";
        [Ignore]
        public string ResponseCode { get; set; } = "";
        [Ignore]
        public string Message { get; set; } = "";
        [Ignore]
        public byte[] Signature { get; set; }
    }

    public class CustomerContract : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string ContractId { get; set; } = "";
        [Indexed]
        public long CustomerID { get; set; }
        public DateTime ContractStartDate { get; set; }
        public DateTime ContractExpireDate { get; set; }
        public ContractGallonsType ContractGallonsType { get; set; }
        public long? ContractProductID { get; set; }
        public decimal ContractGallons { get; set; }
        public decimal ContractGallonsUsed { get; set; }
        public decimal ContractPrice { get; set; }
        public decimal ContractMaxPriceDiscount { get; set; }
        public bool ContractUseCustomerPrice { get; set; }
    }

    public class CustomerPhoto : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerStopID { get; set; }
        public int PhotoNumber { get; set; }
        /// <summary>
        /// SQLite-net stores a byte[] property as a BLOB column.
        /// </summary>
        public byte[] Bitmap { get; set; }
        public bool Locked { get; set; }
        public DateTime? PhotoDate { get; set; }
    }

    public class OpenItem : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerID { get; set; }
        public string InvoiceKey { get; set; } = "";
        public string InvoiceNumber { get; set; } = "";
        public DateTime InvoiceDate { get; set; }
        public decimal OpenAmount { get; set; }
        /// <summary>
        /// Not stored in the table; it marks a row built in memory rather than read from it.
        /// </summary>
        [Ignore]
        public bool TotalLine { get; set; }
    }

    public class MajorAccountCode : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public string Code { get; set; } = "";
        public string Description { get; set; } = "";
        public int? RouteInputDisplayColor { get; set; }

        internal static string GetListing(long? majorAccountCodeID)
        {
            // Both a null ID and an unknown ID give an empty listing. Otherwise, code "MA" with
            // description "North" gives "[MA] North".
            MajorAccountCode code = majorAccountCodeID.HasValue ? DataAccess.Database.Find<MajorAccountCode>(majorAccountCodeID.Value) : null;
            return code == null ? "" : "[" + code.Code + "] " + code.Description;
        }
    }

    public class PAR : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerStopID { get; set; }
        public long? ProductID { get; set; }
        public string ProductCode { get; set; } = "";
        public decimal QuantityOriginal { get; set; }
        public decimal QuantityReported { get; set; }
        public decimal QuantityNew { get; set; }
        public bool Modified { get; set; }

        /// <summary>
        /// SQLite-net needs a parameterless constructor to build rows when it reads them.
        /// </summary>
        public PAR() { }

        public PAR(decimal quantityOriginal, decimal quantityReported, decimal quantityNew, bool modified, long customerStopID, long? productID, string productCode)
        {
            QuantityOriginal = quantityOriginal; QuantityReported = quantityReported; QuantityNew = quantityNew;
            Modified = modified; CustomerStopID = customerStopID; ProductID = productID; ProductCode = productCode;
        }

        /// <summary>
        /// The PAR line printed under an invoice line; narrow paper drops the labels' long form.
        /// </summary>
        internal string PrintString(bool narrow)
        {
            // N0 rounds to whole numbers with group separators that depend on the culture.
            // QuantityNew 12 and QuantityReported 3.6 print as "PAR 12 Rem 4" when narrow, and as
            // "New PAR: 12 Remaining: 4" otherwise.
            return (narrow ? "PAR " : "New PAR: ") + QuantityNew.ToString("N0") + (narrow ? " Rem " : " Remaining: ") + QuantityReported.ToString("N0");
        }
    }
}
