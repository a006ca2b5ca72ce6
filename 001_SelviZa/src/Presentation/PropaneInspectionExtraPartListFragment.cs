/*
 * Lists the extra parts held in PropaneInspectionActivity.PropaneExtraParts and offers add, edit
 * and delete for them; edit and delete are enabled only after a row is tapped. Add and edit open
 * PropaneInspectionExtraPartDetailFragment through SetFragment, with -1 or the checked row. The
 * detail fragment writes straight into the same list and returns through CloseSubStep. The row
 * adapter reads that list by reference, and GetData rebuilds the adapter after a delete.
 * PropaneInspectionManufacturerAdapter also lives here and feeds the manufacturer spinner of the
 * appliance detail screen.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

using SelviZa.Common.DataLayer.Data;

namespace SelviZa.Presentation
{
    [ActivityAttribute(ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]
    public class PropaneInspectionExtraPartListFragment : Fragment
    {
        /// <summary>
        /// Kept so the delete dialog can take its context from the inflated view.
        /// </summary>
        private View view;

        private PropaneInspectionExtraPartListFragmentRowAdapter extraPartAdapter;
        private ListView lstExtraParts;
        private ImageButton btnEdit;
        private ImageButton btnDelete;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            view = inflater.Inflate(Resource.Layout.PropaneInspectionExtraPartListFragment, container, false);

            lstExtraParts = view.FindViewById<ListView>(Resource.Id.lstExtraParts);

            lstExtraParts.FastScrollEnabled = true;
            lstExtraParts.ItemClick += lstExtraParts_ItemClick;
            // Single choice lets CheckedItemPosition identify the row the buttons act on.
            lstExtraParts.ChoiceMode = ChoiceMode.Single;
            lstExtraParts.SetSelector(Android.Resource.Color.HoloBlueLight);

            view.FindViewById<ImageButton>(Resource.Id.ibAdd).Click += btnAdd_Click;

            btnEdit = view.FindViewById<ImageButton>(Resource.Id.ibEdit);
            btnEdit.Click += btnEdit_Click;

            btnDelete = view.FindViewById<ImageButton>(Resource.Id.ibDelete);
            btnDelete.Click += btnDelete_Click;

            GetData();

            return view;
        }

        /// <summary>
        /// A new adapter loses the checked row, so both buttons are disabled until the next tap.
        /// The adapter gets the activity's list itself, not a copy, so it shows every change made
        /// to that list.
        /// </summary>
        private void GetData()
        {
            btnEdit.Enabled = false;
            btnDelete.Enabled = false;

            this.extraPartAdapter = new PropaneInspectionExtraPartListFragmentRowAdapter(Activity, ((PropaneInspectionActivity)Activity).PropaneExtraParts);
            lstExtraParts.Adapter = this.extraPartAdapter;
        }

        /// <summary>
        /// Any tapped row checks that row, which makes edit and delete usable.
        /// </summary>
        private void lstExtraParts_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            btnEdit.Enabled = true;
            btnDelete.Enabled = true;
        }



        /// <summary>
        /// -1 tells the detail fragment to append a new part on save.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            ((PropaneInspectionActivity)Activity).SetFragment(Resource.String.PropaneExtraParts, new PropaneInspectionExtraPartDetailFragment(-1), true);
        }

        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            if (lstExtraParts.CheckedItemPosition > -1)
            {
                // The position is read before ClearChoices, because clearing resets
                // CheckedItemPosition to -1.
                int index = lstExtraParts.CheckedItemPosition;
                lstExtraParts.ClearChoices();
                ((PropaneInspectionActivity)Activity).SetFragment(Resource.String.PropaneExtraParts, new PropaneInspectionExtraPartDetailFragment(index), true);
            }
        }
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (lstExtraParts.CheckedItemPosition > -1)
            {
                // Asks for confirmation first. The part at the checked position is removed only
                // when the user answers yes.
                var builder = new AlertDialog.Builder(view.Context)
                                             .SetMessage(GetString(Resource.String.str_deleteitem, new Java.Lang.Object[] { GetString(Resource.String.str_extraparts) }))
                                             .SetPositiveButton(Resource.String.str_yes, (alertDialogSender, alertDialogEventArgs) =>
                {
                    ((PropaneInspectionActivity)Activity).PropaneExtraParts.Remove(((PropaneInspectionActivity)Activity).PropaneExtraParts[lstExtraParts.CheckedItemPosition]);
                    // Rebuilds the list so the removed row disappears and the buttons are disabled
                    // again.
                    GetData();
                })
                                             .SetNegativeButton(Resource.String.str_no, (alertDialogSender, alertDialogEventArgs) => { })
                                             .SetCancelable(true);
                var dialog = builder.Create();

                dialog.Show();
            }
        }
    }

    /// <summary>
    /// Shows each extra part as a row with its serial number and comments. GetItemId returns the
    /// row position, because parts are edited by position.
    /// </summary>
    public class PropaneInspectionExtraPartListFragmentRowAdapter : Android.Widget.BaseAdapter<SelviZa.Common.DataLayer.Data.TransactionPropaneInspectionExtraPart>
    {
        public PropaneInspectionExtraPartListFragmentRowAdapter(Activity activity, List<SelviZa.Common.DataLayer.Data.TransactionPropaneInspectionExtraPart> extraPartList)
        {
            this.activity = activity;
            this.extraPartList = extraPartList;
        }

        private Activity activity;
        private List<SelviZa.Common.DataLayer.Data.TransactionPropaneInspectionExtraPart> extraPartList;

        public override SelviZa.Common.DataLayer.Data.TransactionPropaneInspectionExtraPart this[int position]
        {
            get { return extraPartList[position]; }
        }

        public override int Count
        {
            get { return extraPartList.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses the recycled row when Android supplies one, and otherwise inflates the
            // four-row generic layout.
            View view = convertView ?? activity.LayoutInflater.Inflate(
                Resource.Layout.ListItemGenericRow4, null);

            view.FindViewById<TextView>(Resource.Id.txtRow1).Text = extraPartList[position].SerialNumber;
            view.FindViewById<TextView>(Resource.Id.txtRow2).Text = extraPartList[position].Comments;

            return view;
        }
    }

    /// <summary>
    /// Edits one extra part in the activity's list. The index is its position, or -1 for a new
    /// part.
    /// </summary>
    public class PropaneInspectionExtraPartDetailFragment : Fragment
    {
        // Android recreates a fragment through this constructor; the activity then shows its
        // first step again.
        public PropaneInspectionExtraPartDetailFragment()
        {
        }

        public PropaneInspectionExtraPartDetailFragment(int index)
        {
            this.index = index;
        }

        private int index = -1;

        private EditText txtSerialNumber;
        private EditText txtComments;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = inflater.Inflate(Resource.Layout.PropaneInspectionExtraPartDetailFragment, container, false);

            ((ImageButton)view.FindViewById(Resource.Id.ibSave)).Click += btnSave_Click;

            this.txtSerialNumber = view.FindViewById<EditText>(Resource.Id.txtSerialNumber);

            this.txtComments = view.FindViewById<EditText>(Resource.Id.txtComments);

            // An existing part fills both fields. A new part starts with them empty.
            if (index > -1)
            {
                this.txtSerialNumber.Text = ((PropaneInspectionActivity)Activity).PropaneExtraParts[index].SerialNumber;
                this.txtComments.Text = ((PropaneInspectionActivity)Activity).PropaneExtraParts[index].Comments;
            }

            return view;
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // A new part is appended on save and index then points at it, so saving again updates
            // the same entry.
            if (index < 0)
            {
                ((PropaneInspectionActivity)Activity).PropaneExtraParts.Add(new TransactionPropaneInspectionExtraPart());
                index = ((PropaneInspectionActivity)Activity).PropaneExtraParts.Count - 1;
            }

            ((PropaneInspectionActivity)Activity).PropaneExtraParts[index].SerialNumber = this.txtSerialNumber.Text;
            ((PropaneInspectionActivity)Activity).PropaneExtraParts[index].Comments = this.txtComments.Text;

            ((PropaneInspectionActivity)Activity).CloseSubStep();
        }
    }
    /// <summary>
    /// Feeds the manufacturer spinner with code/description rows. GetItemId returns the
    /// manufacturer ID, which lets the appliance screen recognise the long.MaxValue "OTHER" entry
    /// from the selection event.
    /// </summary>
    public class PropaneInspectionManufacturerAdapter : Android.Widget.BaseAdapter<SelviZa.Common.DataLayer.Data.Manufacturer>
    {
        public PropaneInspectionManufacturerAdapter(Activity activity, System.Collections.Generic.List<SelviZa.Common.DataLayer.Data.Manufacturer> manufacturer)
        {
            context = activity;
            this.manufacturer = manufacturer;
        }

        private System.Collections.Generic.List<SelviZa.Common.DataLayer.Data.Manufacturer> manufacturer;
        private Activity context;

        public override int Count
        {
            get { return manufacturer.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return manufacturer[position].ToString();
        }

        public override long GetItemId(int position)
        {
            return manufacturer.ElementAt(position).ID;
        }

        public override Manufacturer this[int position]
        {
            // Returns null instead of throwing for positions outside the list.
            get { return (position > -1 && position < manufacturer.Count) ? manufacturer[position] : null; }
        }

        /// <summary>
        /// Reuses convertView when given. The drop-down and closed views use the same two-line
        /// layout.
        /// </summary>
        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            View view = (convertView == null ? context.LayoutInflater.Inflate(Resource.Layout.SpinnerDoubleItem, parent, false) : convertView);

            view.FindViewById<TextView>(Resource.Id.txtRow1).Text = manufacturer[position].Code;
            view.FindViewById<TextView>(Resource.Id.txtRow2).Text = ((string)manufacturer[position].Description).ToString();

            return view;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = (convertView == null ? context.LayoutInflater.Inflate(Resource.Layout.SpinnerDoubleItem, parent, false) : convertView);

            view.FindViewById<TextView>(Resource.Id.txtRow1).Text = manufacturer[position].Code;
            view.FindViewById<TextView>(Resource.Id.txtRow2).Text = ((string)manufacturer[position].Description).ToString();

            return view;
        }
    }
}
