/*
 * SQLite row recording one payment at a scheduled stop: amount, discount, tendered amount, type,
 * COD flag, check number and card processing results. It is tied to an invoice header by Guid and
 * ID. The parameterized constructor sets every text field to an empty string and the header Guid
 * to Guid.Empty. The parameterless constructor leaves the text fields null, except
 * CreditCardOrderId, which starts empty.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionPayment : Transaction, ITransactionMultiStop
    {
        public TransactionPayment() { }

        public TransactionPayment(PaymentType paymentType, bool cod, decimal amount)
        {
            Amount = amount;
            Type = paymentType;
            COD = cod;
            CheckNumber = "";
            RouteId = "";
            CreditCardTransactionId = "";
            CreditCardApprovalCode = "";
            CreditCardResponseCode = "";
            CreditCardResponseText = "";
            CreditCardAVSResultCode = "";
            CreditCardPaymentKey = "";
            CreditCardOrderId = "";
            // Guid.Empty is also the default value of a Guid, so the header link still has to be
            // assigned separately.
            TransactionInvoiceHeaderGuid = Guid.Empty;
        }

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionInvoiceHeaderGuid { get; set; }

        /// <summary>
        /// The numeric header ID sits beside the indexed Guid, and only the Guid supports indexed
        /// header lookups.
        /// </summary>
        public long TransactionInvoiceHeaderID { get; set; }

        public int Iteration { get; set; }

        /// <summary>
        /// Amount carries an index, so queries that filter or sort by amount can use it.
        /// </summary>
        [Indexed]
        public decimal Amount { get; set; }

        public decimal DiscountAmount { get; set; }

        public string CheckNumber { get; set; }

        public PaymentType Type { get; set; }

        public bool COD { get; set; }

        public string CreditCardPaymentKey { get; set; }
        public string CreditCardTransactionId { get; set; }
        public string CreditCardApprovalCode { get; set; }
        public string CreditCardResponseCode { get; set; }
        public string CreditCardResponseText { get; set; }
        public string CreditCardAVSResultCode { get; set; }
        public string CreditCardOrderId { get; set; } = "";

        public string RouteId { get; set; }
        public long ScheduledStopID { get; set; }

        public decimal AmountTendered { get; set; }
    }
}
