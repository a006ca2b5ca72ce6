/*
 * SQLite link row tying a secondary category, by its code, to a product group by that group's ID.
 */
using SQLite;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data;

namespace SelviZa.Common.DataLayer.Data
{
    public class ProductSecondaryCategoryDetail : IData
    {

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string ProductSecondaryCategoryCode { get; set; }
        public long ProductGroupID { get; set; }
    }
}
