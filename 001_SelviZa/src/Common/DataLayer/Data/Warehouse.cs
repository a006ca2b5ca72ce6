/*
 * Declares the SQLite tables for warehouses, warehouses marked exempt, and per-warehouse product
 * stock. Warehouse builds a print label from a warehouse ID. WarehouseInventory totals the stock
 * of a product and its related products in the shipping warehouse of the invoice being entered.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.BusinessLayer.Interface;
using SQLite;
namespace SelviZa.Common.DataLayer.Data
{
	public class Warehouse : IData
	{
		[PrimaryKey, AutoIncrement]
		public long ID { get; set; }

		[Indexed]
		public string WarehouseId { get; set; }

        public string Name { get; set; }
        public WarehouseType Type { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }

        /// <summary>
        /// Returns the ID and the name joined by " / ", or an empty string when no warehouse has
        /// that ID.
        /// </summary>
        public static string PrintDescription(string warehouseId)
        {
            string pDesc = "";

            Warehouse warehouse = DataAccess.Database.Find<Warehouse>(data => data.WarehouseId.Equals(warehouseId));
            if (warehouse != null)
            {
                pDesc = warehouse.WarehouseId + " / " + warehouse.Name;
            }

            return pDesc;
        }
        [Indexed]
        public string BranchCode { get; set; } = "";
    }

    public class ExemptWarehouse : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public long WarehouseID { get; set; }
    }

    public class WarehouseInventory : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public long WarehouseID { get; set; }

        [Indexed]
        public long ProductID { get; set; }

        public decimal Quantity { get; set; }

        /// <summary>
        /// Returns zero when the current invoice has no shipping warehouse or the code matches no
        /// product. Otherwise the base code is the product's BaseRelationProductCode when set, else
        /// its own code. Each product that has that code, or names it as its base, adds its stock
        /// in that warehouse, converted by GetQuantityInLowestBase. It reads no field of this
        /// instance.
        /// </summary>
        internal decimal GetAllRelatedQuantitiesInLowestBase(string productCode)
        {
            WarehouseInventory inventory;
            decimal totalQty = 0;

            if (QuickEntryInvoice.Instance.CustomerInvoice.Header.ShippingWarehouseID.HasValue)
            {
                Product product = DataAccess.Database.Find<Product>(find => find.Code == productCode);
                if (product != null)
                {
                    if (product.BaseRelationProductCode != "")
                    {
                        productCode = product.BaseRelationProductCode;
                    }
                    else
                    {
                        productCode = product.Code;
                    }

                    List<Product> relatedProducts = DataAccess.Database.Table<Product>().Where(find => find.BaseRelationProductCode == productCode || find.Code == productCode).ToList();

                    foreach (Product realtedProduct in relatedProducts)
                    {
                        inventory = DataAccess.Database.Find<WarehouseInventory>(find => find.ProductID == realtedProduct.ID && find.WarehouseID == QuickEntryInvoice.Instance.CustomerInvoice.Header.ShippingWarehouseID);
                        if (inventory != null)
                        {
                            totalQty += realtedProduct.GetQuantityInLowestBase(inventory.Quantity);
                        }
                    }
                }
            }
            return totalQty;
        }

    }
}
