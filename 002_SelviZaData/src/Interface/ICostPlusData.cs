/*
 * A product line with quantity and price plus cost-plus settings: a flag, an amount, and a
 * CostPlusType saying how the amount is read.
 */
using SelviZa.Data.Enum;

namespace SelviZa.Data.Interface
{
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
