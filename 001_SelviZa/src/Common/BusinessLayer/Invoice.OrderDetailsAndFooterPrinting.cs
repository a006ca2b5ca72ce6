/*
 * Prints the order-detail and footer sections of an invoice: forward-sale lines, a remittance
 * payment coupon, the last payment, inventory counts with per-unit-code totals, aging buckets,
 * signatures and a dunning credit message. Each method reads shared instance state (Data with one
 * InvoiceDetailData per stop, Header, Customer, PrimaryStop, printer) and the handheld and branch
 * settings in DataAccess, and writes lines to printer in sequence, so the printed order follows
 * the order the caller invokes them. PrintRemittanceStub can block its thread in
 * PauseBeforeRemittanceStub until a UI-thread dialog's OK button sets pauseOkPressed. The dialog
 * click handlers store an answer in continuePrinting and clear waitingForAnswer for code that
 * waits on those flags. Most print methods log START and END debug entries around their work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.Common.DataLayer.Data;
using SelviZa.BusinessLayer;
using ZXing;
using ZXing.Common;
using System.IO;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Media;
using System.Threading;
using Android.Content;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.BusinessLayer.Interface;
using Android.App;

namespace SelviZa.Common.BusinessLayer
{
    public partial class Invoice
    {        
        /// <summary>
        /// Prints the forward-sale (order) lines of every stop in one of two layouts: an extended
        /// future-order layout with optional product grouping and quantity totals, or a plain
        /// two-column Item/Quantity list. When no stop has any forward-sale detail, only the log
        /// entries are written.
        /// </summary>
        private void PrintOrderDetails()
        {
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintOrderDetails - START", true);

            // Counts raw forward-sale details across all stops, including lines the filters below
            // drop (zero quantity, returns, suppressed), so a non-zero count can still end with
            // only a header and separator printed.
            int nonEmptyStopCount = 0;
            foreach (InvoiceDetailData idd in Data)
            {
                nonEmptyStopCount += idd.ForwardSaleDetails.Count;
            }

            if (nonEmptyStopCount > 0)
            {
                // The extended layout needs both a FutureOrder sale type and the setting; every
                // other case uses the plain list in the else branch.
                if ((Header.SaleType == TransactionType.FutureOrder)
                        && DataAccess.HandheldClassSettings.UseExtendedFutureOrderPrintout)
                {
                    List<TransactionInvoiceDetail> sales;
                    // Keeps a dotted separator from appearing above the first stop header; it
                    // turns false only after a stop header has printed.
                    bool firstPrintLine = true;
                    PrintInvoiceDetailHeader(false);
                    
                    // splitGroup and splitTotal span all stops, so the closing Total Cases line
                    // sums the group totals of every stop.
                    bool splitGroup = false;
                    decimal splitTotal = 0;
                    foreach (InvoiceDetailData idd in Data)
                    {
                        // Keeps only lines with a non-zero quantity that are not extra charges,
                        // have no return code and are not suppressed; the plain layout applies the
                        // same filter.
                        sales = idd.ForwardSaleDetails.Where(d => (d.Quantity != decimal.Zero) && (!d.Product.ShowAsExtraCharge) && (d.ReturnCode == null) && (!d.Product.SuppressOnInvoice)).ToList();

                        if (sales.Count > 0)
                        {
                            // Stop headers are printed only on multi-stop invoices in
                            // shopping-cart mode or with detail-by-stop enabled; otherwise the
                            // lines of all stops run together under one header.
                            if (MultiStopInvoice)
                            {
                                if ((isShoppingCart || DataAccess.HandheldClassSettings.MultiStopDetailByStop))
                                {
                                    if (!firstPrintLine)
                                    {
                                        printer.SeparatorLine('.');
                                    }
                                    PrintMultiStopHeader(idd);
                                    printer.NewLine();
                                    firstPrintLine = false;
                                }
                            }

                            List<TransactionInvoiceDetail> groupSales = new List<TransactionInvoiceDetail>();

                            // Sorting by class or group code makes each code one contiguous run,
                            // which the group-change test below relies on; unsorted input could
                            // print the same group header and total several times. OrderBy is
                            // stable, so lines keep their original order within a group.
                            if (DataAccess.HandheldClassSettings.PrintDetailWithGrouping)
                            {
                                // split lines by group code and description
                                if (DataAccess.HandheldClassSettings.GroupingType == DetailGroupType.ProductClass)
                                {
                                    groupSales = sales.OrderBy(data => data.Product.ProductClassCode).ToList();
                                }
                                else
                                {
                                    groupSales = sales.OrderBy(data => data.Product.ProductGroupCode).ToList();
                                }

                            }
                            else
                            {
                                // print all the lines as a group
                                groupSales = sales;
                            }

                            string groupKey = "";
                            string groupKeyWord = "";
                            // "%%%" marks that no group is open: the first line always differs
                            // from it, so a header prints, but no total is printed for a group
                            // that never existed.
                            string groupCode = "%%%";

                            decimal groupTotal = decimal.Zero;
                            bool groupPrinted = false;
                            foreach (TransactionInvoiceDetail data in groupSales)
                            {
                                // Group headers and totals print only when the printer's
                                // PrintWidth setting is 4; at other widths the lines are still
                                // sorted but print ungrouped, and splitGroup stays false, so no
                                // Total Cases line appears.
                                if ((DataAccess.HandheldClassSettings.PrintDetailWithGrouping) && (printer.Settings.PrintWidth == 4))
                                {
                                    string newGroupCode = DataAccess.HandheldClassSettings.GroupingType == DetailGroupType.ProductClass ? data.Product.ProductClassCode : data.Product.ProductGroupCode;
                                    // A change of code closes the open group, printing its total
                                    // and adding it to splitTotal, before a new group may start.
                                    if (newGroupCode != groupCode)
                                    {
                                        // block for printing totals for the old group and starting a new group
                                        if (!groupCode.Equals("%%%"))
                                        {
                                            // "Group"/"Class" Total
                                            splitTotal += groupTotal;
                                            // PadLeft(37) right-aligns the total without
                                            // truncating: groupKey "Dairy" with total 12 gives
                                            // "Dairy Total: 12" (15 characters) preceded by 22
                                            // spaces.
                                            printer.Print(Printer.Font.J, Printer.Justification.Left, (groupKey + " Total: " + groupTotal.ToString()).PadLeft(37));
                                            printer.NewLine();
                                            groupPrinted = false;
                                        }
                                        // Charge, surcharge and tax lines never open a group;
                                        // resetting groupCode to the sentinel makes the next
                                        // product line print a fresh header even if its code
                                        // matches the group just closed.
                                        if ((data.Type != LineItemType.Charge) &&
                                                (data.Type != LineItemType.Surcharge) &&
                                                (data.Type != LineItemType.Tax))
                                        {
                                            groupCode = newGroupCode;
                                            groupTotal = decimal.Zero;

                                            groupKeyWord = DataAccess.HandheldClassSettings.GroupingType == DetailGroupType.ProductClass ? "Class" : "Group";
                                            groupKey = DataAccess.HandheldClassSettings.GroupingType == DetailGroupType.ProductClass ? data.Product.ProductClassDescription : data.Product.ProductGroupDescription;
                                            printer.Print(Printer.Font.J, Printer.Justification.Left, groupKeyWord + " " + groupKey);

                                            groupPrinted = true;
                                            splitGroup = true;
                                        }
                                        else
                                        {
                                            groupCode = "%%%";
                                        }
                                    }
                                    // Group totals add quantities, not amounts, which is why the
                                    // grand line is labelled Total Cases.
                                    groupTotal += data.Quantity;
                                }

                                // Every filtered line is printed by PrintInvoiceDetail whether or
                                // not grouping is active; grouping only adds header and total
                                // lines around it.
                                PrintInvoiceDetail(data, false, 0);
                            }
                            // groupPrinted is true only while a header has printed without its
                            // total, so this closes the last group of each stop.
                            if (groupPrinted)
                            {
                                // print a total line at the last product or class group
                                splitTotal += groupTotal;
                                printer.Print(Printer.Font.J, Printer.Justification.Left, (groupKey + " Total: " + groupTotal.ToString()).PadLeft(37));
                                printer.NewLine();
                            }
                        };
                    };
                    printer.SeparatorLine();
                    if (splitGroup)
                    {
                        // The label width shrinks by however much font A is narrower than 58
                        // characters: 58 or more characters gives 28, 48 characters gives 28 - 10
                        // = 18. The total then takes a 9-character right-aligned field.
                        int printerWidthAdjustment = 28 - ((printer.GetCharactersPerLine(Printer.Font.A) < 58) ? 58 - printer.GetCharactersPerLine(Printer.Font.A) : 0);
                        printer.Print(Printer.Font.J, Printer.Justification.Left, "Total Cases: ".PadRight(printerWidthAdjustment) + splitTotal.ToString().PadLeft(9));
                        printer.SeparatorLine();
                    }
                }  // end if ((Header.SaleType == TransactionType.FutureOrder)
                else
                {
                    // The last 8 characters of each font A line are reserved for the quantity
                    // column.
                    int charPerLine = printer.GetCharactersPerLine(Printer.Font.A);
                    printer.Print(Printer.Font.A, Printer.Justification.Left, "Item".PadRight(charPerLine - 8) + "Quantity");
                    printer.SeparatorLine();
                    foreach (InvoiceDetailData idd in Data)
                    {
                        foreach (TransactionInvoiceDetail data in idd.ForwardSaleDetails)
                        {
                            if ((data.Quantity != decimal.Zero) && (!data.Product.ShowAsExtraCharge) && (data.ReturnCode == null) && (!data.Product.SuppressOnInvoice))
                            {
                                // PadRight followed by Substring makes the description exactly
                                // charPerLine - 8 characters, padding short ones and cutting long
                                // ones; with 32 characters that is 24 for the description and 8
                                // for the quantity. PadLeft does not cut, so a quantity string
                                // longer than 8 characters pushes past the line width.
                                printer.Print(Printer.Font.A, Printer.Justification.Left, data.Product.Description.PadRight(charPerLine).Substring(0, charPerLine - 8) + data.Quantity.ToQuantityString(data.Product).PadLeft(8));
                            }
                        }
                    }
                }
            }
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintOrderDetails - END", true);
        }

        /// <summary>
        /// True when any stop has at least one forward-sale detail or forward-sale special order;
        /// it counts raw collection sizes, without the quantity and return filters used when
        /// printing.
        /// </summary>
        private bool HasForwardSales()
        {
            int forwardSaleWithSpecialOrderCount = 0;
            int detailCount = 0;
            foreach (InvoiceDetailData idd in Data)
            {
                forwardSaleWithSpecialOrderCount += idd.ForwardSaleSpecialOrders.Count;
                detailCount += idd.ForwardSaleDetails.Count;
            }
            return ((detailCount > 0) || (forwardSaleWithSpecialOrderCount > 0));
        }

        #region REMITTANCE STUB
        /// <summary>
        /// Prints a detachable payment coupon only for a non-shopping-cart invoice whose customer
        /// stop requests it, whose new balance is above zero and whose stop is neither the
        /// configured new-customer nor cash-customer stop; otherwise only the log entries are
        /// written.
        /// </summary>
        private void PrintRemittanceStub(object parentForm)
        {
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintRemittanceStub - START", true);

            if ((!isShoppingCart) && (PrimaryStop.CustomerStop.PrintRemittanceStub) && (NewAccountBalance > decimal.Zero))
            {
                // Check for New/Cash Customer
                if (PrimaryStop.CustomerStop.ID != DataAccess.HandheldClassSettings.NewCustomerStopID && PrimaryStop.CustomerStop.ID != DataAccess.HandheldClassSettings.CashCustomerStopID)
                {
                    // The eject separates the coupon from the invoice body, and the optional pause
                    // happens after it, so the user can tear off before the coupon prints.
                    printer.Eject();

                    if (DataAccess.HandheldClassSettings.PauseBetweenInvoiceAndRemittance)
                    {
                        PauseBeforeRemittanceStub(parentForm);
                    }

                    printer.SeparatorLine('.');
                    printer.PrintWrap(Printer.Font.A, Printer.Justification.Center, "Please return this portion with payment");
                    printer.NewLine();
                    printer.Print(Printer.Font.P, Printer.Justification.Center, "PAYMENT COUPON");
                    printer.NewLine();

                    int charPerLine = printer.GetCharactersPerLine(Printer.Font.A);
                    // The account column gets half the line by integer division and the date
                    // column gets the rest: 33 characters gives 16 and 17.
                    int accountLength = (charPerLine / 2);
                    int dateLength = charPerLine - accountLength;
                    printer.Print(Printer.Font.A, Printer.Justification.Left, "     Account #".PadRight(accountLength) + "Date     ".PadLeft(dateLength));
                    printer.Print(Printer.Font.B, Printer.Justification.Left, ("      " + Customer.AccountNumber).PadRight(accountLength) + (Header.TransactionDate.ToShortDateString() + "   ").PadLeft(dateLength));
                    printer.NewLine();
                    printer.Print(Printer.Font.A, Printer.Justification.Center, PrimaryStop.CustomerStop.Name);
                    printer.NewLine();
                    printer.Print(Printer.Font.A, Printer.Justification.Center, "Invoice #:  " + Header.InvoiceNumber);
                    // The invoice total goes through GetReverseNegativeQuantitiesOnInvoice before
                    // formatting, so the coupon shows the adjusted amount rather than the raw
                    // InvoiceTotal.
                    printer.Print(Printer.Font.A, Printer.Justification.Center, "Invoice Amount:  " + GetReverseNegativeQuantitiesOnInvoice(InvoiceTotal).ToTotalString(true));
                    printer.NewLine();

                    // Only the balance line depends on these flags; the three blank lines after it
                    // print either way, so the coupon keeps the same height.
                    if (!PrimaryStop.CustomerStop.SuppressBalances && !SelviZa.Common.DataLayer.Utility.DataAccess.HandheldClassSettings.BlockAccountBalanceOnScreen)
                    {
                        printer.Print(Printer.Font.L, Printer.Justification.Center, "Account Balance  " + NewAccountBalance.ToTotalString(true));
                    }
                    printer.NewLine();
                    printer.NewLine();
                    printer.NewLine();

                    string amountPaid = "Amount Paid:  ";
                    // The underline fills three quarters of the width left after the label,
                    // truncated to an integer: 48 characters gives (48 - 14) * 0.75 = 25.5, so 25
                    // underscores.
                    printer.Print(Printer.Font.A, Printer.Justification.Center, amountPaid + new string('_', (int)((charPerLine - amountPaid.Length) * 0.75)));
                    printer.PrintWrap(Printer.Font.A, Printer.Justification.Center, "Please write in amount paid so your account will be properly credited.");
                    printer.NewLine();
                    printer.Print(Printer.Font.A, Printer.Justification.Left, "     REMIT TO:");
                    // The remit-to address comes from the invoice messages of type Remittance,
                    // printed right after the REMIT TO label.
                    PrintMessages(InvoiceMessageType.Remittance, false);
                }
            }
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintRemittanceStub - END", true);
        }
        /// <summary>
        /// Blocks the calling thread, polling every 25 ms, until the dialog's OK button sets
        /// pauseOkPressed. It has to be called off the UI thread: the OK click is handled on the UI
        /// thread, which the wait loop would otherwise hold.
        /// </summary>
        private void PauseBeforeRemittanceStub(object parentForm)
        {
            // Cleared first so that a true value left by an earlier pause cannot skip this one.
            pauseOkPressed = false;

            // A non-null parentForm must be an Activity, or the cast throws InvalidCastException;
            // the dialog is built through RunOnUiThread because Android views have to be created
            // on the UI thread.
            if (parentForm != null)
            {
                ((Activity)parentForm).RunOnUiThread(() =>
                {
                    Dialog printerDialog;
                    AlertDialog.Builder builder = new AlertDialog.Builder((Activity)parentForm);
                    builder.SetMessage(Resource.String.remittance_pause).
                        SetPositiveButton(Resource.String.action_ok, (alertDialogSender, alertDialogEventArgs) =>
                        {
                            pauseOkPressed = true;
                        });

                    // Non-cancelable, so back or an outside touch cannot dismiss the dialog
                    // without setting the flag; OK is the only exit.
                    builder.SetCancelable(false);
                    printerDialog = builder.Create();
                    printerDialog.Show();
                });
            }
            while (!pauseOkPressed)
            {
                Thread.Sleep(25);
            }
        }
        #endregion

        /// <summary>
        /// Prints the customer's last payment amount and date on one line when PrintWidth is 3 or
        /// more, or as two centered lines on narrower printers; nothing prints when balances are
        /// suppressed, no payment date exists or the setting is off.
        /// </summary>
        private void PrintLastPayment()
        {
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintLastPayment - START", true);

            if (!PrimaryStop.CustomerStop.SuppressBalances)
            {
                // The null check on LastPaymentDate protects the .Value reads in both branches.
                if ((Customer.LastPaymentDate != null) && DataAccess.HandheldClassSettings.PrintLastPaymentDate)
                {
                    if (printer.Settings.PrintWidth >= 3)
                    {
                        printer.NewLine();
                        printer.Print(Printer.Font.A, Printer.Justification.Left, "Last Amount Paid: " + Customer.LastPaymentAmount.ToTotalString(true) + "  (" + Customer.LastPaymentDate.Value.ToShortDateString() + ")");
                    }
                    else
                    {
                        printer.NewLine();
                        printer.Print(Printer.Font.A, Printer.Justification.Center, "Last Amount Paid:");
                        printer.Print(Printer.Font.A, Printer.Justification.Center, Customer.LastPaymentAmount.ToTotalString(true) + "  (" + Customer.LastPaymentDate.Value.ToShortDateString() + ")");
                    }
                }
            }
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintLastPayment - END", true);
        }

        /// <summary>
        /// The answer is stored in continuePrinting before waitingForAnswer is cleared, so code
        /// that stops waiting when the flag clears finds the answer already set; the reprint
        /// handlers follow the same order.
        /// </summary>
        private void nextCopyDialog_Confirm_Click(object sender, DialogClickEventArgs e)
        {
            continuePrinting = true;
            waitingForAnswer = false;
        }

        private void reprintDialog_Confirm_Click(object sender, DialogClickEventArgs e)
        {
            logging.Debug(LoggingType.Operational, "Print Invoice - REPRINT PROMPT: YES", true);
            continuePrinting = true;
            waitingForAnswer = false;
        }

        private void reprintDialog_Negative_Click(object sender, DialogClickEventArgs e)
        {
            logging.Debug(LoggingType.Operational, "Print Invoice - REPRINT PROMPT: NO", true);
            continuePrinting = false;
            waitingForAnswer = false;
        }

        /// <summary>
        /// Prints the inventory item count and, in shopping-cart mode, one line per product and
        /// unit code with the summed quantity; with the setting off nothing but the START log entry
        /// is written.
        /// </summary>
        private void PrintInventoryCount()
        {
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintInventoryCount - START", true);

            if (SelviZa.Common.DataLayer.Utility.DataAccess.HandheldClassSettings.PrintInventoryCount)
            {
                string prefix = "Items";
                // Left-aligns "Items" and right-aligns the count so the whole line is 19
                // characters: 5 for the label and 14 for the count.
                printer.Print(Printer.Font.A, Printer.Justification.Left, prefix + inventoryItemCount.ToQuantityString().PadLeft(19 - prefix.Length));

                if (isShoppingCart)
                {
                    List<UnitCodeSummary> UnitCodeTotals = new List<UnitCodeSummary>();
                    // Groups every sale detail of the current quick-entry invoice that has a
                    // non-empty unit code by product code and unit code; each summary takes the
                    // first item's display code and unit code and sums the quantities of the
                    // group.
                    UnitCodeTotals.AddRange(QuickEntryInvoice.Instance.CustomerInvoice
                                                                .AllSaleDetails
                                                                .Where(item => item.Product.UnitCode.Length > 0)
                                                                .GroupBy(groupBy => new { groupBy.Product.Code, groupBy.Product.UnitCode })
                                                                .Select(select => new UnitCodeSummary
                                                                {
                                                                    ProductCode = select.First().Product.DisplayCode,
                                                                    UnitCode = select.First().Product.UnitCode,
                                                                    Total = select.Sum(sum => sum.Quantity)
                                                                })
                                                                .ToList()
                                            );
                    if (UnitCodeTotals.Count > 0)
                    {
                        ProductUnitCode unitCode;
                        string unitCodePrint = "";
                        foreach (UnitCodeSummary unitCodeData in UnitCodeTotals)
                        {
                            unitCodePrint = $"{unitCodeData.ProductCode} - ";
                            if (String.IsNullOrEmpty(unitCodeData.UnitCode))
                            {
                                unitCodePrint += " [None]";
                                unitCode = null;
                            }
                            else
                            {
                                // Each summary queries the ProductUnitCode table, and the unit
                                // description is added only when a matching row is found.
                                unitCode = DataAccess.Database.Table<ProductUnitCode>().Where(data => data.Code == unitCodeData.UnitCode).FirstOrDefault();
                                unitCodePrint += unitCodeData.UnitCode;
                                if (unitCode != null)
                                {
                                    unitCodePrint += $" {unitCode.Description}";
                                }
                            }
                            // If the label cannot fit beside the total with a 3-character gap, the
                            // label and the right-justified total print on separate lines. With 32
                            // characters and total "12" the limit is 27, so a 20-character label
                            // gets the total padded to 12 characters on the same line.
                            if (unitCodePrint.Length > Printer.GetCharactersPerLine(Printer.Font.A) - 3 - unitCodeData.Total.ToString().Length)
                            {
                                printer.Print(Printer.Font.A, Printer.Justification.Left, unitCodePrint);
                                printer.Print(Printer.Font.A, Printer.Justification.Right, unitCodeData.Total.ToString());
                            }
                            else
                            {
                                printer.Print(Printer.Font.A, Printer.Justification.Left, unitCodePrint + unitCodeData.Total.ToString().PadLeft(Printer.GetCharactersPerLine(Printer.Font.A) - unitCodePrint.Length));
                            }
                        }
                        printer.SeparatorLine();
                    }
                }
                logging.Debug(LoggingType.Operational, "Print Invoice - PrintInventoryCount - END", true);
            }
        }

        /// <summary>
        /// Prints the aging heading and, when PrintWidth is 4 or less, six bucket lines with branch
        /// labels and customer amounts; wider printers get only the heading.
        /// </summary>
        private void PrintAging()
        {
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintAging - START", true);

            if (SelviZa.Common.DataLayer.Utility.DataAccess.HandheldClassSettings.PrintAgingOnInvioce)
            {
                if ((SelviZa.Common.DataLayer.Utility.DataAccess.HandheldClassSettings.BlockPrintingOfAgingForCreditBalance == false) || (NewAccountBalance >= 0))
                {   // only check about credit balance if SelviZa.Common.DataLayer.Utility.DataAccess.HandheldClassSettings.BlockPrintingOfAgingForCreditBalance is set to true in which case we suppress aging and the new account balance is less than 0.

                    printer.Print(Printer.Font.B, Printer.Justification.Left, SelviZa.Common.DataLayer.Utility.DataAccess.HandheldClassSettings.AgingLabel + ":");
                    if (printer.Settings.PrintWidth <= 4)
                    {
                        // Each bucket line is the label padded to 20, then ": ", then the amount
                        // right-aligned in 12, making 34 characters when both fit.
                        printer.Print(Printer.Font.A, Printer.Justification.Left, SelviZa.Common.DataLayer.Utility.DataAccess.BranchSettings.AgingLabel1.PadRight(20) + ": " + Customer.AgingLevel1.ToTotalString(true).PadLeft(12));
                        printer.Print(Printer.Font.A, Printer.Justification.Left, SelviZa.Common.DataLayer.Utility.DataAccess.BranchSettings.AgingLabel2.PadRight(20) + ": " + Customer.AgingLevel2.ToTotalString(true).PadLeft(12));
                        printer.Print(Printer.Font.A, Printer.Justification.Left, SelviZa.Common.DataLayer.Utility.DataAccess.BranchSettings.AgingLabel3.PadRight(20) + ": " + Customer.AgingLevel3.ToTotalString(true).PadLeft(12));
                        printer.Print(Printer.Font.A, Printer.Justification.Left, SelviZa.Common.DataLayer.Utility.DataAccess.BranchSettings.AgingLabel4.PadRight(20) + ": " + Customer.AgingLevel4.ToTotalString(true).PadLeft(12));
                        printer.Print(Printer.Font.A, Printer.Justification.Left, SelviZa.Common.DataLayer.Utility.DataAccess.BranchSettings.AgingLabel5.PadRight(20) + ": " + Customer.AgingLevel5.ToTotalString(true).PadLeft(12));
                        printer.Print(Printer.Font.A, Printer.Justification.Left, SelviZa.Common.DataLayer.Utility.DataAccess.BranchSettings.AgingLabel6.PadRight(20) + ": " + Customer.AgingLevel6.ToTotalString(true).PadLeft(12));
                    }
                }
            }
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintAging - END", true);
        }

        /// <summary>
        /// Prints the customer signature image under "Received By:" unless suppressed; the signee
        /// name is checked on its own, so it still prints when the signature is suppressed or
        /// missing.
        /// </summary>
        private void PrintSignature()
        {
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintSignature - START", true);

            if ((Header.Signature != null) && (!DataAccess.HandheldClassSettings.SuppressPrintingSignature))
            {
                printer.NewLine();
                printer.Print(Printer.Font.J, Printer.Justification.Left, "    Received By:");
                printer.PrintImage(Header.Signature);
            }

            if ((DataAccess.HandheldClassSettings.RequireCustomerNameInput) && (Header.SigneeName != null))
            {
                printer.Print(Printer.Font.A, Printer.Justification.Center, Header.SigneeName);
                printer.NewLine();
            }
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintSignature - END", true);
        }

        /// <summary>
        /// Prints the driver signature whenever one was captured; no setting controls it.
        /// </summary>
        private void PrintDriverSignature()
        {
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintDriverSignature - START", true);

            if (Header.DriverSignature != null)
            {
                printer.NewLine();
                printer.Print(Printer.Font.J, Printer.Justification.Left, "    Driver's Signature:");
                printer.PrintImage(Header.DriverSignature);
            }
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintDriverSignature - END", true);
        }

        /// <summary>
        /// Chooses one dunning message from the customer's credit class by trying aging levels 6
        /// down to 2; each level needs its header bucket above DunningIgnoreIfBelowAmount and a
        /// DunningAt value that allows that level, and level 1 is the fallback. Nothing prints when
        /// the customer has no credit class or no message set is found.
        /// </summary>
        private void PrintCreditMessage()
        {
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintCreditMessage - START", true);

            // Runs when the sale total is zero or when the setting does not block credit messages
            // on invoices with a payment.
            if ((Total(TotalType.Sale, true) == decimal.Zero) || (DataAccess.HandheldClassSettings.DontPrintCreditMessageWithPayment == false))
            {
                if (Customer.CreditClassID != null)
                {
                    CreditClass creditClass = DataAccess.Database.Find<CreditClass>(Customer.CreditClassID);
                    if (creditClass != null)
                    {
                        CreditMessage creditMessage = CreditClass.GetCreditMessage(creditClass.DunningMessageID);
                        if (creditMessage != null)
                        {
                            string message = "";
                            // && binds tighter than ||, so level 6 needs bucket 6 above the
                            // threshold plus either a DunningAt other than None and Other, or
                            // DunningAt Other with the amount past DunningOverrideDays also above
                            // the threshold.
                            if ((Header.AgingLevel6 > creditClass.DunningIgnoreIfBelowAmount) && ((creditClass.DunningAt != CreditClassLevel.None) && (creditClass.DunningAt != CreditClassLevel.Other) || ((creditClass.DunningAt == CreditClassLevel.Other) && (Aging.GetOtherAmount(Customer.ID, creditClass.DunningOverrideDays) > creditClass.DunningIgnoreIfBelowAmount))))
                            {
                                message = creditMessage.AgingLevel6Message;
                            }
                            else if ((Header.AgingLevel5 > creditClass.DunningIgnoreIfBelowAmount) && (creditClass.DunningAt != CreditClassLevel.None) && (creditClass.DunningAt != CreditClassLevel.Other) && (creditClass.DunningAt != CreditClassLevel.Level6))
                            {
                                message = creditMessage.AgingLevel5Message;
                            }
                            else if ((Header.AgingLevel4 > creditClass.DunningIgnoreIfBelowAmount) && ((creditClass.DunningAt == CreditClassLevel.Level4) || (creditClass.DunningAt == CreditClassLevel.Level3) || (creditClass.DunningAt == CreditClassLevel.Level2)))
                            {
                                message = creditMessage.AgingLevel4Message;
                            }
                            else if ((Header.AgingLevel3 > creditClass.DunningIgnoreIfBelowAmount) && ((creditClass.DunningAt == CreditClassLevel.Level3) || (creditClass.DunningAt == CreditClassLevel.Level2)))
                            {
                                message = creditMessage.AgingLevel3Message;
                            }
                            else if ((Header.AgingLevel2 > creditClass.DunningIgnoreIfBelowAmount) && (creditClass.DunningAt == CreditClassLevel.Level2))
                            {
                                message = creditMessage.AgingLevel2Message;
                            }
                            else
                            {
                                message = creditMessage.AgingLevel1Message;
                            }
                            // An empty message, including an empty level-1 fallback, prints
                            // nothing.
                            if (message.Length > 0)
                            {
                                printer.Print(Printer.Font.A, Printer.Justification.Center, message);
                            }
                        }  // creditMessage
                    }   // creditClass
                } // Customer.CreditClassID
            }   // Total(...)
            logging.Debug(LoggingType.Operational, "Print Invoice - PrintCreditMessage - END", true);
        } // PrintCreditMessage
    }  // Invoice
}
