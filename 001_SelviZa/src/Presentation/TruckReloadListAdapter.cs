/*
 * Binds TruckInventoryReload rows to a ListView, one row per entry in the list it was given, which
 * is the same instance the activity indexes. Rows reuse convertView when Android supplies one.
 * GetItemId returns the entity's ID. GetItem returns null, so callers work from position or ID.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using SelviZa.Common.DataLayer.Data;
using System.Linq;

namespace SelviZa.Presentation
{
    public class TruckReloadListAdapter : BaseAdapter
    {
        List<TruckInventoryReload> reloadList;
        Activity activity;

        public TruckReloadListAdapter(Activity activity, List<TruckInventoryReload> reloadList)
            : base()
        {
            this.activity = activity;
            this.reloadList = reloadList;
        }

        /// <summary>
        /// Reads the shared list directly, so the row count always follows that list.
        /// </summary>
        public override int Count { get { return reloadList.Count; } }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // The row ID is the database ID. For example, position 2 holding a reload with ID 57
            // yields 57.
            return reloadList.ElementAt(position).ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // re-use an existing view, if one is available
            // otherwise create a new one
            View view = convertView ?? activity.LayoutInflater.Inflate(SelviZa.Resource.Layout.TruckReloadItem, null);
            // A non-null TruckNumber selects the truck label, and null selects the warehouse
            // label. For example, "12" shows the truck label with code "12", while null shows the
            // warehouse label with an empty code.
            view.FindViewById<TextView>(Resource.Id.txtTruck).Text = view.Context.GetString(reloadList[position].TruckNumber != null ? Resource.String.TruckNumber : Resource.String.WarehouseNumber);
            view.FindViewById<TextView>(Resource.Id.txtTruckCode).Text = reloadList[position].TruckNumber != null ? reloadList[position].TruckNumber : "";
            // VerifiedIn and VerifiedOut each map independently to Completed or Uncompleted.
            view.FindViewById<TextView>(Resource.Id.txtReloadInStatus).Text = view.Context.GetString(reloadList[position].VerifiedIn ? Resource.String.Completed : Resource.String.Uncompleted);
            view.FindViewById<TextView>(Resource.Id.txtReloadOutStatus).Text = view.Context.GetString(reloadList[position].VerifiedOut ? Resource.String.Completed : Resource.String.Uncompleted);

            return view;
        }
    }
}
