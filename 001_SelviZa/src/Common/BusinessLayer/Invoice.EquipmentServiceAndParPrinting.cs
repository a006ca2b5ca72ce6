/*
 * Prints the equipment-service, part, PAR, hazmat, prepayment, reading, post-receipt and survey
 * sections of an invoice receipt, and exposes properties that test whether the invoice has
 * quantities and whether it still needs production batch numbers. Each print method writes
 * straight to the shared printer field and reads layout choices from
 * DataAccess.HandheldClassSettings, so each section's look depends on those settings and on the
 * printer's characters-per-line for fonts A and B. The per-detail printers take one
 * TransactionInvoiceDetail, while the section printers walk this.Data, one InvoiceDetailData per
 * stop. CancelPrinting and LoadPrinter do nothing when no printer has been assigned.
 */
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data;
using SelviZa.Data.Enum;
using SelviZa.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SelviZa.Common.BusinessLayer
{
    public partial class Invoice
    {
        #region Private

        /// <summary>
        /// PrintEquipmentService
        /// </summary>
        private void PrintEquipmentService()
        {
            // Prints every serviced piece of equipment, grouped by stop, with its services,
            // faults, parts, billing lines and comments, under one heading that can show the total
            // hours worked.
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintEquipmentService - START", true);
            bool printedHeading = false;
            List<CustomerEquipmentListItem> customerEquipmentListItemList = this.AllCustomerEquipment;
            List<CustomerEquipmentListItem> servicedEquipment = new List<CustomerEquipmentListItem>();
            // The IsMango flag from the TodaysRoute row picks both how the heading hours are found
            // and whether faults print as a list or as one fault.
            bool isMango = DataAccess.Database.Table<TodaysRoute>().Single<TodaysRoute>().IsMango;
            // The heading and the closing solid line print only when some equipment has services;
            // printedHeading keeps the two paired.
            if (customerEquipmentListItemList.Count(item => item.Services != null && item.Services.Count > 0) > 0)
            {
                // The heading check reads AllCustomerEquipment, but the loop below prints from
                // each stop's CustomerEquipment in this.Data.
                printedHeading = true;
                // Stays zero unless set below; a zero or negative total leaves the hours bracket
                // out of the heading.
                Decimal headingHours = new Decimal();
                if (isMango)
                {
                    Decimal totalHours;
                    // With no start time (DateTime.MinValue) or no elapsed time, the total is the
                    // sum of every service's Hours; otherwise it is the exact elapsed time, so 1 h
                    // 29 min 20 s gives 1.4889 and rounds to 1.49.
                    if (!(this.Header.StartTime != DateTime.MinValue) || (this.Header.TransactionDate - this.Header.StartTime).TotalHours == 0.0)
                        totalHours = customerEquipmentListItemList.Sum(item => item.Services.Sum(d => d.Hours));
                    else
                        totalHours = Convert.ToDecimal((this.Header.TransactionDate - this.Header.StartTime).TotalHours);
                    headingHours = Math.Round(totalHours, 2, MidpointRounding.AwayFromZero);
                }
                else
                {
                    Decimal totalHours;
                    // Same fallback to summed service hours as the Mango branch when the start
                    // time is unset or equals the transaction time.
                    if (!(this.Header.StartTime != DateTime.MinValue) || (this.Header.TransactionDate - this.Header.StartTime).TotalHours == 0.0)
                    {
                        totalHours = customerEquipmentListItemList.Sum(item => item.Services.Sum(d => d.Hours));
                    }
                    else
                    {
                        // Both ends drop their seconds before subtracting, so 9:00:50 to 10:30:10
                        // becomes 9:00 to 10:30 and counts as 1.50 hours.
                        DateTime endWholeMinute = this.Header.TransactionDate.AddSeconds(-1 * this.Header.TransactionDate.Second);
                        DateTime startWholeMinute = this.Header.StartTime.AddSeconds(-1 * this.Header.StartTime.Second);
                        totalHours = Convert.ToDecimal((endWholeMinute - startWholeMinute).TotalHours);
                    }
                    // Rounds away from zero to two places, so 1.125 hours prints as 1.13.
                    headingHours = Math.Round(totalHours, 2, MidpointRounding.AwayFromZero);
                }
                // Example heading: "Equipment Serviced - [1.50 Hours]"; with zero hours only
                // "Equipment Serviced" prints.
                this.printer.Print(Printer.Font.B, Printer.Justification.Center, "Equipment Serviced" + (headingHours > Decimal.Zero ? " - [" + headingHours.ToString("N2") + " Hours]" : ""));
                this.printer.SeparatorLine();
            }
            foreach (InvoiceDetailData data in this.Data)
            {
                // Only equipment that has at least one service is printed for this stop.
                servicedEquipment = data.CustomerEquipment.FindAll(item => item.Services != null && item.Services.Count > 0);
                if (servicedEquipment.Count > 0)
                {
                    // For a shopping cart, or a multi-stop invoice with MultiStopEquipmentByStop
                    // on, each stop's equipment gets its own stop header.
                    if (this.isShoppingCart || this.MultiStopInvoice && DataAccess.HandheldClassSettings.MultiStopEquipmentByStop)
                    {
                        this.PrintMultiStopHeader(data);
                        this.printer.NewLine();
                    }
                    foreach (CustomerEquipmentListItem customerEquipmentListItem in servicedEquipment)
                    {
                        // Trim removes the trailing space when the serial number comes back empty;
                        // PrintEquipmentId2 is passed through to pick which identifier the serial
                        // lookup returns.
                        this.printer.Print(Printer.Font.B, Printer.Justification.Left, (EquipmentType.GetDescription(customerEquipmentListItem.EquipmentTypeID) + " " + Equipment.GetSerialNumber(new long?(customerEquipmentListItem.EquipmentID), DataAccess.HandheldClassSettings.PrintEquipmentId2)).Trim());
                        foreach (EquipmentService service in customerEquipmentListItem.Services)
                        {
                            this.printer.Print(Printer.Font.B, Printer.Justification.Left, "Service:");
                            this.printer.Print(Printer.Font.A, Printer.Justification.Left, "     " + service.Description);
                            string ciCode = DataAccess.Database.Table<Branch>().Single<Branch>().CICode;
                            // Mango routes print every fault in FaultList under "Faults:"; other
                            // routes print only the single Fault under "Fault:".
                            if (isMango)
                            {
                                if (service.FaultList != null && service.FaultList.Any<EquipmentFault>())
                                {
                                    this.printer.Print(Printer.Font.B, Printer.Justification.Left, "Faults:");
                                    foreach (EquipmentFault fault in service.FaultList)
                                        this.printer.Print(Printer.Font.A, Printer.Justification.Left, "     " + fault.Description);
                                }
                            }
                            else if (service.Fault != null)
                            {
                                this.printer.Print(Printer.Font.B, Printer.Justification.Left, "Fault:");
                                this.printer.Print(Printer.Font.A, Printer.Justification.Left, "     " + service.Fault.Description);
                            }
                            if (service.PartList.Any<TransactionEquipmentPart>())
                            {
                                // An empty ReceiptQuantityLabel setting falls back to "Qty".
                                string quantityLabel = DataAccess.HandheldClassSettings.ReceiptQuantityLabel.Length == 0 ? "Qty" : DataAccess.HandheldClassSettings.ReceiptQuantityLabel;
                                // "Parts:" takes 6 characters, so the padding pushes the label to
                                // the right edge; with 48 characters per line and "Qty" that is 39
                                // spaces.
                                this.printer.Print(Printer.Font.B, Printer.Justification.Left, "Parts:" + new string(' ', this.printer.GetCharactersPerLine(Printer.Font.A) - 6 - quantityLabel.Length) + quantityLabel);
                                foreach (TransactionEquipmentPart part in service.PartList)
                                {
                                    // 19 is the 3-space indent plus the 9-character code column
                                    // plus the 7-character quantity column; on a 48-character line
                                    // the description gets 29 characters.
                                    int descriptionWidth = this.printer.GetCharactersPerLine(Printer.Font.A) - 19;
                                    EquipmentPart equipmentPart = DataAccess.Database.Find<EquipmentPart>(part.EquipmentPartId);
                                    int charactersPerLine = this.printer.GetCharactersPerLine(Printer.Font.A);
                                    // The text past descriptionWidth is held back and printed on
                                    // continuation lines by the loop below.
                                    string remainingDescription = equipmentPart.Description.Length > descriptionWidth ? equipmentPart.Description.Substring(descriptionWidth) : "";
                                    string descriptionPiece = equipmentPart.Description.Length > descriptionWidth ? equipmentPart.Description.Substring(0, descriptionWidth) : equipmentPart.Description;
                                    // A code longer than 7 would not fit its 9-wide column with a
                                    // gap, so it gets its own line and the description is indented
                                    // 12 to line up with the column.
                                    if (equipmentPart.Code.Length > 7)
                                    {
                                        this.printer.Print(Printer.Font.A, Printer.Justification.Left, new string(' ', 3) + equipmentPart.Code);
                                        this.printer.Print(Printer.Font.A, Printer.Justification.Left, new string(' ', 12) + descriptionPiece.PadRight(descriptionWidth) + part.Quantity.ToString().PadLeft(7));
                                    }
                                    else
                                    {
                                        // A short code is padded to 9, so a 7-character code
                                        // leaves two spaces before the description.
                                        this.printer.Print(Printer.Font.A, Printer.Justification.Left, new string(' ', 3) + equipmentPart.Code.PadRight(9) + descriptionPiece.PadRight(descriptionWidth) + part.Quantity.ToString().PadLeft(7));
                                    }
                                    // Each pass prints up to descriptionWidth more characters
                                    // indented 12; a 70-character description at width 29 prints
                                    // 29 on the part line, then 29, then 12.
                                    for (; remainingDescription.Length > 0; remainingDescription = remainingDescription.Length > descriptionWidth ? remainingDescription.Substring(descriptionWidth) : "")
                                    {
                                        descriptionPiece = remainingDescription.Length > 0 ? remainingDescription.Substring(0, remainingDescription.Length < descriptionWidth ? remainingDescription.Length : descriptionWidth) : "";
                                        this.printer.Print(Printer.Font.A, Printer.Justification.Left, new string(' ', 12) + descriptionPiece);
                                    }
                                    // A billing line prints only when the part names a billing
                                    // product and that product is found.
                                    if (equipmentPart.BillingProductId.HasValue)
                                    {
                                        Product product = DataAccess.Database.Find<Product>(equipmentPart.BillingProductId.Value);
                                        if (product != null)
                                        {
                                            // When the stop's customer has SuppressPrices set,
                                            // only the product code prints, with no unit price or
                                            // extended total.
                                            string billingLine = product.Code + (!this.PrimaryStop.CustomerStop.SuppressPrices ? " @ " + part.Price.ToPriceString(true) + " = " + (part.Price * part.Quantity).ToTotalString(true) : "");
                                            this.printer.Print(Printer.Font.B, Printer.Justification.Left, new string(' ', 3) + "Billing: ", false);
                                            this.printer.Print(Printer.Font.A, Printer.Justification.Left, billingLine);
                                        }
                                    }
                                    // A blank line separates each part from the next.
                                    this.printer.NewLine();
                                }
                            }
                            // The comment prints only when the service is flagged to print it and
                            // the text is not blank.
                            if (service.PrintServiceMessage && !string.IsNullOrWhiteSpace(service.Comment))
                            {
                                this.printer.Print(Printer.Font.A, Printer.Justification.Left, "Comment:");
                                this.printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, service.Comment, 5, 0);
                            }
                        }
                    }
                    // With the && binding tighter than ||, a shopping cart gets a dotted line
                    // after every stop including the last, while a multi-stop invoice gets one
                    // only between stops, skipping the stop that Equals the last entry of Data.
                    if (this.isShoppingCart || this.MultiStopInvoice && DataAccess.HandheldClassSettings.MultiStopEquipmentByStop && !data.Equals(this.Data[this.Data.Count - 1]))
                        this.printer.SeparatorLine('.');
                }
            }
            // Closes the section only when the heading was printed, so no stray separator appears
            // without equipment.
            if (printedHeading)
                this.printer.SeparatorLine();
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintEquipmentService - END", true);
        }

        /// <summary>
        /// PrintDetailEquipmentPart
        /// </summary>
        /// <param name="detail"></param>
        private void PrintDetailEquipmentPart(TransactionInvoiceDetail detail)
        {
            // Prints a part description for an invoice line that refers to an equipment part;
            // lines with no part id, or whose part is not found, print nothing.
            if (!detail.EquipmentPartId.HasValue)
                return;
            EquipmentPart equipmentPart = DataAccess.Database.Find<EquipmentPart>(detail.EquipmentPartId.Value);
            if (equipmentPart == null)
                return;
            // On PrintWidth 4 the wrap width is 28 less any shortfall of font A below 58
            // characters, so 48 characters per line gives 18; other widths use 27.
            int charactersPerLine = this.printer.Settings.PrintWidth == 4 ? 28 - (this.printer.GetCharactersPerLine(Printer.Font.A) < 58 ? 58 - this.printer.GetCharactersPerLine(Printer.Font.A) : 0) : 27;
            // A positive ProductDescriptionsForceWrapAt setting replaces the computed width
            // outright.
            if (DataAccess.HandheldClassSettings.ProductDescriptionsForceWrapAt > 0)
                charactersPerLine = DataAccess.HandheldClassSettings.ProductDescriptionsForceWrapAt;
            // Four characters are given up for the line-item number column, matching the
            // four-space indent added when those numbers print.
            if (DataAccess.HandheldClassSettings.PrintLineItemNumberOnReceipt)
                charactersPerLine -= 4;
            string remainingDescription = equipmentPart.Description.Length > charactersPerLine ? equipmentPart.Description.Substring(charactersPerLine) : "";
            string descriptionPiece = equipmentPart.Description.Length > charactersPerLine ? equipmentPart.Description.Substring(0, charactersPerLine) : equipmentPart.Description;
            // The first piece prints after "Part: " on the detail's own line.
            this.printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, (DataAccess.HandheldClassSettings.PrintLineItemNumberOnReceipt ? new string(' ', 4) : "") + "Part: " + descriptionPiece);
            while (remainingDescription.Length > 0)
            {
                // The next piece is taken before remainingDescription advances, so every chunk
                // prints exactly once.
                descriptionPiece = remainingDescription.Length > 0 ? remainingDescription.Substring(0, remainingDescription.Length < charactersPerLine ? remainingDescription.Length : charactersPerLine) : "";
                remainingDescription = remainingDescription.Length > charactersPerLine ? remainingDescription.Substring(charactersPerLine) : "";
                // The indent of 6 matches the width of "Part: ", or 10 with the line-number
                // column, so continuation text lines up under the first piece.
                this.printer.Print(Printer.Font.A, Printer.Justification.Left, new string(' ', DataAccess.HandheldClassSettings.PrintLineItemNumberOnReceipt ? 10 : 6) + descriptionPiece);
            }
        }

        /// <summary>
        /// PrintScannedHDSerials
        /// </summary>
        private void PrintScannedHDSerials()
        {
            // Writes only its start and end debug entries and prints nothing.
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintScannedHDSerials - START", true);
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintScannedHDSerials - END", true);
        }

        /// <summary>
        /// PrintParSummary
        /// </summary>
        private void PrintParSummary()
        {
            // Prints a table of PAR items changed during this invoice, across all stops; skipped
            // for shopping carts or when PrintPARSummary is off.
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintParSummary - START", true);
            if (!this.isShoppingCart && DataAccess.HandheldClassSettings.PrintPARSummary)
            {
                List<PAR> par = new List<PAR>();
                foreach (InvoiceDetailData stopData in this.Data)
                {
                    // Only items flagged Modified are gathered.
                    par.AddRange(stopData.PARItems.FindAll(data => data.Modified));
                }
                if (par.Count > 0)
                {
                    int charactersPerLine = this.printer.GetCharactersPerLine(Printer.Font.A);
                    int thirdOfLine = charactersPerLine / 3;
                    int newParWidth = 12;
                    // With 48 characters per line: a third is 16, the description gets 32 - 12 =
                    // 20, and the remaining column gets 48 - 20 - 12 = 16, so the three columns
                    // fill the line exactly.
                    int descriptionWidth = thirdOfLine * 2 - newParWidth;
                    int remainingWidth = charactersPerLine - descriptionWidth - newParWidth;
                    string description = "Description";
                    // An empty NewPARLabel setting falls back to "New PAR".
                    string newParLabel = DataAccess.HandheldClassSettings.NewPARLabel.Length == 0 ? "New PAR" : DataAccess.HandheldClassSettings.NewPARLabel;
                    string remainingLabel = "Remaining";
                    string heading = description.PadRight(descriptionWidth) + newParLabel.PadLeft(newParWidth) + remainingLabel.PadLeft(remainingWidth);
                    this.printer.NewLine();
                    this.printer.Print(Printer.Font.A, Printer.Justification.Center, "PAR Summary");
                    // PadRight and PadLeft never truncate, so on narrow paper the heading can
                    // overrun; at 32 characters the description column is 8, "Description" needs
                    // 11, the heading reaches 35, and the shorter "Desc." and "Remain" labels are
                    // used instead.
                    if (charactersPerLine < heading.Length)
                        this.printer.Print(Printer.Font.A, Printer.Justification.Left, "Desc.".PadRight(descriptionWidth) + newParLabel.PadLeft(newParWidth) + "Remain".PadLeft(remainingWidth));
                    else
                        this.printer.Print(Printer.Font.A, Printer.Justification.Left, heading);
                    this.printer.SeparatorLine();
                    string row = "";
                    foreach (PAR parItem in par)
                    {
                        Product product = DataAccess.Database.Find<Product>(parItem.ProductID);
                        if (product != null)
                        {
                            // The description is padded and then cut to exactly descriptionWidth
                            // so the quantity columns stay aligned; "######0" prints whole numbers
                            // with at least one digit.
                            row = product.Description.PadRight(descriptionWidth).Substring(0, descriptionWidth) + parItem.QuantityNew.ToString("######0").PadLeft(newParWidth) + parItem.QuantityReported.ToString("######0").PadLeft(remainingWidth);
                            // When the formatted quantities still push the row past the line, the
                            // full description prints on its own line and the quantities print
                            // right-justified below it.
                            if (row.Length > charactersPerLine)
                            {
                                this.printer.Print(Printer.Font.A, Printer.Justification.Left, product.Description);
                                this.printer.Print(Printer.Font.A, Printer.Justification.Right, parItem.QuantityNew.ToString("######0").PadLeft(newParWidth) + parItem.QuantityReported.ToString("######0").PadLeft(remainingWidth));
                            }
                            else
                                this.printer.Print(Printer.Font.A, Printer.Justification.Left, row);
                        }
                    }
                }
            }
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintParSummary - END", true);
        }

        /// <summary>
        /// PrintPar
        /// </summary>
        /// <param name="detail"></param>
        private void PrintPar(TransactionInvoiceDetail detail)
        {
            // Prints the PAR line for one sale detail; skipped for shopping carts, for return
            // lines (non-null ReturnCode), or when PrintPAROnInvoice is off.
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintPar - START", true);
            if (!this.isShoppingCart && detail != null && (detail.ReturnCode == null && DataAccess.HandheldClassSettings.PrintPAROnInvoice))
            {
                // The PAR item is looked up on QuickEntryInvoice's current stop rather than this
                // invoice's Data, matching on a ProductID that has a value equal to the detail's
                // product.
                PAR par = (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop).PARItems.Find(data => data.ProductID.GetValueOrDefault() == detail.ProductID && data.ProductID.HasValue);
                // PrintString gets true only when PrintWidth is 2, so it can choose a layout for
                // that paper width.
                if (par != null)
                    this.printer.Print(Printer.Font.A, Printer.Justification.Left, par.PrintString(this.printer.Settings.PrintWidth == 2));
            }
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintPar - END", true);
        }

        /// <summary>
        /// PrintNSF
        /// </summary>
        /// <param name="detail"></param>
        private void PrintNSF(TransactionInvoiceDetail detail)
        {
            // Prints the product's hazmat handheld message, then the NSF logo when HazmatPrintNSF
            // is set, then the NSF message, each only when present.
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintNSF - START", true);
            if (!string.IsNullOrWhiteSpace(detail.Product.HazmatHandheldMessage))
                this.printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, detail.Product.HazmatHandheldMessage);
            if (detail.Product.HazmatPrintNSF)
            {
                // The logo is read from an embedded bitmap resource; when the resource is not
                // found, the logo is skipped and the messages still print.
                Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("MangoMobile.Resources.raw.NSF_LOGO.bmp");
                if (manifestResourceStream != null)
                {
                    byte[] buffer = new byte[manifestResourceStream.Length];
                    manifestResourceStream.Read(buffer, 0, (int)manifestResourceStream.Length);
                    this.printer.PrintImage(buffer, false, false, new Decimal?());
                }
            }
            if (!string.IsNullOrWhiteSpace(detail.Product.HazmatNSFMessage))
                this.printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, detail.Product.HazmatNSFMessage);
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintNSF - END", true);
        }

        /// <summary>
        /// PrintPrePay
        /// </summary>
        /// <param name="detail"></param>
        private void PrintPrePay(TransactionInvoiceDetail detail)
        {
            // Lines that are not prepayments print nothing and write no log entries.
            if (detail.Type != LineItemType.Prepayment)
                return;
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintPrePay - START", true);
            // Remaining credit is PrePayQuantityAvailable plus this line's Quantity, so 10 and -3
            // print as 7, formatted with the product's quantity format.
            this.printer.Print(Printer.Font.A, Printer.Justification.Left, "Remaining Credit: " + (detail.PrePayQuantityAvailable + detail.Quantity).ToQuantityString(detail.Product));
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintPrePay - END", true);
        }

        /// <summary>
        /// PrintReadings
        /// </summary>
        /// <param name="detail"></param>
        private void PrintReadings(TransactionInvoiceDetail detail)
        {
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintReadings - START", true);
            // Readings print only when PrintReadings is on and at least one of the two readings is
            // non-zero.
            if (DataAccess.HandheldClassSettings.PrintReadings && (!detail.BeginningReadings.Equals(Decimal.Zero) || !detail.EndingReadings.Equals(Decimal.Zero)))
            {
                // Both labels are right-aligned to 17 characters, the length of "Beginning
                // Reading", so the two colons line up; values are padded to 6.
                this.printer.Print(Printer.Font.A, Printer.Justification.Left, "Beginning Reading".PadLeft(17) + ": " + detail.BeginningReadings.ToString().PadLeft(6));
                this.printer.Print(Printer.Font.A, Printer.Justification.Left, "Ending Reading".PadLeft(17) + ": " + detail.EndingReadings.ToString().PadLeft(6));
            }
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintReadings - END", true);
        }

        /// <summary>
        /// PrintPostReceiptDocument
        /// </summary>
        private void PrintPostReceiptDocument()
        {
            // When PrintPostReceiptDocument is on, prints the messages of type Printed and then,
            // when one is stored, the driver's post-receipt signature image.
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintPostReceiptDocument - START", true);
            if (DataAccess.HandheldClassSettings.PrintPostReceiptDocument)
            {
                this.printer.NewLine();
                this.PrintMessages(InvoiceMessageType.Printed, false);
                this.printer.NewLine();
                if (DataAccess.TodaysRouteSettings.SignaturePostReceipt != null)
                {
                    this.printer.Print(Printer.Font.B, Printer.Justification.Left, "    Driver's Signature:");
                    this.printer.PrintImage(DataAccess.TodaysRouteSettings.SignaturePostReceipt, false, false, new Decimal?());
                }
            }
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintPostReceiptDocument - END", true);
        }

        /// <summary>
        /// PrintMangoSurveyTransactions
        /// </summary>
        private void PrintMangoSurveyTransactions()
        {
            // Prints every survey recorded on any stop whose header has questions marked to print
            // Always or on the Invoice.
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintPostReceiptDocument - START", true);
            foreach (InvoiceDetailData data in this.Data)
            {
                foreach (TransactionMangoSurveyHeader transaction in data.MangoSurveys)
                {
                    // Questions are filtered by the survey header id and by print type, so surveys
                    // with only other print types produce no output.
                    List<MangoSurveyQuestion> list = DataAccess.Database.Table<MangoSurveyQuestion>().Where(d => d.MangoSurveyHeaderID == transaction.MangoSurveyHeaderID && (d.PrintType == MangoSurveyPrintType.Always || d.PrintType == MangoSurveyPrintType.Invoice)).ToList<MangoSurveyQuestion>();
                    if (list.Count<MangoSurveyQuestion>() > 0)
                    {
                        // A blank line precedes each printed survey; the header is looked up by id
                        // and prints itself with the chosen questions and the recorded answers.
                        this.printer.NewLine();
                        DataAccess.Database.Table<MangoSurveyHeader>().Where(d => d.ID == transaction.MangoSurveyHeaderID).FirstOrDefault<MangoSurveyHeader>().PrintMangoSurvey(this.printer, transaction, list, true);
                    }
                }
            }
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - PrintPostReceiptDocument - END", true);
        }

        #endregion

        #region Internal

        /// <summary>
        /// CancelPrinting
        /// </summary>
        internal void CancelPrinting()
        {
            // Does nothing when no printer has been assigned.
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - CancelPrinting", true);
            if (this.printer == null)
                return;
            this.printer.CancelPrinting();
        }

        /// <summary>
        /// LoadPrinter
        /// </summary>
        /// <param name="printingForm"></param>
        /// <returns></returns>
        internal bool LoadPrinter(object printingForm)
        {
            // Returns false when there is no printer; otherwise returns whatever ReloadSettings
            // reports.
            logging.Debug(LoggingType.PrintInvoice, "Print Invoice - LoadPrinter", true);
            bool reloaded = false;
            if (this.printer != null)
                reloaded = this.printer.ReloadSettings();
            return reloaded;
        }
        #endregion

        #region Properities

        /// <summary>
        /// Empty
        /// </summary>
        public bool Empty
        {
            get
            {
                // Starts true and turns false at the first non-zero quantity, so an invoice with
                // no stops or only zero-quantity lines counts as empty.
                bool empty = true;
                foreach (InvoiceDetailData data in this.Data)
                {
                    foreach (TransactionInvoiceDetail detail in data.Details)
                    {
                        // The break below leaves only this stop's detail loop; the check after the
                        // forward-sale loop then stops the outer loop.
                        if (!(detail.Quantity == Decimal.Zero))
                        {
                            empty = false;
                            break;
                        }
                    }
                    // Forward-sale details count toward the result only for FutureOrder sales; for
                    // other sale types their quantities are ignored.
                    if (this.Header.SaleType == SelviZa.Common.DataLayer.Data.TransactionType.FutureOrder)
                    {
                        foreach (TransactionInvoiceDetail forwardSaleDetail in data.ForwardSaleDetails)
                        {
                            if (!(forwardSaleDetail.Quantity == Decimal.Zero))
                            {
                                empty = false;
                                break;
                            }
                        }
                    }
                    if (!empty)
                        break;
                }
                return empty;
            }
        }

        /// <summary>
        /// Index into AllSaleDetails of the first line that needs production batch codes and still
        /// has a batch quantity to assign, or -1 when none does.
        /// </summary>
        public int ProductionBatchNumberDetailIndex
        {
            get
            {
                int detailIndex = -1;
                List<TransactionInvoiceDetail> details = this.AllSaleDetails;
                // The loop stops as soon as detailIndex is set, so the first matching line wins.
                for (int index = 0; detailIndex < 0 && index < details.Count; ++index)
                {
                    // Reset for each line; stays zero when the product has no relation product.
                    Decimal d = new Decimal();
                    Product relatedProduct = details[index].Product.GetRelationProduct();
                    if (relatedProduct != null)
                    {
                        // For a line with a relation product, d adds the quantities of every sale
                        // line with the related product's code, read from QuickEntryInvoice's
                        // customer invoice rather than this one.
                        List<TransactionInvoiceDetail> relatedCodeDetails = QuickEntryInvoice.Instance.CustomerInvoice.AllSaleDetails.FindAll(find => find.ProductCode == relatedProduct.Code).ToList<TransactionInvoiceDetail>();
                        foreach (TransactionInvoiceDetail detail in relatedCodeDetails)
                            d += detail.Quantity;
                        // It then adds BatchQuantityRemaining from every line with this line's own
                        // code, so a line with 0 remaining but 2 units of related product sums to
                        // 2 and is chosen.
                        List<TransactionInvoiceDetail> sameCodeDetails = QuickEntryInvoice.Instance.CustomerInvoice.AllSaleDetails.FindAll(find => find.ProductCode == details[index].ProductCode).ToList<TransactionInvoiceDetail>();
                        foreach (TransactionInvoiceDetail detail in sameCodeDetails)
                            d += detail.BatchQuantityRemaining;
                    }
                    // A line is chosen when it requires batch codes and its own remaining quantity
                    // plus d is non-zero, whether positive or negative.
                    if (details[index].RequiresProductionBatchCodes && details[index].BatchQuantityRemaining + d != Decimal.Zero)
                        detailIndex = index;
                }
                return detailIndex;
            }
        }

        /// <summary>
        /// False whenever batch numbers are kept at truck level; otherwise true exactly when some
        /// sale line still needs production batch codes.
        /// </summary>
        public bool NeedProductionBatchNumbers
        {
            get
            {
                return !DataAccess.HandheldClassSettings.TruckLevelBatchNumbers && this.ProductionBatchNumberDetailIndex >= 0;
            }
        }
        #endregion
    }
}
