/*
 * Confirms a list of off-route customer stops and turns the checked ones into special scheduled
 * stops for today's delivery date. btnSave_Click reads the adapter's rows and renumbers them after
 * the highest existing sequence. It then stores them in both databases, unless there are more of
 * them than availableInvoices. btnMap_Click sends the truck position to the external mapping app,
 * first capturing it through GPSCaptureActivity when none is known yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SelviZa.Utilities;
using SelviZa.Presentation;
using static SelviZa.Utilities.Utility;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/OffRouteConfirmSelectionActivity")]
    [SelviZaActivity(TitleResourceId = Resource.String.OffRouteConfirmSelectionActivity)]
    public partial class OffRouteConfirmSelectionActivity : SelviZaActivity
    {
        /// <summary>
        /// Static, so a single list is shared by every instance for the life of the process.
        /// </summary>
        public static List<OffRouteCustomerStopRowData> OffRouteList = new List<OffRouteCustomerStopRowData>();
        ListView lstCustomer;
        ImageButton btnSave;
        ImageButton btnMap;

        OffRouteCustomerSelectAdapter offRouteAdapter;

        /// <summary>
        /// Nullable so that btnMap_Click can tell whether a truck position has been captured yet.
        /// </summary>
        double? truckLatitude;
        double? truckLongitude;
        long availableInvoices;

        private void btnMap_Click(object sender, System.EventArgs e)
        {
            if (truckLatitude == null || truckLongitude == null)
            {
                Intent intent = new Intent(this, typeof(GPSCaptureActivity));
                intent.PutExtra("ReturnIntent", true);
                // The GPS result comes back in OnActivityResult, which stores the position and
                // then plots, so the map opens without a second tap.
                StartActivityForResult(intent, Resource.Id.btnTruckGPS);
            }
            else
            {
                PlotStops();
            }
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            List<ScheduledStop> scheduleStops = new List<ScheduledStop>();

            for (int i = 0; i < offRouteAdapter.Count; i++)
            {
                var customerStop = offRouteAdapter[i];
                if (customerStop.Checked)
                {
                    // Stops that can no longer be found in the database are skipped instead of
                    // saved.
                    var dbCustomerStop = DataAccess.Database.Find<CustomerStop>(customerStop.CustomerStopID);
                    if (dbCustomerStop != null)
                    {
                        ScheduledStop scheduleStop = new ScheduledStop()
                        {
                            CalendarType = CalendarType.Special,
                            CustomerStopID = customerStop.CustomerStopID,
                            DeliveryDate = DataAccess.TodaysRouteSettings.DeliveryDate,
                            OffRouteScheduled = true,
                            RouteId = dbCustomerStop.RouteId,
                            SequenceNumber = dbCustomerStop.SubAreaOffRouteSelectSequence,
                            CalendarId = Utilities.Utility.GenerateUniqueID(10)
                        };
                        scheduleStops.Add(scheduleStop);
                    }
                }
            }

            Int32 maxSeqNumber = 0;
            try
            {
                // Only sequences that look numeric are considered. If the query fails or returns
                // nothing usable, maxSeqNumber stays at 0 and numbering starts at 0010.
                maxSeqNumber = Convert.ToInt32(DataAccess.Database.ExecuteScalar<string>("SELECT MAX(SequenceNumber) FROM ScheduledStop WHERE CAST(SequenceNumber AS INTEGER) GLOB '[0-9]*'"));
            }
            catch { }
            // Orders by the off-route select sequence as text, with blank ones placed last through
            // "9999". Because strings are compared, "12" sorts before "9".
            scheduleStops = scheduleStops.OrderBy(d => (!string.IsNullOrWhiteSpace(d.SequenceNumber) ? d.SequenceNumber : "9999")).ToList();

            foreach (var stop in scheduleStops)
            {
                // Each new stop is numbered 10 after the previous one. For example, with an
                // existing maximum of 120, three stops become 0130, 0140 and 0150.
                maxSeqNumber += 10;
                stop.SequenceNumber = maxSeqNumber.ToString().PadLeft(4, '0');
            }

            bool saveData = true;
            if (scheduleStops.Any())
            {
                // Each saved stop needs an invoice. If there are too few, nothing is saved and the
                // screen stays open showing how many invoices remain.
                if (scheduleStops.Count > availableInvoices)
                {
                    saveData = false;
                    new Android.App.AlertDialog.Builder(this)
                        .SetTitle(Resource.String.CannotSave)
                        .SetMessage(string.Format(GetString(Resource.String.NoMoreInvoicesLine1), availableInvoices))
                        .SetNeutralButton(Resource.String.Ok, (s, eventArgs) => { }).Create().Show();
                }
                else
                {
                    // The same stop objects are written to both the main database and the
                    // transaction database.
                    DataAccess.Database.InsertAll(scheduleStops);
                    DataAccess.TransactionDatabase.InsertAll(scheduleStops);
                }
            }

            // When no stops are checked, nothing is inserted, but the screen still finishes with
            // Ok.
            if (saveData)
            {
                scheduleStops = new List<ScheduledStop>();
                scheduleStops.TrimExcess();

                SetResult(Result.Ok);
                Finish();
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == Result.Ok && requestCode == Resource.Id.btnTruckGPS)
            {
                // Missing extras are read as 0.
                truckLatitude = data.GetDoubleExtra("Latitude", 0);
                truckLongitude = data.GetDoubleExtra("Longitude", 0);

                PlotStops();
            }
        }

        /// <summary>
        /// Sends mode 3 as a long, and an unset truck coordinate is sent as 0. A failure to start
        /// the mapping activity is logged and otherwise ignored.
        /// </summary>
        void PlotStops()
        {
            Intent intent = new Intent();

            intent.SetComponent(new ComponentName(MappingInstall.MappingPackage, MappingInstall.MappingActivity));

            intent.PutExtra("Mode", 3L);
            intent.PutExtra("TruckLatitude", truckLatitude.GetValueOrDefault());
            intent.PutExtra("TruckLongitude", truckLongitude.GetValueOrDefault());

            try
            {
                StartActivity(intent);
            }
            catch (Exception e)
            {
                SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging().Error(Data.Enum.LoggingType.Exception, "Error Opening Plot Stops", e);
            }
        }
    }
}
