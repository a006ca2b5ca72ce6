/*
 * Prints the header block and the customer block of an invoice or receipt on the handheld's
 * printer, as part of the Invoice class. PrintInvoiceInformation writes the document number, the
 * date and times, the driver, the route-day-stop line, and optional coordinates and truck details,
 * then a blank line. It calls PrintDriverPhone and PrintDeliveryOrderSalesRep between the driver
 * line and the route line. PrintCustomerInformation writes the account line and then either a
 * new-customer placeholder or delivery and billing address blocks, chosen by handheld settings.
 * Both read shared state (Header, Customer, PrimaryStop, the printer and the route, branch and
 * class settings), and printed lines appear in the order the Print calls are made.
 */
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using System;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Common.BusinessLayer
{
    public partial class Invoice
    {
		/// <summary>
		/// printAsReceipt only changes the heading label; forwardSalesDocument suppresses the
		/// latitude/longitude and truck lines.
		/// </summary>
		void PrintInvoiceInformation(bool printAsReceipt = false, bool forwardSalesDocument = false)
		{
			logging.Debug(LoggingType.Normal, "Print Invoice - PrintInvoiceInformation - START");

			string invoiceHeadingLabel = GetInvoiceHeadingLabel(printAsReceipt);
			// An empty setting falls back to "Driver"; the colon and space are appended so the
			// printed line reads "Driver: name".
			string driverLabel = HandheldClassSettings.DriverLabel.Length == 0 ? "Driver" : HandheldClassSettings.DriverLabel;
			driverLabel += ": ";
			// The driver may come back null; each name format below handles that case except
			// Initials, which reads the header instead.
			Employee driver = Database.Find<Employee>(TodaysRouteSettings.DriverEmployeeID);
			// The header's own number wins when set; otherwise the route's next invoice number is
			// printed, so an empty header with NextInvoiceNumber 1042 prints 1042.
			string invoiceNumber = Header.InvoiceNumber.Length > 0 ? Header.InvoiceNumber : TodaysRouteSettings.NextInvoiceNumber.ToString();
			// The delivery order number replaces the invoice number only when there is a current
			// stop, its customer stop asks for it, and the number is not blank.
			if (CurrentStop != null && CurrentStop.CustomerStop.PrintDeliveryOrderNumberInPlaceOfInvoiceNumberOnDeliveryDocument && !string.IsNullOrWhiteSpace(Header.DeliveryOrderNumber))
			{
				invoiceNumber = Header.DeliveryOrderNumber;
			}
			string driverName = "";
			switch (HandheldClassSettings.DriverNameDisplay)
			{
				case DriverNameDisplayType.Initials:
					driverName = Header.DriverInitials;
					break;
				case DriverNameDisplayType.FirstNameAndLastInitial:
					if (driver == null)
					{
						driverName = "Unknown";
					}
					else
					{
						string[] nameParts = driver.Name.Split(' ');
						// The name is split on single spaces: "First Last" prints "First L", and
						// "A B C" prints "A B". A double space leaves an empty second part, which
						// the length check catches so Substring does not throw; then only the
						// first part prints.
						driverName = (nameParts[0]) + ((nameParts.Length > 1 && (nameParts[1].Length > 0)) ? " " + nameParts[1].Substring(0, 1) : "");
					}
					break;
				default:
					driverName = driver == null ? "Unknown" : driver.Name;
					break;
			}
			// A future order only adds a log line; the printed output does not change.
			if (Header.SaleType == TransactionType.FutureOrder)
			{
				logging.Debug(LoggingType.Normal, "Print Invoice - PrintInvoiceInformation - forwardSalesDocument");
			}
			// The heading uses font B when paper saver or shopping cart mode is on, otherwise font
			// C.
			printer.Print(
				HandheldClassSettings.PaperSaver || isShoppingCart ?
					SelviZa.BusinessLayer.Printer.Font.B :
					SelviZa.BusinessLayer.Printer.Font.C
			, SelviZa.BusinessLayer.Printer.Justification.Left
			, invoiceHeadingLabel + " " + invoiceNumber);
			// MinValue marks an unset transaction date, so the current time is printed instead.
			DateTime headerDate = Header.TransactionDate == DateTime.MinValue ? DateHelper.CurrentTime : Header.TransactionDate;
			if (HandheldClassSettings.PrintStartAndStopTimesOnInvoice)
			{
				// With a print width setting of 2 the date and the arrival/departure times go on
				// two lines; any other width puts them on one line.
				if (printer.Settings.PrintWidth == 2)
				{
					printer.Print(
						SelviZa.BusinessLayer.Printer.Font.A,
						SelviZa.BusinessLayer.Printer.Justification.Left,
						headerDate.ToString("ddd, MMM dd yyyy"));
					printer.Print(
						SelviZa.BusinessLayer.Printer.Font.A,
						SelviZa.BusinessLayer.Printer.Justification.Left,
						"Arr: " + Header.StartTime.ToString("hh:mmtt") + " Dep:" + Header.TransactionDate.ToString("hh:mmtt"));
				}
				else
				{
					printer.Print(
						SelviZa.BusinessLayer.Printer.Font.A,
						SelviZa.BusinessLayer.Printer.Justification.Left,
						headerDate.ToString("ddd, MMM dd yyyy") + ", Arr: " + Header.StartTime.ToString("hh:mmtt") + " Dep:" + Header.TransactionDate.ToString("hh:mmtt"));
				}
			}
			else
			{
				// Without start and stop times, the date and time share one line.
				printer.Print(
					SelviZa.BusinessLayer.Printer.Font.A,
					SelviZa.BusinessLayer.Printer.Justification.Left,
					headerDate.ToString("ddd, MMM dd yyyy, hh:mmtt"));
			}
			logging.Debug(LoggingType.Normal, "Print Invoice - PrintInvoiceInformation - headerDate = " + headerDate.ToString("ddd, MMM dd yyyy, hh:mmtt"));
			printer.Print(
				SelviZa.BusinessLayer.Printer.Font.A,
				SelviZa.BusinessLayer.Printer.Justification.Left,
				driverLabel + driverName);
			PrintDriverPhone();
			PrintDeliveryOrderSalesRep();
			// Route code, day label and sequence number are joined by hyphens, e.g. route 12, day
			// MON, stop 7 prints "Rte-Day-Stop: 12-MON-7".
			printer.Print(
				SelviZa.BusinessLayer.Printer.Font.A,
				SelviZa.BusinessLayer.Printer.Justification.Left,
				"Rte-Day-Stop: " + TodaysRouteSettings.RouteCode + "-" + Header.DayLabel + "-" + Header.SequenceNumber);
			// Only a non-empty latitude is tested; both values are converted to decimals and
			// printed with five decimal places using the N5 format.
			if (HandheldClassSettings.PrintLongitudeAndLatitude && Header.Latitude.Length > 0 && !forwardSalesDocument)
			{
				logging.Debug(LoggingType.Normal, "Print Invoice - PrintInvoiceInformation - Lat: " + Header.Latitude.ToDecimal().ToString("N5") + " Long: " + Header.Longitude.ToDecimal().ToString("N5"));
				printer.Print(
					SelviZa.BusinessLayer.Printer.Font.A,
					SelviZa.BusinessLayer.Printer.Justification.Left,
					"Lat: " + Header.Latitude.ToDecimal().ToString("N5") + " Long: " + Header.Longitude.ToDecimal().ToString("N5"));
			}
			// The truck line lists the truck and the trailer, each only when its ID is set and the
			// record is found. The comma appears only when both are present, e.g. "Truck: T1,
			// Trailer: R2", and only the trailer gives "Trailer: R2".
			if (HandheldClassSettings.PrintTruckInformationOnInvoice && !forwardSalesDocument)
			{
				string truckLine = "";
				if (TodaysRouteSettings.TruckID.HasValue)
				{
					var t = Database.Find<Truck>(TodaysRouteSettings.TruckID.Value);
					if (t != null)
					{
						truckLine += "Truck: " + t.Code;
					}
				}
				if (TodaysRouteSettings.TrailerTruckID.HasValue)
				{
					var t = Database.Find<Truck>(TodaysRouteSettings.TrailerTruckID.Value);
					if (t != null)
					{
						truckLine += (truckLine.Length > 0 ? ", " : "") + "Trailer: " + t.Code;
					}
				}
				if (truckLine.Length > 0)
				{
					logging.Debug(LoggingType.Normal, "Print Invoice - PrintInvoiceInformation - truckLine: " + truckLine);
					printer.Print(
						SelviZa.BusinessLayer.Printer.Font.A,
						SelviZa.BusinessLayer.Printer.Justification.Left,
						truckLine);
				}
			}
			// The blank line separates this header from whatever is printed next.
			printer.NewLine();
			logging.Debug(LoggingType.Normal, "Print Invoice - PrintInvoiceInformation - END");
		}

		/// <summary>
		/// Prints the driver's phone only when the setting is on and the employee record is found;
		/// the lookup goes through Employee.Get rather than Database.Find.
		/// </summary>
		void PrintDriverPhone()
		{
			if (HandheldClassSettings.PrintDriverPhoneNumber)
			{
				Employee employee = Employee.Get(TodaysRouteSettings.DriverEmployeeID);
				if (employee != null)
				{
					printer.Print(
						SelviZa.BusinessLayer.Printer.Font.A,
						SelviZa.BusinessLayer.Printer.Justification.Left,
						"Phone No. " + employee.PhoneNumber);
				}
			}
		}

		/// <summary>
		/// The cash customer account gets no customer block at all, not even the log lines.
		/// </summary>
		void PrintCustomerInformation()
		{
			if (Customer.AccountNumber == HandheldClassSettings.CashCustomer)
			{
				return;
			}
			logging.Debug(LoggingType.Normal, "Print Invoice - PrintCustomerInformation - START");
			// Each empty label setting falls back to a fixed default.
			string alternateAccountNumberLabel = HandheldClassSettings.AlternateAccountNumberLabel.Length == 0 ? "Account #" : HandheldClassSettings.AlternateAccountNumberLabel;
			string billingAddressLabel = HandheldClassSettings.BillingAddressLabel.Length == 0 ? "Billing Address:" : HandheldClassSettings.BillingAddressLabel;
			string deliveryAddressLabel = HandheldClassSettings.DeliveryAddressLabel.Length == 0 ? "Delivery Address:" : HandheldClassSettings.DeliveryAddressLabel;
			string storeNumberLabel = HandheldClassSettings.StoreNumberLabel.Length == 0 ? "Store #:" : HandheldClassSettings.StoreNumberLabel;
			// The credit class comes from the QuickEntryInvoice singleton's customer, not this
			// invoice's Customer, and is read only when the setting is on.
			string creditClassDescription = HandheldClassSettings.PrintCreditClassDescription ? QuickEntryInvoice.Instance.Customer.CreditClass.Description : "";

			// A stop matching the new-customer stop ID prints a placeholder instead of account and
			// address details, unless the new customer wizard is in use.
			if (this.PrimaryStop.CustomerStop.ID == HandheldClassSettings.NewCustomerStopID && !(HandheldClassSettings.UseNewCustomerWizard))
			{
				logging.Debug(LoggingType.Normal, "Print Invoice - PrintCustomerInformation - New Customer");
				if (!string.IsNullOrWhiteSpace(Header.PurchaseOrderNumber))
				{
					printer.Print(
						SelviZa.BusinessLayer.Printer.Font.A,
						SelviZa.BusinessLayer.Printer.Justification.Left,
						Header.PurchaseOrderNumber);
				}
				// An empty line is printed between the PO number and the "New Customer" text.
				printer.Print(
					SelviZa.BusinessLayer.Printer.Font.A,
					SelviZa.BusinessLayer.Printer.Justification.Left,
					"");
				printer.Print(
					SelviZa.BusinessLayer.Printer.Font.A,
					SelviZa.BusinessLayer.Printer.Justification.Left,
					"New Customer");
			}
			else
			{
				logging.Debug(LoggingType.Normal, "Print Invoice - PrintCustomerInformation - Name: " + this.PrimaryStop.CustomerStop.Name);

				if (HandheldClassSettings.PreAccountLabel.Length > 0)
				{
					printer.Print(
						SelviZa.BusinessLayer.Printer.Font.A,
						SelviZa.BusinessLayer.Printer.Justification.Left,
						HandheldClassSettings.PreAccountLabel);
				}

				// The account line shows the additional account number when the branch setting
				// asks for it, otherwise the header's account number.
				printer.Print(
					HandheldClassSettings.PaperSaver || isShoppingCart ?
						SelviZa.BusinessLayer.Printer.Font.B :
						SelviZa.BusinessLayer.Printer.Font.C
				, SelviZa.BusinessLayer.Printer.Justification.Left
				, (alternateAccountNumberLabel.Trim() + " " + ((BranchSettings.UseAdditionalAccountNumber) ? Header.AdditionalAccountNumber : Header.AccountNumber)));

				// Trim removes the leading space when ExtraLabel is empty.
				if (BranchSettings.AddExtraToAccountNumberOnInvoice && !string.IsNullOrWhiteSpace(Customer.Extra))
				{
					printer.Print(
						HandheldClassSettings.PaperSaver || isShoppingCart ?
							SelviZa.BusinessLayer.Printer.Font.B :
							SelviZa.BusinessLayer.Printer.Font.C,
						SelviZa.BusinessLayer.Printer.Justification.Left
						, (HandheldClassSettings.ExtraLabel + " " + Customer.Extra).Trim());
				}

				if (HandheldClassSettings.PrintStoreNumber)
				{
					// Mango routes take the store number from the customer stop; others take it
					// from the customer record.
					if ((TodaysRouteSettings.IsMango ? PrimaryStop.CustomerStop.StoreNumber.Length > 0 : Customer.StoreNumber.Length > 0))
					{
						printer.Print(
							SelviZa.BusinessLayer.Printer.Font.B,
							SelviZa.BusinessLayer.Printer.Justification.Left,
							storeNumberLabel + " " + (TodaysRouteSettings.IsMango ? PrimaryStop.CustomerStop.StoreNumber : Customer.StoreNumber));
					}
				}
				// The delivery block prints for DeliveryAndBilling or DeliveryOnly; a delivery
				// order on the scheduled stop supplies its name, address and phone where they are
				// filled in.
				if (HandheldClassSettings.InvoiceAddressType == AddressType.DeliveryAndBilling || HandheldClassSettings.InvoiceAddressType == AddressType.DeliveryOnly)
				{
					bool willUseDeliveryOrderAddress = PrimaryStop.ScheduledStop != null && PrimaryStop.ScheduledStop.DeliveryOrder != null;
					if (HandheldClassSettings.InvoiceAddressType == AddressType.DeliveryAndBilling)
					{
						printer.NewLine();
						printer.Print(
						SelviZa.BusinessLayer.Printer.Font.A,
						SelviZa.BusinessLayer.Printer.Justification.Left,
						HandheldClassSettings.DeliveryAddressLabel.Length > 0 ? HandheldClassSettings.DeliveryAddressLabel : "Delivery Address:");
					}
					// Name priority: separate first and last name lines, else the delivery order
					// name, else the stop name; PrintLegalName swaps in the customer's legal name
					// for the latter two.
					if (HandheldClassSettings.PrintFirstAndLastNameOnSeparateLine)
					{
						if (!string.IsNullOrWhiteSpace(PrimaryStop.CustomerStop.FirstName))
						{
							printer.Print(
							SelviZa.BusinessLayer.Printer.Font.A,
							SelviZa.BusinessLayer.Printer.Justification.Left,
							PrimaryStop.CustomerStop.FirstName);
						}
						if (!string.IsNullOrWhiteSpace(PrimaryStop.CustomerStop.LastName))
						{
							printer.Print(
							SelviZa.BusinessLayer.Printer.Font.A,
							SelviZa.BusinessLayer.Printer.Justification.Left,
							PrimaryStop.CustomerStop.LastName);
						}
					}
					else if (willUseDeliveryOrderAddress && PrimaryStop.ScheduledStop.DeliveryOrder.Name.Length > 0)
					{
						printer.Print(
							SelviZa.BusinessLayer.Printer.Font.A,
							SelviZa.BusinessLayer.Printer.Justification.Left,
							HandheldClassSettings.PrintLegalName ? Customer.LegalName : PrimaryStop.ScheduledStop.DeliveryOrder.Name);
					}
					else if (PrimaryStop.CustomerStop.Name.Length > 0)
					{
						printer.Print(
							SelviZa.BusinessLayer.Printer.Font.A,
							SelviZa.BusinessLayer.Printer.Justification.Left,
							HandheldClassSettings.PrintLegalName ? Customer.LegalName : PrimaryStop.CustomerStop.Name);
					}

					// The delivery order address is used only when its first line is filled in;
					// otherwise the whole address comes from the customer stop.
					if (willUseDeliveryOrderAddress && PrimaryStop.ScheduledStop.DeliveryOrder.Address1.Length > 0)
					{
						printer.Print(
							SelviZa.BusinessLayer.Printer.Font.A,
							SelviZa.BusinessLayer.Printer.Justification.Left,
							PrimaryStop.ScheduledStop.DeliveryOrder.Address1);
						if (PrimaryStop.ScheduledStop.DeliveryOrder.Address2.Length > 0)
						{
							printer.Print(
								SelviZa.BusinessLayer.Printer.Font.A,
								SelviZa.BusinessLayer.Printer.Justification.Left,
								PrimaryStop.ScheduledStop.DeliveryOrder.Address2);
						}
						// The city/state/ZIP line prints when either the delivery order name or
						// CityStateZIP is non-empty.
						if ((PrimaryStop.ScheduledStop.DeliveryOrder.Name.Length > 0 || PrimaryStop.ScheduledStop.DeliveryOrder.CityStateZIP.Length > 0))
						{
							printer.Print(
								SelviZa.BusinessLayer.Printer.Font.A,
								SelviZa.BusinessLayer.Printer.Justification.Left,
								PrimaryStop.ScheduledStop.DeliveryOrder.CityStateZIP.Trim());
						}
					}
					else
					{
						if (PrimaryStop.CustomerStop.Address1.Length > 0)
						{
							printer.Print(
								SelviZa.BusinessLayer.Printer.Font.A,
								SelviZa.BusinessLayer.Printer.Justification.Left,
								PrimaryStop.CustomerStop.Address1);
						}

						if (PrimaryStop.CustomerStop.Address2.Length > 0)
						{
							printer.Print(
								SelviZa.BusinessLayer.Printer.Font.A,
								SelviZa.BusinessLayer.Printer.Justification.Left,
								PrimaryStop.CustomerStop.Address2);
						}

						// Trim only removes spaces at the ends, so an empty state between city and
						// ZIP leaves a double space, e.g. "Ottawa  K1A".
						if (PrimaryStop.CustomerStop.City.Length > 0 || PrimaryStop.CustomerStop.State.Length > 0 || PrimaryStop.CustomerStop.ZIP.Length > 0)
						{
							printer.Print(
								SelviZa.BusinessLayer.Printer.Font.A,
								SelviZa.BusinessLayer.Printer.Justification.Left,
								(PrimaryStop.CustomerStop.City + " " + PrimaryStop.CustomerStop.State + " " + PrimaryStop.CustomerStop.ZIP).Trim());
						}
					}
					// The phone choice is made on its own: delivery order phone numbers when
					// present, otherwise the stop's phone, whichever address was printed.
					if (HandheldClassSettings.PrintDeliveryPhoneNumber)
					{
						if (willUseDeliveryOrderAddress && PrimaryStop.ScheduledStop.DeliveryOrder.PhoneNumbers.Length > 0)
						{
							printer.Print(
								SelviZa.BusinessLayer.Printer.Font.A,
								SelviZa.BusinessLayer.Printer.Justification.Left,
								PrimaryStop.ScheduledStop.DeliveryOrder.PhoneNumbers);
						}
						else if (PrimaryStop.CustomerStop.Phone.Length > 0)
						{
							printer.Print(
							SelviZa.BusinessLayer.Printer.Font.A,
							SelviZa.BusinessLayer.Printer.Justification.Left,
							PrimaryStop.CustomerStop.Phone);
						}
					}
				}
				// This also excludes a new-customer stop that reached this branch because the
				// wizard is on, so such stops get no billing block and no credit class.
				if (PrimaryStop.CustomerStop.ID != HandheldClassSettings.NewCustomerStopID)
				{
					if (HandheldClassSettings.InvoiceAddressType == AddressType.BillingOnly || HandheldClassSettings.InvoiceAddressType == AddressType.DeliveryAndBilling)
					{
						if (HandheldClassSettings.InvoiceAddressType == AddressType.DeliveryAndBilling)
						{
							printer.NewLine();
							printer.Print(
								SelviZa.BusinessLayer.Printer.Font.A,
								SelviZa.BusinessLayer.Printer.Justification.Left,
								HandheldClassSettings.BillingAddressLabel.Length > 0 ? HandheldClassSettings.BillingAddressLabel : "Billing Address:");
						}

						// Billing details always come from the Customer record, not from the stop
						// or delivery order.
						if (Customer.Name.Length > 0)
						{
							printer.Print(
							SelviZa.BusinessLayer.Printer.Font.A,
								SelviZa.BusinessLayer.Printer.Justification.Left,
								HandheldClassSettings.PrintLegalName ? Customer.LegalName : Customer.Name);
						}

						if (Customer.Address1.Length > 0)
						{
							printer.Print(
								SelviZa.BusinessLayer.Printer.Font.A,
								SelviZa.BusinessLayer.Printer.Justification.Left,
								Customer.Address1);
						}

						if (Customer.Address2.Length > 0)
						{
							printer.Print(
								SelviZa.BusinessLayer.Printer.Font.A,
								SelviZa.BusinessLayer.Printer.Justification.Left,
								Customer.Address2);
						}

						if (Customer.City.Length > 0 || Customer.State.Length > 0 || Customer.ZIP.Length > 0)
						{
							printer.Print(
								SelviZa.BusinessLayer.Printer.Font.A,
								SelviZa.BusinessLayer.Printer.Justification.Left,
								(Customer.City + " " + Customer.State + " " + Customer.ZIP).Trim());
						}
					}

					// The credit class description prints last, after any billing address.
					if (!string.IsNullOrWhiteSpace(creditClassDescription))
					{
						printer.Print(
						SelviZa.BusinessLayer.Printer.Font.A,
						SelviZa.BusinessLayer.Printer.Justification.Left,
						creditClassDescription);
					}
				}
			}
			logging.Debug(LoggingType.Normal, "Print Invoice - PrintCustomerInformation - END");
		}
	}
}
