/*
 * Keeps one static ticket session for a hauling stop and prints its ticket. Create builds the
 * AxonData for a customer stop, sets up the shared quick-entry invoice and clears the gauge-entry
 * and printed flags. PrintWellTicket and PrintRerouteTicket pick a copy mode and start an invoice
 * print. Print, given a printer, writes the ticket sections in a fixed order from Data, the
 * quick-entry invoice header and today's route settings. Save stores the transaction under an
 * invoice header GUID when the branch enables the module, and ReloadAxonData rebuilds Data and the
 * flags from a stored transaction. All state is static, so Create must run before the other
 * members, which read or assign through Data.
 */
using System;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.BusinessLayer;

namespace SelviZa.Common.BusinessLayer
{
    /// <summary>
    /// Only one ticket session exists at a time, because every field is static and each Create
    /// replaces the last one.
    /// </summary>
    public static class Axon
    {
        #region Fields

        /// <summary>
        /// The current ticket's data; every printing helper reads from it, so it is null until
        /// Create runs and is replaced on each Create.
        /// </summary>
        public static AxonData Data;

        /// <summary>
        /// Set by Print so the private Print helpers can share it without a parameter; it keeps the
        /// last printer passed, even a null one.
        /// </summary>
        private static SelviZa.BusinessLayer.Printer printer;

        /// <summary>
        /// Create sets all six gauge flags to false, and ReloadAxonData sets each one to whether
        /// its stored reading is above zero.
        /// </summary>
        public static bool EnteredStartGauge1 { get; set; }

        public static bool EnteredStartGauge2 { get; set; }

        public static bool EnteredStartGauge3 { get; set; }

        public static bool EnteredFinalGauge1 { get; set; }

        public static bool EnteredFinalGauge2 { get; set; }

        public static bool EnteredFinalGauge3 { get; set; }

        /// <summary>
        /// PrintScale prints water and sediment only when this is true; Create does not reset it,
        /// so it keeps its last value until something sets it.
        /// </summary>
        public static bool EnteredBSW { get; set; }

        /// <summary>
        /// Becomes true after a print request or a reload; only this class can set it.
        /// </summary>
        public static bool TicketPrinted { get; private set; }

        /// <summary>
        /// Well-copy mode. PrintWellTicket and PrintRerouteTicket each set one mode and clear the
        /// other, so at most one is true through those paths, and Save clears both.
        /// </summary>
        public static bool WellTicket { get; private set; }

        /// <summary>
        /// Re-route copy mode; like WellTicket, it hides the scale, customer signature and scale
        /// ticket sections and changes the date, invoice number and residue box.
        /// </summary>
        public static bool RerouteTicket { get; private set; }
        #endregion

        #region Public
        /// <summary>
        /// Starts a new ticket for the stop and returns the same AxonData object that Data now
        /// holds.
        /// </summary>
        public static AxonData Create(long customerStopID, object parent)
        {
            Data = new AxonData(customerStopID);

            // The quick-entry invoice built here supplies CustomerInvoice.Header, which
            // PrintCustomerSignature and PrintInvoiceNumber read later.
            DataLayer.Data.QuickEntryInvoice.Instance.Create(parent, null, Data.Customer, Data.CustomerStop);

            // WellTicket, RerouteTicket and EnteredBSW are left unchanged here; only the gauge and
            // printed flags are reset.
            EnteredStartGauge1 = false;
            EnteredStartGauge2 = false;
            EnteredStartGauge3 = false;
            EnteredFinalGauge1 = false;
            EnteredFinalGauge2 = false;
            EnteredFinalGauge3 = false;
            TicketPrinted = false;

            return Data;
        }

        /// <summary>
        /// Prints a well copy; the mode is set before the invoice is created, so it is already in
        /// place for anything that reads it during InitializePrint.
        /// </summary>
        internal static void PrintWellTicket(object parent)
        {
            WellTicket = true;
            RerouteTicket = false;

            Invoice invoice = new Invoice(parent, null, Data.Customer, Data.CustomerStop);
            invoice.InitializePrint(1, false, null);

            // This is reached only after InitializePrint returns, so a throw there leaves
            // TicketPrinted unchanged.
            TicketPrinted = true;
        }

        /// <summary>
        /// Same steps as PrintWellTicket but in re-route mode; only the flags differ.
        /// </summary>
        internal static void PrintRerouteTicket(object parent)
        {
            RerouteTicket = true;
            WellTicket = false;

            Invoice invoice = new Invoice(parent, null, Data.Customer, Data.CustomerStop);
            invoice.InitializePrint(1, false, null);

            TicketPrinted = true;
        }

