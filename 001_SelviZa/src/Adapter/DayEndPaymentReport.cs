/*
 * Builds the ordered row list for a day-end payment report from the transaction database. Get
 * appends sections in display order: one section for each payment type enabled in a settings flag
 * string, then refunds, then summary totals, then optionally charge sales with an unpaid balance,
 * then pending credit cards. Each section is made of Header, Detail, Total, Spacer and Summary
 * rows. AddDetailLine turns one payment and its invoice header into a Detail row and looks up the
 * customer stop to get the name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using static SelviZa.Common.DataLayer.Data.TransactionInvoiceHeader;
using SelviZa.Presentation;

namespace SelviZa.Adapter
{
	public class DayEndPaymentReport
	{
		/// <summary>
		/// One report row. Which fields are filled depends on RowType; spacer rows carry only the
		/// type.
		/// </summary>
		public class Data
		{
			public ReportRowType RowType { get; set; }
			public string Sequence { get; set; } = "";
			public string AccountNumber { get; set; } = "";
			public string CustomerName { get; set; } = "";
			public string CheckNumber { get; set; } = "";
			public bool COD { get; set; } = true;
			public string Label { get; set; } = "";
			public PaymentType PaymentType { get; set; }
			public decimal PaymentAmount { get; set; }
			public bool ShowCODROA { get; set; } = true;
		}

		public static List<Data> Get()
		{
			var dataList = new List<Data>();

			#region Get Payments, excluding refunds
			// Only positive amounts count as payments. Refunds are negative and are read
			// separately below, and zero amounts appear in neither list.
			var payments = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.Amount > 0).OrderBy(d => d.ID).ToList();

			var flags = DataAccess.HandheldClassSettings.PaymentTypeFlags;
			// Each character position in the flag string is one payment type, and position i maps
			// to enum value i + 1. For example, "101" enables types 1 and 3. Any character other
			// than "1" leaves that type out.
			for (int i = 0; i < flags.Length; i++)
			{
				if (flags.Substring(i, 1) == "1")
				{
					var paymentType = (PaymentType)(i + 1);
					var typeData = payments.Where(d => d.Type == paymentType).ToList();

					// for credit cards, filter out the pending ones
					if (paymentType == SelviZa.Common.DataLayer.Data.PaymentType.CreditCard)
					{
						// Card payments without an approval code are left out of this section and
						// listed under the pending section at the end. The summary totals still
						// use the full payments list.
						typeData = typeData.Where(d => d.CreditCardApprovalCode != null && d.CreditCardApprovalCode.Length > 0).ToList();
                    }

					// A section is shown when it has rows, or always when empty sections are not
					// hidden.
					if (typeData.Any() || !DataAccess.HandheldClassSettings.HideEmptySectionsOnDayEnd)
                    {
						// add type header
						dataList.Add(new Data
						{
							RowType = ReportRowType.Header,
							Label = DataAccess.BranchSettings.PaymentLabel(paymentType),
							PaymentType = paymentType
						});

						// add lines
						foreach (var payment in typeData)
						{
							var invoiceHeader = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(d => d.GUID == payment.TransactionInvoiceHeaderGuid);

							AddDetailLine(ref dataList, payment, invoiceHeader);
						}

						// add type total
						dataList.Add(new Data
						{
							RowType = ReportRowType.Total,
							PaymentType = paymentType,
							Label = "TOTAL " + DataAccess.BranchSettings.PaymentLabel(paymentType).ToUpper() + " =",
							PaymentAmount = typeData.Sum(d => d.Amount)
						});
					}
				}
			}
			#endregion

			#region Get refunds
			// Refunds are read even when AllowRefunds is off, so the summary totals below include
			// them whether or not their section is shown.
			var refunds = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.Amount < 0).ToList();

			if (DataAccess.HandheldClassSettings.AllowRefunds)
			{
				if (refunds.Any() || !DataAccess.HandheldClassSettings.HideEmptySectionsOnDayEnd)
				{
					// add refunds header
					dataList.Add(new Data
					{
						RowType = ReportRowType.Header,
						Label = "Refunds"
					});

					// add lines
					foreach (var refund in refunds)
					{
						var invoiceHeader = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(d => d.GUID == refund.TransactionInvoiceHeaderGuid);

						AddDetailLine(ref dataList, refund, invoiceHeader);
					}

					// add refunds total
					dataList.Add(new Data
					{
						RowType = ReportRowType.Total,
						Label = "TOTAL REFUNDS =",
						PaymentAmount = refunds.Sum(d => d.Amount)
					});
				}
			}
			#endregion

			#region Add Payment Summary Totals
			dataList.Add(new Data { RowType = ReportRowType.Spacer });
			dataList.Add(new Data { RowType = ReportRowType.Spacer });
			dataList.Add(new Data { RowType = ReportRowType.Summary, Label = "TOTAL RECEIVED", PaymentAmount = payments.Sum(d => d.Amount) });
			dataList.Add(new Data { RowType = ReportRowType.Summary, Label = "LESS REFUNDS", PaymentAmount = refunds.Sum(d => d.Amount) });
			dataList.Add(new Data { RowType = ReportRowType.Spacer });
			// Refunds are negative, so adding them subtracts. For example, 500 received with -40
			// refunded gives 460 on hand.
			dataList.Add(new Data { RowType = ReportRowType.Summary, Label = "AMOUNT ON HAND", PaymentAmount = payments.Sum(d => d.Amount) + refunds.Sum(d => d.Amount) });

			dataList.Add(new Data { RowType = ReportRowType.Spacer });
			// The COD/ROA split follows each payment's own COD flag, and refunds are included on
			// both sides.
			dataList.Add(new Data { RowType = ReportRowType.Summary, Label = "TOTAL COD", PaymentAmount = payments.Where(d => d.COD).Sum(d => d.Amount) + refunds.Where(d => d.COD).Sum(d => d.Amount) });
			dataList.Add(new Data { RowType = ReportRowType.Summary, Label = "TOTAL ROA", PaymentAmount = payments.Where(d => !d.COD).Sum(d => d.Amount) + refunds.Where(d => !d.COD).Sum(d => d.Amount) });
			#endregion

			#region Charge Sales
			if (DataAccess.HandheldClassSettings.UseCashSalesSectionOnDayEnd)
			{
				// This first pass only decides whether the section has any rows. It stops at the
				// first charge invoice that still has a balance.
				var invoiceHeaders = DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>().ToList();
				bool anyChargeSales = false;
				foreach (var invoiceHeader in invoiceHeaders)
				{
					if (invoiceHeader.SaleType == SaleTypes.Charge)
					{
						decimal totalAppliedToInvoice = 0;
						var invoicePayments = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.TransactionInvoiceHeaderGuid == invoiceHeader.GUID).ToList();
						foreach (var invoicePayment in invoicePayments)
						{
							totalAppliedToInvoice += invoicePayment.Amount;
						}
						// The balance is the invoice amount plus tax, minus every payment linked
						// to the invoice. For example, 100 + 8 − 50 leaves 58. Refunds and pending
						// card payments linked to the invoice are counted too, because this query
						// does not filter them.
						var remainingBalance = invoiceHeader.Amount + invoiceHeader.Tax - totalAppliedToInvoice;

						if (remainingBalance > 0)
						{
							anyChargeSales = true;
							break;
						}
					}
				}

				if (anyChargeSales || !DataAccess.HandheldClassSettings.HideEmptySectionsOnDayEnd)
				{

					dataList.Add(new Data { RowType = ReportRowType.Spacer });
					var cashTotal = (decimal)0;
					dataList.Add(new Data
					{
						RowType = ReportRowType.Header,
						Label = "Charge Sales"
					});
					// The second pass repeats the balance calculation for every charge invoice and
					// emits a row for each one that is still owed.
					foreach (var invoiceHeader in invoiceHeaders)
					{
						if (invoiceHeader.SaleType == SaleTypes.Charge)
						{
							decimal totalAppliedToInvoice = 0;
							var invoicePayments = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.TransactionInvoiceHeaderGuid == invoiceHeader.GUID).ToList();

							foreach (var invoicePayment in invoicePayments)
							{
								totalAppliedToInvoice += invoicePayment.Amount;
							}
							var remainingBalance = invoiceHeader.Amount + invoiceHeader.Tax - totalAppliedToInvoice;
							if (remainingBalance > 0)
							{
								cashTotal += remainingBalance;
								// A temporary cash payment holding the balance lets the shared
								// detail builder render the row. showCODROA false hides the
								// COD/ROA marker for these rows.
								AddDetailLine(ref dataList, new TransactionPayment(PaymentType.Cash, false, remainingBalance), invoiceHeader, false);
							}
						}
					}

					// add total
					dataList.Add(new Data
					{
						RowType = ReportRowType.Total,
						Label = "TOTAL =",
						PaymentAmount = cashTotal
					});

					dataList.Add(new Data { RowType = ReportRowType.Spacer });
					// The day total is the net COD amount plus the outstanding charge balances.
					dataList.Add(new Data { RowType = ReportRowType.Summary, Label = "TOTAL DAY", PaymentAmount = payments.Where(d => d.COD).Sum(d => d.Amount) + refunds.Where(d => d.COD).Sum(d => d.Amount) + cashTotal });
					dataList.Add(new Data { RowType = ReportRowType.Spacer });
				}
			}
			#endregion

			#region Pending Credit Card
			{
				// This section ignores HideEmptySectionsOnDayEnd and appears only when at least
				// one card payment lacks an approval code.
				var pendingCreditCardPayments = payments.Where(data => data.Type == SelviZa.Common.DataLayer.Data.PaymentType.CreditCard && data.Amount > 0 && (data.CreditCardApprovalCode == null || data.CreditCardApprovalCode.Length == 0)).OrderBy(d => d.ID).ToList();
				if (pendingCreditCardPayments.Any())
				{
					// add pending credit card header
					dataList.Add(new Data
					{
						RowType = ReportRowType.Header,
						Label = "Credit Card (Pending)"
					});

					// add lines
					foreach (var payment in pendingCreditCardPayments)
					{
						var invoiceHeader = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(data => data.GUID == payment.TransactionInvoiceHeaderGuid);

						AddDetailLine(ref dataList, payment, invoiceHeader);
					}

					// add pending credit card total
					dataList.Add(new Data
					{
						RowType = ReportRowType.Total,
						Label = "TOTAL PENDING CC =",
						PaymentAmount = pendingCreditCardPayments.Sum(d => d.Amount)
					});
                }
            }
			#endregion

			return dataList;
		}

		/// <summary>
		/// Adds one Detail row. The invoice header supplies the sequence and account fields, and
		/// the customer name comes from the CustomerStop record with the header's stop ID in the
		/// main database. Unless the additional account number is used, the account shows as
		/// account-stop with the stop trimmed, so "1234" and " 7 " become "1234-7".
		/// </summary>
		private static void AddDetailLine(ref List<DayEndPaymentReport.Data> dataList, TransactionPayment payment, TransactionInvoiceHeader invoiceHeader, bool showCODROA = true)
		{
			var customerStop = DataAccess.Database.Find<CustomerStop>(invoiceHeader.CustomerStopID);

			dataList.Add(new Data
			{
				RowType = ReportRowType.Detail,
				Sequence = invoiceHeader.SequenceNumber,
				AccountNumber = DataAccess.BranchSettings.UseAdditionalAccountNumber ? invoiceHeader.AdditionalAccountNumber : invoiceHeader.AccountNumber + "-" + invoiceHeader.StopNumber.Trim(),
				CustomerName = customerStop.Name,
				COD = payment.COD,
				PaymentAmount = payment.Amount,
				PaymentType = payment.Type,
				CheckNumber = payment.CheckNumber,
				ShowCODROA = showCODROA
			});
		}
	}
}
