/*
 * Binds day-end payment report rows to a list view. The constructor takes the rows once from
 * DayEndPaymentReport.Get(), and Count, the indexer and GetView all read that same list. GetView
 * reuses or inflates one shared row layout that holds six sections. It hides every section, then
 * shows and fills only those that match the row's RowType. A failure while filling a row is logged
 * and shown as a toast, and the view is still returned.
 */
using Android.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using SelviZa.Common.Utilities;
using System;
using System.Collections.Generic;
using static SelviZa.Adapter.DayEndPaymentReport;

namespace SelviZa.Adapter
{
    public class DayEndPaymentsAdapter : BaseAdapter<DayEndPaymentReport.Data>
    {
        /// <summary>
        /// Rows taken from DayEndPaymentReport.Get() in the constructor; nothing in this class
        /// reloads them.
        /// </summary>
        private List<DayEndPaymentReport.Data> dataList;
        Activity activity;

        public DayEndPaymentsAdapter(Activity activity)
        {
            this.activity = activity;
            dataList = DayEndPaymentReport.Get();
        }

        public override int Count => dataList.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override DayEndPaymentReport.Data this[int position] => dataList[position];

        /// <summary>
        /// The id is just the row position, so it identifies a row only while the list order stays
        /// the same.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? activity.LayoutInflater.Inflate(SelviZa.Resource.Layout.ListRowLayout, null);

            try
            {
                // A recycled view may still show sections from the row it last held, so all six
                // are hidden before the current row reveals its own.
                view.FindViewById<LinearLayout>(Resource.Id.rowHeading).Visibility = ViewStates.Gone;
                view.FindViewById<LinearLayout>(Resource.Id.rowHeader).Visibility = ViewStates.Gone;
                view.FindViewById<LinearLayout>(Resource.Id.rowData).Visibility = ViewStates.Gone;
                view.FindViewById<LinearLayout>(Resource.Id.rowGroupTotal).Visibility = ViewStates.Gone;
                view.FindViewById<LinearLayout>(Resource.Id.rowReportTotal).Visibility = ViewStates.Gone;
                view.FindViewById<LinearLayout>(Resource.Id.rowSpacer).Visibility = ViewStates.Gone;

                var data = dataList[position];

                // A RowType without a case here leaves every section hidden, which gives an empty
                // row.
                switch (data.RowType)
                {
                    // Header rows show both the heading and header sections, but only the heading
                    // label gets text.
                    case Presentation.ReportRowType.Header:
                        view.FindViewById<LinearLayout>(Resource.Id.rowHeading).Visibility = ViewStates.Visible;
                        view.FindViewById<LinearLayout>(Resource.Id.rowHeader).Visibility = ViewStates.Visible;

                        view.FindViewById<TextView>(Resource.Id.headingLabel).Text = data.Label;
                        break;

                    case Presentation.ReportRowType.Detail:
                        // Detail rows show the data section only; the group-total section stays hidden.
                        view.FindViewById<LinearLayout>(Resource.Id.rowData).Visibility = ViewStates.Visible;
                        view.FindViewById<LinearLayout>(Resource.Id.rowGroupTotal).Visibility = ViewStates.Gone;

                        view.FindViewById<TextView>(Resource.Id.dataSequence).Text = data.Sequence;
                        view.FindViewById<TextView>(Resource.Id.dataAccountNumber).Text = data.AccountNumber;
                        view.FindViewById<TextView>(Resource.Id.dataCustomerName).Text = data.CustomerName;
                        view.FindViewById<TextView>(Resource.Id.dataCheckNumber).Text = data.CheckNumber;
                        // Empty when ShowCODROA is false; otherwise COD true gives "COD" and COD
                        // false gives "ROA".
                        view.FindViewById<TextView>(Resource.Id.dataCODROA).Text = data.ShowCODROA ? (data.COD ? "COD" : "ROA") : "";
                        view.FindViewById<TextView>(Resource.Id.dataPaymentAmount).Text = data.PaymentAmount.ToTotalString(false);
                        break;

                    // Total and Summary rows use the same report-total section, filled with the
                    // row label and the amount formatted by ToTotalString(false).
                    case Presentation.ReportRowType.Total:
                        view.FindViewById<LinearLayout>(Resource.Id.rowReportTotal).Visibility = ViewStates.Visible;

                        view.FindViewById<TextView>(Resource.Id.reportTotalLabel).Text = data.Label;
                        view.FindViewById<TextView>(Resource.Id.reportTotalAmt).Text = data.PaymentAmount.ToTotalString(false);
                        break;
    
                    case Presentation.ReportRowType.Summary:
                        view.FindViewById<LinearLayout>(Resource.Id.rowReportTotal).Visibility = ViewStates.Visible;

                        view.FindViewById<TextView>(Resource.Id.reportTotalLabel).Text = data.Label;
                        view.FindViewById<TextView>(Resource.Id.reportTotalAmt).Text = data.PaymentAmount.ToTotalString(false);
                        break;

                    // Spacer rows only make the blank spacer section visible; no text is set.
                    case Presentation.ReportRowType.Spacer:
                        view.FindViewById<LinearLayout>(Resource.Id.rowSpacer).Visibility = ViewStates.Visible;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception while binding is logged with the position, message and stack
                // trace, then shown in a long, centered toast; the view is still returned,
                // possibly only partly filled.
                Log.Error("MangoMobile", "Error setting list row [" + position + "]  - " + ex.Message + " (" + ex.StackTrace + ")");
                var toast = Toast.MakeText(activity, string.Format(activity.GetString(SelviZa.Resource.String.error_setting_list_row), position, ex.Message, ex.StackTrace), ToastLength.Long);
                toast.SetGravity(GravityFlags.Center, 0, 0);
                toast.Show();
            }

            return view;
        }
    }
}