        /// <summary>
        /// When the branch's AxonModule setting is off, nothing is written and the copy-mode flags
        /// stay as they were.
        /// </summary>
        internal static void Save(Guid transactionInvoiceHeaderGuid, MangoDatabase rmLiveDatabase = null)
        {
            if (DataAccess.BranchSettings.AxonModule)
            {
                // This GUID is the link ReloadAxonData later searches on, so it must be set before
                // the insert.
                Data.Transaction.TransactionInvoiceHeaderGuid = transactionInvoiceHeaderGuid;
                DataAccess.TransactionDatabase.Insert(Data.Transaction);

                // When a second database is given, the same transaction object is inserted there
                // too.
                if (rmLiveDatabase != null)
                {
                    rmLiveDatabase.Insert(Data.Transaction);
                }

                // Clearing both modes makes the next Print use the full layout.
                WellTicket = false;
                RerouteTicket = false;
            }
        }

        /// <summary>
        /// The order of the calls below is the order of sections on the ticket.
        /// </summary>
        internal static void Print(SelviZa.BusinessLayer.Printer printer, DateTime transactionDate)
        {
            // The printer is stored before the null check, so the helpers always see the printer
            // from the latest call.
            Axon.printer = printer;

            if (printer != null)
            {
                printer.PrintMessages(default(SelviZa.Data.Enum.InvoiceMessageType), Data.CustomerStop);
                PrintTransactionDate(transactionDate);
                PrintFluidHauled();
                PrintCompanyInfo();
                PrintNotes();
                PrintTransactionType();
                PrintTemperature();
                PrintGauge();
                // The scale block is printed only on a normal ticket, not on well or re-route
                // copies.
                if (!WellTicket && !RerouteTicket)
                {
                    PrintScale();
                }
                PrintExtraCharges();
                // The customer signature and scale ticket number also appear only on a normal
                // ticket.
                if (!WellTicket && !RerouteTicket)
                {
                    PrintCustomerSignature();
                    PrintScaleTicketNumber();
                }
                PrintCarrierInformation();
                PrintDriverSignature();
                PrintLoadUnloadStatement();
                PrintInvoiceNumber();

                // Eject is the last step; nothing after it belongs to this ticket.
                printer.Eject();
            }
        }
        #endregion

        #region Printing
        /// <summary>
        /// The section is skipped when there is no signature image or it has zero length;
        /// SigneeName is then read through Length, so it must not be null.
        /// </summary>
        private static void PrintCustomerSignature()
        {
            // Print customer signature
            if (DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.Header.Signature != null
                && DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.Header.Signature.Length > 0)
            {
                printer.Print(Printer.Font.A, Printer.Justification.Left, "AUTHORIZED BY");
                printer.PrintImage(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.Header.Signature);
                if (DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.Header.SigneeName.Length > 0)
                {
                    printer.Print(Printer.Font.A, Printer.Justification.Left,
                        "Name:  " + DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.Header.SigneeName);
                }
            }
        }

        /// <summary>
        /// Copies and headers with a blank invoice number take Invoice.GetNextInvoiceNumber(false);
        /// otherwise the header's own number is used.
        /// </summary>
        private static void PrintInvoiceNumber()
        {
            string invoiceNumber;
            if (WellTicket || RerouteTicket || string.IsNullOrWhiteSpace(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber))
            {
                invoiceNumber = Invoice.GetNextInvoiceNumber(false);
            }
            else
            {
                invoiceNumber = DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber;
            }

            // Invoice / Ticket #
            printer.NewLine();
            // Pads to six digits with zeros, for example "42" prints as TICKET # F000042; a number
            // longer than six characters prints whole.
            printer.Print(Printer.Font.N, Printer.Justification.Center, "TICKET # F" + invoiceNumber.PadLeft(6, '0'));

            // Copies get a large label under the number naming which copy it is.
            if (WellTicket || RerouteTicket)
            {
                printer.NewLine();
                printer.NewLine();
                printer.Print(Printer.Font.E, Printer.Justification.Center, WellTicket ? "WELL COPY" : "RE-ROUTE COPY");
                printer.NewLine();
            }
        }

