/*
 * Prints the middle and closing sections of an invoice: item lines filtered by print location,
 * per-authority sales tax, extra charge, subtotal and sales total, a payment discount offer,
 * comments, a propane inspection note and configured messages, and it also picks the heading
 * label. Every routine writes through the shared printer field and reads totals from Total and the
 * invoice Data, Header and PrimaryStop, which must be loaded first. Settings come from the
 * HandheldClassSettings and BranchSettings held by DataAccess. Most methods log START and END at
 * debug level around their work, so a missing END in the history log marks where printing stopped.
 */
using System;
using System.Linq;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.Utilities;

namespace SelviZa.Common.BusinessLayer
{
    public partial class Invoice
    {
        /// <summary>
        /// Prints every detail line whose product is assigned to the given print location, walking
        /// all stops in Data in order. The description is cut into fixed-size pieces. The first
        /// piece is printed with the line total right-aligned to the Font A line width, and any
        /// remaining pieces follow on their own lines without a total.
        /// </summary>
        private void PrintShowAt(DataLayer.Data.ShowProductLocation showProductLocation)
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintShowAt - START");

            // Sets how many description characters fit before the total: 28 for half-sheet paper,
            // otherwise 27 (including any width not matched below). For example, a 60-character
            // description at 27 prints as 27 characters plus the total, then 27, then 6.
            int lenght = 27;
            switch (printer.Settings.PrintWidth)
            {
                case (int)SelviZa.Data.Enum.ReceiptPrintWidth.W3Column:
                    lenght = 27;
                    break;
                case (int)SelviZa.Data.Enum.ReceiptPrintWidth.WHalfSheet:
                    lenght = 28;
                    break;
            }

