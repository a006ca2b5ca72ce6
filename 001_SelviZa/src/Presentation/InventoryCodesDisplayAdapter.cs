namespace SelviZa.Presentation
{
    using Android.App;
    using Android.Views;
    using Android.Widget;

    using SelviZa.Common.DataLayer.Data;

    using System.Collections.Generic;

    /// <summary>
    /// Represents an adapter to inventory codes.
    /// </summary>
    internal class InventoryCodesDisplayAdapter : BaseAdapter<InventoryCode>
    {
        Activity activity;
        /// <summary>
        /// The empty initial list is replaced by the constructor argument, so a null argument would
        /// still make Count throw.
        /// </summary>
        private List<InventoryCode> inventoryCodes = new List<InventoryCode>();

        internal InventoryCodesDisplayAdapter(Activity activity, List<InventoryCode> inventoryCodes)
        {
            this.activity = activity;
            this.inventoryCodes = inventoryCodes;
        }

        /// <summary>
        /// Gets the associated object at the specific index.
        /// </summary>
        /// <param name="position">The index for the item to return.</param>
        public override InventoryCode this[int position]
        {
            get { return this.inventoryCodes[position]; }
        }

        /// <summary>
        /// Gets the current item count for the adapter.
        /// </summary>
        public override int Count
        {
            get { return this.inventoryCodes.Count; }
        }

        /// <summary>
        /// Gets the primary key for the specific object at the given index.
        /// </summary>
        /// <param name="position">The index for the item to use as the reference.</param>
        public override long GetItemId(int position)
        {
            return this.inventoryCodes[position].ID;
        }

        /// <summary>
        /// Gets the view at the specific index.
        /// </summary>
        /// <param name="position">The index for the view to return.</param>
        /// <param name="convertView">The view that should be converted to be compliant with this given locations control.</param>
        /// <param name="parent">The view that will be the parent of the view being returned.</param>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;

            if (view == null)
            {
                view = activity.LayoutInflater.Inflate(Resource.Layout.ReturnCodeScreenRow, parent, false);
            }

            // Setup up the controls within the row.
            view.FindViewById<TextView>(Resource.Id.txtReturnCode).Text = this.inventoryCodes[position].Code;
            view.FindViewById<TextView>(Resource.Id.txtDescription).Text = this.inventoryCodes[position].Reason;

            // Damaged codes are marked with "X"; the text is cleared otherwise, because rows are
            // reused.
            view.FindViewById<TextView>(Resource.Id.txtDamaged).Text = this.inventoryCodes[position].DamagedGoods == true ? "X" : "";

            return view;
        }       
    }
}
