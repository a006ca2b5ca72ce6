/*
 * Computes each product's net quantity on the truck by netting loads, unloads and, optionally,
 * invoiced transactions in one SQLite query, then regroups the rows by each product's load
 * reference. GetTruckStatusData attaches the transaction database under a fixed alias, runs the
 * aggregated union query, detaches it, and passes the rows to GetLoadReferenceQuantities. That
 * step merges rows that map to the same reference product and keeps any leftover quantity on the
 * original product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;


namespace SelviZa.Presentation
{
    public class TruckStatusHelper
    {
        /// <summary>
        /// Returns one row per product with its net quantity. breakOutEachesFromCases is not read
        /// here, baseUnitsOnly is only passed on to the load reference step, loadedOnly drops the
        /// invoice subtraction, and includeDamaged keeps invoice lines whose return code marks
        /// damaged goods.
        /// </summary>
        public List<TruckStatusData> GetTruckStatusData(bool breakOutEachesFromCases = false, bool baseUnitsOnly = false, bool loadedOnly = false, bool includeDamaged = false)
        {
            // The alias must match the DETACH below, so the attachment lasts only for the single
            // query.
            DataAccess.Database.Execute("ATTACH DATABASE '" + DataAccess.TransactionDatabaseFilePath + "' AS TransactionDBGTSD");

            List<TruckStatusData> allTruckStatusData;

            // The outer SELECT sums the signed per-product subtotals of the inner UNION ALL.
            // Example: 10 checked plus 2 starting is 12 loaded, 3 unloaded and 4 invoiced gives 12
            // - 3 - 4 = 5.
            string SQLQ = "SELECT ProductID, Code, AlternateProductCode, Description, SUM(Quantity) AS Quantity FROM";

            // Load
            SQLQ += "(SELECT a.ProductID, b.Code, b.AlternateProductCode, b.Description, SUM(a.QuantityChecker + a.QuantityStarting) AS Quantity FROM TruckInventory a LEFT JOIN Product b ON b.ID == a.ProductID WHERE NOT b.NonInventoryProduct AND (LoadType == ? OR LoadType == ?) GROUP BY ProductID";

            // Unload
            SQLQ += " UNION ALL ";
            // Unloaded quantities are negated. UNION ALL keeps rows with equal values, which plain
            // UNION would collapse, losing quantity.
            SQLQ += "SELECT a.ProductID, b.Code, b.AlternateProductCode, b.Description, (SUM(a.QuantityChecker) * -1) AS Quantity FROM TruckInventory a LEFT JOIN Product b ON b.ID == a.ProductID WHERE NOT b.NonInventoryProduct AND (LoadType == ? OR LoadType == ?) GROUP BY ProductID";

            // Remainder
            if (!loadedOnly)
            {
                SQLQ += " UNION ALL ";
                // Invoice quantities are subtracted, except mixdown, case break and damaged
                // transaction types, which do not reduce the count.
                SQLQ += "SELECT a.ProductID, b.Code, b.AlternateProductCode, b.Description, (SUM(a.Quantity) * -1) AS Quantity FROM TransactionInvoiceDetail a LEFT JOIN Product b ON b.ID == a.ProductID WHERE NOT b.NonInventoryProduct " 
                    + " AND a.Type <> " + ((int)DataRecordTransaction.DataRecordTransactionType.Mixdown).ToString() + " AND a.Type <> " + ((int)DataRecordTransaction.DataRecordTransactionType.CaseBreak).ToString()
                    + " AND a.Type <> " + ((int)DataRecordTransaction.DataRecordTransactionType.Damaged).ToString();

                if (!includeDamaged)
                {
                    // Also skips lines whose return code matches an inventory code flagged as
                    // damaged goods; a null return code always passes.
                    SQLQ+= " AND (a.ReturnCode is null OR NOT EXISTS(SELECT InventoryCode.Code From InventoryCode WHERE InventoryCode.Code = a.ReturnCode AND InventoryCode.DamagedGoods = 1)) ";
                }

                SQLQ += " GROUP BY ProductID";
            }

            SQLQ += ") GROUP BY ProductID";

            // The arguments bind to the ? marks in order: St and Add go to the load branch, Unload
            // and Redly to the unload branch.
            allTruckStatusData = DataAccess.Database.Query<TruckStatusData>(SQLQ,
                    TruckLoadType.St,
                    TruckLoadType.Add,
                    TruckLoadType.Unload,
                    TruckLoadType.Redly);

            DataAccess.Database.Execute("DETACH DATABASE TransactionDBGTSD");

            allTruckStatusData = GetLoadReferenceQuantities(allTruckStatusData, baseUnitsOnly);


            return allTruckStatusData;
        }

        /// <summary>
        /// Rows with a null Product are dropped. Each remaining row adds its reference quantity to
        /// the output row for its reference product, creating that row if needed; when the
        /// reference product is the row's own product, the row itself is added with its own
        /// Quantity.
        /// </summary>
        private List<TruckStatusData> GetLoadReferenceQuantities(List<TruckStatusData> truckInventoryList, bool baseUnitsOnly)
        {
            List<TruckStatusData> newTruckInventory = new List<TruckStatusData>();

            for (int index = 0; index < truckInventoryList.Count; index++)
            {
                TruckStatusData truckInventory = truckInventoryList[index];

                if (truckInventory.Product != null)
                {
                    LoadReference loadReference = truckInventory.Product.GetLoadReference(truckInventory, baseUnitsOnly);

                    TruckStatusData newTruckInventoryData = newTruckInventory.Where(d => d.Product.ID == loadReference.LoadReferenceProduct.ID).FirstOrDefault();
                    if (newTruckInventoryData == null)
                    {
                        newTruckInventory.Add(
                            (loadReference.OriginalProduct.ID.Equals(loadReference.LoadReferenceProduct.ID)) ?
                            truckInventory :
                            new TruckStatusData
                            {
                                AlternateProductCode = loadReference.LoadReferenceProduct.AlternateProductCode,
                                Code = loadReference.LoadReferenceProduct.Code,
                                Description = loadReference.LoadReferenceProduct.Description,
                                ProductID = loadReference.LoadReferenceProduct.ID,
                                Quantity = loadReference.LoadReferenceQuantity

                            }
                        );
                    }
                    else
                    {                        
                        newTruckInventoryData.Quantity += loadReference.LoadReferenceQuantity;
                    }

                    // Any leftover stays on the original product. For example, reference quantity
                    // 2 and remainder 3 add 2 to the reference product's row and 3 to the original
                    // product's row.
                    if (loadReference.OriginalProductRemainingQuantity != 0)
                    {
                        TruckStatusData remainderTruckInventoryData = newTruckInventory.Where(d => d.Product.ID == loadReference.OriginalProduct.ID).FirstOrDefault();
                        if (remainderTruckInventoryData == null)
                        {
                            newTruckInventory.Add(
                                new TruckStatusData
                                {
                                    AlternateProductCode = loadReference.OriginalProduct.AlternateProductCode,
                                    Code = loadReference.OriginalProduct.Code,
                                    Description = loadReference.OriginalProduct.Description,
                                    ProductID = loadReference.OriginalProduct.ID,
                                    Quantity = loadReference.OriginalProductRemainingQuantity
                                }
                            );
                        }
                        else
                        {
                            remainderTruckInventoryData.Quantity += loadReference.OriginalProductRemainingQuantity;
                        }
                    }
                }
            }
            return newTruckInventory;
        }
    }
}
