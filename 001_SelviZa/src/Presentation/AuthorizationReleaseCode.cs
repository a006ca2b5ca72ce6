/*
 * Asks for a release code before a sales or price-change action at a customer stop may go ahead,
 * and returns Result.Ok once a matching code is entered. The "Type" extra picks which of the
 * customer's two codes is expected, and the "CustomerStopID" extra picks the customer. The
 * branch-wide release code, when set, is accepted as well. The check is skipped entirely when the
 * current invoice's stop is the handheld's new-customer stop.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;

using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using Android.Views.InputMethods;
using Android.Views;

namespace SelviZa.Presentation
{
	[Activity(Label = "@string/AuthorizationReleaseCode", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	[MangoMobileActivity(TitleResourceId = Resource.String.RelaseCode)]
	public class AuthorizationReleaseCode : MangoMobileActivity
	{
		private string autorizationCode = "";
		private AuthorizationReleaseCodeType type;
		private EditText txtAuthorizationCode;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

            // This runs before any layout is set, so a new-customer stop is approved with no
            // screen shown.
            if (DataAccess.HandheldClassSettings.NewCustomerStopID == QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID)
            {
				SetResult(Result.Ok);
                Finish();
				return;
            }

            // The int extra is cast straight to the enum, and a missing extra becomes value 0.
            type = (AuthorizationReleaseCodeType) Intent.GetIntExtra("Type", 0);
			long customerStopID = Intent.GetLongExtra("CustomerStopID", 0);
			string title = Intent.GetStringExtra("Title");

			SetContentView(Resource.Layout.AuthorizationReleaseCode);

			CustomerStop customerStop = DataAccess.Database.Find<CustomerStop>(customerStopID);
			Customer customer = DataAccess.Database.Find<Customer>(customerStop.CustomerID);
			// Only the stored code is trimmed, while the typed text is compared as entered: a
			// stored " 123456 " becomes "123456" and is matched by typing 123456.
			autorizationCode = (type == AuthorizationReleaseCodeType.Sales ? customer.ReleaseCodeSales : customer.ReleaseCodePriceChange).Trim();

			if (title.Length > 0)
			{
				FindViewById<TextView>(Resource.Id.textViewTitle).Text = title;
			}

            // The branch setting decides whether the stop's additional account number or the
            // customer's own number is shown.
            FindViewById<TextView>(Resource.Id.lblAccountNum).Text = GetString(Resource.String.Account) + " " + (DataAccess.BranchSettings.UseAdditionalAccountNumber ? customerStop.AdditionalAccountNumber : customer.AccountNumber);
            FindViewById<TextView>(Resource.Id.lblDate).Text = GetString(Resource.String.Delivery) + " " + DataAccess.TodaysRouteSettings.DeliveryDate.ToShortDateString();

			txtAuthorizationCode = FindViewById<EditText>(Resource.Id.txtAuthorizationCode);
			txtAuthorizationCode.SetImeActionLabel("Validate", ImeAction.Done);
			txtAuthorizationCode.EditorAction += txtAuthorizationCode_EditorAction;
			new SetInputFilter().Numeric(txtAuthorizationCode, 6, 0, false); // Default 6 digit code.
			txtAuthorizationCode.SelectAll();

			// Keeps the keyboard up so the code can be typed without first tapping the field.
			Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
        }

		private void txtAuthorizationCode_EditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			ImeAction actionId = e.ActionId;

			// Only the Done action is checked, and other editor actions are ignored.
			if (actionId == ImeAction.Done)
			{
				// The branch code counts only when it is non-blank, so an empty branch setting
				// cannot let an empty entry through.
				if ((txtAuthorizationCode.Text == autorizationCode)
					|| (!string.IsNullOrWhiteSpace(DataAccess.BranchSettings.ReleaseCode) && txtAuthorizationCode.Text == DataAccess.BranchSettings.ReleaseCode))
				{
					Toast.MakeText(this, Resource.String.RelaseCodeSuccess, ToastLength.Short).Show();
					SetResult(Result.Ok);
					Finish();
				}
				else
				{
					// Center bad validation toast.
					Toast customToast = Toast.MakeText(this, Resource.String.ReleaseCodeFail, ToastLength.Short);
					// A wrong code sets no result and leaves the screen open, so the user can try
					// again.
					customToast.SetGravity(GravityFlags.Center, 0, 0);
					customToast.Show();
				}
			}
		}
	}
}
