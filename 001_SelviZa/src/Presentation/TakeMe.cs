using System.Linq;
using Android.App;
using Android.Content;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Hands a stop's address to the device's navigation app through a geo: intent.
    /// </summary>
    public static class TakeMe
    {
        /// <summary>
        /// To the stop being served (its invoice not yet saved), else to the first unserviced stop
        /// of the route, else just opens the navigation app.
        /// </summary>
        public static void ToNavigation(Activity activity)
        {
            CustomerStop customerStop = QuickEntryInvoice.Instance.CustomerInvoice?.Header.ID == 0 ? QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop?.CustomerStop : null;
            if (customerStop == null)
            {
                ScheduledStop next = DataAccess.Database.Table<ScheduledStop>().Where(d => !d.Deleted && d.TransactionInvoiceHeaderID == null).OrderBy(d => d.SequenceNumber).FirstOrDefault();
                customerStop = next == null ? null : DataAccess.Database.Find<CustomerStop>(next.CustomerStopID);
            }
            ToCustomerStop(activity, customerStop);
        }

        public static void ToCurrentCustomerStop(Activity activity)
        {
            ToCustomerStop(activity, QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop);
        }

        private static void ToCustomerStop(Activity activity, CustomerStop customerStop)
        {
            string uri = customerStop == null ? "geo:0,0"
                : "geo:0,0?q=" + Android.Net.Uri.Encode(customerStop.Address1 + ", " + customerStop.City + ", " + customerStop.State + " " + customerStop.ZIP);
            activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri)));
        }
    }
}
