/*
 * Links a customer stop to a pricing list. GetQualifiedList reads these rows by CustomerStopID,
 * and Priority defaults to -1.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
	public class AdvancedPricingCustomer : IData
	{
		[SQLite.PrimaryKey, SQLite.AutoIncrement]
		public long ID { get; set; }
		[Indexed]
		public long CustomerStopID { get; set; }
		[Indexed]
		public long AdvancedPricingID { get; set; }
		public int Priority { get; set; } = -1;
	}
}
