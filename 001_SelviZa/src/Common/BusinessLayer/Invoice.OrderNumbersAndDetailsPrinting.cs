/*
 * Prints the order-reference and line-item sections of an invoice to the handheld printer, with
 * every choice driven by DataAccess.HandheldClassSettings and the printer's PrintWidth.
 * PrintInvoiceDetails walks each stop in this.Data. For each stop it can print a multi-stop
 * heading, then orders and optionally groups that stop's details. It prints shipped lines in a
 * first pass, with group subtotals on 4-inch printers, and returned lines in a second pass; after
 * all stops it prints the PAR summary and grand totals. PrintInvoiceDetail picks a 2/3-inch or
 * 4-inch layout for one line and then appends the extra sub-lines. All methods share this.printer,
 * and the detail pass also resets and accumulates this.inventoryItemCount and sets
 * this.CurrentStop for each stop.
 */
namespace SelviZa.Common.BusinessLayer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common.DataLayer.Data;
    using Common.DataLayer.Utility;
    using Common.Utilities;
    using Interface;
    using SelviZa.BusinessLayer;
    using static SelviZa.BusinessLayer.Printer;
    using SelviZa.Data.Enum;
    using static SelviZa.Common.DataLayer.Utility.DataAccess;

    /// <summary>
    /// Invoice detail and header with print functionality.
    /// </summary>
    public partial class Invoice
    {
        #region Print

        #region Print Methods
        /// <summary>
        /// Print Purchase Order Number.
        /// </summary>
        private void PrintPurchaseOrderNumbers()
        {
            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintPurchaseOrderNumbers - START", true);

            // The placeholder new-customer stop prints no purchase order section at all; only the
            // START and this early-exit message are logged, and the END message is not.
            if (this.PrimaryStop.CustomerStop.ID == DataAccess.HandheldClassSettings.NewCustomerStopID)
            {
                logging.Debug(LoggingType.Traffic, "Print Invoice - PrintPurchaseOrderNumbers - New Customer", true);
                return;
            }

            // The invoice header's PO number wins first, then the customer's PO number, then up to
            // three PO numbers stored on the primary stop.
            var po = this.Header.PurchaseOrderNumber.Trim();
            // An empty configured label falls back to "PO Number", so a header such as "PO
            // Number:" always has text.
            var label = DataAccess.HandheldClassSettings.PurchaseOrderLabel.Length > 0 ? DataAccess.HandheldClassSettings.PurchaseOrderLabel : "PO Number";
            // Paper-saver mode and shopping-cart printouts use Font.A; everything else uses
            // Font.B.
            Font font = DataAccess.HandheldClassSettings.PaperSaver || this.isShoppingCart ? Font.A : Font.B;
            if (!DataAccess.HandheldClassSettings.SuppressPurchaseOrder)
            {
                // Only widths 2, 3 and 4 print anything; any other PrintWidth skips the PO section
                // silently. The 2-inch branch differs from the 3/4-inch branch only in printing
                // the header PO as label and number on two lines.
                switch (this.printer.Settings.PrintWidth)
                {
                    case 2:
                        if (po.Length > 0)
                        {
                            this.printer.NewLine();
                            if (DataAccess.HandheldClassSettings.PrintOnlyPONumber)
                            {
                                this.printer.Print(font, Justification.Left, po);
                            }
                            else
                            {
                                this.printer.Print(font, Justification.Left, label + ":");
                                this.printer.Print(font, Justification.Left, po);
                            }
                        }
                        else if (this.Customer.PurchaseOrderNumber.Length > 0)
                        {
                            this.printer.Print(font, Justification.Left, label + ":");
                            this.printer.Print(font, Justification.Left, this.Customer.PurchaseOrderNumber);
                        }
                        else
                        {
                            // One heading covers all stop-level PO numbers and prints only if at
                            // least one is non-empty. It reads "label / Class" when each number
                            // will be followed by its product class description, and "label:" when
                            // only numbers print.
                            if (this.PrimaryStop.CustomerStop.PurchaseOrderNumber1.Length > 0 || this.PrimaryStop.CustomerStop.PurchaseOrderNumber2.Length > 0 || this.PrimaryStop.CustomerStop.PurchaseOrderNumber3.Length > 0)
                            {
                                this.printer.NewLine();
                                if (DataAccess.HandheldClassSettings.PrintOnlyPONumber)
                                {
                                    this.printer.Print(font, Justification.Left, label + ":");
                                }
                                else
                                {
                                    this.printer.Print(font, Justification.Left, label + " / Class");
                                }
                            }

                            if (this.PrimaryStop.CustomerStop.PurchaseOrderNumber1.Length > 0)
                            {
                                this.printer.Print(font, Justification.Left, this.PrimaryStop.CustomerStop.PurchaseOrderNumber1);
                                if (!DataAccess.HandheldClassSettings.PrintOnlyPONumber)
                                {
                                    // The class description defaults to "Other" when the stop has
                                    // no class ID for this PO slot or the ProductClass lookup
                                    // returns null.
                                    string classDescription1 = "Other";
                                    if (this.PrimaryStop.CustomerStop.PurchaseOrderProductClassID1.HasValue)
                                    {
                                        ProductClass productClass = DataAccess.Database.Find<ProductClass>(this.PrimaryStop.CustomerStop.PurchaseOrderProductClassID1.Value);
                                        if (productClass != null)
                                        {
                                            classDescription1 = productClass.Description;
                                        }
                                    }

                                    this.printer.Print(font, Justification.Left, classDescription1);
                                }
                            }

                            // The second and third stop PO slots repeat the first slot's logic
                            // with their own number and class ID; an empty slot is skipped without
                            // leaving a gap.
                            if (this.PrimaryStop.CustomerStop.PurchaseOrderNumber2.Length > 0)
                            {
                                this.printer.Print(font, Justification.Left, this.PrimaryStop.CustomerStop.PurchaseOrderNumber2);
                                if (!DataAccess.HandheldClassSettings.PrintOnlyPONumber)
                                {
                                    string classDescription2 = "Other";
                                    if (this.PrimaryStop.CustomerStop.PurchaseOrderProductClassID2.HasValue)
                                    {
                                        ProductClass productClass = DataAccess.Database.Find<ProductClass>(this.PrimaryStop.CustomerStop.PurchaseOrderProductClassID2.Value);
                                        if (productClass != null)
                                        {
                                            classDescription2 = productClass.Description;
                                        }
                                    }

                                    this.printer.Print(font, Justification.Left, classDescription2);
                                }
                            }

                            if (this.PrimaryStop.CustomerStop.PurchaseOrderNumber3.Length > 0)
                            {
                                this.printer.Print(font, Justification.Left, this.PrimaryStop.CustomerStop.PurchaseOrderNumber3);
                                if (!DataAccess.HandheldClassSettings.PrintOnlyPONumber)
                                {
                                    string classDescription3 = "Other";
                                    if (this.PrimaryStop.CustomerStop.PurchaseOrderProductClassID3.HasValue)
                                    {
                                        ProductClass productClass = DataAccess.Database.Find<ProductClass>(this.PrimaryStop.CustomerStop.PurchaseOrderProductClassID3.Value);
                                        if (productClass != null)
                                        {
                                            classDescription3 = productClass.Description;
                                        }
                                    }

                                    this.printer.Print(font, Justification.Left, classDescription3);
                                }
                            }
                        }

                        break;
                    // Widths 3 and 4 have room for the label and header PO on one line, for
                    // example "PO Number: 12345". The customer and stop-level fallbacks below
                    // match the 2-inch layout.
                    case 3:
                    case 4:
                        if (po.Length > 0)
                        {
                            this.printer.NewLine();
                            if (DataAccess.HandheldClassSettings.PrintOnlyPONumber)
                            {
                                this.printer.Print(font, Justification.Left, po);
                            }
                            else
                            {
                                this.printer.Print(font, Justification.Left, label + ": " + po);
                            }
                        }
                        else if (this.Customer.PurchaseOrderNumber.Length > 0)
                        {
                            this.printer.Print(font, Justification.Left, label + ":");
                            this.printer.Print(font, Justification.Left, this.Customer.PurchaseOrderNumber);
                        }
                        else
                        {
                            if (this.PrimaryStop.CustomerStop.PurchaseOrderNumber1.Length > 0 || this.PrimaryStop.CustomerStop.PurchaseOrderNumber2.Length > 0 || this.PrimaryStop.CustomerStop.PurchaseOrderNumber3.Length > 0)
                            {
                                this.printer.NewLine();
                                if (DataAccess.HandheldClassSettings.PrintOnlyPONumber)
                                {
                                    this.printer.Print(font, Justification.Left, label + ":");
                                }
                                else
                                {
                                    this.printer.Print(font, Justification.Left, label + " / Class");
                                }
                            }

                            if (this.PrimaryStop.CustomerStop.PurchaseOrderNumber1.Length > 0)
                            {
                                this.printer.Print(font, Justification.Left, this.PrimaryStop.CustomerStop.PurchaseOrderNumber1);
                                if (!DataAccess.HandheldClassSettings.PrintOnlyPONumber)
                                {
                                    string classDescription1 = "Other";
                                    if (this.PrimaryStop.CustomerStop.PurchaseOrderProductClassID1.HasValue)
                                    {
                                        ProductClass productClass = DataAccess.Database.Find<ProductClass>(this.PrimaryStop.CustomerStop.PurchaseOrderProductClassID1.Value);
                                        if (productClass != null)
                                        {
                                            classDescription1 = productClass.Description;
                                        }
                                    }

                                    this.printer.Print(font, Justification.Left, classDescription1);
                                }
                            }

                            if (this.PrimaryStop.CustomerStop.PurchaseOrderNumber2.Length > 0)
                            {
                                this.printer.Print(font, Justification.Left, this.PrimaryStop.CustomerStop.PurchaseOrderNumber2);
                                if (!DataAccess.HandheldClassSettings.PrintOnlyPONumber)
                                {
                                    string classDescription2 = "Other";
                                    if (this.PrimaryStop.CustomerStop.PurchaseOrderProductClassID2.HasValue)
                                    {
                                        ProductClass productClass = DataAccess.Database.Find<ProductClass>(this.PrimaryStop.CustomerStop.PurchaseOrderProductClassID2.Value);
                                        if (productClass != null)
                                        {
                                            classDescription2 = productClass.Description;
                                        }
                                    }

                                    this.printer.Print(font, Justification.Left, classDescription2);
                                }
                            }

                            if (this.PrimaryStop.CustomerStop.PurchaseOrderNumber3.Length > 0)
                            {
                                this.printer.Print(font, Justification.Left, this.PrimaryStop.CustomerStop.PurchaseOrderNumber3);
                                if (!DataAccess.HandheldClassSettings.PrintOnlyPONumber)
                                {
                                    string classDescription3 = "Other";
                                    if (this.PrimaryStop.CustomerStop.PurchaseOrderProductClassID3.HasValue)
                                    {
                                        ProductClass productClass = DataAccess.Database.Find<ProductClass>(this.PrimaryStop.CustomerStop.PurchaseOrderProductClassID3.Value);
                                        if (productClass != null)
                                        {
                                            classDescription3 = productClass.Description;
                                        }
                                    }

                                    this.printer.Print(font, Justification.Left, classDescription3);
                                }
                            }
                        }

                        break;
                }
            }

            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintPurchaseOrderNumbers - END", true);
        }

        /// <summary>
        /// Print Delivery Order Number.
        /// </summary>
        private void PrintDeliveryOrderNumber()
        {
            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintDeliveryOrderNumber - START", true);
            // Nothing prints unless the setting is on and the primary DeliveryOrderNumber is
            // non-empty, even when a secondary number exists.
            if (DataAccess.HandheldClassSettings.PrintDeliveryOrderNumber && this.Header.DeliveryOrderNumber.Length > 0)
            {
                // A non-blank SecondaryDeliveryOrderNumber replaces the primary in the output. For
                // example, primary "100" and secondary "A-7" print "Order No. A-7", while a blank
                // secondary prints "Order No. 100".
                this.printer.Print(Font.A, Printer.Justification.Left, "Order No. " + (string.IsNullOrWhiteSpace(this.Header.SecondaryDeliveryOrderNumber) ? this.Header.DeliveryOrderNumber : this.Header.SecondaryDeliveryOrderNumber));
            }

            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintDeliveryOrderNumber - END", true);
        }

        /// <summary>
        /// Print Delivery Order Reason
        /// </summary>
        private void PrintDeliveryOrderReasons()
        {
            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintDeliveryOrderReasons - START", true);
            if (DataAccess.HandheldClassSettings.PrintDeliveryOrderReason)
            {
                // Every stop on the invoice is checked, so a multi-stop invoice lists the reasons
                // of each stop's delivery order in stop order.
                foreach (InvoiceDetailData stop in this.Data)
                {
                    if (stop.ScheduledStop != null)
                    {
                        if (stop.ScheduledStop.DeliveryOrderID.HasValue && stop.ScheduledStop.DeliveryOrder != null)
                        {
                            // Each reason ID from the delivery order is looked up by AutoId; IDs
                            // with no matching DeliveryOrderReason row are skipped, and the rest
                            // print as "[MiniReason] Reason".
                            foreach (long reasonAutoID in stop.ScheduledStop.DeliveryOrder.DeliveryOrderReasons())
                            {
                                DeliveryOrderReason reason = DataAccess.Database.Find<DeliveryOrderReason>(data => data.AutoId == reasonAutoID);
                                if (reason != null)
                                {
                                    this.printer.Print(Font.A, Printer.Justification.Left, "[" + reason.MiniReason + "] " + reason.Reason);
                                }
                            }
                        }
                    }
                }
            }

            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintDeliveryOrderReasons - END", true);
        }

        /// <summary>
        /// Print Delivery Order Sales Rep
        /// </summary>
        private void PrintDeliveryOrderSalesRep()
        {
            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintDeliveryOrderReasons - START", true);
            if (DataAccess.HandheldClassSettings.PrintOrderSalesRepOnInvoice)
            {
                // A sales rep line prints once per stop that has a delivery order with a non-blank
                // OrderSalesRep, so a rep shared by several stops is printed once for each of
                // them.
                foreach (InvoiceDetailData stop in this.Data)
                {
                    if (stop.ScheduledStop != null)
                    {
                        if (stop.ScheduledStop.DeliveryOrderID.HasValue && stop.ScheduledStop.DeliveryOrder != null && !string.IsNullOrWhiteSpace(stop.ScheduledStop.DeliveryOrder.OrderSalesRep))
                        {
                            this.printer.Print(Font.A, Printer.Justification.Left, "Sales Rep: " + stop.ScheduledStop.DeliveryOrder.OrderSalesRep);
                        }
                    }
                }
            }

            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintDeliveryOrderReasons - END", true);
        }

        /// <summary>
        /// printAsReceipt is passed through to the heading and to every PrintInvoiceDetail call.
        /// Each stop is printed as a shipments pass followed by a returns pass, and the grand
        /// totals follow after the last stop.
        /// </summary>
        private void PrintInvoiceDetails(bool printAsReceipt)
        {
            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintInvoiceDetails - START", true);

            // The count is rebuilt from zero on every print, so repeated printing of the same
            // invoice does not accumulate.
            this.inventoryItemCount = 0;

            if (this.isShoppingCart)
            {
                // The same banner is printed again after the totals, so shopping-cart output is
                // framed top and bottom; the larger bold font is chosen only for the Paper0_87inch
                // printer type.
                this.printer.Print(this.printer.Settings.Type == PrinterType.Paper0_87inch ? Font.Bold0_85x11 : Font.Bold0_55x10, Justification.Center, "*** NOT AN INVOICE ***");
            }

            this.PrintInvoiceDetailHeader(printAsReceipt);

            // These flags and totals live outside the stop loop and span all stops. Once a stop
            // sets printReturns, the Returns section is also printed for each later stop, and
            // totalCases and totalLineItems are invoice-wide.
            bool printReturns = false;
            bool hasTracking = false;
            decimal totalCases = 0;
            int totalLineItems = 0;
            bool printLineItemNumber = false;
            List<TransactionInvoiceDetail> detailsToPrint = new List<TransactionInvoiceDetail>();
            foreach (InvoiceDetailData stop in this.Data)
            {
                ///multi-stop header
                if (this.MultiStopInvoice)
                {
                    // A per-stop heading appears only on multi-stop invoices, and then only for
                    // shopping carts or when MultiStopDetailByStop is on.
                    if (this.isShoppingCart || DataAccess.HandheldClassSettings.MultiStopDetailByStop)
                    {
                        this.PrintMultiStopHeader(stop);
                        this.printer.NewLine();
                    }
                }

                // CurrentStop is set before any of this stop's lines print, so it names the stop
                // whose details follow.
                this.CurrentStop = stop;

                if (DataAccess.HandheldClassSettings.PrintDetailWithGrouping)
                {
                    if (DataAccess.HandheldClassSettings.GroupingType == DetailGroupType.ProductClass)
                    {
                        // OrderBy is a stable sort, so details with the same class or group code
                        // keep their original relative order; each group is then contiguous for
                        // the subtotal logic below.
                        detailsToPrint = stop.Details.OrderBy(data => data.Product.ProductClassCode).ToList();
                    }
                    else
                    {
                        detailsToPrint = stop.Details.OrderBy(data => data.Product.ProductGroupCode).ToList();
                    }
                }
                else
                {
                    // Without grouping, the stop's own Details list is used directly in its stored
                    // order.
                    detailsToPrint = stop.Details;
                }

                if (DataAccess.HandheldClassSettings.GroupInvoiceDetailByProductCodeAndPrice)
                {
                    // Merging by product code and price runs after the sort, on whichever list was
                    // chosen above.
                    detailsToPrint = TransactionInvoiceDetail.GetGroupedDetails(detailsToPrint);
                }

                string groupDescription = string.Empty;
                string groupType = string.Empty;
                // "%%%" marks that no group is open. Because of it, the first group change prints
                // no subtotal, and production-type lines can close a group without opening a new
                // one.
                string classCode = "%%%";
                decimal groupTotal = 0;
                bool hasSubtotal = false;

                // shipments
                foreach (TransactionInvoiceDetail detail in detailsToPrint)
                {
                    // Outside shopping-cart mode a line is kept if its quantity is nonzero, if its
                    // PAR was modified and PAR printing is on, or if it has equipment cycles
                    // today. Shopping carts keep only nonzero quantities.
                    if ((!this.isShoppingCart && ((detail.PARModified && DataAccess.HandheldClassSettings.PrintPAROnInvoice) || detail.Quantity != 0 || detail.EquipmentCyclesToday > 0)) ||
                        (this.isShoppingCart && detail.Quantity != 0))
                    {
                        // Products flagged for the production location or shown as extra charges
                        // never print in either pass here.
                        if ((detail.Product.PrintProductLocation == DataLayer.Data.ShowProductLocation.Production) == false && (detail.Product.ShowAsExtraCharge == false))
                        {
                            // Only positive quantities without a return code count as shipments.
                            // Anything else reaching this point, including a zero-quantity line
                            // kept for its PAR or cycles, sets printReturns.
                            if (detail.ReturnCode == null && detail.Quantity > 0)
                            {
                                // Group headings and subtotals are produced only on 4-inch
                                // printers. Narrower printers still get the sorted order but no
                                // group lines and no Total Cases line.
                                if (DataAccess.HandheldClassSettings.PrintDetailWithGrouping && this.printer.Settings.PrintWidth == 4)
                                {
                                    string newClassCode = DataAccess.HandheldClassSettings.GroupingType == DetailGroupType.ProductClass ? detail.Product.ProductClassCode : detail.Product.ProductGroupCode;
                                    // A change of code closes the previous group. For example,
                                    // codes A(2), A(3), B(4) print heading A and the two lines,
                                    // then "A Total: 5" at the switch, then heading B; the final
                                    // "B Total: 4" is printed after the loop.
                                    if (newClassCode != classCode)
                                    {
                                        if (!classCode.Equals("%%%"))
                                        {
                                            // print group subtotal
                                            totalCases += groupTotal;
                                            // PadLeft(37) right-aligns the subtotal text within 37
                                            // characters; text longer than that prints unpadded
                                            // rather than truncated.
                                            this.printer.Print(Font.J, Justification.Left, (groupDescription + " Total: " + groupTotal.ToString()).PadLeft(37));
                                            this.printer.NewLine();
                                            hasSubtotal = false;
                                        }

                                        // don't show grouping for production
                                        if (detail.Type != LineItemType.Production && detail.Type != LineItemType.ProductionAdjustment && detail.Type != LineItemType.Input)
                                        {
                                            classCode = newClassCode;
                                            groupTotal = 0;
                                            groupType = DataAccess.HandheldClassSettings.GroupingType == DetailGroupType.ProductClass ? "Class" : "Group";
                                            groupDescription = DataAccess.HandheldClassSettings.GroupingType == DetailGroupType.ProductClass ? detail.Product.ProductClassDescription : detail.Product.ProductGroupDescription;
                                            this.printer.Print(Font.J, Justification.Left, groupType + " " + groupDescription);
                                            hasSubtotal = true;
                                            // hasTracking records that at least one group heading
                                            // was printed and enables the invoice-wide "Total
                                            // Cases" line later.
                                            hasTracking = true;
                                        }
                                        else
                                        {
                                            classCode = "%%%";
                                        }
                                    }

                                    // The quantity is added even for lines that print no heading,
                                    // so production-type lines still add to whatever group total
                                    // is next printed.
                                    groupTotal += detail.Quantity;
                                }

                                if (!detail.Product.NonInventoryProduct)
                                {
                                    // Only inventory products are counted. Shipped quantities here
                                    // are positive, so the reverse-negative conversion leaves them
                                    // unchanged.
                                    this.inventoryItemCount += GetReverseNegativeQuantitiesOnInvoice(detail.Quantity);
                                }

                                // Suppressed products still add to the inventory count above but
                                // print no line and do not consume a line number; ++totalLineItems
                                // gives the printed shipments 1-based numbers.
                                if (!detail.Product.SuppressOnInvoice)
                                {
                                    this.PrintInvoiceDetail(detail, printAsReceipt, ++totalLineItems);
                                    printLineItemNumber = DataAccess.HandheldClassSettings.PrintLineItemNumberOnReceipt;
                                }
                            }
                            else
                            {
                                printReturns = true;
                            }
                        }
                    }
                }

                // The last group of the stop has no following code change to close it, so its
                // subtotal is printed here and added to totalCases.
                if (hasSubtotal)
                {
                    // print group subtotal (last row for this group)
                    totalCases += groupTotal;
                    this.printer.Print(Font.J, Justification.Left, (groupDescription + " Total: " + groupTotal.ToString()).PadLeft(37));
                    this.printer.NewLine();
                }

                if (printReturns)
                {
                    this.printer.NewLine();
                    this.printer.Print(Font.A, Justification.Center, "Returns");
                    this.printer.SeparatorLine();

                    // The returns pass re-walks the same ordered list with the same filter, except
                    // that equipment cycles alone do not keep a line. It selects lines with a
                    // return code or a negative quantity, without grouping and with line number 0.
                    foreach (TransactionInvoiceDetail detail in detailsToPrint)
                    {
                        if ((!this.isShoppingCart && ((detail.PARModified && DataAccess.HandheldClassSettings.PrintPAROnInvoice) || detail.Quantity != 0)) ||
                            (this.isShoppingCart && detail.Quantity != 0))
                        {
                            if ((detail.Product.PrintProductLocation == DataLayer.Data.ShowProductLocation.Production) == false && (detail.Product.ShowAsExtraCharge == false))
                            {
                                if (detail.ReturnCode != null || detail.Quantity < 0)
                                {
                                    if (!detail.Product.NonInventoryProduct)
                                    {
                                        // With ReverseNegativeQuantitiesOnInvoice on, a return of
                                        // -2 adds 2 to inventoryItemCount; with it off, the same
                                        // return subtracts 2.
                                        this.inventoryItemCount += GetReverseNegativeQuantitiesOnInvoice(detail.Quantity);
                                    }

                                    if (!detail.Product.SuppressOnInvoice)
                                    {
                                        this.PrintInvoiceDetail(detail, printAsReceipt);
                                    }
                                }
                            }
                        }
                    }
                }

                if (this.MultiStopInvoice)
                {
                    // Shopping carts get a dotted separator after every stop, including the last.
                    // Otherwise one is printed between stops only, by comparing the stop with the
                    // last element of Data.
                    if (this.isShoppingCart || (DataAccess.HandheldClassSettings.MultiStopDetailByStop && !stop.Equals(this.Data[this.Data.Count - 1])))
                    {
                        this.printer.SeparatorLine('.');
                    }
                }
            }

            // The PAR summary and the solid separator come once, after all stops.
            this.PrintParSummary();

            this.printer.SeparatorLine();

            // print total line items
            if (printLineItemNumber)
            {
                // printLineItemNumber becomes true only when at least one shipment line was
                // printed and PrintLineItemNumberOnReceipt is on.
                this.printer.Print(Font.B, Justification.Left, "Total Line Items: " + totalLineItems.ToString());
                this.printer.NewLine();
            }

            // print total group (if applicable)
            if (hasTracking)
            {
                // The label width shrinks by however much Font.A's line is narrower than 58
                // characters. For example, 48 characters per line gives 28 - 10 = 18, and 64 gives
                // 28; the case count is then right-aligned in 9 characters.
                int charactersPerLine = 28 - (this.printer.GetCharactersPerLine(Font.A) < 58 ? 58 - this.printer.GetCharactersPerLine(Font.A) : 0);
                this.printer.Print(Font.J, Justification.Left, "Total Cases: ".PadRight(charactersPerLine) + totalCases.ToString().PadLeft(9));
                this.printer.SeparatorLine();
            }

            if (this.isShoppingCart)
            {
                this.printer.Print(this.printer.Settings.Type == PrinterType.Paper0_87inch ? Font.Bold0_85x11 : Font.Bold0_55x10, Justification.Center, "*** NOT AN INVOICE ***");
            }

            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintInvoiceDetails - END", true);
        }

        /// <summary>
        /// Prints Multi Stop header.
        /// </summary>
        /// <param name="invoiceData">Invoice data.</param>
        private void PrintMultiStopHeader(InvoiceDetailData invoiceData)
        {
            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintMultiStopHeader - START", true);

            // A null stop prints nothing and only the log lines are written. Address lines appear
            // only when non-blank, and PrintWrap breaks long names or addresses over several
            // centered lines.
            if (invoiceData != null)
            {
                this.printer.PrintWrap(Font.B, Justification.Center, "Stop No. " + invoiceData.CustomerStop.StopNumber + ":  " + invoiceData.CustomerStop.Name);
                if (string.IsNullOrWhiteSpace(invoiceData.CustomerStop.Address1) == false)
                {
                    this.printer.PrintWrap(Font.B, Justification.Center, "Addr 1:  " + invoiceData.CustomerStop.Address1);
                }

                if (string.IsNullOrWhiteSpace(invoiceData.CustomerStop.Address2) == false)
                {
                    this.printer.PrintWrap(Font.B, Justification.Center, "Addr 2:  " + invoiceData.CustomerStop.Address2);
                }
            }

            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintMultiStopHeader - END", true);
        }

        /// <summary>
        /// This overload resolves the stop from a route ID through CustomerStop.Get and prints only
        /// the stop number and name, without address lines.
        /// </summary>
        private void PrintMultiStopHeader(string routeId)
        {
            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintMultiStopHeader - START", true);

            CustomerStop currentStop = CustomerStop.Get(routeId);
            this.printer.PrintWrap(Font.B, Justification.Center, "Stop No. " + currentStop.StopNumber + ":  " + currentStop.Name);

            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintMultiStopHeader - END", true);
        }

        /// <summary>
        /// Converts negative numbers into positive numbers when configuration is true.
        /// </summary>
        /// <param name="quantityOrTotal">The quantity or total.</param>
        /// <returns>The reverse negative quantity.</returns>
        public static decimal GetReverseNegativeQuantitiesOnInvoice(decimal quantityOrTotal)
        {
            // Only negative values change, and only when the setting is on. For example, -3
            // becomes 3, while 0 and positive values are returned as given.
            if (DataAccess.HandheldClassSettings.ReverseNegativeQuantitiesOnInvoice && quantityOrTotal < 0)
            {
                quantityOrTotal *= -1;
            }

            return quantityOrTotal;
        }

        /// <summary>
        /// Prints the invoice detail.
        /// </summary>
        /// <param name="detail">Detail to print.</param>
        /// <param name="printAsReceipt">To print as return or shipment.</param>
        /// <param name="lineNumber">The line item number on the invoice</param>
        private void PrintInvoiceDetail(TransactionInvoiceDetail detail, bool printAsReceipt, int lineNumber = 0)
        {
            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintInvoiceDetail - START", true);

            // Skip products print only their skip reason. Deposit and redemption products print
            // nothing through this method, and none of the sub-lines below run for them.
            if (detail.Product.Type == ProductType.Skip)
            {
                this.PrintSkipReason(detail);
            }
            else if (detail.Product.Type != ProductType.Deposit && detail.Product.Type != ProductType.Redemption)
            {
                // The secondary description is used when PrintSecondaryDescription is on, it is
                // non-empty, and the line is not a rental item (or grouping by code and price is
                // on). Otherwise a prorated rent line uses the branch's non-blank prorated-rent
                // text, and anything else uses Description. A non-blank unit code may then be
                // appended, so "Water" with unit "5G" becomes "Water-5G".
                string invoiceDescription = ((detail.RentalListItem == null || DataAccess.HandheldClassSettings.GroupInvoiceDetailByProductCodeAndPrice) && (DataAccess.HandheldClassSettings.PrintSecondaryDescription && detail.Product.SecondaryDescription.Length > 0) ? detail.Product.SecondaryDescription : detail.ProratedRent && !string.IsNullOrWhiteSpace(DataAccess.BranchSettings.ProratedRentDescriptioon) ? DataAccess.BranchSettings.ProratedRentDescriptioon : detail.Product.Description)
                                    + (DataAccess.HandheldClassSettings.PrintProductUnitCode && !string.IsNullOrWhiteSpace(detail.Product.UnitCode) ? "-" + detail.Product.UnitCode : string.Empty);
                string taxable = this.invoiceUtility.GetTaxableString(this.PrimaryStop.CustomerStop.SalesTaxId,detail);
                string productCode = DataAccess.HandheldClassSettings.PrintProductCodes ? detail.Product.DisplayCode + " " : string.Empty;
                // Rental lines leave the product code off the first line, unless grouping is on,
                // because it moves to the second line with the serial number.
                string line1 = (detail.RentalListItem == null || DataAccess.HandheldClassSettings.GroupInvoiceDetailByProductCodeAndPrice ? productCode : string.Empty) + invoiceDescription;

                // used on second line for rental equipment
                string line2 = string.Empty;
                // line2 stays empty for non-rental lines and in grouped mode; for rentals it holds
                // the optional product code followed by EquipmentSerialNumber.
                if (detail.RentalListItem != null && !DataAccess.HandheldClassSettings.GroupInvoiceDetailByProductCodeAndPrice)
                {
                    line2 = (DataAccess.HandheldClassSettings.PrintProductCodes ? detail.Product.DisplayCode + " " : string.Empty) + detail.EquipmentSerialNumber;
                }

                // Widths 2 and 3 share one layout. For any other width the main description lines
                // are skipped, but the sub-lines below still print.
                switch (this.printer.Settings.PrintWidth)
                {
                    case 2:
                    case 3:
                        this.Print2And3InchDetail(detail, taxable, line1, printAsReceipt, line2, lineNumber);
                        break;
                    case 4:
                        this.Print4InchDetail(detail, taxable, line1, printAsReceipt, line2, lineNumber);
                        break;
                }

                // Reason
                this.PrintReturnReason(detail);

                // Price per Gallon
                this.PrintPricePerGallon(detail);

                // UPC
                this.PrintUPC(detail);

                // Serialized Product
                this.PrintProductSerialNumber(detail);

                // Product PAR
                this.PrintPar(detail);

                // NSF Code
                this.PrintNSF(detail);

                // Pre-Pay Code
                this.PrintPrePay(detail);

                // Electronic equipment readings
                this.PrintReadings(detail);

                // Batch Number
                this.PrintBatchNumber(detail);

                // From Full
                this.PrintFromFull(detail);

                // Non Tank
                this.PrintNonTank(detail);
            }

            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintInvoiceDetail - END", true);
        }

        /// <summary>
        /// Print the From Full on the invoice
        /// </summary>
        /// <param name="detail">The current detail object</param>
        private void PrintNonTank(TransactionInvoiceDetail detail)
        {
            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintNonTank - START", true);
            // Only a nonzero FromFullQuantity prints, formatted for the detail's product under the
            // "From Full Units:" label. Because PrintInvoiceDetail calls this last, the line comes
            // after the "Non-Tank Units:" line.
            if (detail.FromFullQuantity != 0)
            {
                this.printer.Print(Font.A, Justification.Left, "From Full Units:  " + detail.FromFullQuantity.ToQuantityString(detail.Product));
            }

            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintNonTank - END", true);
        }

        /// <summary>
        /// Print the Non-Tank units on the invoice
        /// </summary>
        /// <param name="detail">The current detail object</param>
        private void PrintFromFull(TransactionInvoiceDetail detail)
        {
            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintFromFull - START", true);
            // Only a nonzero NonTankQuantity prints, formatted for the detail's product under the
            // "Non-Tank Units:" label. It is called just before PrintNonTank, so it is the
            // second-to-last sub-line of a detail.
            if (detail.NonTankQuantity != 0)
            {
                this.printer.Print(Font.A, Justification.Left, "Non-Tank Units:  " + detail.NonTankQuantity.ToQuantityString(detail.Product));
            }

            logging.Debug(LoggingType.Traffic, "Print Invoice - PrintFromFull - END", true);
        }
        #endregion Print Methods
        #endregion Print
    }
}
