using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using System.Collections.Generic;
using System.Linq;

namespace SelviZa.Common.DataLayer.Data
{
	public partial class AdvancedPricing
	{
		/// <summary>
		/// The list's quantity tier for a quantity: the first whose QuantityTo reaches it, else the
		/// highest, as with the quantity price tiers; null when the list has none.
		/// </summary>
		private static AdvancedPricingQuantityDiscount GetQuantityDiscount(AdvancedPricing list, decimal quantity)
		{
			List<AdvancedPricingQuantityDiscount> tiers = DataAccess.Database.Table<AdvancedPricingQuantityDiscount>().Where(d => d.AdvancedPricingID == list.ID).OrderBy(d => d.QuantityTo).ToList();
			return tiers.FirstOrDefault(d => quantity <= d.QuantityTo) ?? tiers.LastOrDefault();
		}

		/// <summary>
		/// By-line discount lists: the price before the lists less the tier's discount for the
		/// line's quantity (a percentage or an amount, by the list's type). False without an open
		/// invoice, or when no by-line list of its stop covers the product or the list has no tier.
		/// </summary>
		internal static bool GetQualifiedPrice(Product product, decimal quantity, decimal originalPrice, ref decimal price)
		{
			AdvancedPricing list = QuickEntryInvoice.Instance.CustomerInvoice == null ? null : GetQualifiedList(product);
			AdvancedPricingQuantityDiscount tier = list != null && list.DiscountByLineItem ? GetQuantityDiscount(list, quantity) : null;
			if (tier == null)
				return false;
			price = list.Type == DiscountType.Percent ? originalPrice * (1 - tier.DiscountAmount / 100) : originalPrice - tier.DiscountAmount;
			return true;
		}

		/// <summary>
		/// Group discount lists: the tier for the quantity of all the qualifying lines becomes each
		/// line's group-quantity discount, replacing the one before. False when the list is by line
		/// or has no tier.
		/// </summary>
		private static bool SetDisountPriceListDiscountPrice(AdvancedPricing qualifiedList, List<TransactionInvoiceDetail> details, decimal invoiceQuantity)
		{
			AdvancedPricingQuantityDiscount tier = qualifiedList.DiscountByLineItem ? null : GetQuantityDiscount(qualifiedList, invoiceQuantity);
			foreach (TransactionInvoiceDetail detail in details)
			{
				bool removed = detail.Discounts.RemoveAll(d => d.DiscountType == InvoiceDetailDiscountType.GroupQuantity) > 0;
				if (tier != null)
					detail.Discounts.Add(new TransactionInvoiceDetailDiscount { DiscountType = InvoiceDetailDiscountType.GroupQuantity, DiscountAmount = tier.DiscountAmount, DiscountPercent = qualifiedList.Type == DiscountType.Percent });
				if (tier != null || removed)
					detail.ApplyDiscounts();
			}
			return tier != null;
		}
	}
}
