/*
 * Lists invoice headers that are not tied to a scheduled stop and lets the user pick one to
 * reprint. OnCreate loads the headers from the transaction database, gives that same list to
 * OffrouteInvoiceAdapter for display, and wires the list and button handlers. A single tap stores
 * the chosen header's ID in a field that the print button reads later. The long-press handler
 * instead asks for confirmation and returns the chosen header's ID to the calling activity through
 * SetResult. The adapter builds each row by resolving customer details from either a new-customer
 * record or a customer stop.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Common;
using SelviZa.Data;
using SelviZa.Data.Enum;
using SelviZa.Presentation;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/OffrouteInvoicesActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivityAttribute(TitleResourceId = Resource.String.OffrouteInvoicesActivity)]
    public class OffrouteInvoicesActivity : MangoMobileActivity
    {
        /// <summary>
        /// Backing list shared by the adapter and the click handlers, so a list position from an
        /// event indexes straight into it.
        /// </summary>
        private List<TransactionInvoiceHeader> invoiceHeaders;
        private ListView lstOffrouteInvoices;
        /// <summary>
        /// -1 means no row has been tapped yet; btnPrint_Click checks for it before reprinting.
        /// </summary>
        private long chosenInvoiceHeaderID = -1;
        /// <summary>
        /// Set by the long-press handler and read by ReService when the dialog's OK button is
        /// pressed.
        /// </summary>
        private TransactionInvoiceHeader chosenHeader;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.OffrouteInvoices);

            // With the module on, only invoices for the stop passed in the Intent are listed, and
            // a missing extra gives stop ID 0. Otherwise every header whose ScheduledStopID is
            // null is listed. Both queries sort by invoice number.
            if (DataAccess.BranchSettings.AxonModule)
            {
                invoiceHeaders = DataAccess.TransactionDatabase.Query<TransactionInvoiceHeader>("Select * From TransactionInvoiceHeader WHERE CustomerStopID = ?" +
                                                                                         " ORDER BY InvoiceNumber", Intent.GetLongExtra("CustomerStopID", 0));
            }
            else
            {
                invoiceHeaders = DataAccess.TransactionDatabase.Query<TransactionInvoiceHeader>("Select * From TransactionInvoiceHeader" +
                                                                                    " WHERE ScheduledStopID IS NULL ORDER BY InvoiceNumber");
            }

            lstOffrouteInvoices = FindViewById<ListView>(Resource.Id.lstOffrouteInvoices);
            lstOffrouteInvoices.FastScrollEnabled = true;
            lstOffrouteInvoices.LongClickable = true;
            lstOffrouteInvoices.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(lstOffrouteInvoices_ItemClick);

            // Allow 1 item to be selected at a time.
            lstOffrouteInvoices.ChoiceMode = ChoiceMode.Single;
            
            // A transparent selector hides the default highlight on the selected row.
            lstOffrouteInvoices.SetSelector(Resource.Color.Transparent);

            // The adapter holds this same list instance, so the positions in click events match
            // indexes in invoiceHeaders.
            lstOffrouteInvoices.Adapter = new OffrouteInvoiceAdapter(this, invoiceHeaders);

            FindViewById<ImageButton>(Resource.Id.btnPrint).Click += new EventHandler(btnPrint_Click);
        }
        /// <summary>
        /// Asks for confirmation before returning the long-pressed invoice to the caller. OK runs
        /// ReService, and Cancel only closes the dialog.
        /// </summary>
        void lstOffrouteInvoices_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            // Checks the position before indexing the header list.
            if (e.Position >= 0)
            {
                //Here is our dialog box
                chosenHeader = invoiceHeaders[e.Position];
                AlertDialog.Builder dialog = (new AlertDialog.Builder(this).SetMessage(Resource.String.ConfirmReserviceOffroute).
                    SetPositiveButton(Resource.String.OKLabel, new EventHandler<DialogClickEventArgs>(ReService)).
                    SetNegativeButton(Resource.String.CANeXLabel, delegate{} ).SetCancelable(true));

                AlertDialog alert = dialog.Create();
                alert.Show();
            }
        }
        /// <summary>
        /// Hands the long-pressed header's ID back as the "TransactionHeaderID" extra with
        /// Result.Ok, then closes the screen. chosenHeader must already be set.
        /// </summary>
        private void ReService(object sender, DialogClickEventArgs e)
        {
            var backIntent = new Intent();
            backIntent.PutExtra("TransactionHeaderID", chosenHeader.ID);
            SetResult(Result.Ok, backIntent);
            Finish();
        }

        void btnPrint_Click(object sender, EventArgs e)
        {
            // Reprints only after a row has been tapped; otherwise it shows a message asking the
            // user to choose an invoice.
            if (chosenInvoiceHeaderID != -1)
            {
                Invoice.Reprint(this, chosenInvoiceHeaderID);
            }
            else
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.AtLeastOneInvoiceForReprint).SetPositiveButton(Resource.String.OKLabel, delegate { }).Create().Show();
            }
        }

        private void lstOffrouteInvoices_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Only records the choice; nothing prints until the print button is pressed.
            chosenInvoiceHeaderID = invoiceHeaders[e.Position].ID;
        }
    }

    /// <summary>
    /// Read-only adapter over the header list. Each row shows the invoice number, account and stop,
    /// customer name, address, and amount with tax.
    /// </summary>
    public class OffrouteInvoiceAdapter : BaseAdapter<TransactionInvoiceHeader>
    {
        List<TransactionInvoiceHeader> headers;
        Activity activity;

        public OffrouteInvoiceAdapter(Activity activity, List<TransactionInvoiceHeader> headers)
        {
            this.activity = activity;
            this.headers = headers;
        }

        /// <summary>
        /// Returns null rather than throwing when the list is null or the position is past its end.
        /// </summary>
        public override TransactionInvoiceHeader this[int position]
        {
            get
            {
                if (headers != null && headers.Count > position)
                {
                    return headers[position];
                }
                else
                {
                    return null;
                }
            }
        }

        public override int Count
        {
            get
            {
                if (headers != null)
                {
                    return headers.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Uses the header's database ID as the row ID, or 0 when the list is null or the position
        /// is past its end.
        /// </summary>
        public override long GetItemId(int position)
        {
            if (headers != null && headers.Count > position)
            {
                return headers[position].ID;
            }
            else
            {
                return 0;
            }
        }
       
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses the recycled row view when the list supplies one; otherwise it inflates a new
            // row without attaching it to the parent.
            View view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.OffrouteInvoice, parent, false);
            // All three fields start as the "customer not found" text and keep it when neither
            // lookup below finds a record.
            string customerAccountNumber = view.Context.GetString(Resource.String.CustomerNotFound);
            string customerName = customerAccountNumber;
            string customerAddress = customerAccountNumber;

            Guid headerGUID = headers[position].GUID;
            // A new-customer record keyed by the header's GUID takes priority over the customer
            // stop lookup.
            TransactionNewCustomer newCustomer = DataAccess.TransactionDatabase.Find<TransactionNewCustomer>(row => row.TransactionInvoiceHeaderGuid == headerGUID);
            if (newCustomer != null)
            {
                // A new customer has no stop record, so the literal "001" is shown as the stop
                // next to the header's account number.
                customerAccountNumber = string.Format(view.Context.GetString(Resource.String.AccountNumberStopFormat), headers[position].AccountNumber, "001");
                customerName = newCustomer.Name;
                customerAddress = newCustomer.Address1;
            }
            else
            {
                // Looks up the stop by primary key in the main database, not the transaction
                // database.
                CustomerStop customerStop = DataAccess.Database.Find<CustomerStop>(headers[position].CustomerStopID);
                if (customerStop != null)
                {
                    customerAccountNumber = string.Format(view.Context.GetString(Resource.String.AccountNumberStopFormat), headers[position].AccountNumber, customerStop.StopNumber);
                    customerName = customerStop.Name;
                    customerAddress = customerStop.Address1;
                }
            }

            view.FindViewById<TextView>(Resource.Id.lblInvoiceNumber).Text = string.Format(view.Context.GetString(Resource.String.InvoiceNumberFormat), headers[position].InvoiceNumber);
            view.FindViewById<TextView>(Resource.Id.lblAccountNumberStop).Text = customerAccountNumber;
            view.FindViewById<TextView>(Resource.Id.lblCustomerName).Text = customerName;
            view.FindViewById<TextView>(Resource.Id.lblCustomerAddress).Text = customerAddress;
            // Formats the amount and the tax separately with ToTotalString, then fills both into
            // the total/tax format string.
            view.FindViewById<TextView>(Resource.Id.lblTotal).Text = string.Format(view.Context.GetString(Resource.String.TotalTaxFormat), headers[position].Amount.ToTotalString(), headers[position].Tax.ToTotalString());
            return view;
        }
    }
}
