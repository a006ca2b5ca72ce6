using System;
using Android.App;
using Android.OS;
using Android.Widget;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Date picker dialog that starts at the given date and hands the picked date to the handler.
    /// </summary>
    public class DatePickerFragment : DialogFragment, DatePickerDialog.IOnDateSetListener
    {
        public const string TAG = "DatePickerFragment";

        private DateTime date;
        private Action<DateTime> dateSelectedHandler;

        public static DatePickerFragment NewInstance(DateTime date, Action<DateTime> onDateSelected)
        {
            return new DatePickerFragment { date = date, dateSelectedHandler = onDateSelected };
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // DatePickerDialog counts months from 0.
            return new DatePickerDialog(Activity, this, date.Year, date.Month - 1, date.Day);
        }

        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            dateSelectedHandler(new DateTime(year, month + 1, dayOfMonth));
        }
    }
}
