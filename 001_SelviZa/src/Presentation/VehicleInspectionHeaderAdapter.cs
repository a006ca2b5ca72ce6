/*
 * Feeds a spinner with the vehicle inspection headers whose form IDs appear in the morning or
 * afternoon inspection list of the current truck's class. The constructor does all the loading
 * once, and GetView shows each header's Description in the platform's simple drop-down item.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Views;
using Android.Widget;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
	public class VehicleInspectionHeaderAdapter : BaseAdapter<VehicleInspectionHeader>
	{
		Activity context;
        List<VehicleInspectionHeader> headerList = new List<VehicleInspectionHeader>();

        public VehicleInspectionHeaderAdapter(Activity context, VehicleInspectionType type)
			: base()
		{
			this.context = context;

            // The column is chosen by inspection type, and its single text value is split on '\r'
            // only. A null result, such as no truck matching TodaysRouteSettings.TruckID, yields
            // an empty array and so an empty adapter.
            string[] formList = DataAccess.Database.ExecuteScalar<string>("SELECT tc." + (type == VehicleInspectionType.Morning ? "MorningVehicleInspectionList" : "AfternoonVehicleInspectionList")
                                                                         + " FROM TruckClass tc LEFT JOIN Truck t ON t.TruckClassID == tc.ID WHERE t.ID = ?",
                                                                         new object[] { DataAccess.TodaysRouteSettings.TruckID })?.Split('\r') ?? new string[0];
            
            headerList = DataAccess.Database.Table<VehicleInspectionHeader>().ToList();

			// Trim strips the '\n' left by a "\r\n" separator, so "A\r\nB" matches FormIds "A" and
			// "B". The table's order is kept, not the order of the form list.
			headerList = headerList.Where(d => formList.Any(dt => dt.Trim() == d.FormId)).ToList();
		}

        public override VehicleInspectionHeader this[int position]
        {
            get { return headerList[position]; }
        }

		public override int Count
		{
			get { return headerList.Count; }
		}

        public override long GetItemId(int position)
        {
            return headerList[position].ID;
        }

		/// <summary>
		/// FindIndex gives -1 when no header has that ID.
		/// </summary>
		public int IndexOf(long inspectionHeaderId)
		{
			return headerList.FindIndex(d => d.ID == inspectionHeaderId);
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView ?? context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleSpinnerDropDownItem, null);

			view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = headerList[position].Description;

			return view;
		}
	}
}
