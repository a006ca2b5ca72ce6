/*
 * Edits one work time entry of the current stop and returns it through the result intent. OnCreate
 * loads the billing codes, equipment services and the stop's customer equipment, selects the
 * spinner items matching the incoming IDs and fills the text boxes. day is taken from the start
 * time, or from today. On save, the times are read on that day and checked against each other.
 * Hours are worked out from them when none were typed, and the chosen rows are written back as
 * extras with Result.Ok.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Presentation
{
    /// <summary>
    /// One work time entry of the stop: billing code, the equipment worked on and its service,
    /// hours (typed, or worked out from a start and end time "HH:mm") and a comment. Takes the
    /// entry in the extras ("WorkBillingId", "EquipmentId", "EquipmentServiceId", "Hours",
    /// "StartTime"/"EndTime" as "yyyyMMddHHmm", "Comment") and returns it the same way with the
    /// codes, the serial number and the billing code's rate.
    /// </summary>
    [Activity(Label = "@string/WorkTimeActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.WorkTimeActivity)]
    public class WorkTimeActivity : SelviZaActivity
    {
        const string TimeFormat = "yyyyMMddHHmm";
        List<WorkBilling> billings;
        List<EquipmentService> services;
        List<Equipment> equipment;
        Spinner spnWorkBillingCode, spnEquipmentServiceCode, spnSerialNumber;
        EditText txtHours, txtStartTime, txtEndTime, txtComment;
        DateTime day;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.WorkTimeEntries);

            billings = WorkBilling.GetList();
            services = EquipmentService.GetList(true);
            // Only equipment listed on the current stop's customer equipment is offered; the table
            // is read whole and filtered in memory.
            var equipmentIds = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipment.Select(d => d.EquipmentID).ToList();
            equipment = Database.Table<Equipment>().ToList().Where(d => equipmentIds.Contains(d.ID)).ToList();
            // A placeholder with ID 0 at position 0 shows as NoEquipment and is returned as
            // EquipmentID 0 when no serial number is chosen.
            equipment.Insert(0, new Equipment { ID = 0, SerialNumber = "" });

            spnWorkBillingCode = FindViewById<Spinner>(Resource.Id.spnWorkBillingCode);
            var billingAdapter = new WorkBillingCodeAdapter(this, billings);
            spnWorkBillingCode.Adapter = billingAdapter;
            // Math.Max turns a not-found index of -1 into the first item, so an unknown or missing
            // ID selects position 0.
            spnWorkBillingCode.SetSelection(Math.Max(0, billingAdapter.GetIndexOf(Intent.GetLongExtra("WorkBillingId", 0))));
            spnEquipmentServiceCode = FindViewById<Spinner>(Resource.Id.spnEquipmentServiceCode);
            spnEquipmentServiceCode.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, services.Select(d => (d.Code + " " + d.Description).Trim()).ToList());
            spnEquipmentServiceCode.SetSelection(Math.Max(0, services.FindIndex(d => d.ID == Intent.GetLongExtra("EquipmentServiceId", -1))));
            spnSerialNumber = FindViewById<Spinner>(Resource.Id.spnSerialNumber);
            spnSerialNumber.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, equipment.Select(d => d.ID == 0 ? GetString(Resource.String.NoEquipment) : d.SerialNumber).ToList());
            spnSerialNumber.SetSelection(Math.Max(0, equipment.FindIndex(d => d.ID == Intent.GetLongExtra("EquipmentId", 0))));

            txtHours = FindViewById<EditText>(Resource.Id.txtHours);
            txtStartTime = FindViewById<EditText>(Resource.Id.txtStartTime);
            txtEndTime = FindViewById<EditText>(Resource.Id.txtEndTime);
            txtComment = FindViewById<EditText>(Resource.Id.txtComment);
            double hours = Intent.GetDoubleExtra("Hours", 0);
            txtHours.Text = hours == 0 ? "" : hours.ToString("0.00");
            DateTime? start = Time(Intent.GetStringExtra("StartTime")), end = Time(Intent.GetStringExtra("EndTime"));
            // The entry's day comes from the stored start time, else the current date; ReadTime
            // places typed times on this day.
            day = (start ?? DateHelper.CurrentTime).Date;
            txtStartTime.Text = start?.ToString("HH:mm") ?? "";
            txtEndTime.Text = end?.ToString("HH:mm") ?? "";
            txtComment.Text = Intent.GetStringExtra("Comment") ?? "";

            FindViewById<ImageButton>(Resource.Id.btnSave).Click += btnSave_Click;
        }

        static DateTime? Time(string text)
        {
            DateTime time;
            // A null or badly formed stored time gives null instead of an exception.
            return DateTime.TryParseExact(text ?? "", TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out time) ? time : (DateTime?)null;
        }

        /// <summary>A time typed as "H:mm" on the entry's day; blank is no time, anything else is refused.</summary>
        bool ReadTime(EditText field, out DateTime? time)
        {
            DateTime typed;
            time = null;
            if (field.Text.Trim().Length == 0)
                return true;
            if (!DateTime.TryParseExact(field.Text.Trim(), "H:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out typed))
                return false;
            // Only the time of day is taken from the typed text; for example, 9:05 becomes 09:05
            // on day.
            time = day + typed.TimeOfDay;
            return true;
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            DateTime? start, end;
            // The single & runs both reads, so both out values are set and both fields are checked
            // even when the first is refused.
            bool timesValid = ReadTime(txtStartTime, out start) & ReadTime(txtEndTime, out end);
            decimal hours = txtHours.Text.ToDecimal();
            // The entry is refused when no billing code is selected, a time is badly typed, an end
            // time has no start or is before it, or the hours are negative.
            if (spnWorkBillingCode.SelectedItemPosition < 0 || !timesValid || (end.HasValue && (!start.HasValue || end < start)) || hours < 0)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.InvalidTimeEntry).SetPositiveButton(Resource.String.btnOk, (s, a) => { }).Create().Show();
                return;
            }
            if (start.HasValue && end.HasValue && hours == 0)
                hours = Math.Round(Convert.ToDecimal((end.Value - start.Value).TotalHours), 2, MidpointRounding.AwayFromZero);

            var billing = billings[spnWorkBillingCode.SelectedItemPosition];
            // Math.Max falls back to the first service and equipment entry when a spinner reports
            // no selection (-1).
            var service = services[Math.Max(0, spnEquipmentServiceCode.SelectedItemPosition)];
            var item = equipment[Math.Max(0, spnSerialNumber.SelectedItemPosition)];
            var result = new Intent();
            result.PutExtra("WorkBillingId", billing.ID);
            result.PutExtra("WorkBillingCode", billing.Code);
            result.PutExtra("Rate", (double)billing.PercentOfCost);
            result.PutExtra("EquipmentServiceId", service.ID);
            // A service with a negative ID returns an empty code.
            result.PutExtra("EquipmentServiceCode", service.ID < 0 ? "" : service.Code);
            result.PutExtra("EquipmentID", item.ID);
            result.PutExtra("SerialNumber", item.SerialNumber);
            result.PutExtra("Hours", (double)hours);
            // Times go back in the yyyyMMddHHmm form that Time parses, or empty when not given.
            result.PutExtra("StartTime", start?.ToString(TimeFormat) ?? "");
            result.PutExtra("EndTime", end?.ToString(TimeFormat) ?? "");
            result.PutExtra("Comment", txtComment.Text.Trim());
            SetResult(Result.Ok, result);
            Finish();
        }
    }
}
