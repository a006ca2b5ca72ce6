namespace SelviZa
{
    using System.Collections.Generic;
    using System.Linq;

    using Android.App;
    using Android.Views;
    using Android.Widget;

    using SelviZa.Common.DataLayer.Data;
    using SelviZa.Common.DataLayer.Utility;

    /// <summary>
    /// Customized ListView Adapter for Equipment Checking
    /// </summary>
    public class EquipmentLoadCheckerAdapter : BaseAdapter
    {
        /// <summary>
        /// Holds the activity's list instance, so toggles made there show up after
        /// NotifyDataSetChanged.
        /// </summary>
        private List<EquipmentLoad> equipmentLoadList;
        private Activity activity;

        /// <summary>
        /// Constructor with Activity and List of EquipmentLoad
        /// </summary>
        /// <param name="activity">Activity that requires adapter</param>
        /// <param name="equipmentLoadList">List of EquipmentLoad</param>
        public EquipmentLoadCheckerAdapter(Activity activity, List<EquipmentLoad> equipmentLoadList)
        {
            this.activity = activity;
            this.equipmentLoadList = equipmentLoadList;
        }

        /// <summary>
        /// Gets the count of the list
        /// </summary>
        public override int Count
        {
            get
            {
                // Follows the shared list's size, which does not change on this screen.
                return this.equipmentLoadList.Count();
            }
        }

        /// <summary>
        /// Gets EquipmentLoad item of particular position (Not in use)
        /// </summary>
        /// <param name="position">Position of the EquipmentLoad</param>
        /// <returns>EquipmentLoad item</returns>
        public override Java.Lang.Object GetItem(int position)
        {
            // Always null; positions are mapped through the list field instead.
            return null;
        }

        /// <summary>
        /// Gets the ID of the EquipmentLoad for particular position
        /// </summary>
        /// <param name="position">Position of the EquipmentLoad</param>
        /// <returns>EquipmentLoad ID</returns>
        public override long GetItemId(int position)
        {
            // Uses the row's database ID as the stable item ID.
            return this.equipmentLoadList.ElementAt(position).ID;
        }

        /// <summary>
        /// Gets the List View of Equipment Checking
        /// </summary>
        /// <param name="position">Position of the item</param>
        /// <param name="convertView">Reuse view</param>
        /// <param name="parent">Parent view group</param>
        /// <returns>The View object</returns>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row keeps its old text, so the checker mark, serial and type are all
            // rewritten below.
            View view = convertView ?? this.activity.LayoutInflater.Inflate(Resource.Layout.EquipmentLoadCheckerRow, null);

            var checkerTextView = view.FindViewById<TextView>(Resource.Id.transactionCheckerTextView);
            var serialNumberTextView = view.FindViewById<TextView>(Resource.Id.transactionSerialNumberTextView);
            var equipmentTypeTextView = view.FindViewById<TextView>(Resource.Id.transactionEquipmentTypeTextView);

            // Spaces, not an empty string, likely keep the mark column's width the same whether
            // ticked or not.
            checkerTextView.Text = this.equipmentLoadList[position].Checker ? "X" : "   ";
            serialNumberTextView.Text = this.equipmentLoadList[position].SerialNumber;

            if (this.equipmentLoadList[position].EquipmentTypeID != null)
            {
                long equipmentTypeID = (long)this.equipmentLoadList[position].EquipmentTypeID;
                // Looked up on every bind; no EquipmentType row with this ID shows empty text.
                EquipmentType equipmentType = DataAccess.Database.Find<EquipmentType>(row => row.ID == equipmentTypeID);

                // Format is "[Code] Description", e.g. "[TR] Trailer".
                equipmentTypeTextView.Text = equipmentType == null ? string.Empty : "[" + equipmentType.Code + "] " + equipmentType.Description;
            }
            else
            {
                // Reset so a reused row does not show another item's type.
                equipmentTypeTextView.Text = string.Empty;
            }

            return view;
        }
    }
}
