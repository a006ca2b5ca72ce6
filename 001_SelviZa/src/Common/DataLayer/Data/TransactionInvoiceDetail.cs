/*
 * Models one invoice line that SQLite-net stores, and keeps the linked lines around it in step:
 * the sub-product, prepay, prepay overage, package plan, deposit, redemption and discount-product
 * lines. The Quantity setter does most of the work. It takes the change from the stored quantity,
 * splits it between prepay, the package plan and this line, and passes the resulting change to the
 * other linked lines. It then raises DetailChanged and asks the current invoice to confirm
 * full-payment discounts. The ProductID and Type setters load the Product and attach a deposit
 * list item, so the order in which these setters run matters. GetGroupedDetails merges lines that
 * share a product and price, and ApplyDiscounts rebuilds Price from the Discounts list.
 */
using System.Collections.Generic;
using System.Linq;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SQLite;
using System;
using SelviZa.BusinessLayer.Interface;
using Newtonsoft.Json;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Properties without [Ignore] are mapped to table columns by SQLite-net. The [Ignore]
    /// properties hold in-memory links to other lines and objects and are not stored.
    /// </summary>
    public class TransactionInvoiceDetail : Transaction, ITransactionMultiStop
    // Table Name: TR_INVC_TXN_D
    {
        /// <summary>
        /// Handlers receive the line that changed, so one handler can serve every line on an
        /// invoice.
        /// </summary>
        public delegate void DetailChangedHandler(TransactionInvoiceDetail detail);

        /// <summary>
        /// Type is set through its property here while product is still null, so no deposit lookup
        /// runs yet. That lookup happens later, when ProductID is set. BatchNumbers starts as an
        /// empty list.
        /// </summary>
        public TransactionInvoiceDetail(LineItemType type)
        {
            Type = type;
            BatchNumbers = new List<TransactionProductionBatchCode>();
        }

        /// <summary>
        /// A new line defaults to a Stock line, which is not one of the five types that get a
        /// deposit list item.
        /// </summary>
        public TransactionInvoiceDetail()
            : this(LineItemType.Stock)
        { }

        /// <summary>
        /// Raised by the Quantity, Price and GratisReasonID setters and by OnDetailChanged. The
        /// other property setters do not raise it.
        /// </summary>
        public event DetailChangedHandler DetailChanged;

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; } // Field Name: ID_TR_INVC_TXN_D

        /// <summary>
        /// Links the line to its invoice header by GUID. The index supports lookups of all lines
        /// for one header.
        /// </summary>
        [Indexed]
        public Guid TransactionInvoiceHeaderGuid { get; set; } // Field Name: FR_TR_INVC_TXN_H
        public Guid TransactionWorkTimeGUID { get; set; } = Guid.Empty;
        public long? DeliveryOrderDetailID { get; set; } // Field Name: FR_TR_ORDR_TXN_D

        public string ProductCode { get; set; } // Field Name: CD_PRD
        /// <summary>
        /// Written only by the GratisReasonID setter. The public GratisReasonCode setter discards
        /// whatever is assigned to it.
        /// </summary>
        private string gratisReasonCode = "";
        public string OrderReductionCode { get; set; } = ""; // Field Name: CD_ORDR_RDCN_RSN;

        /// <summary>
        /// Holds the stored quantity. The Quantity getter can return a different value when a
        /// prepay overage exists. BatchQuantityRemaining reads this field directly, and
        /// GetGroupedDetails writes it directly.
        /// </summary>
        private decimal quantity;
        private decimal price;

        private long productID;
        private LineItemType type;
        private Product product;
        /// <summary>
        /// Once attached, the ProductID and Type setters never replace it. Only the DepositListItem
        /// setter can swap it.
        /// </summary>
        private CustomerDepositListItem depositListItem;

        public long ProductID
        {
            get
            {
                return productID;
            }
            // The database is queried only when no product is held yet. That is why SetBaseProduct
            // assigns its product before setting the ID. A non-positive ID, or an ID that Find
            // does not locate, leaves product null and leaves ProductCode unchanged.
            set
            {
                productID = value;
                if (productID > 0 && product == null)
                {
                    product = DataAccess.Database.Find<Product>(value);
                }
                if (product != null)
                {
                    ProductCode = product.Code;
                    if (depositListItem == null)
                    {
                        // Only Sale, Return, Exchange, Deposit and CustomerReturn lines get a
                        // deposit list item, taken from the product's deposit type.
                        if (type == LineItemType.Sale || type == LineItemType.Return || type == LineItemType.Exchange || type == LineItemType.Deposit || type == LineItemType.CustomerReturn)
                        {
                            depositListItem = CustomerDepositListItem.GetItem(product.DepositTypeID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the line into the base product's unit. Quantity is multiplied by the current
        /// product's BaseRelationQuantity, and price and the six tax amounts are divided by it, so
        /// the line total stays the same. For example, with a relation of 12, quantity 2 at price
        /// 24 becomes quantity 24 at price 2. A product must already be loaded.
        /// </summary>
        public void SetBaseProduct(Product baseProduct)
        {
            // This goes through the Quantity setter, so linked lines receive the change. A
            // relation of 0 sets quantity to 0 and leaves the prices unchanged.
            Quantity *= product.BaseRelationQuantity;
            if (product.BaseRelationQuantity != 0)
            {
                Price /= product.BaseRelationQuantity;
                TaxAmount1 /= product.BaseRelationQuantity;
                TaxAmount2 /= product.BaseRelationQuantity;
                TaxAmount3 /= product.BaseRelationQuantity;
                TaxAmount4 /= product.BaseRelationQuantity;
                TaxAmount5 /= product.BaseRelationQuantity;
                TaxAmount6 /= product.BaseRelationQuantity;
            }
            // Replacing product before setting ProductID stops that setter from looking the
            // product up again. The setter then copies the base product's code. An existing
            // deposit item is kept.
            product = baseProduct;
            ProductID = baseProduct.ID;
            ProductCode = baseProduct.Code;
        }

        public decimal Quantity
        {
            get
            {
                // For example, with 5 prepaid units available, a stored quantity of 8 and an
                // overage line of 3, the getter returns 5. The other 3 show on the overage line.
                if (PrePayDetail != null && PrePayDetail.PrePayQuantityAvailable > 0 && //Checks to see if there is a pre pay detail already so that the overage doesn't overwrite the remaining pre pay that is available to sell
                    PrePayOverageDetail != null && PrePayOverageDetail.Quantity > 0)
                {
                    return PrePayDetail.PrePayQuantityAvailable;
                }
                return quantity;
            }
            set
            {
                // The change is taken against the stored field, not the getter. So quantity + diff
                // below always equals the new value.
                var diff = value - quantity;


                // A package plan sale only stores the value and sells the change, truncated to
                // whole units, on that plan. It skips every linked-line adjustment below, but the
                // event and the discount check at the end still run.
                if (PackagePlanSale && PackagePlanID.HasValue)
                {
                    quantity = value;
                    PackagePlans.SellPackagePlan(PackagePlanID.Value, (int)diff);
                }
                else
                {
                    // The sub-product line moves by the same amount, unless IgnoreSubProduct is
                    // set.
                    if (!IgnoreSubProduct && SubProductDetail != null)
                        SubProductDetail.Quantity += diff;

                    if (PrePayDetail != null)
                    {
                        // A free (gratis) line consumes no prepaid units.
                        if (GratisReasonID.HasValue)
                        {
                            PrePayDetail.Quantity = 0;
                        }
                        else
                        {
                            if (quantity + diff >= 0)
                            {
                                // The prepay line holds the consumed units as a negative quantity.
                                // For example, with 5 available and a new value of 3, the prepay
                                // line gets -3 and any overage line is zeroed.
                                if (quantity + diff <= PrePayDetail.PrePayQuantityAvailable)
                                {
                                    PrePayDetail.Quantity = -(quantity + diff);
                                    if (PrePayOverageDetail != null)
                                    {
                                        PrePayOverageDetail.Quantity = 0;
                                    }
                                }
                                else
                                {
                                    // For example, with 5 available and a new value of 8, the
                                    // prepay line gets -5 and the overage line gets 3. The overage
                                    // line is created on the current stop if none exists, priced
                                    // by Pricing for just the overage quantity.
                                    PrePayDetail.Quantity = -PrePayDetail.PrePayQuantityAvailable;
                                    var overage = (quantity + diff) - PrePayDetail.PrePayQuantityAvailable;
                                    if (PrePayOverageDetail == null)
                                    {
                                        // After the -1 below, the insert index passed equals this
                                        // line's own position in the stop's details.
                                        var overageIndex = (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Details.IndexOf(this) + 1);
                                        PrePayOverageDetail = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Add(ProductID, overage, 
                                            Pricing.Price(QuickEntryInvoice.Instance.Customer, QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop, 
                                            Product, null, overage, prePayOverage: true), lineItemType: LineItemType.PrePayOverage, insertIndex: overageIndex - 1);
                                    }
                                    else
                                    {
                                        PrePayOverageDetail.Quantity = overage;
                                    }
                                }
                            }
                            else
                            {
                                // A negative new value consumes no prepaid units.
                                PrePayDetail.Quantity = 0;
                            }      
                        }
                    }

                    // Deposit lines skip the package plan and deposit-item logic. They take the
                    // new value directly at the else branch below.
                    if (type != LineItemType.Deposit)
                    {
                        // Adjust what is left on a Package Plan product on calculations like customer return, which change quantity.
                        if (PackagePlanInvoiceDetail != null && CustomerPackagePlanProduct != null  && GratisReasonID == null)
                        {
                            // On a return, give the used plan quantity back to the customer's plan and zero out the used quantity
                            if (value < 0)
                            {
                                // Returning every plan unit this line used lets the whole negative
                                // value stay on this line, because diff is left unchanged.
                                this.CustomerPackagePlanProduct.QuantityAvailable += (int)this.PackagePlanInvoiceDetail.Quantity;
                                this.PackagePlanInvoiceDetail.Quantity = 0;
                            }
                            else
                            {
                                // The value set is the total across this line and the plan line,
                                // and diff becomes the change left for this line. For example,
                                // with 3 plan units available, setting 5 on an empty line puts 3
                                // on the plan line, leaves 0 available, and leaves diff at 2, so
                                // this line stores 2.
                                diff -= this.PackagePlanInvoiceDetail.Quantity;
                                if (diff < 0)
                                {
                                    // For example, continuing from 2 stored and 3 on the plan:
                                    // setting 1 gives diff -1 - 3 = -4, which exceeds the 2
                                    // stored. So ae = -2, 2 units go back to the customer's plan
                                    // leaving 1 on the plan line, and diff becomes -2, which
                                    // brings this line to 0.
                                    if (-diff > quantity)
                                    {
                                        var ae = (int)(quantity + diff);
                                        int q = 0;
                                        if (this.PackagePlanInvoiceDetail.Quantity >= -ae)
                                            q = ae;
                                        else
                                            q = (int)this.PackagePlanInvoiceDetail.Quantity;
                                        this.CustomerPackagePlanProduct.QuantityAvailable -= q;
                                        this.PackagePlanInvoiceDetail.Quantity += q;
                                        diff -= q;
                                    }

                                }
                                else if (this.CustomerPackagePlanProduct.QuantityAvailable > 0)
                                {
                                    // Don't use more than the quantity available for that package plan
                                    int qtyAvailable = 0;
                                    // Only whole units are taken, capped at what the customer's
                                    // plan still has. Any rest of diff stays on this line as a
                                    // charged quantity.
                                    if (diff <= this.CustomerPackagePlanProduct.QuantityAvailable)
                                        qtyAvailable = (int)diff;
                                    else
                                        qtyAvailable = this.CustomerPackagePlanProduct.QuantityAvailable;

                                    this.CustomerPackagePlanProduct.QuantityAvailable -= qtyAvailable;
                                    this.PackagePlanInvoiceDetail.Quantity += qtyAvailable;
                                    diff -= qtyAvailable;
                                    this.PackagePlanRemaining = this.CustomerPackagePlanProduct.QuantityAvailable;
                                }

                            }

                        }

                        // From here on, diff is the change in this line's own quantity. The
                        // deposit and redemption lines follow that change, not the total.
                        quantity += diff;
                    
                        if (Type != LineItemType.Rent)
                        {
                            if (this.DepositListItem != null && this.DepositListItem.InvoiceDetail != null && diff != 0)
                            {
                                // Deposit returns are recorded automatically only when return
                                // deposits are not forced to be entered, and not at the
                                // new-customer stop for a new customer that already has an
                                // account number.
                                if (!DataAccess.HandheldClassSettings.ForceInputOfReturnDeposit)
                                {
                                    if (QuickEntryNewCustomer.NewCustomer == null || this.DepositListItem.CustomerStopID != DataAccess.HandheldClassSettings.NewCustomerStopID || QuickEntryNewCustomer.NewCustomer.AccountNumber.Length <= 0)
                                    {
                                        this.DepositListItem.ReturnedQuantity += (long)diff;
                                    }
                                }
                                // Updated regardless of ForceInputOfReturnDeposit. Both casts
                                // truncate fractional changes toward zero.
                                this.DepositListItem.InvoiceDetail.Quantity += (int)diff; 
                            }
                        }
                    }
                    else
                    {
                        quantity = value;
                    }

                    // PrePay lines never move redemption lines. When the setting is on, a free
                    // line leaves them alone, which is what the empty branch does.
                    if (Type != LineItemType.PrePay)
                    {
                        if(DataAccess.HandheldClassSettings.DoNotChargeRedemptionOnFreeProduct && GratisReasonID != null)
                        {

                        }
                        else
                        {
                            if (RedemptionDetail1 != null)
                                RedemptionDetail1.Quantity += diff;
                            if (RedemptionDetail2 != null)
                                RedemptionDetail2.Quantity += diff;
                            if (RedemptionDetail3 != null)
                                RedemptionDetail3.Quantity += diff;
                            if (RedemptionDetail4 != null)
                                RedemptionDetail4.Quantity += diff;
                        }
                   
                    }

                    // This runs last, so the stored quantity excludes the units placed on the
                    // discount-product line.
                    if (DiscountProductDetail != null)
                        quantity = GetDiscountedQuantity(quantity);
                }

                // Raised on every path, including a package plan sale, after all linked lines have
                // been adjusted.
                if (DetailChanged != null)
                    DetailChanged(this);

                QuickEntryInvoice.Instance.CustomerInvoice?.ConfirmFullPaymentDiscounts(true);
            }
        }

        /// <summary>
        /// When the percentage is nonzero, the discount line gets quantity × percentage, rounded
        /// away from zero to the product's quantity decimals. For example, quantity 10 and
        /// percentage 0.25 give 2.5, which rounds to 3 at zero decimals, so 7 is returned. With a
        /// zero percentage, the discount line's existing quantity is still subtracted.
        /// </summary>
        private decimal GetDiscountedQuantity(decimal quantity)
        {
            if (!DiscountProductDetail.DiscountProductPercentage.Equals(decimal.Zero))
            {
                DiscountProductDetail.Quantity = Math.Round(quantity * DiscountProductDetail.DiscountProductPercentage, Product.QuantityDecimals, MidpointRounding.AwayFromZero);
            }

            return quantity - DiscountProductDetail.Quantity;
        }

        public decimal NonTankQuantity { get; set; } // Field Name: QT_NON_TANK
        public decimal FromFullQuantity { get; set; } // Field Name: QT_FRM_FULL

        private bool priceOverride;

        public bool PriceOverride
        {
            get => priceOverride;
            set => priceOverride = value;
        }
        /// <summary>
        /// Set by ApplyDiscounts to the price before the Discounts entries are applied.
        /// LineTotalAtOriginalPrice prefers it over Price.
        /// </summary>
        public decimal? OriginalPriceBeforeDiscount { get; set; } // Field Name: PRC_UNIT_STD
        public decimal Price
        {
            get
            {
                return price;
            }
            // Only stores and notifies. Tax amounts are not recomputed here.
            set
            {
                price = value;
                if (DetailChanged != null)
                    DetailChanged(this);
            }
        }

        private long? gratisReasonID;
        public long? GratisReasonID
        {
            get
            {
                return gratisReasonID;
            }
            // Changing the reason re-runs the Quantity setter under the new gratis state. Quantity
            // is zeroed first, which releases prepay and plan units while the old reason applies,
            // and then restored after the reason changes.
            set
            {
                decimal removedQuantity = 0;
                //Since a gratis product already leaves prepays and packages plans alone and follows rules, this disregards the DoNotChargeRedemptionOnFreeProduct in regards to the quantities of products
                if (PackagePlanInvoiceDetail != null || PrePayDetail != null) 
                {
                    // The total across this line and its plan line. For example, 2 stored plus 3
                    // on the plan gives 5. Zeroing returns the 3 to the customer's plan. Once a
                    // reason is set, restoring 5 skips the plan branch, so all 5 stay on this line
                    // as free units.
                    removedQuantity = quantity + (PackagePlanInvoiceDetail != null ? PackagePlanInvoiceDetail.Quantity : 0);
                    this.Quantity = 0;
                }//If DoNotChargeRedemptionOnFreeProduct is set to true, the quantity will be reset after. Otherwise, the redemption quantities will be reset when zeroing out the quantity
                else if(DataAccess.HandheldClassSettings.DoNotChargeRedemptionOnFreeProduct)
                {
                    // While the old reason is still in place, zeroing also moves the redemption
                    // lines down by the stored quantity. Restoring after a reason is set then
                    // leaves them down, because the setter skips redemption for free lines under
                    // this setting.
                    if(this.RedemptionDetail1 != null || this.RedemptionDetail2 != null || RedemptionDetail3 != null || RedemptionDetail4 != null)
                    {
                        removedQuantity = this.quantity;
                        Quantity = 0;
                    }
                }
                    
                gratisReasonID = value;

                // The code is always derived from the ID, including when the ID is cleared to
                // null.
                gratisReasonCode = GratisReason.GetCode(value);

                // Restore the quantity now that the gratis reason is set
                if (PackagePlanInvoiceDetail != null || PrePayDetail != null)
                {
                    this.Quantity = removedQuantity;
                }
                else if (DataAccess.HandheldClassSettings.DoNotChargeRedemptionOnFreeProduct)
                {
                    if (this.RedemptionDetail1 != null || this.RedemptionDetail2 != null || RedemptionDetail3 != null || RedemptionDetail4 != null)
                    {
                        Quantity = removedQuantity;
                    }
                }

                if (DetailChanged != null)
                    DetailChanged(this);
            }
        } // Field Name: FR_GRTS_RSN
        /// <summary>
        /// Assignments are ignored, so the code can only change through GratisReasonID.
        /// </summary>
        public string GratisReasonCode
        {
            get
            {
                return gratisReasonCode;
            }
            set
            {
                
            }
        } // Field Name: CD_GRTS_RSN
        public decimal Discount { get; set; } // Field Name: AM_DSCN
        public string TaxCode { get; set; } // Field Name: CD_TX
        public decimal TotalTaxAmount { get; set; } // Field Name: AM_TX_TTL
        public decimal TaxAmount1 { get; set; } // Field Name: AM_TX_1
        public decimal TaxAmount2 { get; set; } // Field Name: AM_TX_2
        public decimal TaxAmount3 { get; set; } // Field Name: AM_TX_3
        public decimal TaxAmount4 { get; set; } // Field Name: AM_TX_4
        public decimal TaxAmount5 { get; set; } // Field Name: AM_TX_5
        public decimal TaxAmount6 { get; set; } // Field Name: AM_TX_6
        public long SalesTaxCategoryId { get; set; } // Field Name: FR_SLS_TX_CTGRY
        public long MangoSalesTaxAuthorityId1 { get; set; }

        public long MangoSalesTaxAuthorityId2 { get; set; }

        public long MangoSalesTaxAuthorityId3 { get; set; }

        public long MangoSalesTaxAuthorityId4 { get; set; }

        public long MangoSalesTaxAuthorityId5 { get; set; }

        public long MangoSalesTaxAuthorityId6 { get; set; }

        public decimal TaxExemptAmount { get; set; } // Field Name: AM_TX_EXMT
        public decimal PAROriginal { get; set; } // Field Name: QT_PSBL_STOL_OLD
        public decimal PARReported { get; set; } // Field Name: QT_PSBL_STOL_RPRT
        public decimal PARNew { get; set; } // Field Name: QT_PSBL_STOL_NEW
        public bool PARModified { get; set; } // Field Name: CD_PSBL_STOL_MDFD
        public string EquipmentSerialNumber { get; set; } // Field Name: NM_SRL_EQPT
        public string ProductSerialNumber { get; set; } // Field Name: NM_SRL_PRD
        public string PurchaseOrderNumber { get; set; } // Field Name: CD_ORDR_PRCH

        public bool PackagePlanProduct { get; set; } // Field Name: CD_IN_PLAN
        public bool PackagePlanSale { get; set; }
        public long? PackagePlanID { get; set; }
        public bool PackagePlanOverage { get; set; } // Field Name: CD_IN_OVERG_PLAN
        public int PackagePlanRemaining { get; set; }
        public string Level { get; set; }
        public string Contents { get; set; }
        public decimal Weight { get; set; }
        public decimal Returns { get; set; }
        public decimal Increase { get; set; }
        public string ReturnCode { get; set; }
        public decimal BeginningReadings { get; set; }
        public decimal EndingReadings { get; set; }
        public bool MeterMultipleDeliveries { get; set; }
        public int MeterSalesNumber { get; set; }
        public decimal MeterStart { get; set; }
        public decimal MeterEnd { get; set; }
        public DateTime? NextDeliveryDate { get; set; }
        public decimal PalletCylinders { get; set; }
        public int Compartment { get; set; } // Field Name: NO_CMPR
        public Guid? PromotionGUID { get; set; }

        public int RentNumber { get; set; }
        public long? EquipmentID { get; set; }
        public decimal MeasurementTop { get; set; }  // Field Name: QT_MSMT_TOP
        public decimal MeasurementBottom { get; set; } // Field Name: QT_MSMT_BOTTOM
        public string RouteId { get; set; } // Field Name: CD_RTE
        public long ScheduledStopID { get; set; } // Field Name: FR_SCHD_STOP_TXN_H
        public string CalendarId { get; set; } // Field Name: CD_SCHD_STOP
        /// <summary>
        /// Read on the linked PrePayDetail line as the cap on how many units the Quantity setter
        /// may consume from it.
        /// </summary>
        public decimal PrePayQuantityAvailable { get; set; } // Field Name: QT_PRPY_AVBL

        public decimal EquipmentCyclesToday { get; set; }
        public decimal EquipmentCyclesLastReading { get; set; }
        public decimal EquipmentCyclesFree { get; set; }

        public string PromotionCode { get; set; }

        public LineItemType Type
        {
            get
            {
                return type;
            }
            // Shares ProductID's deposit rule. Whichever of Type or ProductID is set second, with
            // a product loaded, attaches the deposit item.
            set
            {
                type = value;
                if (depositListItem == null && product != null)
                {
                    if (type == LineItemType.Sale || type == LineItemType.Return || type == LineItemType.Exchange || type == LineItemType.Deposit || type == LineItemType.CustomerReturn)
                    {
                        depositListItem = CustomerDepositListItem.GetItem(product.DepositTypeID);
                    }
                }
            }
        }

        public decimal LineTotalAtOriginalPrice
        {
            get
            {
                // Uses the Quantity getter, so a prepay overage split applies. Free lines and
                // package plan lines count as 0. For example, with TotalsDecimals of 2, quantity 3
                // at 0.335 gives 1.005, which rounds to 1.01.
                return Math.Round(Quantity * ((GratisReasonID == null && !PackagePlanProduct) ? OriginalPriceBeforeDiscount ?? Price : 0), DataAccess.BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero);
            }
        }
        public decimal LineTotal
        {
            get
            {
                // Same rule as the original-price total, but always at the current Price.
                return Math.Round(Quantity * ((GratisReasonID == null && !PackagePlanProduct) ? Price : 0), DataAccess.BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero);
            }
        }
        public decimal LineTax
        {
            get
            {
                // Sums the six tax amounts without using TotalTaxAmount, rounded away from zero to
                // the branch's total decimals.
                return Math.Round(TaxAmount1 + TaxAmount2 + TaxAmount3 + TaxAmount4 + TaxAmount5 + TaxAmount6, DataAccess.BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>
        /// Lets callers notify listeners after changing properties whose setters do not raise the
        /// event.
        /// </summary>
        public void OnDetailChanged()
        {
            if (DetailChanged != null)
                DetailChanged(this);
        }

        /// <summary>
        /// When true, the Quantity setter does not pass quantity changes to SubProductDetail.
        /// </summary>
        [Ignore]
        public bool IgnoreSubProduct { get; set; }
        [Ignore]
        public List<TransactionProductionBatchCode> BatchNumbers { get; set; }
        /// <summary>
        /// Read-only. It changes only through the ProductID setter's lookup or through
        /// SetBaseProduct.
        /// </summary>
        [Ignore]
        public Product Product
        {
            get
            {
                return product;
            }
        } // Joined Table: MA_PRD_1W_CUR
        [Ignore]
        public string ProductClassCode { get; set; } = ""; // Joined Table: MA_PRD_1W_CUR
        [Ignore]
        public string DepositCode { get; set; } = ""; // Joined Table: MA_CNTCT_DPST_TYP
        [Ignore]
        public string ProductDescription { get; set; } = "";
        [Ignore]
        public bool IsTaxable
        {
            get
            {
                // Amounts that cancel out, such as 1 and -1, read as not taxable.
                return (TaxAmount1 + TaxAmount2 + TaxAmount3 + TaxAmount4 + TaxAmount5 + TaxAmount6) != 0;
            }
        }
        [Ignore]
        public bool HasRedemption
        {
            get
            {
                // Reflects only the product's definition, not whether RedemptionDetail lines are
                // attached. Returns false when no product is loaded.
                if (Product != null)
                {
                    return Product.RedemptionProductID1 != null || Product.RedemptionProductID2 != null || Product.RedemptionProductID3 != null || Product.RedemptionProductID4 != null;
                }
                return false;
            }
        }
        [Ignore]
        public TransactionInvoiceDetail SubProductDetail { get; set; }
        /// <summary>
        /// Holds the consumed prepaid units as a negative quantity, and its PrePayQuantityAvailable
        /// caps that consumption.
        /// </summary>
        [Ignore]
        public TransactionInvoiceDetail PrePayDetail { get; set; }
        /// <summary>
        /// Receives the units above the prepaid amount. The Quantity setter creates it on the
        /// current stop when needed.
        /// </summary>
        [Ignore]
        public TransactionInvoiceDetail PrePayOverageDetail { get; set; }
        /// <summary>
        /// Takes a percentage share of this line's quantity through GetDiscountedQuantity.
        /// </summary>
        [Ignore]
        public TransactionInvoiceDetail DiscountProductDetail { get; set; }
        [Ignore]
        public decimal DiscountProductPercentage { get; set; }
        [Ignore]
        public bool CylinderTransaction { get; set; }
        [Ignore]
        public bool MeterInput { get; set; }
        [Ignore]
        public CustomerDepositListItem DepositListItem { get { return depositListItem; } set { depositListItem = value; } }
        [Ignore]
        public Equipment RentalListItem { get; set; } // Joined Table: CT_CNTCT_EQPT
        [Ignore]
        public TransactionInvoiceDetail RedemptionDetail1 { get; set; }
        [Ignore]
        public TransactionInvoiceDetail RedemptionDetail2 { get; set; }
        [Ignore]
        public TransactionInvoiceDetail RedemptionDetail3 { get; set; }
        [Ignore]
        public TransactionInvoiceDetail RedemptionDetail4 { get; set; }
        /// <summary>
        /// Holds the units covered by the customer's package plan, separate from the charged
        /// quantity on this line.
        /// </summary>
        [Ignore]
        public TransactionInvoiceDetail PackagePlanInvoiceDetail { get; set; }
        /// <summary>
        /// Its QuantityAvailable rises and falls as the Quantity setter moves units to and from the
        /// plan line.
        /// </summary>
        [Ignore]
        public CustomerPackagePlanProduct CustomerPackagePlanProduct { get; set; }
        [Ignore]
        public EquipmentService EquipmentService { get; set; }
        [Ignore]
        [JsonIgnore]
        public bool RequiresProductionBatchCodes
        {
            get
            {
                var b = false;
                // A product must be loaded. Codes are required only when the product demands batch
                // numbers and batch numbers are not kept at truck level.
                if ((Product.RequireBatchNumber && !DataAccess.HandheldClassSettings.TruckLevelBatchNumbers))
                {
                    b = BatchQuantityRemaining != 0;
                }
                return b;
            }
        }
        [Ignore]
        [JsonIgnore]
        public decimal BatchQuantityRemaining
        {
            get
            {
                // Starts from the stored field, not the getter. For example, 10 with batches of 4
                // and 3 leaves 3. Over-assigned batches give a negative remainder, which still
                // reads as needing codes.
                var remainderQuantity = quantity;
                foreach (var batch in BatchNumbers)
                {
                    remainderQuantity -= batch.Quantity;
                }
                return remainderQuantity;
            }
        }

        [Ignore]
        public List<TransactionInvoiceDetailDiscount> Discounts { get; set; } = new List<TransactionInvoiceDetailDiscount>();
        public long TransactionInvoiceHeaderID { get; set; }
        public bool FixedPrice { get; set; }
        public bool DiscountPromotion { get; set; }
        public bool ProratedRent { get; set; }
        public long? EquipmentPartId { get; set; }
        public string EquipmentPartCode { get; set; }
        public bool ContractOverage { get; set; }
        public int Iteration { get; set; }

        /// <summary>
        /// Lines with the same ProductID and Price become one new line, in order of each group's
        /// first occurrence. For example, quantities 3 and 4 at 2.00 merge to 7, while a line at
        /// 1.80 stays separate. Quantity (taken from the getter), Returns and the tax amounts are
        /// summed, and the rest is copied from the group's first line. GratisReasonID is assigned
        /// before the prepay, plan and redemption links, so its setter only records the ID.
        /// </summary>
        public static List<TransactionInvoiceDetail> GetGroupedDetails(List<TransactionInvoiceDetail> invoiceDetails)
        {
            // The new line's setters run in this initializer order; the summed quantity is stored
            // in the field directly so the side lines copied from the first line are not moved.
            var query = invoiceDetails.GroupBy(detail => new { detail.ProductID, detail.Price })
                .Select(detailGroup => new TransactionInvoiceDetail()
                {
                    BatchNumbers = detailGroup.Aggregate(new List<TransactionProductionBatchCode>(), (detailList, items) =>
                    {
                        // Batch codes from every line in the group are appended, in group order,
                        // into a list owned by the new line.
                        detailList.AddRange(items.BatchNumbers);
                        return detailList;
                    }),
                    BeginningReadings = detailGroup.First().BeginningReadings,
                    CalendarId = detailGroup.First().CalendarId,
                    Compartment = detailGroup.First().Compartment,
                    Contents = detailGroup.First().Contents,
                    CustomerPackagePlanProduct = detailGroup.First().CustomerPackagePlanProduct,
                    DepositListItem = detailGroup.First().DepositListItem,
                    Discount = detailGroup.First().Discount,
                    DiscountProductDetail = detailGroup.First().DiscountProductDetail,
                    DiscountProductPercentage = detailGroup.First().DiscountProductPercentage,
                    EndingReadings = detailGroup.First().EndingReadings,
                    EquipmentID = detailGroup.First().EquipmentID,
                    EquipmentSerialNumber = detailGroup.First().EquipmentSerialNumber,
                    EquipmentService = detailGroup.First().EquipmentService,
                    FromFullQuantity = detailGroup.First().FromFullQuantity,
                    GratisReasonCode = detailGroup.First().GratisReasonCode,
                    GratisReasonID = detailGroup.First().GratisReasonID,
                    GUID = detailGroup.First().GUID,
                    ID = detailGroup.First().ID,
                    IgnoreSubProduct = detailGroup.First().IgnoreSubProduct,
                    Increase = detailGroup.First().Increase,
                    Level = detailGroup.First().Level,
                    MeasurementBottom = detailGroup.First().MeasurementBottom,
                    MeasurementTop = detailGroup.First().MeasurementTop,
                    MeterEnd = detailGroup.First().MeterEnd,
                    MeterMultipleDeliveries = detailGroup.First().MeterMultipleDeliveries,
                    MeterSalesNumber = detailGroup.First().MeterSalesNumber,
                    MeterStart = detailGroup.First().MeterStart,
                    NextDeliveryDate = detailGroup.First().NextDeliveryDate,
                    NonTankQuantity = detailGroup.First().NonTankQuantity,
                    PackagePlanID = detailGroup.First().PackagePlanID,
                    PackagePlanInvoiceDetail = detailGroup.First().PackagePlanInvoiceDetail,
                    PackagePlanProduct = detailGroup.First().PackagePlanProduct,
                    PackagePlanSale = detailGroup.First().PackagePlanSale,
                    PalletCylinders = detailGroup.First().PalletCylinders,
                    PARModified = detailGroup.First().PARModified,
                    PARNew = detailGroup.First().PARNew,
                    PAROriginal = detailGroup.First().PAROriginal,
                    PARReported = detailGroup.First().PARReported,
                    PrePayDetail = detailGroup.First().PrePayDetail,
                    PrePayQuantityAvailable = detailGroup.First().PrePayQuantityAvailable,
                    Price = detailGroup.First().Price,
                    PriceOverride = detailGroup.First().PriceOverride,
                    ProductCode = detailGroup.First().ProductCode,
                    ProductID = detailGroup.First().ProductID,
                    ProductSerialNumber = detailGroup.First().ProductSerialNumber,
                    PromotionGUID = detailGroup.First().PromotionGUID,
                    PurchaseOrderNumber = detailGroup.First().PurchaseOrderNumber,
                    quantity = detailGroup.Sum(d => d.Quantity),
                    RedemptionDetail1 = detailGroup.First().RedemptionDetail1,
                    RedemptionDetail2 = detailGroup.First().RedemptionDetail2,
                    RedemptionDetail3 = detailGroup.First().RedemptionDetail3,
                    RedemptionDetail4 = detailGroup.First().RedemptionDetail4,
                    RentalListItem = detailGroup.First().RentalListItem,
                    RentNumber = detailGroup.First().RentNumber,
                    ReturnCode = detailGroup.First().ReturnCode,
                    Returns = detailGroup.Sum(d => d.Returns),
                    RouteId = detailGroup.First().RouteId,
                    ScheduledStopID = detailGroup.First().ScheduledStopID,
                    SubProductDetail = detailGroup.First().SubProductDetail,
                    TaxAmount1 = detailGroup.Sum(d => d.TaxAmount1),
                    TaxAmount2 = detailGroup.Sum(d => d.TaxAmount2),
                    TaxAmount3 = detailGroup.Sum(d => d.TaxAmount3),
                    TaxAmount4 = detailGroup.Sum(d => d.TaxAmount4),
                    TaxAmount5 = detailGroup.Sum(d => d.TaxAmount5),
                    TaxAmount6 = detailGroup.Sum(d => d.TaxAmount6),
                    TaxCode = detailGroup.First().TaxCode,
                    TaxExemptAmount = detailGroup.Sum(d => d.TaxExemptAmount),
                    TotalTaxAmount = detailGroup.Sum(d => d.TotalTaxAmount),
                    TransactionInvoiceHeaderGuid = detailGroup.First().TransactionInvoiceHeaderGuid,
                    TransactionInvoiceHeaderID = detailGroup.First().TransactionInvoiceHeaderID,
                    Type = detailGroup.First().Type,
                    Weight = detailGroup.First().Weight
                }
                );
            // The query runs here, so each call builds new line objects, and each new line's
            // ProductID setter queries the database for its product.
            return query.ToList();
        }

        /// <summary>
        /// calls after load a order.
        /// </summary>
        public void ApplyDiscounts()
        {
            // Starting again from the recorded original price stops repeated calls from
            // compounding the discounts.
            Price = OriginalPriceBeforeDiscount ?? Price;
            OriginalPriceBeforeDiscount = Price;
            // The result depends on order. For example, 10.00 with 10 percent and then 1.00 off
            // gives 8.00, but in the reverse order it gives 8.10. Each step rounds away from zero
            // to the branch's price decimals and raises DetailChanged through the Price setter.
            foreach (TransactionInvoiceDetailDiscount discount in Discounts.OrderBy(d => d.DiscountType))
            {
                if (discount.DiscountPercent)
                {
                    Price = Math.Round(Price * (1 - (discount.DiscountAmount / 100)), DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero);
                }
                else //Flat amount offs
                {
                    Price = Math.Round(Price - discount.DiscountAmount, DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero);
                }
            }
        }
    }
}
