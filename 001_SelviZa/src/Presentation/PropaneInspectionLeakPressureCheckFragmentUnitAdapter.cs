/*
 * Adapter for the pressure-unit spinner over a caller-supplied list of PropanePressureUnit. Both
 * views use the same two-text row layout. The open list shows code and description, while the
 * closed spinner hides the code and shows only the description.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;

namespace SelviZa.Presentation
{
    public class PropaneInspectionLeakPressureCheckFragmentUnitAdapter : BaseAdapter<PropanePressureUnit>
    {
        private List<PropanePressureUnit> data;
        Activity context;

        public PropaneInspectionLeakPressureCheckFragmentUnitAdapter(Activity activity, List<PropanePressureUnit> type) : base()
        {
            this.context = activity;
            this.data = type;
        }

        public override int Count
        {
            get
            {
                return this.data.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns the unit's ToString text as a Java object, not the unit itself; the typed
            // indexer is the way to get the unit.
            return this.data[position].ToString();
        }
        public override long GetItemId(int position)
        {
            // Row ids come from each unit's ID.
            return this.data.ElementAt(position).ID;
        }
        public override PropanePressureUnit this[int position]
        {
            get
            {
                // Positions outside the list return null rather than throwing.
                if (position < 0 || position >= this.data.Count)
                {
                    return null;
                }

                return this.data[position];
            }
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? this.context.LayoutInflater.Inflate(Resource.Layout.PropaneInspectionLeakPressureCheckDropdownListItem, parent, false);
            view.FindViewById<TextView>(Resource.Id.txtCode).Text = data[position].Code;
            view.FindViewById<TextView>(Resource.Id.txtDescription).Text = data[position].Description.ToString();
            return view;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? this.context.LayoutInflater.Inflate(Resource.Layout.PropaneInspectionLeakPressureCheckDropdownListItem, parent, false);
            // Gone rather than Invisible, so the hidden code takes no space and the description
            // fills the row.
            view.FindViewById<TextView>(Resource.Id.txtCode).Visibility = ViewStates.Gone;
            view.FindViewById<TextView>(Resource.Id.txtDescription).Text = data[position].Description;
            return view;
        }
    }
}
