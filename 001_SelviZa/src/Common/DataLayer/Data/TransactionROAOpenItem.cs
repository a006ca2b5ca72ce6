/*
 * SQLite row applying an amount to one open invoice, by key, within a stop iteration on an invoice
 * header found through an indexed Guid.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionROAOpenItem : Transaction, ITransactionMultiStop
    {
        public TransactionROAOpenItem() { }

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionInvoiceHeaderGuid { get; set; }

        public int Iteration { get; set; }

        public string InvoiceKey { get; set; }
        public decimal AppliedAmount { get; set; }
        public string RouteId { get; set; }
        public long ScheduledStopID { get; set; }
    }
}
