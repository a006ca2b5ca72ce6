/*
 * Log levels 0 to 3, with Information as a second name for Info.
 */
namespace SelviZa.Data.Enum
{
    public enum LoggingLevel
    {
        Debug = 0,
        Error = 1,
        Info = 2,
        Critical = 3,
        Information = Info,
    }
}
