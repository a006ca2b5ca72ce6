/*
 * Shows a popup for editing a product line's quantity and returns the new quantity, plus optional
 * non-tank and from-full quantities, to its caller. The sign is flipped for products marked
 * ReverseQuantity, so the user always sees and types the opposite of the stored value, and it is
 * flipped back before returning. When the product and the caller both ask for non-tank units,
 * pressing Done chains two number prompts, non-tank and then from-full, through OnActivityResult
 * before SaveData runs. SaveData rejects a quantity above the allowed transfer limit and otherwise
 * sets the result and finishes.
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
	[SelviZaActivity(TitleResourceId = Resource.String.DefaultProductQuantityPopupActivity)]
	[Activity(Label = "@string/DefaultProductQuantityPopupActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	public class DefaultProductQuantityPopupActivity : SelviZaActivity
	{
		#region Local Variables

		private Int64 productID = 0;
		private Decimal currentQuantity = 0;
        /// <summary>
        /// Transfer allowance from the caller; 0 or less turns the upper-limit check in SaveData
        /// off.
        /// </summary>
        private Decimal allowedQuantity = 0;

        private EditText txtQuantity = null;
        private Product product = null;
        /// <summary>
        /// Non-tank and from-full quantities stay 0 unless their prompts return Ok.
        /// </summary>
        private Decimal nonTankQuantity = 0;
        private Decimal fromFullQuantity = 0;
        private Boolean promptForNonTank = false;

        private ILogging logging = Logging.SetupLogging();

        #endregion

        protected override void OnCreate(Bundle savedInstanceState)
		{
            logging.Debug(LoggingType.Debug, "DefaultProductQuantityPopupActivity - OnCreate - Begin");

			base.OnCreate(savedInstanceState);
			productID = Intent.GetLongExtra("ProductID", 0);
			currentQuantity = (Decimal) Intent.GetDoubleExtra("CurrentQuantity", 0);
            allowedQuantity = (Decimal)Intent.GetDoubleExtra("AllowedQuantity", 0);
            promptForNonTank = Intent.GetBooleanExtra("PromptForNonTank", false);

			// Create your application here
			SetContentView(Resource.Layout.DefaultProductQuantityPopupActivity);

			#region Control Definitions & Setup
 
            // The rest of OnCreate and every handler read this product, so the product ID passed
            // in must exist.
            product = DataAccess.Database.Find<Product>(productID);

            if (product.ReverseQuantity)
            {
                // Example: a stored quantity of -3 on a reversed product is shown and edited as 3.
                currentQuantity *= -1;
            }

            txtQuantity = FindViewById<EditText>(Resource.Id.txtQuantity);
			txtQuantity.SetImeActionLabel(Resources.GetText(Resource.String.Enter), ImeAction.Done);
			txtQuantity.EditorAction += txtQuantity_EditorAction;

			txtQuantity.Text = currentQuantity.ToQuantityString(product);

			// With QuantityDecimals of 2 the first limit is 5 + 1 + 2 = 8; with no decimals it is
			// 5. Negative input is accepted unless BlockNegativeQuantities is set.
			new SetInputFilter().Numeric(txtQuantity, 5 + (product.QuantityDecimals > 0 ? 1 + product.QuantityDecimals : 0), product.QuantityDecimals, !DataAccess.HandheldClassSettings.BlockNegativeQuantities);
            txtQuantity.SelectAll();
	
			FindViewById<TextView>(Resource.Id.txtDescription).Text = product.Description;
			FindViewById<TextView>(Resource.Id.txtProductQuantity).Text = Resources.GetString(Resource.String.Quantity) + ":  " + currentQuantity.ToQuantityString(product);

			#endregion

			Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);

			logging.Debug(LoggingType.Debug, "DefaultProductQuantityPopupActivity - OnCreate - End");
		}

		public override void Finish()
		{
			base.Finish();

            logging.Debug(LoggingType.Debug, "DefaultProductQuantityPopupActivity - Finish");
		}

		private void txtQuantity_EditorAction(object sender, TextView.EditorActionEventArgs e)
		{
            ImeAction action = e.ActionId;

            switch (action)
			{
				case ImeAction.Done:
					e.Handled = true;

                    // Both the product flag and the caller's PromptForNonTank extra must be true
                    // to start the two extra prompts; otherwise the quantity is saved at once.
                    if ((product.PromptForNonTankUnits) && (promptForNonTank))
                    {
                        // Grab non-tank quantity
                        InputStringActivity.GetNumber(this, Resource.Id.txtQuantity, Resource.String.NonTankQuantity, 6 - product.QuantityDecimals, product.QuantityDecimals, false, "", true);
                    }
                    else
                    {
                        SaveData();
                    }
                    break;
			}
		}

        private void SaveData()
        {


            Intent resultIntent = new Intent();
            Decimal newQuantity = new Decimal();

            // If the text does not parse, the quantity is 0.
            Decimal.TryParse(txtQuantity.Text, out newQuantity);

            // The limit uses the displayed, already sign-flipped current quantity. Example:
            // allowed 10 and current 4 reject an entry of 15 and show 14 as the maximum; the popup
            // stays open.
            if ((this.allowedQuantity > 0) && (newQuantity > (this.allowedQuantity + this.currentQuantity)))
            {
                //display error
                new AlertDialog.Builder(this).SetMessage(string.Format(GetString(Resource.String.ExceedsTransferQuantity), (this.allowedQuantity + this.currentQuantity).ToQuantityString(product))).SetPositiveButton(Resource.String.OK, (EventHandler<DialogClickEventArgs>)null).Create().Show();
                return;
            }
            else 
            if (product.ReverseQuantity)
            {
                // All three values are negated together so the caller gets them in stored sign. An
                // entry of 5 on a reversed product returns -5.
                newQuantity *= -1;
                nonTankQuantity *= -1;
                fromFullQuantity *= -1;
            }

            resultIntent.PutExtra("NewQuantity", (Double)newQuantity);
            resultIntent.PutExtra("NonTankQuantity", (Double)nonTankQuantity);
            resultIntent.PutExtra("FromFullQuantity", (Double)fromFullQuantity);

            SetResult(Result.Ok, resultIntent);



            Finish();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                case Resource.Id.txtQuantity:
                    if (resultCode == Result.Ok)
                    {
                        // A cancelled non-tank prompt leaves the value unchanged, yet the
                        // from-full prompt still follows.
                        nonTankQuantity = data.GetStringExtra("Input").ToDecimal();
                    }

                    // From Full
                    InputStringActivity.GetNumber(this, Resource.Id.txtDescription, Resource.String.FromFull, 5, product.QuantityDecimals, false, "", true);
                    
                    break;

                case Resource.Id.txtDescription:
                    if (resultCode == Result.Ok)
                    {
                        fromFullQuantity = data.GetStringExtra("Input").ToDecimal();
                    }

                    // SaveData runs whether or not the from-full prompt was cancelled.
                    SaveData();

                    break;
            }
        }

        #region Database Access
        #endregion
    }
}
