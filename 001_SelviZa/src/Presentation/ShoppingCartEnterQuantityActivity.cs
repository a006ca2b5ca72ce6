/*
 * Shows a product's description and its current cart quantity, takes a numeric quantity and
 * returns it to the calling activity as a result. OnCreate reads the ProductID and CurrentQty
 * extras, loads the product, and wires the save, save-more and keyboard Done handlers. Each save
 * path with non-empty input sets an Ok result holding Quantity as a double and finishes; Back
 * finishes with Canceled and no data.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using System;

namespace SelviZa.Presentation
{
	[MangoMobileActivity(TitleResourceId = Resource.String.ShoppingCartEnterQuantityActivity)]
    [Activity(Label = "@string/ShoppingCartEnterQuantityActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	public class ShoppingCartEnterQuantityActivity : MangoMobileActivity
	{
		// To be set on activity startup
		private long productID;

		// Inputs
		private EditText txtQty;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Get caller-supplied parameters
			productID = Intent.GetLongExtra("ProductID", 0);
			// The extra arrives as a double and is held as a decimal; a missing extra gives 0,
			// which is treated the same as nothing in the cart below.
			decimal currentQty = Convert.ToDecimal(Intent.GetDoubleExtra("CurrentQty", 0));

			var product = DataAccess.Database.Find<Product>(productID);

			// Set our view from the "main" layout resource
			SetContentView(Resource.Layout.ShoppingCartEnterQuantityLayout);

			var lblDescription = FindViewById<TextView>(Resource.Id.lblDescription);
			var lblCurrentQty = FindViewById<TextView>(Resource.Id.lblCurrentQty);
			FindViewById<TextView>(Resource.Id.lblCaption).Text = GetString(Resource.String.EnterQuantity);

			// Hide stuff we don't need
			FindViewById<LinearLayout>(Resource.Id.operationPasswordLayout).Visibility = Android.Views.ViewStates.Invisible;
			FindViewById<TextView>(Resource.Id.lblPasswordError).Visibility = Android.Views.ViewStates.Invisible;

			lblDescription.Text = product.Description;

			// Gone rather than Invisible, so the empty label takes no space in the layout.
			if (currentQty == decimal.Zero)
			{
				lblCurrentQty.Visibility = Android.Views.ViewStates.Gone;
			}
			else
			{
				lblCurrentQty.Text = String.Format(GetString(Resource.String.CurrentlysInCart), currentQty);
			}

			// Controls' logic
			txtQty = FindViewById<EditText>(Resource.Id.txtAmount);
			// Both limits come from the product's quantity decimals, e.g. 2 decimals passes 7 and
			// 2.
			new SetInputFilter().Numeric(txtQty, 5 + product.QuantityDecimals, product.QuantityDecimals);
			txtQty.SetImeActionLabel(Resources.GetText(Resource.String.ok), Android.Views.InputMethods.ImeAction.Done);
			txtQty.EditorAction += txtQty_EditorAction;

			// Show 
			FindViewById<LinearLayout>(Resource.Id.numericEntryLayout).Visibility = Android.Views.ViewStates.Visible;

			FindViewById<ImageButton>(Resource.Id.btnSave).Click += btnSave_Click;

			// Handsfree Support 
			if (DataAccess.HandheldClassSettings.ScannerType == ScannerType.SX4)
			{
				// On an SX4 scanner only plain save stays available.
				FindViewById<ImageButton>(Resource.Id.btnSaveMore).Visibility = Android.Views.ViewStates.Invisible; // Handsfree has no more button
			}
			else
			{
				FindViewById<ImageButton>(Resource.Id.btnSaveMore).Click += btnSaveMore_Click;
			}

			Window.SetSoftInputMode(Android.Views.SoftInput.StateAlwaysVisible);
		}

		private void btnSaveMore_Click(object sender, EventArgs e)
		{
			// Empty input is ignored and the activity stays open.
			if (txtQty.Text != "")
			{
				var intent = new Android.Content.Intent();
				intent.PutExtra("Quantity", Convert.ToDouble(txtQty.Text));
				// Tells the caller the user wants to keep entering items after this one.
				intent.PutExtra("SaveMore", true);
				SetResult(Result.Ok, intent);

				Finish();
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			if (txtQty.Text != "")
			{
				var intent = new Android.Content.Intent();
				intent.PutExtra("Quantity", Convert.ToDouble(txtQty.Text));
				SetResult(Result.Ok, intent);

				Finish();
			}
		}

		public override void OnBackPressed()
		{
			// No intent is attached, so the caller gets no Quantity extra.
			SetResult(Result.Canceled);

			Finish();
		}

		private void txtQty_EditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			var actionId = e.ActionId;

			switch (actionId)
			{
				case Android.Views.InputMethods.ImeAction.Done:
					// The keyboard's Done key behaves like plain save, never save-more; marking it
					// handled stops the default editor action.
					btnSave_Click(this, null);
					e.Handled = true;
					break;
			}
		}
	}
}
