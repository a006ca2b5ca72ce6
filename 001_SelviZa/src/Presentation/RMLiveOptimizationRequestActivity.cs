/*
 * Runs a stop optimization requested live and reports its outcome through RMLive. It reuses the
 * live-message layout with a fixed text and no reply button, starts Optimization.OptimizeStops at
 * once, and waits for OptimizationComplete. If the optimizer needs a location, coordinates come
 * back through OnActivityResult and restart optimization from that point. A missing location
 * reports Failed, and a cancelled one reports Aborted; both close the screen. Finish aborts a
 * running optimization instead of closing, so the screen closes only once nothing is running.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Utilities;
using System;
using System.Diagnostics;
using AlertDialog = Android.App.AlertDialog;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/RMLiveOptimizationRequestActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.PageTitle34)]
    public class RMLiveOptimizationRequestActivity : MangoMobileActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.Debugging, "RMLiveMessageActivity - OnCreate()");
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.RMLiveMessageActivity);

            employeeInitials = Intent.GetStringExtra("EmployeeInitials");
            fileStem = Intent.GetStringExtra("FileStem");
            TextView messageInput = FindViewById<TextView>(Resource.Id.txtMessage);
            messageInput.Text =  GetString(Resource.String.OptimiziationMessageText);

            ImageButton btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
            btnContinue.Click += RMLiveMessageActivity_ContinueClick;

            ImageButton btnReply = FindViewById<ImageButton>(Resource.Id.btnReply);
            btnReply.Visibility = ViewStates.Invisible;

            // Removing the handler before adding it keeps only one subscription of this instance's
            // handler on the event, even if OnCreate runs again.
            Optimization.OptimizationComplete -= Optimization_OptimizationComplete;
            Optimization.OptimizationComplete += Optimization_OptimizationComplete;
            Optimization.OptimizeStops(this);
        }

        public override void Finish()
        {
            if(Optimization.InOptimization)
            {
                // While InOptimization is true, Finish only requests the abort and leaves the
                // activity open. Closing and RMLive.Continue wait for a later Finish call.
                Optimization.AbortOptimization(this);
            }
            else
            {
                logging.Debug(SelviZa.Data.Enum.LoggingType.Debugging, "RMLiveOptimizationRequestActivity - Finish()");
                RMLive.Continue();
                base.Finish();
            }
        }

        private void RMLiveMessageActivity_ContinueClick(object sender, EventArgs e)
        {
            Finish();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Coordinates can come back under either of two request codes.
            if (requestCode == Resource.Id.requestLatLon || requestCode == Resource.Integer.stops_activity)
            {
                if (resultCode == Result.Ok && data != null)
                {
                    double latitude = data.GetDoubleExtra("Latitude", 0);
                    double longitude = data.GetDoubleExtra("Longitude", 0);
                    // (0, 0) counts as no location. Example: latitude 45.2 with longitude 0 still
                    // restarts optimization, while both zero reports Failed.
                    if(latitude != 0 || longitude != 0)
                    {
                        Optimization.OptimizeStops(this, latitude, longitude);
                    }else
                    {
                        RMLive.RMLiveOptimizationResult(employeeInitials, fileStem, OptimizationStatus.Failed);
                        Finish();
                    }                    
                }
                else
                {
                    // A non-Ok result or missing data means the location step was cancelled, and
                    // it is reported as Aborted.
                    RMLive.RMLiveOptimizationResult(employeeInitials, fileStem, OptimizationStatus.Aborted);
                    Finish();
                }
            }
        }

        public override void OnBackPressed()
        {
            this.Finish();
        }
        private void Optimization_OptimizationComplete(object sender, OptimizationCompelteEventArgs e)
        {
            // Successful and NoStops both end the request; any other status asks the user whether
            // to try again.
            if (e.Status == OptimizationStatus.Successful || e.Status == OptimizationStatus.NoStops)
            {
                RMLive.RMLiveOptimizationResult(employeeInitials, fileStem, e.Status);
                Finish();
            }
            else
            {
                new AlertDialog.Builder(this)
                .SetMessage(Resource.String.AlternateLocationNeededRequest)
                .SetPositiveButton(Resource.String.RetryText, new EventHandler<DialogClickEventArgs>(
                    delegate (Object Object, DialogClickEventArgs args)
                    {
                        // Retry starts optimization again without coordinates, and its outcome
                        // arrives through this same handler.
                        Optimization.OptimizeStops(this);
                    }
                ))
                .SetNegativeButton(Resource.String.CancelText, new EventHandler<DialogClickEventArgs>(
                    delegate (Object Object, DialogClickEventArgs args)
                    {
                        // Cancel reports the status exactly as it was received, then closes.
                        RMLive.RMLiveOptimizationResult(employeeInitials, fileStem, e.Status);
                        Finish();
                    }
                ))
                .Create().Show();
            }
        }
        private ILogging logging = SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging();
        string employeeInitials = "";
        string fileStem = "";
    }
}
