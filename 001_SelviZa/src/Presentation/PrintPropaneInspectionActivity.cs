using Android.App;
using Android.Content.PM;

namespace SelviZa.Presentation
{
    /// <summary>The print screen of the propane inspection.</summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrintPropaneInspectionActivity : PrintReportActivity { }
}
