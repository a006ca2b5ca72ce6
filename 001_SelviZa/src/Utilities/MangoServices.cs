/*
 * Starts, binds, stops and reports on two Android background services, a location service and an
 * RMLive service, through one static instance. Each start method runs a new task that calls
 * StartService and then BindService with a static connection object, and keeps that task so the
 * InXServiceStartUp properties can tell whether startup is still running. When binding completes,
 * each connection's ServiceConnected event is raised again as this class's own event, and its
 * Binder becomes the source for the service properties and the IsRunning checks. The stop methods
 * unbind first and then call StopSelf on the service. MangoServicesNotification builds an ongoing
 * notification whose text depends on which services are reachable, and UpdateNotification posts it
 * under a fixed ID.
 */
using System;
using System.Text;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SelviZa.Common.Utilities;
using Android.Content;
using Android.App;
using Java.Lang;


namespace SelviZa.Utilities
{
	public class MangoServices
	{
		/// <summary>
		/// UpdateNotification always posts under this ID, so each call replaces the shown
		/// notification rather than adding another.
		/// </summary>
		public const int SERVICE_RUNNING_NOTIFICATION_ID = 1999999;

		public static Notification ServiceRunningNotification { get; set; }

		private static ILogging logging = Logging.SetupLogging ();


		/// <summary>
		/// Replaced on every StartRMLiveService call, so only the latest startup is tracked.
		/// </summary>
		private static System.Threading.Tasks.Task rmLiveStartupTask = null;

		/// <summary>
		/// False before the first start and once the task finishes. Errors are caught inside the
		/// task, so a failed startup also ends up reporting No.
		/// </summary>
		public bool InRMLiveServiceStartUp {
			get {
				bool ret = rmLiveStartupTask != null && !rmLiveStartupTask.IsCompleted;
				logging.Debug (LoggingType.RMLive, "RMLiveService - InRMLiveServiceStartUp - " + (ret ? "Yes" : "No") + " (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");
				return ret;
			}
		}

		private static System.Threading.Tasks.Task locationStartupTask = null;

		public bool InLocationServiceStartUp {
			get {
				bool ret = locationStartupTask != null && !locationStartupTask.IsCompleted;
				logging.Debug (LoggingType.RMLive, "RMLiveService - InLocationServiceStartUp - " + (ret ? "Yes" : "No") + " (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");
				return ret;
			}
		}


		/// <summary>
		/// These are assigned by the instance constructor, not at declaration. Their Binder stays
		/// null until Android delivers the bound service, which is why every reader checks it
		/// first.
		/// </summary>
		protected static LocationServiceConnection locationServiceConnection;
		protected static RMLiveServiceConnection rmliveServiceConnection;
		/// <summary>
		/// Null until binding has completed, and null again whenever the connection clears its
		/// Binder.
		/// </summary>
		public LocationService LocationService
		{
			get { return locationServiceConnection.Binder == null ? null : locationServiceConnection.Binder.Service; }
		}
		public RMLiveService RMLiveService
		{
			get { 
				// A null here is logged to trace callers that ask for the service before binding
				// finishes.
				if (rmliveServiceConnection.Binder == null) {
					Logging.SetupLogging ().Debug (LoggingType.RMLive, "RMLiveService - RMLiveService.get() == NULL (" + DateHelper.CurrentTime.ToString("HH:mm:ss.fffffff") + ")");
					return null;
				} else
					return rmliveServiceConnection.Binder.Service; 
			}
		}

		private static MangoServices current;
		public static MangoServices Current
		{
			get
			{
				return current;
			}
		}


		/// <summary>
		/// C# runs this before any static member is first used, so both connection fields exist
		/// before a Start or Stop method touches them.
		/// </summary>
		static MangoServices ()
		{

			current = new MangoServices ();
		}

		/// <summary>
		/// The empty delegates let the handlers below raise these events without a null check when
		/// nobody has subscribed.
		/// </summary>
		public event EventHandler<ServiceConnectedEventArgs> LocationServiceConnected = delegate { };
		public event EventHandler<ServiceConnectedEventArgs> RMLiveServiceConnected = delegate { };

		protected MangoServices ()
		{
			locationServiceConnection = new LocationServiceConnection (null);
			rmliveServiceConnection = new RMLiveServiceConnection (null);

			// Re-raised with this instance as sender, so subscribers never deal with the
			// connection object directly.
			locationServiceConnection.ServiceConnected += (object sender, ServiceConnectedEventArgs e) =>
			{
				LocationServiceConnected (this, e);

			};

			rmliveServiceConnection.ServiceConnected += (object sender, ServiceConnectedEventArgs e) =>
			{
				RMLiveServiceConnected (this, e);

			};
		}

