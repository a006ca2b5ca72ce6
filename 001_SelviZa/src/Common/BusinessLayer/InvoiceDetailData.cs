using System;
using System.Linq;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using System.Collections.Generic;
using SelviZa.BusinessLayer;
using SelviZa.Presentation;

namespace SelviZa.Common.BusinessLayer
{
	public class InvoiceDetailData
	{
		public Invoice Invoice { get; private set; }
		/// <summary>
		/// Clocked wins if any entry is clocked. Simulated is returned only when every entry is
		/// simulated. An empty list, or simulated entries mixed with other statuses, gives
		/// NotClocked.
		/// </summary>
		public WorkTimeClockStatus WorkTimeStatus
		{
			get
			{
				var result = WorkTimeClockStatus.NotClocked;
				if (WorkTime.Any(d => d.Status == WorkTimeClockStatus.Clocked))
				{
					result = WorkTimeClockStatus.Clocked;
				}
				else if (WorkTime.Count > 0)
				{
					if (WorkTime.All(d => d.Status == WorkTimeClockStatus.Simulated))
					{
						result = WorkTimeClockStatus.Simulated;
					}
				}
				return result;
			}
		}

		private bool removeRents;

		//These fields are only set up the CurrentStop is not null and we are processingan active customer invoice
		public CustomerStop CustomerStop { get; private set; }
		public ScheduledStop ScheduledStop { get; private set; }
		

		public SalesTaxCode SalesTaxCode { get; private set; }

		//This is valid when entering an invoice from delivery orders when ScheduledStop != null
		public bool PreventModification
		{
			get
			{
				return ScheduledStop != null && ScheduledStop.DeliveryOrder != null && ScheduledStop.DeliveryOrder.PreventModificaiton;
			}
		}

		//This is valid when entering an invoice from delivery orders when ScheduledStop != null
		public bool AllowQuantityModification
		{
			get
			{
				return ScheduledStop != null && ScheduledStop.DeliveryOrder != null && ScheduledStop.DeliveryOrder.AllowQuantityModification;
			}
		}

		public bool RequireSignature
		{
			get
			{
				return CustomerStop.SignatureRequired || (ScheduledStop != null && ScheduledStop.RequireSignature);
			}
		}

		public bool RequirePhoto
		{
			get
			{
				return ScheduledStop != null && ScheduledStop.RequirePhoto;
			}
		}

		public List<TransactionInvoiceDetail> Details = new List<TransactionInvoiceDetail>();

		//Customer Deposit balance calculations
		public List<CustomerDepositListItem> DepositListItems = new List<CustomerDepositListItem>();

		//Monthly Instllment Rental Billing tracking
		public List<Equipment> RentEquipment = new List<Equipment>();

		//These items will only be populated on ScheduledStops where ScheduledStop.DeliverOrderID has a value.
		public List<DefaultProductListItem> DefaultProducts = new List<DefaultProductListItem>();
		public List<DefaultProductListItem> RemovedDefaultProducts = new List<DefaultProductListItem>();

		//If a PAR did not occur on a previous stop during an exclusion interval period, this list
		//may contain items for this invoice.
		public List<PAR> PARItems = new List<PAR>();

		//Any equipment that is associated to this customer both to this stop and returned to 
		//the telltale truck status as part of this invoice.
		public List<CustomerEquipmentListItem> CustomerEquipment = new List<CustomerEquipmentListItem>();

		//Record of any equipment change that occured on this stop.
		public List<CustomerEquipmentChange> CustomerEquipmentChange = new List<CustomerEquipmentChange>();

		//Figures how many items the customer should not be billed for.
		public List<CustomerPackagePlanProduct> PackagePlanProducts = new List<CustomerPackagePlanProduct>();

		//ForwardSale details
		public List<TransactionInvoiceDetail> ForwardSaleDetails = new List<TransactionInvoiceDetail>();
		public List<TransactionSpecialOrder> ForwardSaleSpecialOrders = new List<TransactionSpecialOrder>();
		public List<TransactionSedimentAndWater> SedimentAndWater = new List<TransactionSedimentAndWater>();
		public List<TransactionWorkTime> WorkTime = new List<TransactionWorkTime>();
		public List<TransactionEquipmentCylinderCount> CylinderCount = new List<TransactionEquipmentCylinderCount>();
		public List<TransactionMangoSurveyHeader> MangoSurveys = new List<TransactionMangoSurveyHeader>();

		public InvoiceDetailData()
		{ }

		public InvoiceDetailData(Invoice invoice, string routeId = "")
		{
			Details = new List<TransactionInvoiceDetail>();
			DepositListItems = new List<CustomerDepositListItem>();
			RentEquipment = new List<Equipment>();
			DefaultProducts = new List<DefaultProductListItem>();
			RemovedDefaultProducts = new List<DefaultProductListItem>();
			PARItems = new List<PAR>();
			CustomerEquipment = new List<CustomerEquipmentListItem>();
			CustomerEquipmentChange = new List<CustomerEquipmentChange>();
			PackagePlanProducts = new List<CustomerPackagePlanProduct>();
			ForwardSaleDetails = new List<TransactionInvoiceDetail>();
			ForwardSaleSpecialOrders = new List<TransactionSpecialOrder>();
			SedimentAndWater = new List<TransactionSedimentAndWater>();
			WorkTime = new List<TransactionWorkTime>();
			CylinderCount = new List<TransactionEquipmentCylinderCount>();
			MangoSurveys = new List<TransactionMangoSurveyHeader>();

			Invoice = invoice;

			if (invoice.Header.ScheduledStopID.HasValue)
			{
				ScheduledStop = DataAccess.Database.Find<ScheduledStop>(invoice.Header.ScheduledStopID);
			}

			if (routeId.Length == 0)
			{
				CustomerStop = DataAccess.Database.Find<CustomerStop>(invoice.Header.CustomerStopID);
			}
			else
			{
				CustomerStop = DataAccess.Database.Find<CustomerStop>(stop => stop.RouteId == routeId);
			}
			
			if (CustomerStop != null)
			{
				SalesTaxCode = DataAccess.Database.Find<SalesTaxCode>(CustomerStop.SalesTaxId);
			}
			else
			{
				SalesTaxCode = null;
			}

			//Only copy TransactionInvoiceDetail items if its a sale type of standard
			//this is the most common type. When invoice is of other sale types,
			//Details are loaded specific of their sale type.
			if (routeId.Length == 0)
			{
				var newCustomer = DataAccess.TransactionDatabase.Find<TransactionNewCustomer>(row => row.TransactionInvoiceHeaderGuid == invoice.Header.GUID);
				if (newCustomer != null)
				{
					CustomerStop.RouteId = newCustomer.AccountNumber;
					CustomerStop.Name = newCustomer.Name;
					CustomerStop.Address1 = newCustomer.Address1;
					CustomerStop.City = newCustomer.City;
					CustomerStop.State = newCustomer.State;
					CustomerStop.ZIP = newCustomer.ZIP;
					CustomerStop.Phone = newCustomer.Phone;
					CustomerStop.EmailAddress = newCustomer.EmailAddress;
					CustomerStop.ContactPhone = newCustomer.CellPhone;
					CustomerStop.ContactName = newCustomer.Contact;
					CustomerStop.WorkPhone = newCustomer.WorkPhone;
					CustomerStop.FaxNumber = newCustomer.Fax;
					var salesTaxCode = DataAccess.Database.Find<SalesTaxCode>(row => row.Code == newCustomer.SalesTaxCode);
					if (salesTaxCode != null)
					{
						CustomerStop.SalesTaxId = salesTaxCode.ID;
					}
				}
			}
			
			//Since we are now removing items from orders we now need to use the "out of stock items" from the table instead
			//of the removed values stored in the memory list.
			Details = DataAccess.TransactionDatabase.Table<TransactionInvoiceDetail>().Where(
				data =>
					data.TransactionInvoiceHeaderGuid == invoice.Header.GUID && invoice.Header.SaleType == TransactionType.Standard
					&& data.Type != LineItemType.ForwardSale
					&& data.Type != LineItemType.FutureOrder
					&& data.Type != LineItemType.FutureOrderExchange
					&& data.RouteId == CustomerStop.RouteId).ToList();

			//Same as above
			Details.ForEach(data =>
				{
					if (data.RequiresProductionBatchCodes)
					{
						data.BatchNumbers =
							DataAccess.TransactionDatabase.Table<TransactionProductionBatchCode>()
												.Where(
													item => item.TransactionInvoiceDetailGUID == data.GUID).ToList();
					}
				});

			//Load forward sales
			ForwardSaleDetails =
				DataAccess.TransactionDatabase.Table<TransactionInvoiceDetail>().Where(
					data => data.TransactionInvoiceHeaderGuid == invoice.Header.GUID
					&& (invoice.Header.SaleType == TransactionType.FutureOrder
						|| data.Type == LineItemType.ForwardSale
						|| data.Type == LineItemType.FutureOrder
						|| data.Type == LineItemType.FutureOrderExchange)
					&& data.RouteId == CustomerStop.RouteId).
					ToList
					();

			ForwardSaleSpecialOrders =
				DataAccess.TransactionDatabase.Table<TransactionSpecialOrder>().Where(
					data => data.TransactionInvoiceHeaderGuid == invoice.Header.GUID && data.RouteId == CustomerStop.RouteId).
					ToList
					();
			// Details must already be loaded before these calls. LoadRents(true) reattaches rent
			// lines found in Details, and ReconnectRedemption links lines within Details.
			LoadDeposits(true);
		  LoadEquipment(true);
			LoadRents(true);
			LoadPAR(true);
			ReconnectRedemption();
			LoadWorkTime();
			LoadMangoSurveys();
		}