        /// <summary>
        /// The 24 hour number printed here comes from the customer's Phone field.
        /// </summary>
        private static void PrintEmergencyNumber()
        {
            String emergencyContactPhone = Data.Customer.Phone;

            printer.Print(Printer.Font.B, Printer.Justification.Center, "24 HOUR NUMBER " + emergencyContactPhone);
        }

        /// <summary>
        /// The two statements wrap to the paper width; the stop's contact name follows them,
        /// centred.
        /// </summary>
        private static void PrintLoadUnloadStatement()
        {
            printer.PrintWrap(Printer.Font.Q, Printer.Justification.Left, "[X] I have reviewed the Pinecrest Haulage Co. loading & unloading procedures");

            printer.NewLine();
            printer.PrintWrap(Printer.Font.Q, Printer.Justification.Left, "I hereby declare that the contents of this consignment are fully and accurately described above by the proper shipping name, are properly classified and packaged, have dangerous goods safety marks properly affixed or displayed on them, and are in all respects in proper condition for transport according to the Transportation of Dangerous Goods Regulations.");

            printer.Print(Printer.Font.A, Printer.Justification.Center, Data.CustomerStop.ContactName);
            printer.NewLine();
        }

        /// <summary>
        /// Prints only when the handheld class requires a post-receipt signature and today's route
        /// holds a non-empty image; the driver is looked up by ID each time.
        /// </summary>
        private static void PrintDriverSignature()
        {
            if (DataAccess.HandheldClassSettings.PostReceiptSignatureRequired)
            {
                if (DataAccess.TodaysRouteSettings.SignaturePostReceipt != null
                && DataAccess.TodaysRouteSettings.SignaturePostReceipt.Length > 0)
                {
                    Employee employee = Employee.Get(DataAccess.TodaysRouteSettings.DriverEmployeeID);
                    // Driver Signature
                    printer.NewLine();
                    printer.Print(Printer.Font.A, Printer.Justification.Left, "DRIVER'S SIGNATURE  (" + employee.Name + ")");
                    printer.PrintImage(DataAccess.TodaysRouteSettings.SignaturePostReceipt);
                    printer.NewLine();
                }
            }
        }

        /// <summary>
        /// Carrier name comes from the route's driver employee record, fetched again here rather
        /// than shared with PrintDriverSignature.
        /// </summary>
        private static void PrintCarrierInformation()
        {
            Employee employee = Employee.Get(DataAccess.TodaysRouteSettings.DriverEmployeeID);

            printer.Print(Printer.Font.A, Printer.Justification.Left, "CARRIER NAME  " + employee.CarrierName);

            // Only the truck number is trimmed; the trailer number is used as stored.
            string truckNumber = "UNIT # " + DataAccess.TodaysRouteSettings.TruckNumber.Trim();
            string trailerNumber = "TRAILER # " + DataAccess.TodaysRouteSettings.TrailerNumber;
            // With 40 characters per line, "UNIT # 12" (9) and "TRAILER # 7" (11) give 21, which
            // is less than 40, so the trailer text is padded left to 31 and ends at the right
            // margin; longer pairs wrap with a dash between them.
            if ((truckNumber.Length + trailerNumber.Length + 1) < printer.GetCharactersPerLine(Printer.Font.A))
            {
                printer.Print(Printer.Font.A, Printer.Justification.Left,
                    truckNumber + trailerNumber.PadLeft(printer.GetCharactersPerLine(Printer.Font.A) - (truckNumber.Length + trailerNumber.Length)));
            }
            else
            {
                printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, truckNumber + " - " + trailerNumber);
            }
        }

        /// <summary>
        /// A zero or negative scale ticket number prints nothing.
        /// </summary>
        private static void PrintScaleTicketNumber()
        {
            // Scale ticket number
            if (Data.Transaction.ScaleTicketNumber > 0)
            {
                printer.Print(Printer.Font.B, Printer.Justification.Left,
                    "SCALE TICKET # " + Data.Transaction.ScaleTicketNumber.ToString());
                printer.NewLine();
            }
        }

