// Stand-in for ZXing.Net.Mobile's MobileBarcodeScanner (camera scanning, not served for this host): the
// camera sees the image file given to the host (Android.Host.Hardware.CameraImage), and a scan decodes it
// with ZXing.Net. No image, or none with a barcode in it, is a scan the user cancelled (null).
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Views;
using ZXing.Common;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public bool TryHarder { get; set; }
        public bool TryInverted { get; set; }
    }

    public class MobileBarcodeScanner
    {
        volatile bool cancelled;

        /// <summary>The host's camera needs no set-up.</summary>
        public static void Initialize(Application application) { }

        public bool UseCustomOverlay { get; set; }
        public View CustomOverlay { get; set; }
        public bool IsTorchOn { get; private set; }

        public void ToggleTorch() { IsTorchOn = !IsTorchOn; }
        public void Cancel() { cancelled = true; }

        public Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            cancelled = false;
            string image = Android.Host.Hardware.CameraImage;
            return Task.Run(() =>
            {
                Bitmap picture = image == null ? null : BitmapFactory.DecodeFile(image);
                Result result = picture == null ? null : Decode(picture, options);
                return cancelled ? null : result;
            });
        }

        static Result Decode(Bitmap picture, MobileBarcodeScanningOptions options)
        {
            byte[] bgra = new byte[picture.Width * picture.Height * 4];
            for (int y = 0, i = 0; y < picture.Height; y++)
                for (int x = 0; x < picture.Width; x++, i += 4)
                {
                    int c = picture.GetPixel(x, y);
                    bgra[i] = (byte)c; bgra[i + 1] = (byte)(c >> 8); bgra[i + 2] = (byte)(c >> 16); bgra[i + 3] = (byte)(c >> 24);
                }
            var reader = new BarcodeReaderGeneric { Options = new DecodingOptions { TryHarder = options.TryHarder, TryInverted = options.TryInverted } };
            return reader.Decode(bgra, picture.Width, picture.Height, RGBLuminanceSource.BitmapFormat.BGRA32);
        }
    }
}
