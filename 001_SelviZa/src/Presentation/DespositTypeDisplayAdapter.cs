/*
 * Shows the current stop's deposit list as rows of type description, on-hand quantity and returned
 * quantity. The adapter holds no list of its own. The indexer, Count, GetItemId and GetView each
 * read DepositListItems from the shared QuickEntryInvoice instance at the moment they are called.
 * The rows therefore reflect that collection as it stands whenever the ListView asks. Item IDs are
 * the DepositTypeID rather than the row position.
 */
namespace SelviZa.Presentation
{
    using Android.App;
    using Android.Views;
    using Android.Widget;

    using SelviZa.Common.DataLayer.Data;

    /// <summary>
    /// Represents an adapter to deposits.
    /// </summary>
    public class DespositTypeDisplayAdapter : BaseAdapter<CustomerDepositListItem>
    {
        Activity activity;

        public DespositTypeDisplayAdapter(Activity activity)
        {
            this.activity = activity;
        }

        public override CustomerDepositListItem this[int position]
        {
            get { return QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.DepositListItems[position]; }
        }

        public override int Count
        {
            get { return QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.DepositListItems.Count; }
        }

        public override long GetItemId(int position)
        {
            return QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.DepositListItems[position].DepositTypeID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;

            // A recycled row is reused as is. All three text fields are overwritten below, so no
            // values from a previous item remain.
            if (view == null)
            {
                view = this.activity.LayoutInflater.Inflate(Resource.Layout.DepositScreenRow, parent, false);
            }

            // Set the DepositTypeDescription.
            view.FindViewById<TextView>(Resource.Id.txtDepositType).Text = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.DepositListItems[position].DepositTypeDescription;

            // Set the OnHand.
            view.FindViewById<TextView>(Resource.Id.txtOnHand).Text = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.DepositListItems[position].OnHandQuantity.ToString();

            // Set the Returned.
            view.FindViewById<TextView>(Resource.Id.txtReturned).Text = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.DepositListItems[position].ReturnedQuantity.ToString();

            return view;
        }
    }
}
