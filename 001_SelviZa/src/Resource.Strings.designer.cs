#pragma warning disable 1591

namespace SelviZa {
    
    
    public partial class Resource {
        
        public partial class String {
            
            public const int AbortOptimizationPrompt = 2131361792;
            
            public const int AcceptCapture = 2131361793;
            
            public const int AccountAndStopNumber = 2131361794;
            
            public const int AccountBalance = 2131361795;
            
            public const int AccountBalanceLabel = 2131361796;
            
            public const int AccountHeader = 2131361797;
            
            public const int AccountNumber = 2131361798;
            
            public const int AccountNumberShort = 2131361799;
            
            public const int AccountStatusLabel = 2131361800;
            
            public const int Accuracy = 2131361801;
            
            public const int AccuracyFix = 2131361802;
            
            public const int Acknowledgements = 2131361803;
            
            public const int Action = 2131361804;
            
            public const int ActiveLease = 2131361805;
            
            public const int AddAppliance = 2131361807;
            
            public const int AddDetail = 2131361808;
            
            public const int AddEquipmentLabel = 2131361809;
            
            public const int AddExtraPart = 2131361810;
            
            public const int AddHeader = 2131361811;
            
            public const int AddLocation = 2131361812;
            
            public const int AddNewLineItem = 2131361813;
            
            public const int AddProductionBatchActivity = 2131361814;
            
            public const int AddRegulator = 2131361815;
            
            public const int Address = 2131361818;
            
            public const int Address1 = 2131361819;
            
            public const int Address2 = 2131361820;
            
            public const int AddressLabel = 2131361821;
            
            public const int AddTank = 2131361816;
            
            public const int AddToBatches = 2131361817;
            
            public const int AdHoc = 2131361806;
            
            public const int Afternoon = 2131361822;
            
            public const int AfternoonMenuActivity = 2131361823;
            
            public const int AfternoonVehicleInspectionRequiredBeforeComplete = 2131361824;
            
            public const int Agreement = 2131361825;
            
            public const int AlertDialogActivity = 2131361826;
            
            public const int AlertMessageActivity = 2131361827;
            
            public const int AlertMessage_PlaceHolder = 2131361828;
            
            public const int Alkalinity = 2131361829;
            
            public const int All = 2131361830;
            
            public const int AllInvoiceNumbersUsed = 2131361831;
            
            public const int AlreadyADefaultProduct = 2131361832;
            
            public const int AlreadyServiced = 2131361833;
            
            public const int AlternativeServerAddress = 2131361834;
            
            public const int AltitudeFix = 2131361835;
            
            public const int Always = 2131361836;
            
            public const int Amount = 2131361837;
            
            public const int AmountHeader = 2131361838;
            
            public const int AmountLabel = 2131361839;
            
            public const int appliance = 2131363786;
            
            public const int ApplianceNote = 2131361840;
            
            public const int Appliances = 2131361841;
            
            public const int ApplicationName = 2131361842;
            
            public const int Applied = 2131361843;
            
            public const int AppliedAmountLessThanAmountPaidPrompt = 2131361844;
            
            public const int AppliedTotal = 2131361845;
            
            public const int app_name = 2131363785;
            
            public const int Archive1 = 2131361846;
            
            public const int Archive2 = 2131361847;
            
            public const int Archive3 = 2131361848;
            
            public const int Archive4 = 2131361849;
            
            public const int Archive5 = 2131361850;
            
            public const int Area = 2131361851;
            
            public const int AssetScanUnload = 2131361852;
            
            public const int At = 2131361853;
            
            public const int AtSymbol = 2131361854;
            
            public const int AttemptingToConnectToNetwork = 2131361855;
            
            public const int AuthorizationCode = 2131361856;
            
            public const int AuthorizationGranted = 2131361857;
            
            public const int AuthorizationReleaseCode = 2131361858;
            
            public const int Auto = 2131361859;
            
            public const int Available = 2131361860;
            
            public const int AvailableQuantityAvailable = 2131361861;
            
            public const int AvailableTanks = 2131361862;
            
            public const int AxonChooseLocationActivity = 2131361863;
            
            public const int AxonChooseUnloadLocationActivity = 2131361864;
            
            public const int AxonChooseUnloadLocationCompanyActivity = 2131361865;
            
            public const int AxonInputPage1Activity = 2131361866;
            
            public const int AxonInputPage2Activity = 2131361867;
            
            public const int AxonInputWaitTimesActivity = 2131361868;
            
            public const int AxonRouteInputActivity = 2131361869;
            
            public const int BadServerResponse_BadPassword = 2131361871;
            
            public const int BadServerResponse_BadServerResponse = 2131361872;
            
            public const int BadServerResponse_DownloadQueue = 2131361873;
            
            public const int BadServerResponse_DownloadWait = 2131361874;
            
            public const int BadServerResponse_ErrorCreatingData = 2131361875;
            
            public const int BadServerResponse_InvalidPacket = 2131361876;
            
            public const int BadServerResponse_InvalidRoute = 2131361877;
            
            public const int BadServerResponse_InvalidUnlockCode = 2131361878;
            
            public const int BadServerResponse_NoLicense = 2131361879;
            
            public const int BadServerResponse_ServerBusy = 2131361880;
            
            public const int BarcodeCancel = 2131361881;
            
            public const int BarcodeFlash = 2131361882;
            
            public const int BarcodeScannerWedgeActivity = 2131361883;
            
            public const int BaseTierProduct = 2131361884;
            
            public const int Batch = 2131361885;
            
            public const int BatchCodeAddActivity = 2131361886;
            
            public const int BatchCodesForDamagedQuantitiesActivity = 2131361887;
            
            public const int BatchesInvalid = 2131361888;
            
            public const int BatchesValid = 2131361889;
            
            public const int Bay1 = 2131361890;
            
            public const int Bay10 = 2131361891;
            
            public const int Bay11 = 2131361892;
            
            public const int Bay12 = 2131361893;
            
            public const int Bay13 = 2131361894;
            
            public const int Bay14 = 2131361895;
            
            public const int Bay15 = 2131361896;
            
            public const int Bay16 = 2131361897;
            
            public const int Bay2 = 2131361898;
            
            public const int Bay3 = 2131361899;
            
            public const int Bay4 = 2131361900;
            
            public const int Bay5 = 2131361901;
            
            public const int Bay6 = 2131361902;
            
            public const int Bay7 = 2131361903;
            
            public const int Bay8 = 2131361904;
            
            public const int Bay9 = 2131361905;
            
            public const int BayNumber = 2131361906;
            
            public const int Bays = 2131361907;
            
            public const int BearingFix = 2131361908;
            
            public const int Before = 2131361909;
            
            public const int beforeConfirmingTheLoad = 2131363787;
            
            public const int beforeMakingDeliveries = 2131363788;
            
            public const int beforeVerifyingTheLoad = 2131363789;
            
            public const int beginningFull = 2131363790;
            
            public const int BeginningMileage = 2131361911;
            
            public const int BeginningMileageRequired = 2131361912;
            
            public const int BeginningMiles = 2131361913;
            
            public const int BeginningReadings = 2131361914;
            
            public const int BeginTransfer = 2131361910;
            
            public const int Billing = 2131361916;
            
            public const int billing = 2131363791;
            
            public const int BillingInformation = 2131361917;
            
            public const int BillRents = 2131361915;
            
            public const int BinLevelActivity = 2131361918;
            
            public const int BinLocation = 2131361919;
            
            public const int BlankTotalNet = 2131361920;
            
            public const int BllCodeLabel = 2131361921;
            
            public const int BluetoothDevicesActivity = 2131361922;
            
            public const int BluetoothDevicesMenuActivity = 2131361923;
            
            public const int BluetoothDisabledWarning = 2131361924;
            
            public const int BluetoothMeter = 2131361925;
            
            public const int BluetoothMeterPrinter = 2131361926;
            
            public const int BluetoothPrinter = 2131361927;
            
            public const int Both = 2131361928;
            
            public const int Bottom = 2131361929;
            
            public const int BottomMeasurementCannotBeGreaterThanTankHeight = 2131361930;
            
            public const int BottomMessage = 2131361931;
            
            public const int Branch = 2131361932;
            
            public const int BranchSettings = 2131361933;
            
            public const int BSW = 2131361870;
            
            public const int BuildDate = 2131361934;
            
            public const int Button = 2131361935;
            
            public const int BytesSent = 2131361936;
            
            public const int BytesSentValue = 2131361937;
            
            public const int Call = 2131361942;
            
            public const int Camera = 2131361943;
            
            public const int CameraAppMissing = 2131361944;
            
            public const int Cancel = 2131361945;
            
            public const int CancelAndEditDefaultProduct = 2131361946;
            
            public const int CancelAndLoseAnyChangesPrompt = 2131361947;
            
            public const int CancelAndRevertUnloadPrompt = 2131361948;
            
            public const int CancelCheckEntryPrompt = 2131361949;
            
            public const int CancelConfirmation = 2131361950;
            
            public const int CanceledCommunication = 2131361953;
            
            public const int CanceledReconciliation = 2131361954;
            
            public const int CancelPrinting = 2131361951;
            
            public const int CancelPropaneInspection = 2131361952;
            
            public const int CannotLocateTankCode = 2131361955;
            
            public const int CannotServiceCustomer = 2131361956;
            
            public const int CannotSkipMultiStopInvoice = 2131361957;
            
            public const int CantInitializeComms = 2131361958;
            
            public const int CantOpenPort = 2131361959;
            
            public const int capacity = 2131363792;
            
            public const int Capacity_TruckOverloadedWarning = 2131361960;
            
            public const int CappedOpenings = 2131361961;
            
            public const int CapturePhotoForTank = 2131361962;
            
            public const int CaptureSignature = 2131361963;
            
            public const int CardChargedMonthly = 2131361965;
            
            public const int CardCVV = 2131361964;
            
            public const int CardExpired = 2131361966;
            
            public const int CardHolderFirst = 2131361967;
            
            public const int CardHolderLast = 2131361968;
            
            public const int CardNumber = 2131361969;
            
            public const int CardNumberShort = 2131361970;
            
            public const int CardReaderBattery = 2131361971;
            
            public const int CardTypeNotAccepted = 2131361972;
            
            public const int CardTypeNotRecognized = 2131361973;
            
            public const int CarryOverDetail = 2131361974;
            
            public const int CarryOverHeader = 2131361975;
            
            public const int CasesEaches = 2131361976;
            
            public const int CashCustomer = 2131361977;
            
            public const int CashReceived = 2131361978;
            
            public const int CCReader = 2131361938;
            
            public const int CellPhone = 2131361979;
            
            public const int CellPhoneLabel = 2131361980;
            
            public const int Change = 2131361981;
            
            public const int ChangeDefaultPriceWarning = 2131361982;
            
            public const int ChangeDownloadDate = 2131361983;
            
            public const int ChangeDownloadFrom = 2131361984;
            
            public const int ChangeRoute = 2131361985;
            
            public const int ChangeRouteCancelled = 2131361986;
            
            public const int ChangingLoadDateWillClearLoadRequesQuantitiesPrompt = 2131361987;
            
            public const int characterEntered = 2131363793;
            
            public const int characterValue = 2131363794;
            
            public const int ChargeCardNow = 2131361988;
            
            public const int Charged = 2131361990;
            
            public const int Charged1 = 2131361991;
            
            public const int ChargeMonthlyCardNow = 2131361989;
            
            public const int CheckedInDetail = 2131361994;
            
            public const int CheckedInHeader = 2131361995;
            
            public const int CheckedOutDetail = 2131361996;
            
            public const int CheckedOutHeader = 2131361997;
            
            public const int Checker = 2131361998;
            
            public const int CheckerCheckIn = 2131361999;
            
            public const int CheckerCheckOut = 2131362000;
            
            public const int CheckerLoad = 2131362001;
            
            public const int CheckerQuantity = 2131362002;
            
            public const int CheckerSignature = 2131362003;
            
            public const int CheckerUnload = 2131362004;
            
            public const int CheckingAndroidVersion = 2131362005;
            
            public const int CheckNumber = 2131361992;
            
            public const int CheckNumberWasNotEntered = 2131361993;
            
            public const int Chloride = 2131362006;
            
            public const int ChooseACreditCardReader = 2131362007;
            
            public const int ChooseAMeter = 2131362008;
            
            public const int ChooseAMeterPrinter = 2131362009;
            
            public const int ChooseAPrinter = 2131362010;
            
            public const int ChooseAProductBeforeEnteringNumberOfCylinders = 2131362011;
            
            public const int ChooseAProductBeforeEnteringPaymentAmount = 2131362012;
            
            public const int ChooseAProductBeforeEnteringPresetQuanity = 2131362013;
            
            public const int ChooseATruckBeforeVerifying = 2131362014;
            
            public const int ChooseBatchNumberActivity = 2131362015;
            
            public const int ChooseBluetoothDevice = 2131362016;
            
            public const int ChooseDefaultProduct = 2131362017;
            
            public const int ChooseEquipmentServiceMango = 2131362018;
            
            public const int ChooseGratisReasonActivity = 2131362019;
            
            public const int ChooseInventoryCodeActivity = 2131362020;
            
            public const int chooseLocation = 2131363795;
            
            public const int ChooseOrderReductionCodeActivity = 2131362021;
            
            public const int ChoosePriceLevelActivity = 2131362022;
            
            public const int ChooseProductActivity = 2131362023;
            
            public const int ChooseReasons = 2131362024;
            
            public const int ChooseSkipReasonActivity = 2131362025;
            
            public const int ChooseTankActivity = 2131362026;
            
            public const int ChooseWarehouseActivity = 2131362027;
            
            public const int ChoseBluetoothDevice = 2131362028;
            
            public const int City = 2131362029;
            
            public const int CityOrAddress = 2131362030;
            
            public const int CityStateZip = 2131362032;
            
            public const int CityStateZIP_PlaceHolder = 2131362031;
            
            public const int Clarity = 2131362033;
            
            public const int ClearAllInventoryPrompt = 2131362034;
            
            public const int ClearBuffer = 2131362035;
            
            public const int ClearBufferPrompt = 2131362036;
            
            public const int ClearCurrentSalePrompt = 2131362037;
            
            public const int ClearInputAndStartTimerPrompt = 2131362038;
            
            public const int ClearInvoiceArchivesPrompt = 2131362039;
            
            public const int ClearMeterBufferPrompt = 2131362040;
            
            public const int ClearTheSearchFilter = 2131362041;
            
            public const int ClickedValue = 2131362043;
            
