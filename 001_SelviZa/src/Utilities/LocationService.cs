/*
 * Android service that tracks the device's location and periodically turns the latest fix into a
 * TransactionGPS record. Android location callbacks store the newest fix in currentLocation, and a
 * background loop started in OnBind reads it once per second. Depending on the intent extras, that
 * loop saves the record to the transaction database and sends it to the server for real-time
 * tracking. OnStateChanged turns the fix's freshness and accuracy into a status message and colour
 * for StateChanged. Location updates begin only when StartLocationUpdates is called; restart
 * requests are raised as events rather than handled here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Locations;
using Android.OS;
using Android.App;
using Android.Content;
using System.Timers;
using Android.Runtime;
using System.Threading.Tasks;
using System.Threading;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;

namespace SelviZa.Utilities
{
    [Service]
    public class LocationService : global::Android.App.Service, ILocationListener
    {
        /// <summary>
        /// Each event starts with an empty delegate, so Invoke never meets null even when nobody
        /// has subscribed.
        /// </summary>
        public event EventHandler<LocationChangedEventArgs> LocationChanged = delegate { };
        public event EventHandler<ProviderDisabledEventArgs> ProviderDisabled = delegate { };
        public event EventHandler<ProviderEnabledEventArgs> ProviderEnabled = delegate { };
        public event EventHandler<StatusChangedEventArgs> StatusChanged = delegate { };
        public event EventHandler<LocationServiceStateChangedEventArgs> StateChanged = delegate { };
        public event EventHandler RestartLocationUpdates = delegate { };
        public event EventHandler<EventArgs> StopLocationService = delegate { };

        /// <summary>
        /// Also used as the loop's sleep time in milliseconds, so one loop tick lasts about one
        /// second.
        /// </summary>
        public const int LocationServiceId = 1000;
        public string Provider { get { return provider; } }
        public Location CurrentLocation { get { return currentLocation; } }

        //Location
        private string provider = "none";
        /// <summary>
        /// Written by OnLocationChanged on the listener side and read by the background loop and
        /// OnStateChanged; OnStateChanged sets it to null when a fix goes stale.
        /// </summary>
        private Location currentLocation;
        LocationManager locationManager = Application.Context.GetSystemService("location") as LocationManager;

        //Live Tracking vars
        private long lastTime;
        /// <summary>
        /// Counts consecutive status checks that saw the same fix Time; lastTime holds that Time.
        /// </summary>
        private long lastTimeCounter;
        /// <summary>
        /// Records whether this instance is registered with locationManager, so
        /// StartLocationUpdates unregisters before registering again.
        /// </summary>
        private bool haveLocationUpdates;

        //Logging
        ILogging Log = Logging.SetupLogging();

        //Binder
        IBinder binder;

        //Task
        bool getGPSData = true;
        private Task task;

        public LocationService() { }
        public override void OnCreate()
        {
            base.OnCreate();
        }
        /// <summary>
        /// Only clears the loop flag, which ends the background loop after its current tick; unlike
        /// OnDestroy it leaves location updates registered.
        /// </summary>
        public void Destroy()
        {
            getGPSData = false;
        }
        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            // Runs as a foreground service with the shared notification, and Sticky asks Android
            // to recreate the service if it kills it.
            StartForeground(1999999, MangoServices.MangoServicesNotification);
            return StartCommandResult.Sticky;
        }
        public override IBinder OnBind(Intent intent)
        {
            Log.Debug(LoggingType.Task, $"LocationService - OnBind - Start ({DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff")})");

            //Get Instructions for how to manage the loation service
            bool writeToLog = intent.GetBooleanExtra("WriteToLog", false);
            // Intervals are counted in loop ticks of about one second; a missing extra gives 0.
            int loggingInterval = intent.GetIntExtra("LoggingInterval", 0);
            bool sendRealTimeTracking = intent.GetBooleanExtra("SendRealTimeTracking", false);
            int realTimeTrackingInterval = intent.GetIntExtra("RealTimeTrackingInterval", 0);
            // A debug setting forces the tracking interval to 30 ticks.
            if (Debugger == DebugProgrammer.Talvalor) { realTimeTrackingInterval = 30; }

            binder = new LocationServiceBinder(this);
            getGPSData = true;

            //Start location manager
            task = new Task(() =>
            {
                // A one-statement outer loop: after an exception is caught it starts the try block
                // again, which resets all three counters, as long as getGPSData is still true.
                while (getGPSData)
                try
                {
                    int ErrorCount = 0, counter = 0, RTTcounter = 0;
                    while (getGPSData)
                    {
                        // Once the day's route is marked uploaded, tracking stops for good: the
                        // flag is cleared and both loops end.
                        if (!TodaysRouteSettings.Uploaded)
                        {
                            //Get GPS Data
                            TransactionGPS GPSLocation = null;
                            // A fix is captured on any tick where either interval is due. With an
                            // interval of 0 the test is always true, so a fix is captured every
                            // tick.
                            if (counter >= loggingInterval || RTTcounter >= realTimeTrackingInterval)
                            {
                                OnStateChanged();
                                if (currentLocation != null)//If there is indeed a location, save it
                                {
                                    ErrorCount = 0;
                                    // Optional fields the fix lacks are stored as 0, and DateTime
                                    // is the device's current UTC time, not the fix time.
                                    GPSLocation = new TransactionGPS()
                                    {
                                        Accuracy = (float)(currentLocation.HasAccuracy ? currentLocation.Accuracy : 0),
                                        Altitude = (Double)(currentLocation.HasAltitude ? currentLocation.Altitude : 0),
                                        Bearing = (float)(currentLocation.HasBearing ? currentLocation.Bearing : 0),
                                        Latitude = (Double)currentLocation.Latitude,
                                        Longitude = (Double)currentLocation.Longitude,
                                        Speed = (float)(currentLocation.HasSpeed ? currentLocation.Speed : 0),
                                        DateTime = DateTime.UtcNow,
                                        DeviceId = TodaysRouteSettings.DeviceID
                                    };
                                }
                                else
                                {
                                    // ErrorCount grows every tick and is reset only when a capture
                                    // finds a fix. With captures every tick and no fix, the check
                                    // on the twelfth tick sees 11 and raises
                                    // RestartLocationUpdates.
                                    if (ErrorCount > 10)
                                    {
                                        ErrorCount = 0;
                                        RestartLocationUpdates.Invoke(this, null);
                                    }
                                }
                            }

                            //Send Real time tracking (RTT) if required
                            if (RTTcounter >= realTimeTrackingInterval && realTimeTrackingInterval > 0)
                            {
                                RTTcounter = 0;
                                // The counter is reset even when sending is off or no fix exists,
                                // so the next attempt waits a full interval.
                                if (sendRealTimeTracking)
                                {
                                    if (GPSLocation != null)
                                    {
                                        Log.Debug(LoggingType.Task, $"LocationService - Send Realtime Tracking - SendGPS ({DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff")})");
                                        //send GPS to server
                                        SelviZa.Common.BusinessLayer.MobileAdvancedCommunications mobile = new SelviZa.Common.BusinessLayer.MobileAdvancedCommunications(null, null);
                                        bool result = mobile.SendGPS(GPSLocation);
                                    }
                                    else
                                        Log.Debug(LoggingType.Task, $"LocationService - Send Realtime Tracking - No Location Data ({DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff")})");
                                }
                            }

                            //Save GPS Data to transaction DB
                            if (counter >= loggingInterval)
                            {
                                counter = 0;
                                if (writeToLog && GPSLocation != null)
                                {
                                    // The transaction database is opened for this single insert
                                    // and disposed straight after.
                                    using (MangoDatabase DBT = new MangoDatabase(TransactionDatabaseFilePath, MangoDatabase.DatabaseType.Transaction, false))//Open a new conn to prevent error while trying to insert transactions
                                        DBT.Insert(GPSLocation);
                                }
                            }
                            else if (counter % 10 == 0)
                                OnStateChanged();

                            //Add delay (1 second) and increment counter.
                            Thread.Sleep(LocationServiceId);
                            counter++;
                            RTTcounter++;
                            ErrorCount++;
                        }
                        else
                            getGPSData = false;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged, and the loop starts again after a short delay.
                    Log.Error(LoggingType.Error, "Error in LocationService (GPS)", ex);
                    // The pause keeps a repeating failure from spinning the loop.
                    Thread.Sleep(LocationServiceId);
                }
            });
            // Returning the binder does not wait for the loop, which runs on its own task.
            task.Start();

            Log.Debug(LoggingType.Task, $"LocationService - OnBind - End ({DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff")})");

            return binder;
        }
        public void StartLocationUpdates()
        {
            Log.Debug(LoggingType.Task, $"LocationService - StartLocationUpdates - Begin ({DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff")})");

            // Clears the provider and fix first, so until a new fix arrives the status shows "Not
            // Connected" and no records are built.
            provider = "none";
            currentLocation = null;
            if (locationManager != null)
            {
                if (haveLocationUpdates)//Remove updates
                {
                    haveLocationUpdates = false;
                    locationManager.RemoveUpdates(this);
                }
                // Only enabled providers are considered, fine-accuracy ones first. If none exist,
                // any enabled provider is accepted.
                IList<string> acceptableLocationProviders = locationManager.GetProviders(new Criteria() { Accuracy = Accuracy.Fine }, true);

                if (!acceptableLocationProviders.Any())
                    acceptableLocationProviders = locationManager.GetProviders(new Criteria() { Accuracy = Accuracy.NoRequirement }, true);

                if (acceptableLocationProviders.Any())
                {
                    Log.Debug(LoggingType.Task, $"LocationService - StartLocationUpdates - Requesting Location Updates ({DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff")})");
                    provider = acceptableLocationProviders.First().ToString();
                    // Asks for updates from the first matching provider at most every 6000 ms,
                    // with no minimum distance.
                    locationManager.RequestLocationUpdates(acceptableLocationProviders.First(), 6000, 0, this);
                    haveLocationUpdates = true;
                }
                else
                    Log.Debug(LoggingType.Task, $"LocationService - StartLocationUpdates - No Providers Found");
            }
            else
                Log.Debug(LoggingType.Task, $"LocationService - StartLocationUpdates - Location Manager is NULL");

            Log.Debug(LoggingType.Task, $"LocationService - StartLocationUpdates - End ({DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff")})");
        }
        /// <summary>
        /// Picks a status message and colour for the current fix. A fix whose Time is unchanged is
        /// ignored up to three times in a row. On the fourth repeat it is dropped and
        /// "Disconnected" is reported, so the loop stops saving that fix.
        /// </summary>
        private void OnStateChanged()
        {
            string message = "GPS: Not Connected";
            global::Android.Graphics.Color color = global::Android.Graphics.Color.Red;

            if (currentLocation != null)
            {
                if (!currentLocation.HasAccuracy)
                {
                    message = "GPS: Connected - N/A";
                    color = global::Android.Graphics.Color.Yellow;
                }
                else
                {
                    if (lastTime == currentLocation.Time)
                    {
                        lastTimeCounter++;
                        // A repeated Time within the limit returns early, so StateChanged is not
                        // raised for that check.
                        if (lastTimeCounter > 3)
                        {
                            lastTimeCounter = 0;
                            currentLocation = null;
                            message = "GPS: Disconnected";
                            color = global::Android.Graphics.Color.Red;
                        }
                        else
                            return;
                    }
                    else
                    {
                        lastTimeCounter = 0;
                        lastTime = currentLocation.Time;
                        message = "GPS: Connected - " + currentLocation.Accuracy.ToString() + "m";

                        // Accuracy bands: over 100 m is orange, over 50 m is dark yellow, and 50 m
                        // or less is dark green; for example, 75 m gives dark yellow.
                        if (currentLocation.Accuracy > 100)
                            color = global::Android.Graphics.Color.Orange;
                        else
                        {
                            if (currentLocation.Accuracy > 50)
                                color = global::Android.Graphics.Color.Argb(255, 128, 128, 0);//Yellow darker
                            else
                                color = global::Android.Graphics.Color.DarkGreen;
                        }
                    }
                }
            }

            StateChanged.Invoke(this, new LocationServiceStateChangedEventArgs(message, color));
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            getGPSData = false;
            // Stops the loop and unregisters the listener so Android stops calling this service.
            locationManager.RemoveUpdates(this);
        }

        //Location Events
        public void OnLocationChanged(global::Android.Locations.Location location)
        {
            // Keeps only the newest fix; the loop samples it on its own schedule, so fixes between
            // ticks are overwritten.
            currentLocation = location;
            LocationChanged(this, new LocationChangedEventArgs(location));
        }
        public void OnProviderDisabled(string provider)
        {
            // Only the provider currently in use triggers a restart request; other providers are
            // just passed on.
            if (this.provider == provider) { RestartLocationUpdates.Invoke(this, null); }
            ProviderDisabled(this, new ProviderDisabledEventArgs(provider));
        }
        public void OnProviderEnabled(string provider)
        {
            ProviderEnabled(this, new ProviderEnabledEventArgs(provider));
        }
        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
            if (this.provider == provider)
            {
                // Any status other than Available on the active provider raises a restart request
                // before the status is forwarded.
                if (status != Availability.Available)
                    RestartLocationUpdates.Invoke(this, null);
            }
            StatusChanged(this, new StatusChangedEventArgs(provider, status, extras));
        }

        //Android 8.0 Update
        public override void OnTaskRemoved(Intent rootIntent)
        {
            base.OnTaskRemoved(rootIntent);
            // Raised when the user removes the app's task, so listeners can stop the service.
            StopLocationService.Invoke(this, EventArgs.Empty);
        }
    }
}
