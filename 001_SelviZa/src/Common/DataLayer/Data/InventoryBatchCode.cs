using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SQLite;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A list of the batch codes for each product in inventory.
    /// </summary>
    public class InventoryBatchCode : IData
    {
        /// <summary>
        /// A unique identifier for this product batch detail record.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// The product batch code.
        /// </summary>
        [Indexed]
        public string Code { get; set; }

        /// <summary>
        /// The warehouse where the batch code resides.
        /// </summary>
        [Indexed]
        public long WarehouseID { get; set; }

        /// <summary>
        /// The product the batch code is for.
        /// </summary>
        [Indexed]
        public long ProductID { get; set; }

        /// <summary>
        /// The quantity available for the product with this batch code.
        /// </summary>
        public decimal QuantityAvailable { get; set; }

        /// <summary>
        /// The production date for the product.
        /// </summary>
        public DateTime? ProductionDate { get; set; }

        /// <summary>
        /// The expiration date for the product.
        /// </summary>
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// The best-by date for the product.
        /// </summary>
        public DateTime? BestByDate { get; set; }

        private Product product;

        /// <summary>
        /// Constructor, Instantiates an object instance of inventory batch code 
        /// </summary>
        public InventoryBatchCode() { }

        /// <summary>
        /// Constructor, Instantiates an object instance of inventory batch code using the transaction batch
        /// </summary>
        /// <param name="batch">The transaction batch code to seed from.</param>
        public InventoryBatchCode(TransactionInventoryBatchCode batch)
        {
            // Throws if batch is null. Available quantity and expiry both start empty, whatever
            // the transaction batch held.
            Code = batch.Code;
            ProductID = batch.ProductID;
            QuantityAvailable = 0;
            ExpirationDate = null;            
        }

        /// <summary>
        /// Gets the product using the product ID of the object.
        /// </summary>
        [Ignore]
        public Product Product
        {
            get
            {
                // Stays null if no product matches ProductID, and in that case the lookup runs
                // again on each read.
                if (product == null) { product = Product.Get(ProductID); }
                return product;
            }
        }
    }
}
