/*
 * Asks for one odometer reading and hands it back to the caller. OnCreate picks which of the three
 * extras came in (starting first, then reload, else ending), sets the label and prefilled value
 * from it, and records in starting whether this is the starting reading. The Done key then checks
 * the typed number against today's route starting mileage from DataAccess. It either shows a
 * message and stays open, or returns the number under "Miles" with Result.Ok.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Asks the truck's odometer: the starting ("StartingMileage"), reload ("ReloadMileage") or
    /// ending ("EndingMileage") mileage, whichever extra the caller passes with its current value.
    /// Zero is refused, and a reload or ending mileage not above the starting one. Returns "Miles".
    /// </summary>
    [Activity(Label = "@string/TruckMileageActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.TruckMileageActivity)]
    public class TruckMileageActivity : SelviZaActivity
    {
        private EditText txtMileage;
        private bool starting;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.TruckMileage);
            // Only the starting reading skips the comparison with the day's starting mileage in
            // txtMileage_EditorAction.
            starting = Intent.HasExtra("StartingMileage");
            string extra = starting ? "StartingMileage" : Intent.HasExtra("ReloadMileage") ? "ReloadMileage" : "EndingMileage";
            FindViewById<TextView>(Resource.Id.lblMileage).Text = GetString(starting ? Resource.String.EnterTruckBeginningMileageLabel
                : extra == "ReloadMileage" ? Resource.String.EnterTruckReloadMileageLabel : Resource.String.EnterTruckEndingMileageLabel);
            int miles = Intent.GetIntExtra(extra, 0);
            txtMileage = FindViewById<EditText>(Resource.Id.txtMileage);
            // A value of 0, which is also the default when the extra is absent, leaves the box
            // blank instead of showing 0.
            txtMileage.Text = miles == 0 ? "" : miles.ToString();
            new SetInputFilter().Numeric(txtMileage, 7, 0);
            txtMileage.SetImeActionLabel(Resources.GetString(Resource.String.OK), ImeAction.Done);
            txtMileage.EditorAction += txtMileage_EditorAction;
            Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
        }

        private void txtMileage_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId != ImeAction.Done)
                return;
            e.Handled = true;
            int miles;
            // A failed parse leaves miles at 0, so the zero check below refuses an empty or
            // unparsable entry.
            int.TryParse(txtMileage.Text, out miles);
            int startingMileage = DataAccess.TodaysRouteSettings.StartingMileage;
            // Example: with a starting mileage of 12000, an ending reading of 12000 is refused and
            // 12001 is accepted; a starting reading is checked only for zero.
            if (miles == 0 || (!starting && miles <= startingMileage))
            {
                new AlertDialog.Builder(this)
                    .SetMessage(miles == 0 ? GetString(Resource.String.MileageCantBeZero) : string.Format(GetString(Resource.String.MileageMustBeGreaterThanStartingMileage), startingMileage))
                    .SetPositiveButton(Resource.String.OK, (s, a) => { })
                    .Create().Show();
                return;
            }
            var data = new Intent();
            data.PutExtra("Miles", miles);
            SetResult(Result.Ok, data);
            Finish();
        }
    }
}
