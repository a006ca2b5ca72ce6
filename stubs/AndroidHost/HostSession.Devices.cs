// Stands in for the devices around the phone and the user's hands on them (no Android here): pairs the
// printer, meter and card reader stand-ins at the start and runs the commands that act on a device.
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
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
            Devices.Lcr.FlowRate = Devices.Tcs.FlowRate = 0;  // product moves when the user pumps it (meter pump)
            CardReader.Install();
            cardReader = CardReader.Pair("SZZCS MPR-100", "02:00:00:00:00:09");
        }

        // Waits until the app is idle (at most a minute). In a meter delivery the app polls the LCR-II, or waits on the TCS 3000's
        // port for its ticket, until the delivery ends, so a screen that has stood still for 3 seconds meanwhile counts as settled.
        bool WaitIdleOrStill()
        {
            string last = null;
            long polls = 0;
            var still = Stopwatch.StartNew();
            for (int waited = 0; waited < 60000; waited += 500)
            {
                if (Device.WaitIdle(500)) return true;
                string now = Shown();
                if (now != last) { last = now; polls = Devices.Lcr.Polls; still.Restart(); }
                else if (still.ElapsedMilliseconds >= 3000 && (Devices.Lcr.Polls > polls || Devices.Tcs.Port.Connected)) return false;
            }
            return false;
        }

        // wait TEXT: work the app does on threads of its own (an upload, a device's answer) ends when the
        // screen shows it; waits (at most a minute) until the screen or its dialog shows TEXT.
        string WaitFor(string text)
        {
            var clock = Stopwatch.StartNew();
            while (!Shown().Contains(text))
            {
                if (clock.ElapsedMilliseconds > 60000) return "error: the screen did not show " + text + " within a minute\n" + Settle();
                Thread.Sleep(100);
            }
            return Settle();
        }

        string Shown()
        {
            string shown = null;
            Device.RunOnUi(() => shown = (Device.CurrentActivity == null ? "" : Device.CurrentActivity.GetType().Name + "\n" + Screen.Describe(Device.CurrentActivity))
                + string.Concat(Device.OpenDialogs.Select(d => Device.Describe(d) + "\n")));
            return shown;
        }

        // card insert|swipe|tap|camera PAN YYMM [NAME], card remove, gps LAT LON, camera FILE, meter pump GALLONS, meter start|end; null for another verb.
        string DeviceCommand(string[] words)
        {
            string[] args = words.Length > 2 ? words[2].Split(' ', 3, System.StringSplitOptions.RemoveEmptyEntries) : new string[0];
            string what = words.Length > 1 ? words[1] : null;
            switch (words[0])
            {
                case "card":
                    if (what == "remove") { cardReader.Remove(); return Settle(); }
                    if (args.Length < 2) return "error: card insert|swipe|tap|camera PAN YYMM [NAME], or card remove\n";
                    if (what == "camera")
                    {
                        Android.Host.CardCamera.Card = new Card.IO.CreditCard { CardNumber = args[0], ExpiryYear = 2000 + int.Parse(args[1].Substring(0, 2)),
                            ExpiryMonth = int.Parse(args[1].Substring(2)), CardholderName = args.Length > 2 ? args[2] : "" };
                        return Settle();
                    }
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
                    // The driver starts and ends a TCS 3000 delivery at its register (the app starts and ends the LCR-II's); the end prints the ticket.
                    if (what == "start" || what == "end") return ((what == "start" ? Devices.Tcs.Start() : Devices.Tcs.End()) ? "" : "error: no TCS 3000 delivery is open\n") + Settle();
                    if (what != "pump" || args.Length < 1) return "error: meter pump GALLONS, or meter start|end\n";
                    decimal gallons = decimal.Parse(args[0], CultureInfo.InvariantCulture);
                    return (Devices.Lcr.Pump(gallons) | Devices.Tcs.Pump(gallons) ? "" : "error: no delivery is flowing\n") + Settle();
                default: return null;
            }
        }
    }
}
