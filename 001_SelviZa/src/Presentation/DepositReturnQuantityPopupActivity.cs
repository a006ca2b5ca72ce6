/*
 * Shows a popup for editing a deposit return quantity for one product and returns the new quantity
 * as a double. It reuses the default product quantity layout, so the same view IDs are found here.
 * Products marked ReverseQuantity have their sign flipped for display and flipped back on return.
 * The only exit with a result is the keyboard Done action.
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
	[SelviZaActivity(TitleResourceId = Resource.String.DepositReturnQuantityPopupActivity)]
	[Activity(Label = "@string/DepositReturnQuantityPopupActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	public class DepositReturnQuantityPopupActivity : SelviZaActivity
	{
		#region Local Variables

		private Int64 productID = 0;
		private Decimal currentQuantity = 0;

        private EditText txtQuantity = null;
        private Product product = null;

        private ILogging logging = Logging.SetupLogging();

		#endregion

		protected override void OnCreate(Bundle savedInstanceState)
		{
            logging.Debug(LoggingType.Debug, "DepositReturnQuantityPopupActivity - OnCreate - Begin");

			base.OnCreate(savedInstanceState);
			productID = Intent.GetLongExtra("ProductID", 0);
			// The quantity arrives as a double extra; a missing extra gives 0.
			currentQuantity = (Decimal) Intent.GetDoubleExtra("CurrentQuantity", 0);

			// Create your application here
			SetContentView(Resource.Layout.DefaultProductQuantityPopupActivity);

			#region Control Definitions & Setup

            // The product must exist, since its flags, description and quantity format are read
            // right after.
            product = DataAccess.Database.Find<Product>(productID);

            if (product.ReverseQuantity)
            {
                currentQuantity *= -1;
            }

			txtQuantity = FindViewById<EditText>(Resource.Id.txtQuantity);
			txtQuantity.SetImeActionLabel(Resources.GetText(Resource.String.Enter), ImeAction.Done);
			txtQuantity.EditorAction += txtQuantity_EditorAction;

			txtQuantity.Text = currentQuantity.ToQuantityString(product);

            // A limit of 5 with 0 decimals, so only whole numbers can be typed; negatives are
            // allowed unless BlockNegativeQuantities is set.
            new SetInputFilter().Numeric(txtQuantity, 5, 0, !DataAccess.HandheldClassSettings.BlockNegativeQuantities);
			txtQuantity.SelectAll();
	
			FindViewById<TextView>(Resource.Id.txtDescription).Text = product.Description;
			FindViewById<TextView>(Resource.Id.txtProductQuantity).Text = Resources.GetString(Resource.String.Quantity) + ":  " + currentQuantity.ToQuantityString(product);

			#endregion

			Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);

			logging.Debug(LoggingType.Debug, "DepositReturnQuantityPopupActivity - OnCreate - End");
		}

		public override void Finish()
		{
			base.Finish();

            logging.Debug(LoggingType.Debug, "DepositReturnQuantityPopupActivity - Finish");
		}

		private void txtQuantity_EditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			ImeAction action = e.ActionId;

			switch (action)
			{
				case ImeAction.Done:
					Intent resultIntent = new Intent();
					// An empty box, or text that does not parse as a decimal, returns zero.
					Decimal newQuantity = 0;
					if (txtQuantity.Text.Length > 0 && !Decimal.TryParse(txtQuantity.Text, out newQuantity))
					{
						newQuantity = 0;
					}

                    // Restores the stored sign. Example: a reversed product shown as 2 returns -2.
                    if (product.ReverseQuantity)
                    {
                        newQuantity *= -1;
                    }

					// The result goes back as a double, matching the double extra read in
					// OnCreate.
					resultIntent.PutExtra("NewQuantity", (Double)newQuantity);
					SetResult(Result.Ok, resultIntent);

                    logging.Debug(LoggingType.Debug, "DepositReturnQuantityPopupActivity - New Quantity: " + newQuantity.ToString());
					
					e.Handled = true;

                    Finish();

					break;
			}
		}

        #region Database Access
        #endregion
	}
}
