/*
 * Prints the closing sections of an invoice receipt: sediment-and-water test tables, the invoice
 * message, credit terms, next delivery date, fuel and on-hand totals, credit-balance banner,
 * payments with change due, payment discount, previous and new account balances, invoice total and
 * sales tax. Each method checks the settings and stop flags that gate its section, builds the
 * text, and writes it to the shared printer, mostly wrapped in start and end debug log entries.
 * Amounts are right-aligned by padding them to the font's characters per line minus the label
 * text. When the branch exchange rate is nonzero, the amount converted to the secondary currency
 * is placed in parentheses after the label.
 */
#region

using System;
using System.Linq;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

#endregion
// ReSharper disable RedundantDefaultMemberInitializer

namespace SelviZa.Common.BusinessLayer
{
    public partial class Invoice
    {
        #region Printing

        /// <summary>
        /// Builds one eight-row table per entry in Data, with one 5-character column per
        /// sediment-and-water test, then prints each row after a fixed 14-character label so that
        /// the test columns line up.
        /// </summary>
        private void PrintSedimentAndWater()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintSedimentAndWater - START");

            // The eight rows are created afresh for each entry in Data, so each table carries only
            // that entry's columns; a null row appends as empty, so an entry with no tests prints
            // bare labels.
            foreach (var fd in Data)
            {
                // Index 0 to 7 match the Tank, Tier, Water, Sediment, Color, Clarity, Particulates
                // and Foreign Liq. rows printed below.
                var lines = new string[8];
                foreach (var swtest in fd.SedimentAndWater)
                {
                    // The tier is rated against the master account number of the customer on the
                    // shared QuickEntryInvoice instance, not against this invoice's Customer
                    // property.
                    var tier =
                        swtest.Tier(QuickEntryInvoice.Instance.CustomerInvoice.Customer.MasterAccountNumber);

                    // Tank is printed one higher than stored, so a stored 0 prints as "    1".
                    lines[0] += (swtest.Tank + 1).ToString().PadLeft(5);
                    lines[1] += tier.ToString().PadLeft(5);
                    lines[2] += swtest.WaterLevel.ToString().PadLeft(5);
                    lines[3] += swtest.SedimentLevel.ToString().PadLeft(5);
                    // Color is shifted by one the same way as Tank, so a stored 2 prints as 3.
                    lines[4] += (swtest.Color + 1).ToString().PadLeft(5);
                    // Clarity 0 prints CLR and 1 prints CLD; any other value, including negatives,
                    // falls through to CST.
                    lines[5] += ((swtest.Clarity == 0 ? "CLR" : swtest.Clarity == 1 ? "CLD" : "CST").PadLeft(5));
                    lines[6] += ((swtest.Particulates ? "Y" : "N").PadLeft(5));
                    lines[7] += ((swtest.ForeignLiquids ? "Y" : "N").PadLeft(5));
                }

                // The heading and the blank line after the table are printed once per Data entry,
                // so two entries give two complete tables.
                printer.Print(Printer.Font.A, Printer.Justification.Left,
                    "According to our analysis, your fuel was rated:");
                printer.NewLine();
                printer.Print(Printer.Font.A, Printer.Justification.Left, "         Tank: " + lines[0]);
                printer.SeparatorLine();
                printer.Print(Printer.Font.A, Printer.Justification.Left, "  Tier Rating:" + lines[1]);
                printer.Print(Printer.Font.A, Printer.Justification.Left, "   Water (in):" + lines[2]);
                printer.Print(Printer.Font.A, Printer.Justification.Left, "Sediment (in):" + lines[3]);
                printer.Print(Printer.Font.A, Printer.Justification.Left, " Color Rating:" + lines[4]);
                printer.Print(Printer.Font.A, Printer.Justification.Left, "      Clarity:" + lines[5]);
                printer.Print(Printer.Font.A, Printer.Justification.Left, " Particulates:" + lines[6]);
                printer.Print(Printer.Font.A, Printer.Justification.Left, " Foreign Liq.:" + lines[7]);
                printer.NewLine();
            }
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintSedimentAndWater - END");
        }

