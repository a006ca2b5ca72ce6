/*
 * SQLite row holding a batch code's quantity for one product in a truck bay and load type, plus
 * memory-only totals. Setting ProductID looks up the Product and refreshes ProductCode. The
 * Product getter reloads the product when the cached one's ID no longer matches. BatchInformation
 * lazily finds the stored InventoryBatchCode that matches both code and product, or builds one
 * from this row. Two constructors seed a row from truck inventory or from an existing batch code.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;
using System.Linq;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionInventoryBatchCode : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; } = "";

        public string ProductCode { get; set; } = "";

        private long productID = 0;
        public long ProductID
        {
            get { return productID; }
            // Each assignment calls Product.Get and overwrites ProductCode. When no product is
            // found, ProductCode becomes an empty string.
            set
            {
                productID = value;
                product = Product.Get(productID);
                ProductCode = product?.Code ?? "";
            }
        }


        public decimal Quantity { get; set; }
        public decimal CheckerConfirmed { get; set; }
        public bool Damaged { get; set; }
        public bool Returned { get; set; }
        public int Bay { get; set; } = 1;

        public TruckLoadType LoadType { get; set; }

        private Product product;

        [Ignore]
        public Product Product
        {
            get
            {
                // Reloads when nothing is cached or the cache points at another product. For
                // example, a cached product with ID 5 and a ProductID of 7 trigger Product.Get(7).
                if (product == null || ProductID != product.ID)
                {
                    product = Product.Get(ProductID);
                }
                return product;
            }

        }

        public bool Perpetual { get; set; }
        [Ignore]
        public decimal Available { get; set; }

        [Ignore]
        public decimal TotalQuantityLoaded { get; set; }

        [Ignore]
        public decimal TotalQuantityBatches { get; set; }

        private InventoryBatchCode batchInformation;
        [Ignore]
        public InventoryBatchCode BatchInformation
        {
            get
            {
                // The result is cached, including a new unsaved InventoryBatchCode, so later
                // changes to Code or ProductID do not refresh it.
                if (batchInformation == null)
                {
                    batchInformation = DataAccess.Database.Table<InventoryBatchCode>().FirstOrDefault(d => d.Code == this.Code && d.ProductID == this.ProductID);
                    if (batchInformation == null)
                    {
                        batchInformation = new InventoryBatchCode(this);
                    }
                }
                return batchInformation;
            }
        }

        public TransactionInventoryBatchCode() { }

        public TransactionInventoryBatchCode(TruckInventory inventoryProduct, TruckLoadType loadType)
        {
            // Takes the product's first stored batch after ordering by expiration date with the
            // EmptyDatesAreLast comparer. A product with no stored batch gets the code UNKNOWN.
            var batchCode = DataAccess.Database.Table<InventoryBatchCode>().Where(d => d.ProductID == inventoryProduct.ProductID)
              .OrderBy(d => d.ExpirationDate, new EmptyDatesAreLast()).FirstOrDefault();
            Code = batchCode?.Code ?? "UNKNOWN";
            ProductID = inventoryProduct.ProductID;
            // The loadType parameter decides only whether Quantity is zero, while LoadType itself
            // is copied from inventoryProduct.
            Quantity = loadType == TruckLoadType.Empty ? decimal.Zero : inventoryProduct.QuantityDriver;
            Bay = inventoryProduct.Bay;
            LoadType = inventoryProduct.LoadType;

        }
        public TransactionInventoryBatchCode(InventoryBatchCode inventoryProduct)
        {
            // Starts with zero quantity and keeps the batch's available amount in the memory-only
            // Available field.
            Code = inventoryProduct.Code;
            ProductID = inventoryProduct.ProductID;
            Available = inventoryProduct.QuantityAvailable;
            Quantity = decimal.Zero;
        }

    }
}
