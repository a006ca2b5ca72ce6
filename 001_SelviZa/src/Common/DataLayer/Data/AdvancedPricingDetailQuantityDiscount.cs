/*
 * Holds one quantity tier for a pricing detail row, keyed by AdvancedPricingDetailID, as a
 * QuantityTo value paired with a Price.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
	public class AdvancedPricingDetailQuantityDiscount : IData, IDiscountData
	{
		[SQLite.PrimaryKey, SQLite.AutoIncrement]
		public long ID { get; set; }
		[Indexed]
		public long AdvancedPricingDetailID { get; set; } = 0;
		[Indexed]
		public decimal QuantityTo { get; set; } = 0;
		public decimal Price { get; set; } = 0;
	}
}
