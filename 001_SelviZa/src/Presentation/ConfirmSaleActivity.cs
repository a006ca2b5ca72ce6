/*
 * Shows the last screen before an invoice is saved. Here the driver sets the print copy count,
 * switches options and runs extra capture screens from buttons placed by configuration. All state
 * lives on the shared QuickEntryInvoice.Instance.CustomerInvoice: OnCreate reads it to lay out the
 * screen, and the handlers write back to it. Tapping Next walks btnNext_Click through an ordered
 * chain of required steps. nextCheck records how far that chain has got, and OnActivityResult
 * advances it and calls btnNext_Click again after each step returns Ok. When every step passes,
 * the activity returns Ok with the chosen copy count and finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AlertDialog = Android.App.AlertDialog;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Locked to portrait. The label set here is replaced in OnCreate by the store, future order
    /// summary or confirm sale title.
    /// </summary>
    [Activity(Label = "@string/ConfirmSaleActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ConfirmSaleActivity : SelviZaActivity
    {
        #region class objects

        /// <summary>
        /// Logger used by every method here. Its Debug calls trace OnCreate, Finish and each stage
        /// of btnNext_Click, and its Error calls record the exceptions that the catch blocks
        /// swallow.
        /// </summary>
        private ILogging logging = global::SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging();

        #endregion class objects

        #region class variables

        /// <summary>
        /// Next is disabled during setup and again at the start of each click, so one tap can't
        /// start the chain twice. OnResume turns it back on.
        /// </summary>
        ImageButton btnNext;
        /// <summary>
        /// Fifteen generic button slots from the layout. Each ShowSalesButton_ setting is a 1-based
        /// slot number: 0 leaves the feature off, and 3 puts it in btnSales[2], whatever that
        /// slot's layout id is named.
        /// </summary>
        ImageButton[] btnSales = new ImageButton[15];
        /// <summary>
        /// Copy count returned to the caller as PrintCopies. OnCreate limits it to whole numbers
        /// from 0 to 9.
        /// </summary>
        NumericUpDownControl nudPrintCopies;

        /// <summary>
        /// Whether the customer signature screen is part of the Next chain. It is set from stop and
        /// handheld settings and flipped by the signature button unless a setting forces it on.
        /// </summary>
        bool needToCaptureSignature;
        /// <summary>
        /// Progress marker for the Next chain. Each step runs only while nextCheck is below its own
        /// rank, and sets nextCheck one lower than that rank when it launches a screen. An Ok
        /// result adds one, so that step is passed over when btnNext_Click runs again. Starting at
        /// -1 lets the mileage step, with rank 0, run first.
        /// </summary>
        int nextCheck = -1;
        /// <summary>
        /// Serial number typed for a manual lease. It is kept between the serial, type and rate
        /// prompts that follow one another in OnActivityResult.
        /// </summary>
        string manualSerialNumber = "";

        /// <summary>
        /// Shows the future order date. btnNext_Click parses its text when the header still has no
        /// order date.
        /// </summary>
        TextView lblFutureDate;
        /// <summary>
        /// Route picker shown only for future orders. Index 0 is a blank entry, which the Next
        /// chain rejects.
        /// </summary>
        Spinner spnFutureRoute;
        /// <summary>
        /// Route rows from the database, with the blank entry inserted first, so spinner positions
        /// index straight into this list.
        /// </summary>
        List<RouteMaster> futureRoutes;
        /// <summary>
        /// Whether the alternate invoice heading is used. It is seeded from the header, adjusted by
        /// settings in OnCreate, and written back by SetAlternateLabelGraphic and btnNext_Click.
        /// </summary>
        bool alternateInvoiceLabel;
        /// <summary>
        /// Queue of leased or rental crate equipment still waiting for an agreement during the Next
        /// chain. The head entry is the one being prompted, and it is removed once its signature
        /// screen returns Ok.
        /// </summary>
        List<CustomerEquipmentListItem> leaseEquipmentToShow;
        /// <summary>
        /// Equipment type picked for a manual lease, passed on to the lease agreement screen.
        /// </summary>
        long manualEquipmentTypeID = 0;

        #endregion class variables

        #region events

        /// <summary>
        /// Re-enables Next whenever the screen returns to the front. This lets the driver retry
        /// after a step is cancelled, or go on after the purchase order screen, which reports no
        /// result.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            btnNext.Enabled = true;
        }

        /// <summary>
        /// Builds the screen from the current invoice and the handheld settings. Any exception is
        /// caught and logged at the end, so a failure partway through leaves the remaining setup
        /// undone but keeps the activity open.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            try
            {
                // The begin log falls back to a marker when the primary stop, its customer stop or
                // the account number is missing. It uses the route's next invoice number when the
                // invoice has none yet.
                logging.Debug(LoggingType.Application, "ConfirmSaleActivity - OnCreate - Begin -> Acct # " +
                    ((QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop != null && QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop != null &&
                    !string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.AccountNumber)) ?
                    QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.AccountNumber : "MISSING!!!") +
                    ", Inv # " + (!string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber) ?
                    QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber : DataAccess.TodaysRouteSettings.NextInvoiceNumber.ToString()) +
                    ", Inv Total: " + QuickEntryInvoice.Instance.CustomerInvoice.InvoiceTotal.ToString(), true);

                SetContentView(Resource.Layout.ConfirmSale);

                btnNext = FindViewById<ImageButton>(Resource.Id.btnNext);
                // Stays disabled until OnResume, so Next can't be tapped while setup is still
                // running.
                btnNext.Enabled = false;
                btnNext.Click += btnNext_Click;

                // With the Axon module the action bar shows the store title. Otherwise the title
                // depends on whether the sale is a future order.
                if (DataAccess.BranchSettings.AxonModule)
                    ActionBar.Title = GetString(Resource.String.RunTimeStore);
                else
                    Title = GetString(QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.FutureOrder ? Resource.String.FutureOrderSummary : Resource.String.ConfirmSale);

                // Starts from whatever the header last recorded. The settings below may then force
                // the alternate label on or off.
                alternateInvoiceLabel = QuickEntryInvoice.Instance.CustomerInvoice.Header.UsedAlternateHeading;

                // The copy spinner takes whole numbers only and is bounded to 0 through 9.
                nudPrintCopies = FindViewById<NumericUpDownControl>(Resource.Id.nudPrintCopies);
                nudPrintCopies.Mask = "0";
                nudPrintCopies.SetGravity(GravityFlags.CenterHorizontal);
                nudPrintCopies.MaximumValue = 9;
                nudPrintCopies.MinimumValue = 0;

                // An invoice that already has a number shows it, and a new one shows the number
                // the route will assign next. SetAlternateLabelGraphic later rewrites this label
                // with the computed heading.
                if (QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber.Length > 0)
                {
                    FindViewById<TextView>(Resource.Id.lblInvoiceHeader).Text = GetString(Resource.String.HeadingInvoice) + " " + QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber;
                }
                else
                {
                    FindViewById<TextView>(Resource.Id.lblInvoiceHeader).Text = GetString(Resource.String.HeadingInvoice) + " " + DataAccess.TodaysRouteSettings.NextInvoiceNumber.ToString();
                }

                // For branches whose CICode starts with the prefix checked here, a future order
                // takes ForwardSalesCopies even when it is 0. For example, ForwardSalesCopies 0
                // with InvoiceCopies 2 gives 0 copies on this path. With the Axon module the count
                // is 1 on both paths.
                if (DataAccess.BranchSettings.CICode.Length > 6 &&
                    DataAccess.BranchSettings.CICode.Substring(0, 6) == "ZGCSMJ")
                {
                    nudPrintCopies.Value =
                        DataAccess.BranchSettings.AxonModule ?
                        1 :
                        QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.FutureOrder ? DataAccess.HandheldClassSettings.ForwardSalesCopies :
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.InvoiceCopies;
                }
                else
                {
                    // Other branches fall back to the customer's InvoiceCopies when
                    // ForwardSalesCopies is 0, so the same example gives 2 here. A CICode of
                    // exactly six characters also lands here, because Length > 6 needs at least
                    // seven.
                    nudPrintCopies.Value =
                        DataAccess.BranchSettings.AxonModule ?
                        1 :
                        QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.FutureOrder ?
                        (DataAccess.HandheldClassSettings.ForwardSalesCopies > 0 ?
                        DataAccess.HandheldClassSettings.ForwardSalesCopies : QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.InvoiceCopies) :
                        QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.InvoiceCopies;
                }

                // The order of these lookups fixes which view each index means. The settings below
                // may put any feature into any slot, so the layout ids act only as positions.
                btnSales[0] = FindViewById<ImageButton>(Resource.Id.btnShoppingCart);
                btnSales[1] = FindViewById<ImageButton>(Resource.Id.btnPONumber);
                btnSales[2] = FindViewById<ImageButton>(Resource.Id.btnCapturePhoto);
                btnSales[3] = FindViewById<ImageButton>(Resource.Id.btnStopMileage);
                btnSales[4] = FindViewById<ImageButton>(Resource.Id.btnCloseTicket);
                btnSales[5] = FindViewById<ImageButton>(Resource.Id.btnGPSCapture);
                btnSales[6] = FindViewById<ImageButton>(Resource.Id.btnSiteInspection);
                btnSales[7] = FindViewById<ImageButton>(Resource.Id.btnMangoSurvey);
                btnSales[8] = FindViewById<ImageButton>(Resource.Id.btnMeter);
                btnSales[9] = FindViewById<ImageButton>(Resource.Id.btnPAR);
                btnSales[10] = FindViewById<ImageButton>(Resource.Id.btnSedimentAndWater);
                btnSales[11] = FindViewById<ImageButton>(Resource.Id.btnSignatureCapture);
                btnSales[12] = FindViewById<ImageButton>(Resource.Id.btnAlternateHeading);
                btnSales[13] = FindViewById<ImageButton>(Resource.Id.btnWiFi);
                btnSales[14] = FindViewById<ImageButton>(Resource.Id.btnPaymentDiscount);

                // All slots start hidden, so only features given a slot number appear.
                for (var i = 0; i < 15; i++)
                {
                    btnSales[i].Visibility = ViewStates.Invisible;
                }

                // Each feature block below follows one pattern: set the slot's icon, show it, then
                // attach its click handler. If two settings name the same slot, the later icon
                // wins and both handlers stay attached, because += adds rather than replaces. A
                // slot number above 15 throws, and OnCreate's catch then logs it.
                if (DataAccess.HandheldClassSettings.ShowSalesButton_ShoppingCart > 0)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_ShoppingCart - 1]).SetImageResource(Resource.Drawable.cart);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_ShoppingCart - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_ShoppingCart - 1].Click += btnShoppingCart_Click;
                }

                if (DataAccess.HandheldClassSettings.ShowSalesButton_PONumber > 0)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_PONumber - 1]).SetImageResource(Resource.Drawable.po);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_PONumber - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_PONumber - 1].Click += btnPONumber_Click;
                }

                if (DataAccess.HandheldClassSettings.ShowSalesButton_CapturePhoto > 0)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_CapturePhoto - 1]).SetImageResource(Resource.Drawable.camera);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_CapturePhoto - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_CapturePhoto - 1].Click += btnCapturePhoto_Click;
                }

                // Stop mileage, close ticket, sediment and water, and payment discount are not
                // offered on future orders.
                if (DataAccess.HandheldClassSettings.ShowSalesButton_StopMileage > 0 && QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType != TransactionType.FutureOrder)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_StopMileage - 1]).SetImageResource(Resource.Drawable.mileage);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_StopMileage - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_StopMileage - 1].Click += btnStopMileage_Click;
                }

                if (DataAccess.HandheldClassSettings.ShowSalesButton_CloseTicket > 0 && QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType != TransactionType.FutureOrder)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_CloseTicket - 1]).SetImageResource(Resource.Drawable.ticket);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_CloseTicket - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_CloseTicket - 1].Click += btnCloseTicket_Click;
                }

                if (DataAccess.HandheldClassSettings.ShowSalesButton_GPSCapture > 0)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_GPSCapture - 1]).SetImageResource(Resource.Drawable.gps);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_GPSCapture - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_GPSCapture - 1].Click += btnGPSCapture_Click;
                }

                if (DataAccess.HandheldClassSettings.ShowSalesButton_SiteInspection > 0)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_SiteInspection - 1]).SetImageResource(Resource.Drawable.siteinspection);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_SiteInspection - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_SiteInspection - 1].Click += btnSiteInspection_Click;
                }

                if (DataAccess.HandheldClassSettings.ShowSalesButton_MangoSurvey > 0)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_MangoSurvey - 1]).SetImageResource(Resource.Drawable.mangosurvey);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_MangoSurvey - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_MangoSurvey - 1].Click += btnMangoSurvey_Click;
                }

                // The meter button is withheld for the propane industry even when a slot is set.
                if (DataAccess.HandheldClassSettings.ShowSalesButton_Meter > 0 && DataAccess.HandheldClassSettings.Industry != IndustryType.Propane)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_Meter - 1]).SetImageResource(Resource.Drawable.meter);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_Meter - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_Meter - 1].Click += btnMeter_Click;
                }

                if (DataAccess.HandheldClassSettings.ShowSalesButton_PAR > 0)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_PAR - 1]).SetImageResource(Resource.Drawable.competitor);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_PAR - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_PAR - 1].Click += btnCompetitorPAR_Click;
                }

                // Sediment and water readings are only taken on a delivered sale, not on a future
                // order.
                if (DataAccess.HandheldClassSettings.ShowSalesButton_SedimentAndWater > 0 && QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType != TransactionType.FutureOrder)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_SedimentAndWater - 1]).SetImageResource(Resource.Drawable.sedimentwater);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_SedimentAndWater - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_SedimentAndWater - 1].Click += btnSedimentAndWater_Click;
                }

                // Signature starts on when the stop requires one. A future order is left out
                // unless the extended future order printout is in use.
                if (QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.RequireSignature)
                {
                    if (QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType != TransactionType.FutureOrder ||
                        DataAccess.HandheldClassSettings.UseExtendedFutureOrderPrintout)
                    {
                        needToCaptureSignature = true;
                    }
                }

                // The signature slot is a toggle, not a screen launcher. Its pressed state mirrors
                // needToCaptureSignature.
                if (DataAccess.HandheldClassSettings.ShowSalesButton_SignatureCapture > 0)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_SignatureCapture - 1]).SetImageResource(Resource.Drawable.sig);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_SignatureCapture - 1].Visibility = ViewStates.Visible;
                    // The lambda reads the slot setting on each tap and flips the button look and
                    // the flag together, so the two stay in step.
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_SignatureCapture - 1].Click += (a, b) =>
                    {
                        ButtonToggle.Toggle(btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_SignatureCapture - 1]);
                        needToCaptureSignature = !needToCaptureSignature;
                    };
                    // Set writes the Tag that Toggle reads, so it has to run before the first tap.
                    ButtonToggle.Set(btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_SignatureCapture - 1], needToCaptureSignature);
                }

                // A forced signature, for every delivery or for stops that require one, turns the
                // flag on. It also locks the button pressed and disabled, so the driver can't
                // switch it off.
                if (QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType != TransactionType.FutureOrder ||
                    DataAccess.HandheldClassSettings.UseExtendedFutureOrderPrintout)
                {
                    if (
                        (DataAccess.HandheldClassSettings.RequireSignatureForAllDeliveries ||
                        (DataAccess.HandheldClassSettings.ForceSignatureIfSignatureRequired && QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.RequireSignature)))
                    {
                        needToCaptureSignature = true;
                        if (DataAccess.HandheldClassSettings.ShowSalesButton_SignatureCapture > 0)
                        {
                            ButtonToggle.Set(btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_SignatureCapture - 1], true);
                            btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_SignatureCapture - 1].Enabled = false;
                        }
                    }
                }

                // The alternate heading button shows only when headings aren't chosen by customer
                // type and an alternate label text exists.
                if (DataAccess.HandheldClassSettings.ShowSalesButton_AlternateHeading > 0 && !DataAccess.HandheldClassSettings.UseInvoiceHeadingByCustomerType && !string.IsNullOrWhiteSpace(DataAccess.HandheldClassSettings.AlternateInvoiceHeadingLabel))
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_AlternateHeading - 1]).SetImageResource(Resource.Drawable.alternateheading);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_AlternateHeading - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_AlternateHeading - 1].Click += btnAlternateHeading_Click;
                }
                else
                {
                    // Under receipt-customer invoicing, an invoice with a nonzero precharge due
                    // switches to the alternate label. For example, a precharge due of 12.00 sets
                    // it on.
                    if (DataAccess.HandheldClassSettings.InvoiceHeader == InvoiceHeaderType.AllowInvoiceForReceiptCustomers)
                    {
                        if (QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.SuppressPrices && DataAccess.HandheldClassSettings.ShowSalesButton_AlternateHeading > 0)
                        {
                            ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_AlternateHeading - 1]).SetImageResource(Resource.Drawable.alternateheading);
                            btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_AlternateHeading - 1].Visibility = ViewStates.Invisible;
                            btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_AlternateHeading - 1].Click += btnAlternateHeading_Click;
                        }
                        if (QuickEntryInvoice.Instance.CustomerInvoice.Total(TotalType.PrechargeDue) != 0M)
                            alternateInvoiceLabel = true;
                    }
                }

                // Under NotInvoice, the alternate label holds only when it was already on and the
                // default setting allows it, or when the customer always uses it. Every other case
                // clears it.
                if (DataAccess.HandheldClassSettings.InvoiceHeader == InvoiceHeaderType.NotInvoice)
                {
                    if (((alternateInvoiceLabel && DataAccess.HandheldClassSettings.DefaultToAlternateInvoiceLabel) || QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.UseAlternateInvoiceLabel))
                        alternateInvoiceLabel = true;
                    else
                        alternateInvoiceLabel = false;
                }

                // Writes the resulting label choice onto the header and redraws the heading text
                // and the toggle.
                SetAlternateLabelGraphic();

                // The WiFi slot is kept hidden even when a slot number is configured.
                if(DataAccess.HandheldClassSettings.ShowSalesButton_WiFi > 0)
                {
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_WiFi - 1].Visibility = ViewStates.Invisible;
                }

                if (DataAccess.HandheldClassSettings.ShowSalesButton_PaymentDiscount > 0 && QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType != TransactionType.FutureOrder)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_PaymentDiscount - 1]).SetImageResource(Resource.Drawable.paymentdiscount);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_PaymentDiscount - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_PaymentDiscount - 1].Click += btnPaymentDiscount_Click;
                    // Payment discount is enabled only when at least one payment has a nonzero
                    // amount. Payments of 0 and 5 enable it; payments that are all 0, or none at
                    // all, leave it disabled.
                    var hasPayment = false;
                    foreach(var payment in QuickEntryInvoice.Instance.CustomerInvoice.Payments)
                    {
                        if(payment.Amount != 0M)
                        {
                            hasPayment = true;
                        }
                    }
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_PaymentDiscount - 1].Enabled = hasPayment;
                }

                // Propane inspection: a tap opens the form, and a long press offers to reprint one
                // already saved for this invoice.
                if (DataAccess.HandheldClassSettings.ShowSalesButton_PropaneInspection > 0)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_PropaneInspection - 1]).SetImageResource(Resource.Drawable.propaneinspection);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_PropaneInspection - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_PropaneInspection - 1].Click += btnPropaneInspection_Click;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_PropaneInspection - 1].LongClick += btnPropaneInspection_LongClick;
                }

                // Email capture opens the notification capture screen, which is not part of the
                // Next chain.
                if (DataAccess.HandheldClassSettings.ShowSalesButton_EmailCapture > 0)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_EmailCapture - 1]).SetImageResource(Resource.Drawable.email);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_EmailCapture - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_EmailCapture - 1].Click += btnEmailCapture_Click;
                }

                var stop = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop;

                // Default product management is hidden when the branch blocks editing for package
                // plan customers and this stop uses a price list with an id.
                if (DataAccess.HandheldClassSettings.ShowSalesButton_DefaultProductManagement > 0)
                {
                    if (!(DataAccess.BranchSettings.BlockEditingDefaultProductsForPackagePlanCustomers && stop.UsePriceList && stop.PriceListID != null))
                    {
                        ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_DefaultProductManagement - 1]).SetImageResource(Resource.Drawable.substitutebuttonicon);
                        btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_DefaultProductManagement - 1].Visibility = ViewStates.Visible;
                        btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_DefaultProductManagement - 1].Click += btnDefaultProductMgmt_Click;
                    }
                }

                // The bin button reopens the level picker. Whether the picker also opens on its
                // own is decided further down.
                if (DataAccess.HandheldClassSettings.ShowSalesButton_Bin > 0)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_Bin - 1]).SetImageResource(Resource.Drawable.level);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_Bin - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_Bin - 1].Click += btnSetLevel_Click;
                }

                if (DataAccess.HandheldClassSettings.ShowSalesButton_Comment > 0)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_Comment - 1]).SetImageResource(Resource.Drawable.comment);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_Comment - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_Comment - 1].Click += btnComment_Click;
                }

                // The lease button starts the manual lease chain. It is separate from the
                // automatic lease step in the Next chain.
                if (DataAccess.HandheldClassSettings.ShowSalesButton_Lease > 0)
                {
                    ((ImageView)btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_Lease - 1]).SetImageResource(Resource.Drawable.lease);
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_Lease - 1].Visibility = ViewStates.Visible;
                    btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_Lease - 1].Click += btnLease_Click;
                }

                // An existing delivery order number on a normal sale shows the ticket label and
                // hides the close ticket slot.
                if (!string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice.Header.DeliveryOrderNumber) && QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType != TransactionType.FutureOrder)
                {
                    SetTicket();
                }

                // Future orders swap the payment totals for the date and route pickers.
                if (QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.FutureOrder)
                {
                    FindViewById<LinearLayout>(Resource.Id.llPaymentTotalTitle).Visibility = ViewStates.Gone;
                    FindViewById<LinearLayout>(Resource.Id.llPaymentTotal).Visibility = ViewStates.Gone;
                    FindViewById<LinearLayout>(Resource.Id.llFutureDate).Visibility = ViewStates.Visible;
                    FindViewById<LinearLayout>(Resource.Id.llFutureRoute).Visibility = ViewStates.Visible;
                    lblFutureDate = FindViewById<TextView>(Resource.Id.lblFutureDate);
                    lblFutureDate.Text = "";
                    lblFutureDate.Click += lblFutureDate_Click;
                    // The blank RouteMaster inserted at index 0 is the "no route" choice that the
                    // Next chain refuses.
                    futureRoutes = DataAccess.Database.Table<RouteMaster>().ToList();
                    futureRoutes.Insert(0, new RouteMaster("", ""));
                    spnFutureRoute = FindViewById<Spinner>(Resource.Id.spnFutureRoute);
                    spnFutureRoute.Adapter = new FutureRouteAdapter(this, futureRoutes);
                    spnFutureRoute.ItemSelected += spnFutureRoute_ItemSelected;
                    var needCheck = true;
                    // When the stop has a delivery order route, the date comes from the first
                    // available of these: the header's order date; the stop's next delivery date
                    // when the default setting is on; the current route's next delivery date; or
                    // tomorrow. The route is then preselected by its code.
                    if(!string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.DeliveryOrderRoute))
                    {
                        if (QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate != null)
                        {
                            lblFutureDate.Text = QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate.Value.ToShortDateString();
                        }
                        else
                        {
                            if (DataAccess.HandheldClassSettings.DefaultFutureOrderToNextDeliveryDateAndRoute && QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.NextDeliveryDate != null)
                            {
                                lblFutureDate.Text = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.NextDeliveryDate.Value.ToShortDateString();
                            }
                            else
                            {
                                var currentRoute = DataAccess.Database.Find<RouteMaster>(DataAccess.TodaysRouteSettings.RouteMasterID);
                                if (currentRoute != null)
                                {
                                    lblFutureDate.Text = currentRoute.NextDeliveryDate.ToShortDateString();
                                }
                                else
                                {
                                    lblFutureDate.Text = DateHelper.CurrentTime.AddDays(1).ToShortDateString();
                                }
                            }
                        }

                        // FindIndex returns -1 when the code is not in the list. That leaves
                        // needCheck true, so the fallback below picks the route.
                        var i = futureRoutes.FindIndex(data => data.Code == QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.DeliveryOrderRoute);
                        if (i >= 0)
                        {
                            spnFutureRoute.SetSelection(i, true);
                            needCheck = false;
                        }
                    }

                    // Fallback when no delivery order route matched. The date comes from the order
                    // date, or, with the default setting on, from the stop's next delivery date.
                    // The route then comes from the stop's route code.
                    if (needCheck)
                    {
                        if (QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate != null)
                        {
                            lblFutureDate.Text = QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate.Value.ToShortDateString();
                        }
                        else
                        {
                            if (DataAccess.HandheldClassSettings.DefaultFutureOrderToNextDeliveryDateAndRoute)
                            {
                                if (QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.NextDeliveryDate != null)
                                {
                                    lblFutureDate.Text = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.NextDeliveryDate.Value.ToShortDateString();
                                }
                                if(!string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.RouteCode))
                                {
                                    var i = futureRoutes.FindIndex(data => data.Code == QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.RouteCode);
                                    if (i >= 0)
                                    {
                                        spnFutureRoute.SetSelection(i, true);
                                        needCheck = false;
                                    }
                                }
                            }
                        }

                        // Last resort: today's route record supplies its forward sales default
                        // route code, or its own code when that is blank. If the first code is not
                        // in the list, the search retries with the record's own code.
                        if (needCheck)
                        {
                            var route = DataAccess.Database.Find<RouteMaster>(DataAccess.TodaysRouteSettings.RouteMasterID);
                            if (route != null)
                            {
                                int i = futureRoutes.FindIndex(data => data.Code == (!string.IsNullOrWhiteSpace(route.ForwardSalesDefaultRouteCode) ? route.ForwardSalesDefaultRouteCode : route.Code));
                                if (i >= 0)
                                {
                                    spnFutureRoute.SetSelection(i, true);
                                }
                                else
                                {
                                    i = futureRoutes.FindIndex(data => data.Code == route.Code);
                                    spnFutureRoute.SetSelection(i, true);
                                }
                            }
                        }
                    }

                    // The route picker stays visible but is locked when the setting blocks route
                    // changes. The date label stays clickable either way.
                    spnFutureRoute.Enabled = !DataAccess.HandheldClassSettings.BlockChangeRouteOnForwardSales;
                }

                // With no printer detection, the copies row is removed from the layout entirely.
                if (DataAccess.HandheldClassSettings.PrinterDetection == PrinterDetectionType.None)
                {
                    FindViewById<LinearLayout>(Resource.Id.llCopies).Visibility = ViewStates.Gone;
                }

                // When the bin button is shown and no default level applies, the level picker
                // opens straight away. With a default level, the header takes it without asking.
                if (DataAccess.HandheldClassSettings.ShowSalesButton_Bin > 0 && !DataAccess.HandheldClassSettings.UseDefaultLevel)
                {
                    SetBinLevel();
                }
                else if (DataAccess.HandheldClassSettings.UseDefaultLevel)
                {
                    QuickEntryInvoice.Instance.CustomerInvoice.Header.Level = DataAccess.HandheldClassSettings.DefaultLevel;
                }

                // Collects the type ids flagged as cage and as meter. The last cylinder count
                // screen opens only when the current stop has equipment of both kinds.
                var cageTypeIdList = DataAccess.Database.Table<EquipmentType>().Where(d => d.Cage).ToList().Select(d => d.ID).ToList();
                var meterTypeIdList = DataAccess.Database.Table<EquipmentType>().Where(d => d.Meter).ToList().Select(d => d.ID).ToList();

                if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipment.Where(d => d.EquipmentTypeID.HasValue && cageTypeIdList.Contains(d.EquipmentTypeID.Value)).Count() > 0 &&
                    QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipment.Where(d => d.EquipmentTypeID.HasValue && meterTypeIdList.Contains(d.EquipmentTypeID.Value)).Count() > 0)
                {
                    Intent h = new Intent(this, typeof(EquipmentLastCylinderCountActivity));
                    StartActivityForResult(h, Resource.Id.btnSetLastCylinderCount_Click); 
                }

                // With SkipConfirmSaleScreen the checks start at once. A step that comes back without
                // going on (a cancel, the purchase order screen) leaves Next for the driver to tap.
                if(DataAccess.HandheldClassSettings.SkipConfirmSaleScreen)
                {
                    btnNext_Click(this, null);
                }

                // The end log reads the account number directly, so unlike the begin log it
                // assumes the primary stop and customer stop are present.
                logging.Debug(LoggingType.Application, "ConfirmSaleActivity - OnCreate - End -> Acct # " + QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.AccountNumber +
                    ", Inv # " + (QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber.Length > 0 ? 
                    QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber : DataAccess.TodaysRouteSettings.NextInvoiceNumber.ToString()) +
                    ", Inv Total: " + QuickEntryInvoice.Instance.CustomerInvoice.InvoiceTotal.ToString(), true);
            }
            catch (Exception ex)
            {
                logging.Error(LoggingType.Application, "ConfirmSaleActivity - OnCreate - Error!!!", ex, true);
            }
        }

        /// <summary>
        /// Opens the competitor PAR screen, which reports nothing back here.
        /// </summary>
        void btnCompetitorPAR_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(CompetitorPARActivity));
        }

        void btnSetLevel_Click(object sender, EventArgs e)
        {
            SetBinLevel();
        }

        /// <summary>
        /// Opens the level picker with the current level, or -1 when none is set, on a scale of 5.
        /// The result comes back under the btnBin request code.
        /// </summary>
        void SetBinLevel()
        {
            Intent i = new Intent(this, typeof(SetLevelActivity));
            i.PutExtra("Level", QuickEntryInvoice.Instance.CustomerInvoice.Header.Level ?? -1);
            i.PutExtra("Scale", 5);
            StartActivityForResult(i, Resource.Id.btnBin);
        }

        /// <summary>
        /// Edits the header comment, up to 512 characters and allowed to be empty. The result lands
        /// in the btnComment case, which also asks whether to print it.
        /// </summary>
        void btnComment_Click(object sender, EventArgs e)
        {
            InputStringActivity.GetString(this, Resource.Id.btnComment, Resource.String.InputString_Comment, 512, false, false, QuickEntryInvoice.Instance.CustomerInvoice.Header.Comments, Nullable: true, inputType: Android.Text.InputTypes.ClassText);
        }

        /// <summary>
        /// Starts the manual lease chain: a serial number of up to 16 characters, which may be left
        /// empty; then equipment type; then rate; then the agreement and its signature.
        /// OnActivityResult starts each step in turn.
        /// </summary>
        void btnLease_Click(object sender, EventArgs e)
        {
            InputStringActivity.GetString(this, Resource.Id.btnLease, "Enter the equipment serial number or press CONTINUE to create the lease without a serial number.", 16, true, true, "", Nullable: true, inputType: Android.Text.InputTypes.ClassText);
        }

        /// <summary>
        /// Payment discount is only reachable when OnCreate found a nonzero payment.
        /// </summary>
        void btnPaymentDiscount_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(PaymentDiscountActivity));
        }

        void btnDefaultProductMgmt_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(DefaultProductManagementActivity));
        }

        void btnSedimentAndWater_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(SedimentAndWaterActivity));
        }

        void btnEmailCapture_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(NotificationCaptureActivity));
        }

        void btnPropaneInspection_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(PropaneInspectionActivity));
        }

        /// <summary>
        /// Looks up a saved propane inspection for this invoice by header GUID. A missing row gives
        /// 0, and only a positive id offers the reprint.
        /// </summary>
        void btnPropaneInspection_LongClick(object sender, View.LongClickEventArgs e)
        {
            var inspId = DataAccess.TransactionDatabase.Find<TransactionPropaneInspection>(find => find.TransactionInvoiceHeaderGUID == QuickEntryInvoice.Instance.CustomerInvoice.Header.GUID)?.ID ?? 0;

            if (inspId > 0)
            {
                new Android.App.AlertDialog.Builder(this)
                           .SetMessage(Resource.String.StringReprintPropaneInspection)
                           .SetPositiveButton(Resource.String.ButtonYes, (alertDialogSender, alertDialogEventArgs) =>
                           {
                               // The reprint is built from the saved inspection id and the current
                               // stop's customer stop id.
                               var print = new PrintPropaneInspection();
                               print.TransactionId = inspId;
                               print.CustomerStopId = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID;
                               print.InitializePrint(this);
                           })
                           .SetNegativeButton(Resource.String.ButtonNo, (alertDialogSender, alertDialogEventArgs) => { })
                           .Create().Show();
            }
        }

        /// <summary>
        /// Writes the chosen route into the header for future orders. This is skipped when the stop
        /// has a next delivery date and the default setting applies, since OnCreate already used
        /// those values.
        /// </summary>
        void spnFutureRoute_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.FutureOrder)
            {
                if (QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.NextDeliveryDate == null || !DataAccess.HandheldClassSettings.DefaultFutureOrderToNextDeliveryDateAndRoute)
                {
                    if (e.Position >= 0)
                    {
                        // An order date already chosen is kept, while the route code is always
                        // replaced. If no route record is found for the entry, the date falls back
                        // to tomorrow and the route to today's route code.
                        RouteMaster route = DataAccess.Database.Find<RouteMaster>(futureRoutes[e.Position].ID);
                        if (route != null)
                        {
                            if (QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate == null)
                            {
                                QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate = route.NextDeliveryDate;
                                lblFutureDate.Text = route.NextDeliveryDate.ToShortDateString();
                            }
                            QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderRoute = route.Code;
                        }
                        else
                        {
                            if (QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate == null)
                            {
                                QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate = DateHelper.CurrentTime.AddDays(1);
                                lblFutureDate.Text = DateHelper.CurrentTime.AddDays(1).ToShortDateString();
                            }
                            QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderRoute = DataAccess.TodaysRouteSettings.RouteCode;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Going back with promotions taken asks first. Yes clears the promotions and the skip
        /// reason product and id before leaving; No keeps the screen. Without promotions, the skip
        /// reason product is cleared and any skip fee lines are removed from the current stop.
        /// </summary>
        public override void OnBackPressed()
        {
            if (QuickEntryInvoice.Instance.CustomerInvoice.PromotionalDealsTaken != null && QuickEntryInvoice.Instance.CustomerInvoice.PromotionalDealsTaken.Count > 0)
            {
                new Android.App.AlertDialog.Builder(this)
                           .SetMessage(Resource.String.ActionProceedRemovePromotion)
                           .SetPositiveButton(Resource.String.ButtonYes, (alertDialogSender, alertDialogEventArgs) =>
                           {
                               BuyGets.ClearPromotions();
                               QuickEntryInvoice.Instance.CustomerInvoice.Header.SkipReasonProductID = null;
                               QuickEntryInvoice.Instance.CustomerInvoice.Header.SkipReasonID = null;
                               base.OnBackPressed();
                           })
                           .SetNegativeButton(Resource.String.ButtonNo, (alertDialogSender, alertDialogEventArgs) => { })
                           .SetCancelable(false)
                           .Create().Show();
            }
            else
            {
                QuickEntryInvoice.Instance.CustomerInvoice.Header.SkipReasonProductID = null;
                QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Details.RemoveAll(d => d.Type == LineItemType.SkipFee);
                base.OnBackPressed();
            }
        }

        /// <summary>
        /// Opens the date dialog through ShowDialog, so OnCreateDialog builds it with this id.
        /// </summary>
        void lblFutureDate_Click(object sender, EventArgs e)
        {
            ShowDialog(Resource.Id.lblFutureDate);
        }

        /// <summary>
        /// Builds the date picker for the future date label and returns null for any other id. An
        /// unset order date becomes tomorrow first, so the picker always has a date to start from.
        /// </summary>
        protected override Dialog OnCreateDialog(int id)
        {
            Dialog retVal = null;
            if (id == Resource.Id.lblFutureDate)
            {
                if (QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate == null)
                {
                    QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate = DateHelper.CurrentTime.AddDays(1);
                }
                // DatePickerDialog counts months from 0 to 11, hence Month - 1. An order date of
                // 15 March starts the picker at month 2.
                retVal = new DatePickerDialog(this, FutureDateChanged, QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate.Value.Year, QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate.Value.Month - 1, QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate.Value.Day);
            }
            return retVal;
        }

        /// <summary>
        /// Stores the picked date, but never one earlier than today. With today as 10 June, picking
        /// 8 June stores and shows 10 June.
        /// </summary>
        void FutureDateChanged(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate = e.Date;
            if (QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate < DateHelper.CurrentTime.Date)
            {
                QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate = DateHelper.CurrentTime.Date;
            }
            lblFutureDate.Text = QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate.Value.ToShortDateString();
        }

        /// <summary>
        /// Turns the alternate label choice into header flags and the heading text. PrintAsInvoice
        /// is reset to false first and set back to true only when the alternate label is on and the
        /// header type is not NotInvoice. The heading label is rebuilt from GetInvoiceHeadingLabel
        /// plus the invoice number, or the route's next number.
        /// </summary>
        void SetAlternateLabelGraphic()
        {
            QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintAsInvoice = false;
            if (alternateInvoiceLabel && DataAccess.HandheldClassSettings.InvoiceHeader != InvoiceHeaderType.NotInvoice)
            {
                QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintAsInvoice = true;
            }
            QuickEntryInvoice.Instance.CustomerInvoice.Header.UsedAlternateHeading = alternateInvoiceLabel;

            if (QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber.Length > 0)
            {
                FindViewById<TextView>(Resource.Id.lblInvoiceHeader).Text = QuickEntryInvoice.Instance.CustomerInvoice.GetInvoiceHeadingLabel(false) + QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber;
            }
            else
            {
                FindViewById<TextView>(Resource.Id.lblInvoiceHeader).Text = QuickEntryInvoice.Instance.CustomerInvoice.GetInvoiceHeadingLabel(false) + DataAccess.TodaysRouteSettings.NextInvoiceNumber.ToString();
            }

            if (DataAccess.HandheldClassSettings.ShowSalesButton_AlternateHeading > 0)
            {
                // Keeps the toggle look in step with the flag whenever a slot is configured,
                // including the hidden slot used for receipt customers.
                ButtonToggle.Set(btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_AlternateHeading - 1], alternateInvoiceLabel);
            }
        }

        /// <summary>
        /// Flips the alternate label and redraws everything that depends on it.
        /// </summary>
        void btnAlternateHeading_Click(object sender, EventArgs e)
        {
            alternateInvoiceLabel = !alternateInvoiceLabel;
            SetAlternateLabelGraphic();
        }

        /// <summary>
        /// Opens the meter reading screen. Its result adds a priced meter line in the btnMeter
        /// case.
        /// </summary>
        void btnMeter_Click(object sender, EventArgs e)
        {
            StartActivityForResult(typeof(FuelCapacityActivity), Resource.Id.btnMeter);
        }

        /// <summary>
        /// Logs after the base Finish, so the record shows the invoice state as the screen closes.
        /// </summary>
        public override void Finish()
        {
            base.Finish();
            logging.Debug(LoggingType.Application, "ConfirmSaleActivity - Finish -> Acct # " + QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.AccountNumber +
                ", Inv # " + (QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber.Length > 0 ?
                QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber : DataAccess.TodaysRouteSettings.NextInvoiceNumber.ToString()) +
                ", Inv Total: " + QuickEntryInvoice.Instance.CustomerInvoice.InvoiceTotal.ToString(), true);
        }

        /// <summary>
        /// Asks for a ticket number of up to 10 digits with no decimals. The string resource id
        /// doubles as the request code, which the InputString_CloseTicket case matches.
        /// </summary>
        void btnCloseTicket_Click(object sender, EventArgs e)
        {
            InputStringActivity.GetNumber(this, Resource.String.InputString_CloseTicket, Resource.String.InputString_CloseTicket, 10, 0, false, Nullable: true);
        }

        /// <summary>
        /// Opens the purchase order screen without asking for a result. The Next chain uses the
        /// same screen the same way.
        /// </summary>
        void btnPONumber_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(PurchaseOrderNumberActivity));
        }

        void btnSiteInspection_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(SiteInspectionActivity));
        }

        /// <summary>
        /// Passes the current customer stop id so the survey list opens for this stop.
        /// </summary>
        void btnMangoSurvey_Click(object sender, EventArgs e)
        {
            Intent i = new Intent(this, typeof(MangoSurveyListActivity));
            i.PutExtra("CustomerStopID", QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID);
            StartActivity(i);
        }

        void btnCapturePhoto_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(PhotoListActivity));
        }

        void btnGPSCapture_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(GPSCaptureActivity));
        }

        /// <summary>
        /// The shopping cart screen is started for a result under the btnPrint request code.
        /// </summary>
        void btnShoppingCart_Click(object sender, EventArgs e)
        {
            StartActivityForResult(typeof(ShoppingCartActivity), Resource.Id.btnPrint);
        }

        /// <summary>
        /// Tells the mileage screen whether the first stop mileage is being asked for.
        /// </summary>
        void btnStopMileage_Click(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(StopMileageActivity)).PutExtra("FirstStopMileage", FirstStopMileage));
        }

        /// <summary>
        /// The first stop's mileage is asked (above the starting mileage) when the handheld class
        /// requires it and the day has none yet.
        /// </summary>
        bool FirstStopMileage => DataAccess.HandheldClassSettings.RequireFirstStopMileage && DataAccess.TodaysRouteSettings.FirstStopMileage == 0;

        /// <summary>
        /// Runs the ordered save checks: stop mileage, future order route, customer signature,
        /// driver signature, GPS, purchase order, skip reason next delivery date, lease agreements,
        /// then future order date and route. Each check that needs the driver starts a screen and
        /// returns, and OnActivityResult resumes here on Ok. An exception is logged, and Next stays
        /// disabled until the screen resumes.
        /// </summary>
        void btnNext_Click(object sender, EventArgs e)
        {
            btnNext.Enabled = false;
            Intent i;
            Intent i2;
            try
            {
                logging.Debug(LoggingType.Application, "case Resource.Id.btnSave: btnNextClick: beginning", true);

                logging.Debug(LoggingType.Application, "case Resource.Id.btnSave: btnNextClick: before mileage check", true);

                // Mileage step (rank 0). It runs while nextCheck is -1, when mileage is entered
                // after each stop or the first stop mileage is owed, and the header has no mileage
                // yet. An Ok result moves nextCheck to 0.
                if (nextCheck < 0 && (DataAccess.HandheldClassSettings.EndOfDayMileageEntry == EndOfDayMileageEntryType.AfterEachStop || FirstStopMileage) && QuickEntryInvoice.Instance.CustomerInvoice.Header.Mileage == 0)
                {
                    nextCheck = -1;
                    i = new Intent(this, typeof(StopMileageActivity));
                    i.PutExtra("FirstStopMileage", FirstStopMileage);
                    StartActivityForResult(i, Resource.Id.btnNext);
                    return;
                }

                logging.Debug(LoggingType.Application, "case Resource.Id.btnSave: btnNextClick: before future order check", true);

                // Route step (rank 1). Position 0 is the blank route, so a future order without a
                // real route shows an error and re-enables Next. Setting nextCheck to 0 keeps the
                // mileage step from running again.
                if (nextCheck < 1 && QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.FutureOrder)
                {
                    if (spnFutureRoute.SelectedItemPosition < 1)
                    {
                        nextCheck = 0;
                        new AlertDialog.Builder(this)
                             .SetMessage(Resource.String.ForwardSaleNeedsRouteError)
                             .SetPositiveButton(Resource.String.ButtonOk, (alertDialogSender, alertDialogEventArgs) => { btnNext.Enabled = true; })
                             .Create().Show();
                        return;
                    }
                }

                logging.Debug(LoggingType.Application, "case Resource.Id.btnSave: btnNextClick: before sig capture check", true);

                // Customer signature (rank 2). nextCheck 1 plus an Ok result gives 2, so the rerun
                // passes this check.
                if (nextCheck < 2 && needToCaptureSignature)
                {
                    nextCheck = 1;
                    StartActivityForResult(typeof(SignatureCaptureActivity), Resource.Id.btnNext);
                    return;
                }

                logging.Debug(LoggingType.Application, "case Resource.Id.btnSave: btnNextClick: before driver sig check", true);

                // Driver signature (rank 3) is asked only when the setting requires it and the
                // header has none yet.
                if (nextCheck < 3 && DataAccess.HandheldClassSettings.RequireDriverSignatureForEachTransaction && QuickEntryInvoice.Instance.CustomerInvoice.Header.DriverSignature == null)
                {
                    nextCheck = 2;
                    StartActivityForResult(typeof(DriverSignatureCaptureActivity), Resource.Id.btnNext);
                    return;
                }

                logging.Debug(LoggingType.Application, "case Resource.Id.btnSave: btnNextClick: before capture gps check", true);

                // GPS (rank 4) opens the capture screen with its cancel disabled.
                if (nextCheck < 4 && DataAccess.HandheldClassSettings.CaptureGPSWhenSavingInvoice)
                {
                    nextCheck = 3;
                    i2 = new Intent(this, typeof(GPSCaptureActivity));
                    i2.PutExtra("DisableCancel", true);
                    StartActivityForResult(i2, Resource.Id.btnNext);
                    return;
                }

                logging.Debug(LoggingType.Application, "case Resource.Id.btnSave: btnNextClick: before PO check", true);

                // Purchase order (rank 5) uses StartActivity, so no result comes back. The driver
                // taps Next again, and with nextCheck at 4 the earlier steps are passed. This
                // check then succeeds once a number exists, or reopens the screen while it is
                // still empty.
                if (nextCheck < 5 && QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.RequirePurchaseOrder && QuickEntryInvoice.Instance.CustomerInvoice.Header.PurchaseOrderNumber.Length == 0)
                {
                    nextCheck = 4;
                    StartActivity(typeof(PurchaseOrderNumberActivity));
                    return;
                }

                logging.Debug(LoggingType.Application, "case Resource.Id.btnSave: btnNextClick: before skip reason check", true);

                // Skip reason (rank 6). Only a skip product that allows it asks for the next
                // delivery date. Otherwise nextCheck stays 5 and the chain falls through to the
                // lease step.
                if (nextCheck < 6 && QuickEntryInvoice.Instance.CustomerInvoice.Header.SkipReasonProductID != null)
                {
                    nextCheck = 5;
                    var product = DataAccess.Database.Find<Product>(QuickEntryInvoice.Instance.CustomerInvoice.Header.SkipReasonProductID.Value);
                    if (product != null && product.AllowNextDeliveryDateEntry)
                    {
                        StartActivityForResult(typeof(InputNextDeliveryDateActivity), Resource.Id.btnNext);
                        return;
                    }
                }

                logging.Debug(LoggingType.Application, "case Resource.Id.btnSave: btnNextClick: before lease agreement check", true);

                // Lease step (rank 7). It runs only when the lease message has text besides line
                // breaks and spaces. Agreements not marked manual are removed, and manual ones
                // stay. Leased and rental crate equipment on the stop is queued, and the first
                // item is prompted for a rent rate of up to 8 digits and 2 decimals, defaulting to
                // its RentRate1.
                if (nextCheck < 7 && !string.IsNullOrEmpty(DataAccess.HandheldClassSettings.LeaseMessage.Replace("\n", "").Replace("\r", "").Trim()))
                {
                    nextCheck = 6;
                    QuickEntryInvoice.Instance.CustomerInvoice.LeaseAgreements.RemoveAll(d => !d.ManualLease);
                    leaseEquipmentToShow = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipment.FindAll(find => find.CurrentType == EquipmentMovementType.Lease || find.CurrentType == EquipmentMovementType.RentalCrate);
                    if (leaseEquipmentToShow != null && leaseEquipmentToShow.Any())
                    {
                        var equipment = DataAccess.Database.Find<Equipment>(leaseEquipmentToShow[0].EquipmentID);
                        InputStringActivity.GetNumber(this, Resource.Id.btnTransactionLeaseMessage2, string.Format(GetString(Resource.String.StringNewLeaseEquipmentSerialNumber), equipment.SerialNumber), 8, 2, false, equipment.RentRate1.ToPriceString(false), Nullable: true);
                        return;
                    }
                }

                // Future order completion. A missing order date is parsed from the label text. An
                // unreadable label shows an error and sets nextCheck to 7, so the next tap resumes
                // here and passes the earlier steps.
                if (QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.FutureOrder)
                {
                    if (nextCheck < 8)
                    {
                        if (QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate == null)
                        {
                            DateTime x2;
                            if (DateTime.TryParse(lblFutureDate.Text, out x2))
                            {
                                QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderDate = x2;
                            }
                            else
                            {
                                nextCheck = 7;
                                new AlertDialog.Builder(this)
                                     .SetMessage(Resource.String.ForwardSaleNeedsDateError)
                                     .SetPositiveButton(Resource.String.ButtonOk, (alertDialogSender, alertDialogEventArgs) => { btnNext.Enabled = true; })
                                     .Create().Show();
                                return;
                            }
                        }
                    }

                    logging.Debug(LoggingType.Application, "case Resource.Id.btnSave: btnNextClick: future order check 2", true);

                    // The route code is read from the adapter at the spinner's position. This
                    // overrides any code the selection handler wrote.
                    QuickEntryInvoice.Instance.CustomerInvoice.Header.OrderRoute = ((FutureRouteAdapter)(spnFutureRoute.Adapter))[spnFutureRoute.SelectedItemPosition].Code;

                    // A future order with precharge due gets one zero-priced, quantity-1 skip fee
                    // line for the configured skip product. The header also records that product
                    // and its skip reason id. The check for an existing skip fee line keeps a
                    // rerun from adding a second one, and nothing is added when no matching skip
                    // product exists.
                    if (QuickEntryInvoice.Instance.CustomerInvoice.Total(TotalType.PrechargeDue) != 0M)
                    {
                        if (!QuickEntryInvoice.Instance.CustomerInvoice.AllSaleDetails.Any(d => d.Type == LineItemType.SkipFee))
                        {
                            var skip_reason = DataAccess.Database.Find<Product>(row => row.Code == DataAccess.HandheldClassSettings.PaymentSkipReasonCode && row.Type == ProductType.Skip);
                            if (skip_reason != null)
                            {
                                var detail = new TransactionInvoiceDetail(LineItemType.SkipFee);
                                detail.ProductID = skip_reason.ID;
                                detail.Quantity = 1;
                                detail.Price = 0;
                                detail.Type = LineItemType.SkipFee;
                                QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.Add(detail);
                                QuickEntryInvoice.Instance.CustomerInvoice.Header.SkipReasonProductID = skip_reason.ID;
                                QuickEntryInvoice.Instance.CustomerInvoice.Header.SkipReasonID = skip_reason.SkipReasonId;
                            }
                        }
                    }
                }

                logging.Debug(LoggingType.Application, "case Resource.Id.btnSave: btnNextClick: before alt inv label", true);

                // The result intent carries only the copy count. The label choice travels on the
                // shared invoice header.
                i = new Intent();

                // This only ever sets PrintAsInvoice; clearing it happens in
                // SetAlternateLabelGraphic.
                if (alternateInvoiceLabel && DataAccess.HandheldClassSettings.InvoiceHeader != InvoiceHeaderType.NotInvoice)
                {
                    QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintAsInvoice = true;
                }
                QuickEntryInvoice.Instance.CustomerInvoice.Header.UsedAlternateHeading = alternateInvoiceLabel;

                // The spinner value is cast to int, so the caller receives a whole number from 0
                // to 9.
                i.PutExtra("PrintCopies", (int)nudPrintCopies.Value);

                SetResult(Result.Ok, i);
                Finish();

                logging.Debug(LoggingType.Application, "case Resource.Id.btnSave: btnNextClick: finish", true);
            }
            catch (Exception ex)
            {
                logging.Error(LoggingType.Application, "ConfirmSaleActivity - btnNext_Click - Error!!!", ex, true);
            }
        }

        /// <summary>
        /// Routes each returned screen by request code. Several cases start the next screen,
        /// forming the manual and automatic lease sequences, and the btnNext case resumes the save
        /// chain. Codes with no case fall through untouched. Any exception is logged and swallowed.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                switch (requestCode)
                {
                    case Resource.Id.btnLease:
                        {
                            if (resultCode == Result.Ok)
                            {
                                // The typed serial number, possibly empty, goes to the type picker
                                // with Manual set.
                                manualSerialNumber = resultCode == Result.Ok ? data.GetStringExtra("Input") : "";
                                var i = new Intent(this, typeof(EquipmentGetTypeActivity));
                                i.PutExtra("SerialNumber", manualSerialNumber);
                                i.PutExtra("Manual", true);
                                StartActivityForResult(i, Resource.Id.btnLeaseType);
                            }
                            break;
                        }
                    case Resource.Id.btnLeaseType:
                        {
                            if (resultCode == Result.Ok)
                            {
                                // A missing type id comes back as 0. The rate is then asked with
                                // up to 10 digits and 2 decimals.
                                manualEquipmentTypeID = data.GetLongExtra("EquipmentTypeID", 0);
                                InputStringActivity.GetNumber(this, Resource.Id.btnTransactionLeaseMessage, "Enter the lease/rental rate", 10, 2, false, Nullable: true);
                            }
                            break;
                        }
                    case Resource.Id.btnTransactionLeaseMessage:
                        {
                            if (resultCode == Result.Ok)
                            {
                                decimal rentRate;
                                var input = data.GetStringExtra("Input");
                                // TryParse leaves 0 on bad input, so an unreadable rate still
                                // continues with 0, while "12.50" goes on as 12.5. EquipmentID 0
                                // marks the agreement as using the manual serial and type.
                                decimal.TryParse(input, out rentRate);
                                Intent i = new Intent(this, typeof(LeaseAgreementActivity));
                                i.PutExtra("EquipmentID", 0);
                                i.PutExtra("ManualSerialNumber", manualSerialNumber);
                                i.PutExtra("ManualEquipmentTypeID", manualEquipmentTypeID);
                                i.PutExtra("RentRate", (double)rentRate);
                                StartActivityForResult(i, Resource.Id.btnTransactionLeaseMessage3);
                            }
                            break;
                        }
                    case Resource.Id.btnTransactionLeaseMessage3:
                        {
                            if (resultCode == Result.Ok)
                            {
                                // The agreement screen's serial, type, id and rate are passed on
                                // to the signature screen. That screen is started without a
                                // result, which ends the manual chain.
                                var action = data.GetStringExtra("SerialNumber");
                                var typeId = data.GetStringExtra("EquipmentTypeID");
                                var eqId = data.GetLongExtra("EquipmentID", 0);
                                var rentRate = data.GetDoubleExtra("RentRate", 0);
                                Intent i = new Intent(this, typeof(LeaseAgreementSignatureActivity));
                                i.PutExtra("EquipmentID", 0);
                                i.PutExtra("SerialNumber", action);
                                i.PutExtra("EquipmentTypeID", typeId);
                                i.PutExtra("RentRate", rentRate);
                                StartActivity(i);
                            }
                            break;
                        }
                    case Resource.Id.btnNext:
                        {
                            // An Ok result moves past the step that launched it. A cancel leaves
                            // nextCheck unchanged, so the same step runs again the next time Next
                            // is tapped.
                            if (resultCode == Result.Ok)
                            {
                                nextCheck++;
                                btnNext_Click(null, null);
                            }
                            break;
                        }
                    case Resource.Id.btnTransactionLeaseMessage2:
                        {
                            // A cancelled or unreadable rate becomes 0. The agreement screen still
                            // opens for the head equipment in the queue.
                            double val = 0;
                            if (resultCode != Result.Ok || !double.TryParse(data.GetStringExtra("Input"), out val))
                            {
                                val = 0;
                            }
                            Intent i = new Intent(this, typeof(LeaseAgreementActivity));
                            i.PutExtra("EquipmentID", leaseEquipmentToShow[0].EquipmentID);
                            i.PutExtra("RentRate", val);
                            StartActivityForResult(i, Resource.Id.btnTransactionLeaseMessage4);
                            break;
                        }
                    case Resource.Id.btnTransactionLeaseMessage4:
                        {
                            if (resultCode == Result.Ok)
                            {
                                // The rate confirmed on the agreement screen is passed to the
                                // signature screen for the same head equipment.
                                double rentRate = data.GetDoubleExtra("RentRate", 0);
                                Intent i = new Intent(this, typeof(LeaseAgreementSignatureActivity));
                                i.PutExtra("EquipmentID", leaseEquipmentToShow[0].EquipmentID);
                                i.PutExtra("RentRate", rentRate);
                                StartActivityForResult(i, Resource.Id.btnTransactionLeaseMessage5);
                            }
                            break;
                        }
                    case Resource.Id.btnTransactionLeaseMessage5:
                        {
                            if (resultCode == Result.Ok)
                            {
                                // After a signature, the finished equipment leaves the queue. The
                                // next item is prompted, and when none remain, nextCheck goes from
                                // 6 to 7 and the save chain resumes.
                                leaseEquipmentToShow.RemoveAt(0);
                                if (leaseEquipmentToShow != null && leaseEquipmentToShow.Any())
                                {
                                    var equipment = DataAccess.Database.Find<Equipment>(leaseEquipmentToShow[0].EquipmentID);
                                    InputStringActivity.GetNumber(this, Resource.Id.btnTransactionLeaseMessage2, string.Format(GetString(Resource.String.StringNewLeaseEquipmentSerialNumber), equipment.SerialNumber), 8, 2, false, equipment.RentRate1.ToPriceString(false), Nullable: true);
                                }
                                else
                                {
                                    nextCheck++;
                                    btnNext_Click(null, null);
                                }
                            }
                            break;
                        }
                    case Resource.String.InputString_CloseTicket:
                        {
                            if (resultCode == Result.Ok)
                            {
                                // The entered ticket number becomes the delivery order number.
                                // SetTicket then shows it and hides the close ticket slot.
                                QuickEntryInvoice.Instance.CustomerInvoice.Header.DeliveryOrderNumber = data.GetStringExtra("Input");
                                SetTicket();
                            }
                            break;
                        }
                    case Resource.Id.btnMeter:
                        {
                            if (resultCode == Result.Ok && data != null)
                            {
                                // Readings arrive as ints and quantities as strings converted with
                                // ToDecimal. A missing int or long extra gives 0, so a product id
                                // of 0 normally finds no product and adds nothing.
                                var endingCapacity = data.GetIntExtra("CapacityEnd", 0);
                                var beginningCapacity = data.GetIntExtra("CapacityBeginning", 0);
                                var quantity = data.GetStringExtra("Quantity").ToDecimal();
                                var productId = data.GetLongExtra("ProductId", 0);
                                var prod = DataAccess.Database.Find<Product>(productId);
                                if (prod != null)
                                {
                                    // The meter quantity is priced as a new line on the primary
                                    // stop, and its beginning and ending readings, the meter's
                                    // sale number and counts are stored on that line.
                                    var detail = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Add(productId, quantity, Pricing.Price(QuickEntryInvoice.Instance.Customer, QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop, prod, null, quantity, false, false));
                                    if (detail != null)
                                    {
                                        detail.BeginningReadings = beginningCapacity;
                                        detail.EndingReadings = endingCapacity;
                                        detail.MeterSalesNumber = data.GetIntExtra("SalesNumber", 0);
                                        detail.MeterStart = data.GetStringExtra("QuantityBeginning").ToDecimal();
                                        detail.MeterEnd = data.GetStringExtra("QuantityEnding").ToDecimal();
                                        detail.MeterMultipleDeliveries = data.GetBooleanExtra("MultipleDeliveries", false);
                                    }
                                    else
                                    {
                                        logging.Error(LoggingType.Error, "There was an error adding invoice detail for read meter product: " + prod.Code + " - " + prod.Description);
                                    }
                                }
                            }
                            break;
                        }
                    case Resource.Id.btnComment:
                        {
                            if (resultCode == Result.Ok)
                            {
                                QuickEntryInvoice.Instance.CustomerInvoice.Header.Comments = data.GetStringExtra("Input");
                                // The dialog can't be dismissed, so the driver has to choose
                                // whether the comment prints on the invoice.
                                new AlertDialog.Builder(this)
                                    .SetMessage(Resource.String.CommentBreakoutTicket)
                                    .SetPositiveButton(Resource.String.ButtonYes, (alertDialogSender, alertDialogEventArgs) => { QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintCommentsOnInvoice = true; })
                                    .SetNegativeButton(Resource.String.ButtonNo, (alertDialogSender, alertDialogEventArgs) => { QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintCommentsOnInvoice = false; })
                                    .SetCancelable(false)
                                    .Create().Show();
                            }
                            break;
                        }

                    case Resource.Id.btnBin:
                        {
                            if (resultCode == Result.Ok)
                            {
                                // The picked level replaces the header level. A missing extra
                                // gives 0.
                                QuickEntryInvoice.Instance.CustomerInvoice.Header.Level = data.GetIntExtra("Level", 0);
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                logging.Error(LoggingType.Application, "ConfirmSaleActivity - OnActivityResult - Error!!!", ex, true);
            }
        }

        /// <summary>
        /// Shows the delivery order number on the ticket label, using empty text when it is null,
        /// and hides the close ticket slot when one is configured.
        /// </summary>
        void SetTicket()
        {
            TextView label = FindViewById<TextView>(Resource.Id.lblTicket);
            label.Text = string.Format(GetString(Resource.String.TicketWithValue), (QuickEntryInvoice.Instance.CustomerInvoice.Header.DeliveryOrderNumber ?? ""));
            label.Visibility = ViewStates.Visible;
            if (DataAccess.HandheldClassSettings.ShowSalesButton_CloseTicket > 0)
            {
                btnSales[DataAccess.HandheldClassSettings.ShowSalesButton_CloseTicket - 1].Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// Keeps a pressed state on an ImageButton in its Tag, 1 for pressed and 0 for not. The
        /// state is shown with the active or normal bottom background.
        /// </summary>
        static class ButtonToggle
        {
            public static void Set(ImageButton button, bool pressed)
            {
                if (pressed)
                {
                    button.Tag = 1;
                    button.SetBackgroundResource(Resource.Drawable.btn_bottom_active);
                }
                else
                {
                    button.Tag = 0;
                    button.SetBackgroundResource(Resource.Drawable.btn_bottom);
                }
            }

            /// <summary>
            /// Reads the Tag that Set wrote, so Set must have run on this button first. A pressed
            /// button becomes unpressed, and the reverse.
            /// </summary>
            public static void Toggle(ImageButton button)
            {
                Set(button, !(((int)button.Tag) == 1));
            }

            /// <summary>
            /// Reports the pressed state from the Tag alone, with the same need for Set to have run
            /// first.
            /// </summary>
            public static bool IsPressed(ImageButton button)
            {
                return ((int)button.Tag) == 1;
            }
        }
        #endregion events
    }
}
