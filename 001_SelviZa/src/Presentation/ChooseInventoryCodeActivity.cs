/*
 * Lets the user pick a returned-goods inventory code from a list and passes it back to the
 * activity that started this screen. OnCreate reads the "SaveMore" flag from the starting intent
 * and loads every InventoryCode whose ReturnedGoods is true from the local database. It shows
 * those codes through InventoryCodesDisplayAdapter. Tapping a row returns that row's Code as
 * "ReturnCode" with result Ok, together with the unchanged "SaveMore" flag, and closes the screen.
 * Back is blocked, so tapping a row is the only way to close this screen.
 */
namespace SelviZa.Presentation
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Views;
    using Android.Widget;

    using SelviZa.Data.Enum;

    using System.Collections.Generic;
    using System.Linq;

    using SelviZa.Common.BusinessLayer.Interface;

    using SelviZa.Presentation;
    using SelviZa.Common.DataLayer.Data;
    using static SelviZa.Common.DataLayer.Utility.DataAccess;

    [Activity(
        Label = "@string/ChooseInventoryCodeActivity",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MangoMobileActivity(
        TitleResourceId = Resource.String.ChooseInventoryCodeActivity)]
    public class ChooseInventoryCodeActivity : MangoMobileActivity
    {
        private ILogging logging = Logging.SetupLogging();

        /// <summary>
        /// Kept so the click handler can map a tapped row position back to its code. The adapter
        /// receives this same list, so positions line up.
        /// </summary>
        private List<InventoryCode> inventoryCodes;
        /// <summary>
        /// Read once in OnCreate and returned unchanged alongside the chosen code.
        /// </summary>
        private bool saveMore;

        /// <summary>
        /// Called when the activity is starting.
        /// </summary>
        /// <param name="savedInstanceState">Bundle passed if given by the system.</param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Log.
            this.logging.Debug(LoggingType.IDN_1006_LOCAL, "ChooseInventoryCodeActivity - OnCreate - Begin", true);

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ChooseInventoryCodeActivity);

            this.saveMore = Intent.GetBooleanExtra("SaveMore", false);

            this.inventoryCodes = Database.Table<InventoryCode>().Where(data => data.ReturnedGoods == true).ToList();

            this.FindViewById<ListView>(Resource.Id.lstInventoryCodes).Adapter = new InventoryCodesDisplayAdapter(this, this.inventoryCodes);
            this.FindViewById<ListView>(Resource.Id.lstInventoryCodes).ItemClick += this.lstInventoryCodes_ItemClick;


            // Log.
            this.logging.Debug(LoggingType.IDN_1006_LOCAL, "ChooseInventoryCodeActivity - OnCreate - End", true);
        }

        /// <summary>
        /// Called when the activity is going to be finished.
        /// </summary>
        public override void Finish()
        {
            base.Finish();
            // Log.
            this.logging.Debug(LoggingType.IDN_1006_LOCAL, "ChooseInventoryCodeActivity - Finish", true);
        }

        private void lstInventoryCodes_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Positions outside the loaded list are ignored. For example, position 5 with 5 codes
            // returns nothing and the screen stays open.
            if ((e.Position >= 0) && (e.Position < this.inventoryCodes.Count))
            {
                Intent intent = new Intent();
                intent.PutExtra("ReturnCode", this.inventoryCodes[e.Position].Code);
                intent.PutExtra("SaveMore", this.saveMore);

                this.SetResult(Result.Ok, intent);
                this.Finish();
            }
        }

        /// <summary>
        /// Base is not called, so Back never closes this screen. A toast with the navigation hint
        /// is shown instead.
        /// </summary>
        public override void OnBackPressed()
        {
            Toast.MakeText(this, Resource.String.NavInfo, ToastLength.Long).Show();
        }
    }
}
