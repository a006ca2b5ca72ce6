/*
 * Maps two tables. The first holds equipment parts with their classification IDs, price, UPC,
 * stock and base-relation settings; the second holds cost-plus rows that tie a cost and a
 * replacement cost to a part ID. Static helpers turn a nullable part ID into its code or
 * description, giving an empty string for a null ID or a missing row.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class EquipmentPart : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
        public long? EquipmentManufacturerId { get; set; }
        public long? EquipmentTypeId { get; set; }
        public long? EquipmentStyleId { get; set; }
        public long? EquipmentModelId { get; set; }
        public long? ProductGroupId { get; set; }
        public decimal Price { get; set; }
        public string UPC { get; set; }
        public long? BillingProductId { get; set; }
        public decimal QuantityOnHand { get; set; }
        public bool BaseRelationLoadReference { get; set; }
        public string BaseRelationProductCode { get; set; }
        public decimal BaseRelationQuantity { get; set; }
        public long? CostPlusEquipmentPartID { get; set; }
        public long? ProductClassID { get; set; }
        #endregion Public Members

        #region Internal Methods

        internal static string GetCode(long? equipmentPartId)
        {
            string returnValue = "";
            if (equipmentPartId != null)
            {
                var data = DataAccess.Database.Find<EquipmentPart>(equipmentPartId);
                if (data != null)
                    returnValue = data.Code;
            }
            return returnValue;
        }
        internal static string GetDescription(long? equipmentPartId)
        {
            string returnValue = "";
            if (equipmentPartId != null)
            {
                var data = DataAccess.Database.Find<EquipmentPart>(equipmentPartId);
                if (data != null)
                    returnValue = data.Description;
            }
            return returnValue;
        }

        /// <summary>
        /// Ignore keeps this property out of the table, so SQLite never loads or saves it, and
        /// nothing in this class sets it.
        /// </summary>
        [Ignore]
        public string CostPlusEquipmentPartCode { get; set; }
        #endregion Internal Methods
    }

    /// <summary>
    /// Cost row tied to a part through EquipmentPartID, which is indexed for lookups by part;
    /// nothing here stops several rows from sharing one part ID.
    /// </summary>
    public class EquipmentPartsCostPlus : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public long EquipmentPartID { get; set; }
        public decimal Cost { get; set; }
        public decimal ReplacementCost { get; set; }
        #endregion Public Members
    }
}
