/*
 * Builds per-product rows for a truck variance report by merging three sources: morning and
 * additional loads give CheckedOut, close and afternoon unloads give CheckedIn and FactoryDamaged,
 * and nonzero invoice lines for inventory products give Sold or CustomerDamaged depending on
 * whether they carry a return code. Rows are merged by product ID in load, unload, sales order, so
 * the first source naming a product creates its row. When any product has a base relation load
 * reference, a second pass regroups each row under its reference product and keeps a leftover row
 * for the original product.
 */
using System.Linq;
using System.Collections.Generic;
using AndroidActivity = Android.App.Activity;

using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.DataLayer.Data
{
    public class VarianceReportDetailData
    {
        /// <summary>
        /// Cached product, loaded lazily from ProductID or set directly through Product.
        /// </summary>
        private Product product;

        public long ProductID { get; set; }
        public decimal CheckedOut { get; set; }
        public decimal CheckedIn { get; set; }
        public decimal CustomerDamaged { get; set; }
        public decimal FactoryDamaged { get; set; }
        public decimal Sold { get; set; }

        public Product Product
        {
            get
            {
                // The lookup runs only while the field is null, so a missing product is queried
                // again on every read.
                if (product == null)
                {
                    product = DataAccess.Database.Find<Product>(ProductID);
                }
                return product;
            }
            set
            {
                product = value;
                // Assigning null clears the cache but keeps ProductID, so the next read reloads
                // that same product.
                if (value != null)
                {
                    ProductID = value.ID;
                }
            }
        }
        public string ReturnCode { get; set; }

        public static List<VarianceReportDetailData> Get()
        {
            // check if there is at least one product that has a base relation load reference
            bool baseRelationLoadReferenceExists = DataAccess.Database.Table<Product>().Any(d => d.BaseRelationLoadReference == true);

            // post truck load
            List<TruckInventory> list = DataAccess.Database.Table<TruckInventory>().Where(item => item.LoadType == SelviZa.Data.Enum.TruckLoadType.Morning || item.LoadType == SelviZa.Data.Enum.TruckLoadType.Additional).ToList();
            // Each load line becomes one row; setting Product also copies its ID into ProductID,
            // which the merge below matches on.
            List<VarianceReportDetailData> loadDetails = list.Select<TruckInventory, VarianceReportDetailData>(detail => new VarianceReportDetailData { CheckedOut = detail.QuantityChecker, Product = detail.Product }).ToList();

            // post truck unload
            list = DataAccess.Database.Table<TruckInventory>().Where(item => item.LoadType == SelviZa.Data.Enum.TruckLoadType.Close || item.LoadType == SelviZa.Data.Enum.TruckLoadType.Afternoon).ToList();
            // Unload lines carry both the checked-in count and the broken count, the latter
            // becoming FactoryDamaged.
            List<VarianceReportDetailData> unloadDetails = list.Select<TruckInventory, VarianceReportDetailData>(detail => new VarianceReportDetailData { CheckedIn = detail.QuantityChecker, FactoryDamaged = detail.BrokenQuantityChecker, Product = detail.Product }).ToList();

            //Damaged goods list
            List<InventoryCode> damagedInventoryCodes = DataAccess.Database.Table<InventoryCode>().Where(item => item.DamagedGoods == true).ToList();
            // Codes of inventory codes flagged as damaged goods; each sales line's return code is
            // checked against this list.
            List<string> damagedInventoryCodesList = damagedInventoryCodes.Select<InventoryCode, string>(code => code.Code).ToList();
            // customer invoices
            List<TransactionInvoiceDetail> invoiceDetails = DataAccess.TransactionDatabase.Table<TransactionInvoiceDetail>().Where(item => item.Quantity != 0).ToList();

            // Lines without a return code count as sold; lines with one are returns whose quantity
            // is negated, so a line of -2 gives CustomerDamaged 2. Non-inventory products are
            // dropped.
            List<VarianceReportDetailData> salesDetails = invoiceDetails
                .Where(detail => !detail.Product.NonInventoryProduct)
                .Select<TransactionInvoiceDetail, VarianceReportDetailData>(detail => new VarianceReportDetailData {
                    Sold = 
                      string.IsNullOrWhiteSpace(detail.ReturnCode)
                      ? detail.Quantity
                      : 0
                    ,
                    CustomerDamaged = 
                      string.IsNullOrWhiteSpace(detail.ReturnCode) 
                      ? 0 
                      : -detail.Quantity
                    ,
                    Product = detail.Product,
                    ReturnCode = detail.ReturnCode
                }).ToList<VarianceReportDetailData>();

            // Result list, merged by ProductID through a linear Find for each line.
            List<VarianceReportDetailData> details = new List<VarianceReportDetailData>();

            // load
            foreach (VarianceReportDetailData detail in loadDetails)
            {
                VarianceReportDetailData productDetail = details.Find(d => d.ProductID.Equals(detail.ProductID));
                if (productDetail == null)
                {
                    // The first load line for a product creates its row; later lines add to
                    // CheckedOut, so loads of 10 and 5 give 15.
                    details.Add(new VarianceReportDetailData { ProductID = detail.ProductID, Product = detail.Product, CheckedOut = detail.CheckedOut });
                }
                else
                {
                    productDetail.CheckedOut += detail.CheckedOut;
                }
            }

            //unload
            foreach (VarianceReportDetailData detail in unloadDetails)
            {
                VarianceReportDetailData productDetail = details.Find(d => d.ProductID.Equals(detail.ProductID));
                if (productDetail == null)
                {
                    // A product with unload lines but no load line still gets a row, with
                    // CheckedOut left at zero.
                    details.Add(new VarianceReportDetailData { ProductID = detail.ProductID, Product = detail.Product, CheckedIn = detail.CheckedIn, FactoryDamaged = detail.FactoryDamaged });
                }
                else
                {
                    productDetail.CheckedIn += detail.CheckedIn;
                    productDetail.FactoryDamaged += detail.FactoryDamaged;
                }
            }

            // sales
            foreach (VarianceReportDetailData detail in salesDetails)
            {
                // Return lines whose code is not in the damaged list add nothing to
                // CustomerDamaged, and their Sold is already zero, so they drop out of the totals.
                bool isDamagedGood = damagedInventoryCodesList.Contains(detail.ReturnCode);

                VarianceReportDetailData productDetail = details.Find(d => d.ProductID.Equals(detail.ProductID));
                if (productDetail == null)
                {
                    // Only Product is set here; its setter fills ProductID when the product is
                    // non-null.
                    details.Add(new VarianceReportDetailData { CustomerDamaged = isDamagedGood ? detail.CustomerDamaged : 0, Product = detail.Product, Sold = detail.Sold });
                }
                else
                {
                    productDetail.Sold += detail.Sold;
                    // Example: an existing row with FactoryDamaged 3 and a damaged return of 2
                    // gains 2 in CustomerDamaged and ends with FactoryDamaged 1.
                    productDetail.CustomerDamaged += isDamagedGood ? detail.CustomerDamaged : 0;
                    // Only return lines with a damaged goods code reduce FactoryDamaged here. This
                    // happens only when the product already has a row, not when the row is
                    // created.
                    productDetail.FactoryDamaged -= isDamagedGood ? detail.CustomerDamaged : 0; // subtract customer damaged from factory damaged
                }
            }

            // The conversion pass runs only when at least one product carries the base relation
            // flag; otherwise rows stay under their own products.
            if(baseRelationLoadReferenceExists)
                details = GetLoadReferenceQuantities(details);

            return details;
        }

        /// <summary>
        /// Rebuilds the list so each input row's quantities are credited to its load reference
        /// product, merging rows that share that product, and adds or tops up a row for the
        /// original product when part of it remains.
        /// </summary>
        private static List<VarianceReportDetailData> GetLoadReferenceQuantities(List<VarianceReportDetailData> inventoryDetails)
        {
            List<VarianceReportDetailData> details = new List<VarianceReportDetailData>();
            LoadReference referenceProduct;
            VarianceReportDetailData detailLoadReference;

            for (int i = 0; i < inventoryDetails.Count; i++)
            {
                VarianceReportDetailData detail = inventoryDetails[i];
                // GetLoadReference splits this row's quantities between the original product and
                // its reference product.
                referenceProduct = detail.Product.GetLoadReference(detail);

                //Show load reference conversions
                detailLoadReference = details.Where(d => d.Product.ID == referenceProduct.LoadReferenceProduct.ID).FirstOrDefault();
                if (detailLoadReference == null)
                {
                    // When the reference product is the row's own product, the input row itself is
                    // reused, so later merges add into that object. Otherwise the broken quantity
                    // fills CustomerDamaged and the damaged check-in fills FactoryDamaged.
                    details.Add(referenceProduct.OriginalProduct.ID.Equals(referenceProduct.LoadReferenceProduct.ID) ? detail : new VarianceReportDetailData
                    {
                        CheckedIn = referenceProduct.LoadReferenceQuantityIn,
                        CheckedOut = referenceProduct.LoadReferenceQuantity,
                        CustomerDamaged = referenceProduct.LoadReferenceBrokenQuantity,
                        FactoryDamaged = referenceProduct.LoadReferenceQuantityInDamaged,
                        Product = referenceProduct.LoadReferenceProduct,
                        ReturnCode = detail.ReturnCode,
                        Sold = referenceProduct.LoadReferenceQuantitySold
                    });
                }
                else
                {
                    // Another row already converted to this reference product, so quantities add
                    // up: two products each converting 4 units out give CheckedOut 8.
                    detailLoadReference.CheckedIn += referenceProduct.LoadReferenceQuantityIn;
                    detailLoadReference.CheckedOut += referenceProduct.LoadReferenceQuantity;
                    detailLoadReference.CustomerDamaged += referenceProduct.LoadReferenceBrokenQuantity;
                    detailLoadReference.FactoryDamaged += referenceProduct.LoadReferenceQuantityInDamaged;
                    detailLoadReference.Sold += referenceProduct.LoadReferenceQuantitySold;
                }

                //Add run-out product if any
                if (referenceProduct.OriginalProductRemainingQuantity != 0 || referenceProduct.OriginalProductRemainingStartingQuantity != 0)
                {
                    // The match is by product ID across all rows, so a leftover can merge into a
                    // row created as another product's reference target.
                    detailLoadReference = details.Where(d => d.Product.ID == referenceProduct.OriginalProduct.ID).FirstOrDefault();
                    if (detailLoadReference == null)
                    {
                        details.Add(new VarianceReportDetailData
                        {
                            CheckedIn = referenceProduct.OriginalProductRemainingQuantityIn,
                            CheckedOut = referenceProduct.OriginalProductRemainingQuantity,
                            CustomerDamaged = referenceProduct.OriginalProductRemainingBrokenQuantity,
                            FactoryDamaged = referenceProduct.OriginalProductRemainingQuantityInDamaged,
                            Product = referenceProduct.OriginalProduct,
                            ReturnCode = detail.ReturnCode,
                            Sold = referenceProduct.OriginalProductRemainingQuantitySold
                        });
                    }
                    else
                    {
                        detailLoadReference.CheckedIn += referenceProduct.OriginalProductRemainingQuantityIn;
                        detailLoadReference.CheckedOut += referenceProduct.OriginalProductRemainingQuantity;
                        detailLoadReference.CustomerDamaged += referenceProduct.OriginalProductRemainingBrokenQuantity;
                        detailLoadReference.FactoryDamaged += referenceProduct.OriginalProductRemainingQuantityInDamaged;
                        detailLoadReference.Sold += referenceProduct.OriginalProductRemainingQuantitySold;
                    }
                }
            }

            return details;
        }
    }
}
