/*
 * SQLite row for a secondary product category, identified by an indexed code with a description.
 */
using SQLite;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data;

namespace SelviZa.Common.DataLayer.Data
{
    public class ProductSecondaryCategory : IData
    {

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
