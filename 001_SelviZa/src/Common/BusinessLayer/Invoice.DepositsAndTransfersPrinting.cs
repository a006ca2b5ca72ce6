/*
 * Writes sections of a printed invoice to a line-based printer. The sections cover deposit totals
 * and per-item deposit detail, redemption totals, halogen test results, contract gallon balances,
 * meter transfer readings, reward points and equipment movements. Each print method reads the
 * invoice's totals, its stops in this.Data, its sale details and the handheld settings, and sends
 * lines to this.printer. Column widths come from the printer's characters per line and its
 * PrintWidth setting. On multi-stop invoices, the deposit and equipment sections can print a
 * header before each stop's block and a dotted separator between blocks. GetMeterData supplies
 * PrintDirectMeterTransfer with the readings of a single sale detail.
 */
using Android.App;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data;
using SelviZa.Data.Enum;
using System;
using System.Linq;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Common.BusinessLayer
{
    public partial class Invoice
    {
        /// <summary>
        /// Prints a deposit total line and then a deposit exchange detail block. When
        /// AllDepositListItems is empty, nothing is printed apart from the START and END log
        /// entries.
        /// </summary>
        private void PrintDeposits()
        {
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintDeposits - START");

            if (this.AllDepositListItems.Count > 0)
            {
                decimal totalValue = this.Total(TotalType.Deposits);
                int maxChar = this.printer.GetCharactersPerLine();

                // The total line is skipped when the deposit total is zero or the customer
                // suppresses prices. For example, with an empty DepositLabel and a total of -3.00,
                // the label is "Bottle Refund", and the amount is padded on the left so that it
                // ends at the last of maxChar columns.
                if (totalValue != 0M && !(this.PrimaryStop.CustomerStop.SuppressPrices))
                {
                    // The label must fit within maxChar, because PadLeft gets maxChar minus the
                    // label length as its width.
                    string label = (HandheldClassSettings.DepositLabel.Length > 0 ? HandheldClassSettings.DepositLabel : "Bottle") + (totalValue < 0 ? " Refund" : " Deposits");
                    this.printer.Print(Printer.Font.A, Printer.Justification.Left, label + totalValue.ToTotalString().PadLeft(maxChar - label.Length));
                }

                // PaperSaver normally hides the detail block, but AlwaysPrintDepositExchange
                // brings it back.
                if (!HandheldClassSettings.PaperSaver || HandheldClassSettings.AlwaysPrintDepositExchange)
                {
                    string detailHeader = (HandheldClassSettings.OnHandLabel.Length > 0 ? HandheldClassSettings.OnHandLabel : "Deposit") + " Detail";
                    // The header is centred between two dash runs, and the 2 accounts for the
                    // single spaces on either side of it. With maxChar 32 and "Deposit Detail" (14
                    // chars), detailSpaces is 16 and each side gets 8 dashes. With 15 spaces, the
                    // sides get 7 and 8, so the odd dash goes to the right.
                    int detailSpaces = maxChar - detailHeader.Length - 2;
                    int charSideOne = detailSpaces / 2;
                    int charSideTwo = detailSpaces - charSideOne;

                    // Print width 2 uses the shorter delivered label and a 5-character quantity
                    // field. Other widths use "Deliv:" and 8 characters.
                    string deliveredLabel = this.printer.Settings.PrintWidth == 2 ? "Del:" : "Deliv:";
                    string returnedLabel = "Ret:";
                    string netLabel = "Net:";
                    int charPerSection = 0;
                    int qtyPad = this.printer.Settings.PrintWidth == 2 ? 5 : 8;

                    // An item passes this filter when its net quantity is non-zero. When the net
                    // quantity is zero, the item passes only if its returned quantity is non-zero
                    // and AlwaysPrintDepositExchange is on. For example, net 0 with returned 2
                    // passes only with that setting on.
                    var ListItems = this.AllDepositListItems.Where(item => (item.InvoiceDetail.Quantity != 0 || ((decimal)(item.ReturnedQuantity) - item.InvoiceDetail.Quantity) != 0) && (item.InvoiceDetail.Quantity != 0 || HandheldClassSettings.AlwaysPrintDepositExchange));

                    // The dashed header and the closing separator appear only when at least one
                    // item across all stops passes the filter.
                    if (ListItems.Count() > 0)
                    {
                        this.printer.Print(Printer.Font.A, Printer.Justification.Left, new string('-', charSideOne) + " " + detailHeader + " " + new string('-', charSideTwo));

                        foreach (var stop in this.Data)
                        {
                            // The same filter is applied per stop, so a stop with no qualifying
                            // items prints nothing, not even its multi-stop header.
                            var list = stop.DepositListItems.Where(item => (item.InvoiceDetail.Quantity != 0 || ((decimal)(item.ReturnedQuantity) - item.InvoiceDetail.Quantity) != 0) &&
                                                                           (item.InvoiceDetail.Quantity != 0 || HandheldClassSettings.AlwaysPrintDepositExchange));

                            if (list.Count() > 0)
                            {
                                if (this.MultiStopInvoice)
                                {
                                    // On a multi-stop invoice, each stop gets its own header when
                                    // printing a shopping cart or when MultiStopDepositsByStop is
                                    // set.
                                    if (this.isShoppingCart || HandheldClassSettings.MultiStopDepositsByStop)
                                        this.PrintMultiStopHeader(stop);
                                }

                                foreach (var item in stop.DepositListItems)
                                {
                                    // This switch sets the width left for the three quantity
                                    // columns. Width 3 prints the description on its own line and
                                    // gives the columns the whole line. Width 4 does the same on
                                    // printers under 60 characters, using a wrapping print for the
                                    // description. On wider printers, width 4 prints the
                                    // description padded to 20 characters and gives the columns
                                    // what is left. Width 2 matches no case here.
                                    switch (this.printer.Settings.PrintWidth)
                                    {
                                        case 3:
                                            this.printer.Print(Printer.Font.A, Printer.Justification.Left, item.DepositTypeDescription);
                                            charPerSection = maxChar;
                                            break;

                                        case 4:
                                            if (maxChar < 60)
                                            {
                                                printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, item.DepositTypeDescription);
                                                charPerSection = maxChar;
                                            }
                                            else
                                            {
                                                printer.Print(Printer.Font.A, Printer.Justification.Left, item.DepositTypeDescription.PadRight(20), false);
                                                charPerSection = maxChar - item.DepositTypeDescription.PadRight(20).Length;
                                            }
                                            break;
                                    }
                                    // Examples: width 4 with maxChar 64 gives (64 - 20) / 3 = 14
                                    // per column, and width 3 with maxChar 48 gives 16. For width
                                    // 2, charPerSection is never assigned, so it stays 0.
                                    // PadRight(0) then leaves each segment at its own length.
                                    charPerSection = charPerSection / 3;

                                    // Delivered is shown as returned plus net, and net is the
                                    // invoice detail quantity. Both are floored, while returned is
                                    // printed as it is. For example, returned 2 and net 3 print as
                                    // Deliv 5, Ret 2, Net 3. Width 2 left-aligns each quantity in
                                    // 5 characters, and widths 3 and 4 right-align them in 8.
                                    switch (this.printer.Settings.PrintWidth)
                                    {
                                        case 2:
                                            printer.Print(Printer.Font.A,
                                                   Printer.Justification.Left,
                                                   (deliveredLabel + " " + Math.Floor((decimal)(item.ReturnedQuantity) + item.InvoiceDetail.Quantity).ToQuantityString(item.Product).PadRight(qtyPad)).PadRight(charPerSection)
                                                 + (returnedLabel + " " + ((decimal)(item.ReturnedQuantity)).ToQuantityString(item.Product).PadRight(qtyPad)).PadRight(charPerSection)
                                                 + (netLabel + " " + Math.Floor(item.InvoiceDetail.Quantity).ToQuantityString(item.Product).PadRight(qtyPad)).PadRight(charPerSection));
                                            break;

                                        case 3:
                                        case 4:
                                            printer.Print(Printer.Font.A,
                                                   Printer.Justification.Left,
                                                   (deliveredLabel + " " + Math.Floor((decimal)(item.ReturnedQuantity) + item.InvoiceDetail.Quantity).ToQuantityString(item.Product).PadLeft(qtyPad)).PadRight(charPerSection)
                                                 + (returnedLabel + " " + ((decimal)(item.ReturnedQuantity)).ToQuantityString(item.Product).PadLeft(qtyPad)).PadRight(charPerSection)
                                                 + (netLabel + " " + Math.Floor(item.InvoiceDetail.Quantity).ToQuantityString(item.Product).PadLeft(qtyPad)).PadRight(charPerSection));
                                            break;
                                    }
                                }
                                // For a shopping cart, a dotted line follows every stop's block.
                                // With MultiStopDepositsByStop, it appears only between stops,
                                // since the last stop in this.Data is excluded by the Equals
                                // check.
                                if (this.MultiStopInvoice)
                                {
                                    if (this.isShoppingCart || (HandheldClassSettings.MultiStopDepositsByStop && !(stop.Equals(this.Data[this.Data.Count - 1]))))
                                        printer.SeparatorLine('.');
                                }
                            }
                        }

                        // A single full separator closes the detail block after all stops.
                        printer.SeparatorLine();
                    }
                }
            }
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintDeposits - END");
        }

        /// <summary>
        /// Logs its START and END entries and prints nothing.
        /// </summary>
        private void PrintPackagePlan()
        {
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintPackagePlan - START");
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintPackagePlan - END");
        }

        /// <summary>
        /// Logs its START and END entries and prints nothing.
        /// </summary>
        private void PrintQuantityDiscount()
        {
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintQuantityDiscount - START");
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintQuantityDiscount - END");
        }

        /// <summary>
        /// Prints one redemption line, and only when the redemption total is non-zero.
        /// </summary>
        private void PrintRedemption()
        {
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintRedemption - START");
            decimal totalValue = this.Total(TotalType.Redemption);
            if (totalValue != 0)
            {
                string label = HandheldClassSettings.RedemptionValueDescription;
                // A blank or whitespace-only configured description falls back to "Redemption".
                if (string.IsNullOrWhiteSpace(label))
                    label = "Redemption";

                // The amount is right-aligned to the printer's line width, the same way as the
                // deposit total line.
                printer.Print(Printer.Font.A, Printer.Justification.Left, label + totalValue.ToTotalString().PadLeft(printer.GetCharactersPerLine() - label.Length));
            }
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintRedemption - END");
        }

        /// <summary>
        /// Logs its START and END entries and prints nothing.
        /// </summary>
        private void PrintAdjustment()
        {
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintAdjustment - START");
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintAdjustment - END");
        }

        /// <summary>
        /// Logs its START and END entries and prints nothing.
        /// </summary>
        private void PrintPrePayCustomerNotice()
        {
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintPrePayCustomerNotice - START");
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintPrePayCustomerNotice - END");
        }

        private void PrintHalogenTest()
        {
            Invoice.logging.Debug( LoggingType.MobilePrinting, "Print Invoice - PrintHalogenTest - START" );

            // With no halogen test taken, the method returns before printing anything, logging a
            // separate "END 2" entry so this exit can be told apart in the log.
            if (! this.Header.HalogenTestTaken )
            {
                Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintHalogenTest - END 2");
                return;
            }

            // A blank or whitespace-only HalogenLabel falls back to "Halogen Test".
            string halogenLabel = !string.IsNullOrWhiteSpace(HandheldClassSettings.HalogenLabel) ? HandheldClassSettings.HalogenLabel : "Halogen Test";

            // The blank line is printed even when a failed result is suppressed below.
            this.printer.NewLine();
            // Any Halogen value of 0 or above prints as FAIL, and values below 0 print as PASS.
            // For example, a score of 0 prints FAIL, and -1 prints PASS.
            if (this.Header.Halogen > -1)
            {
                // DontPrintFailedHalogenTestOnInvoice hides failures entirely, while passes are
                // still printed.
                if (!HandheldClassSettings.DontPrintFailedHalogenTestOnInvoice )
                {
                    printer.Print(Printer.Font.A, Printer.Justification.Left, halogenLabel + ":  FAIL" );
                    // When halogen is treated as a boolean, only the FAIL line is printed, without
                    // the numeric score.
                    if (!HandheldClassSettings.HalogenAsBoolean)
                    {
                        printer.Print(Printer.Font.A, Printer.Justification.Left, "Score:  " + this.Header.Halogen.ToString());
                    }
                }
            }
			else
               printer.Print(Printer.Font.A, Printer.Justification.Left, halogenLabel + ":  PASS" );

            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintHalogenTest - END");
        }

        /// <summary>
        /// Prints four contract gallon lines, but only when the invoice has contract pricing and
        /// contracted gallons are to be printed. printingForm must be an Android Activity, because
        /// every label is read from its string resources through a cast.
        /// </summary>
        private void PrintContractGallonsAvailable(object printingForm)
        {
            if (this.HasContractPricing && this.PrintContractedGallons)
            {
                // The first sale detail whose product matches the contract product supplies the
                // product ID used to format quantities. When there is no match, null is passed to
                // ToQuantityString instead.
                var contractProduct = this.AllSaleDetails.Where(d => d.ProductID == this.contract.ContractProductID).FirstOrDefault();
                long? productId = null;
                if (contractProduct != null)
                {
                    productId = contractProduct.Product.ID;
                }
                this.printer.NewLine();

                // Font B lines wider than 36 characters use the long resource labels padded to 29
                // columns. Narrower lines use the alternate labels padded to 21, so the quantities
                // line up in one column either way.
                if (printer.GetCharactersPerLine( Printer.Font.B ) > 36)
                {
                    this.printer.Print(Printer.Font.B,
                                       Printer.Justification.Left,
                                       ((Activity)printingForm).GetString(Resource.String.invoice_contract_letter_total).PadRight(29) +
                                       this.contract.ContractGallons.ToQuantityString(productId));

                    // This line prints available plus sold. For example, 300 available and 200
                    // sold print as 500.
                    this.printer.Print(Printer.Font.B,
                                       Printer.Justification.Left,
                                       ((Activity)printingForm).GetString(Resource.String.invoice_contractgallonsdelivered).PadRight(29) +
                                       (this.ContractGallonsAvailable + this.ContractGallonsSold).ToQuantityString(productId));

                    this.printer.Print(Printer.Font.B,
                                       Printer.Justification.Left,
                                       ((Activity)printingForm).GetString(Resource.String.invoice_contract_delivered).PadRight(29) +
                                       this.ContractGallonsSold.ToQuantityString(productId));

                    this.printer.Print(Printer.Font.B,
                                       Printer.Justification.Left,
                                       ((Activity)printingForm).GetString(Resource.String.invoice_contractgallonsremaining).PadRight(29) +
                                       this.ContractGallonsAvailable.ToQuantityString(productId));
                }
                else
                {
                    this.printer.Print(Printer.Font.B,
                                       Printer.Justification.Left,
                                       ((Activity)printingForm).GetString(Resource.String.invoice_contract_letter_total2).PadRight(21) +
                                       this.contract.ContractGallons.ToQuantityString(productId));

                    this.printer.Print(Printer.Font.B,
                                       Printer.Justification.Left,
                                       ((Activity)printingForm).GetString(Resource.String.invoice_contract_gallons_delivered).PadRight(21) +
                                       (this.ContractGallonsAvailable + this.ContractGallonsSold).ToQuantityString(productId));

                    this.printer.Print(Printer.Font.B,
                                       Printer.Justification.Left,
                                       ((Activity)printingForm).GetString(Resource.String.invoice_contract_delivered2).PadRight(21) +
                                       this.ContractGallonsSold.ToQuantityString(productId));

                    this.printer.Print(Printer.Font.B,
                                       Printer.Justification.Left,
                                       ((Activity)printingForm).GetString(Resource.String.invoice_contract_gallons_remaining).PadRight(21) +
                                       this.ContractGallonsAvailable.ToQuantityString(productId));
                }

                this.printer.NewLine();
            }
        }

        /// <summary>
        /// Prints a sale number line and then meter readings, but only when a meter transfer type
        /// is configured (neither None nor 0). The readings come from GetMeterData.
        /// </summary>
        private void PrintDirectMeterTransfer()
        {
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintDirectMeterTransfer - START");

            if (HandheldClassSettings.MeterTransfer != MeterTransferType.None && HandheldClassSettings.MeterTransfer != 0)
            {
                MeterData data = this.GetMeterData();

                // The sale number is printed only when positive, and it is printed even when
                // DontPrintMeterReadings is set.
                if (data.SaleNumber > 0)
                {
                    this.printer.Print(Printer.Font.A, Printer.Justification.Left, "SALE NO. " + data.SaleNumber);
                }

                if (!HandheldClassSettings.DontPrintMeterReadings)
                {
                    switch (HandheldClassSettings.MeterTransfer)
                    {
                        case MeterTransferType.LCRIIBlackbox:
                        case MeterTransferType.Manual:
                        case MeterTransferType.LCRIIDirect:
                            // For these three types, a positive ending capacity prints both
                            // percent and count readings with start and end values. Otherwise,
                            // only the ending count is printed.
                            if (data.CapacityEnding > 0)
                            {
                                // Printers under 35 characters split each reading over two lines.
                                // The second line starts with 15 characters, matching "PERCENT:
                                // START " and "COUNT  : START ", so the END value lines up under
                                // the START value.
                                if (printer.GetCharactersPerLine() < 35)
                                {
                                    printer.Print(Printer.Font.A, Printer.Justification.Left, "PERCENT: START " + data.CapacityBeginning.ToString("N1").PadLeft(7) + "%");
                                    printer.Print(Printer.Font.A, Printer.Justification.Left, "         END   " + data.CapacityEnding.ToString("N1").PadLeft(7) + "%");
                                }
                                else
                                {
                                    printer.Print(Printer.Font.A, Printer.Justification.Left, "PERCENT: START " + data.CapacityBeginning.ToString("N1").PadLeft(7) + "%  END " + data.CapacityEnding.ToString("N1").PadLeft(7) + "%");
                                }

                                if (printer.GetCharactersPerLine() < 35)
                                {
                                    printer.Print(Printer.Font.A, Printer.Justification.Left, "COUNT  : START " + data.QuantityBeginning.ToString("N1").PadLeft(7));
                                    printer.Print(Printer.Font.A, Printer.Justification.Left, "         END   " + data.QuantityEnding.ToString("N1").PadLeft(7));
                                }
                                else
                                {
                                    printer.Print(Printer.Font.A, Printer.Justification.Left, "COUNT  : START " + data.QuantityBeginning.ToString("N1").PadLeft(7) + "  END " + data.QuantityEnding.ToString("N1").PadLeft(7));
                                }
                            }
                            else
                            {
                                // This line has no padding, because only one value is printed
                                // here.
                                printer.Print(Printer.Font.A, Printer.Justification.Left, "COUNT  : " + data.QuantityEnding.ToString("N1"));
                            }

                            // The multiple-deliveries note is followed by a blank line. It is
                            // printed whichever branch printed the readings above.
                            if (data.MultipleDeliveriesAtSameSite)
                            {
                                printer.Print(Printer.Font.A, Printer.Justification.Left, "* MULTIPLE DELIVERIES AT ONE SITE");
                                printer.NewLine();
                            }
                            break;

                        // TCS3000 prints a centred ticket heading with the sale number again,
                        // followed by net begin and end gallons and start and end percents. It
                        // does not check CapacityEnding. The "NET BEGIN GAL: " and "NET END GAL:
                        // " prefixes are both 15 characters, so the 7-wide values align.
                        case MeterTransferType.TCS3000:
                            printer.NewLine();
							printer.Print( Printer.Font.B, Printer.Justification.Center, "Meter Ticket No. " + data.SaleNumber);
                            printer.NewLine();
                            printer.Print(Printer.Font.A, Printer.Justification.Left, "NET BEGIN GAL: " + data.QuantityBeginning.ToString("N1").PadLeft(7));
                            printer.Print(Printer.Font.A, Printer.Justification.Left, "NET END GAL:   " + data.QuantityEnding.ToString("N1").PadLeft(7));

                            printer.NewLine();
                            printer.Print(Printer.Font.A, Printer.Justification.Left, "PERCENT START: " + data.CapacityBeginning.ToString("N1").PadLeft(7) + "%");
                            printer.Print(Printer.Font.A, Printer.Justification.Left, "PERCENT END:   " + data.CapacityEnding.ToString("N1").PadLeft(7) + "%");

                            printer.Print(Printer.Font.A, Printer.Justification.Center, "Volume Corrected to 60F");
                            break;

                        // Other meter transfer types print nothing beyond the sale number line.
                        default:
                            break;
                    }
                }
            }

            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintDirectMeterTransfer - END");
        }

        /// <summary>
        /// Copies the readings of the first sale detail whose product class is flagged for direct
        /// meter transfer, and the break stops at that first match. When no detail qualifies, the
        /// MeterData is returned exactly as constructed.
        /// </summary>
        private MeterData GetMeterData()
        {
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - GetMeterData - START");
            MeterData data = new MeterData();

            foreach (var detail in this.AllSaleDetails)
            {
                if (detail.Product.ProductClass.DirectMeterTransfer)
                {
                    data.CapacityBeginning = detail.BeginningReadings;
                    data.CapacityEnding = detail.EndingReadings;
                    data.FuelQuantity = detail.Quantity;
                    data.MultipleDeliveriesAtSameSite = detail.MeterMultipleDeliveries;
                    data.QuantityBeginning = detail.MeterStart;
                    data.QuantityEnding = detail.MeterEnd;
                    data.SaleNumber = detail.MeterSalesNumber;
                    break;
                }
            }
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - GetMeterData - END");
            return data;
        }

        /// <summary>
        /// Prints the customer's rewards points between blank lines, and only when the customer is
        /// set to show them.
        /// </summary>
        private void PrintJumboPoints()
        {
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintJumboPoints - START");

            if (this.Customer.ShowRewardsPoints)
            {
                this.printer.NewLine();
                // The branch's points label is trimmed, and the points are printed with no decimal
                // places.
                this.printer.Print(Printer.Font.A, Printer.Justification.Left, BranchSettings.PointsLabel.Trim() + ":  " + this.Customer.RewardsPoints.ToString("F0"));
                this.printer.NewLine();
            }

            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintJumboPoints - END");
        }

        /// <summary>
        /// Prints equipment dropped off, exchanged and picked up, walking each stop in this.Data.
        /// DontPrintEquipmentMovement turns the whole section off.
        /// </summary>
        private void PrintEquipmentTransfer()
        {
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintEquipmentTransfer - START");

            if (!HandheldClassSettings.DontPrintEquipmentMovement)
            {
                // eqPrinted is shared across all stops, so the Exchanged and Picked Up sections
                // add a leading blank line only if no equipment section has printed yet.
                Boolean eqPrinted = false;

                Boolean eqTruckPrinted;
                // Truck pickups come from the invoice-level TruckEquipment list and are built once
                // before the loop. The same list is then checked and printed in each stop's pass.
                var eqTruckPickup = this.TruckEquipment.FindAll(data => data.CurrentType == EquipmentMovementType.In);

                foreach (var stop in this.Data)
                {
                    var eqDropOff = stop.CustomerEquipment.FindAll(data => data.CurrentType == EquipmentMovementType.Out);
                    var eqExchanged = stop.CustomerEquipment.FindAll(data => data.CurrentType == EquipmentMovementType.Exchange);
                    // eqTruckPrinted is reset for each stop. It records whether this stop's header
                    // was printed, which decides the dotted separator at the end of the pass.
                    eqTruckPrinted = false;

                    if (eqDropOff.Count > 0 || eqExchanged.Count > 0 || eqTruckPickup.Count > 0)
                    {
                        // A stop header is printed only when at least one of the three lists has
                        // entries, and only for a shopping cart or for multi-stop invoices with
                        // MultiStopEquipmentByStop set.
                        if (this.isShoppingCart || (this.MultiStopInvoice && HandheldClassSettings.MultiStopEquipmentByStop))
                        {
                            eqTruckPrinted = true;
                            this.PrintMultiStopHeader(stop);
                            printer.NewLine();
                        }
                    }

                    // Only show the Equipment Dropped Off / Exchanged / Picked Up if there is stuff to show
                    if (eqDropOff.Count > 0)
                    {
						// Unlike the other two sections, Dropped Off always starts with a blank
						// line, whether or not an earlier stop already printed equipment.
						printer.NewLine();
						eqPrinted = true;
                      
                        printer.Print(Printer.Font.A, Printer.Justification.Center, "Equipment Dropped Off");
                        printer.SeparatorLine();
                        foreach (var item in eqDropOff)
                        {
                            this.PrintEquipmentLine(item);
                        }

                        printer.SeparatorLine();
                    }

                    if (eqExchanged.Count > 0)
                    {
                        if (!eqPrinted)
                        {
                            printer.NewLine();
                            eqPrinted = true;
                        }
                        printer.Print(Printer.Font.A, Printer.Justification.Center, "Equipment Exchanged");
                        printer.SeparatorLine();
                        foreach (var item in eqExchanged)
                        {
                            this.PrintEquipmentLine(item);
                        }

                        printer.SeparatorLine();
                    }

                    if (eqTruckPickup.Count > 0)
                    {
                        if (!eqPrinted)
                        {
                            printer.NewLine();
                            eqPrinted = true;
                        }

                        printer.Print(Printer.Font.A, Printer.Justification.Center, "Equipment Picked Up");
                        printer.SeparatorLine();
                        foreach (var item in eqTruckPickup)
                        {
                            this.PrintEquipmentLine(item);
                        }
                        printer.SeparatorLine();
                    }

                    // Stops that printed a header are separated by a dotted line. No dotted line
                    // follows the last stop in this.Data.
                    if ((eqTruckPrinted) && (!stop.Equals(this.Data[this.Data.Count - 1])))
                        printer.SeparatorLine('.');
                }
            }

            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintEquipmentTransfer - END");
        }

        /// <summary>
        /// Prints one equipment movement. An exchange prints the item's EquipmentID marked "+" and
        /// its ExchangeEquipmentID marked "-". Other movements print a single serial.
        /// </summary>
        private void PrintEquipmentLine(CustomerEquipmentListItem item)
        {
            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintEquipmentLine - START");

            // Print widths below 4 put the type and each serial number on separate lines with no
            // alignment.
            if (printer.Settings.PrintWidth < 4)
            {
                if (item.CurrentType == EquipmentMovementType.Exchange)
                {
                    printer.Print (Printer.Font.A, Printer.Justification.Left, 
                        "Type: " + EquipmentType.GetDescription(item.EquipmentTypeID) );
                    printer.Print (Printer.Font.A, Printer.Justification.Left, 
                        "Serial #: " + Equipment.GetSerialNumber(item.EquipmentID, HandheldClassSettings.PrintEquipmentId2) + " +" );
                    printer.Print (Printer.Font.A, Printer.Justification.Left, 
                        "Serial #: " + Equipment.GetSerialNumber(item.ExchangeEquipmentID, HandheldClassSettings.PrintEquipmentId2) + " -" );
                }
                else
                {
                    printer.Print (Printer.Font.A, Printer.Justification.Left, 
                        "Type: " + EquipmentType.GetDescription(item.EquipmentTypeID) );
                    printer.Print (Printer.Font.A, Printer.Justification.Left, 
                        "Serial #: " + Equipment.GetSerialNumber(item.EquipmentID, HandheldClassSettings.PrintEquipmentId2) );
                }
            }
            else
            {
                // On widths 4 and up, exchange serial lines are indented to 40% of the line, and
                // the "+" or "-" marker is placed by padding to 90%. For example, 64 characters
                // gives an indent of 25 and a pad width of 57, both truncated from 25.6 and 57.6.
                // A serial line already longer than the pad width is left as it is, and the marker
                // follows it directly.
                if (item.CurrentType == EquipmentMovementType.Exchange)
                {
                    int numChar = printer.GetCharactersPerLine();
                    int indent = (int)(numChar * 0.4);
                    int serial = (int)(numChar * 0.9);
                    string line2 = (new string(' ', indent) + "Serial #: " + Equipment.GetSerialNumber(item.EquipmentID, HandheldClassSettings.PrintEquipmentId2) );

                    printer.Print (Printer.Font.A, Printer.Justification.Left, "Type: " + EquipmentType.GetDescription(item.EquipmentTypeID) );
                    printer.Print (Printer.Font.A, Printer.Justification.Left, line2.PadRight(serial) + "+" );

                    line2 = (new string(' ', indent) + "Serial #: " + Equipment.GetSerialNumber(item.ExchangeEquipmentID, HandheldClassSettings.PrintEquipmentId2 ) );
                    printer.Print (Printer.Font.A, Printer.Justification.Left, line2.PadRight(serial) + "-" );
                }
                else
                {
                    // Non-exchange movements fit the type and serial on a single line at these
                    // widths.
                    printer.Print (Printer.Font.A, Printer.Justification.Left, 
                        "Type: " + EquipmentType.GetDescription(item.EquipmentTypeID) + 
                        " Serial #: " + Equipment.GetSerialNumber(item.EquipmentID, HandheldClassSettings.PrintEquipmentId2) );
                }		
            }

            Invoice.logging.Debug(LoggingType.MobilePrinting, "Print Invoice - PrintEquipmentLine - END");
        }
    }
}