        /// <summary>
        /// The HOURLY box is ticked when any of the three charged times is above zero, and a total
        /// line appears only when at least two are above zero.
        /// </summary>
        private static void PrintExtraCharges()
        {
            bool printNumbers = Data.Transaction.TimeCharged1 > 0 || Data.Transaction.TimeCharged2 > 0 || Data.Transaction.TimeCharged3 > 0;
            // For charged times 1.5 and 0.75 with the third at 0, two are positive, so printTotal
            // is true and the total prints as 2.25.
            bool printTotal = (Data.Transaction.TimeCharged1 > 0 && Data.Transaction.TimeCharged2 > 0) ||
                              (Data.Transaction.TimeCharged1 > 0 && Data.Transaction.TimeCharged3 > 0) ||
                              (Data.Transaction.TimeCharged2 > 0 && Data.Transaction.TimeCharged3 > 0) ? true : false;

            printer.NewLine();
            printer.Print(Printer.Font.A, Printer.Justification.Left,
                "EXTRA CHARGES    [" + (Data.Transaction.BFL ? "X" : " ") + "]BFL     [" +
                (Data.Transaction.RB ? "X" : " ") + "]RB    [" + (printNumbers ? "X" : " ") + "]HOURLY");

            // Row detail appears only when some time is charged; inside that, a row also prints
            // with a zero charge if both its start and end times are set.
            if (printNumbers)
            {
                printer.NewLine();
                if (Data.Transaction.TimeCharged1 > 0 || (Data.Transaction.WaitTimeStart1 != null && Data.Transaction.WaitTimeEnd1 != null))
                {
                    // A missing start or end time is replaced by five spaces, the width of HH:mm,
                    // so the END column stays aligned.
                    printer.Print(Printer.Font.A, Printer.Justification.Left,
                        "START " + (Data.Transaction.WaitTimeStart1 != null ? Data.Transaction.WaitTimeStart1.Value.ToString("HH:mm") : "".PadRight(5)) +
                        "   END " + (Data.Transaction.WaitTimeEnd1 != null ? Data.Transaction.WaitTimeEnd1.Value.ToString("HH:mm") : "".PadRight(5)), false);
                    // With a total, each row uses Font A and only the total uses Font B; without
                    // one, the single charged row's time uses Font B.
                    printer.Print(printTotal ? Printer.Font.A : Printer.Font.B, Printer.Justification.Left,
                        "   TIME CHARGED  " + Data.Transaction.TimeCharged1.ToString("N2"));
                }
                if (Data.Transaction.TimeCharged2 > 0 || (Data.Transaction.WaitTimeStart2 != null && Data.Transaction.WaitTimeEnd2 != null))
                {
                    printer.Print(Printer.Font.A, Printer.Justification.Left,
                        "START " + (Data.Transaction.WaitTimeStart2 != null ? Data.Transaction.WaitTimeStart2.Value.ToString("HH:mm") : "".PadRight(5)) +
                        "   END " + (Data.Transaction.WaitTimeEnd2 != null ? Data.Transaction.WaitTimeEnd2.Value.ToString("HH:mm") : "".PadRight(5)), false);
                    printer.Print(printTotal ? Printer.Font.A : Printer.Font.B, Printer.Justification.Left,
                        "   TIME CHARGED  " + Data.Transaction.TimeCharged2.ToString("N2"));
                }
                if (Data.Transaction.TimeCharged3 > 0 || (Data.Transaction.WaitTimeStart3 != null && Data.Transaction.WaitTimeEnd3 != null))
                {
                    printer.Print(Printer.Font.A, Printer.Justification.Left,
                        "START " + (Data.Transaction.WaitTimeStart3 != null ? Data.Transaction.WaitTimeStart3.Value.ToString("HH:mm") : "".PadRight(5)) +
                        "   END " + (Data.Transaction.WaitTimeEnd3 != null ? Data.Transaction.WaitTimeEnd3.Value.ToString("HH:mm") : "".PadRight(5)), false);
                    printer.Print(printTotal ? Printer.Font.A : Printer.Font.B, Printer.Justification.Left,
                        "   TIME CHARGED  " + Data.Transaction.TimeCharged3.ToString("N2"));
                }

                if (printTotal)
                {
                    printer.Print(Printer.Font.B, Printer.Justification.Left,
                        "                          TOTAL CHARGED " + (Data.Transaction.TimeCharged1 + Data.Transaction.TimeCharged2 + Data.Transaction.TimeCharged3).ToString("N2"));
                }
            }
        }

