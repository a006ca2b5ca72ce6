/*
 * Builds a read-only list of the current invoice customer's billing, contact, credit, balance and
 * aging details, and shows it in a ListView through InformationAdapter. All values are read once
 * when the view is created, from QuickEntryInvoice.Instance.Customer and from the DataAccess
 * branch and handheld class settings. OnCreateView fills the information field before it wires the
 * click handler, and the handler reads that same list by row position. Tapping a row whose label
 * contains the phone label text opens the dialer with that number, minus any extension suffix.
 */
using System.Collections.Generic;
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
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class BillingInformationFragment : Fragment
    {
        /// <summary>
        /// Rows in display order. The adapter receives this same list, so a clicked ListView
        /// position indexes straight into it.
        /// </summary>
        private List<CreditButtonInformation> information;
        /// <summary>
        /// Inflates the shared information layout, appends rows in a fixed order, then binds the
        /// list. Several rows are conditional, so a given row's position differs between customers.
        /// For that reason the click handler finds phone rows by their label text, not by position.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.information_lookup, container, false);

            this.information = new List<CreditButtonInformation>();

            // The header block uses centered rows, with the title in black and the name and
            // address lines in blue. Rows with empty text sit between groups as blank spacers.
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.credit_billing_information), GravityFlags.Center, Color.Black));
            this.information.Add(new CreditButtonInformation("", GravityFlags.Center, Color.Black));
            this.information.Add(new CreditButtonInformation(QuickEntryInvoice.Instance.Customer.Name, GravityFlags.Center, Color.Blue));
            this.information.Add(new CreditButtonInformation(QuickEntryInvoice.Instance.Customer.Address1, GravityFlags.Center, Color.Blue));
            // The second address line gets a row only when it is non-empty, so a missing Address2
            // leaves no blank gap.
            if (QuickEntryInvoice.Instance.Customer.Address2.Length > 0)
            {
                this.information.Add(new CreditButtonInformation(QuickEntryInvoice.Instance.Customer.Address2, GravityFlags.Center, Color.Blue));
            }
            // City, state and ZIP share one row in the form "City, ST  ZIP", with two spaces
            // before the ZIP.
            this.information.Add(new CreditButtonInformation(QuickEntryInvoice.Instance.Customer.City + ", " + QuickEntryInvoice.Instance.Customer.State + "  " + QuickEntryInvoice.Instance.Customer.ZIP, GravityFlags.Center, Color.Blue));
            this.information.Add(new CreditButtonInformation(""));
            // An extension is appended after the localized extension word, with single spaces on
            // both sides. For example, phone 5551234, extension 12 and the word EXT give "5551234
            // EXT 12". The click handler searches for exactly that spaced word to strip it. An
            // empty extension leaves the bare number.
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.cb_db_pn), QuickEntryInvoice.Instance.Customer.Phone + (QuickEntryInvoice.Instance.Customer.PhoneExtension.Length == 0 ? "" : " " + GetString(Resource.String.msg_extension) + " " + QuickEntryInvoice.Instance.Customer.PhoneExtension)));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.work_phone), QuickEntryInvoice.Instance.Customer.WorkPhone + (QuickEntryInvoice.Instance.Customer.WorkPhoneExtension.Length == 0 ? "" : " " + GetString(Resource.String.msg_extension) + " " + QuickEntryInvoice.Instance.Customer.WorkPhoneExtension)));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.customer_lookup_contact_name), QuickEntryInvoice.Instance.Customer.ContactName));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.customer_lookup_contact_phone), QuickEntryInvoice.Instance.Customer.ContactPhone));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.fax_number), QuickEntryInvoice.Instance.Customer.FaxNumber));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.email_address), QuickEntryInvoice.Instance.Customer.EmailAddress));
            this.information.Add(new CreditButtonInformation(""));
            // A missing start date shows the literal "N/A" instead of an empty value.
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.customer_lookup_start_date), QuickEntryInvoice.Instance.Customer.StartDate.HasValue ? QuickEntryInvoice.Instance.Customer.StartDate.Value.ToShortDateString() : "N/A"));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.change_class_message), QuickEntryInvoice.Instance.Customer.CreditButtonMessage));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.customer_lookup_customer_terms), QuickEntryInvoice.Instance.Customer.CustomerTermsCode));
            // The customer type ID and the major account code ID are turned into display text by
            // the GetListing helpers of those types.
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.competitive_business_product), CustomerType.GetListing(QuickEntryInvoice.Instance.Customer.CustomerTypeID)));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.major_accounting_code), MajorAccountCode.GetListing(QuickEntryInvoice.Instance.Customer.MajorAccountCodeID)));
            // The credit class text stays empty when the customer has no credit class, so that row
            // gets a label and no value.
            string creditClass = "";
            if (QuickEntryInvoice.Instance.Customer.CreditClass != null)
            {
                creditClass = QuickEntryInvoice.Instance.Customer.CreditClass.Code + " - ";
                // Appends a past-due description to "Code - ". None uses a localized no-past-due
                // text, Level2 to Level6 reuse the branch aging labels, and Other fills the
                // override day count into a localized template. For example, code A at Level3
                // yields "A - " followed by AgingLabel3. A value with no case here leaves just "A
                // - ".
                switch (QuickEntryInvoice.Instance.Customer.CreditClass.PastDueAt)
                {
                    case CreditClassLevel.None:
                        creditClass += GetString(Resource.String.fragementcreditinformation_nopastdue);
                        break;
                    case CreditClassLevel.Level2:
                        creditClass += DataAccess.BranchSettings.AgingLabel2;
                        break;
                    case CreditClassLevel.Level3:
                        creditClass += DataAccess.BranchSettings.AgingLabel3;
                        break;
                    case CreditClassLevel.Level4:
                        creditClass += DataAccess.BranchSettings.AgingLabel4;
                        break;
                    case CreditClassLevel.Level5:
                        creditClass += DataAccess.BranchSettings.AgingLabel5;
                        break;
                    case CreditClassLevel.Level6:
                        creditClass += DataAccess.BranchSettings.AgingLabel6;
                        break;
                    case CreditClassLevel.Other:
                        creditClass += string.Format(GetString(Resource.String.fragementcreditinformation_otherpastdue), QuickEntryInvoice.Instance.Customer.CreditClass.PastDueOverrideDays.ToString());
                        break;
                }
            }
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.cb_lb_cc), creditClass));
            this.information.Add(new CreditButtonInformation(GetString(Resource.String.credit_credit_limit), QuickEntryInvoice.Instance.Customer.CreditLimit.ToTotalString()));
            // Balance and past-due amount are hidden together when the handheld class setting
            // blocks account balances. The aging rows further down test the same flag.
            if (!DataAccess.HandheldClassSettings.BlockAccountBalanceOnScreen)
            {
                this.information.Add(new CreditButtonInformation(GetString(Resource.String.cb_db_be), QuickEntryInvoice.Instance.Customer.Balance.ToTotalString()));
                this.information.Add(new CreditButtonInformation(GetString(Resource.String.credit_postdue), QuickEntryInvoice.Instance.Customer.PastDueAmount.ToTotalString()));
            }
            this.information.Add(new CreditButtonInformation(""));
            // Returned-check rows need both a date and a nonzero amount. Each label is the same
            // localized template, filled with the date, check number or amount wording.
            if (QuickEntryInvoice.Instance.Customer.ReturnedCheckDate.HasValue && QuickEntryInvoice.Instance.Customer.ReturnedCheckAmount != 0)
            {
                this.information.Add(new CreditButtonInformation(GetString(Resource.String.customer_returned_check, new Java.Lang.Object[] { GetString(Resource.String.credit_date) }), QuickEntryInvoice.Instance.Customer.ReturnedCheckDate.Value.ToShortDateString()));
                this.information.Add(new CreditButtonInformation(GetString(Resource.String.customer_returned_check, new Java.Lang.Object[] { GetString(Resource.String.credit_check_number) }), QuickEntryInvoice.Instance.Customer.ReturnedCheckNumber));
                this.information.Add(new CreditButtonInformation(GetString(Resource.String.customer_returned_check, new Java.Lang.Object[] { GetString(Resource.String.credit_check_amount) }), QuickEntryInvoice.Instance.Customer.ReturnedCheckAmount.ToTotalString()));
            }
            if (!DataAccess.HandheldClassSettings.BlockAccountBalanceOnScreen)
            {
                // Each of the six aging buckets is labelled with the branch's own label for that
                // level, and its amount is formatted with ToTotalString.
                this.information.Add(new CreditButtonInformation(DataAccess.BranchSettings.AgingLabel1, QuickEntryInvoice.Instance.Customer.AgingLevel1.ToTotalString()));
                this.information.Add(new CreditButtonInformation(DataAccess.BranchSettings.AgingLabel2, QuickEntryInvoice.Instance.Customer.AgingLevel2.ToTotalString()));
                this.information.Add(new CreditButtonInformation(DataAccess.BranchSettings.AgingLabel3, QuickEntryInvoice.Instance.Customer.AgingLevel3.ToTotalString()));
                this.information.Add(new CreditButtonInformation(DataAccess.BranchSettings.AgingLabel4, QuickEntryInvoice.Instance.Customer.AgingLevel4.ToTotalString()));
                this.information.Add(new CreditButtonInformation(DataAccess.BranchSettings.AgingLabel5, QuickEntryInvoice.Instance.Customer.AgingLevel5.ToTotalString()));
                this.information.Add(new CreditButtonInformation(DataAccess.BranchSettings.AgingLabel6, QuickEntryInvoice.Instance.Customer.AgingLevel6.ToTotalString()));
            }
            // The spacer and both last-payment rows appear only when a last payment date exists,
            // so no trailing blank row is added otherwise.
            if (QuickEntryInvoice.Instance.Customer.LastPaymentDate.HasValue)
            {
                this.information.Add(new CreditButtonInformation(""));
                this.information.Add(new CreditButtonInformation(GetString(Resource.String.credit_last_payment, new Java.Lang.Object[] { GetString(Resource.String.credit_date) }), QuickEntryInvoice.Instance.Customer.LastPaymentDate.Value.ToShortDateString()));
                this.information.Add(new CreditButtonInformation(GetString(Resource.String.credit_last_payment, new Java.Lang.Object[] { GetString(Resource.String.credit_amount) }), QuickEntryInvoice.Instance.Customer.LastPaymentAmount.ToTotalString()));
            }

            ListView listView = view.FindViewById<ListView>(Resource.Id.lstInformation);
            listView.Adapter = new InformationAdapter(inflater, this.information);
            listView.ItemClick += this.lstInformation_ItemClick;
            return view;
        }

        /// <summary>
        /// Opens the dialer for phone rows; taps on any other row do nothing.
        /// </summary>
        private void lstInformation_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The bound check guards the index. A row matches when its first column contains the
            // phone label text, so any label containing that text qualifies.
            if (this.information.Count > e.Position && this.information[e.Position].Column1.Contains(GetString(Resource.String.cb_db_pn)))
            {
                // A phone row with an empty value ignores the tap.
                if (this.information[e.Position].Column2.Length > 0)
                {
                    // The shown value is dialed without the appended extension text.
                    string number = this.information[e.Position].Column2;
                    // Finds the first occurrence of the spaced extension word. For example,
                    // "5551234 EXT 12" gives index 7 and dials "tel:5551234", while a value
                    // without the word is dialed whole.
                    int extensionIndex = number.IndexOf(" " + GetString(Resource.String.msg_extension) + " ");
                    Uri uri = Uri.Parse("tel:" + (extensionIndex >= 0 ? number.Substring(0, extensionIndex) : number));
                    // ActionView with a tel URI opens a dialer with the number filled in; it does
                    // not place the call by itself.
                    Intent intent = new Intent(Intent.ActionView, uri);
                    StartActivity(intent);
                }
            }
        }
    }
}
