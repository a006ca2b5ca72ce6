/*
 * Supplies a list view with three fixed rows whose items are the string resource ids Key1, Key2
 * and Key3, in that order. Item ids equal positions. Each row shows its string in black and is
 * inflated from the PaymentNumber layout only when no recycled view is passed in.
 */
namespace SelviZa.Presentation {
    using System.Collections.Generic;
    using Android.Widget;
    using Android.App;
    using Android.Content;
    using Android.Views;
    using Android.Graphics;

    using Common.DataLayer.Data;

    public class PaymentNumberAdapter : BaseAdapter<int>
    {
        private List<int> items;

        private Activity context;

        public PaymentNumberAdapter(Activity context) :
            base()
        {
            this.context = context;
            items = new List<int>
            {
                Resource.String.Key1,
                Resource.String.Key2,
                Resource.String.Key3
            };
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override int this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            // re-use an existing view, if one is available
            if (view == null)
                view = context.LayoutInflater.Inflate(Resource.Layout.PaymentNumber, null);
            // SetText with an int looks up a string resource, so each item is a resource id rather
            // than display text.
            view.FindViewById<TextView>(Resource.Id.lblListPaymentType).SetText(items[position]);
            view.FindViewById<TextView>(Resource.Id.lblListPaymentType).SetTextColor(Color.Black);
            return view;
        }
    }
}
