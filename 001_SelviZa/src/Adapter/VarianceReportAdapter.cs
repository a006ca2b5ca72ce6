/*
 * Shows the variance report rows in an Android list. The constructor loads every row once through
 * VarianceReport.Get, and Count and the typed indexer read that list. GetView inflates or reuses a
 * single row layout that holds sections for every row type. It hides them all, then shows only the
 * sections that the row's RowType needs and fills in their quantities. The
 * AllowEntryOfBrokenBottles setting, read each time a row is drawn, decides whether the customer
 * damaged column appears. An exception while binding a row is logged and shown in a toast, and the
 * view is still returned.
 */
using System;
using System.Collections.Generic;
using SelviZa.Presentation;
using Android.App;
using Android.Widget;
using Android.Views;
using SelviZa.Common.Utilities;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Adapter {
	class VarianceReportAdapter : BaseAdapter<VarianceReport.Data> {
		private List<VarianceReport.Data> dataList;
		private Activity activity;

		public VarianceReportAdapter (Activity activity)
		{
			this.activity = activity;
			// Rows are fetched only here, so later data changes appear only in a newly created
			// adapter.
			dataList = VarianceReport.Get ();
		}
		public override int Count
		{
			get { return dataList.Count; }
		}
		public override Java.Lang.Object GetItem(int position)
		{
			// This returns null, so code that needs a row's data must use the typed indexer.
			return null;
		}
		public override VarianceReport.Data this[int position] {
			get { return dataList[position]; }
		}
		public override long GetItemId(int position)
		{
			// The id is simply the row position.
			return position;
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled convertView keeps whatever sections its previous row type made visible.
			var view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.report_variance_row, null);
			try {
				// The reset is required because of reuse. For example, a view last used for a
				// detail row and now reused for a spacer would otherwise still show the product
				// line and totals.
				view.FindViewById<LinearLayout>(Resource.Id.varianceReportHeaderLayout).Visibility = ViewStates.Gone;
				view.FindViewById<LinearLayout>(Resource.Id.productRowLayout).Visibility = ViewStates.Gone;
				view.FindViewById<LinearLayout>(Resource.Id.totalsRowLayout).Visibility = ViewStates.Gone;
				view.FindViewById<LinearLayout>(Resource.Id.factoryDamagedRowLayout).Visibility = ViewStates.Gone;
				view.FindViewById<LinearLayout>(Resource.Id.spacerRowLayout).Visibility = ViewStates.Gone;
				view.FindViewById<TextView>(Resource.Id.customerDamagedHeaderTextView).Visibility = ViewStates.Gone;
				view.FindViewById<TextView>(Resource.Id.customerDamagedColumnTextView).Visibility = ViewStates.Gone;

				var data = dataList[position];
				switch(data.RowType) {
				case Presentation.ReportRowType.Header:
					view.FindViewById<LinearLayout>(Resource.Id.varianceReportHeaderLayout).Visibility = ViewStates.Visible;
						// The header shows this column heading only when the detail rows will show
						// the matching column.
						if (DataAccess.HandheldClassSettings.AllowEntryOfBrokenBottles) {
							view.FindViewById<TextView>(Resource.Id.customerDamagedHeaderTextView).Visibility = ViewStates.Visible;
						}
					break;
				case Presentation.ReportRowType.Detail:
				case Presentation.ReportRowType.Summary:
					// Detail and summary rows share the totals layout. Only detail rows show the
					// product line, so the summary row's empty code and description stay hidden.
					view.FindViewById<LinearLayout>(Resource.Id.productRowLayout).Visibility = data.RowType == Presentation.ReportRowType.Detail ? ViewStates.Visible : ViewStates.Gone;
					view.FindViewById<LinearLayout>(Resource.Id.totalsRowLayout).Visibility = ViewStates.Visible;
						if (DataAccess.HandheldClassSettings.AllowEntryOfBrokenBottles) {
							view.FindViewById<TextView>(Resource.Id.customerDamagedColumnTextView).Visibility = ViewStates.Visible;
						}
					view.FindViewById<TextView>(Resource.Id.productNameTextView).Text ="[" + data.ProductCode + "] " + data.ProductDescription;
					view.FindViewById<TextView>(Resource.Id.checkOutTextVIew).Text = data.CheckedOut.ToQuantityString(data.ProductID);
					view.FindViewById<TextView>(Resource.Id.checkInTextView).Text = data.CheckedIn.ToQuantityString(data.ProductID);
					view.FindViewById<TextView>(Resource.Id.productUsedTextView).Text = data.ProductUsed.ToQuantityString(data.ProductID);
					view.FindViewById<TextView>(Resource.Id.soldTextView).Text = data.ProductSold.ToQuantityString(data.ProductID);
					view.FindViewById<TextView>(Resource.Id.customerDamagedColumnTextView).Text = data.CustomerDamaged.ToQuantityString(data.ProductID);
					view.FindViewById<TextView>(Resource.Id.varianceTextView).Text = data.ProductVariance.ToQuantityString(data.ProductID);
					// This line appears only when FactoryDamaged is positive. Otherwise it stays
					// hidden from the reset above, and its text views keep whatever they last
					// held.
					if (data.FactoryDamaged > 0) {
						view.FindViewById<LinearLayout>(Resource.Id.factoryDamagedRowLayout).Visibility = ViewStates.Visible;
						view.FindViewById<TextView>(Resource.Id.factoryDamagedTextView).Text = data.FactoryDamaged.ToQuantityString(data.ProductID);
						view.FindViewById<TextView>(Resource.Id.newVarianceTextView).Text = data.NewVariance.ToQuantityString(data.ProductID);
					}
					break;
				case Presentation.ReportRowType.Spacer:
					view.FindViewById<LinearLayout>(Resource.Id.spacerRowLayout).Visibility = ViewStates.Visible;
					break;
				}

			}
			catch (Exception ex) {
				Android.Util.Log.Error ("MangoMobile", "Error setting list row [" + position.ToString () + "]  - " + ex.Message + " (" + ex.StackTrace + ")");
				Toast exceptionMessage = Toast.MakeText (this.activity, string.Format(this.activity.GetString(Resource.String.screen_variance_report_error_message_format), position, ex.Message, ex.StackTrace), ToastLength.Long);
				exceptionMessage.SetGravity (GravityFlags.Center, 0, 0);
				exceptionMessage.Show ();
			}

			return view;
		}
	}
}
