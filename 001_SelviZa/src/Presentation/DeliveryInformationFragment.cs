/*
 * Builds a read-only list of the current stop's delivery address, contact numbers, next delivery
 * date, permanent deposits and stop type, and shows it through InformationAdapter. Stop details
 * come from QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop. Deposits, deposit types and
 * stop types are queried from DataAccess.Database while the view is created. The click handler
 * reuses the same row list to dial phone rows. For rows whose label also contains the mobile
 * label, it first asks whether to call or send a text.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Text.Util;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class DeliveryInformationFragment : Fragment
    {
        /// <summary>
        /// Rows in display order. The adapter gets this same list, so the click handler's position
        /// indexes it directly.
        /// </summary>
        private List<CreditButtonInformation> information;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.information_lookup, container, false);

            this.information = new List<CreditButtonInformation>();

            this.information.Add(new CreditButtonInformation(GetString(Resource.String.credit_delivery_information), GravityFlags.Center, Color.Black));
            this.information.Add(new CreditButtonInformation("", GravityFlags.Center, Color.Black));
            this.information.Add(new CreditButtonInformation(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Name, GravityFlags.Center, Color.Blue));
            this.information.Add(new CreditButtonInformation(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Address1, GravityFlags.Center, Color.Blue));
            if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Address2.Length > 0)
            {
                this.information.Add(new CreditButtonInformation(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Address2, GravityFlags.Center, Color.Blue));
            }
            this.information.Add(new CreditButtonInformation(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.City + ", " + QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.State + "  " + QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ZIP, GravityFlags.Center, Color.Blue));
            this.information.Add(new CreditButtonInformation(""));
            // The delivery-order phone row needs three things: a scheduled stop, a delivery order
            // on it, and phone text that is not blank or whitespace. Any missing link skips the
            // row instead of failing.
            if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop != null
                && QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop.DeliveryOrder != null
                && !string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop.DeliveryOrder.PhoneNumbers))
            {
                this.information.Add(new CreditButtonInformation(GetString(Resource.String.ds_phone_delivery), QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop.DeliveryOrder.PhoneNumbers));
            }
            // Phone and work phone append the extension after the spaced extension word, the same
            // form the click handler strips before dialing. These rows also pass
            // MatchOptions.PhoneNumbers.
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.cb_db_pn), QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Phone + (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.PhoneExtension.Length == 0 ? "" : " " + GetString(Resource.String.msg_extension) + " " + QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.PhoneExtension), MatchOptions.PhoneNumbers));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.work_phone), QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WorkPhone + (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WorkPhoneExtension.Length == 0 ? "" : " " + GetString(Resource.String.msg_extension) + " " + QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WorkPhoneExtension), MatchOptions.PhoneNumbers));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.cb_db_mn), QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.MobilePhone));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.customer_lookup_contact_name), QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ContactName));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.customer_lookup_contact_phone), QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ContactPhone));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.fax_number), QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.FaxNumber));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.email_address), QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.EmailAddress));
            this.information.Add(new CreditButtonInformation(""));
            // Without a next delivery date, this row shows "N/A".
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.credit_next_credit), QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.NextDeliveryDate.HasValue ? QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.NextDeliveryDate.Value.ToShortDateString() : "N/A"));
            this.information.Add(new CreditButtonInformation(""));
            // Heading row for the deposit list, which is followed by one row per deposit and then
            // a total row.
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.customer_lookup_permanent_deposits)));

            // Loads every deposit for this stop's ID. An empty result still produces the total
            // row, showing 0.
            List<CustomerDeposit> customerDeposits = DataAccess.Database.Table<CustomerDeposit>().Where(data => data.CustomerStopID == QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID).ToList();
            DepositType depositType;
            decimal total = 0;
            foreach (CustomerDeposit customerDeposit in customerDeposits)
            {
                // Each deposit's type is looked up by ID. Deposits whose type is not found are
                // left out of both the rows and the total.
                depositType = DataAccess.Database.Find<DepositType>(customerDeposit.DepositTypeID);
                if (depositType != null)
                {
                    total += customerDeposit.Quantity;
                    // Quantities are formatted with N0, as whole numbers with group separators.
                    // With quantities 3 and 2, for example, the total row shows 5.
                    this.information.Add(new CreditButtonInformation(depositType.Description, customerDeposit.Quantity.ToString("N0")));
                }
            }
            // The total label is the localized total text, converted to upper case.
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.inventory_total).ToUpper(), total.ToString("N0")));
            this.information.Add(new CreditButtonInformation(""));

            // A stop type row in the form "Code - Description" appears only when the stop has a
            // type ID and that type exists in the database.
            if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.StopTypeId.HasValue)
            {
                StopType stopType = DataAccess.Database.Find<StopType>(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.StopTypeId.Value);
                if (stopType != null)
                {
                    this.information.Add(new CreditButtonInformation(stopType.Code + " - " + stopType.Description));
                }
            }

            ListView listView = view.FindViewById<ListView>(Resource.Id.lstInformation);
            listView.Adapter = new InformationAdapter(inflater, this.information);
            listView.ItemClick += this.lstInformation_ItemClick;
            return view;
        }

        /// <summary>
        /// Dials phone rows; for mobile rows it offers a choice between calling and texting first.
        /// </summary>
        private void lstInformation_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // A row qualifies when its label contains the phone label text, and the bound check
            // guards the index.
            if (this.information.Count > e.Position && this.information[e.Position].Column1.Contains(GetString(Resource.String.cb_db_pn)))
            {
                if (this.information[e.Position].Column2.Length > 0)
                {
                    // The shown value is passed without the appended extension text.
                    string number = this.information[e.Position].Column2;
                    // Strips the spaced extension suffix so only the number goes into the tel URI.
                    // A value without the suffix is used whole.
                    int extensionIndex = number.IndexOf(" " + GetString(Resource.String.msg_extension) + " ");
                    Uri uri = Uri.Parse("tel:" + (extensionIndex >= 0 ? number.Substring(0, extensionIndex) : number));
                    // Shared launcher, so the call path and the text path both start an ActionView
                    // intent with whichever URI they pass in.
                    System.Action<Uri> action = (u) =>
                        {
                            Intent intent = new Intent(Intent.ActionView, u);
                            StartActivity(intent);
                        };

                    // This branch runs only for rows whose label contains both the phone label
                    // text and the mobile label text, since the outer check already required the
                    // phone label.
                    if (this.information[e.Position].Column1.Contains(GetString(Resource.String.cb_db_mn)))
                    {
                        // The message template is filled with the stop name and the number as
                        // shown.
                        new Android.App.AlertDialog.Builder(this.Activity)
                            .SetMessage(string.Format(GetString(Resource.String.view_ds_mobile_number_message), QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Name, this.information[e.Position].Column2))
                            .SetPositiveButton(GetString(Resource.String.call), (alertDialogSender, alertDialogEventArgs) =>
                            {
                                action(uri);
                            })
                            .SetNegativeButton(GetString(Resource.String.text), (alertDialogSender, alertDialogEventArgs) =>
                            {
                                // The text choice replaces the captured uri with an sms URI built
                                // from the full shown value. The call choice keeps the tel URI.
                                uri = Uri.Parse("sms:" + this.information[e.Position].Column2);
                                action(uri);
                            })
                            .Create()
                            .Show();
                    }
                    else
                    {
                        // Phone rows that are not mobile rows are dialed at once, with no prompt.
                        action(uri);
                    }
                }
            }
        }
    }
}
