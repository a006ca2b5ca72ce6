/*
 * Outcomes of a route optimization request, starting with Requested at 0.
 */
namespace SelviZa.Common.DataLayer.Data
{
    public enum MangoMobileOptimizationStatus
    {
        Requested = 0,
        Complete = 1,
        NoLicense = 2,
        Failed = 3,
        ToManyStops = 4,
    }
}
