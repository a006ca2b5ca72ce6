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
    public class EquipmentUnloadAdapter : BaseAdapter
    {
        /// <summary>
        /// This is the activity's own list instance, so removals there are reflected in Count after
        /// notification.
        /// </summary>
        private List<EquipmentLoad> equipmentLoadList;
        private Activity activity;

        /// <summary>
        /// Constructor with Activity and List of EquipmentLoad
        /// </summary>
        /// <param name="activity">Activity that requires adapter</param>
        /// <param name="equipmentLoadList">List of EquipmentLoad</param>
        public EquipmentUnloadAdapter(Activity activity, List<EquipmentLoad> equipmentLoadList)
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
                // Reports the filtered list's current size, which shrinks as items are marked
                // removed.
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
            // Always null; the activity reads items from its list directly.
            return null;
        }

        /// <summary>
        /// Gets the ID of the EquipmentLoad for particular position
        /// </summary>
        /// <param name="position">Position of the EquipmentLoad</param>
        /// <returns>EquipmentLoad ID</returns>
        public override long GetItemId(int position)
        {
            // Returns the database ID for the row at position; out-of-range positions throw.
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
            // Same row layout as the driver view. Recycled views are overwritten field by field
            // below.
            View view = convertView ?? this.activity.LayoutInflater.Inflate(Resource.Layout.EquipmentLoadViewRow, null);

            var equipmentTypeDescriptionTextView = view.FindViewById<TextView>(Resource.Id.transactionEquipmentTypeDescriptionTextView);
            var serialNumberTextView = view.FindViewById<TextView>(Resource.Id.transactionSerialNumberTextView);
            if (this.equipmentLoadList[position].EquipmentTypeID != null)
            {
                long equipmentTypeID = (long)this.equipmentLoadList[position].EquipmentTypeID;
                // Database lookup per bind; a missing EquipmentType shows empty text.
                EquipmentType equipmentType = DataAccess.Database.Find<EquipmentType>(row => row.ID == equipmentTypeID);

                // Shown as "[Code] Description", e.g. "[TR] Trailer".
                equipmentTypeDescriptionTextView.Text = equipmentType == null ? string.Empty : "[" + equipmentType.Code + "] " + equipmentType.Description;
            }
            else
            {
                // Cleared so recycled rows do not keep stale type text.
                equipmentTypeDescriptionTextView.Text = string.Empty;
            }

            serialNumberTextView.Text = this.equipmentLoadList[position].SerialNumber;

            return view;
        }
    }
}
