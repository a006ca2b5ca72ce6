/*
 * Holds the branch's settings in a single SQLite row. Most properties are stored columns, and the
 * members marked Ignore are derived at read time. The aging getters build six date buckets, either
 * counted back in days from AgingDate or taken from stored period dates when AgingByPeriod is set.
 * Bucket 1 is open toward the future and bucket 6 toward the past. QuantityDecimals checks its
 * caller through the stack trace. PaymentLabel resolves a numbered label property by reflection.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using SQLite;
using System;
using System.Diagnostics;
using System.Reflection;

namespace SelviZa.Common.DataLayer.Data
{
	/// <summary>
	/// Branch Model Object.
	/// Represents a single record in the Branch table
	/// </summary>
	public class Branch : IData
	{
		/// <summary>
		/// Backing store for QuantityDecimals, so the setter stays unrestricted while the getter
		/// checks its caller.
		/// </summary>
		private int quantityDecimals;

		#region Properties that come from the web service (even if they are not read)

		[SQLite.PrimaryKey, SQLite.AutoIncrement]
		public long ID { get; set; }
		public string Code { get; set; }
		public string CICode { get; set; }
		public string DORTADORMessageCenterKey { get; set; }
		public string Name { get; set; }
		public string Phone { get; set; }
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string ZIP { get; set; }
		public string PointsLabel { get; set; }
		public bool ShowTaxAuthorityBreakdownOnInvoice { get; set; }
		public decimal ExchangeRate { get; set; }
		public string PrimaryCurrency { get; set; }
		public string SecondaryCurrency { get; set; }
		public bool HidePriceInformationOnQuickEntry { get; set; }
		public string WarehouseLocationName { get; set; }
		public string WarehouseLocationAddress1 { get; set; }
		public string WarehouseLocationAddress2 { get; set; }
		public string WarehouseLocationCity { get; set; }
		public string WarehouseLocationState { get; set; }
		public string WarehouseLocationZIP { get; set; }
		public string WarehouseLocationLongitude { get; set; }
		public string WarehouseLocationLatitude { get; set; }
		public bool AllowInstalltionOfDirtyEquipment { get; set; }
		public bool AlwaysUseDeliveryOrderPrice { get; set; }

		public int QuantityDecimals
		{
			get
			{
				// Frame 1 is the method that called this getter. Reads are allowed from Product,
				// ExtensionMethods, the reflection frames named below, or when the declaring type
				// is null; any other caller gets an exception.
				Type callingClass = new StackTrace().GetFrame(1).GetMethod().DeclaringType;
				if (callingClass != null && callingClass.Name != nameof(Product) && callingClass.Name != nameof(ExtensionMethods) && callingClass.Name != "RuntimeMethodHandle" && callingClass.Name != "RuntimePropertyInfo" && callingClass.Name != "MethodBaseInvoker")
				{
					throw new Exception("Branch's QuantityDecimals getter shouldn't be called directly. Please use the Product's QuantityDecimals method as it will return the proper value.");
				}

				return quantityDecimals;
			}
			set { quantityDecimals = value; }
		}

		public int PriceDecimals { get; set; }
		public bool UseGlobalPricelists { get; set; }
		public bool ScanCouponPayments { get; set; }
		public bool ShowSecondaryProductCode { get; set; }
		public bool AllowPrepayCreditForGratisSales { get; set; }
		public string AgingLabel1 { get; set; }
		public string AgingLabel2 { get; set; }
		public string AgingLabel3 { get; set; }
		public string AgingLabel4 { get; set; }
		public string AgingLabel5 { get; set; }
		public string AgingLabel6 { get; set; }
		public bool AllowDriverToSelectMorningCardDate { get; set; }
		public bool AllowStockTake { get; set; }
		public bool AxonModule { get; set; }
		public long? RoundingProductId { get; set; }
		public decimal RoundToValue { get; set; }
		public string TaxCategoryLabelA { get; set; }
		public string TaxCategoryLabelB { get; set; }
		public string TaxCategoryLabelC { get; set; }
		public string TaxCategoryLabelD { get; set; }
		public string InvoiceNumberMask { get; set; }
		public bool SalesTaxInclusive { get; set; }
		public bool AssetScanningModule { get; set; }
		public bool EnhancedInventoryModule { get; set; }
		public bool UseProductCategories { get; set; }
		public string DefaultCountryCode { get; set; } = "";
		public bool AddExtraToAccountNumberOnInvoice { get; set; }
		public string DOTNumber { get; set; }
		public string HazmatReportProductDescription { get; set; }
		public string EmergencyPhoneNumber { get; set; }
		public bool SaveAsBaseRelationOnInvoice { get; set; }
		public string DefaultAdvancedPricingListCode { get; set; } = "";
		public string ReleaseCode { get; set; } = "";
		public bool SelectWarehouseForLoads { get; set; }
		public bool AllowSetupOfNewPackagePlans { get; set; }
		public bool CreateDefaultProductsForPackagePlans { get; set; }
		public bool AllowPackagePlanBilling { get; set; }
		public bool BillRecurringChargesOnHandheld { get; set; }
		public RecurringChargeBillingType RecurringChargeBillingType { get; set; }
		public bool WaiveRecurringChargeForHoldService { get; set; }
		public bool UseProductDescriptionForRent { get; set; }
		public bool PARModule { get; set; }
		public bool UseAdditionalAccountNumber { get; set; }
		public bool UseCustomPricing { get; set; }
		public string DefaultProductGroup { get; set; }
		public bool UseDeliveryTicketNumberAsInvoiceNumber { get; set; }
		public string PaymentLabel1 { get; set; }
		public string PaymentLabel2 { get; set; }
		public string PaymentLabel3 { get; set; }
		public string PaymentLabel4 { get; set; }
		public string PaymentLabel5 { get; set; }
		public string PaymentLabel6 { get; set; }
		public string PaymentLabel7 { get; set; }
		public string PaymentLabel8 { get; set; }
		public string PaymentLabel9 { get; set; }
		public int AgingDaysLevel1 { get; set; }
		public int AgingDaysLevel2 { get; set; }
		public int AgingDaysLevel3 { get; set; }
		public int AgingDaysLevel4 { get; set; }
		public int AgingDaysLevel5 { get; set; }
		public DateTime? CurrentPeriodEndDate { get; set; }
		public DateTime AgingDateFrom1 { get; set; }
		public DateTime AgingDateTo1 { get; set; }
		public DateTime AgingDateFrom2 { get; set; }
		public DateTime AgingDateTo2 { get; set; }
		public DateTime AgingDateFrom3 { get; set; }
		public DateTime AgingDateTo3 { get; set; }
		public DateTime AgingDateFrom4 { get; set; }
		public DateTime AgingDateTo4 { get; set; }
		public DateTime AgingDateFrom5 { get; set; }
		public DateTime AgingDateTo5 { get; set; }
		public DateTime AgingDateFrom6 { get; set; }
		public DateTime AgingDateTo6 { get; set; }
		public bool AgingByPeriod { get; set; }
		/// <summary>
		/// Ignore keeps this computed value out of the table.
		/// </summary>
		[Ignore]
		public DateTime AgingDate
		{
			get
			{
				// This reads the global DataAccess.BranchSettings, not this instance. If the
				// current time is past the period end, the period end is used, so aging stops
				// advancing until the period moves. The time of day is then dropped.
				DateTime date = DataAccess.BranchSettings.CurrentPeriodEndDate != null && DateHelper.CurrentTime > DataAccess.BranchSettings.CurrentPeriodEndDate.Value ? DataAccess.BranchSettings.CurrentPeriodEndDate.Value : DateHelper.CurrentTime;
				return date.Date;
			}
		}
		[Ignore]
		//To accomodate credits and unapplied payments from the future, instead of using DateTime.Now for level 1, its date is always the last date possible and thus will include all records from today and in the future
		public DateTime AgingLevel1DateTo { get { return DateTime.MaxValue.Date; } }
		[Ignore]
		public DateTime AgingLevel1DateFrom
		{
			get
			{
				// Day mode: with AgingDaysLevel1 = 30 and aging day D, bucket 1 runs from D-30 up
				// to the open end.
				if (AgingByPeriod == false)
				{
					DateTime date = AgingDate;
					return date.AddDays(-AgingDaysLevel1).Date;
				}
				return AgingDateFrom1;
			}
		}
		[Ignore]
		public DateTime AgingLevel2DateTo
		{
			get
			{
				if (AgingByPeriod == false)
				{
					DateTime date = AgingDate;
					// Each bucket's end is one day before the next-newer bucket's start. With
					// AgingDaysLevel1 = 30 and AgingDaysLevel2 = 60, bucket 2 covers D-60 through
					// D-31.
					return date.AddDays(-AgingDaysLevel1 - 1).Date;
				}
				return AgingDateTo2;
			}
		}
		[Ignore]
		public DateTime AgingLevel2DateFrom
		{
			get
			{
				if (AgingByPeriod == false)
				{
					DateTime date = AgingDate;
					return date.AddDays(-AgingDaysLevel2).Date;
				}
				return AgingDateFrom2;
			}
		}
		[Ignore]
		public DateTime AgingLevel3DateTo
		{
			get
			{
				if (AgingByPeriod == false)
				{
					DateTime date = AgingDate;
					// With AgingDaysLevel2 = 60, bucket 3 ends at D-61, the day before bucket 2
					// begins.
					return date.AddDays(-AgingDaysLevel2 - 1).Date;
				}
				return AgingDateTo3;
			}
		}
		[Ignore]
		public DateTime AgingLevel3DateFrom
		{
			get
			{
				if (AgingByPeriod == false)
				{
					DateTime date = AgingDate;
					// The level 3 day count sets bucket 3's start, so with 90 days bucket 3 covers
					// D-90 through D-61.
					return date.AddDays(-AgingDaysLevel3).Date;
				}
				return AgingDateFrom3;
			}
		}
		[Ignore]
		public DateTime AgingLevel4DateTo
		{
			get
			{
				if (AgingByPeriod == false)
				{
					DateTime date = AgingDate;
					// Bucket 4 ends the day before bucket 3 starts, for example D-91 when
					// AgingDaysLevel3 = 90.
					return date.AddDays(-AgingDaysLevel3 - 1).Date;
				}
				return AgingDateTo4;
			}
		}
		[Ignore]
		public DateTime AgingLevel4DateFrom
		{
			get
			{
				if (AgingByPeriod == false)
				{
					DateTime date = AgingDate;
					// Bucket 4 starts at AgingDate minus AgingDaysLevel4 days, or at
					// AgingDateFrom4 in period mode.
					return date.AddDays(-AgingDaysLevel4).Date;
				}
				return AgingDateFrom4;
			}
		}
		[Ignore]
		public DateTime AgingLevel5DateTo
		{
			get
			{
				if (AgingByPeriod == false)
				{
					DateTime date = AgingDate;
					// Bucket 5 ends one day before bucket 4 starts.
					return date.AddDays(-AgingDaysLevel4 - 1).Date;
				}
				return AgingDateTo5;
			}
		}
		[Ignore]
		public DateTime AgingLevel5DateFrom
		{
			get
			{
				if (AgingByPeriod == false)
				{
					DateTime date = AgingDate;
					// Bucket 5 starts at AgingDate minus AgingDaysLevel5 days, or at
					// AgingDateFrom5 in period mode.
					return date.AddDays(-AgingDaysLevel5).Date;
				}
				return AgingDateFrom5;
			}
		}
		[Ignore]
		public DateTime AgingLevel6DateTo
		{
			get
			{
				if (AgingByPeriod == false)
				{
					DateTime date = AgingDate;
					// Bucket 6 ends one day before bucket 5 starts. Its start is fixed at
					// DateTime.MinValue, so all older records land in it.
					return date.AddDays(-AgingDaysLevel5 - 1).Date;
				}
				return AgingDateTo6;
			}
		}
		[Ignore]
		public DateTime AgingLevel6DateFrom { get { return DateTime.MinValue.Date; } }
		public string CurrentMessage { get; set; }
		public string PastDueMessage { get; set; }
		public string OverLimitMessage { get; set; }
		public string HoldServiceMessage { get; set; }
		public string ReturnedCheckMessage { get; set; }
		public string CODMessage { get; set; }
		public bool ApplyUnappliedCreditsToOldestBalanceForAging { get; set; }
		public bool ApplyInvoicesWithNegativeTotalsToOldestBalanceForAging { get; set; }
		public bool SeparateProratedRentAmounts { get; set; }
		public string BranchNumber { get; set; }
		public string ProratedRentDescriptioon { get; set; }
		public bool BlockRentOnDeliveryOrders { get; set; }
		public bool HideLifeSaverButton { get; set; }
		public bool RequireCreditCardCVV { get; set; }
		public bool RequireCreditCardZip { get; set; }
		public bool RequireAddressForOneTimeCreditCardCharge { get; set; }
		public bool BlockEditingDefaultProductsForPackagePlanCustomers { get; set; }
		public bool EquipmentPartsInventoryTracking { get; set; }
		public bool StatementBilledRent { get; set; }
		public bool ProrateRent { get; set; }
		public bool RoundTotal { get; set; }
		#endregion

		#region Properties that do NOT come from the web service

		/// <summary>
		/// paymentIndex is zero-based: 0 reads PaymentLabel1 and 8 reads PaymentLabel9. Any index
		/// outside that range finds no property and returns "".
		/// </summary>
		public string PaymentLabel(int paymentIndex)
		{
			string label = "";
			PropertyInfo paymentLabel = GetType().GetProperty("PaymentLabel" + (paymentIndex + 1).ToString());
			if (paymentLabel != null)
			{
				try
				{
					// A null label makes ToString throw, and the catch turns that into "".
					label = paymentLabel.GetValue(this, null).ToString();
				}
				catch
				{
					label = "";
				}
			}

			return label;
		}
		public string PaymentLabel(PaymentType type)
		{
			string label = "";
			// The enum's integer value is used as the suffix as it is, with no +1. A null label is
			// not caught here.
			PropertyInfo paymentLabel = GetType().GetProperty("PaymentLabel" + ((int)type).ToString());
			if (paymentLabel != null)
			{
				label = paymentLabel.GetValue(this, null).ToString();
			}

			return label;
		}

		[Ignore]
		public int TotalsDecimals
		{
			get
			{
				// Totals use 2 decimals whenever prices use 2 or more, and 0 otherwise. For
				// example, PriceDecimals 3 gives 2 and PriceDecimals 1 gives 0.
				return PriceDecimals >= 2 ? 2 : 0;
			}
		}
		#endregion
	}
}
