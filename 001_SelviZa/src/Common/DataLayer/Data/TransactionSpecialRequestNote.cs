/*
 * Records one contact with a customer about a special request: who was spoken to, the phone
 * number, the reason, an integer status and notes. The record is tied to the customer by account
 * number, customer ID and delivery location ID.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;
using System;
using CommonDataUtilities = SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionSpecialRequestNote : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        // customer account number
        public string AccountNumber { get; set; }

        // date/time
        public DateTime DateTime { get; set; }
        // spoke to
        public string SpokeTo { get; set; }
        // phone number
        public string Phone { get; set; }

        // contact reason
        public string ContactReason { get; set; }

        // status
        public int Status { get; set; }
        // notes
        public string Notes { get; set; }

        // customer delivery Id
        public long CustomerDeliveryLocationId { get; set; }
        // customerId
        public long CustomerId { get; set; }
    }
}
