/*
 * Builds a route-optimization request from today's scheduled stops, sends it to a remote service
 * on a background task, and writes the returned stop order back into the local database as new
 * sequence numbers. OptimizeStops does all the work inside Task.Run and sends every toast and
 * dialog to the UI thread through the given activity. The static InOptimization and
 * abortOptimization flags are shared between that task and AbortOptimization, which lets the user
 * ask to cancel while a run is in progress. Results reach subscribers through the
 * OptimizationComplete event, which is raised only when the user dismisses a result dialog, with
 * an OptimizationCompelteEventArgs status.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.Data.Enum;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using System.Threading.Tasks;
using Android.Content.PM;

namespace SelviZa.Utilities
{
    public static class Optimization
    {
        /// <summary>
        /// Raised from a dialog button handler on the UI thread, with the activity as sender. It is
        /// not raised when the run stops early for a missing location or too many stops, or when an
        /// exception is caught.
        /// </summary>
        public static event OptimizationCompelteEventHandler OptimizationComplete;

        /// <summary>
        /// Shared logger for network and UI errors in the background task.
        /// </summary>
        private static ILogging logging = Logging.SetupLogging();

        /// <summary>
        /// Set on the calling thread before the task is queued, so a caller that checks it right
        /// afterwards sees true. The task's finally block clears it on every exit path, early
        /// returns included.
        /// </summary>
        public static bool InOptimization = false;
        /// <summary>
        /// Written by the Yes button in AbortOptimization and read by the task only after the
        /// service call returns, so cancelling discards the reply rather than interrupting the
        /// request.
        /// </summary>
        private static bool abortOptimization = false;

        /// <summary>
        /// Latitude and longitude both at zero, which are the defaults, are treated as an unknown
        /// truck position. The run then ends with a prompt to capture GPS, and nothing is sent.
        /// </summary>
        public static void OptimizeStops(Activity activity, double latitude = 0, double longitude = 0)
        {
            InOptimization = true;

            // Database reads and the blocking service call run on a thread-pool thread. The
            // activity is captured for every UI callback, so it is still used after this method
            // has returned.
            Task.Run(() =>
            {
                try
                {
                    // Cleared at the start of each run so that a cancel from an earlier run does
                    // not discard this run's result.
                    abortOptimization = false;
                    // Request header: the route code, delivery date and driver initials come from
                    // today's route settings, and the status starts as Requested.
                    OptimizeRemainingStops mango = new OptimizeRemainingStops();
                    mango.Details = new List<OptimizeRemainingStopsDetail>();
                    mango.RouteCode = DataAccess.TodaysRouteSettings.RouteCode;
                    mango.RouteDate = DataAccess.TodaysRouteSettings.DeliveryDate;
                    mango.Employee = DataAccess.TodaysRouteSettings.DriverEmployeeInitials;
                    mango.Status = MangoMobileOptimizationStatus.Requested;
                    decimal newLatitude;
                    // The double is converted through its string form into a decimal. If parsing
                    // fails, TryParse leaves the value at 0, which then counts as a missing
                    // position below.
                    decimal.TryParse(latitude.ToString(), out newLatitude);
                    mango.TruckLatitude = newLatitude;
                    // newLatitude is reused as a scratch value for the longitude.
                    decimal.TryParse(longitude.ToString(), out newLatitude);
                    mango.TruckLongitude = newLatitude;
                    // Only the pair 0,0 is rejected; a position with just one coordinate at zero
                    // is sent as it is.
                    if (mango.TruckLatitude == 0 && mango.TruckLongitude == 0)
                    {
                        activity.RunOnUiThread(() =>
                            {
                                new AlertDialog.Builder(activity).SetMessage(Resource.String.optimization_remaining_stops_no_location)
                                        .SetPositiveButton(Resource.String.alertCloseButton_title, delegate(object alertDialogSender2, DialogClickEventArgs alertDialogEventArgs2)
                                        {
                                            // Opens the GPS capture screen for a result with the
                                            // ReturnIntent extra, using
                                            // Resource.Integer.stops_activity as the request code.
                                            // This handler does not restart the optimization.
                                            var i = new Intent(activity, typeof(GPSCaptureActivity));
                                            i.PutExtra("ReturnIntent", true);
                                            activity.StartActivityForResult(i, Resource.Integer.stops_activity);
                                        })
                                        .SetNegativeButton(Resource.String.alertCancelBtnButton_title, delegate (object alertDialogSender2, DialogClickEventArgs alertDialogEventArgs2){})
                                        .SetCancelable(false)
                                        .Create().Show();
                            });
                        return;
                    }

                    activity.RunOnUiThread(() =>
                        Toast.MakeText(activity, Resource.String.optimization_getting_remaining_stops, ToastLength.Short).Show());
                    
                    // Every row of the ScheduledStop table is sent, without any filter on the
                    // stops' state.
                    List<ScheduledStop> stops = DataAccess.Database.Table<ScheduledStop>().ToList();

                    // Maps each invoice header ID to its transaction date, so each stop's invoice
                    // time is found in memory instead of by a query per stop.
                    Dictionary<long, DateTime> invoices = DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>()
                        .ToList().ToDictionary(d => d.ID, d => d.TransactionDate);

                    // The stop limit depends on the mapping level: level 2 or higher allows 150,
                    // and anything lower allows 100.
                    int maxCount = DataAccess.HandheldClassSettings.MangoMappingLevel >= 2 ? 150 : 100;
                    
                    if (stops.Count > maxCount)
                    {
                        activity.RunOnUiThread(() =>
                        {
                            // The message gets the limit, the excess and a singular or plural
                            // word. For example, 120 stops at level 1 give 100, 20 and the plural
                            // resource, while 101 stops give 100, 1 and the singular one.
                            new AlertDialog.Builder(activity).SetMessage(string.Format(activity.GetString(Resource.String.optimization_to_many_stops_error_message), maxCount, stops.Count - maxCount, activity.GetString(stops.Count - maxCount > 1 ? Resource.String.plural_stops : Resource.String.stop)))
                            .SetPositiveButton(Resource.String.button_alert_OK, delegate(object failedAlertDialogSender, DialogClickEventArgs failedAlertDialogEventArgs)
                            {})
                            .SetCancelable(false).Create().Show();
                        });
                        // Returning here raises no OptimizationComplete event; the finally block
                        // still clears InOptimization.
                        return;
                    }
                    else if (stops != null && stops.Count > 0)
                    {
                        foreach (ScheduledStop d in stops)
                        {
                            OptimizeRemainingStopsDetail detail = new OptimizeRemainingStopsDetail();
                            detail.CalendarId = d.CalendarId;
                            detail.RouteId = d.RouteId;
                            bool locationSet = false;

                            // A delivery order's own coordinates take priority over the customer
                            // stop's, but only when both are present and not both zero.
                            if (d.DeliveryOrderID.HasValue)
                            {
                                DeliveryOrder order = DataAccess.Database.Find<DeliveryOrder>(d.DeliveryOrderID.Value);

                                if (order != null && order.Latitude.HasValue && order.Longitude.HasValue
                                    && (order.Latitude.Value != 0 || order.Longitude.Value != 0))
                                {
                                    detail.Latitude = (decimal)order.Latitude.Value;
                                    detail.Longitude = (decimal)order.Longitude.Value;

                                    locationSet = true;
                                }
                            }

                            // The customer stop is looked up even when the order supplied a
                            // location, because it also provides the floor.
                            CustomerStop customerStop = DataAccess.Database.Find<CustomerStop>(d.CustomerStopID);

                            if (customerStop != null)
                            {
                                detail.Floor = customerStop.Floor;

                                // Customer coordinates are stored as strings, and a value that
                                // does not parse becomes 0. If neither the order nor a customer
                                // stop gives a location, the detail keeps its default coordinates.
                                if (!locationSet)
                                {
                                    decimal.TryParse(customerStop.Latitude, out newLatitude);
                                    detail.Latitude = newLatitude;
                                    decimal.TryParse(customerStop.Longitude, out newLatitude);
                                    detail.Longitude = newLatitude;
                                }
                            }

                            // Invoice time is set only when the stop has an invoice ID that exists
                            // in the invoice map; otherwise it keeps its default.
                            if (d.TransactionInvoiceHeaderID.HasValue)
                            {
                                DateTime invoiceTime;

                                if (invoices.TryGetValue(d.TransactionInvoiceHeaderID.Value, out invoiceTime))
                                    detail.InvoiceTime = invoiceTime;
                            }

                            mango.Details.Add(detail);
                        }

                        activity.RunOnUiThread(() =>
                            Toast.MakeText(activity, Resource.String.optimization_getting_remaining_stops_began, ToastLength.Short).Show());

                        // The request is sent synchronously and this thread waits for the reply. A
                        // null reply is handled as an upload failure.
                        logging.Debug(LoggingType.Network, "Uploading for Optimize");
                        MobileAdvancedCommunications mobileAdvComm = new MobileAdvancedCommunications(null, null);
                        OptimizeRemainingStops returnDetails = mobileAdvComm.OptimizeStops(mango);

                        // If the user confirmed an abort during the call, the reply is ignored and
                        // the else branch runs.
                        if (!abortOptimization && returnDetails != null)
                        {
                            // Only a Complete status with at least one detail is applied. Any
                            // other status, or Complete with no details, goes to the
                            // status-specific failure message.
                            if (returnDetails.Status == MangoMobileOptimizationStatus.Complete
                                && returnDetails.Details != null && returnDetails.Details.Count > 0)
                            {
                                List<ScheduledStop> changedStops = new List<ScheduledStop>();

                                // The server's detail order becomes the new stop order. Each
                                // matched stop gets the next multiple of 10, padded to four
                                // digits, so the first three become 0010, 0020 and 0030, and at
                                // the 150-stop limit the last becomes 1500.
                                int sequence = 0;
                                foreach (OptimizeRemainingStopsDetail detail in returnDetails.Details)
                                {
                                    // Details are matched to local stops by CalendarId. Details
                                    // with no match are skipped without using up a sequence
                                    // number, and local stops missing from the reply keep their
                                    // old sequence.
                                    ScheduledStop stopToChange = stops.Find(data => data.CalendarId == detail.CalendarId);

                                    if (stopToChange != null)
                                    {
                                        sequence += 10;

                                        stopToChange.SequenceNumber = sequence.ToString().PadLeft(4, '0');
                                        changedStops.Add(stopToChange);
                                    }
                                }

                                try
                                {
                                    // All changed stops are written in one call. If this call or
                                    // the settings update throws, the catch calls Rollback and
                                    // shows a save error.
                                    DataAccess.Database.UpdateAll(changedStops);

                                    // Records when the sequence last changed, and is saved only
                                    // after the stop updates succeed. RMLive's next run sends the
                                    // new sequence to the office.
                                    DataAccess.TodaysRouteSettings.LastSequenceCheck = DateHelper.CurrentTime;
                                    DataAccess.Database.Update(DataAccess.TodaysRouteSettings);
                                    RMLive.UploadSequence = true;

                                    activity.RunOnUiThread(() =>
                                        {
                                            new AlertDialog.Builder(activity).SetMessage(Resource.String.optimization_remaining_stops_successful)
                                            .SetPositiveButton(Resource.String.button_alert_OK, delegate(object Object, DialogClickEventArgs args)
                                            {
                                                // The event fires from the OK button, so subscribers
                                                // run only after the user dismisses the success
                                                // dialog.
                                                if (OptimizationComplete != null)
                                                    OptimizationComplete(activity, new OptimizationCompelteEventArgs(OptimizationStatus.Successful));
                                            })
                                            .Create().Show();
                                        });
                                }
                                catch (Exception ex)
                                {
                                    ILogging logging = Logging.SetupLogging();
                                    logging.Error(LoggingType.DB, "Error saving optimized route sequence data", ex);
                                    DataAccess.Database.Rollback();
                                    activity.RunOnUiThread(() =>
                                    {
                                        new AlertDialog.Builder(activity).SetMessage(Resource.String.optimization_remaining_stops_save_error)
                                        .SetPositiveButton(Resource.String.button_alert_OK, delegate(object Object, DialogClickEventArgs args)
                                            {
                                                if (OptimizationComplete != null)
                                                    OptimizationComplete(activity, new OptimizationCompelteEventArgs(OptimizationStatus.ErrorSaving));
                                            })
                                        .Create().Show();
                                    });
                                }
                            }
                            else
                            {
                                // The default label shares the Failed case, so any other status,
                                // including a Complete reply with no details, shows the generic
                                // failure message.
                                int resourceId = 0;

                                switch (returnDetails.Status)
                                {
                                    case MangoMobileOptimizationStatus.NoLicense:
                                        resourceId = Resource.String.optimization_remaining_stops_failed_no_license;
                                        break;
                                    case MangoMobileOptimizationStatus.ToManyStops:
                                        resourceId = Resource.String.optimization_remaining_stops_to_many_stops;
                                        break;
                                    default:
                                    case MangoMobileOptimizationStatus.Failed:
                                        resourceId = Resource.String.optimization_remaining_stops_failed;
                                        break;
                                }
                                if (resourceId != 0)
                                {
                                    activity.RunOnUiThread(() =>
                                        {
                                            new AlertDialog.Builder(activity).SetMessage(resourceId)
                                            .SetPositiveButton(Resource.String.button_alert_OK, delegate(object failedAlertDialogSender, DialogClickEventArgs failedAlertDialogEventArgs)
                                            {
                                                if (OptimizationComplete != null)
                                                    OptimizationComplete(activity, new OptimizationCompelteEventArgs(OptimizationStatus.Failed));
                                            })
                                            .SetCancelable(false)
                                            .Create().Show();
                                        });
                                }
                            }
                        }
                        else
                        {
                            // Reached when the reply is null or when an abort was confirmed during
                            // the call.
                            logging.Error(LoggingType.Network, "Upload failed for Optimize");
                            activity.RunOnUiThread(() =>
                            {
                                new AlertDialog.Builder(activity).SetMessage(activity.Resources.GetString(Resource.String.optimization_remaining_stops_failed))
                                .SetPositiveButton(Resource.String.button_alert_OK, delegate(object failedAlertDialogSender, DialogClickEventArgs failedAlertDialogEventArgs)
                                    {
                                        if (OptimizationComplete != null)
                                            OptimizationComplete(activity, new OptimizationCompelteEventArgs(OptimizationStatus.Failed));
                                    })
                                .SetCancelable(false)
                                .Create().Show();
                            });
                        }
                    }
                    else
                    {
                        // Reports NoStops when the ScheduledStop table is empty.
                        activity.RunOnUiThread(() =>
                        {
                            new AlertDialog.Builder(activity).SetMessage(Resource.String.optimization_remaining_stops_no_stops)
                            .SetPositiveButton(Resource.String.button_alert_OK, delegate(object failedAlertDialogSender, DialogClickEventArgs failedAlertDialogEventArgs)
                            {
                                if (OptimizationComplete != null)
                                    OptimizationComplete(activity, new OptimizationCompelteEventArgs(OptimizationStatus.NoStops));
                            })
                            .SetCancelable(false)
                            .Create().Show();
                        });
                    }
                    // Checked after every branch above, so a confirmed abort shows the cancelled
                    // message and raises Aborted once that dialog is dismissed.
                    if (abortOptimization)
                    {
                        activity.RunOnUiThread(() =>
                        {
                            new AlertDialog.Builder(activity).SetMessage(Resource.String.optimization_remaining_stops_canceled)
                            .SetPositiveButton(Resource.String.button_alert_OK, delegate(object failedAlertDialogSender, DialogClickEventArgs failedAlertDialogEventArgs)
                            {
                                if (OptimizationComplete != null)
                                    OptimizationComplete(activity, new OptimizationCompelteEventArgs(OptimizationStatus.Aborted));
                            })
                            .SetCancelable(false)
                            .Create().Show();
                        });
                    }
                }
                catch (Exception ex)
                {
                    // An exception anywhere in the run, database reads included, is only logged.
                    // No dialog is shown and OptimizationComplete is not raised.
                    logging.Error(LoggingType.UserInterface, "Error in Optimize Remaining Stops", ex);
                }
                finally
                {
                    InOptimization = false;
                }
            });
        }
        /// <summary>
        /// Asks for confirmation only while a run is active and not already being cancelled.
        /// Answering Yes sets the flag, which the running task checks once the service reply
        /// arrives.
        /// </summary>
        public static void AbortOptimization(Activity activity)
        {
            if (InOptimization && !abortOptimization)
                activity.RunOnUiThread(() =>
                {
                    new AlertDialog.Builder(activity).SetMessage(Resource.String.optimization_remaining_stops_cancel)
                    .SetPositiveButton(Resource.String.button_alert_Yes, delegate(object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
                    {
                        abortOptimization = true;
                    }).SetCancelable(false)
                    .SetNegativeButton(Resource.String.button_alert_No, delegate (object alertDialogSender2, DialogClickEventArgs alertDialogEventArgs2) {})
                    .Create().Show();
                });
        }
    }
    
    /// <summary>
    /// Carries the outcome of an optimization run to OptimizationComplete subscribers. The status
    /// can be set only through a constructor, and the parameterless one uses None.
    /// </summary>
    public class OptimizationCompelteEventArgs : EventArgs
    {
        public OptimizationStatus Status { get; private set; }

        public OptimizationCompelteEventArgs()
        {
            Status = OptimizationStatus.None;
        }

        public OptimizationCompelteEventArgs(OptimizationStatus status)
        {
            Status = status;
        }
    }
}
