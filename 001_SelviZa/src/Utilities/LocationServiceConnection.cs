/*
 * Service connection that tracks binding to the location service and starts location updates once
 * bound. When the connected binder is a LocationServiceBinder, it stores the binder, marks it
 * bound, raises ServiceConnected, starts updates and refreshes the notification. A disconnect
 * clears the bound flag and refreshes the notification again. Each step is logged with a timestamp
 * to the location-service log.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using System;

namespace SelviZa.Utilities
{
    public class LocationServiceConnection : Java.Lang.Object, IServiceConnection
    {
        protected LocationServiceBinder binder;

        public LocationServiceBinder Binder
        {
            get { return binder; }
            set { binder = value; }
        }
        
        /// <summary>
        /// The empty delegate means raising the event needs no null check when nobody has
        /// subscribed.
        /// </summary>
        public event EventHandler<ServiceConnectedEventArgs> ServiceConnected = delegate { };

        private ILogging Log = Logging.SetupLogging();

        /// <summary>
        /// A null binder leaves the field unset until OnServiceConnected supplies one.
        /// </summary>
        public LocationServiceConnection(LocationServiceBinder binder)
        {
            if (binder != null)
            {
                this.binder = binder;
            }
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            Log.Debug(LoggingType.LocationService, "LocationService - OnServiceConnected - Start (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");

            // A binder of any other type fails the cast and is ignored, apart from the log lines.
            LocationServiceBinder serviceBinder = service as LocationServiceBinder;
            if (serviceBinder != null)
            {
                Log.Debug(LoggingType.LocationService, "LocationService - OnServiceConnected - Is Bound (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");

                this.binder = serviceBinder;
                this.binder.IsBound = true;

                // Subscribers are notified before location updates start, and they already see the
                // binder marked as bound.
                ServiceConnected(this, new ServiceConnectedEventArgs() { Binder = service });

                serviceBinder.Service.StartLocationUpdates();
                MangoServices.UpdateNotification();
            }

            Log.Debug(LoggingType.LocationService, "LocationService - OnServiceConnected - End (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            Log.Debug(LoggingType.LocationService, "LocationService - OnServiceDisconnected - Start (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");

            binder.IsBound = false;

            MangoServices.UpdateNotification();

            Log.Debug(LoggingType.LocationService, "LocationService - OnServiceDisconnected - End (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");
        }
    }
}
