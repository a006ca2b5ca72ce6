/*
 * A default product entry holding a product ID, a quantity and a price.
 */
namespace SelviZa.Data.Interface
{
    public interface IDefaultProductListItem
    {
        long ProductID { get; set; }

        decimal Quantity { get; set; }

        decimal Price { get; set; }
    }
}
