/*
 * Off-route menu screen that sends the driver to the different ways of picking a stop outside the
 * planned route. The name, account, city/address and phone buttons open a search screen, while
 * area, near-me and on-my-way-home open route-building screens. All of these are started for a
 * result, and OnActivityResult passes a successful pick back to this screen's caller and closes
 * it. The cash-customer and new-customer buttons instead hand control to order or customer-entry
 * screens and finish without a result. Which buttons work depends on the handheld settings and on
 * whether any equipment has a capacity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Adapter;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using System;
using System.Linq;

namespace SelviZa.Presentation
{
    [SelviZaActivity(TitleResourceId = Resource.String.OffrouteActionBarTitle)]
    [Activity(Label = "@string/OffRouteActivity",ScreenOrientation = ScreenOrientation.Portrait)]
    public class OffRouteActivity : SelviZaActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.OffRouteActivity);

            FindViewById<ImageView>(Resource.Id.btnName).Click += new EventHandler(btnName_Click);
            FindViewById<ImageView>(Resource.Id.btnAccount).Click += new EventHandler(btnAccount_Click);
            FindViewById<ImageView>(Resource.Id.btnCityAddress).Click += new EventHandler(btnCityAddress_Click);
            FindViewById<ImageView>(Resource.Id.btnPhone).Click += new EventHandler(btnPhone_Click);
            FindViewById<ImageView>(Resource.Id.btnReprintOrder).Click += new EventHandler(btnReprintOrder_Click);
            FindViewById<ImageView>(Resource.Id.btnArea).Click += new EventHandler(btnArea_Click);
            FindViewById<ImageView>(Resource.Id.btnNearMe).Click += new EventHandler(btnNearMe_Click);

            // The on-my-way-home button is offered only when some equipment reports a positive
            // capacity. If none does, the top button row is hidden and the bottom row is shown
            // instead.
            if (DataAccess.Database.Table<Equipment>().Any(d => d.Capacity > 0))
            {
                FindViewById<ImageView>(Resource.Id.btnOnMyWayHome).Visibility = ViewStates.Visible;
                // The handler is attached only in this branch, so without such equipment the
                // button never gets a click listener.
                FindViewById<ImageView>(Resource.Id.btnOnMyWayHome).Click += new EventHandler(btnOnMyWayHome_Click);
            }
            else
            {
                FindViewById<LinearLayout>(Resource.Id.offrouteTopButtonsLayout).Visibility = ViewStates.Gone;
                FindViewById<LinearLayout>(Resource.Id.offrouteBottomButtonsLayout).Visibility = ViewStates.Visible;
            }

            // A null stop ID means no cash customer stop is configured. In that case the button is
            // disabled instead of wired, so btnCashCustomer_Click can rely on
            // CashCustomerStopID.Value being present.
            if (DataAccess.HandheldClassSettings.CashCustomerStopID != null)
                FindViewById<ImageView>(Resource.Id.btnCashCustomer).Click += new EventHandler(btnCashCustomer_Click);
            else
                FindViewById<ImageView>(Resource.Id.btnCashCustomer).Enabled = false;

            // The new-customer button follows the same rule, using NewCustomerStopID.
            if (DataAccess.HandheldClassSettings.NewCustomerStopID != null)
                FindViewById<ImageView>(Resource.Id.btnNewCustomer).Click += new EventHandler(btnNewCustomer_Click);
            else
                FindViewById<ImageView>(Resource.Id.btnNewCustomer).Enabled = false;
        }

        private void btnOnMyWayHome_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OnMyWayHomeActivity));
            // This screen is started with the area request code, so its Ok result falls into the
            // same OnActivityResult branch as the area search and closes this screen.
            StartActivityForResult(intent, Resource.Id.btnArea);
        }

        private void btnArea_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OffRouteBuildRouteActivity));
            // The route builder receives the OffRouteSearchType enum as an int to choose between
            // an area search and a distance search. The search buttons further down pass a
            // resource ID instead.
            intent.PutExtra("SearchType", (int) OffRouteSearchType.Area);
            StartActivityForResult(intent, Resource.Id.btnArea);
        }

        private void btnNearMe_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OffRouteBuildRouteActivity));
            intent.PutExtra("SearchType", (int) OffRouteSearchType.Distance);
            StartActivityForResult(intent, Resource.Id.btnNearMe);
        }

        private void btnReprintOrder_Click(object sender, EventArgs e)
        {
            // Reprint is started without a result, so returning from it leaves this screen open.
            StartActivity(typeof(OffrouteInvoicesActivity));            
        }

        /// <summary>
        /// Maps each request code back to the button that started it. Search results carry a
        /// selected stop forward, while route-building results carry nothing. Any result other than
        /// Ok leaves this screen open so the driver can try another option.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == Resource.Id.btnName ||
                requestCode == Resource.Id.btnAccount ||
                requestCode == Resource.Id.btnCityAddress ||
                requestCode == Resource.Id.btnPhone)
            {
                if (resultCode == Result.Ok)
                {
                    if (data != null)
                    {
                        Intent intent = new Intent();
                        // GetLongExtra falls back to 0 when the search screen returned data
                        // without a CustomerStopID, so the caller receives 0 instead of a missing
                        // extra.
                        intent.PutExtra("CustomerStopID", data.GetLongExtra("CustomerStopID", 0));
                        SetResult(Result.Ok, intent);
                    }
                    else
                        SetResult(Result.Ok);

                    // Finishing after SetResult hands the result to whatever started this screen.
                    Finish();
                }
            }
            else if (requestCode == Resource.Id.btnArea ||
                requestCode == Resource.Id.btnNearMe ||
                requestCode == Resource.Id.btnOnMyWayHome)
            {
                if (resultCode == Result.Ok)
                {
                    // Only Ok is passed on, with no extras.
                    SetResult(Result.Ok);
                    Finish();
                }
            }
        }

        private void btnName_Click(object sender, EventArgs e)
        {
            // When the setting forces barcode scanning, off-route search is blocked. The dialog's
            // OK handler is empty, so it just dismisses and the driver stays here.
            if (DataAccess.HandheldClassSettings.ForceBarcodeScanningForStopSelection)
            {
                new AlertDialog.Builder(this)
                .SetMessage("Off route is disabled. Please use barcode scanner on Route Selection screen!")
                .SetPositiveButton(Resource.String.OK, (alertDialogSender, alertDialogEventArgs) =>
                {
                })
                .Create()
                .Show();
            }
            else
            {
                Intent intent = new Intent(this, typeof(OffRouteSearchActivity));
                // SearchType carries the button's resource ID, and the same ID serves as the
                // request code. This way the search screen gets the button's ID, and
                // OnActivityResult takes the search branch for it.
                intent.PutExtra("SearchType", Resource.Id.btnName);
                StartActivityForResult(intent, Resource.Id.btnName);
            }
            
        }
        /// <summary>
        /// Uses the same barcode gate and launch as btnName_Click, with the account button's ID as
        /// both search type and request code.
        /// </summary>
        private void btnAccount_Click(object sender, EventArgs e)
        {
            if (DataAccess.HandheldClassSettings.ForceBarcodeScanningForStopSelection)
            {
                new AlertDialog.Builder(this)
                .SetMessage("Off route is disabled. Please use barcode scanner on Route Selection screen!")
                .SetPositiveButton(Resource.String.OK, (alertDialogSender, alertDialogEventArgs) =>
                {
                })
                .Create()
                .Show();
            }
            else
            {
                Intent intent = new Intent(this, typeof(OffRouteSearchActivity));
                intent.PutExtra("SearchType", Resource.Id.btnAccount);
                StartActivityForResult(intent, Resource.Id.btnAccount);
            }
                

        }
        /// <summary>
        /// Uses the same barcode gate and launch as btnName_Click, with the city/address button's
        /// ID.
        /// </summary>
        private void btnCityAddress_Click(object sender, EventArgs e)
        {
            if (DataAccess.HandheldClassSettings.ForceBarcodeScanningForStopSelection)
            {
                new AlertDialog.Builder(this)
                .SetMessage("Off route is disabled. Please use barcode scanner on Route Selection screen!")
                .SetPositiveButton(Resource.String.OK, (alertDialogSender, alertDialogEventArgs) =>
                {
                })
                .Create()
                .Show();
            }
            else
            {
                Intent intent = new Intent(this, typeof(OffRouteSearchActivity));
                intent.PutExtra("SearchType", Resource.Id.btnCityAddress);
                StartActivityForResult(intent, Resource.Id.btnCityAddress);
            }
                
        }
        /// <summary>
        /// Uses the same barcode gate and launch as btnName_Click, with the phone button's ID; this
        /// dialog's button uses literal text instead of a string resource.
        /// </summary>
        private void btnPhone_Click(object sender, EventArgs e)
        {
            if (DataAccess.HandheldClassSettings.ForceBarcodeScanningForStopSelection)
            {
                new AlertDialog.Builder(this)
                .SetMessage("Off route is disabled. Please use barcode scanner on Route Selection screen!")
                .SetPositiveButton("OK", (alertDialogSender, alertDialogEventArgs) =>
                {
                })
                .Create()
                .Show();
            }
            else
            {
                Intent intent = new Intent(this, typeof(OffRouteSearchActivity));
                intent.PutExtra("SearchType", Resource.Id.btnPhone);
                StartActivityForResult(intent, Resource.Id.btnPhone);
            }
                
        }

        private void btnCashCustomer_Click(object sender, EventArgs e)
        {
            // Hands the fixed cash customer stop straight to quick entry with the CashCustomer
            // flag, then finishes, so no result reaches this screen's caller.
            Intent intent = new Intent(this, typeof(QuickEntryActivity));
            intent.SetFlags(ActivityFlags.NewTask);
            intent.SetFlags(ActivityFlags.ClearTop);
            intent.PutExtra("CustomerStopID", DataAccess.HandheldClassSettings.CashCustomerStopID.Value);
            intent.PutExtra("CashCustomer", true);
            StartActivity(intent);
            Finish();
        }

        private void btnNewCustomer_Click(object sender, EventArgs e)
        {
            // QuickEntryNewCustomer.Create() runs before either new-customer screen is started.
            QuickEntryNewCustomer.Create();

            // UseNewCustomerWizard chooses NewCustomerTypeActivity as the first screen; otherwise
            // the flow starts at NewCustomerSalesTaxActivity.
            var intent = DataAccess.HandheldClassSettings.UseNewCustomerWizard ? new Intent(this, typeof(NewCustomerTypeActivity)) : new Intent(this, typeof(NewCustomerSalesTaxActivity));
            StartActivity(intent);
            Finish();
        }
    }
}
