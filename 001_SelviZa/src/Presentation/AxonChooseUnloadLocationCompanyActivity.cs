/*
 * Shows the first step of picking an Axon destination: a list of companies drawn from all unload
 * locations, plus a Transfer button. Continue opens AxonChooseUnloadLocationActivity for the
 * chosen company. Transfer opens AxonChooseLocationActivity in transfer mode. Each child is
 * started with its own resource id as request code. When either child returns Result.Ok, this
 * screen also returns Result.Ok and closes. The "Reroute" flag is passed through to the child or
 * used to set the transaction type.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
	using static SelviZa.Common.BusinessLayer.Axon;
	[Activity(Label = "@string/AxonChooseUnloadLocationCompanyActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	[MangoMobileActivity(TitleResourceId = Resource.String.AxonChooseUnloadLocationCompany)]
	public class AxonChooseUnloadLocationCompanyActivity : MangoMobileActivity
	{
		private ListView lstUnloadLocations;
		private Button btnTransfer;
		private ImageButton btnContinue;
		private string company = "";
		private bool reroute = false;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.AxonChooseUnloadLocationCompany);

			reroute = Intent.GetBooleanExtra("Reroute", false);

			var locations = DataAccess.Database.Table<AxonUnloadLocation>().OrderBy(data => data.UnloadAt);
			// Distinct collapses a company with several unload locations into a single row.
			var companies = locations.Select(data => data.Company).Distinct().ToList();

			lstUnloadLocations = FindViewById<ListView>(Resource.Id.lstUnloadLocations);
			lstUnloadLocations.Adapter = new UnloadLocationCompaniesAdapter(this, companies);
			lstUnloadLocations.FastScrollEnabled = true;
			lstUnloadLocations.ChoiceMode = ChoiceMode.Single;
			lstUnloadLocations.ItemClick += lstUnloadLocations_ItemClick;
			lstUnloadLocations.SetSelector(Resource.Drawable.ListSelector);

			btnTransfer = FindViewById<Button>(Resource.Id.btnTransfer);
			btnTransfer.Click += btnTransfer_Click;
			btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
			btnContinue.Click += btnContinue_Click;
			// Continue remains disabled until a company row is picked.
			btnContinue.Enabled = false;
		}

		private void btnContinue_Click(object sender, EventArgs e)
		{
			var intent = new Intent(this, typeof(AxonChooseUnloadLocationActivity));
			intent.PutExtra("Company", company);
			intent.PutExtra("Reroute", reroute);
			// The layout id serves as the request code, and OnActivityResult matches it to know
			// the location screen returned.
			StartActivityForResult(intent, Resource.Layout.AxonChooseUnloadLocationCompany);
		}

		private void btnTransfer_Click(object sender, EventArgs e)
		{
			var intent = new Intent(this, typeof(AxonChooseLocationActivity));
			intent.PutExtra("Transfer", true);

			StartActivityForResult(intent, Resource.Id.btnTransfer);
		}

		private void lstUnloadLocations_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// A valid row enables Continue, and anything else clears the chosen company.
			if (e.Position >= 0)
			{
				company = ((UnloadLocationCompaniesAdapter) lstUnloadLocations.Adapter)[e.Position];
				btnContinue.Enabled = true;
			}
			else
			{
				company = "";
				btnContinue.Enabled = false;
			}
		}       

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			switch (requestCode)
			{
				// When returning from the transfer location.
			case Resource.Id.btnTransfer:
				if (resultCode == Result.Ok)
				{
					// In reroute mode a transfer location still yields a ReRoute transaction, so
					// UnloadLocationID is cleared only for a plain transfer.
					Data.Transaction.TransactionType = reroute ? AxonTransactionType.ReRoute : AxonTransactionType.Transfer;

					// Zero UnloadLocationID to indicate a Transfer.
					if (Data.Transaction.TransactionType == AxonTransactionType.Transfer)
					{
						Data.UnloadLocationID = 0;
					}

					SetResult(Result.Ok);
					Finish();
				}
				break;
			case Resource.Layout.AxonChooseUnloadLocationCompany:
				// When returning from AxonChooseUnloadLocationActivity.
				if (resultCode == Result.Ok)
				{
					// Passes the child's Ok on, so the caller of this screen sees one result for
					// the whole two-step choice; any other result keeps this screen open to choose
					// again.
					SetResult(resultCode);
					Finish();
				}
				break;
			}
		}
	}
}
