/*
 * Holds the details captured for a new customer as one SQLite row: contact, address, tax, channel,
 * credit and route fields, and a position.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionNewCustomer : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }        
        public string AccountNumber { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZIP { get; set; }
        public string Phone { get; set; }
        public string SalesTaxCode { get; set; }
        public string CustomerTypeCode { get; set; }
        public string StartReasonGroupCode { get; set; }
        public string StartReasonCode { get; set; }
        public string EmailAddress { get; set; }
        public string CellPhone { get; set; }
        public string Contact { get; set; }
        public string WorkPhone { get; set; }
        public string Fax { get; set; }
        public string Extra { get; set; }
        public string LegalName { get; set; }
        public string DriverNotes { get; set; }
        public string OpenHours { get; set; }
        public string MainChannelCode { get; set; }
        public string SubChannelCode { get; set; }
        public string CreditClassCode { get; set; }
        public string CreditTermsCode { get; set; }
        /// <summary>
        /// This is the only numeric business field; every other detail, codes and phone numbers
        /// included, is kept as text.
        /// </summary>
        public decimal CreditLimit { get; set; }
        public string RouteAssignedCode { get; set; }
        public string DayLabel { get; set; }
        public string DVACode { get; set; }
        /// <summary>
        /// Coordinates are stored as strings, so any conversion to numbers happens wherever they
        /// are read.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }

        /// <summary>
        /// The row refers to an invoice header both by this indexed GUID and by the numeric ID
        /// below, which has no index.
        /// </summary>
        [Indexed]
        public Guid TransactionInvoiceHeaderGuid { get; set; }

        public int Iteration { get; set; }

        public long TransactionInvoiceHeaderID { get; set; }
    }
}
