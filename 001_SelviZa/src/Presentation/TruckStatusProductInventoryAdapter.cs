/*
 * Feeds TruckStatusData rows to the truck status lists, which use no selection, so GetItem returns
 * null and GetItemId returns 0 for every position. Rows with no ProductID and an empty Code are
 * treated as summary rows: the code column is hidden and the quantity is shown unformatted. All
 * other rows show DisplayCode and a quantity formatted through ToQuantityString with the row's
 * ProductID.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using System.Collections.Generic;

namespace SelviZa.Presentation
{
    public class TruckStatusProductInventoryAdapter : BaseAdapter
    {
        Activity activity;
        List<TruckStatusData> detailList;

        public TruckStatusProductInventoryAdapter(Activity activity, List<TruckStatusData> detailList)
        {
            this.activity = activity;
            this.detailList = detailList;
        }

        public override int Count
        {
            get
            {
                return this.detailList.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Views are recycled, so the code label's visibility is set in both branches.
            var view = convertView ?? this.activity.LayoutInflater.Inflate(Resource.Layout.TruckStatusListItem, null);

            // Damaged rows also have a null ProductID; they take this branch only when their Code
            // is empty.
            if (!this.detailList[position].ProductID.HasValue && this.detailList[position].Code == "")
            {
                view.FindViewById<TextView>(Resource.Id.lblCode).Visibility = ViewStates.Gone;
                view.FindViewById<TextView>(Resource.Id.lblProductName).Text = this.detailList[position].Description;
                view.FindViewById<TextView>(Resource.Id.lblAmount).Text = this.detailList[position].Quantity.ToString();
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.lblCode).Visibility = ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.lblCode).Text = this.detailList[position].DisplayCode;
                view.FindViewById<TextView>(Resource.Id.lblProductName).Text = this.detailList[position].Description;
                view.FindViewById<TextView>(Resource.Id.lblAmount).Text = this.detailList[position].Quantity.ToQuantityString(this.detailList[position].ProductID);
            }

            return view;
        }
    }
}
