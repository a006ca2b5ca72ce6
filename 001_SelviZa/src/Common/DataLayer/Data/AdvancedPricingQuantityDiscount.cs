/*
 * Holds one list-level quantity tier, keyed by AdvancedPricingID, pairing an integer QuantityTo
 * with a DiscountAmount.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;
namespace SelviZa.Common.DataLayer.Data
{
	public class AdvancedPricingQuantityDiscount : IData
	{
		[SQLite.PrimaryKey, SQLite.AutoIncrement]
		public long ID { get; set; }
		[SQLite.Indexed]
		public long AdvancedPricingID { get; set; }
		public int QuantityTo { get; set; }
		public decimal DiscountAmount { get; set; }
	}
}
