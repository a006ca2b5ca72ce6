/*
 * Maps the equipment model table and resolves a nullable model ID to its code or description
 * through a primary-key Find.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class EquipmentModel : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
        #endregion Public Members

        #region Internal Members

        /// <summary>
        /// Returns an empty string for a null ID or when no model row has that ID; otherwise it
        /// returns the stored Code, which may itself be null.
        /// </summary>
        internal static string GetCode(long? equipmentModelId)
        {
            string retrunValue = "";
            if (equipmentModelId != null)
            {
                var data = DataAccess.Database.Find<EquipmentModel>(equipmentModelId);
                if (data != null)
                    retrunValue= data.Code;
            }
            return retrunValue;
        }

        /// <summary>
        /// Same lookup as GetCode, returning Description instead.
        /// </summary>
        internal static string GetDescription(long? equipmentModelId)
        {
            string returnValue = "";
            if (equipmentModelId != null)
            {
                var data = DataAccess.Database.Find<EquipmentModel>(equipmentModelId);
                if (data != null)
                    returnValue = data.Description;
            }
            return returnValue;
        }
        #endregion
    }
}
