/*
 * Shows one piece of equipment, chosen by the EquipmentID intent extra, with its service history
 * newest first, and pops up a record's notes on a long press. OnCreate loads the equipment and
 * overlays the location from the current stop's pending equipment change. It then fills the header
 * and builds the adapter through ShowData, and attaches the adapter to the list. The adapter holds
 * the history list and, for each row, looks up the service description from the database as the
 * row is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.Common.DataLayer.Data;
using Android.Content;
using Android.App;
using Android.OS;
using SelviZa.Common.DataLayer.Utility;
namespace SelviZa.Presentation
{
	[Activity(Label = "@string/EquipmentServiceHistoryActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	[MangoMobileActivity(TitleResourceId = Resource.String.EquipmentServiceHistoryActivity)]
	public class EquipmentServiceHistoryActivity : MangoMobileActivity
	{
		Android.Widget.ListView lstEquipmentInformation;
		/// <summary>
		/// Starts empty so the adapter still gets a list, showing no rows, when the equipment is
		/// not found.
		/// </summary>
		List<EquipmentServiceHistory> equipmentHistory = new List<EquipmentServiceHistory>();
		Equipment equipment;
		EquipmentServiceHistoryAdapter adapter;
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.EquipmentServiceHistoryActivity);
			long equipmentID = this.Intent.GetLongExtra("EquipmentID", 0L);
			equipment = DataAccess.Database.Find<Equipment>(equipmentID);
			// Location is taken from the current stop's pending equipment change, if one exists,
			// so the screen shows the latest location and not the stored one. The lookup is
			// skipped when equipment is not found, and ShowData handles the missing equipment.
			CustomerEquipmentChange ce = equipment == null ? null : QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipmentChange.Find(find => find.EquipmentID == equipment.ID);
			if (ce != null)
			{
				// Changes only the loaded object in memory; nothing here saves it back.
				equipment.Location = ce.Location;
			}
			
			lstEquipmentInformation = FindViewById<Android.Widget.ListView>(Resource.Id.lstEquipmentInformation);
			// ShowData must run before the adapter is assigned, because it is what creates the
			// adapter.
			ShowData();
			lstEquipmentInformation.Adapter = adapter;
			lstEquipmentInformation.ChoiceMode = Android.Widget.ChoiceMode.Single;
			lstEquipmentInformation.FastScrollEnabled = true;
			lstEquipmentInformation.SetSelector(Resource.Drawable.highlight_selector);

			lstEquipmentInformation.ItemLongClick += lstEquipmentInformation_ItemLongClick;
		}
		void lstEquipmentInformation_ItemLongClick(object sender, Android.Widget.AdapterView.ItemLongClickEventArgs e)
		{
			Dialog dialog = new AlertDialog.Builder(this)
				.SetTitle(Resource.String.Notes)
				.SetMessage(adapter[e.Position].Comments == null ? "" : adapter[e.Position].Comments)

				.SetPositiveButton(Resource.String.Ok, (alertDialogSender, alertDialogEventArgs) =>
					{
					})
				.Create();

			dialog.Show();
		}

		void ShowData()
		{
			if (equipment != null)
			{
				FindViewById<Android.Widget.TextView>(Resource.Id.tvEquipmentSerialNumber).Text = equipment.SerialNumber;
				FindViewById<Android.Widget.TextView>(Resource.Id.tvEquipmentTypeDescription).Text = EquipmentType.GetDescription(equipment.EquipmentTypeID);
				FindViewById<Android.Widget.TextView>(Resource.Id.tvEquipmentStyleDescription).Text = EquipmentStyle.GetDescription(equipment.EquipmentStyleID);
				FindViewById<Android.Widget.TextView>(Resource.Id.tvEquipmentModel).Text = equipment.Model;

				// Sorted by Date descending so the latest record becomes row 0; this query runs
				// once each time the screen is created.
				equipmentHistory = DataAccess.Database.Table<EquipmentServiceHistory>().Where(find => find.EquipmentID == equipment.ID).OrderByDescending(order => order.Date).ToList();
			}

			adapter = new EquipmentServiceHistoryAdapter(this, equipmentHistory);

		}
	}

	/// <summary>
	/// Read-only list adapter over a caller-supplied list; it keeps the reference, so Count and the
	/// rows follow that list's contents.
	/// </summary>
	public class EquipmentServiceHistoryAdapter : Android.Widget.BaseAdapter<EquipmentServiceHistory>
	{
		private List<EquipmentServiceHistory> equipmentServiceHistory;
		private Activity activity;

		public EquipmentServiceHistoryAdapter(Activity activity, List<EquipmentServiceHistory> equipmentServiceHistory)
			: base()
		{
			this.activity = activity;
			this.equipmentServiceHistory = equipmentServiceHistory;
		}

		public override EquipmentServiceHistory this[int position]
		{
			get { return equipmentServiceHistory[position]; }
		}

		public override int Count
		{
			get { return equipmentServiceHistory.Count; }
		}

		public override long GetItemId(int position)
		{
			// The row position doubles as the ID, so IDs are not stable if the list changes.
			return position;
		}

		public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
		{
			// Reuses a recycled row view when the list offers one and inflates a new row only
			// otherwise; every field is then set again so text from another row is not left
			// behind.
			var view = convertView != null ? convertView : this.activity.LayoutInflater.Inflate(Resource.Layout.EquipmentServiceHistoryRow, parent, false);
			var date = view.FindViewById<Android.Widget.TextView>(Resource.Id.tvDate);
			var description = view.FindViewById<Android.Widget.TextView>(Resource.Id.tvDescription);
			var comments = view.FindViewById<Android.Widget.TextView>(Resource.Id.tvComments);

			// A missing date shows as blank rather than reading Value.
			date.Text = equipmentServiceHistory[position].Date != null ? equipmentServiceHistory[position].Date.Value.ToShortDateString() : "";
			// One database lookup per row drawn, to turn the record's service ID into its
			// description.
			EquipmentService equipmentservice = DataAccess.Database.Find<EquipmentService>(equipmentServiceHistory[position].EquipmentServiceID);
			description.Text = equipmentservice.Description;
			comments.Text = equipmentServiceHistory[position].Comments == null ? "" : equipmentServiceHistory[position].Comments;

			return view;
		}
	}

}