            public const int ClickOKToBeginServicingThisCustomer = 2131362042;
            
            public const int Closed = 2131362045;
            
            public const int CloseTicketTitle = 2131362044;
            
            public const int ClosingLeaseAgreementWarning = 2131362046;
            
            public const int COD = 2131361939;
            
            public const int Code = 2131362047;
            
            public const int CodeDate = 2131362048;
            
            public const int CODFlag = 2131361940;
            
            public const int CODROA = 2131361941;
            
            public const int Color = 2131362049;
            
            public const int Comment = 2131362050;
            
            public const int Comments = 2131362051;
            
            public const int CommsExceptionCheckLogs = 2131362052;
            
            public const int CommunicatingWithLCRII = 2131362053;
            
            public const int CommunicationFailed = 2131362054;
            
            public const int CommunicationSuccessful = 2131362055;
            
            public const int Compartments = 2131362056;
            
            public const int CompetitorPARActivity = 2131362057;
            
            public const int CompetitorPARAddActivity = 2131362058;
            
            public const int CompletedCheck = 2131362060;
            
            public const int CompletedWalkThroughVisualCheck = 2131362061;
            
            public const int CompleteTicket = 2131362059;
            
            public const int CompressingDatabases = 2131362062;
            
            public const int ConfigureRegisterActivity = 2131362063;
            
            public const int Confirm = 2131362064;
            
            public const int confirm = 2131363796;
            
            public const int ConfirmLoad = 2131362065;
            
            public const int ConfirmOrder = 2131362066;
            
            public const int ConfirmReloadCheckIn = 2131362067;
            
            public const int ConfirmReloadCheckOut = 2131362068;
            
            public const int ConfirmSaleActivity = 2131362069;
            
            public const int ConfirmSelection = 2131362070;
            
            public const int ConfirmUnload = 2131362071;
            
            public const int Connected = 2131362074;
            
            public const int ConnectedToLCRII = 2131362075;
            
            public const int ConnectingToPrinter = 2131362076;
            
            public const int ConnectingToServer = 2131362077;
            
            public const int connection = 2131363797;
            
            public const int ConnectionLabel = 2131362078;
            
            public const int ConnectionStatus = 2131362079;
            
            public const int ConnectToBluetoothDevice = 2131362072;
            
            public const int ConnectToLCRII = 2131362073;
            
            public const int ConsumerSafetyInformationSuppliedToCustomer = 2131362080;
            
            public const int Contact = 2131362081;
            
            public const int ContactNameLabel = 2131362082;
            
            public const int ContactPhoneLabel = 2131362083;
            
            public const int ContactReason = 2131362084;
            
            public const int Continue = 2131362085;
            
            public const int ContinueWithoutSettingDeliveryDatePrompt = 2131362086;
            
            public const int ContractGallonsAvailable = 2131362087;
            
            public const int ContractGallonsAvailableShort = 2131362088;
            
            public const int ContractGallonsOriginal = 2131362089;
            
            public const int ContractGallonsOriginalShort = 2131362090;
            
            public const int ContractGallonsRemaining = 2131362091;
            
            public const int ContractGallonsRemainingShort = 2131362092;
            
            public const int ContractGallonsUsed = 2131362093;
            
            public const int ContractGallonsUsedShort = 2131362094;
            
            public const int ContractPricingOverage = 2131362095;
            
            public const int ContractPricingQuantityAdjustment = 2131362096;
            
            public const int ContractPricingQuantityReduced = 2131362097;
            
            public const int ContractPricingQuantityReduction = 2131362098;
            
            public const int ContractPricingQuantitySell = 2131362099;
            
            public const int ContractRestrictToGallons = 2131362100;
            
            public const int ContractWarningETI = 2131362101;
            
            public const int ContractWarningNonETI = 2131362102;
            
            public const int Control = 2131362103;
            
            public const int ControlNumber = 2131362104;
            
            public const int CopyDatabase = 2131362105;
            
            public const int CouldNotFind = 2131362106;
            
            public const int CouldNotFindCustomer = 2131362107;
            
            public const int CouldNotFindUPC = 2131362108;
            
            public const int CouldNotInitializeCommunications = 2131362109;
            
            public const int CouldNotOpenBTPortWarning = 2131362110;
            
            public const int CouldNotUpdateProgram = 2131362111;
            
            public const int CouldNotValidateRouteDueToError = 2131362112;
            
            public const int Country = 2131362114;
            
            public const int CountToday = 2131362113;
            
            public const int Coupon = 2131362115;
            
            public const int CreateLoadOrderActivity = 2131362116;
            
            public const int CreatingData = 2131362117;
            
            public const int CreditButton = 2131362118;
            
            public const int CreditButtonActivity = 2131362119;
            
            public const int CreditCard1 = 2131362120;
            
            public const int CreditCardAdd = 2131362121;
            
            public const int CreditCardApproved = 2131362122;
            
            public const int CreditCardCharge = 2131362123;
            
            public const int CreditCardClearPaymentPrompt = 2131362124;
            
            public const int CreditCardDeclined = 2131362125;
            
            public const int CreditCardFee = 2131362126;
            
            public const int CreditCardFeePrompt = 2131362127;
            
            public const int CreditCardNotApprovedPrompt = 2131362128;
            
            public const int CreditCardPaymentAuthorizedMustCompleteSale = 2131362129;
            
            public const int CreditCardValtedAsMonthly = 2131362130;
            
            public const int CreditLimit = 2131362131;
            
            public const int CreditLimitLabel = 2131362132;
            
            public const int CreditTotal = 2131362133;
            
            public const int CreditTotalLabel = 2131362134;
            
            public const int CredtCardNotProcessed = 2131362135;
            
            public const int CredtCardPaymentWillBeSetToPending = 2131362136;
            
            public const int CreepTest = 2131362137;
            
            public const int CreepTestDateTime = 2131362138;
            
            public const int CreepTestDriver = 2131362139;
            
            public const int CreepTestGallonsPumped = 2131362140;
            
            public const int CreepTestPassedorFailed = 2131362142;
            
            public const int CreepTestPassFail = 2131362141;
            
            public const int CreepTestTruck = 2131362143;
            
            public const int CurrentLocation = 2131362144;
            
            public const int CurrentLocationLabel = 2131362145;
            
            public const int CurrentQty = 2131362146;
            
            public const int Customer = 2131362147;
            
            public const int CustomerAcknowledgement = 2131362148;
            
            public const int CustomerAddress = 2131362149;
            
            public const int CustomerCityStateZIP = 2131362150;
            
            public const int CustomerDoesNotMatch = 2131362151;
            
            public const int CustomerEquipmentActivity = 2131362152;
            
            public const int CustomerEquipmentPrompt = 2131362153;
            
            public const int CustomerName = 2131362154;
            
            public const int CustomerNotificationActivity = 2131362155;
            
            public const int CustomerNotificationSendMessage = 2131362156;
            
            public const int CustomerNotificationSendTitle = 2131362157;
            
            public const int CustomerOwned = 2131362158;
            
            public const int CustomerPhotoDisplayActivity = 2131362159;
            
            public const int CustomerPhotosActivity = 2131362160;
            
            public const int CustomerSignature = 2131362161;
            
            public const int CustomersLocation = 2131362164;
            
            public const int CustomerSurveys = 2131362162;
            
            public const int CustomerTypeLabel = 2131362163;
            
            public const int Cylinder = 2131362165;
            
            public const int CylinderCountLabel = 2131362166;
            
            public const int CylinderExchangeInstalled = 2131362167;
            
            public const int CylinderExchangeOnTruck = 2131362168;
            
            public const int CylinderProduct = 2131362169;
            
            public const int Damaged = 2131362184;
            
            public const int DamagedProductionBatchCode = 2131362185;
            
            public const int DamagedQuantity = 2131362186;
            
            public const int Data = 2131362187;
            
            public const int Database = 2131362188;
            
            public const int DatabaseManagementActivity = 2131362189;
            
            public const int DatabaseTransferFailed = 2131362190;
            
            public const int DatabaseTransferSuccessful = 2131362191;
            
            public const int Date = 2131362192;
            
            public const int DatePlaceHolder = 2131362193;
            
            public const int DatePurchased = 2131362194;
            
            public const int DateTime = 2131362195;
            
            public const int Day = 2131362196;
            
            public const int DayEndPayments = 2131362197;
            
            public const int Days120 = 2131362198;
            
            public const int Days60 = 2131362199;
            
            public const int Days90 = 2131362200;
            
            public const int dayValue = 2131363798;
            
            public const int DeclineFee = 2131362201;
            
            public const int Default = 2131362202;
            
            public const int DefaultProductManagementActivity = 2131362203;
            
            public const int DefaultProductPricePopupActivity = 2131362204;
            
            public const int DefaultProductQuantityPopupActivity = 2131362205;
            
            public const int DefaultProducts = 2131362206;
            
            public const int Defaults = 2131362207;
            
            public const int DefineEquipmentType = 2131362208;
            
            public const int DeleteBatchPrompt = 2131362209;
            
            public const int DeleteInventoryRecordPrompt = 2131362210;
            
            public const int DeletePhoto = 2131362211;
            
            public const int DeletePhotoPrompt = 2131362212;
            
            public const int DeletePrompt = 2131362213;
            
            public const int DeleteThisPhotoPrompt = 2131362214;
            
            public const int DeleteWorkBillingEntryPrompt = 2131362215;
            
            public const int Deliveries = 2131362216;
            
            public const int DeliveryAddress = 2131362217;
            
            public const int DeliveryAddress1 = 2131362218;
            
            public const int DeliveryAddress2 = 2131362219;
            
            public const int DeliveryAddress3 = 2131362220;
            
            public const int DeliveryDate = 2131362221;
            
            public const int DeliveryETAEntry = 2131362222;
            
            public const int DeliveryETARequired = 2131362223;
            
            public const int DeliveryInformation = 2131362224;
            
            public const int DeliveryOrder = 2131362225;
            
            public const int DeliveryOrderInformation = 2131362226;
            
            public const int DeliveryOrderMessage = 2131362227;
            
            public const int Density = 2131362228;
            
            public const int Deposit = 2131362229;
            
            public const int DepositAmount = 2131362230;
            
            public const int DepositAndOnHand = 2131362231;
            
            public const int DepositReturnQuantityPopupActivity = 2131362232;
            
            public const int Deposits = 2131362234;
            
            public const int DepositsLabel = 2131362235;
            
            public const int DepositTypeDisplayActivity = 2131362233;
            
            public const int Description = 2131362236;
            
            public const int DeviceAddress = 2131362237;
            
            public const int DeviceDateMismatchWarning = 2131362238;
            
            public const int DeviceID = 2131362239;
            
            public const int DeviceIDLabel = 2131362240;
            
            public const int DeviceName = 2131362241;
            
            public const int DeviceOther = 2131362242;
            
            public const int DirectionLabel = 2131362243;
            
            public const int Discount = 2131362244;
            
            public const int DiscountAmount = 2131362245;
            
            public const int DiscountTotal = 2131362246;
            
            public const int Distance = 2131362247;
            
            public const int DistancefromTanktoBldg = 2131362250;
            
            public const int DistanceLabel = 2131362248;
            
            public const int DistanceShort = 2131362249;
            
            public const int Done = 2131362252;
            
            public const int DOT = 2131362170;
            
            public const int DownloadAvailable = 2131362253;
            
            public const int DownloadComplete = 2131362254;
            
            public const int DownloadErrorTables = 2131362255;
            
            public const int DownloadErrorTablesTitle = 2131362256;
            
            public const int DownloadingOptimizationResults = 2131362264;
            
            public const int DownloadingProgramUpdate = 2131362265;
            
            public const int DownloadOrForceUpdateToInstallMapping = 2131362257;
            
            public const int DownloadStatus_To = 2131362258;
            
            public const int DownloadStopsFromDate = 2131362259;
            
            public const int DownloadText = 2131362261;
            
            public const int DownloadTVQS = 2131362260;
            
            public const int DownloadUpdate = 2131362262;
            
            public const int DownloadWillBeginAt = 2131362263;
            
            public const int DoYouWantToLoadThePreviousInspectionResults = 2131362251;
            
            public const int Drag = 2131362266;
            
            public const int DrawNote = 2131362267;
            
            public const int Driver = 2131362268;
            
            public const int DriverAcknowledgement = 2131362269;
            
            public const int DriverBrokenQuantity = 2131362270;
            
            public const int DriverCheckerSignatureCaptureActivity = 2131362273;
            
            public const int DriverCheckIn = 2131362271;
            
            public const int DriverCheckOut = 2131362272;
            
            public const int DriverComments = 2131362274;
            
            public const int DriverInstructions = 2131362275;
            
            public const int DriverInstructionsActivity = 2131362276;
            
            public const int DriverLoad = 2131362277;
            
            public const int DriverQuantity = 2131362278;
            
            public const int DriverSignature = 2131362279;
            
            public const int DriverSignatureCaptureActivity = 2131362280;
            
            public const int DriverUnload = 2131362281;
            
            public const int DTR = 2131362171;
            
            public const int DTR_Account = 2131362172;
            
            public const int DTR_DailyTransactionReport = 2131362173;
            
            public const int DTR_Delivered = 2131362174;
            
            public const int DTR_Detail = 2131362175;
            
            public const int DTR_Driver = 2131362176;
            
            public const int DTR_InvoiceNumber = 2131362177;
            
            public const int DTR_Returned = 2131362178;
            
            public const int DTR_RouteDate = 2131362179;
            
            public const int DTR_Size = 2131362180;
            
            public const int DTR_StartQuantityAndWeight = 2131362181;
            
            public const int DTR_Truck = 2131362182;
            
            public const int DTR_Weight = 2131362183;
            
            public const int DueXLabel = 2131362282;
            
            public const int Dunning = 2131362283;
            
            public const int DunningNotice = 2131362284;
            
            public const int DunningNoticeView = 2131362285;
            
            public const int Edit = 2131362287;
            
            public const int EditAppliance = 2131362288;
            
            public const int EditExtraPart = 2131362289;
            
            public const int EditingLabel = 2131362294;
            
            public const int EditingPriceListProductWarning = 2131362295;
            
            public const int EditLineItem = 2131362290;
            
            public const int EditLocation = 2131362291;
            
            public const int EditRegulator = 2131362292;
            
            public const int EditTank = 2131362293;
            
            public const int Electric = 2131362296;
            
            public const int Email = 2131362297;
            
            public const int EmailAddress = 2131362298;
            
