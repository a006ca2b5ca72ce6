/*
 * Shows the stock summary rows from StockSummaryReport.Get, read once in the constructor, through
 * a single row layout. Each row's type shows or hides the layout's header, detail and spacer
 * sections. Detail and Summary rows share the detail section and format their quantities through
 * ToQuantityString with the row's product.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.Utilities;
using SelviZa.Presentation;

namespace SelviZa.Adapter {
	/// <summary>
	/// Stock summary preview: the header, a row per product, a spacer and the totals, each row
	/// showing only the section of its row type.
	/// </summary>
	class StockSummaryAdapter : BaseAdapter<StockSummaryReport.Data> {
		private List<StockSummaryReport.Data> dataList;
		private Activity activity;

		public StockSummaryAdapter (Activity activity)
		{
			this.activity = activity;
			dataList = StockSummaryReport.Get ();
		}
		public override int Count => dataList.Count;
		public override StockSummaryReport.Data this[int position] => dataList[position];
		public override long GetItemId(int position)
		{
			// Rows carry no key of their own, so the position doubles as the id.
			return position;
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.StockSummaryRow, null);
			var data = dataList[position];
			// All three visibilities are set on each call because a recycled view may come from a
			// row of another type.
			view.FindViewById<LinearLayout>(Resource.Id.llStockHeader).Visibility = data.RowType == ReportRowType.Header ? ViewStates.Visible : ViewStates.Gone;
			view.FindViewById<LinearLayout>(Resource.Id.llStockDetail).Visibility = data.RowType == ReportRowType.Detail || data.RowType == ReportRowType.Summary ? ViewStates.Visible : ViewStates.Gone;
			view.FindViewById<TextView>(Resource.Id.lblSpacer).Visibility = data.RowType == ReportRowType.Spacer ? ViewStates.Visible : ViewStates.Gone;
			if (data.RowType == ReportRowType.Detail || data.RowType == ReportRowType.Summary) {
				// A detail row reads, for example, "[ABC] Milk" for code ABC and description Milk.
				// A summary row leaves the description blank, so only its figures show. Header and
				// spacer rows skip this block and keep stale texts, which stay hidden.
				view.FindViewById<TextView>(Resource.Id.lblProductDescription).Text = data.RowType == ReportRowType.Detail ? "[" + data.ProductCode + "] " + data.ProductDescription : "";
				view.FindViewById<TextView>(Resource.Id.lblUnitDetail).Text = data.Unit;
				view.FindViewById<TextView>(Resource.Id.lblCarryOverDetail).Text = data.CarryOver.ToQuantityString(data.ProductID);
				view.FindViewById<TextView>(Resource.Id.lblAddDetail).Text = data.Add.ToQuantityString(data.ProductID);
				view.FindViewById<TextView>(Resource.Id.lblReturnDetail).Text = data.Return.ToQuantityString(data.ProductID);
				view.FindViewById<TextView>(Resource.Id.lblSoldDetail).Text = data.Sold.ToQuantityString(data.ProductID);
				view.FindViewById<TextView>(Resource.Id.lblEndOfDayDetail).Text = data.EndOfDay.ToQuantityString(data.ProductID);
			}
			return view;
		}
	}
}
