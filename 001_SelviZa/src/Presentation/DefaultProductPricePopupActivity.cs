/*
 * Shows a popup where the user edits the price of one invoice line, returning the new price, a
 * gratis reason, or a permanent default price change to the activity that started it. OnCreate
 * reads the product, current price and any existing gratis reason from the intent extras, then
 * enables controls from the sale type and handheld settings. The save button, the keyboard Done
 * action and the permanent price change path each end by setting a result and finishing. Child
 * activities for choosing a gratis reason, authorizing an override and entering a permanent price
 * report back through OnActivityResult, told apart by the request code each button uses.
 */
using Android.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Util;
using Android.OS;
using Android.Content;
using Android.Content.PM;

using System;

using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
	[SelviZaActivity(TitleResourceId = Resource.String.DefaultProductPricePopupActivity)]
	[Activity(Label = "@string/DefaultProductPricePopupActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	public class DefaultProductPricePopupActivity : SelviZaActivity
	{
		#region Local Variables

		/// <summary>
		/// Product whose price is edited; 0 when the caller passes no "ProductID" extra.
		/// </summary>
		private Int64 productID = 0;

		private Decimal currentPrice = 0;

        /// <summary>
        /// Chosen gratis reason, 0 meaning none; it is toggled by the gratis button and returned
        /// with every result.
        /// </summary>
        private Int64 gratisReasonID = 0;

        private Button btnGratis = null;
        private ImageButton btnAuthorizePriceChange = null;
        private EditText txtPrice = null;
        private ImageButton btnPermanentPriceChange = null;

        private ILogging logging = Logging.SetupLogging();

        #endregion

        protected override void OnCreate(Bundle savedInstanceState)
		{
            logging.Debug(LoggingType.Debug, "DefaultProductPricePopupActivity - OnCreate - Begin");

			base.OnCreate(savedInstanceState);
			productID = Intent.GetLongExtra("ProductID", 0);
			// The price arrives as a double extra and is converted to Decimal, so a missing extra
			// shows as zero.
			currentPrice = (Decimal)Intent.GetDoubleExtra("CurrentPrice", 0);
            gratisReasonID = Intent.GetLongExtra("GratisReasonID", 0);

			// Create your application here
			SetContentView(Resource.Layout.DefaultProductPricePopupActivity);

			#region Control Definitions & Setup

			txtPrice = FindViewById<EditText>(Resource.Id.txtPrice);
			txtPrice.SetImeActionLabel(Resources.GetText(Resource.String.Enter), ImeAction.Done);
			txtPrice.EditorAction += txtPrice_EditorAction;

			txtPrice.Text = currentPrice.ToPriceString(false);

			// The first limit passed is 7 when the branch allows price decimals and 5 when it does
			// not; the same figures are reused for the permanent price prompt.
			new SetInputFilter().Numeric(txtPrice, DataAccess.BranchSettings.PriceDecimals > 0 ? 7 : 5, DataAccess.BranchSettings.PriceDecimals, true);
            txtPrice.SelectAll();

            btnGratis = FindViewById<Button>(Resource.Id.btnGratis);
            btnGratis.Click += btnGratis_Click;

            btnAuthorizePriceChange = FindViewById<ImageButton>(Resource.Id.btnAuthorizePriceChange);
            // The authorize button is the exact opposite of the price box's enabled state. For a
            // Delivery sale with AllowPriceOverrides set, the box is editable and the button is
            // disabled; for a Delivery without that setting, or any sale type other than Delivery
            // or FutureOrder, the box is locked and the button is enabled.
            btnAuthorizePriceChange.Enabled = !(((QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.Delivery) && (DataAccess.HandheldClassSettings.AllowPriceOverrides)) ||
                ((QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.FutureOrder) && (DataAccess.HandheldClassSettings.AllowPriceOverridesOnFutureOrder)));
            btnAuthorizePriceChange.Click += btnAuthorizePriceChange_Click;

            // A locked box can still be unlocked later, when the authorization activity returns
            // Ok.
            txtPrice.Enabled = (((QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.Delivery) && (DataAccess.HandheldClassSettings.AllowPriceOverrides)) ||
                ((QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.FutureOrder) && (DataAccess.HandheldClassSettings.AllowPriceOverridesOnFutureOrder)));

            btnPermanentPriceChange = FindViewById<ImageButton>(Resource.Id.btnPermanentPriceChange);
            // Both the handheld setting and the caller must allow it; the caller's extra defaults
            // to true when it is omitted.
            btnPermanentPriceChange.Enabled = (DataAccess.HandheldClassSettings.AllowPermanentDefaultProductPriceModification && Intent.GetBooleanExtra("AllowPermanentPriceChange", true));
            btnPermanentPriceChange.Click += btnPermanentPriceChange_Click;

            // A reason passed in by the caller is shown on the button label; an ID with no
            // matching record leaves the label unchanged.
            if (gratisReasonID > 0)
            {
                GratisReason gr = DataAccess.Database.Find<GratisReason>(gratisReasonID);

                if (gr != null)
                {
                    btnGratis.Text = Resources.GetString(Resource.String.Gratis) + ": " + gr.Description;
                }
            }

            Product product = DataAccess.Database.Find<Product>(productID);

            // The gratis enable rule only runs when the product record exists; otherwise only the
            // description changes to a not-found message.
            if (product != null)
            {
                btnGratis.Enabled = (!DataAccess.HandheldClassSettings.DisableGratisButton && product.AllowGratis);

                FindViewById<TextView>(Resource.Id.txtDescription).Text = product.Description;
            }
			else
			{
                FindViewById<TextView>(Resource.Id.txtDescription).Text = GetString(Resource.String.ProductNotFound);
			}

            FindViewById<TextView>(Resource.Id.txtProductPrice).Text = Resources.GetString(Resource.String.Price) + ":  " + currentPrice.ToPriceString(false);
 
			FindViewById<ImageButton>(Resource.Id.btnSave).Click += btnSave_Click;

			#endregion

			// Keeps the soft keyboard open so the price can be typed straight away.
			Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);

			logging.Debug(LoggingType.Debug, "DefaultProductPricePopupActivity - OnCreate - End");
		}

        private void btnPermanentPriceChange_Click(object sender, EventArgs e)
        {
            // The current box text is the starting value; the answer comes back in
            // OnActivityResult under this button's ID.
            InputStringActivity.GetNumber(this, Resource.Id.btnPermanentPriceChange, Resource.String.NewPrice, DataAccess.BranchSettings.PriceDecimals > 0 ? 7 : 5, DataAccess.BranchSettings.PriceDecimals, true, txtPrice.Text, true);
        }

        public override void Finish()
		{
			base.Finish();

            logging.Debug(LoggingType.Debug, "DefaultProductPricePopupActivity - Finish");
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
            logging.Debug(LoggingType.Debug, "DefaultProductPricePopupActivity - Save - Begin");
            EditText txtPrice = FindViewById<EditText>(Resource.Id.txtPrice);
			// An empty box, or text that does not parse as a decimal, counts as zero.
			Decimal newPrice = txtPrice.Text.Length > 0 ? txtPrice.Text.ToDecimal() : 0;

			Intent resultIntent = new Intent();

            // A zero price with no reason, under the forcing setting, sets no result. Instead the
            // gratis chooser opens and the popup stays open, so the user must save again after
            // picking a reason.
            if ((DataAccess.HandheldClassSettings.ForceGratisReasonForZeroPrice) && (newPrice == 0) && (gratisReasonID == 0))
            {
                //There is no reason to continue - change the action to Gratis instead
                    btnGratis.CallOnClick();
            }
            else
            {

                // The price is returned as the raw text of the box, not the parsed decimal.
                resultIntent.PutExtra("NewPrice", txtPrice.Text);
                resultIntent.PutExtra("GratisReasonID", gratisReasonID);
                SetResult(Result.Ok, resultIntent);

                logging.Debug(LoggingType.Debug, "DefaultProductPricePopupActivity - Save - End");
                Finish();
            }
		}

        private void btnAuthorizePriceChange_Click(object sender, EventArgs e)
        {
            Intent authorizationReleaseCode = new Intent(this, typeof(AuthorizationReleaseCode));
            // The request code is the button ID, which OnActivityResult uses to unlock the price
            // box on success.
            authorizationReleaseCode.PutExtra("Title", "Price Override");
            authorizationReleaseCode.PutExtra("Type", (Int32)AuthorizationReleaseCodeType.PriceOverride);
            authorizationReleaseCode.PutExtra("CustomerStopID", QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID);
                    
            StartActivityForResult(authorizationReleaseCode, Resource.Id.btnAuthorizePriceChange);
        }

        private void btnGratis_Click(object sender, EventArgs e)
        {
            // With no reason chosen, the button opens the reason chooser; with one chosen, the
            // button clears it.
            if (gratisReasonID == 0)
            {
                Intent inputString = new Intent(this, typeof(ChooseGratisReasonActivity));
                StartActivityForResult(typeof(ChooseGratisReasonActivity), Resource.Id.btnGratis);
            }
            else
            {
                // user has already selected a gratis reason, change button back to Gratis
                gratisReasonID = 0;

                btnGratis.Text = Resources.GetString(Resource.String.Gratis);
            }
        }

		private void txtPrice_EditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			ImeAction action = e.ActionId;

			switch (action)
			{
				case ImeAction.Done:
					// Done runs the same path as the save button, including the zero-price gratis
					// check.
					btnSave_Click(null, null);
					e.Handled = true;
					break;
			}
		}

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                case Resource.Id.btnGratis:
                    if (resultCode == Result.Ok)
                    {
                        // A returned ID of 0 resets the label to plain Gratis; an ID whose record
                        // is not found keeps the old label but still stores the ID.
                        gratisReasonID = data.GetLongExtra("GratisReasonID", 0);

                        if (gratisReasonID > 0)
                        {
                            GratisReason gr = DataAccess.Database.Find<GratisReason>(gratisReasonID);

                            if (gr != null)
                            {
                                btnGratis.Text = Resources.GetString(Resource.String.Gratis) + ": " + gr.Description;
                            }
                        }
                        else
                        {
                            btnGratis.Text = Resources.GetString(Resource.String.Gratis);
                        }
                    }
                    break;

                case Resource.Id.btnAuthorizePriceChange:
                    if (resultCode == Result.Ok)
                    {
                        // An approved override unlocks the price box and hides the authorize
                        // button, so it cannot be requested twice.
                        txtPrice.Enabled = true;
                        btnAuthorizePriceChange.Visibility = ViewStates.Gone;
                    }
                    break;

                case Resource.Id.btnPermanentPriceChange:
                    if ((resultCode == Result.Ok) && (data != null))
                    {
                        Intent resultIntent = new Intent();

                        // This path bypasses the save button, so the forced gratis check for a
                        // zero price does not apply. PermDefPrice tells the caller to treat the
                        // entered text as a permanent default price.
                        resultIntent.PutExtra("NewPrice", data.GetStringExtra("Input"));
                        resultIntent.PutExtra("PermDefPrice", true);
                        resultIntent.PutExtra("GratisReasonID", gratisReasonID);
                        SetResult(Result.Ok, resultIntent);
                        logging.Debug(LoggingType.Debug, "DefaultProductPricePopupActivity - Save - End");
                        Finish();
                    }
                    break;

                default:
                    break;
            }
        }
        #region Database Access
        #endregion
    }
}
