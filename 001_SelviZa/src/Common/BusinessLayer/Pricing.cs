/*
 * Works out the unit price of a product for a customer stop. It tries price sources in a fixed
 * order and returns the first that applies, rounded to the branch's price decimals with midpoint
 * values rounded away from zero. The main Price method starts from the retail price of the
 * product, or of its prepay product. It then tries contract pricing, custom pricing, discount
 * price lists, default-product pricing and advanced pricing. Each private helper reports through
 * its bool result whether it wrote a price into the ref argument, so the caller knows when to
 * stop. Advanced pricing detail rows are kept in a static memory cache per stop and product for
 * five minutes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SelviZa.Data.Enum;
using Microsoft.Extensions.Caching.Memory;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Data;

namespace SelviZa.Common.BusinessLayer
{
  /// <summary>
  /// Apart from the shared cache field the class holds no state; settings and rows are read through
  /// DataAccess on each call.
  /// </summary>
  public static class Pricing
  {
    #region Public Methods

    /// <summary>
    /// Price
    /// </summary>
    /// <param name="sqlDefaultProduct">SQLDefaultProduct</param>
    /// <returns>decimal</returns>
    public static decimal Price(DefaultProductListItem sqlDefaultProduct, Customer customer, CustomerStop stop)
    {
      decimal price = 0;
      // A null list item yields a price of 0.
      if (sqlDefaultProduct != null)
      {
        // Delivery-order items pass a null default product, and DefaultProductPrice then looks one
        // up by stop and product instead. For other items stop must be non-null, and a missing
        // DefaultProductID is looked up as 0.
        DefaultProduct defaultProduct = sqlDefaultProduct.DeliveryOrderProduct == false ? DefaultProductListItem.GetDefaultProduct(stop.ID, sqlDefaultProduct.DefaultProductID ?? 0, null) : null;
        // A manual price override on the invoice line is returned as stored, unrounded. Otherwise
        // the full chain runs with discount price lists enabled.
        price = (sqlDefaultProduct.InvoiceDetail != null && sqlDefaultProduct.InvoiceDetail.PriceOverride == true ? sqlDefaultProduct.InvoiceDetail.Price : Price(customer, stop, sqlDefaultProduct.Product, defaultProduct, sqlDefaultProduct.Quantity, false));
      }
      return price;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// CostPlusPrice
    /// </summary>
    /// <param name="costPlusData">SelviZa.SqlData.ICostPlusData</param>
    /// <param name="product">SelviZa.SqlData.Product</param>
    /// <param name="price">Decimal</param>
    /// <returns>bool</returns>
    private static bool CostPlusPrice(ICostPlusData costPlusData, Product product, ref decimal price)
    {
      // The result is true whenever cost-plus pricing is switched on and a cost is found or is
      // missing. In the missing case the price is left as passed in. It is false only when cost
      // plus is off or the type is neither Percentage nor Amount.
      bool result = false;
      if (costPlusData.CostPlusPricing == true)
      {
        // When the product points to another cost-plus product, the cost is taken from that
        // product; otherwise from the product itself.
        Product costPlusProduct = product.CostPlusProductID == null ? product : DataAccess.Database.Find<Product>(product.CostPlusProductID.Value);
        if (costPlusProduct != null)
        {
          CostPlus cachedProduct = DataAccess.Database.Find<CostPlus>(data => data.ProductID == costPlusProduct.ID);
          if (cachedProduct != null)
          {
            // This scales the cost from the cost product's unit to this product's unit, with zero
            // gallons treated as 1. For example, a 5-gallon product priced from a 1-gallon cost
            // product gets a multiplier of 5.
            decimal unitMultiplier = (product.Gallons == 0 ? 1m : product.Gallons) / (costPlusProduct.Gallons == 0 ? 1 : costPlusProduct.Gallons);
            // The replacement cost is preferred; the plain cost is used only when the replacement
            // cost is 0.
            decimal calculatedCost = cachedProduct.ReplacementCost == 0 ? cachedProduct.Cost : cachedProduct.ReplacementCost;
            switch (costPlusData.CostPlusType)
            {
              case CostPlusType.Percentage:
              {
                // The percentage is applied to the cost and the sum is scaled, e.g. cost 2, 10%,
                // multiplier 5: (2 + 0.1 * 2) * 5 = 11.
                price = Math.Round((calculatedCost + ((costPlusData.CostPlusAmount / 100) * calculatedCost)) * unitMultiplier, DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero);
                result = true;
              }
              break;

              case CostPlusType.Amount:
              {
                // The fixed amount is added before scaling: cost 2, amount 0.5, multiplier 5 gives
                // (0.5 + 2) * 5 = 12.5.
                price = Math.Round((costPlusData.CostPlusAmount + calculatedCost) * unitMultiplier, DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero);
                result = true;
              }
              break;
            }
          }
          else
          {
            // With no cached cost row, the method still reports success and leaves the price
            // unchanged, which stops later price sources in the callers.
            result = true;
          }
        }
        else
        {
          result = true;
        }
      }
      return result;
    }

    /// <summary>
    /// SpecialQuantityDiscountPrice
    /// </summary>
    /// <param name="discounts">List SelviZa.SqlData.IDiscountData</param>
    /// <param name="quantity">Decimal</param>
    /// <param name="price">Decimal</param>
    /// <returns>bool</returns>
    private static bool SpecialQuantityDiscountPrice(List<IDiscountData> discounts, decimal quantity, ref decimal price)
    {
      // Tiers are walked in list order and the first tier whose QuantityTo covers the quantity
      // wins, so the list must be ascending by QuantityTo. An empty list returns false and leaves
      // the price untouched.
      bool result = false;
      if (discounts.Count > 0)
      {
        bool firstDiscount = true;
        decimal lastMax = 0.00m;
        foreach (IDiscountData discount in discounts)
        {
          if (firstDiscount == true)
          {
            // If the very first tier has no upper limit (QuantityTo 0), no quantity price is
            // produced at all.
            if (discount.QuantityTo == 0.00m)
              break;
            firstDiscount = false;
          }
          if (discount.QuantityTo == 0.00m)
          {
            // A later tier with QuantityTo 0 yields the previous tier's price. For tiers (10,
            // 5.00) and (0, 4.00), a quantity of 15 gets 5.00.
            price = lastMax;
            result = true;
            break;
          }
          if (quantity <= discount.QuantityTo)
          {
            price = discount.Price;
            result = true;
            break;
          }
          lastMax = discount.Price;
        }
        // A quantity above every limit gets the last tier's price. For tiers (10, 5.00) and (20,
        // 4.50), quantities 8, 15 and 25 get 5.00, 4.50 and 4.50.
        if (result == false && firstDiscount == false)
        {
          result = true;
          price = discounts[discounts.Count - 1].Price;
        }
      }
      return result;
    }

    /// <summary>
    /// AdvancedPricingPrice
    /// </summary>
    /// <param name="product">SelviZa.SqlData.Product</param>
    /// <param name="customer">SelviZa.SqlData.Customer</param>
    /// <param name="stop">SelviZa.SqlData.CustomerStop</param>
    /// <param name="quantity">Decimal</param>
    /// <param name="price">Decimal</param>
    /// <returns>bool</returns>
    private static bool AdvancedPricingPrice(Product product, Customer customer, CustomerStop stop, decimal quantity, ref decimal price, bool checkPromotionalPriceList)
    {
      // This high starting value lets Math.Min pick up the first real price. The ref price is only
      // written when at least one detail produced a price.
      decimal lowestPrice = 999999.99990m;
      bool result = false;
      var stopAdvancedPricingItems = new List<AdvancedPricingDetail>();
      string advancedPricingCacheKeyName = $"advancedPricing_{stop.ID}";
      // The key is "advancedPricing_{stop}_{product}", the same one written by Set below. Only the
      // detail rows are cached, so quantity-dependent prices are still worked out on every call.
      if (cache.TryGetValue(advancedPricingCacheKeyName + "_" + product.ID, out object cacheValue))
      {
        stopAdvancedPricingItems = cacheValue as List<AdvancedPricingDetail>;
      }
      else
      {
        List<AdvancedPricingDetail> lookupItemPrices;
        // The new-customer stop has no customer links, so its lists are matched by the new
        // customer's type or by the branch's default list code. First() throws if no customer type
        // has that code, and Price's catch then returns the price reached so far.
        if (stop.ID == DataAccess.HandheldClassSettings.NewCustomerStopID && DataAccess.HandheldClassSettings.UseNewCustomerWizard)
        {
          List<CustomerType> customerTypes = DataAccess.Database.Table<CustomerType>().Where((data) => data.Code == QuickEntryNewCustomer.NewCustomer.CustomerTypeCode).ToList();
          lookupItemPrices = DataAccess.Database.Query<AdvancedPricingDetail>("SELECT d.*" +
              " FROM AdvancedPricingDetail d" +
              " LEFT JOIN AdvancedPricing a ON a.ID = d.AdvancedPricingID" +
              " LEFT JOIN AdvancedPricingCustomerType c ON c.AdvancedPricingID = a.ID AND c.CustomerTypeID = ?" +
              " WHERE a.Type = ? AND (c.ID IS NOT NULL OR a.code = ?) AND d.ProductID = ?",
                customerTypes.First().ID, DiscountType.None, DataAccess.BranchSettings.DefaultAdvancedPricingListCode, product.ID);
        }
        else
        {
          // Other stops match only lists linked to that stop through AdvancedPricingCustomer,
          // limited to Type None.
          lookupItemPrices = DataAccess.Database.Query<AdvancedPricingDetail>("SELECT d.*" +
              " FROM AdvancedPricingDetail d" +
              " LEFT JOIN AdvancedPricing a ON a.ID = d.AdvancedPricingID" +
              " LEFT JOIN AdvancedPricingCustomer c ON c.AdvancedPricingID = a.ID" +
              " WHERE a.Type = ? AND c.CustomerStopID = ? AND d.ProductID = ?",
                DiscountType.None, stop.ID, product.ID);
        }
        stopAdvancedPricingItems = lookupItemPrices;
        // Expiry is absolute, so database changes to these lists are not seen for up to five
        // minutes.
        cache.Set($"{advancedPricingCacheKeyName}_{product.ID}", stopAdvancedPricingItems, DateTimeOffset.Now.AddMinutes(5));
      }
      // All matching details are compared and the lowest price wins. For example, an override of
      // 4.00 and a quantity tier of 3.75 give 3.75.
      foreach (AdvancedPricingDetail detail in stopAdvancedPricingItems)
      {
        switch (detail.PricingType)
        {
          case AdvancedPricingType.QuantityDiscount:
          {
            decimal specialPrice = decimal.Zero;
            // Open-ended tiers (QuantityTo 0) are filtered out and the rest sorted ascending,
            // which matches what SpecialQuantityDiscountPrice expects.
            List<AdvancedPricingDetailQuantityDiscount> discounts = DataAccess.Database.Table<AdvancedPricingDetailQuantityDiscount>().Where((data) => data.AdvancedPricingDetailID == detail.ID && data.QuantityTo != 0.00m).OrderBy(data => data.QuantityTo).ToList();
            if (SpecialQuantityDiscountPrice(discounts.ToList<IDiscountData>(), quantity, ref specialPrice) == true)
            {
              lowestPrice = Math.Min(lowestPrice, specialPrice);
              result = true;
            }
          }
          break;

          case AdvancedPricingType.CostPlus:
          {
            decimal calculatedPrice = decimal.Zero;
            if (CostPlusPrice(detail, product, ref calculatedPrice) == true)
            {
              lowestPrice = Math.Min(lowestPrice, calculatedPrice);
              result = true;
            }
          }
          break;

          case AdvancedPricingType.OverridePrice:
          {
            lowestPrice = Math.Min(lowestPrice, detail.Price);
            result = true;
          }
          break;
        }
      }
      if (result == true)
      {
        price = lowestPrice;
      }
      return result;
    }

    /// <summary>
    /// ContractPricingPrice
    /// </summary>
    /// <param name="product">SelviZa.SqlData.Product</param>
    /// <param name="stop">SelviZa.SqlData.CustomerStop</param>
    /// <param name="price">Decimal</param>
    /// <returns>bool</returns>
    private static bool ContractPricingPrice(Product product, CustomerStop stop, ref decimal price)
    {
      bool result = false;
      try
      {
        // Contract data come from the invoice currently being entered in quick entry. They apply
        // only when the contract does not defer to the customer's own price.
        if (QuickEntryInvoice.Instance.CustomerInvoice.HasContractPricing == true && QuickEntryInvoice.Instance.CustomerInvoice.ContractUseCustomerPrice == false)
        {
          // The contract price applies only to the contracted product, and only while contract
          // gallons remain above zero.
          if (product.ID.Equals(QuickEntryInvoice.Instance.CustomerInvoice.Contract.ContractProductID) == true && QuickEntryInvoice.Instance.CustomerInvoice.ContractGallonsAvailable > 0.00M)
          {
            price = QuickEntryInvoice.Instance.CustomerInvoice.ContractPrice;
            result = true;
          }
        }
      }
      catch (Exception ex)
      {
        // Any error here is logged and treated as "no contract price", so pricing goes on with the
        // next source.
        Logging.SetupLogging().Error(LoggingType.Database, "Error getting contract price", ex);
      }
      return result;
    }

    /// <summary>
    /// This cache is static and shared by every pricing call for the life of the process. It holds
    /// the advanced pricing detail lists per stop and product.
    /// </summary>
    private static IMemoryCache cache = new MemoryCache(new MemoryCacheOptions());

    /// <summary>
    /// GetDiscountPriceListPricing
    /// </summary>
    /// <param name="lookupProduct">SelviZa.Common.DataLayer.Data.Product</param>
    /// <param name="quantity">decimal</param>
    /// <param name="price">ref decimal</param>
    /// <returns>bool</returns>
    private static bool GetDiscountPriceListPricing(Product lookupProduct, decimal quantity, decimal originalPrice, ref decimal price)
    {
      bool result = false;
      decimal lookupPrice = 0;
      // The price is overwritten only when a discount list qualifies; otherwise the caller's price
      // stays as it was.
      if (AdvancedPricing.GetQualifiedPrice(lookupProduct, quantity, originalPrice, ref lookupPrice) == true)
      {
        price = lookupPrice;
        result = true;
      }
      return result;
    }

    #endregion Private Methods

    #region Public Methods

    /// <summary>
    /// Price
    /// </summary>
    /// <param name="customer">SelviZa.SqlData.Customer</param>
    /// <param name="stop">SelviZa.SqlData.CustomerStop</param>
    /// <param name="product">SelviZa.SqlData.Product</param>
    /// <returns>decimal</returns>
    public static decimal Price(Customer customer, CustomerStop stop, Product product, DefaultProduct defaultProduct, decimal quantity, bool ignoreDiscountPriceLists = false, bool prePayOverage = false)
    {
      decimal price = 0;
      try
      {
        // Prepay Code, if one is setup and the customer is not at zero use it
        Product lookupProduct = null;
        // The prepay product is priced instead only when the product has a prepay code, this is
        // not an overage line, and the default product still has a prepay balance.
        if (product.PrePayProductCode.Length > 0 && prePayOverage == false && defaultProduct != null && defaultProduct.PrePayBalance > 0)
        {
          lookupProduct = DataAccess.Database.Table<Product>().Where(d => d.Code == product.PrePayProductCode).FirstOrDefault();
        }

        if (lookupProduct == null)
        {
          // When no product matches the prepay code, the product passed in is priced.
          lookupProduct = product;
        }

        // End of Prepay

        price = lookupProduct.RetailPrice;

        // Without a stop, only the retail price is returned.
        if (stop != null && lookupProduct != null)
        {
          bool specificPriceFound = false;
          // Contract Pricing
          if (prePayOverage == false && ContractPricingPrice(lookupProduct, stop, ref price) == true)
          {
            // A contract price overrides every other source.
            return Math.Round(price, DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero);
          }
          if (DataAccess.BranchSettings.UseCustomPricing == true)
          {
            // When a custom price row exists for this stop and product, it replaces the retail
            // price and every later source is skipped.
            CustomPricing customPricing = DataAccess.Database.Find<CustomPricing>(d => d.CustomerStopID == stop.ID && d.ProductId == lookupProduct.ID);
            if (customPricing != null)
            {
              price = customPricing.Price;
              specificPriceFound = true;
            }
          }
          if (specificPriceFound == false)
          {
            // A negative quantity is priced as its absolute value, so -12 matches the same tiers
            // as 12.
            if (quantity < 0)
              quantity = -quantity;
            // Discount price list pricing
            if (ignoreDiscountPriceLists == false && quantity > 0 && DataAccess.UseDiscountPriceListsByLine == true &&
                GetDiscountPriceListPricing(lookupProduct, quantity, Price(customer, stop, product, defaultProduct, quantity, true), ref price) == true)
            {
              // The base price given to the discount list comes from a second Price call with
              // discount lists ignored. That call runs the rest of the chain and cannot recurse
              // again.
              return Math.Round(price, DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero);
            }

            // Look in "Default Product Pricing" for a price
            if (DefaultProductPrice(lookupProduct, defaultProduct, customer, stop, quantity, ref price) == true)
            {
              return Math.Round(price, DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero);
            }

            // Advanced Pricing
            if (AdvancedPricingPrice(lookupProduct, customer, stop, quantity, ref price, false) == true)
            {
              return Math.Round(price, DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero);
            }
          }
        }
      }
      catch (Exception exc)
      {
        // After an error, whatever price was reached before the failure is still rounded and
        // returned.
        Logging.SetupLogging().Error(LoggingType.Database, "Error getting price for default product", exc);
      }

      // This is the fallback: the retail or custom price, rounded to PriceDecimals away from zero.
      // With 2 decimals, 1.005 becomes 1.01.
      return Math.Round(price, DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// DefaultProductPrice
    /// </summary>
    /// <remarks>
    /// Order of Price:
    /// 1. Quantity Pricing
    /// 2. Cost Plus
    /// 3. Retain Level Pricing (use the level + 1 pricing)
    /// 4. Default Product Price
    /// </remarks>
    /// <param name="customer">SelviZa.SqlData.Customer</param>
    /// <param name="stop">SelviZa.SqlData.CustomerStop</param>
    /// <param name="product">SelviZa.SqlData.Product</param>
    /// <param name="quantity">Decimal</param>
    /// <param name="price">Decimal</param>
    /// <returns>bool</returns>
    private static bool DefaultProductPrice(Product product, DefaultProduct defaultProduct, Customer customer, CustomerStop stop, decimal quantity, ref decimal price)
    {
      bool result = false;
      if (defaultProduct == null)
      {
        // For the new-customer stop, the first default product of the new customer's type is used.
        // customerTypes[0] throws when no type matches that code.
        if (stop.ID == DataAccess.HandheldClassSettings.NewCustomerStopID && DataAccess.HandheldClassSettings.UseNewCustomerWizard)
        {
          List<CustomerType> customerTypes = DataAccess.Database.Table<CustomerType>().Where((data) => data.Code == QuickEntryNewCustomer.NewCustomer.CustomerTypeCode).ToList();
          // Only ID, Quantity, Price and ProductID are selected. The pricing flags on the result
          // keep the values of a new DefaultProduct.
          defaultProduct = DataAccess.Database.Query<DefaultProduct>("Select ID, Quantity, Price, ProductID FROM CustomerTypeDefaultProduct WHERE CustomerTypeID = ?", customerTypes[0].ID).FirstOrDefault();
        }
        else
        {
          defaultProduct = DefaultProductListItem.GetDefaultProduct(stop.ID, null, product.ID);
        }
      }
      if (defaultProduct != null)
      {
        // Finding a default product counts as a price, except in the retain-level case below.
        result = true;
        if (defaultProduct.QuantityPricing == true)
        {
          // These tiers are read in table order, unsorted and including open-ended ones, and
          // passed straight to the tier walk.
          List<DefaultProductQuantityDiscount> discounts = DataAccess.Database.Table<DefaultProductQuantityDiscount>().Where((data) => data.CustomerStopID == stop.ID && data.ProductID == product.ID).ToList();
          if (SpecialQuantityDiscountPrice(discounts.ToList<IDiscountData>(), quantity, ref price) == false)
          {
            // When no tier yields a price, the default product's own price is used.
            price = defaultProduct.Price;
          }
        }
        else if (CostPlusPrice(defaultProduct, product, ref price) == false)
        {
          // When cost plus does not apply, retain-level pricing returns false with the price
          // unchanged, so Price moves on to advanced pricing.
          if (defaultProduct.RetainLevelPricing == true)
          {
            result = false;
          }
          else
          {
            price = defaultProduct.Price;
          }
        }
      }
      return result;
    }

    #endregion Public Methods
  }
}
