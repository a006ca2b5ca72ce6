/*
 * A discount entry pairing a QuantityTo bound with a Price.
 */
namespace SelviZa.Data.Interface
{
    public interface IDiscountData
    {
        decimal QuantityTo { get; set; }

        decimal Price { get; set; }
    }
}
