/*
 * Holds one row of device settings stored with sqlite-net: each public read-write property is a
 * column, and the SQLite attributes set the auto-increment key, an index and declared lengths.
 * Most members are plain flags, labels, counts and enum choices. The numbered text and image slots
 * are fetched by position through GetMessage and GetMessageImage, which build the property name
 * and read it by reflection. Three [Ignore] properties query the shared DataAccess.Database
 * instead of being stored: CashCustomerStopID on every read, and CheckFuelCapacity and
 * NewCustomerStopID once, after which they keep their answer. The socket password and server names
 * are trimmed on every set and get.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// sqlite-net reads and writes this type by reflecting over its public properties. Adding a
    /// public read-write property therefore adds a column when the table is created or migrated
    /// through sqlite-net's CreateTable. Renaming one leaves its old column unread, so values in
    /// existing rows stop reaching the property. Properties marked [Ignore] are left out of the
    /// table entirely and exist only on the object.
    /// </summary>
    public class HandheldClass : IData
    {
        /// <summary>
        /// Int64 matches SQLite's 64-bit rowid. With AutoIncrement, SQLite assigns the key on
        /// insert and sqlite-net writes the new value back into ID. A freshly constructed object
        /// therefore has ID 0 until it has been inserted, and setting ID by hand before an insert
        /// does not choose the key.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public Int64 ID { get; set; }

        /// <summary>
        /// Indexed gives this column its own SQLite index, so lookups filtered on Code avoid a full
        /// table scan. MaxLength(2) only shapes the column type that sqlite-net declares. SQLite
        /// itself does not enforce declared lengths, so nothing in this class rejects a longer
        /// value.
        /// </summary>
        [Indexed, MaxLength(2)]
        public string Code { get; set; }

        /// <summary>
        /// sqlite-net stores enum properties such as this one by their underlying integer value
        /// unless the enum type asks to be stored as text. Renumbering or reordering an enum's
        /// members therefore changes how rows that were already saved are read back.
        /// </summary>
        public IndustryType Industry { get; set; }

        public bool LogToDatabase { get; set; }
        public bool LogDebug { get; set; }
        public bool LogErrors { get; set; }
        public bool LogInfo { get; set; }
        public bool LogPrinting { get; set; }

        public int MangoMappingLevel { get; set; }
        public int MangoMappingRatePerSecond { get; set; }
        public int MangoMappingNumberOfRoutes { get; set; }

        /// <summary>
        /// As with Code, the 20 is a declared column size, not a check made when the property is
        /// set.
        /// </summary>
        [MaxLength(20)]
        public string Description { get; set; }
        /// <summary>
        /// Holds an account number that NewCustomerStopID matches exactly against
        /// CustomerStop.InternalAccountNumber. A null, empty or whitespace-only value means no
        /// lookup is made and that property stays null.
        /// </summary>
        public string NewCustomer { get; set; }
        /// <summary>
        /// Holds an account number that CashCustomerStopID matches exactly against
        /// CustomerStop.InternalAccountNumber on every read. A blank value makes that property
        /// return null without touching the database.
        /// </summary>
        public string CashCustomer { get; set; }
        public string TaxLabel { get; set; }
        public int DefaultNumberOfBays { get; set; }
        public bool BigBayAtRear { get; set; }
        public bool LoadVerificationRequired { get; set; }
        public bool MorningLoadVerificationNotRequired { get; set; }
        public bool ReloadVerificationNotRequired { get; set; }
        public bool AfternoonVerificationNotRequired { get; set; }
        public bool KeepCleanEquipmentOnTruck { get; set; }
        public bool PrintLastPaymentDate { get; set; }
        public PaymentType DefaultPaymentType { get; set; }
        public bool PrintOnHand { get; set; }
        public bool AllowRefunds { get; set; }
        public bool AllowPriceOverrides { get; set; }
        public bool AllowRemovalOfRents { get; set; }

        /// <summary>
        /// Header1 through Header10 form one of the numbered text families that GetMessage reads by
        /// position: index 0 maps to Header1 and index 9 to Header10. The lookup goes by string, so
        /// each name must keep the exact prefix-plus-number form. A renamed slot would make
        /// GetMessage return an empty string instead of failing to build.
        /// </summary>
        public string Header1 { get; set; }
        public string Header2 { get; set; }
        public string Header3 { get; set; }
        public string Header4 { get; set; }
        public string Header5 { get; set; }
        public string Header6 { get; set; }
        public string Header7 { get; set; }
        public string Header8 { get; set; }
        public string Header9 { get; set; }
        public string Header10 { get; set; }

        /// <summary>
        /// Image slots that parallel Header1 to Header10. GetMessageImage finds them through the
        /// HeaderImage prefix plus the slot number. sqlite-net keeps each byte array in a blob
        /// column, and a slot that was never set is null.
        /// </summary>
        public byte[] HeaderImage1 { get; set; }
        public byte[] HeaderImage2 { get; set; }
        public byte[] HeaderImage3 { get; set; }
        public byte[] HeaderImage4 { get; set; }
        public byte[] HeaderImage5 { get; set; }
        public byte[] HeaderImage6 { get; set; }
        public byte[] HeaderImage7 { get; set; }
        public byte[] HeaderImage8 { get; set; }
        public byte[] HeaderImage9 { get; set; }
        public byte[] HeaderImage10 { get; set; }

        /// <summary>
        /// Trailer1 to Trailer10 are reached by GetMessage through the Trailer prefix, with the
        /// same zero-based index shifted by one, so (0, Trailer) reads Trailer1.
        /// </summary>
        public string Trailer1 { get; set; }
        public string Trailer2 { get; set; }
        public string Trailer3 { get; set; }
        public string Trailer4 { get; set; }
        public string Trailer5 { get; set; }
        public string Trailer6 { get; set; }
        public string Trailer7 { get; set; }
        public string Trailer8 { get; set; }
        public string Trailer9 { get; set; }
        public string Trailer10 { get; set; }

        /// <summary>
        /// Read by GetMessageImage under the TrailerImage prefix. An unset slot comes back as null,
        /// not as an empty array.
        /// </summary>
        public byte[] TrailerImage1 { get; set; }
        public byte[] TrailerImage2 { get; set; }
        public byte[] TrailerImage3 { get; set; }
        public byte[] TrailerImage4 { get; set; }
        public byte[] TrailerImage5 { get; set; }
        public byte[] TrailerImage6 { get; set; }
        public byte[] TrailerImage7 { get; set; }
        public byte[] TrailerImage8 { get; set; }
        public byte[] TrailerImage9 { get; set; }
        public byte[] TrailerImage10 { get; set; }

        public string HistoryLabel { get; set; }
        public bool OverloadWarning { get; set; }
        public bool ForceEquipmentServiceOnUninstall { get; set; }
        public bool BlockTruckStatus { get; set; }
        public bool RightSideDriver { get; set; }
        public string OnHandLabel { get; set; }
        public string RedemptionValueDescription { get; set; }
        public string TaxDescription { get; set; }
        public int CopiesOfEndOfDayReports { get; set; }
        public int CopiesOfVerificationReport { get; set; }
        public int CopiesOfLoadVerificationReport { get; set; }
        public bool BlockBalances { get; set; }
        public bool BlockNextDeliveryDate { get; set; }
        public bool AllowDriverNotes { get; set; }
        public bool DefaultPaymentsToROA { get; set; }
        public bool AlwaysPrintDepositExchange { get; set; }
        public bool ChooseProductUsingCode { get; set; }
        public bool AllowDriverToEnterNewSequenceNumber { get; set; }
        public bool VerifyEquipmentExists { get; set; }
        public bool ForceServiceOfAllStops { get; set; }
        public bool PastDueAuthorizationRequired { get; set; }
        public bool CODAuthorizationRequired { get; set; }
        public bool PrintPaperSaverInvoice { get; set; }
        /// <summary>
        /// The family prefix here is PrePayMessage, while the enum member that selects it in
        /// GetMessage is Prepay. Only the switch in GetMessage links the two spellings, so renaming
        /// either side breaks the lookup.
        /// </summary>
        public string PrePayMessage1 { get; set; }
        public string PrePayMessage2 { get; set; }
        public string PrePayMessage3 { get; set; }
        public string PrePayMessage4 { get; set; }
        public string PrePayMessage5 { get; set; }
        public string PrePayMessage6 { get; set; }
        public string PrePayMessage7 { get; set; }
        public string PrePayMessage8 { get; set; }
        public string PrePayMessage9 { get; set; }
        public string PrePayMessage10 { get; set; }
        /// <summary>
        /// Reached by GetMessageImage through the PrePayImage prefix when the Prepay message type
        /// is requested.
        /// </summary>
        public byte[] PrePayImage1 { get; set; }
        public byte[] PrePayImage2 { get; set; }
        public byte[] PrePayImage3 { get; set; }
        public byte[] PrePayImage4 { get; set; }
        public byte[] PrePayImage5 { get; set; }
        public byte[] PrePayImage6 { get; set; }
        public byte[] PrePayImage7 { get; set; }
        public byte[] PrePayImage8 { get; set; }
        public byte[] PrePayImage9 { get; set; }
        public byte[] PrePayImage10 { get; set; }
        /// <summary>
        /// Selected in GetMessage by the PrepayWarning enum member and built from the
        /// PrePayWarningMessage prefix, so (4, PrepayWarning) reads PrePayWarningMessage5.
        /// </summary>
        public string PrePayWarningMessage1 { get; set; }
        public string PrePayWarningMessage2 { get; set; }
        public string PrePayWarningMessage3 { get; set; }
        public string PrePayWarningMessage4 { get; set; }
        public string PrePayWarningMessage5 { get; set; }
        public string PrePayWarningMessage6 { get; set; }
        public string PrePayWarningMessage7 { get; set; }
        public string PrePayWarningMessage8 { get; set; }
        public string PrePayWarningMessage9 { get; set; }
        public string PrePayWarningMessage10 { get; set; }
        /// <summary>
        /// Image counterpart read by GetMessageImage under the PrePayWarningImage prefix.
        /// </summary>
        public byte[] PrePayWarningImage1 { get; set; }
        public byte[] PrePayWarningImage2 { get; set; }
        public byte[] PrePayWarningImage3 { get; set; }
        public byte[] PrePayWarningImage4 { get; set; }
        public byte[] PrePayWarningImage5 { get; set; }
        public byte[] PrePayWarningImage6 { get; set; }
        public byte[] PrePayWarningImage7 { get; set; }
        public byte[] PrePayWarningImage8 { get; set; }
        public byte[] PrePayWarningImage9 { get; set; }
        public byte[] PrePayWarningImage10 { get; set; }
        public bool EquipmentVerificationRequired { get; set; }
        public bool ShowEquipmentOnProductSoldReport { get; set; }
        public bool SuspendedAccountAuthorizationRequired { get; set; }
        /// <summary>
        /// RemitToMessage is both the enum member name and the property prefix, so (9,
        /// RemitToMessage) reads RemitToMessage10 and index 10 finds no property and yields an
        /// empty string.
        /// </summary>
        public string RemitToMessage1 { get; set; }
        public string RemitToMessage2 { get; set; }
        public string RemitToMessage3 { get; set; }
        public string RemitToMessage4 { get; set; }
        public string RemitToMessage5 { get; set; }
        public string RemitToMessage6 { get; set; }
        public string RemitToMessage7 { get; set; }
        public string RemitToMessage8 { get; set; }
        public string RemitToMessage9 { get; set; }
        public string RemitToMessage10 { get; set; }
        /// <summary>
        /// Read by GetMessageImage through the RemitToImage prefix. A null slot passes through as
        /// null.
        /// </summary>
        public byte[] RemitToImage1 { get; set; }
        public byte[] RemitToImage2 { get; set; }
        public byte[] RemitToImage3 { get; set; }
        public byte[] RemitToImage4 { get; set; }
        public byte[] RemitToImage5 { get; set; }
        public byte[] RemitToImage6 { get; set; }
        public byte[] RemitToImage7 { get; set; }
        public byte[] RemitToImage8 { get; set; }
        public byte[] RemitToImage9 { get; set; }
        public byte[] RemitToImage10 { get; set; }
        public bool PauseBetweenInvoiceAndRemittance { get; set; }
        public bool PrintQuantityForNoSaleReason { get; set; }
        public AddressType InvoiceAddressType { get; set; }
        public bool ForceInputOfReturnDeposit { get; set; }
        public string ProgramExitCode { get; set; }
        public bool ForceGratisReasonForZeroPrice { get; set; }
        public bool BlockEquipmentMovement { get; set; }
        public bool PrintSalesTaxRate { get; set; }
        public string AlternateInvoiceHeadingLabel { get; set; }
        public string AlternateAccountNumberLabel { get; set; }
        public string ExtraChargeLabel { get; set; }
        public string InvoiceHeadingByCustomerTypeLabel1 { get; set; }
        public string InvoiceHeadingByCustomerTypeLabel2 { get; set; }
        public bool UseInvoiceHeadingByCustomerType { get; set; }
        public bool OverCreditLimitAuthorizationRequired { get; set; }
        public int ZipCodeLength { get; set; }
        public bool LockMorningLoadAfterVerification { get; set; }
        public bool RequireSignatureForAllDeliveries { get; set; }
        public bool RemoveRentsOnNoSale { get; set; }
        public bool HoldServiceAuthorizationRequired { get; set; }
        public bool AllowEntryOfBrokenBottles { get; set; }
        public bool UnderLoadWarning { get; set; }
        public int InvoiceType { get; set; }
        public bool DontShowOnHand { get; set; }
        public bool AllowMileageInput { get; set; }

        public string DriverLabel { get; set; }
        public bool ForceMorningVehicleInspection { get; set; }
        public bool ForcePrintMorningVehicleInspection { get; set; }
        public bool ForceMileageInput { get; set; }
        public bool DisableScanner { get; set; }
        public bool ForcePaymentToOwnDocument { get; set; }
        public bool DefaultToParDifference { get; set; }
        /// <summary>
        /// PostReceiptMessage1 to PostReceiptMessage10 are selected in GetMessage by the
        /// PostReceiptMessage enum member, which shares the prefix spelling.
        /// </summary>
        public string PostReceiptMessage1 { get; set; }
        public string PostReceiptMessage2 { get; set; }
        public string PostReceiptMessage3 { get; set; }
        public string PostReceiptMessage4 { get; set; }
        public string PostReceiptMessage5 { get; set; }
        public string PostReceiptMessage6 { get; set; }
        public string PostReceiptMessage7 { get; set; }
        public string PostReceiptMessage8 { get; set; }
        public string PostReceiptMessage9 { get; set; }
        public string PostReceiptMessage10 { get; set; }
        /// <summary>
        /// Image slots for the same family, read by GetMessageImage through the PostReceiptImage
        /// prefix rather than PostReceiptMessageImage.
        /// </summary>
        public byte[] PostReceiptImage1 { get; set; }
        public byte[] PostReceiptImage2 { get; set; }
        public byte[] PostReceiptImage3 { get; set; }
        public byte[] PostReceiptImage4 { get; set; }
        public byte[] PostReceiptImage5 { get; set; }
        public byte[] PostReceiptImage6 { get; set; }
        public byte[] PostReceiptImage7 { get; set; }
        public byte[] PostReceiptImage8 { get; set; }
        public byte[] PostReceiptImage9 { get; set; }
        public byte[] PostReceiptImage10 { get; set; }

        public bool PrintPostReceiptDocument { get; set; }
        public bool PostReceiptSignatureRequired { get; set; }
        public bool PrintCustomerSignatureAfterPostReceipt { get; set; }
        public bool PrintCustomerNameAfterPostReceipt { get; set; }
        public bool PrintTodaysDateAfterPostReceipt { get; set; }
        public bool PerpetualInventoryModule { get; set; }
        public bool AllowForMultiWarehouseUnload { get; set; }
        public bool DontPrintEquipmentMovement { get; set; }
        public bool ForceAfternoonVehicleInspection { get; set; }
        public bool ForcePrintAfternoonVehicleInspection { get; set; }
        public PrinterCommunicationType PrinterCommunication { get; set; }
        public PrinterDetectionType PrinterDetection { get; set; }
        public bool PaperSaver { get; set; }
        public bool PromptForSequenceNumber { get; set; }
        public bool IncludeLast5DeliveriesInHistory { get; set; }
        public bool SuppressInvoiceDetailsOnStatement { get; set; }
        public DriverNameDisplayType DriverNameDisplay { get; set; }
        public bool DisplayPromotionsAsAlertMessages { get; set; }
        public string PaymentTypeFlags { get; set; }
        public bool ProcessCreditCards { get; set; }
        public bool HidePrices { get; set; }
        public string CreditLabel { get; set; }
        public string AlternateCreditLabel { get; set; }
        public bool ForceSignatureIfSignatureRequired { get; set; }
        public bool PrintCustomerInformationOnMeterTicket { get; set; }
        public bool SuppressTotals { get; set; }
        public bool SuppressPurchaseOrder { get; set; }
        public bool MinimumSignatureSize { get; set; }
        public bool PrintOnlyPONumber { get; set; }
        public bool PopUpPaymentForCODCustomers { get; set; }
        public bool DontRequirePaymentForCODCustomersOnFutureOrders { get; set; }
        public bool AutomaticallyGoToNextStop { get; set; }
        public bool ForceNextStopInSequence { get; set; }
        public bool DontPromptToReprintInvoice { get; set; }
        public OutOfStockValue OutOfStockAction { get; set; }
        public bool PrintPAROnInvoice { get; set; }
        public bool RMLiveModule { get; set; }
        public bool ShowAvailableWarehouseStock { get; set; }
        public bool ShowAvailableTruckStock { get; set; }
        public bool ShowProductDescriptionBeforeCode { get; set; }
        public bool AlwaysShowProductsInTruckOrder { get; set; }
        public bool OnlyShowSecondaryCurrentForInvoiceTotal { get; set; }
        public bool STI_ShowPricesIncludingTax { get; set; }
        public bool DisableChangeButton { get; set; }
        public bool PromptBeforeSendingTransactions { get; set; }
        /// <summary>
        /// SocketPort, UseHTTPS and SocketUser are plain stored values. Unlike the password and
        /// server names below, SocketUser is not trimmed, so surrounding spaces are kept as
        /// assigned.
        /// </summary>
        public int SocketPort { get; set; }
        public bool UseHTTPS { get; set; }
        public string SocketUser { get; set; }

        /// <summary>
        /// Backing field for SocketPassword. It is written only through the setter, so it never
        /// holds leading or trailing whitespace.
        /// </summary>
        private string socketPassword;
        /// <summary>
        /// Trims on set and again on get, so " abc " is stored and returned as "abc", and a
        /// whitespace-only value becomes an empty string. The ?. operator lets null pass through as
        /// null instead of throwing. sqlite-net reads the column value through this getter and
        /// writes it through this setter, so the saved column is trimmed too.
        /// </summary>
        public string SocketPassword
        {
            get { return socketPassword?.Trim(); }
            set { socketPassword = value?.Trim(); }
        }

        private string socketServer;
        /// <summary>
        /// Same trimming rule as SocketPassword: " server1 " becomes "server1", null stays null,
        /// and the stored column never carries surrounding spaces.
        /// </summary>
        public string SocketServer
        {
            get { return socketServer?.Trim(); }
            set { socketServer = value?.Trim(); }
        }

        private string alternateSocketServer;
        /// <summary>
        /// Trimmed exactly like SocketServer, so comparing the two server names is not thrown off
        /// by stray whitespace in either value.
        /// </summary>
        public string AlternateSocketServer
        {
            get { return alternateSocketServer?.Trim(); }
            set { alternateSocketServer = value?.Trim(); }
        }

        /// <summary>
        /// Unlike the two server properties above, this is a plain auto-property with no trimming,
        /// so whatever a caller assigns is stored and returned unchanged.
        /// </summary>
        public string ActiveSocketServer { get; set; }

        public TransactionType SalesType { get; set; }
        public string PaymentSkipReasonCode { get; set; }
        public bool ShowProductsOnSignatureScreen { get; set; }
        public bool LogGPS { get; set; }
        public int GPSDelay { get; set; }
        public bool TransferPhotosViaGPRS { get; set; }
        public CameraResolutionType CameraResolution { get; set; }
        public bool RecordStartStopTimeForEachTransaction { get; set; }
        public StartTimeType StartTime { get; set; }
        public string StandardInvoiceLabel { get; set; }
        public bool DefaultToAlternateInvoiceLabel { get; set; }
        public string GratisLabel { get; set; }
        public string ExtraLabel { get; set; }
        public bool AllowROAPaymentsToApplyToOpenItems { get; set; }
        public ETAInputType ETAInput { get; set; }
        public string DeliveryAddressLabel { get; set; }
        public string BillingAddressLabel { get; set; }
        public string PurchaseOrderLabel { get; set; }
        public bool RequireDriverSignatureForEachTransaction { get; set; }
        public bool RequireCustomerNameInput { get; set; }
        public bool PrintUPC { get; set; }
        public bool PrintDeliveryOrderReason { get; set; }
        public bool DisplayDeliveryOrderProductInRouteList { get; set; }
        public bool DisplayDeliveryOrderReasonInRouteList { get; set; }
        public bool DisplayLongDescriptionForDefaultProducts { get; set; }
        public bool ShowStopNumberForOffRouteListing { get; set; }
        public bool SkipStopsOnUpload { get; set; }
        public string UploadSkipReason { get; set; }
        public bool PrintProductCodes { get; set; }
        public bool PrintFirstAndLastNameOnSeparateLine { get; set; }
        public string TotalLabel { get; set; }
        public bool AllowProductGroupDiscounts { get; set; }
        public bool RequireReturnCodes { get; set; }
        public bool PromptForMUPUnits { get; set; }
        public bool AllowDuplicateDefaultProducts { get; set; }
        public string SigneeLabel { get; set; }
        public string LeaseMessage { get; set; }
        public string LeaseVersion { get; set; }
        public bool RequireSerialNumberOnLoad { get; set; }
        public bool RequireSerialNumberOnUnload { get; set; }
        public bool PrintSerialNumberOnInvoice { get; set; }
        public bool SkipConfirmSaleScreen { get; set; }
        public int DefaultLeasePeriodMonths { get; set; }
        public bool HideAlertMessage { get; set; }
        public bool UseNewCustomerWizard { get; set; }
        public bool UseOriginalPARForCalculatingDifference { get; set; }
        public bool UseCylinderExchange { get; set; }
        public bool SuppressTax { get; set; }
        public bool ForceInvoiceAmountAsPaymentAmount { get; set; }
        public EndOfDayMileageEntryType EndOfDayMileageEntry { get; set; }
        public string ProductionBatchCodeMask { get; set; }
        public bool PrintSecondaryDescription { get; set; }
        public bool InventoryModule { get; set; }
        public bool UseServiceDateInsteadOfDeliveryDate { get; set; }
        public InvoiceHeaderType InvoiceHeader { get; set; }
        public bool AllowChangeOfProcessingDate { get; set; }
        public bool RealTimeTrackingEnabled { get; set; }
        public int RealTimeTrackingIntervalInSeconds { get; set; }
        public int StopColor_Serviced { get; set; }
        public int StopColor_Unserviced { get; set; }
        public int StopColor_Special { get; set; }
        public int StopColor_Drag { get; set; }
        public int StopColor_ServiceSkipped { get; set; }
        public int StopColor_HighPriority { get; set; }
        public int StopColor_SpecialNoOrder { get; set; }
        public int StopColor_Removed { get; set; }
        public string OriginalPARLabel { get; set; }
        public string NewPARLabel { get; set; }
        public bool PrintReadings { get; set; }
        public bool AllowRouteListFilteringByDeliveryTime { get; set; }
        public bool RequireFaultReasonOnUninstall { get; set; }
        public bool UsePreviousEndingReadingAsBeginningReading { get; set; }
        public bool CollectHalogenData { get; set; }
        public bool DoChlorD { get; set; }
        public bool PrintDeliveryOrderNumber { get; set; }
        public bool PopulateCheckerQuantitiesFromLoadOrder { get; set; }
        public bool SuppressPrintingSignature { get; set; }
        public int PrintCEPrinterCode { get; set; }
        public bool ReverseNegativeQuantitiesOnInvoice { get; set; }
        public bool PrintLegalName { get; set; }
        public int LoadVerificationVariancePercentage { get; set; }
        public bool DisableGratisButton { get; set; }
        public bool SwapOrderOfSignaturesOnLoadVerification { get; set; }
        public string StatementLabel { get; set; }
        public bool BlockNegativeQuantities { get; set; }
        public string AuthorityLabel1 { get; set; }
        public string AuthorityLabel2 { get; set; }
        public string AuthorityLabel3 { get; set; }
        public string AuthorityLabel4 { get; set; }
        public bool PrintDeliveryPhoneNumber { get; set; }
        public int GraphicsLineSpacing { get; set; }
        public int LinesToSkipBeforeHeader { get; set; }
        public bool DontShowDefaultProductsOnDeliveryOrder { get; set; }
        public bool LimitReturnsToOnHandQuantity { get; set; }
        public bool PrintStartAndStopTimesOnInvoice { get; set; }
        public bool ShowLast5Deliveries { get; set; }
        public bool RequireFirstStopMileage { get; set; }
        public bool TruckLevelBatchNumbers { get; set; }
        public ProductFastFindType ProductFastFind { get; set; }
        public bool PrintVendorPrice { get; set; }
        public bool PrintInventoryCount { get; set; }

        public string DepositLabel { get; set; }

        public bool RMLiveTransferOfInventory { get; set; }
        public string PreAccountLabel { get; set; }
        public bool PrintTotalFuel { get; set; }
        public string TotalFuelLabel { get; set; }
        public bool PrintProductsBolded { get; set; }
        public bool PrintTruckInformationOnInvoice { get; set; }
        public bool PrintAgingOnInvioce { get; set; }
        public string AgingLabel { get; set; }
        public bool UseExtendedFutureOrderPrintout { get; set; }
        public bool ForceUploadBeforeDownload { get; set; }
        public int DefaultPrinterWidth { get; set; }
        public bool ShowOrderRouteOnInvoiceReconciliation { get; set; }
        public bool ShowLoadReferenceQuantityTotalOnInvoiceReconciliation { get; set; }
        public bool PreventNegativeBatchSales { get; set; }
        public bool BlockSalesDetailReport { get; set; }
        public decimal CashPaymentDiscountPercent { get; set; }
        public decimal CheckPaymentDiscountPercent { get; set; }
        public decimal CreditCardPaymentDiscountPercent { get; set; }
        public decimal CouponPaymentDiscountPercent { get; set; }
        public decimal MoneyOrderPaymentDiscountPercent { get; set; }
        public decimal DebitCardPaymentDiscountPercent { get; set; }
        public decimal BarterPaymentDiscountPercent { get; set; }
        public decimal DirectDepositPaymentDiscountPercent { get; set; }
        public decimal BankTransferPaymentDiscountPercent { get; set; }
        public bool ShowOriginalAndDuplicateForMultipleReceipts { get; set; }
        public bool PrintTotalQuantityOnInvoice { get; set; }
        public bool UseEnhancedEquipmentServicing { get; set; }
        public int StopColor_SkippedDelivery { get; set; }
        public int ShowSalesButton_ShoppingCart { get; set; }
        public int ShowSalesButton_PONumber { get; set; }
        public int ShowSalesButton_CapturePhoto { get; set; }
        public int ShowSalesButton_StopMileage { get; set; }
        public int ShowSalesButton_CloseTicket { get; set; }
        public int ShowSalesButton_GPSCapture { get; set; }
        public int ShowSalesButton_SiteInspection { get; set; }
        public int ShowSalesButton_MangoSurvey { get; set; }
        public int ShowSalesButton_Meter { get; set; }
        public int ShowSalesButton_PAR { get; set; }
        public int ShowSalesButton_SignatureCapture { get; set; }
        public int ShowSalesButton_AlternateHeading { get; set; }
        public int ShowSalesButton_WiFi { get; set; }
        public int ShowSalesButton_PaymentDiscount { get; set; }
        public int ShowSalesButton_PropaneInspection { get; set; }
        public int ShowSalesButton_EmailCapture { get; set; }
        public int ShowSalesButton_SedimentAndWater { get; set; }
        public int ShowSalesButton_DefaultProductManagement { get; set; }
        public int ShowSalesButton_Bin { get; set; }
        public int ShowSalesButton_Comment { get; set; }
        public int ShowSalesButton_Lease { get; set; }
        public bool DontPrintCreditMessageWithPayment { get; set; }
        public bool CaptureGPSWhenSavingInvoice { get; set; }
        public bool PrintLongitudeAndLatitude { get; set; }
        public int MiscellaneousItemsCodeColumnWidth { get; set; }
        public int MiscellaneousItemsDescriptionColumnWidth { get; set; }
        public int MiscellaneousItemsPriceColumnWidth { get; set; }
        public int MiscellaneousItemsExtraColumnWidth { get; set; }
        public int LoadCodeColumnWidth { get; set; }
        public int LoadDescriptionColumnWidth { get; set; }
        public int LoadQuantityColumnWidth { get; set; }
        public int LoadExtraColumnWidth { get; set; }
        public bool BlockCheckersFromDriverLogin { get; set; }
        public bool UseBranchWarehouseAddressForVehicleInspectionReport { get; set; }
        public bool PrintPARSummary { get; set; }
        public bool PrintAllPARProducts { get; set; }
        public bool PrintPricePerUnit { get; set; }
        public string DefaultPricePerUnitDescription { get; set; }
        public bool BlockAccountBalanceOnScreen { get; set; }
        public bool BlockCreditStatusOnScreen { get; set; }
        public bool PrintDetailWithGrouping { get; set; }
        public DetailGroupType GroupingType { get; set; }
        public bool PrintDetailWithRedemption { get; set; }
        public string ReceiptItemLabel { get; set; }
        public string ReceiptQuantityLabel { get; set; }
        public string ReceiptPriceLabel { get; set; }
        public string ReceiptAmountLabel { get; set; }
        public string ReceiptSalesLabel { get; set; }
        public string ReceiptSubtotalLabel { get; set; }
        public string ReceiptPaymentReceivedLabel { get; set; }
        public string ReceiptNextDeliveryDateLabel { get; set; }
        public int RMliveAutoRefreshInterval { get; set; }
        public int DefaultEndingPercentage { get; set; }
        public bool AllowNotificationEditing { get; set; }
        public bool OnlyBlankNotifiationEditing { get; set; }
        public bool UseShoppingCartProductScans { get; set; }
        public bool DontAllowShoppingCartPrint { get; set; }
        public bool DontAllowPickListPrint { get; set; }
        public bool NetCaseQuantitiesFromEaches { get; set; }
        public bool PrintProductUnitCode { get; set; }
        public bool InvoiceReconciliationPrintExtendedDetailInformation { get; set; }
        public bool DontPrintInvoiceReconciliation { get; set; }
        public bool DontPrintDayEndPayments { get; set; }
        public bool DontPrintStockSummary { get; set; }
        public bool DontAllowPartialLoadOrders { get; set; }
        public bool UseCashSalesSectionOnDayEnd { get; set; }
        public bool HideEmptySectionsOnDayEnd { get; set; }
        public bool DoNotWrapProductDescriptions { get; set; }
        public int ProductDescriptionsForceWrapAt { get; set; }
        public int AutoGPSWarning { get; set; }
        public int AutoAcceptAccuracy { get; set; }
        public bool FilterLoadProductsByTruckDefaultLoadProducts { get; set; }
        public bool MutipleDateDownloads { get; set; }
        public int MultipleDownloadDays { get; set; }
        public bool PrintProductionBatchCodesOnInvoice { get; set; }
        public bool PrintCreditTermsOnInvoice { get; set; }
        public bool AllocateNewInvoiceNumberRangeForEachDownload { get; set; }
        public bool ShowKeyNumberOnRouteList { get; set; }
        public decimal ReduceSignatureByPercentage { get; set; }
        public bool DefaultFutureOrderToNextDeliveryDateAndRoute { get; set; }
        public bool BlockAddingDefaultProducts { get; set; }
        public string StoreNumberLabel { get; set; }
        public bool PrintStoreNumber { get; set; }
        public bool HideTaxIdentifier { get; set; }
        public bool HideSalesTotalLine { get; set; }
        public bool HideSubtotalLine { get; set; }
        public bool HideRentsFromQuickEntry { get; set; }
        public bool HideMiscellaneousItemsFromQuickEntry { get; set; }
        public bool HideAccountBalanceFromQuickEntry { get; set; }
        public bool MultiStopInvoice { get; set; }
        public bool MultiStopDetailByStop { get; set; }
        public bool MultiStopDepositsByStop { get; set; }
        public bool MultiStopPaymentsByStop { get; set; }
        public bool MultiStopEquipmentByStop { get; set; }
        public string TakeInventoryPassword { get; set; }
        public bool AllowDeliveryAddressChangesForDeliveryOrders { get; set; }
        public bool AllowPermanentDefaultProductPriceModification { get; set; }
        public int StopFlag1_Color { get; set; }
        public StopFlagImages StopFlag1_Image { get; set; }
        public int StopFlag2_Color { get; set; }
        public StopFlagImages StopFlag2_Image { get; set; }
        public int StopFlag3_Color { get; set; }
        public StopFlagImages StopFlag3_Image { get; set; }
        public int StopFlag4_Color { get; set; }
        public StopFlagImages StopFlag4_Image { get; set; }
        public ScannerType ScannerType { get; set; }
        public bool ShowRMLiveNotifications { get; set; }
        public bool QuoteInRMLiveService { get; set; }
        public bool SearchOnMiscellaneousItemsAdd { get; set; }
        public bool UseXamarinInsights { get; set; }
        public bool PrintAccountBalanceWithSmallFont { get; set; }
        public bool AutoLoadEquipmentScreenForEquipmentOrders { get; set; }
        public bool ForceBarcodeScanningForStopSelection { get; set; }
        public bool AddStopTypeToCreditButton { get; set; }
        public string EquipmentOrderSkipReason { get; set; }
        public int PaymentDiscountMessageDays { get; set; }
        public string PaymentDiscountMessageProduct { get; set; }
        public decimal PaymentDiscountMessageRate { get; set; }
        public bool DoNotChargeRedemptionOnFreeProduct { get; set; }
        public bool DoNotShowLogoOnShoppingCart { get; set; }
        public bool AllowLoadOrderScheduling { get; set; }
        public bool UseRapidScan { get; set; }
        public DateTime DefaultLoadOrderSchedulingDate { get; set; }
        public bool PrintCreditClassDescription { get; set; }
        public bool PrintDriverPhoneNumber { get; set; }
        public bool GroupInvoiceDetailByProductCodeAndPrice { get; set; }
        public bool DontPromptForPostDeliveryPhoto { get; set; }
        public bool RestrictLoginToSameHandheldClass { get; set; }
        public bool DisablePaymentEntry { get; set; }
        public bool HideOffRouteButton { get; set; }
        public bool OnlyShowProductsLoadedOnTruckDuringUnload { get; set; }
        public bool DefaultQtysDuringUnloadToOnTruckQtys { get; set; }
        public bool PrintInvoiceMessageUnderCustomerInformation { get; set; }
        public bool ShowQuantityTotalOnShoppingCart { get; set; }
        public bool RequireOrderReductionReason { get; set; }
        public bool OnlyRequireOrderReducitonReasonForQtyZero { get; set; }
        public bool ConfirmCustomerBeforeFuelCapcityChange { get; set; }
        public string AccountNumberMask { get; set; }
        public bool HideLoadInput { get; set; }
        public string CheckOutStatementLabel { get; set; }
        public string CheckInStatementLabel { get; set; }
        public string TruckStatusReportLabel { get; set; }
        public bool RequireMorningLoadQuantity { get; set; }
        public int ForwardSalesCopies { get; set; }
        public bool ShortFormatVarianceReport { get; set; }
        public bool IncludeLoadOrderQuantityOnCheckOutReport { get; set; }
        public bool LockAfternoonLoadAfterVerification { get; set; }
        public bool BlockTruckChange { get; set; }
        public bool AllowPriceOverridesOnFutureOrder { get; set; }
        public bool BlockStopPhotoModification { get; set; }
        public bool BarcodeDecodeUPC { get; set; }
        public short BarcodeUPCStartPosition { get; set; }
        public short BarcodeUPCLength { get; set; }
        public bool BarcodeDecodeBatchNumber { get; set; }
        public short BarcodeBatchNumberStartPosition { get; set; }
        public short BarcodeBatchNumberLength { get; set; }
        public bool BarcodeDecodeQuantity { get; set; }
        public short BarcodeQuantityStartPosition { get; set; }
        public short BarcodeQuantityLength { get; set; }
        public bool AllowUseOfWorkBillingCodesOnEquipmentService { get; set; }
        public bool PrintTruckStatusReportInHazmatFormat { get; set; }
        /// <summary>
        /// These eight slots follow the numbered pattern but have no case in GetMessage's switch,
        /// so they cannot be fetched by index through it and must be read by name.
        /// </summary>
        public string TruckStatusReportHazmatHeader1 { get; set; }
        public string TruckStatusReportHazmatHeader2 { get; set; }
        public string TruckStatusReportHazmatHeader3 { get; set; }
        public string TruckStatusReportHazmatHeader4 { get; set; }
        public string TruckStatusReportHazmatHeader5 { get; set; }
        public string TruckStatusReportHazmatHeader6 { get; set; }
        public string TruckStatusReportHazmatHeader7 { get; set; }
        public string TruckStatusReportHazmatHeader8 { get; set; }
        public string DoNotPayInvoiceMessage { get; set; }
        public bool AutomaticallyLoadEquipmentScreenOnStopSelection { get; set; }
        public bool FilterStopsByLoadOrdersReceived { get; set; }
        public bool QuickSaleDisableDefaultDropdown { get; set; }
        public bool PrintWorkTime { get; set; }
        public bool RequireEntryToDriverAndCheckerUnloadPriorToVerification { get; set; }
        public bool BlockDriverFromSellingNewerBatchNumbers { get; set; }
        public bool BlockPrintingOfAgingForCreditBalance { get; set; }
        public bool KeepDefaultProductsWithQuantityOnInvoiceForSkippedDeliveries { get; set; }
        public bool BlockChangeRouteOnForwardSales { get; set; }
        public bool BlockChangeOfCODAndROA { get; set; }
        public bool ShowLongDescriptionOnNewLiveDeliveryOrder { get; set; }
        public bool RestrictAdditionalSalesAfterUnload { get; set; }
        public bool RestrictAdditionalSalesAfterPrintingDayEndReports { get; set; }
        public bool RestrictLoadOrdersToRouteDate { get; set; }
        public bool BlockShoppingCartBeforeConfirmSale { get; set; }
        public bool UseMajorAccountCodeColorForUnservicedStop { get; set; }
        public bool ShowMajorAccountCodeColorForAllStops { get; set; }
        public bool MiscellaneousItemsOnlyAddProductByScanning { get; set; }
        public bool ShowScheduleNotifications { get; set; }
        public bool AllowProcessingCreditCardsForAllCustomers { get; set; }
        public bool BlockViewAllTrucks { get; set; }
        public bool BlockRouteOptimization { get; set; }
        public bool PrintCycleReadings { get; set; }
        public string InvoiceCommentsLabel { get; set; }
        public bool PrintLineItemNumberOnReceipt { get; set; }
        public bool HalogenAsBoolean { get; set; }
        public int HalogenDays { get; set; }
        public string HalogenLabel { get; set; }
        public string HalogenProductCode { get; set; }
        /// <summary>
        /// Nullable, so a row can hold no value here instead of a zero.
        /// </summary>
        public long? HalogenProductID { get; set; }
        public bool DontPrintFailedHalogenTestOnInvoice { get; set; }
        public bool OnlyShowLoadedProductsInMiscellaneousItems { get; set; }
        public bool ShowLoadedQuantityInMiscellaneousItems { get; set; }
        public bool AlwaysLoadNewStopForOffRoute { get; set; }
        public bool PrintBarcodeOnShoppingCart { get; set; }
        public bool PrintBarcodeOnInvoice { get; set; }
        public bool AllowCreateLoadOrdersForAllRotues { get; set; }
        public bool LoaderMenuOptionsOnly { get; set; }
        public bool EnhancedEquipmentMovement { get; set; }
        /// <summary>
        /// The initializers on this and later properties set only the starting value of a newly
        /// constructed object. Any later assignment, including sqlite-net filling the object from a
        /// stored row, replaces them.
        /// </summary>
        public MeterTransferType MeterTransfer { get; set; } = MeterTransferType.None;
        public MeterTransferType MeterTransfer2 { get; set; } = MeterTransferType.None;
        /// <summary>
        /// Starts at 5 on a new object, whereas the other int settings in this class start at 0
        /// unless assigned.
        /// </summary>
        public int SetLevelIncrement { get; set; } = 5;
        public bool UseDefaultLevel { get; set; }
        public int DefaultLevel { get; set; }
        public bool DontPrintMeterReadings { get; set; }
        /// <summary>
        /// Empty-string initializers here and on the Wizard, DTR and StopFlag label properties make
        /// a new object return "" for these strings. The string settings earlier in the class start
        /// as null.
        /// </summary>
        public string LCRIIPassword { get; set; } = "";
        public bool LoadDirectMeterProductsByPercent { get; set; }
        public bool BlockWillCallStopsInBuildRoute { get; set; }
        public bool ForcePreviewOfShoppingCart { get; set; }
        public bool ShowDiscountAmountInSubtotal { get; set; }
        public string WizardStartMyDay { get; set; } = "";
        public string WizardEndMyDay { get; set; } = "";
        public string WizardReload { get; set; } = "";
        public CreditCardTypes AcceptedCreditCardTypes { get; set; }
        public bool PrintLoadSummaryReport { get; set; }
        public bool SuppressCustomerInformationOnCreditScreen { get; set; }
        public bool PrintOrderSalesRepOnInvoice { get; set; }
        public bool UseGallonsMultiplier { get; set; }
        public decimal GallonsMultiplier { get; set; }
        public bool AllowFillCylindersFromLCR { get; set; }
        public bool BlockLiveSequenceUpdates { get; set; }
        public bool BlockEditingPAR { get; set; }
        public bool ShowDriverQuantityOnCheckerLoad { get; set; }
        /// <summary>
        /// DTRHeader1 to DTRHeader10 and DTRFooter1 to DTRFooter10 are reached by GetMessage
        /// through the DTRHeader and DTRFooter prefixes, with index 0 giving slot 1. Their ""
        /// initializers make GetMessage's null fallback unnecessary on a new object, though a
        /// loaded row may still hold null.
        /// </summary>
        public string DTRHeader1 { get; set; } = "";
        public string DTRHeader2 { get; set; } = "";
        public string DTRHeader3 { get; set; } = "";
        public string DTRHeader4 { get; set; } = "";
        public string DTRHeader5 { get; set; } = "";
        public string DTRHeader6 { get; set; } = "";
        public string DTRHeader7 { get; set; } = "";
        public string DTRHeader8 { get; set; } = "";
        public string DTRHeader9 { get; set; } = "";
        public string DTRHeader10 { get; set; } = "";
        public string DTRFooter1 { get; set; } = "";
        public string DTRFooter2 { get; set; } = "";
        public string DTRFooter3 { get; set; } = "";
        public string DTRFooter4 { get; set; } = "";
        public string DTRFooter5 { get; set; } = "";
        public string DTRFooter6 { get; set; } = "";
        public string DTRFooter7 { get; set; } = "";
        public string DTRFooter8 { get; set; } = "";
        public string DTRFooter9 { get; set; } = "";
        public string DTRFooter10 { get; set; } = "";
        /// <summary>
        /// Read by GetMessageImage through the DTRHeaderImage prefix. These have no initializer, so
        /// an unset slot is null.
        /// </summary>
        public byte[] DTRHeaderImage1 { get; set; }
        public byte[] DTRHeaderImage2 { get; set; }
        public byte[] DTRHeaderImage3 { get; set; }
        public byte[] DTRHeaderImage4 { get; set; }
        public byte[] DTRHeaderImage5 { get; set; }
        public byte[] DTRHeaderImage6 { get; set; }
        public byte[] DTRHeaderImage7 { get; set; }
        public byte[] DTRHeaderImage8 { get; set; }
        public byte[] DTRHeaderImage9 { get; set; }
        public byte[] DTRHeaderImage10 { get; set; }
        /// <summary>
        /// Read by GetMessageImage through the DTRFooterImage prefix for the DTRFooter message
        /// type.
        /// </summary>
        public byte[] DTRFooterImage1 { get; set; }
        public byte[] DTRFooterImage2 { get; set; }
        public byte[] DTRFooterImage3 { get; set; }
        public byte[] DTRFooterImage4 { get; set; }
        public byte[] DTRFooterImage5 { get; set; }
        public byte[] DTRFooterImage6 { get; set; }
        public byte[] DTRFooterImage7 { get; set; }
        public byte[] DTRFooterImage8 { get; set; }
        public byte[] DTRFooterImage9 { get; set; }
        public byte[] DTRFooterImage10 { get; set; }
        public bool RemoveOutOfStockItemsFromOrdersAndDefaultProducts { get; set; }
        public bool ShowSalesTotalOnMainMenu { get; set; }
        public bool ForceUnloadBeforePrintingVarianceReport { get; set; }
        public bool SuppressPricing { get; set; }
        public bool SuppressBalances { get; set; }
        public bool PrintRemittanceStub { get; set; }
        /// <summary>
        /// Nullable, so null can mean no time has been recorded. DefaultLoadOrderSchedulingDate
        /// above is not nullable and holds DateTime.MinValue on a new object until it is assigned.
        /// </summary>
        public DateTime? DownloadTime { get; set; }

        /// <summary>
        /// The four StopFlag labels, colours and images are numbered like the message families but
        /// have no case in GetMessage or GetMessageImage, so they are read by their own names.
        /// </summary>
        public string StopFlag1_Label { get; set; } = "";
        public string StopFlag2_Label { get; set; } = "";
        public string StopFlag3_Label { get; set; } = "";
        public string StopFlag4_Label { get; set; } = "";

        public int DefaultLoadTab { get; set; } = 1;

        public string BatchLabel { get; set; } = "";

        /// <summary>
        /// Computed, not stored: [Ignore] keeps sqlite-net from making a column for it. Every read
        /// runs a fresh query, so reading it in a loop costs one database round trip per read. A
        /// change to CashCustomer is seen on the very next read.
        /// </summary>
        [Ignore]
        public Int64? CashCustomerStopID
        {
            get
            {
                // Starts as null, and null is what the caller gets when CashCustomer is blank,
                // when no row matches, or when the query throws.
                var result = (Int64?)null;

                try
                {
                    // IsNullOrWhiteSpace skips the query for null, "" and "   ". A non-blank value
                    // is compared exactly, so " 100" would not match a stored "100".
                    if (!string.IsNullOrWhiteSpace(CashCustomer))
                    {
                        // sqlite-net turns the Where expression into a SQL WHERE on
                        // InternalAccountNumber and FirstOrDefault into a one-row fetch. No
                        // ordering is given, so if several stops share the account number, the ID
                        // is taken from whichever row SQLite returns first.
                        var customerStop = DataAccess.Database.Table<CustomerStop>().Where(item => item.InternalAccountNumber == CashCustomer).FirstOrDefault();
                        if (customerStop != null)
                        {
                            result = customerStop.ID;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception from the query is swallowed and reported as null, so callers
                    // cannot tell a failed lookup from an account that has no matching stop.
                    result = (Int64?)null;
                }

                return result;
            }
        }

        /// <summary>
        /// Holds the cached answer for CheckFuelCapacity. Its value means something only once
        /// checkFuelCapacitySet is true.
        /// </summary>
        private bool checkFuelCapacity;
        /// <summary>
        /// Guards the cache. It is set only after the query has returned, so if the query throws it
        /// stays false and the next read queries again.
        /// </summary>
        private bool checkFuelCapacitySet = false;
        /// <summary>
        /// True when at least one ProductClass row has DirectMeterTransfer set. The answer is fixed
        /// after the first successful read for the life of this object. Products added or changed
        /// afterwards are not reflected until a new HandheldClass instance is read. There is no
        /// try/catch here, so a failing query reaches the caller.
        /// </summary>
        [Ignore]
        public bool CheckFuelCapacity
        {
            get
            {
                if (!checkFuelCapacitySet)
                {
                    // Only existence matters, so FirstOrDefault fetches at most one matching row
                    // instead of loading or counting them all.
                    var data = DataAccess.Database.Table<ProductClass>().Where(item => item.DirectMeterTransfer == true).FirstOrDefault();
                    checkFuelCapacity = data != null;
                    // Set after the result is stored so that the cached value and the flag change
                    // together on a successful read.
                    checkFuelCapacitySet = true;
                }
                return checkFuelCapacity;
            }
        }

        public bool AllowFullPaymentDiscount { get; set; }
        public decimal FullPaymentDiscountAmount { get; set; }
        public bool FullPaymentDiscountByPercentage { get; set; }

        public bool UseLCRIIDirectPrinter { get; set; }

        public bool PrintEquipmentId2 { get; set; }
        public bool PrintSalesTaxRateOnLineItem { get; set; }
        public bool LoadTruckByLoadOrder { get; set; }
        public bool AllowServiceOrdersToRemainOpen { get; set; }
        public bool BlockChangingOfDateForFutureOrders { get; set; }
        public bool NoNegativeAndPositiveSalesOnInvoice { get; set; }
        public bool AllowEquipmentReconciliation { get; set; }
        public bool RemoveLeadingZerosFromInvoiceNumber { get; set; }

        /// <summary>
        /// Cached result for NewCustomerStopID. It is null both before the first lookup and after a
        /// lookup that found nothing.
        /// </summary>
        private Int64? newCustomerStopID;

        /// <summary>
        /// Becomes true once a lookup finishes without an exception, even when NewCustomer was
        /// blank or nothing matched. A null result is therefore kept as firmly as a found ID.
        /// </summary>
        private bool loadedNewCustomerStopID = false;

        /// <summary>
        /// Performs the same lookup as CashCustomerStopID but keeps the answer: the first
        /// successful read decides the value. Assigning a different NewCustomer on the same object
        /// afterwards does not trigger a new query, while CashCustomerStopID re-queries on every
        /// read.
        /// </summary>
        [Ignore]
        public Int64? NewCustomerStopID
        {
            get
            {
                if (!loadedNewCustomerStopID)
                {
                    try
                    {
                        // A blank NewCustomer skips the query but still marks the cache as loaded
                        // below, so the property stays null for this object even if NewCustomer is
                        // filled in later.
                        if (!string.IsNullOrWhiteSpace(NewCustomer))
                        {
                            // The match is exact on InternalAccountNumber with no ordering. With
                            // duplicate account numbers, the first row SQLite returns supplies the
                            // ID.
                            var customerStop = DataAccess.Database.Table<CustomerStop>().Where(item => item.InternalAccountNumber == NewCustomer).FirstOrDefault();
                            if (customerStop != null)
                            {
                                newCustomerStopID = customerStop.ID;
                            }
                        }

                        // Set at the end of the try, after the lookup, so a failure never marks
                        // the cache as loaded.
                        loadedNewCustomerStopID = true;
                    }
                    catch (Exception)
                    {
                        // The caller sees null for this read. Because loadedNewCustomerStopID is
                        // still false, the next read runs the query again instead of keeping the
                        // failure.
                        newCustomerStopID = (Int64?)null;
                    }
                }

                return newCustomerStopID;
            }
        }

        public bool RequireSignatureForPayment { get; set; }

        public string GroupDiscountTotalLabel { get; set; }

        public bool SurveyModule { get; set; }

        public InvoiceEditType AllowEdittingOfTransaction { get; set; }
        public bool UseBatchForEPA { get; set; }

        public bool HideTotalSalesFromDayEndReports { get; set; }

        /// <summary>
        /// Returns the text in slot index+1 of the family chosen by messageType, so index is
        /// zero-based: (2, Header) reads Header3. It builds the property name as a string and reads
        /// it by reflection, which is why each family must keep the prefix spelled in the switch.
        /// An index with no matching property gives an empty string, for example a negative index
        /// or one of 10 and above. So does a messageType without a case, and so does a slot holding
        /// null.
        /// </summary>
        public string GetMessage(int index, InvoiceMessageType messageType)
        {
            // This is the default for every miss, so callers can print the result without a null
            // check.
            var result = "";
            // Stays empty for enum values that have no case below, and the Length check after the
            // switch then skips the reflection lookup.
            var property = "";

            // The prefixes differ from the enum names in places: Prepay selects PrePayMessage and
            // PrepayWarning selects PrePayWarningMessage. Header, Trailer, PostReceiptMessage,
            // RemitToMessage, DTRHeader and DTRFooter map to prefixes spelled like their enum
            // names.
            switch (messageType)
            {
                case InvoiceMessageType.Trailer:
                    property = "Trailer";
                    break;

                case InvoiceMessageType.Header:
                    property = "Header";
                    break;

                case InvoiceMessageType.PostReceiptMessage:
                    property = "PostReceiptMessage";
                    break;

                case InvoiceMessageType.Prepay:
                    property = "PrePayMessage";
                    break;

                case InvoiceMessageType.PrepayWarning:
                    property = "PrePayWarningMessage";
                    break;

                case InvoiceMessageType.RemitToMessage:
                    property = "RemitToMessage";
                    break;

                case InvoiceMessageType.DTRHeader:
                    property = "DTRHeader";
                    break;

                case InvoiceMessageType.DTRFooter:
                    property = "DTRFooter";
                    break;
            }

            if (property.Length > 0)
            {
                // The index is shifted by one because the properties are numbered from 1.
                // Type.GetProperty with only a name matches public properties case-sensitively and
                // returns null when nothing is found, as with "Header0" or "Header11".
                var info = this.GetType().GetProperty(property + (index + 1).ToString());
                if (info != null)
                {
                    // The ?.ToString() ?? "" chain turns an unset slot into an empty string, so a
                    // slot that was never filled reads the same as one holding blank text.
                    result = info.GetValue(this, null)?.ToString() ?? "";
                }
            }

            return result;
        }

        /// <summary>
        /// Image counterpart of GetMessage, with the same zero-based index and the same eight
        /// message types, but with prefixes ending in Image: (0, Trailer) reads TrailerImage1. It
        /// returns null, never an empty array, for a type without a case, an index with no matching
        /// property, an unset slot or a failed read. Callers must check for null before using the
        /// bytes.
        /// </summary>
        public byte[] GetMessageImage(int index, InvoiceMessageType messageType)
        {
            // Null is the answer for every miss, matching how an unset image slot is stored.
            byte[] result = null;
            var property = "";

            switch (messageType)
            {
                case InvoiceMessageType.Trailer:
                    property = "TrailerImage";
                    break;

                case InvoiceMessageType.Header:
                    property = "HeaderImage";
                    break;

                case InvoiceMessageType.PostReceiptMessage:
                    property = "PostReceiptImage";
                    break;

                case InvoiceMessageType.Prepay:
                    property = "PrePayImage";
                    break;

                case InvoiceMessageType.PrepayWarning:
                    property = "PrePayWarningImage";
                    break;

                case InvoiceMessageType.RemitToMessage:
                    property = "RemitToImage";
                    break;

                case InvoiceMessageType.DTRHeader:
                    property = "DTRHeaderImage";
                    break;

                case InvoiceMessageType.DTRFooter:
                    property = "DTRFooterImage";
                    break;
            }

            if (property.Length > 0)
            {
                // The name is built as in GetMessage, prefix plus index+1, and a name that matches
                // no property leaves result null.
                var info = GetType().GetProperty(property + (index + 1).ToString());
                if (info != null)
                {
                    // The cast to byte[] would throw if a property with the built name held some
                    // other type. The catch writes the exception message to the console and
                    // returns null instead of passing the exception on to the caller.
                    try
                    {
                        result = (byte[])info.GetValue(this, null);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        result = null;
                    }
                }
            }

            return result;
        }
    }
}
