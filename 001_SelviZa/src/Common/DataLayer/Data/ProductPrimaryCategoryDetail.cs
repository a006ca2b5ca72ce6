/*
 * SQLite link row tying a primary category, by its code, to a secondary category by that
 * category's ID.
 */
using SQLite;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data;

namespace SelviZa.Common.DataLayer.Data
{
    public class ProductPrimaryCategoryDetail : IData
    {

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string ProductPrimaryCategoryCode { get; set; }
        public long ProductSecondaryCategoryID { get; set; }
    }
}
