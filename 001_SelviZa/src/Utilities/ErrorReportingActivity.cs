/*
 * Activity that builds a crash report as soon as it is created, logs it, and closes itself. It
 * collects the SDK level, the device maker and model, and the app version. It then runs logcat for
 * error lines from about the last five minutes, appends that output, and sends the whole text to
 * the issue-reporter log. Any exception along the way is swallowed, and Finish runs either way, so
 * the activity never stays open.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using System;
using System.Text;

namespace SelviZa.Utilities
{
    [Activity(Name = "com.priredex.mango.mobile.ErrorReportingActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ErrorReportingActivity : MangoMobileActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                var pm = PackageManager;
                PackageInfo _info = null;
                // If the package is not found, _info stays null and the report prints "(null)" for
                // the version instead of failing.
                try
                {
                    _info = pm.GetPackageInfo(PackageName, 0);
                }
                catch (PackageManager.NameNotFoundException)
                {
                }

                // Device Details
                string manufacturer = Android.OS.Build.Model;
                // Some model strings already begin with the maker name, so the maker is prefixed
                // only when it is absent, which avoids printing it twice.
                if (!manufacturer.StartsWith(Android.OS.Build.Manufacturer))
                {
                    manufacturer = Android.OS.Build.Manufacturer + " " + manufacturer;
                }

                // Logcat 
                var latest_logcat_date = DateHelper.CurrentTime.AddMinutes(-5);
                // The arguments ask logcat for error priority and above (*:E) with timestamped
                // lines (-v time). It dumps and exits (-d), and -t limits output to entries since
                // the given month-day and time.
                string[] cmd = new string[] {
                            "logcat",
                            "*:E",
                            "-v",
                            "time",
                            "-d", 
                            "-t",
                            latest_logcat_date.ToString("MM-dd") + " " +latest_logcat_date.ToString("HH:mm:ss.fff"),
                            "2>&1"
                        };
                Java.Lang.Process process = Java.Lang.Runtime.GetRuntime().Exec(cmd);

                ILogging logger = Logging.SetupLogging();
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Application Crash");
                sb.AppendLine("Android version: " + Android.OS.Build.VERSION.SdkInt);
                sb.AppendLine("Device: " + manufacturer);
                sb.AppendLine("App version: " + (_info == null ? "(null)" : _info.VersionName));
                sb.AppendLine("Command: " + String.Join(' ', cmd));

                // Read logcat
                int logLength = 10000;
                byte[] buffer = new byte[logLength];
                // Reads the process output in chunks of up to 10000 bytes until Read returns zero
                // or less. Each chunk is decoded with the default encoding and appended, so the
                // report has no overall size limit.
                while (true)
                {
                    var read = process.InputStream.Read(buffer, 0, buffer.Length);
                    if (read <= 0)
                        break;
                    sb.Append(System.Text.Encoding.Default.GetString(buffer, 0, read));
                }
                string error = sb.ToString();

                logger.Error(LoggingType.IssueReporter, error);
            }
            catch (Exception)
            {
            }
            finally
            {
                Finish();
            }
        }
    }
}
