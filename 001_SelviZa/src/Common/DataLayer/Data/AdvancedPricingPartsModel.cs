/*
 * SQLite table models for parts pricing. A header row holds a code and description. Detail rows
 * point to it through AdvancedPricingPartsID. Quantity tiers are keyed by AdvancedPricingID or
 * AdvancedPricingPartsDetailID, and customer stops link to a header by ID. IDs are assigned on
 * insert.
 */
using SelviZa.BusinessLayer.Interface;
using System;
using SQLite;
using SelviZa.Data.Enum;

namespace SelviZa.Common.DataLayer.Data
{
  public class AdvancedPricingParts : IData
  {
    [PrimaryKey, AutoIncrement]
    public long ID { get; set; }
    public string Code { get; set; }
    /// <summary>
    /// New rows start with an empty description rather than null.
    /// </summary>
    public string Description { get; set; } = "";
  }

  public class AdvancedPricingPartsDetail : IData
  {
    [PrimaryKey, AutoIncrement]
    public long ID { get; set; }
    public long AdvancedPricingPartsID { get; set; }
    public ItemDiscountType Type { get; set; }
    public string Code { get; set; }
    public long EquipmentPartID { get; set; }
    public AdvancedPricingType PricingType { get; set; }
    public decimal Price { get; set; }
    public decimal Quantity { get; set; }
    public decimal CostPlusAmount { get; set; }
    public CostPlusType CostPlusType { get; set; }
    /// <summary>
    /// Not stored as a column: the value is read from PricingType, and the empty setter drops any
    /// assigned value, so change PricingType instead.
    /// </summary>
    [Ignore]
    public bool CostPlusPricing
    {
      get
      {
        return PricingType == AdvancedPricingType.CostPlus;
      }
      set { }
    }
  }

  public class AdvancedPricingPartsQuantityDiscount : IData
  {
    [PrimaryKey, AutoIncrement]
    public long ID { get; set; }
    [Indexed]
    public long AdvancedPricingID { get; set; }
    public int QuantityTo { get; set; }
    public decimal DiscountAmount { get; set; }
  }

  public class AdvancedPricingPartsDetailQuantityDiscount : IData, IDiscountData
  {
    [PrimaryKey, AutoIncrement]
    public long ID { get; set; }
    [Indexed]
    public long AdvancedPricingPartsDetailID { get; set; }
    /// <summary>
    /// Unlike the int tier bound above, this bound is a decimal.
    /// </summary>
    [Indexed]
    public decimal QuantityTo { get; set; }
    public decimal Price { get; set; }
  }

  public class AdvancedPricingPartsCustomer : IData
  {
    [PrimaryKey, AutoIncrement]
    public long ID { get; set; }
    [Indexed]
    public long CustomerStopID { get; set; }
    [Indexed]
    public long AdvancedPricingPartsID { get; set; }
  }
}
