/*
 * Feeds an Android list with one row per delivery time, ordered in the constructor by day, then
 * start time, then end time, so every position refers to that sorted copy. GetView reuses or
 * inflates a row and shows either a closed marker or the time range for the entry.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;


namespace SelviZa.Adapter
{
    public class CustomerStopDeliveryTimesAdapter : BaseAdapter<DeliveryTime>
    {
        Activity activity;

        List<DeliveryTime> data = new List<DeliveryTime>();


        public CustomerStopDeliveryTimesAdapter(Activity activity, List<DeliveryTime> data)
        {
            this.activity = activity;
            // LINQ sorting builds a new list, so the caller's list keeps its own order and later
            // changes to it do not reach the adapter.
            this.data = data.OrderBy(d => d.Day).ThenBy(d => d.FromTime).ThenBy(d => d.ToTime).ToList();
        }

        public override DeliveryTime this[int position]
        {
            get { return data[position]; }
        }

        public override int Count
        {
            get { return data.Count; }
        }

        public override long GetItemId(int position)
        {
            // Row ids come from each entry's ID rather than its position.
            return data[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row keeps the visibility set for an earlier entry, so both branches below
            // set every field explicitly.
            View view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.customer_stop_deliverytimes_details, null);

            view.FindViewById<TextView>(Resource.Id.txtday).Text = data[position].Day.ToString();
            if (data[position].Closed)
            {
                view.FindViewById<TextView>(Resource.Id.txtclosed).Visibility = ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.txtfromTime).Visibility = ViewStates.Gone;
                // The to-time field stays visible but is emptied instead of hidden.
                view.FindViewById<TextView>(Resource.Id.txttotime).Text = "";
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.txtclosed).Visibility = ViewStates.Gone;
                view.FindViewById<TextView>(Resource.Id.txtfromTime).Visibility = ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.txtfromTime).Text = data[position].FromTime;
                view.FindViewById<TextView>(Resource.Id.txttotime).Text = data[position].ToTime;

            }
            return view;
        }
    }
}
