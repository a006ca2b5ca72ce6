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
    public class EquipmentLoadViewAdapter : BaseAdapter
    {
        /// <summary>
        /// Same list instance as the activity's, not a copy; Count and the rows follow the
        /// activity's edits once NotifyDataSetChanged is called.
        /// </summary>
        private List<EquipmentLoad> equipmentLoadList;
        private Activity activity;

        /// <summary>
        /// Constructor with Activity and List of EquipmentLoad
        /// </summary>
        /// <param name="activity">Activity that requires adapter</param>
        /// <param name="equipmentLoadList">List of EquipmentLoad</param>
        public EquipmentLoadViewAdapter(Activity activity, List<EquipmentLoad> equipmentLoadList)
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
                // LINQ Count() on a List uses the list's own count, so this is not a full
                // enumeration.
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
            // Always null; callers go through GetItemId or the activity's list instead.
            return null;
        }

        /// <summary>
        /// Gets the ID of the EquipmentLoad for particular position
        /// </summary>
        /// <param name="position">Position of the EquipmentLoad</param>
        /// <returns>EquipmentLoad ID</returns>
        public override long GetItemId(int position)
        {
            // Throws if position is out of range; the ListView only asks for positions below
            // Count.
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
            // Reuses the recycled row when given one, so every field below must be set on each
            // call to clear values left from an earlier row.
            View view = convertView ?? this.activity.LayoutInflater.Inflate(Resource.Layout.EquipmentLoadViewRow, null);

            var equipmentTypeDescriptionTextView = view.FindViewById<TextView>(Resource.Id.transactionEquipmentTypeDescriptionTextView);
            var serialNumberTextView = view.FindViewById<TextView>(Resource.Id.transactionSerialNumberTextView);
            if (this.equipmentLoadList[position].EquipmentTypeID != null)
            {
                long equipmentTypeID = (long)this.equipmentLoadList[position].EquipmentTypeID;
                // One database lookup per row on each bind. A type ID with no matching
                // EquipmentType row shows empty text.
                EquipmentType equipmentType = DataAccess.Database.Find<EquipmentType>(row => row.ID == equipmentTypeID);

                // Shown as "[Code] Description", e.g. Code "TR" and Description "Trailer" gives
                // "[TR] Trailer".
                equipmentTypeDescriptionTextView.Text = equipmentType == null ? string.Empty : "[" + equipmentType.Code + "] " + equipmentType.Description;
            }
            else
            {
                // Cleared explicitly so a recycled row does not keep the previous item's type
                // text.
                equipmentTypeDescriptionTextView.Text = string.Empty;
            }

            serialNumberTextView.Text = this.equipmentLoadList[position].SerialNumber;

            return view;
        }
    }
}
