/*
 * Describes one stored inventory movement of a product and batch between warehouses, with an
 * optional via warehouse, a type, an adjustment code and a quantity, plus an upload identifier and
 * a transfer flag.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionInventory : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }

        [Indexed]
        public long WarehouseToId { get; set; }
        public string WarehouseToCode { get; set; }
        [Indexed]
        public long WarehouseFromId { get; set; }
        public string WarehouseFromCode { get; set; }
        [Indexed]
        public long WarehouseViaId { get; set; }
        public string WarehouseViaCode { get; set; }
        public InventoryType Type { get; set; }
        public string InventoryAdjustmentCode { get; set; }
        public long ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ProductDisplayCode { get; set; }
        public string BatchNumber { get; set; }
        public decimal Quantity { get; set; }
        public bool Transferred { get; set; } = false;
        /// <summary>
        /// Set when an instance is constructed: the 16 bytes of a new GUID become a 24-character
        /// Base64 string that ends in two '=' pad characters.
        /// </summary>
        public string UploadIdentifier { get; set; } = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
    }
}
