/*
 * Prints the body of a customer invoice on a receipt printer: a column header, then one block per
 * line item. Print2And3InchDetail writes an item's wrapped description, its quantity or its
 * quantity @ price = total line, and then package plan status, discount, gratis reason and
 * equipment cycle readings. PrintInvoiceDetailHeader chooses header labels by PrintWidth, and the
 * smaller helpers print serial numbers, UPC barcodes and skipped products. All methods write
 * through the shared printer and read HandheldClassSettings, PrimaryStop,
 * QuickEntryInvoice.Instance and the printPicklist flag to decide whether prices appear.
 */
using System;
using System.Data;
using System.Linq;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Common.BusinessLayer
{
    public partial class Invoice
    {
        #region Private Methods

        /// <summary>
        /// Writes one invoice line item. detailLine is the description, taxRVLabel is appended to
        /// the end of its first printed line, rentLine replaces the description for rental items,
        /// and a positive lineNumber may be printed as a 4-column prefix.
        /// </summary>
        private void Print2And3InchDetail(TransactionInvoiceDetail detail, string taxRVLabel, string detailLine, bool printAsReceipt, string rentLine, int lineNumber)
        {
            logging.Debug(LoggingType.I, "Print Invoice - Print2And3InchDetail - START");
            // Product lines use font B when products print bolded; the cycle reading lines further
            // down always use font A.
            Printer.Font lineFont = HandheldClassSettings.PrintProductsBolded ? Printer.Font.B : Printer.Font.A;

            // Width of the description column on the first line and on each continuation line. It
            // defaults to 27 and is replaced by the setting when that is positive.
            int finalWrapIndex = 27;

            if (HandheldClassSettings.ProductDescriptionsForceWrapAt > 0)
            {
                finalWrapIndex = HandheldClassSettings.ProductDescriptionsForceWrapAt;
            }

            string finalDetailLine = "";

            //Quantity, good and return
            string quantityLabel = GetReverseNegativeQuantitiesOnInvoice(detail.Quantity).ToQuantityString(detail.Product); //build the quantity string

            // Both values are set by the discount branch or the normal branch below.
            decimal priceToDisplay = 0;
            decimal totalPriceToDisplay = 0;

            if (HandheldClassSettings.PrintLineItemNumberOnReceipt && lineNumber > 0)
            {
                // The line number takes 4 columns, so the description column shrinks by the same
                // amount, for example from 27 to 23. Continuation lines are indented to match
                // further down.
                finalWrapIndex -= 4;
                printer.Print(lineFont, Printer.Justification.Left, lineNumber.ToString().PadRight(4), false);
            }

            if (detail.DiscountPromotion)
            {
                // For a discount promotion the pre-discount price is shown, falling back to Price
                // when OriginalPriceBeforeDiscount is null. The discount itself is printed on its
                // own line later.
                decimal price = (detail.DiscountPromotion ? detail.OriginalPriceBeforeDiscount ?? detail.Price : detail.Price);

                // With tax-inclusive prices that should not be shown with tax, the rounded
                // per-unit tax is removed. Example: price 10.80, LineTax 1.60, Quantity 2 gives a
                // unit tax of 0.80 and a shown price of 10.00.
                priceToDisplay = ((HandheldClassSettings.STI_ShowPricesIncludingTax || BranchSettings.SalesTaxInclusive == false) ? price : price - Math.Round(detail.LineTax / detail.Quantity, BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero)); //if tax and price are inclusive price and do not add individual price tax to line total
                // In the tax-removed case the total is rebuilt from the shown price, for example
                // 10.00 × 2 = 20.00 rounded to TotalsDecimals. Otherwise it uses the line total at
                // the original price.
                totalPriceToDisplay = (HandheldClassSettings.STI_ShowPricesIncludingTax || BranchSettings.SalesTaxInclusive == false) ? detail.LineTotalAtOriginalPrice : Math.Round(priceToDisplay * detail.Quantity, BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero);  //if tax and price are inclusive price and do not add individual price tax to line total
            }
            else
            {
                // Same tax removal as the discount branch, but starting from the current price and
                // line total.
                priceToDisplay = ((HandheldClassSettings.STI_ShowPricesIncludingTax || BranchSettings.SalesTaxInclusive == false) ? detail.Price : detail.Price - Math.Round(detail.LineTax / detail.Quantity, BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero));
                totalPriceToDisplay = ((HandheldClassSettings.STI_ShowPricesIncludingTax || BranchSettings.SalesTaxInclusive == false) ? detail.LineTotal : Math.Round(priceToDisplay * detail.Quantity, BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero));
            }

            // The price is blank when prices are suppressed or the invoice prints as a receipt
            // (unless the header forces PrintAsInvoice), and on picklists. Package plan products
            // show a price of 0.
            string priceLabel = (((PrimaryStop.CustomerStop.SuppressPrices || printAsReceipt) && !QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintAsInvoice) || printPicklist ? "" : ((detail.PackagePlanProduct) ? 0.0m : priceToDisplay).ToPriceString(true)); //build the price string
            // Gratis lines show the configured gratis label, or "GRATIS" when it is empty. Package
            // plan lines show "PKG PLAN". All others show the total.
            string totalLabel = (detail.GratisReasonID.HasValue) ? ((HandheldClassSettings.GratisLabel.Length > 0) ? HandheldClassSettings.GratisLabel : "GRATIS") : ((detail.PackagePlanProduct) ? "PKG PLAN" : GetReverseNegativeQuantitiesOnInvoice(totalPriceToDisplay).ToTotalString(true)); //build the amount string

            if (detail.RentalListItem == null || HandheldClassSettings.GroupInvoiceDetailByProductCodeAndPrice)
            {
                // When the description plus the tax label is too long, the description is cut so
                // the label ends the first line. Example: width 27, a 2-character label and a
                // 40-character description give 25 characters plus the label, and 15 characters
                // are left for continuation.
                if (detailLine.Length + taxRVLabel.Length > finalWrapIndex)
                {
                    // When wrapping is turned off, the leftover text is dropped rather than
                    // printed on later lines.
                    finalDetailLine = HandheldClassSettings.DoNotWrapProductDescriptions ? "" : detailLine.Substring(finalWrapIndex - taxRVLabel.Length);
                    detailLine = detailLine.Substring(0, finalWrapIndex - taxRVLabel.Length) + taxRVLabel;
                }
                else
                {
                    detailLine += taxRVLabel;
                }
            }
            else
            {
                // Rental items get their rental description on a separate full line first. The
                // first column then shows rentLine with the tax label, and no continuation text is
                // produced.
                detailLine = GetRentalDescription(detail);
                printer.Print(lineFont, Printer.Justification.Left, detailLine);
                detailLine = rentLine + taxRVLabel;
            }

            //Print the first or only part of the description
            printer.Print(lineFont, Printer.Justification.Left, detailLine.PadRight(finalWrapIndex), false);

            //If we're not printing prices or quantites, print quantity here.
            if (((PrimaryStop.CustomerStop.SuppressPrices || printAsReceipt) && !QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintAsInvoice) || printPicklist)
            {
                // This completes the first line started without a newline above. The quantity is
                // right-aligned in the columns left after the description column, measured in font
                // A; for example, 32 characters per line minus 27 leaves 5.
                printer.Print(lineFont, Printer.Justification.Left, GetReverseNegativeQuantitiesOnInvoice(detail.Quantity).ToQuantityString(detail.Product).PadLeft(printer.GetCharactersPerLine(Printer.Font.A) - finalWrapIndex));
            }
            else
            {
                //End line
                printer.NewLine();
            }

            //Wrap the long descriptions off to their own lines.
            while (finalDetailLine.Length > 0)
            {
                // Each continuation line takes at most finalWrapIndex characters. The loop ends
                // when nothing is left, so 15 leftover characters at width 27 print as one line.
                detailLine = finalDetailLine.Substring(0, (finalDetailLine.Length < finalWrapIndex) ? finalDetailLine.Length : finalWrapIndex);

                if (finalDetailLine.Length > finalWrapIndex)
                {
                    finalDetailLine = finalDetailLine.Substring(finalWrapIndex);
                }
                else
                {
                    finalDetailLine = "";
                }

                if (HandheldClassSettings.PrintLineItemNumberOnReceipt && lineNumber > 0)
                {
                    // Indents continuation lines so they sit under the description rather than
                    // under the line number.
                    printer.Print(lineFont, Printer.Justification.Left, new string(' ', 4), false);
                }

                printer.Print(lineFont, Printer.Justification.Left, detailLine);
            }

            PrintDetailEquipmentPart(detail);

            //Package Plan Stuff
            if (detail.PackagePlanProduct)
            {
                // Looks first for a package plan entry for this stop and product.
                var packagePlanProduct = Database.Find<CustomerPackagePlanProduct>(d => d.CustomerStopID == Header.CustomerStopID && d.ProductID == detail.ProductID);

                if (packagePlanProduct == null)
                {
                    // When there is no direct entry, the stop's group entries are searched for a
                    // group that contains the product. With several matches, the last one in the
                    // list is used.
                    var groupProducts = Database.Table<CustomerPackagePlanProduct>().Where(d => d.CustomerStopID == Header.CustomerStopID 
                    && d.Type == PackagePlanDetailType.Group).ToList();

                    foreach (var groupProduct in groupProducts)
                    {
                        if (Database.Table<PackagePlanGroupDetail>().Where(d => d.ProductID == detail.ProductID && d.PackagePlanGroupID 
                        == groupProduct.PackagePlanGroupID).Count() > 0)
                        {
                            packagePlanProduct = groupProduct;
                        }
                    }
                }

                // Finds the plan detail for the matched product or group, which supplies the plan
                // quantity shown in the "Remaining" line.
                var detailGroupOrProduct = packagePlanProduct == null ? null : Database.Find<PackagePlanDetail>(d => d.PackagePlanID == packagePlanProduct.PackagePlanID 
                && d.Type == packagePlanProduct.Type && ((d.Type == PackagePlanDetailType.Product
                && d.ProductID == packagePlanProduct.ProductID) || (d.Type == PackagePlanDetailType.Group
                && d.PackagePlanGroupID == packagePlanProduct.PackagePlanGroupID)));

                if (packagePlanProduct != null && detailGroupOrProduct != null)
                {
                    // Prints, for example, "3/10 Remaining": PackagePlanRemaining over the plan
                    // quantity. It uses the smaller font C, or D when products print bolded.
                    printer.Print(HandheldClassSettings.PrintProductsBolded ? Printer.Font.D : Printer.Font.C, Printer.Justification.Left, (detail.PackagePlanRemaining).ToString()
                        + "/" + detailGroupOrProduct.Quantity.ToString("N0") + " Remaining");
                }
            }
            else if (detail.PackagePlanOverage)
            {
                printer.Print(HandheldClassSettings.PrintProductsBolded ? Printer.Font.D : Printer.Font.C, Printer.Justification.Left, "PKG PLAN OVERAGE");
            }

            // Font A width, used to size the total and cycle-count columns below.
            int charactersPerLine = printer.GetCharactersPerLine(Printer.Font.A);

            //Incoming site id and the price stuff
            if ((PrimaryStop.CustomerStop.SuppressPrices || printAsReceipt) == false || QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintAsInvoice) //Only print the price if neither SuppressPrices nor printAsReceipt is set
            {
                if (!printPicklist)
                {
                    if (printer.Settings.PrintWidth == 2)
                    {
                        // Two-inch layout: 8 + 3 + 8 + 3 = 22 fixed columns, so the total fills
                        // what is left. On 32 characters per line the total is right-aligned in
                        // 10. Any width other than 2 uses the three-inch layout.
                        printer.Print(lineFont, Printer.Justification.Left, quantityLabel.PadLeft(8) + " @ " + priceLabel.PadRight(8) + " = " + totalLabel.PadLeft(charactersPerLine - 22));
                    }
                    else
                    {
                        // Three-inch layout: 19 + 5 + 9 + 3 = 36 fixed columns, and the total
                        // takes the rest of the line.
                        printer.Print(lineFont, Printer.Justification.Left, quantityLabel.PadLeft(19) + "  @  " + priceLabel.PadRight(9) + " = " + totalLabel.PadLeft(charactersPerLine - 36));
                    }
                }
            }

            //discount promo price on line item
            if (detail.DiscountPromotion && ((PrimaryStop.CustomerStop.SuppressPrices || printAsReceipt) == false || QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintAsInvoice)) //Only print the price if neither SuppressPrices nor printAsReceipt is set
            {
                if (!printPicklist)
                {
                    // The amount is the line total minus the displayed total at the original
                    // price. Example: 18.00 − 20.00 prints as −2.00, padded to 12 and
                    // right-aligned to the full line.
                    string discountline = "Discount:  " + ((detail.LineTotal - totalPriceToDisplay).ToPriceString(true)).PadLeft(12);
                    printer.Print(lineFont, Printer.Justification.Left, discountline.PadLeft(printer.GetCharactersPerLine(Printer.Font.A)));
                }
            }

            if (detail.GratisReasonID.HasValue) //gratis reason on line item
            {
                // Centers the description of the gratis reason below the item.
                printer.Print(lineFont, Printer.Justification.Center, GratisReason.GetDescription(detail.GratisReasonID.Value));
            }

            //Printing the Cycle Reading Handler to print the cycle counts.
            //There will be total, last count, todays count and charged (quantity) counts.
            if (HandheldClassSettings.PrintCycleReadings && detail.EquipmentCyclesToday > 0)
            {
                decimal totalcount = 0;

                // Net cycles are today's reading minus the last reading, for example 1500 − 1200 =
                // 300. When the reading has not advanced, Quantity plus the free cycles is used
                // instead.
                if (detail.EquipmentCyclesToday > detail.EquipmentCyclesLastReading)
                {
                    totalcount = detail.EquipmentCyclesToday - detail.EquipmentCyclesLastReading;
                }
                else
                {
                    totalcount = (detail.Quantity + detail.EquipmentCyclesFree); //if the count does not advance this value will be zero. Grab the value sent in earlier.
                }

                //Now print the label with the associated values.
                //checking if we can print the extra stuff. 22 is the minimal char per line for 2 inch.
                int characters;
                int counts;
                // The label column is 22 wide when at least 8 columns remain after it; otherwise
                // it shrinks to leave 8. On 28 characters per line this gives labels of 20 and
                // counts of 8.
                if ((charactersPerLine - 22) >= 8) { characters = 22; } else { characters = charactersPerLine - 8; }
                // Counts get 10 columns on three-inch printers. Otherwise they get the rest of the
                // line, but never fewer than 8.
                if (printer.Settings.PrintWidth == 3) { counts = 10; } else { counts = Math.Max(charactersPerLine - 22, 8); }
                string counterLabel = "Net Cycles";

                // The cycle multiplier is added to the label only when the full 22-column label
                // width is available. The equipment is found by serial number.
                if (characters == 22)
                {
                    var equipment = Database.Find<Equipment>(d => d.SerialNumber == detail.EquipmentSerialNumber);

                    if (equipment != null && equipment.CycleUseMultiplier)
                    {
                        counterLabel += String.Format(" (x{0:0.###})", equipment.CycleMultiplier);
                    }
                }

                printer.Print(Printer.Font.A, Printer.Justification.Left, new string(' ', 4) + "SN: " + detail.EquipmentSerialNumber);
                printer.Print(Printer.Font.A, Printer.Justification.Left, (new string(' ', 4) + "Count Today").PadRight(characters) + (detail.EquipmentCyclesToday).ToString().PadLeft(counts));
                printer.Print(Printer.Font.A, Printer.Justification.Left, (new string(' ', 4) + "Last Count").PadRight(characters) + (detail.EquipmentCyclesLastReading).ToString().PadLeft(counts));
                printer.Print(Printer.Font.A, Printer.Justification.Left, (new string(' ', 4) + "Total Cycles").PadRight(characters) + (totalcount).ToString().PadLeft(counts));
                printer.Print(Printer.Font.A, Printer.Justification.Left, (new string(' ', 4) + "Free Cycles").PadRight(characters) + (detail.EquipmentCyclesFree).ToString().PadLeft(counts));
                // Charged net cycles are the line quantity, shown with up to three decimals.
                printer.Print(Printer.Font.A, Printer.Justification.Left, (new string(' ', 4) + counterLabel).PadRight(characters) + (detail.Quantity).ToString("0.###").PadLeft(counts));
            }

            logging.Debug(LoggingType.I, "Print Invoice - Print2And3InchDetail - END");
        }

        /// <summary>
        /// Prints the product serial number on its own line, only when it is non-null and
        /// non-empty.
        /// </summary>
        private void PrintProductSerialNumber(TransactionInvoiceDetail detail)
        {
            logging.Debug(LoggingType.I, "Print Invoice - PrintProductSerialNumber - START");
            if ((detail.ProductSerialNumber != null) && (detail.ProductSerialNumber.Length > 0))
            {
                printer.Print(Printer.Font.A, Printer.Justification.Left, detail.ProductSerialNumber);
            }
            logging.Debug(LoggingType.I, "Print Invoice - PrintProductSerialNumber - END");
        }

        /// <summary>
        /// Prints the UPC barcode of a product.
        /// </summary>
        /// <param name="detail"></param>
        private void PrintUPC(TransactionInvoiceDetail detail)
        {
            logging.Debug(LoggingType.I, "Print Invoice - PrintUPC - START");
            if (!string.IsNullOrWhiteSpace(detail.Product.UPC))
            {
                string commandLine = "";

                // The optional text adds the vendor price and an allowance equal to VendorPrice
                // minus the line price.
                if (HandheldClassSettings.PrintVendorPrice)
                {
                    commandLine = " MFG Price: " + detail.Product.VendorPrice.ToPriceString(true) + " Allow: " + (detail.Product.VendorPrice - detail.Price).ToPriceString(true);
                }

                string upcCommandLine = detail.Product.UPC + commandLine;

                //Only do the 1D barcode if it is enabled
                if ((HandheldClassSettings.PrintBarcodeOnShoppingCart && isShoppingCart)
                    || (HandheldClassSettings.PrintBarcodeOnInvoice && !isShoppingCart))
                {
                    // The barcode is printed when it is enabled for the current context, shopping
                    // cart or invoice. The UPC text goes with it only when PrintUPC is set.
                    printer.Print1DBarcode(detail.Product.UPC, (HandheldClassSettings.PrintUPC) ? upcCommandLine : "");
                }
                else if (HandheldClassSettings.PrintUPC)
                {
                    // Without a barcode, the UPC and any vendor price text print as a plain line
                    // when PrintUPC is set.
                    printer.Print(Printer.Font.A, Printer.Justification.Left, upcCommandLine);
                }
            }
            logging.Debug(LoggingType.I, "Print Invoice - PrintUPC - END");
        }

        private void PrintSkipReason(TransactionInvoiceDetail detail)
        {
            logging.Debug(LoggingType.I, "Print Invoice - PrintSkipReason - START");
            // Marks a product that was not delivered, using its description in place of the priced
            // detail.
            printer.Print(Printer.Font.A, Printer.Justification.Left, "-    NO DELIVERY:   " + detail.Product.Description + "    -");
            logging.Debug(LoggingType.I, "Print Invoice - PrintSkipReason - END");
        }

        /// <summary>
        /// Prints the top part of the body. Customized widths.
        /// </summary>
        private void PrintInvoiceDetailHeader(bool printAsReceipt)
        {
            logging.Debug(LoggingType.I, "Print Invoice - PrintInvoiceDetailHeader - START");
            printer.NewLine();

            // Only widths 3 and 4 get a label row. Any other width prints just the blank line and
            // the separator.
            switch (printer.Settings.PrintWidth)
            {
                case 3:
                    //if invoice, print normal headers. qty should end 21/22, price @ 29. total @ 45
                    //if no price, Quantity on the right
                    string descripLabel = HandheldClassSettings.ReceiptItemLabel.Length == 0 ? "Item" : HandheldClassSettings.ReceiptItemLabel;
                    string varLabel = HandheldClassSettings.ReceiptPriceLabel.Length == 0 ? "Price" : HandheldClassSettings.ReceiptPriceLabel;
                    string quantityLabel = HandheldClassSettings.ReceiptQuantityLabel.Length == 0 ? "Qty" : HandheldClassSettings.ReceiptQuantityLabel;
                    string amountLabel = HandheldClassSettings.ReceiptAmountLabel.Length == 0 ? "Amount" : HandheldClassSettings.ReceiptAmountLabel;

                    if (((PrimaryStop.CustomerStop.SuppressPrices || printAsReceipt) == false || QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintAsInvoice) && !printPicklist)
                    {
                        // Fixed columns: item padded to 17, quantity to 8, and price and amount
                        // sharing 23 with the amount flush right. Example: "Price" and "Amount"
                        // leave 23 − 5 − 6 = 12 spaces between them.
                        printer.Print(Printer.Font.A, Printer.Justification.Left, descripLabel + new string(' ', 17 - descripLabel.Length) + quantityLabel + new string(' ', 8 - quantityLabel.Length) + varLabel + new string(' ', 23 - varLabel.Length - amountLabel.Length) + amountLabel);
                    }
                    else
                    {
                        // With prices hidden, only item and quantity labels print, and the
                        // quantity is pushed to the right edge.
                        printer.Print(Printer.Font.A, Printer.Justification.Left, descripLabel + new string(' ', printer.GetCharactersPerLine(Printer.Font.A) - descripLabel.Length - quantityLabel.Length) + quantityLabel);
                    }

                    break;
                case 4:
                    // Wider four-inch lines (60 characters or more) get a 28-column item label and
                    // a 12-column price label instead of 24 and 10.
                    descripLabel = (HandheldClassSettings.ReceiptItemLabel.Length == 0 ? "Item" : HandheldClassSettings.ReceiptItemLabel).PadRight(printer.GetCharactersPerLine(Printer.Font.A) < 60 ? 24 : 28);
                    varLabel = (HandheldClassSettings.ReceiptPriceLabel.Length == 0 ? "Price" : HandheldClassSettings.ReceiptPriceLabel).PadRight(printer.GetCharactersPerLine(Printer.Font.A) < 60 ? 10 : 12);
                    quantityLabel = (HandheldClassSettings.ReceiptQuantityLabel.Length == 0 ? "Qty" : HandheldClassSettings.ReceiptQuantityLabel).PadRight(12); //printing the quantity label with 12 characters to keep the lining up with the quantity items.
                   amountLabel = (HandheldClassSettings.ReceiptAmountLabel.Length == 0 ? "Amount" : HandheldClassSettings.ReceiptAmountLabel);

                    // This branch is the reverse of the three-inch test: it runs when prices are
                    // hidden or a picklist is printed.
                    if (((PrimaryStop.CustomerStop.SuppressPrices || printAsReceipt) == false || QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintAsInvoice) == false || printPicklist)
                    {
                        logging.Debug(LoggingType.I, "Print Invoice - PrintInvoiceDetailHeader - DEBUG A:" + printer.GetCharactersPerLine(Printer.Font.A) + ":" + descripLabel.Length + ":" + quantityLabel.Length);
                        // The label row is printed only when both labels fit on the line.
                        // Otherwise only the widths are logged and no label row appears.
                        if (printer.GetCharactersPerLine(Printer.Font.A) - descripLabel.Length - quantityLabel.Length >= 0)
                        {
                            printer.Print(Printer.Font.A, Printer.Justification.Left, descripLabel + new string(' ', printer.GetCharactersPerLine(Printer.Font.A) - descripLabel.Length - quantityLabel.Length) + quantityLabel);
                        }
                        else
                        {
                            logging.Debug(LoggingType.I, "Print Invoice - PrintInvoiceDetailHeader - DEBUG B:" + printer.GetCharactersPerLine(Printer.Font.A) + ":" + descripLabel.Length + ":" + quantityLabel.Length);
                        }

                    }
                    else if (HandheldClassSettings.PrintDetailWithRedemption == true)
                    {
                        // Adds a redemption column, labelled from the setting or with "Redempt "
                        // by default.
                        string redemptionLabel = (HandheldClassSettings.RedemptionValueDescription.Length > 0) ? HandheldClassSettings.RedemptionValueDescription : "Redempt ";
                        // The amount label is right-aligned in whatever width the other padded
                        // labels leave.
                        amountLabel = amountLabel.PadLeft(printer.GetCharactersPerLine(Printer.Font.A) - descripLabel.Length - varLabel.Length - redemptionLabel.Length - quantityLabel.Length);
                        printer.Print(Printer.Font.A, Printer.Justification.Left, descripLabel + quantityLabel + varLabel + redemptionLabel + amountLabel);
                    }
                    else
                    {
                        amountLabel = amountLabel.PadLeft(printer.GetCharactersPerLine(Printer.Font.A) - descripLabel.Length - varLabel.Length - quantityLabel.Length);
                        printer.Print(Printer.Font.A, Printer.Justification.Left, descripLabel + quantityLabel + varLabel + amountLabel);
                    }
                    break;
            }

            // A separator line always closes the header, whatever the width.
            printer.SeparatorLine();
            logging.Debug(LoggingType.I, "Print Invoice - PrintInvoiceDetailHeader - END");
        }
        #endregion Private Methods
    }
}
