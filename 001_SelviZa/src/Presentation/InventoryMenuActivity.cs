/*
 * Lists the load orders stored in the local database by date and lets the driver receive one. A
 * tap remembers the order in receiving, asks for confirmation when it was already received, then
 * starts TruckLoadOrderReceiveActivity; its Ok result writes the returned LoadReceived value to
 * that order and reloads the list. ShowLoadOrders rebuilds the list from the database both at
 * start and whenever the RMLive service reports processed load orders, an event this activity
 * listens to until it is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The inventory menu: the truck's load orders, each received by tapping it
    /// (TruckLoadOrderReceiveActivity, which books it onto the morning load), and the print of the
    /// load orders received. On opening it asks RMLive for the load orders the office sent since.
    /// </summary>
    [Activity(Label = "@string/InventoryMenuActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.InventoryMenuActivity)]
    public class InventoryMenuActivity : SelviZaActivity
    {
        /// <summary>
        /// Tap positions index into this list, so it must always be the list the current adapter
        /// was built from.
        /// </summary>
        private List<LoadOrder> loadOrders;
        /// <summary>
        /// The order picked on the last tap; if the activity is recreated before the receive screen
        /// returns, this is null and the result is dropped.
        /// </summary>
        private LoadOrder receiving;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.InventoryMenu);
            var lstLoadOrders = FindViewById<ListView>(Resource.Id.lstLoadOrders);
            lstLoadOrders.ItemClick += (s, e) =>
            {
                // Each tap overwrites the choice, even when the driver then answers No.
                receiving = loadOrders[e.Position];
                if (receiving.LoadReceived == LoadReceivedType.No)
                    Receive();
                else
                    new AlertDialog.Builder(this).SetMessage(Resource.String.LoadOrderAlreadyReceivedPrompt)
                        .SetPositiveButton(Resource.String.GenericYes, (a, b) => Receive())
                        .SetNegativeButton(Resource.String.GenericNo, (a, b) => { })
                        .Create().Show();
            };
            FindViewById<ImageButton>(Resource.Id.btnPrint).Click += (s, e) => new PrintLoadOrdersReport().InitializePrint(this);
            ShowLoadOrders();
            // The office's newer load orders: RMLive fetches them, then the list is shown again.
            if (MangoServices.Current.RMLiveService != null)
            {
                MangoServices.Current.RMLiveService.RunLoadOrdersProcessed += RMLiveService_RunLoadOrdersProcessed;
                // The handler is attached before Process starts, so a completion raised quickly is
                // not missed.
                MangoServices.Current.RMLiveService.Process(false, true);
            }
        }

        private void RMLiveService_RunLoadOrdersProcessed(object sender, EventArgs e)
        {
            // The event may arrive off the UI thread, so the list is rebuilt on the UI thread.
            RunOnUiThread(ShowLoadOrders);
        }

        protected override void OnDestroy()
        {
            // Detaching keeps the service from calling into this activity after it is closed.
            if (MangoServices.Current.RMLiveService != null)
                MangoServices.Current.RMLiveService.RunLoadOrdersProcessed -= RMLiveService_RunLoadOrdersProcessed;
            base.OnDestroy();
        }

        private void ShowLoadOrders()
        {
            // Re-reads every load order each time, so statuses saved here or by RMLive appear.
            loadOrders = DataAccess.Database.Table<LoadOrder>().OrderBy(d => d.Date).ToList();
            FindViewById<ListView>(Resource.Id.lstLoadOrders).Adapter = new TextListAdapter<LoadOrder>(this, loadOrders,
                d => d.OrderNumber + "  " + d.Date.ToShortDateString() + "  " + d.LoadReceived);
        }

        private void Receive()
        {
            var intent = new Intent(this, typeof(TruckLoadOrderReceiveActivity));
            intent.PutExtra("OrderNumber", receiving.OrderNumber);
            // The button id serves only as the request code matched in OnActivityResult.
            StartActivityForResult(intent, Resource.Id.btnReceive);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == Resource.Id.btnReceive && resultCode == Result.Ok && receiving != null)
            {
                // A result without the extra yields 0 cast to LoadReceivedType.
                receiving.LoadReceived = (LoadReceivedType)data.GetIntExtra("LoadReceivedType", 0);
                DataAccess.Database.Update(receiving);
                ShowLoadOrders();
            }
        }
    }
}