        /// <summary>
        /// Called with a placement flag; the message prints only when that flag matches the
        /// PrintInvoiceMessageUnderCustomerInformation setting, so of the two placements just one
        /// produces output and the other call prints nothing.
        /// </summary>
        private void PrintInvoiceMessage(bool customerInformationSection)
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintInvoiceMessage - START");
            if (!PrimaryStop.CustomerStop.BlockPrintingOfInvoiceMessage)
            {
                // True when both the flag and the setting are true, or both are false.
                if ((customerInformationSection &&
                     HandheldClassSettings.PrintInvoiceMessageUnderCustomerInformation) ||
                    (!customerInformationSection &&
                     !HandheldClassSettings.PrintInvoiceMessageUnderCustomerInformation))
                {
                    // The && terms bind tighter than ||, so this passes when the customer message
                    // is non-empty, or when a scheduled stop with a delivery order has a non-empty
                    // order message.
                    if (PrimaryStop.CustomerStop.InvoiceMessage.Length > 0 ||
                        PrimaryStop.ScheduledStop != null &&
                        PrimaryStop.ScheduledStop.DeliveryOrder != null &&
                        PrimaryStop.ScheduledStop.DeliveryOrder.InvoiceMessage.Length > 0)
                    {
                        var invoiceMessage = PrimaryStop.CustomerStop.InvoiceMessage;
                        var orderInvoiceMessage = "";
                        var message = "";
                        if (PrimaryStop.ScheduledStop != null &&
                            PrimaryStop.ScheduledStop.DeliveryOrder != null &&
                            PrimaryStop.ScheduledStop.DeliveryOrder.InvoiceMessage.Length > 0)
                            orderInvoiceMessage = PrimaryStop.ScheduledStop.DeliveryOrder.InvoiceMessage;

                        // The two messages are joined with " - " only when both are non-empty; for
                        // example "Gate code 12" and "Call ahead" become "Gate code 12 - Call
                        // ahead", while an empty customer message leaves just the order message.
                        invoiceMessage += (invoiceMessage.Length > 0 && orderInvoiceMessage.Length > 0 ? " - " : "") +
                                          orderInvoiceMessage;

                        // Splitting on both CR and LF with empty entries removed means a "\r\n"
                        // break gives no blank line, and blank lines in the message are dropped.
                        var lines = invoiceMessage.Split(new[] {'\r', '\n'},
                            StringSplitOptions.RemoveEmptyEntries);
                        if (lines != null && lines.Length > 0)
                        {
                            // In the customer information section each line is handed to PrintWrap
                            // left-justified; elsewhere the lines are cut by hand and centered.
                            if (customerInformationSection)
                            {
                                foreach (var description in lines)
                                    printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, description);
                            }
                            else
                            {
                                // Each line is cut into chunks of the Font A line width. With 32
                                // characters per line, a 70-character line prints the first 32
                                // characters trimmed, then the trimmed remainder of 38 gives 32
                                // more, then the last 6.
                                foreach (var description in lines)
                                {
                                    var remainingLine = description;
                                    while (remainingLine.Length > 0)
                                    {
                                        // A line exactly as long as the width takes the else
                                        // branch and prints whole, untrimmed.
                                        if (remainingLine.Length >
                                            printer.GetCharactersPerLine(Printer.Font.A))
                                        {
                                            message =
                                                remainingLine.Substring(0,
                                                    printer.GetCharactersPerLine(Printer.Font.A)).Trim();
                                            // Trimming the remainder drops the space at the cut,
                                            // so the next chunk does not start with a blank.
                                            remainingLine =
                                                remainingLine.Substring(printer.GetCharactersPerLine(Printer.Font.A))
                                                    .Trim();
                                        }
                                        else
                                        {
                                            message = remainingLine;
                                            remainingLine = "";
                                        }

                                        // A chunk that trims down to nothing is skipped rather
                                        // than printed as an empty centered line.
                                        if (message.Length > 0)
                                        {
                                            printer.Print(Printer.Font.A, Printer.Justification.Center,
                                                message);
                                        }
                                    }
                                }
                                printer.NewLine();
                            }
                        }
                    }
                }
            }
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintInvoiceMessage - END");
        }

        /// <summary>
        /// Prints the customer's terms description only when the setting is on, the customer has a
        /// terms code, and the first CustomerCreditTerms row with that code exists and has a
        /// non-empty description.
        /// </summary>
        private void PrintCreditTerms()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintCreditTerms - START");
            if (HandheldClassSettings.PrintCreditTermsOnInvoice && Customer.CustomerTermsCode.Length > 0)
            {
                // FirstOrDefault yields null when no row has the code, which the check below
                // handles by printing nothing.
                var creditTerms =
                    DataAccess.Database.Table<CustomerCreditTerms>()
                        .Where(data => data.Code == Customer.CustomerTermsCode)
                        .FirstOrDefault();
                if (creditTerms != null && creditTerms.Description.Length > 0)
                {
                    printer.Print(Printer.Font.A, Printer.Justification.Center,
                        "Terms: " + creditTerms.Description);
                }
            }
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintCreditTerms - END");
        }

        /// <summary>
        /// Prints the next delivery date unless it is null or either the handheld setting or the
        /// customer stop blocks it.
        /// </summary>
        private void PrintNextDeliveryDate()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintNextDeliveryDate - START");
            if (PrimaryStop.CustomerStop.NextDeliveryDate != null && !HandheldClassSettings.BlockNextDeliveryDate &&
                !PrimaryStop.CustomerStop.BlockPrintingOfNextDeliveryDate)
            {
                // The label is the configured ReceiptNextDeliveryDateLabel plus ": " when one is
                // set; otherwise the service-date setting picks "Next Service: " or "Next
                // Delivery: ". The date uses the current culture's short date format.
                printer.Print((HandheldClassSettings.PaperSaver || isShoppingCart ? Printer.Font.A : Printer.Font.J),
                    Printer.Justification.Center,
                    (HandheldClassSettings.ReceiptNextDeliveryDateLabel.Length == 0
                        ? (HandheldClassSettings.UseServiceDateInsteadOfDeliveryDate)
                            ? "Next Service: "
                            : "Next Delivery: "
                        : HandheldClassSettings.ReceiptNextDeliveryDateLabel + ": ") +
                    PrimaryStop.CustomerStop.NextDeliveryDate.Value.ToShortDateString());
            }
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintNextDeliveryDate - END");
        }

        /// <summary>
        /// Prints the configured label, a space and the header's inventory quantity on the truck,
        /// in Font J and centered.
        /// </summary>
        private void PrintTotalFuel()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintTotalFuel - START");
            if (HandheldClassSettings.PrintTotalFuel)
            {
                printer.Print(Printer.Font.J, Printer.Justification.Center,
                    HandheldClassSettings.TotalFuelLabel + " " + Header.InventoryQuantityOnTruck);
            }
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintTotalFuel - END");
        }

        /// <summary>
        /// Prints a whole-number on-hand total across every deposit list item of every Data entry,
        /// skipped for the configured cash customer.
        /// </summary>
        private void PrintOnHandQuantities()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintOnHandQuantities - START");
            if (HandheldClassSettings.PrintOnHand && Customer.AccountNumber !=
                HandheldClassSettings.CashCustomer)
            {
                decimal onHandTotal = 0;
                // Each item is floored before it is added, so quantities of 3.7 and 0.6 add to 3 +
                // 0 = 3, not floor(4.3) = 4; a negative sum such as -0.5 floors to -1.
                foreach (var fd in Data)
                    foreach (var item in fd.DepositListItems)
                        onHandTotal += Math.Floor(item.InvoiceDetail.Quantity + item.OnHandQuantity);

                var label = !string.IsNullOrWhiteSpace(HandheldClassSettings.OnHandLabel)
                    ? HandheldClassSettings.OnHandLabel
                    : "On Hand";
                // The total is already whole after flooring, so the cast to long only removes the
                // decimal places from the printed text.
                printer.Print(Printer.Font.A, Printer.Justification.Left, label + ":  " + (long) onHandTotal);
                printer.NewLine();
            }
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintOnHandQuantities - END");
        }

        /// <summary>
        /// Writes only its start and end log entries; it prints nothing.
        /// </summary>
        private void PrintProductClassSummary()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore,
                "Print Invoice - PrintProductClassSummary - START");
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintProductClassSummary - END");
        }

        /// <summary>
        /// A negative NewAccountBalance means the customer is in credit; the banner is shown then,
        /// unless balances are suppressed for the stop or blocked by setting.
        /// </summary>
        private void PrintCreditBalanceNotice()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore,
                "Print Invoice - PrintCreditBalanceNotice - START");
            if (!PrimaryStop.CustomerStop.SuppressBalances && NewAccountBalance < 0 &&
                !HandheldClassSettings.BlockAccountBalanceOnScreen)
            {
                printer.NewLine();
                printer.NewLine();
                // Print widths 3 and 4 get banners of different lengths; width 2 and any other
                // width print no banner, leaving only the surrounding blank lines.
                switch (printer.Settings.PrintWidth)
                {
                    case 3:
                        printer.Print(Printer.Font.F, Printer.Justification.Center, "*** CREDIT BALANCE ***");
                        printer.Print(Printer.Font.F, Printer.Justification.Center, "*** DO NOT PAY ***");
                        break;
                    case 4:
                        printer.Print(Printer.Font.F, Printer.Justification.Center, "****  CREDIT BALANCE  ****");
                        printer.Print(Printer.Font.F, Printer.Justification.Center, "****  DO NOT PAY  ****");
                        break;
                    case 2:
                        break;
                }
                printer.NewLine();
            }
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore,
                "Print Invoice - PrintCreditBalanceNotice - END");
        }

        /// <summary>
        /// Prints NewAccountBalance, right-aligned after its label and optional secondary-currency
        /// amount, unless balances are suppressed or blocked.
        /// </summary>
        private void PrintBalance()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintBalance - START");
            if (!PrimaryStop.CustomerStop.SuppressBalances && !HandheldClassSettings.BlockAccountBalanceOnScreen)
            {
                var secondaryTotal = "";
                string balance;
                // Width 3 uses the shorter label so that more of the line is left for the amount.
                if (printer.Settings.PrintWidth == 3)
                    balance = "Account Bal.";
                else
                    balance = "Account Balance";

                // A zero exchange rate turns the secondary amount off. With a rate of 20 and a
                // balance of 15 the parentheses hold the formatted 300 after the currency code.
                if (BranchSettings.ExchangeRate != 0)
                    secondaryTotal = " (" + BranchSettings.SecondaryCurrency + " " +
                                     (NewAccountBalance * BranchSettings.ExchangeRate).ToTotalString() +
                                     ")";

                var fontSize = (HandheldClassSettings.PrintAccountBalanceWithSmallFont ||
                                HandheldClassSettings.PaperSaver ||
                                isShoppingCart)
                    ? Printer.Font.A
                    : Printer.Font.J;
                // The amount is padded to the line width minus the label and secondary text. With
                // 32 characters per line and the 15-character "Account Balance" and no secondary
                // amount, the amount is padded to 17 so that it ends in the last column. PadLeft
                // throws on a negative width, so the label and secondary text must fit within the
                // line.
                printer.Print(fontSize, Printer.Justification.Left,
                    balance + secondaryTotal +
                    NewAccountBalance.ToTotalString().PadLeft(printer.GetCharactersPerLine(fontSize) -
                                                              balance.Length - secondaryTotal.Length));
            }
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintBalance - END");
        }

        /// <summary>
        /// Prints the do-not-pay message, then one entry per non-coupon, non-zero payment, then
        /// amount tendered and change due when more was tendered than paid.
        /// </summary>
        private void PrintPayments()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintPayments - START");
            // A configured label replaces the default. Otherwise width 4 or a zero exchange rate
            // gives the longer "Payment Received:", and a secondary amount on a narrower line gets
            // the shorter "Pmt Received:".
            var paymentLabel = "**" + (HandheldClassSettings.ReceiptPaymentReceivedLabel.Length == 0
                ? (printer.Settings.PrintWidth == 4 || BranchSettings.ExchangeRate == 0)
                    ? "Payment Received:"
                    : "Pmt Received:"
                : HandheldClassSettings.ReceiptPaymentReceivedLabel);
            var refundLabel = "**Refund Amount:";
            var paymentType = "";
            var secondaryTotal = "";
            var multiStopHeaderName = "";
            decimal totalPayment = 0;
            decimal amountTendered = 0;

            // The do-not-pay message prints even when there are no payments; the RitterPD2500
            // printer uses Font F, others Font N.
            if (PrimaryStop.CustomerStop.DoNotPayInvoice)
            {
                printer.Print(
                    (printer.Settings.Type == PrinterType.RitterPD2500) ? Printer.Font.F : Printer.Font.N,
                    Printer.Justification.Center,
                    HandheldClassSettings.DoNotPayInvoiceMessage);
            }

            // Coupons and zero amounts are removed here, so a positive amount prints with the
            // payment label and a negative one with the refund label.
            var payments = Payments.Where(
                item => item.Type != PaymentType.Coupon && item.Amount != 0).ToList();

            if (payments.Count > 0)
            {
                foreach (var item in payments)
                {
                    if (MultiStopInvoice)
                    {
                        // In multi-stop invoices printed per stop, or for a shopping cart,
                        // payments are separated by dotted lines, and a stop header is printed
                        // whenever RouteId differs from the previous payment's.
                        if (isShoppingCart || HandheldClassSettings.MultiStopPaymentsByStop)
                        {
                            // No dotted line goes before the first payment in the list.
                            if (!item.Equals(payments[0]))
                            {
                                printer.SeparatorLine('.');
                            }
                            // The header name starts empty, so the first payment with a non-empty
                            // RouteId prints a header; payments for a route get one header only if
                            // they are next to each other in the list.
                            if (!item.RouteId.Equals(multiStopHeaderName))
                            {
                                multiStopHeaderName = item.RouteId;
                                printer.NewLine();
                                PrintMultiStopHeader(item.RouteId);
                            }
                        }
                    }
                    if (item.Type != PaymentType.Coupon && item.Amount != 0)
                    {
                        // The text in parentheses names the payment type from the branch's labels.
                        // Check, debit card and money order add the CheckNumber after a colon.
                        switch (item.Type)
                        {
                            case PaymentType.BankTransfer:
                                paymentType = "(" + BranchSettings.PaymentLabel(item.Type) + ")";
                                break;
                            case PaymentType.Barter:
                                paymentType = "(" + BranchSettings.PaymentLabel(item.Type) + ")";
                                break;
                            case PaymentType.Cash:
                                paymentType = "(" + BranchSettings.PaymentLabel(item.Type) + ")";
                                break;
                            case PaymentType.Check:
                                paymentType = "(" + BranchSettings.PaymentLabel(item.Type) + ":" +
                                              item.CheckNumber + ")";
                                break;
                            case PaymentType.Coupon:
                                paymentType = "(" + BranchSettings.PaymentLabel(item.Type) + ")";
                                break;
                            // A card payment with a blank approval code is shown as pending
                            // approval; otherwise its trimmed code is appended.
                            case PaymentType.CreditCard:
                                paymentType = "(" + BranchSettings.PaymentLabel(item.Type) +
                                              (item.CreditCardApprovalCode.Length > 0
                                                  ? " - Appr. Code: " +
                                                    item.CreditCardApprovalCode.Trim()
                                                  : " - Pending Approval") + ")";
                                break;
                            case PaymentType.DebitCard:
                                paymentType = "(" + BranchSettings.PaymentLabel(item.Type) + ":" +
                                              item.CheckNumber + ")";
                                break;
                            case PaymentType.DirectDeposit:
                                paymentType = "(" + BranchSettings.PaymentLabel(item.Type) + ")";
                                break;
                            case PaymentType.MoneyOrder:
                                paymentType = "(" + BranchSettings.PaymentLabel(item.Type) + ":" +
                                              item.CheckNumber + ")";
                                break;
                        }

                        // Each payment gets its own converted amount; it is reset to empty when
                        // the rate is zero so that no earlier value is carried over.
                        if (BranchSettings.ExchangeRate != 0)
                            secondaryTotal = " (" + BranchSettings.SecondaryCurrency +
                                             (item.Amount * BranchSettings.ExchangeRate).ToTotalString() + ")";
                        else
                            secondaryTotal = "";

                        // Widths 2 and 3 put the label and amount on one line and the type on the
                        // next; width 4 puts label, secondary amount and type before the amount on
                        // a single line.
                        switch (printer.Settings.PrintWidth)
                        {
                            case 2:
                            case 3:
                                // Only the label chosen by the amount's sign is subtracted from
                                // the width, so the amount still ends in the last column for
                                // refunds.
                                printer.Print(Printer.Font.A, Printer.Justification.Left,
                                    ((item.Amount > 0 ? paymentLabel : refundLabel) + secondaryTotal +
                                     item.Amount.ToTotalString()
                                         .PadLeft(printer.GetCharactersPerLine(Printer.Font.A) -
                                                  (item.Amount > 0 ? paymentLabel : refundLabel).Length -
                                                  secondaryTotal.Length)));
                                printer.Print(Printer.Font.A, Printer.Justification.Left,
                                    paymentType);
                                break;
                            case 4:
                                // The amount is padded to the width minus this whole line, so it
                                // ends at the right edge provided the second Print continues after
                                // paymentLine.
                                var paymentLine = (item.Amount > 0 ? paymentLabel : refundLabel) + secondaryTotal + " " +
                                                  paymentType;
                                printer.Print(Printer.Font.A, Printer.Justification.Left, paymentLine, false);
                                printer.Print(Printer.Font.A, Printer.Justification.Left,
                                    item.Amount.ToTotalString()
                                        .PadLeft(printer.GetCharactersPerLine(Printer.Font.A) -
                                                 paymentLine.Length));
                                break;
                        }

                        // These totals include refunds. For payments of 40 and 20 with 50 and 20
                        // tendered, the total is 60 and 70 was tendered.
                        totalPayment = totalPayment + item.Amount;
                        amountTendered = amountTendered + item.AmountTendered;
                    }
                }

                // Change is printed only when more was tendered than paid; in the example above
                // this prints 70 tendered and 10 change due.
                if (amountTendered > totalPayment)
                {
                    // The 19 subtracted from the width is the length of "**Amount Tendered: ", so
                    // the amount ends at the right edge.
                    printer.Print(Printer.Font.A, Printer.Justification.Left,
                        "**Amount Tendered: " +
                        amountTendered.ToTotalString()
                            .PadLeft(printer.GetCharactersPerLine(Printer.Font.A) - 19));
                    // The 14 is the length of "**Change Due: ".
                    printer.Print(Printer.Font.A, Printer.Justification.Left,
                        "**Change Due: " +
                        (amountTendered - totalPayment)
                            .ToTotalString()
                            .PadLeft(printer.GetCharactersPerLine(Printer.Font.A) - 14));
                }
                printer.NewLine();
            }
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintPayments - END");
        }

        /// <summary>
        /// Prints the header's payment discount after its 17-character label only when the discount
        /// is nonzero; unlike its neighbours it writes no log entries.
        /// </summary>
        private void PrintPaymentDiscount()
        {
            if (Header.PaymentDiscount != 0)
            {
                var label = "Payment Discount:";
                printer.Print(Printer.Font.A, Printer.Justification.Left,
                    label +
                    Header.PaymentDiscount.ToTotalString()
                        .PadLeft(printer.GetCharactersPerLine(Printer.Font.A) - label.Length));
            }
        }

        /// <summary>
        /// Prints Header.AccountBalance as the previous balance, under the same suppression rules
        /// as PrintBalance, always in Font A.
        /// </summary>
        private void PrintPreviousBalance()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintPreviousBalance - START");
            if (!PrimaryStop.CustomerStop.SuppressBalances && !HandheldClassSettings.BlockAccountBalanceOnScreen)
            {
                var previousBalance = "Previous Balance";
                var secondaryTotal = "";

                // The balance from the header is converted here, while PrintBalance converts
                // NewAccountBalance.
                if (BranchSettings.ExchangeRate != 0)
                    secondaryTotal = " (" + BranchSettings.SecondaryCurrency + " " +
                                     (Header.AccountBalance*BranchSettings.ExchangeRate).ToTotalString() +
                                     ")";

                printer.Print(Printer.Font.A, Printer.Justification.Left,
                    previousBalance + secondaryTotal +
                    Header.AccountBalance.ToTotalString()
                        .PadLeft(printer.GetCharactersPerLine(Printer.Font.A) - previousBalance.Length -
                                 secondaryTotal.Length));
            }
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintPreviousBalance - END");
        }

        /// <summary>
        /// Prints the invoice total unless totals are suppressed for the stop; the label defaults
        /// to "INVOICE TOTAL".
        /// </summary>
        private void PrintInvoiceTotal()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintInvoiceTotal - START");
            if (!PrimaryStop.CustomerStop.SuppressTotals)
            {
                var totalLabel = (HandheldClassSettings.TotalLabel.Length > 0)
                    ? HandheldClassSettings.TotalLabel
                    : "INVOICE TOTAL";
                // The total is passed through GetReverseNegativeQuantitiesOnInvoice before both
                // the conversion and the printed amount, so the two figures agree.
                var total = InvoiceTotal;

                var secondaryTotal = "";

                // With a zero exchange rate the secondary text stays empty and adds nothing to the
                // padding.
                if (BranchSettings.ExchangeRate != 0)
                    secondaryTotal = " (" + BranchSettings.SecondaryCurrency + " " +
                                     (GetReverseNegativeQuantitiesOnInvoice(total)*BranchSettings.ExchangeRate)
                                         .ToTotalString() + ")";

                var fontSize = (HandheldClassSettings.PaperSaver || isShoppingCart)
                    ? Printer.Font.A
                    : Printer.Font.J;
                printer.Print(fontSize, Printer.Justification.Left,
                    totalLabel + secondaryTotal +
                    GetReverseNegativeQuantitiesOnInvoice(total).ToTotalString()
                        .PadLeft(printer.GetCharactersPerLine(fontSize) - totalLabel.Length -
                                 secondaryTotal.Length));
                // A separator follows the total only for meter transfer types other than None and
                // Partial.
                if (HandheldClassSettings.MeterTransfer != MeterTransferType.None &&
                    HandheldClassSettings.MeterTransfer != MeterTransferType.Partial)
                {
                    printer.SeparatorLine();
                }
            }
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintInvoiceTotal - END");
        }

        /// <summary>
        /// Prints the sales tax line between the products placed above and below it; those two
        /// PrintShowAt calls run even when totals or tax are suppressed.
        /// </summary>
        private void PrintSalesTax()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintSalesTax - START");
            PrintShowAt(ShowProductLocation.AboveSalesTax);

            if (!PrimaryStop.CustomerStop.SuppressTotals && !HandheldClassSettings.SuppressTax)
            {
                // Tax comes from the invoice's Total with TotalType.TaxOnly.
                var taxAmount = Total(TotalType.TaxOnly, true, null);
                var taxLabel = (HandheldClassSettings.TaxLabel.Length > 0)
                    ? HandheldClassSettings.TaxLabel
                    : "Sales Tax";
                var width = printer.GetCharactersPerLine(Printer.Font.A);
                var secondaryTotal = "";

                if (BranchSettings.ExchangeRate != 0)
                    secondaryTotal = " (" + BranchSettings.SecondaryCurrency + " " +
                                     (taxAmount*BranchSettings.ExchangeRate).ToTotalString() + ")";

                // The rate is joined to the label only on widths 3 and up, with no secondary
                // amount, and when rate printing is on.
                if (printer.Settings.PrintWidth >= 3 && secondaryTotal.Length == 0 &&
                    HandheldClassSettings.PrintSalesTaxRate)
                {
                    var rate = SalesTax.GetPrintRate(PrimaryStop.CustomerStop.SalesTaxId);
                    // The label is padded to 21 before the rate. "Sales Tax" with a rate of 7.25
                    // gives 21 + 16 = 37 characters, formatted with four decimals.
                    var taxHeader = taxLabel.PadRight(21) + " (Rate: " +
                                    SalesTax.GetPrintRate(
                                        PrimaryStop.CustomerStop.SalesTaxId).ToString("N4") +
                                    "%)";
                    // The longer header is kept only if it fits on a line; otherwise the plain
                    // label is used.
                    if (taxHeader.Length <= width)
                        taxLabel = taxHeader;
                }

                printer.Print(Printer.Font.A, Printer.Justification.Left,
                    taxLabel + secondaryTotal +
                    taxAmount.ToTotalString().PadLeft(width - (taxLabel + secondaryTotal).Length));

                // The breakdown by tax authority takes precedence, but only when rate printing is
                // off.
                if (BranchSettings.ShowTaxAuthorityBreakdownOnInvoice
                    && !HandheldClassSettings.PrintSalesTaxRate)
                {
                    PrintSaleTaxAuthorities();
                }
                else if (printer.Settings.PrintWidth == 2 || secondaryTotal.Length > 0)
                {
                    // On width 2, or when a secondary amount took the space, the rate goes on its
                    // own line with two decimals instead of four.
                    if (HandheldClassSettings.PrintSalesTaxRate)
                    {
                        printer.Print(Printer.Font.A, Printer.Justification.Left,
                            "   (Rate: " +
                            SalesTax.GetPrintRate(PrimaryStop.CustomerStop.SalesTaxId).ToString("N2") +
                            "%)");
                    }
                }
            }

            // Runs after the tax line, or alone when tax is suppressed, so products placed below
            // the tax still print.
            PrintShowAt(ShowProductLocation.BelowSalesTax);
            logging.Debug(SelviZa.Data.Enum.LoggingType.MobileCore, "Print Invoice - PrintSalesTax - END");
        }

        #endregion
    }
}
