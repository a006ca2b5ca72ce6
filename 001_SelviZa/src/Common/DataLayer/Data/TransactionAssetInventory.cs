/*
 * Holds one asset inventory action recorded against an invoice header, identified by equipment,
 * serial, model and asset numbers.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{

    public class TransactionAssetInventory : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        public Guid TransactionInvoiceHeaderGuid { get; set; }

        public AssetInventoryActionType AssetInventoryAction { get; set; }
        
        /// <summary>
        /// The equipment, type, style and manufacturer IDs are nullable, so a row can be saved
        /// without a link to an existing record. The string fields start empty rather than null.
        /// </summary>
        public long? EquipmentID { get; set; }

        public string SerialNumber { get; set; } = "";

        public long? EquipmmentTypeId { get; set; }

        public long? EquipmmentStyleId { get; set; }

        public long? EquipmentManufacturerID { get; set; }

        public string ModelNumber { get; set; } = "";
        
        public string location { get; set; } =  "";

        public string Notes { get; set; } = "";

        public string AssetNumber { get; set; } =  "";
    }
}
