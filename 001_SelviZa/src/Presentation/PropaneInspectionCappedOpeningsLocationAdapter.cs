/*
 * Binds appliance-location master rows to the location spinner, showing each row's Code and
 * Description in the same row layout for both the closed spinner and its drop-down. Item ids are
 * the records' own IDs, so the spinner's SelectedItemId carries the chosen record's ID, including
 * the long.MaxValue of the OTHER row that the location fragment appends.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using System.Linq;

namespace SelviZa.Presentation
{
    public class PropaneInspectionCappedOpeningsLocationAdapter : BaseAdapter<PropaneApplianceLocation>
    {
        private List<PropaneApplianceLocation> applianceLocation;
        private Android.App.Activity context;

        public PropaneInspectionCappedOpeningsLocationAdapter(Activity activity, List<PropaneApplianceLocation> applianceLocation)
        {
            context = activity;
            this.applianceLocation = applianceLocation;
        }

        public override int Count
        {
            get { return applianceLocation.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns the row's ToString text converted to a Java string, not the record; typed
            // access goes through the indexer.
            return applianceLocation[position].ToString();
        }

        public override long GetItemId(int position)
        {
            // The record ID becomes the item id; the location fragment stores it as LocationID and
            // compares it with long.MaxValue.
            return applianceLocation.ElementAt(position).ID;
        }

        public override PropaneApplianceLocation this[int position]
        {
            get
            {
                // An out-of-range position gives null instead of throwing.
                if (position < 0 || position >= applianceLocation.Count)
                    return null;
                return applianceLocation[position];
            }
        }


        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row view is refilled rather than inflated again; both text fields are
            // always overwritten, so no stale values remain.
            View view = (convertView == null ? context.LayoutInflater.Inflate(Resource.Layout.PropaneOpeningLocation_AutoListRow, parent, false) : convertView);

            view.FindViewById<TextView>(Resource.Id.lblCode).Text = applianceLocation[position].Code;
            view.FindViewById<TextView>(Resource.Id.lblDescription).Text = applianceLocation[position].Description;

            return view;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = (convertView == null ? context.LayoutInflater.Inflate(Resource.Layout.PropaneOpeningLocation_AutoListRow, parent, false) : convertView);

            view.FindViewById<TextView>(Resource.Id.lblCode).Text = applianceLocation[position].Code;
            view.FindViewById<TextView>(Resource.Id.lblDescription).Text = applianceLocation[position].Description;

            return view;
        }
    }
}