		/// <summary>
		/// Builds the line-item set for a stop that is being invoiced now, rather than reloading a
		/// saved one.
		/// </summary>
		public InvoiceDetailData(Invoice invoice, ScheduledStop scheduledStop, CustomerStop customerStop, bool skipRemainingStopsInvoice)
		{
			Invoice = invoice;
			ScheduledStop = scheduledStop;
			CustomerStop = customerStop;

			//Need to do this to save processing time on account buys.....
			if (CustomerStop != null)
			{
				SalesTaxCode = DataAccess.Database.Find<SalesTaxCode>(CustomerStop.SalesTaxId);
			}
			else
			{
				SalesTaxCode = null;
			}
			Details = new List<TransactionInvoiceDetail>();
			// This is set before any loading, since the loads go on to create line items.
			invoice.CurrentStop = this;
			LoadPAR();
			LoadEquipment();
			// Deposits load before default products because LoadDefaultProducts lowers
			// ReturnedQuantity on the deposit items already in DepositListItems.
			LoadDeposits();
			// Package plan products must be present before default products and rents are added.
			// SetupPackagePlanProduct and SetupPackagePlanRent only match against this list.
			LoadPackagePlanProducts();

			//Only entering the data if the account buy is for a remaining
			if (!skipRemainingStopsInvoice)
			{
				// This is only reached when skipRemainingStopsInvoice is false, so the argument
				// passed is always false.
				LoadDefaultProducts(skipRemainingStopsInvoice);
			}

			LoadRents();
			LoadSedimentAndWater();
			LoadMangoSurveys();
		}

		/// <summary>
		/// Returns one InvoiceDetailData per distinct RouteId among the header's non-forward-sale
		/// lines, in the order those routes first appear. A header with no such lines gives an
		/// empty list.
		/// </summary>
		internal static List<InvoiceDetailData> GetMultiStopInvoiceData(Invoice invoice)
		{
			List<InvoiceDetailData> result = new List<InvoiceDetailData>();
			var details = DataAccess.TransactionDatabase.Table<TransactionInvoiceDetail>().Where(
					data => data.TransactionInvoiceHeaderGuid == invoice.Header.GUID
					&& data.Type != LineItemType.ForwardSale
					&& data.Type != LineItemType.FutureOrder
					&& data.Type != LineItemType.FutureOrderExchange).
					ToList
					();
			var routes = details.Select((item) => item.RouteId).Distinct().ToList();
			foreach (var route in routes)
			{
				// Each entry reloads its stop by RouteId, so routes with no matching CustomerStop
				// cannot be told apart here.
				result.Add(new InvoiceDetailData(invoice, route));
			}
			return result;
		}

		/// <summary>
		/// Toggles every rent line between quantity 0 and 1. On the primary lines (1, 2, 3), a
		/// package-plan unit is handed back when rent is removed and taken again when it is
		/// restored. For example, QuantityAvailable 3 becomes 4 on true and 3 again on false. The
		/// prorated lines (_2) only change quantity.
		/// </summary>
		public bool RemoveRents
		{
			get { return removeRents; }

			set
			{
				removeRents = value;

				RentEquipment.ForEach(equipment =>
					{
						if (equipment.InvoiceDetail1 != null)
						{
							if (removeRents)
							{
								equipment.InvoiceDetail1.Quantity = 0;

								//Help align the quantity available for POP with the actual number of rentals
								//being deducted via the line items on the invoice.
								if (equipment.InvoiceDetail1.CustomerPackagePlanProduct != null)
								{
									equipment.InvoiceDetail1.PackagePlanProduct = false;
									equipment.InvoiceDetail1.CustomerPackagePlanProduct.QuantityAvailable++;
								}
							}
							else
							{
								equipment.InvoiceDetail1.Quantity = 1;

								//Help align the quantity available for POP with the actual number of rentals
								//being deducted via the line items on the invoice.
								if (equipment.InvoiceDetail1.CustomerPackagePlanProduct != null)
								{
									equipment.InvoiceDetail1.PackagePlanProduct = true;
									equipment.InvoiceDetail1.CustomerPackagePlanProduct.QuantityAvailable--;
								}
							}
						}
						if (equipment.InvoiceDetail1_2 != null)
						{
							if (removeRents)
							{
								equipment.InvoiceDetail1_2.Quantity = 0;
							}
							else
							{
								equipment.InvoiceDetail1_2.Quantity = 1;
							}
						}
						if (equipment.InvoiceDetail2 != null)
						{
							if (removeRents)
							{
								equipment.InvoiceDetail2.Quantity = 0;

								//Help align the quantity available for POP with the actual number of rentals
								//being deducted via the line items on the invoice.
								if (equipment.InvoiceDetail2.CustomerPackagePlanProduct != null)
								{
									equipment.InvoiceDetail2.PackagePlanProduct = false;
									equipment.InvoiceDetail2.CustomerPackagePlanProduct.QuantityAvailable++;
								}
							}
							else
							{
								equipment.InvoiceDetail2.Quantity = 1;

								//Help align the quantity available for POP with the actual number of rentals
								//being deducted via the line items on the invoice.
								if (equipment.InvoiceDetail2.CustomerPackagePlanProduct != null)
								{
									equipment.InvoiceDetail2.PackagePlanProduct = true;
									equipment.InvoiceDetail2.CustomerPackagePlanProduct.QuantityAvailable--;
								}
							}
						}
						if (equipment.InvoiceDetail2_2 != null)
						{
							if (removeRents)
							{
								equipment.InvoiceDetail2_2.Quantity = 0;
							}
							else
							{
								equipment.InvoiceDetail2_2.Quantity = 1;
							}
						}
						if (equipment.InvoiceDetail3 != null)
						{
							if (removeRents)
							{
								equipment.InvoiceDetail3.Quantity = 0;

								//Help align the quantity available for POP with the actual number of rentals
								//being deducted via the line items on the invoice.
								if (equipment.InvoiceDetail3.CustomerPackagePlanProduct != null)
								{
									equipment.InvoiceDetail3.PackagePlanProduct = false;
									equipment.InvoiceDetail3.CustomerPackagePlanProduct.QuantityAvailable++;
								}
							}
							else
							{
								equipment.InvoiceDetail3.Quantity = 1;

								//Help align the quantity available for POP with the actual number of rentals
								//being deducted via the line items on the invoice.
								if (equipment.InvoiceDetail3.CustomerPackagePlanProduct != null)
								{
									equipment.InvoiceDetail3.PackagePlanProduct = true;
									equipment.InvoiceDetail3.CustomerPackagePlanProduct.QuantityAvailable--;
								}
							}
						}
						if (equipment.InvoiceDetail3_2 != null)
						{
							if (removeRents)
							{
								equipment.InvoiceDetail3_2.Quantity = 0;
							}
							else
							{
								equipment.InvoiceDetail3_2.Quantity = 1;
							}
						}
					});
			}
		}


		private void LoadPackagePlanProducts()
		{
			//Even though it is a bit heavy on resources, we need to copy this over to the invoice detail data sets even for
			//create invoice stops that have not yet been invoiced due to a route sync.
			PackagePlanProducts = DataAccess.Database.Table<CustomerPackagePlanProduct>().Where(data => data.CustomerStopID == CustomerStop.ID).ToList();
			// The snapshot is taken before SetupPackagePlanRent and RemoveRents adjust
			// QuantityAvailable, so the starting figure can still be compared afterwards.
			PackagePlanProducts.ForEach(data => data.OriginalQuantityAvailable = data.QuantityAvailable);
		}

		private void LoadPAR(bool reprint = false)
		{
			if (CustomerStop != null)
			{
				if (reprint)
				{
					// On reprint, PAR rows are rebuilt from the saved transaction rows of this
					// header. Otherwise they come from the master PAR table for the stop.
					PARItems = DataAccess.TransactionDatabase.Table<TransactionPAR>().Where(d => d.TransactionInvoiceHeaderGuid == Invoice.Header.GUID).Select(item => new PAR(item.QuantityOriginal, item.QuantityReported, item.QuantityNew, item.Modified, item.CustomerStopID, item.ProductID, item.ProductCode)).ToList();
				}
				else
				{
					PARItems = DataAccess.Database.Table<PAR>().Where(data => data.CustomerStopID == CustomerStop.ID).ToList();
				}
			}
		}

		private void LoadWorkTime()
		{
			if (CustomerStop != null)
			{
				WorkTime = DataAccess.TransactionDatabase.Table<TransactionWorkTime>().Where(d => d.TransactionInvoiceHeaderGuid == Invoice.Header.GUID).ToList();
			}
		}

