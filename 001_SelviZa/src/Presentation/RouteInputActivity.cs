/*
 * Lists stops in one of two modes, fixed at creation by the SearchType extra. In route mode,
 * scheduled stops are reloaded on every resume, and a picked stop passes the base class's morning
 * checks, the sequence rule and the already-serviced check before
 * QuickEntryActivity.ServiceCustomer takes it. In search mode, matching customer stops are loaded
 * once and the pick is handed back as a result. Taps and scans both end in Open. The off-route
 * button starts OffRouteActivity with btnOffRoute as the request code, and OnActivityResult picks
 * up its answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Adapter;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Today's stops in sequence; a tap services the stop. Started with a SearchType extra (from
    /// OffRouteSearchActivity) it lists the customer stops matching SearchText instead, and a tap
    /// returns the picked CustomerStopID. With ForceBarcodeScanningForStopSelection a route's stop
    /// opens only from a scan of its customer's account number, which the laser scanner types into
    /// txtScanned (see ScannerLaser), not from a tap.
    /// </summary>
    [Activity(Label = "@string/RouteInputActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.RouteInputActivity)]
    public class RouteInputActivity : SelviZaActivity
    {
        ListView lstStops;
        /// <summary>
        /// The rows now shown, replaced only by LoadStops together with the adapter. Taps index it
        /// by list position and scans search it.
        /// </summary>
        List<RouteInputData> stops;
        /// <summary>
        /// scanOnly is never true in search mode, because search results are always picked by tap.
        /// </summary>
        bool search, scanOnly;
        EditText txtScanned;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.RouteList);

            search = Intent.HasExtra("SearchType");
            lstStops = FindViewById<ListView>(Resource.Id.lstStops);
            lstStops.ChoiceMode = ChoiceMode.Single;
            lstStops.ItemClick += lstStops_ItemClick;

            ImageButton btnOffRoute = FindViewById<ImageButton>(Resource.Id.btnOffRoute);
            btnOffRoute.Visibility = search || HandheldClassSettings.HideOffRouteButton ? ViewStates.Gone : ViewStates.Visible;
            btnOffRoute.Click += (sender, e) => StartActivityForResult(typeof(OffRouteActivity), Resource.Id.btnOffRoute);

            scanOnly = !search && HandheldClassSettings.ForceBarcodeScanningForStopSelection;
            if (scanOnly)
            {
                txtScanned = FindViewById<EditText>(Resource.Id.txtScanned);
                txtScanned.Visibility = ViewStates.Visible;
                // Focus is given here so that the scanner's typed input lands in this field.
                txtScanned.RequestFocus();
                txtScanned.EditorAction += txtScanned_EditorAction;
            }

            // The route's stops are loaded by OnResume; the search's once, here.
            if (search)
            {
                Title = GetString(Resource.String.OffRouteSearchActivity);
                LoadStops();
                // With no match, a dialog that cannot be cancelled finishes the activity on OK, so
                // an empty search list is never left open.
                if (stops.Count == 0)
                    new AlertDialog.Builder(this).SetMessage(Resource.String.NoDataFoundForOffRouteSearch)
                        .SetPositiveButton(Resource.String.OK, (s, a) => Finish()).SetCancelable(false).Create().Show();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Reloading on each resume shows stops that were serviced, skipped or added while
            // another screen was on top.
            if (!search)
                LoadStops();
        }

        void LoadStops()
        {
            // Route rows leave out deleted scheduled stops and are sorted in memory by
            // SequenceNumber. Rows whose customer stop no longer exists come back null from
            // RouteStop and are dropped.
            if (search)
                stops = SearchStops((OffRouteSearchField)Intent.GetIntExtra("SearchType", 0), Intent.GetStringExtra("SearchText") ?? "", Intent.GetLongExtra("CustomerStopID", 0));
            else
                stops = Database.Table<ScheduledStop>().Where(d => !d.Deleted).ToList().OrderBy(d => d.SequenceNumber).Select(RouteStop).Where(d => d != null).ToList();
            // The stop number column is always shown on the route, but in search only with
            // ShowStopNumberForOffRouteListing.
            lstStops.Adapter = new RouteInputAdapter(this, stops, !search || HandheldClassSettings.ShowStopNumberForOffRouteListing);
            FindViewById<LinearLayout>(Resource.Id.llNoStopsMessage).Visibility = stops.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Builds a row from the customer stop plus the scheduled stop's own fields, or returns
        /// null when the customer stop is missing.
        /// </summary>
        internal static RouteInputData RouteStop(ScheduledStop scheduledStop)
        {
            var customerStop = CustomerStop.Get(scheduledStop.CustomerStopID);
            if (customerStop == null)
                return null;
            var data = new RouteInputData(customerStop);
            data.ScheduledStopID = scheduledStop.ID;
            data.TransactionInvoiceHeaderID = scheduledStop.TransactionInvoiceHeaderID;
            data.SkipReasonProductID = scheduledStop.SkipReasonProductID;
            // The default DateTime marks a stop with no delivery date and becomes null here.
            data.DeliveryDate = scheduledStop.DeliveryDate == default(DateTime) ? (DateTime?)null : scheduledStop.DeliveryDate;
            data.Deleted = scheduledStop.Deleted;
            // Without a delivery order, the order number, promise time and schedule type stay
            // unset.
            if (scheduledStop.DeliveryOrder != null)
            {
                data.DeliveryOrderNumber = scheduledStop.DeliveryOrder.Number;
                data.PromiseTime = scheduledStop.DeliveryOrder.PromiseTime;
                data.ScheduleType = scheduledStop.DeliveryOrder.ScheduleType;
            }
            return data;
        }

        /// <summary>
        /// The customer stops whose field holds the text (case ignored); a stop picked from the
        /// suggestions comes by its ID alone.
        /// </summary>
        static List<RouteInputData> SearchStops(OffRouteSearchField field, string text, long customerStopID)
        {
            text = text.ToLower();
            // Both sides are lowercased and a null field counts as empty. For example, text "Main"
            // becomes "main" and matches Address1 "12 MAIN ST". Empty text matches every stop.
            Func<string, bool> has = value => (value ?? "").ToLower().Contains(text);
            Func<CustomerStop, bool> match;
            switch (field)
            {
                // Which account number is searched depends on the branch's
                // UseAdditionalAccountNumber setting.
                case OffRouteSearchField.AccountNumber: match = d => has(DataAccess.BranchSettings.UseAdditionalAccountNumber ? d.AdditionalAccountNumber : d.RouteId); break;
                case OffRouteSearchField.City: match = d => has(d.City); break;
                case OffRouteSearchField.Address1: match = d => has(d.Address1); break;
                case OffRouteSearchField.Address2: match = d => has(d.Address2); break;
                // A stop matches if any of its four phone numbers holds the text.
                case OffRouteSearchField.Phone: match = d => has(d.Phone) || has(d.ContactPhone) || has(d.MobilePhone) || has(d.WorkPhone); break;
                default: match = d => has(d.Name); break;
            }
            // The whole table is read and then filtered in memory. A positive customerStopID
            // replaces the field match entirely.
            return Database.Table<CustomerStop>().ToList().Where(d => customerStopID > 0 ? d.ID == customerStopID : match(d))
                .OrderBy(d => d.Name).Select(d => new RouteInputData(d)).ToList();
        }

        void txtScanned_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = true;
            string accountNumber = txtScanned.Text.Trim();
            // The field is cleared before the lookup, so the next scan starts empty even when this
            // one finds nothing.
            txtScanned.Text = "";
            // Row IDs are customer stop IDs, so each row's customer is fetched and its
            // InternalAccountNumber must equal the trimmed scan exactly. The first such row in
            // sequence wins.
            RouteInputData stop = stops.FirstOrDefault(d => CustomerStop.Get(d.ID)?.InternalAccountNumber == accountNumber);
            if (stop == null)
                new AlertDialog.Builder(this).SetMessage(Resource.String.CustomerNotFound).SetPositiveButton(Resource.String.OK, (s, a) => { }).Create().Show();
            else
                Open(stop);
        }

        void lstStops_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // In scan-only mode a tap only explains that the scanner must be used.
            if (scanOnly)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.UseBarcodeScannerToSelectCustomer).SetPositiveButton(Resource.String.OK, (s, a) => { }).Create().Show();
                return;
            }
            Open(stops[e.Position]);
        }

        void Open(RouteInputData stop)
        {
            // In search mode the customer stop ID is returned to the caller instead of servicing
            // the stop.
            if (search)
            {
                Intent intent = new Intent();
                intent.PutExtra("CustomerStopID", stop.ID);
                SetResult(Result.Ok, intent);
                Finish();
                return;
            }

            string errorMessage = "";
            // The morning prerequisites are checked only for route stops, and the message ends
            // with the RouteInput wording.
            if (!IsOkayToStartRoute(ref errorMessage, MangoMobileForm.RouteInput))
            {
                new AlertDialog.Builder(this).SetMessage(errorMessage).SetPositiveButton(Resource.String.OK, (s, a) => { }).Create().Show();
                return;
            }

            // With ForceNextStopInSequence only the first unserviced stop may be started.
            RouteInputData next = stops.FirstOrDefault(d => d.TransactionInvoiceHeaderID == null);
            // Example: A is serviced, B and C are not. Tapping C is refused because next is B.
            // Tapping B passes. Tapping A skips this check and goes on to the reprint prompt.
            if (HandheldClassSettings.ForceNextStopInSequence && stop.TransactionInvoiceHeaderID == null && next != null && next != stop)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.ServiceStopsInOrder).SetPositiveButton(Resource.String.OK, (s, a) => { }).Create().Show();
                return;
            }

            if (stop.TransactionInvoiceHeaderID != null)
            {
                // A serviced stop is reprinted rather than sold to again.
                new AlertDialog.Builder(this).SetMessage(Resource.String.ReprintInvoice)
                    .SetPositiveButton(Resource.String.ButtonYes, (s, a) => Common.BusinessLayer.Invoice.Reprint(this, stop.TransactionInvoiceHeaderID.Value))
                    .SetNegativeButton(Resource.String.ButtonNo, (s, a) => { }).Create().Show();
                return;
            }

            // ScheduledStopID is set by RouteStop for every route row, so Value is present here.
            QuickEntryActivity.ServiceCustomer(this, ServiceType.OnRoute, stop.ScheduledStopID.Value, HandheldClassSettings.SalesType);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // An off-route customer found by search is serviced here; area and near-me stops were
            // added to the route, which OnResume reloads.
            if (requestCode == Resource.Id.btnOffRoute && resultCode == Result.Ok && data != null && data.GetLongExtra("CustomerStopID", 0) > 0)
            {
                QuickEntryActivity.ServiceCustomer(this, ServiceType.OffRoute, data.GetLongExtra("CustomerStopID", 0), HandheldClassSettings.SalesType);
            }
        }
    }
}
