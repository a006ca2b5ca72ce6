/*
 * Edits the PAR quantities of one product on the current stop. OnCreate reads "ProductID" from the
 * intent, looks up the product, and finds its PAR entry in the current stop's PARItems, adding a
 * zeroed entry if none exists. Done in the new-PAR field moves focus to the remaining-PAR field.
 * Done there parses both fields, writes them to the PAR entry, marks it modified and finishes with
 * result Ok. If the product is not found, only a "not available" text is shown and no handlers are
 * attached.
 */
namespace SelviZa.Presentation
{
    using Android.App;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using SelviZa.Data.Enum;
    using SelviZa.BusinessLayer;
    using System.Linq;

    using SelviZa.Common.BusinessLayer.Interface;

    using SelviZa.Presentation;

    using SelviZa.Common.DataLayer.Data;
    using static SelviZa.Common.DataLayer.Utility.DataAccess;

    [Activity(
        Label = "@string/PARInputActivity",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MangoMobileActivity(
        TitleResourceId = Resource.String.InvoicePARInputActivity)]
    public class PARInputActivity : MangoMobileActivity
    {
        private ILogging logging = Logging.SetupLogging();

        private EditText txtNewPAR = null;
        private EditText txtRemainingPAR = null;

        private long productID = 0;
        /// <summary>
        /// Set in OnCreate to either the matching PARItems entry or the new entry added there. The
        /// remaining-PAR handler writes into it.
        /// </summary>
        private PAR par = null;

        /// <summary>
        /// Called when the activity is starting.
        /// </summary>
        /// <param name="savedInstanceState">Bundle passed if given by the system.</param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Log.
            this.logging.Debug(LoggingType.IDN_1006_LOCAL, "PARInputActivity - OnCreate - Begin", true);

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PARInputActivity); // Set our view from the "Activity" layout resource.

            // A missing extra yields 0, which is then looked up like any other ID.
            this.productID = Intent.GetLongExtra("ProductID", 0);

            Product product = Database.Find<Product>(this.productID);

            if (product != null)
            {
                // Set the selected product Code/Description.
                this.FindViewById<TextView>(Resource.Id.txtProduct).Text = string.Format(GetString(Resource.String.SelectedProductCodeAndDescription), product.DisplayCode, product.Description);

                // The first entry whose ProductID matches is used.
                this.par = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.PARItems.Find(data => data.ProductID == this.productID);

                if (this.par == null)
                {
                    // The entry is added to PARItems before the user confirms anything. Leaving
                    // without pressing Done still leaves it there with zero quantities.
                    this.par = new PAR();
                    QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.PARItems.Add(this.par);
                    this.par.ProductID = this.productID;
                    this.par.QuantityNew = 0;
                    this.par.QuantityOriginal = 0;
                    this.par.QuantityReported = 0;
                    this.par.Modified = false;

                    this.par.CustomerStopID = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID;
                }

                // Display the quantity correctly.
                this.FindViewById<TextView>(Resource.Id.txtOriginalPAR).Text = string.Format(GetString(Resource.String.OriginalPARText), this.par.QuantityOriginal.ToString("N0")); // This should always be zero; not concerned with not rounding it.

                this.txtNewPAR = FindViewById<EditText>(Resource.Id.txtNewPAR);
                this.txtRemainingPAR = FindViewById<EditText>(Resource.Id.txtRemainingPAR);

                this.txtNewPAR.EditorAction += txtNewPAR_EditorAction;
                // Both fields use the Done action; this one is only labelled "Next". Its handler
                // treats Done as a move to the second field.
                this.txtNewPAR.SetImeActionLabel("Next", Android.Views.InputMethods.ImeAction.Done);
                // N0 adds group separators, so 1234 becomes "1,234". Stripping commas and dots
                // gives "1234" for the editable field.
                this.txtNewPAR.Text = this.par.QuantityNew.ToString("N0").Replace(",","").Replace(".",""); // Display the quantity correctly.
                this.txtNewPAR.SelectAll();

                this.txtRemainingPAR.EditorAction += txtRemainingPAR_EditorAction;
                this.txtRemainingPAR.SetImeActionLabel("Done", Android.Views.InputMethods.ImeAction.Done);
                this.txtRemainingPAR.Text = this.par.QuantityReported.ToString("N0").Replace(",", "").Replace(".", ""); // Display the quantity correctly.

                // With BlockEditingPAR set, both fields are disabled and the values are only
                // displayed.
                if (HandheldClassSettings.BlockEditingPAR)
                {
                    this.txtNewPAR.Enabled = false;
                    this.txtRemainingPAR.Enabled = false;
                }
                else
                {
                    this.txtRemainingPAR.SelectAll();

                    // Set the Input Filter on the text boxes.
                    var setInputFilter = new SetInputFilter();

                    // Input filters and the always-visible soft keyboard are applied only when
                    // editing is allowed.
                    setInputFilter.Numeric(this.txtNewPAR, 4, 0, false);
                    setInputFilter.Numeric(this.txtRemainingPAR, 4, 0, false);

                    Window.SetSoftInputMode(SoftInput.StateAlwaysVisible); // open up the keyboard
                }
            }
            else
            {
                // Set the selected product Code/Description.
                this.FindViewById<TextView>(Resource.Id.txtProduct).Text = GetString(Resource.String.NotAvailable);
            }

            // Log.
            this.logging.Debug(LoggingType.IDN_1006_LOCAL, "PARInputActivity - OnCreate - End", true);
        }

        /// <summary>
        /// Called when the activity is going to be finished.
        /// </summary>
        public override void Finish()
        {
            base.Finish();
            // Log.
            this.logging.Debug(LoggingType.IDN_1006_LOCAL, "PARInputActivity - Finish", true);
        }

        void txtRemainingPAR_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                long newPAR;
                long remainingPAR;

                try
                {
                    // Any text Convert.ToInt64 rejects, such as an empty field, "12a" or a value
                    // beyond the Int64 range, is caught and stored as 0.
                    newPAR = System.Convert.ToInt64(this.txtNewPAR.Text);
                }
                catch
                {
                    newPAR = 0;
                }

                try
                {
                    remainingPAR = System.Convert.ToInt64(this.txtRemainingPAR.Text);
                }
                catch
                {
                    remainingPAR = 0;
                }

                // Both quantities are written together and Modified is set, even when the values
                // equal what was shown.
                this.par.QuantityNew = newPAR;
                this.par.QuantityReported = remainingPAR;
                this.par.Modified = true;

                // No data intent is attached; the new values are held only in the PAR entry.
                this.SetResult(Result.Ok);
                this.Finish();
            }
        }

        void txtNewPAR_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                // Done here only moves focus. Nothing is saved until Done is pressed in the
                // remaining-PAR field.
                txtRemainingPAR.RequestFocus();
            }
        } 
    }
}
