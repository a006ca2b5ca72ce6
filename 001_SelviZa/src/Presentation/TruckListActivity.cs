/*
 * Shows the trucks, or only trailers, that the driver can choose from, and returns the chosen
 * truck's ID to the caller. TruckListActivity queries truck rows joined to their truck class into
 * TruckList records. The query filters on the trailer flag, can exclude today's truck, and can
 * limit results to the driver's branches. TruckAdapter renders those records in a ListView, and a
 * tap sends back the ID at the tapped position. The adapter and the activity hold the same list
 * instance, so a row position is also an index into truckList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Database;
using Android.Content;
using Android.Content.PM;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
	/*===================================================================*/
	public class TruckList
	{
		/// <summary>
		/// These property names match the column names in the SELECT of TruckListActivity, so the
		/// two must be changed together.
		/// </summary>
		public long ID { get; set; }
		public string Code { get; set; }
		public string License { get; set; }
		public int DefaultBays { get; set; }
	}

	/*===================================================================*/
	public class TruckAdapter : BaseAdapter
	{
		private List<TruckList> truckList;
		private Activity activity;
		/*===================================================================*/
		public TruckAdapter(Activity activity, List<TruckList> truckList)
		{
			this.activity = activity;
			this.truckList = truckList;
		}
		/*===================================================================*/
		public override int Count
		{
			get { return truckList.Count(); }
		}

		/*===================================================================*/
		public override Java.Lang.Object GetItem(int position)
		{
			// Clicks read truckList by position directly and never go through GetItem.
			return null;
		}

		/*===================================================================*/
		public override long GetItemId(int position)
		{
			// ElementAt throws when the position is outside the list.
			return truckList.ElementAt(position).ID;
		}

		/*===================================================================*/
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// ListView passes a recycled row in convertView when it has one, so inflation only
			// happens for new rows. Every field is rewritten below, so a recycled row shows no
			// values left over from its earlier item.
			View view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.TruckListItem, null);
			TextView txtID = view.FindViewById<TextView>(Resource.Id.txtID);
			TextView txtCode = view.FindViewById<TextView>(Resource.Id.txtCode);
			TextView txtLicense = view.FindViewById<TextView>(Resource.Id.txtLicense);
			TextView txtDefaultBays = view.FindViewById<TextView>(Resource.Id.txtDefaultBays);

			txtID.Text = truckList[position].ID.ToString();
			txtCode.Text = truckList[position].Code;
			txtLicense.Text = truckList[position].License;
			txtDefaultBays.Text = truckList[position].DefaultBays.ToString();

			return view;
		}
	}

	/*===================================================================*/
	[Activity(Label = "@string/TruckListActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	[SelviZaActivity(TitleResourceId = Resource.String.TruckListActivity)]
	/*===================================================================*/
	public class TruckListActivity : SelviZaActivity
	{
		private List<TruckList> truckList;
		private TruckAdapter truckAdapter;
		private bool showTrailers;
		private bool hideCurrentTruck;
		/*===================================================================*/
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.TruckListLayout);

			showTrailers = Intent.GetBooleanExtra("Trailer", false);
			hideCurrentTruck = Intent.GetBooleanExtra("HideCurrentTruck", false);

			List<Object> statementParameters = new List<Object>();

			if(hideCurrentTruck)
			{
				// This parameter has to be added first because the "a.ID <> ?" clause is the first
				// placeholder in the WHERE text.
				statementParameters.Add(DataAccess.TodaysRouteSettings.TruckID);
			}

			Employee employee = DataAccess.Database.Find<Employee>(DataAccess.TodaysRouteSettings.DriverEmployeeID);

			// If no employee row is found, branchList is null and no branch filter is applied.
			string branchList = employee?.BranchList;
			string[] arrayBranchCodes = new string[0];

			if (!string.IsNullOrWhiteSpace(branchList))
			{
				// The raw split array is used only to count placeholders, while the parameters
				// added get trimmed values. For example, "01, 02" produces "?, ?" with the
				// parameters "01" and "02".
				arrayBranchCodes = branchList.Split(',');

				statementParameters.AddRange(arrayBranchCodes.Select(m => m.Trim()));
			}

			// The trailer flag goes last, matching the final "b.isTrailer = ?" placeholder.
			statementParameters.Add(showTrailers);

			// Example: with hideCurrentTruck set and branches "A,B", the WHERE becomes "a.ID <> ?
			// AND  a.BranchCode IN (?, ?) AND b.isTrailer = ?" with the parameters [TruckID, "A",
			// "B", showTrailers]. Trucks with no matching truckClass row have a null isTrailer, so
			// they fail that last test and drop out despite the LEFT JOIN.
			truckList = DataAccess.Database.Query<TruckList>("SELECT a.ID, a.Code, a.License, b.DefaultBays " +
				"FROM truck a " +
				"LEFT JOIN truckClass b " +
				"ON a.TruckClassID == b.ID " +
				"WHERE " + (hideCurrentTruck ? "a.ID <> ?" + " AND " : "")
				+ (arrayBranchCodes.Length > 0 ? " a.BranchCode IN (" + string.Join(", ", arrayBranchCodes.Select(d => "?")) + ") AND " : "")
				+ "b.isTrailer = ? ORDER BY a.Code", statementParameters.ToArray());

			truckAdapter = new TruckAdapter(this, truckList);

			ListView lstTrucks = FindViewById<ListView>(Resource.Id.lstTrucks);
			lstTrucks.FastScrollEnabled = true;
			lstTrucks.Adapter = truckAdapter;
			lstTrucks.ItemClick += OnListItemClick;
		}

		/*===================================================================*/
		private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			Intent data = new Intent();
			// The ID is a long, so the caller must read it with a long getter.
			data.PutExtra("ID", truckList[e.Position].ID);
			SetResult(Result.Ok, data);
			Finish();
		}
		/*===================================================================*/
		public override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();

			// The title is reset here so that trailer mode shows the trailer title. This runs
			// after OnCreate, so showTrailers is already read from the intent.
			Window.SetTitle(GetString(showTrailers ? Resource.String.TrailerSelectionDialogTitle : Resource.String.TruckListActivity));
		}
	}
}
