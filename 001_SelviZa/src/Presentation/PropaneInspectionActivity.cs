/*
 * Drives a propane inspection for the current invoice as a step-by-step wizard. It first loads the
 * inspection header and its child lists from the transaction database, or builds them from
 * customer data, equipment and an optional copy of the stop's last inspection. It then shows one
 * fragment per step, numbered 0 to 8. Continue copies the shown step's inputs through
 * SaveCurrentStep, checks that step and advances; a failed check does step-- so the later step++
 * keeps the user where they are. Steps 7 and 8 may first open a comments preview through
 * ShowCommentList, and its result in OnActivityResult shows the step's fragment.
 * SaveInspectionData writes everything at the last step or when printing.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Environment = System.Environment;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data;
using SelviZa.Data.Enum;
using SelviZa.SignatureCapture;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Portrait-only screen with the soft keyboard hidden at start. One instance holds a whole
    /// inspection for QuickEntryInvoice.Instance.CustomerInvoice, and every step shown here reads
    /// or writes its fields.
    /// </summary>
    [Activity(Label = "@string/PropaneInspectionActivity", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class PropaneInspectionActivity : SelviZaActivity
    {
        /// <summary>
        /// Raised by Date_Changed with the date picked in the dialog that OnCreateDialog builds;
        /// with no subscriber the pick is dropped.
        /// </summary>
        public delegate void DateChangedEventHandler(DateTime dateTime);
        public event DateChangedEventHandler DateChangedEvent;

        private ILogging logging = Logging.SetupLogging();
        /// <summary>
        /// Working copies of the inspection's child rows. OnCreate fills them from the transaction
        /// database, from the last inspection or from customer data, LoadFirstStep adds equipment,
        /// and SaveInspectionData stamps each with Header.GUID and writes it.
        /// </summary>
        public List<TransactionPropaneInspectionLocation> Locations = new List<TransactionPropaneInspectionLocation>();
        public List<TransactionPropaneInspectionTank> PropaneTanks = new List<TransactionPropaneInspectionTank>();
        public List<TransactionPropaneInspectionRegulator> PropaneRegulators = new List<TransactionPropaneInspectionRegulator>();
        public List<TransactionPropaneInspectionAppliance> PropaneAppliances = new List<TransactionPropaneInspectionAppliance>();
        public List<TransactionPropaneInspectionExtraPart> PropaneExtraParts = new List<TransactionPropaneInspectionExtraPart>();
        public List<TransactionPropaneInspectionRegulatorTest> PressureTests = new List<TransactionPropaneInspectionRegulatorTest>();
        public List<TransactionPropaneInspectionCheck> CustomerChecks = new List<TransactionPropaneInspectionCheck>();
        public List<TransactionPropaneInspectionCheck> DriverChecks = new List<TransactionPropaneInspectionCheck>();

        /// <summary>
        /// Index of the wizard step on screen, 0 to 8 as ShowStep maps it. btnContinue_Click may
        /// lower it briefly to keep the same step, and it ends at 9 after the final save.
        /// </summary>
        private int step = 0;
        /// <summary>
        /// True while a sub-screen opened by SetFragment is shown with the buttons hidden;
        /// OnBackPressed then closes that screen instead of moving a step.
        /// </summary>
        private bool subStep = false;
        /// <summary>
        /// Read-only view of step for other classes; only this activity changes it.
        /// </summary>
        public int Step
        {
            get { return step; }
        }

        #region Views
        private LinearLayout llButtons;
        private ImageButton btnContinue, btnPrint, btnPrevious;
        #endregion

        /// <summary>
        /// Date the picker dialog opens on. OnCreateDialog reads it, and this class never assigns
        /// it, so it stays DateTime.MinValue unless set from outside.
        /// </summary>
        public DateTime GetDate;
        /// <summary>
        /// Signature pad whose CanvasBitmap steps 7 and 8 check and copy. This class never assigns
        /// it, so it has to be set before those steps run.
        /// </summary>
        public SignatureCaptureView scvCurrentSignature;

        /// <summary>
        /// Each step fragment is created once with the activity, so moving between steps puts the
        /// same instance back with whatever it already holds.
        /// </summary>
        PropaneInspectionStartFragment propaneInspectionStartFragment = new PropaneInspectionStartFragment();
        PropaneInspectionDetailFragment propaneInspectionDetailFragment = new PropaneInspectionDetailFragment();
        PropaneInspectionTankListFragment propaneInspectionTankListFragment = new PropaneInspectionTankListFragment();
        PropaneInspectionRegulatorListFragment propaneInspectionRegulatorListFragment = new PropaneInspectionRegulatorListFragment();
        PropaneInspectionApplianceListFragment propaneInspectionApplianceListFragment = new PropaneInspectionApplianceListFragment();
        PropaneInspectionExtraPartListFragment propaneInspectionExtraPartListFragment = new PropaneInspectionExtraPartListFragment();
        PropaneInspectionCappedOpeningsFragment propaneInspectionCappedOpeningsFragment = new PropaneInspectionCappedOpeningsFragment();
        PropaneInspectionLeakPressureCheckFragment propaneInspectionLeakPressureCheckFragment = new PropaneInspectionLeakPressureCheckFragment();
        PropaneInspectionCustomerChecksFragment propaneInspectionCustomerChecksFragment = new PropaneInspectionCustomerChecksFragment();
        PropaneInspectionDriverSignatureFragment propaneInspectionDriverSignatureFragment = new PropaneInspectionDriverSignatureFragment();

        /// <summary>
        /// Transaction record for this inspection. Its GUID links every child row, and an ID above
        /// 0 tells SaveInspectionData to delete rows from an earlier save first.
        /// </summary>
        public TransactionPropaneInspection Header;
        /// <summary>
        /// Signatures kept as bitmaps while the wizard runs. SaveCurrentStep takes them from the
        /// pad at steps 7 and 8, and SaveInspectionData encodes them to PNG bytes on Header.
        /// </summary>
        public Bitmap CustomerSignatureBitmap;
        public Bitmap DriverSignatureBitmap;
        /// <summary>
        /// Static, so every instance shares it. Each ShowCommentList call replaces it, so it holds
        /// only the comments gathered by the latest call.
        /// </summary>
        public static List<PropaneInspectionCommentDetail> CommentDetailList = new List<PropaneInspectionCommentDetail>();

        /// <summary>
        /// Loads the inspection in one of three ways. An existing transaction for this invoice is
        /// read back in full. Otherwise a new header is seeded with blank checks and the stop's
        /// appliances, and if the stop has a last inspection the user may copy it. LoadFirstStep
        /// runs once on every path; when the copy dialog is shown, it runs only after the user
        /// answers.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                SetContentView(Resource.Layout.Activity_Master_Detail);

                // Set when the copy-last-inspection dialog is shown. The LoadFirstStep call at the
                // end is then skipped and runs from the dialog's buttons instead, after Header and
                // the lists are final.
                bool lastInspectionUsed = false;

                // One inspection per invoice: the lookup uses the invoice header GUID, and a miss
                // means this invoice has no saved inspection yet.
                Header = DataAccess.TransactionDatabase.Find<TransactionPropaneInspection>(find => find.TransactionInvoiceHeaderGUID == QuickEntryInvoice.Instance.CustomerInvoice.Header.GUID);
                if (Header == null)
                {
                    Header = new TransactionPropaneInspection();
                    Header.TransactionInvoiceHeaderGUID = QuickEntryInvoice.Instance.CustomerInvoice.Header.GUID;

                    // Four customer checks at positions 0 to 3, matched by index to the four check
                    // boxes SaveCurrentStep reads at step 7. CheckType is left at its default
                    // here.
                    CustomerChecks.Clear();
                    CustomerChecks.Add(new TransactionPropaneInspectionCheck { Position = 0, Checked = false });
                    CustomerChecks.Add(new TransactionPropaneInspectionCheck { Position = 1, Checked = false });
                    CustomerChecks.Add(new TransactionPropaneInspectionCheck { Position = 2, Checked = false });
                    CustomerChecks.Add(new TransactionPropaneInspectionCheck { Position = 3, Checked = false });

                    // Driver checks mirror the customer ones: index 0 to 3 for the four boxes read
                    // at step 8, tagged with the Driver type.
                    DriverChecks.Clear();
                    DriverChecks.Add(new TransactionPropaneInspectionCheck { Position = 0, Checked = false, CheckType = PropaneInspectionCheckType.Driver });
                    DriverChecks.Add(new TransactionPropaneInspectionCheck { Position = 1, Checked = false, CheckType = PropaneInspectionCheckType.Driver });
                    DriverChecks.Add(new TransactionPropaneInspectionCheck { Position = 2, Checked = false, CheckType = PropaneInspectionCheckType.Driver });
                    DriverChecks.Add(new TransactionPropaneInspectionCheck { Position = 3, Checked = false, CheckType = PropaneInspectionCheckType.Driver });

                    // Appliances start from the customer's recorded assets for this stop, one
                    // inspection appliance per asset.
                    List<PropaneCustomerAsset> propaneCustomerAssets = DataAccess.Database.Table<PropaneCustomerAsset>().Where(d => d.CustomerStopID == QuickEntryInvoice.Instance.CustomerInvoice.Header.CustomerStopID).ToList();
                    foreach (PropaneCustomerAsset customerAsset in propaneCustomerAssets)
                    {
                        PropaneAppliance propaneAppliance = DataAccess.Database.Find<PropaneAppliance>(customerAsset.PropaneApplianceID);

                        // The asset's own manufacturer wins. The appliance type's manufacturer ID
                        // fills in only when the asset has neither an ID nor a typed description;
                        // for example, an asset with no ID but description "X" keeps no ID and
                        // shows "X" as its code.
                        long? manufacturerId = customerAsset.ManufacturerID;
                        if (!manufacturerId.HasValue && string.IsNullOrWhiteSpace(customerAsset.ManufacturerDescription))
                        {
                            manufacturerId = propaneAppliance.ManufacturerID;
                        }

                        // With no ID, manufacturer is null, so the code below falls back to the
                        // asset's description.
                        Manufacturer manufacturer = manufacturerId.HasValue ? DataAccess.Database.Find<Manufacturer>(manufacturerId.Value) : default;

                        // Fields are copied straight from the asset. The Header.GUID link set here
                        // is stamped again by SaveInspectionData when saving.
                        PropaneAppliances.Add(new TransactionPropaneInspectionAppliance
                        {
                            PropaneApplianceID = customerAsset.PropaneApplianceID,
                            ManufacturerID = manufacturerId,
                            ManufacturerCode = manufacturer?.Code ?? customerAsset.ManufacturerDescription,
                            TransactionPropaneInspectionGuid = Header.GUID,
                            PropaneApplianceCode = propaneAppliance.Code,
                            ForHeating = customerAsset.ForHeating,
                            Location = customerAsset.Location,
                            ManualShutoff = customerAsset.ManualShutoff,
                            ModelNumber = customerAsset.ModelNumber,
                            Vented = customerAsset.Vented,
                            HasPilotSafetySystem = customerAsset.HasPilotSafetySystem,
                            PilotSafetySystem = customerAsset.PilotSafetySystem,
                            SerialNumber = customerAsset.SerialNumber,
                            Usage = customerAsset.Usage,
                            UsagePercent = customerAsset.UsagePercent,
                            Electric = customerAsset.Electric
                        });
                    }

                    // The last inspection kept for this customer stop, if any, can seed the new
                    // one.
                    PropaneInspectionLastTransaction lastInspection = DataAccess.Database.Find<PropaneInspectionLastTransaction>(find => find.CustomerStopId == QuickEntryInvoice.Instance.CustomerInvoice.Header.CustomerStopID);
                    if (lastInspection != null)
                    {
                        lastInspectionUsed = true;

                        // The dialog does not block: OnCreate returns while it is shown, and each
                        // button ends by calling LoadFirstStep.
                        new AlertDialog.Builder(this).SetMessage(Resource.String.PropaneLastInspectionFound).SetPositiveButton(Resource.String.AlertYes, (alertDialogSender, alertDialogEventArgs) =>
                        {
                            var CustomerInvoiceHeaderGuid = QuickEntryInvoice.Instance.CustomerInvoice.Header.GUID;
                            // Yes replaces the newly built Header with one converted from the last
                            // inspection and tied to this invoice's GUID. The lists below are
                            // converted against that new header's GUID.
                            Header = lastInspection.GetPropaneInspectionTransaction<TransactionPropaneInspection>(CustomerInvoiceHeaderGuid);

                            // Each of these lists is replaced by the last inspection's rows
                            // converted to transaction rows. This includes the customer checks
                            // seeded above; the driver checks stay as seeded.
                            Locations = DataAccess.Database.Table<PropaneInspectionLocation>().Where(find => find.PropaneInspectionLastTransactionId.Equals(lastInspection.ID)).ToList().Select(d => d.GetPropaneInspectionTransaction<TransactionPropaneInspectionLocation>(Header.GUID)).ToList();
                            PropaneTanks = DataAccess.Database.Table<PropaneInspectionTank>().Where(find => find.PropaneInspectionLastTransactionId.Equals(lastInspection.ID)).ToList().Select(d => d.GetPropaneInspectionTransaction<TransactionPropaneInspectionTank>(Header.GUID)).ToList();
                            PropaneRegulators = DataAccess.Database.Table<PropaneInspectionRegulator>().Where(find => find.PropaneInspectionLastTransactionId.Equals(lastInspection.ID)).ToList().Select(d => d.GetPropaneInspectionTransaction<TransactionPropaneInspectionRegulator>(Header.GUID)).ToList();
                            PropaneExtraParts = DataAccess.Database.Table<PropaneInspectionExtraPart>().Where(find => find.PropaneInspectionLastTransactionId.Equals(lastInspection.ID)).ToList().Select(d => d.GetPropaneInspectionTransaction<TransactionPropaneInspectionExtraPart>(Header.GUID)).ToList();
                            PressureTests = DataAccess.Database.Table<PropaneInspectionRegulatorTest>().Where(find => find.PropaneInspectionLastTransactionId.Equals(lastInspection.ID)).ToList().Select(d => d.GetPropaneInspectionTransaction<TransactionPropaneInspectionRegulatorTest>(Header.GUID)).ToList();
                            CustomerChecks = DataAccess.Database.Table<PropaneInspectionCustomerCheck>().Where(find => find.PropaneInspectionLastTransactionId.Equals(lastInspection.ID)).ToList().Select(d => d.GetPropaneInspectionTransaction<TransactionPropaneInspectionCheck>(Header.GUID)).ToList();

                            // Appliances are not replaced. The asset-built list stays and only
                            // takes comments from last-inspection appliances with the same serial
                            // number; an appliance with no match keeps its comments unset.
                            var appliances = DataAccess.Database.Table<PropaneInspectionAppliance>().Where(find => find.PropaneInspectionLastTransactionId.Equals(lastInspection.ID)).ToList();
                            foreach (var applianceData in appliances)
                            {
                                var txnAppliance = PropaneAppliances.FirstOrDefault(d => d.SerialNumber == applianceData.SerialNumber);
                                if (txnAppliance != null)
                                {
                                    txnAppliance.Comments = applianceData.Comments;
                                }
                            }

                            // Runs after the lists are copied, so equipment already present by
                            // serial number is not added a second time.
                            LoadFirstStep();
                        }).SetNegativeButton(Resource.String.AlertNo, (alertDialogSender, alertDialogEventArgs) =>
                        {
                            LoadFirstStep();
                        }).Create().Show();
                    }
                }
                else
                {
                    // Existing inspection: every child list is read back from the transaction
                    // database by the header GUID, replacing the empty initial lists.
                    Locations = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionLocation>().Where(find => find.TransactionPropaneInspectionGuid.Equals(Header.GUID)).ToList();
                    PropaneTanks = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionTank>().Where(find => find.TransactionPropaneInspectionGuid.Equals(Header.GUID)).ToList();
                    PropaneRegulators = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionRegulator>().Where(find => find.TransactionPropaneInspectionGuid.Equals(Header.GUID)).ToList();
                    PropaneAppliances = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionAppliance>().Where(find => find.TransactionPropaneInspectionGuid.Equals(Header.GUID)).ToList();
                    PropaneExtraParts = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionExtraPart>().Where(find => find.TransactionPropaneInspectionGuid.Equals(Header.GUID)).ToList();
                    PressureTests = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionRegulatorTest>().Where(find => find.TransactionPropaneInspectionGuid.Equals(Header.GUID)).ToList();
                    // Customer and driver checks share one table and are split by CheckType.
                    CustomerChecks = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionCheck>().Where(find => find.TransactionPropaneInspectionGuid.Equals(Header.GUID) && find.CheckType == PropaneInspectionCheckType.Customer).ToList();
                    DriverChecks = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionCheck>().Where(find => find.TransactionPropaneInspectionGuid.Equals(Header.GUID) && find.CheckType == PropaneInspectionCheckType.Driver).ToList();

                    // Stored signatures are PNG bytes. They are decoded and copied into a mutable
                    // ARGB_8888 bitmap; a null or empty array leaves the bitmap field null.
                    if (Header.CustomerSignatureBitmap != null && Header.CustomerSignatureBitmap.Length > 0)
                    {
                        var ms = new MemoryStream(Header.CustomerSignatureBitmap);
                        CustomerSignatureBitmap = BitmapFactory.DecodeStream(ms).Copy(Bitmap.Config.Argb8888, true);
                    }
                    if (Header.DriverSignatureBitmap != null && Header.DriverSignatureBitmap.Length > 0)
                    {
                        var ms = new MemoryStream(Header.DriverSignatureBitmap);
                        DriverSignatureBitmap = BitmapFactory.DecodeStream(ms).Copy(Bitmap.Config.Argb8888, true);
                    }
                }

                // Only the paths that showed no dialog load the first step here.
                if (lastInspectionUsed == false)
                {
                    LoadFirstStep();
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading is logged, and the screen stays as far as loading got.
                this.logging.Error(LoggingType.Exception, "PropaneInspectionActivity::OnCreate", ex, true);
            }
        }

        /// <summary>
        /// Merges the invoice's customer equipment into the regulator and tank lists. It then makes
        /// sure there is a pressure test for each regulator plus one general test, shows step 0 and
        /// wires the buttons. Items are matched by serial number, so equipment already loaded or
        /// copied is kept as it is.
        /// </summary>
        void LoadFirstStep()
        {
            foreach (CustomerEquipmentListItem customerEquipment in QuickEntryInvoice.Instance.CustomerInvoice.AllCustomerEquipment)
            {
                Equipment equipment = DataAccess.Database.Find<Equipment>(customerEquipment.EquipmentID);
                // Equipment counts as a regulator only when it has a type and that type has
                // Regulator set. Anything else, including equipment with no type, becomes a tank.
                if (equipment.EquipmentTypeID != null && (DataAccess.Database.Find<EquipmentType>(equipment.EquipmentTypeID)?.Regulator ?? false))
                {
                    //check for Regulator
                    if (PropaneRegulators.Any(d => d.SerialNumber == equipment.SerialNumber))
                    {
                        // This serial number is already in the list, so the existing row is left
                        // unchanged.
                        continue;
                    }

                    // A missing manufacturer gives an empty code, and ManufacturerID below becomes
                    // 0 through GetValueOrDefault.
                    string manufacturerCode = equipment.ManufacturerID == null ? "" : DataAccess.Database.Find<Manufacturer>(equipment.ManufacturerID.Value).Code;

                    // ManufacturedYear keeps only the year of the manufactured date, such as
                    // "2015", or is empty when there is no date.
                    PropaneRegulators.Add(new TransactionPropaneInspectionRegulator
                    {
                        SerialNumber = equipment.SerialNumber,
                        EquipmentID = equipment.ID,
                        TransactionPropaneInspectionGuid = Header.GUID,
                        ManufacturerID = equipment.ManufacturerID.GetValueOrDefault(),
                        ManufacturerCode = manufacturerCode,
                        ModelNumber = equipment.Model,
                        ManufacturedYear = equipment.ManufacturedDate?.ToString("yyyy") ?? ""
                    });
                }
                else
                {
                    //check for Tank
                    if (PropaneTanks.Any(d => d.SerialNumber == equipment.SerialNumber) == false)
                    {
                        // Manufacturer handling is the same as for regulators. Size comes from the
                        // equipment's capacity, and TagNumber starts empty.
                        string manufacturerCode = equipment.ManufacturerID == null ? "" : DataAccess.Database.Find<Manufacturer>(equipment.ManufacturerID.Value).Code;

                        PropaneTanks.Add(new TransactionPropaneInspectionTank
                        {
                            SerialNumber = equipment.SerialNumber,
                            EquipmentID = equipment.ID,
                            TransactionPropaneInspectionGuid = Header.GUID,
                            ManufacturerID = equipment.ManufacturerID.GetValueOrDefault(),
                            ManufacturerCode = manufacturerCode,
                            Size = equipment.Capacity,
                            TagNumber = "",
                            ManufacturedYear = equipment.ManufacturedDate?.ToString("yyyy") ?? ""
                        });
                    }
                }
            }

            // Each regulator gets one pressure test keyed by its serial number. Tests already
            // present, from the database or the last inspection, are kept.
            foreach (TransactionPropaneInspectionRegulator regulator in PropaneRegulators)
            {
                if (PressureTests.Any(d => d.Regulator == regulator.SerialNumber) == false)
                {
                    PressureTests.Add(new TransactionPropaneInspectionRegulatorTest() { Regulator = regulator.SerialNumber });
                }
            }

            // After this there is at least one test with a blank Regulator. When none exists, one
            // is inserted at index 0, so two fresh regulators A and B give the order blank, A, B.
            if (!PressureTests.Any(d => string.IsNullOrWhiteSpace(d.Regulator)))
            {
                PressureTests.Insert(0, new TransactionPropaneInspectionRegulatorTest());
            }

            // The buttons layout is found here rather than in OnCreate, so SetFragment and
            // CloseSubStep depend on LoadFirstStep having run.
            llButtons = FindViewById<LinearLayout>(Resource.Id.MasterDetailButtonsLayout);

            // With no customer stop on the current stop, no fragment is shown and the buttons get
            // no handlers.
            if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop != null)
            {
                var ft = FragmentManager.BeginTransaction();
                ft.Replace(Resource.Id.MasterDetailContentLayout, propaneInspectionStartFragment);
                ft.Commit();

                btnContinue = FindViewById<ImageButton>(Resource.Id.mdbContinue);
                btnContinue.Click += btnContinue_Click;

                btnPrint = FindViewById<ImageButton>(Resource.Id.mdbPrint);
                btnPrint.Click += btnPrint_Click;

                btnPrevious = FindViewById<ImageButton>(Resource.Id.mdbPrevious);
                btnPrevious.Click += btnPrevious_Click;
            }
        }

        /// <summary>
        /// Copies the shown step's inputs and saves the whole inspection first, then prints using
        /// Header.ID and the current stop's ID.
        /// </summary>
        void btnPrint_Click(object sender, EventArgs e)
        {
            SaveCurrentStep();

            SaveInspectionData();

            var print = new PrintPropaneInspection();
            print.TransactionId = Header.ID;
            print.CustomerStopId = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID;
            print.InitializePrint(this);
        }

        /// <summary>
        /// Previous behaves exactly like the device back button.
        /// </summary>
        void btnPrevious_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        /// <summary>
        /// Puts the fragment for the current step on screen and sets the title and button icons.
        /// With showMessage false, steps 7 and 8 show their fragment directly. With true,
        /// ShowCommentList may open the preview instead, and the fragment is then shown later from
        /// OnActivityResult.
        /// </summary>
        public void ShowStep(bool showMessage)
        {
            try
            {
                // Closes any keyboard left open by the previous step's text fields.
                HideKeyboard();
                var ft = FragmentManager.BeginTransaction();

                // Default title, kept for step 0 and for any step with no case, such as 9 after
                // the final save.
                Title = GetString(Resource.String.PropaneInspectionName);

                switch (step)
                {
                    case 0:
                        ft.Replace(Resource.Id.MasterDetailContentLayout, propaneInspectionStartFragment);
                        break;
                    case 1:
                        Title = GetString(Resource.String.MasterDetailTitleStep, GetString(Resource.String.PropaneDetail));
                        ft.Replace(Resource.Id.MasterDetailContentLayout, propaneInspectionDetailFragment);
                        break;
                    case 2:
                        Title = GetString(Resource.String.MasterDetailTitleStep, GetString(Resource.String.PropaneRegulators));
                        ft.Replace(Resource.Id.MasterDetailContentLayout, propaneInspectionRegulatorListFragment);
                        break;
                    case 3:
                        Title = GetString(Resource.String.MasterDetailTitleStep, GetString(Resource.String.PropaneAppliances));
                        ft.Replace(Resource.Id.MasterDetailContentLayout, propaneInspectionApplianceListFragment);
                        break;
                    case 4:
                        Title = GetString(Resource.String.MasterDetailTitleStep, GetString(Resource.String.PropaneExtraParts));
                        ft.Replace(Resource.Id.MasterDetailContentLayout, propaneInspectionExtraPartListFragment);
                        break;
                    case 5:
                        // This is reached going forward from step 4 or back from step 6; either
                        // way the leak-pressure fragment's timers are paused.
                        propaneInspectionLeakPressureCheckFragment.PauseTimers();
                        Title = GetString(Resource.String.MasterDetailTitleStep, GetString(Resource.String.PropaneCappedOpenings));
                        ft.Replace(Resource.Id.MasterDetailContentLayout, propaneInspectionCappedOpeningsFragment);
                        break;
                    case 6:
                        Title = GetString(Resource.String.MasterDetailTitleStep, GetString(Resource.String.PropaneLeakPressureCheck));
                        ft.Replace(Resource.Id.MasterDetailContentLayout, propaneInspectionLeakPressureCheckFragment);
                        break;
                    case 7:
                        // ShowCommentList returns true after it opens the preview. The fragment is
                        // then not replaced here, and OnActivityResult shows it on Ok.
                        if (showMessage == false || ShowCommentList(Resource.Layout.ConfirmInspectorCommentsDetailActivity) == false)
                        {
                            Title = GetString(Resource.String.MasterDetailTitleStep, GetString(Resource.String.PropaneCustomerChecks));
                            ft.Replace(Resource.Id.MasterDetailContentLayout, propaneInspectionCustomerChecksFragment);
                        }
                        break;
                    case 8:
                        // Works like step 7, with the customer-comments confirmation as the
                        // request code.
                        if (showMessage == false || ShowCommentList(Resource.Layout.ConfirmCustomerCommentsDetailActivity) == false)
                        {
                            Title = GetString(Resource.String.MasterDetailTitleStep, GetString(Resource.String.PropaneDriverSignature));
                            ft.Replace(Resource.Id.MasterDetailContentLayout, propaneInspectionDriverSignatureFragment);
                        }
                        break;
                }

                // Step 8 is the last one: Continue shows the Finished icon and Print becomes
                // visible. Every other step shows the Forward icon and hides Print.
                if ((step + 1) == 9)
                {
                    btnContinue.SetImageResource(Resource.Drawable.Finished);
                    btnPrint.Visibility = ViewStates.Visible;
                }
                else
                {
                    btnContinue.SetImageResource(Resource.Drawable.Forward);
                    btnPrint.Visibility = ViewStates.Invisible;
                }

                // At steps 7 and 8 with a preview opened, this commits a transaction with no
                // replace, so the previous fragment stays on screen until the result arrives.
                ft.Commit();
            }
            catch (Exception ex)
            {
                this.logging.Error(LoggingType.Exception, "PropaneInspectionActivity::ShowStep", ex, true);
            }
        }

        /// <summary>
        /// The keyboard is hidden only when a view has focus, because the window token comes from
        /// that view.
        /// </summary>
        private void HideKeyboard()
        {
            var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            if (CurrentFocus != null)
            {
                imm.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
            }
        }

        /// <summary>
        /// Shows a sub-screen in the content area, with the title resource placed in the step-title
        /// format. With subStep true the buttons are hidden and back returns through CloseSubStep;
        /// with false their visibility is left as it is.
        /// </summary>
        public void SetFragment(int title, Fragment fragment, bool subStep)
        {
            this.subStep = subStep;

            if (subStep)
            {
                llButtons.Visibility = ViewStates.Gone;
            }

            var ft = FragmentManager.BeginTransaction();

            Title = GetString(Resource.String.MasterDetailTitleStep, GetString(title));
            ft.Replace(Resource.Id.MasterDetailContentLayout, fragment);

            ft.Commit();
        }

        /// <summary>
        /// Back closes an open sub-screen first. Otherwise it copies the shown step's inputs and
        /// moves one step back, skipping steps 2 and 3; from step 0 it asks whether to cancel the
        /// whole inspection.
        /// </summary>
        public override void OnBackPressed()
        {
            if (subStep)
            {
                CloseSubStep();
            }
            else
            {
                // Inputs are copied before leaving, so moving back and forth keeps what was typed
                // on this step.
                SaveCurrentStep();

                step--;

                // Going back from step 0 asks to cancel: Yes returns Canceled to the caller and
                // closes, and No only dismisses the dialog.
                if (step < 0)
                {
                    new AlertDialog.Builder(this).SetMessage(Resource.String.PropaneConfirmCancelInspection).SetPositiveButton(Resource.String.AlertYes, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        SetResult(Result.Canceled);
                        base.OnBackPressed();
                    }).SetNegativeButton(Resource.String.AlertNo, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        return;
                    }).SetCancelable(true).Create().Show();
                    return;
                }
                else if (step == 2 || step == 3)
                {
                    // Steps 2 and 3 are passed over going back, so back from step 4 lands on step
                    // 1. This mirrors Continue, which jumps from 1 to 4.
                    step = 1;
                }

                // showMessage is false, so going back never opens the comments preview.
                ShowStep(false);
            }
        }

        /// <summary>
        /// Handles Continue: copies the shown step's inputs, checks the step, then advances. A
        /// failed check does step-- and clears showMessage, so the step++ at the end keeps the same
        /// step and ShowStep redraws its fragment without the preview. At step 8 a passing check
        /// saves everything and asks whether to print before closing.
        /// </summary>
        public void btnContinue_Click(object sender, EventArgs e)
        {
            // Any failed check turns this off so the redraw skips the comments preview.
            bool showMessage = true;

            try
            {
                // The step on screen is saved before its checks, which may step-- when they fail.
                SaveCurrentStep();

                // Only steps 1, 5, 6, 7 and 8 have checks; every other step just advances by one.
                switch (step)
                {
                    case 1:
                        // The structure type chosen on the start fragment drives a tank distance
                        // check that only warns and never holds the step.
                        if (propaneInspectionStartFragment.spnType.SelectedItemPosition >= 0)
                        {
                            var structureTypeID = ((StructureTypeAdapter)propaneInspectionStartFragment.spnType.Adapter)[propaneInspectionStartFragment.spnType.SelectedItemPosition]?.ID;

                            if (structureTypeID != null)
                            {
                                // Distance rules for that structure type; each gives a minimum
                                // TankDistance for tanks from TankGallons up.
                                var structureDistances = DataAccess.Database.Table<PropaneStructureDistance>().Where(d => d.PropaneStructureTypeID == structureTypeID.Value).ToList();
                                if (structureDistances.Any() && PropaneTanks.Any())
                                {
                                    var tankWarnings = new List<dynamic>();

                                    foreach (var tank in PropaneTanks)
                                    {
                                        // Picks the rule with the largest TankGallons not above
                                        // the tank's size. With rules at 125, 500 and 2000
                                        // gallons, a 1000-gallon tank uses the 500 rule, and a
                                        // 100-gallon tank matches none and gets no warning.
                                        var structureDistance = structureDistances.Where(d => d.TankGallons <= tank.Size).OrderByDescending(d => d.TankGallons).FirstOrDefault();
                                        // Warns when the tank is closer than the rule allows; for
                                        // example, a rule of 25 with a tank distance of 20 adds a
                                        // warning.
                                        if (structureDistance != null && structureDistance.TankDistance > tank.Distance)
                                        {
                                            tankWarnings.Add(new
                                            {
                                                SerialNumber = tank.SerialNumber,
                                                TankDistance = structureDistance.TankDistance,
                                                Distance = tank.Distance
                                            });
                                        }
                                    }

                                    if (tankWarnings.Any())
                                    {
                                        var tankWarning = GetString(Resource.String.InspectionTankDistanceWarningFormat);
                                        var tankDistanceWarning = GetString(Resource.String.InspectionTankDistanceWarning);


                                        bool isFirst = true;
                                        StringBuilder sb = new StringBuilder("");
                                        // Tanks are grouped by required distance cast to int. The
                                        // message has one heading per distance followed by one
                                        // line per tank, with a blank line between groups.
                                        foreach (var group in tankWarnings.GroupBy(d => (int)d.TankDistance))
                                        {
                                            if (!isFirst)
                                                sb.AppendLine();
                                            else
                                                isFirst = false;

                                            sb.AppendLine(string.Format(tankWarning, group.Key));
                                            sb.Append(string.Join(Environment.NewLine, group.Select(d => string.Format(tankDistanceWarning, d.SerialNumber, d.Distance))));
                                        }

                                        // The warning only informs: OK does nothing, and the step
                                        // advances regardless.
                                        new AlertDialog.Builder(this).SetTitle(Resource.String.InspectionTankDistanceWrongTitle).SetMessage(sb.ToString()).SetNeutralButton(Resource.String.MDBOkCaption, (ep, eq) => { }).Create().Show();
                                    }
                                }
                            }
                        }
                        // Continue from step 1 skips steps 2 and 3: this plus the step++ at the
                        // end lands on step 4.
                        step += 2;
                        break;
                    case 5:
                        // The typed count of capped openings must equal the number of locations.
                        // An empty field, or a null view, skips the check.
                        if (propaneInspectionCappedOpeningsFragment.txtCappedOpenings != null && propaneInspectionCappedOpeningsFragment.txtCappedOpenings.Text.Length > 0)
                        {
                            int number = 0;

                            // Text that is not a whole number counts as 0, so it passes only when
                            // there are no locations.
                            try { number = Convert.ToInt32(propaneInspectionCappedOpeningsFragment.txtCappedOpenings.Text); }
                            catch { number = 0; }

                            if (number != Locations.Count)
                            {
                                // A mismatch keeps the user on step 5.
                                step--;
                                showMessage = false;

                                new AlertDialog.Builder(this).SetMessage(Resource.String.PropaneMismatchCappedOpenings).SetPositiveButton(Resource.String.MDBOkCaption, delegate
                                {
                                }).SetCancelable(true).Create().Show();
                            }
                        }
                        break;
                    case 6:
                        // While the leak-pressure timers run, the user is asked whether to stop
                        // them, and the step is held either way.
                        if (propaneInspectionLeakPressureCheckFragment.TimersRunning)
                        {
                            new AlertDialog.Builder(this).SetTitle(Resource.String.TitlePropaneLeakPressureCheckFragmentTimeInProgress).SetMessage(Resource.String.MessagePropaneLeakPressureCheckFragmentTimeInProgress).SetPositiveButton(Resource.String.AlertYes, delegate
                            {
                                propaneInspectionLeakPressureCheckFragment.StopTimers();
                                // By the time Yes is tapped, the step is back at 6, so this click
                                // runs the step-6 checks again with the timers now stopped.
                                btnContinue.PerformClick();
                            }).SetNegativeButton(Resource.String.AlertNo, delegate
                            {
                                return;
                            }).Create().Show();

                            step--;
                            showMessage = false;
                        }
                        else
                        {
                            // The pressure test is saved before its lock and flow flags are read.
                            // Either flag holds the user on step 6 with its own message, and lock
                            // is checked first.
                            propaneInspectionLeakPressureCheckFragment.SavePressureTest();

                            if (propaneInspectionLeakPressureCheckFragment.LockPassedRequired)
                            {
                                step--;
                                showMessage = false;

                                new AlertDialog.Builder(this).SetMessage(Resource.String.PropaneMustPassLockCheckFailReason)
                                                                .SetCancelable(true)
                                                                .SetPositiveButton(Resource.String.MDBOkCaption, delegate
                                                                {
                                                                    return;
                                                                }).Create().Show();
                            }
                            else if (propaneInspectionLeakPressureCheckFragment.FlowPassedRequired)
                            {
                                step--;
                                showMessage = false;

                                new AlertDialog.Builder(this).SetMessage(Resource.String.PropaneMustPassFlowCheckFailReason)
                                                                .SetCancelable(true)
                                                                .SetPositiveButton(Resource.String.MDBOkCaption, delegate
                                                                {
                                                                    return;
                                                                }).Create().Show();
                            }
                        }
                        break;
                    case 7:
                        // All four customer checks must be ticked before the customer signature is
                        // looked at.
                        if (propaneInspectionCustomerChecksFragment.chkEmergency.Checked == false || propaneInspectionCustomerChecksFragment.chkOdor.Checked == false || propaneInspectionCustomerChecksFragment.chkInformation.Checked == false || propaneInspectionCustomerChecksFragment.chkAppliances.Checked == false)
                        {
                            step--;
                            showMessage = false;

                            new AlertDialog.Builder(this).SetMessage(Resource.String.InspectionNoticeAllChecks).SetPositiveButton(Resource.String.MDBOkCaption, delegate
                            {
                            }).SetCancelable(true).Create().Show();
                        }
                        else
                        {
                            // Signature check: the pad bitmap is scaled to 82 pixels high, and
                            // pixels that are neither fully transparent nor pure white are
                            // counted. Fewer than 250 means no usable signature, and a null bitmap
                            // counts as 0.
                            int pixelCounter = 0;
                            if (scvCurrentSignature.CanvasBitmap != null)
                            {
                                // Scaling keeps the aspect ratio. For example, a 400 by 200 canvas
                                // gives 0.41 and a 164 by 82 bitmap, so 13448 pixels are tested.
                                var scaleFactor = ((decimal)82) / scvCurrentSignature.CanvasBitmap.Height;
                                var scaledBitmap = Bitmap.CreateScaledBitmap(scvCurrentSignature.CanvasBitmap, (int)(scvCurrentSignature.CanvasBitmap.Width * scaleFactor), (int)(scvCurrentSignature.CanvasBitmap.Height * scaleFactor), true);

                                for (var i = 0; i < scaledBitmap.Width; i++)
                                {
                                    for (var j = 0; j < scaledBitmap.Height; j++)
                                    {
                                        var color = new Color(scaledBitmap.GetPixel(i, j));
                                        if (color.A > 0 && (color.R < 255 || color.G < 255 || color.B < 255))
                                        {
                                            pixelCounter++;
                                            // The break leaves only the inner loop. Later columns
                                            // can push the count past 250, which still passes the
                                            // check below.
                                            if (pixelCounter >= 250)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            if (pixelCounter < 250)
                            {
                                step--;
                                showMessage = false;

                                // The message shows the count found and the 250 required, and it
                                // cannot be dismissed by tapping outside.
                                new AlertDialog.Builder(this).SetMessage(string.Format(GetString(Resource.String.PropaneConfirmInspectorSignatureRequiredFormat), pixelCounter, 250)).SetPositiveButton(Resource.String.MDBOkCaption, delegate
                                {
                                }).SetCancelable(false).Create().Show();
                            }
                        }
                        break;
                    case 8:
                        {
                            // Same signature check as step 7, now applied to the driver's
                            // signature on the same pad view.
                            int pixelCounter = 0;
                            if (scvCurrentSignature.CanvasBitmap != null)
                            {
                                var scaleFactor = ((decimal)82) / scvCurrentSignature.CanvasBitmap.Height;
                                var scaledBitmap = Bitmap.CreateScaledBitmap(scvCurrentSignature.CanvasBitmap, (int)(scvCurrentSignature.CanvasBitmap.Width * scaleFactor), (int)(scvCurrentSignature.CanvasBitmap.Height * scaleFactor), true);

                                for (var i = 0; i < scaledBitmap.Width; i++)
                                {
                                    for (var j = 0; j < scaledBitmap.Height; j++)
                                    {
                                        var color = new Color(scaledBitmap.GetPixel(i, j));
                                        if (color.A > 0 && (color.R < 255 || color.G < 255 || color.B < 255))
                                        {
                                            pixelCounter++;
                                            if (pixelCounter >= 250)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            if (pixelCounter < 250)
                            {
                                step--;
                                showMessage = false;

                                new AlertDialog.Builder(this).SetMessage(string.Format(GetString(Resource.String.PropaneConfirmInspectorSignatureRequiredFormat), pixelCounter, 250)).SetPositiveButton(Resource.String.MDBOkCaption, delegate
                                {
                                }).SetCancelable(false).Create().Show();
                            }
                            break;
                        }

                }

                // If step is still 8, every step-8 check passed, because a failure would have
                // lowered it to 7.
                if (step == 8)
                {
                    // Saves before the dialog, so the inspection is stored whether or not a copy
                    // is printed; both answers return Ok and close.
                    SaveInspectionData();
                    new AlertDialog.Builder(this).SetMessage(Resource.String.DisplayPrintPropaneInspectionCopy).SetPositiveButton(Resource.String.AlertYes, delegate
                    {
                        PrintPropaneInspection print = new PrintPropaneInspection();
                        print.TransactionId = Header.ID;
                        print.CustomerStopId = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID;
                        print.InitializePrint(this);

                        SetResult(Result.Ok);
                        Finish();
                    }).SetNegativeButton(Resource.String.AlertNo, delegate
                    {
                        SetResult(Result.Ok);
                        Finish();
                    }).Create().Show();
                }

                // After a pass at step 8 this reaches 9, which ShowStep handles with no fragment
                // change while the dialog is up.
                step++;
                ShowStep(showMessage);
            }
            catch (Exception ex)
            {
                this.logging.Error(LoggingType.Exception, "PropaneInspectionActivity::btnContinue_Click", ex, true);
            }
        }

        /// <summary>
        /// Copies the shown step's inputs into Header and the lists; steps 1 to 4 have nothing to
        /// copy here. Any failure is logged, and the rest of that step's copy is skipped.
        /// </summary>
        private void SaveCurrentStep()
        {
            try
            {
                switch (step)
                {
                    case 0:
                        // A negative position means no structure type is selected, and the header
                        // keeps its previous type.
                        if (propaneInspectionStartFragment.spnType.SelectedItemPosition >= 0)
                        {
                            Header.StructureTypeID = ((StructureTypeAdapter)propaneInspectionStartFragment.spnType.Adapter)[propaneInspectionStartFragment.spnType.SelectedItemPosition].ID;
                            Header.StructureTypeCode = ((StructureTypeAdapter)propaneInspectionStartFragment.spnType.Adapter)[propaneInspectionStartFragment.spnType.SelectedItemPosition].Code;
                            Header.StructureTypeDescription = ((StructureTypeAdapter)propaneInspectionStartFragment.spnType.Adapter)[propaneInspectionStartFragment.spnType.SelectedItemPosition].Description;
                        }

                        Header.CompletedCheck = propaneInspectionStartFragment.chkCompletedCheck.Checked;
                        Header.PhysicalLocation = propaneInspectionStartFragment.txtPhysicalLocation.Text;
                        break;
                    case 5:
                        // Text that does not parse gives 0 capped openings.
                        try { Header.CappedOpenings = Convert.ToDecimal(propaneInspectionCappedOpeningsFragment.txtCappedOpenings.Text); }
                        catch { Header.CappedOpenings = 0; }
                        break;
                    case 6:
                        propaneInspectionLeakPressureCheckFragment.SavePressureTest();
                        break;
                    case 7:
                        // Fixed index mapping: rows 0 to 3 are emergency, odor, information and
                        // appliances, so CustomerChecks must hold at least four rows in that
                        // order.
                        CustomerChecks[0].Checked = propaneInspectionCustomerChecksFragment.chkEmergency.Checked;
                        CustomerChecks[1].Checked = propaneInspectionCustomerChecksFragment.chkOdor.Checked;
                        CustomerChecks[2].Checked = propaneInspectionCustomerChecksFragment.chkInformation.Checked;
                        CustomerChecks[3].Checked = propaneInspectionCustomerChecksFragment.chkAppliances.Checked;

                        Header.Comments = propaneInspectionCustomerChecksFragment.txtComments.Text;
                        // The customer signature is taken from the pad now, because step 8 uses
                        // the same pad view for the driver.
                        CustomerSignatureBitmap = Bitmap.CreateBitmap(scvCurrentSignature.CanvasBitmap);
                        Header.CustomerName = propaneInspectionCustomerChecksFragment.txtCustomerName.Text;
                        break;
                    case 8:
                        DriverChecks[0].Checked = propaneInspectionDriverSignatureFragment.chkOdorTest.Checked;
                        DriverChecks[1].Checked = propaneInspectionDriverSignatureFragment.chkOdorDetected.Checked;
                        DriverChecks[2].Checked = propaneInspectionDriverSignatureFragment.chkSafteyInfo.Checked;
                        DriverChecks[3].Checked = propaneInspectionDriverSignatureFragment.chkImportantSafteyInfo.Checked;

                        DriverSignatureBitmap = Bitmap.CreateBitmap(scvCurrentSignature.CanvasBitmap);
                        Header.PermitNumber = propaneInspectionDriverSignatureFragment.txtPermitNumber.Text;
                        // Spinner position 0 means passed; any other position means failed.
                        Header.InspectionPassed = (propaneInspectionDriverSignatureFragment.spnInspectionPassed.SelectedItemPosition == 0);
                        Header.DriverComments = propaneInspectionDriverSignatureFragment.txtComments.Text;
                        break;
                }
            }
            catch (Exception ex)
            {
                this.logging.Error(LoggingType.Exception, "PropaneInspectionActivity::SaveCurrentStep", ex, true);
            }
        }

        /// <summary>
        /// Writes the inspection to the transaction database. For a header saved before, every
        /// child row is first deleted by GUID in its own committed transaction. A second
        /// transaction then saves the header and re-inserts every child list, refreshing codes from
        /// master data.
        /// </summary>
        private void SaveInspectionData()
        {
            // ID 0 means this header was never saved, so there are no old child rows to remove.
            if (Header.ID > 0)
            {
                DataAccess.TransactionDatabase.BeginTransaction();

                DataAccess.TransactionDatabase.Execute("DELETE FROM TransactionPropaneInspectionLocation WHERE TransactionPropaneInspectionGuid = ?", Header.GUID.ToString());
                DataAccess.TransactionDatabase.Execute("DELETE FROM TransactionPropaneInspectionTank WHERE TransactionPropaneInspectionGuid = ?", Header.GUID.ToString());
                DataAccess.TransactionDatabase.Execute("DELETE FROM TransactionPropaneInspectionRegulator WHERE TransactionPropaneInspectionGuid = ?", Header.GUID.ToString());
                DataAccess.TransactionDatabase.Execute("DELETE FROM TransactionPropaneInspectionAppliance WHERE TransactionPropaneInspectionGuid = ?", Header.GUID.ToString());
                DataAccess.TransactionDatabase.Execute("DELETE FROM TransactionPropaneInspectionExtraPart WHERE TransactionPropaneInspectionGuid = ?", Header.GUID.ToString());
                DataAccess.TransactionDatabase.Execute("DELETE FROM TransactionPropaneInspectionRegulatorTest WHERE TransactionPropaneInspectionGuid = ?", Header.GUID.ToString());
                DataAccess.TransactionDatabase.Execute("DELETE FROM TransactionPropaneInspectionCheck WHERE TransactionPropaneInspectionGuid = ?", Header.GUID.ToString());

                DataAccess.TransactionDatabase.Commit();
            }

            // Both signature bitmaps must be set by this point; steps 7 and 8 set them through
            // SaveCurrentStep, or OnCreate loads them.
            DataAccess.TransactionDatabase.BeginTransaction();

            // Each save, including one from Print, sets the driver date to the current time.
            Header.DriverDate = DateHelper.CurrentTime;
            MemoryStream stream = new MemoryStream();
            CustomerSignatureBitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
            Header.CustomerSignatureBitmap = stream.ToArray();
            stream = new MemoryStream();
            DriverSignatureBitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
            Header.DriverSignatureBitmap = stream.ToArray();

            // The inspection code comes from the stop's configured inspection; when none is found,
            // the header keeps its previous code.
            var inspection = PropaneSetup.GetInspection(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.PropaneInspectionID);
            if (inspection != null)
            {
                Header.InspectionCode = inspection.Code;
            }

            DataAccess.TransactionDatabase.SaveItem(Header);

            // Children are re-inserted with ID 0 and the header's GUID, taking the place of the
            // rows deleted above.
            foreach (TransactionPropaneInspectionLocation location in Locations)
            {
                location.ID = 0;
                location.TransactionPropaneInspectionGuid = Header.GUID;
                DataAccess.TransactionDatabase.SaveItem(location);
            }

            foreach (TransactionPropaneInspectionTank tank in PropaneTanks)
            {
                //Id = 0 until record is saved
                tank.ID = 0;
                tank.TransactionPropaneInspectionGuid = Header.GUID;

                // The serial number is refreshed from the equipment record when that record still
                // exists.
                var equipment = DataAccess.Database.Find<Equipment>(find => find.ID == tank.EquipmentID);
                if (equipment != null)
                {
                    tank.SerialNumber = equipment.SerialNumber;
                }

                var manufacturer = DataAccess.Database.Find<Manufacturer>(find => find.ID == tank.ManufacturerID);
                if (manufacturer != null)
                {
                    tank.ManufacturerCode = manufacturer.Code;
                }

                DataAccess.TransactionDatabase.SaveItem(tank);
            }

            foreach (TransactionPropaneInspectionRegulator regulator in PropaneRegulators)
            {
                regulator.ID = 0;
                regulator.TransactionPropaneInspectionGuid = Header.GUID;

                // A missing equipment or manufacturer record keeps the regulator's own value,
                // while a missing regulator type sets the type code to empty.
                regulator.SerialNumber = DataAccess.Database.Find<Equipment>(find => find.ID == regulator.EquipmentID)?.SerialNumber ?? regulator.SerialNumber;
                regulator.PropaneRegulatorTypeCode = DataAccess.Database.Find<PropaneRegulatorType>(find => find.ID == regulator.PropaneRegulatorTypeID)?.Code ?? "";
                regulator.ManufacturerCode = DataAccess.Database.Find<Manufacturer>(find => find.ID == regulator.ManufacturerID)?.Code ?? regulator.ManufacturerCode;

                DataAccess.TransactionDatabase.SaveItem(regulator);
            }

            foreach (TransactionPropaneInspectionAppliance appliance in PropaneAppliances)
            {
                appliance.ID = 0;
                appliance.TransactionPropaneInspectionGuid = Header.GUID;

                // The appliance code and manufacturer code are refreshed from master data when
                // found; otherwise the copied values stay.
                var propaneAppliance = DataAccess.Database.Find<PropaneAppliance>(find => find.ID == appliance.PropaneApplianceID);
                if (propaneAppliance != null)
                {
                    appliance.PropaneApplianceCode = propaneAppliance.Code;
                }

                var manufacturer = DataAccess.Database.Find<Manufacturer>(find => find.ID == appliance.ManufacturerID);
                if (manufacturer != null)
                {
                    appliance.ManufacturerCode = manufacturer.Code;
                }

                DataAccess.TransactionDatabase.SaveItem(appliance);
            }

            foreach (TransactionPropaneInspectionExtraPart extraPart in PropaneExtraParts)
            {
                extraPart.ID = 0;
                extraPart.TransactionPropaneInspectionGuid = Header.GUID;
                DataAccess.TransactionDatabase.SaveItem(extraPart);
            }

            // Pressure tests, including the general one with a blank Regulator, are saved like any
            // other child.
            foreach (TransactionPropaneInspectionRegulatorTest test in PressureTests)
            {
                test.ID = 0;
                test.TransactionPropaneInspectionGuid = Header.GUID;
                DataAccess.TransactionDatabase.SaveItem(test);
            }

            foreach (TransactionPropaneInspectionCheck customerCheck in CustomerChecks)
            {
                customerCheck.ID = 0;
                customerCheck.TransactionPropaneInspectionGuid = Header.GUID;
                DataAccess.TransactionDatabase.SaveItem(customerCheck);
            }

            // Driver checks go to the same table as customer checks and are told apart by
            // CheckType when loaded.
            foreach (TransactionPropaneInspectionCheck driverCheck in DriverChecks)
            {
                driverCheck.ID = 0;
                driverCheck.TransactionPropaneInspectionGuid = Header.GUID;
                DataAccess.TransactionDatabase.SaveItem(driverCheck);
            }

            // A single commit covers the header and all children.
            DataAccess.TransactionDatabase.Commit();
        }

        /// <summary>
        /// Receives results from screens this activity opened: failure reasons for the flow and
        /// lock checks, and the answer from the comments previews that steps 7 and 8 open.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                case Resource.Id.PropaneInspectionLeakPressureCheck_spnFlowPassed:
                    if (resultCode == Result.Ok)
                    {
                        // The typed reason arrives in the Input extra; a result other than Ok
                        // leaves the previous reason.
                        propaneInspectionLeakPressureCheckFragment.FlowFailedReason = data.GetStringExtra("Input");
                    }
                    break;
                case Resource.Id.PropaneInspectionLeakPressureCheck_spnLockPassed:
                    if (resultCode == Result.Ok)
                    {
                        propaneInspectionLeakPressureCheckFragment.LockFailedReason = data.GetStringExtra("Input");
                    }
                    break;
                // Ok on the inspector-comments preview shows the customer checks fragment that
                // ShowStep held back. Any other result goes back a step as if back were pressed.
                case Resource.Layout.ConfirmInspectorCommentsDetailActivity:
                    if (resultCode == Result.Ok)
                    {
                        var ft = FragmentManager.BeginTransaction();
                        Title = GetString(Resource.String.MasterDetailTitleStep, GetString(Resource.String.PropaneCustomerChecks));
                        ft.Replace(Resource.Id.MasterDetailContentLayout, propaneInspectionCustomerChecksFragment);
                        ft.Commit();
                    }
                    else
                    {
                        OnBackPressed();
                    }
                    break;
                // Same handling for step 8: Ok shows the driver signature fragment.
                case Resource.Layout.ConfirmCustomerCommentsDetailActivity:
                    if (resultCode == Result.Ok)
                    {
                        var ft = FragmentManager.BeginTransaction();
                        Title = GetString(Resource.String.MasterDetailTitleStep, GetString(Resource.String.PropaneDriverSignature));
                        ft.Replace(Resource.Id.MasterDetailContentLayout, propaneInspectionDriverSignatureFragment);
                        ft.Commit();
                    }
                    else
                    {
                        OnBackPressed();
                    }
                    break;
            }
        }

        protected override Dialog OnCreateDialog(int id)
        {
            // Every dialog id gets a date picker set to GetDate. The month is passed minus one
            // because the picker counts months from 0.
            return new DatePickerDialog(this, Date_Changed, GetDate.Year, GetDate.Month - 1, GetDate.Day);
        }

        void Date_Changed(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // Forwards the picked date to DateChangedEvent subscribers, if there are any.
            if (DateChangedEvent != null)
                DateChangedEvent(e.Date);
        }

        /// <summary>
        /// Ends a sub-screen: shows the buttons again and redraws the current step with showMessage
        /// true, so at step 7 or 8 the comments preview may open.
        /// </summary>
        internal void CloseSubStep()
        {
            llButtons.Visibility = ViewStates.Visible;
            subStep = false;
            ShowStep(true);
        }

        /// <summary>
        /// Collects every non-empty comment of the inspection into CommentDetailList. When there is
        /// at least one, it opens the comments preview with resource as the request code and
        /// returns true. With none it opens nothing and returns false, so ShowStep shows the
        /// fragment itself.
        /// </summary>
        internal bool ShowCommentList(int resource)
        {
            bool showCommentList = false;

            CommentDetailList = new List<PropaneInspectionCommentDetail>();

            if (!string.IsNullOrWhiteSpace(Header.PhysicalLocation))
            {
                CommentDetailList.Add(new PropaneInspectionCommentDetail(Resource.String.PhysicalLocation, Header.PhysicalLocation));
            }

            foreach (var pressureTest in PressureTests)
            {
                // Tests tied to a regulator get a regulator label. The general test gets an empty
                // label, so its reasons start with a blank line.
                string RegulatorSerialNumber = !string.IsNullOrWhiteSpace(pressureTest.Regulator) ? string.Format(GetString(Resource.String.PropaneRegulatorFormat), pressureTest.Regulator) : "";

                if (!string.IsNullOrWhiteSpace(pressureTest.FlowFailedReason))
                {
                    CommentDetailList.Add(new PropaneInspectionCommentDetail(Resource.String.PropanePressureCheckReason, RegulatorSerialNumber + Environment.NewLine + pressureTest.FlowFailedReason));
                }

                if (!string.IsNullOrWhiteSpace(pressureTest.LockFailedReason))
                {
                    CommentDetailList.Add(new PropaneInspectionCommentDetail(Resource.String.PropaneLockCheckReason, RegulatorSerialNumber + Environment.NewLine + pressureTest.LockFailedReason));
                }
            }

            // Extra parts, tanks, regulators and appliances each give one entry holding all their
            // commented items. Each item is the serial label, a colon, a newline, the comment and
            // a newline, and items are joined by a newline, so two items read: label, comment,
            // blank line, label, comment.
            var extraParts = PropaneExtraParts.Where(d => !string.IsNullOrWhiteSpace(d.Comments));
            if (extraParts.Any())
            {
                string serialNumberLabel = GetString(Resource.String.ItemSerialFormat);

                CommentDetailList.Add(new PropaneInspectionCommentDetail(Resource.String.PropaneExtraParts, string.Join(Environment.NewLine, extraParts.Select(d => string.Format(serialNumberLabel, d.SerialNumber) + ":" + Environment.NewLine + d.Comments + Environment.NewLine))));
            }

            var tanks = PropaneTanks.Where(d => !string.IsNullOrWhiteSpace(d.Comments));
            if (tanks.Any())
            {
                string serialNumberLabel = GetString(Resource.String.ItemSerialFormat);

                CommentDetailList.Add(new PropaneInspectionCommentDetail(Resource.String.Tanks, string.Join(Environment.NewLine, tanks.Select(d => string.Format(serialNumberLabel, d.SerialNumber) + ":" + Environment.NewLine + d.Comments + Environment.NewLine))));
            }

            var regulators = PropaneRegulators.Where(d => !string.IsNullOrWhiteSpace(d.Comments));
            if (regulators.Any())
            {
                string serialNumberLabel = GetString(Resource.String.ItemSerialFormat);

                CommentDetailList.Add(new PropaneInspectionCommentDetail(Resource.String.PropaneRegulators, string.Join(Environment.NewLine, regulators.Select(d => string.Format(serialNumberLabel, d.SerialNumber) + ":" + Environment.NewLine + d.Comments + Environment.NewLine))));
            }

            var appliances = PropaneAppliances.Where(d => !string.IsNullOrWhiteSpace(d.Comments));
            if (appliances.Any())
            {
                string serialNumberLabel = GetString(Resource.String.ItemSerialFormat);

                CommentDetailList.Add(new PropaneInspectionCommentDetail(Resource.String.PropaneAppliances, string.Join(Environment.NewLine, appliances.Select(d => string.Format(serialNumberLabel, d.SerialNumber) + ":" + Environment.NewLine + d.Comments + Environment.NewLine))));
            }

            // Header and driver comments, when set, close the list.
            if (!string.IsNullOrWhiteSpace(Header.Comments))
            {
                CommentDetailList.Add(new PropaneInspectionCommentDetail(Resource.String.Comments, Header.Comments));
            }

            if (!string.IsNullOrWhiteSpace(Header.DriverComments))
            {
                CommentDetailList.Add(new PropaneInspectionCommentDetail(Resource.String.DriverComments, Header.DriverComments));
            }

            if (CommentDetailList.Any())
            {
                showCommentList = true;

                var intent = new Intent(this, typeof(ReportPreviewActivity));
                intent.PutExtra("PreviewReport", (int)PreviewReport.PropaneInspectionComments);
                // resource also serves as the request code, which OnActivityResult uses to pick
                // the fragment to show next.
                StartActivityForResult(intent, resource);
            }

            return showCommentList;
        }
    }
}
