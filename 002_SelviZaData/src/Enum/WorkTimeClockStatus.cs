namespace SelviZa.Data.Enum
{
    /// <summary>
    /// Empty is zero, so a default clock reads as not started.
    /// </summary>
    public enum WorkTimeClockStatus
    {
        Empty = 0,
        Running,
        Stopped,
    }
}
