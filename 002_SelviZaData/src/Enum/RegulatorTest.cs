/*
 * Regulator test kinds 0 to 3, each with matching Description display text.
 */
using System.ComponentModel;

namespace SelviZa.Data.Enum
{
    public enum RegulatorTest
    {
        [Description("Leak")]
        Leak = 0,
        [Description("Pressure")]
        Pressure,
        [Description("Lock")]
        Lock,
        [Description("Flow")]
        Flow
    }
}
