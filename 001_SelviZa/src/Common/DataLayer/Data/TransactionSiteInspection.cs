/*
 * Stores one site inspection as a SQLite row linked to an invoice header by GUID, with reasons and
 * a text note as text and a drawn note as bytes.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionSiteInspection : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionInvoiceHeaderGUID { get; set; }

        public int Iteration { get; set; }
        public string Reasons { get; set; }
        public string TextNote { get; set; }
        public byte[] DrawNote { get; set; }
    }
}
