/*
 * SQLite row for a special order code and description on a route. It is tied to an invoice header
 * by Guid and ID and to a stop iteration.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionSpecialOrder : Transaction, ITransactionMultiStop
    {
        public TransactionSpecialOrder() { }

        /// <summary>
        /// Chains to the parameterless constructor, then sets only the code, description and route.
        /// CalendarId keeps its empty-string default, and the header links keep their defaults.
        /// </summary>
        public TransactionSpecialOrder(string routeId, string code, string description) : this()
        {
            Code = code;
            Description = description;
            RouteId = routeId;
        }

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        public string RouteId { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        [Indexed]
        public Guid TransactionInvoiceHeaderGuid { get; set; }

        public long TransactionInvoiceHeaderID { get; set; }

        public int Iteration { get; set; }
        public long ScheduledStopID { get; set; }
        public string CalendarId { get; set; } = "";
    }
}
