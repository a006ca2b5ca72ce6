using Android.App;
using Android.Content.PM;

namespace SelviZa.Presentation
{
    /// <summary>The print screen of the load report.</summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrintLoadReportActivity : PrintReportActivity { }
}