		/// <summary>
		/// When the scheduled stop carries a delivery order, the order's lines come first and the
		/// customer's own defaults are merged after them. Otherwise only the customer's defaults
		/// load.
		/// </summary>
		private void LoadDefaultProducts(bool clearQuantities)
		{
			if (ScheduledStop != null && ScheduledStop.DeliveryOrderID != null)
			{
				var list = DefaultProductListItem.Load(this, ScheduledStop.DeliveryOrder, clearQuantities);
				DefaultProducts = list.Where(data => data.Product.Type == ProductType.Standard).ToList();
				foreach (var item in list)
				{
					if (item.Product.Type == ProductType.Deposit)
					{
						// A deposit line on the order reduces the expected returns for its deposit
						// type. For example, ReturnedQuantity 5 with 2 ordered gives 3. Fractional
						// quantities are truncated by the cast.
						CustomerDepositListItem listItem = DepositListItems.Find(data => data.DepositTypeID == item.Product.DepositTypeID);
						if (listItem != null)
						{
							listItem.ReturnedQuantity -= (long)item.Quantity;
						}
					}
				}
				if (!(DataAccess.HandheldClassSettings.DontShowDefaultProductsOnDeliveryOrder))
				{
					var hasItemsFromOrder = DefaultProducts.Count > 0;

					var customerList = DefaultProductListItem.Load(this, CustomerStop, hasItemsFromOrder, true);
					foreach (var item in customerList)
					{
						// Customer defaults already covered by a standard order line are skipped
						// unless duplicates are allowed. When the order supplied items, the merged
						// defaults start at quantity 0 so they are listed but not billed.
						if (DataAccess.HandheldClassSettings.AllowDuplicateDefaultProducts ||
							DefaultProducts.Find(data => data.ProductID == item.ProductID && item.Product.Type == ProductType.Standard) == null)
						{
							if (hasItemsFromOrder)
							{
								item.Quantity = 0;
							}

							DefaultProducts.Add(item);
						}
					}
				}
			}
			else
			{
				DefaultProducts = DefaultProductListItem.Load(this, CustomerStop, clearQuantities, false);
			}


			// Prepay pricing is applied before recurring charges are appended, so recurring
			// charges are not repriced.
			DefaultProduct.UpdatePrePayPricing(DefaultProducts);
			DefaultProducts.AddRange(DefaultProductListItem.LoadRecurringCharges(this, CustomerStop));

			//Remove all Products with Item reference type selected and listed
			//as an OutOfStock item based on the items listed by the LoadTruckStatus
			//operation. Re-evaluate all default products at this point even if they came
			//from a Delivery Order.
			if (DataAccess.HandheldClassSettings.RemoveOutOfStockItemsFromOrdersAndDefaultProducts && QuickEntryInvoice.Instance.CustomerInvoice.Header.SaleType == TransactionType.Standard)
			{
				//Get the list of all the currently out of stock items using the same
				//operation that is used to generate the OOS reports.
				List<TruckStatusData> outOfStockItems = new TruckStatusHelper().GetTruckStatusData(false, false, false, false);

				// Non-inventory products are never considered out of stock.
				var productsToProcessViaBaseReference = DefaultProducts.Where(d => !d.Product.NonInventoryProduct);
				foreach (var listItem in productsToProcessViaBaseReference)
				{
					Product loadProduct = null;
					// The load product is the one stock is counted against. It is the item itself
					// when it is the load reference. Otherwise it is the load-reference product
					// sharing its base code, or else the base product, or else the item itself.
					if (listItem.Product.BaseRelationLoadReference)
					{
						loadProduct = listItem.Product;
					}
					else
					{
						loadProduct = DataAccess.Database.Find<Product>(d => (d.BaseRelationProductCode == listItem.Product.BaseRelationProductCode || d.BaseRelationProductCode == listItem.Product.Code) && d.BaseRelationLoadReference);
						if (loadProduct == null)
						{
							loadProduct = DataAccess.Database.Find<Product>(d => d.Code == listItem.Product.BaseRelationProductCode) ?? listItem.Product;
						}
					}

					//Assign the availability for the current stop and compare the
					//base default product. Get the relative quantities into a number
					//that can be compared and stored into the Product's available
					//quantity. Since available quantity will never use decimals the
					//quantity needs to be rounded to no decimals so that things like 5.5
					//available Ball Tubs don't get listed.
					if (outOfStockItems.Any(d => d.ProductID == loadProduct.ID && d.Quantity > 0))
					{
						var outOfStockItemData = outOfStockItems.Where(d => d.ProductID == loadProduct.ID && d.Quantity > 0).First();
						// The stock row is for this very product, so its quantity is used as is.
						if (outOfStockItemData.ProductID == listItem.Product.ID)
						{
							listItem.Product.AvailableQuantity = outOfStockItemData.Quantity;
						}
						else if (listItem.Product.BaseRelationProductCode == loadProduct.Code)
						{
							//We are working with the base product. 12pk from case of 24 etc.
							listItem.Product.AvailableQuantity = (int)((decimal)outOfStockItemData.Quantity / (decimal)(listItem.Product.BaseRelationQuantity));
						}
						else
						{
							//We working with froma  different perspective way for example we are working with
							//egg dozens based on cartons of egg dozens. A 24pk relationship(12/2), B is 2/1.
							//so do it this weay: C=B/A, C/AOnHand, then * B is the adjusted qty available,
							//since we are working with a larger quantity.
							listItem.Product.AvailableQuantity = outOfStockItemData.Quantity * ((Math.Max(1, (decimal)loadProduct.BaseRelationQuantity)) / Math.Max(1, (decimal)listItem.Product.BaseRelationQuantity));
						}
					}


					// Any item whose AvailableQuantity is 0 at this point is flagged, including
					// items with no matching stock row above.
					if (listItem.Product.AvailableQuantity == 0)
					{
						listItem.Remove = true;
					}
				}

				//Removes all default products from the Delivery Orders
				//that met the criteria in the above forloop.
				var removableProducts = DefaultProducts.Where(d => d.Remove).ToList();
				foreach (var defaultProduct in removableProducts)
				{
					RemoveDefaultProduct(defaultProduct);
				}
			}
		}

