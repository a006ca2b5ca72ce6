using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using ZXing.Mobile;
using ZXing;
using ZXing.QrCode;
using ZXing.Common;

namespace SelviZa.Utilities
{
    /// <summary>
    /// Class for Camera Scanning
    /// </summary>
    public class ScannerCamera
    {

        #region Message Variables

        /// <summary>
        /// Title to be displayed on the scanning page
        /// </summary>
        string topMessage = "Place all of the barcode in the camera viewfinder to scan.  Barcode will scan automatically.";

        /// <summary>
        /// Message to be displayed at the bottom of the scanning page
        /// </summary>
        string bottomMessage = "Try to avoid shadows and glare.  Hold the device back about 6 inches from the barcode.";

        /// <summary>
        /// Message to show when scanning is canceled
        /// </summary>
        string cancelledMessage = "Scan cancelled";

        #endregion Message Variables

        #region Setup

        /// <summary>
        /// Current Android Context.. needed for the MobileBarcodeScanner object
        /// </summary>
        Activity activity;

        /// <summary>
        /// Scanner object that handles all the actual camera scanning functionality
        /// </summary>
        MobileBarcodeScanner barcodeScanner;

        /// <summary>
        /// used to cause the flashlight to turn on and off.
        /// </summary>
        Button btnBarcodeFlash;

        #endregion Setup

        #region Properties

        public string TopMessage
        {
            get { return topMessage; }
            set { topMessage = value; }
        }

        public string BottomMessage
        {
            get { return bottomMessage; }
            set { bottomMessage = value; }
        }

        public string CancelledMessage
        {
            get { return cancelledMessage; }
            set { cancelledMessage = value; }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="activity">the Activity where the Scan process is being called from</param>
        /// <param name="scanResultHandler">Delegate that will be used to let the calling class know there are barcode results</param>
        public ScannerCamera(Activity activity, ScanResultHandler scanResultHandler)
        {
            this.activity = activity;
            this.ScanResult += scanResultHandler;
            barcodeScanner = new MobileBarcodeScanner();
        }

        #endregion Constructors

        #region Scan Method and Event Handlers/Methods

        /// <summary>
        /// Main Method to call the ScannerCamera.  Allows the Camera scanning to be triggered from any class
        /// </summary>
        public async void Scan()
        {
            // Options are set after the overlay is queued on the UI thread. Both are done before
            // Scan awaits, so the order between them does not matter.
            MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions();

            activity.RunOnUiThread(() =>
            {
                barcodeScanner.UseCustomOverlay = true;
                // A custom overlay replaces the scanner's default view. The cancel, message and
                // flash controls below all depend on the ids in CameraScanOverlay.
                barcodeScanner.CustomOverlay = LayoutInflater.FromContext(activity).Inflate(Resource.Layout.CameraScanOverlay, null);
                barcodeScanner.CustomOverlay.FindViewById<Button>(Resource.Id.cameraScanningButtonCancel).Click += (cancelSender, cancelEvent) =>
                {
                    barcodeScanner.Cancel();
                };
                barcodeScanner.CustomOverlay.FindViewById<TextView>(Resource.Id.cameraScanningTopMessage).Text = topMessage;
                barcodeScanner.CustomOverlay.FindViewById<TextView>(Resource.Id.cameraScanningBottomMessage).Text = bottomMessage;
                // The field is replaced on every Scan so the click handler always refers to the
                // button in the current overlay.
                btnBarcodeFlash = barcodeScanner.CustomOverlay.FindViewById<Button>(Resource.Id.cameraScanningButtonFlash);
                btnBarcodeFlash.SetBackgroundResource(Resource.Drawable.FlashOn);
                btnBarcodeFlash.Click += new EventHandler(btnBarcodeFlash_Click);
            });

            // TryHarder trades speed for accuracy. TryInverted also reads light-on-dark barcodes.
            options.TryHarder = true;
            options.TryInverted = true;

            ZXing.Result barcodeResult = await barcodeScanner.Scan(options);

            // A cancelled scan returns null. Blank text is treated the same way, so ScanResult
            // only ever receives non-blank text.
            if (barcodeResult != null && !string.IsNullOrWhiteSpace(barcodeResult.Text))
            {
                activity.RunOnUiThread(() =>
                {
                    // The result is handed back on the UI thread so handlers can touch views
                    // directly. This throws if the constructor was given a null handler and none
                    // was added later.
                    this.ScanResult(barcodeResult.Text);
                });
            }
            else
            {
                // Setting CancelledMessage to an empty string turns the toast off. A null message
                // would throw here.
                if (cancelledMessage.Length > 0)
                {
                    activity.RunOnUiThread(() =>
                    {
                        Toast.MakeText(this.activity, cancelledMessage, ToastLength.Short).Show();
                    });

                }
            }
        }

        /// <summary>
        /// Turn Flashlight On or off whenever the user tells us so
        /// </summary>
        /// <param name="sender">Button where the event was attached</param>
        /// <param name="e">Argument Event Args</param>
        void btnBarcodeFlash_Click(object sender, EventArgs e)
        {
            // The label is chosen from the torch state before the toggle, so it describes the
            // action the next tap will perform.
            if (barcodeScanner.IsTorchOn)
            {
                btnBarcodeFlash.Text = "Turn On Flash";
            }
            else
            {
                btnBarcodeFlash.Text = "Turn Off Flash";  
            }
            barcodeScanner.ToggleTorch();
        }

        #endregion Scan Method and Event Handlers/Methods

        #region Events and Event Handlers

        /// <summary>
        /// Event Handler Delegate
        /// </summary>
        /// <param name="barcode"></param>
        public delegate void ScanResultHandler(string barcode);

        /// <summary>
        /// Event that can be attached to to know when scanning has been successful
        /// </summary>
        public event ScanResultHandler ScanResult;

        #endregion Events and Event Handlers
    }
}
