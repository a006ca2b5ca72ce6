/*
 * Result codes for a route optimization, each with a Description holding the text shown for it;
 * None is 0.
 */
using System.ComponentModel;

namespace SelviZa.Common.DataLayer.Data
{
    public enum OptimizationStatus
    {
        [Description("No Status")] None = 0,
        [Description("Optimization Successful")] Successful = 1,
        [Description("Optimization Failed")] Failed = 2,
        [Description("Optimization Aborted")] Aborted = 3,
        [Description("No Stops to Optimize")] NoStops = 4,
        [Description("Error Saving Optimization Result")] ErrorSaving = 5,
    }
}
