/*
 * Shows the alert screen for the current customer stop: name, optional address lines, account
 * number, stop-flag badges, the alert text and an optional tank-level gauge. It also posts a
 * status-bar notification. All data comes from the shared QuickEntryInvoice.Instance, so its
 * invoice and current stop must be set before this activity starts. When a delivery order on the
 * scheduled stop has a non-blank name, its name and address replace the customer stop's. The
 * notification is posted under the layout resource id, and both Continue and Back cancel it under
 * that same id. Any exception during setup is logged and the screen stays partly filled.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using System;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/AlertMessageActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivityAttribute(TitleResourceId = Resource.String.Title_AlertMsg)]
    public class AlertMessageActivity : SelviZaActivity
    {
        /// <summary>
        /// Assigned only when a notification is posted in OnCreate. If setup throws before that, it
        /// stays null, which is why Continue and Back check for null before cancelling.
        /// </summary>
        private NotificationManager alertMessageNotification;
        private TextView lblAlertMessage;
        private ImageButton tankLevelButton;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.alertmessage);
            // Continue is wired before the try block, so the user can still leave the screen if
            // loading the stop data throws.
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += btnContinue_Click;

            try
            {
                // The name, address and alert-text block runs only when the whole invoice chain
                // down to the customer stop is present. Otherwise those labels keep their layout
                // defaults and the mapping button is never wired.
                if (QuickEntryInvoice.Instance.CustomerInvoice != null && QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop != null && QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop != null)
                {
                    // Show the Delivery Order Name if set - otherwise, show the Customer Stop Name
                    FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerName).Text = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop != null && QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder != null && !string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder.Name) ? QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder.Name : QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Name;

                    // All four detail lines are hidden first, and each is made visible again only
                    // when it has something to show. Empty fields therefore leave no blank rows.
                    FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerAddress1).Visibility = ViewStates.Gone;
                    FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerAddress2).Visibility = ViewStates.Gone;
                    FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerPhone).Visibility = ViewStates.Gone;
                    FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerCityStateZIP).Visibility = ViewStates.Gone;

                    // Address, city line and phone are skipped only when the new-customer wizard
                    // is on and the current stop is the wizard's new stop. With the wizard off,
                    // the details always show.
                    if (!HandheldClassSettings.UseNewCustomerWizard || (HandheldClassSettings.UseNewCustomerWizard && HandheldClassSettings.NewCustomerStopID != QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID))
                    {
                        // When the customer stop has an Address1, the ternary may still swap in
                        // the delivery order's Address1 if that order is named. The else branch
                        // below uses the delivery order's Address1 when the stop's own is empty,
                        // even if the order has no name.
                        if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Address1.Length > 0)
                        {
                            // Show the Delivery Order Address1 if Name is set - otherwise, show the Customer Stop Address1
                            FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerAddress1).Text = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop != null && QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder != null && !string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder.Name) ? QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder.Address1 : QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Address1;
                            FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerAddress1).Visibility = ViewStates.Visible;
                        }
                        else if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop != null && QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder != null && QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder.Address1.Length > 0)
                        {
                            FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerAddress1).Text = QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder.Address1;
                            FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerAddress1).Visibility = ViewStates.Visible;
                        }
                        // Same choice as Address1: the stop's own value first, with the delivery
                        // order's Address2 as fallback when the stop's is empty.
                        if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Address2.Length > 0)
                        {
                            // Show the Delivery Order Address2 if Name is set - otherwise, show the Customer Stop Address2
                            FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerAddress2).Text = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop != null && QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder != null && !string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder.Name) ? QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder.Address2 : QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Address2;
                            FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerAddress2).Visibility = ViewStates.Visible;
                        }
                        else if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop != null && QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder != null && QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder.Address2.Length > 0)
                        {
                            FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerAddress2).Text = QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder.Address2;
                            FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerAddress2).Visibility = ViewStates.Visible;
                        }

                        // For a customer stop, the ZIP is padded then cut to exactly five
                        // characters. For example, City "Springfield", State "IL", ZIP
                        // "62704-1234" gives "Springfield, IL  62704", and a ZIP of "627" gives
                        // "627  ". A named delivery order supplies its own CityStateZIP string
                        // unchanged.
                        FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerCityStateZIP).Text = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop != null && QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder != null && !string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder.Name) ? QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrder.CityStateZIP : QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.City + ", " + QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.State + "  " + QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ZIP.PadRight(5).Substring(0, 5);
                        FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerCityStateZIP).Visibility = ViewStates.Visible;

                        // The phone row stays hidden when the stop's phone is an empty string.
                        if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Phone.Length > 0)
                        {
                            FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerPhone).Text = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Phone;
                            FindViewById<TextView>(Resource.Id.lblAlertMessageCustomerPhone).Visibility = ViewStates.Visible;
                        } // end if
                    }  // end if

                    lblAlertMessage = FindViewById<TextView>(Resource.Id.lblAlertMessage);
                    lblAlertMessage.Text = BusinessLayer.Messages.AlertMessage;

                    FindViewById<ImageButton>(Resource.Id.btnMapping).Click += btnMapping_Click;
                }

                // Set the Account No.
                if (QuickEntryInvoice.Instance.Customer != null && QuickEntryInvoice.Instance.CustomerInvoice != null && QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop != null && QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop != null)
                {
                    // Shown only when a Customer is also loaded. AccountNumber 1234 with
                    // StopNumber 2 displays "Account No.: 1234-2".
                    FindViewById<TextView>(Resource.Id.lblAlertMessageAccountNo).Text = "Account No.: " + QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.AccountNumber + "-" + QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.StopNumber;
                }
                    
                // Show Customer Stop Flags
                StopFlags currentStopFlags = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.StopFlags;
                // A zero flag set leaves the flag layout in its layout-defined state. Otherwise
                // the layout is shown and cleared before badges are added, so it holds only this
                // stop's flags.
                if (currentStopFlags != 0)
                {
                    LinearLayout stopFlagsLayout = FindViewById<LinearLayout>(Resource.Id.aliasLabelsLayout);
                    stopFlagsLayout.Visibility = ViewStates.Visible;
                    stopFlagsLayout.RemoveAllViews();
                    // Flag settings 1–4 map to bit values 1, 2, 4 and 8 of StopFlags. A configured
                    // image of 0 passes this check, but AddFlagImage then draws nothing, because
                    // it requires a value above 0.
                    if ((int)HandheldClassSettings.StopFlag1_Image > -1 && currentStopFlags.HasFlag(StopFlags.StopFlags_1))
                    {
                        AddFlagImage(stopFlagsLayout, HandheldClassSettings.StopFlag1_Image, HandheldClassSettings.StopFlag1_Color, HandheldClassSettings.StopFlag1_Label);
                    }
                    if ((int)HandheldClassSettings.StopFlag2_Image > -1 && currentStopFlags.HasFlag(StopFlags.StopFlags_2))
                    {
                        AddFlagImage(stopFlagsLayout, HandheldClassSettings.StopFlag2_Image, HandheldClassSettings.StopFlag2_Color, HandheldClassSettings.StopFlag2_Label);
                    }
                    if ((int)HandheldClassSettings.StopFlag3_Image > -1 && currentStopFlags.HasFlag(StopFlags.StopFlags_4))
                    {
                        AddFlagImage(stopFlagsLayout, HandheldClassSettings.StopFlag3_Image, HandheldClassSettings.StopFlag3_Color, HandheldClassSettings.StopFlag3_Label);
                    }
                    if ((int)HandheldClassSettings.StopFlag4_Image > -1 && currentStopFlags.HasFlag(StopFlags.StopFlags_8))
                    {
                        AddFlagImage(stopFlagsLayout, HandheldClassSettings.StopFlag4_Image, HandheldClassSettings.StopFlag4_Color, HandheldClassSettings.StopFlag4_Label);
                    }
                }

                // Put an alert in the status bar at the top of the display
                Notification.Builder notificationBuilder;
                // The one-time message applies only when today's date lies within the begin and
                // end dates, both inclusive and compared by date only, and the message is not
                // empty. A missing begin or end date falls through to the ordinary alert.
                if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.OneTimeBeginDate != null && DateHelper.CurrentTime.Date >= QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.OneTimeBeginDate.Value.Date && QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.OneTimeEndDate != null && DateHelper.CurrentTime.Date <= QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.OneTimeEndDate.Value.Date && QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.OneTimeMessage.Length > 0)
                {
                    // The vibrate pattern starts with a 500 ms delay and then alternates 500 ms on
                    // and off across its 15 entries. The light blinks red 500 ms on and 500 ms
                    // off.
                    notificationBuilder = new Notification.Builder(this)
                        .SetContentTitle("One-Time Message")
                        .SetSmallIcon(Resource.Drawable.bell)
                        .SetLights((int)Color.Red, 500, 500)
                        .SetDefaults(NotificationDefaults.Vibrate)
                        .SetVibrate(new long[] { 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500 });

                    // This notification is posted immediately and then posted again further down
                    // under the same id, which replaces this first copy.
                    alertMessageNotification = (NotificationManager)GetSystemService(NotificationService);
                    alertMessageNotification.Notify(Resource.Layout.alertmessage, notificationBuilder.Build());
                }
                else
                {
                    // The ordinary alert blinks blue 300 ms on and off, with a four-entry vibrate
                    // pattern. Unlike the one-time branch, it is posted only by the shared Notify
                    // call below.
                    notificationBuilder = new Notification.Builder(this)
                        .SetContentTitle("Alert Message")
                        .SetSmallIcon(Resource.Drawable.bell)
                        .SetLights((int)Color.Blue, 300, 300)
                        .SetDefaults(NotificationDefaults.Vibrate)
                        .SetVibrate(new long[] { 400, 400, 400, 400 });

                }
                // The gauge button appears only for stops with equipment capacity. Otherwise it
                // keeps its layout-defined visibility and has no click handler.
                if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.HasEquipmentCapacity)
                {
                    tankLevelButton = FindViewById<ImageButton>(Resource.Id.btnTankLevel);
                    tankLevelButton.Visibility = ViewStates.Visible;
                    tankLevelButton.Click += tankLevelButton_Click;

                    // The gauge bitmap is requested at 800 × 400 pixels from a zero origin. The
                    // button then displays it.
                    Rect bounds = new Rect();
                    bounds.Right = 800;
                    bounds.Bottom = 400;
                    Bitmap tankGauge = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.GetTankLevelIcon(bounds, true);
                    tankLevelButton.SetImageBitmap(tankGauge);
                }
                // A single Notify call covers both branches. Because the id is the layout resource
                // id, any earlier notification with that id is replaced rather than duplicated.
                alertMessageNotification = (NotificationManager)GetSystemService(NotificationService);
                alertMessageNotification.Notify(Resource.Layout.alertmessage, notificationBuilder.Build());

            }
            catch (Exception ex)
            {
                // Errors are logged and not shown to the user, so a failure midway leaves the
                // labels and buttons set so far and skips the rest.
                Common.BusinessLayer.Interface.Logging.SetupLogging().Error(LoggingType.File, "Exception in AlertMessageActivity", ex, true);
            }
        }

        /// <summary>
        /// Only wired when the stop has equipment capacity. The popup reads the shared current stop
        /// again at click time.
        /// </summary>
        private void tankLevelButton_Click(object sender, EventArgs e)
        {
            // Display pop-up with tank level %

            QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ShowTankLevelPopup(this);
        }

        void btnMapping_Click(object sender, EventArgs e)
        {
            TakeMe.ToCurrentCustomerStop(this);
        }

        void btnContinue_Click(object sender, EventArgs e)
        {
            // Cancel uses the same id that Notify used, so it removes the alert before closing.
            if (alertMessageNotification != null)
            {
                alertMessageNotification.Cancel(Resource.Layout.alertmessage);
            }
            Finish();
        }

        public override void OnBackPressed()
        {
            // The base call finishes the activity first. The notification is then cancelled the
            // same way as with Continue.
            base.OnBackPressed();

            if (alertMessageNotification != null)
            {
                alertMessageNotification.Cancel(Resource.Layout.alertmessage);
            }
        }

        /// <summary>
        /// Appends one badge row, holding a tinted icon and a text label, to the given layout.
        /// Nothing is added when the image value is 0 or below. The drawable is found by the enum
        /// name in lower case, so each image value needs a drawable with that name.
        /// </summary>
        public static void AddFlagImage(LinearLayout view, StopFlagImages flagImage, int color, string text)
        {
            if ((int)flagImage > 0)
            {
                LinearLayout row = new LinearLayout(view.Context);
                row.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                row.Orientation = Orientation.Horizontal;

                ImageView img = new ImageView(view.Context);
                img.SetScaleType(ImageView.ScaleType.FitXy);
                // imge size
                var size = (int)(40 * view.Resources.DisplayMetrics.Density + 0.5f);
                var padding = (int)(4 * view.Resources.DisplayMetrics.Density + 0.5f);
                img.LayoutParameters = new LinearLayout.LayoutParams(size + (2 * padding), size + (2 * padding));
                img.SetPadding(padding, padding, padding, padding);
                var resourceId = view.Resources.GetIdentifier("@drawable/" + flagImage.ToString().ToLower(), null, view.Context.PackageName);
                // If no drawable matches the name, GetIdentifier yields 0 and this lookup fails.
                // The exception then reaches the caller's catch.
                var drawable = view.Resources.GetDrawable(resourceId, null);
                // The blue component is passed as red and the red component as blue, so the stored
                // integer is read with red in its low byte. For example, 0x0000FF shows as pure
                // red. Alpha is fully opaque.
                Color c = new Color(Color.GetBlueComponent(color), Color.GetGreenComponent(color), Color.GetRedComponent(color));
                // SrcAtop paints the colour only over the drawable's opaque pixels, which tints
                // the icon while keeping its shape.
                drawable.SetColorFilter(new PorterDuffColorFilter(c, PorterDuff.Mode.SrcAtop));
                img.SetImageDrawable(drawable);
                row.AddView(img);

                TextView label = new TextView(view.Context);
                // The label fills the row's height so that CenterVertical lines its text up with
                // the middle of the icon.
                label.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
                label.SetTextAppearance(Resource.Style.textview_aliaslabel);
                label.Text = text;
                label.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                label.SetPadding(padding, padding, padding, padding);
                row.AddView(label);

                view.AddView(row);
            }
        }
    }
}
