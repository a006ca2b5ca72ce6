/*
 * SQLite row giving a product's price within one price list, with flags for quantity, retained
 * level and cost-plus pricing.
 */
using System;
using SQLite;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;

namespace SelviZa.Common.DataLayer.Data
{
    public class PriceListDetail : IData, ICostPlusData, IDefaultProductListItem
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long PriceListID { get; set; }
        [Indexed]
        public long ProductID { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public bool QuantityPricing { get; set; }
        public bool RetainLevelPricing { get; set; }
        public bool CostPlusPricing { get; set; }
        public decimal CostPlusAmount { get; set; }
        public CostPlusType CostPlusType { get; set; }
        /// <summary>
        /// sqlite-net skips Ignore properties, so these four are never written and come back as
        /// defaults when rows are loaded.
        /// </summary>
        [Ignore]
        public DateTime? ValidFrom { get; set; }
        [Ignore]
        public DateTime? ValidTo { get; set; }
        [Ignore]
        public bool PromotionalItem { get; set; }
        [Ignore]
        public long Order { get; set; }
    }
}
