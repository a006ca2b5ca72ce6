/*
 * Lists equipment that can still be loaded and returns the one the user picks to the caller.
 * OnCreate fills a type spinner with an "All" entry ahead of the stored types and restores the
 * last type filter. OnStart triggers the first load, and later loads come from the sort headers or
 * a spinner change, all through LoadData. LoadData shows a progress dialog and runs the query and
 * sort on a background thread, then posts the rows to the adapter on the UI thread. Tapping a row
 * enables Add, which returns the row's serial number, ID and type ID as an Ok result.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data;
using System.Linq;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using System.Threading;

namespace SelviZa
{
	[Activity(Label = "@string/EquipmentLoadActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	[MangoMobileActivity(TitleResourceId = Resource.String.EquipmentLoadActivity)]
	public class EquipmentLoadListActivity : MangoMobileActivity
	{
		/// <summary>
		/// OnStart runs again whenever the activity comes back to the foreground, so this flag
		/// limits the automatic load to once per instance.
		/// </summary>
		bool loadedData = false;
		/// <summary>
		/// Static, so it outlives this instance: btnAdd_Click stores the picked row, and the next
		/// list scrolls back to it.
		/// </summary>
		static int lastEquipmentListIndex = -1;
		EquipmentLoadListAdapter equipmentLoadListAdapter = null;
		List<EquipmentWithType> equipmentList;
		ListView lstEquipment;
		ImageButton btnAdd;
		ImageView ivSerialNumbereSort;
		ImageView ivEquipmentTypeSort;
		ImageView ivBinLocationSort;
		/// <summary>
		/// Holds the column last sorted ascending, or -1 after a descending sort, so LoadData can
		/// tell when to reverse the order.
		/// </summary>
		int lastSort = -1;
		/// <summary>
		/// Static type filter shared by instances; -1 means all types, otherwise it is an equipment
		/// type ID.
		/// </summary>
		static long lastTypeFilter = -1;
		Spinner spnEquipmentType;
		EquipmentTypeAdapter equipmentTypeAdapter;
		/// <summary>
		/// Static lock, so background loads from overlapping LoadData calls run their query and
		/// sort one at a time.
		/// </summary>
		static object lockObject = new object();

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.EquipmentLoadList);

			var btnSortSerialNumber = FindViewById<TextView>(Resource.Id.btnSortSerial);
			btnSortSerialNumber.Click += (object sender, EventArgs e) =>
			{
				LoadData(0);
			};

			var btnSortEquipmentType = FindViewById<TextView>(Resource.Id.btnSortEquipmentType);
			btnSortEquipmentType.Click += (object sender, EventArgs e) =>
			{
				LoadData(1);
			};

			var btnSortBinLocation = FindViewById<TextView>(Resource.Id.btnSortBinLocation);
			btnSortBinLocation.Click += (object sender, EventArgs e) =>
			{
				LoadData(2);
			};

			ivSerialNumbereSort = FindViewById<ImageView>(Resource.Id.ivSerialNumberSort);
			ivEquipmentTypeSort = FindViewById<ImageView>(Resource.Id.ivEquipmentTypeSort);
			ivBinLocationSort = FindViewById<ImageView>(Resource.Id.ivBinLocationSort);

			// The "All" entry is given Code "*" and ID 0 and put at position 0; LoadData
			// recognises it by its code, not its ID.
			var tempEquipmentType = DataAccess.Database.Table<EquipmentType>().OrderBy(d => d.Code).ToList();
			var eqpTypeSelectAll = new EquipmentType();
			eqpTypeSelectAll.Code = "*";
			eqpTypeSelectAll.Description = GetString(Resource.String.All);
			eqpTypeSelectAll.ID = 0;

			tempEquipmentType.Insert(0, eqpTypeSelectAll);

			spnEquipmentType = FindViewById<Spinner>(Resource.Id.spnEquipmentType);
			equipmentTypeAdapter = new EquipmentTypeAdapter(this, tempEquipmentType);
			spnEquipmentType.Adapter = equipmentTypeAdapter;

			// Selects the spinner entry whose ID matches the filter saved by an earlier instance.
			if (lastTypeFilter > -1)
			{
				spnEquipmentType.SetSelection(tempEquipmentType.IndexOf(tempEquipmentType.Where(d => d.ID == lastTypeFilter).FirstOrDefault()));
			}

			spnEquipmentType.ItemSelected += spnEquipmentType_ItemSelected;
		}

		void spnEquipmentType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			LoadData(lastSort);
		}

		protected override void OnStart()
		{
			base.OnStart();

			// Sort type 0 gives the first load ascending by serial number.
			if (!loadedData)
			{
				loadedData = true;
				LoadData(0);
			}
		}

		/// <summary>
		/// sortType 0 sorts by serial number, 1 by type text, and any other value by bin location.
		/// If the same column was last sorted ascending, this call sorts descending and resets
		/// lastSort to -1. For example, tapping serial after the first load gives descending order,
		/// and a third tap gives ascending again.
		/// </summary>
		void LoadData(int sortType)
		{
			ProgressDialog progressDialog = null;

			try
			{
				progressDialog = new ProgressDialog(this);
				progressDialog.SetCancelable(false);
				progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
				progressDialog.Indeterminate = true;
				progressDialog.SetMessage(GetString(Resource.String.LoadingDataWait));
				progressDialog.Show();

				equipmentList = new List<EquipmentWithType>();
				equipmentLoadListAdapter = new EquipmentLoadListAdapter(this, equipmentList);
				lstEquipment = FindViewById<ListView>(Resource.Id.lstEquipment);
				lstEquipment.FastScrollEnabled = true;
				lstEquipment.ChoiceMode = ChoiceMode.Single;
				lstEquipment.SetSelector(Resource.Drawable.ListSelector);

				lstEquipment.ItemClick += lstEquipment_ItemClick;
				lstEquipment.Adapter = equipmentLoadListAdapter;

				btnAdd = FindViewById<ImageButton>(Resource.Id.btnAdd);
				// Add stays disabled until a row of the rebuilt list is clicked.
				btnAdd.Enabled = false;
				btnAdd.Click += btnAdd_Click;

				var selectedEquipmentType = equipmentTypeAdapter[spnEquipmentType.SelectedItemPosition];
				// The "*" entry maps to -1, meaning no type filter; any other entry filters by its
				// ID.
				long typeFilterId = selectedEquipmentType.Code == "*" ? -1 : selectedEquipmentType.ID;

				// Saved in the static field so the next instance opens with the same spinner
				// choice.
				lastTypeFilter = typeFilterId;

				// The database query and the sort run off the UI thread; every change to views or
				// to the adapter's list is posted back with RunOnUiThread.
				new Thread(new ThreadStart(delegate
				{
					lock (lockObject)
					{
						try
						{
							RunOnUiThread(() =>
							{
								equipmentList.Clear();
								equipmentLoadListAdapter.NotifyDataSetChanged();
							});

							List<EquipmentType> tempEquipmentTypeList = DataAccess.Database.Table<EquipmentType>().ToList();
							// Keeps equipment that is not owned, has no customer stop, and matches
							// the type filter unless it is -1. It then drops any ID that already
							// has an EquipmentLoad row; that table is read again for each
							// candidate. The type text is built as "[Code] Description", for
							// example "[AB] Tank", or null when no type matches.
							var tempEquipmentWithTypeList = DataAccess.Database.Table<Equipment>().Where(row => row.Owned == false && row.CustomerStopID == null && (typeFilterId == -1 || row.EquipmentTypeID == typeFilterId)).ToList()
								.Where(row1 => DataAccess.Database.Table<EquipmentLoad>().ToList().Any(row2 => row2.EquipmentID.Value == row1.ID) == false)
								.Select(item => new EquipmentWithType
								{
									ID = item.ID,
									SerialNumber = item.SerialNumber,
									EquipmentTypeID = item.EquipmentTypeID,
									EquipmentType = tempEquipmentTypeList.Where(eqpType => eqpType.ID == item.EquipmentTypeID).Select(eqpType => "[" + eqpType.Code + "] " + eqpType.Description).FirstOrDefault(),
									BinLocation = item.BinLocation
								})
								.ToList();

							if (lastSort == sortType)
							{
								// Ties are broken by serial number in the same direction as the
								// main key.
								tempEquipmentWithTypeList = tempEquipmentWithTypeList.OrderByDescending(data => sortType == 0 ? data.SerialNumber : sortType == 1 ? data.EquipmentType : data.BinLocation).ThenByDescending(data => data.SerialNumber).ToList();
								lastSort = -1;
								SetSortIndicator(sortType, false);
							}
							else
							{
								tempEquipmentWithTypeList = tempEquipmentWithTypeList.OrderBy(data => sortType == 0 ? data.SerialNumber : sortType == 1 ? data.EquipmentType : data.BinLocation).ThenBy(data => data.SerialNumber).ToList();
								lastSort = sortType;
								SetSortIndicator(sortType, true);
							}

							RunOnUiThread(() =>
							{
								equipmentList.AddRange(tempEquipmentWithTypeList);
								equipmentLoadListAdapter.NotifyDataSetChanged();

								// Scrolls back to the last picked row. If the list has shrunk, the
								// index is clamped to the last row, so an index of 12 with 10 rows
								// becomes 9; the row is placed 100 pixels from the top.
								if (lastEquipmentListIndex > -1)
								{
									if (lastEquipmentListIndex >= equipmentList.Count)
									{
										lastEquipmentListIndex = equipmentList.Count - 1;
									}

									lstEquipment.SetSelectionFromTop(lastEquipmentListIndex, 100);
								}
							});
						}
						catch (Exception ex)
						{
							Logging.SetupLogging().Error(LoggingType.Debug, "Error loading equipment (1)", ex, true);
						}
						finally
						{
							// Runs in finally, so the non-cancelable dialog is closed even when
							// the load fails.
							progressDialog.Dismiss();
						}
					}
				})).Start();
			}
			catch (Exception ex)
			{
				Logging.SetupLogging().Error(LoggingType.Debug, "Error loading equipment (2)", ex, true);
			}
		}

		/// <summary>
		/// Hides all three arrows, then shows the one for sortType: upright for ascending, turned
		/// 180 degrees for descending. Any other sortType leaves all three hidden. The work is
		/// posted to the UI thread because LoadData calls this from its background thread.
		/// </summary>
		void SetSortIndicator(int sortType, bool ascending)
		{
			RunOnUiThread(() =>
			{
				ivSerialNumbereSort.Visibility = ViewStates.Invisible;
				ivEquipmentTypeSort.Visibility = ViewStates.Invisible;
				ivBinLocationSort.Visibility = ViewStates.Invisible;

				switch (sortType)
				{
					case 0:
						ivSerialNumbereSort.Visibility = ViewStates.Visible;
						ivSerialNumbereSort.Rotation = ascending ? 0 : 180;
						break;
					case 1:
						ivEquipmentTypeSort.Visibility = ViewStates.Visible;
						ivEquipmentTypeSort.Rotation = ascending ? 0 : 180;
						break;
					case 2:
						ivBinLocationSort.Visibility = ViewStates.Visible;
						ivBinLocationSort.Rotation = ascending ? 0 : 180;
						break;
				}
			});
		}

		void lstEquipment_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			btnAdd.Enabled = true;
		}

		void btnAdd_Click(object sender, EventArgs e)
		{
			// Kept in the static field so the next list can scroll back to this row.
			lastEquipmentListIndex = lstEquipment.CheckedItemPosition;
			EquipmentWithType data = equipmentLoadListAdapter[lstEquipment.CheckedItemPosition];

			Intent intent = new Intent();
			intent.PutExtra("SerialNumber", data.SerialNumber);
			intent.PutExtra("EquipmentID", data.ID);
			// -1 is sent when the equipment has no type.
			intent.PutExtra("EquipmentTypeID", data.EquipmentTypeID.HasValue ? data.EquipmentTypeID.Value : -1);
			SetResult(Result.Ok, intent);
			Finish();
		}
	}

	/// <summary>
	/// Spinner adapter over the type list: the closed spinner shows only the code, and the
	/// drop-down shows code and description in the SpinnerStyle layout.
	/// </summary>
	public class EquipmentTypeAdapter : BaseAdapter<EquipmentType>
	{
		List<EquipmentType> items;
		Activity context;

		public EquipmentTypeAdapter(Activity context, List<EquipmentType> items) : base()
		{
			this.context = context;
			this.items = items;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override EquipmentType this[int position]
		{
			get
			{
				return items[position];
			}
		}

		public override int Count
		{
			get
			{
				return items.Count;
			}
		}

		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.SpinnerStyle, null);

			var txtCode = view.FindViewById<TextView>(Resource.Id.txtCode);
			var txtDescription = view.FindViewById<TextView>(Resource.Id.txtDescription);

			// The code is padded to at least 6 characters and the description to at least 30, so
			// the columns line up; longer values are not cut.
			txtCode.Text = items[position].Code.ToString().PadRight(6);
			txtDescription.Text = items[position].Description.PadRight(30);

			return view;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled convertView is reused, and a new row is inflated only when none is
			// supplied.
			var view = convertView ?? context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleDropDownItem1Line, null);

			var txtText = view.FindViewById<TextView>(Android.Resource.Id.Text1);
			txtText.Text = items[position].Code.ToString();

			return view;
		}
	}

	/// <summary>
	/// Holds the same list object the activity fills, so calling NotifyDataSetChanged after
	/// changing that list refreshes the ListView.
	/// </summary>
	public class EquipmentLoadListAdapter : BaseAdapter<EquipmentWithType>
	{
		List<EquipmentWithType> items;
		Activity context;

		public EquipmentLoadListAdapter(Activity context, List<EquipmentWithType> items) : base()
		{
			this.context = context;
			this.items = items;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override EquipmentWithType this[int position]
		{
			get
			{
				return items[position];
			}
		}

		public override int Count
		{
			get
			{
				return items.Count;
			}
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// Reuses convertView when given, and writes serial, type text and bin location into
			// the row each time.
			var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.EquipmentLoadListItem, null);
			view.FindViewById<TextView>(Resource.Id.txtSerialNumber).Text = items[position].SerialNumber;
			view.FindViewById<TextView>(Resource.Id.txtEquipmentType).Text = items[position].EquipmentType;
			view.FindViewById<TextView>(Resource.Id.txtBinLocation).Text = items[position].BinLocation;

			return view;
		}
	}
}
