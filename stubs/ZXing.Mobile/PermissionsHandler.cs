// Stand-in for ZXing.Net.Mobile's PermissionsHandler (not served for this host): asks the host for the
// camera permission through the activity.
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace ZXing.Net.Mobile.Android
{
    public static class PermissionsHandler
    {
        const string Camera = "android.permission.CAMERA";
        const int RequestCode = 7001;
        static TaskCompletionSource<bool> request;

        public static bool NeedsPermissionRequest(Context context)
        {
            return context.CheckSelfPermission(Camera) != Permission.Granted;
        }

        public static Task<bool> RequestPermissionsAsync(Activity activity)
        {
            request = new TaskCompletionSource<bool>();
            activity.RequestPermissions(new[] { Camera }, RequestCode);
            return request.Task;
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            if (requestCode == RequestCode && request != null)
                request.TrySetResult(grantResults.All(g => g == Permission.Granted));
        }
    }
}
