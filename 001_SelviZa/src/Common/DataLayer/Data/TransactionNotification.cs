/*
 * Holds the email and fax delivery settings for one invoice, for both the billing contact and the
 * route contact.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;
using System;
using CommonDataUtilities = SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionNotification : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// The invoice is linked both by this indexed GUID and by TransactionInvoiceHeaderID at the
        /// end of the class.
        /// </summary>
        [Indexed]
        public Guid TransactionInvoiceHeaderGUID { get; set; }

        public int Iteration { get; set; }
        public string BillingEmail { get; set; }
        public string BillingFax { get; set; }
        /// <summary>
        /// Each channel carries a pair of flags, Always and SendNow, repeated across the billing
        /// email, billing fax, route email and route fax.
        /// </summary>
        public bool BillingEmailAlways { get; set; }
        public bool BillingEmailSendNow { get; set; }
        public bool BillingFaxAlways { get; set; }
        public bool BillingFaxSendNow { get; set; }
        public string RouteEmail { get; set; }
        public string RouteFax { get; set; }
        public bool RouteEmailAlways { get; set; }
        public bool RouteEmailSendNow { get; set; }
        public bool RouteFaxAlways { get; set; }
        public bool RouteFaxSendNow { get; set; }
        public long TransactionInvoiceHeaderID { get; set; }        
    }
}
