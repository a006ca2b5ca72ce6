/*
 * Lets the user pick one warehouse from every Warehouse row in the database and returns its ID to
 * the calling activity. Clicking a row records its position and enables the continue button. The
 * continue click puts the chosen ID into a WarehouseID extra, sets Result.Ok and finishes.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.BusinessLayer;

namespace SelviZa.Presentation
{
	[Activity(Label = "@string/ChooseWarehouseActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	[SelviZaActivity(TitleResourceId = Resource.String.SelectWarehouseTitleLabel)]
	public class ChooseWarehouseActivity : SelviZaActivity
	{
		#region Members

		private ChooseWarehouseAdapter adapter;
		private ListView lstWarehouse;
		/// <summary>
		/// -1 means no row has been chosen yet; btnContinue_Click ignores clicks while it holds
		/// that value.
		/// </summary>
		int selectedIndex = -1;
        #endregion

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.ChooseWarehouse);

			adapter = new ChooseWarehouseAdapter(this, DataAccess.Database.Table<Warehouse>().ToList());
			lstWarehouse = FindViewById<ListView>(Resource.Id.lstWarehouse);
			lstWarehouse.Adapter = adapter;
			lstWarehouse.ChoiceMode = ChoiceMode.Single;
			lstWarehouse.ItemClick += ChooseWarehouseActivity_ItemClick;

			ImageButton btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
			// Stays disabled until a row is clicked, so the continue handler normally sees a valid
			// index.
			btnContinue.Enabled = false;
			btnContinue.Click += btnContinue_Click;
		}

        #region Events

        private void btnContinue_Click(object sender, EventArgs e)
		{
            if (selectedIndex > -1)
            {
                Intent data = new Intent();
                // The list position indexes the adapter's list directly, so the extra holds the
                // entity ID of the clicked row.
                data.PutExtra("WarehouseID", adapter[selectedIndex].ID);
                SetResult(Result.Ok, data);
                Finish();
            }
		}

		private void ChooseWarehouseActivity_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			selectedIndex = e.Position;
			FindViewById<ImageButton>(Resource.Id.btnContinue).Enabled = true;
		}
		#endregion

	}
}
