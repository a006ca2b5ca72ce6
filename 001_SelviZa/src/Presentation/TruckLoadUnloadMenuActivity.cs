/*
 * Menu for the truck's load and unload tasks: morning and afternoon loads, reloads, load requests,
 * stock take and transfers. Most buttons do nothing once today's route is uploaded. Load request
 * and take inventory go through LoginActivity first, and OnActivityResult then opens
 * TruckBaysActivity with the matching TruckLoadType. A successful transfer, or a finished
 * transfer-options flow, closes this menu with Result.Ok for its own caller.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Database;
using Android.Content;
using Android.Content.PM;
using Java.Lang;
using Exception = System.Exception;
using SelviZa.Common.DataLayer.Data;
using static Android.Widget.Button;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using EmployeeType = SelviZa.Common.DataLayer.Data.EmployeeType;

namespace SelviZa.Presentation
{
	/*===================================================================*/
	[Activity(Label = "@string/TruckLoadUnloadMenuActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	[SelviZaActivity(TitleResourceId = Resource.String.TruckLoadUnloadMenuActivity)]
	/*===================================================================*/
	public class TruckLoadUnloadMenuActivity : SelviZaActivity
	{
		/*===================================================================*/
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.TruckLoadUnloadMenuLayout);

            ImageButton btnMorning = FindViewById<ImageButton>(Resource.Id.btnMorning);
			btnMorning.Click += btnMorning_Click;

            ImageButton btnAfternoon = FindViewById<ImageButton>(Resource.Id.btnAfternoon);
			btnAfternoon.Click += btnAfternoon_Click;

            ImageButton btnTransfer = FindViewById<ImageButton>(Resource.Id.btnTransfer);
			btnTransfer.Click += btnTransfer_Click;

            ImageButton btnTransferOptions = FindViewById<ImageButton>(Resource.Id.btnTransferOptions);
			btnTransferOptions.Click += btnTransferOptions_Click;

            // Transfer is disabled when there are no TransactionInvoiceHeader rows.
            if (DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>().Count() == 0)
            {
                btnTransfer.Enabled = false;
            }

			// Take inventory gets a click handler only when both the branch and the handheld class
			// allow it; otherwise the button is disabled and has no handler.
			if (DataAccess.BranchSettings.AllowStockTake && DataAccess.HandheldClassSettings.PerpetualInventoryModule)
			{
				Button btnTakeInventory = FindViewById<Button>(Resource.Id.btnTakeInventory);
				btnTakeInventory.Click += btnTakeInventory_Click;
			}
			else
			{
				FindViewById<Button>(Resource.Id.btnTakeInventory).Enabled = false;
			}

			Button btnLoadRequest = FindViewById<Button>(Resource.Id.btnLoadRequest);
			btnLoadRequest.Click += btnLoadRequest_Click;

			ImageButton btnReload = FindViewById<ImageButton>(Resource.Id.btnReload);
			btnReload.Click += btnReload_Click;

			// Invisible hides these buttons but keeps their space in the layout.
			if (DataAccess.HandheldClassSettings.HideLoadInput)
			{
				FindViewById<Button>(Resource.Id.btnLoadRequest).Visibility = ViewStates.Invisible;
				FindViewById<ImageButton>(Resource.Id.btnReload).Visibility = ViewStates.Invisible;
			}

		}

		void btnReload_Click(object sender, EventArgs e)
		{
			// Once the route is uploaded, the tap is ignored.
			if(!DataAccess.TodaysRouteSettings.Uploaded)
				StartActivity(typeof(TruckReloadListActivity));
		}

		/*===================================================================*/
		void btnLoadRequest_Click(object sender, EventArgs e)
		{
			if(!DataAccess.TodaysRouteSettings.Uploaded)
			{
				Intent intent = new Intent(this, typeof(LoginActivity));
				// LoginActivity checks a driver password; a successful result reaches the
				// btnLoadRequest case of OnActivityResult.
				intent.PutExtra("CheckPasswordType", Convert.ToInt32(EmployeeType.Driver));
				StartActivityForResult(intent, Resource.Id.btnLoadRequest);
			}
		}

		/*===================================================================*/
		void btnTakeInventory_Click(object sender, EventArgs e)
		{
			if(!DataAccess.TodaysRouteSettings.Uploaded)
			{
				// When a take-inventory password is set, the user must pass LoginActivity with it.
				// Otherwise OnActivityResult is called directly with Ok and null data, which
				// reaches the same branch a successful login would.
				if(!string.IsNullOrEmpty(DataAccess.HandheldClassSettings.TakeInventoryPassword))
				{
					Intent intent = new Intent(this, typeof(LoginActivity));
					intent.PutExtra("Password", DataAccess.HandheldClassSettings.TakeInventoryPassword);
					StartActivityForResult(intent, Resource.Id.btnTakeInventory);
				}
				else
					OnActivityResult(Resource.Id.btnTakeInventory, Result.Ok, null);
			}
		}
		/*===================================================================*/
		bool IsOkayToUnload()
		{
			// The two-argument overload reports a string resource id through errorID, which is
			// then shown as the dialog message.
			int errorID = 0;

			if(!IsOkayToUnload(false, ref errorID))
			{
				// The dialog only informs; its button does nothing except close it.
				new AlertDialog.Builder(this).
					SetMessage(errorID).
					SetPositiveButton(Resource.String.YesButton, delegate(object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) { }).
					Create().
					Show();

				return false;
			}

			return true;
		}
		/*===================================================================*/
		void btnTransfer_Click(object sender, EventArgs e)
		{
			// A failed unload check stops the transfer, and the dialog explains why.
			if(!IsOkayToUnload())
				return;

			Intent intent = new Intent(this, typeof(TransferActivity));
			intent.PutExtra("TransferType", Convert.ToInt32(TransferType.Normal));
			StartActivityForResult(intent, Resource.Id.btnTransfer);
		}
		/*===================================================================*/
		void btnTransferOptions_Click(object sender, EventArgs e)
		{
			// Transfer options opens without the Uploaded check or the unload check.
			StartActivityForResult(typeof(TransferMenuActivity), Resource.Id.btnTransferOptions);
		}
		/*===================================================================*/
		void btnMorning_Click(object sender, EventArgs e)
		{
			if(!DataAccess.TodaysRouteSettings.Uploaded)
				StartActivity(typeof(MorningLoadMenuActivity));
		}
		/*===================================================================*/
		void btnAfternoon_Click(object sender, EventArgs e)
		{
			if(!DataAccess.TodaysRouteSettings.Uploaded)
				StartActivity(typeof(AfternoonMenuActivity));
		}
		/*===================================================================*/
		protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			switch(requestCode)
			{
				// Each case acts only on Result.Ok, so a cancelled login or transfer leaves the
				// menu as it was.
				case Resource.Id.btnTakeInventory:
					if(resultCode == Result.Ok)
					{
						Intent intent = new Intent(this, typeof(TruckBaysActivity));
						intent.PutExtra("EmployeeType", Convert.ToInt32(SelviZa.Common.DataLayer.Data.EmployeeType.Driver));
						intent.PutExtra("TruckLoadType", Convert.ToInt32(TruckLoadType.TakeInventory));
						StartActivity(intent);
					}
					break;
				case Resource.Id.btnLoadRequest:
					if(resultCode == Result.Ok)
					{
						Intent intent = new Intent(this, typeof(TruckBaysActivity));
						intent.PutExtra("EmployeeType", Convert.ToInt32(SelviZa.Common.DataLayer.Data.EmployeeType.Driver));
						intent.PutExtra("TruckLoadType", Convert.ToInt32(TruckLoadType.AdHoc));
						StartActivity(intent);
					}
					break;
				case Resource.Id.btnTransfer:
					if(resultCode == Result.Ok)
					{
						string message = GetString(Resource.String.TransferSuccessMsg);

						// Without data only the base message is shown; otherwise the route and
						// date extras are filled into a second message after two line separators.
						if (data != null)
						{
							string transferedRoute = data.GetStringExtra("Route");
							string transferedDate = data.GetStringExtra("Date");

							message += Java.Lang.JavaSystem.LineSeparator() + Java.Lang.JavaSystem.LineSeparator() + string.Format(GetString(Resource.String.TransferSuccessMsg2), transferedRoute, transferedDate);
						}

						new AlertDialog.Builder(this).
							SetMessage(message).
							SetCancelable(false).
							SetPositiveButton(Resource.String.YesButton, (senderAlert, args) => { Finish(); }).
							Create().
							Show();
						// The activity finishes once the dialog is confirmed.
						SetResult(Result.Ok);
					}
					break;
				case Resource.Id.btnTransferOptions:
					// The menu also closes when DownloadComplete is set, even if transfer options
					// returned something other than Ok.
					if(resultCode == Result.Ok || SelviZa.Common.BusinessLayer.MobileAdvancedCommunications.DownloadComplete)
					{
						SetResult(Result.Ok);
						Finish();
					}
					break;
			}
		}
	}
}
