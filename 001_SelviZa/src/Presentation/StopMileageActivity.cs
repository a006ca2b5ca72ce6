/*
 * Collects a stop's odometer reading from one numeric field and checks it when the user presses
 * Done. A valid reading is recorded on the current invoice and in today's route settings. A
 * FirstStopMileage intent extra marks the route's first stop, whose reading must be higher than
 * the route's starting mileage. On success the settings are saved, the activity returns Result.Ok
 * and closes. On a rejected entry an alert is shown and the screen stays open.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Views.InputMethods;
using static SelviZa.BusinessLayer.InputFilters;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Data.Enum;


namespace SelviZa.Presentation
{
    [Activity(Label = "@string/StopMileageActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.Activity_Dialog_StopMileage_Title)]
    public class StopMileageActivity : MangoMobileActivity
    {
        private EditText txtStopMileage;

        /// <summary>
        /// Set from the intent extra in OnCreate; it is false when the caller does not pass it.
        /// </summary>
        private bool firstStopMileage;

        private ILogging logging = Logging.SetupLogging();

        protected override void OnCreate(Bundle bundle)
        {
            logging.Debug(LoggingType.UserAction, "StopMileageActivity - OnCreate - Begin");

            base.OnCreate(bundle);

            firstStopMileage = Intent.GetBooleanExtra("FirstStopMileage", false);

            SetContentView(Resource.Layout.StopMileageRoute);

            txtStopMileage = FindViewById<EditText>(Resource.Id.EditTextStopMileage);

            txtStopMileage.SetFilters(new IInputFilter[] { new InputFilterNumericMask(10) });

            txtStopMileage.SetImeActionLabel(Resources.GetString(Resource.String.strIMEActionDone), ImeAction.Done);

            txtStopMileage.EditorAction += txtStopMileage_EditorAction;

            // The field starts out holding the mileage already on the invoice header.
            txtStopMileage.Text = QuickEntryInvoice.Instance.CustomerInvoice.Header.Mileage.ToString();
            // SetFilters replaces the whole filter set, so this mask, not the one set earlier,
            // applies while the user types.
            txtStopMileage.SetFilters(new IInputFilter[] { new InputFilterNumericMask(6, 0, false) });

            // Keeps the soft keyboard open so the Done key is available at once.
            Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);

            logging.Debug(LoggingType.UserAction, "StopMileageActivity - OnCreate - End");
        }

        public override void Finish()
        {
            // Logging follows base.Finish, which also runs when the Done handler closes the
            // screen.
            base.Finish();

            logging.Debug(LoggingType.UserAction, "StopMileageActivity - Finish");
        }

        private void txtStopMileage_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            var currentAction = e.ActionId;

            switch (currentAction)
            {
                // Only the Done action is handled; other editor actions fall through to the
                // default case untouched.
                case ImeAction.Done:

                    int sMileage = 0;

                    // Text that does not parse leaves the value at 0, so empty or invalid input is
                    // treated as a missing entry.
                    int.TryParse(txtStopMileage.Text, out sMileage);

                    if (sMileage == 0)
                    {

                        // The OK button's handler is empty, so it only dismisses the alert and
                        // leaves the field open for correction.
                        var alert = new AlertDialog.Builder(this)
                        .SetMessage(Resource.String.strMileageEntryMissing)
                        .SetPositiveButton(Resource.String.strOkay, delegate
                        {

                        });

                        Dialog dialog = alert.Create();

                        dialog.Show();
                        return;
                    }

                    // On the first stop the reading must be strictly above the starting mileage.
                    // For example, with a start of 1200, an entry of 1200 is rejected and 1201 is
                    // accepted.
                    if (firstStopMileage && sMileage <= TodaysRouteSettings.StartingMileage)
                    {

                        var alert = new AlertDialog.Builder(this)
                        .SetMessage(Resource.String.strMileageEntryStop)
                        .SetPositiveButton(Resource.String.strOkay, delegate
                        {

                        });

                        Dialog dialog = alert.Create();

                        dialog.Show();
                        return;
                    }
                    else
                    {

                        e.Handled = true;
                        // The header mileage is written first, and the route settings fields below
                        // copy it.
                        QuickEntryInvoice.Instance.CustomerInvoice.Header.Mileage = sMileage;

                        // Save the entry and close
                        TodaysRouteSettings.LastStopMileage = QuickEntryInvoice.Instance.CustomerInvoice.Header.Mileage;
                        TodaysRouteSettings.MileageEntered = true;

                        if (firstStopMileage)
                        {
                            TodaysRouteSettings.FirstStopMileage = QuickEntryInvoice.Instance.CustomerInvoice.Header.Mileage;
                        }

                        // Ending mileage is updated at each stop unless the handheld class
                        // collects it at end of day.
                        if (HandheldClassSettings.EndOfDayMileageEntry != EndOfDayMileageEntryType.EndOfDay)
                        {
                            TodaysRouteSettings.EndingMileage = QuickEntryInvoice.Instance.CustomerInvoice.Header.Mileage;
                        }

                        // All the route-setting changes above are stored in one save, before the
                        // result is set and the screen closes.
                        Database.SaveItem(TodaysRouteSettings);

                        SetResult(Result.Ok);

                        Finish();
                        return;
                    }

                default:
                    break;
            }
        }
    }
}
