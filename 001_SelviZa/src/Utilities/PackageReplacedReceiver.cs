/*
 * Relaunches the app after its own package is replaced. The receiver gets the package's launch
 * intent and starts it from the application context, so an update brings the launch screen back
 * up.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;

namespace SelviZa.Utilities
{
    [BroadcastReceiver(Name = "com.priredex.mobile.mango.PackageReplacedReceiver", Exported = true)]
    [IntentFilter(new[] { "android.intent.action.MY_PACKAGE_REPLACED" })]

    public class PackageReplacedReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            Intent i = context.PackageManager.GetLaunchIntentForPackage(Android.App.Application.Context.PackageName);
            Android.App.Application.Context.StartActivity(i);
        }
    }
}
