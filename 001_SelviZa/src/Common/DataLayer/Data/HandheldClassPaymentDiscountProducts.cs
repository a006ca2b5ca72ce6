/*
 * Maps a list of product IDs, indexed, with one row per entry and no other data.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class HandheldClassPaymentDiscountProducts : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public long ProductID { get; set; }
        #endregion Public Members
    }
}
