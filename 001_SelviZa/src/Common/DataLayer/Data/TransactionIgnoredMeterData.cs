/*
 * Records meter sale readings that are to be ignored, keeping the sale number and the gallons.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.Utilities;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionIgnoredMeterData : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// Defaults to the time the object is created, taken from DateHelper.
        /// </summary>
        public DateTime Date { get; set; } = DateHelper.CurrentTime;

        public int SaleNumber { get; set; }

        public decimal Gallons { get; set; }
    }
}
