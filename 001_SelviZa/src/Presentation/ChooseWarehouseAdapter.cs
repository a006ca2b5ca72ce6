/*
 * Supplies Warehouse rows to a ListView from a list fixed at construction. A position maps
 * straight to a list index, and GetItemId gives the entity ID.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using SelviZa.Common.DataLayer.Data;

namespace SelviZa.Presentation
{
	public class ChooseWarehouseAdapter : BaseAdapter<Warehouse>
	{
		#region Members

		private Activity activity;
		private List<Warehouse> warehouses;

		#endregion

		#region Constructors

		public ChooseWarehouseAdapter(Activity activity, List<Warehouse> warehouses)
		{
			this.activity = activity;
			this.warehouses = warehouses;
		}

		#endregion

		#region Methods

		public override Warehouse this[int position]
		{
			get { return warehouses[position]; }
		}

		public override int Count
		{
			get { return warehouses.Count; }
		}

		public override long GetItemId(int position)
		{
			return warehouses[position].ID;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
            if (convertView == null)
            {
                // Inflates only when no recycled row is offered. Passing parent with false applies
                // its layout params without attaching the view.
                convertView = activity.LayoutInflater.Inflate(Resource.Layout.ChooseWarehouseRow, parent, false);
            }

            // lblItemNumber gets the Name and lblItemID gets the WarehouseId. Both are set on
            // every call, so recycled rows show current data.
            convertView.FindViewById<TextView>(Resource.Id.lblItemNumber).Text = warehouses[position].Name;
            convertView.FindViewById<TextView>(Resource.Id.lblItemID).Text = warehouses[position].WarehouseId;

            return convertView;
		}

		#endregion
	}
}
