namespace SelviZa.BusinessLayer.Interface
{
    /// <summary>
    /// Interface for discount information
    /// </summary>
    public interface IDiscountData
    {
        /// <summary>
        /// decimal keeps fractional bounds and prices exact, e.g. 0.1 stays 0.1.
        /// </summary>
        decimal QuantityTo { get; set; }
        decimal Price { get; set; }
    }
}
