/*
 * Service kinds 0 to 6; Off is a second name for OffRoute.
 */
namespace SelviZa.Data.Enum
{
    public enum ServiceType
    {
        OnRoute = 0,
        OffRoute,
        Reservice,
        Off = OffRoute,
        Edit = 3,
        Logical,
        OnDemand,
        Sale,
    }
}
