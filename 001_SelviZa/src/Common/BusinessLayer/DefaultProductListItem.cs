/*
 * Builds the line items an invoice screen shows for a customer stop, from four sources: the stop's
 * default products, price-list products from advanced pricing, delivery order details and
 * recurring charges. Each item wraps one Product. Setting ProductID looks that product up and
 * copies its code and description. Once an item has an InvoiceDetail, the setters for Quantity,
 * Price and GratisReasonID copy their values into it, and setting Quantity also reprices the item.
 * Each Load method therefore sets ProductID first, then hands the item to the invoice data, then
 * sets quantity and price in a fixed order. A static memory cache keeps each stop's default
 * product rows for five minutes for GetDefaultProduct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using Newtonsoft.Json;
using Microsoft.Extensions.Caching.Memory;

namespace SelviZa.Common.BusinessLayer
{
	/// <summary>
	/// Interface between Default Product Model and the Product Model
	/// </summary>
	public class DefaultProductListItem : IDefaultProductListItem
	{
		private long productID;
		/// <summary>
		/// Holds the looked-up Product and stays null until a lookup returns one; Product and
		/// QuantityDecimals read it directly.
		/// </summary>
		private Product product;
		private bool added;
		private string code;
		/// <summary>
		/// Holds the raw entered quantity; the Quantity getter subtracts any discount product
		/// quantity from it.
		/// </summary>
		private decimal quantity;
		private decimal price;
		private long? gratisReasonID;

		public long? DefaultProductID { get; set; }
		public long? DeliveryOrderDetailID { get; set; }

		/// <summary>
		/// Only the delivery-order Load assigns this, copying it from the order detail row; items
		/// from other sources keep Guid.Empty.
		/// </summary>
		public Guid GUID { get; set; } = Guid.Empty;
		/// <summary>
		/// This is set to true when the product is part of a delivery order
		/// </summary>
		public bool DeliveryOrderProduct { get; set; }

		/// <summary>
		/// Set Product ID, triggering a re-lookup of default data
		/// </summary>
		public long ProductID
		{
			get { return this.productID; }
			set
			{
				this.productID = value;
				this.SetProductInformation();
			}
		}

		private void SetProductInformation()
		{
			// The lookup only runs when no product is loaded or the ID has changed, which also
			// stops the re-entry caused by the Code setter below.
			if (this.product == null || this.product.ID != this.productID)
			{
				try
				{
					// An exception here is logged and not rethrown, so assigning ProductID does
					// not throw from a failed lookup.
					this.product = DataAccess.Database.Find<Product>(this.productID);
				}
				catch (Exception e)
				{
					Logging.SetupLogging().Error(LoggingType.Unknown, "Error setting ProductID in SetProductInformation", e, true);
				}

				if (this.product != null)
				{
					// The Code setter calls back into this method, but because product.ID now
					// equals productID that inner call returns at once. Setting Code never looks a
					// product up by code.
					this.Code = this.product.Code;
					this.Description = this.product.Description;
					
					// Keeps an attached invoice detail on the same product when ProductID changes
					// after the detail is attached.
					if (this.InvoiceDetail != null)
					{
						this.InvoiceDetail.ProductID = this.productID;
						this.InvoiceDetail.ProductCode = this.product.Code;
					}
				}
			}
		}

		/// <summary>
		/// true to include it; false to leave out
		/// </summary>
		public bool Added
		{
			get { return this.added; }
			set
			{
				this.added = value;
			}
		}
		/// <summary>
		/// Product Code
		/// </summary>
		public string Code
		{
			get { return this.code; }
			set
			{
				this.code = value;
				this.SetProductInformation();
			}
		}
		public decimal TopMeasurement { get; set; }
		public decimal BottomMeasurement { get; set; }
		/// <summary>
		/// will be set when invoice detail is set
		/// </summary>
		public string Description { get; set; }
		/// <summary>
		/// Quantity
		/// </summary>
		public decimal Quantity
		{
			// For example, a stored quantity of 10 with a discount product detail quantity of 2
			// reads back as 8, so reading back may not give the value that was set.
			get { return quantity - (InvoiceDetail != null && InvoiceDetail.DiscountProductDetail != null ? InvoiceDetail.DiscountProductDetail.Quantity : 0); }
			set
			{
				// The raw value is stored and mirrored to the detail before repricing, so
				// Pricing.Price sees the new quantity.
				this.quantity = value;
				if (this.InvoiceDetail != null)
				{
					this.InvoiceDetail.Quantity = value;
				}

				if (QuickEntryInvoice.Instance.CustomerInvoice != null)
				{
					// The price is recomputed only while a customer invoice is open on
					// QuickEntryInvoice. Otherwise it keeps its previous value.
					this.Price = Pricing.Price(this, QuickEntryInvoice.Instance.Customer, QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop);

					// need to recalc the Gratis Price if quantity changes
					if (InvoiceDetail?.OriginalPriceBeforeDiscount.HasValue == true)
						InvoiceDetail.OriginalPriceBeforeDiscount = Price;
				}

				if (InvoiceDetail != null && InvoiceDetail.PrePayDetail != null)
				{
					// A prepay detail with a non-zero quantity overrides the computed price with
					// the prepay price.
					if (!InvoiceDetail.PrePayDetail.Quantity.Equals(0))
					{
						this.Price = InvoiceDetail.PrePayDetail.Price;
					}
				}

                // This runs on every quantity change, whether or not an invoice is open.
                AdvancedPricing.CalculateDiscountPriceListGroupDiscounts(this.Product);
            }
		}
        /// <summary>
        /// Set by Default Product Discounts
        /// </summary>
        public decimal DefaultQuantity { get; set; }
        /// <summary>
        /// Price
        /// </summary>
        public decimal Price
		{
			get { return this.price; }
			set
			{
				// The Load methods sometimes assign the price field directly instead, to copy the
				// invoice detail's price without writing it back.
				this.price = value;
				if (this.InvoiceDetail != null)
				{
					this.InvoiceDetail.Price = value;
				}
			}
		}

		public long? GratisReasonID
		{
			get
			{
				return gratisReasonID;
			}
			set
			{
				gratisReasonID = value;
				if (InvoiceDetail != null)
				{
					InvoiceDetail.GratisReasonID = value;
				}
			}
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public DefaultProductListItem() { }

		/// <summary>
		/// Description
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Returns null until a product has been found and has supplied a description.
			return this.Description;
		}

				/// <summary>
				/// The last five delivery average
				/// </summary>
				public decimal Last5Quantity { get; set; }
				/// <summary>
				/// Should this price permanently replace the standard price on the default product
				/// </summary>
				public bool PermanentPriceChange { get; set; }
				/// <summary>
				/// Should this quantity permanently replace the standard quantity on the default product
				/// </summary>
				public bool PermanentQuantityChange { get; set; }
				/// <summary>
				/// Is this a price list default product
				/// </summary>
				public bool IsPriceListProduct { get; set; }
				public decimal OriginalOrderQuantity { get; set; }
				/// <summary>
				/// The setter is private, and only the delivery-order Load sets it, from the order
				/// detail row.
				/// </summary>
				public bool FixedPrice { get; private set; }
				public bool Remove { get; set; }
				/// <summary>
				/// Number of decimals allowed for the quantity of the product
				/// </summary>
				public int QuantityDecimals
				{
					get
					{
						// Reads the loaded product's setting.
						return this.product.QuantityDecimals;
					}
				}
				/// <summary>
				/// We need Product when we are a customer in default products and not yet created a quick entry item
				/// </summary>
				public Product Product
				{
					get { return this.product; }
				}

				/// <summary>
				/// Set by Partial Deliveries or Deliveries via Advanced Pricing Discount
				/// </summary>
				internal TransactionInvoiceDetail InvoiceDetail { get; set; }

		/// <summary>
		/// One cache is shared by all instances. Keys have the form
		/// defaultProducts_{customerStopID}.
		/// </summary>
		private static IMemoryCache cache = new MemoryCache(new MemoryCacheOptions());

        /// <summary>
        /// Loads the default products and price list products for a customer stop
        /// </summary>
        /// <param name="invoiceData"></param>
        /// <param name="customerStop"></param>
        /// <param name="clearQuantities"></param>
        /// <param name="deliveryOrder"></param>
        /// <returns></returns>
        public static List<DefaultProductListItem> Load(InvoiceDetailData invoiceData, CustomerStop customerStop, bool clearQuantities, bool deliveryOrder = false)
		{
			DefaultProductListItem listItem;
			List<DefaultProduct> query;
			List<DefaultProductListItem> results = new List<DefaultProductListItem>();

			// For a new customer created through the wizard, the product lists come from the new
			// customer's customer type, because the stop has no rows of its own.
			if (customerStop.ID == DataAccess.HandheldClassSettings.NewCustomerStopID && DataAccess.HandheldClassSettings.UseNewCustomerWizard)
			{
				// Only the first customer type with a matching code is used. With no match both
				// queries are skipped and the result is empty.
				var type = DataAccess.Database.Table<CustomerType>().Where(data => data.Code == QuickEntryNewCustomer.NewCustomer.CustomerTypeCode).ToList();
				if (type.Count > 0)
				{
					query = DataAccess.Database.Query<DefaultProduct>("Select ID, Quantity, Price, ProductID FROM CustomerTypeDefaultProduct WHERE CustomerTypeID = ?", new object[] { type[0].ID });
				}
				else
				{
					query = new List<DefaultProduct>();
				}

				foreach (var row in query)
				{
					listItem = new DefaultProductListItem();
					listItem.DefaultProductID = row.ID;
					// ProductID is set before Add so the product is already loaded when the
					// invoice data receives the item.
					listItem.ProductID = row.ProductID;
					if (invoiceData != null)
					{
						invoiceData.Add(listItem);
					}

					// Only an item that invoiceData gave an invoice detail through Add has its price
					// marked as overridden.
					if (listItem.InvoiceDetail != null)
						listItem.InvoiceDetail.PriceOverride = true;
					// Quantity is set after Price. While an invoice is open, the Quantity setter
					// reprices the item and replaces row.Price. With clearQuantities the quantity
					// stays 0 and the row price stands.
					listItem.Price = row.Price;
					listItem.DefaultQuantity = row.Quantity;
					if (!clearQuantities)
					{
						listItem.Quantity = row.Quantity;
					}
					results.Add(listItem);
				}


				// For each product with a ShowAsDefaultProduct advanced pricing detail of type
				// None, one row comes back with the largest quantity and lowest price, ordered by
				// the lowest detail ID. For example, details for one product with quantities 2 and
				// 5 and prices 3.00 and 2.50 give a single row of 5 at 2.50.
				var sql = @"SELECT MAX(d.Quantity) as Quantity, MIN(d.Price) AS Price, d.ProductID, MIN(d.ID) as orderidx 
 FROM AdvancedPricingDetail d 
 LEFT JOIN AdvancedPricing a ON a.ID = d.AdvancedPricingID 
 LEFT JOIN AdvancedPricingCustomerType c ON c.AdvancedPricingID = a.ID 
 WHERE d.ShowAsDefaultProduct AND a.Type = ? AND c.CustomerTypeID = ? GROUP BY d.ProductID 
 ORDER BY orderidx";

				if (type.Count > 0)
				{
					query = DataAccess.Database.Query<DefaultProduct>(sql, new object[] { DiscountType.None, type[0].ID });
				}
				else
				{
					query = new List<DefaultProduct>();
				}

				foreach (var row in query)
				{
					listItem = new DefaultProductListItem();
					// Zero marks an item that has no DefaultProduct row behind it.
					listItem.DefaultProductID = 0;
					listItem.ProductID = row.ProductID;
					listItem.DefaultQuantity = row.Quantity;
					listItem.IsPriceListProduct = true;

					if (listItem.Product != null)
					{
						if (!DataAccess.HandheldClassSettings.AllowDuplicateDefaultProducts)
						{
							// The Standard test is on the new item's product, not on the listed
							// one. A price-list product of another type is therefore kept even
							// when its product ID is already in the results.
							if (results.Find(data => data.ProductID == listItem.ProductID && listItem.Product.Type == ProductType.Standard) != null)
							{
								continue;
							}
						}

						if (invoiceData != null)
						{
							invoiceData.Add(listItem);
						}

						// When duplicates are allowed, a Standard product already in the list is
						// added with quantity 0, so its default quantity is not counted twice.
						if (clearQuantities || results.Find(data => data.ProductID == listItem.ProductID && listItem.Product.Type == ProductType.Standard) != null)
						{
							listItem.Quantity = 0;
						}
						else
						{
							listItem.Quantity = row.Quantity;
						}
						if (listItem.InvoiceDetail != null)
						{
							// Without an invoice detail, neither branch runs and the price is
							// whatever the Quantity setter left. This branch has no final
							// repricing loop.
							if (!listItem.InvoiceDetail.PriceOverride)
								listItem.Price = row.Price;
							else
							{
								listItem.price = listItem.InvoiceDetail.Price;
							}
						}

						results.Add(listItem);
					}
				}
			}
			else
			{
				// Default products are skipped for delivery orders only when the setting says so.
				// The repricing loop below still runs over whatever was collected.
				if (!deliveryOrder || !DataAccess.HandheldClassSettings.DontShowDefaultProductsOnDeliveryOrder)
				{
					query = DataAccess.Database.Table<DefaultProduct>().Where(item => item.CustomerStopID == customerStop.ID).OrderBy(item => item.Order).ToList();

					foreach (var row in query)
					{
						// Each row has its own try, so an exception on one row is logged and the
						// remaining rows still load.
						try
						{
							listItem = new DefaultProductListItem();
							listItem.DefaultProductID = row.ID;
							listItem.ProductID = row.ProductID;
							listItem.Last5Quantity = LastFiveDeliveries.GetAverage(customerStop.ID, row.ProductID);
							listItem.DefaultQuantity = row.Quantity;

							//Skip duplicated default products [Used StandardOnly to prevent removal of Promo Product if Standard already exists]
							if (DataAccess.HandheldClassSettings.AllowDuplicateDefaultProducts || results.Find(data => data.ProductID == listItem.ProductID && listItem.Product.Type == ProductType.Standard) == null)
							{
								if (invoiceData != null)
								{
									invoiceData.Add(listItem);
								}

								// The default quantity is skipped when quantities are cleared. It
								// is also skipped for a package-plan billing product on a stop
								// whose package plan was last billed inside today's route billing
								// window, including both ends of the window.
								var skipQuantity = clearQuantities;
								if (!clearQuantities)
								{
									if (DataAccess.BranchSettings.AllowPackagePlanBilling)
									{
										if (customerStop.PackagePlanID != null)
										{
											if (customerStop.PackagePlanLastBilledDate != null)
											{
												if (customerStop.PackagePlanLastBilledDate >= DataAccess.TodaysRouteSettings.PackagePlanBillingDateFrom && customerStop.PackagePlanLastBilledDate <= DataAccess.TodaysRouteSettings.PackagePlanBillingDateTo)
												{
													if (listItem.Product.PackagePlanBillingCode)
													{
														skipQuantity = true;
													}
												}
											}
										}
									}
								}

								if (!skipQuantity)
								{
									listItem.Quantity = row.Quantity;
								}

								if (listItem.InvoiceDetail != null)
								{
									if (!listItem.InvoiceDetail.PriceOverride)
									{
										// The row price is applied only when the quantity was
										// skipped. Otherwise the Quantity setter has already
										// priced the item.
										if (skipQuantity)
										{
											listItem.Price = row.Price;
										}
									}
									else
									{
										listItem.price = listItem.InvoiceDetail.Price;
									}
								}

								results.Add(listItem);
							}
						}
						catch (Exception ex)
						{
							Logging.SetupLogging().Error(LoggingType.Unknown, "Error setting up default product [ProductID " + row.ProductID.ToString() + "]", ex, true);
						}
					}

					var sql = @"SELECT MAX(d.Quantity) as Quantity, MIN(d.Price) AS Price, d.ProductID, MIN(d.ID) as orderidx 
 FROM AdvancedPricingDetail d 
 LEFT JOIN AdvancedPricing a ON a.ID = d.AdvancedPricingID 
 LEFT JOIN AdvancedPricingCustomer c ON c.AdvancedPricingID = a.ID 
 WHERE d.ShowAsDefaultProduct AND a.Type = ? AND c.CustomerStopID = ? GROUP BY d.ProductID 
 ORDER BY orderidx";

					// Same aggregation as the customer-type query, but keyed by the customer stop.
					query = DataAccess.Database.Query<DefaultProduct>(sql, new object[] { DiscountType.None, customerStop.ID });

					foreach (var row in query)
					{
						listItem = new DefaultProductListItem();
						listItem.DefaultProductID = 0;
						listItem.ProductID = row.ProductID;
						listItem.Last5Quantity = LastFiveDeliveries.GetAverage(customerStop.ID, row.ProductID);
						listItem.DefaultQuantity = row.Quantity;
						listItem.IsPriceListProduct = true;

						if (listItem.Product != null)
						{
							//Skip duplicated default products
							if (!DataAccess.HandheldClassSettings.AllowDuplicateDefaultProducts)
							{
								if (results.Find(data => data.ProductID == listItem.ProductID && listItem.Product.Type == ProductType.Standard) != null)
								{
									continue;
								}
							}
							if (invoiceData != null)
							{
								invoiceData.Add(listItem);
							}

							if (clearQuantities || results.Find(data => data.ProductID == listItem.ProductID && listItem.Product.Type == ProductType.Standard) != null)
							{
								listItem.Quantity = 0;
							}
							else
							{
								listItem.Quantity = row.Quantity;
							}
							if (listItem.InvoiceDetail != null)
							{
								if (!listItem.InvoiceDetail.PriceOverride)
								{
									listItem.Price = row.Price;
								}
								else
								{
									listItem.price = listItem.InvoiceDetail.Price;
								}
							}

							results.Add(listItem);
						}
					}
				}

				// Every collected item is repriced here for the stop's customer. This replaces the
				// row prices and invoice-detail prices set above, and the setter mirrors the new
				// price into any invoice detail.
				var customer = DataAccess.Database.Find<Customer>(customerStop.CustomerID);
				foreach (DefaultProductListItem dp in results)
				{
					dp.Price = Pricing.Price(dp, customer, customerStop);
				}
			}

			return results;
		}
		/// <summary>
		/// Finds a default product of the customer stop by its ID, or else by its product ID.
		/// The default products of a customer stop are cached for five minutes.
		/// </summary>
		/// <param name="customerStopID"></param>
		/// <param name="defaultProductID"></param>
		/// <param name="productID"></param>
		/// <returns></returns>
		public static DefaultProduct GetDefaultProduct(long customerStopID, long? defaultProductID = null, long? productID = null)
		{
      DefaultProduct returnValue = null;
      // One list per customer stop is cached, so later calls for the same stop filter in memory
      // instead of querying.
      var cachedValue = cache.TryGetValue(String.Format("defaultProducts_{0}", customerStopID), out var cached);
      List<DefaultProduct> defaultProducts;
      if (!cachedValue)
      {
        defaultProducts = DataAccess.Database.Table<DefaultProduct>().Where(d => d.CustomerStopID == customerStopID).ToList();
        // The expiration is absolute, five minutes after the list was filled. DefaultProduct
        // changes made within that time are not seen.
        cache.Set(String.Format("defaultProducts_{0}", customerStopID), defaultProducts, DateTimeOffset.Now.AddMinutes(5));
      }
      else
      {
        defaultProducts = cached as List<DefaultProduct>;
      }
      
			// defaultProductID takes precedence over productID. When both are null nothing matches
			// and null is returned.
			if (defaultProductID.HasValue)
			{
        returnValue = defaultProducts.FirstOrDefault(d => d.ID == defaultProductID);
      }
			else
			{
        returnValue = defaultProducts.FirstOrDefault(d => d.ProductID == productID);
      }

      return returnValue;
		}
		/// <summary>
		/// This is used from the delivery order screen
		/// </summary>
		/// <param name="invoiceDetail"></param>
		/// <param name="order"></param>
		/// <param name="clearQuantities"></param>
		/// <returns></returns>
		public static List<DefaultProductListItem> Load(InvoiceDetailData invoiceDetail, DeliveryOrder order, bool clearQuantities)
		{
			var results = new List<DefaultProductListItem>();

			// Each detail line of the delivery order becomes one item.
			var orderDetails = DataAccess.Database.Table<DeliveryOrderDetail>().Where(item => item.DeliveryOrderID == order.ID).ToList();
			DefaultProductListItem listItem;

			foreach (var row in orderDetails)
			{
				listItem = new DefaultProductListItem();
				listItem.DeliveryOrderProduct = true;
				listItem.DeliveryOrderDetailID = row.ID;
				listItem.ProductID = row.ProductID;
				listItem.GratisReasonID = row.GratisReasonID;

				// Last5Quantity is 0 when no customer invoice is open, because the stop comes from
				// that invoice.
				listItem.Last5Quantity = QuickEntryInvoice.Instance.CustomerInvoice != null ? LastFiveDeliveries.GetAverage(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID, row.ProductID) : 0;
				listItem.OriginalOrderQuantity = row.Quantity;
				listItem.FixedPrice = row.FixedPrice;
				listItem.GUID = row.GUID;
				// A fixed price is applied before the quantity is set.
				if (listItem.FixedPrice)
				{
					listItem.Price = row.Price;
				}

				if (listItem.Product != null)
				{
					// Only Standard products are passed to the invoice data, so other product
					// types never get an invoice detail here.
					if (invoiceDetail != null && listItem.Product.Type == ProductType.Standard)
					{
						invoiceDetail.Add(listItem);
					}

					if (!clearQuantities)
					{
						// IgnoreSubProduct is raised only while the quantity is assigned and is
						// cleared right after.
						if (listItem.InvoiceDetail != null)
							listItem.InvoiceDetail.IgnoreSubProduct = true;

						listItem.Quantity = row.Quantity;

						if (listItem.InvoiceDetail != null)
							listItem.InvoiceDetail.IgnoreSubProduct = false;
					}

					// The order's price is used unless the invoice detail already has an
					// overridden price. The override flag then follows the detail's FixedPrice, so
					// only fixed-price lines stay locked.
					if (listItem.InvoiceDetail == null || !listItem.InvoiceDetail.PriceOverride)
					{
						listItem.Price = row.Price;

						if (listItem.InvoiceDetail != null)
							listItem.InvoiceDetail.PriceOverride = row.FixedPrice;
					}
					else
					{
						listItem.price = listItem.InvoiceDetail.Price;
					}

					results.Add(listItem);
				}
			}

			return results;
		}
		/// <summary>
		/// Grabs all the recuring charges for the account
		/// </summary>
		/// <param name="invoiceDetail"></param>
		/// <param name="customerStop"></param>
		/// <returns></returns>
		internal static List<DefaultProductListItem> LoadRecurringCharges(InvoiceDetailData invoiceDetail, CustomerStop customerStop)
		{
			var results = new List<DefaultProductListItem>();

			// Recurring charges are read for the stop and turned into items in the same way as
			// default products.
			var recurringCharges = DataAccess.Database.Table<RecurringCharge>().Where(item => item.CustomerStopID == customerStop.ID).ToList();
			DefaultProductListItem listItem;
			// If the customer is not found, no charges are loaded and the list is empty.
			var customer = Customer.Get(customerStop.CustomerID);
			if (customer != null)
			{
				foreach (var row in recurringCharges)
				{
					// Charges marked ExcludeSuspendedAccounts are left out for suspended
					// customers. When the branch waives charges for hold service, every charge is
					// left out for a customer on hold.
					if (customer.Suspended && row.ExcludeSuspendedAccounts)
						continue;

					if (DataAccess.BranchSettings.WaiveRecurringChargeForHoldService && customer.HoldService)
						continue;

					listItem = new DefaultProductListItem();
					// For recurring charges, DefaultProductID holds the recurring charge's ID.
					listItem.DefaultProductID = row.ID;
					listItem.ProductID = row.ProductID;
					listItem.Last5Quantity = 0;

					if (invoiceDetail != null)
					{
						invoiceDetail.Add(listItem);
					}

					// The quantity is set before the price, so the charge's own price below
					// replaces whatever the Quantity setter computed.
					listItem.Quantity = row.Quantity;

					if (listItem.InvoiceDetail == null || !listItem.InvoiceDetail.PriceOverride)
					{
						// Without an invoice detail (invoiceDetail null) the item takes the
						// charge's price too.
						listItem.Price = row.Price;
						if (listItem.InvoiceDetail != null)
							listItem.InvoiceDetail.PriceOverride = true;
					}
					else
					{
						listItem.price = listItem.InvoiceDetail.Price;
					}

					results.Add(listItem);
				}
			}

			return results;
		}
	}
}
