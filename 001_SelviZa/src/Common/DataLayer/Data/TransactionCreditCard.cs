/*
 * Records one credit card operation for an invoice: the transaction type, the amount, the
 * processor's approval, response and AVS fields, the masked account, and an optional signature
 * image.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;
using System;


namespace SelviZa.Common.DataLayer.Data
{

    public class TransactionCreditCard : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// The invoice is referenced twice, by this indexed GUID and by TransactionInvoiceHeaderID,
        /// so code can look it up either way.
        /// </summary>
        [Indexed]
        public Guid TransactionInvoiceHeaderGUID { get; set; }

        public string InvoiceNumber { get; set; } = "";
        
        public CreditCardTransactionType Type { get; set; }

        public decimal Amount { get; set; }

        public string ApprovalCode { get; set; } = "";

        public string TransactionId { get; set; } = "";

        public string OrderId { get; set; } = "";

        public string ResponseCode { get; set; } = "";

        public string ResponseText { get; set; } = "";

        public string AVSResultCode { get; set; } = "";

        /// <summary>
        /// Signature stays null until an image is captured, while the string fields default to
        /// empty.
        /// </summary>
        public byte[] Signature { get; set; }

        public string AccountNumber { get; set; } = "";

        public long TransactionInvoiceHeaderID { get; set; }

        public string RouteId { get; set; }

        public string CreditCardFeeCode  { get; set; } = "";

        public string VaultPaymentId  { get; set; } = "";

        public string PaymentKey  { get; set; } = "";

        public int Iteration { get; set; }
    }
}
