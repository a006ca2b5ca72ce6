using System;
using Android.App;
using Android.OS;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Date picker dialog that starts at the given date and hands the picked date to the handler.
    /// </summary>
    public class DatePickerFragment : DialogFragment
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
            return new DatePickerDialog(Activity, (sender, e) => dateSelectedHandler(e.Date), date.Year, date.Month - 1, date.Day);
        }
    }
}
