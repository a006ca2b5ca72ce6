/*
 * Lists the work-time entries of the current stop on the shared invoice and lets the user add,
 * edit, delete and time them. ViewWorkTimeActivity builds a WorkTimeAdapter directly over the
 * stop's WorkTime list, so adapter changes are changes to that list. Add and edit open
 * WorkTimeActivity with extras, and OnActivityResult writes the returned extras into a new or
 * existing entry and recomputes the total. A one-minute timer redraws the list and the total so
 * running timers show their current elapsed hours. Each row's status button starts, stops, resumes
 * or clones that entry's timer, and WorkBillingCodeAdapter lists billing codes with an index
 * lookup by ID.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SelviZa.Common.Utilities;
using System.Globalization;
using System.Linq;
using Android.Graphics;
using System.Timers;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/WorkTimeActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.ViewWorkTimeActivity)]
    public class ViewWorkTimeActivity : SelviZaActivity
    {
        ImageButton btnAdd;
        ImageButton btnEdit, btnDelete;
        ListView lstWorkTime;
        /// <summary>
        /// Selected row index, with -1 meaning nothing is selected; Edit and Delete act only when
        /// it is zero or more.
        /// </summary>
        int position = -1;
        WorkTimeAdapter workTimeAdapter;
        TextView lblTotalHours;
        /// <summary>
        /// Raises Elapsed on a thread-pool thread, not the UI thread, so its handler has to marshal
        /// view updates.
        /// </summary>
        System.Timers.Timer hoursUpdateTimer;

        /// <summary>
        /// Picks the icon from the current stop's WorkTimeStatus: play when not set, pause for
        /// Hours, stop for Rate. Any other value leaves the button's image unchanged.
        /// </summary>
        public static void SetWorkTimeButtonImage(ImageButton button)
        {
            switch (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.WorkTimeStatus)
            {
                case WorkTimeClockStatus.NotSet:
                    button.SetImageResource(Resource.Drawable.ic_play_arrow_black_24dp);
                    break;
                case WorkTimeClockStatus.Hours:

                    button.SetImageResource(Resource.Drawable.ic_pause_black_24dp);
                    break;

                case WorkTimeClockStatus.Rate:
                    button.SetImageResource(Resource.Drawable.ic_stop_black_24dp);
                    break;
            }

        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.WorkTime);

            lstWorkTime = FindViewById<ListView>(Resource.Id.lstWorkTime);

            btnAdd = FindViewById<ImageButton>(Resource.Id.btnAdd);
            btnEdit = FindViewById<ImageButton>(Resource.Id.btnEdit);
            btnDelete = FindViewById<ImageButton>(Resource.Id.btnDelete);
            lblTotalHours = FindViewById<TextView>(Resource.Id.lblTotalHours);

            btnAdd.Click += BtnAdd_Click;

            // Edit and Delete start disabled and are enabled only once a row is tapped.
            btnEdit.Enabled = false;

            btnEdit.Click += btnEdit_Click;

            btnDelete.Enabled = false;
            btnDelete.Click += BtnDelete_Click;
            // The adapter stores this list reference, so AddItem and RemoveItem change the stop's
            // own entries.
            workTimeAdapter = new WorkTimeAdapter(this, QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.WorkTime);

            lstWorkTime.Adapter = workTimeAdapter;

            lstWorkTime.FastScrollEnabled = true;
            lstWorkTime.ItemClick += lstWorkTime_ItemClick;
            lstWorkTime.ItemLongClick += LstWorkTime_ItemLongClick;

            
            // Single choice mode with the border selector highlights the tapped row.
            lstWorkTime.ChoiceMode = ChoiceMode.Single;
            lstWorkTime.SetSelector(Resource.Drawable.border);

            // 1000 * 60 ms gives one tick per minute, and the timer keeps firing until it is
            // stopped.
            hoursUpdateTimer = new System.Timers.Timer(1000 * 60);
            hoursUpdateTimer.Elapsed += HoursUpdateTimer_Elapsed;
            hoursUpdateTimer.Start();
            // Runs after the adapter is attached because AddItem calls NotifyDataSetChanged on it.
            AddDefaultWorktTimeEntries();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (position >= 0)
            {
                EditWorkTime();
            }
        }

        /// <summary>
        /// Seeds one zero-hour entry for each WorkBilling row flagged CreateDefaultEntry, taking
        /// Rate from PercentOfCost. For example, two flagged codes give two rows. This happens only
        /// when the stop has no entries yet, so reopening the screen does not add duplicates.
        /// </summary>
        private void AddDefaultWorktTimeEntries()
        {
            if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.WorkTime.Count == 0)
            {
                var workBillings = DataAccess.Database.Table<WorkBilling>().Where(d => d.CreateDefaultEntry).ToArray();
                foreach (var item in workBillings)
                {
                    workTimeAdapter.AddItem(new TransactionWorkTime
                    {
                        Hours = 0m,
                        Rate = item.PercentOfCost,
                        WorkBillingCode = item.Code,
                        WorkBillingId = item.ID,
                        TransactionInvoiceHeaderGuid = QuickEntryInvoice.Instance.CustomerInvoice.Header.GUID
                    });
                }
            }
        }

        private void HoursUpdateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Both the adapter refresh and the label change touch views, so they must run on the
            // UI thread.
            RunOnUiThread(() =>
            {
                workTimeAdapter.NotifyStatusUpdated(); SetTotalHours();
            });
        }

        protected override void OnResume()
        {
            
            base.OnResume();
            // Recomputed on every resume so the total matches the time that has passed while the
            // screen was hidden.
            SetTotalHours();
        }

        /// <summary>
        /// Sums hours over the stop's entries. A running entry (start set, no end) counts elapsed
        /// time up to now, rounded to two decimals; every other entry counts its stored Hours.
        /// Example: one timer started 90 minutes ago gives 1.5, plus a finished entry of 2.25, for
        /// a total of 3.75.
        /// </summary>
        private void SetTotalHours()
        {
            lblTotalHours.Text = string.Format(GetString(Resource.String.TotalHours), QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.WorkTime
                .Sum(d =>
                {
                    if(d.StartTime.HasValue && !d.EndTime.HasValue)
                    {
                        return Math.Round(Convert.ToDecimal((DateHelper.CurrentTime - d.StartTime.Value).TotalHours), 2);
                    }
                    return d.Hours;
                }));
        }

        /// <summary>
        /// A long press selects the row and opens the editor straight away, without going through
        /// the button enabling done on a normal tap.
        /// </summary>
        private void LstWorkTime_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            position = e.Position;
            if (position >= 0)
            {
                EditWorkTime();
            }
        }

        private void lstWorkTime_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            position = e.Position;

            // A real row position is never negative, so a tap enables both buttons.
            btnDelete.Enabled = position >= 0;
            btnEdit.Enabled = position >= 0; ;
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            // The entry is captured before the dialog opens, so the Yes handler removes that
            // object even if the selection changes in between.
            if (position >= 0)
            {
                var entry = QuickEntryInvoice.Instance.CustomerInvoice.AllWorkTime[position];
                Dialog confirmDeleteDialog = new AlertDialog.Builder(this)
                    .SetMessage(string.Format(GetString(Resource.String.ConfirmDeleteWorkTime), entry.WorkBillingCode, entry.Hours))
                    .SetPositiveButton(Resource.String.yes, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        // Removing through the adapter takes the entry out of the list it wraps
                        // and redraws the view. The selection is then cleared so Edit and Delete
                        // cannot point at a row that no longer exists.
                        workTimeAdapter.RemoveItem(entry);
                        position = -1;
                        btnDelete.Enabled = false;
                        btnEdit.Enabled = false;
                    })
                    .SetNegativeButton(Resource.String.no, (alertDialogSender, alertDialogEventArgs) =>
                    {
                    })
                    .SetCancelable(false)
                    .Create();
                confirmDeleteDialog.Show();

            }
        }

        /// <summary>
        /// Sends the entry's fields to WorkTimeActivity. The btnEdit ID is the request code, so
        /// OnActivityResult can tell an edit from an add.
        /// </summary>
        private void EditWorkTime()
        {
            if (position >= 0)
            {

                var entry = QuickEntryInvoice.Instance.CustomerInvoice.AllWorkTime[position];

                var intent = new Intent(this, typeof(WorkTimeActivity));

                intent.PutExtra("EquipmentId", entry.EquipmentId);
                intent.PutExtra("Hours", (double)entry.Hours);
                intent.PutExtra("Rate", (double)0);
                intent.PutExtra("Edit", true);
                intent.PutExtra("WorkBillingId", entry.WorkBillingId);
                intent.PutExtra("EquipmentServiceId", entry.EquipmentServiceId);
                // Times travel as minute-precision "yyyyMMddHHmm" strings, which drops seconds, or
                // as an empty string when unset. OnActivityResult parses them back.
                intent.PutExtra("StartTime", entry.StartTime.HasValue ? entry.StartTime.Value.ToString("yyyyMMddHHmm") : "");
                intent.PutExtra("EndTime", entry.EndTime.HasValue ? entry.EndTime.Value.ToString("yyyyMMddHHmm") : "");
                intent.PutExtra("Comment", entry.Notes);
                StartActivityForResult(intent, Resource.Id.btnEdit);
            }
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // A fresh entry form with zero equipment, zero hours and blank times. The btnAdd ID is
            // the request code.
            var intent = new Intent(this, typeof(WorkTimeActivity));

            intent.PutExtra("EquipmentId", 0L);
            intent.PutExtra("Hours", (double)0);
            intent.PutExtra("TimeString", "");
            intent.PutExtra("Comment", "");
            intent.PutExtra("StartTime", "");
            intent.PutExtra("EndTime", "");
            StartActivityForResult(intent, Resource.Id.btnAdd);
        }

        /// <summary>
        /// Chooses a branch by request code, and only on Result.Ok. Cancelled or unknown results
        /// change no entry but still recompute the total at the end.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == Resource.Id.btnAdd && resultCode == Result.Ok)
            {
                var equipmentId = data.GetLongExtra("EquipmentID", 0);
                var rate = Convert.ToDecimal(data.GetDoubleExtra("Rate", 0));
                var hours = Convert.ToDecimal(data.GetDoubleExtra("Hours", 0));
                // When the extra is missing, the equipment service ID defaults to -1 and the other
                // IDs default to 0.
                var equipmentServiceId = data.GetLongExtra("EquipmentServiceId", -1);
                var workBillingId = data.GetLongExtra("WorkBillingId", 0);
                var equipmentServiceCode = data.GetStringExtra("EquipmentServiceCode");
                var serialNumber = data.GetStringExtra("SerialNumber");
                var workBillingCode = data.GetStringExtra("WorkBillingCode");
                // Comment falls back to an empty string so Notes is never null.
                var comment = data.GetStringExtra("Comment") ?? "";

                // New entries always start with no start or end time. Timing is only offered
                // through the prompt below.
                var entry = new TransactionWorkTime
                {
                    EquipmentId = equipmentId,
                    EquipmentServiceCode = equipmentServiceCode,
                    EquipmentServiceId = equipmentServiceId,
                    Hours = hours,
                    Rate = rate,
                    SerialNumber = serialNumber,
                    TransactionInvoiceHeaderGuid = QuickEntryInvoice.Instance.CustomerInvoice.Header.GUID,
                    WorkBillingCode = workBillingCode,
                    WorkBillingId = workBillingId,
                    StartTime = null,
                    EndTime = null,
                    Notes = comment
                };

                workTimeAdapter.AddItem(entry);

                // StartTime was just set to null, so the prompt appears whenever the returned
                // hours are zero. Yes stamps the current time, which turns the entry into a
                // running timer. Both answers redraw the list.
                if (!entry.StartTime.HasValue && entry.Hours == decimal.Zero)
                {

                    Dialog startHoursTime = new AlertDialog.Builder(this)
                        .SetMessage(string.Format(GetString(Resource.String.StartHoursTimer), workBillingCode))
                        .SetPositiveButton(Resource.String.yes, (alertDialogSender, alertDialogEventArgs) =>
                        {
                            entry.StartTime = DateHelper.CurrentTime;
                            workTimeAdapter.NotifyStatusUpdated();
                        })
                        .SetNegativeButton(Resource.String.no, (alertDialogSender, alertDialogEventArgs) =>
                        {

                            workTimeAdapter.NotifyStatusUpdated();
                        })
                        .Create();
                    startHoursTime.Show();


                }
            }
            else if (requestCode == Resource.Id.btnEdit && resultCode == Result.Ok)
            {

                // Reads the same extras as the add branch, plus the two time strings.
                var equipmentId = data.GetLongExtra("EquipmentID", 0);
                var rate = Convert.ToDecimal(data.GetDoubleExtra("Rate", 0));
                var hours = Convert.ToDecimal(data.GetDoubleExtra("Hours", 0));
                var equipmentServiceId = data.GetLongExtra("EquipmentServiceId", -1);
                var workBillingId = data.GetLongExtra("WorkBillingId", 0);
                var equipmentServiceCode = data.GetStringExtra("EquipmentServiceCode");
                var serialNumber = data.GetStringExtra("SerialNumber");
                var workBillingCode = data.GetStringExtra("WorkBillingCode");
                var comment = data.GetStringExtra("Comment") ?? "";

                var startTimeString = data.GetStringExtra("StartTime") ?? "";
                var endTimeString = data.GetStringExtra("EndTime") ?? "";

                // Updates the entry at the selected position in place rather than replacing it in
                // the list.
                var entry = workTimeAdapter[position];
                entry.EquipmentId = equipmentId;
                entry.EquipmentServiceCode = equipmentServiceCode;
                entry.EquipmentServiceId = equipmentServiceId;
                entry.Hours = hours;
                entry.Rate = rate;
                entry.SerialNumber = serialNumber;
                entry.WorkBillingCode = workBillingCode;
                entry.WorkBillingId = workBillingId;
                // A blank string clears the time. Otherwise the value is read as UTC and kept in
                // UTC. ParseExact throws if a non-blank string does not match "yyyyMMddHHmm".
                entry.StartTime = string.IsNullOrWhiteSpace(startTimeString) ? null : new DateTime?(
                    DateTime.ParseExact(startTimeString, "yyyyMMddHHmm",CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal));
                entry.EndTime = string.IsNullOrWhiteSpace(endTimeString) ? null : new DateTime?(
                    DateTime.ParseExact(endTimeString, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal));
                entry.Notes = comment;
                // The entry was already changed in place, so this call only redraws the list.
                workTimeAdapter.UpdateItem(entry);
            }

            // Reached after every result, so the total reflects any add or edit.
            SetTotalHours();
        }
    }

    /// <summary>
    /// Adapter over the caller's TransactionWorkTime list. It holds that list reference, so its
    /// edits are visible to every other holder of the list.
    /// </summary>
    public class WorkTimeAdapter : BaseAdapter<TransactionWorkTime>
    {
        Activity activity;
        List<TransactionWorkTime> workTimeEntries;

        public WorkTimeAdapter(Activity activity, List<TransactionWorkTime> workTimeList) : base()
        {
            this.activity = activity;
            workTimeEntries = workTimeList;
        }
        public override TransactionWorkTime this[int position]
        {
            get
            {
                return workTimeEntries[position];
            }
        }

        public override int Count
        {
            get
            {
                return workTimeEntries.Count;
            }
        }

        public override long GetItemId(int position)
        {
            // A position past the end returns -1 instead of throwing.
            if (position >= workTimeEntries.Count)
                return -1;

            return workTimeEntries[position].ID;
        }

        public void RemoveItem(TransactionWorkTime item)
        {
            workTimeEntries.Remove(item);
            NotifyDataSetChanged();
        }

        public void AddItem(TransactionWorkTime item)
        {
            workTimeEntries.Add(item);
            NotifyDataSetChanged();
        }

        public void NotifyStatusUpdated()
        {
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Binds one entry to a WorkTimeDetail row, reusing a recycled view when the list supplies
        /// one.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            if (view == null) // otherwise create a new one
                view = activity.LayoutInflater.Inflate(Resource.Layout.WorkTimeDetail, parent, false);

            var workTime = workTimeEntries[position];

            var workBillingName = workTime.WorkBillingCode;
            
            view.FindViewById<TextView>(Resource.Id.lblWorkBilling).Text = workBillingName;

            var imgStatus = view.FindViewById<ImageButton>(Resource.Id.imgStatus);

            // The tag stores the row position so the shared click listener can find its entry.
            imgStatus.Tag = position;
            // Hours status shows pause, Rate shows stop, and every other status shows play.
            switch (workTime.Status)
            {
                case WorkTimeClockStatus.Hours:

                    imgStatus.SetImageResource(Resource.Drawable.ic_pause_black_24dp);
                    break;

                case WorkTimeClockStatus.Rate:
                    imgStatus.SetImageResource(Resource.Drawable.ic_stop_black_24dp);
                    break;
                default:
                    imgStatus.SetImageResource(Resource.Drawable.ic_play_arrow_black_24dp);
                    break;
            }
            imgStatus.Background = null;
            // A new listener is attached on each bind. It reads the position from the tag at click
            // time.
            imgStatus.SetOnClickListener(new ButtonClickListener(this));

            // The start label shows HH:mm, or the hoursRequired text when no start time is set.
            view.FindViewById<TextView>(Resource.Id.lblStartTime).Text = workTime.StartTime.HasValue ? workTime.StartTime.Value.ToString("HH:mm") : activity.GetString(Resource.String.hoursRequired);

            // The end label shows HH:mm when stopped, the stopTimer prompt while running, and
            // nothing when never started.
            view.FindViewById<TextView>(Resource.Id.lblEndTime).Text = workTime.EndTime.HasValue ? workTime.EndTime.Value.ToString("HH:mm") : workTime.StartTime.HasValue ? activity.GetString(Resource.String.stopTimer) : "";
            view.FindViewById<TextView>(Resource.Id.lblSerialNumber).Text = String.IsNullOrWhiteSpace(workTime.SerialNumber) ? "" : string.Format(activity.GetString(Resource.String.SerialNumberWithValues), workTime.SerialNumber);
            view.FindViewById<TextView>(Resource.Id.lblEquipmentService).Text = String.IsNullOrWhiteSpace(workTime.EquipmentServiceCode) ? "" : string.Format(activity.GetString(Resource.String.EquipmentServiceWithValue), workTime.EquipmentServiceCode);
            // In NotSet status, zero hours shows the HoursNotSet text and any other value shows
            // the stored hours. In Hours status it shows live elapsed time from StartTime, so
            // StartTime must be set in that status; for example, a start 45 minutes ago shows
            // 0.75. Any other status shows the stored Hours.
            view.FindViewById<TextView>(Resource.Id.lblHours).Text = workTime.Status == WorkTimeClockStatus.NotSet ? (workTime.Hours == 0 ? activity.GetString(Resource.String.HoursNotSet) : string.Format(activity.GetString(Resource.String.hoursWith2Decimals), workTime.Hours)) :
                string.Format(activity.GetString(Resource.String.hoursWith2Decimals), workTime.Status == WorkTimeClockStatus.Hours ? Convert.ToDecimal(Math.Round((DateHelper.CurrentTime - workTime.StartTime.Value).TotalHours, 2)) : workTime.Hours);

            return view;
        }

        internal void UpdateItem(TransactionWorkTime entry)
        {
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Moves a row's timer along its states when its status button is tapped: not started to
        /// running, running to stopped, and stopped to a choice dialog.
        /// </summary>
        private class ButtonClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private WorkTimeAdapter adapter;

            public ButtonClickListener(WorkTimeAdapter adapter)
            {
                this.adapter = adapter;
            }

            public void OnClick(View v)
            {
                var position = (int)v.Tag;

                // Entries are mutable objects, so changes to this one show up in the adapter's
                // list directly.
                var timer = adapter[position];

                if (timer.StartTime.HasValue)
                {
                    if (timer.EndTime.HasValue)
                    {
                        // For a finished timer, Resume clears EndTime so the entry counts as
                        // running again. Create New adds a copy that starts now, keeps the
                        // billing, equipment and rate fields, and leaves Hours unset. OK only
                        // redraws.
                        Dialog confirmQuit = new AlertDialog.Builder(adapter.activity)
                            .SetMessage(string.Format(adapter.activity.GetString(Resource.String.ConfirmWorkBillingIncreaseTimer), timer.WorkBillingCode))
                            .SetPositiveButton(Resource.String.ResumeTimer, (alertDialogSender, alertDialogEventArgs) =>
                            {
                                timer.EndTime = null;

                                adapter.NotifyStatusUpdated();
                            })
                            .SetNeutralButton(Resource.String.CreateNewTimer, (alertDialogSender, alertDialogEventArgs) =>
                            {
                                adapter.AddItem(new TransactionWorkTime
                                {
                                    EquipmentId = timer.EquipmentId,
                                    EquipmentServiceCode = timer.EquipmentServiceCode,
                                    EquipmentServiceId = timer.EquipmentServiceId,
                                    Rate = timer.Rate,
                                    SerialNumber = timer.SerialNumber,
                                    StartTime = DateHelper.CurrentTime,
                                    TransactionInvoiceHeaderGuid = timer.TransactionInvoiceHeaderGuid,
                                    WorkBillingCode = timer.WorkBillingCode,
                                    WorkBillingId = timer.WorkBillingId
                                });
                            })
                            .SetNegativeButton(Resource.String.ok, (alertDialogSender, alertDialogEventArgs) =>
                            {
                                adapter.NotifyStatusUpdated();
                            })
                            .Create();
                        confirmQuit.Show();
                    }
                    else
                    {
                        // Stops a running timer and stores the elapsed hours rounded to two
                        // decimals. For example, 1 h 20 min gives 1.33.
                        timer.EndTime = DateHelper.CurrentTime;
                        timer.Hours = Math.Round(Convert.ToDecimal((timer.EndTime.Value - timer.StartTime.Value).TotalHours), 2);
                    }
                }
                else if (timer.Hours.Equals(decimal.Zero))
                {
                    // Reached only when there is no start time and Hours is zero. An entry with
                    // manually entered hours and no start time falls through unchanged.
                    timer.StartTime = DateHelper.CurrentTime;
                }

                // Redraws after every branch. The dialog branch returns here at once, before the
                // user answers, and its buttons redraw again on their own.
                adapter.NotifyStatusUpdated();

            }
        }
    }


    /// <summary>
    /// Simple adapter over WorkBilling rows, showing code and description in the WorkBilling
    /// layout.
    /// </summary>
    public class WorkBillingCodeAdapter : BaseAdapter<WorkBilling>
    {
        Activity activity;
        List<WorkBilling> workBillingList = new List<WorkBilling>();

        public WorkBillingCodeAdapter(Activity activity, List<WorkBilling> workBilling)
        {

            // The passed list replaces the empty list created at the field, so a null argument
            // would leave the adapter with no list.
            workBillingList = workBilling;
            this.activity = activity;

        }
        public override WorkBilling this[int position]
        {
            get
            {
                return workBillingList[position];
            }
        }

        public override int Count
        {
            get
            {
                return workBillingList.Count;
            }
        }

        public override long GetItemId(int position)
        {
            // A position past the end yields 0 instead of throwing.
            long id = 0;
            if (position < workBillingList.Count)
            {
                id = workBillingList[position].ID;
            }
            return id;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            View view = convertView; // re-use an existing view, if one is available
            if (view == null) // otherwise create a new one
            {
                view = activity.LayoutInflater.Inflate(Resource.Layout.WorkBilling, parent, false);
            }

            var workBilling = workBillingList[position];
            view.FindViewById<TextView>(Resource.Id.lblCode).Text = workBilling.Code;
            view.FindViewById<TextView>(Resource.Id.lblDescription).Text = workBilling.Description;

            return view;
        }

        /// <summary>
        /// Returns the index of the first code with a matching ID, or -1 when none matches.
        /// </summary>
        internal int GetIndexOf(long workBillingId)
        {
            return workBillingList.FindIndex(d => d.ID == workBillingId);
        }
    }
}
