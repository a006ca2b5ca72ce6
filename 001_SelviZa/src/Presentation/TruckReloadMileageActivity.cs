/*
 * Shows today's reload mileage and lets the driver replace it. The button opens
 * TruckMileageActivity pre-filled with the current value. The result handler stores the returned
 * miles on TodaysRouteSettings, saves them to the database and refreshes the label. A value below
 * the last stop mileage raises a warning but is still saved.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Utility;
using System;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/TruckReloadMileageActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.TruckReloadMileageActivity)]
    public class TruckReloadMileageActivity : MangoMobileActivity
    {
        private TextView lblReloadMileage = null;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.TruckReloadMileage);

            this.lblReloadMileage = FindViewById<TextView>(Resource.Id.lblReloadMileage);
            this.lblReloadMileage.Text = DataAccess.TodaysRouteSettings.ReloadMileage.ToString();

            FindViewById<Button>(Resource.Id.btnReloadMileage).Click += btnReloadMileage_Click;
        }

        private void btnReloadMileage_Click(object sender, EventArgs e)
        {
            var refillMileageIntent = new Intent(this, typeof(TruckMileageActivity));
            refillMileageIntent.PutExtra("ReloadMileage", DataAccess.TodaysRouteSettings.ReloadMileage);
            // The button's resource id doubles as the request code, which OnActivityResult matches
            // to recognise this reply.
            this.StartActivityForResult(refillMileageIntent, Resource.Id.btnReloadMileage);

        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if ((int)resultCode == (int)Result.Ok)
            {
                switch (requestCode)
                {
                    case Resource.Id.btnReloadMileage:
                        // A reply without a Miles extra yields 0, which then goes through the same
                        // warning and save path.
                        var mileage = data.GetIntExtra("Miles", 0);

                        // This is a warning only. With mileage 120 and a last stop at 150 the
                        // dialog shows both numbers, yet 120 is still stored below, because
                        // showing the dialog does not stop execution.
                        if (mileage < DataAccess.TodaysRouteSettings.LastStopMileage)
                        {
                            new AlertDialog.Builder(this)
                            .SetMessage(String.Format(this.GetString(Resource.String.TruckReloadMileageLastMileageWarningMessage), mileage, DataAccess.TodaysRouteSettings.LastStopMileage))
                            .SetPositiveButton(Resource.String.OK, (alertDialogSender, alertDialogEventArgs) => { return; })
                            .Create()
                            .Show();
                        }

                        DataAccess.TodaysRouteSettings.ReloadMileage = mileage;
                        // The settings row is persisted before the label is refreshed, so the
                        // screen shows what was saved.
                        DataAccess.Database.Update(DataAccess.TodaysRouteSettings);
                        this.lblReloadMileage.Text = DataAccess.TodaysRouteSettings.ReloadMileage.ToString();
                        break;
                }
            }
        }
    }
}
