/*
 * SQLite row for a unit code, with a flag saying whether items in that unit add to the shopping
 * cart quantity total, and a lookup of that flag by code.
 */
using System.Linq;
using SQLite;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.DataLayer.Data
{
    public class ProductUnitCode : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
        public bool CountAsQuantityTotalOnShoppingCart { get; set; }

        internal static bool CountAsQuantityOnShoppingCart(string unitCode)
        {
            bool countAsQuantityTotalOnShoppingCart = false;
            try
            {
                ProductUnitCode productUnitCode = DataAccess.Database.Table<ProductUnitCode>().Where(item => item.Code == unitCode).FirstOrDefault();
                // When no row has the code, FirstOrDefault gives null and this line throws; the
                // catch turns that, or any database error, into false.
                countAsQuantityTotalOnShoppingCart = productUnitCode.CountAsQuantityTotalOnShoppingCart;
            }
            catch
            {
                countAsQuantityTotalOnShoppingCart = false;
            }

            return countAsQuantityTotalOnShoppingCart;
        }
    }
}
