/*
 * Response kinds 0 to 4, each with a second name, such as Accept for Accepted.
 */
namespace SelviZa.Data.Enum
{
    public enum RMLiveResponse
    {
        Accepted = 0,
        Rejected = 1,
        ETA = 2,
        Reply = 3,
        OptimizationResult = 4,
        Accept = Accepted,
        Reject = Rejected,
        Message = Reply,
        Optimization = OptimizationResult,
    }
}