        /// <summary>
        /// Gross and tare columns are ten wide and stay blank unless the scale type is Scale.
        /// </summary>
        private static void PrintScale()
        {
            int columnWidth = 10;

            string gross = "".PadLeft(columnWidth);
            string tare = "".PadLeft(columnWidth);
            string bsw = "".PadLeft(12);
            string volume;


            printer.NewLine();
            if (Data.Transaction.ScaleType == AxonScaleType.Scale)
            {
                // A gross weight of 30000 gives "30000 kgs" padded right to ten characters.
                gross = (Data.Transaction.WeightGross.ToString() + " kgs").PadRight(columnWidth);
                tare = (Data.Transaction.WeightTare.ToString() + " kgs").PadRight(columnWidth);
            }

            printer.Print(Printer.Font.A, Printer.Justification.Left, "GROSS  " + gross + "  TARE  " + tare);

            if (EnteredBSW)
            {
                // Water 0.5 and sediment 0.2 format as 0.5[0.2], padded right to twelve
                // characters; when EnteredBSW is false the column stays twelve blanks.
                bsw = (Data.Transaction.Water.ToString("N1") + "[" + Data.Transaction.BottomSediment.ToString("N1") + "]").PadRight(12);
            }
            // Net is the metered volume for Meter, GaugeTotal for Gauge, and gross minus tare in
            // kilograms for any other type, so 30000 and 12000 give 18000 kgs.
            if (Data.Transaction.ScaleType == SelviZa.Common.DataLayer.Data.AxonScaleType.Meter)
            {
                volume = Data.Transaction.Volume.ToString("N2") + " m3";
            }
            else if (Data.Transaction.ScaleType == SelviZa.Common.DataLayer.Data.AxonScaleType.Gauge)
            {
                volume = Data.Transaction.GaugeTotal.ToString() + " m3";
            }
            else
            {
                volume = (Data.Transaction.WeightGross - Data.Transaction.WeightTare).ToString() + " kgs";
            }
            printer.Print(Printer.Font.A, Printer.Justification.Left, "BS&W   " + bsw + "NET   " + volume.PadRight(10));
        }

        /// <summary>
        /// Fills a three-tank table; a tank's column gets values only when its start or final
        /// reading is non-zero.
        /// </summary>
        private static void PrintGauge()
        {
            int columnWidth = 9;

            string start1 = "".PadLeft(6);
            string start2 = "".PadLeft(6);
            string start3 = "".PadLeft(6);
            string final1 = "".PadLeft(6);
            string final2 = "".PadLeft(6);
            string final3 = "".PadLeft(6);
            string fluid1 = "".PadLeft(6);
            string fluid2 = "".PadLeft(6);
            string fluid3 = "".PadLeft(6);
            if (Data.Transaction.GaugeStart1 != 0 || Data.Transaction.GaugeFinal1 != 0)
            {
                start1 = (Data.Transaction.GaugeStart1.ToString() + " m3").PadLeft(columnWidth);
                final1 = (Data.Transaction.GaugeFinal1.ToString() + " m3").PadLeft(columnWidth);
                // Gross fluid is start minus final, so a start of 30 and final of 5 give 25 m3
                // padded left to nine; on a no-load ticket it prints 0 m3.
                fluid1 = ((Data.Transaction.NoLoad ? 0 : Data.Transaction.GaugeStart1 - Data.Transaction.GaugeFinal1).ToString() + " m3").PadLeft(columnWidth);
            }
            if (Data.Transaction.GaugeStart2 != 0 || Data.Transaction.GaugeFinal2 != 0)
            {
                start2 = (Data.Transaction.GaugeStart2.ToString() + " m3").PadLeft(columnWidth);
                final2 = (Data.Transaction.GaugeFinal2.ToString() + " m3").PadLeft(columnWidth);
                fluid2 = ((Data.Transaction.NoLoad ? 0 : Data.Transaction.GaugeStart2 - Data.Transaction.GaugeFinal2).ToString() + " m3").PadLeft(columnWidth);
            }
            if (Data.Transaction.GaugeStart3 != 0 || Data.Transaction.GaugeFinal3 != 0)
            {
                start3 = (Data.Transaction.GaugeStart3.ToString() + " m3").PadLeft(columnWidth);
                final3 = (Data.Transaction.GaugeFinal3.ToString() + " m3").PadLeft(columnWidth);
                fluid3 = ((Data.Transaction.NoLoad ? 0 : Data.Transaction.GaugeStart3 - Data.Transaction.GaugeFinal3).ToString() + " m3").PadLeft(columnWidth);
            }

            printer.Print(Printer.Font.A, Printer.Justification.Left, "               TANK 1     TANK 2     TANK 3");
            printer.Print(Printer.Font.A, Printer.Justification.Left, "      Start  " + start1 + "  " + start2 + "  " + start3);
            printer.Print(Printer.Font.A, Printer.Justification.Left, "      Final  " + final1 + "  " + final2 + "  " + final3);
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Gross Fluid  " + fluid1 + "  " + fluid2 + "  " + fluid3);
            // Total Gross prints the stored GaugeTotal as it is; it is not summed from the tank
            // columns above.
            printer.Print(Printer.Font.B, Printer.Justification.Left, "Total Gross  " + (Data.Transaction.GaugeTotal.ToString() + " m3").PadLeft(columnWidth));
        }