            public const int EmailDatabase = 2131362299;
            
            public const int EmailInformation = 2131362300;
            
            public const int EmailLabel = 2131362301;
            
            public const int EmailPropaneInspection = 2131362302;
            
            public const int EmailPropaneInspectionPrompt = 2131362303;
            
            public const int EmailSent = 2131362304;
            
            public const int EmployeeInitials = 2131362305;
            
            public const int End = 2131362306;
            
            public const int EndAndPrint = 2131362307;
            
            public const int EndDate = 2131362308;
            
            public const int endingFull = 2131363799;
            
            public const int EndingMileage = 2131362316;
            
            public const int EndingMileageLessThanLastStopMielageWarning = 2131362317;
            
            public const int EndingMileageRequired = 2131362318;
            
            public const int EndOfDayDetail = 2131362309;
            
            public const int EndOfDayHeader = 2131362310;
            
            public const int EndOfMessagesContinueToMainMenu = 2131362311;
            
            public const int EndTime = 2131362312;
            
            public const int EndTime1 = 2131362313;
            
            public const int EndTime2 = 2131362314;
            
            public const int EndTime3 = 2131362315;
            
            public const int EnterAdvancedCommsAddress = 2131362319;
            
            public const int EnterAdvancedCommsPassword = 2131362320;
            
            public const int EnterAdvancedCommsPort = 2131362321;
            
            public const int EnterAdvancedCommsUser = 2131362322;
            
            public const int EnterAmountReceived = 2131362323;
            
            public const int EnterApplianceNote = 2131362324;
            
            public const int EnterCheckNumber = 2131362325;
            
            public const int EnterCheckNumberLabel = 2131362326;
            
            public const int EnterComment = 2131362327;
            
            public const int EnterControlNumberLabel = 2131362328;
            
            public const int EnterCustomerNote = 2131362329;
            
            public const int EnterCylinderQuantity = 2131362330;
            
            public const int EnterCylindersAdded = 2131362331;
            
            public const int EnterDamagedBatchNumber = 2131362332;
            
            public const int EnterDamagedQuantity = 2131362333;
            
            public const int EnterEndeingPercentage = 2131362334;
            
            public const int EnterFutureDate = 2131362335;
            
            public const int EnterFutureRoute = 2131362336;
            
            public const int EnterGallonsFromFull = 2131362337;
            
            public const int EnterInventoryBeforeVerifying = 2131362338;
            
            public const int EnterInvoiceNote = 2131362339;
            
            public const int EnterLastStopMileageLabel = 2131362340;
            
            public const int EnterLoadBeforeVerify = 2131362341;
            
            public const int EnterNewCustomerValue = 2131362342;
            
            public const int EnterNewPermanentDefaultPriceLabel = 2131362343;
            
            public const int EnterNextDeliveryDate = 2131362344;
            
            public const int EnterNonTankQuantity = 2131362345;
            
            public const int EnterNumberOfCylinders = 2131362346;
            
            public const int EnterPresetQuantity = 2131362347;
            
            public const int EnterProductBatchNumber = 2131362348;
            
            public const int EnterProductCode = 2131362349;
            
            public const int EnterQuantityLabel = 2131362350;
            
            public const int EnterRegulatorNote = 2131362351;
            
            public const int EnterSerialNumberForCustomerOwnedEquipment = 2131362352;
            
            public const int EnterSerialNumberLabel = 2131362353;
            
            public const int EnterSigneeName = 2131362354;
            
            public const int EnterTankNote = 2131362355;
            
            public const int EnterTenant = 2131362356;
            
            public const int EnterThePaymentAmount = 2131362357;
            
            public const int EnterTheTotalQuantityForLabel = 2131362358;
            
            public const int EnterTruckBeginningMileageLabel = 2131362359;
            
            public const int EnterTruckEndingMileageLabel = 2131362360;
            
            public const int EnterTruckReloadMileageLabel = 2131362361;
            
            public const int Equipment = 2131362362;
            
            public const int EquipmentCounterActivity = 2131362363;
            
            public const int EquipmentCylinderExchangeActivity = 2131362364;
            
            public const int EquipmentFault = 2131362365;
            
            public const int EquipmentGetTypeActivity = 2131362366;
            
            public const int EquipmentInformationActivity = 2131362367;
            
            public const int EquipmentLastCylinderCountActivity = 2131362368;
            
            public const int EquipmentLoadActivity = 2131362369;
            
            public const int EquipmentLoadCheckerActivity = 2131362370;
            
            public const int EquipmentLoadConfirmAddActivity = 2131362371;
            
            public const int EquipmentLoadKeypadActivity = 2131362372;
            
            public const int EquipmentLoadListActivity = 2131362373;
            
            public const int EquipmentLoadReport_Checker = 2131362374;
            
            public const int EquipmentLoadReport_CheckerSignature = 2131362375;
            
            public const int EquipmentLoadReport_CleanEquipment = 2131362376;
            
            public const int EquipmentLoadReport_CleanEquipmentOnTruck = 2131362377;
            
            public const int EquipmentLoadReport_Date = 2131362378;
            
            public const int EquipmentLoadReport_DirtyEquipment = 2131362379;
            
            public const int EquipmentLoadReport_DirtyEquipmentOnTruck = 2131362380;
            
            public const int EquipmentLoadReport_DriverSignature = 2131362381;
            
            public const int EquipmentLoadReport_EndMile = 2131362382;
            
            public const int EquipmentLoadReport_EquipmentOnTruck = 2131362383;
            
            public const int EquipmentLoadReport_LoadOrders = 2131362384;
            
            public const int EquipmentLoadReport_Route = 2131362385;
            
            public const int EquipmentLoadReport_StartMile = 2131362386;
            
            public const int EquipmentLoadReport_Time = 2131362387;
            
            public const int EquipmentLoadReport_TotalCount = 2131362388;
            
            public const int EquipmentLoadReport_Truck = 2131362389;
            
            public const int EquipmentLoadReport_Type = 2131362390;
            
            public const int EquipmentLoadReport_Warehouse = 2131362391;
            
            public const int EquipmentLoadViewActivity = 2131362392;
            
            public const int EquipmentManifoldAssignment = 2131362393;
            
            public const int EquipmentMeterAssignment = 2131362394;
            
            public const int EquipmentModelLabel = 2131362395;
            
            public const int EquipmentModelValue = 2131362396;
            
            public const int EquipmentNotFound = 2131362397;
            
            public const int EquipmentNotFoundOnTruck = 2131362398;
            
            public const int EquipmentNotFoundRescan = 2131362399;
            
            public const int EquipmentNotVerified = 2131362400;
            
            public const int EquipmentOrderDetail_Exchange = 2131362401;
            
            public const int EquipmentOrderDetail_Install = 2131362402;
            
            public const int EquipmentOrderDetail_Pickup = 2131362403;
            
            public const int EquipmentOrderDetail_Repair = 2131362404;
            
            public const int EquipmentOrderDetail_Service = 2131362405;
            
            public const int EquipmentOrderLabel = 2131362406;
            
            public const int EquipmentPart = 2131362407;
            
            public const int EquipmentPartSearchActivity = 2131362408;
            
            public const int EquipmentService = 2131362409;
            
            public const int EquipmentServiceActivity = 2131362410;
            
            public const int EquipmentServiceCode = 2131362411;
            
            public const int EquipmentServiceHistoryActivity = 2131362412;
            
            public const int EquipmentServiceProductActivity = 2131362413;
            
            public const int EquipmentServiceProductAddActivity = 2131362414;
            
            public const int EquipmentServiceProductFindActivity = 2131362415;
            
            public const int EquipmentStyle = 2131362416;
            
            public const int EquipmentStyleValue = 2131362417;
            
            public const int EquipmentType = 2131362418;
            
            public const int EquipmentTypeStyle = 2131362419;
            
            public const int EquipmentTypeValue = 2131362420;
            
            public const int EquipmentUnloadActivity = 2131362421;
            
            public const int ErrorCalculatingVolume = 2131362422;
            
            public const int ErrorCapturingPhoto = 2131362423;
            
            public const int ErrorConnectingToBluetoothDevice = 2131362424;
            
            public const int ErrorDisplayingPriceLevels = 2131362425;
            
            public const int ErrorGettingEquipmentTanks = 2131362426;
            
            public const int ErrorGettingGratisCodes = 2131362427;
            
            public const int ErrorGettingSkipReaons = 2131362428;
            
            public const int ErrorInBarcodeSearch = 2131362429;
            
            public const int ErrorInQuickEntry = 2131362430;
            
            public const int ErrorLoadingServiceCodes = 2131362431;
            
            public const int ErrorRetrievingInvoiceData = 2131362432;
            
            public const int ErrorSavingOptimizationData = 2131362433;
            
            public const int ErrorSavingRouteSequence = 2131362434;
            
            public const int ErrorSendingEmail = 2131362435;
            
            public const int ErrorSettingHistoryListRow = 2131362436;
            
            public const int ErrorSettingListRow = 2131362437;
            
            public const int EWU = 2131362286;
            
            public const int ExactOrderNotification = 2131362438;
            
            public const int Exchange = 2131362439;
            
            public const int ExchangeForPrompt = 2131362440;
            
            public const int ExitAndLoseSelectedStopsPrompt = 2131362441;
            
            public const int ExitWithoutSaving = 2131362442;
            
            public const int ExpirationDate = 2131362443;
            
            public const int ExpirationDateShort = 2131362444;
            
            public const int Extra = 2131362445;
            
            public const int extrapart = 2131363800;
            
            public const int ExtraParts = 2131362446;
            
            public const int FactoryDamaged = 2131362447;
            
            public const int FactoryDamagedDetail = 2131362448;
            
            public const int Failed = 2131362449;
            
            public const int FailedToConnect = 2131362450;
            
            public const int FailedToSendLoadOrder = 2131362451;
            
            public const int FaultCode = 2131362452;
            
            public const int Fax = 2131362453;
            
            public const int FaxInformation = 2131362454;
            
            public const int FaxLabel = 2131362455;
            
            public const int FaxNumber = 2131362456;
            
            public const int FaxNumberMustBeAtLeast10Digits = 2131362457;
            
            public const int FeeAmountLabel = 2131362458;
            
            public const int Field = 2131362459;
            
            public const int FileName = 2131362460;
            
            public const int FileNameValue = 2131362461;
            
            public const int FileSize = 2131362462;
            
            public const int FileSizeValue = 2131362463;
            
            public const int FileTransferFailed = 2131362464;
            
            public const int Fill = 2131362465;
            
            public const int FillCylinders = 2131362466;
            
            public const int FilteredByLabel = 2131362467;
            
            public const int Final = 2131362468;
            
            public const int Financed = 2131362469;
            
            public const int first = 2131363801;
            
            public const int FirstInstalled = 2131362470;
            
            public const int FirstPayment = 2131362471;
            
            public const int FiveMiles = 2131362472;
            
            public const int Flow = 2131362473;
            
            public const int FlowTest = 2131362474;
            
            public const int FlowTestPassedFailedRequired = 2131362475;
            
            public const int FlowTimeHeld = 2131362476;
            
            public const int ForeceProgramUpdate = 2131362477;
            
            public const int ForeignLiquids = 2131362478;
            
            public const int Form = 2131362479;
            
            public const int ForwardSalesActivity = 2131362480;
            
            public const int ForwardSalesItemAddActivity = 2131362481;
            
            public const int FreeCycles = 2131362482;
            
            public const int From = 2131362483;
            
            public const int FromDateMustBeLessOrEqualToToDate = 2131362484;
            
            public const int FuelCapacityActivity = 2131362485;
            
            public const int FullRedemptionRequiredPrompt = 2131362486;
            
            public const int FutureDate = 2131362487;
            
            public const int FutureOrder = 2131362488;
            
            public const int FutureRoute = 2131362489;
            
            public const int GatheringStops = 2131362499;
            
            public const int GenCode = 2131362500;
            
            public const int GeneratedEquipmentServiceCannotBeRemoved = 2131362501;
            
            public const int GoingBackWillClearPromotions = 2131362502;
            
            public const int GPM = 2131362490;
            
            public const int GPS = 2131362491;
            
            public const int GPSCaptureActivity = 2131362492;
            
            public const int GPSDisabled = 2131362493;
            
            public const int GPSDistanceWarningActivity = 2131362494;
            
            public const int GPSProviderNotFound = 2131362495;
            
            public const int GPSStatusMessage_Detail = 2131362496;
            
            public const int GPSStatusMessage_Header = 2131362497;
            
            public const int GPSStatusMessage_NotConnected = 2131362498;
            
            public const int Gratis = 2131362503;
            
            public const int Gross = 2131362504;
            
            public const int Halogen = 2131362505;
            
            public const int HalogenTestActivity = 2131362506;
            
            public const int HandheldClassSettings = 2131362507;
            
            public const int Hardness = 2131362508;
            
            public const int Hazard = 2131362509;
            
            public const int HazmatReport = 2131362510;
            
            public const int Header1 = 2131362511;
            
            public const int HeaderAccountNumber = 2131362512;
            
            public const int HeaderStop = 2131362513;
            
            public const int Hello = 2131362514;
            
            public const int hour = 2131363802;
            
            public const int Hourly = 2131362515;
            
            public const int hours = 2131363803;
            
            public const int Hours = 2131362516;
            
            public const int HydSulfate = 2131362517;
            
            public const int I = 2131362518;
            
            public const int ID = 2131362519;
            
            public const int Id = 2131362520;
            
            public const int ImportantPropaneSafetyInformation = 2131362521;
            
            public const int In = 2131362522;
            
            public const int Inches = 2131362523;
            
            public const int IncludeOnlyKeepFullAccounts = 2131362524;
            
            public const int Info = 2131362525;
            
            public const int Initializing = 2131362526;
            
            public const int InitializingBluetoothCommunications = 2131362527;
            
            public const int InitializingPrinterEmulationCommunications = 2131362528;
            
            public const int InputBatchCodesForDamagedQuantitiesActivity = 2131362529;
            
            public const int InputETAActivity = 2131362530;
            
            public const int InputNewSequenceNumber = 2131362531;
            
            public const int InputNextDeliveryDateActivity = 2131362532;
            
            public const int InputNote = 2131362533;
            
            public const int InputProductionBatchActivity = 2131362534;
            
            public const int InputStringActivity = 2131362535;
            
            public const int InputTheBeginningMeterReading = 2131362536;
            
            public const int InputTheEndingMeterReading = 2131362537;
            
            public const int InspectionCompleted = 2131362538;
            
