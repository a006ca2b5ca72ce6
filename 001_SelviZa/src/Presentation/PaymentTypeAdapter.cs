namespace SelviZa.Presentation {
    using System.Collections.Generic;
    using Android.Widget;
    using Android.App;
    using Android.Content;
    using Android.Views;
    using Android.Graphics;

    using Common.DataLayer.Data;

    /// <summary>
    /// Pairs the text shown in the list with the payment type it stands for, so a picked row maps
    /// back to a type.
    /// </summary>
    class PaymentTypeListItem {
        public string Description { get; set; }

        public PaymentType Type { get; set; }
    }
    class PaymentTypeAdapter : BaseAdapter<PaymentTypeListItem>
    {
        private List<PaymentTypeListItem> items;
        private Activity context;
        public PaymentTypeAdapter(Activity context, List<PaymentTypeListItem> paymentTypes) :
            base()
        {
            this.context = context;
            items = paymentTypes;
        }
        /// <summary>
        /// The id is the row position, so ids change if the list is reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override PaymentTypeListItem this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// The same layout id is filled on every call, so a recycled view is overwritten in full
        /// and keeps nothing from its earlier row.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            // re-use an existing view, if one is available
            if (view == null)
                view = context.LayoutInflater.Inflate(Resource.Layout.PaymentType, null);
            // set the item name on the textview
            view.FindViewById<TextView>(Resource.Id.lblListPaymentType).Text = items[position].Description;
            view.FindViewById<TextView>(Resource.Id.lblListPaymentType).SetTextColor(Color.Black);
            return view;
        }

        /// <summary>
        /// This is used to get the position in the list for the Payment type for a particular order
        /// </summary>
        public int GetTypePosition(PaymentType type)
        {
            return items.FindIndex(data => data.Type == type);
        }
    }
}
