/*
 * Renders History rows of several kinds (invoice totals, invoice headers, detail lines, payments
 * and last-five blocks) into one shared row layout, ViewHistoryListRow, which holds a section for
 * every kind. GetView reads the row's Type, fills that kind's views, shows its section and hides
 * the rest. Because Android recycles row views across positions and kinds, each case sets the
 * visibility of every section rather than relying on the layout's defaults. The list is held by
 * reference and exposed through Data so ViewHistoryActivity can search it. A failure while filling
 * a row is logged and toasted, and the row is still returned.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Views;
using Android.Widget;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    public class ViewHistoryAdapter : BaseAdapter<History>
    {
        #region Fields

        /// <summary>
        /// Held as given, not copied: the caller's list and Data are the same object.
        /// </summary>
        private List<History> historyList;
        private Activity activity;

        #endregion

        #region Properties

        /// <summary>
        /// ViewHistoryActivity searches this for an invoice's Total row when emailing.
        /// </summary>
        public List<History> Data
        {
            get { return historyList; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Receives the list already built by History.CombineHistory. The activity supplies the
        /// inflater and resources used in GetView.
        /// </summary>
        public ViewHistoryAdapter(Activity activity, List<History> historyList) : base()
        {
            this.activity = activity;
            this.historyList = historyList;
        }

        #endregion

        #region Methods

        #region Adapter Methods

        /// <summary>
        /// Position indexes straight into the list, so an out-of-range position throws.
        /// </summary>
        public override History this[int position]
        {
            get { return historyList[position]; }
        }

        public override int Count
        {
            get { return historyList.Count; }
        }

        /// <summary>
        /// Returns the row's Type as a number, so ids are not unique. Every detail row, for
        /// example, gets the same id.
        /// </summary>
        public override long GetItemId(int position)
        {
            return (int)historyList[position].Type;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled convertView may last have shown a different kind of row, so its old
            // texts, visibilities and layout parameters can carry over into this one.
            View view = convertView;
            if (view == null)
            {
                // No view to re-use, create new
                view = activity.LayoutInflater.Inflate(Resource.Layout.ViewHistoryListRow, parent, false);
            }

            // The try covers all filling, including casts and formatting, for this single row.
            try
            {
                // A Type with no case below leaves the view exactly as it was inflated or
                // recycled.
                switch (historyList[position].Type)
                {
                    // Total rows put the tax in the label and tax plus amount in the amount view.
                    // For example, TaxOrQuantity 1.50 with AmountOrPrice 10.00 shows 1.50 and
                    // 11.50, each passed through ToTotalString.
                    case HistoryType.Total:
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryTotalRow).Visibility = ViewStates.Visible;

                        view.FindViewById<TextView>(Resource.Id.lblHistoryTotalRowLabel).Text = string.Format(view.Context.GetString(Resource.String.HistoryAmountWithTax), historyList[position].TaxOrQuantity.ToTotalString());
                        view.FindViewById<TextView>(Resource.Id.lblHistoryTotalRowAmount).Text = string.Format(view.Context.GetString(Resource.String.HistoryAmount), (historyList[position].TaxOrQuantity + historyList[position].AmountOrPrice).ToTotalString());

                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryDetailRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryPaymentRow).Visibility = ViewStates.Gone;
                        view.FindViewById<TextView>(Resource.Id.lblHistoryPaymentType).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateDetailRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5QuantityRow).Visibility = ViewStates.Gone;
                        break;
                    // Invoice headers reuse the total row's section to show the date and the
                    // invoice number held in Description.
                    case HistoryType.InvoiceHeader:
                        // Every header after the first row gets a top margin taken from the
                        // historyTotalRowRoomAbove dimension, which separates it from the previous
                        // invoice.
                        if (position > 0)
                        {
                            // GetDimension returns pixels as a float, and the cast drops the
                            // fraction.
                            int margin = (int)activity.Resources.GetDimension(Resource.Dimension.historyTotalRowRoomAbove);

                            LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.llHistoryTotalRow);
        					// The new parameters replace whatever the section had: full parent
        					// width, height wrapping its content, and a margin only on top.
        					LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
        					p.SetMargins(0, margin, 0, 0);
        					layout.LayoutParameters = p;
                        }

                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryTotalRow).Visibility = ViewStates.Visible;

                        // ToShortDateString follows the device's current culture.
                        view.FindViewById<TextView>(Resource.Id.lblHistoryTotalRowLabel).Text = string.Format(view.Context.GetString(Resource.String.HistoryHeaderDate), historyList[position].Date.ToShortDateString());
                        view.FindViewById<TextView>(Resource.Id.lblHistoryTotalRowAmount).Text = string.Format(view.Context.GetString(Resource.String.HistoryHeaderInvoice), historyList[position].Description);

                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryDetailRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryPaymentRow).Visibility = ViewStates.Gone;
                        view.FindViewById<TextView>(Resource.Id.lblHistoryPaymentType).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateDetailRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5QuantityRow).Visibility = ViewStates.Gone;
                        break;
                    // Detail lines fill the detail section. Quantity formatting is given the
                    // ProductID, and price uses ToPriceString.
                    case HistoryType.InvoiceDetail:
                        view.FindViewById<TextView>(Resource.Id.lblHistoryDetailLabel).Text = historyList[position].Description;
                        view.FindViewById<TextView>(Resource.Id.lblHistoryDetailQuantity).Text = historyList[position].TaxOrQuantity.ToQuantityString(historyList[position].ProductID);
						// Detail rows set their label, quantity and price views back to visible,
						// since a Last5Date row that used the same view may have hidden them.
						view.FindViewById<TextView>(Resource.Id.lblHistoryDetailPrice).Text = historyList[position].AmountOrPrice.ToPriceString();
						view.FindViewById<TextView>(Resource.Id.lblHistoryDetailLabel).Visibility = ViewStates.Visible;
						view.FindViewById<TextView>(Resource.Id.lblHistoryDetailQuantity).Visibility = ViewStates.Visible;
						view.FindViewById<TextView>(Resource.Id.lblHistoryDetailPrice).Visibility = ViewStates.Visible;

                        // Only the detail section is shown. Last5Date rows also use this section,
                        // together with the last-five date details section.
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryTotalRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryDetailRow).Visibility = ViewStates.Visible;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryPaymentRow).Visibility = ViewStates.Gone;
                        view.FindViewById<TextView>(Resource.Id.lblHistoryPaymentType).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateDetailRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5QuantityRow).Visibility = ViewStates.Gone;
                        break;
                    case HistoryType.Payment:
						// When price information is hidden, every section of a payment row is
						// hidden.
						if(!DataAccess.BranchSettings.HidePriceInformationOnQuickEntry)
						{
							// The same top margin as invoice headers, but applied to the payment
							// section, for every payment after the first row.
							if (position > 0)
		                    {
		                        int margin = (int)activity.Resources.GetDimension(Resource.Dimension.historyTotalRowRoomAbove);

		                        LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.llHistoryPaymentRow);
		                        LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
		                        p.SetMargins(0, margin, 0, 0);
		                        layout.LayoutParameters = p;
		                    }

		                    view.FindViewById<TextView>(Resource.Id.lblHistoryTotalPaymentRowLabel).Text = string.Format(view.Context.GetString(Resource.String.HistoryHeaderDate), historyList[position].Date.ToShortDateString());
							// The stored amount is negated for display, so an AmountOrPrice of
							// -25.00 shows as 25.00.
							view.FindViewById<TextView>(Resource.Id.lblHistoryTotalPaymentRowAmount).Text = string.Format(view.Context.GetString(Resource.String.HistoryTotalPaymentAmount), (-historyList[position].AmountOrPrice).ToTotalString());
							// The payment type's label comes from branch settings, and a non-empty
							// Description adds a reference. For example, "1042" appends "  #1042"
							// after the label.
							view.FindViewById<TextView>(Resource.Id.lblHistoryPaymentType).Text = DataAccess.BranchSettings.PaymentLabel(historyList[position].PaymentType) + (historyList[position].Description.Length > 0 ? "  #" + historyList[position].Description : "");

		                    view.FindViewById<LinearLayout>(Resource.Id.llHistoryTotalRow).Visibility = ViewStates.Gone;
		                    view.FindViewById<LinearLayout>(Resource.Id.llHistoryDetailRow).Visibility = ViewStates.Gone;
		                    view.FindViewById<LinearLayout>(Resource.Id.llHistoryPaymentRow).Visibility = ViewStates.Visible;
		                    // The payment type label's visibility is set on its own, apart from
		                    // its section, in every case.
		                    view.FindViewById<TextView>(Resource.Id.lblHistoryPaymentType).Visibility = ViewStates.Visible;
		                    view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateRow).Visibility = ViewStates.Gone;
		                    view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateDetailRow).Visibility = ViewStates.Gone;
		                    view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5QuantityRow).Visibility = ViewStates.Gone;
						}
						else
						{
							// The row still takes a list position but shows none of its sections.
							view.FindViewById<LinearLayout>(Resource.Id.llHistoryTotalRow).Visibility = ViewStates.Gone;
							view.FindViewById<LinearLayout>(Resource.Id.llHistoryDetailRow).Visibility = ViewStates.Gone;
							view.FindViewById<LinearLayout>(Resource.Id.llHistoryPaymentRow).Visibility = ViewStates.Gone;
							view.FindViewById<TextView>(Resource.Id.lblHistoryPaymentType).Visibility = ViewStates.Gone;
							view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateRow).Visibility = ViewStates.Gone;
							view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateDetailRow).Visibility = ViewStates.Gone;
							view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5QuantityRow).Visibility = ViewStates.Gone;
						}
                        break;
                    // Only the last-five header section is shown. No text is set here, so its
                    // content is whatever the layout defines.
                    case HistoryType.Last5Header:
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryTotalRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryDetailRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryPaymentRow).Visibility = ViewStates.Gone;
                        view.FindViewById<TextView>(Resource.Id.lblHistoryPaymentType).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateRow).Visibility = ViewStates.Visible;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateDetailRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5QuantityRow).Visibility = ViewStates.Gone;
                        break;
                    // Last-five date rows combine the detail section, reduced to its label, with
                    // the five-column date section.
                    case HistoryType.Last5Date:
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryTotalRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryDetailRow).Visibility = ViewStates.Visible;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryPaymentRow).Visibility = ViewStates.Gone;
                        view.FindViewById<TextView>(Resource.Id.lblHistoryPaymentType).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateDetailRow).Visibility = ViewStates.Visible;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5QuantityRow).Visibility = ViewStates.Gone;

						view.FindViewById<TextView>(Resource.Id.lblHistoryDetailLabel).Text = historyList[position].Description;
						view.FindViewById<TextView>(Resource.Id.lblHistoryDetailLabel).Visibility = ViewStates.Visible;
                        // Quantity and price are hidden here, and the InvoiceDetail case turns
                        // them back on when it reuses this view.
                        view.FindViewById<TextView>(Resource.Id.lblHistoryDetailQuantity).Visibility = ViewStates.Gone;
						view.FindViewById<TextView>(Resource.Id.lblHistoryDetailPrice).Visibility = ViewStates.Gone;

						// Each of the five objects is cast to DateTime and shown as abbreviated
						// month and two-digit day in the current culture. A null object leaves its
						// column blank, and a non-DateTime object throws into the catch below.
						view.FindViewById<TextView>(Resource.Id.lblHistoryLast5DateRow1Col1).Text = (historyList[position].Last5Object1 == null ? "" : ((DateTime)historyList[position].Last5Object1).ToString("MMM dd"));
						view.FindViewById<TextView>(Resource.Id.lblHistoryLast5DateRow1Col2).Text = (historyList[position].Last5Object2 == null ? "" : ((DateTime)historyList[position].Last5Object2).ToString("MMM dd"));
						view.FindViewById<TextView>(Resource.Id.lblHistoryLast5DateRow1Col3).Text = (historyList[position].Last5Object3 == null ? "" : ((DateTime)historyList[position].Last5Object3).ToString("MMM dd"));
						view.FindViewById<TextView>(Resource.Id.lblHistoryLast5DateRow1Col4).Text = (historyList[position].Last5Object4 == null ? "" : ((DateTime)historyList[position].Last5Object4).ToString("MMM dd"));
						view.FindViewById<TextView>(Resource.Id.lblHistoryLast5DateRow1Col5).Text = (historyList[position].Last5Object5 == null ? "" : ((DateTime)historyList[position].Last5Object5).ToString("MMM dd"));

                        break;
                    // Last-five quantity rows show only the five-column quantity section.
                    case HistoryType.Last5Quantities:
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryTotalRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryDetailRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryPaymentRow).Visibility = ViewStates.Gone;
                        view.FindViewById<TextView>(Resource.Id.lblHistoryPaymentType).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5DateDetailRow).Visibility = ViewStates.Gone;
                        view.FindViewById<LinearLayout>(Resource.Id.llHistoryLast5QuantityRow).Visibility = ViewStates.Visible;

                        // Each object is shown by its own ToString, trimmed of surrounding spaces;
                        // null gives an empty column.
                        view.FindViewById<TextView>(Resource.Id.lblHistoryLast5QuantityRow1Col1).Text = (historyList[position].Last5Object1 == null ? "" : historyList[position].Last5Object1.ToString().Trim());
                        view.FindViewById<TextView>(Resource.Id.lblHistoryLast5QuantityRow1Col2).Text = (historyList[position].Last5Object2 == null ? "" : historyList[position].Last5Object2.ToString().Trim());
                        view.FindViewById<TextView>(Resource.Id.lblHistoryLast5QuantityRow1Col3).Text = (historyList[position].Last5Object3 == null ? "" : historyList[position].Last5Object3.ToString().Trim());
                        view.FindViewById<TextView>(Resource.Id.lblHistoryLast5QuantityRow1Col4).Text = (historyList[position].Last5Object4 == null ? "" : historyList[position].Last5Object4.ToString().Trim());
                        view.FindViewById<TextView>(Resource.Id.lblHistoryLast5QuantityRow1Col5).Text = (historyList[position].Last5Object5 == null ? "" : historyList[position].Last5Object5.ToString().Trim());

                        break;
                }
            }
            catch (Exception E)
            {
                // Logs the position, message and stack trace under the SelviZa tag.
                Android.Util.Log.Error("SelviZa", "Error setting history list row [" + position.ToString() + "]  - " + E.Message + " (" + E.StackTrace + ")");

				// The same details appear in a long, centred toast built from
				// ErrorLoadingHistoryRow, with position, message and stack trace as its arguments.
				Toast toast = Toast.MakeText(activity, string.Format(view.Context.GetString(Resource.String.ErrorLoadingHistoryRow), position, E.Message, E.StackTrace), ToastLength.Long);
				toast.SetGravity(GravityFlags.Center, 0, 0);
                toast.Show();
            }

            // The view is returned even after a failure, so the list still gets a row, possibly
            // only partly filled.
            return view;
        }

        #endregion

        #endregion
    }
}