            public const int InstalledDate = 2131362544;
            
            public const int InstalledMeterListItem = 2131362545;
            
            public const int InstallFailedMessage = 2131362540;
            
            public const int InstallSucceeded = 2131362541;
            
            public const int InstallUnrecognizedStatus = 2131362542;
            
            public const int InstallUpdate = 2131362543;
            
            public const int InstLabel = 2131362539;
            
            public const int InvalidBarcodeRescan = 2131362546;
            
            public const int InvalidBatchNumber = 2131362547;
            
            public const int InvalidCharacterMustBeBetween = 2131362548;
            
            public const int InvalidCodeTryAgain = 2131362549;
            
            public const int InvalidCreditCardInformation = 2131362550;
            
            public const int InvalidData = 2131362551;
            
            public const int InvalidDefaultProductIndex = 2131362552;
            
            public const int InvalidEmailFixOrClear = 2131362553;
            
            public const int InvalidMappingVersionMessage = 2131362554;
            
            public const int InvalidMappingVersionTitle = 2131362555;
            
            public const int InvalidMeterSetupWarning = 2131362556;
            
            public const int InvalidPassword = 2131362557;
            
            public const int InvalidProductScan = 2131362558;
            
            public const int InvalidReleaseCode = 2131362559;
            
            public const int InvalidTimeEntry = 2131362560;
            
            public const int InvalidTransaction = 2131362561;
            
            public const int InvalidValueReferToInputMask = 2131362562;
            
            public const int InventoryEnterQuantityActivity = 2131362563;
            
            public const int InventoryInvormation = 2131362564;
            
            public const int InventoryMenuActivity = 2131362565;
            
            public const int InventoryUploadFailed = 2131362566;
            
            public const int InventoryUploadSuccess = 2131362567;
            
            public const int Invoice = 2131362568;
            
            public const int InvoiceAmount = 2131362569;
            
            public const int InvoiceAmounts = 2131362570;
            
            public const int Invoiced = 2131362589;
            
            public const int InvoiceDetailDescription = 2131362571;
            
            public const int InvoiceDetailPrice = 2131362572;
            
            public const int InvoiceDetailQty = 2131362573;
            
            public const int InvoiceNumber = 2131362574;
            
            public const int InvoiceNumberLabel = 2131362575;
            
            public const int InvoicePaymentAmount = 2131362576;
            
            public const int InvoicePaymentType = 2131362577;
            
            public const int InvoiceReconciliation = 2131362578;
            
            public const int InvoiceReconciliationActivity = 2131362579;
            
            public const int InvoiceReconciliationTotalAmount = 2131362580;
            
            public const int InvoiceReconciliation_Date = 2131362581;
            
            public const int InvoiceReconciliation_Route = 2131362582;
            
            public const int InvoiceReconciliation_Time = 2131362583;
            
            public const int InvoiceReconciliation_Truck = 2131362584;
            
            public const int InvoiceReconciliation_Warehouse = 2131362585;
            
            public const int InvoiceRequired = 2131362586;
            
            public const int Invoices = 2131362590;
            
            public const int InvoiceTotal = 2131362587;
            
            public const int InvoiceTotalLabel = 2131362588;
            
            public const int Iron = 2131362591;
            
            public const int IronBacteria = 2131362592;
            
            public const int ItemAddedToDefaultProducts = 2131362593;
            
            public const int Key = 2131362594;
            
            public const int Label = 2131362611;
            
            public const int LastChange = 2131362612;
            
            public const int LastCommsDate = 2131362613;
            
            public const int LastCommsTime = 2131362614;
            
            public const int LastCount = 2131362615;
            
            public const int LastCountLabel = 2131362616;
            
            public const int LastDeliveryValue = 2131362617;
            
            public const int LastFiveDeliveriesDate1 = 2131362618;
            
            public const int LastFiveDeliveriesDate2 = 2131362619;
            
            public const int LastFiveDeliveriesDate3 = 2131362620;
            
            public const int LastFiveDeliveriesDate4 = 2131362621;
            
            public const int LastFiveDeliveriesDate5 = 2131362622;
            
            public const int LastFiveDeliveriesHeader = 2131362623;
            
            public const int LastFiveDeliveriesQuantity1 = 2131362624;
            
            public const int LastFiveDeliveriesQuantity2 = 2131362625;
            
            public const int LastFiveDeliveriesQuantity3 = 2131362626;
            
            public const int LastFiveDeliveriesQuantity4 = 2131362627;
            
            public const int LastFiveDeliveriesQuantity5 = 2131362628;
            
            public const int LastFiveItems = 2131362629;
            
            public const int LastMoved = 2131362630;
            
            public const int LastPaymentInfoLabel = 2131362631;
            
            public const int LastReadingLabel = 2131362632;
            
            public const int LastRent = 2131362633;
            
            public const int LastRentDate = 2131362634;
            
            public const int LastScanned = 2131362635;
            
            public const int LastScannedLabel = 2131362636;
            
            public const int LastStopMileage = 2131362637;
            
            public const int Latitude = 2131362638;
            
            public const int LatitudeLabel = 2131362639;
            
            public const int LCRII = 2131362595;
            
            public const int LCRIIActivity = 2131362596;
            
            public const int LCRIIInstructions = 2131362597;
            
            public const int LCRIIPromptReadingCapture = 2131362598;
            
            public const int LCRIIReconciliationActivity = 2131362599;
            
            public const int LCRIIReconciliation_Date = 2131362600;
            
            public const int LCRIIReconciliation_Route = 2131362601;
            
            public const int LCRIIReconciliation_Time = 2131362602;
            
            public const int LCRIIReconciliation_Truck = 2131362603;
            
            public const int LCRIIReconciliation_Warehouse = 2131362604;
            
            public const int LCRIIShiftPrint = 2131362605;
            
            public const int LCRIIStatus = 2131362606;
            
            public const int LCRIIWasNotConfigured = 2131362607;
            
            public const int LCRIIWasSuccessfullyConfigured = 2131362608;
            
            public const int LCRIQControlPanel = 2131362609;
            
            public const int LCRNode = 2131362610;
            
            public const int Leak = 2131362640;
            
            public const int LeakPressure = 2131362641;
            
            public const int LeakTest = 2131362642;
            
            public const int LeakTimeHeld = 2131362643;
            
            public const int LeaseAgreementActivity = 2131362644;
            
            public const int LeaseAgreementSignatureActivity = 2131362645;
            
            public const int LegalName = 2131362646;
            
            public const int Level = 2131362647;
            
            public const int License = 2131362648;
            
            public const int LicenseInstalledReadyToProceed = 2131362649;
            
            public const int LineTotal = 2131362650;
            
            public const int List = 2131362651;
            
            public const int load = 2131363804;
            
            public const int LoadDate = 2131362652;
            
            public const int LoadFilter = 2131362653;
            
            public const int LoadingEquipmentData = 2131362661;
            
            public const int LoadingNewDatabase = 2131362662;
            
            public const int LoadOrder = 2131362654;
            
            public const int LoadOrderAlreadyReceivedPrompt = 2131362655;
            
            public const int LoadRequest = 2131362656;
            
            public const int LoadScanProductionBatchActivity = 2131362657;
            
            public const int LoadSheet = 2131362658;
            
            public const int LoadTransferInProgress = 2131362659;
            
            public const int LoadUnverifiedWarning = 2131362660;
            
            public const int Locale = 2131362665;
            
            public const int LocalIP = 2131362663;
            
            public const int LocalIPValue = 2131362664;
            
            public const int location = 2131363805;
            
            public const int Location = 2131362666;
            
            public const int LocationLabel = 2131362667;
            
            public const int LocationNotSetPrompt = 2131362668;
            
            public const int LocationProvidersLabel = 2131362669;
            
            public const int LocationSaved = 2131362670;
            
            public const int LocationServiceText = 2131362671;
            
            public const int Lock = 2131362672;
            
            public const int LockTest = 2131362673;
            
            public const int LockTestPassedFailedRequired = 2131362674;
            
            public const int LockTimeHeld = 2131362675;
            
            public const int LockupPressure = 2131362676;
            
            public const int login = 2131363806;
            
            public const int Login = 2131362677;
            
            public const int Longitude = 2131362678;
            
            public const int LongitudeLabel = 2131362679;
            
            public const int MainMenuActivity = 2131362681;
            
            public const int MajorAccountCodeShortLabel = 2131362682;
            
            public const int MakeRoute = 2131362683;
            
            public const int MakeRouteByArea = 2131362684;
            
            public const int MakeRouteByDistance = 2131362685;
            
            public const int MandatoryItemsMustBeChecked = 2131362686;
            
            public const int Manganese = 2131362687;
            
            public const int MangoLiveServiceText = 2131362688;
            
            public const int MangoServiceNotificationSubText = 2131362689;
            
            public const int MangoSurveyActivity = 2131362690;
            
            public const int MangoSurveyDisclaimerActivity = 2131362691;
            
            public const int MangoSurveyListActivity = 2131362692;
            
            public const int Manifold = 2131362693;
            
            public const int ManifoldListItem = 2131362694;
            
            public const int ManualShutOff = 2131362695;
            
            public const int ManufacturedDate = 2131362696;
            
            public const int ManufacturedYear = 2131362697;
            
            public const int Manufacturer = 2131362698;
            
            public const int ManufacturerCode = 2131362699;
            
            public const int MapPageLabel = 2131362700;
            
            public const int MappingMenuActivity = 2131362701;
            
            public const int MappingNotInstalled = 2131362702;
            
            public const int MappingSoftwareUpdateRequired = 2131362703;
            
            public const int MaxDetour = 2131362704;
            
            public const int MaxDiscountContractOverPriceWarning = 2131362705;
            
            public const int MaxDiscountContractUnderPriceWarning = 2131362706;
            
            public const int MaxDistanceOffRoute = 2131362707;
            
            public const int Maxfill = 2131362709;
            
            public const int MaxFillPercent = 2131362708;
            
            public const int MaximumAllowedProductsAlreadySelected = 2131362710;
            
            public const int MDMLiveRequiredOrder = 2131362680;
            
            public const int MemoryUsage = 2131362711;
            
            public const int MemoryUsageAfterGC = 2131362712;
            
            public const int MessageBox = 2131362713;
            
            public const int MessageBoxActivity = 2131362714;
            
            public const int MessageDetailActivity = 2131362715;
            
            public const int MessageEmployee = 2131362716;
            
            public const int MessageLabel = 2131362717;
            
            public const int Messages = 2131362720;
            
            public const int MessageText = 2131362718;
            
            public const int MessageTime = 2131362719;
            
            public const int MessagingActivity = 2131362721;
            
            public const int Meter = 2131362722;
            
            public const int MeterClearBufferActivity = 2131362723;
            
            public const int MeterPrinter = 2131362724;
            
            public const int MeterReadingPerformedMustCompleteSale = 2131362725;
            
            public const int MeterReadingSuccessful = 2131362726;
            
            public const int Meters = 2131362728;
            
            public const int MetersShort = 2131362729;
            
            public const int MeterTransferActivity = 2131362727;
            
            public const int MileageCantBeZero = 2131362730;
            
            public const int MileageMustBeGreaterThanStartingMileage = 2131362731;
            
            public const int MinimumCharge = 2131362732;
            
            public const int MinimumDistanceWarning = 2131362733;
            
            public const int minute = 2131363807;
            
            public const int minutes = 2131363808;
            
            public const int MiscellaneousItemActivity = 2131362734;
            
            public const int MiscellaneousItemAddActivity = 2131362735;
            
            public const int MiscellaneousItemAddProductActivity = 2131362736;
            
            public const int MiscellaneousItemCategoryActivity = 2131362737;
            
            public const int MiscellaneousItemMultiUnitPricingActivity = 2131362738;
            
            public const int MiscellaneousItems = 2131362739;
            
            public const int MissingProduct = 2131362740;
            
            public const int ModelNumber = 2131362741;
            
            public const int ModelNumberShort = 2131362742;
            
            public const int ModifyLCRIIConfiguration = 2131362743;
            
            public const int Monitor = 2131362744;
            
            public const int MonthlyCreditCardCustomer = 2131362745;
            
            public const int monthValue = 2131363809;
            
            public const int Morning = 2131362746;
            
            public const int MorningLoadMenuActivity = 2131362747;
            
            public const int MustPairBluetoothAdapterBeforeCommunicatingWithMeter = 2131362748;
            
            public const int MustSelectMeterFromUtilities = 2131362749;
            
            public const int MustSetUpBluetoothMeterBeforeConfiguringLCRII = 2131362750;
            
            public const int MustUploadBeforeDownloading = 2131362751;
            
            public const int NA = 2131362752;
            
            public const int Name = 2131362760;
            
            public const int NameLabel = 2131362761;
            
            public const int NearMe = 2131362762;
            
            public const int Net = 2131362763;
            
            public const int NetCycles = 2131362764;
            
            public const int NewCustomer = 2131362765;
            
            public const int NewCustomerSalesTaxActivity = 2131362766;
            
            public const int NewCustomerStartReasonActivity = 2131362767;
            
            public const int NewCustomerStartReasonGroupActivity = 2131362768;
            
            public const int NewCustomerStringActivity = 2131362769;
            
            public const int NewCustomerTypeActivity = 2131362770;
            
            public const int NewDevices = 2131362771;
            
            public const int NewOrderRequest = 2131362772;
            
            public const int NewPAR = 2131362773;
            
            public const int NewVariance = 2131362774;
            
            public const int NewVarianceDetail = 2131362775;
            
            public const int Next = 2131362776;
            
            public const int NextDeliveryLabel = 2131362777;
            
            public const int NFC = 2131362753;
            
            public const int NFCCardFound = 2131362754;
            
            public const int NFCCardFound_CardNotSupported = 2131362755;
            
            public const int NFCCardFound_ErrorReadingCard = 2131362756;
            
            public const int NFCCardFound_ReadingData = 2131362757;
            
            public const int NFCCardNotFound = 2131362758;
            
            public const int NFCTransactionFinished = 2131362759;
            
            public const int Nitrates = 2131362778;
            
            public const int No = 2131362779;
            
            public const int NoApplicationDataExitPrompt = 2131362780;
            
            public const int NoApplicationDataPrompt = 2131362781;
            
            public const int NoCardOnFile = 2131362782;
            
            public const int NoData = 2131362783;
            
            public const int NoDataFoundForOffRouteSearch = 2131362784;
            
            public const int NoDestination = 2131362785;
            
            public const int NoDownloadedStopsMessage = 2131362786;
            
