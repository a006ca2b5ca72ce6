/*
 * Lists the photo notes stored in the transaction database for the current stop, optionally
 * limited to one tank, and lets the user capture, view, send or delete them. Capture starts a
 * camera app that writes to a FileProvider URI. OnActivityResult reads that file back, builds a
 * TransactionNote keyed by the same route ID that ShowPhotoList filters on, inserts it locally and
 * in the RMLive database, and then refreshes the list. ShowPhotoList disables Delete, View and
 * Send on every refresh, so their handlers can only run after a row click has set
 * selectedPosition. The static fileCapturePhoto also decides whether the user may leave the screen
 * when ForceCapture is set.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using Android.Support.V4.Content;
using Java.IO;
using Uri = Android.Net.Uri;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/PhotoListActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PhotoListActivity : MangoMobileActivity
    {
        #region MemberVariables

        /// <summary>
        /// Index into photoList of the clicked row, or -1 before any click. Send, View and Delete
        /// index photoList with it directly, so it must always point at a row of the list currently
        /// bound to the adapter.
        /// </summary>
        private int selectedPosition = -1;

        /// <summary>
        /// Being static, this survives the activity being recreated while the camera app is in
        /// front. OnCreate clears it only on a fresh launch with a null bundle. It is set when the
        /// camera is launched and is not cleared after the result.
        /// </summary>
        private static Java.IO.File fileCapturePhoto;
        /// <summary>
        /// Temporary copy of the selected photo handed to the share chooser. OnActivityResult
        /// deletes it when the chooser returns Ok.
        /// </summary>
        private static Java.IO.File fileSendPhoto;

        private ImageButton btnDelete;
        private ImageButton btnView;
        private ImageButton btnSend;
        private ImageButton btnContinue;

        private ListView lstPhotos;

        private List<TransactionNote> photoList;

        /// <summary>
        /// Zero-based tank index taken from the TankNumber extra, where -1 means no tank filter. It
        /// is shown to the user as tank + 1, so tank 0 appears as 1.
        /// </summary>
        private int tank = -1;

        /// <summary>
        /// Copied into AfterDelivery on every photo note created here.
        /// </summary>
        private bool promptForPhotoAfterDelivery = false;
        /// <summary>
        /// When true, Continue and Back do nothing until a capture has been started, and Continue
        /// is disabled while the list is empty.
        /// </summary>
        private bool forceCapture;

        private ILogging logging = Logging.SetupLogging();

        #endregion

        #region Events

        protected override void OnCreate(Bundle bundle)
        {
            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - OnCreate - Begin");

            base.OnCreate(bundle);
            SetContentView(Resource.Layout.PhotoList);

            promptForPhotoAfterDelivery = Intent.GetBooleanExtra("PromptForPhotoAfterDelivery", false);
            this.tank = Intent.GetIntExtra("TankNumber", -1);
            this.forceCapture = Intent.GetBooleanExtra("ForceCapture", false);

            // A null bundle means a fresh launch rather than a restore, so any capture file left
            // in the static field by an earlier instance must not count toward the ForceCapture
            // gate.
            if (bundle == null)
                fileCapturePhoto = null;

            if(this.tank > -1)
            {
                // The title and header show the tank one-based, so TankNumber 2 is displayed as
                // tank 3.
                Title = GetString(Resource.String.PhotoList_Title) + string.Format(GetString(Resource.String.TankListRowDetail), this.tank + 1);

                FindViewById<LinearLayout>(Resource.Id.llHeader).Visibility = ViewStates.Visible;

                FindViewById<TextView>(Resource.Id.lblCustomer).Text = QuickEntryInvoice.Instance.CustomerInvoice.Customer.Name;
                FindViewById<TextView>(Resource.Id.lblTankNumber).Text = string.Format(GetString(Resource.String.TankPhotos_Header), this.tank + 1);
            }
            else
            {
                Title = GetString(Resource.String.PhotoList_Title);
                FindViewById<LinearLayout>(Resource.Id.llHeader).Visibility = ViewStates.Gone;
            }

            // Every button must be looked up before ShowPhotoList runs, because it sets the
            // Enabled state on btnContinue, btnDelete, btnView and btnSend.
            FindViewById<ImageButton>(Resource.Id.btnCapture).Click += btnCapture_Click;
            btnDelete = FindViewById<ImageButton>(Resource.Id.btnDelete);
            btnView = FindViewById<ImageButton>(Resource.Id.btnView);
            btnSend = FindViewById<ImageButton>(Resource.Id.btnSend);

            btnDelete.Click += btnDelete_Click;
            btnView.Click += btnView_Click;
            btnSend.Click += btnSend_Click;

            lstPhotos = FindViewById<ListView>(Resource.Id.lvPhotoList);
            lstPhotos.FastScrollEnabled = true;
            lstPhotos.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(lstPhotos_ItemClick);
            // Single choice keeps one row highlighted, matching the single selectedPosition the
            // action buttons use.
            lstPhotos.ChoiceMode = ChoiceMode.Single;
            lstPhotos.SetSelector(Resource.Color.PaleBlue);

            btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
            btnContinue.Click += btnContinue_Click;

            // Loads the list and resets the button states. This must come after btnContinue is
            // assigned above.
            ShowPhotoList();

            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - OnCreate - End");
        }

        void btnContinue_Click(object sender, EventArgs e)
        {
            // Blocks leaving until a capture has been started at least once in this screen's
            // lifetime. The check looks only at the file reference, not at whether a photo was
            // actually saved.
            if (this.forceCapture && fileCapturePhoto == null)
            {
                return;
            }

            this.Finish();
        }

        public override void OnBackPressed()
        {
            // Applies the same ForceCapture rule as Continue, so the hardware Back button cannot
            // bypass it.
            if (this.forceCapture && fileCapturePhoto == null)
            {
                return;
            }

            base.OnBackPressed();
        }
    

        void btnSend_Click(object sender, EventArgs e)
        {
            var localCacheDir = ExternalCacheDir;

            // Falls back to the internal cache when external storage is missing or read-only.
            if (localCacheDir == null || !localCacheDir.CanWrite())
                localCacheDir = CacheDir;

            var message = string.Format(GetString(Resource.String.SendPhotoMessageFormat), QuickEntryInvoice.Instance.Customer.Name, QuickEntryInvoice.Instance.Customer.AccountNumber);

            // Adds the one-based tank number to the message only when the screen is filtered by
            // tank.
            if(this.tank > -1)
                message += string.Format(GetString(Resource.String.SendPhotoMessageFormatTalk), (this.tank + 1).ToString());

            // Reloads the selected note by its ID and writes its stored image bytes to temp.jpg.
            // Any earlier temp.jpg is overwritten.
            var transactionNote = TransactionDatabase.Find<TransactionNote>(photoList[selectedPosition].ID);
            var bitmap = transactionNote.Bitmap;
            
            fileSendPhoto = new Java.IO.File(localCacheDir, "temp.jpg");
            System.IO.File.WriteAllBytes(fileSendPhoto.AbsolutePath, bitmap);

            var intent = new Intent(Intent.ActionSend);
            // The content URI comes from the FileProvider with authority "<package>.provider". The
            // read-permission flag lets the chosen app open the file without storage permissions.
            intent.PutExtra(Intent.ExtraStream, FileProvider.GetUriForFile(this, this.ApplicationContext.PackageName + ".provider", fileSendPhoto));
            intent.AddFlags(ActivityFlags.GrantReadUriPermission);
            intent.PutExtra(Intent.ExtraText, message);
            intent.PutExtra(Intent.ExtraSubject, string.Format(GetString(Resource.String.SendPhotoSubjectFormat), QuickEntryInvoice.Instance.Customer.AccountNumber));
            intent.SetType("image/jpeg");

            // The request code is the Send button's resource ID, so OnActivityResult can tell this
            // result apart and delete the temp file.
            StartActivityForResult(Intent.CreateChooser(intent, GetString(Resource.String.SendImagePrompt)), Resource.Id.btnSend);
        }

        void btnView_Click(object sender, EventArgs e)
        {
            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - btnView_Click - Begin");

            var intent = new Intent(this, typeof(PhotoViewActivity));
            // PhotoViewActivity reads this extra as a long, with 0 used when it is missing.
            intent.PutExtra("PhotoID", photoList[this.selectedPosition].ID);

            this.StartActivity(intent);
            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - btnView_Click - End");
        }

        void btnDelete_Click(object sender, EventArgs e)
        {
            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - btnDelete_Click - Begin");

            var builder = new AlertDialog.Builder(this);
            // The confirmation shows the selected photo's date and time so the user can identify
            // it.
            builder.SetMessage(string.Format(GetString(Resource.String.OptionsDeleteNoteDialogMessage), photoList[this.selectedPosition].Date.ToShortDateString(), photoList[this.selectedPosition].Date.ToLongTimeString()));

            builder.SetPositiveButton(Resource.String.Yes, ((alertDialogSender, alertDialogEventArgs) =>
            {
                // The note is removed from the RMLive database by GUID first, then from the local
                // database by ID. This mirrors the two inserts done after a capture.
                using (var rmLive = new MangoDatabase(QuickEntryInvoice.Instance.CustomerInvoice.RMLiveDatabaseName, MangoDatabase.DatabaseType.RMLive))
                {
                    var rmLivePhotoGUID = photoList[this.selectedPosition].GUID;
                    var rmLivePhotoToDelete = rmLive.Find<TransactionNote>(find => find.GUID == rmLivePhotoGUID);
                    rmLive.Delete(rmLivePhotoToDelete);
                }

                TransactionDatabase.Delete<TransactionNote>(photoList[this.selectedPosition].ID);

                // The refresh rebinds the adapter and disables the selection buttons, so the
                // removed row can no longer be acted on.
                ShowPhotoList();
            }));

            // "No" does nothing more; the dialog closes and the list is unchanged.
            builder.SetNegativeButton(Resource.String.No, ((alertDialogSender, alertDialogEventArgs) =>
            {
                return;
            }));

            var dialog = builder.Create();
            dialog.Show();

            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - btnDelete_Click - End");
        }

        #endregion

        #region Methods

        private void ShowPhotoList()
        {
            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - ShowPhotoList - Begin");

            // The route ID is chosen the same way as in OnActivityResult, from the scheduled stop
            // or else the invoice's primary stop. Both places must agree, or newly captured photos
            // will not appear in this list.
            var routeId = "";

            if(QuickEntryInvoice.Instance.ScheduledStop != null)
            {
                routeId = QuickEntryInvoice.Instance.ScheduledStop.RouteId;
            }
            else
            {
                routeId = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.RouteId;
            }

            // When the new customer wizard is on, the new-customer stop's photos are keyed by the
            // new customer's account number instead of a route ID. This must match what
            // OnActivityResult stores.
            if(QuickEntryNewCustomer.NewCustomer != null && HandheldClassSettings.UseNewCustomerWizard && QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.ID == HandheldClassSettings.NewCustomerStopID)
            {
                routeId = QuickEntryNewCustomer.NewCustomer.AccountNumber;
            }

            if (this.tank > -1)
            {
                // With a tank set, only that tank's photos are listed. Notes saved without a tank
                // have a null Tank, so they never match here.
                this.photoList = TransactionDatabase.Table<TransactionNote>().Where(data => data.Type == NoteType.Photo && data.RouteId == routeId && data.Tank == this.tank).ToList();
            }
            else
            {
                this.photoList = TransactionDatabase.Table<TransactionNote>().Where(data => data.Type == NoteType.Photo && data.RouteId == routeId).ToList();
            }

            lstPhotos.Adapter = new PhotoListRowAdapter(this, this.photoList);

            // Continue is disabled only when capture is forced and no photo exists yet. Otherwise
            // it is always enabled.
            if ((this.photoList == null || this.photoList.Count == 0) && this.forceCapture)
            {
                btnContinue.Enabled = false;
            }
            else
            {
                btnContinue.Enabled = true;
            }

            // After any refresh the old selection may no longer match the list, so every action
            // button is disabled until the next row click. selectedPosition itself is not reset.
            btnDelete.Enabled = false;
            btnView.Enabled = false;
            btnSend.Enabled = false;

            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - ShowPhotoList - End");
        }

        private void lstPhotos_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - lstPhotos_ItemClick - Begin");

            // The position indexes photoList directly, because the adapter is built from that same
            // list in the same order.
            this.selectedPosition = e.Position;

            btnDelete.Enabled = true;
            btnView.Enabled = true;
            btnSend.Enabled = true;

            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - lstPhotos_ItemClick - End");
        }

        void btnCapture_Click(object sender, EventArgs e)
        {
            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - btnCapture_Click - Begin");

            var intent = new Intent(MediaStore.ActionImageCapture);
            // Looks for an installed app that can handle the image-capture intent. If none is
            // found, a toast is shown instead.
            var activities = PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly);

            if (activities != null && activities.Count > 0)
            {
                // A GUID file name such as arspix_<guid>.jpg in the public Pictures folder keeps
                // each capture from overwriting another.
                fileCapturePhoto = new Java.IO.File(
                    Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath,
                    string.Format("arspix_{0}.jpg", Guid.NewGuid()));

                // ExtraOutput tells the camera app to write the full image to this URI rather than
                // return a thumbnail. Assigning the static field above also satisfies the
                // ForceCapture gate from this point on.
                intent.PutExtra(MediaStore.ExtraOutput, FileProvider.GetUriForFile(this, this.ApplicationContext.PackageName + ".provider", fileCapturePhoto));

                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                StartActivityForResult(intent, Resource.Id.btnCapture);
            }
            else
                Toast.MakeText(this, Resource.String.CameraNotFound, ToastLength.Short).Show();

            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - btnCapture_Click - End");
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - OnActivityResult - Begin");
            base.OnActivityResult(requestCode, resultCode, data);

            // Results other than Ok are ignored, so a cancelled capture adds nothing but still
            // leaves fileCapturePhoto set.
            if (resultCode == Result.Ok)
            {
                if (requestCode == Resource.Id.btnCapture)
                {
                    logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - OnActivityResult - Resource.Id.btnCapture 1");

                    // The camera app may return Ok without writing the file, so the file's
                    // existence is checked before it is read.
                    if (fileCapturePhoto != null && System.IO.File.Exists(fileCapturePhoto.AbsoluteFile.ToString()))
                    {
                        logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - OnActivityResult - Resource.Id.btnCapture 2");
                        // The returned data is stored as the note's image. A null or empty result
                        // is treated as a failed capture.
                        var picture = Graphics.GetCameraBitmapFromFile(fileCapturePhoto.AbsoluteFile.ToString(), HandheldClassSettings.CameraResolution);

                        if (picture != null && picture.Count() > 0)
                        {
                            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - OnActivityResult - Resource.Id.btnCapture 3");

                            Toast.MakeText(this, Resource.String.PhotoSaved, ToastLength.Short).Show();

                            TransactionNote transactionNote = new TransactionNote();

                            // The stop and route fields are taken from the same sources
                            // ShowPhotoList filters on, so the new note matches its query.
                            if(QuickEntryInvoice.Instance.ScheduledStop != null)
                            {
                                transactionNote.CustomerStopID = QuickEntryInvoice.Instance.ScheduledStop.CustomerStopID;
                                transactionNote.RouteId = QuickEntryInvoice.Instance.ScheduledStop.RouteId;
                            }
                            else
                            {
                                transactionNote.CustomerStopID = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.ID;
                                transactionNote.RouteId = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.RouteId;
                            }

                            if (QuickEntryNewCustomer.NewCustomer != null && HandheldClassSettings.UseNewCustomerWizard && QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.ID == HandheldClassSettings.NewCustomerStopID)
                            {
                                transactionNote.RouteId = QuickEntryNewCustomer.NewCustomer.AccountNumber;
                            }

                            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - OnActivityResult - Resource.Id.btnCapture 4");

                            // The invoice number is reused when the header already has one.
                            // Otherwise the next number is requested from Invoice.
                            var invoiceNumber = string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber) ? 
                                                Invoice.GetNextInvoiceNumber(false) : QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber;

                            // declare transaction note fields. if required: invoice number, route code, date, bitmap, and type
                            transactionNote.InvoiceNumber = invoiceNumber;
                            transactionNote.RouteCode = TodaysRouteSettings.RouteCode;
                            transactionNote.Date = DateHelper.CurrentTime;
                            transactionNote.Bitmap = picture;
                            transactionNote.Type = NoteType.Photo;
                            // Tank is stored as null when the screen has no tank filter, so the
                            // note only appears in the unfiltered list.
                            transactionNote.Tank = this.tank > -1 ? (int?)this.tank : null;
                            transactionNote.AfterDelivery = promptForPhotoAfterDelivery;

                            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - OnActivityResult - Resource.Id.btnCapture 5");

                            // The note is inserted locally first and then added to RMLive. The
                            // delete handler removes it from both.
                            TransactionDatabase.Insert(transactionNote);
                            
                            QuickEntryInvoice.Instance.CustomerInvoice.AddPhotoToRMLive(transactionNote);

                            ShowPhotoList();

                            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - OnActivityResult - Resource.Id.btnCapture 6");
                        }
                        else
                            Toast.MakeText(this, Resource.String.CameraPhotoNotFound, ToastLength.Short).Show();

                        // The camera file is deleted whether or not decoding succeeded, since any
                        // usable image now lives in the database.
                        System.IO.File.Delete(fileCapturePhoto.AbsoluteFile.ToString());
                    }
                }
                else if(requestCode == Resource.Id.btnSend)
                {
                    // fileSendPhoto is static, so it still points at the temp file when the
                    // chooser result comes back.
                    if (System.IO.File.Exists(fileSendPhoto.AbsoluteFile.ToString()))
                    {
                        System.IO.File.Delete(fileSendPhoto.AbsoluteFile.ToString());
                    }
                }
            }

            logging.Debug(LoggingType.Diagnostic, "PhotoListActivity - OnActivityResult - End");
        }

        #endregion
    }

    /// <summary>
    /// Binds the photo notes to rows that show each note's date and time.
    /// </summary>
    public class PhotoListRowAdapter : BaseAdapter
    {
        #region MemberVariables

        Activity activity;

        List<TransactionNote> photoList;

        #endregion

        #region Constuctor

        public PhotoListRowAdapter(Activity activity, List<TransactionNote> photoList)
            : base()
        {
            this.activity = activity;
            this.photoList = photoList;
        }

        #endregion

        #region Properties

        public override int Count
        {
            get { return this.photoList.Count; }
        }

        #endregion


        #region Methods

        public override Java.Lang.Object GetItem(int position)
        {
            // No item object is exposed; callers read photoList by position instead.
            return null;
        }

        public override long GetItemId(int position)
        {
            // Returns the note's database ID, the same value View and Send use to look the note
            // up.
            return this.photoList[position].ID;
        }

        #endregion

        #region Methods - GetView

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var row = convertView;

            // Inflates a new row only when the list has no recycled view to reuse.
            if (row == null)
            {
                row = activity.LayoutInflater.Inflate(Resource.Layout.PhotoListRow, null);
            }

            // Shows the short date and long time together, for example "3/4/2021 2:05:07 PM" in an
            // en-US culture.
            row.FindViewById<TextView>(Resource.Id.lblDate).Text = this.photoList[position].Date.ToShortDateString() + " " + this.photoList[position].Date.ToLongTimeString();

            return row;
        }

        #endregion
    }
}
