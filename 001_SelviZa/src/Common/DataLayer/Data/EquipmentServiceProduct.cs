/*
 * Maps a product quantity tied to an equipment service; ProductID and EquipmentServiceID are both
 * indexed, for lookups from either side.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class EquipmentServiceProduct : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public long ProductID { get; set; }

        [Indexed]
        public long EquipmentServiceID { get; set; }
        public decimal Quantity { get; set; }
        #endregion Public Members
    }
}
