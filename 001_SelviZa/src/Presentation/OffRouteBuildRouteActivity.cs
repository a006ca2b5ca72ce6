/*
 * Lets the user pick off-route customer stops, either by schedule area and sub-area or by distance
 * from a captured GPS position, and hands the selection to a confirmation screen. OnCreate reads
 * the search type from the intent and sets up either the area spinners or the distance views,
 * where the distance path first waits for a location result. Every filter change goes through
 * UpdateCustomerList, which saves the current checkboxes into selectedStopIds, re-runs a SQL query
 * and rebuilds the list adapter. Checked stops are kept across rebuilds, and save and back both
 * read that retained set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using SelviZa.Adapter;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;

using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/OffRouteBuildRouteActivity")]
    [MangoMobileActivity(TitleResourceId = Resource.String.OffRouteBuildRouteActivity)]
    public class OffRouteBuildRouteActivity : MangoMobileActivity
    {
        /// <summary>
        /// IDs of the stops in the ScheduledStop table, loaded once in OnCreate and used to set
        /// each row's OnRoute flag.
        /// </summary>
        private List<long> onRouteStopIdList = new List<long>();
        /// <summary>
        /// Set to false while UpdateAllChecked changes chkSelectAll in code, so that change does
        /// not check or uncheck every row.
        /// </summary>
        private bool raiseChanges = true;
        private OffRouteSearchType offRouteSearchType;

        private Spinner spnArea;
        private Spinner spnSubArea;
        private Spinner spnDistance;
        private ScheduleAreaAdapter scheduleAreaAdapter;
        private ScheduleSubAreaAdapter scheduleSubAreaAdapter;
        private List<ScheduleArea> scheduleAreas;
        private List<ScheduleSubArea> scheduleSubAreas;
        /// <summary>
        /// The enum's integer value is the limit compared against CalculateDistance in the distance
        /// query.
        /// </summary>
        private Distance distance = Distance.One;
        private ListView lstCustomer;
        private ListView lstTruckInventory;
        private LinearLayout llTruckInventory;

        private ImageButton btnSave;
        private ToggleButton chkSelectAll;
        private ToggleButton chkOnRouteOnly;
        private ToggleButton btnKeepFull;
        private ToggleButton btnAlarmLow;
        private ToggleButton btnAlarmHigh;
        private ToggleButton btnAlarmCritical;

        /// <summary>
        /// Stop IDs the user has checked, kept across list rebuilds. Stops no longer in the current
        /// list stay selected.
        /// </summary>
        private List<long> selectedStopIds = new List<long>();

        /// <summary>
        /// Zero in either ID means "not chosen". A zero sub-area ID makes the area query filter by
        /// area instead.
        /// </summary>
        private long scheduleAreaId;
        private long scheduleSubAreaId;
        private bool onRouteOnly;
        /// <summary>
        /// Truck position from GPSCaptureActivity. It stays 0 until that activity returns OK.
        /// </summary>
        private double latitude;
        private double longitude;

        private List<TruckStatusData> truckInventory = new List<TruckStatusData>();

        /// <summary>
        /// Splits an address into leading digits and the rest after the first whitespace. It is
        /// used only for sorting.
        /// </summary>
        private const string AddressRegex = "^(?'number'[0-9]*)\\s(?'name'.*)$";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.offroutebuildroute);

            // A missing extra gives 0, cast to OffRouteSearchType.
            offRouteSearchType = (OffRouteSearchType)Intent.GetIntExtra("SearchType", 0);
            this.FindViewById<TextView>(Resource.Id.txtSubTitle1).Text =
                GetString(offRouteSearchType.GetResourceId());

            onRouteStopIdList = Database.Table<ScheduledStop>().ToList().Select(d => d.CustomerStopID).ToList();

            lstCustomer = FindViewById<ListView>(Resource.Id.lstCustomer);

            btnSave = FindViewById<ImageButton>(Resource.Id.btnSave);
            btnSave.Click += btnSave_Click;
            chkSelectAll = FindViewById<ToggleButton>(Resource.Id.chkSelectAll);
            chkSelectAll.CheckedChange += chkSelectAll_CheckedChange;
            chkOnRouteOnly = FindViewById<ToggleButton>(Resource.Id.chkOnRouteOnly);
            chkOnRouteOnly.CheckedChange += chkOnRouteOnly_CheckedChange;

            btnAlarmLow = FindViewById<ToggleButton>(Resource.Id.btnAlarmLow);
            btnAlarmHigh = FindViewById<ToggleButton>(Resource.Id.btnAlarmHigh);
            btnAlarmCritical = FindViewById<ToggleButton>(Resource.Id.btnAlarmCritical);
            // Critical stays checked and disabled. Critical stops pass every alarm filter, so only
            // Low and High change the query.
            btnAlarmCritical.Enabled = false;
            btnAlarmLow.Checked = false;
            btnAlarmHigh.Checked = true;
            btnAlarmCritical.Checked = true;

            btnAlarmLow.CheckedChange += btnAlarmLow_CheckedChange;
            btnAlarmHigh.CheckedChange += btnAlarmHigh_CheckedChange;

            llTruckInventory = FindViewById<LinearLayout>(Resource.Id.llTruckInventory);

            switch (offRouteSearchType)
            {
                // Area mode hides the distance and truck inventory panels. truckInventory stays
                // empty, so the adapter is built with false for inventory.
                case OffRouteSearchType.Area:
                    FindViewById<LinearLayout>(Resource.Id.llDistance).Visibility = ViewStates.Gone;
                    llTruckInventory.Visibility = ViewStates.Gone;

                    scheduleAreas = Database.Table<ScheduleArea>().ToList();
                    scheduleSubAreas = Database.Table<ScheduleSubArea>().ToList();

                    // With no sub-areas the screen cannot filter, so the user gets a dialog whose
                    // only button closes the activity. The return skips spinner setup.
                    if (!scheduleSubAreas.Any())
                    {
                        new AlertDialog.Builder(this)
                            .SetMessage(Resource.String.NoSubAreasMessage)
                            .SetCancelable(false)
                            .SetPositiveButton(Resource.String.OK, (alertDialogSender, alertDialogEventArgs) =>
                            {
                                Finish();
                            })
                            .SetCancelable(false)
                            .Create()
                            .Show();

                        return;
                    }

                    spnArea = FindViewById<Spinner>(Resource.Id.spnArea);

                    scheduleAreaAdapter = new ScheduleAreaAdapter(this, scheduleAreas);
                    spnArea.Adapter = scheduleAreaAdapter;
                    spnArea.ItemSelected += spnArea_ItemSelected;
                    // This is a local that shadows the field. It only seeds the first sub-area
                    // list from the first area, and the field is set later by
                    // spnArea_ItemSelected.
                    long scheduleAreaId = scheduleAreaAdapter[0].ID;

                    spnSubArea = FindViewById<Spinner>(Resource.Id.spnSubArea);
                    scheduleSubAreaAdapter =
                        new ScheduleSubAreaAdapter(
                            this,
                            scheduleSubAreas.Where(d => d.ScheduleAreaID == scheduleAreaId).ToList());
                    spnSubArea.Adapter = scheduleSubAreaAdapter;
                    spnSubArea.ItemSelected += spnSubArea_ItemSelected;

                    break;
                // Distance mode hides the area rows and needs a location first. The distance
                // spinner is wired only after GPSCaptureActivity returns.
                case OffRouteSearchType.Distance:
                    FindViewById<LinearLayout>(Resource.Id.llArea).Visibility = ViewStates.Gone;
                    FindViewById<LinearLayout>(Resource.Id.llSubArea).Visibility = ViewStates.Gone;

                    // The Keep Full toggle is shown only if some stop type has KeepFull.
                    // btnKeepFull is looked up only in this branch, and only the distance query
                    // reads it.
                    if (Database.Table<StopType>().Any(d => d.KeepFull))
                    {
                        FindViewById<LinearLayout>(Resource.Id.llKeepFull).Visibility = ViewStates.Visible;
                    }

                    (btnKeepFull = FindViewById<ToggleButton>(Resource.Id.btnKeepFull)).CheckedChange += chkKeepFull_CheckedChange;

                    lstTruckInventory = FindViewById<ListView>(Resource.Id.lstTruckInventory);
                    // When no inventory comes back, the panel is hidden and list rows are built
                    // without inventory.
                    truckInventory = (new TruckStatusHelper()).GetTruckStatusData(false, false, false, false);

                    if (truckInventory.Any())
                    {
                        lstTruckInventory.Adapter = new TruckStatusProductInventoryAdapter(this, truckInventory);
                    }
                    else
                    {
                        llTruckInventory.Visibility = ViewStates.Gone;
                    }

                    Intent intent = new Intent(this, typeof(GPSCaptureActivity));
                    intent.PutExtra("ReturnIntent", true);
                    // Resource.Id.llDistance serves only as the request code that OnActivityResult
                    // matches to read the coordinates.
                    StartActivityForResult(intent, Resource.Id.llDistance);
                    break;
            }
        }

        private void chkOnRouteOnly_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            onRouteOnly = e.IsChecked;
            UpdateCustomerList();
        }

        private void chkKeepFull_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            UpdateCustomerList();
        }

        /// <summary>
        /// Keeps the rule that Low checked implies High checked. Checking Low removes all level
        /// filtering, so High must show as included.
        /// </summary>
        private void btnAlarmLow_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked)
            {
                btnAlarmHigh.Checked = true;
            }

            UpdateCustomerList();
        }

        /// <summary>
        /// The other side of the same rule: unchecking High also unchecks Low, leaving only
        /// critical stops. Setting Checked in code raises the other handler, and each handler calls
        /// UpdateCustomerList.
        /// </summary>
        private void btnAlarmHigh_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (!e.IsChecked)
            {
                btnAlarmLow.Checked = false;
            }

            UpdateCustomerList();
        }

        /// <summary>
        /// Ignored while UpdateAllChecked is syncing the toggle, or before any list exists.
        /// </summary>
        private void chkSelectAll_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (raiseChanges && lstCustomer.Adapter != null)
            {
                ((OffRouteCustomerSelectAdapter)lstCustomer.Adapter).UpdateAll(e.IsChecked);
            }
        }

        private void spnDistance_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The spinner position maps to a Distance value through the EnumAdapter indexer.
            distance = (Distance)((EnumAdapter<Distance>)spnDistance.Adapter)[e.Position];
            UpdateCustomerList();
        }

        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Request codes are resource IDs: btnSave for the confirmation screen, llDistance for
            // GPS capture.
            switch (requestCode)
            {
                case Resource.Id.btnSave:
                    // If confirmation succeeds, this screen closes too, passing back the Optimize
                    // flag. A missing data intent counts as false.
                    if (resultCode == Result.Ok)
                    {
                        Intent returnIntent = new Intent();
                        returnIntent.PutExtra("Optimize", (data != null && data.GetBooleanExtra("Optimize", false)));
                        SetResult(Result.Ok, returnIntent);
                        Finish();
                    }

                    break;
                case Resource.Id.llDistance:
                    // A cancelled GPS capture leaves the spinner unwired, so the distance list
                    // never loads.
                    if (resultCode == Result.Ok && data != null)
                    {
                        this.latitude = data.GetDoubleExtra("Latitude", 0);
                        this.longitude = data.GetDoubleExtra("Longitude", 0);

                        spnDistance = FindViewById<Spinner>(Resource.Id.spnDistance);
                        // The handler is attached before the adapter is set, so selecting position
                        // 0 triggers the first list load.
                        spnDistance.ItemSelected += spnDistance_ItemSelected;
                        spnDistance.Adapter = new EnumAdapter<Distance>(this);
                        spnDistance.SetSelection(0);
                    }

                    break;
            }
        }

        /// <summary>
        /// Reads the current checkboxes first so stops checked in the visible list count. With
        /// nothing selected it shows a toast instead of navigating.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            UpdateSelection();

            if (selectedStopIds.Any())
            {
                Intent intent =
                    new Intent(this, typeof(OffRouteConfirmSelectionActivity));
                intent.PutExtra("SelectedCustomerStopIds", selectedStopIds.ToArray());
                intent.PutExtra("TruckLatitude", this.latitude);
                intent.PutExtra("TruckLongitude", this.longitude);
                // The truck coordinates are 0 in area mode.
                StartActivityForResult(intent, Resource.Id.btnSave);
            }
            else
            {
                Toast toast = Toast.MakeText(this, Resource.String.NoStopsSelected, ToastLength.Long);
                toast.SetGravity(GravityFlags.Center, 0, 0);
                toast.Show();
            }
        }

        /// <summary>
        /// Asks before discarding a non-empty selection. Choosing No leaves the activity open.
        /// </summary>
        public override void OnBackPressed()
        {
            UpdateSelection();

            if (selectedStopIds.Any())
            {
                new AlertDialog.Builder(this)
                    .SetMessage(Resource.String.PromptForDiscard)
                    .SetCancelable(false)
                    .SetPositiveButton(Resource.String.Yes, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        base.OnBackPressed();
                    })
                    .SetNegativeButton(Resource.String.No, (alertDialogSender, alertDialogEventArgs) => { })
                    .Create()
                    .Show();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        /// <summary>
        /// Merges the visible rows' checkboxes into selectedStopIds. Checked rows are added,
        /// unchecked visible rows are removed, and stops not in this list are left alone. Example:
        /// selected {5, 9} with visible rows 9 unchecked and 12 checked gives {5, 12}.
        /// </summary>
        private void UpdateSelection()
        {
            if (lstCustomer.Adapter != null)
            {
                bool changed = false;

                // Contains and Remove are linear, so this loop grows with list size times
                // selection size.
                for (int i = 0; i < lstCustomer.Adapter.Count; i++)
                {
                    OffRouteCustomerStopRowData dataRow = ((OffRouteCustomerSelectAdapter)lstCustomer.Adapter)[i];

                    if (dataRow.Checked)
                    {
                        if (!selectedStopIds.Contains(dataRow.CustomerStopID))
                        {
                            selectedStopIds.Add(dataRow.CustomerStopID);
                            changed = true;
                        }
                    }
                    else
                    {
                        if (selectedStopIds.Contains(dataRow.CustomerStopID))
                        {
                            selectedStopIds.Remove(dataRow.CustomerStopID);
                            changed = true;
                        }
                    }
                }

                // The toast shows only when the set actually changed, telling the user that
                // selections carry over.
                if (changed)
                {
                    Toast toast = Toast.MakeText(this, Resource.String.StopSelectionsRetained, ToastLength.Short);
                    toast.SetGravity(GravityFlags.Center, 0, 0);
                    toast.Show();
                }
            }
        }

        /// <summary>
        /// Rebuilds the sub-area spinner for the chosen area. When the area has sub-areas, the
        /// sub-area spinner's own selection loads the list. Otherwise the sub-area ID is reset to 0
        /// here so the query filters by the whole area.
        /// </summary>
        private void spnArea_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            scheduleAreaId = scheduleAreaAdapter[e.Position].ID;

            List<ScheduleSubArea> subAreaList =
                (scheduleSubAreas.Where(d => d.ScheduleAreaID == scheduleAreaId).ToList());

            scheduleSubAreaAdapter = new ScheduleSubAreaAdapter(this, subAreaList);
            spnSubArea.Adapter = scheduleSubAreaAdapter;

            if (!subAreaList.Any())
            {
                scheduleSubAreaId = 0;
                UpdateCustomerList();
            }
        }

        private void spnSubArea_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            scheduleSubAreaId = scheduleSubAreaAdapter[e.Position].ID;
            UpdateCustomerList();
        }

        /// <summary>
        /// Saves the selection before the adapter is replaced, because the new rows take their
        /// Checked state from selectedStopIds.
        /// </summary>
        private void UpdateCustomerList()
        {
            UpdateSelection();

            // The SQL clause "(s.routemasterid = ? OR ?)" passes true when on-route-only is off,
            // which lets every route through. Otherwise only stops on today's RouteMasterID are
            // kept.
            bool all = !onRouteOnly;
            List<OffRouteCustomerStopRowData> dataList = new List<OffRouteCustomerStopRowData>();

            switch (this.offRouteSearchType)
            {
                case OffRouteSearchType.Area:

                    // The equipment subquery sums capacity and takes the lowest alarm thresholds
                    // per stop, counting equipment with capacity above 0. Monitored is true when
                    // any such equipment has a percent-full date. LastDelivery is the latest
                    // DeliveryDate1. Alarm filter: Low checked adds no filter. High only keeps
                    // CurrentLevel <= LowLevel, or alarmlow when LowLevel is 0. Neither keeps
                    // CurrentLevel <= 40% of LowLevel, or alarmcritical. Stops with no equipment
                    // row always pass.
                    string query =
                        "SELECT s.ID, s.Address1, s.City, s.Name, s.SubAreaOffRouteSelectSequence, s.LowLevel, s.CurrentLevel, s.WillCall, IFNULL(e.alarmlow, 0) AS alarmlow, IFNULL(e.alarmcritical, 0) AS alarmcritical, IFNULL(e.capacity, 0) AS capacity, LastDelivery, percentfullrecorddate IS NOT NULL AS Monitored " +
                        " FROM customerstop s " +
                        " LEFT JOIN stoptype t ON t.id = s.stoptypeid " +
                        " LEFT JOIN (SELECT customerstopid, SUM(capacity) AS capacity, MIN(alarmlow) AS alarmlow, MIN(alarmcritical) AS alarmcritical, MAX(percentfullrecorddate) AS percentfullrecorddate FROM equipment WHERE capacity > 0 GROUP BY customerstopid) e ON e.customerstopid = s.id " +
                        " LEFT JOIN (SELECT customerstopid, MAX(DeliveryDate1) AS LastDelivery FROM lastfivedeliveries GROUP BY customerstopid) ld ON ld.customerstopid = s.id " +
                        " WHERE " +
                        (scheduleSubAreaId == 0 ? "s.scheduleareaid = ?" : " s.schedulesubareaid = ? ") + " " +
                        (btnAlarmLow.Checked ? "" : " AND (e.customerstopid IS NULL OR " + (btnAlarmHigh.Checked ? "s.CurrentLevel <= CASE WHEN s.LowLevel > 0 THEN s.LowLevel ELSE e.alarmlow END" : "s.CurrentLevel <= CASE WHEN s.LowLevel > 0 THEN s.LowLevel * 0.4 ELSE e.alarmcritical END")  + ") ") +
                        " AND (s.routemasterid = ? OR ?) " +
                        (HandheldClassSettings.BlockWillCallStopsInBuildRoute ? " AND NOT s.willcall " : "");

                    // The first parameter is the area ID when no sub-area is chosen, else the
                    // sub-area ID. The critical level mirrors the SQL's 40%: LowLevel 33 gives
                    // (int)13.2 = 13. An unparseable LastDelivery becomes null.
                    dataList =
                        Database.Query(query, scheduleSubAreaId == 0 ? scheduleAreaId : scheduleSubAreaId, TodaysRouteSettings.RouteMasterID, all)
                        .Select(d => new OffRouteCustomerStopRowData()
                        {
                            CustomerStopID = d.ID,
                            Address = d.Address1,
                            City = d.City,
                            Name = d.Name,
                            Sequence = d.SubAreaOffRouteSelectSequence,
                            Checked = selectedStopIds.Contains(d.ID),
                            CurrentLevel = d.CurrentLevel,
                            LowLevel = (d.LowLevel > 0 ? d.LowLevel : d.alarmlow),
                            CriticalLevel = (d.LowLevel > 0 ? (int)(d.LowLevel * 0.4m) : (int)d.alarmcritical),
                            Capacity = d.capacity,
                            OnRoute = onRouteStopIdList.Contains(d.ID),
                            WillCall = d.WillCall == 1,
                            Monitored = d.Monitored == 1,
                            LastDelivery = (DateTime.TryParse(d.LastDelivery, out DateTime lastDelivery) ? lastDelivery : (DateTime?)null)
                        } as OffRouteCustomerStopRowData)
                        .OrderBy(d => d.Sequence)
                        .ThenBy(d => d.City)
                        .ThenBy(d => Regex.Match(d.Address, AddressRegex).Groups["number"].Value)
                        .ThenBy(d => Regex.Match(d.Address, AddressRegex).Groups["name"].Value)
                        .ToList();

                    break;
                // Same columns and alarm and route filters as the area query, plus coordinates.
                // The Keep Full toggle restricts results to stop types with keepfull.
                case OffRouteSearchType.Distance:

                    // The enum's integer value sets the radius.
                    int distanceValue = (int)this.distance;

                    string distanceQuery =
                        "SELECT s.ID, s.Address1, s.Name, s.LowLevel, s.CurrentLevel, s.WillCall, s.Latitude, s.Longitude, IFNULL(e.alarmlow, 0) AS alarmlow, IFNULL(e.alarmcritical, 0) AS alarmcritical, IFNULL(e.capacity, 0) AS capacity, LastDelivery, percentfullrecorddate IS NOT NULL AS Monitored " +
                        " FROM customerstop s " +
                        " LEFT JOIN stoptype t ON t.id = s.stoptypeid " +
                        " LEFT JOIN (SELECT customerstopid, SUM(capacity) AS capacity, MIN(alarmlow) AS alarmlow, MIN(alarmcritical) AS alarmcritical, MAX(percentfullrecorddate) AS percentfullrecorddate FROM equipment WHERE capacity > 0 GROUP BY customerstopid) e ON e.customerstopid = s.id " +
                        " LEFT JOIN (SELECT customerstopid, MAX(DeliveryDate1) AS LastDelivery FROM lastfivedeliveries GROUP BY customerstopid) ld ON ld.customerstopid = s.id " +
                        " WHERE s.latitude <> '' AND s.longitude <> ''" +
                        (btnKeepFull.Checked ? " AND t.keepfull " : "") + " " +
                        (btnAlarmLow.Checked ? "" : " AND (e.customerstopid IS NULL OR " + (btnAlarmHigh.Checked ? "s.CurrentLevel <= CASE WHEN s.LowLevel > 0 THEN s.LowLevel ELSE e.alarmlow END" : "s.CurrentLevel <= CASE WHEN s.LowLevel > 0 THEN s.LowLevel * 0.4 ELSE e.alarmcritical END") + ") ") +
                        " AND (s.routemasterid = ? OR ?) " +
                        (HandheldClassSettings.BlockWillCallStopsInBuildRoute ? " AND NOT s.willcall " : "");

                    // Rows with empty coordinates are dropped in SQL. The rest must pass
                    // IsValidLatLong before being converted and measured from the captured truck
                    // position, and any stop within distanceValue is kept. The list keeps the
                    // query's order and has no City or Sequence.
                    dataList =
                        Database.Query(distanceQuery, TodaysRouteSettings.RouteMasterID, all).Where(d => (SelviZa.Common.DataLayer.Data.Mapping.IsValidLatLong((string)d.Latitude, (string)d.Longitude) && SelviZa.Common.DataLayer.Data.Mapping.CalculateDistance(this.latitude, this.longitude, Convert.ToDouble(d.Latitude), Convert.ToDouble(d.Longitude)) <= distanceValue)).Select(d => new OffRouteCustomerStopRowData()
                        {
                            CustomerStopID = d.ID,
                            Address = d.Address1,
                            Name = d.Name,
                            Checked = selectedStopIds.Contains(d.ID),
                            CurrentLevel = d.CurrentLevel,
                            LowLevel = (d.LowLevel > 0 ? d.LowLevel : d.alarmlow),
                            CriticalLevel = (d.LowLevel > 0 ? (int)(d.LowLevel * 0.4m) : (int)d.alarmcritical),
                            Capacity = d.capacity,
                            OnRoute = onRouteStopIdList.Contains(d.ID),
                            WillCall = d.WillCall == 1,
                            Monitored = d.Monitored == 1,
                            LastDelivery = (DateTime.TryParse(d.LastDelivery, out DateTime lastDelivery) ? lastDelivery : (DateTime?)null)
                        } as OffRouteCustomerStopRowData).ToList();

                    break;
            }

            // Replacing the adapter throws away the old rows' checkboxes, which is why
            // UpdateSelection runs first.
            lstCustomer.Adapter =
                new OffRouteCustomerSelectAdapter(this, dataList, truckInventory.Any());

            UpdateAllChecked();
        }

        /// <summary>
        /// Mirrors the adapter's AllChecked onto the Select All toggle. raiseChanges is off during
        /// the set so the toggle's handler does not overwrite the per-row checks.
        /// </summary>
        private void UpdateAllChecked()
        {
            raiseChanges = false;
            chkSelectAll.Checked = ((OffRouteCustomerSelectAdapter)lstCustomer.Adapter).AllChecked;
            raiseChanges = true;
        }
    }
}
