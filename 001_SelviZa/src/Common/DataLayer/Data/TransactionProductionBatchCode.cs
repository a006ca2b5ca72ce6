using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;
using System;
using System.Xml.Serialization;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionProductionBatchCode : Transaction, ITransactionMultiStop
    {
        /// <summary>
        /// sqlite-net assigns ID on insert, so a new row starts at 0 until it is saved.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }

        public decimal Quantity { get; set; }
        public bool EPABatchCode { get; set; }

        /// <summary>
        /// Indexed because batch codes are looked up by the invoice detail line they belong to.
        /// </summary>
        [Indexed]
        public Guid TransactionInvoiceDetailGUID { get; set; }

        public int Iteration { get; set; }
        public string RouteId { get; set; }
        public long ScheduledStopID { get; set; }

        /// <summary>
        /// Ignored columns are never stored, so both quantity figures must be recomputed after a
        /// row is reloaded.
        /// </summary>
        [Ignore]
        public decimal QuantityAvailable { get; set; } //we need to keep track of the original amount that was available for when we update it's quantity

        [Ignore]
        public decimal StartingQuantityAvailable { get; set; }
    }
}
