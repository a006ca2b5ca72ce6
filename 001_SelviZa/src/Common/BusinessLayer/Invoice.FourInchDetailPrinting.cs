/*
 * Prints the body lines of an invoice on a receipt printer, one invoice detail at a time, through
 * the shared printer and logging objects of the Invoice partial class. Print4InchDetail lays out a
 * detail row: a description column, then quantity, unit price and line total on the same printed
 * line. It then prints wrapped description text, discount, gratis, package plan and equipment
 * cycle lines. GetRentalDescription supplies the first-line text for rental details, and the three
 * small helpers each add one optional line for batch codes, unit price or a return reason. Layout
 * and visibility are driven by DataAccess.HandheldClassSettings and BranchSettings, and prints
 * made with the trailing false argument continue the current line, so call order within a row
 * matters.
 */
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SelviZa.Common.BusinessLayer 
{
    public partial class Invoice
    {
        #region Print Functions
        void PrintBatchNumber(TransactionInvoiceDetail detail)
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.Printing, "Print Invoice - PrintBatchNumber - START");

            // Only prints when the setting is on and the detail has at least one batch, so an
            // empty batch list produces no line at all.
            if (DataAccess.HandheldClassSettings.PrintProductionBatchCodesOnInvoice && detail.BatchNumbers.Count > 0)
            {
                string batches = "";
                foreach (TransactionProductionBatchCode batch in detail.BatchNumbers)
                {
                    // Builds a comma-separated list of trimmed codes, with no comma before the
                    // first, e.g. codes "A1 " and "B2" give "A1,B2".
                    batches += (batches.Length == 0 ? "" : ",") + batch.Code.Trim();
                }

                // The label switches to the plural form when more than one batch exists, and
                // PrintWrap lets a long list continue onto following lines.
                printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, (detail.BatchNumbers.Count > 1 ? "Batch Nos. " : "Batch No. ") + batches);
            }

            logging.Debug(SelviZa.Data.Enum.LoggingType.Printing, "Print Invoice - PrintBatchNumber - END");
        }

        void PrintPricePerGallon(TransactionInvoiceDetail detail)
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.Printing, "Print Invoice - PrintPricePerGallon - START");

            // A UnitsPerPackage of zero or less skips the line, which also keeps the division
            // below from running with a zero divisor.
            if (DataAccess.HandheldClassSettings.PrintPricePerUnit && detail.Product.UnitsPerPackage > 0)
            {
                string unitDescription = "";
                try
                {
                    // See if the Product Described the unit differently - ie. Pack = 1 Case = 12
                    ProductUnitCode unitCode = DataAccess.Database.Find<ProductUnitCode>(data => data.Code == detail.Product.UnitCode);
                    // When no unit code matches, the description stays empty and falls through to
                    // "Gallon" below; the handheld default description is used only when the
                    // lookup throws.
                    if (unitCode != null)
                    {
                        unitDescription = unitCode.Description.Trim();
                    }
                }
                catch
                {
                    // Use the Default Description from the Handheld Setting
                    unitDescription = DataAccess.HandheldClassSettings.DefaultPricePerUnitDescription;
                }

                // Covers both an empty unit code description and an empty default setting, so a
                // unit name is always printed.
                if (unitDescription.Length == 0)
                {
                    unitDescription = "Gallon";
                }

                // The package price is divided by units per package and rounded to 2 places away
                // from zero, e.g. 12.99 / 12 = 1.0825 prints as 1.08 per unit.
                printer.Print(Printer.Font.A, Printer.Justification.Left, "    Unit Price " + Math.Round(detail.Price / detail.Product.UnitsPerPackage, 2, MidpointRounding.AwayFromZero).ToPriceString(true) + " per " + unitDescription);
            }

            logging.Debug(SelviZa.Data.Enum.LoggingType.Printing, "Print Invoice - PrintPricePerGallon - END");
        }

        void PrintReturnReason(TransactionInvoiceDetail detail)
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.Printing, "Print Invoice - PrintReturnReason - START");

            // Details without a return code print nothing, and a code with no matching
            // InventoryCode row is also silently skipped.
            if (detail.ReturnCode != null)
            {
                InventoryCode inventoryCode = DataAccess.Database.Find<InventoryCode>(data => data.Code == detail.ReturnCode);
                if (inventoryCode != null)
                {
                    printer.Print(Printer.Font.A, Printer.Justification.Left, "Reason: [" + inventoryCode.Code + "] " + inventoryCode.Reason);
                }
            }

            logging.Debug(SelviZa.Data.Enum.LoggingType.Printing, "Print Invoice - PrintReturnReason - END");
        }

        void Print4InchDetail(TransactionInvoiceDetail detail, string taxRVLabel, string detailLine, bool printAsReceipt, string rentLine, int lineNumber)
        {
            // The bold flag is combined into the font so every product line in this row, including
            // wrapped text and discount, shares the same weight.
            Printer.Font font = DataAccess.HandheldClassSettings.PrintProductsBolded ? Printer.Font.A | Printer.Font.BeingBolded : Printer.Font.A;

            logging.Debug(SelviZa.Data.Enum.LoggingType.Printing, "Print Invoice - Print4InchDetail - START");

            // The description column is 28 characters on a 58-character line and shrinks by the
            // shortfall on narrower printers, e.g. 48 characters per line gives 28 - 10 = 18.
            int maxSpaceForProductDescription = 28 - (printer.GetCharactersPerLine(Printer.Font.A) < 58 ? 58 - printer.GetCharactersPerLine(Printer.Font.A) : 0);
            // A positive force-wrap setting replaces the base width of 28 with the same
            // narrow-printer reduction, e.g. 24 on a 48-character printer gives 14.
            if (DataAccess.HandheldClassSettings.ProductDescriptionsForceWrapAt > 0) { maxSpaceForProductDescription = DataAccess.HandheldClassSettings.ProductDescriptionsForceWrapAt - (printer.GetCharactersPerLine(Printer.Font.A) < 58 ? 58 - printer.GetCharactersPerLine(Printer.Font.A) : 0); }
            decimal productPriceOriginal = 0, productLineTotalOriginal = 0;

            // Print Line Item Number (Offline Only) - Done this way as there is a mind numbing amount of code involved here and this is the quickest and least error prone way to achieve what we need!
            if (DataAccess.HandheldClassSettings.PrintLineItemNumberOnReceipt && lineNumber > 0)
            {
                // The 4-character line number is printed without ending the line, so the
                // description column loses those 4 characters to keep the row width unchanged.
                maxSpaceForProductDescription -= 4;
                printer.Print(font, Printer.Justification.Left, lineNumber.ToString().PadRight(4), false);
            }

            // Work out stuff
            if (detail.DiscountPromotion)
            {
                // When prices are shown including tax or the branch is not tax-inclusive, the
                // price is used as is, preferring the pre-discount price; otherwise the per-unit
                // tax is removed, e.g. price 2.40, tax 0.80, quantity 2 gives 2.40 - 0.40 = 2.00.
                productPriceOriginal = DataAccess.HandheldClassSettings.STI_ShowPricesIncludingTax || !DataAccess.BranchSettings.SalesTaxInclusive ? detail.OriginalPriceBeforeDiscount ?? detail.Price : (detail.OriginalPriceBeforeDiscount ?? detail.Price) - Math.Round(detail.LineTax / detail.Quantity, DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero);

                // The tax-exclusive total is recomputed from that unit price rather than taken
                // from the detail, e.g. 2.00 × 2 = 4.00 rounded to the branch total decimals.
                productLineTotalOriginal = DataAccess.HandheldClassSettings.STI_ShowPricesIncludingTax || !DataAccess.BranchSettings.SalesTaxInclusive ? detail.LineTotalAtOriginalPrice : Math.Round(productPriceOriginal * detail.Quantity, DataAccess.BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero);
            }
            else
            {
                productPriceOriginal = DataAccess.HandheldClassSettings.STI_ShowPricesIncludingTax || !DataAccess.BranchSettings.SalesTaxInclusive ? detail.Price : detail.Price - Math.Round(detail.LineTax / detail.Quantity, DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero);

                productLineTotalOriginal = DataAccess.HandheldClassSettings.STI_ShowPricesIncludingTax || !DataAccess.BranchSettings.SalesTaxInclusive ? detail.LineTotal : Math.Round(productPriceOriginal * detail.Quantity, DataAccess.BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero);
            }


            string detailLine1 = ""; // Left side of the product description when wrapped
            // Quantity is right-aligned in 9 characters, with the sign handled by
            // GetReverseNegativeQuantitiesOnInvoice.
            string quantity = GetReverseNegativeQuantitiesOnInvoice(detail.Quantity).ToQuantityString(detail.Product).PadLeft(9);
            // The price text is blank when prices are suppressed or this is a receipt, unless the
            // header forces invoice printing, and always blank on a picklist; package plan items
            // show 0, and the field is padded to 10 characters beside redemption columns, else 12.
            string productPriceOrig = ((!PrimaryStop.CustomerStop.SuppressPrices && !printAsReceipt || QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintAsInvoice) && !printPicklist ? (detail.PackagePlanProduct ? 0.0M : productPriceOriginal).ToPriceString(true) : "").PadRight(DataAccess.HandheldClassSettings.PrintDetailWithRedemption ? 10 : 12);

            // With a rental item and no grouping, the rental description is printed as its own
            // full line and the passed rent line becomes the first-line text; this path never
            // splits text into detailLine1, so no wrapping follows.
            if (detail.RentalListItem != null && !DataAccess.HandheldClassSettings.GroupInvoiceDetailByProductCodeAndPrice)
            {
                // Put Rental on second line...
                detailLine = GetRentalDescription(detail);
                printer.Print(font, Printer.Justification.Left, detailLine);
                detailLine = rentLine + taxRVLabel;
            }
            else
            {
                // All on first line
                if (detailLine.Length + taxRVLabel.Length > maxSpaceForProductDescription)
                {
                    // With DoNotWrapProductDescriptions on, the text past the column is dropped
                    // instead of kept for wrapping; e.g. width 28, label 2 and a 35-character
                    // description keep 26 characters plus the label and leave 9 for the wrap loop.
                    detailLine1 = (DataAccess.HandheldClassSettings.DoNotWrapProductDescriptions ? "" : detailLine.Substring(maxSpaceForProductDescription - taxRVLabel.Length)); // Take off enough characters so the product description fits in the first line...
                    detailLine = detailLine.Substring(0, maxSpaceForProductDescription - taxRVLabel.Length) + taxRVLabel;
                }
                else
                {
                    detailLine += taxRVLabel;
                }
            }

            // A force-wrap value under 20 widens the column back toward 20 only after the split
            // above, so it enlarges the padding and the chunk size of later wrapped lines, e.g. 15
            // becomes 20.
            if (DataAccess.HandheldClassSettings.ProductDescriptionsForceWrapAt > 0 && DataAccess.HandheldClassSettings.ProductDescriptionsForceWrapAt < 20) { maxSpaceForProductDescription += (20 - DataAccess.HandheldClassSettings.ProductDescriptionsForceWrapAt); }
            // Padding to the column width and not ending the line lets the quantity, price and
            // total print beside the description.
            printer.Print(font, Printer.Justification.Left, detailLine.PadRight(maxSpaceForProductDescription), false);

            // Because && binds tighter than ||, a picklist always takes this branch, whatever the
            // suppression, receipt and invoice flags say.
            if ((PrimaryStop.CustomerStop.SuppressPrices | printAsReceipt) && !QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintAsInvoice || printPicklist)
            {
                // Only the quantity is shown, right-aligned into whatever width remains after the
                // description column and any line-number column.
                printer.Print(font, Printer.Justification.Left, GetReverseNegativeQuantitiesOnInvoice(detail.Quantity).ToQuantityString(detail.Product).PadLeft(printer.GetCharactersPerLine(Printer.Font.A) - maxSpaceForProductDescription - (DataAccess.HandheldClassSettings.PrintLineItemNumberOnReceipt && lineNumber > 0 ? 4 : 0)));
            }
            else if (DataAccess.HandheldClassSettings.PrintDetailWithRedemption)
            {
                string saving = "";
                // Each redemption detail adds quantity × its price rounded to the total decimals,
                // but adds 0 when the line is gratis or its price is 0, e.g. quantity 3 at -0.25
                // adds -0.75.
                decimal sumOfDetails = 0;

                // display redemption, gratis, and Pkg Plan fields here...

                if (detail.RedemptionDetail1 != null) { sumOfDetails += Math.Round(detail.GratisReasonID == null && detail.Price != 0 ? (detail.Quantity * detail.RedemptionDetail1.Price) : 0, DataAccess.BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero); }
                if (detail.RedemptionDetail2 != null) { sumOfDetails += Math.Round(detail.GratisReasonID == null && detail.Price != 0 ? (detail.Quantity * detail.RedemptionDetail2.Price) : 0, DataAccess.BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero); }
                if (detail.RedemptionDetail3 != null) { sumOfDetails += Math.Round(detail.GratisReasonID == null && detail.Price != 0 ? (detail.Quantity * detail.RedemptionDetail3.Price) : 0, DataAccess.BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero); }
                if (detail.RedemptionDetail4 != null) { sumOfDetails += Math.Round(detail.GratisReasonID == null && detail.Price != 0 ? (detail.Quantity * detail.RedemptionDetail4.Price) : 0, DataAccess.BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero); }

                // The saving column is 7 characters only when there is something to show; when
                // empty, the total padding below absorbs that width instead.
                if (sumOfDetails != 0) { saving = (sumOfDetails.ToTotalString(false)).PadLeft(7); }
                // The total column shows the gratis label (or "GRATIS" when the setting is empty),
                // then "PKG PLAN", and otherwise the line total plus redemptions, e.g. 4.00 +
                // -0.75 = 3.25.
                string total = (detail.GratisReasonID != null ? (DataAccess.HandheldClassSettings.GratisLabel.Length > 0 ? DataAccess.HandheldClassSettings.GratisLabel : "GRATIS") : detail.PackagePlanProduct ? "PKG PLAN" : GetReverseNegativeQuantitiesOnInvoice(productLineTotalOriginal + sumOfDetails).ToTotalString(true));
                // The 3 subtracted accounts for the " @ " separator so the total ends at the right
                // edge of the line.
                printer.Print(font, Printer.Justification.Left, quantity + " @ " + productPriceOrig + saving + total.PadLeft(printer.GetCharactersPerLine(Printer.Font.A) - maxSpaceForProductDescription - quantity.Length - productPriceOrig.Length - saving.Length - 3 - (DataAccess.HandheldClassSettings.PrintLineItemNumberOnReceipt && lineNumber > 0 ? 4 : 0)));
            }
            else
            {
                // Without redemption, e.g. on a 58-character line with a 28-character column,
                // 9-character quantity and 12-character price, the total is padded to 58 - 28 - 9
                // - 12 - 3 = 6 characters.
                string total = (detail.GratisReasonID != null ? (DataAccess.HandheldClassSettings.GratisLabel.Length > 0 ? DataAccess.HandheldClassSettings.GratisLabel : "GRATIS") : detail.PackagePlanProduct ? "PKG PLAN" : GetReverseNegativeQuantitiesOnInvoice(productLineTotalOriginal).ToTotalString(true));
                // The extra 4 offsets the line-number column already printed on this line, as in
                // the redemption branch above.
                printer.Print(font, Printer.Justification.Left, quantity + " @ " + productPriceOrig + total.PadLeft(printer.GetCharactersPerLine(Printer.Font.A) - maxSpaceForProductDescription - quantity.Length - productPriceOrig.Length - 3 - (DataAccess.HandheldClassSettings.PrintLineItemNumberOnReceipt && lineNumber > 0 ? 4 : 0)));
            }

            // Wrap the description here...
            while (detailLine1.Length > 0)
            {
                // Remaining description text is printed in chunks no wider than the column, e.g.
                // 40 characters at width 28 print as 28 then 12.
                detailLine = detailLine1.Substring(0, (detailLine1.Length < maxSpaceForProductDescription ? detailLine1.Length : maxSpaceForProductDescription));
                if (detailLine1.Length > maxSpaceForProductDescription)
                {
                    detailLine1 = detailLine1.Substring(maxSpaceForProductDescription);
                }
                else { detailLine1 = ""; }
                // Four spaces keep continuation text aligned under the description instead of
                // under the line number.
                if (DataAccess.HandheldClassSettings.PrintLineItemNumberOnReceipt && lineNumber > 0) { printer.Print(font, Printer.Justification.Left, new string(' ', 4), false); }
                printer.Print(font, Printer.Justification.Left, detailLine);
            }

            // Print Equipment part
            PrintDetailEquipmentPart(detail);

            // Print discount here...
            if (detail.DiscountPromotion)
            {
                // The discount follows the same visibility rule as the price column, so hidden
                // prices also hide the discount.
                if (!(PrimaryStop.CustomerStop.SuppressPrices | printAsReceipt) || QuickEntryInvoice.Instance.CustomerInvoice.Header.PrintAsInvoice)
                {
                    if (!printPicklist)
                    {
                        // The discount is the actual line total minus the undiscounted total, e.g.
                        // 3.60 - 4.00 prints as a negative 0.40, right-aligned across the full
                        // line.
                        string disc = "Discount:  " + (detail.LineTotal - productLineTotalOriginal).ToPriceString(true).PadLeft(12);
                        printer.Print(font, Printer.Justification.Left, disc.PadLeft(printer.GetCharactersPerLine(Printer.Font.A)));
                    }
                }
            }

            // Print Promotion Code
            if (detail.GratisReasonID != null)
            {
                // The gratis reason text prints under the row whenever a reason ID is set,
                // independent of price suppression.
                printer.Print(font, Printer.Justification.Left, GratisReason.GetDescription(detail.GratisReasonID.Value));
            }

            if (detail.PackagePlanProduct)
            {
                // A direct product entry for this customer stop is tried first; failing that,
                // every group entry is checked and a later matching group overwrites an earlier
                // one, so the last match in the list is used.
                CustomerPackagePlanProduct product = DataAccess.Database.Find<CustomerPackagePlanProduct>(d => d.CustomerStopID == Header.CustomerStopID && d.ProductID == detail.ProductID);
                if (product == null)
                {
                    List<CustomerPackagePlanProduct> groups = DataAccess.Database.Table<CustomerPackagePlanProduct>().Where(d => d.CustomerStopID == Header.CustomerStopID && d.Type == PackagePlanDetailType.Group).ToList();
                    foreach (CustomerPackagePlanProduct groupProduct in groups)
                    {
                        if (DataAccess.Database.Table<PackagePlanGroupDetail>().Where(d => d.ProductID == detail.ProductID && d.PackagePlanGroupID == groupProduct.PackagePlanGroupID).Count() > 0)
                        {
                            product = groupProduct;
                        }
                    }
                }

                if (product != null)
                {
                    // The plan detail is matched by type, using the product ID for product entries
                    // and the group ID for group entries.
                    PackagePlanDetail packagePlanDetail = DataAccess.Database.Find<PackagePlanDetail>(d => d.PackagePlanID == product.PackagePlanID && d.Type == product.Type && ((d.Type == PackagePlanDetailType.Product && d.ProductID == product.ProductID) || (d.Type == PackagePlanDetailType.Group && d.PackagePlanGroupID == product.PackagePlanGroupID)));

                    // Prints in Font B as available over plan quantity, e.g. "3/10 Remaining".
                    printer.Print(DataAccess.HandheldClassSettings.PrintProductsBolded ? Printer.Font.B | Printer.Font.BeingBolded : Printer.Font.B, Printer.Justification.Left, product.QuantityAvailable.ToString() + "/" + packagePlanDetail.Quantity.ToString("N0") + " Remaining");
                }
            }
            else if (detail.PackagePlanOverage)
            {
                // Overage is only reported for details that are not package plan products, since
                // this is the else branch.
                printer.Print(DataAccess.HandheldClassSettings.PrintProductsBolded ? Printer.Font.B | Printer.Font.BeingBolded : Printer.Font.B, Printer.Justification.Left, "PKG PLAN OVERAGE");
            }

            // Cycle readings print only when the setting is on and a positive count was taken
            // today.
            if (DataAccess.HandheldClassSettings.PrintCycleReadings && detail.EquipmentCyclesToday > 0.0M)
            {
                int charPerLine = printer.GetCharactersPerLine(Printer.Font.A);
                decimal totalCycles = 0.0M;
                // A higher count today gives the difference, e.g. 1500 - 1200 = 300; otherwise the
                // total is taken as quantity plus free cycles.
                if (detail.EquipmentCyclesToday > detail.EquipmentCyclesLastReading)
                {
                    totalCycles = detail.EquipmentCyclesToday - detail.EquipmentCyclesLastReading;
                }
                else
                {
                    totalCycles = detail.Quantity + detail.EquipmentCyclesFree;
                }

                String netCycles = "Net Cycles";
                Equipment equipment = DataAccess.Database.Find<Equipment>(d => d.SerialNumber == detail.EquipmentSerialNumber);
                if (equipment != null)
                {
                    if (equipment.CycleUseMultiplier)
                    {
                        // The multiplier is appended with up to three decimals and no trailing
                        // zeros, e.g. 1.5 shows as " (x1.5)".
                        netCycles = netCycles + string.Format(" (x{0:0.###})", equipment.CycleMultiplier);
                    }
                }

                printer.Print(Printer.Font.A, Printer.Justification.Left, new string(' ', 4) + "SN: " + detail.EquipmentSerialNumber);
                // Each reading row uses a 22-character label followed by a 10-character
                // right-aligned value.
                printer.Print(Printer.Font.A, Printer.Justification.Left, (new string(' ', 4) + "Count Today").PadRight(22) + (detail.EquipmentCyclesToday).ToString().PadLeft(10));
                printer.Print(Printer.Font.A, Printer.Justification.Left, (new string(' ', 4) + "Last Count").PadRight(22) + (detail.EquipmentCyclesLastReading).ToString().PadLeft(10));
                printer.Print(Printer.Font.A, Printer.Justification.Left, (new string(' ', 4) + "Total Cycles").PadRight(22) + (totalCycles).ToString().PadLeft(10));
                printer.Print(Printer.Font.A, Printer.Justification.Left, (new string(' ', 4) + "Free Cycles").PadRight(22) + (detail.EquipmentCyclesFree).ToString().PadLeft(10));
                // The net cycle row shows the detail quantity, formatted with at most three
                // decimals.
                printer.Print(Printer.Font.A, Printer.Justification.Left, (new string(' ', 4) + netCycles).PadRight(22) + (detail.Quantity).ToString("0.###").PadLeft(10));
            }
            logging.Debug(SelviZa.Data.Enum.LoggingType.Printing, "Print Invoice - Print4InchDetail - END");
        }

        string GetRentalDescription(TransactionInvoiceDetail detail)
        {
            logging.Debug(SelviZa.Data.Enum.LoggingType.Printing, "Print Invoice - GetRentalDescription - START");

            // Figure out [M|R|C]  prefix here
            String RentNumber = "";
            try
            {
                // The period code is read by reflection from a property named "RentPeriodCode"
                // plus the rent number, less 3 for prorated rent, e.g. prorated rent number 5
                // reads RentPeriodCode2.
                RentNumber = detail.RentalListItem.GetType().GetProperty("RentPeriodCode" + (detail.RentNumber - (detail.ProratedRent ? 3 : 0)).ToString()).GetValue(detail.RentalListItem, null).ToString();
            }
            catch (Exception ex)
            {
                logging.Error(SelviZa.Data.Enum.LoggingType.Printing, "Error getting Rent Number", ex, false);
                // Any failure in that lookup, including a missing property or a null value, is
                // logged and the code falls back to "M".
                RentNumber = "M";
            }


            string RentDescription = "";
            // The description is chosen in order: the prorated text from ProratedRentDescriptioon
            // when prorated and set, the product description when the branch says so, or else the
            // period description from the customer's rent calendar.
            if (detail.ProratedRent && !string.IsNullOrWhiteSpace(DataAccess.BranchSettings.ProratedRentDescriptioon))
            {
                RentDescription = DataAccess.BranchSettings.ProratedRentDescriptioon;
            }
            else if (DataAccess.BranchSettings.UseProductDescriptionForRent)
            {
                RentDescription = detail.Product.Description;
            }
            else
            {
                try
                {
                    RentDescription = EquipmentRentCycle.GetPeriodDescription(RentNumber, Customer.RentCalendar);
                }
                catch (Exception ex)
                {
                    // If the period lookup throws, the message goes to the console and the product
                    // description is used, so a description is still returned.
                    Console.WriteLine(ex.Message);
                    RentDescription = detail.Product.Description;
                }
            }

            logging.Debug(SelviZa.Data.Enum.LoggingType.Printing, "Print Invoice - GetRentalDescription - END");

            return RentDescription;

        }
        #endregion
    }
}