            public const int NoEndOfDayWarehouse = 2131362787;
            
            public const int NoEquipmentLoadedWarning = 2131362788;
            
            public const int NoInventoryModified = 2131362789;
            
            public const int NoInvoiceNumbersForLiveOrder = 2131362790;
            
            public const int NoLicenseAvailable = 2131362791;
            
            public const int None = 2131362803;
            
            public const int NoneOrCustomerOwned = 2131362804;
            
            public const int NonFiltered = 2131362802;
            
            public const int NoofOccupants = 2131362805;
            
            public const int NoPARData = 2131362792;
            
            public const int NoProductsAdded = 2131362793;
            
            public const int NoQuantityForLoadOrder = 2131362794;
            
            public const int NoScheduleAreasWarning = 2131362795;
            
            public const int NoSignature = 2131362796;
            
            public const int NoSkipReasonsDefined = 2131362797;
            
            public const int NoStopsSelected = 2131362798;
            
            public const int NotAccepted = 2131362806;
            
            public const int NotAvailable = 2131362807;
            
            public const int NoteHasNotBeenSavedWarning = 2131362815;
            
            public const int NotEnoughInventoryFromWarehouseLabel = 2131362808;
            
            public const int NotesActivity = 2131362816;
            
            public const int NotesLabel = 2131362817;
            
            public const int NotFound = 2131362809;
            
            public const int NotFoundWarning = 2131362810;
            
            public const int NothingLeftToOptimize = 2131362818;
            
            public const int Notice = 2131362819;
            
            public const int NotificationCaptureActivity = 2131362820;
            
            public const int NotRecognized = 2131362811;
            
            public const int NotRunning = 2131362812;
            
            public const int NotRunningWarning = 2131362813;
            
            public const int NotStarted = 2131362814;
            
            public const int NoType = 2131362799;
            
            public const int NoVehicleInspectionsmessage = 2131362801;
            
            public const int NoVehicleInspectionsTitle = 2131362800;
            
            public const int Number = 2131362821;
            
            public const int NumberOfCopiesToPrint = 2131362822;
            
            public const int NumberOfLocationsMustMatchTheNumberOfCappedOpenings = 2131362823;
            
            public const int OdorDetected = 2131362826;
            
            public const int OFF = 2131362824;
            
            public const int Off = 2131362827;
            
            public const int OffRouteActivity = 2131362828;
            
            public const int OffRouteBuildRouteActivity = 2131362829;
            
            public const int OffRouteConfirmSelectionActivity = 2131362830;
            
            public const int OffRouteDisabledUseScanner = 2131362831;
            
            public const int OffrouteInvoicesActivity = 2131362833;
            
            public const int OffRouteSearchActivity = 2131362832;
            
            public const int OK = 2131362825;
            
            public const int Old = 2131362834;
            
            public const int On = 2131362835;
            
            public const int OneArchive = 2131362841;
            
            public const int OneMile = 2131362842;
            
            public const int OnHand = 2131362836;
            
            public const int OnMyRouteOnly = 2131362837;
            
            public const int OnMyWayHomeActivity = 2131362838;
            
            public const int OnMyWayHomePlotStops = 2131362839;
            
            public const int OnRoute = 2131362840;
            
            public const int Open = 2131362843;
            
            public const int OpenAmount = 2131362844;
            
            public const int OpenHours = 2131362845;
            
            public const int OpenInvoices = 2131362846;
            
            public const int OpenNavigation = 2131362847;
            
            public const int OptimizationLimitReached = 2131362848;
            
            public const int OptimizationRequested = 2131362849;
            
            public const int OptimizationStatusComplete = 2131362850;
            
            public const int OptimizationStatusFailed = 2131362851;
            
            public const int OptimizationStatusNoLicense = 2131362852;
            
            public const int OptimizationStatusToManyStops = 2131362853;
            
            public const int Optimize = 2131362854;
            
            public const int OptimizeAborted = 2131362855;
            
            public const int OptimizeRemainingStops = 2131362856;
            
            public const int Order = 2131362857;
            
            public const int order = 2131363810;
            
            public const int OrderForCustomerDueAt = 2131362858;
            
            public const int OrderInformation = 2131362859;
            
            public const int OrderPhoneLabel = 2131362860;
            
            public const int OrderQuantity = 2131362861;
            
            public const int OrderReconciliation = 2131362862;
            
            public const int Orders = 2131362864;
            
            public const int OrderTotalLabel = 2131362863;
            
            public const int OriginalPAR = 2131362865;
            
            public const int Other = 2131362866;
            
            public const int Out = 2131362867;
            
            public const int OutOfRange = 2131362868;
            
            public const int OutOfStockActivity = 2131362869;
            
            public const int OutOfStockProhibit = 2131362870;
            
            public const int OutOfStockWarning = 2131362871;
            
            public const int Overage = 2131362872;
            
            public const int Owned = 2131362873;
            
            public const int PackagePlans = 2131362878;
            
            public const int PackagePlanShort = 2131362877;
            
            public const int PackingGroup = 2131362879;
            
            public const int PairedDevices = 2131362880;
            
            public const int Pallet = 2131362881;
            
            public const int PalletInformation = 2131362882;
            
            public const int PalletInformationDetail = 2131362883;
            
            public const int Pallets = 2131362884;
            
            public const int PAR = 2131362874;
            
            public const int PARFillInAllFields = 2131362875;
            
            public const int PARInputActivity = 2131362876;
            
            public const int Particulates = 2131362885;
            
            public const int Passed = 2131362886;
            
            public const int PassedFailed = 2131362887;
            
            public const int PassedorFailed = 2131362888;
            
            public const int Password = 2131362889;
            
            public const int PastDue = 2131362890;
            
            public const int PastDueAmountLabel = 2131362891;
            
            public const int PastDueOverriedDays = 2131362892;
            
            public const int PaymentActivity = 2131362893;
            
            public const int PaymentApplyROAOpenItemsActivity = 2131362894;
            
            public const int PaymentChangeActivity = 2131362895;
            
            public const int PaymentCreditCardAdd2Activity = 2131362896;
            
            public const int PaymentCreditCardAdd3Activity = 2131362897;
            
            public const int PaymentCreditCardAddActivity = 2131362898;
            
            public const int PaymentCreditCardAuthorizationActivity = 2131362899;
            
            public const int PaymentCreditCardChargeNowActivity = 2131362900;
            
            public const int PaymentCreditCardMenu = 2131362901;
            
            public const int PaymentCreditCardPaymentAmountActivity = 2131362902;
            
            public const int PaymentDiscountActivity = 2131362903;
            
            public const int PaymentEnterCheckNumberActivity = 2131362904;
            
            public const int PaymentLabel_Check = 2131362905;
            
            public const int PaymentNumber = 2131362906;
            
            public const int Payments = 2131362910;
            
            public const int PaymentsLabel = 2131362911;
            
            public const int PaymentTotal = 2131362907;
            
            public const int PaymentTotalCantBeLessThanTheInvoiceAmount = 2131362908;
            
            public const int PaymentType = 2131362909;
            
            public const int PerformedOdorTest = 2131362912;
            
            public const int PeriodCode = 2131362913;
            
            public const int PeriodRate = 2131362914;
            
            public const int PermitNumber = 2131362915;
            
            public const int pH = 2131363811;
            
            public const int Phone = 2131362916;
            
            public const int PhoneExtensionShort = 2131362917;
            
            public const int PhoneLabel = 2131362918;
            
            public const int PhoneNumber = 2131362919;
            
            public const int PhoneNumberShort = 2131362920;
            
            public const int PhotoCaptured = 2131362921;
            
            public const int PhotoListActivity = 2131362922;
            
            public const int PhotoMessage_CustomerNameAndAccountNumber = 2131362923;
            
            public const int PhotoMessage_TankNumber = 2131362924;
            
            public const int PhotoViewActivity = 2131362925;
            
            public const int PhysicalLocation = 2131362926;
            
            public const int Pickup = 2131362927;
            
            public const int PilotSafetySystem = 2131362928;
            
            public const int PleaseChooseAGratisCode = 2131362929;
            
            public const int PleaseChooseAPromotionBeforeContinuing = 2131362930;
            
            public const int PleaseChooseAValidDefaultProductBeforeAttemptingToInputPARValues = 2131362931;
            
            public const int PleaseEnterABatch = 2131362932;
            
            public const int PleaseEnterALevelBeforeProceeding = 2131362933;
            
            public const int PleaseEnterAllCreditCardInformation = 2131362940;
            
            public const int PleaseEnterAPallet = 2131362934;
            
            public const int PleaseEnterAPaymentAmount = 2131362935;
            
            public const int PleaseEnterAQuantity = 2131362936;
            
            public const int PleaseEnterASerialNumberBeforeSaving = 2131362937;
            
            public const int PleaseEnterAValidBillingAddressAndOostalCode = 2131362938;
            
            public const int PleaseEnterAValidProductCode = 2131362939;
            
            public const int PleaseSelectAVehicleForTheLoadOrder = 2131362941;
            
            public const int PleaseVerifyQuantityAndEndingTankPercentage = 2131362942;
            
            public const int Pleasewait = 2131362943;
            
            public const int PortNumber = 2131362944;
            
            public const int PostalCode = 2131362945;
            
            public const int PowerRequirement = 2131362946;
            
            public const int PreferencesActivity = 2131362948;
            
            public const int PreparingDataForUpload = 2131362949;
            
            public const int PrePay = 2131362947;
            
            public const int PresetGallons = 2131362950;
            
            public const int PresetQuantity = 2131362951;
            
            public const int Presets = 2131362952;
            
            public const int PressOKToRelaunch = 2131362953;
            
            public const int PressToRelaunch = 2131362954;
            
            public const int Pressure = 2131362955;
            
            public const int PressureCheck = 2131362956;
            
            public const int PressureTankIn = 2131362957;
            
            public const int PressureTest = 2131362958;
            
            public const int PressureTimeHeld = 2131362959;
            
            public const int PressureUnit = 2131362960;
            
            public const int PreventNegativeBatchSalesAlertMessage = 2131362961;
            
            public const int PreventNegativeBatchSalesAlertTitle = 2131362962;
            
            public const int PreviousPrice = 2131362963;
            
            public const int PreviousQuantity = 2131362964;
            
            public const int Price = 2131362965;
            
            public const int PriceMask = 2131362966;
            
            public const int PriceOverride = 2131362967;
            
            public const int Print = 2131362968;
            
            public const int PrintAfternoonVehicleInspectionRequiredBeforeComplete = 2131362969;
            
            public const int PrintAfternoonVehicleInspectionRequiredPrompt = 2131362970;
            
            public const int PrintAllBaysPrompt = 2131362971;
            
            public const int PrintBayReportPrompt = 2131362972;
            
            public const int PrintCommentsOnInvoice = 2131362973;
            
            public const int PrintCustomerCopyWithTankDetails = 2131362974;
            
            public const int Printer = 2131362998;
            
            public const int PrinterLabel = 2131362999;
            
            public const int PrintForwardSalesPrompt = 2131362975;
            
            public const int PrintHistory_PAR = 2131362976;
            
            public const int Printing = 2131363000;
            
            public const int PrintingMessage = 2131363001;
            
            public const int PrintLCRIIReconciliation = 2131362977;
            
            public const int PrintLoadReportPrompt = 2131362978;
            
            public const int PrintNotePrompt = 2131362979;
            
            public const int PrintOrderOrInvoiceReconciliationPrompt = 2131362980;
            
            public const int PrintOrdersPrompt = 2131362981;
            
            public const int PrintPicklistPrompt = 2131362982;
            
            public const int PrintReceivedLoadOrders = 2131362983;
            
            public const int PrintRemainingStopsPrompt = 2131362984;
            
            public const int PrintReportPrompt = 2131362985;
            
            public const int PrintSalesDetailReport = 2131362986;
            
            public const int PrintSettlementPlusPrompt = 2131362987;
            
            public const int PrintSettlementSummaryPrompt = 2131362988;
            
            public const int PrintShoppingCartPrompt = 2131362989;
            
            public const int PrintStockTakePrompt = 2131362990;
            
            public const int PrintTicketNo = 2131362991;
            
            public const int PrintTicketSkip = 2131362992;
            
            public const int PrintTicketYes = 2131362993;
            
            public const int PrintUnloadReport = 2131362994;
            
            public const int PrintVehicleInspectionPrompt = 2131362995;
            
            public const int PrintVehicleInspectionRequired = 2131362996;
            
            public const int PrintVehicleInspectionRequiredPrompt = 2131362997;
            
            public const int Product = 2131363002;
            
            public const int ProductAlreadyAddedActionPrompt = 2131363003;
            
            public const int ProductAvailableQuanity = 2131363004;
            
            public const int ProductBatch = 2131363005;
            
            public const int ProductCodeAndDescription_Placeholder = 2131363006;
            
            public const int ProductDescription = 2131363007;
            
            public const int ProductInventory = 2131363008;
            
            public const int ProductionBatch = 2131363023;
            
            public const int ProductionBatchActivity = 2131363024;
            
            public const int ProductionBatchEndOfDayActivity = 2131363025;
            
            public const int ProductNotFound = 2131363009;
            
            public const int ProductOnHandLabel = 2131363010;
            
            public const int ProductReturnDamaged = 2131363011;
            
            public const int ProductReturnDamagedAsterisk = 2131363012;
            
            public const int ProductReturnedDetail = 2131363014;
            
            public const int ProductReturnedHeader = 2131363015;
            
            public const int ProductReturnGood = 2131363013;
            
            public const int ProductSearchActivity = 2131363016;
            
            public const int ProductsLabel = 2131363026;
            
            public const int ProductsNotScanned = 2131363027;
            
            public const int ProductSoldDetail = 2131363017;
            
            public const int ProductSoldHeader = 2131363018;
            
            public const int ProductsOverScanned = 2131363028;
            
            public const int ProductUsedDetail = 2131363019;
            
            public const int ProductUsedHeader = 2131363020;
            
            public const int ProductVarianceDetail = 2131363021;
            
            public const int ProductVarianceHeader = 2131363022;
            
            public const int Promo = 2131363029;
            
            public const int PromotionalAvailableActivity = 2131363031;
            
            public const int PromotionalGetClassProductQuantitiesActivity = 2131363032;
            
            public const int PromotionalTakePromotionActivity = 2131363033;
            
            public const int PromotionDescription = 2131363030;
            
            public const int Promotions = 2131363034;
            
            public const int PromotionsDetails = 2131363035;
            
