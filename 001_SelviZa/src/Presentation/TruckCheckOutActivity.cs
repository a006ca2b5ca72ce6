/*
 * Edits the truck, trailer, control number and starting mileage stored on today's route settings.
 * Each button opens a picker or entry activity with the button's view ID as request code, passing
 * the current value where there is one. OnActivityResult uses that code to decide which field the
 * returned extra goes to, saves the route at once and redraws the labels through ShowRoute.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The morning truck check-out: the truck and trailer taken (TruckListActivity), the control
    /// number (TruckControlNumberActivity) and the starting mileage (TruckMileageActivity), each
    /// kept on today's route as it is given.
    /// </summary>
    [Activity(Label = "@string/TruckCheckOutActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.TruckCheckOutActivity)]
    public class TruckCheckOutActivity : SelviZaActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.TruckCheckOut);
            // Truck and trailer both use TruckListActivity; only the request code separates their
            // results on return, and the trailer request also carries the Trailer extra.
            FindViewById<Button>(Resource.Id.btnTruckNumber).Click += (s, e) => StartActivityForResult(new Intent(this, typeof(TruckListActivity)), Resource.Id.btnTruckNumber);
            FindViewById<Button>(Resource.Id.btnTrailer).Click += (s, e) =>
            {
                var intent = new Intent(this, typeof(TruckListActivity));
                intent.PutExtra("Trailer", true);
                StartActivityForResult(intent, Resource.Id.btnTrailer);
            };
            FindViewById<Button>(Resource.Id.btnControlNumber).Click += (s, e) =>
            {
                var intent = new Intent(this, typeof(TruckControlNumberActivity));
                intent.PutExtra("ControlNumber", DataAccess.TodaysRouteSettings.ControlNumber);
                StartActivityForResult(intent, Resource.Id.btnControlNumber);
            };
            FindViewById<Button>(Resource.Id.btnBeginningMiles).Click += (s, e) =>
            {
                var intent = new Intent(this, typeof(TruckMileageActivity));
                intent.PutExtra("StartingMileage", DataAccess.TodaysRouteSettings.StartingMileage);
                StartActivityForResult(intent, Resource.Id.btnBeginningMiles);
            };
            ShowRoute();
        }

        /// <summary>
        /// Reads the route settings afresh each time, so it shows whatever OnActivityResult has
        /// just saved.
        /// </summary>
        private void ShowRoute()
        {
            var route = DataAccess.TodaysRouteSettings;
            FindViewById<TextView>(Resource.Id.lblTruck).Text = route.TruckNumber;
            FindViewById<TextView>(Resource.Id.lblTrailer).Text = route.TrailerNumber;
            FindViewById<TextView>(Resource.Id.lblControlNumber).Text = route.ControlNumber.ToString();
            FindViewById<TextView>(Resource.Id.lblBeginningMiles).Text = route.StartingMileage.ToString();
        }

        public override void OnBackPressed()
        {
            // Back always returns Ok, because every value was already saved as it was entered.
            SetResult(Result.Ok);
            Finish();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled or empty result leaves the route untouched and unsaved.
            if (resultCode != Result.Ok || data == null)
                return;
            var route = DataAccess.TodaysRouteSettings;
            switch (requestCode)
            {
                case Resource.Id.btnTruckNumber:
                case Resource.Id.btnTrailer:
                    // A missing ID extra reads as 0; if no truck is found the method returns
                    // before saving, so the old truck stays.
                    var truck = DataAccess.Database.Find<Truck>(data.GetLongExtra("ID", 0));
                    if (truck == null)
                        return;
                    if (requestCode == Resource.Id.btnTruckNumber)
                    {
                        route.TruckID = truck.ID;
                        route.TruckNumber = truck.Code;
                    }
                    else
                    {
                        route.TrailerTruckID = truck.ID;
                        route.TrailerNumber = truck.Code;
                    }
                    break;
                case Resource.Id.btnControlNumber:
                    // Missing extras default to 0, which is stored as it is.
                    route.ControlNumber = data.GetIntExtra("ControlNumber", 0);
                    break;
                case Resource.Id.btnBeginningMiles:
                    route.StartingMileage = data.GetIntExtra("Miles", 0);
                    break;
            }
            // Saved on every accepted result, so leaving the screen loses nothing.
            DataAccess.Database.Update(route);
            ShowRoute();
        }
    }
}
