/*
 * Shows a diagnostic list of name/value rows: app and build details, device and display metrics,
 * SQLite version, memory use, configured printer and Bluetooth devices, RMLive status, and the
 * readable properties of three settings objects. OnCreate fills one shared list and hands it to
 * UtilitiesAdapter, which renders each entry as a two-line list item. Names starting with "==="
 * act as section headers, which the adapter highlights and shows without the marker. Buttons open
 * the Bluetooth, help and database screens. A close request returned by the database screen is
 * passed on to this activity's caller before it finishes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.BusinessLayer;
using SelviZa.Utilities;
using SelviZa.Data.Enum;

using SelviZa.Common.BusinessLayer;
using static SelviZa.Common.BusinessLayer.Bluetooth;

namespace SelviZa.Presentation
{

    [Activity(Label = "@string/UtilitiesActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.UtilitiesActivity)]
    public class UtilitiesActivity : MangoMobileActivity
    {
        /// <summary>
        /// Filled once in OnCreate and shared by reference with the adapter, so its order is the
        /// displayed row order and gives the positions that OnListItemClick checks.
        /// </summary>
        private List<UtilitiesSettings> dataList;
        private UtilitiesAdapter utilitiesAdapter;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.UtilitiesView);

            Button btnDatabase = FindViewById<Button>(Resource.Id.btnUtilitiesDatabase);
            // The click handler is still attached below, but an invisible view takes layout space
            // and receives no taps.
            btnDatabase.Visibility = ViewStates.Invisible;

            ImageButton btnBluetooth = FindViewById<ImageButton>(Resource.Id.btnBluetooth);
            ImageButton btnDebug = FindViewById<ImageButton>(Resource.Id.btnDebug);
            // Gone removes the debug button from the layout entirely; it gets no click handler.
            btnDebug.Visibility = ViewStates.Gone;

            btnDatabase.Click += btnDatabase_Click;
            btnBluetooth.Click += btnBluetooth_Click;

            ImageButton btnHelp = FindViewById<ImageButton>(Resource.Id.btnHelp);
            btnHelp.Click += btnHelp_Click;

            if (DataAccess.BranchSettings.HideLifeSaverButton)
            {
                btnHelp.Visibility = ViewStates.Invisible;
            }

            dataList = new List<UtilitiesSettings>();

            Assembly currentAssemply = System.Reflection.Assembly.GetExecutingAssembly();


            string buildDate = "";
            // The build time is read from a text asset bundled with the app, and the whole file
            // content becomes the row value.
            using (StreamReader reader = new StreamReader(Assets.Open("BuildDateTime.txt")))
            {
                buildDate = reader.ReadToEnd();
            }

            dataList.Add(new UtilitiesSettings(GetString(Resource.String.UtilitiesAppVersion), currentAssemply.GetName().Version.ToString()));
            dataList.Add(new UtilitiesSettings(GetString(Resource.String.UtilitiesAppBuildDateTime), buildDate));
            dataList.Add(new UtilitiesSettings(GetString(Resource.String.UtilitiesDeviceID), DataAccess.TodaysRouteSettings.DeviceID));
            dataList.Add(new UtilitiesSettings(GetString(Resource.String.UtilitiesDisplayDensity), Resources.DisplayMetrics.DensityDpi.ToString() + " / " + Resources.DisplayMetrics.Density.ToString()));
            // Shown in raw pixels and in density-independent pixels (pixels divided by the density
            // factor, rounded by F0); for example, 1080 pixels at density 3 shows "1080p / 360dp".
            dataList.Add(new UtilitiesSettings(GetString(Resource.String.UtilitiesDisplayWidth), Resources.DisplayMetrics.WidthPixels.ToString() + "p / " + (Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density).ToString("F0") + "dp"));
            dataList.Add(new UtilitiesSettings(GetString(Resource.String.UtilitiesDisplayHeight), Resources.DisplayMetrics.HeightPixels.ToString() + "p / " + (Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density).ToString("F0") + "dp"));

            dataList.Add(new UtilitiesSettings(GetString(Resource.String.UtilitiesSQLiteVersion), DataAccess.Database.ExecuteScalar<string>("SELECT sqlite_version();").ToString()));

            // The first reading does not force a collection; the second passes true, which
            // collects first, so the pair shows how much memory could be reclaimed.
            dataList.Add(new UtilitiesSettings(GetString(Resource.String.UtilitiesTotalMemory), GC.GetTotalMemory(false).ToString("N0")));
            dataList.Add(new UtilitiesSettings(GetString(Resource.String.UtilitiesTotalMemoryForceGC), GC.GetTotalMemory(true).ToString("N0")));

            // The printer object is used here only to read its configured settings name for
            // display.
            SelviZa.BusinessLayer.Printer thePrinter = new Printer(this, string.Empty, PrinterType.Html, PrinterCommunicationType.UsbLink, true);

            BluetoothSettings bluetoothScale = new BluetoothSettings();
            // Load fills the passed settings by ref for the given device type; the Meter settings
            // feed the row labelled as the scale.
            Bluetooth.Load(Bluetooth.DeviceType.Meter, ref bluetoothScale);
            BluetoothSettings bluetoothMeterPrinter = new BluetoothSettings();
            Bluetooth.Load(Bluetooth.DeviceType.MeterPrinter, ref bluetoothMeterPrinter);


            dataList.Add(new UtilitiesSettings(GetString(Resource.String.UtilitiesPrinter), thePrinter.Settings.Name));
            dataList.Add(new UtilitiesSettings(GetString(Resource.String.UtilitiesScale), bluetoothScale.Name));
            dataList.Add(new UtilitiesSettings(GetString(Resource.String.UtilitiesMeterPrinter), bluetoothMeterPrinter.Name));

            if (DataAccess.HandheldClassSettings.RMLiveModule == false)
            {
                // When the module is off, the header row carries only the disabled notice and no
                // per-status rows follow.
                dataList.Add(new UtilitiesSettings("===" + GetString(Resource.String.UtilitiesRMLive), GetString(Resource.String.UtilitiesRMLiveDisabled)));
            }
            else
            {
                // Running or stopped is judged only by whether the shared RMLive service instance
                // exists.
                dataList.Add(new UtilitiesSettings("===" + GetString(Resource.String.UtilitiesRMLive), GetString((MangoServices.Current.RMLiveService == null) ? Resource.String.UtilitiesServiceStopped : Resource.String.UtilitiesServiceRunning)));

                List<KeyValuePair<string, string>> RMLiveStatuses = RMLive.GetRMLiveStatuses();

                foreach (KeyValuePair<string, string> RMLiveStatus in RMLiveStatuses)
                {
                    dataList.Add(new UtilitiesSettings(RMLiveStatus.Key, RMLiveStatus.Value));
                }
            }


            AddSettings(GetString(Resource.String.UtilitiesBranchSettings), DataAccess.BranchSettings);
            AddSettings(GetString(Resource.String.UtilitiesTodaysRouteSettings), DataAccess.TodaysRouteSettings);
            AddSettings(GetString(Resource.String.UtilitiesAppSettings), DataAccess.HandheldClassSettings);

            utilitiesAdapter = new UtilitiesAdapter(this, dataList);

            ListView listView = FindViewById<ListView>(Resource.Id.lvUtilities);
            listView.FastScrollEnabled = true;
            listView.Adapter = utilitiesAdapter;

            listView.ItemClick += OnListItemClick;
            listView.LongClickable = true;
        }

        void btnHelp_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(UtilitiesTransferActivity));
        }

        /// <summary>
        /// Appends a header row for section, then one row per public or non-public instance
        /// property whose name does not contain "ID" (case-sensitive). Null values show as an empty
        /// string. A property whose getter throws is written to the console and skipped, so the
        /// rest of the section still loads.
        /// </summary>
        private void AddSettings(string section, object dataClass)
        {
            dataList.Add(new UtilitiesSettings("===" + section, ""));

            foreach (PropertyInfo propertyInfo in dataClass.GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (!propertyInfo.Name.Contains("ID"))
                {
                    string value = "";
                    try
                    {
                        if (propertyInfo.GetValue(dataClass) != null)
                        {
                            value = propertyInfo.GetValue(dataClass).ToString();
                        }

                        dataList.Add(new UtilitiesSettings(propertyInfo.Name, value));
                    }
                    catch (Exception ex)
                    {
                        System.Console.WriteLine(ex.Message);
                    }

                }
            }
        }
        void btnBluetooth_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(BluetoothDevicesMenuActivity));
        }

        void btnDatabase_Click(object sender, EventArgs e)
        {
            StartActivityForResult(typeof(DatabaseManagementActivity), Resource.Id.btnUtilitiesDatabase);
        }

        void OnListItemClick(object sender, ListView.ItemClickEventArgs e)
        {
            // Position 1 is the build date row, the second entry added in OnCreate. The logging
            // database is attached only around the read of error-level records and detached right
            // after.
            if (e.Position == 1)
            {
                DataAccess.Database.Execute("ATTACH DATABASE '" + DataAccess.LoggingAppDatabasePath + "' AS ViewLogDB");

                List<LogData> loggingRecords = DataAccess.Database.Table<LogData>().Where(find => find.Level.Equals(LoggingLevel.Error)).ToList();

                DataAccess.Database.Execute("DETACH DATABASE ViewLogDB");
            }
        }

        /// <summary>
        /// Only an Ok result from the database screen with CloseApplication set is acted on. The
        /// same flag is returned to this activity's caller and the activity finishes.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == Resource.Id.btnUtilitiesDatabase)
            {
                if (resultCode == Result.Ok)
                {
                    bool closeApplication = data.GetBooleanExtra("CloseApplication", false);

                    if (closeApplication)
                    {
                        Intent kioskIntent = new Intent();
                        kioskIntent.PutExtra("CloseApplication", true);

                        SetResult(Result.Ok, kioskIntent);

                        Finish();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the same list instance the activity filled, addressing rows by position only: GetItem
    /// returns null and each item id is its position.
    /// </summary>
    public class UtilitiesAdapter : BaseAdapter
    {
        private List<UtilitiesSettings> dataList;
        private Activity activity;

        public UtilitiesAdapter(Activity activity, List<UtilitiesSettings> dataList)
        {
            this.activity = activity;
            this.dataList = dataList;
        }

        public override int Count
        {
            get { return dataList.Count(); }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Recycled views arrive through convertView, so both background colours are set on every
        /// call; otherwise a reused header view would keep its blue background on an ordinary row.
        /// A header name such as "===X" displays as "X", since Substring(3) removes exactly the
        /// three marker characters.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ??
                        activity.LayoutInflater.Inflate(
                        Android.Resource.Layout.SimpleListItem2,
                        null);

            string name = dataList[position].Name;
            if (name != null && name.StartsWith("==="))
            {
                name = name.Substring(3);


                view.FindViewById<TextView>(Android.Resource.Id.Text1).SetBackgroundColor(Color.LightBlue);
                view.FindViewById<TextView>(Android.Resource.Id.Text2).SetBackgroundColor(Color.LightBlue);
            }
            else
            {
                view.FindViewById<TextView>(Android.Resource.Id.Text1).SetBackgroundColor(Color.Transparent);
                view.FindViewById<TextView>(Android.Resource.Id.Text2).SetBackgroundColor(Color.Transparent);
            }

            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = name;
            view.FindViewById<TextView>(Android.Resource.Id.Text2).Text = dataList[position].Value;
                
            return view;
        }
    }

    /// <summary>
    /// One displayed row; a Name starting with "===" marks a section header.
    /// </summary>
    public class UtilitiesSettings
    {
        public UtilitiesSettings(string Name, string Value)
        {
            this.Name = Name;
            this.Value = Value;
        }

        public string Name { get; set; }
        public string Value { get; set; }
    }
}
