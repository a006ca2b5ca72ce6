/*
 * Work time clock states 0 to 8, with NotStarted, Started and Completed as second names for the
 * first three.
 */
namespace SelviZa.Data.Enum
{
    public enum WorkTimeClockStatus
    {
        Empty = 0,
        Running,
        Stopped,
        NotStarted = Empty,
        Started = Running,
        Completed = Stopped,
        Clocked = 3,
        Hours,
        NotClocked,
        NotSet,
        Rate,
        Simulated,
    }
}
