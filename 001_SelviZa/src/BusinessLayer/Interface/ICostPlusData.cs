/*
 * Describes a priced line item that can use cost-plus pricing: product, quantity and price, a flag
 * turning cost-plus on, and its amount and CostPlusType.
 */
using SelviZa.Data.Enum;

namespace SelviZa.BusinessLayer.Interface
{
    /// <summary>
    /// Interface for "Cost Plus" logic
    /// </summary>
    public interface ICostPlusData
    {
        long ProductID { get; set; }
        decimal Quantity { get; set; }
        decimal Price { get; set; }
        bool CostPlusPricing { get; set; }
        decimal CostPlusAmount { get; set; }
        CostPlusType CostPlusType { get; set; }
    }
}
