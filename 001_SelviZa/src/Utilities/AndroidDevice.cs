/*
 * Static helpers that read device hardware state and hold one process-wide screen wake lock. The
 * lock lives in a single static field, so SetWakeLock and RemoveWakeLock work as a pair, and
 * repeated SetWakeLock calls reuse the lock already held.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Bluetooth;
using Android.Telephony;

namespace SelviZa.Utilities
{
    public static class AndroidDevice
    {
        private static PowerManager.WakeLock wakeLock;

        /// <summary>
        /// Returns true when the telephony service reports any phone type other than None.
        /// </summary>
        public static bool HasPhone(Activity activity)
        {
            Android.Telephony.TelephonyManager TelephonyManager = (Android.Telephony.TelephonyManager)activity.GetSystemService("phone");
            TelephonyPhoneType phoneType = TelephonyManager.PhoneType;
            return phoneType != TelephonyPhoneType.None;
        }

        public static bool BluetoothEnabled
        {
            get
            {
                // A device with no Bluetooth has no default adapter, so a null adapter reads as
                // disabled.
                return BluetoothAdapter.DefaultAdapter != null ? BluetoothAdapter.DefaultAdapter.IsEnabled : false;
            }
        }

        public static void SetWakeLock(Context context)
        {
            PowerManager powerManager = (PowerManager)context.GetSystemService(Context.PowerService);
            if (powerManager != null)
            {
                // Only the first call creates and acquires the lock; later calls before
                // RemoveWakeLock do nothing, so the lock is never acquired twice.
                if (wakeLock == null)
                {
                    wakeLock = powerManager.NewWakeLock(WakeLockFlags.ScreenDim | WakeLockFlags.OnAfterRelease, "MangoMobileWakeLock");
                    wakeLock.Acquire();
                }
            }
        }

        public static void RemoveWakeLock()
        {
            if (wakeLock != null)
            {
                wakeLock.Release();
                // Clearing the field lets a later SetWakeLock create a fresh lock and makes a
                // second RemoveWakeLock do nothing.
                wakeLock = null;
            }
        }
    }
}
