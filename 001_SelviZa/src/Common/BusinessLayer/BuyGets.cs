/*
 * Works out which promotions the current invoice qualifies for, removes promotions already applied
 * to it, adds the promotions preset on a delivery order, and lists the products a promotion's Buy
 * lines cover. GetAvailiblePromotions first totals the invoice quantity of each product and
 * subtracts what deals already taken have used. It then expands those products into per-class
 * totals and qualifies promotions two ways: by sales amount against invoice totals, and by Buy
 * lines through CheckForPromotion, which uses up a shared Available figure. Later passes drop
 * promotions that conflict, hit their limit or lack stock. Every method reads and changes the
 * shared QuickEntryInvoice.Instance invoice and scheduled stop.
 */
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.Data.Enum;
using SelviZa.Presentation;

namespace SelviZa.Common.BusinessLayer
{
    /// <summary>
    /// Holds no state of its own: every method works on database tables through DataAccess.Database
    /// and on the invoice held by QuickEntryInvoice.Instance.
    /// </summary>
    public static class BuyGets
    {
        // Given Customer level information, and product details, return applicable promotions
        public static List<PromotionalPrice> GetAvailiblePromotions(Customer customer, List<TransactionInvoiceDetail> invoiceDetails, List<PromotionalPriceTaken> promotionalDealsTaken)
        {
            // The result is built in stages, each filtering or extending availablePromotions, so
            // the order of the blocks below matters. For example, the sales-amount pass must run
            // before the Buy-line pass, because an ExcludeIfQualifiedForOtherPromotions promotion
            // only qualifies while nothing else has qualified yet.
            List<PromotionalPrice> availablePromotions = new List<PromotionalPrice>();

            // Any exception is logged in the catch below, and the list gathered up to that point
            // is still returned, so a failure part way through can give a partial result rather
            // than an empty one.
            try
            {
                // One entry per product ID, holding the summed invoice quantity of that product.
                List<PromotionalProductDetail> productDetails = new List<PromotionalProductDetail>();

                //Get the total quantity of each product in the sale
                foreach (TransactionInvoiceDetail invoiceDetail in invoiceDetails)
                {
                    // Promotion lines, forward-sales promotion lines and fixed-price lines are
                    // left out, so goods a promotion gave away or priced never count as bought
                    // goods toward another promotion.
                    if (invoiceDetail.Type != LineItemType.Promotion && invoiceDetail.Type != LineItemType.PromotionForwardSales && !invoiceDetail.FixedPrice)
                    {
                        // Several invoice lines for the same product fold into one entry; for
                        // example, lines of 2 and 3 units of one product give Quantity 5.
                        PromotionalProductDetail productDetail = productDetails.Find(find => find.ProductID == invoiceDetail.ProductID);

                        if (productDetail == null)
                        {
                            productDetail = new PromotionalProductDetail();
                            productDetail.ProductID = invoiceDetail.ProductID;
                            productDetail.Quantity = 0;
                            productDetails.Add(productDetail);
                        }

                        productDetail.Quantity += invoiceDetail.Quantity;
                    }
                }

                foreach (PromotionalProductDetail pp in productDetails)
                {
                    // Available starts equal to Quantity; it is the figure CheckForPromotion uses
                    // up, while Quantity keeps the total.
                    pp.Available = pp.Quantity;
                }

                // Remove the product quantities already used by promos already taken
                foreach (PromotionalPriceTaken dealsTaken in promotionalDealsTaken)
                {
                    // For each deal already taken, its Buy lines say how much of each product or
                    // class that deal used, and that amount is taken off the pool so the same
                    // goods cannot qualify twice.
                    List<PromotionalPriceDetail> promotionPriceDetailBuys = DataAccess.Database.Table<PromotionalPriceDetail>().Where(find => find.PromotionalPriceID == dealsTaken.PromotionalPriceID && find.Type == PromotionalUseType.Buy).ToList();

                    foreach (PromotionalPriceDetail promotionPriceDetailBuy in promotionPriceDetailBuys)
                    {
                        // A Buy line names either a single product or a product class; both cases
                        // are handled here.
                        if (promotionPriceDetailBuy.ProductID.HasValue)
                        {
                            PromotionalProductDetail productDetail = productDetails.Find(find => find.ProductID == promotionPriceDetailBuy.ProductID);

                            if (productDetail != null)
                            {
                                // With UseAllQuantity the whole quantity of the product goes;
                                // otherwise the Buy quantity times the times taken. For example, a
                                // Buy of 2 taken 3 times takes 6 units.
                                productDetail.Quantity -= dealsTaken.UseAllQuantity ? productDetail.Quantity : promotionPriceDetailBuy.Quantity * dealsTaken.Quantity;
                                // An entry that reaches exactly zero is dropped, so it is not
                                // carried into the class totals below.
                                if (productDetail.Quantity == 0)
                                {
                                    productDetails.Remove(productDetail);
                                }
                            }
                        }
                        else if (promotionPriceDetailBuy.PromotionalPriceClassID.HasValue)
                        {
                            // decimal.MaxValue stands for "take everything": no class product can
                            // cover it, so every matching product in the class is removed.
                            decimal quantity = dealsTaken.UseAllQuantity ? decimal.MaxValue : promotionPriceDetailBuy.Quantity * dealsTaken.Quantity;

                            List<PromotionalPriceClassDetail> productClassDetail = DataAccess.Database.Table<PromotionalPriceClassDetail>().Where(find => find.PromotionalPriceClassID == promotionPriceDetailBuy.PromotionalPriceClassID.Value).ToList();

                            // Class products are used up in the order the table returns them. For
                            // example, with 5 to take and products A at 3 and B at 4, A is removed
                            // and 2 remain, then B drops to 2 and the loop stops.
                            foreach (PromotionalPriceClassDetail product in productClassDetail)
                            {
                                PromotionalProductDetail productDetail = productDetails.Find(find => find.ProductID == product.ProductID);

                                if (productDetail != null)
                                {
                                    if (productDetail.Quantity < quantity)
                                    {
                                        quantity -= productDetail.Quantity;
                                        productDetails.Remove(productDetail);
                                    }
                                    else
                                    {
                                        productDetail.Quantity -= quantity;
                                        quantity = 0;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Rebuilt pool used for qualifying: it has one entry per remaining product plus
                // one aggregate entry per product class, holding the summed quantity of every
                // remaining product in that class.
                List<PromotionalProductDetail> productClassDetails = new List<PromotionalProductDetail>();

                foreach (PromotionalProductDetail product in productDetails)
                {
                    PromotionalProductDetail newProduct = new PromotionalProductDetail();

                    // Only product entries are in productDetails at this point, so ProductID
                    // always has a value here.
                    newProduct.ProductID = product.ProductID.Value;
                    newProduct.Quantity = product.Quantity;
                    newProduct.Available = newProduct.Quantity;

                    productClassDetails.Add(newProduct);

                    // If we reach this point then we have a product that may belong to a product class.
                    // Let's look into this
                    List<PromotionalPriceClassDetail> productClassDetail = DataAccess.Database.Table<PromotionalPriceClassDetail>().Where(find => find.ProductID == product.ProductID.Value).ToList();
                    // A product that belongs to several classes adds its full quantity to each
                    // class entry, so the class pools overlap rather than split the product.
                    foreach (PromotionalPriceClassDetail promotionalPriceClassDetail in productClassDetail)
                    {
                        // Class entries are matched by PromotionalPriceClassID; product entries
                        // leave that ID unset, so they never match here.
                        newProduct = productClassDetails.Find(find => find.PromotionalPriceClassID == promotionalPriceClassDetail.PromotionalPriceClassID);

                        if (newProduct == null)
                        {
                            newProduct = new PromotionalProductDetail();

                            newProduct.PromotionalPriceClassID = promotionalPriceClassDetail.PromotionalPriceClassID;
                            newProduct.Quantity = 0;

                            productClassDetails.Add(newProduct);
                        }

                        newProduct.Quantity += product.Quantity;
                        // Available is kept equal to the growing Quantity so the aggregate starts
                        // fully unused.
                        newProduct.Available = newProduct.Quantity;
                    }
                }

                // The customer's promotional price group code decides which promotions apply at
                // all; a promotion with no row here is skipped in both qualifying passes.
                List<PromotionalPriceGroup> promotionPriceGroups = DataAccess.Database.Table<PromotionalPriceGroup>().Where(find => find.Code == customer.PromotionalPriceGroupCode).ToList();

                // Only promotions with a non-zero BuySalesAmount are loaded here, which also keeps
                // the division further down from dividing by zero. Sorting by Code fixes which
                // promotion is seen first when exclusive promotions compete.
                List<PromotionalPrice> promotionalDeals = DataAccess.Database.Table<PromotionalPrice>().Where(d => d.BuySalesAmount != 0).OrderBy(d => d.Code).ToList();

                // When the scheduled stop has a delivery order, the promotions recorded on that
                // order are loaded; otherwise an empty list is used, so the checks against it
                // below are simply skipped.
                List<DeliveryOrderPromotion> orderPromotions = QuickEntryInvoice.Instance.ScheduledStop?.DeliveryOrderID != null ? DataAccess.Database.Table<DeliveryOrderPromotion>().Where(find => find.DeliveryOrderID == QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrderID.Value).ToList() : new List<DeliveryOrderPromotion>();

                foreach (PromotionalPrice promotion in promotionalDeals)
                {
                    PromotionalPriceGroup promotionalPriceGroup = promotionPriceGroups.Find(find => find.PromotionalPriceID == promotion.ID);

                    if (promotionalPriceGroup != null)
                    {
                        // Both totals are asked of the invoice per promotion ID, so each promotion
                        // can have its own qualifying total and tax.
                        decimal totalSales = QuickEntryInvoice.Instance.CustomerInvoice.Total(TotalType.PromotionalTotal, promotion.ID);
                        decimal tax = QuickEntryInvoice.Instance.CustomerInvoice.Total(TotalType.PromotionalTax, promotion.ID);
                        // Tax counts toward the threshold unless the promotion sets
                        // ExcludeSalesTax.
                        decimal netTotal = totalSales + (promotion.ExcludeSalesTax ? 0 : tax);

                        // An exclusive promotion can only qualify when no promotion has qualified
                        // so far in this call and no deal has been taken yet; a non-exclusive one
                        // always passes this check.
                        if (!promotion.ExcludeIfQualifiedForOtherPromotions || (availablePromotions.Count == 0 && promotionalDealsTaken.Count == 0))
                        {
                            if (netTotal >= promotion.BuySalesAmount)
                            {
                                // On a delivery order, only promotions listed on the order can
                                // qualify by sales amount.
                                if (QuickEntryInvoice.Instance.ScheduledStop?.DeliveryOrderID != null && !orderPromotions.Any(d => d.Code == promotion.Code))
                                    continue;

                                // A discount promotion qualifies once; otherwise the number of
                                // times is the whole number of thresholds reached. For example, a
                                // net total of 250 against a BuySalesAmount of 100 gives (int)2.5
                                // = 2.
                                promotion.QualifiedQuantity = promotion.DiscountPromotion ? 1 : (int)(netTotal / promotion.BuySalesAmount);

                                availablePromotions.Add(promotion);
                            }
                        }
                    }
                }

                /// This section of code takes the Promotions from the Schedule Stop and if they do not have open spaces
                /// Then it will find another promotion of equal value that does have open spaces to do.
                if (QuickEntryInvoice.Instance.ScheduledStop?.DeliveryOrderID != null && orderPromotions.Count > 0)
                {
                    // The count is fixed before the loop, so codes added during it are not
                    // themselves searched for further substitutes.
                    int count = orderPromotions.Count;

                    for (int index = 0; index < count; index++)
                    {
                        string code = orderPromotions[index].Code;

                        PromotionalPrice promotion = DataAccess.Database.Table<PromotionalPrice>().Where(d => d.Code == code).FirstOrDefault();

                        if (promotion != null)
                        {
                            // Sales-amount promotions on the order are never substituted; only
                            // Buy-line promotions are.
                            if (promotion.BuySalesAmountPromotion == false)
                            {
                                long promotionalPriceID = promotion.ID;

                                List<PromotionalPriceDetail> orderPromotionsBuys = DataAccess.Database.Table<PromotionalPriceDetail>().Where(find => find.PromotionalPriceID == promotionalPriceID && find.Type == PromotionalUseType.Buy).ToList();
                                List<PromotionalPriceDetail> orderPromotionsGets = DataAccess.Database.Table<PromotionalPriceDetail>().Where(find => find.PromotionalPriceID == promotionalPriceID && find.Type == PromotionalUseType.Get).ToList();

                                // A candidate qualifies as a substitute when every one of its Buy
                                // lines matches a Buy line of the order promotion by both product
                                // and class, and every one of its Get lines matches a Get line of
                                // the order promotion in the same way.
                                for (int searchIndex = 0; searchIndex < availablePromotions.Count; searchIndex++)
                                {
                                    long searchPromotionalPriceID = availablePromotions[searchIndex].ID;

                                    if (searchPromotionalPriceID != promotionalPriceID)
                                    {
                                        List<PromotionalPriceDetail> searchPromotionsBuys = DataAccess.Database.Table<PromotionalPriceDetail>().Where(find => find.PromotionalPriceID == searchPromotionalPriceID && find.Type == PromotionalUseType.Buy).ToList();
                                        List<PromotionalPriceDetail> searchPromotionsGets = DataAccess.Database.Table<PromotionalPriceDetail>().Where(find => find.PromotionalPriceID == searchPromotionalPriceID && find.Type == PromotionalUseType.Get).ToList();
                                        bool allFound = true;

                                        foreach (PromotionalPriceDetail searchPromotionsBuy in searchPromotionsBuys)
                                        {
                                            bool innerFound = false;

                                            foreach (PromotionalPriceDetail orderPromotionsBuy in orderPromotionsBuys)
                                            {
                                                // Both IDs are compared together, so a product line
                                                // and a class line never match each other even if
                                                // the class holds that product.
                                                if (searchPromotionsBuy.ProductID == orderPromotionsBuy.ProductID && searchPromotionsBuy.PromotionalPriceClassID == orderPromotionsBuy.PromotionalPriceClassID)
                                                {
                                                    innerFound = true;
                                                    break;
                                                }
                                            }

                                            if (innerFound == false)
                                            {
                                                allFound = false;
                                                break;
                                            }
                                        }

                                        if (allFound)
                                        {
                                            //Check to see if they offer the same get value.

                                            bool getsFound = true;
                                            decimal orderQuantity = 0;
                                            decimal searchQuantity = 0;

                                            foreach (PromotionalPriceDetail searchPromotionsGet in searchPromotionsGets)
                                            {
                                                bool innerFound = false;

                                                foreach (PromotionalPriceDetail orderPromotionsGet in orderPromotionsGets)
                                                {
                                                    if (searchPromotionsGet.ProductID == orderPromotionsGet.ProductID && searchPromotionsGet.PromotionalPriceClassID == orderPromotionsGet.PromotionalPriceClassID)
                                                    {
                                                        innerFound = true;
                                                        orderQuantity += orderPromotionsGet.Quantity;
                                                        searchQuantity += searchPromotionsGet.Quantity;
                                                        break;
                                                    }
                                                }

                                                if (innerFound == false)
                                                {
                                                    getsFound = false;
                                                    break;
                                                }
                                            }

                                            if (allFound && getsFound)
                                            {
                                                //Make sure the promo code is not already picked up.
                                                if (orderPromotions.Any(d => d.Code.Equals(availablePromotions[searchIndex].Code)))
                                                    break;

                                                // The substitute takes the delivery order ID of the
                                                // promotion it stands in for.
                                                orderPromotions.Add(new DeliveryOrderPromotion { Code = availablePromotions[searchIndex].Code, DeliveryOrderID = orderPromotions[index].DeliveryOrderID });
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // After the search, only promotions whose code is on the order list, including
                    // substitutes, stay available.
                    availablePromotions.RemoveAll(d => !orderPromotions.Any(p => p.Code.Equals(d.Code)));
                }

                // Second qualifying pass: each promotion in the customer's group is checked
                // against its Buy lines as many times as the goods allow.
                foreach (PromotionalPriceGroup priceGroup in promotionPriceGroups)
                {
                    List<PromotionalPriceDetail> promotionPriceDetailBuys = DataAccess.Database.Table<PromotionalPriceDetail>().Where(find => find.PromotionalPriceID == priceGroup.PromotionalPriceID && find.Type == PromotionalUseType.Buy).ToList();

                    // A promotion with no Buy lines is skipped here, since CheckForPromotion would
                    // return 0 on every call and the loop would never end.
                    if (promotionPriceDetailBuys.Count > 0)
                    {
                        // Each call that returns 0 has used up one set of the Buy quantities from
                        // Available, so the loop counts how many full sets fit. For example, a Buy
                        // of 2 against 5 units succeeds twice and fails on the third call with 1
                        // left.
                        while (CheckForPromotion(promotionPriceDetailBuys, productClassDetails) == 0)
                        {
                            PromotionalPrice promotionalPrice = DataAccess.Database.Find<PromotionalPrice>(priceGroup.PromotionalPriceID);

                            if (promotionalPrice != null)
                            {
                                // The same exclusivity rule as the sales-amount pass; note
                                // availablePromotions now includes promotions added in earlier
                                // rounds of this loop.
                                if (!promotionalPrice.ExcludeIfQualifiedForOtherPromotions || (availablePromotions.Count == 0 && promotionalDealsTaken.Count == 0))
                                {
                                    PromotionalPrice existsingFind = availablePromotions.Find(find => find.ID == promotionalPrice.ID);

                                    // A promotion that already qualified gets one more use per
                                    // full set of Buys, unless it is a discount promotion, which
                                    // stays at one.
                                    if (existsingFind != null)
                                    {
                                        if (!existsingFind.DiscountPromotion)
                                        {
                                            //It exists, we can just increment the number of times it can be used
                                            existsingFind.QualifiedQuantity++;
                                        }
                                    }
                                    else
                                    {
                                        // When a non-exclusive promotion arrives and the only
                                        // promotion so far is exclusive, the exclusive one is
                                        // dropped so the non-exclusive one can stand alongside
                                        // later ones.
                                        if (!promotionalPrice.ExcludeIfQualifiedForOtherPromotions && availablePromotions.Count == 1)
                                        {
                                            if (availablePromotions[0].ExcludeIfQualifiedForOtherPromotions)
                                                availablePromotions.Clear();
                                        }

                                        //It doesn't exist, so we have to add it and only allow it to be used once
                                        promotionalPrice.QualifiedQuantity = 1;

                                        availablePromotions.Add(promotionalPrice);
                                    }
                                }
                            }
                        }
                    }

                    // Available is reset after each promotion group, so every promotion is
                    // measured against the whole pool and not against what earlier promotions
                    // used.
                    foreach (PromotionalProductDetail pp in productClassDetails)//Reset available
                    {
                        pp.Available = pp.Quantity;
                    }
                }

                //Remove any promotions which the limit has been reached.
                for (int index = availablePromotions.Count - 1; index > -1; index--)
                {
                    if (availablePromotions[index].BuySalesAmountPromotion)
                    {
                        // Once any sales-amount deal has been taken on the invoice, no further
                        // sales-amount promotion is offered.
                        if (promotionalDealsTaken.Any(find => find.SalesAmountPromotion))
                        {
                            availablePromotions.Remove(availablePromotions[index]);
                        }
                    }
                    else
                    {
                        // A MaxAllowed of zero or less means no limit. Otherwise the times already
                        // taken are summed; for example, MaxAllowed 2 with taken quantities 1 and
                        // 1 gives 2, and the promotion is removed.
                        if (availablePromotions[index].MaxAllowed > 0)
                        {
                            decimal appliedCount = promotionalDealsTaken.Where(find => find.PromotionalPriceID == availablePromotions[index].ID).Sum(sum => sum.Quantity);
                            if (appliedCount >= availablePromotions[index].MaxAllowed)
                            {
                                availablePromotions.Remove(availablePromotions[index]);
                            }
                        }
                    }
                }

                //Remove any fixed promotions whose buy item has no products set.
                for (int index = availablePromotions.Count - 1; index > -1; index--)
                {
                    // Only fixed Buy/Get promotions are checked; sales-amount and discount
                    // promotions skip this test.
                    if (!availablePromotions[index].BuySalesAmountPromotion && !availablePromotions[index].DiscountPromotion)
                    {
                        long promotionPriceID = availablePromotions[index].ID;

                        // Find returns a single Buy line, so only that line's product or class is
                        // checked here.
                        PromotionalPriceDetail promotionPriceDetail = DataAccess.Database.Find<PromotionalPriceDetail>(find => find.PromotionalPriceID == promotionPriceID && find.Type == PromotionalUseType.Buy);

                        if (promotionPriceDetail != null)
                        {
                            if (promotionPriceDetail.PromotionalPriceClassID.HasValue)
                            {
                                long promotionalPriceClassID = promotionPriceDetail.PromotionalPriceClassID.Value;
                                List<PromotionalPriceClassDetail> productClassDetail = DataAccess.Database.Table<PromotionalPriceClassDetail>().Where(find => find.PromotionalPriceClassID == promotionalPriceClassID).ToList();

                                // We are dealing with a product class
                                // check to see if any products exist in the product class.
                                // if not then the product class is disabled so don't allow.
                                if (productClassDetail.Count == 0)
                                {
                                    // It looks like there are no products set for the item.
                                    // Need to exclude this promotion as it will lead to user frustration.
                                    availablePromotions.Remove(availablePromotions[index]);
                                }
                            }
                            else if (promotionPriceDetail.ProductID == null)
                            {
                                // It looks like there are no products set for the item.
                                // Need to exclude this promotion as it will lead to user frustration.
                                availablePromotions.Remove(availablePromotions[index]);
                            }
                        }
                    }
                }

                // The Buys and Gets lists are attached to each remaining promotion; the overlap
                // pass below reads them, and they come back to the caller with the result.
                for (int index = 0; index < availablePromotions.Count; index++)
                {
                    long promotionalPriceID = availablePromotions[index].ID;

                    availablePromotions[index].Buys = DataAccess.Database.Table<PromotionalPriceDetail>().Where(find => find.PromotionalPriceID == promotionalPriceID && find.Type == PromotionalUseType.Buy).ToList();
                    availablePromotions[index].Gets = DataAccess.Database.Table<PromotionalPriceDetail>().Where(find => find.PromotionalPriceID == promotionalPriceID && find.Type == PromotionalUseType.Get).ToList();
                }

                //Get rid of any extra BuySalesAmount Promotions
                for (int index = availablePromotions.Count - 1; index > -1; index--)
                {
                    // A sales-amount promotion marks any other promotion, of any kind, whose
                    // BuySalesAmount is lower. For example, if thresholds of 100 and 200 both
                    // qualified, the 100 one is marked and the highest threshold is what remains.
                    if (availablePromotions[index].BuySalesAmountPromotion)
                    {
                        string code = availablePromotions[index].Code;
                        decimal buySalesAmount = availablePromotions[index].BuySalesAmount;

                        for (int i = 0; i < availablePromotions.Count; i++)
                        {
                            if (availablePromotions[i].Code != code && availablePromotions[i].BuySalesAmount < buySalesAmount)
                            {
                                availablePromotions[i].MarkForRemoval = true;
                            }
                        }
                    }
                    else
                    {
                        PromotionalPrice promo = availablePromotions[index];

                        // The code here removes promotions that exist as part of a another promo.
                        // For example if we have a PM-04 promotion which gives 1 dog if you buy a $100 worth,
                        // and we have a PM-06 promotion which gives 1 cake if you buy $100 worth.
                        // If the dogs are the same dog then when we buy 1 dog it will take us over the threshold for $100.
                        // Assuming we don't have another 1 dog to get we don't offer the PM-06 promo
                        // This is to ensure the user is sent down a promo path that is proper and expected.

                        for (int searchIndex = 0; searchIndex < availablePromotions.Count; searchIndex++)
                        {
                            PromotionalPrice promo2 = availablePromotions[searchIndex];

                            // promo2 counts as overlapping promo when every Buy line of promo2
                            // matches a Buy line of promo by product and class.
                            if (promo2.ID != promo.ID)
                            {
                                // Ensure that all of the "Buys" exist in other promotions required quantities to make sure we offer the promo.
                                // This prevents us giving away stuff
                                // For example:
                                // If item A is "Buy 1 Get 1" 
                                // and item B is "Buy 100 get 1"

                                bool found = true;

                                foreach (PromotionalPriceDetail searchBuys in promo2.Buys)
                                {
                                    bool innerFound = false;

                                    foreach (PromotionalPriceDetail promoBuys in promo.Buys)
                                    {
                                        if (searchBuys.ProductID == promoBuys.ProductID && searchBuys.PromotionalPriceClassID == promoBuys.PromotionalPriceClassID)
                                        {
                                            innerFound = true;
                                            break;
                                        }
                                    }

                                    if (innerFound == false)
                                    {
                                        found = false;
                                        break;
                                    }
                                }

                                if (found)
                                {
                                    // For an overlapping discount promotion, it is marked when
                                    // some promotion sharing at least one Buy product or class
                                    // gives a higher GetDiscountPercentage. For example, 10% and
                                    // 15% on the same product leaves only the 15% offer.
                                    if (availablePromotions[searchIndex].DiscountPromotion)
                                    {
                                        if (availablePromotions.Any(d => d.GetDiscountPercentage > availablePromotions[searchIndex].GetDiscountPercentage
                                            && availablePromotions[searchIndex].Buys.Select(b => new { b.ProductID, b.PromotionalPriceClassID }).Intersect(d.Buys.Select(b => new { b.ProductID, b.PromotionalPriceClassID })).Any()))
                                        {
                                            availablePromotions[searchIndex].MarkForRemoval = true;
                                        }
                                    }
                                    else
                                    {
                                        //Make sure there are enough gets.
                                        bool inventoryValid = true;

                                        decimal searchGetsQuantity = 0;
                                        decimal promoGetsQuantity = 0;

                                        // Every Get line of promo2 must match a Get line of promo
                                        // by product and class; the quantity check runs after each
                                        // match, so the outer promotion can be marked before the
                                        // later Gets are compared.
                                        foreach (PromotionalPriceDetail searchGets in promo2.Gets)
                                        {
                                            bool innerFound = false;

                                            foreach (PromotionalPriceDetail promoGets in promo.Gets)
                                            {
                                                if (searchGets.ProductID == promoGets.ProductID && searchGets.PromotionalPriceClassID == promoGets.PromotionalPriceClassID)
                                                {
                                                    innerFound = true;

                                                    searchGetsQuantity += promoGets.Quantity;
                                                    promoGetsQuantity += searchGets.Quantity;
                                                    break;
                                                }
                                            }

                                            if (innerFound == false)
                                            {
                                                inventoryValid = false;
                                                break;
                                            }

                                            if (found && inventoryValid)
                                            {
                                                if (searchGetsQuantity < promoGetsQuantity)
                                                {
                                                    availablePromotions[index].MarkForRemoval = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // All marks from the passes above are applied here in one step.
                availablePromotions.RemoveAll(d => d.MarkForRemoval);

                // Remove all "Gets" that don't have enough product in stock, and promotions left without any
                if (DataAccess.HandheldClassSettings.OutOfStockAction == OutOfStockValue.ProhibitSale && QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == SaleType.V)
                {
                    // Current truck stock per product; outOfStockCombinedProduct gives quantities
                    // to take off that stock.
                    List<TruckStatusData> invStatus = new TruckStatusHelper().GetTruckStatusData(false, false, false, false);

                    List<OutOfStockHelper.OutOfStockCombinedProduct> outOfStockCombinedProduct = OutOfStockHelper.GetCombinedProductList();

                    foreach (PromotionalPrice promotion in availablePromotions)
                    {
                        // Discount promotions give no goods, so they are not checked for stock.
                        if (!promotion.DiscountPromotion)
                        {
                            foreach (PromotionalPriceDetail detail in promotion.Gets)
                            {
                                List<Product> productList = new List<Product>();

                                // A Get line names one product, or a class whose products all add
                                // to the stock figure.
                                if (detail.ProductID != null)
                                {
                                    productList.Add(DataAccess.Database.Find<Product>(detail.ProductID.Value));
                                }
                                else
                                {
                                    if (detail.PromotionalPriceClassID != null)
                                    {
                                        List<PromotionalPriceClassDetail> productClassDetail = DataAccess.Database.Table<PromotionalPriceClassDetail>().Where(d => d.PromotionalPriceClassID == detail.PromotionalPriceClassID.Value).ToList();

                                        foreach (PromotionalPriceClassDetail pcd in productClassDetail)
                                        {
                                            productList.Add(DataAccess.Database.Find<Product>(pcd.ProductID));
                                        }
                                    }
                                }

                                decimal totalStock = 0;

                                foreach (Product product in productList)
                                {
                                    // Stock is counted in the lowest base unit across the product
                                    // at the bottom of the relation chain and every product whose
                                    // BaseRelationProductCode points to it. This lets stock held
                                    // in different pack sizes add up to one figure.
                                    Product lowestBaseRealtionProduct = product.GetBottomRelationProduct();

                                    decimal relatedStock = 0;

                                    List<Product> realtedProducts = DataAccess.Database.Table<Product>().Where(find => find.BaseRelationProductCode == lowestBaseRealtionProduct.Code || find.Code == lowestBaseRealtionProduct.Code).ToList();

                                    OutOfStockHelper.OutOfStockCombinedProduct outOfStockProduct = outOfStockCombinedProduct.Find(d => d.Product.ID == lowestBaseRealtionProduct.ID);

                                    foreach (Product realtedProduct in realtedProducts)
                                    {
                                        TruckStatusData td = invStatus.Find(row => row.ProductID == realtedProduct.ID);

                                        if (td != null)
                                        {
                                            relatedStock += realtedProduct.GetQuantityInLowestBase(td.Quantity);
                                        }
                                    }

                                    // Quantities in the out-of-stock list for the base product are
                                    // subtracted from that stock.
                                    if (outOfStockProduct != null)
                                    {
                                        relatedStock -= outOfStockProduct.Quantity;
                                    }

                                    totalStock += relatedStock;
                                }

                                // A Get line is removed when the promotion's uses times its
                                // quantity exceed the stock. For example, 3 uses times 2 units
                                // needs 6; with 5 in stock the line is removed.
                                detail.MarkForRemoval = ((promotion.QualifiedQuantity * detail.Quantity) > totalStock);
                            }

                            promotion.Gets.RemoveAll(d => d.MarkForRemoval);

                            // A promotion left with no Get lines has nothing to give, so it is
                            // marked and removed below.
                            promotion.MarkForRemoval = !promotion.Gets.Any();
                        }
                    }

                    availablePromotions.RemoveAll(d => d.MarkForRemoval);
                }
            }
            catch (Exception ex)
            {
                // The customer's account number and name go into the log to identify the sale that
                // failed.
                Common.BusinessLayer.Interface.Logging.SetupLogging().Error(LoggingType.Promotions, "Error Getting Available Promotions for customer " + customer.AccountNumber + " / " + customer.Name, ex, true);
            }
            return availablePromotions;
        }

        /// <summary>
        /// Takes every promotion effect off the current invoice. Discount lines get their price
        /// before the discount back and stay on the invoice; promotion lines are removed together
        /// with the lines linked to them. Finally the record of deals taken is cleared, so the next
        /// GetAvailiblePromotions call starts with nothing used up.
        /// </summary>
        internal static void ClearPromotions()
        {
            // FindAll on a List returns an empty list when nothing matches, and the forward-sale
            // matches are appended to it.
            var promoItems = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.FindAll(find => find.Type == LineItemType.Promotion || find.Type == LineItemType.PromotionForwardSales || find.DiscountPromotion == true);

            if (promoItems == null)
                promoItems = new List<TransactionInvoiceDetail>();

            promoItems.AddRange(QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ForwardSaleDetails.FindAll(find => find.Type == LineItemType.Promotion || find.Type == LineItemType.PromotionForwardSales || find.DiscountPromotion == true));

            if (promoItems != null)
            {
                // This loop removes only from Details. Forward-sale promotion lines appended above
                // are not in Details, so those Remove calls find nothing and change nothing; the
                // second loop removes them from ForwardSaleDetails.
                foreach (TransactionInvoiceDetail promoItem in promoItems)
                {
                    if (promoItem.DiscountPromotion)
                    {
                        // When no price before the discount was stored, the current price is kept.
                        promoItem.Price = (decimal)(promoItem.OriginalPriceBeforeDiscount ?? promoItem.Price);
                        promoItem.PromotionCode = "";
                        promoItem.DiscountPromotion = false;
                    }
                    else
                    {
                        if (promoItem.RedemptionDetail1 != null)
                        {
                            // When another line still points at the same redemption line, that
                            // line stays and this line's quantity is set to zero; otherwise the
                            // redemption line itself is removed. The same check repeats for each
                            // of the four redemption links.
                            if (QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.Any(d => d != promoItem && (d.RedemptionDetail1 == promoItem.RedemptionDetail1 || d.RedemptionDetail2 == promoItem.RedemptionDetail1 || d.RedemptionDetail3 == promoItem.RedemptionDetail1 || d.RedemptionDetail4 == promoItem.RedemptionDetail1)))
                            {
                                promoItem.Quantity = 0; //will be removed at the end of the save invoice process
                            }
                            else
                            {
                                QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.Remove(promoItem.RedemptionDetail1);
                            }
                        }

                        if (promoItem.RedemptionDetail2 != null)
                        {
                            if (QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.Any(d => d != promoItem && (d.RedemptionDetail1 == promoItem.RedemptionDetail2 || d.RedemptionDetail2 == promoItem.RedemptionDetail2 || d.RedemptionDetail3 == promoItem.RedemptionDetail2 || d.RedemptionDetail4 == promoItem.RedemptionDetail2)))
                            {
                                promoItem.Quantity = 0; //will be removed at the end of the save invoice process
                            }
                            else
                            {
                                QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.Remove(promoItem.RedemptionDetail2);
                            }
                        }

                        if (promoItem.RedemptionDetail3 != null)
                        {
                            if (QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.Any(d => d != promoItem && (d.RedemptionDetail1 == promoItem.RedemptionDetail3 || d.RedemptionDetail2 == promoItem.RedemptionDetail3 || d.RedemptionDetail3 == promoItem.RedemptionDetail3 || d.RedemptionDetail4 == promoItem.RedemptionDetail3)))
                            {
                                promoItem.Quantity = 0; //will be removed at the end of the save invoice process
                            }
                            else
                            {
                                QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.Remove(promoItem.RedemptionDetail3);
                            }
                        }

                        if (promoItem.RedemptionDetail4 != null)
                        {
                            if (QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.Any(d => d != promoItem && (d.RedemptionDetail1 == promoItem.RedemptionDetail4 || d.RedemptionDetail2 == promoItem.RedemptionDetail4 || d.RedemptionDetail3 == promoItem.RedemptionDetail4 || d.RedemptionDetail4 == promoItem.RedemptionDetail4)))
                            {
                                promoItem.Quantity = 0; //will be removed at the end of the save invoice process
                            }
                            else
                            {
                                QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.Remove(promoItem.RedemptionDetail4);
                            }
                        }

                        // The sub-product, discount-product, package-plan and prepay lines linked
                        // to this promotion line go with it, and then the promotion line itself.
                        if (promoItem.SubProductDetail != null)
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.Remove(promoItem.SubProductDetail);
                        }

                        if (promoItem.DiscountProductDetail != null)
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.Remove(promoItem.DiscountProductDetail);
                        }

                        if (promoItem.PackagePlanInvoiceDetail != null)
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.Remove(promoItem.PackagePlanInvoiceDetail);
                        }

                        if (promoItem.PrePayDetail != null)
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.Remove(promoItem.PrePayDetail);
                        }

                        QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Details.Remove(promoItem);
                    }
                }
            }


            // Second pass over forward sales only: promotion lines and their linked lines are
            // removed from ForwardSaleDetails, while discount lines found here get their price
            // back.
            promoItems = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ForwardSaleDetails.FindAll(find => find.Type == LineItemType.Promotion || find.Type == LineItemType.PromotionForwardSales);

            if (promoItems != null)
            {
                foreach (TransactionInvoiceDetail promoItem in promoItems)
                {
                    if (!promoItem.DiscountPromotion)
                    {
                        if (promoItem.RedemptionDetail1 != null)
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ForwardSaleDetails.Remove(promoItem.RedemptionDetail1);
                        }

                        if (promoItem.RedemptionDetail2 != null)
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ForwardSaleDetails.Remove(promoItem.RedemptionDetail2);
                        }

                        if (promoItem.RedemptionDetail3 != null)
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ForwardSaleDetails.Remove(promoItem.RedemptionDetail3);
                        }

                        if (promoItem.RedemptionDetail4 != null)
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ForwardSaleDetails.Remove(promoItem.RedemptionDetail4);
                        }

                        if (promoItem.SubProductDetail != null)
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ForwardSaleDetails.Remove(promoItem.SubProductDetail);
                        }

                        if (promoItem.DiscountProductDetail != null)
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ForwardSaleDetails.Remove(promoItem.DiscountProductDetail);
                        }

                        if (promoItem.PackagePlanInvoiceDetail != null)
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ForwardSaleDetails.Remove(promoItem.PackagePlanInvoiceDetail);
                        }

                        if (promoItem.PrePayDetail != null)
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ForwardSaleDetails.Remove(promoItem.PrePayDetail);
                        }

                        QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ForwardSaleDetails.Remove(promoItem);
                    }
                    else
                    {
                        promoItem.Price = (decimal)(promoItem.OriginalPriceBeforeDiscount ?? promoItem.Price);
                        promoItem.PromotionCode = "";
                        promoItem.DiscountPromotion = false;
                    }
                }
            }

            // The list of deals taken is cleared last, after every line it recorded has been
            // undone.
            QuickEntryInvoice.Instance.CustomerInvoice.PromotionalDealsTaken.Clear();
        }

        /// <summary>
        /// Returns the IDs of products named in the promotion's Buy lines, with each class line
        /// expanded into the products of that class. A product listed directly and also through a
        /// class, or through two classes, appears more than once. On an error the IDs gathered so
        /// far are returned and the error is logged.
        /// </summary>
        internal static List<long> GetDiscountableProducts(long promotionalPriceID)
        {
            List<long> productIDs = new List<long>();

            try
            {
                List<PromotionalPriceDetail> promotionalPriceDetails = DataAccess.Database.Table<PromotionalPriceDetail>().Where(find => find.PromotionalPriceID == promotionalPriceID && find.Type == PromotionalUseType.Buy).ToList();

                foreach (PromotionalPriceDetail ppd in promotionalPriceDetails)
                {
                    if (ppd.ProductID != null)
                    {
                        productIDs.Add(ppd.ProductID.Value);
                    }
                    else if (ppd.PromotionalPriceClassID != null)
                    {
                        long id = ppd.PromotionalPriceClassID.Value;
                        PromotionalPriceClassDetail[] promotionalPriceClassDetails = DataAccess.Database.Table<PromotionalPriceClassDetail>().Where(d => d.PromotionalPriceClassID == id).ToArray();

                        if (promotionalPriceClassDetails != null)
                        {
                            foreach (PromotionalPriceClassDetail pcd in promotionalPriceClassDetails)
                            {
                                productIDs.Add(pcd.ProductID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.BusinessLayer.Interface.Logging.SetupLogging().Error(LoggingType.Promotions, "Error Getting Discountable Products for promotionalPriceID = " + promotionalPriceID.ToString(), ex, true);
            }

            return productIDs;
        }

        /// <summary>
        /// Only runs for a scheduled stop tied to a delivery order; otherwise it does nothing.
        /// Discount promotions recorded on the order are applied first by looking up each one's
        /// code. Then the promotion lines preset on the order are added: sale type V adds them as
        /// Promotion lines, and any other sale type adds them as forward-sales lines carrying the
        /// promotion code.
        /// </summary>
        internal static void AddDefaultPromotions()
        {
            if (QuickEntryInvoice.Instance.ScheduledStop != null)
            {
                if (QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrderID != null)
                {
                    DeliveryOrderPromotion[] deliveryOrderPromotions = DataAccess.Database.Table<DeliveryOrderPromotion>().Where(d => (d.DeliveryOrderID == QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrderID.Value) && d.DiscountPromotion == true).ToArray();

                    if (deliveryOrderPromotions != null)
                    {
                        foreach (DeliveryOrderPromotion promotion in deliveryOrderPromotions)
                        {
                            // A code with no matching promotion is skipped without error.
                            PromotionalPrice promo = DataAccess.Database.Table<PromotionalPrice>().Where(d => d.Code == promotion.Code).FirstOrDefault();

                            if (promo != null)
                            {
                                QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ApplyDiscount(promo);
                            }
                        }
                    }

                    List<DeliveryOrderPromotionDetail> deliveryOrderPromotionDetails = DataAccess.Database.Table<DeliveryOrderPromotionDetail>().Where(f => f.DeliveryOrderID == QuickEntryInvoice.Instance.ScheduledStop.DeliveryOrderID.Value).ToList();

                    foreach (DeliveryOrderPromotionDetail detail in deliveryOrderPromotionDetails)
                    {
                        if (QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == SaleType.V)
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.Add(detail.ProductID, detail.Quantity, detail.Price, detail.GratisReasonID, LineItemType.Promotion, null, -1, false);
                        }
                        else
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.ForwardSalesAdd(detail.ProductID, detail.Quantity, detail.Price, detail.GratisReasonID, LineItemType.PromotionForwardSales, detail.PromotionCode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries to meet each Buy line once from the pool and returns how many Buy lines could not
        /// be met, so 0 means one full set qualified. It uses up Available as it goes, even when it
        /// fails overall. For example, Buys of product A×2 and class C×3 against A at 5 and C at 2
        /// take A down to 3 and return 1. Callers reset Available when they are done.
        /// </summary>
        private static int CheckForPromotion(List<PromotionalPriceDetail> promotionPriceDetailBuys, List<PromotionalProductDetail> productDetails)
        {
            int count = promotionPriceDetailBuys.Count();

            foreach (PromotionalPriceDetail promotionPriceDetailBuy in promotionPriceDetailBuys)
            {
                if (promotionPriceDetailBuy.ProductID != null)
                {
                    PromotionalProductDetail productDetail = productDetails.Find(find => find.ProductID == promotionPriceDetailBuy.ProductID.Value);

                    if (productDetail != null)
                    {
                        // A Buy line with zero or negative quantity never counts as met, so a
                        // promotion holding one never returns 0 here.
                        if (promotionPriceDetailBuy.Quantity > 0)
                        {
                            if (productDetail.Available >= promotionPriceDetailBuy.Quantity)
                            {
                                productDetail.Available -= promotionPriceDetailBuy.Quantity;
                                count--;
                            }
                        }
                    }
                }
                else if (promotionPriceDetailBuy.PromotionalPriceClassID != null)
                {
                    // Class lines are met from the class aggregate entries, so they use up a pool
                    // separate from the per-product entries matched above.
                    decimal buyQuantity = productDetails.Where(find => find.PromotionalPriceClassID == promotionPriceDetailBuy.PromotionalPriceClassID.Value).Sum(sum => sum.Available);

                    if (promotionPriceDetailBuy.Quantity > 0)
                    {
                        if (buyQuantity >= promotionPriceDetailBuy.Quantity)
                        {
                            count--;

                            decimal quantity = promotionPriceDetailBuy.Quantity;

                            // With the list built in GetAvailiblePromotions there is one entry per
                            // class, so this usually takes the whole quantity from that one entry;
                            // any shortfall moves on to the next matching entry.
                            List<PromotionalProductDetail> products = productDetails.Where(find => find.PromotionalPriceClassID == promotionPriceDetailBuy.PromotionalPriceClassID.Value).ToList();

                            foreach (PromotionalProductDetail product in products)
                            {
                                if (product.Available < quantity)
                                {
                                    quantity -= product.Available;
                                    product.Available = 0;
                                }
                                else
                                {
                                    product.Available -= quantity;
                                    quantity = 0;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // The count can only fall by one per Buy line, so the result lies between 0 and the
            // number of Buy lines.
            return count;
        }
    }
}
