using Android.App;
using Android.Content.PM;

namespace SelviZa.Presentation
{
    /// <summary>The print screen of the day-end payment report.</summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrintDayEndPaymentReportActivity : PrintReportActivity { }
}
