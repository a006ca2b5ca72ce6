using Android.App;
using Android.Content;
using Android.Locations;
using Android.Widget;
using Android.OS;
using Android.Runtime;
using Android.Views;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using Location = Android.Locations.Location;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/GPSCaptureActivity" 
        , ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.GPSCaptureActivity)]
    public class GPSCaptureActivity : MangoMobileActivity, ILocationListener
    {
        //----------------------------------------------------------------------------------
        // Member variables
        private ILogging logging = Logging.SetupLogging();

        private TextView lblStatus;
        private Button btnRefreshProvider;
        private Button btnAcceptCapture;

        private string currentLocationProvider = "";
        private LocationManager locationManager;
        private bool monitoringLocation;

        private List<ProviderData> providers = new List<ProviderData>();
        private List<ProviderData> providerInfo = new List<ProviderData>();
        private List<ProviderData> locationInfo = new List<ProviderData>();

        private Location lastLocation;

        private ProviderAdapter providerAdapter;
        private ProviderAdapter providerInfoAdapter;
        private ProviderAdapter locationInfoAdapter;

        private bool returnIntent = false;

        private GnssCallback gnssCallback;
        //----------------------------------------------------------------------------------


        //----------------------------------------------------------------------------------
        // event handling
        // ignore back key

        public override void OnBackPressed()
        {
            // Do nothing so they have to hit the Cancel Capture button - prevent back button from taking them out of the activity
        }

        protected override void OnCreate(Bundle bundle)
        {
            logging.Debug(LoggingType.Mobile, "GPSCaptureActivity - OnCreate - Begin");

            base.OnCreate(bundle);

            // Create your application here
            SetContentView(Resource.Layout.GPSCaptureActivityLayout);

            // When this is false, the result is written to the shared quick-entry invoice instead
            // of being returned.
            returnIntent = Intent.GetBooleanExtra("ReturnIntent", false);

            lblStatus = FindViewById<TextView>(Resource.Id.txtStatusMessage);
            btnRefreshProvider = FindViewById<Button>(Resource.Id.btnRefreshProvider);
            btnRefreshProvider.Click += btnRefreshProvider_Click;

            btnAcceptCapture = FindViewById<Button>(Resource.Id.btnAcceptCapture);
            // The button stays hidden until a fix arrives that is too coarse to be accepted
            // automatically.
            btnAcceptCapture.Visibility = ViewStates.Invisible;
            btnAcceptCapture.Click += btnAcceptCapture_Click;

            Button btnCancelCapture = FindViewById<Button>(Resource.Id.btnCancelCapture);
            btnCancelCapture.Click += btnCancel_Click;
            // A required capture (DisableCancel) can't be cancelled: it ends only with a position.
            btnCancelCapture.Visibility = Intent.GetBooleanExtra("DisableCancel", false) ? ViewStates.Gone : ViewStates.Visible;

            locationManager = (LocationManager)GetSystemService(LocationService);
            providerAdapter = new ProviderAdapter(this, providers);
            providerInfoAdapter = new ProviderAdapter(this, providerInfo);
            locationInfoAdapter = new ProviderAdapter(this, locationInfo);

            // GnssStatus.Callback needs API 24. Below that, satellite counts are read once from
            // GpsStatus when a provider is selected. On API 24 and later gnssCallback is null, so
            // the register and unregister calls are guarded by the same version check.
            if ((int)Build.VERSION.SdkInt >= 24)
            {
                // Need to make a call with API Level 24 for the callback
                gnssCallback = new GnssCallback();
                gnssCallback.StatusChanged += GnssCallback_StatusChanged;
            }

            GetGPSProvider();

            //Set the adapter for provider listview
            ListView listViewProvider = FindViewById<ListView>(Resource.Id.listViewProvider);
            listViewProvider.Adapter = providerAdapter;
            listViewProvider.FastScrollEnabled = true;
            listViewProvider.ItemClick += lstProviders_ItemClick;

            // Required to put in to highlight the selected item in the list
            listViewProvider.ChoiceMode = ChoiceMode.Single;
            // The list highlights the selected row only because single-choice mode is set.
            listViewProvider.SetSelector(Resource.Color.CalmOrange);

            ListView listInfoView = FindViewById<ListView>(Resource.Id.listViewProviderInfo);
            listInfoView.Adapter = providerInfoAdapter;
            listInfoView.FastScrollEnabled = true;
            listInfoView.ChoiceMode = ChoiceMode.None;

            ListView listLocationView = FindViewById<ListView>(Resource.Id.listViewLocationInfo);
            listLocationView.Adapter = locationInfoAdapter;
            listLocationView.FastScrollEnabled = true;
            listLocationView.ChoiceMode = ChoiceMode.None;

            // Check to see if the provider exists and if so select it
            ProviderData TestProviderData = new ProviderData();
            TestProviderData.Label = currentLocationProvider;
            TestProviderData.Text = "";
            // currentLocationProvider was chosen by GetGPSProvider above. If it is still empty, or
            // is not in the list, nothing is selected and no updates start until the user picks a
            // provider.
            int providerIndex = providers.FindIndex(p => p.Label == TestProviderData.Label);
            if (providerIndex > -1)
            {
                // Only Position is read by the handler, so the null parent and view are not
                // touched. Selecting the provider here starts location updates and fills the info
                // list when the screen opens.
                lstProviders_ItemClick(this, new AdapterView.ItemClickEventArgs(null, null, providerIndex, 0));
            }

            logging.Debug(LoggingType.Mobile, "GPSCaptureActivity - OnCreate - End");
        }


        // This is a Listener attached to the Android.Locations.GnssStatus.Callback class, and called when Gnss Satellite status is changed
        private void GnssCallback_StatusChanged(object Sender, GnssStatusEventArgs e)
        {
            // Update Satellites info
            string strSatellites = String.Format(GetString(Resource.String.gps_prefs_info_howmanysatellites), e.Status.SatellitesUsed(), e.Status.SatelliteCount);
            // The row is updated in place so that repeated status callbacks do not add a new line
            // each time. The adapter holds a reference to this same list, so changing the list and
            // notifying the adapter is enough to redraw it.
            if (providerInfo.Any(d => d.Label == "Satellites"))
            {
                // We have to store it and change it - only way to do it
                providerInfo.First(d => d.Label == "Satellites").Text = strSatellites;
            }
            else
            {
                providerInfo.Add(new ProviderData(GetString(Resource.String.gps_prefs_info_satellites), strSatellites));
            }
            providerInfoAdapter.NotifyDataSetChanged();
        }

        // Listener for the provider to reload the provider information
        private void lstProviders_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Updates are removed before the provider changes so that this listener is never
            // registered for two providers at once.
            if (monitoringLocation)
            {
                locationManager.RemoveUpdates(this);
            }

            monitoringLocation = false;
            currentLocationProvider = providers[e.Position].Label;
            // OnResume is called directly to start updates for the newly chosen provider. The flag
            // was cleared just above, so OnResume registers again rather than skipping. It also
            // refreshes the status text.
            OnResume();

            // The info list is rebuilt from scratch for each selection, so rows from the previous
            // provider never remain.
            providerInfo.Clear();
            if (currentLocationProvider != null && currentLocationProvider != "")
            {
                // Add data elements for the selected item
                LocationProvider lProvider = locationManager.GetProvider(currentLocationProvider);
                if (lProvider != null)
                {
                    providerInfo.Add(new ProviderData(GetString(Resource.String.accuracy), lProvider.Accuracy.ToString()));
                    providerInfo.Add(new ProviderData(GetString(Resource.String.powerrequirement), lProvider.PowerRequirement.ToString()));
                }
            }

            int SatellitesUsed = 0;
            int SatellitesPresent = 0;

            // When they first load the page, the system wakes up - this is our best chance of reading the information
            if (locationManager != null)
            {
                // On API 24 and later the satellite row is added later by
                // GnssCallback_StatusChanged, which updates it in place instead of adding it here.
                if ((int)Build.VERSION.SdkInt >= 24) {
                    locationManager.RegisterGnssStatusCallback(gnssCallback, null);
                }
                else
                {
                    // This is a Listener attached to the GPS Status and called when status is changed (deprecated 26)
                    GpsStatus gpsStatus = locationManager.GetGpsStatus(null);
                    if (gpsStatus != null)
                    {
                        var iSatellite = gpsStatus.Satellites.Iterator();
                        while (iSatellite.HasNext)
                        {
                            SatellitesPresent++;
                            var gpsSatellite = (GpsSatellite)iSatellite.Next();
                            if (gpsSatellite.UsedInFix()) SatellitesUsed++;
                        }
                    }

                    providerInfo.Add(new ProviderData(GetString(Resource.String.gps_prefs_info_satellites), String.Format(GetString(Resource.String.gps_prefs_info_howmanysatellites), SatellitesUsed, SatellitesPresent)));
                }

            }

            if (lastLocation != null)
            {
                // Now, the location should not be null - once they move device around we should have something here
                providerInfo.Add(new ProviderData(GetString(Resource.String.accuracy_available), GetString(lastLocation.HasAccuracy ? Resource.String.gps_prefs_info_setenabled : Resource.String.gps_prefs_info_setdisabled)));
                providerInfo.Add(new ProviderData(GetString(Resource.String.gps_prefs_info_altitude), GetString(lastLocation.HasAltitude ? Resource.String.gps_prefs_info_setenabled : Resource.String.gps_prefs_info_setdisabled)));
                providerInfo.Add(new ProviderData(GetString(Resource.String.gps_prefs_info_bearing), GetString(lastLocation.HasBearing ? Resource.String.gps_prefs_info_setenabled : Resource.String.gps_prefs_info_setdisabled)));
            }
            providerInfoAdapter.NotifyDataSetChanged();
        }

        public override void Finish()
        {
            // This only unregisters on API 24 and later, matching the registration, because
            // gnssCallback is only created there.
            if ((int)Build.VERSION.SdkInt >= 24) {
                locationManager.UnregisterGnssStatusCallback(gnssCallback);
            }
            base.Finish();
            logging.Debug(LoggingType.Mobile, "GPSCaptureActivity - Finish");
        }

        private void btnAcceptCapture_Click(object sender, EventArgs e)
        {
            AcceptLocation();
        }

        private void AcceptLocation()
        {
            // The value is sent back in one of two ways. A caller that sets ReturnIntent gets the
            // raw doubles as extras. Otherwise the value is written straight to the invoice header
            // as text rounded to five decimals, for example 51.5074456 becomes "51.50745".
            if (returnIntent)
            {
                // Return an intent with the values
                Intent intent = new Intent();
                intent.PutExtra("Latitude", lastLocation.Latitude);
                intent.PutExtra("Longitude", lastLocation.Longitude);
                SetResult(Result.Ok, intent);
            }
            else
            {
                // This path relies on QuickEntryInvoice.Instance already holding an invoice with a
                // header.
                QuickEntryInvoice.Instance.CustomerInvoice.Header.Latitude = lastLocation.Latitude.ToString("F5");
                QuickEntryInvoice.Instance.CustomerInvoice.Header.Longitude = lastLocation.Longitude.ToString("F5");
                SetResult(Result.Ok);
            }

            Finish();
        }

        private void btnRefreshProvider_Click(object sender, EventArgs e)
        {
            GetGPSProvider();
        }

        private void GetGPSProvider()
        {
            // First clear current provinders
            providers.Clear();

            // Get a list of the GPS providers
            // We can just pass a criteria because the DataLayer.dll won't let us pass null
            IList<string> GPSProvider = locationManager.GetProviders(new Criteria() { Accuracy = Accuracy.NoRequirement}, true/* We only need enabled providers*/);

            // if there are some providers we will show them
            if (GPSProvider.Any())
            {
                foreach (string VARIABLE in GPSProvider)
                {
                    // Add it to the member variable
                    providers.Add(new ProviderData(VARIABLE, ""));

                    // The first enabled provider that meets a Fine accuracy criterion becomes
                    // current. Providers later in the list do not replace it, and a provider
                    // already chosen is kept when the list is refreshed.
                    if (currentLocationProvider == "")
                    {
                        // This sets the one we want
                        LocationProvider lProvider = locationManager.GetProvider(VARIABLE);
                        if (lProvider != null)
                        {
                            Criteria test = new Criteria()
                            {
                                Accuracy = Accuracy.Fine
                            };

                            if (lProvider.MeetsCriteria(test))
                            {
                                currentLocationProvider = VARIABLE;
                            }
                        }
                    }
                }

                // If no provider meets Fine accuracy, the first enabled one is used, so the screen
                // always has a provider when any provider is enabled.
                if (currentLocationProvider == "")
                {
                    currentLocationProvider = GPSProvider[0];
                }
            }

            // Notify list changed
            providerAdapter.NotifyDataSetChanged();
        }

        // Set the text and the button color based on the data passed
        private void SetStatus(bool enabled)
        {
            // If no provider is selected, the accept button is hidden whatever the enabled flag
            // says. If a fix is already held, the block below can still show it again.
            if (currentLocationProvider == "")
            {
                btnAcceptCapture.Visibility = ViewStates.Invisible;
                lblStatus.Text = GetString(Resource.String.msg_gpsNoProviderSelected);
            }
            else if (enabled)
            {
                lblStatus.Text = String.Format(GetString(Resource.String.msg_gpsProviderEnabled), currentLocationProvider);
            }
            else
            {
                btnAcceptCapture.Visibility = ViewStates.Invisible;
                lblStatus.Text = GetString(Resource.String.msg_gpsProviderDisabled);
            }

            // Now if the location isn't null - set the display for lat / long and accuracy
            if (lastLocation != null)
            {
                // Accuracy is a radius in metres, so a larger value means a worse fix. Any fix at
                // or below AutoAcceptAccuracy is accepted automatically in OnLocationChanged, so
                // the manual accept button is shown only for fixes that are still too coarse. For
                // example, with a limit of 10, a fix of 25 shows the button and a fix of 8 closes
                // the screen.
                if (lastLocation.Accuracy > (double) HandheldClassSettings.AutoAcceptAccuracy)
                {
                    btnAcceptCapture.Visibility = ViewStates.Visible;
                }
                else
                {
                    btnAcceptCapture.Visibility = ViewStates.Invisible;
                }

                // clear and fill the location list for display
                locationInfo.Clear();
                locationInfo.Add(new ProviderData(GetString(Resource.String.stopinfo_heading_location), String.Format(GetString(Resource.String.location), lastLocation.Latitude, lastLocation.Longitude)));
                locationInfo.Add(new ProviderData(GetString(Resource.String.accuracy), String.Format(GetString(Resource.String.accuracy_format), lastLocation.Accuracy, lastLocation.Provider)));
                locationInfoAdapter.NotifyDataSetChanged();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel reports Result.Canceled, so callers can tell cancel from accept by the
            // result code. No extras are returned on a cancel.
            SetResult(Result.Canceled);
            Finish();
        }

        #region ILocationListener implementation

        public void OnProviderDisabled(string provider)
        {
            // This only hides the button and shows the disabled message. It does not switch to
            // another provider.
            SetStatus(false);
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The flag stops a second registration when OnResume runs both from the lifecycle and
            // from a provider click.
            if (currentLocationProvider != "" && !monitoringLocation)
            {
                monitoringLocation = true;
                // Updates are requested with a minimum time of 1 ms and a distance of 1 m, so
                // fixes arrive as often as the provider delivers them.
                locationManager.RequestLocationUpdates(currentLocationProvider, 1, 1, this);
            }

            SetStatus(true);
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Updates stop whenever the screen leaves the foreground. OnResume registers them
            // again for the current provider.
            locationManager.RemoveUpdates(this);
            monitoringLocation = false;
        }

        public void OnLocationChanged(Location location)
        {

            // Make sure location is not null and has an accuracy
            if (location != null && location.HasAccuracy)
            {
                // Save off the location only if it's better than the last one
                if (lastLocation == null || lastLocation.Accuracy > location.Accuracy)
                {
                    // update the last location - then refresh the data for display
                    lastLocation = location;
                    SetStatus(true);
                }

                // we got a location that meets our accuracy criteria - leave the screen automatically it is "close enough"
                if ((double)location.Accuracy <= HandheldClassSettings.AutoAcceptAccuracy)
                {
                    AcceptLocation();
                }
            }
        }

        #endregion
    }

    public class GnssStatusEventArgs : EventArgs
    {
        public GnssStatusEventArgs(GnssStatus status)
        {
            Status = status;
        }

        public GnssStatus Status { get; set; }
    }

    public class GnssCallback : GnssStatus.Callback
    {
        // Event
        // An Event Listener that receives GNSS status events
        public delegate void GnssStatusEventHandler(object Sender, GnssStatusEventArgs e);
        public event GnssStatusEventHandler StatusChanged;

        public override void OnSatelliteStatusChanged(GnssStatus status)
        {
            // The event is raised after the base call, and only when a handler is attached. A null
            // handler is skipped.
            base.OnSatelliteStatusChanged(status);
            if (StatusChanged != null)
                StatusChanged(this, new GnssStatusEventArgs(status));
        }
    }

    public class ProviderData
    {
        public ProviderData()
        {
        }

        public ProviderData(string label, string text)
        {
            Label = label;
            Text = text;
        }

        public string Label { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// Each item shows a Label and, when Text is present, a value. The three lists share this
    /// adapter by holding the activity's own list objects, so those lists must be changed in place
    /// and never reassigned.
    /// </summary>
    public class ProviderAdapter : BaseAdapter<string>
    {
        private readonly List<ProviderData> providers;
        private readonly Activity activity;

        public ProviderAdapter(Activity activity, List<ProviderData> providers)
        {
            this.activity = activity;
            this.providers = providers;
        }
        public override string this[int position]
        {
            get { return providers[position].Label; }
        }
        public override int Count
        {
            get { return providers.Count; }
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            try
            {
                if (view == null)
                {
                    // A recycled view is reused as is. Every field is set again below, so no stale
                    // value from a previous row is left showing.
                    view = activity.LayoutInflater.Inflate(Resource.Layout.ProviderListItem, parent, false);
                }

                view.FindViewById<TextView>(Resource.Id.ProviderText)
                        .Text = providers[position].Label;

                // An empty value hides the second text view, so provider-name rows show only their
                // label.
                if (string.IsNullOrEmpty(providers[position].Text))
                {
                    view.FindViewById<TextView>(Resource.Id.ProviderValue).Visibility = ViewStates.Gone;
                }
                else
                {
                    view.FindViewById<TextView>(Resource.Id.ProviderValue).Visibility = ViewStates.Visible;
                    view.FindViewById<TextView>(Resource.Id.ProviderValue)
                        .Text = providers[position].Text;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown, so a bad row still fails the list.
                Android.Util.Log.Error("MangoMobile", "Error loading location providers!  Message = " + ex.Message + " [ " + ex.StackTrace + " ]");
                throw;
            }
            return view;
        }
    }
}
