/*
 * Gathers device diagnostics and forwards log entries on Android. Every Debug, Error and Info
 * overload calls DataAccess.Log with its own level. Overloads without an exception pass null, and
 * the send flag defaults to true. SystemState runs NetworkState and then DeviceState. Each of
 * those builds a multi-line text snapshot from Android system services inside a try block. If
 * gathering throws, it logs an Error entry; it writes a Debug entry of type System only when a
 * snapshot was built. The class keeps no fields, so each method can be called on its own.
 */
using System;
using Android.App;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;

namespace SelviZa.BralaDex.BusinessLayer
{
    class AndroidLogging : ILogging
    {
        public string GetTypeString(LoggingType type)
        {
            // For example, LoggingType.Print gives "SelviZa_Print"; an undefined enum value gives
            // just "SelviZa_".
            return "SelviZa_" + Enum.GetName(typeof(SelviZa.Data.Enum.LoggingType), type);
        }

        public void Debug(LoggingType type, String message, bool sendToXamarinInsights = true)
        {
            // Overloads without an exception pass null, so the entry carries only the message.
            DataAccess.Log(LoggingLevel.Debug, type, message, null, sendToXamarinInsights);
        }

        public void Debug(LoggingType type, String message, Exception ex, bool sendToXamarinInsights = true)
        {
            DataAccess.Log(LoggingLevel.Debug, type, message, ex, sendToXamarinInsights);
        }

        public void Error(LoggingType type, String message, bool sendToXamarinInsights = true)
        {
            DataAccess.Log(LoggingLevel.Error, type, message, null, sendToXamarinInsights);
        }

        public void Error(LoggingType type, String message, Exception ex, bool sendToXamarinInsights = true)
        {
            DataAccess.Log(LoggingLevel.Error, type, message, ex, sendToXamarinInsights);
        }

        public void Info(LoggingType type, String message, bool sendToXamarinInsights = true)
        {
            // Info maps to LoggingLevel.Information.
            DataAccess.Log(LoggingLevel.Information, type, message, null, sendToXamarinInsights);
        }

        public void Info(LoggingType type, String message, Exception ex, bool sendToXamarinInsights = true)
        {
            DataAccess.Log(LoggingLevel.Information, type, message, ex, sendToXamarinInsights);
        }

        public void SystemState()
        {
            // Network state is logged before device state. Each method catches its own gathering
            // failures, so a failure in the first still lets the second run.
            NetworkState();
            DeviceState();
        }

        public void NetworkState()
        {
            String state = "";
            try
            {
                // GetSystemService returns a Java.Lang.Object, so the result must be cast to
                // ConnectivityManager.
                var connectivityManager = (Android.Net.ConnectivityManager)Application.Context.GetSystemService(Application.ConnectivityService);

                // When no network is active, ActiveNetworkInfo is null and the next property read
                // throws. The catch below then logs an error instead of a snapshot.
                var activeConnection = connectivityManager.ActiveNetworkInfo;

                var subtype = activeConnection.Subtype;

                state = "Type: " + activeConnection.Type.ToString() + Environment.NewLine +
                        "Subtype: " + subtype.ToString() + Environment.NewLine +
                        "Extra Info: " + activeConnection.ExtraInfo + Environment.NewLine +
                        "Reason: " + activeConnection.Reason + Environment.NewLine +
                        "Is Roaming: " + activeConnection.IsRoaming.ToString() + Environment.NewLine +
                        "Is Failover: " + activeConnection.IsFailover.ToString() + Environment.NewLine +
                        "Is Connected Or Connecting: " + activeConnection.IsConnectedOrConnecting.ToString() + Environment.NewLine +
                        "Is Connected: " + activeConnection.IsConnected.ToString() + Environment.NewLine +
                        "Is Available: " + activeConnection.IsAvailable.ToString();
            }
            catch (Exception ex)
            {
                Error(LoggingType.System, "Error Logging Network State", ex, true);
                state = "";
            }

            // state is still empty when gathering failed, so the Debug snapshot is written only
            // after a successful read.
            if (!String.IsNullOrWhiteSpace(state))
            {
                Debug(LoggingType.System, state, true);
            }
        }

        public void DeviceState()
        {
            String state = "";
            try
            {
                var amanager = (ActivityManager)Application.Context.GetSystemService(Application.ActivityService);
                ActivityManager.MemoryInfo outInfo = new ActivityManager.MemoryInfo();
                // GetMemoryInfo fills outInfo in place rather than returning a new object.
                amanager.GetMemoryInfo(outInfo);

                var process = System.Diagnostics.Process.GetCurrentProcess();

                // GetProcessMemoryInfo returns one entry per requested process ID. Passing only
                // the current ID makes index 0 this process.
                var processInformation = amanager.GetProcessMemoryInfo(new int[] { process.Id })[0];

                var hardwareManager = (Android.OS.HardwarePropertiesManager)Application.Context.GetSystemService(Application.HardwarePropertiesService);

                // Memory uses integer division by 1,000,000, so 3,987,654,321 bytes shows as 3987
                // MB. The per-process figures are printed as returned.
                state = "Process Id: " + process.Id.ToString() + Environment.NewLine +
                        "Available Memory: " + (outInfo.AvailMem / 1000000).ToString() + " MB" + Environment.NewLine +
                        "Total Memory: " + (outInfo.TotalMem / 1000000).ToString() + " MB" + Environment.NewLine +
                        "Low Memory: " + outInfo.LowMemory.ToString() + Environment.NewLine +
                        "Total Private Clean: " + (processInformation).TotalPrivateClean.ToString() + Environment.NewLine +
                        "Total Private Dirty: " + (processInformation).TotalPrivateDirty.ToString() + Environment.NewLine +
                        "Total Shared Clean: " + (processInformation).TotalSharedClean.ToString() + Environment.NewLine +
                        "Total Shared Dirty: " + (processInformation).TotalSharedDirty.ToString();
            }
            catch (Exception ex)
            {
                Error(LoggingType.System, "Error Logging Device State", ex, true);
                state = "";
            }

            if (!String.IsNullOrWhiteSpace(state))
            {
                Debug(LoggingType.System, state, true);
            }
        }
    }
}
