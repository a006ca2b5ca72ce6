/*
 * Asks for the signee's name after a signature has been captured and stores it on the invoice
 * header. OnCreate replaces the label text when SigneeLabel is non-empty, limits input to 16
 * characters, pre-fills the current SigneeName, selects it and keeps the keyboard visible.
 * Pressing Done runs CheckEntry; a valid name is saved with result Ok and the activity finishes,
 * while an invalid one leaves the screen open with no message. Back returns Canceled, which
 * SignatureCaptureActivity passes on as its own result.
 */
using SelviZa.Data.Enum;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/SignatureCaptureActivity", ScreenOrientation = ScreenOrientation.Portrait), SelviZaActivity(TitleResourceId = Resource.String.SignatureCaptureActivity)]
    public class SignatureSigneeActivity : SelviZaActivity
    {
        private EditText txtSigneeName;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetContentView(Resource.Layout.photo_addphoto_name);

            TextView lblSigneeName = this.FindViewById<TextView>(Resource.Id.lblCameraPhotoName);

            // An empty SigneeLabel keeps the label text defined by the layout.
            if (DataAccess.HandheldClassSettings.SigneeLabel.Length > 0)
            {
                lblSigneeName.Text = DataAccess.HandheldClassSettings.SigneeLabel;
            }

            // Get edit text for signee name
            txtSigneeName = FindViewById<EditText>(Resource.Id.txtSigneeName);

            // Set max length on edit text to 16
            txtSigneeName.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(16) });

            // Set default value (if any)
            txtSigneeName.Text = QuickEntryInvoice.Instance.CustomerInvoice.Header.SigneeName;

            // This is necessary to be able to press the "Check" button on the keyboard to terminate the name entry
            txtSigneeName.SetImeActionLabel(this.Resources.GetString(Resource.String.acceptDoneButtonText), ImeAction.Done);
            // Name entry is accepted only through this Done action; there is no separate save
            // button.
            txtSigneeName.EditorAction += txtSigneeName_EditorAction;

            // Highlight the whole text
            txtSigneeName.SelectAll();

            // Always show the keyboard
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
        }

        private void txtSigneeName_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            ImeAction action = e.ActionId;
            // Only Done is handled; other editor actions are left unhandled.
            if (action == ImeAction.Done)
            {
                // Done is marked handled before validation, so it is consumed whether or not the
                // name is accepted.
                e.Handled = true;
                if (this.CheckEntry(txtSigneeName.Text))
                {
                    QuickEntryInvoice.Instance.CustomerInvoice.Header.SigneeName = txtSigneeName.Text;
                    this.SetResult(Result.Ok);
                    this.Finish();
                }
            }
        }

        public override void OnBackPressed()
        {
            this.SetResult(Result.Canceled);
            base.OnBackPressed();
        }

        /// <summary>
        /// A name is accepted when it is not blank, has at least 3 characters and does not start
        /// with a period. For example, "Al" and ".Jo" are rejected, while "Ann" and "  a" are
        /// accepted, since only all-whitespace input counts as blank.
        /// </summary>
        private bool CheckEntry(string entry)
        {
            bool returnValue = false;

            if (!string.IsNullOrWhiteSpace(entry))
            {
                if (entry.Length >= 3)
                {
                    if (entry.Substring(0, 1) != ".")
                    {
                        returnValue = true;
                    }
                }
            }

            return returnValue;
        }
    }
}
