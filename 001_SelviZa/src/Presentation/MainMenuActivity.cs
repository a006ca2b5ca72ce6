/*
 * Runs the driver's main menu. It fills the header from the branch, route and driver records, and
 * decides from the handheld class settings whether each button is wired, enabled or both. Results
 * from child screens come back through OnActivityResult. OnCreate calls StartServices, which
 * starts the live messaging and location services when configured, then a watchdog task that stops
 * and restarts both if either stops running. When a service reports it is connected, the activity
 * subscribes handlers to its events, and each handler posts its screen or label work to the UI
 * thread. A ten-second timer looks for timed orders due within half an hour and blocks its own
 * thread until OnActivityResult clears scheduleNotificationWait.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Utilities;
using System.Timers;
using System.Collections.Generic;
using Android.Locations;
using Android.Graphics;
using System.Linq;
using SelviZa.Common.Utilities;
using System.Reflection;
using System.IO;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Portrait-only menu launched in SingleTop mode, so an intent aimed at it while it is already
    /// on top of its task goes to the existing instance instead of stacking a second menu.
    /// </summary>
    [Activity(Label = "@string/MainMenuActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop), MangoMobileActivity(TitleResourceId = Resource.String.MainMenuActivity)]
    public class MainMenuActivity : MangoMobileActivity
    {
        #region Properties

        /// <summary>
        /// Returns the Driver
        /// </summary>
        public Employee Driver;

        private ImageButton btnUtilities;
        private ImageButton btnGPS;
        private ImageButton btnPreferences;
        private ImageButton btnInventory;
        private TextView tvRouteDate;
        private TextView tvTodaysDate;
        /// <summary>
        /// GPS status label. LocationStateChanged rewrites its text and colour, and it is only
        /// visible and clickable when one of the GPS settings is active.
        /// </summary>
        private TextView GPSStatus;

        /// <summary>
        /// Scanner used by the device
        /// </summary>
        public static ScannerLaser ScannerLaser;

        /// <summary>
        /// Called when the activity is starting
        /// </summary>
        /// <param name="bundle"></param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            //Sets Layout
            SetContentView(Resource.Layout.MainMenu);

            // A DriverID of 0, which GetLongExtra also returns when the extra is absent, falls
            // back to the driver employee saved in today's route settings.
            var driverID = Intent.GetLongExtra("DriverID", 0);

            this.Driver = DataAccess.Database.GetItem<Employee>(driverID == 0 ? DataAccess.TodaysRouteSettings.DriverEmployeeID : driverID);

            var tvBranchName = this.FindViewById<TextView>(Resource.Id.tvBranchName);
            ImageButton btnRouteInput = this.FindViewById<ImageButton>(Resource.Id.btnRouteInput);
            this.btnUtilities = this.FindViewById<ImageButton>(Resource.Id.btnUtilities);
            this.btnGPS = this.FindViewById<ImageButton>(Resource.Id.btnGPS);
            this.btnPreferences = this.FindViewById<ImageButton>(Resource.Id.btnPreferences);
            this.btnInventory = this.FindViewById<ImageButton>(Resource.Id.btnInventory);
            ImageButton btnTruckStatus = this.FindViewById<ImageButton>(Resource.Id.btnTruckStatus);
            ImageButton btnLoadInOut = this.FindViewById<ImageButton>(Resource.Id.btnLoadInOut);
            ImageButton btnNotes = this.FindViewById<ImageButton>(Resource.Id.btnNotes);
            ImageButton btnLogout = this.FindViewById<ImageButton>(Resource.Id.btnLogout);
            TextView tvRouteName = this.FindViewById<TextView>(Resource.Id.tvRouteName); 
            TextView tvDriver = this.FindViewById<TextView>(Resource.Id.tvDriver); 
            this.tvRouteDate = this.FindViewById<TextView>(Resource.Id.tvRouteDate); 
            this.tvTodaysDate = this.FindViewById<TextView>(Resource.Id.tvTodaysDate);

            // The header fields come straight from the cached branch and route settings, and
            // tapping the driver name opens messaging.
            tvBranchName.Text = DataAccess.BranchSettings.Name;
            tvRouteName.Text = DataAccess.TodaysRouteSettings.DisplayRoute;
            tvDriver.Text = this.Driver.Name;
            tvDriver.Click += tvDriver_Click;
            tvRouteDate.Text = DataAccess.TodaysRouteSettings.DeliveryDate.ToShortDateString();
            tvTodaysDate.Text = DateHelper.CurrentTime.ToShortDateString();
            // Reset on each creation, so a true value read in the btnLoadInOut result case
            // reflects a download flagged after this menu was created.
            MobileAdvancedCommunications.DownloadComplete = false;

            // When truck status is blocked, the button is disabled and never gets a handler, so
            // enabling it later would still do nothing.
            if (DataAccess.HandheldClassSettings.BlockTruckStatus)
            {
                btnTruckStatus.Enabled = false;
            }
            else
            {
                btnTruckStatus.Click += this.btnTruckStatus_Click;
            }

            btnRouteInput.Click += btnRouteInput_Click;
            btnLoadInOut.Click += btnLoadInOut_Click;

            // The notes handler is attached in every case; only disabling the button keeps it from
            // firing when driver notes are not allowed.
            btnNotes.Click += btnNotes_Click;

            //Allow Note Change
            if (!DataAccess.HandheldClassSettings.AllowDriverNotes)
            {
                btnNotes.Enabled = false;
            }

            btnLogout.Click += btnLogout_Click;
            this.btnUtilities.Click += btnUtilities_Click;
            this.btnGPS.Click += btnGPS_Click;
            this.btnPreferences.Click += btnPreferences_Click;

            // The inventory button has one of two roles. With the inventory module it opens the
            // inventory menu. Otherwise, if load orders may be created for all routes, it first
            // asks for a checker login, and an Ok result under request code btnInventory then
            // opens CreateLoadOrderActivity.
            if (DataAccess.HandheldClassSettings.InventoryModule)
            {
                this.btnInventory.Enabled = true;
                this.btnInventory.Click += btnInventory_Click;
            }
            else
            {
                if (DataAccess.HandheldClassSettings.AllowCreateLoadOrdersForAllRotues)
                {
                    this.btnInventory.Enabled = true;
                    this.btnInventory.Click += btnCreateLoadOrder_Click;
                }
                else
                {
                    this.btnInventory.Enabled = false;
                }
            }

            if (!DataAccess.HandheldClassSettings.ShowSalesTotalOnMainMenu)
            {
                //Hide TotalToDay Layout
                this.FindViewById<LinearLayout>(Resource.Id.llTotalToday).Visibility = ViewStates.Gone;
            }

            Assembly assembly = Assembly.GetExecutingAssembly();
            String dateBuildString = "";
            using (var reader = new StreamReader(this.Assets.Open("BuildDateTime.txt")))
            {
                dateBuildString = reader.ReadToEnd();
            }

            String version = assembly.GetName().Version.ToString();
            
            FindViewById<TextView>(Resource.Id.tvBuildDate).Text = "v" + version + "  -  " + dateBuildString; 

            // The running version is written into today's route settings and saved every time the
            // menu is created.
            DataAccess.TodaysRouteSettings.Version = version;
            DataAccess.Database.Update(DataAccess.TodaysRouteSettings);

            MobileAdvancedCommunications.DeleteMangoMobileAPK();

            this.GPSStatus = this.FindViewById<TextView>(Resource.Id.tvGPSStatus);

            // GPS is active when logging with a positive delay, when real-time tracking has a
            // positive interval, or when AutoGPSWarning is positive. StartServices and
            // StopLocationService test this same condition, so all three copies must change
            // together.
            if ((DataAccess.HandheldClassSettings.LogGPS && DataAccess.HandheldClassSettings.GPSDelay > 0) || (DataAccess.HandheldClassSettings.RealTimeTrackingEnabled && DataAccess.HandheldClassSettings.RealTimeTrackingIntervalInSeconds > 0) || DataAccess.HandheldClassSettings.AutoGPSWarning > 0)
            {
                // Zero values are replaced before StartServices hands them to the location
                // service. For example, if only AutoGPSWarning is set and both values are 0, the
                // service starts with a delay of 20 and a tracking interval of 60.
                if (DataAccess.HandheldClassSettings.GPSDelay == 0)
                {
                    DataAccess.HandheldClassSettings.GPSDelay = 20;
                }

                if (DataAccess.HandheldClassSettings.RealTimeTrackingIntervalInSeconds == 0)
                {
                    DataAccess.HandheldClassSettings.RealTimeTrackingIntervalInSeconds = 60;
                }

                this.GPSStatus.Click += GPSStatus_Click;
                this.GPSStatus.Visibility = ViewStates.Visible;
            }
            else
            {
                this.GPSStatus.Visibility = ViewStates.Gone;
            }

            // Must run after the defaults above, because StartServices reads the same settings
            // objects.
            StartServices();

            if (DataAccess.HandheldClassSettings.ScannerType == ScannerType.SX4)
            {
                // ScannerLaser is static and shared across instances. It is only assigned when the
                // scanner type is SX4, so other scanner types leave whatever value it already had.
                MainMenuActivity.ScannerLaser = new ScannerLaser();
            }

            // Schedule notifications tick every 10,000 ms, but only while the route is not
            // uploaded. The else branch drops any timer already on this instance.
            if (DataAccess.HandheldClassSettings.ShowScheduleNotifications && !DataAccess.TodaysRouteSettings.Uploaded)
            {
                this.scheduleNotificationTimer = new Timer(10000);
                this.scheduleNotificationTimer.Elapsed += this.scheduleTimer_Elapsed;
                this.scheduleNotificationTimer.Start();
            }
            else if(this.scheduleNotificationTimer != null)
            {
                this.scheduleNotificationTimer.Stop();
                this.scheduleNotificationTimer = null;
            }

            // Loader-only mode disables route input, GPS, truck status and notes after their
            // handlers are attached, so they stay wired but cannot be pressed; load in/out then
            // opens the transfer menu instead.
            if (DataAccess.HandheldClassSettings.LoaderMenuOptionsOnly)
            {
                this.FindViewById<ImageButton>(Resource.Id.btnRouteInput).Enabled = false;
                this.FindViewById<ImageButton>(Resource.Id.btnGPS).Enabled = false;
                this.FindViewById<ImageButton>(Resource.Id.btnTruckStatus).Enabled = false;
                this.FindViewById<ImageButton>(Resource.Id.btnNotes).Enabled = false;
            }

            //Check device date
            CheckDeviceDate();
        }

        /// <summary>
        /// Checks for device date
        /// </summary>
        private void CheckDeviceDate()
        {
            //Check date
            if(Math.Abs((DataAccess.TodaysRouteSettings.DeliveryDate.Date - DateTime.Today).Days) >= 30 )
            {
                // Shown when the route's delivery date and the device date are 30 or more days
                // apart in either direction, for example a delivery date 45 days before today. The
                // dialog only informs and changes nothing.
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                alert.SetMessage(string.Format(this.GetString(Resource.String.QuestionCheckDeviceDate), DateTime.Today.ToShortDateString()));
                alert.SetNeutralButton(Resource.String.TextOk, (sender, e) => { return; });
                alert.Create().Show();
            }
        }

        /// <summary>
        /// Called when You Tap on messaging
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvDriver_Click(object sender, EventArgs e)
        {
            this.StartActivity(typeof(MessagingActivity));
        }

        /// <summary>
        /// Called when you press to Create A Load Order
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreateLoadOrder_Click(object sender, EventArgs e)
        {
            // Requires a checker-type login. Request code btnInventory links the login result to
            // the CreateLoadOrderActivity launch in OnActivityResult.
            Intent loginIntent = new Intent(this, typeof(LoginActivity));
            loginIntent.PutExtra("CheckPasswordType", Convert.ToInt32(EmployeeType.Checker));
            StartActivityForResult(loginIntent, Resource.Id.btnInventory);
        }

        /// <summary>
        /// Called when the schedule notification timer elapses
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scheduleTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a System.Timers pool thread. If the live service exists and is paused, the
            // tick does nothing and the timer keeps running. Otherwise the timer stops for the
            // whole scan, so ticks cannot overlap while this thread waits for the user.
            if (MangoServices.Current.RMLiveService == null || !MangoServices.Current.RMLiveService.Paused)
            {
                this.scheduleNotificationTimer.Stop();

                try
                {
                    // Reads all scheduled stops at once. A stop is only considered when it is
                    // unserviced and has a delivery order, and that order has a schedule type of
                    // DeliverATime or higher and a promise time.
                    List<ScheduledStop> scheduleStops = DataAccess.Database.Table<ScheduledStop>().ToList();

                    foreach (ScheduledStop stop in scheduleStops)
                    {
                        //See if it has a Delivery Order attached
                        if (stop.DeliveryOrderID != null && !stop.Serviced)
                        {
                            int minutesDueIn;
                            DeliveryOrder order = DataAccess.Database.Find<DeliveryOrder>(stop.DeliveryOrderID.Value);

                            if (order != null && order.ScheduleType >= Data.Data.DeliveryOrderScheduleType.DeliverATime)
                            {
                                if (order.PromiseTime.HasValue)
                                {
                                    // A promise time exactly at midnight equals its own date and
                                    // is skipped, so only orders with a time of day can notify.
                                    if (order.PromiseTime.Value != order.PromiseTime.Value.Date)
                                    {
                                        // Gives the minutes until the promise, rounded to a whole
                                        // number by Convert.ToInt32; a promise at 10:00 checked at
                                        // 09:40 gives 20.
                                        minutesDueIn = Convert.ToInt32((order.PromiseTime.Value - DateHelper.CurrentTime).TotalMinutes);

                                        // Only orders due within the next 30 minutes notify; an
                                        // overdue order gives a negative value and is passed over.
                                        if (minutesDueIn < 30 && minutesDueIn >= 0)
                                        {
                                            if (order.LastNotification != null)
                                            {
                                                // lastMinutesDue is how many minutes before the
                                                // promise the previous acknowledged notification was
                                                // recorded.
                                                int lastMinutesDue = Convert.ToInt32((order.PromiseTime.Value - order.LastNotification.Value).TotalMinutes);

                                                //Remove duplicate notifications
                                                if ((minutesDueIn < 30 && minutesDueIn > 15 && lastMinutesDue > 15) || (minutesDueIn <= 15 && minutesDueIn >= 0 && lastMinutesDue <= 15 && lastMinutesDue >= 0))
                                                {
                                                    // The half hour is split into two windows, 15 to 30
                                                    // minutes and 0 to 15 minutes before the promise,
                                                    // and an order notifies at most once per window. At
                                                    // 20 minutes due with a previous notice at 25, both
                                                    // fall in the upper window and it is skipped. At 10
                                                    // minutes due with that same notice, it notifies
                                                    // again.
                                                    continue;
                                                }
                                            }

                                            // A missing customer stop throws here, which ends this
                                            // scan in the catch. The finally then restarts the
                                            // timer, and the next tick scans again.
                                            CustomerStop customerStop = DataAccess.Database.Find<CustomerStop>(order.CustomerStopID);
                                            Customer customer = DataAccess.Database.Find<Customer>(customerStop.CustomerID);

                                            // Set before the dialog opens. The loop below polls it
                                            // every 100 ms, and in this class only the btnContinue
                                            // case of OnActivityResult clears it, after an Ok
                                            // result carrying a positive DeliveryOrderId.
                                            this.scheduleNotificationWait = true;

                                            this.RunOnUiThread(() =>
                                            {
                                                string orderScheduleMessage = string.Format(this.GetString(Resource.String.Order0BelongsToCustomerAccount0ScheduledInMinutes), order.Number, customer.AccountNumber, minutesDueIn);
                                                AlertDialogActivity.DisplayOrderScheduleMessage(this, orderScheduleMessage, order.ID);
                                            });

                                            //Wait till the user responds
                                            while (this.scheduleNotificationWait)
                                            {
                                                // Blocks the timer thread, not the UI thread, so
                                                // orders are shown one at a time and the rest of the
                                                // list waits until the user responds.
                                                Task.Delay(100).Wait();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Null-conditional because OnDestroy may have stopped, disposed and cleared
                    // the timer while this thread was waiting.
                    this.scheduleNotificationTimer?.Start();
                }
            }
        }

        private void btnInventory_Click(object sender, EventArgs e)
        {
            this.StartActivity(typeof(InventoryMenuActivity));
        }

        private void RMLiveServiceConnected(object sender, ServiceConnectedEventArgs e)
        {
            // Each handler is removed before it is added, so repeated connection callbacks leave
            // one subscription per event. StopRMLiveService removes the same eight handlers.
            MangoServices.Current.RMLiveService.RunProcess -= this.RMLiveService_RunProcess;
            MangoServices.Current.RMLiveService.RunProcess += this.RMLiveService_RunProcess;

            MangoServices.Current.RMLiveService.RunMessageReceived -= this.RMLiveService_RunMessageReceived;
            MangoServices.Current.RMLiveService.RunMessageReceived += this.RMLiveService_RunMessageReceived;

            MangoServices.Current.RMLiveService.RunMDMMessageReceived -= this.RMLiveService_RunMDMMessageReceived;
            MangoServices.Current.RMLiveService.RunMDMMessageReceived += this.RMLiveService_RunMDMMessageReceived;

            MangoServices.Current.RMLiveService.RunInputETA -= this.RMLiveService_RunInputETA;
            MangoServices.Current.RMLiveService.RunInputETA += this.RMLiveService_RunInputETA;

            MangoServices.Current.RMLiveService.RunOrderReceived -= this.RMLiveService_RunOrderReceived;
            MangoServices.Current.RMLiveService.RunOrderReceived += this.RMLiveService_RunOrderReceived;

            MangoServices.Current.RMLiveService.RunNotification -= this.RMLiveService_RunNotification;
            MangoServices.Current.RMLiveService.RunNotification += this.RMLiveService_RunNotification;

            MangoServices.Current.RMLiveService.RunMessageBox -= this.RMLiveService_RunMessageBox;
            MangoServices.Current.RMLiveService.RunMessageBox += this.RMLiveService_RunMessageBox;

            MangoServices.Current.RMLiveService.StopRMLiveService -= this.RMLiveService_StopRMLiveService;
            MangoServices.Current.RMLiveService.StopRMLiveService += this.RMLiveService_StopRMLiveService;

            // Runs an initial RMLive pass with only the second flag set, unlike the RunProcess
            // handler, which passes the flags carried by its event.
            RMLive.Process(false, true, false);
        }

        private void RMLiveService_StopRMLiveService(object sender, EventArgs e)
        {
            // Lets the service ask this activity to unsubscribe from it and stop it.
            this.StopRMLiveService();
        }

        private void RMLiveService_RunMessageBox(object sender, RMLiveRunMessageBoxnEventArgs e)
        {
            // Every service event handler from here on does its screen work inside RunOnUiThread,
            // which posts it to the activity's UI thread.
            this.RunOnUiThread(() =>
            {
                Intent intent = new Intent(this, typeof(MessageBoxActivity));
                intent.PutExtra("Message", e.Message);
                this.StartActivity(intent);
            });
        }

        private void RMLiveService_RunNotification(object sender, RMLiveRunNotificationEventArgs e)
        {
            this.RunOnUiThread(() =>
            {
                // The toast duration comes from the event unchanged.
                Toast.MakeText(this, e.Message, e.Length).Show();
            });
        }

        private void RMLiveService_RunProcess(object sender, RMLiveRunProcessEventArgs e)
        {
            this.RunOnUiThread(() =>
            {
                this.logging.Debug(LoggingType.Diagnostic, "MainMenuActivity - RMLiveService_RunProcess()");

                // Processing is skipped once the route is uploaded; the event's flags select an
                // inventory-only pass and whether load orders are refreshed.
                if (!DataAccess.TodaysRouteSettings.Uploaded)
                {
                    RMLive.Process(e.InventoryUploadOnly, false, e.RefreshLoadOders);
                }
            });
        }

        private void RMLiveService_RunInputETA(object sender, EventArgs e)
        {
            this.RunOnUiThread(() =>
            {
                this.logging.Debug(LoggingType.Diagnostic, "MainMenuActivity - RMLiveService_RunInputETA()");

                StartActivity(typeof(InputETAActivity));
            });
        }

        private void RMLiveService_RunOrderReceived(object sender, RMLiveOrderEventArgs e)
        {
            this.RunOnUiThread(() =>
            {
                this.logging.Debug(LoggingType.Diagnostic, "MainMenuActivity - RMLiveService_RunOrderReceived()");

                Intent intent = new Intent(this, typeof(RMLiveOrderActivity));
                // Only the bare file name is passed on, with no directory or extension; a path
                // ending in order42.xml becomes order42.
                intent.PutExtra("FileNameBase", System.IO.Path.GetFileNameWithoutExtension(e.FileNameBase));
                this.StartActivity(intent);
            });
        }

        private void RMLiveService_RunMessageReceived(object sender, RMLiveMessageEventArgs e)
        {
            this.RunOnUiThread(() =>
            {
                // When noMessage is true, e.Message is shown in RMLiveMessageActivity at the end.
                // When noNotification is true, neither that screen nor RMLive.Continue runs, and
                // only OPT sets it. Every other path ends in RMLive.Continue.
                bool noMessage = false;
                string messageHeaderKey = "";
                string messageEmployeeInitials = "";
                string messageDetailKey = "";

                bool noNotification = false;

                this.logging.Debug(LoggingType.Diagnostic, "MainMenuActivity - RMLiveService_RunMessageReceived()");

                // A message containing {RECV_SEND_STATUS shows the quote messages when quoting is
                // enabled, then continues without a message screen.
                if(e.Message.Contains("{RECV_SEND_STATUS"))
                {
                    if(DataAccess.HandheldClassSettings.QuoteInRMLiveService)
                    {
                        AlertDialogActivity.DisplayRMLiveQuoteMessages(this);
                    }
                }
                else
                {
                    // Text that is not wrapped in braces, or is braced but has no '|', is shown
                    // unchanged as a plain message.
                    if (e.Message.StartsWith("{") && e.Message.EndsWith("}"))
                    {
                        if (e.Message.Count(find => find == '|') > 0)
                        {
                            try
                            {                                
                                // Commands look like {TYPE|field|field...}. The braces are
                                // stripped and the rest is split on '|', so {QTY|1001|ABC|5|Done}
                                // gives QTY, 1001, ABC, 5 and Done.
                                e.Message = e.Message.Substring(1, e.Message.Length - 2);
                                string[] parts = e.Message.Split('|');

                                if (parts.Length >= 0)
                                {
                                    // A command with fewer fields than its case reads throws
                                    // IndexOutOfRangeException. The catch below logs it, and the
                                    // message is then treated like an unknown command, so
                                    // RMLive.Continue runs.
                                    switch (parts[0])
                                    {
                                        case "QTY":
                                            //Update QTY
                                            this.logging.Debug(LoggingType.Diagnostic, "RMLiveService_RunMessageReceived - Received QTY, data:" + e.Message);

                                            // QTY sets the quantity on the order's detail line for
                                            // the given product code. A non-numeric quantity, or a
                                            // missing order, product or detail, means nothing is
                                            // shown. Only a successful update shows the fifth
                                            // field as the message.
                                            string orderNumber = parts[1];
                                            string productCode = parts[2];

                                            if (int.TryParse(parts[3], out int quantity))
                                            {
                                                e.Message = parts[4];
                                                DeliveryOrder order = DataAccess.Database.Find<DeliveryOrder>(find => find.Number == orderNumber);

                                                if (order != null)
                                                {
                                                    long deliveryOrderID = order.ID;
                                                    Product product = DataAccess.Database.Find<Product>(find => find.Code == productCode);

                                                    if (product != null)
                                                    {
                                                        long productID = product.ID;

                                                        // The detail is matched on both the order ID and the
                                                        // product ID, each looked up from the number and
                                                        // code carried in the message.
                                                        DeliveryOrderDetail deliveryOrderDetail = DataAccess.Database.Find<DeliveryOrderDetail>(find => find.DeliveryOrderID == deliveryOrderID && find.ProductID == productID);

                                                        if (deliveryOrderDetail != null)
                                                        {
                                                            this.logging.Debug(LoggingType.Diagnostic, "RMLiveService_RunMessageReceived - Found DeliveryOrderDetail");
                                                            deliveryOrderDetail.Quantity = quantity;
                                                            DataAccess.Database.Update(deliveryOrderDetail);
                                                            noMessage = true;
                                                        }
                                                        else
                                                        {
                                                            this.logging.Error(LoggingType.Diagnostic, "RMLiveService_RunMessageReceived - Can't Find DeliveryOrderDetail for " + orderNumber + "/" + productCode);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.logging.Error(LoggingType.Diagnostic, "RMLiveService_RunMessageReceived - Can't Find Product:" + productCode);
                                                    }
                                                }
                                                else
                                                {
                                                    this.logging.Error(LoggingType.Diagnostic, "RMLiveService_RunMessageReceived - Can't Find DeliveryOrder:" + orderNumber);
                                                }
                                            }
                                            break;
                                        case "STA":
                                            //Update STA
                                            this.logging.Debug(LoggingType.Diagnostic, "RMLiveService_RunMessageReceived - Received STA, data:" + e.Message);

                                            // STA reads {STA|order|status|message}. If the order
                                            // is found, it is flagged HighPriorityOverride and
                                            // saved, the service is told orders were processed,
                                            // and the message field is shown. An unknown order
                                            // number goes on to RMLive.Continue.
                                            orderNumber = parts[1];
                                            string notificationDlvOrderStatus = parts[2];
                                            e.Message = parts[3];

                                            DeliveryOrder deliveryOrder = DataAccess.Database.Find<DeliveryOrder>(find => find.Number == orderNumber);

                                            if (deliveryOrder != null)
                                            {
                                                deliveryOrder.HighPriorityOverride = true;

                                                DataAccess.Database.Update(deliveryOrder);

                                                noMessage = true;

                                                if (MangoServices.Current.RMLiveService != null)
                                                {
                                                    MangoServices.Current.RMLiveService.OrdersProcessed();
                                                }
                                            }

                                            break;
                                        case "CMT":
                                            //Update Comments
                                            this.logging.Debug(LoggingType.Diagnostic, "RMLiveService_RunMessageReceived - Received CMT, data:" + e.Message);

                                            orderNumber = parts[1];
                                            string deliveryMessage = parts[2];
                                            // CMT stores the second field as the order's delivery
                                            // message and shows the third field, a blank line,
                                            // then the delivery message. For example,
                                            // {CMT|1001|Back door|Note} shows Note, an empty line,
                                            // then Back door. An unknown order shows nothing and
                                            // continues.
                                            e.Message = parts[3] + System.Environment.NewLine + System.Environment.NewLine + deliveryMessage;

                                            deliveryOrder = DataAccess.Database.Find<DeliveryOrder>(find => find.Number == orderNumber);

                                            if (deliveryOrder != null)
                                            {
                                                deliveryOrder.DeliveryMessage = deliveryMessage;
                                                DataAccess.Database.Update(deliveryOrder);
                                                noMessage = true;
                                            }
                                            break;
                                        case "MSG":
                                            //Placed here to update MOB MDM File  
                                            this.logging.Debug(LoggingType.Diagnostic, "RMLiveService_RunMessageReceived - Received MSG, data:" + e.Message);
                                            
                                            //Used by the server to update the MSG keys
                                            messageHeaderKey = parts[1];
                                            // MSG always opens the message screen with its third
                                            // field, and the header key and initials travel with
                                            // it as extras.
                                            messageEmployeeInitials = parts[2];
                                            e.Message = parts[3];

                                            // A fifth field, the detail key, also stores a local
                                            // MDMMessagingDetail record with both keys and the
                                            // initials, marked as sent by an employee and stamped
                                            // with the current time.
                                            if (parts.Length > 4)
                                            {
                                                messageDetailKey = parts[4];
                                                MDMMessagingDetail mDMMessagingDetail = new MDMMessagingDetail
                                                {
                                                    DetailKey = messageDetailKey,
                                                    HeaderKey = messageHeaderKey,
                                                    EmployeeInitials = messageEmployeeInitials,
                                                    MessageText = e.Message,
                                                    MessageTime = DateHelper.CurrentTime,
                                                    SentBy = MessageSentBy.Employee
                                                };

                                                DataAccess.Database.Insert(mDMMessagingDetail);
                                            }

                                            noMessage = true;
                                            break;
                                        case "OPT":
                                            this.logging.Debug(LoggingType.Diagnostic, "RMLiveService_RunMessageReceived - Received OPT, data:" + e.Message);

                                            // OPT opens the optimization request screen with the
                                            // initials and file stem from fields one and two. It
                                            // sets noNotification, so neither the message screen
                                            // nor RMLive.Continue runs from here.
                                            Intent intentOpt = new Intent(this, typeof(RMLiveOptimizationRequestActivity));
                                            intentOpt.PutExtra("EmployeeInitials", parts[1]);
                                            intentOpt.PutExtra("FileStem", parts[2]);
                                            intentOpt.AddCategory(Intent.CategoryLauncher);
                                            this.StartActivity(intentOpt);
                                            noNotification = true;
                                            break;
                                        // Unknown command types change nothing and fall through to
                                        // RMLive.Continue.
                                        default:
                                            break;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                this.logging.Error(LoggingType.Diagnostic, "MainMenuActivity - RMLiveService_RunMessageReceived()", ex);
                            }
                        }
                        else
                        {
                            noMessage = true;
                        }
                    }
                    else
                    {
                        noMessage = true;
                    }
                }

                if (noMessage)
                {
                    // The message screen gets the final text plus any MSG keys; the keys stay
                    // empty strings for every other kind of message.
                    Intent intent = new Intent(this, typeof(RMLiveMessageActivity));
                    intent.AddCategory(Intent.CategoryLauncher);
                    intent.PutExtra("Message", e.Message);
                    intent.PutExtra("HeaderKey", messageHeaderKey);
                    intent.PutExtra("EmployeeInitials", messageEmployeeInitials);
                    intent.PutExtra("DetailKey", messageDetailKey);
                    this.StartActivity(intent);
                }
                else
                {
                    if (!noNotification)
                    {
                        RMLive.Continue();
                    }
                }
            });
        }

        private void RMLiveService_RunMDMMessageReceived(object sender, SelviZa.Utilities.MDMMessageEventArgs e)
        {
            this.RunOnUiThread(() =>
            {
                this.logging.Debug(LoggingType.Diagnostic, "MainMenuActivity - RMLiveService_RunMDMMessageReceived()");

                // The MDM message is stamped as read and saved before it is shown, using the same
                // extras as the MSG path above.
                e.Message.ReadTime = DateHelper.CurrentTime;
                DataAccess.Database.Update(e.Message);
                Intent intent = new Intent(this, typeof(RMLiveMessageActivity));
                intent.AddCategory(Intent.CategoryLauncher);
                intent.PutExtra("Message", e.Message.MessageText);
                intent.PutExtra("HeaderKey", e.Message.HeaderKey);
                intent.PutExtra("EmployeeInitials", e.Message.EmployeeInitials);
                intent.PutExtra("DetailKey", e.Message.DetailKey);
                this.StartActivity(intent);
            });
        }

        private void LocationServiceConnected(object sender, ServiceConnectedEventArgs e)
        {
            // Uses the same remove-then-add pattern as the live service, so a repeated connection
            // keeps one handler per event.
            MangoServices.Current.LocationService.StateChanged -= this.LocationStateChanged;
            MangoServices.Current.LocationService.StateChanged += this.LocationStateChanged;

            MangoServices.Current.LocationService.RestartLocationUpdates -= this.LocationRestart;
            MangoServices.Current.LocationService.RestartLocationUpdates += this.LocationRestart;

            MangoServices.Current.LocationService.StopLocationService -= this.LocationService_StopLocationService;
            MangoServices.Current.LocationService.StopLocationService += this.LocationService_StopLocationService;
        }

        private void LocationService_StopLocationService(object sender, EventArgs e)
        {
            this.StopLocationService();
        }

        private void LocationRestart(object sender, EventArgs e)
        {
            // Location updates restart on the UI thread whenever the service raises
            // RestartLocationUpdates.
            this.RunOnUiThread(() =>
            {
                MangoServices.Current.LocationService.StartLocationUpdates();
            });
        }

        private void LocationStateChanged(object sender, LocationServiceStateChangedEventArgs e)
        {
            this.RunOnUiThread(() =>
            {
                // The label text and colour come entirely from the service's state event.
                this.GPSStatus.Text = e.Text;
                this.GPSStatus.SetTextColor(e.Color);
            });
        }

        private void GPSStatus_Click(object sender, EventArgs e)
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
            // Two format strings are nested. GPSProviderContainer takes the provider name and a
            // location text, and that text is either Unavailable or GPSLocationContainer filled
            // with accuracy, altitude, bearing, latitude, longitude, speed and fix time, in that
            // order.
            string message = this.GetString(Resource.String.GPSProviderContainer);
            string providerString = MangoServices.Current.LocationService.Provider;
            string locationString;

            if (MangoServices.Current.LocationService.CurrentLocation == null)
            {
                locationString = this.GetString(Resource.String.Unavailable);
            }
            else
            {
                string locationFormat = this.GetString(Resource.String.GPSLocationContainer);
                // Optional readings fall back to Unknown when the fix lacks them, and accuracy
                // gets the meters unit appended. Location.Time is milliseconds since the Unix
                // epoch; dividing the long by 1000 drops the milliseconds, and the resulting UTC
                // time is formatted without conversion to local time.
                object[] locationArray =
                {
                    MangoServices.Current.LocationService.CurrentLocation.HasAccuracy ? MangoServices.Current.LocationService.CurrentLocation.Accuracy.ToString() + this.GetString(Resource.String.UnitMeters) : this.GetString(Resource.String.Unknown),
                    MangoServices.Current.LocationService.CurrentLocation.HasAltitude ? MangoServices.Current.LocationService.CurrentLocation.Altitude.ToString() : this.GetString(Resource.String.Unknown),
                    MangoServices.Current.LocationService.CurrentLocation.HasBearing ? MangoServices.Current.LocationService.CurrentLocation.Bearing.ToString() : this.GetString(Resource.String.Unknown),
                    MangoServices.Current.LocationService.CurrentLocation.Latitude.ToString(),
                    MangoServices.Current.LocationService.CurrentLocation.Longitude.ToString(),
                    MangoServices.Current.LocationService.CurrentLocation.HasSpeed ? MangoServices.Current.LocationService.CurrentLocation.Speed.ToString() : this.GetString(Resource.String.Unknown),
                    new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(Convert.ToDouble(MangoServices.Current.LocationService.CurrentLocation.Time / 1000)).ToShortTimeString()
                };

                locationString = string.Format(locationFormat, locationArray);
            }

            alert.SetMessage(string.Format(message, providerString, locationString));
            // Cannot be cancelled, so it only closes through its OK button.
            alert.SetCancelable(false);
            alert.SetPositiveButton(Resource.String.TextOk, (alertDialogSender, alertDialogEventArgs) => { });
            alert.Create().Show();
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Called when this activity gains focus for user to see
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            //Check to show route has been uploaded
            if (DataAccess.TodaysRouteSettings.Uploaded)
            {
                TextView tvBranchName = this.FindViewById<TextView>(Resource.Id.tvBranchName);
                tvBranchName.Text = GetString(Resource.String.RouteHasBeenUploadedMessage);
                tvBranchName.SetTextColor(Color.Red);
                tvBranchName.SetBackgroundColor(Color.DarkGray);
            }
        }

        /// <summary>
        /// Does the user clean-up.
        /// </summary>
        public override void Finish()
        {
            this.logging.Debug(LoggingType.Diagnostic, "MainMenuActivity - Finish()");

            // Every path in this class that finishes the menu (logout, back, and the load in/out
            // and utilities results) stops both services here first.
            this.StopServices();

            base.Finish();
        }

        /// <summary>
        /// Releases the schedule notification timer.
        /// </summary>
        protected override void OnDestroy()
        {
            // Stops and releases the schedule timer, and clears the field so a scan thread's
            // finally block does not start it again.
            if (this.scheduleNotificationTimer != null)
            {
                this.scheduleNotificationTimer.Stop();
                this.scheduleNotificationTimer.Dispose();
                this.scheduleNotificationTimer = null;
            }

            base.OnDestroy();
        }

        #endregion

        #region Events

        /// <summary>
        /// Called when long press of the load in/out button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLoadInOut_LongClick(object sender, View.LongClickEventArgs e)
        {
            // Asks before wiping all transactions and clearing the route's Uploaded flag, which
            // re-enables the buttons guarded by it. The extra ScheduledStop reset runs only for
            // one DataAccess.Debugger value.
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
            alert.SetMessage("Delete all Transactions?");
            alert.SetPositiveButton("Yes", (alertDialogSender, alertDialogEventArgs) =>
            {
                DataAccess.ClearTransactionDatabase();
                DataAccess.TodaysRouteSettings.Uploaded = false;
                DataAccess.Database.Update(DataAccess.TodaysRouteSettings);
                if (DataAccess.Debugger == DataAccess.DebugProgrammer.Talvalor)
                {
                    DataAccess.Database.Execute("UPDATE ScheduledStop SET TransactionInvoiceHeaderID = NULL, SkipReasonProductID = NULL");
                }
            });
            alert.SetCancelable(false);
            alert.SetNegativeButton("No", (alertDialogSender, alertDialogEventArgs) => { });
            alert.Create().Show();
        }

        /// <summary>
        /// Called when long press of the utilities button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUtilities_LongClick(object sender, View.LongClickEventArgs e)
        {
        }

        /// <summary>
        /// Called when click of the preferences button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPreferences_Click(object sender, EventArgs e)
        {
            // Under request code btnPreferences, an Ok result stops the services and recreates
            // this activity, so OnCreate applies the new settings.
            StartActivityForResult(typeof(PreferencesActivity), Resource.Id.btnPreferences);
        }

        /// <summary>
        /// Called when selected whether we update truck or continue
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTruckStatus_Click(object sender, EventArgs e)
        {

            // Truck status, notes and route input all do nothing once the route is uploaded.
            if (!DataAccess.TodaysRouteSettings.Uploaded)
            {
                this.StartActivity(typeof(TruckStatusActivity));
            }
        }

        /// <summary>
        /// Called when click of the gps button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGPS_Click(object sender, EventArgs e)
        {
            // A mapping level above zero opens the mapping menu; otherwise navigation is handed to
            // TakeMe.
            if (DataAccess.HandheldClassSettings.MangoMappingLevel > 0)
            {
                StartActivity(typeof(MappingMenuActivity));
            }
            else
            {
                TakeMe.ToNavigation(this);
            }
        }

        /// <summary>
        /// Called when click of the utilities button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUtilities_Click(object sender, EventArgs e)
        {
            // An Ok result carrying CloseApplication true sends the user back to the login screen.
            StartActivityForResult(typeof(UtilitiesActivity), Resource.Id.btnUtilities);
        }

        /// <summary>
        /// Called when click of the notes button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNotes_Click(object sender, EventArgs e)
        {
            if (!DataAccess.TodaysRouteSettings.Uploaded)
            {
                this.StartActivity(typeof(NotesActivity));
            }
        }

        /// <summary>
        /// Called when route input button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRouteInput_Click(object sender, EventArgs e)
        {
            // The Axon module skips every other check. Otherwise route input is blocked after a
            // driver or checker unload when that restriction is on, after day-end reports are
            // printed when that restriction is on, and once the route is uploaded.
            if (DataAccess.BranchSettings.AxonModule)
            {
                StartActivity(typeof(AxonRouteInputActivity));
            }
            else
            {
                if ((DataAccess.HandheldClassSettings.RestrictAdditionalSalesAfterUnload && (DataAccess.TodaysRouteSettings.DriverUnload || DataAccess.TodaysRouteSettings.CheckerUnload)) || (DataAccess.HandheldClassSettings.RestrictAdditionalSalesAfterPrintingDayEndReports && DataAccess.TodaysRouteSettings.DayEndReportsPrinted))
                {
                    return;
                }

                if (!DataAccess.TodaysRouteSettings.Uploaded)
                {
                    StartActivity(typeof(RouteInputActivity));
                }
            }
        }

        /// <summary>
        /// Called when click of the load in/out button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLoadInOut_Click(object sender, EventArgs e)
        {
            if (DataAccess.HandheldClassSettings.LoaderMenuOptionsOnly)
            {
                // Loader-only mode opens the transfer menu under request code btnTransferOptions,
                // which has no case of its own in OnActivityResult. The normal menu's Ok result
                // can close this activity.
                StartActivityForResult(typeof(TransferMenuActivity), Resource.Id.btnTransferOptions);
            }
            else
            {
                StartActivityForResult(typeof(TruckLoadUnloadMenuActivity), Resource.Id.btnLoadInOut);
            }
        }

        /// <summary>
        /// Called when you ask the user to Log Out
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogout_Click(object sender, EventArgs e)
        {
            // The logout time is saved before going to login, and Finish then stops the services.
            DataAccess.TodaysRouteSettings.LastLogOut = DateHelper.CurrentTime;
            DataAccess.Database.Update(DataAccess.TodaysRouteSettings);
            this.StartActivity(typeof(LoginActivity));
            Finish();
        }

        /// <summary>
        /// Called when the back button is pressed
        /// </summary>
        public override void OnBackPressed()
        {
            //Log Out
            this.btnLogout_Click(null, null);
        }

        /// <summary>
        /// Starts the location service and RMLiveService
        /// </summary> 
        public void StartServices()
        {
            try
            {
                // Remove-then-add keeps a single connected handler even when the watchdog calls
                // StartServices again.
                if (DataAccess.HandheldClassSettings.RMLiveModule)
                {
                    //Attach event to when connection
                    MangoServices.Current.RMLiveServiceConnected -= this.RMLiveServiceConnected;
                    MangoServices.Current.RMLiveServiceConnected += this.RMLiveServiceConnected;

                    MangoServices.StartRMLiveService(DataAccess.HandheldClassSettings.RMliveAutoRefreshInterval);
                }

                if ((DataAccess.HandheldClassSettings.LogGPS && DataAccess.HandheldClassSettings.GPSDelay > 0) || (DataAccess.HandheldClassSettings.RealTimeTrackingEnabled && DataAccess.HandheldClassSettings.RealTimeTrackingIntervalInSeconds > 0) || DataAccess.HandheldClassSettings.AutoGPSWarning > 0)
                {
                    // Tells the watchdog to monitor the location service. It is only ever set to
                    // true, and only here.
                    this.LocationServiceLoaded = true;

                    //Attach event to when connection
                    MangoServices.Current.LocationServiceConnected -= this.LocationServiceConnected;
                    MangoServices.Current.LocationServiceConnected += this.LocationServiceConnected;

                    MangoServices.StartLocationService(DataAccess.HandheldClassSettings.LogGPS, DataAccess.HandheldClassSettings.GPSDelay, DataAccess.HandheldClassSettings.RealTimeTrackingEnabled, DataAccess.HandheldClassSettings.RealTimeTrackingIntervalInSeconds);
                }
            }
            catch (Exception e)
            {
                this.logging.Error(LoggingType.Error, "Error in Start Services (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")", e);
            }
            finally
            {
                // The watchdog is started whether or not starting a service threw.
                this.StartWatchdog();
            }
        }

        private SelviZa.Common.BusinessLayer.Interface.ILogging logging = SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging();
        /// <summary>
        /// The watchdog's task. A new one is only created when this is null or not in the Running
        /// state.
        /// </summary>
        private Task serviceWatchdogTask;
        private bool LocationServiceLoaded;
        /// <summary>
        /// Created in OnCreate only when schedule notifications are on and the route is not
        /// uploaded.
        /// </summary>
        private Timer scheduleNotificationTimer;
        /// <summary>
        /// Handshake between the waiting timer thread and OnActivityResult's btnContinue case.
        /// </summary>
        private bool scheduleNotificationWait;
        /// <summary>
        /// Passes of the watchdog loop before it restarts itself. At 60 seconds per pass, that is
        /// about 30 minutes after the initial 30-second delay.
        /// </summary>
        private const int RestartWatchdogAfterXLoops = 30;

        /// <summary>
        /// Cancelled by either stop method to end the watchdog loop; disposed and replaced whenever
        /// the watchdog or the services restart.
        /// </summary>
        private System.Threading.CancellationTokenSource serviceTokenSource;

        /// <summary>
        /// Starts the services watchdog
        /// </summary>
        public void StartWatchdog()
        {
            // A fresh source is made on every call, even when an existing task is still Running
            // and no new task starts.
            serviceTokenSource = new System.Threading.CancellationTokenSource();
            var token = serviceTokenSource.Token;

            if (this.serviceWatchdogTask == null || this.serviceWatchdogTask.Status != TaskStatus.Running)
            {
                // LongRunning gives the loop its own thread, since it blocks in
                // Task.Delay(...).Wait() for minutes at a time.
                this.serviceWatchdogTask = new Task(() =>
                {
                    int intervalLoops = 0;
                    bool restartServices = false;

                    try
                    {
                        Task.Delay(30000).Wait();

                        // The loop reads the serviceTokenSource field, not the captured token, so
                        // it checks whichever source is current.
                        while (!serviceTokenSource.IsCancellationRequested && !restartServices && intervalLoops < RestartWatchdogAfterXLoops)
                        {
                            this.logging.Debug(LoggingType.Diagnostic, "Main Menu Activity - Service Watchdog Task - Check Services - Begin (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");

                            if (DataAccess.HandheldClassSettings.RMLiveModule)
                            {
                                // A service only counts as failed when it exists, is not starting
                                // up and reports not running; a null service is not treated as a
                                // failure.
                                if (MangoServices.Current.RMLiveService != null && !MangoServices.Current.InRMLiveServiceStartUp && !MangoServices.Current.IsRunningRMLiveService())
                                {
                                    this.logging.Debug(LoggingType.Diagnostic, "Main Menu Activity - Service Watchdog Task - Stop RMLiveService (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");
                                    restartServices = true;
                                }
                            }

                            if (this.LocationServiceLoaded)
                            {
                                if (MangoServices.Current.LocationService != null && !MangoServices.Current.InLocationServiceStartUp && !MangoServices.Current.IsRunningLocationService())
                                {
                                    this.logging.Debug(LoggingType.Diagnostic, "Main Menu Activity - Service Watchdog Task - Stop LocationService (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");
                                    restartServices = true;
                                }
                            }

                            if(restartServices)
                            {
                                // Stopping either service cancels the token, so the loop exits
                                // after the 60-second wait below. For example, a failure seen on
                                // the third pass leaves the loop with intervalLoops at 3 and
                                // restartServices true.
                                this.StopRMLiveService();
                                this.StopLocationService();
                            }

                            this.logging.Debug(LoggingType.Diagnostic, "Main Menu Activity - Service Watchdog Task - Check Services - End (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");

                            Task.Delay(60000).Wait();
                            intervalLoops++;
                        }

                        if(restartServices)
                        {
                            // The restart goes through the UI thread. The old source is disposed,
                            // and StartServices starts both services and a new watchdog.
                            this.RunOnUiThread(() =>
                            {
                                this.serviceTokenSource.Dispose();
                                this.serviceTokenSource = null;
                                this.StartServices();
                            });
                        }
                        else
                        {
                            this.logging.Debug(LoggingType.Diagnostic, "Main Menu Activity - Service Watchdog Task - Stop Watchdog (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");
                        }
                    }
                    catch (Exception e)
                    {
                        this.logging.Error(LoggingType.Error, "Error in Services Watchdog (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")", e);
                    }
                    finally
                    {
                        // Also reached after an exception. Only a quiet run through all 30 passes,
                        // with no cancellation and no restart, starts a fresh watchdog here.
                        if (intervalLoops == RestartWatchdogAfterXLoops && !serviceTokenSource.IsCancellationRequested && !restartServices)
                        {
                            this.RunOnUiThread(() =>
                            {
                                this.serviceTokenSource.Dispose();
                                this.serviceTokenSource = null;
                                StartWatchdog();
                            });
                        }
                    }
                },
                    token,
                    TaskCreationOptions.LongRunning);

                this.serviceWatchdogTask.Start();
            }
        }

        /// <summary>
        /// Stops the location service
        /// </summary>
        private void StopLocationService()
        {
            if (MangoServices.Current.LocationService != null)
            {
                // Only acts when the same GPS condition used in OnCreate and StartServices holds.
                // It then cancels the watchdog, destroys the service and detaches the connected
                // handler before stopping it.
                if ((DataAccess.HandheldClassSettings.LogGPS && DataAccess.HandheldClassSettings.GPSDelay > 0) || (DataAccess.HandheldClassSettings.RealTimeTrackingEnabled && DataAccess.HandheldClassSettings.RealTimeTrackingIntervalInSeconds > 0) || DataAccess.HandheldClassSettings.AutoGPSWarning > 0)
                {
                    if (this.serviceWatchdogTask != null && this.serviceTokenSource != null)
                    {
                        this.serviceTokenSource.Cancel();
                    }

                    MangoServices.Current.LocationService.Destroy();
                    MangoServices.Current.LocationServiceConnected -= this.LocationServiceConnected;
                    MangoServices.StopLocationService();
                }
            }
        }

        /// <summary>
        /// Stops the RMLiveService
        /// </summary>
        private void StopRMLiveService()
        {
            // Removes all eight handlers attached in RMLiveServiceConnected before destroying and
            // stopping the service, so its events no longer reach this activity.
            if (MangoServices.Current.RMLiveService != null && DataAccess.HandheldClassSettings.RMLiveModule)
            {
                if (this.serviceWatchdogTask != null && this.serviceTokenSource != null)
                {
                    this.serviceTokenSource.Cancel();
                }

                MangoServices.Current.RMLiveService.RunProcess -= this.RMLiveService_RunProcess;
                MangoServices.Current.RMLiveService.RunMessageReceived -= this.RMLiveService_RunMessageReceived;
                MangoServices.Current.RMLiveService.RunMDMMessageReceived -= this.RMLiveService_RunMDMMessageReceived;
                MangoServices.Current.RMLiveService.RunInputETA -= this.RMLiveService_RunInputETA;
                MangoServices.Current.RMLiveService.RunOrderReceived -= this.RMLiveService_RunOrderReceived;
                MangoServices.Current.RMLiveService.RunNotification -= this.RMLiveService_RunNotification;
                MangoServices.Current.RMLiveService.RunMessageBox -= this.RMLiveService_RunMessageBox;
                MangoServices.Current.RMLiveService.StopRMLiveService -= this.RMLiveService_StopRMLiveService;

                MangoServices.Current.RMLiveService.Destroy();
                MangoServices.Current.RMLiveServiceConnected -= this.RMLiveServiceConnected;
                MangoServices.StopRMLiveService();
            }
        }

        /// <summary>
        /// Called to stop any services
        /// </summary>
        public void StopServices()
        {
            // Stops the live service first, then location; each stop also cancels the watchdog.
            this.StopRMLiveService();
            this.StopLocationService();
        }

        /// <summary>
        /// Called when an activity ends
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="resultCode"></param>
        /// <param name="data"></param>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Check which request we're responding to  
            switch (requestCode)
            {
                // Acknowledges a schedule notification: the current time is saved as the order's
                // LastNotification, which the window check in scheduleTimer_Elapsed compares
                // against. The waiting timer thread is only released on an Ok result with a
                // positive id.
                case Resource.Id.btnContinue:
                    if (resultCode == Result.Ok)
                    {
                        long deliveryOrderId = data.GetLongExtra("DeliveryOrderId", 0);

                        if (deliveryOrderId > 0)
                        {
                            DeliveryOrder deliveryOrder = DataAccess.Database.Find<DeliveryOrder>(deliveryOrderId);
                            deliveryOrder.LastNotification = DateHelper.CurrentTime;
                            DataAccess.Database.SaveItem(deliveryOrder);
                            this.scheduleNotificationWait = false;
                        }
                    }
                    break;
                case Resource.Id.btnInventory:
                    if (resultCode == Result.Ok)
                    {
                        //Load up Create Load Order
                        Intent createloadorder = new Intent(this, typeof(CreateLoadOrderActivity));
                        StartActivity(createloadorder);
                    }
                    break;
                case Resource.Id.btnLoadInOut:
                    // Closes the menu when load in/out returns Ok, or when a download completed
                    // after this menu was created. The result intent carries CloseApplication
                    // true.
                    if ((resultCode == Result.Ok) || MobileAdvancedCommunications.DownloadComplete)
                    {
                        Intent intent = new Intent();
                        SetResult(Result.Ok, intent);
                        intent.PutExtra("CloseApplication", true);
                        Finish();
                    }
                    break;
                case Resource.Id.btnPreferences:

                    if (resultCode == Result.Ok)
                    {
                        // Services stop before Recreate, so the new instance's OnCreate starts
                        // them with the changed settings.
                        this.StopServices();
                        this.Recreate();
                    }
                    break;
                case Resource.Id.btnUtilities:

                    if (resultCode == Result.Ok && data.GetBooleanExtra("CloseApplication", false))
                    {
                        this.StartActivity(typeof(LoginActivity));
                        this.Finish();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Gets the date time from Build
        /// </summary>
        private DateTime RetrieveLinkerTimestamp()
        {
            var filePath = System.Reflection.Assembly.GetCallingAssembly().Location;
            var buffer = new byte[ 2048 ];
            System.IO.Stream stream = null;

            try
            {
                // Only the first 2048 bytes of the calling assembly's file are read, so the PE
                // header must lie within them.
                stream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                stream.Read(buffer, 0, 2048);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }

            // The 32-bit value at offset 60 locates the PE signature, and the value 8 bytes past
            // it is the link timestamp in seconds since 1970.
            var offset = System.BitConverter.ToInt32(buffer, 60);
            var timeStamp = System.BitConverter.ToInt32(buffer, offset + 8);

            // Only the whole-hour part of the local base UTC offset is added to the timestamp.
            return new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(timeStamp).AddHours(System.TimeZoneInfo.Local.BaseUtcOffset.Hours);
        }

        /// <summary>
        /// Called when the user returns to this activity
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            //Set Todays Total
            decimal total = DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>().Sum(d => d.Amount + d.Tax);
            // Today's total is recomputed on every resume as the sum of Amount plus Tax over all
            // invoice headers in the transaction database; an empty table gives 0.
            this.FindViewById<TextView>(Resource.Id.tvTodaysTotal).Text = total.ToTotalString();

            // A paused live service is resumed when the menu shows again. While it is paused, the
            // schedule timer skips its scans.
            if (MangoServices.Current.RMLiveService != null && MangoServices.Current.RMLiveService.Paused)
            {
                MangoServices.Current.RMLiveService.Resume();
            }
        }
        #endregion
    }
}
