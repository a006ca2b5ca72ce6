/*
 * Maps two tables: equipment types, whose flags mark them as cage, cylinder, tank, meter or
 * regulator, and equipment styles. Both offer lookups by nullable ID through a primary-key Find,
 * giving an empty string or null when the ID is null or no row matches.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class EquipmentType : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
        public bool Cage { get; set; }
        public bool Cylinder { get; set; }
        public bool Tank { get; set; }
        public bool Meter { get; set; }
        public bool Regulator { get; set; }
        #endregion Public Members

        #region Public Methods

        /// <summary>
        /// Public, unlike the other helpers; a null ID or a missing row yields an empty string.
        /// </summary>
        public static string GetDescription(long? equipmentTypeID)
        {
            string returnValue = "";
            if (equipmentTypeID != null)
            {
                var data = DataAccess.Database.Find<EquipmentType>(equipmentTypeID.Value);
                if (data != null)
                    returnValue = data.Description;
            }
            return returnValue;
        }

        #endregion Public Methods

        #region Implementation

        /// <summary>
        /// Returns the whole row, or null for a null ID or a missing row, so callers must check for
        /// null before reading the flags.
        /// </summary>
        internal static EquipmentType Get(long? equipmentTypeID)
        {
            EquipmentType returnValue = null;
            if (equipmentTypeID != null)
            {
                returnValue = DataAccess.Database.Find<EquipmentType>(equipmentTypeID.Value);
            }
            return returnValue;
        }

        #endregion Implementation
    }

    public class EquipmentStyle : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
        #endregion Public Members

        #region Internal Methods

        /// <summary>
        /// Same pattern as EquipmentType.GetDescription, applied to the style table.
        /// </summary>
        internal static string GetDescription(long? equipmentStyleID)
        {
            string returnValue = "";
            if (equipmentStyleID != null)
            {
                var data = DataAccess.Database.Find<EquipmentStyle>(equipmentStyleID.Value);
                if (data != null)
                    returnValue= data.Description;
            }
            return returnValue;
        }
        #endregion
    }
}
