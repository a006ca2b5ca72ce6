/*
 * Holds the ID of a creep test and prints that test's receipt. InitializePrint passes this object
 * as the "Parent" extra to PrintCreepTestActivity. CreepTestID is carried across through Java
 * serialization by the exported readObject and writeObject hooks. The printer itself is not
 * written by those hooks, and Print, CancelPrinting and LoadPrinter do nothing until CreatePrinter
 * has run on this instance.
 */
using System;
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.OS;
using Java.Lang;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SelviZa.Presentation;

namespace SelviZa.Presentation
{
    public class PrintCreepTest : BaseObject
    {
        Printer printer;
        ILogging logging = SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging();

        #region Data  

        /// <summary>
        /// The only value written and read by the serialization hooks.
        /// </summary>
        public long CreepTestID;

        #endregion

        public PrintCreepTest()
        {
        }

        /// <summary>
        /// Used by the Java bridge to create the managed wrapper around an existing Java object.
        /// </summary>
        public PrintCreepTest(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        [Java.Interop.Export("readObject", Throws = new System.Type[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void ReadObjectDummy(Java.IO.ObjectInputStream source)
        {
            System.Console.WriteLine("FakeObject.ReadObjectDummy");
            // Convert.ToInt64 turns a null string into 0.
            CreepTestID = Convert.ToInt64(ReadNullableString(source));
        }

        [Java.Interop.Export("writeObject", Throws = new System.Type[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void WriteObjectDummy(Java.IO.ObjectOutputStream destination)
        {
            System.Console.WriteLine("FakeObject.WriteObjectDummy");
            // Must write the same fields, in the same order, that ReadObjectDummy reads.
            WriteNullableString(destination, CreepTestID.ToString());
        }

        static void WriteNullableString(Java.IO.ObjectOutputStream dest, string value)
        {
            // A boolean presence flag is written before the text. ReadNullableString reads the
            // flag first to know whether any text follows.
            dest.WriteBoolean(value != null);
            if (value != null)
            {
                dest.WriteUTF(value);
            }
        }
        static string ReadNullableString(Java.IO.ObjectInputStream source)
        {
            if (source.ReadBoolean())
            {
                return source.ReadUTF();
            }
            else
            {
                return null;
            }
        }

        #region Printer Functions

        public bool CreatePrinter(object printingForm)
        {
            // Replaces any previous printer, and the return value reports whether the new one is
            // ready.
            printer = new Printer(printingForm);

            return printer.ReadyToPrint;
        }

        public bool InitializePrint(object printingForm)
        {
            bool intialized = false;

            // A form that is not an Activity throws here, while a null form returns false without
            // starting the print screen.
            Activity activity = (Activity)printingForm;
            if (activity != null)
            {
                intialized = true;

                Intent printDeliveryTicketActivity = new Intent(activity, typeof(PrintCreepTestActivity));
                printDeliveryTicketActivity.PutExtra("Parent", this);
                activity.StartActivity(printDeliveryTicketActivity);
            }

            return intialized;
        }

        public void Print(object printingForm)
        {
            if (printer != null)
            {
                try
                {
                    // Nothing prints if the printer does not open, but the finally block still
                    // closes it.
                    if (printer.Open())
                    {
                        TransactionCreepTest creepTest = DataAccess.TransactionDatabase.Find<TransactionCreepTest>(CreepTestID);

                        if (creepTest != null)
                        {
                            SelviZaActivity activity = printingForm as SelviZaActivity;

                            // Prints the employee name matching the driver initials, falling back
                            // to the initials when no employee matches.
                            string employeeName = DataAccess.Database.Find<Employee>(d => d.Initials == creepTest.DriverInitials)?.Name ?? creepTest.DriverInitials;

                            printer.Print(Printer.Font.P, Printer.Justification.Center, activity.GetString(Resource.String.CreepTest));
                            printer.NewLine();
                            printer.Print(Printer.Font.A, Printer.Justification.Left, string.Format(activity.GetString(Resource.String.ReceiptCreepGallons), creepTest.Gallons));
                            printer.Print(Printer.Font.A, Printer.Justification.Left, activity.GetString(Resource.String.ReceiptCreepStatus, activity.GetString(creepTest.Passed ? Resource.String.Passed : Resource.String.Failed)));
                            printer.Print(Printer.Font.A, Printer.Justification.Left, string.Format(activity.GetString(Resource.String.ReceiptCreepTime), creepTest.TestTime));
                            printer.Print(Printer.Font.A, Printer.Justification.Left, string.Format(activity.GetString(Resource.String.ReceiptCreepDriver), employeeName));
                            printer.Print(Printer.Font.A, Printer.Justification.Left, string.Format(activity.GetString(Resource.String.Truck_Number), creepTest.TruckNumber));
                            printer.NewLine();
                            // The signature image is printed only when signature data exists.
                            if (creepTest.Signature != null && creepTest.Signature.Length > 0)
                            {
                                printer.PrintImage(creepTest.Signature, false);
                            }
                            printer.Eject();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Errors are logged, not rethrown, so the caller sees no failure.
                    logging.Error(LoggingType.Exception, "Error printing creep test!", ex);
                }
                finally
                {
                    // Close runs after every attempt, including when Open failed or the test was
                    // not found.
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

        /// <summary>
        /// Reports false when no printer has been created.
        /// </summary>
        public bool LoadPrinter(object printingForm)
        {
            bool loadSucceeded = false;

            if (printer != null)
            {
                loadSucceeded = printer.ReloadSettings();
            }

            return loadSucceeded;
        }

        #endregion
    }
}
