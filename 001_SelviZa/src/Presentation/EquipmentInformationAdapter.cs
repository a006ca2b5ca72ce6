/*
 * Feeds the activity's list of label and value pairs to a list view, one row for each pair. A row
 * whose label is the localized rent caption is drawn as a centred heading.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace SelviZa.Presentation
{
    public class EquipmentInformationAdapter : BaseAdapter<string[]>
    {
        private Activity activity;
        private List<string[]> equipmentInformation;

        public EquipmentInformationAdapter(Activity activity, List<string[]> equipmentInformation)
        {
            this.activity = activity;
            // Keeps the caller's list itself, so changes made to it show after a redraw.
            this.equipmentInformation = equipmentInformation;
        }

        public override string[] this[int position]
        {
            get { return equipmentInformation[position]; }
        }

        public override int Count
        {
            get { return equipmentInformation.Count; }
        }

        public override long GetItemId(int position)
        {
            // The position is used as the ID, because rows have no other key.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Recycled rows are reused when offered, so each branch below must reset every
            // property that the other branch changes.
            View view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.EquipmentInformationListItemLayout, parent, false);

            TextView txtInformation1 = view.FindViewById<TextView>(Resource.Id.txtEquipmentInformation1);
            TextView txtInformation2 = view.FindViewById<TextView>(Resource.Id.txtEquipmentInformation2);
            // The check compares text, so any row whose label equals the rent caption in the
            // current language becomes a heading: the label is hidden and the value is centred on
            // light blue.
            if (equipmentInformation[position][0] == view.Context.GetString(Resource.String.RentLabel))
            {
                txtInformation1.Visibility = ViewStates.Gone;
                txtInformation2.SetBackgroundColor(Android.Graphics.Color.LightBlue);
				txtInformation2.Gravity = GravityFlags.Center;
            }
            else
            {
				txtInformation1.Visibility = ViewStates.Visible;
				txtInformation2.SetBackgroundColor(Android.Graphics.Color.Transparent);
				txtInformation2.Gravity = GravityFlags.Left;
			}
            txtInformation1.Text = equipmentInformation[position][0];
            txtInformation2.Text = equipmentInformation[position][1];

            return view;
        }
    }
}
