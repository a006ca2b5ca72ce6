/*
 * Product is a row of the SQLite product table, mapped through the sqlite-net attributes; members
 * marked Ignore are not stored and are worked out on read from other tables and from branch
 * settings. Products chain to one another through BaseRelationProductCode, and
 * BaseRelationQuantity says how many base units one unit of the product holds.
 * GetQuantityInLowestBase and GetBottomRelationProduct walk that chain to its end, stopping if a
 * code repeats. The GetLoadReference overloads regroup inventory, report and truck quantities into
 * whole units of a flagged load-reference product, with any leftover in base units. Static helpers
 * look products up by ID, code, UPC or vendor number, and all of them read through
 * DataAccess.Database.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Instances come from and go to the product table through DataAccess.Database; only the
    /// settable properties without Ignore become columns, so the computed members below are
    /// recalculated or looked up on every read rather than stored.
    /// </summary>
    public class Product : IData
    {
        
        /// <summary>
        /// Assigned by SQLite on insert; the lookup helpers below return 0 instead of an ID when
        /// nothing matches, so callers treat 0 as "not found".
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// Indexed because Get(string), the base-relation walks and the load-reference searches all
        /// query products by this code.
        /// </summary>
        [Indexed]
        public string Code { get; set; }
        public string AlternateProductCode { get; set; }
        /// <summary>
        /// Picks the code shown to users: AlternateProductCode when the branch shows secondary
        /// codes, otherwise Code, with Skip-type codes cleaned first.
        /// </summary>
        [Ignore]
        public string DisplayCode
        {
            get
            {
                // The branch setting is read on every access, so changing it takes effect at once
                // for products already loaded.
                if (!DataAccess.BranchSettings.ShowSecondaryProductCode)
                {
                    if (Type != ProductType.Skip)
                    {
                        return Code;
                    }
                    else
                    {
                        // Skip-type codes have every run of three backquote characters removed for
                        // display, so a stored code "AB```" shows as "AB"; the stored Code is left
                        // as it is.
                        return Code.Replace("```", "");
                    }
                }
                else
                {
                    // In this branch the product type is not looked at, so Skip products show
                    // their alternate code unchanged.
                    return AlternateProductCode;
                }
            }
        }
       
        public string Description { get; set; }
        public string SecondaryDescription { get; set; }
        public string LongDescription { get; set; }
        public string MiniDescription { get; set; }
        public string Extra { get; set; }
        /// <summary>
        /// Foreign key into the ProductClass table; read by the lazy ProductClass property below.
        /// </summary>
        public long ProductClassID { get; set; }
        /// <summary>
        /// Backing cache for ProductClass; filled on the first successful lookup and kept for the
        /// life of this instance, so a later change to ProductClassID does not reload it.
        /// </summary>
        private ProductClass productClass;
        [Ignore]
        public ProductClass ProductClass
        {
            get
            {
                // A null result is not cached, so a missing class is looked up again on each read.
                if (productClass == null)
                {
                    // Find by primary key returns null when no ProductClass has this ID, which the
                    // two properties below rely on.
                    productClass = DataAccess.Database.Find<ProductClass>(ProductClassID);
                }

                return productClass;
            }
        }
        /// <summary>
        /// Falls back to an empty string when the product has no class row.
        /// </summary>
        [Ignore]
        public string ProductClassCode
        {
            get
            {
                var returnValue = "";
                if (this.ProductClass != null)
                {
                    returnValue = this.ProductClass.Code;
                }

                return returnValue;
            }
        }
        /// <summary>
        /// Unlike ProductClassCode, the fallback here is the text "None", so screens show a word
        /// rather than a blank.
        /// </summary>
        [Ignore]
        public string ProductClassDescription
        {
            get
            {
                var returnValue = "None";
                if (this.ProductClass != null)
                {
                    returnValue = this.ProductClass.Description;
                }

                return returnValue;
            }
        }
        /// <summary>
        /// Up to four redemption product IDs are stored; the matching RedemptionProductCode
        /// properties further down are not stored and nothing in this class fills them.
        /// </summary>
        public long? RedemptionProductID1 { get; set; }
        public long? RedemptionProductID2 { get; set; }
        public long? RedemptionProductID3 { get; set; }
        public long? RedemptionProductID4 { get; set; }

        /// <summary>
        /// Indexed because products are looked up by this code.
        /// </summary>
        [Indexed]
        public string TruckOrderCode { get; set; }

        /// <summary>
        /// Nullable because a product may belong to no group; the group code and description below
        /// then come back empty.
        /// </summary>
        [Indexed]
        public long? ProductGroupID { get; set; }
        /// <summary>
        /// Looks the group up on each read, with no caching as ProductClass has, so repeated reads
        /// hit the database again.
        /// </summary>
        [Ignore]
        public string ProductGroupCode
        {
            get
            {
                string productGroupCode = "";
                // Both a null ID and an ID with no matching group row give an empty string.
                if (ProductGroupID.HasValue)
                {
                    var productGroup = DataAccess.Database.Find<ProductGroup>(ProductGroupID.Value);
                    if (productGroup != null) productGroupCode = productGroup.Code;
                }
                return productGroupCode;
            }
        }

        /// <summary>
        /// Same lookup as ProductGroupCode, returning the description; empty when there is no group
        /// or no row.
        /// </summary>
        [Ignore]
        public string ProductGroupDescription
        {
            get
            {
                string productGroupDescription = "";
                if (ProductGroupID.HasValue)
                {
                    var productGroup = DataAccess.Database.Find<ProductGroup>(ProductGroupID.Value);
                    if (productGroup != null) productGroupDescription = productGroup.Description;
                }
                return productGroupDescription;
            }
        }
        /// <summary>
        /// Not stored; only CostPlusProductID below is a column, so this code must be set by
        /// whoever loads it.
        /// </summary>
        [Ignore]
        public string CostPlusProductCode { get; set; }
        public long? CostPlusProductID { get; set; }
        public long? DepositTypeID { get; set; }
        public string HazmatDTRDepositType { get; set; }
        public string TaxCode { get; set; }
        public string SubProductCode { get; set; }


        /// <summary>
        /// Code of the next product down the base chain; empty, or equal to this product's own
        /// Code, marks the end of the chain for the walks and load-reference methods below.
        /// </summary>
        [Indexed]
        public string BaseRelationProductCode { get; set; }
        /// <summary>
        /// Number of base-product units in one unit of this product; GetQuantityInLowestBase treats
        /// 0 as 1, while the load-reference methods use the value as it stands.
        /// </summary>
        public decimal BaseRelationQuantity { get; set; }
        /// <summary>
        /// Marks a product as the unit in which loads are counted; GetLoadReference returns
        /// quantities in the units of a product with this flag set when one is found.
        /// </summary>
        [Indexed]
        public bool BaseRelationLoadReference { get; set; }
        public string HazmatNSFMessage { get; set; }
        public string HazmatHandheldMessage { get; set; }
        public string HazmatManifestMessage { get; set; }
        public string EquipmentStatusCode { get; set; }
        public bool InstallEquipment { get; set; }
        public string DiscountProductCode { get; set; }

        public string UPC { get; set; }
        public string UnitCode { get; set; }
        public decimal RetailPrice { get; set; } 
        public decimal VendorPrice { get; set; }
        public decimal Gallons { get; set; }
        public decimal WarehouseQuantity { get; set; }
        public decimal CommittedQuantity { get; set; }
        /// <summary>
        /// Default for the vendor numbers so a new Product starts with empty strings rather than
        /// null in the columns GetProductByVendor compares against.
        /// </summary>
        private const string NO_VALUE = "";
        [Indexed]
        public string VendorNo1 { get; set; } = NO_VALUE;
        [Indexed]
        public string VendorNo2 { get; set; } = NO_VALUE;
        [Indexed]
        public string VendorNo3 { get; set; } = NO_VALUE;
        /// <summary>
        /// Not stored; set at run time by whoever computes stock, as nothing in this class assigns
        /// it.
        /// </summary>
        [Ignore]
        public decimal AvailableQuantity { get; set; }
        public int UnitsPerPackage { get; set; }
        public string PrePayProductCode { get; set; }
        public bool IsPrePayProduct { get; set; }
        /// <summary>
        /// Holds the product's own decimals; only returned when QuantityDecimalsOverride is true.
        /// </summary>
        private int quantityDecimals;
        /// <summary>
        /// Number of decimal places for quantities of this product. The getter returns the stored
        /// value only when the override flag is set and otherwise the branch default, so with the
        /// flag off a stored value is hidden, and because sqlite-net reads the column through this
        /// getter, a save writes the branch value.
        /// </summary>
        public int QuantityDecimals 
        { 
            get 
            {
                if (QuantityDecimalsOverride)
                {
                    return quantityDecimals;
                }
                else
                {
                    return DataAccess.BranchSettings.QuantityDecimals;
                }
            } 
            // The setter stores the value whatever the flag says, so setting the flag later
            // exposes it.
            set 
            { 
                quantityDecimals = value; 
            }
        }
        public int DiscountDefaultPercentage { get; set; }
        public bool RequireBatchNumber { get; set; }

        public bool AllowGratis { get; set; }
        public bool SuppressOnInvoice { get; set; }
        public bool ShowAsExtraCharge { get; set; }
        /// <summary>
        /// Switch read by QuantityDecimals to choose between the product's own value and the branch
        /// setting.
        /// </summary>
        public bool QuantityDecimalsOverride { get; set; }
        public bool NonInventoryProduct { get; set; }
        public bool ReverseQuantity { get; set; }

        public bool ShowLongDescriptionForDefaultProducts { get; set; }
        public bool RequireCODPayment { get; set; }
        public bool RequireSerialNumber { get; set; }
        public bool RequireBeginningAndEndingReadings { get; set; }
        public bool CountTowardsCageCapacity { get; set; }
        public bool HazmatPrintNSF { get; set; }
        public bool HazmatShowMSDS { get; set; }
        public bool TankProduct { get; set; }
        public bool CouponProduct { get; set; }
        public bool CylinderProduct { get; set; }
        public bool BlockSaleOnFailedHalogenTest { get; set; }
        public bool ShowAccumulatedLaborOnMiscellaneousItemsScreen { get; set; }
        public bool RequireTruckCompartment { get; set; }
        public bool PromptForNonTankUnits { get; set; }
        public bool EndOfDaySkipReason { get; set; }
        public bool DragSkipReason { get; set; }
        public bool AllowNextDeliveryDateEntry { get; set; }
        public ShowProductLocation PrintProductLocation { get; set; }

        /// <summary>
        /// Drives DisplayCode, IsSellableProduct and GetSellableProducts; Rent, Redemption,
        /// Deposit, Skip and EmptyBottle are the types treated as not sellable.
        /// </summary>
        public ProductType Type { get; set; }
        public decimal LastReading { get; set; }
        public decimal WeightPerUnit { get; set; }
        public SkipPhotoType SkipPhotoType { get; set; }
        public bool RemoveProductIfZero { get; set; }
        public bool SpecialOrderProduct { get; set; }

        public bool HasWebImage { get; set; }

        /// <summary>
        /// The four redemption codes are not stored; they pair with the stored RedemptionProductID
        /// columns above.
        /// </summary>
        [Ignore]
        public string RedemptionProductCode1 { get; set; }
        [Ignore]
        public string RedemptionProductCode2 { get; set; }
        [Ignore]
        public string RedemptionProductCode3 { get; set; }
        [Ignore]
        public string RedemptionProductCode4 { get; set; }
        /// <summary>
        /// True when at least one PackagePlan row points at this product's ID; runs a query each
        /// time it is read.
        /// </summary>
        [Ignore]
        public bool PackagePlanBillingCode
        {
            get
            {
                // Loads every matching PackagePlan into a list and only its count is used.
                var planbillingcodeproducts = DataAccess.Database.Table<PackagePlan>().Where(data => data.ProductID == this.ID).ToList();
                return planbillingcodeproducts.Count > 0;
            }
        }
        public long? SkipReasonId { get; set; }

        /// <summary>
        /// Same five excluded types as GetSellableProducts; the two lists must be kept in step or a
        /// product could be sellable in one place and not the other.
        /// </summary>
        public bool IsSellableProduct
        {
            get {
                return (Type != ProductType.Rent) && 
                        (Type != ProductType.Redemption) && 
                        (Type != ProductType.Deposit) && 
                        (Type != ProductType.Skip) && 
                        (Type != ProductType.EmptyBottle);
            }
            
        }

        /// <summary>
        /// Returns the first product whose Code matches, or null when none does, since sqlite-net's
        /// predicate Find gives the first match or the default.
        /// </summary>
        internal static Product Get(string productCode)
        {
            return DataAccess.Database.Find<Product>(data => data.Code == productCode);
        }

        /// <summary>
        /// Answers by product ID whether batch numbers are needed, returning false rather than
        /// failing when the ID matches no product.
        /// </summary>
        internal static bool RequireBatchCode(long productID)
        {
            bool requireBatchCodes = false;
            var product = DataAccess.Database.Table<Product>().FirstOrDefault(d => d.ID == productID);
            if (product != null)
            {
                requireBatchCodes = product.RequireBatchNumber;
            }
            return requireBatchCodes;
        }
        /// <summary>
        /// Converts a quantity of this product into units of the last product in its base chain by
        /// multiplying by each BaseRelationQuantity on the way. Example: A holds 4 of B, B holds 6
        /// of C, C has no base and a quantity of 0; 2 of A gives 2×4=8, then ×6=48, then ×1=48
        /// units of C.
        /// </summary>
        internal decimal GetQuantityInLowestBase(decimal quantity)
        {
            // Zero converts to zero in any unit, so the chain is not walked.
            if (quantity == decimal.Zero)
            {
                return quantity;
            }
            // A BaseRelationQuantity of 0 is read as 1, so an unset ratio leaves the quantity
            // unchanged instead of zeroing it.
            decimal convertedQuantity = quantity * (BaseRelationQuantity == decimal.Zero ? 1 : BaseRelationQuantity);
            // Only walks when the base code points to a different product; an empty code or a code
            // equal to this product's own code means this product is already the lowest unit.
            if (!(BaseRelationProductCode.Equals("") || BaseRelationProductCode.Equals(Code)))
            {
                // Codes already applied; a repeat ends the walk so a loop in the base relations
                // cannot run forever.
                List<string> productCodeHistory = new List<string>();
                Product baseProduct = DataAccess.Database.Find<Product>(row => row.Code == BaseRelationProductCode);
                while (baseProduct != null)
                {
                    // This product's own code is not in the list, so a loop A→B→A with ratios 2
                    // and 3 turns 1 of A into 2, 6, then 12 before the repeat of B stops it.
                    if (productCodeHistory.Find(find => find == baseProduct.Code) != null)
                    {
                        break;
                    }
                    // Each product's own ratio is applied as it is reached, again reading 0 as 1.
                    convertedQuantity *= (baseProduct.BaseRelationQuantity == decimal.Zero ? 1 : baseProduct.BaseRelationQuantity);
                    productCodeHistory.Add(baseProduct.Code);
                    // The current product is the end of the chain when its base code is empty or
                    // points to itself.
                    if (baseProduct.BaseRelationProductCode.Equals("") || baseProduct.BaseRelationProductCode.Equals(baseProduct.Code))
                    {
                        break;
                    }
                    // A base code naming no existing product makes Find return null, which ends
                    // the loop with the quantity reached so far.
                    baseProduct = DataAccess.Database.Find<Product>(row => row.Code == baseProduct.BaseRelationProductCode);
                }
            }
            return convertedQuantity;
        }
        /// <summary>
        /// Follows the same base chain as GetQuantityInLowestBase and returns the last product
        /// reached instead of a quantity. Example: A→B→C returns C; a product with no base, or
        /// whose base code names no row, returns itself.
        /// </summary>
        internal Product GetBottomRelationProduct()
        {
            // Starts from this product so that with no valid base the method still returns a
            // product.
            Product BottomProduct = this;
            if (!(BaseRelationProductCode.Equals("") || BaseRelationProductCode.Equals(Code)))
            {
                List<string> productCodeHistory = new List<string>();
                Product baseProduct = DataAccess.Database.Find<Product>(row => row.Code == BaseRelationProductCode);
                while (baseProduct != null)
                {
                    // Updated before the repeat check, so when a loop is hit the repeated product
                    // is the one returned.
                    BottomProduct = baseProduct;
                    if (productCodeHistory.Find(find => find == baseProduct.Code) != null)
                    {
                        break;
                    }
                    productCodeHistory.Add(baseProduct.Code);
                    if (baseProduct.BaseRelationProductCode.Equals("") || baseProduct.BaseRelationProductCode.Equals(baseProduct.Code))
                    {
                        break;
                    }
                    baseProduct = DataAccess.Database.Find<Product>(row => row.Code == baseProduct.BaseRelationProductCode);
                }
            }
            // Never null, since the variable starts as this product and is only replaced by found
            // rows.
            return BottomProduct;
        }
        /// <summary>
        /// Gets the LoadReference product for the TruckInventory passed in.
        /// </summary>
        /// <param name="inventoryItem">the TruckInventory to pull LoadReference information from.</param>
        /// <returns>the LoadReference model.</returns>
        public LoadReference GetLoadReference(TruckInventory inventoryItem)
        {
            // Starts as an identity mapping: this product counted in its own units with the
            // inventory figures unchanged, which is what comes back when no load-reference product
            // is found.
            LoadReference returnModel = new LoadReference()
            {
                OriginalProduct = this,
                LoadReferenceProduct = this,
                LoadReferenceQuantity = inventoryItem.QuantityChecker,
                LoadReferenceStartingQuantity = inventoryItem.QuantityStarting,
                LoadReferenceBrokenQuantity = inventoryItem.BrokenQuantityChecker
            };

            // A product that is itself the load reference needs no conversion, so the identity
            // model is returned.
            if (!BaseRelationLoadReference)
            {
                Product lrProduct = null;

                // This product has a base other than itself: convert through that base. Otherwise
                // this product is the base, and the else branch searches for a product built on
                // it.
                if (!(string.IsNullOrWhiteSpace(BaseRelationProductCode) || BaseRelationProductCode.Equals(Code)))
                {
                    Product baseProduct = DataAccess.Database.Find<Product>(row => row.Code == BaseRelationProductCode);
                    if (baseProduct != null)
                    {
                        // The base is the load reference: one unit of this product holds
                        // BaseRelationQuantity base units. Example: 3 cases with a ratio of 24
                        // become 72.00 units, rounded to 2 places with halves away from zero.
                        if (baseProduct.BaseRelationLoadReference)
                        {
                            lrProduct = baseProduct;

                            if (lrProduct != null)
                            {

                                returnModel.LoadReferenceQuantity = System.Math.Round(returnModel.LoadReferenceQuantity * BaseRelationQuantity, 2, MidpointRounding.AwayFromZero);
                                returnModel.LoadReferenceStartingQuantity = System.Math.Round(returnModel.LoadReferenceStartingQuantity * BaseRelationQuantity, 2, MidpointRounding.AwayFromZero);
                                returnModel.LoadReferenceBrokenQuantity = System.Math.Round(returnModel.LoadReferenceBrokenQuantity * BaseRelationQuantity, 2, MidpointRounding.AwayFromZero);
                                returnModel.LoadReferenceProduct = lrProduct;
                            }
                        }
                        else
                        {
                            // The base is not the load reference, so look for another product on
                            // the same base that is; the first match found is used.
                            lrProduct = DataAccess.Database.Table<Product>().Where(d => d.BaseRelationProductCode == baseProduct.Code && d.BaseRelationLoadReference == true).FirstOrDefault();

                            if (lrProduct != null)
                            {
                                // The ratio comes from the inventory item's product and brings
                                // each figure into base units before it is regrouped.
                                decimal QuantityCheckerTimesBaseRelationQuantity = inventoryItem.QuantityChecker * inventoryItem.Product.BaseRelationQuantity;
                                decimal QuantityStartingTimesBaseRelationQuantity = inventoryItem.QuantityStarting * inventoryItem.Product.BaseRelationQuantity;
                                decimal QuantityBrokenCheckerTimesBaseRelationQuantity = inventoryItem.BrokenQuantityChecker * inventoryItem.Product.BaseRelationQuantity;

                                // Whole load-reference units come from dividing base units by the
                                // load product's ratio and dropping the fraction. Example: 5 items
                                // of ratio 6 give 30 base units; a ratio of 24 gives 1 whole unit.
                                returnModel.LoadReferenceQuantity = System.Math.Truncate(QuantityCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                                returnModel.LoadReferenceStartingQuantity = System.Math.Truncate(QuantityStartingTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                                returnModel.LoadReferenceBrokenQuantity = System.Math.Truncate(QuantityBrokenCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                                returnModel.LoadReferenceProduct = lrProduct;

                                // A leftover is stored only when the division is not exact; in the
                                // example above 30 − 24 leaves 6 base units in
                                // OriginalProductRemainingQuantity.
                                if (returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity != QuantityCheckerTimesBaseRelationQuantity)
                                {
                                    returnModel.OriginalProductRemainingQuantity = QuantityCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity;
                                }
                                if (returnModel.LoadReferenceStartingQuantity * lrProduct.BaseRelationQuantity != QuantityStartingTimesBaseRelationQuantity)
                                {
                                    returnModel.OriginalProductRemainingStartingQuantity = QuantityStartingTimesBaseRelationQuantity - returnModel.LoadReferenceStartingQuantity * lrProduct.BaseRelationQuantity;
                                }
                                if (returnModel.LoadReferenceBrokenQuantity * lrProduct.BaseRelationQuantity != QuantityBrokenCheckerTimesBaseRelationQuantity)
                                {
                                    returnModel.OriginalProductRemainingBrokenQuantity = QuantityBrokenCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceBrokenQuantity * lrProduct.BaseRelationQuantity;
                                }
                            }
                        }
                    }
                }

                else
                {
                    // This product is the base: find a product built directly on it that is
                    // flagged as the load reference.
                    lrProduct = DataAccess.Database.Table<Product>().Where(d => d.BaseRelationProductCode == Code && d.BaseRelationLoadReference == true).FirstOrDefault();

                    if (lrProduct != null)
                    {
                        // No multiplier here because this product is itself the base, so its
                        // quantities are already in base units. Example: 50 units with a load
                        // ratio of 24 give 2 whole units and a remainder of 2.
                        decimal QuantityCheckerTimesBaseRelationQuantity = inventoryItem.QuantityChecker;
                        decimal QuantityStartingTimesBaseRelationQuantity = inventoryItem.QuantityStarting;
                        decimal QuantityBrokenCheckerTimesBaseRelationQuantity = inventoryItem.BrokenQuantityChecker;

                        returnModel.LoadReferenceQuantity = System.Math.Truncate(QuantityCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                        returnModel.LoadReferenceStartingQuantity = System.Math.Truncate(QuantityStartingTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                        returnModel.LoadReferenceBrokenQuantity = System.Math.Truncate(QuantityBrokenCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                        returnModel.LoadReferenceProduct = lrProduct;

                        if (returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity != QuantityCheckerTimesBaseRelationQuantity)
                        {
                            returnModel.OriginalProductRemainingQuantity = QuantityCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity;
                        }
                        if (returnModel.LoadReferenceStartingQuantity * lrProduct.BaseRelationQuantity != QuantityStartingTimesBaseRelationQuantity)
                        {
                            returnModel.OriginalProductRemainingStartingQuantity = QuantityStartingTimesBaseRelationQuantity - returnModel.LoadReferenceStartingQuantity * lrProduct.BaseRelationQuantity;
                        }
                        if (returnModel.LoadReferenceBrokenQuantity * lrProduct.BaseRelationQuantity != QuantityBrokenCheckerTimesBaseRelationQuantity)
                        {
                            returnModel.OriginalProductRemainingBrokenQuantity = QuantityBrokenCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceBrokenQuantity * lrProduct.BaseRelationQuantity;
                        }
                    }
                }
            }

            // When no load-reference product was found in any branch, the starting identity model
            // is returned unchanged.
            return returnModel;
        }

        /// <summary>
        /// Same conversion as the TruckInventory overload, applied to stock-summary figures:
        /// CheckedOut, CheckedIn, CarryOver and Sold map to the quantity, quantity-in, starting and
        /// sold fields of the model.
        /// </summary>
        internal LoadReference GetLoadReference(StockSummaryReportData inventoryItem)
        {
            LoadReference returnModel = new LoadReference()
            {
                OriginalProduct = this,
                LoadReferenceProduct = this,
                LoadReferenceQuantity = inventoryItem.CheckedOut,
                LoadReferenceQuantityIn = inventoryItem.CheckedIn,
                LoadReferenceStartingQuantity = inventoryItem.CarryOver,
                LoadReferenceQuantitySold = inventoryItem.Sold
            };

            // A product that is itself the load reference keeps the identity model with the
            // report's figures as they are.
            if (!BaseRelationLoadReference)
            {
                Product lrProduct = null;

                if (!(string.IsNullOrWhiteSpace(BaseRelationProductCode) || BaseRelationProductCode.Equals(Code)))
                {
                    Product baseProduct = DataAccess.Database.Find<Product>(row => row.Code == BaseRelationProductCode);
                    if (baseProduct != null)
                    {
                        // The base is the load reference, so each of the four figures is
                        // multiplied by this product's ratio and rounded to 2 places.
                        if (baseProduct.BaseRelationLoadReference)
                        {
                            lrProduct = baseProduct;

                            if (lrProduct != null)
                            {

                                returnModel.LoadReferenceQuantity = System.Math.Round(returnModel.LoadReferenceQuantity * BaseRelationQuantity, 2, MidpointRounding.AwayFromZero);
                                returnModel.LoadReferenceQuantityIn = System.Math.Round(returnModel.LoadReferenceQuantityIn * BaseRelationQuantity, 2, MidpointRounding.AwayFromZero);
                                returnModel.LoadReferenceStartingQuantity = System.Math.Round(returnModel.LoadReferenceStartingQuantity * BaseRelationQuantity, 2, MidpointRounding.AwayFromZero);
                                returnModel.LoadReferenceQuantitySold = System.Math.Round(returnModel.LoadReferenceQuantitySold * BaseRelationQuantity, 2, MidpointRounding.AwayFromZero);
                                returnModel.LoadReferenceProduct = lrProduct;
                            }
                        }
                        else
                        {
                            // Looks for a flagged product that shares this product's base; if none
                            // exists the identity model is kept.
                            lrProduct = DataAccess.Database.Table<Product>().Where(d => d.BaseRelationProductCode == baseProduct.Code && d.BaseRelationLoadReference == true).FirstOrDefault();

                            if (lrProduct != null)
                            {
                                // All four figures are brought into base units with the report
                                // item's product ratio before being regrouped.
                                decimal QuantityCheckerTimesBaseRelationQuantity = inventoryItem.CheckedOut * inventoryItem.Product.BaseRelationQuantity;
                                decimal QuantityInCheckerTimesBaseRelationQuantity = inventoryItem.CheckedIn * inventoryItem.Product.BaseRelationQuantity;
                                decimal QuantityStartingTimesBaseRelationQuantity = inventoryItem.CarryOver * inventoryItem.Product.BaseRelationQuantity;
                                decimal QuantitySoldTimesBaseRelationQuantity = inventoryItem.Sold * inventoryItem.Product.BaseRelationQuantity;

                                returnModel.LoadReferenceQuantity = System.Math.Truncate(QuantityCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                                returnModel.LoadReferenceQuantityIn = System.Math.Truncate(QuantityInCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                                returnModel.LoadReferenceStartingQuantity = System.Math.Truncate(QuantityStartingTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                                returnModel.LoadReferenceQuantitySold = System.Math.Truncate(QuantitySoldTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                                returnModel.LoadReferenceProduct = lrProduct;

                                // Each figure gets its own remainder field, set only when its
                                // division leaves a fraction of a load unit.
                                if (returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity != QuantityCheckerTimesBaseRelationQuantity)
                                {
                                    returnModel.OriginalProductRemainingQuantity = QuantityCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity;
                                }
                                if (returnModel.LoadReferenceQuantityIn * lrProduct.BaseRelationQuantity != QuantityInCheckerTimesBaseRelationQuantity)
                                {
                                    returnModel.OriginalProductRemainingQuantityIn = QuantityInCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceQuantityIn * lrProduct.BaseRelationQuantity;
                                }
                                if (returnModel.LoadReferenceStartingQuantity * lrProduct.BaseRelationQuantity != QuantityStartingTimesBaseRelationQuantity)
                                {
                                    returnModel.OriginalProductRemainingStartingQuantity = QuantityStartingTimesBaseRelationQuantity - returnModel.LoadReferenceStartingQuantity * lrProduct.BaseRelationQuantity;
                                }
                                if (returnModel.LoadReferenceQuantitySold * lrProduct.BaseRelationQuantity != QuantitySoldTimesBaseRelationQuantity)
                                {
                                    returnModel.OriginalProductRemainingQuantitySold = QuantitySoldTimesBaseRelationQuantity - returnModel.LoadReferenceQuantitySold * lrProduct.BaseRelationQuantity;
                                }
                            }
                        }
                    }
                }

                else
                {
                    // This product is the base, so the search is for a flagged product built
                    // directly on it.
                    lrProduct = DataAccess.Database.Table<Product>().Where(d => d.BaseRelationProductCode == Code && d.BaseRelationLoadReference == true).FirstOrDefault();

                    if (lrProduct != null)
                    {
                        // Figures are already in base units here, so they are divided without a
                        // multiplier.
                        decimal QuantityCheckerTimesBaseRelationQuantity = inventoryItem.CheckedOut;
                        decimal QuantityInCheckerTimesBaseRelationQuantity = inventoryItem.CheckedIn;
                        decimal QuantityStartingTimesBaseRelationQuantity = inventoryItem.CarryOver;
                        decimal QuantitySoldTimesBaseRelationQuantity = inventoryItem.Sold;

                        returnModel.LoadReferenceQuantity = System.Math.Truncate(QuantityCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                        returnModel.LoadReferenceQuantityIn = System.Math.Truncate(QuantityInCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                        returnModel.LoadReferenceStartingQuantity = System.Math.Truncate(QuantityStartingTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                        returnModel.LoadReferenceQuantitySold = System.Math.Truncate(QuantitySoldTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                        returnModel.LoadReferenceProduct = lrProduct;

                        if (returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity != QuantityCheckerTimesBaseRelationQuantity)
                        {
                            returnModel.OriginalProductRemainingQuantity = QuantityCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity;
                        }
                        if (returnModel.LoadReferenceQuantityIn * lrProduct.BaseRelationQuantity != QuantityInCheckerTimesBaseRelationQuantity)
                        {
                            returnModel.OriginalProductRemainingQuantityIn = QuantityInCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceQuantityIn * lrProduct.BaseRelationQuantity;
                        }
                        if (returnModel.LoadReferenceStartingQuantity * lrProduct.BaseRelationQuantity != QuantityStartingTimesBaseRelationQuantity)
                        {
                            returnModel.OriginalProductRemainingStartingQuantity = QuantityStartingTimesBaseRelationQuantity - returnModel.LoadReferenceStartingQuantity * lrProduct.BaseRelationQuantity;
                        }
                        if (returnModel.LoadReferenceQuantitySold * lrProduct.BaseRelationQuantity != QuantitySoldTimesBaseRelationQuantity)
                        {
                            returnModel.OriginalProductRemainingQuantitySold = QuantitySoldTimesBaseRelationQuantity - returnModel.LoadReferenceQuantitySold * lrProduct.BaseRelationQuantity;
                        }
                    }
                }
            }

            return returnModel;
        }

        /// <summary>
        /// Variance-report version of the same conversion, with five figures: CheckedOut,
        /// CheckedIn, CustomerDamaged mapped to the broken quantity, FactoryDamaged mapped to the
        /// damaged-in quantity, and Sold.
        /// </summary>
        public LoadReference GetLoadReference(VarianceReportDetailData inventoryItem)
        {
            LoadReference returnModel = new LoadReference()
            {
                OriginalProduct = this,
                LoadReferenceProduct = this,
                LoadReferenceQuantity = inventoryItem.CheckedOut,
                LoadReferenceQuantityIn = inventoryItem.CheckedIn,
                LoadReferenceBrokenQuantity = inventoryItem.CustomerDamaged,
                LoadReferenceQuantityInDamaged = inventoryItem.FactoryDamaged,
                LoadReferenceQuantitySold = inventoryItem.Sold
            };

            // No conversion when this product is itself the load reference.
            if (!BaseRelationLoadReference)
            {
                Product lrProduct = null;

                if (!(string.IsNullOrWhiteSpace(BaseRelationProductCode) || BaseRelationProductCode.Equals(Code)))
                {
                    Product baseProduct = DataAccess.Database.Find<Product>(row => row.Code == BaseRelationProductCode);
                    if (baseProduct != null)
                    {
                        // The base is the load reference: each of the five figures is multiplied
                        // by this product's ratio and rounded to 2 places with halves away from
                        // zero.
                        if (baseProduct.BaseRelationLoadReference)
                        {
                            lrProduct = baseProduct;
                            if (lrProduct != null)
                            {
                                returnModel.LoadReferenceQuantity = System.Math.Round(returnModel.LoadReferenceQuantity * BaseRelationQuantity, 2, MidpointRounding.AwayFromZero);
                                returnModel.LoadReferenceQuantityIn = System.Math.Round(returnModel.LoadReferenceQuantityIn * BaseRelationQuantity, 2, MidpointRounding.AwayFromZero);
                                returnModel.LoadReferenceBrokenQuantity = System.Math.Round(returnModel.LoadReferenceBrokenQuantity * BaseRelationQuantity, 2, MidpointRounding.AwayFromZero);
                                returnModel.LoadReferenceQuantityInDamaged = System.Math.Round(returnModel.LoadReferenceQuantityInDamaged * BaseRelationQuantity, 2, MidpointRounding.AwayFromZero);
                                returnModel.LoadReferenceQuantitySold = System.Math.Round(returnModel.LoadReferenceQuantitySold * BaseRelationQuantity, 2, MidpointRounding.AwayFromZero);
                                returnModel.LoadReferenceProduct = lrProduct;
                            }
                        }
                        else
                        {
                            // The base is not flagged, so the first flagged product built on the
                            // same base is used.
                            lrProduct = DataAccess.Database.Table<Product>().Where(d => d.BaseRelationProductCode == baseProduct.Code && d.BaseRelationLoadReference == true).FirstOrDefault();

                            if (lrProduct != null)
                            {
                                // Each figure is scaled to base units with the ratio of the report
                                // item's own product.
                                decimal QuantityCheckerTimesBaseRelationQuantity = inventoryItem.CheckedOut * inventoryItem.Product.BaseRelationQuantity;
                                decimal QuantityInCheckerTimesBaseRelationQuantity = inventoryItem.CheckedIn * inventoryItem.Product.BaseRelationQuantity;
                                decimal QuantityBrokenCheckerTimesBaseRelationQuantity = inventoryItem.CustomerDamaged * inventoryItem.Product.BaseRelationQuantity;
                                decimal QuantityInDamagedCheckerTimesBaseRelationQuantity = inventoryItem.FactoryDamaged * inventoryItem.Product.BaseRelationQuantity;
                                decimal QuantitySoldTimesBaseRelationQuantity = inventoryItem.Sold * inventoryItem.Product.BaseRelationQuantity;

                                // Whole load units are taken by truncation, so the part that does
                                // not fill a unit goes to the remainder fields below.
                                returnModel.LoadReferenceQuantity = System.Math.Truncate(QuantityCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                                returnModel.LoadReferenceQuantityIn = System.Math.Truncate(QuantityInCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                                returnModel.LoadReferenceBrokenQuantity = System.Math.Truncate(QuantityBrokenCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                                returnModel.LoadReferenceQuantityInDamaged = System.Math.Truncate(QuantityInDamagedCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                                returnModel.LoadReferenceQuantitySold = System.Math.Truncate(QuantitySoldTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                                returnModel.LoadReferenceProduct = lrProduct;

                                // Each remainder is filled only for a figure that does not divide
                                // evenly, leaving the others as the model set them.
                                if (returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity != QuantityCheckerTimesBaseRelationQuantity)
                                {
                                    returnModel.OriginalProductRemainingQuantity = QuantityCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity;
                                }
                                if (returnModel.LoadReferenceQuantityIn * lrProduct.BaseRelationQuantity != QuantityInCheckerTimesBaseRelationQuantity)
                                {
                                    returnModel.OriginalProductRemainingQuantityIn = QuantityInCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceQuantityIn * lrProduct.BaseRelationQuantity;
                                }
                                if (returnModel.LoadReferenceBrokenQuantity * lrProduct.BaseRelationQuantity != QuantityBrokenCheckerTimesBaseRelationQuantity)
                                {
                                    returnModel.OriginalProductRemainingBrokenQuantity = QuantityBrokenCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceBrokenQuantity * lrProduct.BaseRelationQuantity;
                                }
                                if (returnModel.LoadReferenceQuantityInDamaged * lrProduct.BaseRelationQuantity != QuantityInDamagedCheckerTimesBaseRelationQuantity)
                                {
                                    returnModel.OriginalProductRemainingQuantityInDamaged = QuantityInDamagedCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceQuantityInDamaged * lrProduct.BaseRelationQuantity;
                                }
                                if (returnModel.LoadReferenceQuantitySold * lrProduct.BaseRelationQuantity != QuantitySoldTimesBaseRelationQuantity)
                                {
                                    returnModel.OriginalProductRemainingQuantitySold = QuantitySoldTimesBaseRelationQuantity - returnModel.LoadReferenceQuantitySold * lrProduct.BaseRelationQuantity;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // This product is the base: find a flagged product whose base code is this
                    // product's code.
                    lrProduct = DataAccess.Database.Table<Product>().Where(d => d.BaseRelationProductCode == Code && d.BaseRelationLoadReference == true).FirstOrDefault();

                    if (lrProduct != null)
                    {
                        // Already base units, so the five figures are divided directly by the load
                        // product's ratio.
                        decimal QuantityCheckerTimesBaseRelationQuantity = inventoryItem.CheckedOut;
                        decimal QuantityInCheckerTimesBaseRelationQuantity = inventoryItem.CheckedIn;
                        decimal QuantityBrokenCheckerTimesBaseRelationQuantity = inventoryItem.CustomerDamaged;
                        decimal QuantityInDamagedCheckerTimesBaseRelationQuantity = inventoryItem.FactoryDamaged;
                        decimal QuantitySoldTimesBaseRelationQuantity = inventoryItem.Sold;

                        returnModel.LoadReferenceQuantity = System.Math.Truncate(QuantityCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                        returnModel.LoadReferenceQuantityIn = System.Math.Truncate(QuantityInCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                        returnModel.LoadReferenceBrokenQuantity = System.Math.Truncate(QuantityBrokenCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                        returnModel.LoadReferenceQuantityInDamaged = System.Math.Truncate(QuantityInDamagedCheckerTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                        returnModel.LoadReferenceQuantitySold = System.Math.Truncate(QuantitySoldTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                        returnModel.LoadReferenceProduct = lrProduct;

                        if (returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity != QuantityCheckerTimesBaseRelationQuantity)
                        {
                            returnModel.OriginalProductRemainingQuantity = QuantityCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity;
                        }
                        if (returnModel.LoadReferenceQuantityIn * lrProduct.BaseRelationQuantity != QuantityInCheckerTimesBaseRelationQuantity)
                        {
                            returnModel.OriginalProductRemainingQuantityIn = QuantityInCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceQuantityIn * lrProduct.BaseRelationQuantity;
                        }
                        if (returnModel.LoadReferenceBrokenQuantity * lrProduct.BaseRelationQuantity != QuantityBrokenCheckerTimesBaseRelationQuantity)
                        {
                            returnModel.OriginalProductRemainingBrokenQuantity = QuantityBrokenCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceBrokenQuantity * lrProduct.BaseRelationQuantity;
                        }
                        if (returnModel.LoadReferenceQuantityInDamaged * lrProduct.BaseRelationQuantity != QuantityInDamagedCheckerTimesBaseRelationQuantity)
                        {
                            returnModel.OriginalProductRemainingQuantityInDamaged = QuantityInDamagedCheckerTimesBaseRelationQuantity - returnModel.LoadReferenceQuantityInDamaged * lrProduct.BaseRelationQuantity;
                        }
                        if (returnModel.LoadReferenceQuantitySold * lrProduct.BaseRelationQuantity != QuantitySoldTimesBaseRelationQuantity)
                        {
                            returnModel.OriginalProductRemainingQuantitySold = QuantitySoldTimesBaseRelationQuantity - returnModel.LoadReferenceQuantitySold * lrProduct.BaseRelationQuantity;
                        }
                    }
                }
            }

            return returnModel;
        }

        /// <summary>
        /// Converts a single truck-status quantity. With baseUnitsOnly false it works like the
        /// other overloads; with it true it never regroups into a larger load unit but expresses a
        /// product in its base product's units, even when the product is itself flagged.
        /// </summary>
        public LoadReference GetLoadReference(TruckStatusData inventoryItem, bool baseUnitsOnly = false)
        {
            // Identity model with the truck quantity; returned when no conversion applies.
            LoadReference returnModel = new LoadReference()
            {
                OriginalProduct = this,
                LoadReferenceProduct = this,
                LoadReferenceQuantity = inventoryItem.Quantity
            };

            // Conversion is skipped only when this product is the load reference and baseUnitsOnly
            // is false; with baseUnitsOnly true even a flagged product is converted to its base.
            if (!(BaseRelationLoadReference && (!baseUnitsOnly)))
            {
                Product lrProduct = null;

                if (!(string.IsNullOrWhiteSpace(BaseRelationProductCode) || BaseRelationProductCode.Equals(Code)))
                {
                    Product baseProduct = DataAccess.Database.Find<Product>(row => row.Code == BaseRelationProductCode);
                    if (baseProduct != null)
                    {
                        if (baseProduct.BaseRelationLoadReference)
                        {
                            lrProduct = baseProduct;
                            // Unlike the other overloads, each branch here needs a positive ratio
                            // on the load product before converting, so a ratio of 0 leaves the
                            // identity model.
                            if (lrProduct != null && lrProduct.BaseRelationQuantity > decimal.Zero)
                            {
                                returnModel.LoadReferenceQuantity = System.Math.Round(returnModel.LoadReferenceQuantity * BaseRelationQuantity, 2, MidpointRounding.AwayFromZero);
                                returnModel.LoadReferenceProduct = lrProduct;
                            }
                        }
                        else
                        {
                            // With baseUnitsOnly the search for a flagged product on the same base
                            // is skipped, so control always reaches the fallback to the base
                            // product below.
                            lrProduct = baseUnitsOnly ?
                                null :
                                DataAccess.Database.Table<Product>().Where(d => d.BaseRelationProductCode == baseProduct.Code && d.BaseRelationLoadReference == true).FirstOrDefault();

                            if (lrProduct != null && lrProduct.BaseRelationQuantity > decimal.Zero)
                            {
                                // Scales the quantity into base units with the status item's
                                // product ratio, then regroups it into whole load units with the
                                // remainder kept in base units.
                                decimal QuantityTimesBaseRelationQuantity = inventoryItem.Quantity * inventoryItem.Product.BaseRelationQuantity;
                                returnModel.LoadReferenceQuantity = System.Math.Truncate(QuantityTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                                returnModel.LoadReferenceProduct = lrProduct;

                                if (returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity != QuantityTimesBaseRelationQuantity)
                                {
                                    returnModel.OriginalProductRemainingQuantity = QuantityTimesBaseRelationQuantity - returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity;
                                }
                            }
                            else
                            {
                                // Fallback when no usable load product exists or baseUnitsOnly is
                                // set: the result is counted in the base product's units. Example:
                                // 3 of a product with ratio 12 becomes 36.00 of the base.
                                lrProduct = baseProduct;
                                if (lrProduct != null && BaseRelationQuantity > decimal.Zero)
                                {
                                    returnModel.LoadReferenceQuantity = System.Math.Round(returnModel.LoadReferenceQuantity * BaseRelationQuantity, 2, MidpointRounding.AwayFromZero);
                                    returnModel.LoadReferenceProduct = lrProduct;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With baseUnitsOnly this product is already the base, so the lookup is
                    // skipped and the identity model is returned.
                    lrProduct = baseUnitsOnly ?
                        null :
                        DataAccess.Database.Table<Product>().Where(d => d.BaseRelationProductCode == Code && d.BaseRelationLoadReference == true).FirstOrDefault();

                    if (lrProduct != null && lrProduct.BaseRelationQuantity > decimal.Zero)
                    {
                        // This product is the base, so the quantity is divided directly by the
                        // load product's ratio.
                        decimal QuantityTimesBaseRelationQuantity = inventoryItem.Quantity;
                        returnModel.LoadReferenceQuantity = System.Math.Truncate(QuantityTimesBaseRelationQuantity / lrProduct.BaseRelationQuantity);
                        returnModel.LoadReferenceProduct = lrProduct;

                        // Truncation moves negative results toward zero, which makes the product
                        // of units and ratio larger than the quantity; this step moves down one
                        // unit so the remainder is positive. Example: −50 with ratio 24 truncates
                        // to −2, and −48 > −50, so the result becomes −3 units with 24 − 50 + 48 =
                        // 22 left over, and −3×24+22 = −50.
                        if (returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity > QuantityTimesBaseRelationQuantity)
                        {
                            returnModel.OriginalProductRemainingQuantity = lrProduct.BaseRelationQuantity + QuantityTimesBaseRelationQuantity - returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity;
                            returnModel.LoadReferenceQuantity--;
                        }
                        else if (returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity < QuantityTimesBaseRelationQuantity)
                        {
                            returnModel.OriginalProductRemainingQuantity = QuantityTimesBaseRelationQuantity - returnModel.LoadReferenceQuantity * lrProduct.BaseRelationQuantity;
                        }
                    }
                }
            }

            return returnModel;
        }

        /// <summary>
        /// Returns the first product whose base code is this product's code, whether or not it is
        /// flagged as a load reference; null when none exists.
        /// </summary>
        internal Product GetRelationProduct()
        {
            return DataAccess.Database.Find<Product>(find => find.BaseRelationProductCode == Code);
        }

        /// <summary>
        /// Returns an empty string rather than null when the ID matches no product.
        /// </summary>
        internal static string GetProductCode(long productId)
        {
            var productCode = "";
            var product = DataAccess.Database.Find<Product>(productId);
            if (product != null)
            {
                productCode = product.Code;
            }

            return productCode;
        }
       

        /// <summary>
        /// Resolves a scanned UPC to a product ID, returning 0 when no product has that UPC.
        /// </summary>
        internal static long GetProductIDByUPC(string scannedValue)
        {
            long productID = 0;
            var product = GetProductByUPC(scannedValue);
            if(product != null)
            {
                productID = product.ID;
            }
            return productID;
        }

        /// <summary>
        /// First product whose UPC equals the scanned text exactly; null when none matches.
        /// </summary>
        internal static Product GetProductByUPC(string scannedValue)
        {
            return DataAccess.Database.Find<Product>(d => d.UPC == scannedValue);
        }

        /// <summary>
        /// Resolves a scanned value against the three vendor numbers, returning 0 when none
        /// matches.
        /// </summary>
        internal static long GetProductIDByVendorNo(string scannedValue)
        {
            long productID = 0;
            var product = GetProductByVendor(scannedValue);
            if (product != null)
            {
                productID = product.ID;
            }
            return productID;
        }

        /// <summary>
        /// A product matches when any of its three vendor numbers equals the scanned value; when
        /// several products match, only the first returned by the query is used.
        /// </summary>
        private static Product GetProductByVendor(string scannedValue)
        {
            return DataAccess.Database.Table<Product>().Where(d => d.VendorNo1.Equals(scannedValue) || d.VendorNo2.Equals(scannedValue) || d.VendorNo3.Equals(scannedValue)).FirstOrDefault();
        }

        /// <summary>
        /// Reads the whole product table into memory and then filters and sorts it there, so the
        /// list is ordered by Code and excludes the same five types as IsSellableProduct.
        /// </summary>
        internal static List<Product> GetSellableProducts()
        {
            var products = DataAccess.Database.Table<Product>().ToList();

            products = (from d in products
                        where d.Type != ProductType.Rent
                            && d.Type != ProductType.Redemption
                            && d.Type != ProductType.Deposit
                            && d.Type != ProductType.Skip
                            && d.Type != ProductType.EmptyBottle
                        orderby d.Code
                        select d).ToList();

            return products;
        }

        /// <summary>
        /// Primary-key lookup; returns null when the ID does not exist.
        /// </summary>
        internal static Product Get(long productID)
        {
            return DataAccess.Database.Find<Product>(productID);
        }

        /// <summary>
        /// True when this product gets the full-payment discount. An empty
        /// HandheldClassPaymentDiscountProducts table means every product is discounted; otherwise
        /// only products listed in that table by ID qualify.
        /// </summary>
        [Ignore]
        public bool IsFullPaymentDiscountProduct
        {
            get
            {
                // The emptiness check runs once per Product instance and is then cached in
                // allProductsAreDiscounted, so later reads on the same instance skip the count
                // query.
                if (!allProductsAreDiscounted.HasValue)
                {
                    allProductsAreDiscounted = DataAccess.Database.Table<HandheldClassPaymentDiscountProducts>().Count() == 0;
                }
                if (!allProductsAreDiscounted.Value)
                {
                    //can be ignored if there are no HandheldClassPaymentDiscount products in the database.
                    return DataAccess.Database.Table<HandheldClassPaymentDiscountProducts>().Any(d => d.ProductID == this.ID);
                }

                // Reached only when the discount table was empty at the first read, so every
                // product counts as discounted.
                return true;
            }
        }

        /// <summary>
        /// Per-instance cache for the emptiness check; null until IsFullPaymentDiscountProduct is
        /// first read and never reset afterwards, so rows added to the discount table later are not
        /// seen by this instance.
        /// </summary>
        private bool? allProductsAreDiscounted { get; set; }
    }
}
