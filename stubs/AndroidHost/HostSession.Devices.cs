// Stands in for the devices around the phone and the user's hands on them (no Android here): pairs the
// printer, meter and card reader stand-ins at the start and runs the commands that act on a device.
using System.Globalization;
using System.IO;
using Android.Host;
using CardReaderSdk;

namespace AndroidHost
{
    public partial class HostSession
    {
        CardReader cardReader;

        // The printers keep their jobs in <data>/printed; the card reader's name is one the app's reader setup lists.
        void PairDevices(string dataFolder)
        {
            Devices.PairAll(Path.Combine(dataFolder, "printed"));
            CardReader.Install();
            cardReader = CardReader.Pair("SZZCS MPR-100", "02:00:00:00:00:09");
        }

        // card insert|swipe|tap PAN YYMM [NAME], card remove, gps LAT LON, camera FILE, meter pump GALLONS; null for another verb.
        string DeviceCommand(string[] words)
        {
            string[] args = words.Length > 2 ? words[2].Split(' ', 3, System.StringSplitOptions.RemoveEmptyEntries) : new string[0];
            string what = words.Length > 1 ? words[1] : null;
            switch (words[0])
            {
                case "card":
                    if (what == "remove") { cardReader.Remove(); return Settle(); }
                    if (args.Length < 2) return "error: card insert|swipe|tap PAN YYMM [NAME], or card remove\n";
                    var card = new CardReaderSdk.Card(args[0], args[1], args.Length > 2 ? args[2] : "");
                    if (what == "tap") cardReader.Tap(card);
                    else if (!(what == "insert" ? cardReader.Insert(card) : what == "swipe" ? cardReader.Swipe(card) : throw new System.ArgumentException("card " + what + "?")))
                        return "error: the card reader is not connected to the app\n" + Settle();
                    return Settle();
                case "gps":
                    if (words.Length < 3) return "error: gps LAT LON\n";
                    Hardware.SetPosition(double.Parse(what, CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture));
                    return Settle();
                case "camera":
                    if (what == null) return "error: camera FILE\n";
                    Hardware.CameraImage = Path.GetFullPath(words[1] + (words.Length > 2 ? " " + words[2] : ""));
                    return Settle();
                case "meter":
                    if (what != "pump" || args.Length < 1) return "error: meter pump GALLONS\n";
                    return (Devices.Lcr.Pump(decimal.Parse(args[0], CultureInfo.InvariantCulture)) ? "" : "error: no delivery is flowing\n") + Settle();
                default: return null;
            }
        }
    }
}
