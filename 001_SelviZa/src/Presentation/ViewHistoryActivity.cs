/*
 * Shows the combined invoice and payment history of one customer stop, and lets the user print it
 * or email a past invoice. OnCreate looks up the stop from the CustomerStopID extra and may
 * overlay a pending new customer's details. It then feeds headers, details and payments through
 * History.CombineHistory into a ViewHistoryAdapter. Emailing runs in two steps tied together by
 * emailInvoiceKey: an item click stores the invoice key and, once confirmed, opens
 * InputStringActivity for an address. OnActivityResult then sends the invoice and reports the
 * outcome in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/ViewHistoryActivity", ScreenOrientation = ScreenOrientation.Landscape)]
    public class ViewHistoryActivity : SelviZaActivity
    {
		#region Local members

		CustomerStop customerStop;
        /// <summary>
        /// Set by an item click and read again in OnActivityResult, so it must still hold the
        /// clicked invoice when the address comes back.
        /// </summary>
        string emailInvoiceKey = "";
		ViewHistoryAdapter historyAdapter;
		/// <summary>
		/// Stays null when no stop is found, which the item click handler checks.
		/// </summary>
		List<HistoryInvoiceHeader> headers;

		#endregion

		#region Interface

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Any failure while building the screen is logged, not rethrown, which leaves the
			// screen partly filled.
			try
			{
				SetContentView (Resource.Layout.ViewHistory);
				this.Title = DataAccess.HandheldClassSettings.HistoryLabel;

				// get the Customer Stop, so that the name, address and account are the ones you're
				// doing business with on the Quick Entry Form
				customerStop = DataAccess.Database.Find<CustomerStop>(Intent.GetLongExtra("CustomerStopID", 0));

				// A missing stop (the ID extra defaults to 0) leaves the labels unset and attaches
				// no click handlers.
				if(customerStop != null)
				{
					// By default the account number shown is the stop's own. For the new-customer
					// stop, a pending new customer replaces it below.
					string AccountNumber = customerStop.AccountNumber;

					// if this is a new customer, insert customer info from local variable
					if(QuickEntryNewCustomer.NewCustomer != null && customerStop.ID == DataAccess.HandheldClassSettings.NewCustomerStopID && QuickEntryNewCustomer.NewCustomer.AccountNumber.Length > 0){
						
						AccountNumber = QuickEntryNewCustomer.NewCustomer.AccountNumber;
						// These assignments change only the in-memory stop used for the labels
						// below; nothing here saves them.
						customerStop.Name = QuickEntryNewCustomer.NewCustomer.Name;
						customerStop.Address1 = QuickEntryNewCustomer.NewCustomer.Address1;
						customerStop.Address2 = "";
						customerStop.City = QuickEntryNewCustomer.NewCustomer.City;
						customerStop.State = QuickEntryNewCustomer.NewCustomer.State;
						customerStop.ZIP = QuickEntryNewCustomer.NewCustomer.ZIP;
						customerStop.Phone = QuickEntryNewCustomer.NewCustomer.Phone;
						customerStop.EmailAddress = QuickEntryNewCustomer.NewCustomer.EmailAddress;
						customerStop.ContactPhone = QuickEntryNewCustomer.NewCustomer.CellPhone;
						customerStop.ContactName = QuickEntryNewCustomer.NewCustomer.Contact;
                        customerStop.WorkPhone = QuickEntryNewCustomer.NewCustomer.WorkPhone;
                        customerStop.FaxNumber = QuickEntryNewCustomer.NewCustomer.Fax;
					}

					FindViewById<TextView>(Resource.Id.lblHeaderName).Text = customerStop.Name;
					FindViewById<TextView>(Resource.Id.lblHeaderAccountValue).Text = string.Format(GetString(Resource.String.HistoryAccount), AccountNumber);
					FindViewById<TextView>(Resource.Id.lblHeaderAddress1).Text = customerStop.Address1;
					FindViewById<TextView>(Resource.Id.lblHeaderAddress2).Text = customerStop.Address2;

					// need to load them separately so that the list adapter itself has them in chronological order (for intellisort)
					headers = DataAccess.Database.Query<HistoryInvoiceHeader>("SELECT * FROM HistoryInvoiceHeader WHERE CustomerStopID = ? AND EXISTS(SELECT ID FROM HistoryInvoiceDetail WHERE HistoryInvoiceDetail.HistoryInvoiceHeaderID = HistoryInvoiceHeader.ID) ORDER BY Date DESC", customerStop.ID);
					// The header query above keeps only invoices with at least one detail line,
					// newest first. Details come from a join on the same stop, with no ordering.
					List<HistoryInvoiceDetail> details = DataAccess.Database.Query<HistoryInvoiceDetail>("SELECT b.* FROM HistoryInvoiceHeader a, HistoryInvoiceDetail b WHERE a.CustomerStopID = ? AND a.ID = b.HistoryInvoiceHeaderID", customerStop.ID);
                    List<HistoryPayment> payments = DataAccess.Database.Query<HistoryPayment>("SELECT * FROM HistoryPayment WHERE CustomerStopID = ? ORDER BY Date DESC", customerStop.ID);

					// The adapter keeps this same list as its Data, which OnActivityResult later
					// searches for an invoice's Total row.
					List<History> historyList = History.CombineHistory(headers, details, payments);
					historyAdapter = new ViewHistoryAdapter(this, historyList);
					FindViewById<ListView>(Resource.Id.lstHistories).Adapter = historyAdapter;
					FindViewById<ListView>(Resource.Id.lstHistories).ItemClick += ViewHistoryActivity_ItemClick;

					FindViewById<ImageButton>(Resource.Id.btnPrint).Click += btnPrint_Click;
				}
			}
			catch(Exception exception)
			{
				ILogging Logger = Logging.SetupLogging();
				Logger.Error(LoggingType.MobileActivity, "Error viewing history form", exception, true);
			}
		}

		void ViewHistoryActivity_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Only rows carrying a non-blank InvoiceKey react. The key must also match a loaded
            // header's Key, or no dialog appears.
            if (headers != null && !String.IsNullOrWhiteSpace(historyAdapter[e.Position].InvoiceKey))
            {
                emailInvoiceKey = historyAdapter[e.Position].InvoiceKey;
                HistoryInvoiceHeader header = headers.Find(f => f.Key == emailInvoiceKey);

                if (header != null)
                {
                    new AlertDialog.Builder(this)
                    .SetMessage(string.Format(GetString(Resource.String.EmailPastInvoiceQuestion), header.Number))
                    .SetPositiveButton(Resource.String.ViewMenuEmail, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        Customer customer = DataAccess.Database.Find<Customer>(header.CustomerID);
                        // Passes the customer's stored email address to the input screen. Its
                        // result comes back in OnActivityResult under the inputActivityRequest
                        // code.
                        InputStringActivity.GetString(this, Resource.Id.inputActivityRequest, Resource.String.EmailInvoiceCustomer, 254, true, false, customer.EmailAddress, true, Android.Text.InputTypes.ClassText);
                    })
                    .SetNegativeButton(Resource.String.NoButton, (alertDialogSender, alertDialogEventArgs) => { })
                    .Create().Show();
                }
            }
        }

        void btnPrint_Click(object sender, EventArgs e)
        {
            // Printing takes the stop from QuickEntryInvoice's current stop, not from this
            // screen's customerStop.
            PrintHistoryReport pi = new PrintHistoryReport();
            pi.customerStopID = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID;
            pi.InitializePrint(this);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

			// Only the email-address request is handled, and only when OK returned a non-blank
			// address.
			if (requestCode == Resource.Id.inputActivityRequest)
			{
                if (resultCode == Result.Ok)	// Check if OK was pressed
				{
                    string email = data.GetStringExtra("Input");

                    if (!string.IsNullOrWhiteSpace(email))
                    {
                        // The Total row of the clicked invoice supplies the date passed to
                        // EmailInvoice. Without such a row, nothing is sent and no dialog shows.
                        History invoice = historyAdapter.Data.Find(f => f.Type == HistoryType.Total && f.InvoiceKey == emailInvoiceKey);

                        if (invoice != null)
                        {
                            Common.BusinessLayer.MobileAdvancedCommunications mac = new Common.BusinessLayer.MobileAdvancedCommunications(null, this);

                            // A false return shows the failure message; true shows the success
                            // message.
                            if (!mac.EmailInvoice(emailInvoiceKey, invoice.Date, email))
                            {
                                new AlertDialog.Builder(this)
                                   .SetMessage(Resource.String.EmailPastInvoiceFailure)
                                   .SetPositiveButton(Resource.String.OK, (Object, args) => { })
                                   .Create().Show();
                            }
                            else
                            {
                                new AlertDialog.Builder(this)
                                   .SetMessage(Resource.String.EmailPastInvoiceSuccess)
                                   .SetPositiveButton(Resource.String.OK, (Object, args) => { })
                                   .Create().Show();
                            }
                        }
                    }
				}
			}
        }

		#endregion
	}
}
