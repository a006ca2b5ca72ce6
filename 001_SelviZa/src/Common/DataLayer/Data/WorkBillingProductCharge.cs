/*
 * Maps price rows tied to a work billing code by WorkBillingID, each pairing a QuantityTo value
 * with a Price.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class WorkBillingProductCharge : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public long WorkBillingID { get; set; }
        public decimal QuantityTo { get; set; }
        public decimal Price { get; set; }
        #endregion Public Members
    }
}
