/*
 * Shows today's route ending mileage and lets the user replace it through TruckMileageActivity,
 * started for a result. A returned reading is saved to the database and shown, unless it is below
 * the last stop's mileage, in which case an alert is shown and nothing changes. The last-stop
 * label and check-in button are hidden.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    [SelviZaActivity(TitleResourceId = Resource.String.TruckCheckinActivity)]
    [Activity(Label = "@string/TruckCheckInActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TruckCheckInActivity : SelviZaActivity
    {
        TextView lblLastStopMileage;
        TextView lblEndingMileage;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.TruckCheckInActivity);

            lblLastStopMileage = FindViewById<TextView>(Resource.Id.lblLastStopMileage);
            // This label, despite its ID, shows the ending mileage.
            lblEndingMileage = FindViewById<TextView>(Resource.Id.lblPreTripMileage);
            lblEndingMileage.Text = DataAccess.TodaysRouteSettings.EndingMileage.ToString();

            lblLastStopMileage.Visibility = ViewStates.Gone;

            FindViewById<Button>(Resource.Id.btnCheckIn).Visibility = ViewStates.Gone;

            FindViewById<Button>(Resource.Id.btnEnter).Click += new System.EventHandler(btnEndingMileage_Click);
        }

        private void btnEndingMileage_Click(object sender, System.EventArgs e)
        {
            Intent intent = new Intent(this, typeof(TruckMileageActivity));
            // Sends the stored ending mileage under "EndingMileage".
            intent.PutExtra("EndingMileage", DataAccess.TodaysRouteSettings.EndingMileage);
            // The Enter button's ID is the request code that OnActivityResult checks.
            this.StartActivityForResult(intent, Resource.Id.btnEnter);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Cancelled or other results leave the stored mileage as it is.
            if (resultCode == Result.Ok)
            {
                if (requestCode == Resource.Id.btnEnter)
                {
                    // 0 when the result has no "Miles" extra, which is then checked against the
                    // last stop's mileage like any reading.
                    int miles = data.GetIntExtra("Miles", 0);

                    // A reading below the last stop's mileage shows a warning and is not saved,
                    // for example 950 entered after a last stop of
                    // 1000.
                    if (miles < DataAccess.TodaysRouteSettings.LastStopMileage)
                    {
                        new AlertDialog.Builder(this)
                        .SetMessage(string.Format(GetString(Resource.String.ErrorMileageTooLow), miles, DataAccess.TodaysRouteSettings.LastStopMileage))
                           .SetPositiveButton(Resource.String.OK, (alertDialogSender, alertDialogEventArgs) =>
                           {
                           })
                           .Create()
                           .Show();
                        // Returns before saving, so the stored value and the label keep the old
                        // reading.
                        return;
                    }

                    // Sets the value in memory, writes the settings row to the database, then
                    // refreshes the label from the saved value.
                    DataAccess.TodaysRouteSettings.EndingMileage = miles;
                    DataAccess.Database.Update(DataAccess.TodaysRouteSettings);
                    lblEndingMileage.Text = DataAccess.TodaysRouteSettings.EndingMileage.ToString();
                }
            }

        }
    }
}
