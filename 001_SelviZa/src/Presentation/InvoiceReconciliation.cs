/*
 * Builds the flat list of display rows and the totals for a reconciliation screen. Get picks
 * invoice headers by reconciliation type, ordered by transaction date, and loads each one as an
 * Invoice. For each invoice it appends a Header row, then SubItem lines for the stop and the
 * invoice, then detail rows, per-invoice total rows, payment rows and a blank separator. Running
 * sums across all invoices feed the closing Total rows and the salesTotal and quantityTotal out
 * values. Every per-invoice row carries its InvoiceHeaderID so a tapped row maps back to its
 * invoice; the closing Total rows leave it at 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SelviZa.Common.Utilities;
using SelviZa.Data;

namespace SelviZa.Presentation
{
	public class InvoiceReconciliation
	{
		/// <summary>
		/// One display row; which of Column1 to Column3 hold text depends on Type.
		/// </summary>
		public class Data
		{
			public long InvoiceHeaderID { get; set; }
			public Type Type { get; set; }
			public string Column1 { get; set; }
			public string Column2 { get; set; }
			public string Column3 { get; set; }
		}
       public enum MyEnum : byte { t1, t2, t3 }
        
		/// <summary>
		/// Row kinds that Get emits; Total rows come only after all invoices.
		/// </summary>
		public enum Type
		{
			Header,
			SubItem,
			InvoiceDetail,
			InvoiceTotal,
			InvoicePayment,
			Total,
            ExtendedDetailInformation,
        }

		/// <summary>
		/// dataList is appended to, not cleared; the out totals start at zero. routeId only matters
		/// for CustomerOrders, where null yields no invoices, but the five Total rows are still
		/// appended with zero amounts.
		/// </summary>
		public static void Get(Context context, ref List<Data> dataList, out decimal salesTotal, out decimal quantityTotal, ReconciliationType reconciliationType, string routeId = null)
		{
			salesTotal = 0;
			quantityTotal = 0;
            decimal subtotal = 0;
            decimal tax = 0;
            decimal depositTotal = 0;
			Data data;
			List<TransactionInvoiceHeader> list;
            // FutureOrders selects FutureOrder sale types, CustomerOrders selects Sales for the
            // given route, and Invoices or any other type selects all Sales.
            switch (reconciliationType)
			{
				case ReconciliationType.FutureOrders:
					list = DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>().Where(find => find.SaleType == TransactionType.FutureOrder).OrderBy(d => d.TransactionDate).ToList();
					break;
				case ReconciliationType.CustomerOrders:
					if (routeId == null)
					{
						list = new List<TransactionInvoiceHeader>();
					}
					else
					{
						list = DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>().Where(find => find.SaleType == TransactionType.Sales && find.RouteId == routeId).OrderBy(d => d.TransactionDate).ToList();
					}
					break;
				default:
					list = DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>().Where(find => find.SaleType == TransactionType.Sales).OrderBy(d => d.TransactionDate).ToList();
					break;
			}
			foreach (TransactionInvoiceHeader header in list)
			{
				// Each header is reloaded as an Invoice by ID; its Total values feed both this
				// invoice's rows and the running sums.
				Invoice invoice = new Invoice(null, header.ID);
				salesTotal += invoice.Total(TotalType.Total);
				subtotal += invoice.Total(TotalType.Pillage);
				tax += invoice.Total(TotalType.SalesTax);
				// The deposit sum includes deposit tax, so it reaches the grand total as one
				// amount.
				depositTotal += invoice.Total(TotalType.Deposit) + invoice.Total(TotalType.DepositTax);

                // The stop supplies the name, address, stop number and optional account number
                // below; the customer supplies the account number only when the additional account
                // number setting is off.
                var customer = DataAccess.Database.Find<Customer>(invoice.Header.CustomerID);
                var stop = DataAccess.Database.Find<CustomerStop>(invoice.Header.CustomerStopID);
                // Column1 is the stop's additional account number or the customer account number,
                // per the branch setting. Column2 is the stop number for scheduled stops,
                // otherwise the POS label.
                data = new Data
				{
					Type = Type.Header,
                    Column1 = DataAccess.BranchSettings.UseAdditionalAccountNumber ? stop.AdditionalAccountNumber : customer.AccountNumber,
                    Column2 = invoice.Header.ScheduledStopID != null ? stop.StopNumber : context.GetString(Resource.String.POS),
                    InvoiceHeaderID = invoice.Header.ID
				};
				dataList.Add(data);
				data = new Data
				{
					Type = Type.SubItem,
					Column1 = invoice.Header.InvoiceNumber,
					InvoiceHeaderID = invoice.Header.ID
				};
				dataList.Add(data);

				// The start time line appears only when the StartTime setting is not Off; the end
				// time line below always uses TransactionDate.
				if (DataAccess.HandheldClassSettings.StartTime != StartTimeType.Off)
				{
					data = new Data
					{
						Type = Type.SubItem,
						Column1 = string.Format(context.GetString(Resource.String.StartTimeFormat), invoice.Header.StartTime.ToString("HH:mm:ss")),
						InvoiceHeaderID = invoice.Header.ID
					};
					dataList.Add(data);
				}
				data = new Data
				{
					Type = Type.SubItem,
					Column1 = string.Format(context.GetString(Resource.String.EndTimeFormat), invoice.Header.TransactionDate.ToString("HH:mm:ss")),
					InvoiceHeaderID = invoice.Header.ID
				};
				dataList.Add(data);
				data = new Data
				{
					Type = Type.SubItem,
					Column1 = stop.Name,
					InvoiceHeaderID = invoice.Header.ID
				};
				dataList.Add(data);
				// Empty address lines produce no row.
				if (stop.Address1.Length > 0)
				{
					data = new Data
					{
						Type = Type.SubItem,
						Column1 = stop.Address1,
						InvoiceHeaderID = invoice.Header.ID
					};
					dataList.Add(data);
				}
				if (stop.Address2.Length > 0)
				{
					data = new Data
					{
						Type = Type.SubItem,
						Column1 = stop.Address2,
						InvoiceHeaderID = invoice.Header.ID
					};
					dataList.Add(data);
				}
                // An order route line needs the setting, a non-blank delivery order number, a
                // found order and a non-blank ForwardSalesRoute.
                if (DataAccess.HandheldClassSettings.ShowOrderRouteOnInvoiceReconciliation && !String.IsNullOrWhiteSpace(header.DeliveryOrderNumber))
                {
                    var order = DataAccess.Database.Find<DeliveryOrder>(d => d.Number == header.DeliveryOrderNumber);
                    if (order != null && !String.IsNullOrWhiteSpace(order.ForwardSalesRoute))
                    {
                        data = new Data
                        {
                            Type = Type.SubItem,
                            Column1 = string.Format(context.GetString(Resource.String.OrderRouteFormat), order.ForwardSalesRoute),
                            InvoiceHeaderID = invoice.Header.ID
                        };
                        dataList.Add(data);
                    }
                }
				// Future orders read forward sale details; when grouping by product code and price
				// is on, the list is replaced by GetGroupedDetails.
				List<TransactionInvoiceDetail> details = reconciliationType == ReconciliationType.FutureOrders ? invoice.AllForwardSaleDetails : invoice.AllSaleDetails;
				if (DataAccess.HandheldClassSettings.GroupInvoiceDetailByProductCodeAndPrice)
				{
					details = TransactionInvoiceDetail.GetGroupedDetails(details);
				}
                // Restarted for every invoice; it is shown on this invoice's total rows and added
                // to quantityTotal.
                decimal loadReferenceQuantityTotal = 0;
				foreach (TransactionInvoiceDetail detail in details)
				{
					// Zero-quantity details produce no rows and add nothing to the load reference
					// total.
					if (detail.Quantity != 0)
					{
						data = new Data
						{
							Type = Type.InvoiceDetail,
							Column1 = detail.Quantity.ToQuantityString(detail.Product),
							Column2 = detail.Product.Description,
							Column3 = detail.Price.ToPriceString(),
							InvoiceHeaderID = invoice.Header.ID
						};
						dataList.Add(data);
                        // The extended row holds the product or alternate code, the unit code in
                        // brackets, and the UPC in Column3 only when PrintUPC is on and the UPC is
                        // non-blank.
                        if (DataAccess.HandheldClassSettings.InvoiceReconciliationPrintExtendedDetailInformation)
                        {
                            data = new Data
                            {
                                Type = Type.ExtendedDetailInformation,
                                Column1 = DataAccess.BranchSettings.ShowSecondaryProductCode ? detail.Product.AlternateProductCode : detail.Product.Code,
                                Column2 = string.IsNullOrWhiteSpace(detail.Product.UnitCode) ? "" : "[" + detail.Product.UnitCode + "]",
                                InvoiceHeaderID = invoice.Header.ID
                            };
                            if (DataAccess.HandheldClassSettings.PrintUPC && !string.IsNullOrWhiteSpace(detail.Product.UPC))
                            {
                                data.Column3 = detail.Product.UPC;
                            }
                            dataList.Add(data);
                        }
                        // Non-inventory products are left out of the load reference quantity.
                        if (DataAccess.HandheldClassSettings.ShowLoadReferenceQuantityTotalOnInvoiceReconciliation && !detail.Product.NonInventoryProduct)
                        {
                            // A product that is itself the load reference counts one for one.
                            if (detail.Product.BaseRelationLoadReference)
                            {
                                loadReferenceQuantityTotal += detail.Quantity;
                            }
                            else
                            {
                                // Otherwise it looks for the load-reference product sharing this
                                // product's base code, using the product's own code when it has no
                                // base relation code.
                                var baseUnitCode = string.IsNullOrWhiteSpace(detail.Product.BaseRelationProductCode) ? detail.Product.Code : detail.Product.BaseRelationProductCode;
                                var baseUnitProduct = DataAccess.Database.Find<Product>(d => d.BaseRelationLoadReference && d.BaseRelationProductCode == baseUnitCode);
                                if (baseUnitProduct != null)
                                {
                                    // The quantity is converted into load-reference units and
                                    // truncated by the int cast: 3 units with BaseRelationQuantity
                                    // 12, against a reference BaseRelationQuantity of 24, give
                                    // 36/24 = 1.5, so 1 is added.
                                    loadReferenceQuantityTotal += (int)((detail.Quantity * (string.IsNullOrWhiteSpace(detail.Product.BaseRelationProductCode) ? 1 : detail.Product.BaseRelationQuantity)) / baseUnitProduct.BaseRelationQuantity);
                                }
                                else
                                {
                                    // With no matching load-reference product, the raw quantity is
                                    // added.
                                    loadReferenceQuantityTotal += detail.Quantity;
                                }
                            }
                        }
					}
				}
				// The second row's amount adds SalesTax to Subtotal only when tax is not
				// inclusive: a subtotal of 100 with tax of 8 shows 108.00, or 100.00 when tax is
				// inclusive.
				data = new Data
				{
					Type = Type.InvoiceTotal,
					Column1 = context.GetString(Resource.String.TotalLabel),
					Column2 = invoice.Total(TotalType.SalesTax).ToTotalString(),
					InvoiceHeaderID = invoice.Header.ID
				};
				dataList.Add(data);
				data = new Data
				{
					Type = Type.InvoiceTotal,
					Column1 = context.GetString(Resource.String.SubtotalLabel),
					Column2 = (invoice.Total(TotalType.Subtotal) + (DataAccess.BranchSettings.SalesTaxInclusive ? 0 : invoice.Total(TotalType.SalesTax))).ToTotalString(),
					InvoiceHeaderID = invoice.Header.ID
				};
				dataList.Add(data);
                // quantityTotal sums the load reference totals when that setting is on, otherwise
                // each invoice's QuantityTotal.
                if (DataAccess.HandheldClassSettings.ShowLoadReferenceQuantityTotalOnInvoiceReconciliation)
                {
                    data = new Data
                    {
                        Type = Type.InvoiceTotal,
                        Column1 = context.GetString(Resource.String.LoadReferenceQuantityTotal),
                        Column2 = loadReferenceQuantityTotal.ToString(),
                        InvoiceHeaderID = invoice.Header.ID
                    };
                    dataList.Add(data);
                    quantityTotal += loadReferenceQuantityTotal;
                }
                else
                {
                    quantityTotal += invoice.Total(TotalType.QuantityTotal);
                }
                // The payment label index is the payment type's integer value minus one.
                foreach (TransactionPayment payment in invoice.Payments)
				{
					data = new Data
					{
						Type = Type.InvoicePayment,
						Column1 = DataAccess.BranchSettings.PaymentLabel((int)payment.Type - 1),
						Column2 = payment.Amount.ToTotalString(),
						InvoiceHeaderID = invoice.Header.ID
					};
					dataList.Add(data);
				}
				// A blank SubItem row separates one invoice from the next.
				data = new Data
				{
					Type = Type.SubItem,
					Column1 = "",
					InvoiceHeaderID = invoice.Header.ID
				};
				dataList.Add(data);
			}
			// The sales subtotal is salesTotal minus the Pillage sum, minus tax when tax is
			// inclusive: 500 - 20 - 40 = 440, or 480 when tax is exclusive.
			data = new Data
			{
				Type = Type.Total,
				Column1 = context.GetString(reconciliationType == ReconciliationType.FutureOrders ? Resource.String.FutureOrderSubtotal : Resource.String.SalesSubtotal),
                Column2 = (salesTotal - subtotal - (DataAccess.BranchSettings.SalesTaxInclusive ? tax : 0)).ToTotalString()
            };
			
			dataList.Add(data);
			data = new Data
			{
				Type = Type.Total,
				Column1 = "Deposit Total:",
				Column2 = depositTotal.ToTotalString()
			};

			dataList.Add(data);
			data = new Data
			{
				Type = Type.Total,
				Column1 = context.GetString(Resource.String.SalesPillageLabel),
				Column2 = subtotal.ToTotalString()
			};
			dataList.Add(data);
			data = new Data
			{
				Type = Type.Total,
				Column1 = context.GetString(Resource.String.TotalLabel),
				Column2 = tax.ToTotalString()
			};
			dataList.Add(data);
			// The grand total adds deposits, and adds tax only when it is exclusive: 500 + 30 + 40
			// = 570, or 530 when tax is inclusive.
			data = new Data
			{
				Type = Type.Total,
				Column1 = context.GetString(Resource.String.GrandTotal),
                Column2 = (salesTotal + depositTotal + (DataAccess.BranchSettings.SalesTaxInclusive ? 0 : tax)).ToTotalString()
            };
			dataList.Add(data);
		}
	}
}
