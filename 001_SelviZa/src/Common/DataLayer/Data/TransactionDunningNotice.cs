/*
 * SQLite row recording which dunning message type applies to a route, with a date, keyed by an
 * auto-incremented ID.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionDunningNotice : Transaction
    {
        public TransactionDunningNotice() { }

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        public string RouteId { get; set; }

        public DunningMessageType Type { get; set; }

        public DateTime Date { get; set; }
    }
}
