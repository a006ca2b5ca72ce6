/*
 * SQLite lookup row pairing an indexed code with a description, keyed by an auto-incremented ID.
 */
using SQLite;
using SelviZa.BusinessLayer.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    public class Content : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
