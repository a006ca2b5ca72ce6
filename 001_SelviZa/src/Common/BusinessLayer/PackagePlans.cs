/*
 * Sells a package plan on the current stop of the quick entry invoice and keeps its line items
 * consistent with the plan's product balances. A customer's first sale of a plan creates one
 * balance record per plan detail, and can also add or link default products. A repeat sale, or a
 * call with zero or negative quantity, adjusts the existing balances instead. In both cases the
 * stop's ordinary sale, product and service lines (or forward sale lines on a future order) are
 * linked to package plan details, and their quantities are reassigned afterwards.
 * GetPackagePlanCode maps a stop's plan ID back to the plan's code.
 */
namespace SelviZa.Common.BusinessLayer
{
    using System;
    using System.Collections.Generic;
    using SelviZa.Common.DataLayer.Data;
    using SelviZa.Common.DataLayer.Utility;
    using SelviZa.Data.Enum;
    using SelviZa.Common.BusinessLayer.Interface;
    using System.Linq;
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;

    public class PackagePlans
    {
        /// <summary>
        /// Any exception, for example from a missing current stop, is logged and swallowed, and
        /// changes already made to the invoice stay in place.
        /// </summary>
        public static void SellPackagePlan(long packagePlanID, int quantity)
        {
            try
            {
                PackagePlan plan = DataAccess.Database.Find<PackagePlan>(packagePlanID);
                if(plan != null)
                {
                    CustomerPackagePlanProduct product;
                    List<TransactionInvoiceDetail> details;
                    List<PackagePlanDetail> list = DataAccess.Database.Table<PackagePlanDetail>().Where(data => data.PackagePlanID == packagePlanID).ToList();
                    // Holds each line's quantity from the repeat-sale path, in the order the lines
                    // were found, so they can be reassigned after the balances change. It stays
                    // empty on the new-plan path.
                    List<decimal> quantitys = new List<decimal>();
                    bool isNewPlan = false;

                    // A plan counts as new only when the stop has no plan or a different one and
                    // quantity is positive. Any other call, including quantity 0 against a
                    // different plan, takes the adjustment path below.
                    if (!(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.PackagePlanID.HasValue && (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.PackagePlanID.Value == packagePlanID)) && (quantity > 0))
                    {
                        isNewPlan = true;
                        // isNewPlan is already set here, so when branch settings block setup of a
                        // plan that is not one-time, nothing is created and the adjustment path is
                        // still skipped.
                        if (DataAccess.BranchSettings.AllowSetupOfNewPackagePlans || plan.OneTime)
                        {
                            foreach (PackagePlanDetail detail in list)
                            {
                                product = new CustomerPackagePlanProduct();
                                product.CustomerStopID = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID;
                                product.OriginalQuantityAvailable = 0;
                                product.PackagePlanID = packagePlanID;
                                product.ProductID = detail.ProductID;
                                product.PackagePlanGroupID = detail.PackagePlanGroupID;
                                // Detail quantity times plans sold is truncated by the int cast; a
                                // detail of 1.5 sold 3 times gives 4, not 4.5.
                                product.QuantityNew += (int)(detail.Quantity * quantity);
                                product.QuantityAvailable += (int)(detail.Quantity * quantity);
                                product.Type = detail.Type;
                                QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.PackagePlanProducts.Add(product);

                                // Default products are handled only for product details, never for
                                // rental products, and only when the branch enables them.
                                if (((detail.Type == PackagePlanDetailType.Product) && DataAccess.BranchSettings.CreateDefaultProductsForPackagePlans) && (product.Type == PackagePlanDetailType.Product))
                                {
                                    Product item = DataAccess.Database.Find<Product>(detail.ProductID);
                                    if ((item != null) && (item.Type != ProductType.Rent))
                                    {
                                        DefaultProductListItem productItem = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.DefaultProducts.Find(data => (data.ProductID == detail.ProductID));
                                        if (productItem == null)
                                        {
                                            productItem = new DefaultProductListItem();
                                            productItem.Added = true;
                                            productItem.ProductID = detail.ProductID;
                                            QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.DefaultProducts.Add(productItem);

                                            // A product that is not yet a default is both listed
                                            // and added to the stop; an existing default is
                                            // instead linked to a package plan detail, unless it
                                            // is already linked.
                                            QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Add(productItem);
                                        }
                                        else if (productItem.InvoiceDetail.PackagePlanInvoiceDetail == null)
                                        {
                                            LineItemType type = LineItemType.Product;
                                            if (QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.FutureOrder)
                                            {
                                                type = LineItemType.ForwardSaleProduct;
                                            }

                                            QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SetupPackagePlanProduct(productItem.InvoiceDetail, type);
                                        }
                                    }
                                }
                            }
                            // The stop is bound to the plan only after all balance records exist,
                            // which makes a later call with the same ID take the repeat-sale path.
                            QuickEntryInvoice.Instance.CustomerInvoice.Header.PackagePlanCode = plan.Code;
                            QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.PackagePlanLastBilledDate = null;
                            QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.PackagePlanID = new long?(plan.ID);
                        }
                    }

                    if (!isNewPlan)
                    {
                        if (QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.FutureOrder)
                        { 
                            // The lines are chosen by sale type and exclude any line already
                            // marked as a package plan sale or product.
                            details = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ForwardSaleDetails.FindAll(data => (!data.PackagePlanSale && !data.PackagePlanProduct) && (data.Type == LineItemType.ForwardSaleSale || data.Type == LineItemType.ForwardSaleProduct || data.Type == LineItemType.ForwardSaleService));
                        }
                        else
                        {
                            details = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Details.FindAll(data => (!data.PackagePlanSale && !data.PackagePlanProduct) && (data.Type == LineItemType.Sale || data.Type == LineItemType.Product || data.Type == LineItemType.Service));
                        }

                        foreach (TransactionInvoiceDetail prod in details)
                        {
                            if (prod.PackagePlanInvoiceDetail == null)
                            {
                                QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SetupPackagePlanProduct(prod, prod.Type);
                            }

                            // The saved total adds the linked package detail quantity to the
                            // line's own, so a line of 2 with 3 on its package detail is saved as
                            // 5. Zeroing the line then lets it take that whole total when it is
                            // reassigned below.
                            quantitys.Add(prod.Quantity + (prod.PackagePlanInvoiceDetail != null ? prod.PackagePlanInvoiceDetail.Quantity : 0)); 
                            
                            prod.Quantity = 0;
                        }

                        foreach (PackagePlanDetail detail in list)
                        {

                            // Product details match balances by product ID and group details by
                            // group ID; a detail with no matching balance is skipped.
                            product = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.PackagePlanProducts.Find(data => ((((data.Type == PackagePlanDetailType.Product) && (data.ProductID == detail.ProductID) || (data.Type == PackagePlanDetailType.Group) && (data.PackagePlanGroupID == detail.PackagePlanGroupID)))));
                            if (product != null)
                            {
                                product.QuantityNew += (int)(detail.Quantity * quantity);
                                // Carry-over details add to what is left. For example, a detail of
                                // 2 sold 3 times turns an available 4 into 10. Other details reset
                                // availability to the new total, or to the original amount once
                                // the new total reaches zero, as a negative quantity can cause.
                                if (detail.CarryOver)
                                {
                                    product.QuantityAvailable += (int)(detail.Quantity * quantity);
                                }
                                else if (product.QuantityNew == 0)
                                {
                                    product.QuantityAvailable = product.OriginalQuantityAvailable;
                                }
                                else
                                {
                                    product.QuantityAvailable = product.QuantityNew;
                                }
                            }
                        }
                    }
                    // The lines are selected again after the balances are updated, and any line
                    // still lacking a package link gets one.
                    if (QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.FutureOrder)
                    {
                        details = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ForwardSaleDetails.FindAll(data => (!data.PackagePlanSale && !data.PackagePlanProduct) && (data.Type == LineItemType.ForwardSaleSale || data.Type == LineItemType.ForwardSaleProduct || data.Type == LineItemType.ForwardSaleService));
                    }
                    else
                    {
                        details = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Details.FindAll(data => (!data.PackagePlanSale && !data.PackagePlanProduct) && (data.Type == LineItemType.Sale || data.Type == LineItemType.Product || data.Type == LineItemType.Service));
                    }

                    int index = 0;
                    foreach (TransactionInvoiceDetail prod in details)
                    {
                        if (prod.PackagePlanInvoiceDetail == null)
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SetupPackagePlanProduct(prod, prod.Type);
                        }
                        // Saved totals are restored by position, so this relies on FindAll
                        // returning lines in the same order as before. Lines past the saved count,
                        // which are all lines on a new plan, keep their current quantity.
                        if (index < quantitys.Count)
                        {
                            prod.Quantity = quantitys[index];
                            index++;
                        }
                    }
                }
                    
            }
            catch (Exception ex)
            {
                ILogging log = Logging.SetupLogging();
                log.Error(LoggingType.Error, "Error selling package plan", ex, true);
            }
        }

        /// <summary>
        /// Returns an empty string when the stop has no plan or the plan's record cannot be found.
        /// </summary>
        internal static string GetPackagePlanCode(CustomerStop customerStop)
        {
            string code = "";
            if (customerStop.PackagePlanID.HasValue)
            {
                PackagePlan plan = DataAccess.Database.Find<PackagePlan>(customerStop.PackagePlanID.Value);
                
                if(plan !=null)
                {
                    code = plan.Code;
                }
            }
            return code;
        }
    }
}
