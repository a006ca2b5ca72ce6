using System;
using SelviZa.Data.Enum;

namespace SelviZa.Common.BusinessLayer.Interface
{
    /// <summary>
    /// Interface for all logging functionality. This is so that each platform (mobile vs desktop) can have its own mechanism
    /// for logging, but just share the call the same calls through this interface.
    /// </summary>
    public interface ILogging
    {
        string GetTypeString(LoggingType type);
        // RMLive logs with the message alone (and the exception, for errors); its type is then RMLive.
        void Debug(LoggingType type = LoggingType.RMLive, string message = "", bool sendToXamarinInsights = true);
        /// <summary>
        /// Debug(type, message) binds to the overload above, since ex here has no default.
        /// </summary>
        void Debug(LoggingType type, string message, Exception ex, bool sendToXamarinInsights = true);
        /// <summary>
        /// A bool third argument binds here, as in Error(type, message, false). Calls without it go
        /// to the overload below.
        /// </summary>
        void Error(LoggingType type, string message, bool sendToXamarinInsights);
        void Error(LoggingType type = LoggingType.RMLive, string message = "", Exception ex = null, bool sendToXamarinInsights = true);
        void Info(LoggingType type = LoggingType.RMLive, string message = "", bool sendToXamarinInsights = true);
        void Info(LoggingType type, string message, Exception ex, bool sendToXamarinInsights = true);
        void SystemState();
        void NetworkState();
        void DeviceState();
    }
}