		public bool IsRunningLocationService ()
		{
			// Reports false both before any binding and when the binder says it is no longer
			// bound.
			return locationServiceConnection.Binder == null ? false : locationServiceConnection.Binder.IsBound;
		}

		public bool IsRunningRMLiveService ()
		{
			return rmliveServiceConnection.Binder == null ? false : rmliveServiceConnection.Binder.IsBound;
		}

		// ============================================================================================================================
		public static void StartLocationService (bool writeToLog, int loggingInterval, bool sendRealTimeTracking, int realTimeTrackingInterval)
		{
			// The task is created and started in separate steps, so the field is assigned before
			// the work runs and InLocationServiceStartUp sees it at once.
			locationStartupTask = new System.Threading.Tasks.Task (() =>
			{
				try
				{
					logging.Debug (LoggingType.RMLive, "RMLiveService - StartLocationService - Application Start Service - Begin (" + DateHelper.CurrentTime.ToString ("HH:mm:ss.fffffff") + ")");
					// Starting the service before binding keeps it alive after the last unbind,
					// until StopSelf is called.
					Android.App.Application.Context.StartService (new Intent (Android.App.Application.Context, typeof (LocationService)));
					logging.Debug (LoggingType.RMLive, "RMLiveService - StartLocationService - Application Start Service - End (" + DateHelper.CurrentTime.ToString ("HH:mm:ss.fffffff") + ")");

					// The settings go only on the bind intent, so the service receives them in its
					// bind call and not in its start command.
					Intent locationServiceIntent = new Intent (Android.App.Application.Context, typeof (LocationService));
					locationServiceIntent.PutExtra ("WriteToLog", writeToLog);
					locationServiceIntent.PutExtra ("LoggingInterval", loggingInterval);
					locationServiceIntent.PutExtra ("SendRealTimeTracking", sendRealTimeTracking);
					locationServiceIntent.PutExtra ("RealTimeTrackingInterval", realTimeTrackingInterval);

					logging.Debug (LoggingType.RMLive, "RMLiveService - StartLocationService - Application Bind Service - Begin (" + DateHelper.CurrentTime.ToString ("HH:mm:ss.fffffff") + ")");
					// This returns without waiting for the binding. The Binder is filled in later,
					// when the connection's callback runs.
					Android.App.Application.Context.BindService (locationServiceIntent, locationServiceConnection, Bind.Important);
					logging.Debug (LoggingType.RMLive, "RMLiveService - StartLocationService - Application Bind Service - End (" + DateHelper.CurrentTime.ToString ("HH:mm:ss.fffffff") + ")");

				}
				catch (System.Exception ex) {
					// The error is logged and swallowed, so the task still completes normally.
					logging.Error (LoggingType.RMLive, "Error in StartLocationService (" + DateHelper.CurrentTime.ToString ("HH:mm:ss.fffffff") + ")", ex);
				}
			});
			locationStartupTask.Start ();
		}

		public static void StartRMLiveService (int pollingInterval)
		{

			logging.Debug (LoggingType.RMLive, "RMLiveService - StartRMLiveService (" + DateHelper.CurrentTime.ToString ("HH:mm:ss.fffffff") + ")");

			// Follows the same start, bind and track pattern as StartLocationService, with a
			// single polling interval as the only extra.
			rmLiveStartupTask = new System.Threading.Tasks.Task (() =>
			{
				try
				{
					logging.Debug (LoggingType.RMLive, "RMLiveService - StartRMLiveService - Application Start Service - Begin (" + DateHelper.CurrentTime.ToString ("HH:mm:ss.fffffff") + ")");
					Android.App.Application.Context.StartService(new Intent(Android.App.Application.Context, typeof(RMLiveService)));
					logging.Debug (LoggingType.RMLive, "RMLiveService - StartRMLiveService - Application Start Service - End (" + DateHelper.CurrentTime.ToString ("HH:mm:ss.fffffff") + ")");

					Intent locationServiceIntent = new Intent(Android.App.Application.Context, typeof(RMLiveService));
					locationServiceIntent.PutExtra("PollingInterval", pollingInterval);

					logging.Debug (LoggingType.RMLive, "RMLiveService - StartRMLiveService - Application Bind Service - Begin (" + DateHelper.CurrentTime.ToString ("HH:mm:ss.fffffff") + ")");
					Android.App.Application.Context.BindService(locationServiceIntent, rmliveServiceConnection, Bind.Important);
					logging.Debug (LoggingType.RMLive, "RMLiveService - StartRMLiveService - Application Bind Service - End (" + DateHelper.CurrentTime.ToString ("HH:mm:ss.fffffff") + ")");

				}
				catch (System.Exception ex)
				{
					logging.Error (LoggingType.RMLive, "Error in StartRMLiveService (" + DateHelper.CurrentTime.ToString ("HH:mm:ss.fffffff") + ")", ex);
				}
			});
			rmLiveStartupTask.Start();
		}


