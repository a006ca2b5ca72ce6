namespace SelviZa.Utilities
{
    /// <summary>
    /// Gets the result of the scan
    /// </summary>
    public enum ScanResult
    {
        /// <summary>
        /// None = 0 is the default, and the error results run 3 to 6.
        /// </summary>
        None = 0,
        Complete = 1,
        Cancelled = 2,
        StreamClosedError = 3,
        StreamNullError = 4,
        AsyncStateError = 5,
        UnknownError = 6
    }
}
