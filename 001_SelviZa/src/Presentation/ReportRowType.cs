/*
 * Row roles in a report, from Header 0 to Spacer 4.
 */
namespace SelviZa.Presentation
{
    public enum ReportRowType
    {
        Header = 0,
        Detail = 1,
        Total = 2,
        Summary = 3,
        Spacer = 4,
    }
}
