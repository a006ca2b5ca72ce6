/*
 * Ways to combine values: Sum, Average, or Custom, which jumps to 9.
 */
using System.ComponentModel;

namespace SelviZa.Common.DataLayer.Data
{
    public enum CalculationType
    {
        [Description("Sum")] Sum = 0,
        [Description("Average")] Average = 1,
        [Description("Custom")] Custom = 9, 
    }
}