		public static void StopLocationService()
		{
			Logging.SetupLogging ().Debug (LoggingType.RMLive, "RMLiveService - StopLocationService");
			// Unbinding a connection that is not registered throws on Android, so the call is
			// guarded and also wrapped in a catch.
			if (locationServiceConnection != null && locationServiceConnection.Binder != null && locationServiceConnection.Binder.IsBound)
			{
				try
				{
					Android.App.Application.Context.UnbindService(locationServiceConnection);
				}
				catch (System.Exception ex)
				{
					Logging.SetupLogging().Error(LoggingType.Mango, "Error in MangoServices::StopLocationService", ex);
				}
			}

			try
			{
				// Unbinding alone does not stop a service that was started with StartService, so
				// StopSelf is still needed.
				if (Current.LocationService != null)
				{
					Current.LocationService.StopSelf();
				}
			}
			catch (System.Exception ex)
			{
				Logging.SetupLogging().Error(LoggingType.Mango, "Error in MangoServices::StopLocationService - StopSelf", ex);
			}
		}

		public static void StopRMLiveService()
		{
			Logging.SetupLogging ().Debug (LoggingType.RMLive, "RMLiveService - StopRMLiveService (" + DateHelper.CurrentTime.ToString ("HH:mm:ss.fffffff") + ")");
			if (rmliveServiceConnection != null && rmliveServiceConnection.Binder != null && rmliveServiceConnection.Binder.IsBound)
			{
				try
				{
					Android.App.Application.Context.UnbindService(rmliveServiceConnection);
				}
				catch (System.Exception ex)
				{
					Logging.SetupLogging().Error(LoggingType.Mango, "Error in MangoServices::StopRMLiveService (" + DateHelper.CurrentTime.ToString ("HH:mm:ss.fffffff") + ")", ex);
				}
			}

			try
			{
				if (Current.RMLiveService != null)
				{
					Current.RMLiveService.StopSelf();
				}
			}
			catch (System.Exception ex)
			{
				Logging.SetupLogging().Error(LoggingType.Mango, "Error in MangoServices::StopRMLiveService - StopSelf (" + DateHelper.CurrentTime.ToString ("HH:mm:ss.fffffff") + ")", ex);
			}
		}

		/// <summary>
		/// A new notification is built on every read. If both services are reachable, the text is
		/// the RMLive message, a newline and the location message. If only the location service is
		/// reachable, the text begins with a newline, because messageText starts empty.
		/// </summary>
		public static Notification MangoServicesNotification {
			get {
				string messageText = "";


				if (MangoServices.Current.RMLiveService != null)
				{
					messageText = Android.App.Application.Context.Resources.GetString(Resource.String.notification_message_rmlive);
				}
				if (MangoServices.Current.LocationService != null)
				{
					messageText += System.Environment.NewLine + Android.App.Application.Context.Resources.GetString(Resource.String.notification_message_location);
				}

				// SetOngoing keeps the notification from being swiped away, and BigTextStyle lets
				// the two-line text expand.
				Notification ContentView = new Notification.Builder(Android.App.Application.Context)
					.SetContentTitle(Android.App.Application.Context.Resources.GetString(Resource.String.notification_title_services))
					.SetContentText(messageText)
					.SetSmallIcon(Resource.Drawable.icon)
					.SetSubText(Android.App.Application.Context.Resources.GetString(Resource.String.notification_message_services))
					.SetStyle(new Notification.BigTextStyle())
					.SetOngoing(true)
					.Build();

				return ContentView;
			}
		}

		public static void UpdateNotification()
		{

			// Notify with the same ID updates any notification already shown under it, so the text
			// changes as the services come and go.
			NotificationManager notificationManager = (NotificationManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.NotificationService);
			notificationManager.Notify (SERVICE_RUNNING_NOTIFICATION_ID, MangoServices.MangoServicesNotification);
		}

	}
}
