/*
 * Finds which inventory products on the current quick-entry invoice need more than the truck
 * holds. GetCombinedProductList folds each sale line into its lowest base product, converting the
 * line's quantity into that product's units. GetOutOfStockList then adds up the truck status
 * quantities of that lowest product and of each product whose base relation names it, converted
 * the same way. It keeps the products for which the invoice asks for more than that total.
 */
using System.Collections.Generic;
using System.Linq;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Presentation;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Compares what the current invoice sells with what the truck holds. Quantities are pooled
    /// over a base-relation chain and counted in units of its lowest product.
    /// </summary>
    public class OutOfStockHelper
    {
        /// <summary>
        /// One shortfall row; both quantities are in units of the lowest base product.
        /// </summary>
        public class OutOfStockProduct
        {
            public long ProductID { get; set; }
            public string ProductCode { get; set; }
            public string Description { get; set; }
            public decimal OrderQuantity { get; set; }
            public decimal TruckQuantity { get; set; }
        }

        public class OutOfStockCombinedProduct
        {
            public Product Product { get; set; }
            public decimal Quantity { get; set; }
        }

        /// <summary>
        /// The quantity on the current invoice for each lowest base product.
        /// </summary>
        public static List<OutOfStockCombinedProduct> GetCombinedProductList()
        {
            var list = new List<OutOfStockCombinedProduct>();
            var invoice = QuickEntryInvoice.Instance.CustomerInvoice;
            if (invoice == null)
                return list;
            // Lines without a product or with a zero quantity are skipped, so an invoice with no
            // such lines gives an empty list.
            foreach (var detail in invoice.AllSaleDetails.Where(d => d.Product != null && d.Quantity != 0))
            {
                var lowest = detail.Product.GetBottomRelationProduct();
                // Lines whose products share a lowest base product add into one entry, such as a
                // case line and a single-unit line of the same chain.
                var combined = list.Find(d => d.Product.ID == lowest.ID);
                if (combined == null)
                    list.Add(combined = new OutOfStockCombinedProduct { Product = lowest });
                combined.Quantity += detail.Product.GetQuantityInLowestBase(detail.Quantity);
            }
            return list;
        }

        /// <summary>
        /// Inventory products whose invoiced quantity is more than the truck holds.
        /// </summary>
        public List<OutOfStockProduct> GetOutOfStockList()
        {
            var result = new List<OutOfStockProduct>();
            var truckStatus = new TruckStatusHelper().GetTruckStatusData(false, false, false, false);
            foreach (var combined in GetCombinedProductList().Where(d => !d.Product.NonInventoryProduct))
            {
                decimal onTruck = 0;
                // Only the lowest product itself and products whose BaseRelationProductCode is its
                // code directly are counted as stock on the truck.
                var related = DataAccess.Database.Table<Product>().Where(d => d.BaseRelationProductCode == combined.Product.Code || d.Code == combined.Product.Code).ToList();
                foreach (var product in related)
                {
                    var status = truckStatus.Find(d => d.ProductID == product.ID);
                    if (status != null)
                        onTruck += product.GetQuantityInLowestBase(status.Quantity);
                }
                // Equal quantities are not reported; a product is listed only when the invoice
                // needs more than the truck holds.
                if (combined.Quantity > onTruck)
                    result.Add(new OutOfStockProduct { ProductID = combined.Product.ID, ProductCode = combined.Product.Code, Description = combined.Product.Description, OrderQuantity = combined.Quantity, TruckQuantity = onTruck });
            }
            return result;
        }
    }
}
