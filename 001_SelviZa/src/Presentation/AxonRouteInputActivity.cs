/*
 * Lists today's undeleted scheduled stops in sequence order and runs one haul per tap as a chain
 * of screens. Each step's result starts the next screen, keyed on the layout ID used as its
 * request code: choose location, page 1, unload location, then confirm sale. Between steps the
 * haul's invoice lives in QuickEntryInvoice.Instance.CustomerInvoice. A cancelled step closes it
 * without keeping it, while a confirmed sale saves, closes and optionally prints it. The list is
 * rebuilt on every resume, so a stop serviced in the chain is read fresh.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Today's stops for the Axon module. A tap starts the haul for the stop: its load location,
    /// the load ticket (AxonInputPage1Activity), the unload location, then confirm sale; the
    /// invoice is saved and the ticket printed. A serviced stop can be reprinted.
    /// </summary>
    [Activity(Label = "@string/AxonRouteInputActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.AxonRouteInputActivity)]
    public class AxonRouteInputActivity : SelviZaActivity
    {
        ListView lstStops;
        List<RouteInputData> stops;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.RouteList);
            lstStops = FindViewById<ListView>(Resource.Id.lstStops);
            lstStops.ChoiceMode = ChoiceMode.Single;
            lstStops.ItemClick += lstStops_ItemClick;
            // This screen offers no off-route stops, so the shared layout's off-route button is
            // hidden.
            FindViewById<ImageButton>(Resource.Id.btnOffRoute).Visibility = ViewStates.Gone;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The rows are materialised before sorting, so the order is applied in memory; stops
            // that RouteInputActivity.RouteStop maps to null are dropped, keeping list positions
            // equal to indices into stops.
            stops = Database.Table<ScheduledStop>().Where(d => !d.Deleted).ToList().OrderBy(d => d.SequenceNumber)
                .Select(RouteInputActivity.RouteStop).Where(d => d != null).ToList();
            lstStops.Adapter = new AxonRouteInputAdapter(this, stops);
            // The no-stops message shows only when the filtered list is empty.
            FindViewById<LinearLayout>(Resource.Id.llNoStopsMessage).Visibility = stops.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        void lstStops_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            RouteInputData stop = stops[e.Position];
            string errorMessage = "";
            // Checked before both a reprint and a new haul; on failure the error text filled in
            // through ref is shown and nothing else happens.
            if (!IsOkayToStartRoute(ref errorMessage, MangoMobileForm.Axon))
            {
                new AlertDialog.Builder(this).SetMessage(errorMessage).SetPositiveButton(Resource.String.OK, (s, a) => { }).Create().Show();
                return;
            }
            // A stop that already has an invoice header is treated as serviced: only a reprint is
            // offered and no second haul starts.
            if (stop.TransactionInvoiceHeaderID != null)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.ReprintInvoice)
                    .SetPositiveButton(Resource.String.ButtonYes, (s, a) => Invoice.Reprint(this, stop.TransactionInvoiceHeaderID.Value))
                    .SetNegativeButton(Resource.String.ButtonNo, (s, a) => { }).Create().Show();
                return;
            }
            // Sets up the haul for this stop; the first screen's layout ID is its request code,
            // which OnActivityResult switches on.
            Axon.Create(stop.ID, this);
            StartActivityForResult(typeof(AxonChooseLocationActivity), Resource.Layout.AxonChooseLocation);
        }

        public override void OnBackPressed()
        {
            // Leaving the list discards any haul still open without saving it; the null check
            // covers the case where none is open.
            QuickEntryInvoice.Instance.CustomerInvoice?.CloseInvoice(false);
            base.OnBackPressed();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            Invoice invoice = QuickEntryInvoice.Instance.CustomerInvoice;
            // Any non-Ok result at any step, including backing out of a chained screen, ends the
            // whole haul, and the driver must tap the stop again.
            if (resultCode != Result.Ok)
            {
                // The haul was given up: its live database goes.
                invoice?.CloseInvoice(false);
                return;
            }
            switch (requestCode)
            {
                case Resource.Layout.AxonChooseLocation:
                    StartActivityForResult(typeof(AxonInputPage1Activity), Resource.Layout.AxonInputPage1);
                    break;
                case Resource.Layout.AxonInputPage1:
                    StartActivityForResult(typeof(AxonChooseUnloadLocationCompanyActivity), Resource.Layout.AxonChooseUnloadLocationCompany);
                    break;
                case Resource.Layout.AxonChooseUnloadLocationCompany:
                    // Adds the haul's detail item from the data gathered so far, before the sale
                    // is confirmed.
                    invoice.CurrentStop.AddAxonDetailItem();
                    StartActivityForResult(typeof(ConfirmSaleActivity), Resource.Layout.ConfirmSale);
                    break;
                case Resource.Layout.ConfirmSale:
                    // When Save fails, an error is shown and the method returns before
                    // CloseInvoice, so the invoice is not closed here.
                    if (!invoice.Save())
                    {
                        new AlertDialog.Builder(this).SetMessage(Resource.String.ErrorInQuickEntry).SetPositiveButton(Resource.String.OK, (s, a) => { }).Create().Show();
                        return;
                    }
                    invoice.CloseInvoice(true);
                    // PrintCopies comes from ConfirmSale; a missing value or 0 means no ticket is
                    // printed.
                    if (data.GetIntExtra("PrintCopies", 0) > 0)
                        invoice.InitializePrint(data.GetIntExtra("PrintCopies", 0), false, this);
                    break;
            }
        }
    }
}