		private void LoadEquipment(bool reprint = false)
		{
			//This version only works from a Transaction DB since its going to be a re-print
			if (reprint)
			{
				// A reprint rebuilds the equipment lists only from saved movements of this header.
				// Equipment rows that no longer exist are skipped.
				foreach (var movement in DataAccess.TransactionDatabase.Table<TransactionEquipmentMovement>().Where(data => data.TransactionInvoiceHeaderGuid == Invoice.Header.GUID).ToList())
				{
					var equipment = DataAccess.Database.Find<Equipment>(movement.EquipmentID);
					if (equipment != null)
					{
						var item = new CustomerEquipmentListItem();
						item.CurrentType = movement.Type;
						item.EquipmentID = equipment.ID;
						item.EquipmentStyleID = equipment.EquipmentStyleID;
						item.EquipmentTypeID = equipment.EquipmentTypeID;
						item.ExchangeEquipmentID = movement.ExchangedEquipmentID;
						item.OriginalType = EquipmentMovementType.Unassigned;
						item.RouteId = movement.RouteId;
						item.ScheduledStopID = movement.ScheduledStopID;

						//We need to load service references here since these are
						//ALSO re-used in Equipment Adjustment Mode where only
						//the other attributes of the Customer Equipment Change
						//are required.
						if (movement.EquipmentServiceID > 0)
						{
							item.Services.Add(DataAccess.Database.Find<EquipmentService>(movement.EquipmentServiceID.Value));
							if (movement.EquipmentFaultID != null)
							{
								// Services[Count - 1] is always the service added just above.
								item.Services[item.Services.Count - 1].Fault = DataAccess.Database.Find<EquipmentFault>(movement.EquipmentFaultID.Value);
							}

							//Load the fault codes.
							try
							{
								var FaultCodeData = DataAccess.TransactionDatabase.Table<TransactionEquipmentFault>().Where(d => d.TransactionEquipmentMovementGuid == movement.GUID).ToList();
								FaultCodeData.ForEach(d => item.Services[item.Services.Count - 1].FaultList.Add(DataAccess.Database.Find<EquipmentFault>(d.EquipmentFaultId)));
							}
							catch (Exception)
							{
							}

							//Load the detail level information for the parts.
							try
							{
								item.Services[item.Services.Count - 1].PartList.AddRange(DataAccess.TransactionDatabase.Table<TransactionEquipmentPart>().Where(d => d.TransactionEquipmentMovementGuid == movement.GUID));
							} catch(Exception)
							{
							}
							
							item.Services[item.Services.Count - 1].Comment = movement.Comment;
						}

						// Exchange-ins and pick-ups went back onto the truck, so they are listed
						// with the truck equipment rather than the customer's.
						switch (movement.Type)
						{
							case EquipmentMovementType.Change:
							case EquipmentMovementType.Service:
								CustomerEquipment.Add(item);
								break;

							case EquipmentMovementType.ExchangeIn:
							case EquipmentMovementType.PickUp:
								this.Invoice.TruckEquipment.Add(item);
								break;

							default:
								CustomerEquipment.Add(item);
								break;
						}
					}
				}

				// Equipment still at the customer that had no movement on this invoice is added as
				// NoAction. Materialising the list first lets the in-memory CustomerEquipment
				// check run outside the SQLite query.
				var remainingEquipmentForCustomer =
					DataAccess.Database.Table<Equipment>()
						.Where(equip => equip.CustomerStopID == CustomerStop.ID)
						.OrderBy(equip => equip.SerialNumber)
						.ToList()
						.Where(d => !(CustomerEquipment.Select(dt => dt.EquipmentID).Any(dt => dt == d.ID)))
						.ToList();
				CustomerEquipment.AddRange(remainingEquipmentForCustomer.Select(eq =>
					new CustomerEquipmentListItem()
					{
						EquipmentID = eq.ID,
						EquipmentTypeID = eq.EquipmentTypeID,
						EquipmentStyleID = eq.EquipmentStyleID,
						Location = eq.Location,
						CyclesLastReadDate = eq.CyclesLastReadDate,
						FreeCycles = eq.FreeCycles,
						LastCycleCount = eq.LastCycleCount,
						CycleProductID = eq.CycleProductID,
						CycleRollover = eq.CycleRollover,
						CycleUseMultiplier = eq.CycleUseMultiplier,
						CycleMultiplier = eq.CycleMultiplier,
						Capacity = eq.Capacity,
						MeterId = eq.MeterID,
						ManifoldTankId = eq.ManifoldTankID,
						PercentFull = eq.PercentFull,
						PercentFullRecordDate = eq.PercentFullRecordDate,
						ContractId = eq.ContractId,
						CurrentType = EquipmentMovementType.NoAction,
						OriginalType = EquipmentMovementType.NoAction
					}));

				CustomerEquipment.ForEach(data =>
				{
					data.RouteId = CustomerStop.RouteId;
					data.ScheduledStopID = ScheduledStop != null ? ScheduledStop.ID : 0;
				});
			}
			else
			{
				//Load the equipment from the truck into the CustomerEquipment collection if it has
				//not already been loaded by an exchange for a stop.  The UI will remove them from this
				//collection if they are not serviced.
				//This should only happen when this CustomerStop is an account buy for the first time.  Otherwise it is
				//already loaded.
				if (Invoice.TruckEquipment.Count == 0)
				{
					List<EquipmentLoad> truckEquipmentLoad = DataAccess.Database.Table<EquipmentLoad>()
						.Where((EquipmentLoad data) => data.Status == EquipmentLoadStatus.New || (data.Status == EquipmentLoadStatus.Dirty && (data.CustomerStopID == CustomerStop.ID || DataAccess.BranchSettings.AllowInstalltionOfDirtyEquipment)))
						.OrderBy(data => data.SerialNumber)
						.ToList();
					foreach (EquipmentLoad eqLoad in truckEquipmentLoad)
					{
						Equipment loadEquipment = DataAccess.Database.Find<Equipment>(eqLoad.EquipmentID);
						if (loadEquipment != null)
						{
							CustomerEquipmentListItem item = new CustomerEquipmentListItem();
							item.CurrentType = item.OriginalType = EquipmentMovementType.Unassigned;
							item.EquipmentID = loadEquipment.ID;
							item.EquipmentStyleID = loadEquipment.EquipmentStyleID;
							item.EquipmentTypeID = loadEquipment.EquipmentTypeID;
							item.Location = loadEquipment.Location;
							item.FreeCycles = loadEquipment.FreeCycles;
							item.LastCycleCount = loadEquipment.LastCycleCount;
							item.CyclesLastReadDate = loadEquipment.CyclesLastReadDate;
							item.CycleRollover = loadEquipment.CycleRollover;
							item.CycleUseMultiplier = loadEquipment.CycleUseMultiplier;
							item.CycleMultiplier = loadEquipment.CycleMultiplier;
							item.Capacity = loadEquipment.Capacity;
							item.MeterId = loadEquipment.MeterID;
							item.ManifoldTankId = loadEquipment.ManifoldTankID;
							this.Invoice.TruckEquipment.Add(item);
						}
					}
				}


				// Outside reprint, this replaces any existing list with the stop's current
				// equipment, all marked NoAction.
				List<Equipment> allEquipment = DataAccess.Database.Table<Equipment>().Where((Equipment equip) => equip.CustomerStopID == CustomerStop.ID).OrderBy(equip => equip.SerialNumber).ToList();
				CustomerEquipment = allEquipment.Select(eq =>
					new CustomerEquipmentListItem()
					{
						EquipmentID = eq.ID,
						EquipmentTypeID = eq.EquipmentTypeID,
						EquipmentStyleID = eq.EquipmentStyleID,
						Location = eq.Location,
						CyclesLastReadDate = eq.CyclesLastReadDate,
						FreeCycles = eq.FreeCycles,
						LastCycleCount = eq.LastCycleCount,
						CycleProductID = eq.CycleProductID,
						CycleRollover = eq.CycleRollover,
						CycleUseMultiplier = eq.CycleUseMultiplier,
						CycleMultiplier = eq.CycleMultiplier,
						Capacity = eq.Capacity,
						MeterId = eq.MeterID,
						ManifoldTankId = eq.ManifoldTankID,
						PercentFull = eq.PercentFull,
						PercentFullRecordDate = eq.PercentFullRecordDate,
						ContractId = eq.ContractId
					}).ToList();
				CustomerEquipment.ForEach(data =>
					{
						data.OriginalType = data.CurrentType = EquipmentMovementType.NoAction;
						data.RouteId = CustomerStop.RouteId;
						data.ScheduledStopID = ScheduledStop != null ? ScheduledStop.ID : 0;
					});
			}
		}

		private void LoadDeposits(bool reprint = false)
		{
			if (CustomerStop != null)
			{
				DepositListItems = CustomerStop.LoadDepositListItems(this, reprint);
			}
		}

		private void LoadRents(bool reprint = false)
		{
			// Future orders never carry rent lines.
			if (CustomerStop != null && (Invoice.Header.SaleType != TransactionType.FutureOrder))
			{
				RentEquipment = DataAccess.Database.Table<Equipment>().Where(data => data.CustomerStopID == CustomerStop.ID && (data.RentBill1 || data.RentBill2 || data.RentBill3)).ToList();
				//If reprinting an invoice don't allow new rent items to be added.
				if ((reprint && (Invoice.Header.SequenceNumber != "OFF"))
					|| (!reprint && ScheduledStop != null && (!DataAccess.BranchSettings.BlockRentOnDeliveryOrders || !ScheduledStop.DeliveryOrderID.HasValue)))
				{
					foreach (Equipment equipment in RentEquipment)
					{
						if (reprint)
						{
							Details.FindAll(data => data.EquipmentID.HasValue && data.EquipmentID.Value == equipment.ID).ForEach(detail =>
								{
									detail.RentalListItem = equipment;

									// RentNumber 1 to 3 are the three rent slots, and 4 to 6 are
									// the separate prorated lines for slots 1 to 3.
									if (detail.RentNumber == 1)
									{
										equipment.InvoiceDetail1 = detail;
									}
									if (detail.RentNumber == 4)
									{
										equipment.InvoiceDetail1_2 = detail;
									}
									if (detail.RentNumber == 2)
									{
										equipment.InvoiceDetail2 = detail;
									}
									if (detail.RentNumber == 5)
									{
										equipment.InvoiceDetail2_2 = detail;
									}
									if (detail.RentNumber == 3)
									{
										equipment.InvoiceDetail3 = detail;
									}
									if (detail.RentNumber == 6)
									{
										equipment.InvoiceDetail3_2 = detail;
									}
								});
						}
						else if (!equipment.BilledRent)
						{
							Add(equipment);
						}
					}
				}
			}
		}

		private void LoadMangoSurveys()
		{
			// Surveys are filtered by route so each stop of a multi-stop invoice keeps its own.
			// Results are appended to MangoSurveys rather than replacing it.
			var surveys = DataAccess.TransactionDatabase.Table<TransactionMangoSurveyHeader>().Where(d => d.TransactionInvoiceHeaderGuid == Invoice.Header.GUID && d.RouteId == CustomerStop.RouteId).ToList();
			foreach (var surveyHeader in surveys)
			{
				var surveyQuestions = DataAccess.TransactionDatabase.Table<TransactionMangoSurveyQuestion>().Where(d => d.TransactionMangoSurveyHeaderGuid == surveyHeader.GUID).ToList();
				foreach (var question in surveyQuestions)
				{
					var autoCompleteFields = DataAccess.TransactionDatabase.Table<TransactionMangoSurveyAutoCompleteField>().Where(d => d.TransactionMangoSurveyQuestionGuid == question.GUID).ToList();
					//Add any autocomplete fields that have been entered.
					if (autoCompleteFields.Any())
					{
						question.AutoCompleteFieldList.AddRange(autoCompleteFields);
					}
				}

				//Add any questions that exist
				surveyHeader.TransactionMangoSurveyQuestions.AddRange(surveyQuestions);
			}

			//Add all survey header types in all cases... (even if 0)
			MangoSurveys.AddRange(surveys);
		}

