/*
 * Maps time-based price rows tied to a work billing code by WorkBillingID, each with a TimeTo
 * value, a Price, and prorate and repeat settings with a RepeatInterval.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class WorkBillingServiceCharge : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public long WorkBillingID { get; set; }
        public decimal TimeTo { get; set; }
        public decimal Price { get; set; }
        public bool Prorate { get; set; }
        public bool Repeat { get; set; }
        public decimal RepeatInterval { get; set; }
        #endregion Public Members
    }
}
