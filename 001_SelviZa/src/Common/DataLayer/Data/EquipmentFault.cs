/*
 * Maps the equipment fault table, with an auto-increment ID, an indexed Code and a Description.
 * Its static lookups by ID return an empty string or null instead of failing when the ID is null
 * or absent.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class EquipmentFault : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
        #endregion Public Members

        #region Internal Methods

        internal static string GetCode(long? equipmentFaultID)
        {
            string returnValue = "";
            if (equipmentFaultID != null)
            {
                var data = DataAccess.Database.Find<EquipmentFault>(equipmentFaultID);
                if (data != null)
                    returnValue = data.Code;
            }
            return returnValue;
        }

        /// <summary>
        /// Maps a null ID to 0 and queries for that, so a null ID returns the row with ID 0 if one
        /// exists and null otherwise. Any exception during the query is swallowed and also yields
        /// null, so callers cannot tell a failure from a missing row.
        /// </summary>
        internal static EquipmentFault Get(long? equipmentFaultID)
        {
            try
            {
                long id = equipmentFaultID == null ? 0 : equipmentFaultID.Value;
                return DataAccess.Database.Table<EquipmentFault>().FirstOrDefault(d => d.ID == id);
            }
            catch
            {
                return null;
            }
        }

        internal static string GetDescription(long? equipmentFaultID)
        {
            string returnValue = "";
            if (equipmentFaultID != null)
            {
                var data = DataAccess.Database.Find<EquipmentFault>(equipmentFaultID);
                if (data != null)
                    returnValue = data.Description;
            }
            return returnValue;
        }
        #endregion Internal Methods
    }
}
