/*
 * Keeps the state of the single invoice being entered in quick entry, in one shared instance made
 * when the type is first used. Create resets the per-invoice flags and card, then builds an
 * Invoice that is either new or loaded from an existing transaction header. In the loaded case the
 * header's and its items' identities are renewed, so it becomes a fresh copy. Customer,
 * ScheduledStop and BlockQuickEntryExit all read through CustomerInvoice.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using System;
using System.Linq;

namespace SelviZa.Common.DataLayer.Data
{
    public sealed class QuickEntryInvoice
    {
        /// <summary>
        /// The static initializer makes this, so every user of Instance shares these flags and this
        /// invoice.
        /// </summary>
        static QuickEntryInvoice instance = new QuickEntryInvoice();
        public static QuickEntryInvoice Instance { get { return instance; } }

        public Invoice CustomerInvoice { get; set; } = null;
        public bool BlockQuickEntryExit
        {
            // || short-circuits, so the transaction table is queried only when both flags are
            // false; with MeterReading true this returns true at once.
            get { return MeterReading || this.CreditCardAuthorization || PropaneInspectionCompleted(); }
        }

        public bool PropaneInspectionCompleted()
        {
            // CustomerInvoice and its Header must be set, because the filter dereferences them;
            // any one TransactionPropaneInspection row with the header's GUID makes this true.
            return DataAccess.TransactionDatabase.Table<TransactionPropaneInspection>().Where(d => d.TransactionInvoiceHeaderGUID == Instance.CustomerInvoice.Header.GUID).Any();
        }

        public bool MeterReading { get; set; } = false;
        public bool CreditCardAuthorization { get; set; } = false;

        public bool EnteredPurchaseOrderNumber { get; set; } = false;
        public bool HasSeenShoppingCart { get; set; } = false;
        public bool LoadPropaneInspection { get; set; } = false;

        public CustomerCreditCard CreditCard { get; set; }

        public Customer Customer
        {
            get
            {
                // Returns null instead of throwing while no invoice exists.
                if (CustomerInvoice != null)
                {
                    return Instance.CustomerInvoice.Customer;
                }
                return null;
            }
        }

        public ScheduledStop ScheduledStop
        {
            get
            {
                if (CustomerInvoice != null && Instance.CustomerInvoice.CurrentStop != null)
                {
                    return Instance.CustomerInvoice.CurrentStop.ScheduledStop;
                }
                return null;
            }
        }

        public bool LoadWorkTime { get; internal set; } = false;

        public bool SetGallonsPreset { get; internal set; } = false;

        public bool RestrictGallonsSold { get; internal set; } = false;

        public bool ContractLoaded { get; internal set; } = false;

        public bool ShownMaxDiscountWarning { get; internal set; } = false;

        /// <summary>
        /// Always makes a Sales invoice and, unlike the other overload, lets exceptions reach the
        /// caller.
        /// </summary>
        internal void Create(object parent, ScheduledStop scheduledStop, Customer customer, CustomerStop customerStop)
        {
            // Resetting before the invoice is built keeps flags from the last invoice out of the
            // next one; LoadPropaneInspection and LoadWorkTime are not reset.
            MeterReading = false;
            CreditCardAuthorization = false;
            EnteredPurchaseOrderNumber = false;
            HasSeenShoppingCart = false;
            SetGallonsPreset = false;
            RestrictGallonsSold = false;
            ContractLoaded = false;
            ShownMaxDiscountWarning = false;
            CreditCard = new CustomerCreditCard();

            new Invoice(parent, scheduledStop, customer, customerStop, false, TransactionType.Sales);
        }

        /// <summary>
        /// A transactionHeaderID of 0 starts a new invoice of the given type; any other value loads
        /// that transaction and turns it into a copy. Exceptions are logged, not rethrown.
        /// </summary>
        internal void Create(object parent, ScheduledStop scheduledStop, Customer customer,
            CustomerStop customerStop, TransactionType transactionType, int transactionHeaderID = 0)
        {
            try
            {
                MeterReading = false;
                CreditCardAuthorization = false;
                EnteredPurchaseOrderNumber = false;
                HasSeenShoppingCart = false;
                SetGallonsPreset = false;
                RestrictGallonsSold = false;
                ContractLoaded = false;
                ShownMaxDiscountWarning = false;
                CreditCard = new CustomerCreditCard();

                if (transactionHeaderID == 0)
                {
                    new Invoice(parent, scheduledStop, customer, customerStop, false, transactionType);
                }
                else
                {
                    new Invoice(parent, transactionHeaderID);
                    // ID 0 and a new GUID separate the copied header from the transaction it came
                    // from.
                    CustomerInvoice.Header.ID = 0;
                    CustomerInvoice.Header.GUID = Guid.NewGuid();                  
                    // Details, payments and ROA open items each get a new GUID and a header link
                    // of Guid.Empty, so none of them still points at the source header.
                    foreach (InvoiceDetailData data in CustomerInvoice.Data)
                    {
                        data.Details.ForEach(data => { data.GUID = Guid.NewGuid();  data.TransactionInvoiceHeaderGuid = Guid.Empty; });
                    }
                    CustomerInvoice.Payments.ForEach(data => { data.GUID = Guid.NewGuid(); data.TransactionInvoiceHeaderGuid = Guid.Empty; });
                    CustomerInvoice.ROAOpenItems.ForEach(data => { data.GUID = Guid.NewGuid(); data.TransactionInvoiceHeaderGuid = Guid.Empty; });
                    // Clears the same header link on the shared Axon transaction data.
                    SelviZa.Common.BusinessLayer.Axon.Data.Transaction.TransactionInvoiceHeaderGuid = Guid.Empty;
                }
            }
            catch(Exception ex)
            {
                SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging().
                       Error(LoggingType.Create,
                              $"Exception in Invoice::Create", ex, true);
            }
        }
    }
}
