/*
 * Stores one note as a SQLite row: text or a bitmap with a type, photo number, date and route,
 * optionally tied to a customer stop and an invoice header.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionNote : Transaction, ITransactionMultiStop, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }

        /// <summary>
        /// Nullable, so a note may have no customer stop.
        /// </summary>
        [Indexed]
        public long? CustomerStopID { get; set; }
        public byte[] Bitmap { get; set; }
        public DateTime Date { get; set; }
        public string RouteId { get; set; }

        public long ScheduledStopID { get; set; }
        public string RouteCode { get; set; }
        public NoteType Type { get; set; }
        public int PhotoNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string Text { get; set; }
        public int? Tank { get; set; }
        public bool AfterDelivery { get; set; }

        [Indexed]
        public Guid TransactionInvoiceHeaderGuid { get; set; }

        public int Iteration { get; set; }
    }
}