            public const int PromotionsQuanitySelected = 2131363036;
            
            public const int PromotionsStillAvailableExitPrompt = 2131363037;
            
            public const int PropaneInspectionActivity = 2131363038;
            
            public const int PropaneInspectionActivityStep = 2131363039;
            
            public const int PropaneInspectionCheckAppliances = 2131363040;
            
            public const int PropaneInspectionCheckCanDetect = 2131363041;
            
            public const int PropaneInspectionCheckDutyToWarn = 2131363042;
            
            public const int PropaneInspectionCheckShutOff = 2131363043;
            
            public const int PropaneInspectionDisclaimer = 2131363044;
            
            public const int PropaneInspectionFlowFailedReasonPrompt = 2131363045;
            
            public const int PropaneInspectionLockFailedReasonPrompt = 2131363046;
            
            public const int PropaneInspectionPassedFailed = 2131363047;
            
            public const int PropaneInspectionPerformedMustCompleteSale = 2131363048;
            
            public const int PropaneInspection_RemovePrompt = 2131363049;
            
            public const int PropaneTestWarning = 2131363050;
            
            public const int Provider = 2131363051;
            
            public const int ProviderInformationLabel = 2131363052;
            
            public const int PullTruck = 2131363053;
            
            public const int PullTruckPrompt = 2131363054;
            
            public const int PumpOut = 2131363055;
            
            public const int PurchaseCost = 2131363056;
            
            public const int PurchasedFrom = 2131363059;
            
            public const int PurchasedSaleInfo = 2131363060;
            
            public const int PurchaseOrderNumber = 2131363057;
            
            public const int PurchaseOrderNumberActivity = 2131363058;
            
            public const int Qualified = 2131363061;
            
            public const int QualifiedQuantity = 2131363062;
            
            public const int Quantity = 2131363063;
            
            public const int quantityAvailable = 2131363812;
            
            public const int QuantityAvailableShort = 2131363064;
            
            public const int QuantityAvailable_Placeholder = 2131363065;
            
            public const int QuantityCasesEaches = 2131363066;
            
            public const int QuantityShort = 2131363067;
            
            public const int QuantityShortLabel = 2131363068;
            
            public const int QuantityTotal = 2131363069;
            
            public const int quantityUsed = 2131363813;
            
            public const int QuantityUsed_Placeholder = 2131363070;
            
            public const int Quantity_Placeholder = 2131363071;
            
            public const int QuickEntryActivity = 2131363072;
            
            public const int Rate = 2131363079;
            
            public const int ReadLabel = 2131363081;
            
            public const int readMeter = 2131363814;
            
            public const int ReadMeter = 2131363082;
            
            public const int ReadyToScan = 2131363083;
            
            public const int Reason_Label = 2131363084;
            
            public const int Receive = 2131363085;
            
            public const int Received = 2131363086;
            
            public const int ReconciliationComplete = 2131363087;
            
            public const int Redemption = 2131363088;
            
            public const int RedownloadUpdate = 2131363089;
            
            public const int Refresh = 2131363090;
            
            public const int RefreshProvider = 2131363091;
            
            public const int RegenerationCycle = 2131363092;
            
            public const int Region = 2131363093;
            
            public const int Regulator = 2131363094;
            
            public const int regulator = 2131363815;
            
            public const int RegulatorNote = 2131363095;
            
            public const int Regulators = 2131363097;
            
            public const int Regulator_Label = 2131363096;
            
            public const int RejectLiveOrderPrompt = 2131363098;
            
            public const int RejectReasonActivity = 2131363099;
            
            public const int Reload = 2131363100;
            
            public const int ReloadMileage = 2131363101;
            
            public const int ReloadMileageLessThanLastStopMielageWarning = 2131363102;
            
            public const int ReloadTicketForModificationPrompt = 2131363103;
            
            public const int ReloadUnverifiedExitPrompt = 2131363104;
            
            public const int Remaining = 2131363105;
            
            public const int Remaining_Placeholder = 2131363106;
            
            public const int Remove = 2131363107;
            
            public const int RemoveDefaultProductPrompt = 2131363108;
            
            public const int RemoveDefaultProductPromptHeader = 2131363109;
            
            public const int RemoveEquipmentFromTruckPrompt = 2131363110;
            
            public const int RemoveEquipmentPrompt = 2131363111;
            
            public const int RemoveFromBatches = 2131363112;
            
            public const int RemoveMeter = 2131363113;
            
            public const int RemoveMeterFromTankPrompt = 2131363114;
            
            public const int RemoveRents = 2131363115;
            
            public const int RentActivity = 2131363116;
            
            public const int RentalRate1 = 2131363120;
            
            public const int RentalRateForEquipment = 2131363121;
            
            public const int RentDay = 2131363117;
            
            public const int RentPending = 2131363118;
            
            public const int Rents = 2131363122;
            
            public const int RentX = 2131363119;
            
            public const int RepairOrFault = 2131363123;
            
            public const int ReplacementBags = 2131363125;
            
            public const int ReplacePhotoPrompt = 2131363124;
            
            public const int ReplyMessage = 2131363126;
            
            public const int ReportPreviewActivity = 2131363127;
            
            public const int ReportTitle = 2131363128;
            
            public const int ReprintInvoice = 2131363129;
            
            public const int ReprintLoadReportPrompt = 2131363130;
            
            public const int ReprintOrderInvoice = 2131363131;
            
            public const int ReprintOrderOrInvoicePrompt = 2131363132;
            
            public const int ReprintPropaneInspection = 2131363133;
            
            public const int RequiredSurveysPrompt = 2131363134;
            
            public const int ReRoute = 2131363080;
            
            public const int Retry = 2131363135;
            
            public const int RetryPrompt = 2131363136;
            
            public const int ReturnDetail = 2131363137;
            
            public const int Returned = 2131363139;
            
            public const int ReturnedCheckInfoLabel = 2131363140;
            
            public const int ReturnedQuantity = 2131363141;
            
            public const int ReturnHeader = 2131363138;
            
            public const int Returns = 2131363142;
            
            public const int ReturnsActivity = 2131363143;
            
            public const int RMLiveMessage = 2131363073;
            
            public const int RMLiveMessageActivity = 2131363074;
            
            public const int RMLiveModule = 2131363075;
            
            public const int RMLiveOptimizationRequestActivity = 2131363076;
            
            public const int RMLiveOrderActivity = 2131363077;
            
            public const int ROA = 2131363078;
            
            public const int Rollover = 2131363144;
            
            public const int Route = 2131363145;
            
            public const int route = 2131363816;
            
            public const int RouteCodeTitle = 2131363146;
            
            public const int RouteDate = 2131363147;
            
            public const int RouteHasBeenUploaded = 2131363148;
            
            public const int RouteInputActivity = 2131363149;
            
            public const int RouteIsMFSRoute = 2131363150;
            
            public const int RouteLabel = 2131363151;
            
            public const int RouteListDateSeparator = 2131363152;
            
            public const int RouteNotValid = 2131363153;
            
            public const int RouteSequence = 2131363154;
            
            public const int RouteSettings = 2131363155;
            
            public const int RouteSettingsMissingOrCorrupt = 2131363156;
            
            public const int Running = 2131363157;
            
            public const int sale = 2131363817;
            
            public const int SaleNumber = 2131363161;
            
            public const int SaleNumberValue = 2131363162;
            
            public const int Sales = 2131363163;
            
            public const int SalesDetailReportCriteriaActivity = 2131363164;
            
            public const int SalesTax = 2131363165;
            
            public const int SalesTaxLabel = 2131363166;
            
            public const int SalesTotalLabel = 2131363167;
            
            public const int Satellites = 2131363168;
            
            public const int Save = 2131363169;
            
            public const int SaveChangesPrompt = 2131363170;
            
            public const int SaveCustomerLocation = 2131363171;
            
            public const int SaveMeterInformation = 2131363172;
            
            public const int SavingDataPleaseWait = 2131363173;
            
            public const int ScaleTicket = 2131363174;
            
            public const int Scan = 2131363175;
            
            public const int ScanCanceled = 2131363176;
            
            public const int ScanCustomerBarcodePrompt = 2131363177;
            
            public const int ScanDiscrepanciesWarning = 2131363178;
            
            public const int ScanNextProductPrompt = 2131363179;
            
            public const int ScanStatus = 2131363180;
            
            public const int ScanTimedOut = 2131363181;
            
            public const int ScreenHeight = 2131363182;
            
            public const int ScreenWidth = 2131363183;
            
            public const int Search = 2131363184;
            
            public const int SearchFilter = 2131363185;
            
            public const int Searching = 2131363186;
            
            public const int SearchingForCustomer = 2131363187;
            
            public const int SearchingForNFCCard = 2131363188;
            
            public const int second = 2131363818;
            
            public const int SecondPayment = 2131363189;
            
            public const int seconds = 2131363819;
            
            public const int SedimentAndWaterActivity = 2131363190;
            
            public const int SedimentAndWaterCaptureActivity = 2131363191;
            
            public const int Sedimentinches = 2131363192;
            
            public const int SelectBatchCodeLabel = 2131363193;
            
            public const int SelectDayEndReports = 2131363194;
            
            public const int Selected = 2131363200;
            
            public const int SelectedMoreStopsThanInvoicesPrompt = 2131363201;
            
            public const int SelectedStopsUpdated = 2131363202;
            
            public const int SelectInvoiceToReprint = 2131363195;
            
            public const int SelectLoadOrder = 2131363196;
            
            public const int SelectOrderType = 2131363197;
            
            public const int SelectProductionBatchCode = 2131363198;
            
            public const int SelectTankOrGroup = 2131363199;
            
            public const int SellProduct = 2131363203;
            
            public const int SendDatabaseViaEmailPrompt = 2131363204;
            
            public const int SendImage = 2131363205;
            
            public const int SendingDownloadRequest = 2131363209;
            
            public const int SendingInventoryUploadRequest = 2131363210;
            
            public const int SendingUploadRequest = 2131363211;
            
            public const int SendNow = 2131363206;
            
            public const int SendToEmailAddress = 2131363207;
            
            public const int SendTransactionsNow = 2131363208;
            
            public const int Seq = 2131363212;
            
            public const int SeqHeader = 2131363213;
            
            public const int Sequence = 2131363214;
            
            public const int SequenceNumber = 2131363215;
            
            public const int SequenceStopLabel = 2131363216;
            
            public const int SerailNumberAlreadyOnTruck = 2131363217;
            
            public const int SerialNumber = 2131363218;
            
            public const int SerialNumber2 = 2131363219;
            
            public const int SerialNumberAlreadyAssigned = 2131363220;
            
            public const int SerialNumberIsRequired = 2131363221;
            
            public const int SerialNumberNotFound = 2131363222;
            
            public const int SerialNumberNotFoundAdding = 2131363223;
            
            public const int SerialNumberShort = 2131363224;
            
            public const int SerialNumberShortLabel = 2131363225;
            
            public const int SerialNumberShort_PlaceHolder = 2131363226;
            
            public const int SerialNumber_Placeholder = 2131363227;
            
            public const int ServerAddress = 2131363228;
            
            public const int ServerInSingleUserMode = 2131363231;
            
            public const int ServerIP = 2131363229;
            
            public const int ServerIPValue = 2131363230;
            
            public const int ServerType = 2131363232;
            
            public const int Service = 2131363233;
            
            public const int ServiceAllStopsRequiredBeforeUnload = 2131363234;
            
            public const int ServiceCode = 2131363235;
            
            public const int ServiceCodeNotFoundRescan = 2131363236;
            
            public const int ServiceDay = 2131363237;
            
            public const int ServicedStopOptionsActivity = 2131363243;
            
            public const int ServiceLabel = 2131363238;
            
            public const int ServiceNoticationTitle = 2131363239;
            
            public const int ServiceOffRoute = 2131363240;
            
            public const int ServiceOrFaultNotFoundRescan = 2131363241;
            
            public const int ServiceStopsInOrder = 2131363242;
            
            public const int SetLevelActivity = 2131363244;
            
            public const int SetLevelDescription = 2131363245;
            
            public const int SettingUpCreditCardForMonthlyBilling = 2131363246;
            
            public const int SettlementPlus = 2131363247;
            
            public const int SettlementSummary = 2131363248;
            
            public const int ShiftFinish = 2131363249;
            
            public const int ShiftGross = 2131363250;
            
            public const int ShiftNet = 2131363251;
            
            public const int ShiftPrint = 2131363252;
            
            public const int ShiftPrintOtherDetails = 2131363253;
            
            public const int ShiftStart = 2131363254;
            
            public const int ShoppingCartActivity = 2131363255;
            
            public const int ShoppingCartEnterQuantityActivity = 2131363256;
            
            public const int ShoppingCart_CustomerStop = 2131363257;
            
            public const int ShoppingCart_TotalQuanity = 2131363258;
            
            public const int ShortTestPrint = 2131363259;
            
            public const int ShowCleanEquipment = 2131363260;
            
            public const int ShowFutureOrdersOrInvoices = 2131363261;
            
            public const int SignAbove = 2131363262;
            
            public const int SignatureCaptureActivity = 2131363263;
            
            public const int SignatureLabel = 2131363264;
            
            public const int SignatureSigneeActivity = 2131363265;
            
            public const int SiteInspectionActivity = 2131363266;
            
            public const int SiteInspectionSaved = 2131363267;
            
            public const int SiteInstructions = 2131363268;
            
            public const int SiteStats = 2131363269;
            
            public const int Size = 2131363270;
            
            public const int SkippingUnservicedStops = 2131363273;
            
            public const int SkipRemainingStops = 2131363271;
            
            public const int SkipWithSales = 2131363272;
            
            public const int SMS = 2131363158;
            
            public const int SNLabel = 2131363159;
            
            public const int SoftwareInstallFailureMessage = 2131363274;
            
            public const int SoftwareIsCurrent = 2131363275;
            
            public const int SoftwareRequiresUpdate = 2131363276;
            
            public const int SoldAs = 2131363277;
            
            public const int SoldDate = 2131363278;
            
            public const int SoldDetail = 2131363279;
            
            public const int SoldHeader = 2131363280;
            
            public const int SoldPrice = 2131363281;
            
            public const int Spacer = 2131363282;
            
            public const int SpecialOrder = 2131363283;
            
            public const int SpecialOrderCode = 2131363284;
            
            public const int SpecialOrderDescription = 2131363285;
            
            public const int SpecialOrders = 2131363286;
            
            public const int SpecialRequestNotesActivity = 2131363287;
            
