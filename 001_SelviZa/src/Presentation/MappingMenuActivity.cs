/*
 * Shows a portrait menu that opens a separately installed mapping add-on to view all stops or all
 * trucks, returns to navigation, or starts route optimization. Each button appears only when the
 * device's Android version, the add-on's validation and the handheld settings allow it. If the
 * add-on fails validation when the menu is created, the user is offered a download through
 * TransferActivity. OnActivityResult installs the downloaded add-on, and install or uninstall
 * status comes back through OnNewIntent, which can re-run ShowButtons or start the install again.
 * Stop results from the map open QuickEntryActivity, and optimization results pass a start
 * latitude and longitude to Optimization.OptimizeStops.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Data.Enum;
using SelviZa.Utilities;
using Android.Content.PM;
using Newtonsoft.Json;
using SelviZa.Common.DataLayer.Utility;
using Android.Content;

namespace SelviZa.Presentation
{
    /// <summary>
    /// With SingleTop, an intent sent to this activity while it is on top goes to OnNewIntent
    /// instead of creating a new instance, and that is the path the install and uninstall status
    /// intents take.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop, Label = "@string/MappingMenuActivity")]
    [MangoMobileActivity(TitleResourceId = Resource.String.MappingMenu)]
    public class MappingMenuActivity : MangoMobileActivity
    {
        /// <summary>
        /// Class logger
        /// </summary>
        private ILogging logging = Logging.SetupLogging();

        #region OnCreate Method

        /// <summary>
        /// Called when the activity is starting
        /// </summary>
        /// <param name="bundle">The bundle information of the most recently supplied data</param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            //Display the layout
            SetContentView(Resource.Layout.MappingMenuActivity);

            //Retrieve and configure the view map button
            Button btnViewMap = FindViewById<Button>(Resource.Id.MappingMenuActivity_btnViewMap);
            // The view map button is wired on every create, while the other buttons are wired or
            // hidden in ShowButtons.
            btnViewMap.Click += btnViewMap_Click;

            //Validate which buttons can be displayed on the screen
            ShowButtons();

            // Runs after ShowButtons, so the map buttons are already hidden when this prompt
            // appears; the validator shows no dialogs of its own, leaving this one as the only
            // prompt.
            if (!MappingInstall.ValidateMappingVersion(false, false))
            {
                // Cancel does nothing, so the menu stays open with the map buttons hidden.
                new AlertDialog.Builder(this)
                    .SetTitle(Resource.String.BadInstall)
                    .SetMessage(Resource.String.ReinstallMapping)
                    .SetPositiveButton(Resource.String.Ok, (sender, e) =>
                    {
                        //Initiate the transfer activity
                        Intent transferIntent = new Intent(this, typeof(TransferActivity));
                        transferIntent.PutExtra("TransferType", (int)TransferType.DownloadMap);
                        // The downloaded add-on is installed in OnActivityResult; the installer's
                        // result comes back through OnNewIntent.
                        StartActivityForResult(transferIntent, Resource.Id.RESULT_DOWNLOAD_MAP);
                    }).SetNegativeButton(Resource.String.Cancel, (sender, e) =>
                    {

                    }).Create().Show();
            }
        }

        #endregion

        /// <summary>
        ///     Shows the buttons for the particular truck
        /// </summary>
        private void ShowButtons()
        {
            // Both map buttons need API level 23 (Marshmallow) or later and a valid add-on;
            // because && short-circuits, the add-on is not validated on older devices.
            bool canDisplayButtons = Build.VERSION.SdkInt >= BuildVersionCodes.M
                                     && MappingInstall.ValidateMappingVersion(false, false);

            if (canDisplayButtons)
            {
                //Hook up the button listeners
                var viewAllStopsOnMapButton =
                    FindViewById<Button>(Resource.Id.MappingMenuActivity_btnViewAllStopsOnMap);

                // Removing a handler that is not attached does nothing in a C# event, so this pair
                // leaves exactly one listener, even when ShowButtons runs again after an install.
                viewAllStopsOnMapButton.Click -= btnViewAllStopsOnMap_Click;
                viewAllStopsOnMapButton.Click += btnViewAllStopsOnMap_Click;
                viewAllStopsOnMapButton.Visibility = ViewStates.Visible;

                // The trucks button follows its own block setting, so it can be Gone while the
                // stops button shows.
                if (!HandheldClassSettings.BlockViewAllTrucks)
                {
                    var viewAllTrucksOnMap =
                        FindViewById<Button>(Resource.Id.MappingMenuActivity_btnViewAllTrucksOnMap);

                    viewAllTrucksOnMap.Click -= btnViewAllTrucksOnMap_Click;
                    viewAllTrucksOnMap.Click += btnViewAllTrucksOnMap_Click;
                    viewAllTrucksOnMap.Visibility = ViewStates.Visible;
                }
                else
                {
                    var viewAllTrucksOnMap =
                        FindViewById<Button>(Resource.Id.MappingMenuActivity_btnViewAllTrucksOnMap);

                    viewAllTrucksOnMap.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                // Only visibility changes here, and handlers attached by an earlier call stay
                // attached to the now hidden buttons.
                var viewAllStopsOnMapButton =
                    FindViewById<Button>(Resource.Id.MappingMenuActivity_btnViewAllStopsOnMap);

                viewAllStopsOnMapButton.Visibility = ViewStates.Gone;

                var viewAllTrucksOnMap = FindViewById<Button>(Resource.Id.MappingMenuActivity_btnViewAllTrucksOnMap);

                viewAllTrucksOnMap.Visibility = ViewStates.Gone;
            }

            // This check does not depend on the map check above; the enum is compared as an int,
            // so MangoCore and any higher level pass unless optimization is blocked.
            if (HandheldClassSettings.MangoMappingLevel >= (int)MangoMappingLevel.MangoCore && !HandheldClassSettings.BlockRouteOptimization)
            {
                Button btnOptimizeRemainingStops =
                        FindViewById<Button>(Resource.Id.MappingMenuActivity_btnOptimizeRemainingStops);

                // This branch sets no visibility, so the button keeps the visibility it already
                // has.
                btnOptimizeRemainingStops.Click -= btnOptimizeRemainingStops_Click;
                btnOptimizeRemainingStops.Click += btnOptimizeRemainingStops_Click;
            }
            else
            {
                var btnOptimizeRemainingStops =
                    FindViewById<Button>(Resource.Id.MappingMenuActivity_btnOptimizeRemainingStops);

                btnOptimizeRemainingStops.Visibility = ViewStates.Gone;
            }
        }

        #region OnActivityResult

        /// <summary>
        /// Called when an activity you launched exits
        /// </summary>
        /// <param name="requestCode">The integer request code</param>
        /// <param name="resultCode">The integer result code</param>
        /// <param name="data">The intent that is returning to this activity</param>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                // Only Result.Ok starts the install; a cancelled or failed download leaves the map
                // buttons hidden.
                case Resource.Id.RESULT_DOWNLOAD_MAP:
                    if (resultCode == Result.Ok)
                        MappingInstall.InstallMapping(this);
                    break;
                // Both request codes expect a start point in the returned extras; when the extras
                // are missing, each value defaults to 0.
                case Resource.Integer.stops_activity:
                case Resource.Id.REQUEST_OPTIMIZATION_FAILED:
                    if (((int)resultCode == (int)Result.Ok) && data != null)
                    {
                        double latitudeToUse = data.GetDoubleExtra("Latitude", 0);
                        double longitudeToUse = data.GetDoubleExtra("Longitude", 0);

                        // The pair 0,0 ends the case without optimizing; a pair such as 40.7,
                        // -74.0 goes to OptimizeStops.
                        if (latitudeToUse == 0 && longitudeToUse == 0)
                        {
                            break;
                        }

                        Optimization.OptimizeStops(this, latitudeToUse, longitudeToUse);
                    }
                    break;
                // The request code is the stops button's id, reused by PlotStops, so this case
                // handles the map's stop selection.
                case Resource.Id.MappingMenuActivity_btnViewAllStopsOnMap:
                    if (((int)resultCode == (int)Result.Ok) && data != null)
                    {
                        //If User Gets Mapping does something, attempt to navigate them to appropriate screen
                        long scheduledStopId = data.GetLongExtra("ScheduledStopId", 0);

                        // An id of 0, the default when the extra is missing, opens nothing.
                        if (scheduledStopId > 0)
                        {
                            //Fetch the scheduled stop
                            ScheduledStop scheduledStop = Database.Find<ScheduledStop>(scheduledStopId);

                            // A serviced stop opens for editing and is keyed by the scheduled
                            // stop's ID, while an unserviced stop opens as a sale keyed by its
                            // CustomerStopID.
                            if (scheduledStop.Serviced)
                            {
                                QuickEntryActivity.ServiceCustomer
                                    (this, ServiceType.Edit, scheduledStop.ID, HandheldClassSettings.SalesType);
                            }
                            else
                            {
                                QuickEntryActivity.ServiceCustomer
                                    (this, ServiceType.Sale, scheduledStop.CustomerStopID, HandheldClassSettings.SalesType);
                            }
                        }
                    }
                    break;
                // The stops map opens again whatever the result code is.
                case Resource.Id.RESULT_INSTALL_MAPPING:
                    PlotStops();
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Route Optimization Event Handling Methods

        /// <summary>
        ///     Optimize stops when the Optimize Remaining Stops button is pressed.
        /// </summary>
        private void btnOptimizeRemainingStops_Click(object sender, EventArgs e)
        {
            // The dialog is not cancelable, so the back key and taps outside it do not dismiss it;
            // the user must pick OK or Cancel.
            new AlertDialog.Builder(this)
                .SetMessage(Resource.String.TransferQuestionOptimizeRoute)
                .SetPositiveButton(Resource.String.Ok, (alertDialogSender, alertDialogEventArgs) =>
                {
                    // The pair 0,0 is sent here, which OnActivityResult never forwards.
                    Optimization.OptimizeStops(this, 0, 0);
                })
                .SetCancelable(false)
                .SetNegativeButton(Resource.String.Cancel, (alertDialogSender, alertDialogEventArgs) => { })
                .Create().Show();
        }

        #endregion

        #region Finish Override

        /// <summary>
        /// Called when the user when the user presses the back or up button
        /// </summary>
        public override void Finish()
        {
            // While optimization runs, Finish aborts it and the activity stays open; it closes
            // only on a later Finish, once InOptimization is false.
            if (Optimization.InOptimization)
            {
                Optimization.AbortOptimization(this);
                return;
            }

            base.Finish();
        }

        #endregion

        #region Mapping Buttons

        /// <summary>
        ///     Called from view all stops on map button
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void btnViewAllStopsOnMap_Click(object sender, EventArgs e)
        {
            PlotStops();
        }

        /// <summary>
        ///     Called to plot all stops
        /// </summary>
        private void PlotStops()
        {
            // The explicit component sends the intent straight to the add-on's activity, and no
            // intent filter is involved.
            Intent intent = new Intent();
            intent.SetComponent(new ComponentName(MappingInstall.MappingPackage, MappingInstall.MappingActivity));
            // Mode is put as a long; 0 is used here and 1 for trucks.
            intent.PutExtra("Mode", 0L);
            intent.PutExtra("BlockOpenStop", HandheldClassSettings.ForceBarcodeScanningForStopSelection);

            // If the add-on's activity cannot be started, the error is logged and the menu stays
            // as it is.
            try
            {
                StartActivityForResult(intent, Resource.Id.MappingMenuActivity_btnViewAllStopsOnMap);
            }
            catch (Exception ex)
            {
                logging.Error(LoggingType.ApplicationIssue, "Error Opening Plot Stops", ex);
            }
        }

        /// <summary>
        ///     Called from view all trucks on map button
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void btnViewAllTrucksOnMap_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent();
            intent.SetComponent(new ComponentName(MappingInstall.MappingPackage, MappingInstall.MappingActivity));
            // No case in OnActivityResult handles this request code, so whatever the trucks map
            // returns reaches the default branch and is ignored.
            intent.PutExtra("Mode", 1L);
            StartActivityForResult(intent, Resource.Id.MappingMenuActivity_btnViewAllTrucksOnMap);
        }

        /// <summary>
        ///     Called from view map button
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void btnViewMap_Click(object sender, EventArgs e)
        {
            // Because Finish is overridden, if optimization is running this aborts it, and the
            // menu stays open after navigation starts.
            TakeMe.ToNavigation(this);
            SetResult(Result.Ok);
            Finish();
        }

        #endregion
        /// <summary>
        /// Handles PackageInstaller status intents for the add-on; actions that match neither
        /// branch are ignored.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            var extras = intent.Extras;

            if (MobileAdvancedCommunications.PACKAGE_INSTALLED_ACTION.Equals(intent.Action))
            {
                // Status and message come from the standard PackageInstaller extras.
                var status = extras.GetInt(PackageInstaller.ExtraStatus);
                var message = extras.GetString(PackageInstaller.ExtraStatusMessage);
                switch (status)
                {
                    // For PendingUserAction, the installer supplies its confirmation screen as an
                    // intent under Intent.ExtraIntent, and the install goes on only after the user
                    // approves it there.
                    case (int)PackageInstallStatus.PendingUserAction:
                        var confirmIntent = (Intent)extras.Get(Intent.ExtraIntent);
                        StartActivity(confirmIntent);
                        break;
                    case (int)PackageInstallStatus.Success:
                        Toast.MakeText(this, Resource.String.MappingInstallSuccess, ToastLength.Long).Show();
                        // Re-evaluates the buttons now that the add-on passes validation; handlers
                        // are detached before being added, so each button keeps a single
                        // listener.
                        ShowButtons();
                        break;
                    // All failure codes share one toast, with the status number and the
                    // installer's message formatted into the string.
                    case (int)PackageInstallStatus.Failure:
                    case (int)PackageInstallStatus.FailureBlocked:
                    case (int)PackageInstallStatus.FailureAborted:
                    case (int)PackageInstallStatus.FailureInvalid:
                    case (int)PackageInstallStatus.FailureConflict:
                    case (int)PackageInstallStatus.FailureStorage:
                    case (int)PackageInstallStatus.FailureIncompatible:
                        Toast.MakeText(this, string.Format(GetString(Resource.String.MappingInstallFailed), status, message), ToastLength.Long).Show();
                        break;
                    // Any other status shows only its number.
                    default:
                        Toast.MakeText(this, string.Format(GetString(Resource.String.MappingInstallUnknownFailure), status), ToastLength.Long).Show();
                        break;
                }
            }
            else if(MobileAdvancedCommunications.PACKAGE_UNINSTALLED_ACTION.Equals(intent.Action))
            {
                var status = extras.GetInt(PackageInstaller.ExtraStatus);
                var message = extras.GetString(PackageInstaller.ExtraStatusMessage);

                // This switch has no default, so uninstall statuses other than these two are
                // ignored.
                switch (status)
                {
                    case (int)PackageInstallStatus.PendingUserAction:
                        var confirmIntent = (Intent)extras.Get(Intent.ExtraIntent);
                        StartActivity(confirmIntent);
                        break;
                    // After the add-on is uninstalled, its install is started again.
                    case (int)PackageInstallStatus.Success:
                        MappingInstall.InstallMapping(this);
                        break;
                        
                }
            }
        }
    }
}
