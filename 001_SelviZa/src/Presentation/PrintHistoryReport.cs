/*
 * Prints a customer's invoice and payment history to a Bluetooth printer. InitializePrint passes
 * this object to PrintHistoryActivity in an intent extra. For that hand-off it exports Java
 * readObject and writeObject, which serialize customerStopID as a flagged nullable string. The
 * activity then calls CreatePrinter, runs Print on a worker thread and, on cancel, calls
 * CancelPrinting. Print loads the stop with its invoice headers, details and payments, merges them
 * with History.CombineHistory and writes each entry in a layout chosen by its type.
 */
using System;
using System.Collections.Generic;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
	public class PrintHistoryReport : BaseObject
	{
		#region Member

		/// <summary>
		/// Not serialized, so a deserialized copy has no printer until CreatePrinter runs. Print,
		/// CancelPrinting and LoadPrinter each check it for null first.
		/// </summary>
		private Printer printer;
		
		public long customerStopID { get; set; }
		
		private ILogging logging = Logging.SetupLogging();
		#endregion

		#region Constuctors

		public PrintHistoryReport()
		{
		}

		public PrintHistoryReport(IntPtr handle, JniHandleOwnership transfer)
			: base(handle, transfer)
		{
		}

		#endregion

		#region Methods

		[Export("readObject", Throws = new Type[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
		private void ReadObjectDummy(Java.IO.ObjectInputStream source)
		{
			System.Console.WriteLine("FakeObject.ReadObjectDummy");
			// A false flag reads back as null, and Convert.ToInt32 turns a null string into 0.
			customerStopID = System.Convert.ToInt32(ReadNullableString(source));
		}

		[Export("writeObject", Throws = new Type[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
		private void WriteObjectDummy(Java.IO.ObjectOutputStream destination)
		{
			System.Console.WriteLine("FakeObject.WriteObjectDummy");
			WriteNullableString(destination, customerStopID.ToString());
		}

		private static void WriteNullableString(Java.IO.ObjectOutputStream dest, string value)
		{
			// The boolean flag comes before the text so ReadNullableString knows whether a UTF
			// string follows. Writer and reader must keep this order.
			dest.WriteBoolean(value != null);
			if (value != null)
			{
				dest.WriteUTF(value);
			}
		}

		private static string ReadNullableString(Java.IO.ObjectInputStream source)
		{
			if (source.ReadBoolean())
			{
				return source.ReadUTF();
			}
			return null;
		}

		public bool CreatePrinter(object printingForm)
		{
			printer = new Printer(printingForm, "", PrinterType.Epson_TM_P20, PrinterCommunicationType.Bluetooth, true);
			return printer.ReadyToPrint;
		}

		public bool InitializePrint(object printingForm)
		{
			bool success = false;
			Activity activityForm = printingForm as Activity;
			if (activityForm != null)
			{
				success = true;
				Intent printHistoryActivity = new Intent(activityForm, typeof(PrintHistoryActivity));
				// The key Parent must match the one PrintHistoryActivity reads back.
				printHistoryActivity.PutExtra("Parent", this);
				activityForm.StartActivity(printHistoryActivity);
			}
			return success;
		}

		public void Print(object printingForm)
		{
			if (printer != null)
			{
				try
				{
					// Nothing is printed when Open fails, but the finally block below still calls
					// Close.
					if (printer.Open())
					{
						Activity activityForm = printingForm as Activity;
						int charactersPerLine = printer.GetCharactersPerLine(Printer.Font.A);

						CustomerStop customerStop = DataAccess.Database.Find<CustomerStop>(customerStopID);

						// Only headers with at least one detail line are included, newest first.
						// Payments are also ordered newest first.
						List<HistoryInvoiceHeader> invoiceHeaders = DataAccess.Database.Query<HistoryInvoiceHeader>("SELECT * FROM HistoryInvoiceHeader WHERE CustomerStopID = ? AND EXISTS(SELECT ID FROM HistoryInvoiceDetail WHERE HistoryInvoiceDetail.HistoryInvoiceHeaderID = HistoryInvoiceHeader.ID) ORDER BY Date DESC", customerStop.ID);
						List<HistoryInvoiceDetail> invoiceDetails = DataAccess.Database.Query<HistoryInvoiceDetail>("SELECT b.* FROM HistoryInvoiceHeader a, HistoryInvoiceDetail b WHERE a.CustomerStopID = ? AND a.ID = b.HistoryInvoiceHeaderID", customerStop.ID);
						List<HistoryPayment> payments = DataAccess.Database.Query<HistoryPayment>("SELECT * FROM HistoryPayment WHERE customerStopID = ? ORDER BY Date DESC", customerStop.ID);
						List<History> histories = History.CombineHistory(invoiceHeaders, invoiceDetails, payments);

						printer.Print(Printer.Font.B, Printer.Justification.Center, "History");
						printer.NewLine();

						printer.Print(Printer.Font.A, Printer.Justification.Center, customerStop.Name);

						foreach (History history in histories)
						{
							switch (history.Type)
							{
								case HistoryType.Total:
									string taxLabel = "  " + (DataAccess.HandheldClassSettings.TaxDescription.Length > 0 ? DataAccess.HandheldClassSettings.TaxDescription : activityForm.GetString(Resource.String.TaxesLabel));
									// Only the fallback label gets two trailing spaces; a
									// configured TotalLabel is used as is.
									string totalLabel = "  " + (DataAccess.HandheldClassSettings.TotalLabel.Length > 0 ? DataAccess.HandheldClassSettings.TotalLabel : activityForm.GetString(Resource.String.TotalLabel) + "  ");

									printer.Print(Printer.Font.B, Printer.Justification.Left, taxLabel + history.TaxOrQuantity.ToTotalString().PadLeft(charactersPerLine - taxLabel.Length));
									// The sum of amount and tax is right-aligned by padding to the
									// font B width minus the label length. With 42 columns and a
									// 9-character label, it is padded to 33.
									printer.Print(Printer.Font.B, Printer.Justification.Left, totalLabel + (history.AmountOrPrice + history.TaxOrQuantity).ToTotalString().PadLeft(printer.GetCharactersPerLine(Printer.Font.B) - totalLabel.Length));
									break;
								case HistoryType.InvoiceDetail:
									// Worked with 32 columns: quantity gets 32/5-1 = 5,
									// description 6*3-4 = 14, and price 32-5-14-6 = 7. The 6
									// reserved columns take the four-space indent and the
									// separating space, which leaves one column for the item
									// label.
									int productQuantityRange = (charactersPerLine / 5) - 1;
									int productDescriptionRange = (charactersPerLine / 5 * 3) - 4;
									int productPriceRange = charactersPerLine - productQuantityRange - productDescriptionRange - 6;

									string quantity = history.TaxOrQuantity.ToQuantityString(history.ProductID).PadLeft(productQuantityRange);
									string price = history.AmountOrPrice.ToPriceString().PadLeft(productPriceRange);

									// PadRight never truncates, so a long description or item
									// label can push the line past the width. The line is then
									// split into a left-aligned description and a right-aligned
									// quantity and price.
									if (("    " + history.Description.PadRight(productDescriptionRange) + quantity + " " + activityForm.GetString(Resource.String.ItemLabel) + price).Length > charactersPerLine)
									{
										// Print Description separately if the whole thing won't fit.
										printer.Print(Printer.Font.A, Printer.Justification.Left, "    " + history.Description.PadRight(productDescriptionRange));
										printer.Print(Printer.Font.A, Printer.Justification.Right, quantity + " " + activityForm.GetString(Resource.String.ItemLabel) + price);
									}
									else
									{
										// Fits fine in one line, print it like that!
										printer.Print(Printer.Font.A, Printer.Justification.Left, "    " + history.Description.PadRight(productDescriptionRange) + quantity + " " + activityForm.GetString(Resource.String.ItemLabel) + price);
									}
									// PAR figures print on an extra line only when the handheld
									// class setting asks for them.
									if (DataAccess.HandheldClassSettings.PrintPAROnInvoice)
									{
										printer.Print(Printer.Font.A, Printer.Justification.Left, string.Format(activityForm.GetString(Resource.String.InvoiceItemParFormat), history.PAROriginal, history.PAROnHand, history.PARNew));
									}
									break;
								case HistoryType.InvoiceHeader:
									string dateStringHeader = history.Date.ToShortDateString();
									printer.NewLine();
									// A blank line comes first, then the date on the left with the
									// description right-aligned in the remaining columns.
									printer.Print(Printer.Font.B, Printer.Justification.Left, dateStringHeader + history.Description.PadLeft(charactersPerLine - dateStringHeader.Length));
									break;
								case HistoryType.Payment:
									string dateStringPayment = history.Date.ToShortDateString();
									string paymentLabel = DataAccess.BranchSettings.PaymentLabel(history.PaymentType);
									string amount = history.AmountOrPrice.ToTotalString();
									printer.NewLine();
									// The 4 subtracted matches the four spaces between date and
									// label, so the amount ends at the right edge.
									printer.Print(Printer.Font.B, Printer.Justification.Left, dateStringPayment + "    " + paymentLabel + amount.PadLeft(charactersPerLine - dateStringPayment.Length - 4 - paymentLabel.Length));
									break;
							}
						}

						printer.Eject();
					}
				}
				catch (Exception ex)
				{
					logging.Error(LoggingType.Print, "Error printing history!", ex);
				}
				finally
				{
					// Runs on every path once a printer exists, including failed opens and caught
					// errors.
					printer.Close();
				}
			}
		}

		public void CancelPrinting()
		{
			if (printer != null)
			{
				printer.CancelPrinting();
			}
		}

		public bool LoadPrinter(object printingForm)
		{
			bool retry = false;
			if (printer != null)
			{
				// Returns false when there is no printer, and PrintHistoryActivity then cancels
				// instead of retrying.
				retry = printer.ReloadSettings();
			}
			return retry;
		}

		#endregion
	}
}
