/*
 * Holds one item rule in a pricing list, found by AdvancedPricingID. Type says whether Code is
 * compared with a product code, a product class or a product group.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    public class AdvancedPricingDetail : IData, IDefaultProductListItem, ICostPlusData
    {
		[SQLite.PrimaryKey, SQLite.AutoIncrement]
        public long ID { get; set; }
		[SQLite.Indexed]
        public long AdvancedPricingID { get; set; }
		public ItemDiscountType Type { get; set; }
		public string Code { get; set; }
		public long ProductID { get; set; } = 0;
		public bool ShowAsDefaultProduct { get; set; } = false;
		public AdvancedPricingType PricingType { get; set; }
		public decimal Price { get; set; }
		public decimal Quantity { get; set; }
		public decimal CostPlusAmount { get; set; }
		public CostPlusType CostPlusType { get; set; }
		/// <summary>
		/// Derived from PricingType and marked Ignore, so it is not stored. The empty setter drops
		/// any value assigned to it.
		/// </summary>
		[Ignore]
		public bool CostPlusPricing
		{
			get { return (PricingType == AdvancedPricingType.CostPlus); }
			set { }
		}
	}
}
