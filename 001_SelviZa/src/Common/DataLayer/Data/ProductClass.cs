/*
 * SQLite row for a product class: an indexed code and description plus flags for equipment sale,
 * meter transfer, status change, coupon and cylinder handling.
 */
using SQLite;
using SelviZa.BusinessLayer.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    public class ProductClass : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
        public bool SellEquipment { get; set; }
        public bool DirectMeterTransfer { get; set; }
        public bool EquipmentStatusChange { get; set; }
        public bool Coupon { get; set; }
        public bool CylinderProduct { get; set; }
    }
}
