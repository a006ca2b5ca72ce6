/*
 * Defines SQLite-mapped records for truck stock. These are per-product and per-part truck
 * inventory rows with starting, driver, checker and broken counts, reload headers, default loads
 * and starting quantities, plus a TruckStatusData display row. TruckInventory loads its Product
 * lazily from ProductID and updates ProductCode and ProductID whenever a product is assigned.
 * GetInventoryQuantityOnTruck works out loose stock as the driver counts minus the quantities on
 * stored invoice details and on the invoice being entered.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.Linq;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SelviZa.Common.Utilities;
using Newtonsoft.Json;

namespace SelviZa.Common.DataLayer.Data
{
	/// <summary>
	/// TruckInventory
	/// </summary>
	public class TruckInventory : Transaction, IData
    {		
		[PrimaryKey, AutoIncrement]
		public long ID { get; set; }        
        [Indexed]
        public string ProductCode { get; set; }
		public long ProductID { get; set; }
        public int Bay { get; set; }
        public decimal QuantityStarting { get; set; }
        public decimal QuantityDriver { get; set; }
        public decimal QuantityChecker { get; set; }
        public decimal BrokenQuantityDriver { get; set; }
        public decimal BrokenQuantityChecker { get; set; }
        public TruckLoadType LoadType { get; set; }
		public long? TruckInventoryReloadID { get; set; }
        public int MeterSaleNumber { get; set; }
        public DateTime? LoadDate { get; set; }
        public string LoadRouteCode { get; set; } = "";
        public string TruckNumber { get; set; } = "";
        public string WarehouseCode { get; set; } = "";
        [Indexed]
        public bool Transferred { get; set; }
        /// <summary>
        /// Defaults to the time the object is created; a value loaded from the table replaces it
        /// through the setter.
        /// </summary>
        private DateTime lastModification = DateHelper.CurrentTime;
        public DateTime LastModification { get { return lastModification; } set { lastModification = value; } }

        private Product product;
        /// <summary>
        /// Not stored. The first read looks the product up by ProductID and caches it, so changing
        /// ProductID alone afterwards does not reload it.
        /// </summary>
        [Ignore]
        public Product Product { get { if (product == null) product = DataAccess.Database.Find<Product>(ProductID); return product; } 
            set 
            { 
                product = value; 
                // Assigning null clears the cache but leaves ProductCode and ProductID as they
                // were, so the next read loads the old product again.
                if (value != null) { ProductCode = value.Code; ProductID = value.ID; } 
            } 
        }

		[Ignore]
		public string Code { get { if (Product != null) return Product.Code; return ""; } }

		[Ignore]
		public string Description { get { if (Product != null) return Product.Description; return ""; } }

        

        /// <summary>
        /// Only call this for loose (non-truck bay) products
        /// </summary>
        internal static decimal GetInventoryQuantityOnTruck()
        {            
            // Sums QuantityDriver over every TruckInventory row, subtracts the quantity of each
            // inventory-tracked product on saved invoice details and on the current quick-entry
            // invoice, and clamps at zero. For example, 50 loaded, 30 saved and 25 pending gives 0
            // rather than -5.
            decimal totalInStock = DataAccess.Database.Table<TruckInventory>().Sum(data => data.QuantityDriver);

            List<TransactionInvoiceDetail> allTransactions = DataAccess.TransactionDatabase.Table<TransactionInvoiceDetail>().ToList();            
            foreach (TransactionInvoiceDetail allTransaction in allTransactions)
            {
                // Non-inventory products do not reduce the total.
                if (!allTransaction.Product.NonInventoryProduct)
                {
                    totalInStock -= allTransaction.Quantity;
                }
            }

            // Lines on the invoice still being entered count too, so the figure during entry
            // already reflects them.
            foreach(TransactionInvoiceDetail saleDetail in QuickEntryInvoice.Instance.CustomerInvoice.AllSaleDetails)
            {
                if(!saleDetail.Product.NonInventoryProduct)
                {
                    totalInStock -= saleDetail.Quantity;
                }
            }

            return Math.Max(0m, totalInStock);
        }
    }

    /// <summary>
    /// Display row for truck stock. DisplayCode returns AlternateProductCode when the branch's
    /// ShowSecondaryProductCode setting is on, otherwise Code.
    /// </summary>
    public class TruckStatusData
    {
        public long? ProductID { get; set; }
        public string Code { get; set; }
        public string AlternateProductCode { get; set; }
        public string DisplayCode { get { if (DataAccess.BranchSettings.ShowSecondaryProductCode == false) { return Code; } else { return AlternateProductCode; } } }
        public string Description { get; set; }
        public decimal Quantity { get; set; }
        public decimal EachQuantity { get; set; }

        private Product product;
        /// <summary>
        /// Loaded once, and only when ProductID has a value above zero; otherwise it stays null.
        /// </summary>
        public Product Product { get { if (product == null) { if (ProductID.HasValue) { if (ProductID.Value > 0) { product = Data.Product.Get(ProductID.Value); } } } return product; } }
    }

    /// <summary>
    /// the reload relates to all the truck inventory changes that constitute a single reload
    /// </summary>
    public class TruckInventoryReload : Transaction, IData
	{
		[PrimaryKey, AutoIncrement]
		public long ID { get; set; }
		public string TruckNumber { get; set; }
		public string WarehouseIn { get; set; }
		public string WarehouseOut { get; set; }
		public bool VerifiedIn { get; set; }
		public bool VerifiedOut { get; set; }
		public string DriverEmployeeInitials { get; set; }
		public string CheckerEmployeeInitials { get; set; }
		public DateTime InTime { get; set; }
		public DateTime OutTime { get; set; }
		private DateTime lastModification = DateHelper.CurrentTime;
		[Indexed]
		public DateTime LastModification { get { return lastModification; } set { lastModification = value; } }
    }

    /// <summary>
    /// Default loads
    /// </summary>
    public class TruckDefaultLoadData : Transaction, IData
	{
		[PrimaryKey, AutoIncrement]
		public long ID { get; set; }
        public long TruckId { get; set; }
        public long ProductID { get; set; }
        public decimal Quantity { get; set; }
    }

    /// <summary>
    /// Has the same counting fields as TruckInventory but is keyed by equipment part instead of
    /// product, with no product lookup, meter sale number or warehouse code.
    /// </summary>
    public class TruckPartsInventory : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string PartCode { get; set; }
        public long EquipmentPartID { get; set; }
        public int Bay { get; set; }
        public decimal QuantityStarting { get; set; }
        public decimal QuantityDriver { get; set; }
        public decimal QuantityChecker { get; set; }
        public decimal BrokenQuantityDriver { get; set; }
        public decimal BrokenQuantityChecker { get; set; }
        public TruckLoadType LoadType { get; set; }
        public long? TruckInventoryReloadID { get; set; }
        public DateTime? LoadDate { get; set; }
        public string LoadRouteCode { get; set; } = "";
        public string TruckNumber { get; set; } = "";

        [Indexed]
        public bool Transferred { get; set; }
        private DateTime lastModification = DateHelper.CurrentTime;
        public DateTime LastModification { get { return lastModification; } set { lastModification = value; } }
    }

    /// <summary>
    /// Starting quantity for each truck, product and bay. ProductCode is left out of JSON but is
    /// still a table column.
    /// </summary>
    public class TruckInventoryStartingQuantity : IData
	{
		[PrimaryKey, AutoIncrement]
		public long ID { get; set; }
		public long TruckID { get; set; }
		public long ProductID { get; set; }
		public int Bay { get; set; }
		public decimal Quantity { get; set; }
        [JsonIgnore]
        public string ProductCode { get; set; } = "";
    }

    /// <summary>
    /// Starting quantity for each truck, equipment part and bay. PartCode is left out of JSON but
    /// is still a table column.
    /// </summary>
    public class TruckPartsInventoryStartingQuantity : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public long TruckID { get; set; }
        public long EquipmentPartID { get; set; }
        public int Bay { get; set; }
        public decimal Quantity { get; set; }
        [JsonIgnore]
        public string PartCode { get; set; } = "";
    }
}
