/*
 * Options for an already serviced stop, release code kinds and server kind, with Description text
 * for each server.
 */
using System.ComponentModel;

namespace SelviZa.Presentation
{
    public enum AlreadyServicedOptions
    {
        Reprint = 0,
        ServiceOffRoute = 1,
        View = 2,
        ReprintPropaneInspection = 3,
    }

    public enum AuthorizationReleaseCodeType
    {
        Sales = 0,
        PriceOverride = 1,
    }

    public enum ServerType
    {
        [Description("Route Manager")] RMA = 0,
        [Description("Mango One")] M1 = 1,
    }
}
