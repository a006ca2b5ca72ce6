/*
 * Carries one equipment movement for a customer: the movement type, the equipment ID, its location
 * and optional meter and manifold tank links.
 */
using SelviZa.Data.Enum;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    public class CustomerEquipmentChange
    {
        #region Public Members
        public EquipmentMovementType Type { get; set; }
        public long EquipmentID { get; set; }
        public string Location { get; set; }
        public long? MeterID { get; set; }
        public long? ManifoldTankID { get; set; }
        #endregion Public Members
    }
}
