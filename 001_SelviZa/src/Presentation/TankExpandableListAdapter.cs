/*
 * Supplies an Android expandable list with customer equipment, one group per item in the list and
 * one child per manifold tank under that item. Group and child ids are the equipment ids, and
 * every row, group or child, is inflated from the item_group layout. Labels are built when each
 * row is bound, using serial numbers looked up from Database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Presentation
{
    public class TankExpandableListAdapter : BaseExpandableListAdapter
    {
        #region Class Members

        /// <summary>
        /// Indexed directly by the list view's group positions and each item's ManifoldTanks by
        /// child positions, so positions must stay within these lists.
        /// </summary>
        List<CustomerEquipmentListItem> data;
        Activity activity;

        #endregion
        #region Eventing

        public TankExpandableListAdapter(Activity activity, List<CustomerEquipmentListItem> data)
            : base()
        {
            this.activity = activity;
            this.data = data;
        }

        public override int GroupCount
        {
            get { return data.Count(); }
        }

        public override bool HasStableIds
        {
            // Returning false tells the list view that ids may not stay tied to the same rows when
            // the data changes.
            get { return false; }
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return data[groupPosition].ManifoldTanks[childPosition].EquipmentID;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return data[groupPosition].ManifoldTanks[childPosition].EquipmentID;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return data[groupPosition].ManifoldTanks.Count();
        }

        public override Android.Views.View GetChildView(int groupPosition, int childPosition, bool isLastChild, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var view = convertView;
            // A recycled convertView is reused as is; because groups and children share
            // item_group, either kind has a label_view to overwrite.
            if (view == null)
            {
                view = activity.LayoutInflater.Inflate(Resource.Layout.item_group, parent, false);
            }

            CustomerEquipmentListItem tank = data[groupPosition].ManifoldTanks[childPosition];
            Equipment row = Database.Find<Equipment>(tank.EquipmentID);
            var title = view.FindViewById<TextView>(Resource.Id.label_view);
            // The three leading spaces indent a tank's serial under its group title.
            title.Text = "   " + row.SerialNumber;
            return view;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return data[groupPosition].EquipmentID;
        }

        public override long GetGroupId(int groupPosition)
        {
            return data[groupPosition].EquipmentID;
        }

        public override Android.Views.View GetGroupView(int groupPosition, bool isExpanded, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var view = convertView;
            if (view == null)
            {
                view = activity.LayoutInflater.Inflate(Resource.Layout.item_group, parent, false);
            }

            CustomerEquipmentListItem tank = data[groupPosition];

            string title = "";
            // Groups with tanks get a numbered manifold title from the 1-based position, so
            // groupPosition 0 is formatted as "1"; standalone tanks show their own serial instead.
            if (data[groupPosition].ManifoldTanks.Any())
            {
                title = String.Format(view.Context.GetString(Resource.String.tank_manifold_name), (groupPosition + 1).ToString());
            }
            else
            {
                Equipment equipment = Database.Find<Equipment>(tank.EquipmentID);
                title = String.Format(view.Context.GetString(Resource.String.header_display_serial_number), equipment.SerialNumber);
            }
            
            // A meter part is appended, after a space, only when MeterId is set and its serial
            // lookup returns non-blank text.
            if (tank.MeterId.HasValue)
            {
                string meterSerialNumber = Equipment.GetSerialNumber(tank.MeterId, false);
                if (!string.IsNullOrWhiteSpace(meterSerialNumber))
                {
                    title += " " + String.Format(view.Context.GetString(Resource.String.tank_component_display_meter), meterSerialNumber);
                }
            }
          
            var labelView = view.FindViewById<TextView>(Resource.Id.label_view);
            labelView.Text = title;

            return view;
        }

        /// <summary>
        /// Every tank row can be selected.
        /// </summary>
        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
    }
    #endregion
}
