/*
 * Handler for unhandled exceptions that starts the crash-report activity, may post a notification,
 * and then ends the process. The activity is started as a new task from the application context
 * before anything else. A notification is added only for a database error about a missing column.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using SelviZa.Presentation;
using System;
using System.Linq;

namespace SelviZa.Utilities
{
    public static class MangoMobileErrorReporting
    {
        public const string UnhandledExceptionActivity = "com.priredex.mango.mobile.ErrorReportingActivity";

        public static void UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Intent intent = new Intent();
            intent.SetComponent(new ComponentName("com.priredex.mango.mobile", UnhandledExceptionActivity));
            intent.SetFlags(ActivityFlags.NewTask);
            Android.App.Application.Context.StartActivity(intent);

            // Only an SQLite exception whose message contains "no such column" (matched
            // case-insensitively) gets the notification. The exact type comparison means
            // subclasses do not match.
            if (e.ExceptionObject.GetType() == typeof(SQLite.SQLiteException) && ((SQLite.SQLiteException)e.ExceptionObject).Message.ToLower().Contains("no such column"))
            {
                var mNotificationManager = (NotificationManager)Android.App.Application.Context.GetSystemService(Context.NotificationService);
                var notification = new Notification.Builder(Android.App.Application.Context)
                    .SetContentTitle(Android.App.Application.Context.GetString(Resource.String.MangoMobileError))
                    .SetContentText(Android.App.Application.Context.GetString(Resource.String.MangoMobileMissingDatabaseError))
                    .SetSmallIcon(Resource.Drawable.mangomobile)
                    .SetPriority((int)NotificationPriority.Max)
                    .SetVibrate(new long[] { 1000 })
                    .SetAutoCancel(true)
                    .SetContentIntent(LoginActivity.pendingIntent)
                    .Build();

                // With notification id 0, a repeat crash replaces the earlier notification instead
                // of adding a second one.
                mNotificationManager.Notify(0, notification);
            }

            // The process exits with status 1 once the report activity has been requested.
            Java.Lang.JavaSystem.Exit(1);
        }
    }
}