            public const int Speed = 2131363288;
            
            public const int SpokeTo = 2131363289;
            
            public const int SQLiteVersion = 2131363160;
            
            public const int Start = 2131363290;
            
            public const int StartDate = 2131363291;
            
            public const int StartDateLabel = 2131363292;
            
            public const int StartDownload = 2131363293;
            
            public const int StartingMileage = 2131363300;
            
            public const int StartPump = 2131363294;
            
            public const int StartRent = 2131363295;
            
            public const int StartTime = 2131363296;
            
            public const int StartTime1 = 2131363297;
            
            public const int StartTime2 = 2131363298;
            
            public const int StartTime3 = 2131363299;
            
            public const int State = 2131363301;
            
            public const int StatisticsAndAnalysis = 2131363302;
            
            public const int Status = 2131363303;
            
            public const int StatusDate = 2131363304;
            
            public const int StatusLabel = 2131363305;
            
            public const int Stock = 2131363306;
            
            public const int StockOnTruck = 2131363307;
            
            public const int StockSummary = 2131363308;
            
            public const int stop = 2131363820;
            
            public const int StopHasADifferentSalesTaxCode = 2131363309;
            
            public const int StopInfo = 2131363310;
            
            public const int StopMileage = 2131363311;
            
            public const int StopMileageActivity = 2131363312;
            
            public const int StopNumberShort = 2131363313;
            
            public const int StopOnContract = 2131363314;
            
            public const int StopPump = 2131363315;
            
            public const int StopRemovedByRMLive = 2131363316;
            
            public const int StopRent = 2131363317;
            
            public const int stops = 2131363821;
            
            public const int StopsAddedOptimizePrompt = 2131363318;
            
            public const int Structure = 2131363319;
            
            public const int StructureType = 2131363320;
            
            public const int StyleLabel = 2131363321;
            
            public const int SubArea = 2131363322;
            
            public const int SubItemData = 2131363323;
            
            public const int Subtotal = 2131363324;
            
            public const int SurveyActivity = 2131363325;
            
            public const int SurveyCompletedPrintInspection = 2131363326;
            
            public const int SurveyCompletedPrintMessage = 2131363327;
            
            public const int SurveyDisclaimerActivity = 2131363328;
            
            public const int SurveyFilter = 2131363329;
            
            public const int SurveyListActivity = 2131363330;
            
            public const int SurveyMustBeCompletedOpenList = 2131363331;
            
            public const int SurveyOutOfBoundsWarning = 2131363332;
            
            public const int Surveys = 2131363334;
            
            public const int SurveySignature = 2131363333;
            
            public const int Swipe = 2131363335;
            
            public const int Switch = 2131363336;
            
            public const int SwitchPosition = 2131363337;
            
            public const int SyncComplete = 2131363338;
            
            public const int SystemLeakCheck = 2131363339;
            
            public const int TagNumber = 2131363341;
            
            public const int TakeInventory = 2131363342;
            
            public const int TakeInventoryActivity = 2131363343;
            
            public const int TakeInventorySaved = 2131363344;
            
            public const int TakenLabel = 2131363345;
            
            public const int Tank = 2131363346;
            
            public const int tank = 2131363822;
            
            public const int Tank1 = 2131363347;
            
            public const int Tank2 = 2131363348;
            
            public const int Tank3 = 2131363349;
            
            public const int Tank4 = 2131363350;
            
            public const int Tank5 = 2131363351;
            
            public const int Tank6 = 2131363352;
            
            public const int TankDistanceWarning = 2131363353;
            
            public const int TankLevel = 2131363354;
            
            public const int TankListItem = 2131363355;
            
            public const int TankMeasurementActivity = 2131363356;
            
            public const int TankNote = 2131363357;
            
            public const int Tanks = 2131363358;
            
            public const int Tanks1 = 2131363359;
            
            public const int Tanks2 = 2131363360;
            
            public const int Tanks3 = 2131363361;
            
            public const int TanksRegulatorsAppliances = 2131363362;
            
            public const int TanksTooCloseToStructure = 2131363363;
            
            public const int Tannins = 2131363364;
            
            public const int Tare = 2131363365;
            
            public const int TaxCategory = 2131363366;
            
            public const int TaxCategoryA = 2131363367;
            
            public const int TaxCategoryB = 2131363368;
            
            public const int TaxCategoryC = 2131363369;
            
            public const int TaxCategoryD = 2131363370;
            
            public const int TaxLabel = 2131363371;
            
            public const int TaxRateA = 2131363372;
            
            public const int TaxRateB = 2131363373;
            
            public const int TaxRateC = 2131363374;
            
            public const int TaxRateD = 2131363375;
            
            public const int TaxTotal = 2131363376;
            
            public const int TDS = 2131363340;
            
            public const int TearOffPrompt = 2131363377;
            
            public const int TearOffPrompt_Remittance = 2131363378;
            
            public const int Temperature = 2131363379;
            
            public const int Templates = 2131363380;
            
            public const int Tenant = 2131363382;
            
            public const int TenMiles = 2131363381;
            
            public const int TermsLabel = 2131363383;
            
            public const int TestDate = 2131363384;
            
            public const int TestLocation = 2131363385;
            
            public const int TestPressure = 2131363386;
            
            public const int TextNote = 2131363387;
            
            public const int ThirdPayment = 2131363388;
            
            public const int ThisIsADeliveryOrderItemAndCannotBeRemoved = 2131363389;
            
            public const int ThisProductCannotBeSoldIfHalogenTestFailed = 2131363390;
            
            public const int TicketNumber = 2131363391;
            
            public const int TimeHeld = 2131363392;
            
            public const int TimeHeldWarning = 2131363393;
            
            public const int TimeoutConnectingToServer = 2131363395;
            
            public const int TimersRunningPrompt = 2131363396;
            
            public const int TimersRunningTitle = 2131363397;
            
            public const int TimeToDownload = 2131363394;
            
            public const int To = 2131363398;
            
            public const int TodaysTransactions = 2131363400;
            
            public const int Toggle = 2131363401;
            
            public const int ToLabel = 2131363399;
            
            public const int TooManyBatchNumbers = 2131363402;
            
            public const int TooManyStops = 2131363403;
            
            public const int Top = 2131363404;
            
            public const int TopMeasurementCannotBeGreaterThanTankHeight = 2131363405;
            
            public const int TopMeasurementCannotBeLessThanBottomMeasurement = 2131363406;
            
            public const int TopMessage = 2131363407;
            
            public const int Total = 2131363408;
            
            public const int TotalCycles = 2131363409;
            
            public const int TotalDescription = 2131363410;
            
            public const int TotalEntered = 2131363411;
            
            public const int TotalGross = 2131363412;
            
            public const int TotalHours = 2131363413;
            
            public const int TotalLabel = 2131363414;
            
            public const int TotalLabel_Placeholder = 2131363415;
            
            public const int TotalNet = 2131363416;
            
            public const int TotalQty = 2131363417;
            
            public const int TotalRents = 2131363418;
            
            public const int TotalRequired = 2131363419;
            
            public const int TotalRevenue = 2131363420;
            
            public const int Trailer = 2131363421;
            
            public const int TrailerListActivity = 2131363422;
            
            public const int Transfer = 2131363423;
            
            public const int TransferAction = 2131363424;
            
            public const int TransferActivity = 2131363425;
            
            public const int TransferCancelled = 2131363426;
            
            public const int TransferChangeRouteActivity = 2131363427;
            
            public const int TransferComplete = 2131363428;
            
            public const int TransferDatabase = 2131363429;
            
            public const int TransferDatabaseToDORTADOR = 2131363430;
            
            public const int TransferDownloadTimerActivity = 2131363431;
            
            public const int TransferFailed = 2131363432;
            
            public const int TransferMenuActivity = 2131363433;
            
            public const int TransferParametersActivity = 2131363434;
            
            public const int TransferProgress = 2131363435;
            
            public const int TransferStatus_Download = 2131363436;
            
            public const int TransferStatus_UpdateOnly = 2131363437;
            
            public const int TransferStatus_UploadAndDownload = 2131363438;
            
            public const int TransferStatus_UploadArchive = 2131363439;
            
            public const int TransferStatus_UploadToday = 2131363440;
            
            public const int TransferTripSummaryActivity = 2131363441;
            
            public const int TransferUnlockCodeActivity = 2131363442;
            
            public const int TransferUpdateActivity = 2131363443;
            
            public const int TripleEquals = 2131363444;
            
            public const int Truck = 2131363445;
            
            public const int TruckBaysActivity = 2131363446;
            
            public const int TruckBeginningMileage = 2131363447;
            
            public const int TruckCapacityPercent = 2131363448;
            
            public const int TruckCheckInActivity = 2131363449;
            
            public const int TruckCheckOutActivity = 2131363450;
            
            public const int TruckControlNumberActivity = 2131363451;
            
            public const int TruckEndingMileage = 2131363452;
            
            public const int TruckEquipmentActivity = 2131363453;
            
            public const int TruckID = 2131363454;
            
            public const int TruckInventory = 2131363455;
            
            public const int TruckLabel = 2131363456;
            
            public const int TruckLevelBatchCodesActivity = 2131363457;
            
            public const int TruckLevelBatchCodesAddActivity = 2131363458;
            
            public const int TruckListActivity = 2131363459;
            
            public const int TruckLoadOrderReceiveActivity = 2131363460;
            
            public const int TruckLoadUnloadMenuActivity = 2131363461;
            
            public const int TruckLoadVerificationBatchErrorActivity = 2131363462;
            
            public const int TruckLoadVerificationErrorActivity = 2131363463;
            
            public const int TruckMileageActivity = 2131363464;
            
            public const int TruckNumber = 2131363465;
            
            public const int TruckOverloadedWarning = 2131363466;
            
            public const int TruckProductCodeActivity = 2131363467;
            
            public const int TruckProductListActivity = 2131363468;
            
            public const int TruckProductListEnterQuantityActivity = 2131363469;
            
            public const int TruckQuantity = 2131363470;
            
            public const int TruckReloadListActivity = 2131363471;
            
            public const int TruckReloadMileage = 2131363472;
            
            public const int TruckReloadMileageActivity = 2131363473;
            
            public const int TruckReloadWarehouseMenu = 2131363474;
            
            public const int TruckStatusActivity = 2131363475;
            
            public const int TruckStatusEquipmentActivity = 2131363476;
            
            public const int Truck_ProductAvailableQuanity = 2131363477;
            
            public const int Turbidity = 2131363478;
            
            public const int tvCount4 = 2131363823;
            
            public const int Type = 2131363479;
            
            public const int TypeLabel = 2131363480;
            
            public const int TypeStyle = 2131363481;
            
            public const int UN = 2131363482;
            
            public const int UnableToCompletePositiveAndNegative = 2131363483;
            
            public const int UnableToGetDirectionsWarning = 2131363484;
            
            public const int UnableToLoadNavigationWarning = 2131363485;
            
            public const int UnableToReadMeter = 2131363486;
            
            public const int UnableToSaveInvoiceDetail = 2131363487;
            
            public const int UnableToSaveInvoiceHeader = 2131363488;
            
            public const int UnableToVerifySignature = 2131363489;
            
            public const int unconfirmed = 2131363824;
            
            public const int UninstallMappingMessage = 2131363490;
            
            public const int UninstallMappingTitle = 2131363491;
            
            public const int UnitDetail = 2131363492;
            
            public const int UnitHeader = 2131363493;
            
            public const int UnitId = 2131363494;
            
            public const int Units = 2131363495;
            
            public const int Unknown = 2131363496;
            
            public const int UnknownPackagePlanGroup = 2131363497;
            
            public const int UnknownProduct = 2131363498;
            
            public const int Unkown = 2131363499;
            
            public const int unload = 2131363825;
            
            public const int UnloadBeforeCloseout = 2131363500;
            
            public const int UnloadUnverifiedUploadWarning = 2131363501;
            
            public const int UnlockCode = 2131363502;
            
            public const int UntransferedInventoryTransactionsPrompt = 2131363503;
            
            public const int unverified = 2131363826;
            
            public const int UpdateLastCount = 2131363504;
            
            public const int UpdateLastCountPrompt = 2131363505;
            
            public const int UploadAndDownloadComplete = 2131363506;
            
            public const int UploadArchiveWillClearPerpeturalInventoryPrompt = 2131363507;
            
            public const int UploadButtonText = 2131363508;
            
            public const int UploadButtonText_RouteDate = 2131363509;
            
            public const int UploadComplete = 2131363510;
            
            public const int UploadFailedForOptimize = 2131363511;
            
            public const int UploadFailed_FailedToZipFile = 2131363512;
            
            public const int UploadFailed_NoLicense = 2131363513;
            
            public const int UploadFailed_Response = 2131363514;
            
            public const int UploadFromArchive = 2131363515;
            
            public const int UploadHistoryMenuActivity = 2131363516;
            
            public const int UploadingRemainingStops = 2131363524;
            
            public const int UploadStatus_Complete = 2131363517;
            
            public const int UploadStatus_RouteFolderDoesNotExist = 2131363518;
            
            public const int UploadStatus_Timeout = 2131363519;
            
            public const int UploadStatus_TransferFailed = 2131363520;
            
            public const int UploadStatus_UnableToImportFile = 2131363521;
            
            public const int UploadStatus_UnknownError = 2131363522;
            
            public const int UploadTransactionsMenuActivity = 2131363523;
            
            public const int Usage = 2131363525;
            
            public const int UsageByPercentOfTankCapacity = 2131363526;
            
            public const int UseBarcodeScannerToSelectCustomer = 2131363527;
            
            public const int UsedBatchNumber = 2131363531;
            
            public const int UsedForHeating = 2131363532;
            
            public const int User = 2131363533;
            
            public const int UserName = 2131363534;
            
            public const int UseRolloverQuantityPrompt = 2131363528;
            
            public const int UseServer = 2131363529;
            
            public const int UseSkipButtonToCompleteInvoice = 2131363530;
            
            public const int UtilitiesActivity = 2131363535;
            
            public const int UtilitiesTransferActivity = 2131363536;
            
            public const int UtilitiesTransferLoginActivity = 2131363537;
            
            public const int Validate = 2131363538;
            
            public const int ValueTankLevel = 2131363539;
            
            public const int Value_AccountAndStopNumber = 2131363540;
            
            public const int Value_AccountBalance = 2131363541;
            
            public const int Value_AccountNumber = 2131363542;
            
            public const int Value_AccountNumberLabel = 2131363543;
            
