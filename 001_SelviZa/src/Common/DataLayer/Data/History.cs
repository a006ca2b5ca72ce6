/*
 * Stores a stop's past invoices, their lines and its past payments, and flattens them into one
 * list of History rows. CombineHistory builds one block per invoice (header row, line rows, total
 * row), all dated by the invoice. It builds a one-row block per payment, then orders the blocks
 * newest first so that an invoice's rows stay together. History carries no table attributes and
 * implements no IData; it is built in memory only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A past invoice of a stop, sent down with the route for the history screen.
    /// </summary>
    public class HistoryInvoiceHeader : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerStopID { get; set; }
        public long CustomerID { get; set; }
        /// <summary>
        /// Every row built from this invoice repeats the key as InvoiceKey, which ties the header,
        /// line and total rows together.
        /// </summary>
        public string Key { get; set; } = "";
        public string Number { get; set; } = "";
        public DateTime Date { get; set; }
        public decimal Amount { get; set; }
        public decimal Tax { get; set; }
    }

    public class HistoryInvoiceDetail : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        /// <summary>
        /// Lines find their invoice through this indexed column, which matches
        /// HistoryInvoiceHeader.ID.
        /// </summary>
        [Indexed]
        public long HistoryInvoiceHeaderID { get; set; }
        public long ProductID { get; set; }
        public string Description { get; set; } = "";
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal PAROriginal { get; set; }
        public decimal PAROnHand { get; set; }
        public decimal PARNew { get; set; }
    }

    /// <summary>
    /// A past payment of a stop; Amount is stored negative.
    /// </summary>
    public class HistoryPayment : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerStopID { get; set; }
        public DateTime Date { get; set; }
        public PaymentType PaymentType { get; set; }
        public string Reference { get; set; } = "";
        public decimal Amount { get; set; }
    }

    /// <summary>
    /// One row of the history list or report: an invoice header, its lines and total, or a
    /// payment.
    /// </summary>
    public class History
    {
        public HistoryType Type { get; set; }
        public DateTime Date { get; set; }
        public string InvoiceKey { get; set; } = "";
        public string Description { get; set; } = "";
        public long ProductID { get; set; }
        public decimal TaxOrQuantity { get; set; }
        public decimal AmountOrPrice { get; set; }
        public PaymentType PaymentType { get; set; }
        public decimal PAROriginal { get; set; }
        public decimal PAROnHand { get; set; }
        public decimal PARNew { get; set; }
        public object Last5Object1 { get; set; }
        public object Last5Object2 { get; set; }
        public object Last5Object3 { get; set; }
        public object Last5Object4 { get; set; }
        public object Last5Object5 { get; set; }

        /// <summary>
        /// Invoices and payments newest first; each invoice gives its header row, its lines and
        /// its total row (tax in TaxOrQuantity, amount before tax in AmountOrPrice).
        /// </summary>
        public static List<History> CombineHistory(List<HistoryInvoiceHeader> headers, List<HistoryInvoiceDetail> details, List<HistoryPayment> payments)
        {
            // Each block is paired with its date, so the sort moves whole blocks and never splits
            // an invoice's rows.
            var dated = new List<Tuple<DateTime, List<History>>>();
            foreach (HistoryInvoiceHeader header in headers)
            {
                var rows = new List<History> { new History { Type = HistoryType.InvoiceHeader, Date = header.Date, InvoiceKey = header.Key, Description = header.Number } };
                // Scans every detail once per header and matches lines by HistoryInvoiceHeaderID.
                // Lines whose header is not in headers appear nowhere. Each line row takes its
                // header's date and key.
                rows.AddRange(details.Where(d => d.HistoryInvoiceHeaderID == header.ID).Select(d => new History { Type = HistoryType.InvoiceDetail, Date = header.Date, InvoiceKey = header.Key, Description = d.Description, ProductID = d.ProductID, TaxOrQuantity = d.Quantity, AmountOrPrice = d.Price, PAROriginal = d.PAROriginal, PAROnHand = d.PAROnHand, PARNew = d.PARNew }));
                // The total row carries the header's tax and amount but no description.
                rows.Add(new History { Type = HistoryType.Total, Date = header.Date, InvoiceKey = header.Key, TaxOrQuantity = header.Tax, AmountOrPrice = header.Amount });
                dated.Add(Tuple.Create(header.Date, rows));
            }
            foreach (HistoryPayment payment in payments)
                dated.Add(Tuple.Create(payment.Date, new List<History> { new History { Type = HistoryType.Payment, Date = payment.Date, PaymentType = payment.PaymentType, Description = payment.Reference, AmountOrPrice = payment.Amount } }));
            // OrderByDescending is stable, so blocks with equal dates keep their input order:
            // invoices first in list order, then payments. For an invoice on day 3 and a payment
            // on day 5, the payment row comes first, followed by the invoice's header, lines and
            // total.
            return dated.OrderByDescending(d => d.Item1).SelectMany(d => d.Item2).ToList();
        }
    }
}
