/*
 * Lists the inspection's capped-opening locations in the locations fragment, reading the
 * activity's shared list directly. Each row shows the stored location text and a code found by
 * looking the text up among the master rows. Item ids are plain positions.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    public class PropaneInspectionCappedOpeningsLocationListAdapter : BaseAdapter<string>
    {
        private List<TransactionPropaneInspectionLocation> location;
        private Android.App.Activity context;

        public PropaneInspectionCappedOpeningsLocationListAdapter(Activity activity, List<TransactionPropaneInspectionLocation> location)
        {
            context = activity;
            this.location = location;
        }

        public override int Count
        {
            // A null list counts as empty.
            get { return (location == null ? 0 : location.Count); }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return location[position].ToString();
        }

        public override long GetItemId(int position)
        {
            // The id is the position, not a record ID.
            return position;
        }

        public override string this[int position]
        {
            get
            {
                if (position < 0 || position >= location.Count)
                    return null;
                return location[position].Location;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = (convertView == null ? context.LayoutInflater.Inflate(Resource.Layout.PropaneOpeningLocation_ListRow, parent, false) : convertView);
            string description = location[position].Location;
            // Runs a database query for each row bound, matching on description; typed OTHER text
            // that equals no master description gives null, so the code is left blank.
            PropaneApplianceLocation applianceLocation = DataAccess.Database.Find<PropaneApplianceLocation>(find => find.Description == description);
            view.FindViewById<TextView>(Resource.Id.lblCode).Text = applianceLocation != null ? applianceLocation.Code : "";
            view.FindViewById<TextView>(Resource.Id.lblDescription).Text = description;

            return view;
        }
    }
}