            foreach (InvoiceDetailData stop in Data)
            {
                foreach (DataLayer.Data.TransactionInvoiceDetail detail in stop.Details)
                {
                    if (detail.Product.PrintProductLocation == showProductLocation)
                    {
                        // The HandheldClassSettings flag picks which product description is
                        // printed, the secondary one or the main one.
                        string remainingDescription = DataLayer.Utility.DataAccess.HandheldClassSettings.PrintSecondaryDescription ? detail.Product.SecondaryDescription : detail.Product.Description;
                        string descriptionPiece;
                        if (remainingDescription.Length > lenght)
                        {
                            descriptionPiece = remainingDescription.Substring(0, lenght);
                            remainingDescription = remainingDescription.Substring(lenght);
                        }
                        else
                        {
                            descriptionPiece = remainingDescription;
                            remainingDescription = "";
                        }
                        // PadLeft widens the total to the characters per line minus the piece
                        // length, so the amount ends at the right margin. With 40 characters per
                        // line and a 27-character piece, the total is padded to 13.
                        printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Left, descriptionPiece + detail.LineTotal.ToTotalString(true).PadLeft(printer.GetCharactersPerLine(SelviZa.BusinessLayer.Printer.Font.A) - descriptionPiece.Length));
                        // Continuation lines use the same cut rule as the first piece. The loop
                        // ends when the remainder is emptied in the else branch.
                        while (remainingDescription.Length > 0)
                        {
                            if (remainingDescription.Length > lenght)
                            {
                                descriptionPiece = remainingDescription.Substring(0, lenght);
                                remainingDescription = remainingDescription.Substring(lenght);
                            }
                            else
                            {
                                descriptionPiece = remainingDescription;
                                remainingDescription = "";
                            }
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Left, descriptionPiece);
                        }
                    }
                }
            }

            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintShowAt - END");
        }

        /// <summary>
        /// Looks up the sales tax code of the primary stop's customer and prints one line for each
        /// of its six authority slots that is set. A slot is skipped when its ID has no value, when
        /// its matching AuthorityTotal1..6 is zero, or when the authority record is not found. If
        /// the tax code itself is not found, nothing is printed.
        /// </summary>
        private void PrintSaleTaxAuthorities()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintSaleTaxAuthorities - START");

            DataLayer.Data.SalesTaxCode salesTaxCode = DataLayer.Utility.DataAccess.Database.Find<DataLayer.Data.SalesTaxCode>(PrimaryStop.CustomerStop.SalesTaxId);
            if (salesTaxCode != null)
            {
                if (salesTaxCode.SalesTaxAuthorityID1.HasValue)
                {
                    // Each slot is tied to its own total type by position: slot 1 uses
                    // AuthorityTotal1, and so on up to slot 6. Changing the slot order means
                    // changing both the ID and the total type together.
                    decimal authorityTotal = Total(SelviZa.Data.Enum.TotalType.AuthorityTotal1);
                    if (authorityTotal != 0m)
                    {
                        DataLayer.Data.SalesTaxAuthority salesTaxAuthority = DataLayer.Utility.DataAccess.Database.Find<DataLayer.Data.SalesTaxAuthority>(salesTaxCode.SalesTaxAuthorityID1.Value);
                        if (salesTaxAuthority != null)
                        {
                            string description = salesTaxAuthority.Description;
                            // A non-empty taxable label is wrapped in brackets, so "T" becomes
                            // "[T]". An empty label becomes an empty string, which leaves two
                            // spaces in the printed line.
                            string label = salesTaxAuthority.TaxableLabel.Length > 0 ? $"[{salesTaxAuthority.TaxableLabel}]" : "";
                            PrintSalesTaxAuthority(authorityTotal, description, label);
                        }
                    }
                }

                if (salesTaxCode.SalesTaxAuthorityID2.HasValue)
                {
                    decimal authorityTotal = Total(SelviZa.Data.Enum.TotalType.AuthorityTotal2);
                    if (authorityTotal != 0m)
                    {
                        DataLayer.Data.SalesTaxAuthority salesTaxAuthority = DataLayer.Utility.DataAccess.Database.Find<DataLayer.Data.SalesTaxAuthority>(salesTaxCode.SalesTaxAuthorityID2.Value);
                        if (salesTaxAuthority != null)
                        {
                            string description = salesTaxAuthority.Description;
                            string label = salesTaxAuthority.TaxableLabel.Length > 0 ? $"[{salesTaxAuthority.TaxableLabel}]" : "";
                            PrintSalesTaxAuthority(authorityTotal, description, label);
                        }
                    }
                }

                if (salesTaxCode.SalesTaxAuthorityID3.HasValue)
                {
                    decimal authorityTotal = Total(SelviZa.Data.Enum.TotalType.AuthorityTotal3);
                    if (authorityTotal != 0m)
                    {
                        DataLayer.Data.SalesTaxAuthority salesTaxAuthority = DataLayer.Utility.DataAccess.Database.Find<DataLayer.Data.SalesTaxAuthority>(salesTaxCode.SalesTaxAuthorityID3.Value);
                        if (salesTaxAuthority != null)
                        {
                            string description = salesTaxAuthority.Description;
                            string label = salesTaxAuthority.TaxableLabel.Length > 0 ? $"[{salesTaxAuthority.TaxableLabel}]" : "";
                            PrintSalesTaxAuthority(authorityTotal, description, label);
                        }
                    }
                }

                if (salesTaxCode.SalesTaxAuthorityID4.HasValue)
                {
                    decimal authorityTotal = Total(SelviZa.Data.Enum.TotalType.AuthorityTotal4);
                    if (authorityTotal != 0m)
                    {
                        DataLayer.Data.SalesTaxAuthority salesTaxAuthority = DataLayer.Utility.DataAccess.Database.Find<DataLayer.Data.SalesTaxAuthority>(salesTaxCode.SalesTaxAuthorityID4.Value);
                        if (salesTaxAuthority != null)
                        {
                            string description = salesTaxAuthority.Description;
                            string label = salesTaxAuthority.TaxableLabel.Length > 0 ? $"[{salesTaxAuthority.TaxableLabel}]" : "";
                            PrintSalesTaxAuthority(authorityTotal, description, label);
                        }
                    }
                }

                if (salesTaxCode.SalesTaxAuthorityID5.HasValue)
                {
                    decimal authorityTotal = Total(SelviZa.Data.Enum.TotalType.AuthorityTotal5);
                    if (authorityTotal != 0m)
                    {
                        DataLayer.Data.SalesTaxAuthority salesTaxAuthority = DataLayer.Utility.DataAccess.Database.Find<DataLayer.Data.SalesTaxAuthority>(salesTaxCode.SalesTaxAuthorityID5.Value);
                        if (salesTaxAuthority != null)
                        {
                            string description = salesTaxAuthority.Description;
                            string label = salesTaxAuthority.TaxableLabel.Length > 0 ? $"[{salesTaxAuthority.TaxableLabel}]" : "";
                            PrintSalesTaxAuthority(authorityTotal, description, label);
                        }
                    }
                }

                if (salesTaxCode.SalesTaxAuthorityID6.HasValue)
                {
                    decimal authorityTotal = Total(SelviZa.Data.Enum.TotalType.AuthorityTotal6);
                    if (authorityTotal != 0m)
                    {
                        DataLayer.Data.SalesTaxAuthority salesTaxAuthority = DataLayer.Utility.DataAccess.Database.Find<DataLayer.Data.SalesTaxAuthority>(salesTaxCode.SalesTaxAuthorityID6.Value);
                        if (salesTaxAuthority != null)
                        {
                            string description = salesTaxAuthority.Description;
                            string label = salesTaxAuthority.TaxableLabel.Length > 0 ? $"[{salesTaxAuthority.TaxableLabel}]" : "";
                            PrintSalesTaxAuthority(authorityTotal, description, label);
                        }
                    }
                }
            }

            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintSaleTaxAuthorities - END");
        }

        /// <summary>
        /// Prints a single authority line only when the configured print width is numerically at
        /// least the W3Column enum value; on narrower settings the call prints nothing.
        /// </summary>
        private void PrintSalesTaxAuthority(decimal authorityTotal, string description, string label)
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintSalesTaxAuthority - START");

            if (printer.Settings.PrintWidth >= (int)SelviZa.Data.Enum.ReceiptPrintWidth.W3Column)
            {
                // Gives a line such as "(1.2345 [T] State Tax)". N4 always shows four decimal
                // places, with group separators and a decimal mark taken from the current culture.
                printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Left, "(" + authorityTotal.ToString("N4") + " " + label + " " + description + ")");
            }

            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintSalesTaxAuthority - END");
        }

        /// <summary>
        /// Prints the extra charge total under the label from settings, right-aligned like the item
        /// lines. Nothing is printed when the total is zero.
        /// </summary>
        private void PrintExtraCharge()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintExtraCharge - START");

            decimal extraCharge = Total(SelviZa.Data.Enum.TotalType.ExtraCharge);
            if (extraCharge != 0)
            {
                var label = DataLayer.Utility.DataAccess.HandheldClassSettings.ExtraChargeLabel;
                printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Left, label + extraCharge.ToTotalString(true).PadLeft(printer.GetCharactersPerLine(SelviZa.BusinessLayer.Printer.Font.A) - label.Length));
            }

            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintExtraCharge - END");
        }

        /// <summary>
        /// Prints the subtotal line unless the customer stop suppresses totals. When
        /// HideSubtotalLine is set, a blank line takes its place so the layout below keeps its
        /// spacing.
        /// </summary>
        private void PrintSubTotal()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintSubTotal - START");

            if (!PrimaryStop.CustomerStop.SuppressTotals)
            {
                if (DataLayer.Utility.DataAccess.HandheldClassSettings.HideSubtotalLine)
                {
                    printer.NewLine();
                }
                else
                {
                    // Subtotal = net total, plus the line discount if discounts are shown in the
                    // subtotal, plus the invoice sales tax, minus the inclusive-tax amount when
                    // the branch is tax-inclusive and prices are not shown with tax, plus the
                    // authority-total-of-totals. For example, net 100, shown discount 5, tax 8, no
                    // inclusive adjustment and authority 2 gives 115. The ternaries are in
                    // parentheses, so + and - apply left to right.
                    var subTotal = Total(SelviZa.Data.Enum.TotalType.InvoiceNetTotal) +
                                   (DataLayer.Utility.DataAccess.HandheldClassSettings.ShowDiscountAmountInSubtotal
                                       ? Total(SelviZa.Data.Enum.TotalType.LineItemDiscount, null)
                                       : 0.0m) +
                                   Total(SelviZa.Data.Enum.TotalType.InvoiceSalesTaxTotal) - (!DataLayer.Utility.DataAccess.HandheldClassSettings.STI_ShowPricesIncludingTax &&
                                                                                      DataLayer.Utility.DataAccess.BranchSettings.SalesTaxInclusive
                                       ? Total(SelviZa.Data.Enum.TotalType.InvoiceSalesTaxTotalForInclusive, null)
                                       : 0m) +
                                   Total(SelviZa.Data.Enum.TotalType.AuthorityTotalTotal, null);

                    // An empty ReceiptSubtotalLabel falls back to "Subtotal". The amount is passed
                    // through GetReverseNegativeQuantitiesOnInvoice before formatting.
                    var subTotalText = DataLayer.Utility.DataAccess.HandheldClassSettings.ReceiptSubtotalLabel.Length == 0 ? "Subtotal" : DataLayer.Utility.DataAccess.HandheldClassSettings.ReceiptSubtotalLabel;
                    printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Left, subTotalText + GetReverseNegativeQuantitiesOnInvoice(subTotal).ToTotalString(true).PadLeft(printer.GetCharactersPerLine(SelviZa.BusinessLayer.Printer.Font.A) - subTotalText.Length));

                    // A separate Discount Total line is printed only when a promotion discount
                    // exists and it was not already added into the subtotal above, so the discount
                    // is never shown on both lines.
                    if (HasPromtoionDiscount() && !DataLayer.Utility.DataAccess.HandheldClassSettings.ShowDiscountAmountInSubtotal)
                    {
                        // This amount is read from the invoice held by
                        // QuickEntryInvoice.Instance.CustomerInvoice, not from this object's
                        // Total. It is formatted with ToTotalString(false), while the other
                        // amounts here use true.
                        decimal discount = DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.Total(SelviZa.Data.Enum.TotalType.LineItemDiscount, null);
                        var discountTotalText = "Discount Total";
                        printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Left, discountTotalText + discount.ToTotalString(false).PadLeft(printer.GetCharactersPerLine(SelviZa.BusinessLayer.Printer.Font.A) - discountTotalText.Length));
                    }
                }
            }

            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintSubTotal - END");
        }

        /// <summary>
        /// Prints the sales total under the same suppress and hide rules as the subtotal. A blank
        /// line replaces it when HideSalesTotalLine is set.
        /// </summary>
        private void PrintSalesTotal()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintSalesTotal - START");

            if (!PrimaryStop.CustomerStop.SuppressTotals)
            {
                if (DataLayer.Utility.DataAccess.HandheldClassSettings.HideSalesTotalLine)
                {
                    printer.NewLine();
                }
                else
                {
                    // Sales total = AuthorityTotal, plus the line discount when discounts are
                    // shown in the subtotal, minus the inclusive-tax amount under the same branch
                    // and setting test as the subtotal. Unlike the subtotal, it adds no net total
                    // or invoice sales tax.
                    var salesTotal = Total(SelviZa.Data.Enum.TotalType.AuthorityTotal) +
                                     (DataLayer.Utility.DataAccess.HandheldClassSettings.ShowDiscountAmountInSubtotal
                                         ? Total(SelviZa.Data.Enum.TotalType.LineItemDiscount, null)
                                         : 0.0m) -
                                     (!DataLayer.Utility.DataAccess.HandheldClassSettings.STI_ShowPricesIncludingTax &&
                                      DataLayer.Utility.DataAccess.BranchSettings.SalesTaxInclusive
                                         ? Total(SelviZa.Data.Enum
                                             .TotalType.InvoiceSalesTaxTotalForInclusive, null)
                                         : 0m);

                    // A zero sales total prints no line at all, and no blank line either, unlike
                    // the hidden case.
                    if (salesTotal != 0)
                    {
                        var salesTotalText = DataLayer.Utility.DataAccess.HandheldClassSettings.ReceiptSalesLabel.Length == 0 ? "Sales" : DataLayer.Utility.DataAccess.HandheldClassSettings.ReceiptSalesLabel;
                        printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Left, salesTotalText + GetReverseNegativeQuantitiesOnInvoice(salesTotal).ToTotalString(true).PadLeft(printer.GetCharactersPerLine(SelviZa.BusinessLayer.Printer.Font.A) - salesTotalText.Length));
                    }
                }
            }

            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintSalesTotal - END");
        }

        /// <summary>
        /// Prints a four-line early-payment offer, centered. It runs only when the discount days
        /// and rate are both non-zero and a discount product code is configured. Any exception is
        /// caught and logged, so a failure here does not stop the rest of the printout.
        /// </summary>
        public void PrintPaymentDiscountMessage()
        {
            try
            {
                logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print - PrintPaymentDiscountMessage - START");

                if (DataLayer.Utility.DataAccess.HandheldClassSettings.PaymentDiscountMessageDays != 0 && DataLayer.Utility.DataAccess.HandheldClassSettings.PaymentDiscountMessageRate != 0.0m && !string.IsNullOrEmpty(DataLayer.Utility.DataAccess.HandheldClassSettings.PaymentDiscountMessageProduct))
                {
                    decimal discountedTotal = 0.0m;
                    decimal productQuantity = 0m;

                    foreach (InvoiceDetailData stop in this.Data)
                    {
                        foreach (DataLayer.Data.TransactionInvoiceDetail detail in stop.Details)
                        {
                            // Matching ignores surrounding spaces and letter case, and quantities
                            // of every matching line across all stops are added together.
                            if (detail.ProductCode.Trim().ToUpper() == DataLayer.Utility.DataAccess.HandheldClassSettings.PaymentDiscountMessageProduct.Trim().ToUpper())
                            {
                                productQuantity += detail.Quantity;
                            }
                        }
                    }

                    // The discount is the summed quantity times the rate. For example, 100 units
                    // at 0.10 gives 10, so an InvoiceTotal of 250 becomes 240.
                    decimal discouintedPaymentTotal = productQuantity * DataLayer.Utility.DataAccess.HandheldClassSettings.PaymentDiscountMessageRate;
                    discountedTotal = InvoiceTotal - discouintedPaymentTotal;

                    // The message is printed only when the discounted total stays above zero and
                    // actually differs from the invoice total, which means the discount is
                    // non-zero. A zero quantity, or a discount that meets or exceeds the total,
                    // prints nothing.
                    if (discountedTotal > 0.0m && discountedTotal != InvoiceTotal)
                    {
                        this.printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Center, "If Acct Bal is paid in full within " + DataLayer.Utility.DataAccess.HandheldClassSettings.PaymentDiscountMessageDays.ToString() + " days,");
                        // Both printed amounts add the header's account balance. With a balance of
                        // 50, the example above prints 290 as the discounted amount and 300 as the
                        // full amount.
                        this.printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Center, "pay discounted amount of $" + (discountedTotal + this.Header.AccountBalance).ToTotalString(true) + ";");
                        this.printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Center, "if you paid after " + DataLayer.Utility.DataAccess.HandheldClassSettings.PaymentDiscountMessageDays.ToString() + ", pay $" + (this.InvoiceTotal + this.Header.AccountBalance).ToTotalString(true) + ".");
                        this.printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Center, "Amount discounted: $" + discouintedPaymentTotal.ToTotalString(true));
                    }
                }
            }
            catch (Exception exception)
            {
                logging.Error(SelviZa.Data.Enum.LoggingType.History, "Error in Printer.PrintMessages(InvoiceMessageType messageType, CustomerStop stop, bool printAsInvoice, bool isShoppingCart = false, bool printAsReceipt = false, bool printPicklist = false)", exception);
            }

            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print - PrintPaymentDiscountMessage - END");
        }

        /// <summary>
        /// Prints the header comments only when the header asks for them and they are not blank.
        /// They are framed by blank lines and preceded by a label in Font B.
        /// </summary>
        private void PrintInvoiceNarrative()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintInvoiceNarrative - START");

            if (Header.PrintCommentsOnInvoice && !string.IsNullOrWhiteSpace(Header.Comments))
            {
                printer.NewLine();
                // A blank InvoiceCommentsLabel falls back to "Comments", and ": " is always
                // appended to whichever label is used.
                var commentsLabel = (!string.IsNullOrWhiteSpace(DataLayer.Utility.DataAccess.HandheldClassSettings.InvoiceCommentsLabel)
                                        ? DataLayer.Utility.DataAccess.HandheldClassSettings.InvoiceCommentsLabel
                                        : "Comments") + ": ";
                printer.Print(SelviZa.BusinessLayer.Printer.Font.B, SelviZa.BusinessLayer.Printer.Justification.Left, commentsLabel, false);
                printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Left, Header.Comments);
                printer.NewLine();
            }

            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintInvoiceNarrative - END");
        }

        /// <summary>
        /// Prints a centered note naming the driver when any propane inspection row in the
        /// transaction database refers to this header's GUID. The driver comes from today's route
        /// settings, and nothing is printed if that employee is not found.
        /// </summary>
        private void PrintPropaneInspectionAcknowledgement()
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintPropaneInspectionAcknowledgement - START");

            if (DataLayer.Utility.DataAccess.TransactionDatabase.Table<DataLayer.Data.TransactionPropaneInspection>().Any(d => d.TransactionInvoiceHeaderGUID == Header.GUID))
            {
                DataLayer.Data.Employee employee = DataLayer.Data.Employee.Get(DataLayer.Utility.DataAccess.TodaysRouteSettings.DriverEmployeeID);
                if (employee != null)
                {
                    printer.NewLine();
                    printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Center, $"Propane Inspection by {employee.Name}");
                    printer.NewLine();
                }
            }

            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintPropaneInspectionAcknowledgement - END");
        }

        /// <summary>
        /// Passes the message request to the printer along with this invoice's primary customer
        /// stop, its print-as-invoice flag and the shopping-cart and picklist fields, so callers
        /// only choose the message type and the receipt flag.
        /// </summary>
        private void PrintMessages(SelviZa.Data.Enum.InvoiceMessageType messageType, bool printAsReceipt = false)
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintMessages - START");

            printer.PrintMessages(messageType, PrimaryStop.CustomerStop, Header.PrintAsInvoice, this.isShoppingCart, printAsReceipt, this.printPicklist);

            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - PrintMessages - END");
        }

        /// <summary>
        /// Returns the trimmed heading label. It starts from StandardInvoiceLabel, or "Invoice #"
        /// when that is blank, replaces it with "Future Order #" for future orders, and then may
        /// override it in one of three mutually exclusive branches. Any later override wins over
        /// the future-order label.
        /// </summary>
        public string GetInvoiceHeadingLabel(bool printAsReceipt)
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - GetInvoiceHeadingLabel - START");

            string invoiceLabel = (string.IsNullOrWhiteSpace(DataLayer.Utility.DataAccess.HandheldClassSettings.StandardInvoiceLabel) ? "Invoice #" : DataLayer.Utility.DataAccess.HandheldClassSettings.StandardInvoiceLabel);

            if (Header.SaleType == DataLayer.Data.TransactionType.FutureOrder)
            {
                invoiceLabel = "Future Order #";
            }

            // When headings follow the customer type, the alternate heading is used only if it is
            // not blank. Because | binds tighter than &&, the condition reads as: prices
            // suppressed or printing as a receipt, and the QuickEntryInvoice header is not marked
            // print-as-invoice.
            if (DataLayer.Utility.DataAccess.HandheldClassSettings.UseInvoiceHeadingByCustomerType)
            {
                if (PrimaryStop.CustomerStop.SuppressPrices | printAsReceipt && !DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintAsInvoice &&
                    !string.IsNullOrWhiteSpace(DataLayer.Utility.DataAccess.HandheldClassSettings.AlternateInvoiceHeadingLabel))
                {
                    invoiceLabel = DataLayer.Utility.DataAccess.HandheldClassSettings.AlternateInvoiceHeadingLabel;
                }
            }
            else if (DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.Header.UsedAlternateHeading)
            {
                // A negative invoice total with a non-blank AlternateCreditLabel gets the credit
                // label. Every other case takes AlternateInvoiceHeadingLabel as it is, with no
                // blank check.
                if (InvoiceTotal < 0m && !string.IsNullOrWhiteSpace(DataLayer.Utility.DataAccess.HandheldClassSettings.AlternateCreditLabel))
                {
                    invoiceLabel = DataLayer.Utility.DataAccess.HandheldClassSettings.AlternateCreditLabel;
                }
                else
                {
                    invoiceLabel = DataLayer.Utility.DataAccess.HandheldClassSettings.AlternateInvoiceHeadingLabel;
                }
            }
            else if (InvoiceTotal < 0m && !string.IsNullOrWhiteSpace(DataLayer.Utility.DataAccess.HandheldClassSettings.CreditLabel))
            {
                invoiceLabel = DataLayer.Utility.DataAccess.HandheldClassSettings.CreditLabel;
            }

            logging.Debug(SelviZa.Data.Enum.LoggingType.History, "Print Invoice - GetInvoiceHeadingLabel - END");
            return invoiceLabel.Trim();
        }
    }
}
