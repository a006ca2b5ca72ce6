/*
 * SQLite row carrying a message for a route with a begin date and an end date, indexed by RouteId.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionOneTimeMessage : Transaction
    {
        public TransactionOneTimeMessage() { }

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string RouteId { get; set; }

        public string Message { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
