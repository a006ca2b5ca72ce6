/*
 * Lets a checker pick a route from all routes sorted by code and a load date, then opens the truck
 * bays screen in load order mode with those as extras. When that screen returns Ok, the truck
 * inventory is packed into a new RMLive inventory database, which is closed and renamed, and then
 * processed by the RMLive service. A failure at any step shows an alert and keeps the screen open;
 * success closes it. The load date starts as tomorrow and can't be set before today.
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
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using SelviZa.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// A checker's load order for any route: the route and the load date, then the quantities on
    /// the bays screen (TruckBaysActivity in load order mode). Once the user sends it there, the
    /// truck inventory goes to RMLive as the other inventory pushes do.
    /// </summary>
    [Activity(Label = "@string/CreateLoadOrderActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.CreateLoadOrderActivity)]
    public class CreateLoadOrderActivity : SelviZaActivity
    {
        /// <summary>
        /// Kept in the same code order as the spinner's adapter, so the selected position indexes
        /// straight into this list.
        /// </summary>
        private List<RouteMaster> routes;
        private Spinner spnRoute;
        private TextView lblLoadDate;
        /// <summary>
        /// Date part only, one day ahead: a current time of 14:30 gives midnight at the start of
        /// the next day.
        /// </summary>
        private DateTime loadDate = DateHelper.CurrentTime.Date.AddDays(1);

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.CreateLoadOrder);
            routes = DataAccess.Database.Table<RouteMaster>().OrderBy(d => d.Code).ToList();
            spnRoute = FindViewById<Spinner>(Resource.Id.spnRoute);
            spnRoute.Adapter = new FutureRouteAdapter(this, routes);
            lblLoadDate = FindViewById<TextView>(Resource.Id.lblLoadDate);
            // Opens the picker at the current load date; the picker counts months from 0, hence
            // Month - 1.
            lblLoadDate.Click += (s, e) => new DatePickerDialog(this, (a, d) =>
            {
                // A past day chosen in the picker is raised to today, so the load date never falls
                // before the current day.
                loadDate = d.Date < DateHelper.CurrentTime.Date ? DateHelper.CurrentTime.Date : d.Date;
                ShowDate();
            }, loadDate.Year, loadDate.Month - 1, loadDate.Day).Show();
            ShowDate();
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += btnContinue_Click;
        }

        private void ShowDate()
        {
            lblLoadDate.Text = string.Format(GetString(Resource.String.RequestedDateFormat), loadDate.ToShortDateString());
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            // With no route selected, as with an empty route table, the button does nothing.
            if (spnRoute.SelectedItemPosition < 0)
                return;
            var intent = new Intent(this, typeof(TruckBaysActivity));
            intent.PutExtra("EmployeeType", Convert.ToInt32(EmployeeType.Checker));
            intent.PutExtra("TruckLoadType", Convert.ToInt32(TruckLoadType.LoadOrder));
            intent.PutExtra("LoadRoute", routes[spnRoute.SelectedItemPosition].Code);
            // The date travels as a short date string in the current culture, not as a DateTime.
            intent.PutExtra("LoadDate", loadDate.ToShortDateString());
            // The send button's id doubles as the request code that OnActivityResult checks for.
            StartActivityForResult(intent, Resource.Id.btnSendLoad);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode != Resource.Id.btnSendLoad || resultCode != Result.Ok)
                return;
            bool sent = false;
            // Without an RMLive service nothing is sent, and the failure alert shows.
            if (MangoServices.Current.RMLiveService != null)
            {
                string name = RMLive.CreateDatabase(RMLiveDatabaseType.Inventory);
                // An empty name means no database was made, so sent stays false.
                if (name.Length > 0)
                {
                    using (var database = new MangoDatabase(name, MangoDatabase.DatabaseType.RMLive))
                    {
                        TransactionTruckInventory.PrepareDataForTransfer(database);
                        // Closed before the rename, whose result decides whether the service is
                        // asked to process the database.
                        database.Close();
                        sent = MangoDatabase.RenameRMLiveDatabase(database);
                    }
                }
                if (sent)
                    MangoServices.Current.RMLiveService.Process(true, false);
            }
            if (!sent)
                new AlertDialog.Builder(this).SetMessage(Resource.String.FailedToSendLoadOrder).SetPositiveButton(Resource.String.OK, (s, a) => { }).Create().Show();
            else
                Finish();
        }
    }
}
