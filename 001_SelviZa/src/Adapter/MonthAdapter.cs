/*
 * Supplies the twelve months to a spinner, with each item being a month number from 1 to 12,
 * displayed as a date in the current year and formatted according to the chosen MonthDisplayType.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.Utilities;
using System;

namespace SelviZa.Adapter
{
    public class MonthAdapter : BaseAdapter<int>
    {
        Activity activity;
        MonthDisplayType displayType = MonthDisplayType.Number;

        public MonthAdapter(Activity activity, MonthDisplayType displayType = MonthDisplayType.Number)
        {
            this.activity = activity;
            this.displayType = displayType;
        }

        /// <summary>
        /// Positions are zero-based, so position 0 is month 1 and position 11 is month 12.
        /// </summary>
        public override int this[int position] => position + 1;

        public override int Count => 12;

        public override long GetItemId(int position)
        {
            return this[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            if (view == null) // no view to re-use, create new
                view = activity.LayoutInflater.Inflate(SelviZa.Resource.Layout.SpinnerItemLayout, null);

            var textView = view.FindViewById<TextView>(SelviZa.Resource.Id.spinnerItemTextView);
            var date = DateHelper.CurrentTime;
            // The day is fixed at 1 so that every month number builds a valid date whatever
            // today's day is; the text then uses displayType.ToDescription() as the format string.
            date = new DateTime(date.Year, this[position], 1);
            textView.Text = date.ToString(displayType.ToDescription());

            return view;
        }
    }
}
