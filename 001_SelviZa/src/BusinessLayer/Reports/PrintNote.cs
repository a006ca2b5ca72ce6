/*
 * Prints a note in one of two forms. A driver note gets a single heading; a customer note gets the
 * account number plus its non-blank name and address lines. Both then print the current time, the
 * text and, when present, the image. All note data lives in fields that are written and read back
 * through Java serialization in the same order, so the note reaches the print screen whole.
 */
using System;
using Java.IO;
using SelviZa.BusinessLayer;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Prints a driver's or a customer's note: the customer lines (or "Driver Note"), the time,
    /// the typed text and the drawn image.
    /// </summary>
    public class PrintNote : PrintReport
    {
        public string TextNote;
        public byte[] NoteImage;
        public bool DriverNote;
        public string AccountNumber;
        public string Name;
        public string Address1;
        public string Address2;

        public PrintNote() { }

        public PrintNote(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        [Java.Interop.Export("readObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void ReadObjectDummy(ObjectInputStream source)
        {
            TextNote = ReadNullableString(source);
            var image = ReadNullableString(source);
            // The image travels as a Base64 string because the hooks write only nullable strings
            // and a boolean.
            NoteImage = image == null ? null : Convert.FromBase64String(image);
            // DriverNote is written as a bare boolean with no null flag. It is read the same way,
            // between the image and the account number.
            DriverNote = source.ReadBoolean();
            AccountNumber = ReadNullableString(source);
            Name = ReadNullableString(source);
            Address1 = ReadNullableString(source);
            Address2 = ReadNullableString(source);
        }

        [Java.Interop.Export("writeObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void WriteObjectDummy(ObjectOutputStream destination)
        {
            WriteNullableString(destination, TextNote);
            WriteNullableString(destination, NoteImage == null ? null : Convert.ToBase64String(NoteImage));
            destination.WriteBoolean(DriverNote);
            WriteNullableString(destination, AccountNumber);
            WriteNullableString(destination, Name);
            WriteNullableString(destination, Address1);
            WriteNullableString(destination, Address2);
        }

        protected override void PrintLines(object printingForm)
        {
            if (DriverNote)
                printer.Print(Printer.Font.B, Printer.Justification.Center, "Driver Note");
            else
            {
                printer.Print(Printer.Font.B, Printer.Justification.Left, "Account # " + AccountNumber);
                // Blank lines are skipped, so a customer with only a name prints one line under
                // the account.
                foreach (var line in new[] { Name, Address1, Address2 })
                {
                    if (!string.IsNullOrWhiteSpace(line))
                        printer.Print(Printer.Font.A, Printer.Justification.Left, line);
                }
            }
            printer.Print(Printer.Font.A, Printer.Justification.Left, DateHelper.CurrentTime.ToString("ddd, MMM dd yyyy, hh:mmtt"));
            printer.NewLine();
            // The text prints only when it has non-blank content, and an empty image array is
            // skipped as well.
            if (!string.IsNullOrWhiteSpace(TextNote))
                printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, TextNote);
            if (NoteImage != null && NoteImage.Length > 0)
                printer.PrintImage(NoteImage, true);
        }
    }
}
