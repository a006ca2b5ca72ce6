/*
 * Lets the user choose a load location for the current Axon stop, either from the autocomplete box
 * or by picking a list row and pressing Continue. Both paths end in SetAxonLocationID. It turns
 * the chosen name into a location ID and stores it in Data.TransferLocationID when the "Transfer"
 * extra is true, or in Data.LocationID otherwise. It then returns Result.Ok. The RM Live service
 * is paused while the screen is open. The overridden Finish resumes it only if that pause reported
 * success.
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
using SelviZa.Utilities;

namespace SelviZa.Presentation
{
	using static SelviZa.Common.BusinessLayer.Axon;
	[Activity(Label = "@string/AxonChooseLocationActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	[MangoMobileActivity(TitleResourceId = Resource.String.AxonChooseLocation)]
	public class AxonChooseLocationActivity : MangoMobileActivity
	{
		private AutoCompleteTextView txtLocation;
		private ListView lstLocations;
		private ImageButton btnContinue;
		/// <summary>
		/// Records whether Pause returned true, so Finish resumes only a pause this screen actually
		/// made.
		/// </summary>
		private bool pauseSucceeded;
		/// <summary>
		/// Stays -1 until a list row is picked, and Continue stays disabled until then.
		/// </summary>
		private int locationIndex = -1;
		private bool transfer;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.AxonChooseLocation);

			transfer = Intent.GetBooleanExtra("Transfer", false);

			CustomerStop customerStop = DataAccess.Database.Find<CustomerStop>(Data.CustomerStopID);
			if (customerStop != null)
			{
				FindViewById<TextView>(Resource.Id.lblCustomerName).Text = customerStop.Name;
			}

			txtLocation = FindViewById<AutoCompleteTextView>(Resource.Id.txtLocation);

			// Both adapters are built from the same LoadAt-ordered array, so a list position maps
			// straight to a name.
			var locations = DataAccess.Database.Table<AxonLocation>().Where(data => data.CustomerStopID == Data.CustomerStopID).OrderBy(data => data.LoadAt);
			var locationsArray = locations.Select(data => data.LoadAt).ToArray();
			txtLocation.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, locationsArray);
			txtLocation.SetImeActionLabel(Resources.GetString(Resource.String.Next), Android.Views.InputMethods.ImeAction.None);
			txtLocation.ItemClick += txtLocation_ItemClick;

			lstLocations = FindViewById<ListView>(Resource.Id.lstLocations);
			lstLocations.Adapter = new LocationsAdapter(this, locationsArray);
			lstLocations.ItemClick += lstLocations_ItemClick;
			lstLocations.FastScrollEnabled = true;
			lstLocations.ChoiceMode = ChoiceMode.Single;
			lstLocations.SetSelector(Resource.Drawable.ListSelector);

			btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
			btnContinue.Enabled = false;
			btnContinue.Click += btnContinue_Click;

			// Pause RM Live.
			pauseSucceeded = MangoServices.Current.RMLiveService != null ? MangoServices.Current.RMLiveService.Pause() : false;
		}

		private void btnContinue_Click(object sender, EventArgs e)
		{
			// locationIndex is a position in the same array the list shows.
			string location = ((LocationsAdapter) lstLocations.Adapter)[locationIndex];

			SetAxonLocationID(location);
		}

		protected override void OnResume()
		{
			base.OnResume();

			txtLocation.RequestFocus();

			// Runs on every resume, so returning to the screen brings the keyboard back.
			Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
		}

		/// <summary>
		/// Overriding Finish puts the RM Live resume on the path every Finish call takes, including
		/// the one in SetAxonLocationID.
		/// </summary>
		public override void Finish()
		{
			// Resume RM Live.
			if (pauseSucceeded && MangoServices.Current.RMLiveService != null)
			{
				MangoServices.Current.RMLiveService.Resume();
			}

			base.Finish();
		}

		private void lstLocations_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			locationIndex = e.Position;
			btnContinue.Enabled = e.Position >= 0;
		}

		private void txtLocation_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// The position refers to the autocomplete adapter's current, possibly filtered, list,
			// so the name is read from that adapter rather than from the array.
			string location = ((ArrayAdapter<string>) txtLocation.Adapter).GetItem(e.Position);

			SetAxonLocationID(location);
		}

		private void SetAxonLocationID(string location)
		{
			// The lookup is by name within the current stop. No match stores 0.
			AxonLocation loc = DataAccess.Database.Find<AxonLocation>(data => data.CustomerStopID == Data.CustomerStopID && data.LoadAt == location);

			if (transfer)
			{
				Data.TransferLocationID = (loc == null ? 0 : loc.ID);
			}
			else
			{
				Data.LocationID = (loc == null ? 0 : loc.ID);
			}

			// The ID is stored in Data before the result is set, so the caller can read it once
			// the result arrives.
			SetResult(Result.Ok);
			Finish();
		}
	}
}
