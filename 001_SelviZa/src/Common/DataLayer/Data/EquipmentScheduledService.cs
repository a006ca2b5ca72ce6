/*
 * Maps a service planned for one piece of equipment at a customer stop, with its description and
 * an optional delivery order; CustomerStopID is indexed for lookups by stop.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class EquipmentScheduledService : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public long CustomerStopID { get; set; }
        public long EquipmentID { get; set; }
        public long EquipmentServiceID { get; set; }
        public string Description { get; set; }
        public long? DeliveryOrderID { get; set; }
        #endregion Public Members
    }
}
