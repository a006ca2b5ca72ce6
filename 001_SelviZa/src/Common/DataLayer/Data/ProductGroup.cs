/*
 * SQLite row for a product group, with quantity discount and pull-truck flags and a lookup of the
 * discount flag by ID.
 */
using SQLite;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.DataLayer.Data
{
    public class ProductGroup : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
        public bool QuantityDiscount { get; set; }
        public bool LeaveOnPullTruck { get; set; }

        /// <summary>
        /// An unknown ID gives false instead of throwing.
        /// </summary>
        internal static bool HasQuantityDiscount(long id)
        {
            ProductGroup productGroup =  DataAccess.Database.Find<ProductGroup>(id);

            return productGroup?.QuantityDiscount ?? false;
        }
    }
}
