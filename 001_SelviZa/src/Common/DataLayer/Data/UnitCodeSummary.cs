/*
 * Plain holder of a total for one product and unit code pair.
 */
using Android.App;

namespace SelviZa.Common.DataLayer.Data
{
    public class UnitCodeSummary
    {
        public string ProductCode { get; set; }
        public string UnitCode { get; set; }
        public decimal Total { get; set; }
    }
}
