/*
 * Applies group-based discount price lists to the current quick-entry invoice.
 * CalculateDiscountPriceListGroupDiscounts does work only when the
 * DataAccess.UseDiscountPriceListsByGroup flag is set and a customer invoice exists. It then runs
 * SetDisountPriceListDiscountPrice either for one product or for the product on every sale or
 * forward-sale line. That method takes the first list linked to the current customer stop that has
 * a discount type and covers the product. It filters the invoice lines that list may reprice and
 * passes them, with their summed quantity, to the three-argument overload. Database and pricing
 * errors are logged and reported as no price set.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviZa.Common.DataLayer.Data
{
	public partial class AdvancedPricing : IData
	{
		[SQLite.PrimaryKey, AutoIncrement]
		public long ID { get; set; }
		public string Code { get; set; }
		public string Description { get; set; } = "";
		[Indexed]
		public DiscountType Type { get; set; }
		public bool DiscountByLineItem { get; set; }


		internal static void CalculateDiscountPriceListGroupDiscounts(Product product = null)
		{
			if (DataAccess.UseDiscountPriceListsByGroup && QuickEntryInvoice.Instance.CustomerInvoice != null)
			{
				if (product == null)
				{
					// The header's sale type decides which line collection is scanned. Each line
					// starts a full pass for its product, so a product on several lines is
					// processed once per line.
					foreach (TransactionInvoiceDetail detail in SaleType.Sale == QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType ? QuickEntryInvoice.Instance.CustomerInvoice.AllSaleDetails : QuickEntryInvoice.Instance.CustomerInvoice.AllForwardSaleDetails)
					{
						SetDisountPriceListDiscountPrice(detail.Product);
					}
				}
				else
				{
					SetDisountPriceListDiscountPrice(product);
				}
			}
		}
		private static List<TransactionInvoiceDetail> GetQualifiedDetails(AdvancedPricing qualifiedList, List<TransactionInvoiceDetail> details, Product product)
		{
			List<TransactionInvoiceDetail> acceptedList = new List<TransactionInvoiceDetail>();
			// A null list, an empty line list or a null product gives an empty result, which the
			// caller sees as a zero quantity.
			if (qualifiedList != null && details.Count > 0 && product != null)
			{
				AdvancedPricingDetail[] discountItems = DataAccess.Database.Table<AdvancedPricingDetail>().Where(d => d.AdvancedPricingID == qualifiedList.ID).ToArray();

				// Lines are matched with the same three code rules as ListContainsProduct, but the
				// class code is read through the line's Product.ProductClass.
				acceptedList.AddRange(details.Where(d =>
					//Cannot be already gratised
					d.GratisReasonID.HasValue == false && 
					//Cannot be price override from quick entry
					d.FixedPrice == false && d.PriceOverride == false &&
					//Must qualify for product list
					discountItems.Any(item => (item.Type == ItemDiscountType.Product && item.Code == d.ProductCode) || (item.Type == ItemDiscountType.ProductClass && item.Code == d.Product.ProductClass.Code) || (item.Type == ItemDiscountType.ProductGroup && item.Code == d.Product.ProductGroupCode))));

			}
			return acceptedList;
		}



		private static bool SetDisountPriceListDiscountPrice(Product product)
		{
			bool didSetPrice = false;
			try
			{
				List<TransactionInvoiceDetail> invoiceDetails = SaleType.Sale == QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType ? QuickEntryInvoice.Instance.CustomerInvoice.AllSaleDetails : QuickEntryInvoice.Instance.CustomerInvoice.AllForwardSaleDetails;
				
				AdvancedPricing qualifiedList = GetQualifiedList(product);
				List<TransactionInvoiceDetail> acceptedDetails = GetQualifiedDetails(qualifiedList, invoiceDetails, product);
				// For example, accepted lines with quantities 2 and 3 give 5. A sum of 0 or less
				// leaves prices untouched and the method returns false.
				decimal invoiceQuantity = acceptedDetails.Sum(d => d.Quantity);
				if (invoiceQuantity > 0)
				{
					didSetPrice = SetDisountPriceListDiscountPrice(qualifiedList, acceptedDetails, invoiceQuantity);
				}
			}
			catch (Exception ex)
			{
				Logging.SetupLogging().Error(LoggingType.Error, "Error setting discount price list price", ex);
			}
			return didSetPrice;
		}
		private static AdvancedPricing GetQualifiedList(Product product)
		{
			AdvancedPricing qualifiedList = null;
			if (product != null)
			{
				AdvancedPricingCustomer[] itemsForCustomer = DataAccess.Database.Table<AdvancedPricingCustomer>().Where(d => d.CustomerStopID == QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID).ToArray();
				// Links are tried in the order the query returns them, and the loop stops at the
				// first list that has a discount type and contains the product.
				for (int i = 0; qualifiedList == null && i < itemsForCustomer.Length; i++)
				{
					AdvancedPricing pricingList = DataAccess.Database.Find<AdvancedPricing>(itemsForCustomer[i].AdvancedPricingID);
					if (pricingList.Type != DiscountType.None && ListContainsProduct(pricingList, product))
					{
						qualifiedList = pricingList;
					}
				}
			}
			return qualifiedList;
		}
		private static bool ListContainsProduct(AdvancedPricing priceList, Product product)
		{
			bool containsProduct = false;
			if (priceList != null && product != null)
			{
				try
				{
					// A detail row matches on exact product code, product class code or product
					// group code, and any one of these is enough.
					containsProduct = DataAccess.Database.Table<AdvancedPricingDetail>().Any(d => d.AdvancedPricingID == priceList.ID && ((d.Type == ItemDiscountType.Product && d.Code == product.Code) || (d.Type == ItemDiscountType.ProductClass && d.Code == product.ProductClassCode) || (d.Type == ItemDiscountType.ProductGroup && d.Code == product.ProductGroupCode)));
				}
				catch (Exception ex)
				{
					Logging.SetupLogging().Error(LoggingType.Error, "Error determing DiscountPriceList ListContainsProduct value", ex);
				}
			}
			return containsProduct;
		}

	}
}
