// Stand-in for the devices paired with the phone (no phone here): pairs the printer and meter
// stand-ins with the host's Bluetooth under names the app's settings pick. Printer.GetType maps a
// printer's name to its type ("TM-T20" Epson, "ZEBRA", "FP-" Field Pro, "PB42-", "PB51-");
// Bluetooth.CheckType takes a meter whose name holds "firefly" or "serial adapter". The Persona page
// printer is on the USB host port ("PERSONA" is its type); Printer.cs sends it plain text lines.
using System.IO;

namespace Android.Host
{
    public static class Devices
    {
        public static BluetoothPrinter EscPosPrinter, ZebraPrinter, FieldProPrinter, IntermecPB42, IntermecPB51, PersonaPrinter;
        public static LcrIIMeter Lcr;
        public static Tcs3000Meter Tcs;

        /// <summary>Pairs them all; the printers keep their jobs in folder.</summary>
        public static void PairAll(string folder)
        {
            Directory.CreateDirectory(folder);
            EscPosPrinter = Printer(PrinterFamily.EscPos, "TM-T20II", "02:00:00:00:00:01", folder);
            ZebraPrinter = Printer(PrinterFamily.Zebra, "Zebra Printer", "02:00:00:00:00:02", folder);
            FieldProPrinter = Printer(PrinterFamily.FieldPro, "FP-RT43", "02:00:00:00:00:03", folder);
            IntermecPB42 = Printer(PrinterFamily.Intermec, "PB42-0001", "02:00:00:00:00:04", folder);
            IntermecPB51 = Printer(PrinterFamily.Intermec, "PB51-0001", "02:00:00:00:00:05", folder);
            PersonaPrinter = new BluetoothPrinter(PrinterFamily.EscPos, "Persona", folder);
            Hardware.AttachUsbPrinter("Persona", PersonaPrinter);
            Lcr = new LcrIIMeter();
            Hardware.Pair("Firefly LCR-II", "02:00:00:00:00:06", Lcr.RegisterPort);
            Hardware.Pair("LCR-II Printer Serial Adapter", "02:00:00:00:00:07", Lcr.PrinterPort);
            Tcs = new Tcs3000Meter();
            Hardware.Pair("TCS3000 Serial Adapter", "02:00:00:00:00:08", Tcs.Port);
        }

        static BluetoothPrinter Printer(PrinterFamily family, string name, string address, string folder)
        {
            BluetoothPrinter printer = new BluetoothPrinter(family, name, folder);
            Hardware.Pair(name, address, printer);
            return printer;
        }
    }
}
