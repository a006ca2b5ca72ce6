/*
 * Shows a toast-style message through the RMLive service, but only when the handheld settings
 * enable RMLive notifications and the service exists. In every other case the message is dropped
 * without any error.
 */
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Provider;
using Java.Util;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Data;
using SelviZa.Utilities;
using Java.Lang;
using SelviZa.Data.Enum;

namespace SelviZa.Common.BusinessLayer
{
  /// <summary>
  /// Notifications
  /// </summary>
  public static class Notifications
  {
    /// <summary>
    /// Show
    /// </summary>
    /// <param name="message">string</param>
    /// <param name="length">NotificationLength</param>
    public static void Show(string message, NotificationLength length = NotificationLength.Short)
    {
      if (DataAccess.HandheldClassSettings.ShowRMLiveNotifications == true && MangoServices.Current.RMLiveService != null)
      {
        // The cast assumes NotificationLength uses the same underlying values as Android's
        // ToastLength.
        MangoServices.Current.RMLiveService.Notification(message, (Android.Widget.ToastLength)length);
      }
    }
  }
}
