/*
 * Supplies a spinner with every year from startYear to endYear inclusive, using the year itself as
 * item value, item id and displayed text.
 */
using Android.App;
using Android.Views;
using Android.Widget;

namespace SelviZa.Adapter
{
    public class YearAdapter : BaseAdapter<int>
    {
        Activity activity;
        int startYear;
        int endYear;

        public YearAdapter(Activity activity, int startYear, int endYear)
        {
            this.activity = activity;
            this.startYear = startYear;
            this.endYear = endYear;
        }

        public override int this[int position] => startYear + position;

        /// <summary>
        /// The range is inclusive: with endYear equal to startYear + 4, Count is 5 and position 2
        /// gives startYear + 2.
        /// </summary>
        public override int Count => endYear - startYear + 1;

        public override long GetItemId(int position)
        {
            return this[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            if (view == null) // no view to re-use, create new
                view = activity.LayoutInflater.Inflate(Resource.Layout.SpinnerItemLayout, null);

            view.FindViewById<TextView>(Resource.Id.spinnerItemTextView).Text = this[position].ToString();

            return view;
        }
    }
}
