using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A list of the production batches for each product (only settable by supervisors).
    /// </summary>
    public class xProductionBatchCode : IData
    {        
        /// <summary>
        /// A unique identifier for this product batch detail record.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// The unique identifier of the product.
        /// </summary>
        [Indexed]
        public long ProductID { get; set; }

        /// <summary>
        /// The product batch code.
        /// </summary>
        [Indexed]
        public string Code { get; set; } = "";

        /// <summary>
        /// The quantity checked out or in that this batch code refers to.
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// The inventory bay this batch code refers to.
        /// </summary>
        public int Bay { get; set; }

        /// <summary>
        /// The load type this batch code refers to.
        /// </summary>
        [Indexed]
        public TruckLoadType LoadType { get; set; }

        /// <summary>
        /// An indicator if the checker has confirmed that this batch code is valid.
        /// </summary>
        public int CheckerConfirmed { get; set; }               

        /// <summary>
        /// Indicates if the details of this batch code has been transfered to either the server, or at a stop. 
        /// </summary>
        public bool Transfered { get; set; }

        /// <summary>
        /// Cached product. ProductCode and ProductDescription share it, so the lookup happens at
        /// most once per instance while it is found.
        /// </summary>
        private Product product;

        /// <summary>
        /// Constructor, Creates an intance of production batch code
        /// </summary>
        public xProductionBatchCode() { }

        /// <summary>
        /// Constructor, Creates an intance of production batch code with the specified truck inventory details
        /// </summary>
        /// <param name="inventory">The inventory details used to pre-populate the production batch code details.</param>
        public xProductionBatchCode(TruckInventory inventory)
        {
            // With a null inventory the defaults are kept: product 0, empty code and the default
            // load type.
            if (inventory != null)
            {
                ProductID = inventory.ProductID;
                Code = "";
                Bay = inventory.Bay;
                LoadType = inventory.LoadType;
            }
        }

        /// <summary>
        /// Gets the the product code using the association. For reference purposes only.
        /// </summary>
        [Ignore]
        public string ProductCode
        {
            get
            {
                if (product == null) { product = Product.Get(ProductID); }
                // Returns an empty string instead of null when the product is missing.
                return product?.Code ?? "";
            }
        }

        /// <summary>
        /// Gets the the product description using the association. For reference purposes only.
        /// </summary>
        [Ignore]
        public string ProductDescription
        {
            get
            {
                if (product == null) { product = Product.Get(ProductID); }
                return product?.Description ?? "";
            }
        }


        /// <summary>
        /// Gets or sets to total quantity loaded of product (on type). For reference purposes only.
        /// </summary>
        [Ignore]
        public decimal TotalQuantityLoaded { set; get; }

        /// <summary>
        /// Gets or sets to total quantity of product batches on the truck (on type). For reference purposes only.
        /// </summary>
        [Ignore]
        public decimal TotalQuantityBatches { set; get; }
    }
}
