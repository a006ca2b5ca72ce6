/*
 * Pairs a product ID with a quantity and price for one list entry.
 */
using SelviZa.Data.Interface;

namespace SelviZa.BusinessLayer.Interface
{
    public interface IDefaultProductListItem
    {
        long ProductID { get; set; }
        decimal Quantity { get; set; }
        decimal Price { get; set; }
    }
}
