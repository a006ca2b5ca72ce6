/*
 * Runs an Android service whose background loop ticks once per second and raises events, so that a
 * bound client in the same process does the actual processing. OnBind reads a polling interval in
 * minutes from the intent, starts the loop and returns a binder that exposes the service instance.
 * When the interval elapses, the loop calls Process, and Process raises RunProcess. A shared
 * paused flag, set by Pause and cleared by Resume, blocks most event raises. A run that falls due
 * while paused is deferred until the first tick after Resume. RMLiveServiceConnection receives the
 * binder, marks it bound and raises ServiceConnected, and Destroy or OnDestroy ends the loop.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;

namespace SelviZa.Utilities
{
    [Service]
    public class RMLiveService : Service
    {
        private ILogging log = Logging.SetupLogging();

        IBinder binder;
        /// <summary>
        /// Set by Destroy and OnDestroy and cleared at each OnBind; the loop reads it on every
        /// tick, so it stops within about a second of being set.
        /// </summary>
        private bool destroy;
        /// <summary>
        /// Set when a poll falls due while paused, so the loop runs Process on the first unpaused
        /// tick instead of waiting for another full interval; cleared just before Process runs.
        /// </summary>
        private bool threshholdPassed;
        private bool paused;

        /// <summary>
        /// The polling loop created and started by the most recent OnBind.
        /// </summary>
        Task task;

        public bool Paused { get { return paused; } }

        public void Destroy()
        {
            destroy = true;
        }

        /// <summary>
        /// Returns false without logging if already paused, otherwise logs the caller and returns
        /// true, so callers can tell whether this call did the pausing.
        /// </summary>
        public bool Pause()
        {
            if (paused) return false;

            try
            {
                // Frame 1 is the method that called Pause; any failure while building the log line
                // is swallowed, so pausing never fails because of logging.
                StackTrace stackTrace = new StackTrace();
                MethodBase callingMethod = stackTrace.GetFrame(1).GetMethod();
                log.Debug(LoggingType.MangoServices, "RMLiveService - Pause - " + callingMethod.DeclaringType.Name + " - " + callingMethod.Name);
            }
            catch { }

            paused = true;

            return paused;
        }

        /// <summary>
        /// Always clears the flag, even when not paused; it does not run a deferred poll itself,
        /// because the loop picks that up on its next tick.
        /// </summary>
        public void Resume()
        {
            try
            {
                StackTrace stackTrace = new StackTrace();
                MethodBase callingMethod = stackTrace.GetFrame(1).GetMethod();
                log.Debug(LoggingType.MangoServices, "RMLiveService - Resume - " + callingMethod.DeclaringType.Name + " - " + callingMethod.Name);
            }
            catch { }

            paused = false;
        }

        public override void OnCreate()
        {
            base.OnCreate();            
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // Keeps the service in the foreground with the shared notification under a fixed id;
            // Sticky asks Android to recreate the service if the system kills it.
            base.StartForeground(1999999, MangoServices.MangoServicesNotification);

            return StartCommandResult.Sticky;
        }

        /// <summary>
        /// Each bind creates a fresh binder and starts a new polling task on the same instance
        /// fields.
        /// </summary>
        public override IBinder OnBind(Intent intent)
        {
            log.Debug(LoggingType.MangoServices, "RMLiveService - OnBind - Start (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");

            binder = new RMLiveServiceBinder(this);

            // The value is treated as minutes, because it is compared with secondsPassed against
            // pollingInterval * 60. If the extra is missing it reads as 0, the loop condition is
            // false at once and the task ends without polling.
            int pollingInterval = intent.GetIntExtra("PollingInterval", 0);
            int secondsPassed = 0;

            // Clearing the flag lets a bind after Destroy start a live loop again.
            destroy = false;

            task = new Task(() =>
            {
                try
                {
                    while (pollingInterval > 0 && !destroy)
                    {
                        // Example with an interval of 5: after 300 ticks the counter is reset and
                        // Process runs. If paused at that moment, only threshholdPassed is set.
                        // After Resume, the next tick meets the second condition and Process runs
                        // without waiting another 300 seconds.
                        if (secondsPassed >= pollingInterval * 60 || (threshholdPassed && !paused))
                        {
                            // Resetting in both branches means the next scheduled run counts from
                            // this tick, whether the run happened or was deferred.
                            secondsPassed = 0;

                            if (!paused)
                            {
                                threshholdPassed = false;
                                // Process runs synchronously on this loop thread, so time spent in
                                // RunProcess handlers is not counted in secondsPassed. An
                                // exception thrown here is logged and polling continues, while any
                                // exception outside this block ends the loop.
                                try
                                {
                                    Process();
                                }
                                catch (Exception ex)
                                {
                                    log.Error(LoggingType.MangoServices, "Error in RMLive Polling", ex);
                                }
                            }
                            else threshholdPassed = true;
                        }

                        // secondsPassed counts ticks rather than measuring wall time.
                        Thread.Sleep(1000);
                        secondsPassed++;
                    }
                }
                catch(Exception e)
                {
                    log.Error(LoggingType.MangoServices, "Error in RMLive Polling", e);
                }
            });

            task.Start();

            log.Debug(LoggingType.MangoServices, "RMLiveService - OnBind - End (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");

            return binder;
        }

        /// <summary>
        /// Only stops the polling loop; event subscribers are left attached.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            destroy = true;
        }

        /// <summary>
        /// Raises RunProcess synchronously on the caller's thread. The timer calls this with both
        /// flags false, and the pause check applies to direct callers too.
        /// </summary>
        internal void Process(bool inventoryUploadOnly = false, bool refreshLoadOrders = false)
        {
            if (!paused) RunProcess(this, new RMLiveRunProcessEventArgs(inventoryUploadOnly, refreshLoadOrders));
        }

        internal void ButtonStateChanged(bool enabled)
        {
            RunButtonStateChanged(this, new RMLiveButtonStateChangedEventArgs(enabled));
        }

        internal void OrdersProcessed()
        {
            if (!paused) RunOrdersProcessed(this, new EventArgs());
        }

        internal void LoadOrdersProcessed()
        {
            if (!paused) RunLoadOrdersProcessed(this, new EventArgs());
        }

        internal void RemoveCustomersProcessed()
        {
            if (!paused) RunRemoveCustomersProcessed(this, new EventArgs());
        }

        internal void SequenceProcessed()
        {
            if (!paused) RunSequenceProcessed(this, new EventArgs());
        }

        internal void OrderReceived(string fileNameBase)
        {
            if (!paused) RunOrderReceived(this, new RMLiveOrderEventArgs(fileNameBase));
        }

        internal void InputETA()
        {
            RunInputETA(this, new EventArgs());
        }

        /// <summary>
        /// Gated by the handheld setting instead of the pause flag, so notifications still go out
        /// while paused.
        /// </summary>
        internal void Notification(string message, ToastLength length = ToastLength.Short)
        {
            if (DataAccess.HandheldClassSettings.ShowRMLiveNotifications)
            {
                RunNotification(this, new RMLiveRunNotificationEventArgs(message, length));
            }
        }

        internal void MessageBox(string message)
        {
            RunMessageBox(this, new RMLiveRunMessageBoxnEventArgs(message));
        }

        internal void MessageReceived(string message)
        {
            if (!paused) RunMessageReceived(this, new RMLiveMessageEventArgs(message));
        }

        internal void MessageReceived(MDMMessagingDetail message)
        {
            if (!paused) RunMDMMessageReceived(this, new MDMMessageEventArgs(message));
        }

        #region EventsHandlers

        #region EventsHandlers - EVENTS

        /// <summary>
        /// Each event starts with an empty delegate, so raising it never meets null even when
        /// nothing has subscribed.
        /// </summary>
        public event EventHandler<RMLiveMessageEventArgs> RunMessageReceived = delegate { };
        public event EventHandler<MDMMessageEventArgs> RunMDMMessageReceived = delegate { };
        public event EventHandler<RMLiveButtonStateChangedEventArgs> RunButtonStateChanged = delegate { };
        public event EventHandler<EventArgs> RunInputETA = delegate { };
        public event EventHandler<RMLiveOrderEventArgs> RunOrderReceived = delegate { };
        public event EventHandler<EventArgs> RunOrdersProcessed = delegate { };
        public event EventHandler<EventArgs> RunLoadOrdersProcessed = delegate { };
        public event EventHandler<EventArgs> RunRemoveCustomersProcessed = delegate { };
        public event EventHandler<EventArgs> RunSequenceProcessed = delegate { };
        public event EventHandler<RMLiveRunProcessEventArgs> RunProcess = delegate { };
        public event EventHandler<RMLiveRunNotificationEventArgs> RunNotification = delegate { };
        public event EventHandler<RMLiveRunMessageBoxnEventArgs> RunMessageBox = delegate { };
        public event EventHandler<System.EventArgs> StopRMLiveService = delegate { };


        #endregion EventsHandlers - EVENTS

        #endregion EventsHandlers

        /// <summary>
        /// Raises StopRMLiveService when the app's task is removed, leaving subscribers to decide
        /// how to stop the service.
        /// </summary>
        public override void OnTaskRemoved(Intent rootIntent)
        {
            base.OnTaskRemoved(rootIntent);
            StopRMLiveService(this, EventArgs.Empty);
        }
    }

    #region Service Helper Classes

    /// <summary>
    /// Hands the service instance itself to a client bound in the same process, which can then call
    /// Pause and Resume and subscribe to events; the connection sets IsBound.
    /// </summary>
    public class RMLiveServiceBinder : Android.OS.Binder
    {
        protected RMLiveService service;

        public RMLiveService Service { get { return service; } }
        public bool IsBound { get; set; }

        public RMLiveServiceBinder(RMLiveService service)
        {
            this.service = service;
        }
    }

    public class RMLiveServiceConnection : Java.Lang.Object, IServiceConnection
    {
        private ILogging log = Logging.SetupLogging();

        protected RMLiveServiceBinder binder;

        public RMLiveServiceBinder Binder { get { return binder; } set { binder = value; } }

        #region EventsHandlers

        #region EventsHandlers - EVENTS

        public event EventHandler<ServiceConnectedEventArgs> ServiceConnected = delegate { };

        #endregion EventsHandlers - EVENTS

        #endregion EventsHandlers

        /// <summary>
        /// A null binder leaves the field unset until OnServiceConnected assigns one.
        /// </summary>
        public RMLiveServiceConnection(RMLiveServiceBinder binder)
        {
            if (binder != null)
            {
                this.binder = binder;
            }
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            log.Debug(LoggingType.MangoServices, "RMLiveService - OnServiceConnected - Start (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");
            log.SystemState();

            // Only an RMLiveServiceBinder is accepted; any other binder is just logged, raises no
            // event and leaves the stored binder unchanged.
            RMLiveServiceBinder serviceBinder = service as RMLiveServiceBinder;
            if (serviceBinder != null)
            {
                log.Debug(LoggingType.MangoServices, "RMLiveService - OnServiceConnected - Is Bound (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");

                this.binder = serviceBinder;
                this.binder.IsBound = true;

                // Subscribers receive the raw IBinder and must cast it to RMLiveServiceBinder to
                // reach the service.
                this.ServiceConnected(this, new ServiceConnectedEventArgs() { Binder = service });

                MangoServices.UpdateNotification();
            }

            log.Debug(LoggingType.MangoServices, "RMLiveService - OnServiceConnected - End (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            log.Debug(LoggingType.MangoServices, "RMLiveService - OnServiceDisconnected - Start (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");

            // Needs the binder to have been set, either by the constructor or by an earlier
            // OnServiceConnected.
            binder.IsBound = false;

            log.SystemState();

            MangoServices.UpdateNotification();

            log.Debug(LoggingType.MangoServices, "RMLiveService - OnServiceDisconnected - End (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");
        }
    }

    public class MDMMessageEventArgs : EventArgs
    {
        MDMMessagingDetail message;

        public MDMMessageEventArgs(MDMMessagingDetail message)
        {
            this.message = message;
        }

        public MDMMessagingDetail Message
        {
            get { return message; }
        }
    }

    public class RMLiveOrderEventArgs : EventArgs
    {
        string fileNameBase;

        public RMLiveOrderEventArgs(string fileNameBase)
        {
            this.fileNameBase = fileNameBase;
        }

        public string FileNameBase
        {
            get { return fileNameBase; }
        }
    }

    public class RMLiveButtonStateChangedEventArgs : EventArgs
    {
        bool enabled;

        public RMLiveButtonStateChangedEventArgs(bool enabled)
        {
            this.enabled = enabled;
        }

        public bool Enabled
        {
            get { return enabled; }
        }
    }

    /// <summary>
    /// Carries the two flags given to Process through to RunProcess handlers; both are false for
    /// timer-driven runs.
    /// </summary>
    public class RMLiveRunProcessEventArgs : EventArgs
    {
        bool inventoryUploadOnly;
        bool refreshLoadOders;

        public RMLiveRunProcessEventArgs(bool inventoryUploadOnly, bool refreshLoadOders)
        {
            this.inventoryUploadOnly = inventoryUploadOnly;
            this.refreshLoadOders = refreshLoadOders;
        }

        public bool InventoryUploadOnly
        {
            get { return inventoryUploadOnly; }
        }

        public bool RefreshLoadOders
        {
            get { return refreshLoadOders; }
        }
    }

    /// <summary>
    /// Carries a toast message and duration to RunNotification handlers; the duration defaults to
    /// Short, as in Notification.
    /// </summary>
    public class RMLiveRunNotificationEventArgs : EventArgs
    {
        string message;
        ToastLength length;

        public RMLiveRunNotificationEventArgs(string message, ToastLength length = ToastLength.Short)
        {
            this.message = message;
            this.length = length;
        }

        public string Message
        {
            get { return message; }
        }

        public ToastLength Length
        {
            get { return length; }
        }
    }

    #endregion Service Helper Classes
}