		/// <summary>
		/// After a reload, each line is relinked to the redemption lines of its product's
		/// redemption slots. Only the first matching redemption line is used per slot, so several
		/// lines with the same redemption product share one line.
		/// </summary>
		private void ReconnectRedemption()
		{
			if (DataAccess.HandheldClassSettings.PrintDetailWithRedemption)
			{
				var redemptionDetails = Details.Where(data => data.Type == LineItemType.Redemption).ToList();
				foreach (var invoiceDetail in Details)
				{
					if (invoiceDetail.HasRedemption)
					{
						if (invoiceDetail.Product.RedemptionProductID1.HasValue)
						{
							foreach (var redemptionDetail in redemptionDetails)
							{
								if (redemptionDetail.ProductID == invoiceDetail.Product.RedemptionProductID1.GetValueOrDefault() && invoiceDetail.Product.RedemptionProductID1.HasValue)
								{
									invoiceDetail.RedemptionDetail1 = redemptionDetail;
									break;
								}
							}
						}
						if (invoiceDetail.Product.RedemptionProductID2.HasValue)
						{
							foreach (var redemptionDetail in redemptionDetails)
							{
								if (redemptionDetail.ProductID == invoiceDetail.Product.RedemptionProductID2.GetValueOrDefault() && invoiceDetail.Product.RedemptionProductID2.HasValue)
								{
									invoiceDetail.RedemptionDetail2 = redemptionDetail;
									break;
								}
							}
						}
						if (invoiceDetail.Product.RedemptionProductID3.HasValue)
						{
							foreach (var redemptionDetail in redemptionDetails)
							{
								if (redemptionDetail.ProductID == invoiceDetail.Product.RedemptionProductID3.GetValueOrDefault() && invoiceDetail.Product.RedemptionProductID3.HasValue)
								{
									invoiceDetail.RedemptionDetail3 = redemptionDetail;
									break;
								}
							}
						}
						if (invoiceDetail.Product.RedemptionProductID4.HasValue)
						{
							foreach (var redemptionDetail in redemptionDetails)
							{
								if (redemptionDetail.ProductID == invoiceDetail.Product.RedemptionProductID4.GetValueOrDefault() && invoiceDetail.Product.RedemptionProductID4.HasValue)
								{
									invoiceDetail.RedemptionDetail4 = redemptionDetail;
									break;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears every existing line first, so the invoice ends up with a single line for the
		/// transaction's product, plus any companion lines that Add creates.
		/// </summary>
		public void AddAxonDetailItem()
		{
			var product = Product.Get(Axon.Data.Transaction.ProductCode);
			if (product != null)
			{
				Details.Clear();
				Add(product.ID, 1,
					Pricing.Price(Axon.Data.Customer, Axon.Data.CustomerStop, product, null, Axon.Data.Transaction.Volume,
						false, false));
			}
		}

		/// <summary>
		/// Adds a default-product line. Its sub-product, discount and redemption lines are added
		/// before the line itself, so they sit ahead of it in the list.
		/// </summary>
		public TransactionInvoiceDetail Add(DefaultProductListItem product)
		{
			LineItemType lineType = LineItemType.Standard;
			if (Invoice.Header.SaleType == TransactionType.FutureOrder)
			{
				lineType = LineItemType.FutureOrder;
			}

			TransactionInvoiceDetail detail = new TransactionInvoiceDetail(lineType);
			// The list item and the invoice line must share one instance so edits in either show
			// in both.
			product.InvoiceDetail = detail; // Make sure these are the same instance!

			// Subscribe to the onchanged event of the product list item
			detail.DetailChanged += new TransactionInvoiceDetail.DetailChangedHandler(detailTotal_Changed);
			detail.ProductID = product.ProductID;
			detail.GratisReasonID = product.GratisReasonID;
			detail.FixedPrice = product.FixedPrice;

			//Carry over the original GUID for the Delivery Item item if it exists.
			detail.GUID = product.GUID.Equals(Guid.Empty) ? detail.GUID : product.GUID;
			if (detail.FixedPrice)
			{
				detail.PriceOverride = true;
				detail.Price = product.Price;
			}
			AddSubProduct(detail);
			AddDiscountProduct(detail);
			AddRedemptionProduct(detail);
			if (Invoice.Header.SaleType == TransactionType.FutureOrder)
			{
				ForwardSaleDetails.Add(detail);
			}
			else
			{
				Details.Add(detail);
			}

			// The line must already be in Details here, since AddPrePay uses its index to place
			// the prepay line right after it.
			AddPrePay(detail, product.DefaultProductID, product.DeliveryOrderDetailID);

			if (detail.Product.RequireBeginningAndEndingReadings)
			{
				if (DataAccess.HandheldClassSettings.UsePreviousEndingReadingAsBeginningReading)
				{
					// Beginning and ending readings both start from the stop's last reading.
					detail.BeginningReadings = detail.EndingReadings = (decimal)QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.LastReading;
				}

				DefaultProduct defaultProduct = DataAccess.Database.Find<DefaultProduct>(product.DefaultProductID);
				if (defaultProduct != null && defaultProduct.Quantity != 0)
				{
					// The default quantity is added on top, e.g. last reading 1200 with a default
					// of 50 gives an ending reading of 1250.
					detail.EndingReadings = detail.EndingReadings + defaultProduct.Quantity;
				}
			}

			SetupPackagePlanProduct(detail, lineType);

			return detail;
		}

		/// <summary>
		/// Deposit lines are priced with a zero quantity and linked both ways to their deposit list
		/// item.
		/// </summary>
		public TransactionInvoiceDetail Add(CustomerDepositListItem depositListItem)
		{
			TransactionInvoiceDetail detail = new TransactionInvoiceDetail(LineItemType.Deposit);
			depositListItem.InvoiceDetail = detail;
			detail.ProductID = depositListItem.ProductID;
			detail.Price = Pricing.Price(Invoice.Customer, CustomerStop, detail.Product, null, 0, false, false);
			detail.DepositListItem = depositListItem;

			// Subscribe to the onchanged event of the product list item
			detail.DetailChanged += new TransactionInvoiceDetail.DetailChangedHandler(detailTotal_Changed);
			AddSubProduct(detail);
			Details.Add(detail);
			SetupPackagePlanProduct(detail, LineItemType.Deposit);

			return detail;
		}

		/// <summary>
		/// Attaches the line's required sub-product, reusing one RequiredCOGSItem line per
		/// sub-product in the matching collection. A product naming itself as its sub-product is
		/// skipped, which keeps Add from recursing.
		/// </summary>
		public void AddSubProduct(TransactionInvoiceDetail detail, EquipmentService service = null)
		{
			if (detail.Product.SubProductCode.Length > 0 && !(detail.Product.SubProductCode.Equals(detail.Product.Code)))
			{
				var subProduct = DataAccess.Database.Find<Product>(data => data.Code == detail.Product.SubProductCode);
				if (subProduct != null)
				{
					var collection = detail.Type == LineItemType.ForwardSale || detail.Type == LineItemType.FutureOrder || detail.Type == LineItemType.FutureOrderExchange
						? ForwardSaleDetails : Details;

					var subDetail = collection.Find(data => data.ProductID == subProduct.ID && data.Type == LineItemType.RequiredCOGSItem);
					if (subDetail == null)
					{
						if (detail.Type == LineItemType.ForwardSale || detail.Type == LineItemType.FutureOrder || detail.Type == LineItemType.FutureOrderExchange)
						{
							subDetail = ForwardSalesAdd(subProduct.ID, 0, Pricing.Price(Invoice.Customer, CustomerStop, subProduct, null, 0, false, false), null, detail.Type);
						}
						else
						{
							subDetail = Add(subProduct.ID, 0, Pricing.Price(Invoice.Customer, CustomerStop, subProduct, null, 0, false, false), null, LineItemType.RequiredCOGSItem);
						}
					}

					//Pass any carry over information that in necessary for the new line item
					subDetail.EquipmentService = service;

					//The subproduct quantity will align to the quantity of the base product
					//as set up in the GetCOGS procedure here...
					detail.SubProductDetail = subDetail;
				}
			}
		}

		/// <summary>
		/// Attaches a Pump prepay line when the customer still has a positive prepaid balance for
		/// this product. Forward-sale types never get one.
		/// </summary>
		public void AddPrePay(TransactionInvoiceDetail detail, long? defaultProductID, long? deliveryOrderDetailID)
		{
			if (detail.Product.PrePayProductCode.Length > 0)
			{
				if (deliveryOrderDetailID.HasValue)
				{
					// For delivery-order lines, the stop's default product for this item replaces
					// any passed id so the balance is read from the customer's own record.
					var defaultProduct =
						DataAccess.Database.Find<DefaultProduct>(d =>
							d.ProductID == detail.ProductID && d.CustomerStopID == CustomerStop.ID);
					if (defaultProduct != null)
					{
						defaultProductID = defaultProduct.ID;
					}
				}

				//Item is a prepayment item. It is likely the future order version of a COG Item associated to the invoice being created.
				if (defaultProductID.HasValue)
				{
					var balance = DefaultProduct.GetPrePayBalance(defaultProductID.Value);
					if (balance > 0)
					{
						//Double check that the required traded product actually exists if not don't
						//do it.
						var prePayProduct = DataAccess.Database.Find<Product>(data => data.Code == detail.Product.PrePayProductCode);
						if (prePayProduct != null && detail.Type != LineItemType.ForwardSale && detail.Type != LineItemType.FutureOrder && detail.Type != LineItemType.FutureOrderExchange)
						{
							var prepayDetail = Details.Find(data => data.ProductID == prePayProduct.ID && data.Type == LineItemType.Pump);
							if (prepayDetail == null)
							{
								// Add inserts at index + 1, directly after this line. If the line
								// is not in Details, index is -1 and the prepay line is appended.
								var index = Details.IndexOf(detail);
								prepayDetail = Add(prePayProduct.ID, 0, Pricing.Price(Invoice.Customer, CustomerStop, prePayProduct, null, 0, false, false), null, LineItemType.Pump, null, index);
							}

							//Pass in any carry over information that is necessary for the new line item
							detail.PrePayDetail = prepayDetail;
							detail.PrePayDetail.PrePayQuantityAvailable = balance;
						}
					}
				}
			}
		}
		/// <summary>
		/// Reuses one Redemption line per redemption product, creating it at quantity 0 if none
		/// exists.
		/// </summary>
		private TransactionInvoiceDetail GetRedemptionProduct(TransactionInvoiceDetail detail, long redemptionProductID)
		{
			TransactionInvoiceDetail redemptionDetail = Details.Find(data => data.Type == LineItemType.Redemption && data.ProductID == redemptionProductID);
			if (redemptionDetail == null)
			{
				Product redemptionProduct = DataAccess.Database.Find<Product>((redemptionProductID));
				redemptionDetail = Add(redemptionProduct.ID, 0,
					Pricing.Price(Invoice.Customer, CustomerStop, redemptionProduct, null, 0, false, false), null, LineItemType.Redemption
					);

			}
			return redemptionDetail;
		}
		private void AddRedemptionProduct(TransactionInvoiceDetail detail)
		{

			// Redemption products themselves are skipped, so adding a redemption line never asks
			// for redemption again.
			if (CustomerStop.SalesTaxId > 0 && detail.Product != null && detail.Product.Type != ProductType.Redemption)
			{
				// The tax code is read from the stop held by QuickEntryInvoice, not this object's
				// SalesTaxCode.
				SalesTaxCode SalesTaxCode = DataAccess.Database.Find<SalesTaxCode>(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.SalesTaxId);
				if (SalesTaxCode != null && SalesTaxCode.Redemption)
				{
					
					if (detail.Product.RedemptionProductID1.HasValue)
					{
						detail.RedemptionDetail1 = GetRedemptionProduct(detail, detail.Product.RedemptionProductID1.Value);
					}
					if (detail.Product.RedemptionProductID2.HasValue)
					{
						detail.RedemptionDetail2 = GetRedemptionProduct(detail, detail.Product.RedemptionProductID2.Value);
					}
					if (detail.Product.RedemptionProductID3.HasValue)
					{
						detail.RedemptionDetail3 = GetRedemptionProduct(detail, detail.Product.RedemptionProductID3.Value);
					}
					if (detail.Product.RedemptionProductID4.HasValue)
					{
						detail.RedemptionDetail4 = GetRedemptionProduct(detail, detail.Product.RedemptionProductID4.Value);
					}
				}
			}
		}
		/// <summary>
		/// Adds a new discount line at quantity 0 each time it is called. A product whose discount
		/// code is its own code gets no discount line.
		/// </summary>
		private void AddDiscountProduct(TransactionInvoiceDetail detail)
		{
			TransactionInvoiceDetail discountDetail = null;
			if (detail.Product != null && !String.IsNullOrWhiteSpace(detail.Product.DiscountProductCode))
			{
				//If a discount product discount is added so all the appropriate non-overridable
				//methods can all be invoked. This will work for all sales types, standard, deposits
				//and re-rents and PAR items.
				if (QuickEntryInvoice.Instance.CustomerInvoice != null && QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop != null)
				{
					var discountProduct = DataAccess.Database.Find<Product>(data => data.Code == detail.Product.DiscountProductCode);
					if (discountProduct != null && !discountProduct.Code.Equals(detail.Product.Code))
					{
						discountDetail = Add(discountProduct.ID, 0,
							Pricing.Price(QuickEntryInvoice.Instance.Customer,
								QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop, discountProduct, null, 0, false, false));

						//Carry over from the Customer Stop - use the DiscountPecentageOverride that has been set as part of the new stop
						discountDetail.DiscountProductPercentage = CustomerStop.IgnoreDiscountPercentage ? 0 : CustomerStop.DiscountPercentageOverride == 0 ? (decimal)detail.Product.DiscountDefaultPercentage / 100.0M : CustomerStop.DiscountPercentageOverride;
						detail.DiscountProductDetail = discountDetail;
					}
					else
					{
						detail.DiscountProductDetail = null;
					}
				}
			}
		}

		/// <summary>
		/// Adds a line straight to ForwardSaleDetails whatever the header's sale type. No package
		/// plan setup is done here.
		/// </summary>
		internal TransactionInvoiceDetail ForwardSalesAdd(long productID, decimal quantity, decimal price, long? gratisReasonID, LineItemType type = LineItemType.ForwardSale, string promotionCode = "", bool contractOverage = false)
		{
			TransactionInvoiceDetail detail = new TransactionInvoiceDetail(type);
			detail.DetailChanged += new TransactionInvoiceDetail.DetailChangedHandler(detailTotal_Changed);
			detail.ProductID = productID;
			detail.Price = price;
			detail.GratisReasonID = gratisReasonID;
			detail.PromotionCode = promotionCode;
			detail.ContractOverage = contractOverage;

			//Add Deposit and ahs a line item in place...
			AddSubProduct(detail);
			AddDiscountProduct(detail);
			AddRedemptionProduct(detail);
			// Quantity is assigned only after the companion lines are attached.
			detail.Quantity = quantity;
			ForwardSaleDetails.Add(detail);
			return detail;
		}

		public TransactionInvoiceDetail AddPromotionalProduct(PromotionalPriceDetail promotionDetail, decimal price, int takenQuantity)
		{
			// The promotion's quantity is multiplied by the number taken, at the unit price. For
			// example, 2 per promotion taken 3 times at 1.50 gives quantity 6 at 1.50.
			TransactionInvoiceDetail newDetail = Add(promotionDetail.ProductID.Value, promotionDetail.Quantity * (int)takenQuantity, price, promotionDetail.GratisReasonID, LineItemType.PromotionalPrice);
			newDetail.PromotionCode = DataAccess.Database.Find<PromotionalPrice>(promotionDetail.PromotionalPriceID).Code;

			return newDetail;
		}

		/// <summary>
		/// Lines go to ForwardSaleDetails for future-order headers and to Details otherwise.
		/// Companion lines are added before this one.
		/// </summary>
		public TransactionInvoiceDetail Add(long productID, decimal quantity, decimal price, long? gratisReasonID = null, LineItemType lineItemType = LineItemType.RequiredCOGSItem, EquipmentService service = null, int insertIndex = -1, bool contractOverage = false)
		{
			TransactionInvoiceDetail detail = new TransactionInvoiceDetail(lineItemType);
			var collection = Invoice.Header.SaleType == TransactionType.FutureOrder ? ForwardSaleDetails : Details;

			detail.DetailChanged += new TransactionInvoiceDetail.DetailChangedHandler(detailTotal_Changed);
			detail.ProductID = productID;
			detail.Price = price;
			detail.GratisReasonID = gratisReasonID;
			detail.EquipmentService = service;
			detail.ContractOverage = contractOverage;
			AddSubProduct(detail, service);
			AddDiscountProduct(detail);
			AddRedemptionProduct(detail);
			if (insertIndex > -1)
			{
				// insertIndex is the position of the line this one should follow, so it goes in at
				// insertIndex + 1.
				collection.Insert(insertIndex + 1, detail);
			}
			else
			{
				collection.Add(detail);
			}
			// Package plan setup always runs with RequiredCOGSItem here, whatever lineItemType was
			// passed.
			SetupPackagePlanProduct(detail, LineItemType.RequiredCOGSItem);
			// Quantity is set after package plan setup, once all linked lines exist.
			detail.Quantity = quantity;

			return detail;
		}

		/// <summary>
		/// Marks the line as a package plan sale when any plan's own product is this line's
		/// product, using the first such plan. Any exception is treated as not a sale.
		/// </summary>
		private bool SetupPackagePlanSale(TransactionInvoiceDetail invoiceDetail)
		{
			//Attempt to find this product as one of the ones associated to this package plan
			//as a sale item...
			try
			{
				var packagePlanData =
					DataAccess.Database.Table<PackagePlan>()
						.Where(data => data.ProductID == invoiceDetail.ProductID)
						.FirstOrDefault();

				if (packagePlanData != null)
				{
					invoiceDetail.PackagePlanSale = true;
					invoiceDetail.PackagePlanID = packagePlanData.ID;
				}
				else
				{
					invoiceDetail.PackagePlanSale = false;
				}
			}
			catch
			{
				invoiceDetail.PackagePlanSale = false;
			}

			return invoiceDetail.PackagePlanSale;
		}

		/// <summary>
		/// For a product covered by the customer's package plan, adds a package-plan line ahead of
		/// the invoice line and reprices the invoice line at the overage price. A product match is
		/// tried first, then groups of the stop's plan.
		/// </summary>
		public void SetupPackagePlanProduct(TransactionInvoiceDetail invoiceDetail, LineItemType type)
		{
			//Set up the attributes for the item if it is in fact a Package plan sale. If it is then no other actions are need.
			if (!SetupPackagePlanSale(invoiceDetail))
			{
				//Only attempt this if a package plan have been loaded.
				if (PackagePlanProducts.Count > 0)
				{
					//Attempt to find a package plan product first for the individual
					//item. If one is not available then look for one based upon group.

					CustomerPackagePlanProduct pkgPlanProduct = PackagePlanProducts.Find(data => data.ProductID == invoiceDetail.ProductID);
					TransactionInvoiceDetail detail;
					if (pkgPlanProduct != null)
					{
						detail = new TransactionInvoiceDetail(type);
						detail.DetailChanged += new TransactionInvoiceDetail.DetailChangedHandler(detailTotal_Changed);
						detail.ProductID = invoiceDetail.ProductID;
						detail.PackagePlanProduct = true;
						detail.Type = type;
						detail.Price = pkgPlanProduct.OveragePrice;
						detail.PackagePlanID = pkgPlanProduct.PackagePlanID;

						invoiceDetail.CustomerPackagePlanProduct = pkgPlanProduct;
						invoiceDetail.PackagePlanInvoiceDetail = detail;
						invoiceDetail.Price = pkgPlanProduct.OveragePrice;
						invoiceDetail.PriceOverride = true;
						invoiceDetail.PackagePlanOverage = true;

						if (type == LineItemType.FutureOrder)
						{
							ForwardSaleDetails.Add(detail);
						}
						else
						{
							var collection = Details.Contains(invoiceDetail) ? Details : ForwardSaleDetails;
							int index = collection.IndexOf(invoiceDetail);
							collection.Insert(index > -1 ? index : 0, detail);
						}
					}
					else
					{
						List<CustomerPackagePlanProduct> packagePlanGroups = PackagePlanProducts.FindAll(data => CustomerStop.PackagePlanID.HasValue && (data.PackagePlanID == CustomerStop.PackagePlanID.Value && data.Type == PackagePlanDetailType.Group)).ToList();

						// Every matching group adds its own package-plan line, and the invoice
						// line keeps the fields of the last group matched.
						foreach (var pkgGrp in packagePlanGroups)
						{
							var groupDetails =
								DataAccess.Database.Table<PackagePlanGroupDetail>()
									.Where(
										data =>
											data.PackagePlanGroupID == pkgGrp.PackagePlanGroupID && data.ProductID == invoiceDetail.ProductID)
									.ToList();
							if (groupDetails.Count > 0)
							{
								detail = new TransactionInvoiceDetail(type);
								detail.DetailChanged += new TransactionInvoiceDetail.DetailChangedHandler(detailTotal_Changed);
								detail.ProductID = invoiceDetail.ProductID;
								detail.PackagePlanProduct = true;
								detail.Type = type;
								detail.Price = pkgGrp.OveragePrice;
								detail.PackagePlanID = pkgGrp.PackagePlanID;

								invoiceDetail.CustomerPackagePlanProduct = pkgGrp;
								invoiceDetail.PackagePlanInvoiceDetail = detail;
								invoiceDetail.Price = pkgGrp.OveragePrice;
								invoiceDetail.PriceOverride = true;
								invoiceDetail.PackagePlanOverage = true;

								if (type == LineItemType.FutureOrder)
								{
									ForwardSaleDetails.Add(detail);
								}
								else
								{
									int index = Details.IndexOf(invoiceDetail);
									// If the invoice line is not in Details, the package-plan line
									// goes first.
									Details.Insert(index > -1 ? index : 0, detail);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds the service's products, then bills used parts grouped by their billing product.
		/// Every line created is recorded on the service.
		/// </summary>
		internal void Add(EquipmentService service)
		{
			List<EquipmentServiceProduct> products = DataAccess.Database.Table<EquipmentServiceProduct>().Where(data => data.EquipmentServiceID == service.ID).ToList();
			foreach (EquipmentServiceProduct product in products)
			{
				// Products missing from the master table are skipped.
				if (Product.Get(product.ProductID) != null)
				{
					TransactionInvoiceDetail newDetail = Add(product.ProductID, product.Quantity,
						Pricing.Price(QuickEntryInvoice.Instance.Customer, QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop, Product.Get(product.ProductID), null, product.Quantity, false, false));
					newDetail.EquipmentService = service;
					AddSubProduct(newDetail);
					AddDiscountProduct(newDetail);
					AddRedemptionProduct(newDetail);
					service.InvoiceDetail.Add(newDetail);
				}
			}

			//Combine any parts that were used that belong under a common product code.
			//Grout has a core product (i.e. sand) that should be billed based upon the combined amount.
			var combinedParts = service.PartList.GroupBy(d => d.BillingProductId);
			foreach (var partGroup in combinedParts)
			{
				// Parts with no billing product are not billed here.
				if (partGroup.Key.HasValue)
				{
					// The group's value is summed, e.g. 3 × 2.00 plus 1 × 4.00 gives 10.00.
					decimal amount = partGroup.Sum(d => d.Quantity * d.Price);
					TransactionInvoiceDetail detail = Details.FirstOrDefault(d => d.ProductID == partGroup.Key.Value);
					if (detail != null)
					{
						// An existing line for the billing product absorbs the amount into its
						// price. Otherwise a new line at quantity 1 carries it.
						detail.Price += amount;
					}
					else
					{
						detail = Add(partGroup.Key.Value, 1, amount, null);
					}

					AddSubProduct(detail);
					AddDiscountProduct(detail);
					AddRedemptionProduct(detail);
					service.InvoiceDetail.Add(detail);
				}
			}
		}

		/// <summary>
		/// Adds up to three rent slots for one piece of equipment. Each slot needs both its bill
		/// flag and its rent product.
		/// </summary>
		private void Add(Equipment rental)
		{
			if (rental.RentBill1)
			{
				if (rental.RentProductID1 != null)
				{
					TransactionInvoiceDetail T = new TransactionInvoiceDetail(LineItemType.Rent);
					rental.InvoiceDetail1 = T;
					T.RentalListItem = rental;
					T.RentNumber = 1;
					T.DetailChanged += new TransactionInvoiceDetail.DetailChangedHandler(detailTotal_Changed);
					T.ProductID = rental.RentProductID1.Value;
					// With separate prorated amounts, the slot line carries the rate less the
					// proration and a second line carries the proration. For example, a rate of 30
					// with 10 prorated gives 20 and 10.
					T.Price = DataAccess.BranchSettings.SeparateProratedRentAmounts ? rental.RentRate1 - rental.ProratedAmount1 : rental.RentRate1;
					T.EquipmentID = rental.ID;
					T.EquipmentSerialNumber = rental.SerialNumber;
					AddSubProduct(T);
					AddDiscountProduct(T);
					AddRedemptionProduct(T);
					Details.Add(T);
					// Package plan is applied before quantity is set. Prorated lines never get
					// package plan, sub-product, discount or redemption lines.
					SetupPackagePlanRent(T);
					T.Quantity = 1;

					if (DataAccess.BranchSettings.SeparateProratedRentAmounts && rental.ProratedAmount1 != 0)
					{
						T = new TransactionInvoiceDetail(LineItemType.Rent);
						rental.InvoiceDetail1_2 = T;
						T.RentalListItem = rental;
						T.RentNumber = 4;
						T.DetailChanged += new TransactionInvoiceDetail.DetailChangedHandler(detailTotal_Changed);
						T.ProductID = rental.RentProductID1.Value;
						T.Price = rental.ProratedAmount1;
						T.EquipmentID = rental.ID;
						T.EquipmentSerialNumber = rental.SerialNumber;
						T.ProratedRent = true;
						Details.Add(T);
						T.Quantity = 1;
					}
				}
			}

			if (rental.RentBill2)
			{
				if (rental.RentProductID2 != null)
				{
					TransactionInvoiceDetail U = new TransactionInvoiceDetail(LineItemType.Rent);
					rental.InvoiceDetail2 = U;
					U.RentalListItem = rental;
					U.RentNumber = 2;
					U.DetailChanged += new TransactionInvoiceDetail.DetailChangedHandler(detailTotal_Changed);
					U.ProductID = rental.RentProductID2.Value;
					U.Price = DataAccess.BranchSettings.SeparateProratedRentAmounts ? rental.RentRate2 - rental.ProratedAmount2 : rental.RentRate2;
					U.EquipmentID = rental.ID;
					U.EquipmentSerialNumber = rental.SerialNumber;
					AddSubProduct(U);
					AddDiscountProduct(U);
					AddRedemptionProduct(U);
					Details.Add(U);
					SetupPackagePlanRent(U);
					U.Quantity = 1;

					if (DataAccess.BranchSettings.SeparateProratedRentAmounts && rental.ProratedAmount2 != 0)
					{
						U = new TransactionInvoiceDetail(LineItemType.Rent);
						rental.InvoiceDetail2_2 = U;
						U.RentalListItem = rental;
						U.RentNumber = 5;
						U.DetailChanged += new TransactionInvoiceDetail.DetailChangedHandler(detailTotal_Changed);
						U.ProductID = rental.RentProductID2.Value;
						U.Price = rental.ProratedAmount2;
						U.EquipmentID = rental.ID;
						U.EquipmentSerialNumber = rental.SerialNumber;
						U.ProratedRent = true;
						Details.Add(U);
						U.Quantity = 1;
					}
				}
			}

			if (rental.RentBill3)
			{
				if (rental.RentProductID3 != null)
				{
					TransactionInvoiceDetail V = new TransactionInvoiceDetail(LineItemType.Rent);
					rental.InvoiceDetail3 = V;
					V.RentalListItem = rental;
					V.RentNumber = 3;
					V.DetailChanged += new TransactionInvoiceDetail.DetailChangedHandler(detailTotal_Changed);
					V.ProductID = rental.RentProductID3.Value;
					V.Price = DataAccess.BranchSettings.SeparateProratedRentAmounts ? rental.RentRate3 - rental.ProratedAmount3 : rental.RentRate3;
					V.EquipmentID = rental.ID;
					V.EquipmentSerialNumber = rental.SerialNumber;
					AddSubProduct(V);
					AddDiscountProduct(V);
					AddRedemptionProduct(V);
					Details.Add(V);
					SetupPackagePlanRent(V);
					V.Quantity = 1;

					if (DataAccess.BranchSettings.SeparateProratedRentAmounts && rental.ProratedAmount3 != 0)
					{
						V = new TransactionInvoiceDetail(LineItemType.Rent);
						rental.InvoiceDetail3_2 = V;
						V.RentalListItem = rental;
						V.RentNumber = 6;
						V.DetailChanged += new TransactionInvoiceDetail.DetailChangedHandler(detailTotal_Changed);
						V.ProductID = rental.RentProductID3.Value;
						V.Price = rental.ProratedAmount3;
						V.EquipmentID = rental.ID;
						V.EquipmentSerialNumber = rental.SerialNumber;
						V.ProratedRent = true;
						Details.Add(V);
						V.Quantity = 1;
					}
				}
			}
		}

		/// <summary>
		/// Consumes one package-plan unit only while any remain. Once QuantityAvailable reaches 0,
		/// further rents are billed normally.
		/// </summary>
		private void SetupPackagePlanRent(TransactionInvoiceDetail detail)
		{
			CustomerPackagePlanProduct pkgPlanProduct = PackagePlanProducts.Find(data => data.ProductID == detail.ProductID);
			if (pkgPlanProduct != null && pkgPlanProduct.QuantityAvailable > 0)
			{
				pkgPlanProduct.QuantityAvailable--;
				detail.PackagePlanProduct = true;
				detail.CustomerPackagePlanProduct = pkgPlanProduct;
			}
		}

		/// <summary>
		/// Recalculates tax for a line whenever it changes. Nothing happens without a customer
		/// stop.
		/// </summary>
		private void detailTotal_Changed(TransactionInvoiceDetail detail)
		{
			if (CustomerStop != null && detail != null)
			{
				SalesTax.Calculate(CustomerStop, detail, false);
			}
		}

		/// <summary>
		/// Counts units sold of the deposit type across non-deposit lines. Decimal quantities are
		/// truncated, e.g. 2.5 counts as 2. A null type gives 0.
		/// </summary>
		public long SoldQuantity(long? depositTypeID)
		{
			long volume = 0;
			if (depositTypeID.HasValue)
			{
				foreach (TransactionInvoiceDetail detail in Details)
				{
					if (detail.Type != LineItemType.Deposit)
					{
						if (detail.Product.DepositTypeID == depositTypeID)
						{
							volume = volume + (long)detail.Quantity; //variable product case            
						}
					}
				}
			}

			return volume;
		}

		public TransactionInvoiceDetail GetDetailItem(Guid guid)
		{
			return Details.Find(data => data.GUID.Equals(guid));
		}

		private void LoadSedimentAndWater()
		{
			if (CustomerStop != null)
			{
				//Load all items that have been added up to this point.
				SedimentAndWater = DataAccess.TransactionDatabase.Table<TransactionSedimentAndWater>().Where(data => data.TransactionInvoiceHeaderGUID == Invoice.Header.GUID).ToList();
			}
		}

		private void LoadBatchNumbers()
		{
			foreach (var detail in Details)
			{
				if (detail.Product.RequireBatchNumber)
				{
					detail.BatchNumbers = DataAccess.TransactionDatabase.Table<TransactionProductionBatchCode>().Where(item => item.TransactionInvoiceDetailGUID == detail.GUID).ToList();
				}
			}
		}
		/// <summary>
		/// Removed items are zeroed and kept in RemovedDefaultProducts so they can still be
		/// reported.
		/// </summary>
		internal void RemoveDefaultProduct(DefaultProductListItem defaultProductListItem)
		{
			defaultProductListItem.Quantity = 0;
			DefaultProducts.Remove(defaultProductListItem);
			RemovedDefaultProducts.Add(defaultProductListItem);
		}

		/// <summary>
		/// Details is searched before ForwardSaleDetails, and the first non-zero line found wins.
		/// </summary>
		internal TransactionInvoiceDetail GetUsedDetailItem(long productID)
		{
			//Do not return any invoice details that are 0 - this are used and manipulated only in appropriate situations.
			var result = Details.Find(item => item.ProductID.Equals(productID) && item.Quantity != 0);
			if (result == null)
			{
				result = ForwardSaleDetails.Find(item => item.ProductID.Equals(productID) && item.Quantity != 0);
			}
			return result;
		}

		internal bool ItemAlreadyExists(long productID)
		{
			return GetUsedDetailItem(productID) != null;
		}

		/// <summary>
		/// Applies a promotion to lines not yet promoted and without a fixed price. A sales-amount
		/// promotion covers every product, otherwise only the promotion's discountable products.
		/// Products on the exclusion list are skipped.
		/// </summary>
		internal void ApplyDiscount(PromotionalPrice promo)
		{
			//Get the promo here and check the exclusions. If they are not null then fill the dictionary for future
			//reference...
			bool appliesToAll = promo.BuySalesAmountPromotion;
			List<long> discountableProducts = new List<long>();
			if (!appliesToAll)
			{
				discountableProducts = BuyGets.GetDiscountableProducts(promo.ID);
			}

			var promoExclusionTable = promo != null ? DataAccess.Database.Table<PromotionalPriceExclusion>().Where(d => d.PromotionalPriceID == promo.ID).GroupBy(d => d.ProductID).ToDictionary(d => d.Key, d => true) : new Dictionary<long, bool>();
			bool isProductExcluded = false;

			foreach (var detail in (Invoice.Header.SaleType == TransactionType.Standard ? Details : ForwardSaleDetails))
			{
				//Make sure product is not excluded, it doesnt have a premade price, and there is no existing promotion code
				if (!detail.FixedPrice && String.IsNullOrWhiteSpace(detail.PromotionCode))
				{
					if (appliesToAll || discountableProducts.Any(d => d.Equals(detail.ProductID)))
					{
						if (!promoExclusionTable.TryGetValue(detail.ProductID, out isProductExcluded))
						{
							//Store the base price here...
							if (detail.OriginalPriceBeforeDiscount == null || detail.OriginalPriceBeforeDiscount == 0)
							{
								//Store the original price before the discount is applied.
								detail.OriginalPriceBeforeDiscount = detail.Price;
							}
							
							//This product qualifies for a discount...
							//The attribute must be present before the product price or any other processingoccurs
							detail.PromotionCode = promo.Code;
							detail.DiscountPromotion = true;

							if (promo.DiscountType == PromotionDiscountType.FixedAmount)
							{
								
								//Subtract the amount from the price of the product. This does not
								//carry over to free product or any product price overrides.
								detail.Price = Math.Round(detail.Price - promo.GetDiscountPercentage,
									DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero);
							}
							else
							{
								//Percent Discount
								detail.Price = Math.Round(detail.Price * (1 - (promo.GetDiscountPercentage / 100M)),
									DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps at most one count per equipment, updating it in place with a new timestamp.
		/// Equipment not in the master table is ignored.
		/// </summary>
		public void AddCylinderCount(long equipmentId, int cylinderCount)
		{
			if (CylinderCount.Any(d => d.EquipmentId == equipmentId))
			{
				// Single throws if the list ever holds two entries for the same equipment.
				var cylinderCountFromList = CylinderCount.Where(d => d.EquipmentId == equipmentId).Single();
				cylinderCountFromList.CylinderCount = cylinderCount;
				cylinderCountFromList.Timestamp = DateHelper.CurrentTime;
			}
			else
			{
				var equipment = DataAccess.Database.Find<Equipment>(equipmentId);
				if (equipment != null)
				{
					CylinderCount.Add(new TransactionEquipmentCylinderCount()
						{
							EquipmentId = equipmentId,
							SerialNumber = equipment.SerialNumber,
							CylinderCount = cylinderCount,
							Timestamp = DateHelper.CurrentTime
						});
				}
			}
		}
	}
}