            public const int Value_AccountNumberShort = 2131363544;
            
            public const int Value_AccountNumberShortLabel = 2131363545;
            
            public const int Value_AccountPhoto = 2131363546;
            
            public const int Value_Action = 2131363547;
            
            public const int Value_Address = 2131363548;
            
            public const int Value_Address1 = 2131363549;
            
            public const int Value_Address2 = 2131363550;
            
            public const int Value_Address3 = 2131363551;
            
            public const int Value_AmmountShort = 2131363552;
            
            public const int Value_Applied = 2131363553;
            
            public const int Value_Archives = 2131363554;
            
            public const int Value_AttemptingToConnectToServer = 2131363555;
            
            public const int Value_AttemptingToConnectToServerRetries = 2131363556;
            
            public const int Value_Available = 2131363557;
            
            public const int Value_Balance = 2131363558;
            
            public const int Value_BatchAlreadyExists = 2131363559;
            
            public const int Value_BayNumber = 2131363560;
            
            public const int Value_BeginningMiles = 2131363561;
            
            public const int Value_BeginningReadings = 2131363562;
            
            public const int Value_CantFindBatch = 2131363563;
            
            public const int Value_CardExpired = 2131363564;
            
            public const int Value_CaseOrQuantityTotalLabel = 2131363565;
            
            public const int Value_Cash = 2131363566;
            
            public const int Value_Change = 2131363567;
            
            public const int Value_ChargeCard = 2131363568;
            
            public const int Value_Code = 2131363569;
            
            public const int Value_CodeDescription = 2131363570;
            
            public const int Value_Company = 2131363571;
            
            public const int Value_Compartments = 2131363572;
            
            public const int Value_CompressTo = 2131363573;
            
            public const int Value_ConnectedToServer = 2131363574;
            
            public const int Value_ControlNumber = 2131363575;
            
            public const int Value_CurrentQuantityLabel = 2131363576;
            
            public const int Value_CustomerBalanceLabel = 2131363577;
            
            public const int Value_CustomerOwned = 2131363578;
            
            public const int Value_DataRead = 2131363579;
            
            public const int Value_DateLabel = 2131363580;
            
            public const int Value_DeliveryAddress = 2131363581;
            
            public const int Value_DeliveryName = 2131363582;
            
            public const int Value_DeliveryOrderNuber = 2131363583;
            
            public const int Value_Description = 2131363584;
            
            public const int Value_DescriptionOfInput = 2131363585;
            
            public const int Value_DisconnectedFromServer = 2131363586;
            
            public const int Value_DriverFromTruckNumber = 2131363587;
            
            public const int Value_DriverLabel = 2131363588;
            
            public const int Value_DriverToTruckNumber = 2131363589;
            
            public const int Value_EmailInvoiceToCustomer = 2131363590;
            
            public const int Value_EndingMileage = 2131363592;
            
            public const int Value_EndTimeLabel = 2131363591;
            
            public const int Value_EquipmentLabel = 2131363593;
            
            public const int Value_ErrorConnectingToServer = 2131363594;
            
            public const int Value_ErrorDuringCommunication = 2131363595;
            
            public const int Value_ErrorInTransfer = 2131363596;
            
            public const int Value_ExtractingNewData = 2131363597;
            
            public const int Value_ExtractingNewDataDotDotDot = 2131363598;
            
            public const int Value_FailedToCommunicateToServer = 2131363599;
            
            public const int Value_FailedToCommunicateToServerCheckSettings = 2131363600;
            
            public const int Value_FailedToConnectToServer = 2131363601;
            
            public const int Value_for = 2131363698;
            
            public const int Value_GenCode = 2131363603;
            
            public const int Value_GPSAccuracy = 2131363602;
            
            public const int Value_InputBatchQuantityForBatch = 2131363604;
            
            public const int Value_InputBatchQuantityForProduct = 2131363605;
            
            public const int Value_InputMaskLong = 2131363606;
            
            public const int Value_InstalledDate = 2131363607;
            
            public const int Value_InstalledLabel = 2131363608;
            
            public const int Value_InvalidMask = 2131363609;
            
            public const int Value_InvalidProductScan = 2131363610;
            
            public const int Value_InvoiceAmount = 2131363611;
            
            public const int Value_InvoiceAmountLabel = 2131363612;
            
            public const int Value_InvoiceDate = 2131363613;
            
            public const int Value_InvoiceNumber = 2131363614;
            
            public const int Value_InvoiceNumberShort = 2131363615;
            
            public const int Value_InvoiceSalesAndTax = 2131363616;
            
            public const int Value_KeyNumber = 2131363617;
            
            public const int Value_LastRentLabel = 2131363618;
            
            public const int Value_LastStopMileage = 2131363619;
            
            public const int Value_LatLong = 2131363620;
            
            public const int Value_LoadFor = 2131363621;
            
            public const int Value_Location = 2131363622;
            
            public const int Value_Mask = 2131363623;
            
            public const int Value_MaximumAllowed = 2131363624;
            
            public const int Value_MeterTransferGallons = 2131363625;
            
            public const int Value_MeterTransferType = 2131363626;
            
            public const int Value_minutes = 2131363699;
            
            public const int Value_MissingBatchNumbersRemainingQuantity = 2131363627;
            
            public const int Value_MultiplierWarning = 2131363628;
            
            public const int Value_Name = 2131363629;
            
            public const int Value_OpenHours = 2131363630;
            
            public const int Value_OrderPhoneNumber = 2131363631;
            
            public const int Value_OrderRouteLabel = 2131363632;
            
            public const int Value_OriginalPAR = 2131363633;
            
            public const int Value_OtherDriverFromTruckNumber = 2131363634;
            
            public const int Value_OtherDriverToTruckNumber = 2131363635;
            
            public const int Value_PAR = 2131363636;
            
            public const int Value_PARItem = 2131363637;
            
            public const int Value_PayAmount = 2131363638;
            
            public const int Value_PayAmountLabel = 2131363639;
            
            public const int Value_PayDate = 2131363640;
            
            public const int Value_PaymentTypeCheckNumber = 2131363641;
            
            public const int Value_PercentFull = 2131363642;
            
            public const int Value_PercentOff = 2131363643;
            
            public const int Value_PhoneNumber = 2131363644;
            
            public const int Value_PresetQuantity = 2131363645;
            
            public const int Value_PreviousPrice = 2131363646;
            
            public const int Value_PreviousQuantity = 2131363647;
            
            public const int Value_Price = 2131363648;
            
            public const int Value_PriceLevel = 2131363649;
            
            public const int Value_ProductDescription = 2131363650;
            
            public const int Value_ProductInfo = 2131363651;
            
            public const int Value_PromiseTime = 2131363652;
            
            public const int Value_PromotionTakeQuanity = 2131363653;
            
            public const int Value_QualifiedFor = 2131363654;
            
            public const int Value_QuantityAndPrice = 2131363655;
            
            public const int Value_QuantityAndPriceFillUp = 2131363656;
            
            public const int Value_QuantityShort = 2131363657;
            
            public const int Value_QuantityShortLabelWithMask = 2131363658;
            
            public const int Value_ReceivingFile = 2131363659;
            
            public const int Value_ReloadMileage = 2131363660;
            
            public const int Value_RentLabel = 2131363661;
            
            public const int Value_RouteAndDate = 2131363662;
            
            public const int Value_SearchingFor = 2131363663;
            
            public const int Value_SearchingForLocation = 2131363664;
            
            public const int Value_SendingFile = 2131363666;
            
            public const int Value_SendLoadOrderForRouteNow = 2131363665;
            
            public const int Value_SequenceNumber = 2131363667;
            
            public const int Value_SequenceNumberShort = 2131363668;
            
            public const int Value_SerialNumberShort = 2131363669;
            
            public const int Value_ServiceLabel = 2131363670;
            
            public const int Value_StartTimeLabel = 2131363671;
            
            public const int Value_Status = 2131363672;
            
            public const int Value_StopNumber = 2131363673;
            
            public const int Value_StopNumberShort = 2131363674;
            
            public const int Value_SurveyTotal = 2131363675;
            
            public const int Value_Tank = 2131363676;
            
            public const int Value_TaxLabel = 2131363677;
            
            public const int Value_Text = 2131363678;
            
            public const int Value_TicketNumberShort = 2131363679;
            
            public const int Value_TimeToDownload = 2131363680;
            
            public const int Value_Title = 2131363681;
            
            public const int Value_to = 2131363700;
            
            public const int Value_TotalAmount = 2131363682;
            
            public const int Value_TotalHoursLabel = 2131363683;
            
            public const int Value_TotalLabel = 2131363684;
            
            public const int Value_TotalOrdersShortLabel = 2131363685;
            
            public const int Value_TotalQuantityShortLabel = 2131363686;
            
            public const int Value_TotalRentsLabel = 2131363687;
            
            public const int Value_TotalSalesLabel = 2131363688;
            
            public const int Value_TotalSalesShortLabel = 2131363689;
            
            public const int Value_Trailer = 2131363690;
            
            public const int Value_TruckNumber = 2131363691;
            
            public const int Value_TruckStatus = 2131363692;
            
            public const int Value_Type = 2131363693;
            
            public const int Value_TypeLabel = 2131363694;
            
            public const int Value_VerifyFromTruckNumber = 2131363695;
            
            public const int Value_VerifyToTruckNumber = 2131363696;
            
            public const int Value_YouAreOnlyAllowedToTake = 2131363697;
            
            public const int Variance = 2131363701;
            
            public const int VarianceReport = 2131363702;
            
            public const int VehicleInspectionActivity = 2131363703;
            
            public const int VehicleInspectionRequired = 2131363704;
            
            public const int VehicleInspectionSaveChangesPrompt = 2131363705;
            
            public const int VehicleInspection_MandatoryItemMustBeChecked = 2131363706;
            
            public const int VehicleInspection_NoDriveWarning = 2131363707;
            
            public const int VehicleInspection_ValueOutOfBounds = 2131363708;
            
            public const int Vented = 2131363709;
            
            public const int Verified = 2131363710;
            
            public const int verify = 2131363827;
            
            public const int VerifyCheckIn = 2131363711;
            
            public const int VerifyCheckOut = 2131363712;
            
            public const int VerifyEquipmentBeforeDelivery = 2131363713;
            
            public const int VerifyLoadBeforeDelivery = 2131363714;
            
            public const int VerifyLoadInProgress = 2131363715;
            
            public const int VerifyLoadPrompt = 2131363716;
            
            public const int Version = 2131363717;
            
            public const int VersionLabel = 2131363718;
            
            public const int ViewAllStopsOnMap = 2131363719;
            
            public const int ViewAllTrucksOnMap = 2131363720;
            
            public const int ViewBay = 2131363721;
            
            public const int ViewFutureOrders = 2131363722;
            
            public const int ViewHistoryActivity = 2131363723;
            
            public const int ViewInvoices = 2131363724;
            
            public const int ViewMap = 2131363725;
            
            public const int ViewOnly = 2131363726;
            
            public const int ViewOrders = 2131363727;
            
            public const int ViewRemainingStops = 2131363728;
            
            public const int ViewRemainingStopsActivity = 2131363729;
            
            public const int ViewRouteDateLabel = 2131363730;
            
            public const int ViewRouteMessageActivity = 2131363731;
            
            public const int ViewTodaysDateLabel = 2131363732;
            
            public const int ViewWorkTimeActivity = 2131363733;
            
            public const int Volume = 2131363734;
            
            public const int VolumeMeter = 2131363735;
            
            public const int VolumeValue = 2131363736;
            
            public const int WaitingForCreditCardAuthorization = 2131363738;
            
            public const int WaitMessage = 2131363737;
            
            public const int Warehouse = 2131363739;
            
            public const int WarehouseQuantityShort = 2131363740;
            
            public const int Warehouse_ProductAvailableQuanity = 2131363741;
            
            public const int Warning = 2131363742;
            
            public const int WarrantyExpires = 2131363743;
            
            public const int WaterAnalysis = 2131363744;
            
            public const int Waterinches = 2131363746;
            
            public const int WaterSource = 2131363745;
            
            public const int Weight_TruckOverloadedWarning = 2131363747;
            
            public const int WellDepth = 2131363748;
            
            public const int WillCall = 2131363749;
            
            public const int WillCallFlag = 2131363750;
            
            public const int WorkBillingCode = 2131363751;
            
            public const int WorkBillingCodeShort = 2131363752;
            
            public const int WorkBilling_FixedHours = 2131363753;
            
            public const int WorkBilling_Hours = 2131363754;
            
            public const int WorkBilling_ResumeOrCreateNewTimer = 2131363755;
            
            public const int WorkBilling_ResumeTimer = 2131363756;
            
            public const int WorkBilling_StartNewTimer = 2131363757;
            
            public const int WorkBilling_StartTimer = 2131363758;
            
            public const int WorkPhone = 2131363759;
            
            public const int WorkPhoneLabel = 2131363760;
            
            public const int WorkTimeActivity = 2131363761;
            
            public const int WorkTimeAddedToInvoice = 2131363762;
            
            public const int WorkTimersStillRunningWarning = 2131363763;
            
            public const int WouldYouLikeToCallOrSMS = 2131363764;
            
            public const int WouldYouLikeToPrintDirtyEquipment = 2131363765;
            
            public const int XferCreating = 2131363767;
            
            public const int XferDownloading = 2131363768;
            
            public const int XferImporting = 2131363769;
            
            public const int XXX = 2131363766;
            
            public const int YearRevenue = 2131363770;
            
            public const int Yes = 2131363771;
            
            public const int YouAreAllowedMoreProductsTakePromotionAnyway = 2131363772;
            
            public const int YouCannotAddPhotosFromTheHandheld = 2131363773;
            
            public const int YouCannotDeletePhotosFromTheHandheld = 2131363774;
            
            public const int YouCannotModifyPhotosFromTheHandheld = 2131363775;
            
            public const int YouMustAgreeToAllStatementsBeforeContinuing = 2131363776;
            
            public const int YouMustChooseAValidReturnCode = 2131363777;
            
            public const int YouMustEnterACheckNumberBeforeContinuing = 2131363778;
            
            public const int YouMustEnterYourLoadBeforeVerifying = 2131363779;
            
            public const int YouMustFirstSelectATruck = 2131363780;
            
            public const int YouMustInputBottlesReturned = 2131363781;
            
            public const int ZIP = 2131363782;
            
            public const int _new = 2131363784;
            
            public const int _New = 2131363783;
            
        }
    }
}
#pragma warning restore 1591
