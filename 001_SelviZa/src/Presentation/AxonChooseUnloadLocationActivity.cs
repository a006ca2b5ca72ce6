/*
 * Lists the unload locations of the company named in the "Company" extra and stores the chosen
 * location's database ID in Data. Data.ReRouteLocationID is used when the "Reroute" extra is true,
 * and Data.UnloadLocationID otherwise. The matching transaction type is set on Data.Transaction. A
 * company with exactly one location is chosen automatically. The file also holds three list
 * adapters that inflate Resource.Layout.SingleItem for each row. The companies and plain-name
 * adapters use the row position as item id. UnloadLocationsAdapter uses each location's database
 * ID, which is what lets this screen store GetItemId directly.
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
	public class AxonChooseUnloadLocationActivity : MangoMobileActivity
	{
		private ListView lstUnloadLocations;
		private Button btnTransfer;
		private ImageButton btnContinue;
		private int locationIndex = -1;
		/// <summary>
		/// Set from the "Reroute" extra; it decides both the transaction type and which Data field
		/// receives the ID.
		/// </summary>
		private bool reroute;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.AxonChooseUnloadLocationCompany);

			var company = Intent.GetStringExtra("Company");
			reroute = Intent.GetBooleanExtra("Reroute", false);

			// Locations are filtered to the given company and sorted by UnloadAt, and that order
			// is what the list shows.
			var locations = DataAccess.Database.Table<AxonUnloadLocation>().Where(data => data.Company == company).OrderBy(data => data.UnloadAt).ToList();

			lstUnloadLocations = FindViewById<ListView>(Resource.Id.lstUnloadLocations);
			lstUnloadLocations.Adapter = new UnloadLocationsAdapter(this, locations);
			lstUnloadLocations.FastScrollEnabled = true;
			lstUnloadLocations.ChoiceMode = ChoiceMode.Single;
			lstUnloadLocations.ItemClick += lstUnloadLocations_ItemClick;
			lstUnloadLocations.SetSelector(Resource.Drawable.ListSelector);

			btnTransfer = FindViewById<Button>(Resource.Id.btnTransfer);
			// The layout is shared with the company screen, which is where Transfer is used, so
			// here it is hidden.
			btnTransfer.Visibility = ViewStates.Invisible;
			btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
			btnContinue.Visibility = ViewStates.Visible;
			btnContinue.Click += btnContinue_Click;
			// Continue stays disabled until a row is clicked, unless the single-location case
			// below fires.
			btnContinue.Enabled = false;

			// Auto continue if only one location was returned.
			if (locations.Count == 1)
			{
				// The index is set first because btnContinue_Click does nothing while
				// locationIndex is below 0.
				locationIndex = 0;
				btnContinue.PerformClick();
			}
		}

		private void btnContinue_Click(object sender, EventArgs e)
		{
			// Guards against a click before any row has been chosen.
			if (locationIndex >= 0)
			{
				Data.Transaction.TransactionType = reroute ? AxonTransactionType.ReRoute : AxonTransactionType.Delivery;
				if (reroute)
				{
					// GetItemId on this adapter returns the location's database ID, not the row
					// position.
					Data.ReRouteLocationID = ((UnloadLocationsAdapter) lstUnloadLocations.Adapter).GetItemId(locationIndex);
				}
				else
				{
					Data.UnloadLocationID = ((UnloadLocationsAdapter) lstUnloadLocations.Adapter).GetItemId(locationIndex);
				}

				SetResult(Result.Ok);
				Finish();
			}
		}

		private void lstUnloadLocations_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			locationIndex = e.Position;
			btnContinue.Enabled = e.Position >= 0;
		}
	}

	/// <summary>
	/// Adapts the company names for the company screen; each item id is simply the row position.
	/// </summary>
	public class UnloadLocationCompaniesAdapter : BaseAdapter<string>
	{
		Android.App.Activity activity;
		System.Collections.Generic.List<string> companies;

		public UnloadLocationCompaniesAdapter(Android.App.Activity activity, System.Collections.Generic.List<string> companies)
		{
			this.activity = activity;
			this.companies = companies;
		}

		public override string this[int position]
		{
			get { return companies[position]; }
		}

		public override int Count
		{
			get { return companies.Count; }
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled row view is reused, and SingleItem is inflated only when none is offered.
			View view = (convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.SingleItem, null));
			view.FindViewById<TextView>(Resource.Id.textViewLocation).Text = companies[position];
			return view;
		}
	}

	/// <summary>
	/// Adapts unload location rows, showing UnloadAt and reporting each row's database ID as its
	/// item id.
	/// </summary>
	public class UnloadLocationsAdapter : BaseAdapter<AxonUnloadLocation>
	{
		Android.App.Activity activity;
		System.Collections.Generic.List<AxonUnloadLocation> locations;

		public UnloadLocationsAdapter(Android.App.Activity activity, System.Collections.Generic.List<AxonUnloadLocation> locations)
		{
			this.activity = activity;
			this.locations = locations;
		}

		public override AxonUnloadLocation this[int position]
		{
			get { return locations[position]; }
		}

		public override int Count
		{
			get { return locations.Count; }
		}

		public override long GetItemId(int position)
		{
			return locations[position].ID;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = (convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.SingleItem, null));
			view.FindViewById<TextView>(Resource.Id.textViewLocation).Text = locations[position].UnloadAt;
			return view;
		}
	}

	/// <summary>
	/// Adapts a plain array of location names, with the row position as item id.
	/// </summary>
	public class LocationsAdapter : BaseAdapter<string>
	{
		Android.App.Activity activity;
		string[] locations;

		public LocationsAdapter(Android.App.Activity activity, string[] locations)
		{
			this.activity = activity;
			this.locations = locations;
		}

		public override string this[int position]
		{
			get { return locations[position]; }
		}

		public override int Count
		{
			get { return locations.Length; }
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = (convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.SingleItem, null));
			view.FindViewById<TextView>(Resource.Id.textViewLocation).Text = locations[position];
			return view;
		}
	}
}
