/*
 * Feeds a list view the propane inspection rows stored for one customer stop. The rows are queried
 * once when the adapter is built and sorted by date with the latest first, so a later inspection
 * shows only in a new adapter. Each row shows the inspection time, the route, the employee and a
 * localized passed or failed label.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Adapter
{
    /// <summary>
    /// The customer stop's past propane inspections, newest first.
    /// </summary>
    public class PropaneInspectionHistoryAdapter : BaseAdapter<PropaneInspectionHistory>
    {
        private Activity activity;
        private List<PropaneInspectionHistory> history;

        public PropaneInspectionHistoryAdapter(Activity activity, long customerStopId)
        {
            this.activity = activity;
            // The query runs on the constructor's thread. An unknown stop id gives an empty list
            // and a Count of zero.
            history = DataAccess.Database.Table<PropaneInspectionHistory>().Where(d => d.CustomerStopID == customerStopId).OrderByDescending(d => d.Date).ToList();
        }

        public override PropaneInspectionHistory this[int position] => history[position];

        public override int Count => history.Count;

        public override long GetItemId(int position)
        {
            return history[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row keeps its old texts, so all four fields below are set on every call.
            View view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.DriverInstructionsPropaneInspectionHistoryRow, parent, false);
            view.FindViewById<TextView>(Resource.Id.lblDateTime).Text = history[position].Date.ToString("g");
            view.FindViewById<TextView>(Resource.Id.lblRoute).Text = history[position].Route;
            view.FindViewById<TextView>(Resource.Id.txtEmployeeName).Text = history[position].EmployeeName;
            view.FindViewById<TextView>(Resource.Id.lblPassedFailed).Text = activity.GetString(history[position].Passed ? Resource.String.Passed : Resource.String.Failed);
            return view;
        }
    }
}
