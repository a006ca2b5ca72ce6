/*
 * Lets the user edit the current invoice's purchase order number. OnCreate prefills the field from
 * the header, or from GetPurchaseOrderNumber when the header value is blank. Pressing the
 * keyboard's Done action writes the text back to the header and sets EnteredPurchaseOrderNumber.
 * It then returns Ok for non-blank text or Canceled for blank text, and finishes.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using Java.Interop;
using Android.Text;

namespace SelviZa.Presentation
{
    [ActivityAttribute(Label = "@string/PurchaseOrderNumberActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivityAttribute(TitleResourceId = Resource.String.PurchaseOrderNumber)]
    public class PurchaseOrderNumberActivity : MangoMobileActivity
    {
        #region Member Variables

        private EditText txtPurchaseOrderNumber = null;

        private ILogging logging = Logging.SetupLogging();

        #endregion

        #region Methods

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            logging.Debug(LoggingType.Diagnostic, "PurchaseOrderNumberActivity - OnCreate - Begin");

            base.OnCreate(bundle);

            SetContentView(Resource.Layout.PurchaseOrderNumber);

            this.txtPurchaseOrderNumber = FindViewById<EditText>(Resource.Id.txtPurchaseOrderNumber);
            // Input is limited to 24 characters by a length filter.
            this.txtPurchaseOrderNumber.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(24) });
            // Labels the keyboard's action key with the app's own text while keeping the Done
            // action, which the editor handler relies on.
            this.txtPurchaseOrderNumber.SetImeActionLabel(Resources.GetString(Resource.String.purchaseOrderNumberDoneButtonText), ImeAction.Done);

            this.txtPurchaseOrderNumber.EditorAction += txtPurchaseOrderNumber_EditorAction;

            // A blank header value means nothing has been saved yet, so a suggested value is used
            // instead.
            if (string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice.Header.PurchaseOrderNumber))
            {
                // attempt to use an existing purchase order number on first invoice, or this initialized purchase order number.
                this.txtPurchaseOrderNumber.Text = QuickEntryInvoice.Instance.CustomerInvoice.GetPurchaseOrderNumber(null);
            }
            else
            {
                // since entering purchase order number in first text box higher up, make sure that the saved one is re-displayed.
                this.txtPurchaseOrderNumber.Text = QuickEntryInvoice.Instance.CustomerInvoice.Header.PurchaseOrderNumber;
            }

            // Keeps the soft keyboard open, since the only way to confirm is its Done key.
            Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);

            logging.Debug(LoggingType.Diagnostic, "PurchaseOrderNumberActivity - OnCreate - End");
        }

        public override void Finish()
        {
            base.Finish();
            logging.Debug(LoggingType.Diagnostic, "PurchaseOrderNumberActivity - Finish");
        }

        private void txtPurchaseOrderNumber_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            var imeAction = e.ActionId;

            // Only Done is handled; every other editor action falls through with no effect.
            switch (imeAction)
            {
                case ImeAction.Done:

                    // Marking the event handled stops the editor's default Done behaviour from
                    // also running.
                    e.Handled = true;

                    // The text is saved even when blank, so confirming an empty field clears the
                    // header's purchase order number.
                    QuickEntryInvoice.Instance.CustomerInvoice.Header.PurchaseOrderNumber = this.txtPurchaseOrderNumber.Text;

                    QuickEntryInvoice.Instance.EnteredPurchaseOrderNumber = !string.IsNullOrWhiteSpace(this.txtPurchaseOrderNumber.Text) ? true : false;

                    // The caller gets Canceled for blank input even though the header was already
                    // updated above.
                    SetResult(QuickEntryInvoice.Instance.EnteredPurchaseOrderNumber ? Result.Ok : Result.Canceled);

                    Finish();

                    break;
            }
        }

        #endregion
    }
}
