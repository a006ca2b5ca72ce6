/*
 * Binds each route stop record to a RouteStopRow list row, choosing its texts, colors and which
 * optional parts are shown. The constructor walks the stop list once and marks the first stop of
 * each run of equal delivery dates, but only when more than one date occurs; GetView reads that
 * mark to show a date header. For each row, GetView queries the customer, customer stop, scheduled
 * stop, order detail, product and equipment tables through the shared database, and it reads its
 * display switches from the handheld settings. Android recycles row views, so most optional views
 * are explicitly shown or hidden on every bind.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;

using C = SelviZa.Common;
using D = SelviZa.Data;

namespace SelviZa.Presentation
{
    /// <summary>
    /// List adapter over a caller-supplied list; the list's order is the row order, and rows are
    /// identified by GetItemId rather than by item objects.
    /// </summary>
    public class RouteInputAdapter : BaseAdapter
    {
        #region Private Variables
        /// <summary>
        /// The caller's list itself, not a copy; the constructor writes ShowDeliveryDate into these
        /// same objects.
        /// </summary>
        private List<C.DataLayer.Data.RouteInputData> routeInputList;
        private Activity activity;
        /// <summary>
        /// When set, each row shows a sort-order stop number derived either from the customer stop
        /// or from the tail of RouteId.
        /// </summary>
        private bool showStopNumber;
        /// <summary>
        /// True when the non-null delivery dates span more than one calendar day; only then are
        /// date headers marked.
        /// </summary>
        private bool multipleDates;
        #endregion

        #region Constructor
        /// <summary>
        /// Takes the activity for inflating rows and for the dialog context, then precomputes the
        /// date headers. The list must be non-null, because the LINQ query below enumerates it at
        /// once.
        /// </summary>
        public RouteInputAdapter(Activity activity, List<C.DataLayer.Data.RouteInputData> routeInputList, bool showStopNumber)
            : base()
        {
            this.activity = activity;
            this.routeInputList = routeInputList;
            this.showStopNumber = showStopNumber;

            // Time of day is dropped by grouping on .Date, so two stops on the same day at
            // different hours count as one date; stops without a date are ignored here.
            multipleDates = routeInputList.Where(data => data.DeliveryDate != null).GroupBy(item => item.DeliveryDate.Value.Date).Count() > 1;
            if (multipleDates)
            {
                // Holds the previous row's date, or null when that row had no date, so a stop
                // following a dateless stop always starts a new header.
                DateTime? previousDate = null;
                for (int i = 0; i < this.routeInputList.Count; i++)
                {
                    if (routeInputList[i].DeliveryDate != null)
                    {
                        // Worked trace for dates [Mon, Mon, null, Mon, Tue]: row 0 differs from
                        // null and is marked; row 1 equals Mon and is not; row 2 has no date and
                        // is skipped; row 3 follows null and is marked; row 4 differs from Mon and
                        // is marked.
                        if (routeInputList[i].DeliveryDate.Value.Date != (previousDate == null ? (DateTime?)null : previousDate.Value.Date))
                        {
                            // This only ever sets the flag to true; rows that are already true
                            // stay true regardless of this pass.
                            routeInputList[i].ShowDeliveryDate = true;
                        }
                    }
                    // Updated for every row, including dateless ones, which is what resets the
                    // comparison after a gap.
                    previousDate = routeInputList[i].DeliveryDate == null ? (DateTime?)null : routeInputList[i].DeliveryDate.Value.Date;
                }
            }
        }
        #endregion

        #region Adapter Methods
        public override int Count
        {
            get
            {
                // LINQ Count() on a List returns the list's own Count.
                return this.routeInputList.Count();
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // No Java object is exposed per row; clicks and selection are expected to work through
            // the position and the id.
            return null;
        }

        public override long GetItemId(int position)
        {
            // Uses the scheduled stop id when present and falls back to the record's own ID, so
            // stops without a schedule still get an id.
            return this.routeInputList.ElementAt(position).ScheduledStopID == null ? this.routeInputList.ElementAt(position).ID : this.routeInputList.ElementAt(position).ScheduledStopID.Value;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses the recycled row when given; because of that, each optional view below has to
            // be set explicitly or it keeps the state from whatever stop the row showed last.
            View view = convertView ?? this.activity.LayoutInflater.Inflate(Resource.Layout.RouteStopRow, null);

            TextView textViewStopNumber = view.FindViewById<TextView>(Resource.Id.textViewStopNumber);
            TextView textViewCreditButton = view.FindViewById<TextView>(Resource.Id.textViewCreditButton);
            TextView textViewCOD = view.FindViewById<TextView>(Resource.Id.textViewCOD);
            TextView textViewWillCall = view.FindViewById<TextView>(Resource.Id.textViewWillCall);
            TextView textViewAcountNumber = view.FindViewById<TextView>(Resource.Id.textViewAcountNumber);
            TextView textViewCompanyName = view.FindViewById<TextView>(Resource.Id.textViewCompanyName);
            TextView textViewAddress1 = view.FindViewById<TextView>(Resource.Id.textViewAddress1);
            TextView textViewAddress2 = view.FindViewById<TextView>(Resource.Id.textViewAddress2);
            TextView textViewCity = view.FindViewById<TextView>(Resource.Id.textViewCity);
            TextView textViewStopNo = view.FindViewById<TextView>(Resource.Id.textViewStopNo);
            TextView textViewRouteMessage = view.FindViewById<TextView>(Resource.Id.textViewRouteMessage);
            TextView textViewOrderReason = view.FindViewById<TextView>(Resource.Id.textViewOrderReason);
            TextView textViewDeliveryDate = view.FindViewById<TextView>(Resource.Id.textDeliveryDate);
            TextView textViewKeyNumber = view.FindViewById<TextView>(Resource.Id.textViewKeyNumber);


            // Any exception during binding is logged below and the view is still returned, with
            // whatever fields had been set before the failure.
            try
            {
                // Reset to hidden first, so the lookup branch below only has to switch them on.
                textViewCreditButton.Visibility = ViewStates.Gone;
                textViewCreditButton.SetTextColor(Color.Transparent);
                textViewCreditButton.SetBackgroundColor(Color.Transparent);
                textViewCOD.Visibility = ViewStates.Gone;
                textViewWillCall.Visibility = ViewStates.Gone;

                C.DataLayer.Data.CustomerStop customerStop = null;

                // The first six characters of RouteId are used as the customer account number.
                // Shorter ids skip the customer, credit, COD and will-call lookups, and those
                // views stay hidden.
                if (routeInputList[position].RouteId.Length > 5)
                {
                    // Needs at least six characters; for example RouteId "12345603" gives account
                    // number "123456".
                    string accountNumber = routeInputList[position].RouteId.Substring(0, 6);
                    C.DataLayer.Data.Customer customer = C.DataLayer.Utility.DataAccess.Database.Table<C.DataLayer.Data.Customer>().Where(find => find.AccountNumber == accountNumber).FirstOrDefault();
                    if (customer != null)
                    {
                        //CREDIT MESSAGE
                        string status = customer.Status();
                        // A non-empty status shows the credit badge with colors chosen by the
                        // customer; an empty status leaves the badge hidden from the reset above.
                        if (status.Length > 0)
                        {
                            textViewCreditButton.Visibility = ViewStates.Visible;
                            textViewCreditButton.Text = status;
                            textViewCreditButton.SetBackgroundColor(customer.CreditButtonBackgroundColor());
                            textViewCreditButton.SetTextColor(customer.CreditButtonTextColor());
                        }
                        else
                        {
                            textViewCOD.Visibility = ViewStates.Gone;
                        }

                    //COD
                    if (customer.COD)
                        {
                            // Shown only when the customer is flagged COD; the else branch hides
                            // it so a recycled row does not keep a previous customer's badge.
                            textViewCOD.Visibility = ViewStates.Visible;  //blue back, yellow text
                            textViewCOD.SetBackgroundColor(Color.Blue);
                            textViewCOD.SetTextColor(Color.Yellow);
                        }
                        else
                        {
                            textViewCOD.Visibility = ViewStates.Gone;
                        }
                    }

                    //WILL CALL
                    string routeId = routeInputList[position].RouteId;
                    // Matches the full RouteId, not the six-character account prefix; the result
                    // is kept in customerStop for the equipment query and the stop number later
                    // on.
                    customerStop = C.DataLayer.Utility.DataAccess.Database.Table<C.DataLayer.Data.CustomerStop>().Where(d => d.RouteId == routeId).FirstOrDefault();
                    if (customerStop != null && customerStop.WillCall)
                    {
                        textViewWillCall.Visibility = ViewStates.Visible;  //dark sea green back
                        // Text color is derived from this background by the graphics helper so it
                        // stays readable.
                        Color greenColor = Color.Rgb(143, 188, 139);
                        textViewWillCall.SetBackgroundColor(greenColor);
                        textViewWillCall.SetTextColor(Common.Utilities.Graphics.GetTextColor(greenColor));
                    }
                    else
                    {
                        textViewWillCall.Visibility = ViewStates.Gone;
                    }
                }

                //SHOW DELIVERY DATE
                textViewDeliveryDate.Visibility = routeInputList[position].ShowDeliveryDate ? ViewStates.Visible : ViewStates.Gone;
                // ShowDeliveryDate is only set for rows with a date, so DeliveryDate.Value is
                // present whenever this branch runs.
                if (textViewDeliveryDate.Visibility == ViewStates.Visible)
                {
                    textViewDeliveryDate.Text = string.Format(view.Context.GetString(Resource.String.RouteDeliveryDate), routeInputList[position].DeliveryDate.Value.ToShortDateString());
                    textViewDeliveryDate.SetBackgroundColor(Color.Black);
                    textViewDeliveryDate.SetTextColor(Color.White);
                    textViewDeliveryDate.Clickable = false;
                }

                //ROUTE ORDER REASONS OR PRODUCTS
                bool showOrderReason = false;
                // Collects delivery order reasons and product lines; it stays empty, and the view
                // stays hidden, unless a matching scheduled stop with a delivery order is found.
                string reasonsString = "";

                //NORMAL COLOR SETTINGS
                Color backColor = routeInputList[position].DisplayColor;
                // The foreground is computed from the row's display color before the black
                // override below.
                Color foreColor = Common.Utilities.Graphics.GetTextColor(backColor);

                //major account color
                Color majorAccountColor = routeInputList[position].MajorAccountColor;

                //BLACK COLOR SETTINGS
                if (backColor == Color.Black)
                {
                    // A black row color is drawn as transparent with black text instead of as a
                    // black row.
                    backColor = Color.Transparent;
                    foreColor = Color.Black;
                }

                LinearLayout linearLayoutMainStop = view.FindViewById<LinearLayout>(Resource.Id.linearLayoutMainStop);
                linearLayoutMainStop.SetBackgroundColor(backColor);

                // Uses the nullable's ToString, which gives an empty string when there is no
                // scheduled stop id.
                textViewStopNumber.Text = routeInputList[position].ScheduledStopID.ToString();

                textViewAcountNumber.Visibility = ViewStates.Gone;

                // When an order name is present, the order's name and address fields are used for
                // the company, both address lines and the city line; otherwise the stop's own
                // fields are used.
                textViewCompanyName.Text = string.IsNullOrWhiteSpace(routeInputList[position].OrderName) ? routeInputList[position].Name : routeInputList[position].OrderName;
                textViewCompanyName.SetBackgroundColor(backColor);
                textViewCompanyName.SetTextColor(foreColor);

                textViewAddress1.Text = string.IsNullOrWhiteSpace(routeInputList[position].OrderName) ? routeInputList[position].Address1 : routeInputList[position].OrderAddress1;

                // ZIP must be non-null; a null value would throw here and end binding through the
                // catch block.
                string zipCode = routeInputList[position].ZIP.Trim();

                // Cuts the ZIP to the configured length before formatting; for example, with a
                // length of 5, "123456789" becomes "12345".
                if (zipCode.Length > C.DataLayer.Utility.DataAccess.HandheldClassSettings.ZipCodeLength)
                {
                    zipCode = zipCode.Substring(0, C.DataLayer.Utility.DataAccess.HandheldClassSettings.ZipCodeLength);
                }

                // A ZIP longer than five characters gets a hyphen after the fifth, so "123456789"
                // becomes "12345-6789"; five or fewer characters are left as they are.
                zipCode = (zipCode.Length > 5 ? zipCode.PadRight(5).Substring(0, 5) + "-" + zipCode.Substring(5) : zipCode).Trim();

                textViewAddress1.SetBackgroundColor(backColor);
                textViewAddress1.SetTextColor(foreColor);

                // The computed zipCode is used only on the stop-field path; the order path shows
                // OrderCityStateZIP unchanged.
                textViewCity.Text = string.IsNullOrWhiteSpace(routeInputList[position].OrderName) ? routeInputList[position].City + ", " + routeInputList[position].State + " " + zipCode : routeInputList[position].OrderCityStateZIP;
                textViewCity.SetBackgroundColor(backColor);
                textViewCity.SetTextColor(foreColor);

                if (C.DataLayer.Utility.DataAccess.HandheldClassSettings.DisplayDeliveryOrderReasonInRouteList || C.DataLayer.Utility.DataAccess.HandheldClassSettings.DisplayDeliveryOrderProductInRouteList)
                {
                    // The scheduled stop is looked up only when at least one of the two route list
                    // settings needs its delivery order.
                    C.DataLayer.Data.ScheduledStop routeStop = C.DataLayer.Utility.DataAccess.Database.Find<C.DataLayer.Data.ScheduledStop>(routeInputList[position].ScheduledStopID);
                    if (routeStop != null && routeStop.DeliveryOrder != null)
                    {
                        //DELIVERY ORDER REASONS
                        if (C.DataLayer.Utility.DataAccess.HandheldClassSettings.DisplayDeliveryOrderReasonInRouteList)
                        {
                            // Reasons are joined with ", " and only those marked ShowOnRouteList
                            // are kept; ids that have no reason record are skipped.
                            foreach (int reasonId in routeStop.DeliveryOrder.DeliveryOrderReasons())
                            {
                                C.DataLayer.Data.DeliveryOrderReason reason = C.DataLayer.Data.DeliveryOrderReason.Get(reasonId);
                                if (reason != null && reason.ShowOnRouteList)
                                {
                                    reasonsString = reasonsString + (reasonsString.Length > 0 ? ", " : "") + reason.MiniReason;
                                }
                            }
                        }

                        //DELIVERY ORDER PRODUCT LIST
                        if (C.DataLayer.Utility.DataAccess.HandheldClassSettings.DisplayDeliveryOrderProductInRouteList)
                        {
                            // Each detail's product is fetched one at a time; details whose
                            // product is missing are skipped.
                            List<C.DataLayer.Data.DeliveryOrderDetail> orderList = C.DataLayer.Utility.DataAccess.Database.Table<C.DataLayer.Data.DeliveryOrderDetail>().Where(data => data.DeliveryOrderID == routeStop.DeliveryOrder.ID).ToList();
                            if (orderList.Count > 0)
                            {
                                foreach (C.DataLayer.Data.DeliveryOrderDetail item in orderList)
                                {
                                    C.DataLayer.Data.Product product = C.DataLayer.Utility.DataAccess.Database.Find<C.DataLayer.Data.Product>(item.ProductID);
                                    if (product != null)
                                    {
                                        if (reasonsString.Length > 0)
                                        {
                                            // Each product starts on its own line after any
                                            // existing text, so reasons "A, B" plus one product
                                            // give "A, B", a newline, then "[code] description".
                                            reasonsString = reasonsString + System.Environment.NewLine;
                                        }
                                        reasonsString = reasonsString + "[" + product.DisplayCode + "] " + product.Description;
                                    }
                                }
                            }
                        }

                        // Decided only inside this branch; in every other case showOrderReason
                        // stays false and the view is hidden.
                        showOrderReason = reasonsString.Length > 0;
                    }
                }

                textViewOrderReason.Text = reasonsString;
                textViewOrderReason.Visibility = showOrderReason ? ViewStates.Visible : ViewStates.Gone;
                textViewOrderReason.SetBackgroundColor(backColor);
                textViewOrderReason.SetTextColor(foreColor);

                D.Enum.StopFlags stopFlags = routeInputList[position].StopFlags;
                // StopFlags is a flags value, so any combination of the four flags can add images
                // in order 1 to 4.
                if (stopFlags != D.Enum.StopFlags.None)
                {
                    LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.linearLayoutStopFlags);
                    layout.Visibility = ViewStates.Visible;
                    layout.SetBackgroundColor(backColor);
                    // Clears the images left by a previous bind of this recycled row before the
                    // current flags are added.
                    layout.RemoveAllViews();
                    // The setting must be above -1 to be considered; AddFlagImage then draws only
                    // images whose value is above zero.
                    if ((int)C.DataLayer.Utility.DataAccess.HandheldClassSettings.StopFlag1_Image > -1 && stopFlags.HasFlag(D.Enum.StopFlags.Flag1))
                    {
                        AddFlagImage(view, C.DataLayer.Utility.DataAccess.HandheldClassSettings.StopFlag1_Image, C.DataLayer.Utility.DataAccess.HandheldClassSettings.StopFlag1_Color);
                    }

                    if ((int)C.DataLayer.Utility.DataAccess.HandheldClassSettings.StopFlag2_Image > -1 && stopFlags.HasFlag(D.Enum.StopFlags.Flag2))
                    {
                        AddFlagImage(view, C.DataLayer.Utility.DataAccess.HandheldClassSettings.StopFlag2_Image, C.DataLayer.Utility.DataAccess.HandheldClassSettings.StopFlag2_Color);
                    }

                    if ((int)C.DataLayer.Utility.DataAccess.HandheldClassSettings.StopFlag3_Image > -1 && stopFlags.HasFlag(D.Enum.StopFlags.Flag3))
                    {
                        AddFlagImage(view, C.DataLayer.Utility.DataAccess.HandheldClassSettings.StopFlag3_Image, C.DataLayer.Utility.DataAccess.HandheldClassSettings.StopFlag3_Color);
                    }

                    if ((int)C.DataLayer.Utility.DataAccess.HandheldClassSettings.StopFlag4_Image > -1 && stopFlags.HasFlag(D.Enum.StopFlags.Flag4))
                    {
                        AddFlagImage(view, C.DataLayer.Utility.DataAccess.HandheldClassSettings.StopFlag4_Image, C.DataLayer.Utility.DataAccess.HandheldClassSettings.StopFlag4_Color);
                    }
                }
                else
                {
                    // With no flags, the flag layout is hidden. The branch above sets it
                    // back to visible when a recycled row is bound to a stop with flags.
                    view.FindViewById<LinearLayout>(Resource.Id.linearLayoutStopFlags).Visibility = ViewStates.Gone;
                }

                LinearLayout linearLayoutMajor = view.FindViewById<LinearLayout>(Resource.Id.linearLayoutMajorAccount);
                // A transparent major account color means there is none; otherwise the route
                // message strip takes that color, and the schedule branches below keep it.
                if (majorAccountColor != Color.Transparent)
                {
                    textViewRouteMessage.Visibility = ViewStates.Visible;
                    textViewRouteMessage.SetBackgroundColor(majorAccountColor);
                    textViewRouteMessage.SetTextColor(Common.Utilities.Graphics.GetTextColor(majorAccountColor));
                }
                else
                {
                    textViewRouteMessage.Visibility = ViewStates.Gone;
                }

                TextView textViewScheduleTime = view.FindViewById<TextView>(Resource.Id.textViewScheduleTime);
                TextView textViewScheduleType = view.FindViewById<TextView>(Resource.Id.textViewScheduleType);
                ImageView imgScheduleClock = view.FindViewById<ImageView>(Resource.Id.imgScheduleClock);

                // Empty when there is no customer stop, so the tank branch can only run when
                // customerStop is non-null.
                List<C.DataLayer.Data.Equipment> equipmentList = customerStop == null ? new List<C.DataLayer.Data.Equipment>() : C.DataLayer.Utility.DataAccess.Database.Table<C.DataLayer.Data.Equipment>().Where(d => d.CustomerStopID == customerStop.ID).ToList();
                // Order of precedence: a promise time when ScheduleType is at least 2, then a tank
                // level icon when any equipment has capacity, otherwise the schedule area is
                // hidden.
                if ((int)routeInputList[position].ScheduleType >= 2 && routeInputList[position].PromiseTime != null)
                {
                    //SHOW PROMISE TIME AS HIGHEST PRIORITY FOR 2.0 AND LATER
                    view.FindViewById<FrameLayout>(Resource.Id.framelayoutSchedule).Visibility = ViewStates.Visible;
                    textViewScheduleTime.Visibility = ViewStates.Visible;
                    textViewScheduleTime.SetBackgroundColor(backColor);

                    textViewScheduleType.Visibility = ViewStates.Visible;
                    textViewScheduleType.SetBackgroundColor(backColor);

                    imgScheduleClock.Visibility = ViewStates.Visible;
                    imgScheduleClock.SetBackgroundColor(backColor);
                    imgScheduleClock.SetImageResource(Resource.Drawable.ScheduleTimeClock);
                    // The formatted message is stored in the clock's Tag, and the click handler
                    // reads it back from there.
                    string message = string.Format(view.Context.GetString(Resource.String.RouteScheduleTimeMessage), routeInputList[position].DeliveryOrderNumber, routeInputList[position].AccountNumber, routeInputList[position].PromiseTime.Value.ToShortTimeString());
                    // Removing the handler before adding it keeps exactly one subscription on a
                    // view that is rebound many times.
                    imgScheduleClock.Click -= imgScheduleClock_Click;
                    imgScheduleClock.Click += imgScheduleClock_Click;
                    imgScheduleClock.Tag = message;

                    textViewRouteMessage.Visibility = ViewStates.Visible;
                    if (majorAccountColor == Color.Transparent)
                    {
                        textViewRouteMessage.SetBackgroundColor(backColor);
                        textViewRouteMessage.SetTextColor(foreColor);
                    }
                }
                else if (equipmentList.Any(d => d.Capacity > 0))
                    {
                        //SHOW TANK LEVEL SECOND
                        view.FindViewById<FrameLayout>(Resource.Id.framelayoutSchedule).Visibility = ViewStates.Visible;

                        // The tank icon is not clickable, so the handler that a previous
                        // promise-time bind may have left is removed.
                        imgScheduleClock.Click -= imgScheduleClock_Click;

                        // A 128 by 64 rectangle starting at origin 0,0 sets the icon size passed
                        // to the customer stop.
                        Rect rectangle = new Rect();
                        rectangle.Right = 128;
                        rectangle.Bottom = 64;

                        Bitmap tankLevelImage = customerStop.GetTankLevelIcon(rectangle, true);

                        if (tankLevelImage != null)
                        {
                            imgScheduleClock.Visibility = ViewStates.Visible;
                            imgScheduleClock.SetImageBitmap(tankLevelImage);
                            imgScheduleClock.SetBackgroundColor(backColor);

                            // Invisible rather than Gone, so these text views still take up their
                            // space next to the icon.
                            textViewScheduleTime.Visibility = ViewStates.Invisible;
                            textViewScheduleTime.SetBackgroundColor(backColor);

                            textViewScheduleType.Visibility = ViewStates.Invisible;
                            textViewScheduleType.SetBackgroundColor(backColor);

                            textViewRouteMessage.Visibility = ViewStates.Visible;
                            if (majorAccountColor == Color.Transparent)
                            {
                                textViewRouteMessage.SetBackgroundColor(backColor);
                                textViewRouteMessage.SetTextColor(foreColor);
                            }
                        }
                        else
                        {
                            // With no icon, the frame stays visible but all of its children are
                            // gone.
                            textViewScheduleTime.Visibility = ViewStates.Gone;
                            textViewScheduleType.Visibility = ViewStates.Gone;
                            imgScheduleClock.Visibility = ViewStates.Gone;
                        }
                    }
                    else
                    {
                        textViewScheduleTime.Visibility = ViewStates.Gone;
                        textViewScheduleType.Visibility = ViewStates.Gone;
                        imgScheduleClock.Visibility = ViewStates.Gone;
                        imgScheduleClock.Click -= imgScheduleClock_Click;
                        view.FindViewById<FrameLayout>(Resource.Id.framelayoutSchedule).Visibility = ViewStates.Gone;
                    }

                //CONTACT INFORMATION
                if (string.IsNullOrEmpty(routeInputList[position].Address2) && string.IsNullOrEmpty(routeInputList[position].OrderAddress2))
                {
                    // Hidden only when both the stop and the order second address lines are empty;
                    // otherwise the line is chosen by the same OrderName rule as above.
                    textViewAddress2.Visibility = ViewStates.Gone;
                }
                else
                {
                    textViewAddress2.Visibility = ViewStates.Visible;
                    textViewAddress2.Text = string.IsNullOrWhiteSpace(routeInputList[position].OrderName) ? routeInputList[position].Address2 : routeInputList[position].OrderAddress2;
                    textViewAddress2.SetBackgroundColor(backColor);
                    textViewAddress2.SetTextColor(foreColor);
                }

                if (showStopNumber)
                {
                    textViewStopNo.Visibility = ViewStates.Visible;

                    // The IsMango setting takes the stop number from the customer stop,
                    // zero-padded to three digits; if no customer stop was found, the text is not
                    // set here.
                    if (C.DataLayer.Utility.DataAccess.TodaysRouteSettings.IsMango)
                    {
                        if (customerStop != null)
                            textViewStopNo.Text = string.Format(view.Context.GetString(Resource.String.RouteStopSort), customerStop.StopNumber.PadLeft(3, '0'));
                    }
                    else
                    {
                        // Parses the last two characters of RouteId and adds one, so "12345607"
                        // shows "008"; a RouteId with fewer than two characters, or a non-numeric
                        // tail, throws into the catch block.
                        textViewStopNo.Text = string.Format(view.Context.GetString(Resource.String.RouteStopSort), (Convert.ToInt32(routeInputList[position].RouteId.Substring(routeInputList[position].RouteId.Length - 2)) + 1).ToString().PadLeft(3, '0'));
                    }

                    textViewStopNo.SetBackgroundColor(backColor);
                    textViewStopNo.SetTextColor(foreColor);
                }
                else
                {
                    textViewStopNo.Visibility = ViewStates.Gone;
                }

                //SHOW KEY NUMBER IF SENT
                if (C.DataLayer.Utility.DataAccess.HandheldClassSettings.ShowKeyNumberOnRouteList && !string.IsNullOrWhiteSpace(routeInputList[position].KeyNumber))
                {
                    textViewKeyNumber.Visibility = ViewStates.Visible;
                    textViewKeyNumber.Text = string.Format(view.Context.GetString(Resource.String.RouteKeyNumber), routeInputList[position].KeyNumber);
                    textViewKeyNumber.SetBackgroundColor(backColor);
                    // Key numbers always use red text, whatever the row's colors are.
                    textViewKeyNumber.SetTextColor(Color.Red);
                }
                else
                {
                    textViewKeyNumber.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                // Logs the error instead of rethrowing it, so one bad stop does not stop the list
                // from drawing.
                Common.BusinessLayer.Interface.Logging.SetupLogging().Error(D.Enum.LoggingType.System, "Error display route stop(s)!", ex, true);
            }

            return view;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Appends one tinted square icon for a stop flag to the row's flag layout; a flagImage of
        /// zero or less adds nothing.
        /// </summary>
        private void AddFlagImage(View view, D.Enum.StopFlagImages flagImage, int color)
        {
            if (flagImage > 0)
            {
                try
                {
                    ImageView imageView = new ImageView(view.Context);
                    imageView.SetScaleType(ImageView.ScaleType.FitXy);

                    // Converts 20 and 4 density-independent units to pixels, rounding to the
                    // nearest value; at density 2.0 that gives 40 and 8, for a 56 by 40 pixel
                    // view.
                    int squareSize = (int)(20 * view.Resources.DisplayMetrics.Density + 0.5f);
                    int padding = (int)(4 * view.Resources.DisplayMetrics.Density + 0.5f);

                    imageView.LayoutParameters = new LinearLayout.LayoutParams(squareSize + (2 * padding), squareSize);
                    imageView.SetPadding(padding, 0, padding, 0);

                    // The drawable is found by the enum member's name in lower case, so each image
                    // enum name must match a drawable resource name.
                    var id = view.Resources.GetIdentifier("@drawable/" + flagImage.ToString().ToLower(), null, this.activity.PackageName);
                    var flagImageDrawable = view.Resources.GetDrawable(id, null);
                    // Builds the tint from the three components of the settings integer, passed in
                    // the order blue, green, red; alpha is not taken from the integer.
                    Color imageColor = new Color(Color.GetBlueComponent(color), Color.GetGreenComponent(color), Color.GetRedComponent(color));
                    // SrcAtop colors only the drawable's opaque pixels, so the icon keeps its
                    // shape.
                    flagImageDrawable.SetColorFilter(new PorterDuffColorFilter(imageColor, PorterDuff.Mode.SrcAtop));

                    imageView.SetImageDrawable(flagImageDrawable);

                    LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.linearLayoutStopFlags);
                    layout.AddView(imageView);
                }
                catch (Exception ex)
                {
                    Common.BusinessLayer.Interface.Logging.SetupLogging().Error(D.Enum.LoggingType.System, "Error in AddFlagImage", ex, true);
                }
            }
        }

        private void imgScheduleClock_Click(object sender, EventArgs e)
        {
            ImageView imgScheduleClock = sender as ImageView;

            // The message comes from the Tag set in GetView, so this handler is attached only
            // where a Tag has been set.
            AlertDialogActivity.DisplayOrderScheduleMessage(activity, imgScheduleClock.Tag.ToString(), 0);
        }
        #endregion
    }
}
