/*
 * Supplies a spinner with every integer from a minimum to a maximum, inclusive, each drawn as
 * black text in SpinnerLayout.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace SelviZa.Presentation
{
    public class NumericAdapter : BaseAdapter<int>
    {
        private Activity activity;
        private int minimumValue;
        private int maximumValue = 100;
        private List<int> numbers = new List<int>();

        public NumericAdapter(Activity activity, int minimumValue, int maximumValue)
        {
            this.activity = activity;
            this.minimumValue = minimumValue;
            this.maximumValue = maximumValue;

            // Both bounds are included, so 1 and 5 give five items; a minimum above the maximum
            // gives an empty list.
            for (int number = minimumValue; number <= maximumValue; number++)
            {
                numbers.Add(number);
            }
        }

        public override int this[int position] => numbers[position];

        public override int Count => numbers.Count;

        public override long GetItemId(int position)
        {
            // Positions serve as IDs because the list is fixed once it is built.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            // Reuses a recycled row and inflates only when none is passed in.
            if (view == null)
            {
                view = activity.LayoutInflater.Inflate(Resource.Layout.SpinnerLayout, null);
            }

            view.FindViewById<TextView>(Resource.Id.spinnerText).Text = this.numbers[position].ToString();
            view.FindViewById<TextView>(Resource.Id.spinnerText).SetTextColor(Color.Black);

            return view;
        }
    }
}
