using System.Linq;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Asks for the run-time permissions that today's route settings do not cover: from Android 12
    /// on, those for finding and connecting to the Bluetooth printers and meters.
    /// </summary>
    public static class PermissionsHandler
    {
        private const int RequestCode = 101;
        private static TaskCompletionSource<bool> request;

        private static string[] Permissions => (int)Build.VERSION.SdkInt >= 31 ? new[] { Manifest.Permission.BluetoothConnect, Manifest.Permission.BluetoothScan } : new string[0];

        public static bool NeedsPermissionRequest(Activity activity)
        {
            return Permissions.Any(d => activity.CheckSelfPermission(d) != Permission.Granted);
        }

        /// <summary>
        /// The task ends true when every permission asked for was granted.
        /// </summary>
        public static Task<bool> RequestPermissionsAsync(Activity activity)
        {
            request = new TaskCompletionSource<bool>();
            activity.RequestPermissions(Permissions.Where(d => activity.CheckSelfPermission(d) != Permission.Granted).ToArray(), RequestCode);
            return request.Task;
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            if (requestCode == RequestCode)
                request?.TrySetResult(grantResults.All(d => d == Permission.Granted));
        }
    }
}
