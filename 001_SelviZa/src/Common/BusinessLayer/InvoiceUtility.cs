/*
 * Builds the tax marker that is appended to an invoice line's text, such as " [ST CT 8.25%] [R]".
 * It checks the line's six tax amounts and looks up the line's sales tax code. For each nonzero
 * slot it looks up the matching authority in that code and joins their taxable labels.
 * HandheldClassSettings decides whether any marker is shown, whether the rate is printed and
 * whether a redemption mark is added.
 */
using System;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using ITEM = SelviZa.Common.DataLayer.Data.TransactionInvoiceDetail;


namespace SelviZa.Common.BusinessLayer
{
    public class InvoiceUtility
    {
        /// <summary>
        /// Returns an empty string in three cases: tax identifiers are hidden, the line has no tax
        /// and no redemption, or SalesTaxId matches no tax code. Every non-empty result starts with
        /// a space, so callers can append it straight after the line's text.
        /// </summary>
        public string GetTaxableString(long SalesTaxId, ITEM detail)
        {
            string result = "";
            if (!HandheldClassSettings.HideTaxIdentifier)
            {
                // HasRedemption alone is enough to go on, so a line with no tax can still receive
                // the [R] mark further down.
                if (detail.TaxAmount1 != 0 || detail.TaxAmount2 != 0 || detail.TaxAmount3 != 0 ||
                    detail.TaxAmount4 != 0 || detail.TaxAmount5 != 0 || detail.TaxAmount6 != 0 || detail.HasRedemption)
                {
                    SalesTaxCode stc = DataAccess.Database.Find<SalesTaxCode>(SalesTaxId);
                    if (stc != null)
                    {
                        SalesTaxAuthority sta;
                        // Tax amount slot N pairs with SalesTaxAuthorityIDN of the tax code. A
                        // slot is skipped when the code has no authority there or the authority
                        // row is missing, so labels come out in slot order, one space apart.
                        // Example: labels "ST " and "CT" on slots 1 and 3 give "ST CT".
                        if (detail.TaxAmount1 != 0)
                        {
                            if (stc.SalesTaxAuthorityID1.HasValue)
                            {
                                sta = DataAccess.Database.Find<SalesTaxAuthority>(stc.SalesTaxAuthorityID1.Value);
                                if (sta != null)
                                {
                                    result = result + (result.Length > 0 ? " " : "") + sta.TaxableLabel.Trim();
                                }
                            }
                        }
                        if (detail.TaxAmount2 != 0)
                        {
                            if (stc.SalesTaxAuthorityID2.HasValue)
                            {
                                sta = DataAccess.Database.Find<SalesTaxAuthority>(stc.SalesTaxAuthorityID2.Value);
                                if (sta != null)
                                {
                                    result = result + (result.Length > 0 ? " " : "") + sta.TaxableLabel.Trim();
                                }
                            }
                        }
                        if (detail.TaxAmount3 != 0)
                        {
                            if (stc.SalesTaxAuthorityID3.HasValue)
                            {
                                sta = DataAccess.Database.Find<SalesTaxAuthority>(stc.SalesTaxAuthorityID3.Value);
                                if (sta != null)
                                {
                                    result = result + (result.Length > 0 ? " " : "") + sta.TaxableLabel.Trim();
                                }
                            }
                        }
                        if (detail.TaxAmount4 != 0)
                        {
                            if (stc.SalesTaxAuthorityID4.HasValue)
                            {
                                sta = DataAccess.Database.Find<SalesTaxAuthority>(stc.SalesTaxAuthorityID4.Value);
                                if (sta != null)
                                {
                                    result = result + (result.Length > 0 ? " " : "") + sta.TaxableLabel.Trim();
                                }
                            }
                        }
                        if (detail.TaxAmount5 != 0)
                        {
                            if (stc.SalesTaxAuthorityID5.HasValue)
                            {
                                sta = DataAccess.Database.Find<SalesTaxAuthority>(stc.SalesTaxAuthorityID5.Value);
                                if (sta != null)
                                {
                                    result = result + (result.Length > 0 ? " " : "") + sta.TaxableLabel.Trim();
                                }
                            }
                        }
                        if (detail.TaxAmount6 != 0)
                        {
                            if (stc.SalesTaxAuthorityID6.HasValue)
                            {
                                sta = DataAccess.Database.Find<SalesTaxAuthority>(stc.SalesTaxAuthorityID6.Value);
                                if (sta != null)
                                {
                                    result = result + (result.Length > 0 ? " " : "") + sta.TaxableLabel.Trim();
                                }
                            }
                        }

                        // Adding Print Tax Percent.
                        String percent = ((HandheldClassSettings.PrintSalesTaxRateOnLineItem)
                                               ? " " + (SelviZa.BusinessLayer.SalesTax.GetSalesTaxAuthorityTotalRate(stc.ID, DataLayer.Data.SalesTaxCategory.GetBucket(detail.SalesTaxCategoryId)) * 100).ToString("0.##") + "%"
                                               : "");

                        // The percent text is the total rate of the code's authorities for the
                        // line's category bucket, times 100, with at most two decimals: 0.0825
                        // gives " 8.25%" and 0.07 gives " 7%". When no label was found but some
                        // tax was charged, the generic marker is used, e.g. " [Tx 8.25%]". With no
                        // tax at all, the result stays empty here.
                        if (result.Trim().Length == 0)
                        {
                            if (detail.TaxAmount1 != 0 || detail.TaxAmount2 != 0 || detail.TaxAmount3 != 0 ||
                                detail.TaxAmount4 != 0 || detail.TaxAmount5 != 0 || detail.TaxAmount6 != 0)
                            {
                                result = " [Tx" + percent + "]";
                            }
                        }
                        else
                        {
                            // Example: "ST CT" with percent " 8.25%" becomes " [ST CT 8.25%]".
                            result = " [" + result + percent + "]";
                        }
                        if (stc.Redemption && !HandheldClassSettings.PrintDetailWithRedemption)
                        {
                            //only show Tax code only if Redemptions exist. Tax R will be on Redemption item in invoice details.
                            if (detail.Product.RedemptionProductID1 != null
                                || detail.Product.RedemptionProductID2 != null
                                || detail.Product.RedemptionProductID3 != null
                                || detail.Product.RedemptionProductID4 != null)
                            {
                                // A space is added unless the result already ends in one. An empty
                                // result becomes " [R]", and " [ST]" becomes " [ST] [R]".
                                result = result + ((result.Length > 0 && result[result.Length - 1].Equals(' ')) ? "" : " ") + "[R]";
                            }
                        }
                    }
                }
            }
            return result;
        }
    }
}
