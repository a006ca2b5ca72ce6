/*
 * Provides two screens for sending stored transactions, plus a serializable tag that describes
 * each upload source. UploadTransactionsMenuActivity reuses a five-button layout with three
 * buttons hidden. Its first button uploads today's transactions after unload and load-verification
 * checks; its second asks for a driver password and then opens UploadHistoryMenuActivity. The
 * history screen maps its five buttons to archive files 1 to 5, can delete them all, and relabels
 * its buttons after each successful upload. Both screens build an UploadArchiveTag with
 * GetArchiveInformation, store it in the button's Tag, and send it to TransferActivity under
 * "ArchiveTag" beside the TransferType int.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using Newtonsoft.Json;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/UploadTransactionsMenuActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.UploadTransactionsMenuActivity)]
    public class UploadTransactionsMenuActivity : MangoMobileActivity
    {
        /// <summary>
        /// Kept as fields so RefreshUploadButtons can relabel and enable or disable them after an
        /// upload.
        /// </summary>
        private Button btnTodaysTransactions;
        private Button btnUploadHistory;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Set our view from the UploadTransactionsMenu layout resource
            SetContentView(Resource.Layout.UploadTransactionsMenu);
            // Set the event handlers/references
            btnTodaysTransactions = FindViewById<Button>(Resource.Id.UploadButton1);
            btnUploadHistory = FindViewById<Button>(Resource.Id.UploadButton2);
            // Buttons three to five and the clear-archive button are shown by
            // UploadHistoryMenuActivity on the same layout; here they are hidden, with Gone also
            // removing the clear button's space while Invisible keeps the buttons' space.
            FindViewById<Button>(Resource.Id.UploadButton3).Visibility = ViewStates.Invisible;
            FindViewById<Button>(Resource.Id.UploadButton4).Visibility = ViewStates.Invisible;
            FindViewById<Button>(Resource.Id.UploadButton5).Visibility = ViewStates.Invisible;
			// Set the event handlers
            btnTodaysTransactions.Click += UploadTransactions_Click;
            btnUploadHistory.Click += btnUploadHistory_Click;
            FindViewById<ImageButton>(Resource.Id.btnClearArchive).Visibility = ViewStates.Gone;
            RefreshUploadButtons();
        }

        private void UploadTransactions_Click(object sender, EventArgs e)
        {
            // Only Button senders are handled; any other sender returns without action.
            if (sender is Button)
            {
                MobileAdvancedCommunications.TransferType transferType;
                // RefreshUploadButtons stores GetArchiveInformation(0) in this Tag when the
                // invoice table has rows.
                UploadArchiveTag archiveTag = (UploadArchiveTag)((Button)sender).Tag;      // Will be null for today, otherwise it will be archive
                int messageResource = 0;       // OK, no check has been made.
                if (!IsOkayToUnload(false, ref messageResource))    // Allowing unload, cancel if not.
                {
                    // A false result shows the resource IsOkayToUnload left in messageResource and
                    // stops the upload.
                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetMessage(messageResource).SetPositiveButton(Resource.String.Button_Continue, delegate { });
                    Dialog dialog = builder.Create();
                    dialog.Show();
                    return;
                }

                // If load verification is used and today has not been verified, say no
                if (DataAccess.HandheldClassSettings.LoadVerificationRequired && !DataAccess.HandheldClassSettings.AfternoonVerificationNotRequired
                    && !DataAccess.TodaysRouteSettings.CheckInVerified)
                {
                    // Upload is blocked when load verification is on, the afternoon check is not
                    // waived and today's check-in is unverified. Both format arguments use the
                    // same test: if morning verification is also required they name the morning
                    // check-in, otherwise the plain check-in texts.
                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetMessage(GetString(Resource.String.LoadVerification_Message,
                                                 new Java.Lang.Object[] {
                                                           GetString(DataAccess.HandheldClassSettings.LoadVerificationRequired
                                                           && !DataAccess.HandheldClassSettings.MorningLoadVerificationNotRequired
                                                           ? Resource.String.LoadVerification_MorningCheckIn
                                                           : Resource.String.LoadVerification_CheckIn),
                                                           GetString(DataAccess.HandheldClassSettings.LoadVerificationRequired
                                                           && !DataAccess.HandheldClassSettings.MorningLoadVerificationNotRequired
                                                           ? Resource.String.LoadVerification_Morning
                                                           : Resource.String.LoadVerification_CheckIn_Message)
                                                       }))
				           .SetPositiveButton(Resource.String.Button_Continue, delegate { });
                    Dialog dialog = builder.Create();
                    dialog.Show();
                    return;
                }

                // The type is always UploadToday on this screen; the tag is sent alongside it.
                transferType = MobileAdvancedCommunications.TransferType.UploadToday;
                LoadTransferActivity(transferType, Resource.Id.UploadButton1, archiveTag); // Archive may be null - if so, Today is uploaded
            }
        }

        private void btnUploadHistory_Click(object sender, EventArgs e)
        {
            // Upload history sits behind a driver password check; EmployeeType is sent as an int,
            // and the result comes back under request code UploadButton2.
            var intent = new Intent(this, typeof(LoginActivity));
            intent.PutExtra("CheckPasswordType", Convert.ToInt32(EmployeeType.Driver));
            StartActivityForResult(intent, Resource.Id.UploadButton2);
        }

        private void LoadTransferActivity(MobileAdvancedCommunications.TransferType type, int resourceId, UploadArchiveTag archiveTag)
        {
            // The TransferType enum is sent as an int, and the tag, a Java serializable object, is
            // written through its exported writeObject.
            var intent = new Intent(this, typeof(TransferActivity));
            intent.PutExtra("TransferType", (int)type);
            intent.PutExtra("ArchiveTag", archiveTag);
            // resourceId becomes the request code that OnActivityResult switches on.
            StartActivityForResult(intent, resourceId);
        }

        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            switch (requestCode)
            {
                case Resource.Id.UploadButton1:  // Returning from uploading today's transactions
                    // On success the labels are rebuilt before the completion dialog, since the
                    // upload may have changed the invoice table and archive files.
                    if (resultCode == Result.Ok)
                    {
                        RefreshUploadButtons();
                        // A null listener means the button only dismisses the dialog.
                        new AlertDialog.Builder(this).SetPositiveButton(Resource.String.Button_Continue, (IDialogInterfaceOnClickListener)null)
                                     .SetMessage(GetString(Resource.String.UploadTransactions_complete)).Create().Show();
                    }
                    break;

                case Resource.Id.UploadButton2:  // Returning from the password check, open the upload history
                    if (resultCode == Result.Ok)
                        StartActivity(typeof(UploadHistoryMenuActivity));
                    break;
            }
        }

        // Refresh buttons as an upload may have occurred
        void RefreshUploadButtons()
        {
            // With no invoice headers, the first button is labelled NoData and disabled and its
            // Tag is left unchanged; otherwise GetArchiveInformation(0) supplies both its label
            // and its tag.
            UploadArchiveTag archiveInformation;
            // Get Archive Information for Today or the First Upload button
            if (DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>().Count() == 0)
            {
                btnTodaysTransactions.Text = GetString(Resource.String.Transfer_Upload_Today) + System.Environment.NewLine + GetString(Resource.String.NoData);
                btnTodaysTransactions.Enabled = false;
            }
            else
            {
                archiveInformation = UploadArchiveTag.GetArchiveInformation(0);
                btnTodaysTransactions.Text = archiveInformation.GetButtonText(this);
                btnTodaysTransactions.Tag = archiveInformation;
            }

            // Retrieve Save History Button information
            var archiveFile = MobileAdvancedCommunications.ArchiveFileName(1);
            // Archive 1 decides whether any history exists; when that file is missing the history
            // button is disabled.
            if (!File.Exists(archiveFile))
            {
                btnUploadHistory.Text = GetString(Resource.String.Transfer_Upload_Archive) + System.Environment.NewLine + GetString(Resource.String.NoData);
                btnUploadHistory.Enabled = false;
            }
            else
            {
                // The label counts every file matching the pattern in the personal folder: exactly
                // one gives the singular ArchiveFile text, while three give ArchiveFiles formatted
                // with 3.
                var dbFiles = Directory.GetFiles(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "MangoMobileArch*.db");
                btnUploadHistory.Enabled = true;
                btnUploadHistory.Text = GetString(Resource.String.Transfer_Upload_Archive) + "\n" + (dbFiles.Length == 1 ? GetString(Resource.String.ArchiveFile) : string.Format(GetString(Resource.String.ArchiveFiles), dbFiles.Length));
            }
        }
    }

    /// <summary>
    /// Lists archives 1 to 5 on the shared five-button layout; each button uploads its own archive,
    /// and the clear-archive button deletes all five after confirmation.
    /// </summary>
    [Activity(Label = "@string/UploadHistoryMenuActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.UploadHistoryMenuActivity)]
    public class UploadHistoryMenuActivity : MangoMobileActivity
    {
        /// <summary>
        /// One button per archive number; UploadTransactions_Click compares the sender against
        /// these references to pick the archive.
        /// </summary>
        private Button btnArchive1;
        private Button btnArchive2;
        private Button btnArchive3;
        private Button btnArchive4;
        private Button btnArchive5;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Set our view from the UploadTransactionsMenu layout resource
            SetContentView(Resource.Layout.UploadTransactionsMenu);
            // Set the event handlers
            btnArchive1 = FindViewById<Button>(Resource.Id.UploadButton1);
            btnArchive2 = FindViewById<Button>(Resource.Id.UploadButton2);
            btnArchive3 = FindViewById<Button>(Resource.Id.UploadButton3);
            btnArchive4 = FindViewById<Button>(Resource.Id.UploadButton4);
            btnArchive5 = FindViewById<Button>(Resource.Id.UploadButton5);
            btnArchive1.Click += UploadTransactions_Click;
            btnArchive2.Click += UploadTransactions_Click;
            btnArchive3.Click += UploadTransactions_Click;
            btnArchive4.Click += UploadTransactions_Click;
            btnArchive5.Click += UploadTransactions_Click;
            FindViewById<ImageButton>(Resource.Id.btnClearArchive).Click += btnClearArchive_Click;
            RefreshUploadButtons();
        }

        /// <summary>
        /// The dialog is not cancelable, so the user must answer Yes or No; only Yes deletes the
        /// archives.
        /// </summary>
        private void btnClearArchive_Click(object sender, EventArgs e)
        {
            new AlertDialog.Builder(this).SetMessage(Resource.String.UploadHistoryMenu_ClearArchives)
                         .SetPositiveButton(Resource.String.Button_Yes, delegate { ClearArchives(); }).SetNegativeButton(Resource.String.Button_No, delegate { })
                         .SetCancelable(false).Create().Show();
        }

        private void ClearArchives()
        {
            // Archive numbers run 1 to 5, matching the five buttons; missing files are skipped,
            // and the relabel afterwards shows the deleted archives as disabled NoData buttons.
            for (int archiveNumber = 1; archiveNumber <= 5; archiveNumber++)
            {
                var archiveFile = MobileAdvancedCommunications.ArchiveFileName(archiveNumber);
                if (File.Exists(archiveFile))
                    File.Delete(archiveFile);
            }
            RefreshUploadButtons();
        }

        private void UploadTransactions_Click(object sender, EventArgs e)
        {
            MobileAdvancedCommunications.TransferType type;
            int resourceId;
            if (sender is Button)
            {
                // The if-chain maps each button reference to its archive TransferType and request
                // code; any Button that matches none of the first four is treated as archive 5.
                resourceId = 0;
                UploadArchiveTag archiveTag = (UploadArchiveTag)((Button)sender).Tag;
                if (sender.Equals(btnArchive1))
                {
                    type = MobileAdvancedCommunications.TransferType.UploadArchive1;
                    resourceId = Resource.Id.UploadButton1;
                }
                else if (sender.Equals(btnArchive2))
                {
                    type = MobileAdvancedCommunications.TransferType.UploadArchive2;
                    resourceId = Resource.Id.UploadButton2;
                }
                else if (sender.Equals(btnArchive3))
                {
                    type = MobileAdvancedCommunications.TransferType.UploadArchive3;
                    resourceId = Resource.Id.UploadButton3;
                }
                else if (sender.Equals(btnArchive4))
                {
                    type = MobileAdvancedCommunications.TransferType.UploadArchive4;
                    resourceId = Resource.Id.UploadButton4;
                }
                else
                {
                    type = MobileAdvancedCommunications.TransferType.UploadArchive5;
                    resourceId = Resource.Id.UploadButton5;
                }

				// With the perpetual inventory module on, the user must confirm a warning first;
				// type, resourceId and archiveTag are captured by the Yes delegate, which runs
				// after this method has returned.
				if (DataAccess.HandheldClassSettings.PerpetualInventoryModule)
                {
                    new AlertDialog.Builder(this).SetMessage(Resource.String.UploadArchive_PerpetualWarning)
                                 .SetPositiveButton(Resource.String.Button_Yes,
                                                    delegate { LoadTransferActivity(type, resourceId, archiveTag); }).SetNegativeButton(Resource.String.Button_No, delegate { })
                                 .Create().Show();
                }
                else
                    LoadTransferActivity(type, resourceId, archiveTag);
            }
        }

        /// <summary>
        /// Like the today menu's helper: the int TransferType and the serializable tag go to
        /// TransferActivity under the button's request code.
        /// </summary>
        private void LoadTransferActivity(MobileAdvancedCommunications.TransferType type, int resourceId, UploadArchiveTag archiveTag)
        {
            var intent = new Intent(this, typeof(TransferActivity));
            intent.PutExtra("TransferType", (int)type);
            intent.PutExtra("ArchiveTag", archiveTag);
            StartActivityForResult(intent, resourceId);
        }

        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Every request code on this screen is an archive upload, so any Ok result relabels
            // all five buttons and shows a completion message.
            if (resultCode == Result.Ok)
            {
                RefreshUploadButtons();
                new AlertDialog.Builder(this).SetPositiveButton(Resource.String.Button_Continue, (IDialogInterfaceOnClickListener)null)
                             .SetMessage("Upload Complete!").Create().Show();
            }
        }

        /// <summary>
        /// Runs the same check for archives 1 to 5: a missing file gives a disabled NoData button,
        /// and an existing one is enabled and gets its label and tag from GetArchiveInformation,
        /// which may mark it Invalid.
        /// </summary>
        private void RefreshUploadButtons()
        {
            UploadArchiveTag archiveInformation;

            if (!File.Exists(MobileAdvancedCommunications.ArchiveFileName(1)))
            {
                btnArchive1.Text = GetString(Resource.String.NoData);
                btnArchive1.Enabled = false;
            }
            else
            {
                btnArchive1.Enabled = true;
                archiveInformation = UploadArchiveTag.GetArchiveInformation(1);
                btnArchive1.Text = archiveInformation.GetButtonText(this);
                btnArchive1.Tag = archiveInformation;
            }

            if (!File.Exists(MobileAdvancedCommunications.ArchiveFileName(2)))
            {
                btnArchive2.Text = GetString(Resource.String.NoData);
                btnArchive2.Enabled = false;
            }
            else
            {
                btnArchive2.Enabled = true;
                archiveInformation = UploadArchiveTag.GetArchiveInformation(2);
                btnArchive2.Text = archiveInformation.GetButtonText(this);
                btnArchive2.Tag = archiveInformation;
            }

            if (!File.Exists(MobileAdvancedCommunications.ArchiveFileName(3)))
            {
                btnArchive3.Text = GetString(Resource.String.NoData);
                btnArchive3.Enabled = false;
            }
            else
            {
                btnArchive3.Enabled = true;
                archiveInformation = UploadArchiveTag.GetArchiveInformation(3);
                btnArchive3.Text = archiveInformation.GetButtonText(this);
                btnArchive3.Tag = archiveInformation;
            }

            if (!File.Exists(MobileAdvancedCommunications.ArchiveFileName(4)))
            {
                btnArchive4.Text = GetString(Resource.String.NoData);
                btnArchive4.Enabled = false;
            }
            else
            {
                btnArchive4.Enabled = true;
                archiveInformation = UploadArchiveTag.GetArchiveInformation(4);
                btnArchive4.Text = archiveInformation.GetButtonText(this);
                btnArchive4.Tag = archiveInformation;
            }

            if (!File.Exists(MobileAdvancedCommunications.ArchiveFileName(5)))
            {
                btnArchive5.Text = GetString(Resource.String.NoData);
                btnArchive5.Enabled = false;
            }
            else
            {
                btnArchive5.Enabled = true;
                archiveInformation = UploadArchiveTag.GetArchiveInformation(5);
                btnArchive5.Text = archiveInformation.GetButtonText(this);
                btnArchive5.Tag = archiveInformation;
            }
        }
    }

    /// <summary>
    /// Summary of one upload source, held in a button's Tag and sent to TransferActivity; deriving
    /// from Java.Lang.Object and implementing Java.IO.ISerializable lets it go into an Intent as a
    /// serializable extra, and OptIn limits the JSON to the JsonProperty members.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class UploadArchiveTag : Java.Lang.Object, Java.IO.ISerializable
    {
        public UploadArchiveTag()
        {
        }

        /// <summary>
        /// Constructor with the JNI handle signature the Xamarin.Android runtime uses when it wraps
        /// an existing Java instance.
        /// </summary>
        public UploadArchiveTag(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// ArchiveNumber 0 stands for today's transactions and 1 to 5 for the archive files, as the
        /// call sites and GetButtonText use it.
        /// </summary>
        [JsonProperty]
        public int ArchiveNumber { get; set; }
        [JsonProperty]
        public string Route { get; set; } = "";
        [JsonProperty]
        public DateTime RouteDate { get; set; } = DateTime.Today;
        [JsonProperty]
        public int InvoiceCount { get; set; }
        [JsonProperty]
        public decimal InvoiceTotal { get; set; }
        [JsonProperty]
        public int PaymentCount { get; set; }
        [JsonProperty]
        public decimal PaymentTotal { get; set; }
        /// <summary>
        /// Set when the database lacks route data or could not be read; GetButtonText then shows
        /// only Archive_Invalid.
        /// </summary>
        [JsonProperty]
        public bool Invalid { get; set; }

        /// <summary>
        /// For a valid tag, the first format argument is the Today label for archive 0, or else the
        /// Archived text filled with the route (Archive_NoRoute when null) and the short route
        /// date; the invoice and payment counts, and the totals passed through ToTotalString, fill
        /// the rest.
        /// </summary>
        public string GetButtonText(Android.Content.Context context)
        {
            string textString = !Invalid ? string.Format(context.GetString(Resource.String.UploadTransactions_ArchiveInformation),
                                                         ArchiveNumber == 0 ? context.GetString(Resource.String.Transfer_Upload_Today)
                                                                            : string.Format(context.GetString(Resource.String.Transfer_Upload_Archived), Route ?? context.GetString(Resource.String.Archive_NoRoute), RouteDate.ToShortDateString()), 
                                                         InvoiceCount, InvoiceTotal.ToTotalString(), PaymentCount, PaymentTotal.ToTotalString())
			                                       : context.GetString(Resource.String.Archive_Invalid);
            return textString;
        }

        /// <summary>
        /// Java deserialization calls this exported readObject: it reads one UTF string, parses it
        /// as JSON into a temporary tag and copies its eight properties onto this instance.
        /// </summary>
        [Java.Interop.Export("readObject", Throws = new[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void ReadObjectDummy(Java.IO.ObjectInputStream source)
        {
            UploadArchiveTag data = JsonConvert.DeserializeObject<UploadArchiveTag>(source.ReadUTF());
            ArchiveNumber = data.ArchiveNumber;
            Route = data.Route;
            RouteDate = data.RouteDate;
            InvoiceCount = data.InvoiceCount;
            InvoiceTotal = data.InvoiceTotal;
            PaymentCount = data.PaymentCount;
            PaymentTotal = data.PaymentTotal;
            Invalid = data.Invalid;
        }

        /// <summary>
        /// Copies the eight properties into a fresh tag and writes its JSON as a single UTF string,
        /// the exact form readObject reads back, so adding a property means updating both methods.
        /// </summary>
        [Java.Interop.Export("writeObject", Throws = new[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void WriteObjectDummy(Java.IO.ObjectOutputStream destination)
        {
            UploadArchiveTag data = new UploadArchiveTag();
            data.ArchiveNumber = ArchiveNumber;
            data.Route = Route;
            data.RouteDate = RouteDate;
            data.InvoiceCount = InvoiceCount;
            data.InvoiceTotal = InvoiceTotal;
            data.PaymentCount = PaymentCount;
            data.PaymentTotal = PaymentTotal;
            data.Invalid = Invalid;
            destination.WriteUTF(JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Opens the database named by ArchiveFileName in the personal folder and fills a tag with
        /// its route, invoice and payment summary; a missing TodaysRoute table, an empty one, or
        /// any exception inside the try yields a tag with Invalid set.
        /// </summary>
        public static UploadArchiveTag GetArchiveInformation(int archiveNumber)
        {
            UploadArchiveTag archiveInformation = new UploadArchiveTag();
            string dbName = MobileAdvancedCommunications.ArchiveFileName(archiveNumber);
            try
            {
                using (MangoDatabase connection = new MangoDatabase(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), dbName),
                                                                    MangoDatabase.DatabaseType.Archive, false))
                {
                    // An archive with no TodaysRoute table is an old one and is marked Invalid.
                    if (connection.TableExists<TodaysRoute>())
                    {
                        // For archive 0 the route comes from the live
                        // DataAccess.TodaysRouteSettings rather than the database's own table,
                        // while counts and sums still come from this connection.
                        var todaysRouteSettings = archiveNumber == 0 ? DataAccess.TodaysRouteSettings : connection.Table<TodaysRoute>().FirstOrDefault();
                        if (todaysRouteSettings == null) // Old archive, cannot be uploaded
                            archiveInformation.Invalid = true;
                        else
                        {
                            archiveInformation.ArchiveNumber = archiveNumber;
                            archiveInformation.Route = todaysRouteSettings.RouteCode;
                            archiveInformation.RouteDate = todaysRouteSettings.DeliveryDate;
                            archiveInformation.InvoiceCount = connection.Table<TransactionInvoiceHeader>().Count();
                            // The invoice total is Amount plus Tax summed over every header, so
                            // headers of 10 + 1 and 5 + 0.5 give 16.5; the payment total sums
                            // Amount only.
                            archiveInformation.InvoiceTotal = connection.Table<TransactionInvoiceHeader>().Sum(data => data.Amount + data.Tax);
                            archiveInformation.PaymentCount = connection.Table<TransactionPayment>().Count();
                            archiveInformation.PaymentTotal = connection.Table<TransactionPayment>().Sum(data => data.Amount);
                        }
                    }
                    else // Old archive, cannot be uploaded
                        archiveInformation.Invalid = true;
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                // Logging the file name and setting Invalid turns a read failure into an Invalid
                // button label instead of an exception in the menu.
                DataAccess.Log(LoggingLevel.Error, LoggingType.System, "Error reading summary information from " + dbName, ex);
                archiveInformation.Invalid = true;
            }
            return archiveInformation;
        }
    }
}
