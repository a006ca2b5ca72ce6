using SelviZa.BralaDex.BusinessLayer;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;

namespace SelviZa.Common.BusinessLayer.Interface
{
    /// <summary>
    ///  Contains the method to return the correct ILogging implementation based on the platform we're on.
    /// </summary>
    public static class Logging
    {
        /// <summary>
        /// Every call creates a new AndroidLogging, so callers that want one logger must keep the
        /// instance.
        /// </summary>
        public static ILogging SetupLogging()
        {
            return new AndroidLogging();
        }
    }
}
