using System;

namespace SelviZa.Utilities
{
    public static class Utility
    {
        /// <summary>
        /// A new identifier of the given length (up to 32), in upper-case hex digits.
        /// </summary>
        public static string GenerateUniqueID(int length)
        {
            return Guid.NewGuid().ToString("N").Substring(0, length).ToUpper();
        }
    }
}
