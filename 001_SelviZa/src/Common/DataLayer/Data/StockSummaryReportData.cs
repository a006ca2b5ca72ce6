/*
 * Builds a per-product stock summary for a report. A single grouped SQL query totals carry-over,
 * checked-out and checked-in truck inventory plus sold invoice quantities, with the transaction
 * database attached while it runs. When any product uses load-reference relations, the rows are
 * regrouped so quantities move onto their load-reference products, and remaining original-product
 * quantities stay on their own rows. The result is sorted by display code, and the Product
 * property loads each product from the database the first time it is read.
 */
using System;
using SelviZa.Data.Enum;
using System.Collections.Generic;
using System.Linq;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// One row per product; the four quantity properties are filled by column name from the aliased
    /// SELECT in Get.
    /// </summary>
    public class StockSummaryReportData
    {
        public long ProductID { get; set; }

        public decimal CarryOver { get; set; }

        public decimal CheckedOut { get; set; }

        public decimal CheckedIn { get; set; }

        public decimal Sold { get; set; }

        /// <summary>
        /// Stock expected left at end of day: carry-over 5, checked out 20, checked in 3 and sold
        /// 12 gives 5 + 20 - (3 + 12) = 10.
        /// </summary>
        public decimal EndOfDay { get { return CarryOver + CheckedOut - (CheckedIn + Sold); } }

        private Product product;
        public Product Product
        {
            get
            {
                if (product == null) { product = DataAccess.Database.Find<Product>(ProductID); }
                return product;
            }
            set
            {
                // Setting a product also sets ProductID, so rows built in
                // GetLoadReferenceQuantities match on Product.ID without another lookup; a null
                // value leaves ProductID as it was, and the next get reloads by that ID.
                product = value;
                if (value != null) { ProductID = value.ID; }
            }
        }

        public static List<StockSummaryReportData> Get()
        {
            // Each inner SELECT fills one of the four totals and zeros the rest, so the outer SUM
            // per ProductID merges them into one row. UNION drops only rows identical in every
            // column, which across branches can only be all-zero rows, so the sums are unchanged.
            string sqlQuery = "SELECT ProductID, SUM(CarryOver) AS CarryOver, SUM(CheckedOut) AS CheckedOut, SUM(CheckedIn) AS CheckedIn, SUM(Sold) AS Sold FROM";
            sqlQuery += "(SELECT ProductID, 0 AS CarryOver, SUM(QuantityChecker) AS CheckedOut, 0 AS CheckedIn, 0 AS Sold FROM TruckInventory WHERE (LoadType == ? OR LoadType == ?) GROUP BY ProductID";
            sqlQuery += " UNION ";
            sqlQuery += "SELECT ProductID, 0 AS CarryOver, 0 AS CheckedOut, SUM(QuantityChecker + BrokenQuantityChecker) AS CheckedIn, 0 AS Sold FROM TruckInventory WHERE (LoadType == ? OR LoadType == ?) GROUP BY ProductID";
            sqlQuery += " UNION ";
            sqlQuery += "SELECT ProductID, SUM(QuantityStarting) AS CarryOver, 0 AS CheckedOut, 0 AS CheckedIn, 0 AS Sold FROM TruckInventory WHERE (LoadType == ?) GROUP BY ProductID";
            sqlQuery += " UNION ";
            // Sold excludes fuel surcharge, promotional and recurring lines, and returned lines
            // whose return code is marked as damaged goods; lines with no return code always
            // count.
            sqlQuery += "SELECT ProductID, 0 AS CarryOver, 0 AS CheckedOut, 0 AS CheckedIn, SUM(Quantity) AS Sold FROM TransactionInvoiceDetail WHERE " +
                " Type <> " + (int)LineItemType.FuelSurcharge + " AND Type <> " + (int)LineItemType.Promotional + " AND Type <> " + (int)LineItemType.Recurring + 
                " AND (ReturnCode is null OR NOT EXISTS(SELECT InventoryCode.Code From InventoryCode WHERE InventoryCode.Code = TransactionInvoiceDetail.ReturnCode AND InventoryCode.DamagedGoods = 1)) GROUP BY ProductID";
            sqlQuery += ") GROUP BY ProductID";

            // Attaching the transaction database as DataDB makes its tables visible to the query.
            // The finally block detaches it, so a failed query does not leave it attached.
            DataAccess.Database.Execute("ATTACH DATABASE ? AS DataDB", DataAccess.TransactionDatabaseFilePath);
            List<StockSummaryReportData> inventoryDetails = new List<StockSummaryReportData>();
            try
            {
                // The five arguments bind to the placeholders in order: Normal and LoadReference
                // for checked out, Returns and LoadReferenceReturns for checked in, and Normal
                // again for carry-over.
                inventoryDetails = DataAccess.Database.Query<StockSummaryReportData>(sqlQuery, TruckLoadType.Normal, 
                    TruckLoadType.LoadReference, TruckLoadType.Returns, TruckLoadType.LoadReferenceReturns, TruckLoadType.Normal);
            }
            catch (Exception ex)
            {
                // On failure the error is logged and the report goes on with an empty list instead
                // of throwing.
                Android.Util.Log.Error("SelviZa_Printing", "Error gathering report data for variance report - " + ex.Message);
            }
            finally
            {
                DataAccess.Database.Execute("DETACH DATABASE DataDB");
            }

            // Regrouping runs only when at least one product uses load-reference relations;
            // otherwise the query rows are only sorted.
            if (DataAccess.Database.Table<Product>().Any(d => d.BaseRelationLoadReference == true))
            {
                inventoryDetails = GetLoadReferenceQuantities(inventoryDetails);
            }

            inventoryDetails.Sort(delegate (StockSummaryReportData x, StockSummaryReportData y)
            {
                    return x.Product.DisplayCode.CompareTo(y.Product.DisplayCode);
            });
            return inventoryDetails;
        }

        private static List<StockSummaryReportData> GetLoadReferenceQuantities(List<StockSummaryReportData> inventoryDetails)
        {
            LoadReference reference;
            StockSummaryReportData loadRefSummary;
            List<StockSummaryReportData> summaryData = new List<StockSummaryReportData>();

            for (int i = 0; i < inventoryDetails.Count; i++)
            {
                StockSummaryReportData currentProduct = inventoryDetails[i];
                reference = currentProduct.Product.GetLoadReference(currentProduct);

                // Rows are keyed by product, so several originals that share a load-reference
                // product add into one summary row.
                loadRefSummary = summaryData.Where(d => d.Product.ID == reference.LoadReferenceProduct.ID).FirstOrDefault();

                if (loadRefSummary == null)
                {
                    // Put load reference product in report
                    if (!reference.OriginalProduct.ID.Equals(reference.LoadReferenceProduct.ID))
                    {
                        summaryData.Add(new StockSummaryReportData()
                        {
                            CheckedIn = reference.LoadReferenceQuantityIn,
                            CheckedOut = reference.LoadReferenceQuantity,
                            CarryOver = reference.LoadReferenceStartingQuantity,
                            Product = reference.LoadReferenceProduct,
                            Sold = reference.LoadReferenceQuantitySold
                        });
                    }
                    else
                    {
                        // When a product is its own load reference, the query row itself is kept
                        // with its own totals, not the reference's load-reference quantities.
                        summaryData.Add(currentProduct);
                    }
                }
                else
                {
                    loadRefSummary.CheckedIn += reference.LoadReferenceQuantityIn;
                    loadRefSummary.CheckedOut += reference.LoadReferenceQuantity;
                    loadRefSummary.CarryOver += reference.LoadReferenceStartingQuantity;
                    loadRefSummary.Sold += reference.LoadReferenceQuantitySold;
                }


                // Do we have remaining goods
                if (reference.OriginalProductRemainingQuantity != 0 || reference.OriginalProductRemainingStartingQuantity != 0)
                {
                    // Remaining original quantities are added only when the remaining checked-out
                    // or starting quantity is non-zero; remaining checked-in or sold amounts alone
                    // never create or update a row.
                    loadRefSummary = summaryData.Where(d => d.Product.ID == reference.OriginalProduct.ID).FirstOrDefault();
                    if (loadRefSummary == null)
                    {
                        summaryData.Add(new StockSummaryReportData()
                        {
                            CheckedIn = reference.OriginalProductRemainingQuantityIn,
                            CheckedOut = reference.OriginalProductRemainingQuantity,
                            CarryOver = reference.OriginalProductRemainingStartingQuantity,
                            Product = reference.OriginalProduct,
                            Sold = reference.OriginalProductRemainingQuantitySold
                        });
                    }
                    else
                    {
                        loadRefSummary.CheckedIn += reference.OriginalProductRemainingQuantityIn;
                        loadRefSummary.CheckedOut += reference.OriginalProductRemainingQuantity;
                        loadRefSummary.CarryOver += reference.OriginalProductRemainingStartingQuantity;
                        loadRefSummary.Sold += reference.OriginalProductRemainingQuantitySold;
                    }
                }
            }

            return summaryData;
        }
    }
}
