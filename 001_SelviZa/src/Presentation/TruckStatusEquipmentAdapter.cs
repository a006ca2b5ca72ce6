/*
 * Binds EquipmentLoad rows to list items showing the serial number, plus type and style lines
 * resolved through the Equipment record each load points to. Every bind queries the database for
 * that Equipment row, and rows without one hide both lines.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using System;
using System.Collections.Generic;

namespace SelviZa.Presentation
{
    public class TruckStatusEquipmentAdapter : BaseAdapter<EquipmentLoad>
    {
        private Activity activity;
        private List<EquipmentLoad> equipmentList;

        public TruckStatusEquipmentAdapter(Activity activity, List<EquipmentLoad> equipmentList)
        {
            this.activity = activity;
            this.equipmentList = equipmentList;
        }

        public override EquipmentLoad this[int position]
        {
            get { return this.equipmentList[position]; }
        }

        public override int Count
        {
            get { return this.equipmentList.Count; }
        }

        public override long GetItemId(int position)
        {
            // The item id is the load's own ID, not its position.
            return this.equipmentList[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = convertView;

            // A recycled view is reused as is, so every branch below resets visibility on both
            // labels rather than relying on the inflated defaults.
            if (item == null)
            {
                item = activity.LayoutInflater.Inflate(Resource.Layout.TruckStatusEquipmentListItem, null);
            }

            item.FindViewById<TextView>(Resource.Id.lblEquipmentBarcode).Text = this.equipmentList[position].SerialNumber;

            var item2 = DataAccess.Database.Find<Equipment>(this.equipmentList[position].EquipmentID);
            if (item2 != null)
            {
                item.FindViewById<TextView>(Resource.Id.lblType).Visibility = ViewStates.Visible;
                item.FindViewById<TextView>(Resource.Id.lblStyle).Visibility = ViewStates.Visible;

                // The type line is the EquipmentTypePrefix string, a space, and the description
                // EquipmentType.GetDescription returns for the type ID.
                item.FindViewById<TextView>(Resource.Id.lblType).Text = item.Context.GetString(Resource.String.EquipmentTypePrefix) + " " + EquipmentType.GetDescription(item2.EquipmentTypeID);

                // The style line shows only when a style ID is set; otherwise it is hidden even
                // though it was made visible above.
                if (item2.EquipmentStyleID != null)
                {
                    item.FindViewById<TextView>(Resource.Id.lblStyle).Visibility = ViewStates.Visible;
                    item.FindViewById<TextView>(Resource.Id.lblStyle).Text = item.Context.GetString(Resource.String.EquipmentStylePrefix) + " " + EquipmentStyle.GetDescription(item2.EquipmentStyleID);
                }
                else
                {
                    item.FindViewById<TextView>(Resource.Id.lblStyle).Visibility = ViewStates.Gone;
                }
            }
            else
            {
                // With no Equipment record found, only the serial number remains visible.
                item.FindViewById<TextView>(Resource.Id.lblType).Visibility = ViewStates.Gone;
                item.FindViewById<TextView>(Resource.Id.lblStyle).Visibility = ViewStates.Gone;
            }

            return item;
        }
    }
}
