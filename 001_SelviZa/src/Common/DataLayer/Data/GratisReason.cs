/*
 * Stores gratis reasons and offers lookups by ID that fall back to an empty string when the ID is
 * missing or unknown.
 */
using SQLite;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.DataLayer.Data
{
    public class GratisReason : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// A null ID and an ID with no matching row both give an empty code rather than null.
        /// </summary>
        internal static string GetCode(long? gratisReasonID)
        {
            string code = "";
            if (gratisReasonID.HasValue)
            {
                GratisReason gratisReason = DataAccess.Database.Find<GratisReason>(gratisReasonID.Value);

                if (gratisReason != null)
                {
                    code = gratisReason.Code;
                }
            }

            return code;
        }

        /// <summary>
        /// Unlike GetCode the ID is required here; a missing row gives an empty description.
        /// </summary>
        internal static string GetDescription(long gratisReasonID)
        {
            string DirectSaleCode = "";

            GratisReason gratisReason = DataAccess.Database.Find<GratisReason>(gratisReasonID);
            if (gratisReason != null)
            {
                DirectSaleCode = gratisReason.Description;
            }

            return DirectSaleCode;
        }
    }
}