        private static void PrintTemperature()
        {
            // The temperature is printed with its default ToString format and a C suffix.
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Tank Temperature  " + Data.Transaction.Temperature.ToString() + "C");
        }

        /// <summary>
        /// NoLoad takes priority over the transaction type; types other than the re-route and
        /// transfer ones print no banner.
        /// </summary>
        private static void PrintTransactionType()
        {
            string noteText = "";

            // Both re-route types share one banner, so the ticket does not tell ReRoute from
            // ReRouteTransfer here.
            if (Data.Transaction.NoLoad)
            {
                noteText = "NO LOAD";
            }
            else
            {
                switch (Data.Transaction.TransactionType)
                {
                    case AxonTransactionType.ReRoute:
                    case AxonTransactionType.ReRouteTransfer:
                        noteText = "RE-ROUTE";
                        break;

                    case AxonTransactionType.Transfer:
                        noteText = "TRANSFER";
                        break;
                }
            }

            if (noteText.Length > 0)
            {
                printer.Print(Printer.Font.F, Printer.Justification.Center, noteText);
                printer.NewLine();
            }
        }

        /// <summary>
        /// The job description reads Hauled Oil only when ProductCode is exactly "100"; any other
        /// code prints Hauled Water.
        /// </summary>
        private static void PrintNotes()
        {
            // Material being hauled
            printer.Print(Printer.Font.A, Printer.Justification.Left, "JOB DESCRIPTION: " +
                (Data.Transaction.ProductCode.Equals("100") ? "Hauled Oil" : "Hauled Water"));

            //Hazard / Control
            PrintHazardAndControl();

            // Tracks whether the Ticket Notes label is already printed, so the unload note does
            // not repeat it.
            bool notesPrinted = false;
            //Print note
            if (Data.Transaction.Notes.Length > 0)
            {
                printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, "Ticket Notes: " + Data.Transaction.Notes.Trim());
                notesPrinted = true;
            }
            // The unload location note is added only for types other than Transfer and
            // ReRouteTransfer, and only when an unload location is loaded and its note is
            // non-empty.
            if ((Data.Transaction.TransactionType != AxonTransactionType.Transfer &&
                Data.Transaction.TransactionType != AxonTransactionType.ReRouteTransfer) && Data.UnloadLocation != null
                && Data.UnloadLocation.Note.Length > 0)
            {
                printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, (notesPrinted ? "" : "Ticket Notes: ") + Data.UnloadLocation.Note.Trim());
            }

            printer.NewLine();
        }

        /// <summary>
        /// Prints the customer block and then the route: origin, destination, and a re-route line
        /// when the type calls for it.
        /// </summary>
        private static void PrintCompanyInfo()
        {
            // Company
            printer.Print(Printer.Font.B, Printer.Justification.Center, "OIL COMPANY: " + Data.Customer.Name);

            //Company Address
            printer.Print(Printer.Font.A, Printer.Justification.Center, Data.Customer.Address1 + Data.Customer.Address2);

            //Emergency
            PrintEmergencyNumber();

            printer.NewLine();

            //Origin
            printer.Print(Printer.Font.B, Printer.Justification.Left, "Origin: " + Data.Location.LoadAt);

            //Destination
            if ((Data.Transaction.TransactionType == AxonTransactionType.Transfer) ||
                (Data.Transaction.TransactionType == AxonTransactionType.ReRoute && Data.UnloadLocation == null && Data.TransferLocation != null))
            {
                // Transfer tickets, and ReRoute tickets with no unload location but a transfer
                // location, show the transfer location instead of a destination.
                printer.Print(Printer.Font.A, Printer.Justification.Left, "TRANSFER TO: " + Data.TransferLocation.LoadAt);
            }
            else
            {
                // When Data has no unload location but the transaction names one, it is looked up
                // here and kept in Data, so PrintNotes, which runs next, sees it too.
                if (Data.UnloadLocation == null && !string.IsNullOrWhiteSpace(Data.Transaction.UnloadLocationId))
                {
                    Data.UnloadLocation = DataAccess.Database.Find<AxonUnloadLocation>(data => data.LocationId == Data.Transaction.UnloadLocationId);
                }
                printer.Print(Printer.Font.B, Printer.Justification.Left, "Destination: " + Data.UnloadLocation.UnloadAt);

            }
            // The re-route line is left off well copies but still printed on re-route copies and
            // normal tickets.
            if (!WellTicket && Data.Transaction.TransactionType == AxonTransactionType.ReRoute)
            {
                printer.Print(Printer.Font.A, Printer.Justification.Left, "RE-ROUTE:    " + Data.ReRouteLocation.UnloadAt);
            }
            else if (!WellTicket && Data.Transaction.TransactionType == AxonTransactionType.ReRouteTransfer)
            {
                printer.Print(Printer.Font.A, Printer.Justification.Left, "RE-ROUTE:    " + Data.TransferLocation.LoadAt);
            }
        }

        /// <summary>
        /// Hazard and control text wrap to the paper width, with a blank line before and after.
        /// </summary>
        private static void PrintHazardAndControl()
        {
            printer.NewLine();
            printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, "Hazard: " + Data.Transaction.Hazard);
            printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, "Control: " + Data.Transaction.Control);
            printer.NewLine();
        }

        /// <summary>
        /// Prints the fluid description selected by the transaction's UN number string, then the
        /// packing group and a second, shorter description.
        /// </summary>
        private static void PrintFluidHauled()
        {
            // The Produced Water box gets an X when ProductCode is not "100".
            bool water = Data.Transaction.ProductCode.Equals("100");

            string line1 = "";
            string line2 = "";
            string line3 = "";
            string line4 = "";

            printer.Print(Printer.Font.A, Printer.Justification.Center, "FLUID HAULED");

            // The UN line, packing group row and second description are all skipped when UNNumber
            // is "None".
            if (!Data.Transaction.UNNumber.Equals("None"))
                printer.Print(Printer.Font.B, Printer.Justification.Left, "UN " + Data.Transaction.UNNumber);

            // Matching is on the exact string; a value not listed leaves line1 and line2 empty,
            // and they still print as blank lines.
            switch (Data.Transaction.UNNumber)
            {
                case "1267":
                    line1 = "[X] Petroleum Crude Oil       [" + (water ? " " : "X") + "] Produced Water";
                    line2 = "    Class 3";
                    line3 = "";

                    break;

                case "1268":
                    line1 = "[X] Petroleum Distillates,    [" + (water ? " " : "X") + "] Produced Water";
                    line2 = "    N.O.S.";
                    line3 = "    Class 3";

                    break;

                case "3494":
                    line1 = "[X] Petroleum Sour Crude Oil, [" + (water ? " " : "X") + "] Produced Water";
                    line2 = "    Flammable, Toxic";
                    line3 = "    Class 3 (6.1)";

                    break;

                case "3256":
                    line1 = "[X] Elevated Temperature Liquid";
                    line2 = "    Flammable, N.O.S. (Petroleum Crude Oil)";
                    line3 = "    Class 3";
                    line4 = "  [" + (water ? " " : "X") + "] Produced Water";

                    break;

                case "3266":
                    line1 = "    Corrosive Liquid, Basic, Inorganic, N.O.S";
                    line2 = "    (Sodium Hydroxide)";
                    line3 = "    Class 8";

                    break;

                case "1267 (Sour)":
                    line1 = "[X] Petroleum Crude Oil, [" + (water ? " " : "X") + "] Produced Water";
                    line2 = "    Class 3";
                    line3 = "";

                    break;

                case "None":
                    line1 = "[X] Petroleum Crude Oil, [" + (water ? " " : "X") + "] Produced Water";
                    line2 = "    (Not Regulated)";
                    line3 = "";

                    break;
            }

            printer.Print(Printer.Font.A, Printer.Justification.Left, line1);
            printer.Print(Printer.Font.A, Printer.Justification.Left, line2);
            if (line3.Length > 0)
                printer.Print(Printer.Font.A, Printer.Justification.Left, line3);
            if (line4.Length > 0)
                printer.Print(Printer.Font.A, Printer.Justification.Left, line4);

            // Packing group 1, 2 or 3 ticks its box; any other value leaves all three boxes empty.
            if (!Data.Transaction.UNNumber.Equals("None"))
            {
                printer.Print(Printer.Font.A, Printer.Justification.Left,
                "Packing Group  [" + (Data.Transaction.PackingGroup == 1 ? "X" :
                " ") + "] I    [" + (Data.Transaction.PackingGroup == 2 ? "X" : " ") + "] II   [" + (Data.Transaction.PackingGroup == 3 ? "X" : " ") + "] III");

                // line1 and line3 are cleared so only the cases that set them print those lines
                // again; every listed case assigns line2, and an unlisted one leaves it empty from
                // the first switch.
                line1 = "";
                line3 = "";

                switch (Data.Transaction.UNNumber)
                {
                    case "1267":
                        line2 = "    Petroleum Crude Oil";
                        break;

                    case "1268":
                        line2 = "    Petroleum Distillates, N.O.S.";
                        break;

                    case "3494":
                        line2 = "    Petroleum Sour Crude Oil,";
                        line3 = "    Flammable, Toxic";
                        break;

                    case "3256":
                        line1 = "    Elevated Temperature Liquid";
                        line2 = "    Flammable, N.O.S. (Petroleum Crude Oil)";
                        line3 = "";
                        break;

                    case "3266":
                        line2 = "    Corrosive Liquid, Basic, Inorganic, N.O.S.";
                        break;

                    case "1267 (Sour)":
                        line2 = "    Petroleum Crude Oil";
                        line3 = "    Toxic Inhalation Hazard";
                        break;
                }
            }

            // The residue box is ticked only on a normal ticket and left empty on both copies.
            printer.Print(Printer.Font.A, Printer.Justification.Left, "[" + ((WellTicket || RerouteTicket) ? " " : "X") + "] Residue Last Contained (Empty Container)");

            if (!Data.Transaction.UNNumber.Equals("None"))
            {
                if (line1.Length > 0)
                    printer.Print(Printer.Font.A, Printer.Justification.Left, line1);

                printer.Print(Printer.Font.A, Printer.Justification.Left, line2);

                if (line3.Length > 0)
                    printer.Print(Printer.Font.A, Printer.Justification.Left, line3);
            }

            printer.NewLine();
        }

        /// <summary>
        /// Copies print the current time instead of the transaction date, using a 12-hour clock
        /// with an AM or PM designator.
        /// </summary>
        private static void PrintTransactionDate(DateTime transactionDate)
        {
            // Transaction date
            DateTime prtDate = transactionDate;
            if (WellTicket || RerouteTicket)
            {
                prtDate = Utilities.DateHelper.CurrentTime;
            }

            printer.Print(Printer.Font.A, Printer.Justification.Left, prtDate.ToString("ddd, MMM dd yyyy, hh:mm tt"));
        }
        #endregion

        /// <summary>
        /// Restores a ticket for reprinting; Data must already exist, because this assigns into it
        /// rather than creating it.
        /// </summary>
        internal static void ReloadAxonData(Invoice invoice)
        {
            // Finds the transaction through the invoice header GUID that Save stored on it.
            Data.Transaction = DataAccess.TransactionDatabase.Find<TransactionAxon>(data => data.TransactionInvoiceHeaderGuid == invoice.Header.GUID);
            Data.CustomerStopID = invoice.PrimaryStop.CustomerStop.ID;
            Data.Location = AxonLocation.Get(Data.Transaction.LocationId);
            Data.ReRouteLocation = AxonUnloadLocation.Get(Data.Transaction.ReRouteLocationId);
            Data.TransferLocation = AxonLocation.Get(Data.Transaction.TransferLocationId);
            // Each location is fetched again by its ID from the restored transaction.
            Data.UnloadLocation = AxonUnloadLocation.Get(Data.Transaction.UnloadLocationId);

            // The copy modes are left as they were; only the printed flag and the entry flags are
            // rebuilt.
            TicketPrinted = true;
            // BS&W counts as entered when either water or sediment is above zero, so a stored zero
            // for both hides that column on reprint.
            EnteredBSW = Data.Transaction.Water > 0 || Data.Transaction.BottomSediment > 0;
            EnteredStartGauge1 = Data.Transaction.GaugeStart1 > 0;
            EnteredStartGauge2 = Data.Transaction.GaugeStart2 > 0;
            EnteredStartGauge3 = Data.Transaction.GaugeStart3 > 0;
            EnteredFinalGauge1 = Data.Transaction.GaugeFinal1 > 0;
            EnteredFinalGauge2 = Data.Transaction.GaugeFinal2 > 0;
            EnteredFinalGauge3 = Data.Transaction.GaugeFinal3 > 0;
        }
    }
}
