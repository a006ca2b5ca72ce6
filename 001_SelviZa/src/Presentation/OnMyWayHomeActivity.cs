/*
 * Plans an on-my-way-home run: it asks the external mapping app which customer stops to visit
 * between the truck's current position and today's route end point. OnCreate requires Android M or
 * later, an installed mapping app and a set end point. It then immediately launches
 * GPSCaptureActivity to get the start position. The alarm toggles, maximum detour and keep-full
 * option are sent with the request. The stops the mapping app returns go to
 * OffRouteConfirmSelectionActivity, and once that screen returns Ok, this one finishes with Ok and
 * an Optimize flag.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using SelviZa.Presentation;
using Newtonsoft.Json;
using SelviZa.Utilities;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/OnMyWayHomeActivity")]
    [SelviZaActivity(TitleResourceId = Resource.String.OnMyWayHomeActivity)]
    public class OnMyWayHomeActivity : SelviZaActivity
    {
        static JsonSerializerSettings JsonSerializerSettings = new JsonSerializerSettings()
        {
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            DateParseHandling = DateParseHandling.DateTimeOffset,
            DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind
        };
        double truckLatitude;
        double truckLongitude;
        /// <summary>
        /// The default detour shown in the up/down control until the driver changes it.
        /// </summary>
        double maxDetour = 3;

        ToggleButton btnAlarmLow, btnAlarmHigh, btnAlarmCritical;
        ToggleButton btnKeepFull;

        NumericUpDownControl nudMaxDetour;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.OnMyWayHome);

            // Because of short-circuit evaluation, the mapping install check runs only on Android
            // M or later.
            bool mapsInstalled = Build.VERSION.SdkInt >= BuildVersionCodes.M && MappingInstall.CheckMappingInstall();

            if (mapsInstalled)
            {
                // An end point counts as set when either of its coordinates is non-zero.
                if (DataAccess.TodaysRouteSettings.EndLatitude != 0 || DataAccess.TodaysRouteSettings.EndLongitude != 0)
                {
                    FindViewById<Button>(Resource.Id.btnGenerate).Click += OnMyWayHomeActivity_Click;

                    btnAlarmLow = FindViewById<ToggleButton>(Resource.Id.btnAlarmLow);
                    btnAlarmHigh = FindViewById<ToggleButton>(Resource.Id.btnAlarmHigh);
                    btnAlarmCritical = FindViewById<ToggleButton>(Resource.Id.btnAlarmCritical);
                    // The critical alarm is always on and cannot be turned off, so critical stops
                    // are always included.
                    btnAlarmCritical.Enabled = false;

                    // The starting state is high and critical on, low off.
                    btnAlarmLow.Checked = false;
                    btnAlarmHigh.Checked = true;
                    btnAlarmCritical.Checked = true;
                    btnAlarmLow.CheckedChange += btnAlarmLow_CheckedChange;
                    btnAlarmHigh.CheckedChange += btnAlarmHigh_CheckedChange;

                    nudMaxDetour = FindViewById<NumericUpDownControl>(Resource.Id.nudMaxDetour);
                    // Allows a range of 0 to 99, with a whole-number mask.
                    nudMaxDetour.MaximumValue = 99;
                    nudMaxDetour.MinimumValue = 0;
                    nudMaxDetour.Mask = "#0";
                    nudMaxDetour.Value = (decimal)maxDetour;
                    nudMaxDetour.ValueClicked += nudMaxDetour_ValueClick;

                    btnKeepFull = FindViewById<ToggleButton>(Resource.Id.btnKeepFull);

                    Intent intent = new Intent(this, typeof(GPSCaptureActivity));
                    intent.PutExtra("ReturnIntent", true);
                    // The truck position is requested straight away. If the capture is cancelled,
                    // truckLatitude and truckLongitude stay 0 and are sent as they are.
                    StartActivityForResult(intent, Resource.Id.btnEditTractorGPS);
                }
                else
                {
                    // Without an end point, pressing OK on the dialog closes this screen.
                    new Android.App.AlertDialog.Builder(this)
                        .SetTitle(Resource.String.StickDestinationMissing)
                        .SetMessage(Resource.String.StickDestinationMissingMessage)
                        .SetNeutralButton(Resource.String.Ok, (sender, e) =>
                        {
                            Finish();
                        }).Create().Show();
                }
            }
            else
            {
                new Android.App.AlertDialog.Builder(this)
                    .SetTitle(Resource.String.PlotStops)
                    .SetMessage(Resource.String.MappingNotInstalled)
                    .SetNeutralButton(Resource.String.Ok, (sender, e) =>
                    {
                        Finish();
                    }).Create().Show();
            }
        }

        /// <summary>
        /// Keeps the alarm toggles nested: turning low on also turns high on.
        /// </summary>
        private void btnAlarmLow_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked)
            {
                btnAlarmHigh.Checked = true;
            }
        }

        /// <summary>
        /// Turning high off also turns low off, so low never stays on without high.
        /// </summary>
        private void btnAlarmHigh_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (!e.IsChecked)
            {
                btnAlarmLow.Checked = false;
            }
        }

        private void nudMaxDetour_ValueClick(Activity activity, decimal value)
        {
            // The entered number comes back in OnActivityResult under the nudMaxDetour request
            // code.
            InputStringActivity.GetNumber(activity, Resource.Id.nudMaxDetour, Resource.String.EnterAmount, 2, 0, false, value.ToString(), true);
        }

        private void OnMyWayHomeActivity_Click(object sender, EventArgs e)
        {
            // Reads the control at generate time, since its value may have been set through the
            // input screen.
            maxDetour = (double)nudMaxDetour.Value;

            Intent intent = new Intent();

            intent.SetComponent(new ComponentName(MappingInstall.MappingPackage, MappingInstall.MappingActivity));

            intent.PutExtra("Mode", 2L);
            intent.PutExtra("StartLatitude", truckLatitude);
            intent.PutExtra("StartLongitude", truckLongitude);
            intent.PutExtra("EndLatitude", (double)DataAccess.TodaysRouteSettings.EndLatitude);
            intent.PutExtra("EndLongitude", (double)DataAccess.TodaysRouteSettings.EndLongitude);
            // Sends the lowest alarm level chosen: 1 when low is on, otherwise 2 when high is on,
            // otherwise 3 for critical only. Under the toggle rules, low being on always means
            // high is on too.
            intent.PutExtra("MinimumAlarm", btnAlarmLow.Checked ? 1 : btnAlarmHigh.Checked ? 2 : 3);
            intent.PutExtra("MaxDetour", maxDetour);
            intent.PutExtra("KeepFullOnly", btnKeepFull.Checked);

            try
            {
                // If the mapping activity cannot be started, the error is logged and the screen
                // stays as it is.
                StartActivityForResult(intent, Resource.Id.btnGenerate);
            }
            catch (Exception ex)
            {
                SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging().Error(Data.Enum.LoggingType.Exception, "Error Opening Plot Stops", ex);
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                case Resource.Id.btnGenerate:
                    {
                        if (resultCode == Result.Ok && data != null)
                        {
                            long[] customerStopIds = data.GetLongArrayExtra("SelectedCustomerStopIds");
                            // An empty selection leaves this screen open so the driver can change
                            // the settings and generate again.
                            if (customerStopIds.Length > 0)
                            {
                                Intent intent = new Intent(this, typeof(OffRouteConfirmSelectionActivity));
                                intent.PutExtra("SelectedCustomerStopIds", customerStopIds);
                                intent.PutExtra("TruckLatitude", truckLatitude);
                                intent.PutExtra("TruckLongitude", truckLongitude);
                                StartActivityForResult(intent, Resource.Id.OnMyWayActivity);
                            }
                        }
                        break;
                    }

                case Resource.Id.OnMyWayActivity:
                    {
                        if (resultCode == Result.Ok)
                        {
                            Intent intent = new Intent();
                            // Optimize is false when the confirm screen returned no data.
                            intent.PutExtra("Optimize", data != null && data.GetBooleanExtra("Optimize", false));
                            SetResult(Result.Ok, intent);
                            Finish();
                        }
                        break;
                    }

                case Resource.Id.nudMaxDetour:
                    {
                        if (resultCode == Result.Ok && data != null)
                        {
                            // The input screen returns a string, which is converted with ToInt
                            // before it is stored.
                            nudMaxDetour.Value = data.GetStringExtra("Input").ToInt();
                        }
                        break;
                    }

                case Resource.Id.btnEditTractorGPS:
                    {
                        if (resultCode == Result.Ok && data != null)
                        {
                            truckLatitude = data.GetDoubleExtra("Latitude", 0);
                            truckLongitude = data.GetDoubleExtra("Longitude", 0);
                        }
                        break;
                    }
            }
        }
    }
}
