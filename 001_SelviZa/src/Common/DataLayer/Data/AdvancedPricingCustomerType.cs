/*
 * Links a customer type to a pricing list, with both foreign keys indexed for lookups from either
 * side.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
	public class AdvancedPricingCustomerType : IData
	{
		[SQLite.PrimaryKey, SQLite.AutoIncrement]
		public long ID { get; set; }
		[Indexed]
		public long CustomerTypeID { get; set; }
		[Indexed]
		public long AdvancedPricingID { get; set; }
	}
}
