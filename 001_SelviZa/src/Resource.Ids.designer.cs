#pragma warning disable 1591

namespace SelviZa {
    
    
    public partial class Resource {
        
        public partial class Id {
            
            public const int anticlockwise = 2131099654;
            
            public const int ApplianceLayout = 2131099648;
            
            public const int away = 2131099655;
            
            public const int backward = 2131099656;
            
            public const int bar = 2131099657;
            
            public const int bevel = 2131099658;
            
            public const int both = 2131099659;
            
            public const int bottomApplianceLayout = 2131099660;
            
            public const int bottomLayout = 2131099661;
            
            public const int bottomLayout2 = 2131099662;
            
            public const int bottomRegulatorLayout = 2131099663;
            
            public const int bottomTankLayout = 2131099664;
            
            public const int btn120Day = 2131099665;
            
            public const int btn60Day = 2131099666;
            
            public const int btn90Day = 2131099667;
            
            public const int btnAccept = 2131099668;
            
            public const int btnAcceptCapture = 2131099669;
            
            public const int btnAccount = 2131099670;
            
            public const int btnAdd = 2131099672;
            
            public const int btnAddManifold = 2131099673;
            
            public const int btnAdHoc = 2131099671;
            
            public const int btnAfternoon = 2131099674;
            
            public const int btnAlarmCritical = 2131099675;
            
            public const int btnAlarmHigh = 2131099676;
            
            public const int btnAlarmLow = 2131099677;
            
            public const int btnAllFiltered = 2131099678;
            
            public const int btnApplianceAdd = 2131099679;
            
            public const int btnApplianceDelete = 2131099680;
            
            public const int btnApplianceEdit = 2131099681;
            
            public const int btnArea = 2131099682;
            
            public const int btnAssetScanUnload = 2131099683;
            
            public const int btnAssignManifold = 2131099684;
            
            public const int btnAssignMeter = 2131099685;
            
            public const int btnAuthorizePriceChange = 2131099686;
            
            public const int btnAutoSerialNumber = 2131099687;
            
            public const int btnBarcode = 2131099688;
            
            public const int btnBarcodeCancel = 2131099689;
            
            public const int btnBarcodeFlash = 2131099690;
            
            public const int btnBarcodeSpacer = 2131099691;
            
            public const int btnBay1 = 2131099692;
            
            public const int btnBay10 = 2131099693;
            
            public const int btnBay11 = 2131099694;
            
            public const int btnBay12 = 2131099695;
            
            public const int btnBay13 = 2131099696;
            
            public const int btnBay14 = 2131099697;
            
            public const int btnBay15 = 2131099698;
            
            public const int btnBay16 = 2131099699;
            
            public const int btnBay2 = 2131099700;
            
            public const int btnBay3 = 2131099701;
            
            public const int btnBay4 = 2131099702;
            
            public const int btnBay5 = 2131099703;
            
            public const int btnBay6 = 2131099704;
            
            public const int btnBay7 = 2131099705;
            
            public const int btnBay8 = 2131099706;
            
            public const int btnBay9 = 2131099707;
            
            public const int btnBeginningMiles = 2131099708;
            
            public const int btnBeginningReadings = 2131099709;
            
            public const int btnBluetooth = 2131099710;
            
            public const int btnBottom = 2131099711;
            
            public const int btnCamera = 2131099713;
            
            public const int btnCancel = 2131099714;
            
            public const int btnCancelPrinting = 2131099715;
            
            public const int btnCapture = 2131099716;
            
            public const int btnCashCustomer = 2131099717;
            
            public const int btnCCReader = 2131099712;
            
            public const int btnChange = 2131099718;
            
            public const int btnChangeDownloadFrom = 2131099719;
            
            public const int btnChangeDownloadTo = 2131099720;
            
            public const int btnChangeRoute = 2131099721;
            
            public const int btnChecker = 2131099723;
            
            public const int btnCheckerBrokenQuantity = 2131099724;
            
            public const int btnCheckerCheckIn = 2131099725;
            
            public const int btnCheckerCheckOut = 2131099726;
            
            public const int btnCheckerLoad = 2131099727;
            
            public const int btnCheckerQuantity = 2131099728;
            
            public const int btnCheckerUnload = 2131099729;
            
            public const int btnCheckNumber = 2131099722;
            
            public const int btnCityAddress = 2131099730;
            
            public const int btnClear = 2131099731;
            
            public const int btnClearArchives = 2131099732;
            
            public const int btnClearPrinter = 2131099733;
            
            public const int btnComment = 2131099734;
            
            public const int btnComments = 2131099735;
            
            public const int btnCompartments = 2131099736;
            
            public const int btnConfigureRegister = 2131099737;
            
            public const int btnContinue = 2131099738;
            
            public const int btnControlNumber = 2131099739;
            
            public const int btnCopyDatabase = 2131099740;
            
            public const int btnCoupon = 2131099741;
            
            public const int btnCreditCard1 = 2131099742;
            
            public const int btnCreditCardAdd = 2131099743;
            
            public const int btnCreditCardCharge = 2131099744;
            
            public const int btnCreepTest = 2131099745;
            
            public const int btnDatabase = 2131099748;
            
            public const int btnDebugPrint = 2131099749;
            
            public const int btnDefaults = 2131099750;
            
            public const int btnDelete = 2131099751;
            
            public const int btnDeleteDefaultProduct = 2131099752;
            
            public const int btnDeleteInfo = 2131099753;
            
            public const int btnDoorScan = 2131099754;
            
            public const int btnDOT = 2131099746;
            
            public const int btnDownload = 2131099755;
            
            public const int btnDownloadTVQS = 2131099756;
            
            public const int btnDriver = 2131099757;
            
            public const int btnDriverBrokenQuantity = 2131099758;
            
            public const int btnDriverCheckIn = 2131099759;
            
            public const int btnDriverCheckOut = 2131099760;
            
            public const int btnDriverCloseoutReports = 2131099761;
            
            public const int btnDriverLoad = 2131099762;
            
            public const int btnDriverQuantity = 2131099763;
            
            public const int btnDriverUnload = 2131099764;
            
            public const int btnDTR = 2131099747;
            
            public const int btnDunning = 2131099765;
            
            public const int btnEdit = 2131099766;
            
            public const int btnEditLocation = 2131099767;
            
            public const int btnEmailDatabase = 2131099768;
            
            public const int btnEndAndPrint = 2131099769;
            
            public const int btnEndingMileage = 2131099770;
            
            public const int btnEnhancedExchange = 2131099771;
            
            public const int btnEnhancedInstall = 2131099772;
            
            public const int btnEnhancedMovement = 2131099773;
            
            public const int btnEnhancedUninstall = 2131099774;
            
            public const int btnEquipment = 2131099775;
            
            public const int btnEquipmentLoad = 2131099776;
            
            public const int btnEquipmentPart = 2131099777;
            
            public const int btnExchange = 2131099778;
            
            public const int btnFill1 = 2131099779;
            
            public const int btnFill2 = 2131099780;
            
            public const int btnFlowFailedReason = 2131099781;
            
            public const int btnFlowTimeClock = 2131099782;
            
            public const int btnForeceProgramUpdate = 2131099783;
            
            public const int btnForwardSales = 2131099784;
            
            public const int btnGauge = 2131099785;
            
            public const int btnGratis = 2131099786;
            
            public const int btnHalogen = 2131099787;
            
            public const int btnHazmatReport = 2131099788;
            
            public const int btnHelp = 2131099789;
            
            public const int btnHidden1 = 2131099790;
            
            public const int btnHidden2 = 2131099791;
            
            public const int btnHistory = 2131099792;
            
            public const int btnInstall = 2131099793;
            
            public const int btnInstallUpdate = 2131099794;
            
            public const int btnInstructions = 2131099795;
            
            public const int btnInventory = 2131099796;
            
            public const int btnInvoiceReconciliation = 2131099797;
            
            public const int btnKeepFull = 2131099798;
            
            public const int btnKeyboardInput = 2131099799;
            
            public const int btnKeypad = 2131099800;
            
            public const int btnLastStopMileage = 2131099802;
            
            public const int btnLCRNode = 2131099801;
            
            public const int btnLeakTimeClock = 2131099803;
            
            public const int btnList = 2131099804;
            
            public const int btnListOrCode = 2131099805;
            
            public const int btnLoadFilter = 2131099806;
            
            public const int btnLoadInOut = 2131099807;
            
            public const int btnLoadRequest = 2131099808;
            
            public const int btnLoadSheet = 2131099809;
            
            public const int btnLockFailedReason = 2131099810;
            
            public const int btnLockTimeClock = 2131099811;
            
            public const int btnLogin = 2131099812;
            
            public const int btnLogout = 2131099813;
            
            public const int btnMap = 2131099814;
            
            public const int btnMapping = 2131099815;
            
            public const int btnMeter = 2131099816;
            
            public const int btnMeterLevel = 2131099817;
            
            public const int btnMeterPrinter = 2131099818;
            
            public const int btnMorning = 2131099819;
            
            public const int btnName = 2131099821;
            
            public const int btnNavigation = 2131099822;
            
            public const int btnNearMe = 2131099823;
            
            public const int btnNewCustomer = 2131099824;
            
            public const int btnNext = 2131099825;
            
            public const int btnNFC = 2131099820;
            
            public const int btnNo = 2131099826;
            
            public const int btnNotes = 2131099827;
            
            public const int btnOffRoute = 2131099828;
            
            public const int btnOil = 2131099829;
            
            public const int btnOnMyWayHome = 2131099830;
            
            public const int btnOnMyWayHomePlotStops = 2131099831;
            
            public const int btnOnRouteOnly = 2131099832;
            
            public const int btnOptimizeRemainingStops = 2131099833;
            
            public const int btnPackingGroup1 = 2131099835;
            
            public const int btnPackingGroup2 = 2131099836;
            
            public const int btnPackingGroup3 = 2131099837;
            
            public const int btnPAR = 2131099834;
            
            public const int btnPermanentPriceChange = 2131099838;
            
            public const int btnPhone = 2131099839;
            
            public const int btnPhoto1 = 2131099840;
            
            public const int btnPhoto2 = 2131099841;
            
            public const int btnPhoto3 = 2131099842;
            
            public const int btnPhoto4 = 2131099843;
            
            public const int btnPhotos = 2131099844;
            
            public const int btnPreferences = 2131099845;
            
            public const int btnPresetGallons = 2131099846;
            
            public const int btnPresetPayment = 2131099847;
            
            public const int btnPressureTimeClock = 2131099848;
            
            public const int btnPrevious = 2131099849;
            
            public const int btnPrint = 2131099850;
            
            public const int btnPrinter = 2131099857;
            
            public const int btnPrintLCRIIReconciliation = 2131099851;
            
            public const int btnPrintPicklist = 2131099852;
            
            public const int btnPrintTest = 2131099853;
            
            public const int btnPrintTicketNo = 2131099854;
            
            public const int btnPrintTicketSkip = 2131099855;
            
            public const int btnPrintTicketYes = 2131099856;
            
            public const int btnProductionBatch = 2131099858;
            
            public const int btnPromo = 2131099859;
            
            public const int btnPromptToCaptureReading = 2131099860;
            
            public const int btnPropaneInspection = 2131099861;
            
            public const int btnPullTruck = 2131099862;
            
            public const int btnPumpOut = 2131099863;
            
            public const int btnReadMeter = 2131099866;
            
            public const int btnReceive = 2131099867;
            
            public const int btnReceiveAll = 2131099868;
            
            public const int btnReconnect = 2131099869;
            
            public const int btnRedownloadUpdate = 2131099870;
            
            public const int btnRefresh = 2131099871;
            
            public const int btnRefreshProvider = 2131099872;
            
            public const int btnRegulatorAdd = 2131099873;
            
            public const int btnRegulatorDelete = 2131099874;
            
            public const int btnRegulatorEdit = 2131099875;
            
            public const int btnReject = 2131099876;
            
            public const int btnRejectOrder = 2131099877;
            
            public const int btnReload = 2131099878;
            
            public const int btnReloadMileage = 2131099879;
            
            public const int btnRemoveManifold = 2131099880;
            
            public const int btnRemoveMeter = 2131099881;
            
            public const int btnRemoveRents = 2131099882;
            
            public const int btnReply = 2131099883;
            
            public const int btnReprint = 2131099884;
            
            public const int btnReprintOrder = 2131099885;
            
            public const int btnReprintPropaneInspection = 2131099886;
            
            public const int btnReRoute = 2131099865;
            
            public const int btnReturns = 2131099887;
            
            public const int btnRMLive = 2131099864;
            
            public const int btnRouteInput = 2131099888;
            
            public const int btnSales1 = 2131099889;
            
            public const int btnSales10 = 2131099890;
            
            public const int btnSales11 = 2131099891;
            
            public const int btnSales12 = 2131099892;
            
            public const int btnSales13 = 2131099893;
            
            public const int btnSales14 = 2131099894;
            
            public const int btnSales15 = 2131099895;
            
            public const int btnSales2 = 2131099896;
            
            public const int btnSales3 = 2131099897;
            
            public const int btnSales4 = 2131099898;
            
            public const int btnSales5 = 2131099899;
            
            public const int btnSales6 = 2131099900;
            
            public const int btnSales7 = 2131099901;
            
            public const int btnSales8 = 2131099902;
            
            public const int btnSales9 = 2131099903;
            
            public const int btnSalesDetail = 2131099904;
            
            public const int btnSalesNotes = 2131099905;
            
            public const int btnSave = 2131099906;
            
            public const int btnSaveMore = 2131099907;
            
            public const int btnScale = 2131099908;
            
            public const int btnScan = 2131099909;
            
            public const int btnSearch = 2131099910;
            
            public const int btnSelectAll = 2131099911;
            
            public const int btnSend = 2131099912;
            
            public const int btnSendLoad = 2131099913;
            
            public const int btnSendMessage = 2131099914;
            
            public const int btnSequence = 2131099915;
            
            public const int btnService = 2131099916;
            
            public const int btnServiceOffRoute = 2131099917;
            
            public const int btnSettlementPlus = 2131099918;
            
            public const int btnSettlementSummary = 2131099919;
            
            public const int btnShoppingCart = 2131099920;
            
            public const int btnShortTestPrint = 2131099921;
            
            public const int btnShowAll = 2131099922;
            
            public const int btnSkip = 2131099923;
            
            public const int btnSkipRemainingStops = 2131099924;
            
            public const int btnSpaceFiller = 2131099925;
            
            public const int btnSpacer = 2131099926;
            
            public const int btnSpecialOrder = 2131099927;
            
            public const int btnSpecialRequest = 2131099928;
            
            public const int btnStartDownload = 2131099929;
            
            public const int btnStartPump = 2131099930;
            
            public const int btnStopPump = 2131099931;
            
            public const int btnSubtract = 2131099932;
            
            public const int btnSurvey = 2131099933;
            
            public const int btnTakeInventory = 2131099934;
            
            public const int btnTank1 = 2131099935;
            
            public const int btnTank2 = 2131099936;
            
            public const int btnTank3 = 2131099937;
            
            public const int btnTank4 = 2131099938;
            
            public const int btnTank5 = 2131099939;
            
            public const int btnTank6 = 2131099940;
            
            public const int btnTankAdd = 2131099941;
            
            public const int btnTankDelete = 2131099942;
            
            public const int btnTankEdit = 2131099943;
            
            public const int btnTimer = 2131099944;
            
            public const int btnToggle = 2131099945;
            
            public const int btnTop = 2131099946;
            
            public const int btnTrailer = 2131099947;
            
            public const int btnTransfer = 2131099948;
            
            public const int btnTransferAction = 2131099949;
            
            public const int btnTransferDatabase = 2131099950;
            
            public const int btnTransferOptions = 2131099951;
            
            public const int btnTransferParameters = 2131099952;
            
            public const int btnTruck = 2131099953;
            
            public const int btnTruckNumber = 2131099954;
            
            public const int btnTruckStatus = 2131099955;
            
            public const int btnUninstall = 2131099956;
            
            public const int btnUnlock = 2131099957;
            
            public const int btnUpload = 2131099958;
            
            public const int btnUpload1 = 2131099959;
            
            public const int btnUpload2 = 2131099960;
            
            public const int btnUpload3 = 2131099961;
            
            public const int btnUpload4 = 2131099962;
            
            public const int btnUpload5 = 2131099963;
            
            public const int btnUploadAndDownload = 2131099964;
            
            public const int btnUtilities = 2131099965;
            
            public const int btnVehicleInspection = 2131099966;
            
            public const int btnVerifyCheckIn = 2131099967;
            
            public const int btnVerifyCheckOut = 2131099968;
            
            public const int btnVerifyLoad = 2131099969;
            
            public const int btnVerifyUnload = 2131099970;
            
            public const int btnView = 2131099971;
            
            public const int btnViewAllStopsOnMap = 2131099972;
            
            public const int btnViewAllTrucksOnMap = 2131099973;
            
            public const int btnViewBay = 2131099974;
            
            public const int btnViewInvoices = 2131099975;
            
            public const int btnViewMap = 2131099976;
            
            public const int btnViewRemainingStops = 2131099977;
            
            public const int btnWarehouse = 2131099978;
            
            public const int btnWater = 2131099979;
            
            public const int btnWorkTime = 2131099980;
            
            public const int btnYes = 2131099981;
            
            public const int butt = 2131099982;
            
            public const int buttonBar = 2131099983;
            
            public const int capture_view = 2131099984;
            
            public const int chkAdded = 2131099985;
            
            public const int chkAppliances = 2131099986;
            
            public const int chkBFL = 2131099987;
            
            public const int chkBillingAlways = 2131099988;
            
            public const int chkBillingSendNow = 2131099989;
            
            public const int chkChangeDownloadDate = 2131099990;
            
            public const int chkChargeNow = 2131099991;
            
            public const int chkCompletedCheck = 2131099992;
            
            public const int chkCyclesRead = 2131099993;
            
            public const int chkElectric = 2131099994;
            
            public const int chkEmergency = 2131099995;
            
            public const int chkForeignLiquids = 2131099997;
            
            public const int chkForHeating = 2131099996;
            
            public const int chkImportantSafteyInfo = 2131099998;
            
            public const int chkInformation = 2131099999;
            
            public const int chkInvoiceNumber = 2131100000;
            
            public const int chkManualShutoff = 2131100001;
            
            public const int chkNode1 = 2131100003;
            
            public const int chkNode250 = 2131100004;
            
            public const int chkNoLoad = 2131100002;
            
            public const int chkOdor = 2131100005;
            
            public const int chkOdorDetected = 2131100006;
            
            public const int chkOdorTest = 2131100007;
            
            public const int chkParticulates = 2131100008;
            
            public const int chkRB = 2131100009;
            
            public const int chkRouteAlways = 2131100010;
            
            public const int chkRouteSendNow = 2131100011;
            
            public const int chkSafteyInfo = 2131100012;
            
            public const int chkSelected = 2131100013;
            
            public const int chkUsagePercent = 2131100014;
            
            public const int chkUseSSL = 2131100015;
            
            public const int chkVented = 2131100016;
            
            public const int circle = 2131100017;
            
            public const int clockwise = 2131100018;
            
            public const int Connection = 2131099649;
            
            public const int contentFrame = 2131100019;
            
            public const int diamond = 2131100020;
            
            public const int eightCrossEightDotMatrix = 2131100021;
            
            public const int eightsegment = 2131100022;
            
            public const int end = 2131100023;
            
            public const int far = 2131100024;
            
            public const int fill = 2131100025;
            
            public const int fill_and_stroke = 2131100026;
            
            public const int flStopImage = 2131100027;
            
            public const int forward = 2131100028;
            
            public const int fourteensegment = 2131100029;
            
            public const int gauge = 2131100030;
            
            public const int gaugeBottom = 2131100031;
            
            public const int gaugeBottomLeft = 2131100032;
            
            public const int gaugeBottomRight = 2131100033;
            
            public const int gaugeCenter = 2131100034;
            
            public const int gaugeCustom = 2131100035;
            
            public const int gaugeHorizontalHeaderCenter = 2131100036;
            
            public const int gaugeHorizontalHeaderEnd = 2131100037;
            
            public const int gaugeHorizontalHeaderStart = 2131100038;
            
            public const int gaugeLeft = 2131100039;
            
            public const int gaugeRight = 2131100040;
            
            public const int gaugeTop = 2131100041;
            
            public const int gaugeTopLeft = 2131100042;
            
            public const int gaugeTopRight = 2131100043;
            
            public const int gaugeVerticalHeaderCenter = 2131100044;
            
            public const int gaugeVerticalHeaderEnd = 2131100045;
            
            public const int gaugeVerticalHeaderStart = 2131100046;
            
            public const int horizontal = 2131100047;
            
            public const int image = 2131100048;
            
            public const int imageButton1 = 2131100049;
            
            public const int imageButton3 = 2131100050;
            
            public const int imgNotes = 2131100051;
            
            public const int imgStopImage = 2131100052;
            
            public const int imgTankLevel = 2131100053;
            
            public const int invertedTriangle = 2131100054;
            
            public const int ivBinLocationSort = 2131100055;
            
            public const int ivEquipmentTypeSort = 2131100056;
            
            public const int ivPhoto = 2131100057;
            
            public const int ivSerialNumbereSort = 2131100058;
            
            public const int layBatch = 2131100059;
            
            public const int layBatchQuantities = 2131100060;
            
            public const int layBatchValidation = 2131100061;
            
            public const int layCredentials = 2131100062;
            
            public const int layCustomerEquipment = 2131100063;
            
            public const int layInvoiceDetail = 2131100067;
            
            public const int layInvoiceHeader = 2131100068;
            
            public const int layIQControl1 = 2131100064;
            
            public const int layIQControl2 = 2131100065;
            
            public const int layIQControl3 = 2131100066;
            
            public const int layLastFiveDeliveries1 = 2131100069;
            
            public const int layLastFiveDeliveries2 = 2131100070;
            
            public const int layLastFiveDeliveriesHeader = 2131100071;
            
            public const int layMUP1 = 2131100072;
            
            public const int layMUP2 = 2131100073;
            
            public const int layoutCountToday = 2131100088;
            
            public const int layoutFreeCycles = 2131100089;
            
            public const int layoutHiddenButtons = 2131100090;
            
            public const int layoutLastCount = 2131100091;
            
            public const int layoutNetCycles = 2131100092;
            
            public const int layoutOverage = 2131100093;
            
            public const int layoutTotalCycles = 2131100094;
            
            public const int layPayment = 2131100074;
            
            public const int layProduct = 2131100075;
            
            public const int layProductLoad = 2131100076;
            
            public const int layRentLine1 = 2131100077;
            
            public const int layRentLine2 = 2131100078;
            
            public const int layRentLine3 = 2131100079;
            
            public const int layRentLine3_2 = 2131100080;
            
            public const int layRentLine4 = 2131100081;
            
            public const int layRentLine4_2 = 2131100082;
            
            public const int layRentLine5 = 2131100083;
            
            public const int layRentLine5_2 = 2131100084;
            
            public const int layWorkTimeData = 2131100085;
            
            public const int layWorkTimeDetails = 2131100086;
            
            public const int layWorkTimeEntry = 2131100087;
            
            public const int lblAccountAndStopNumber = 2131100095;
            
            public const int lblAccountBalance = 2131100096;
            
            public const int lblAccountHeader = 2131100097;
            
            public const int lblAccountNumber = 2131100098;
            
            public const int lblAction = 2131100099;
            
            public const int lblActiveLease = 2131100100;
            
            public const int lblAddDetail = 2131100101;
            
            public const int lblAddHeader = 2131100102;
            
            public const int lblAddress = 2131100103;
            
            public const int lblAddress1 = 2131100104;
            
            public const int lblAddress2 = 2131100105;
            
            public const int lblAddress3 = 2131100106;
            
            public const int lblAlertMessage = 2131100107;
            
            public const int lblAlreadyServiced = 2131100108;
            
            public const int lblAlternativeServerAddress = 2131100109;
            
            public const int lblAmount = 2131100110;
            
            public const int lblAmountHeader = 2131100111;
            
            public const int lblApplianceManufacturer = 2131100112;
            
            public const int lblAppliances = 2131100115;
            
            public const int lblApplianceType = 2131100113;
            
            public const int lblApplianceVented = 2131100114;
            
            public const int lblApplied = 2131100116;
            
            public const int lblAppliedTotal = 2131100117;
            
            public const int lblArea = 2131100118;
            
            public const int lblAtSymbol = 2131100119;
            
            public const int lblAvailable = 2131100120;
            
            public const int lblAvailable2 = 2131100121;
            
            public const int lblAvailableBatchNumber = 2131100122;
            
            public const int lblAvailableQuantity = 2131100123;
            
            public const int lblAvailableQuantityAvailable = 2131100124;
            
            public const int lblAvailableTanks = 2131100125;
            
            public const int lblBalance = 2131100127;
            
            public const int lblBatch = 2131100128;
            
            public const int lblBatchNumber = 2131100129;
            
            public const int lblBatchProduct = 2131100130;
            
            public const int lblBatchQuantity = 2131100131;
            
            public const int lblBayNumber = 2131100132;
            
            public const int lblBays = 2131100133;
            
            public const int lblBeginningMiles = 2131100134;
            
            public const int lblBeginningPercentage = 2131100135;
            
            public const int lblBeginningPercentageValue = 2131100136;
            
            public const int lblBeginningReadings = 2131100137;
            
            public const int lblBillCard = 2131100138;
            
            public const int lblBinLocation = 2131100139;
            
            public const int lblBlank = 2131100140;
            
            public const int lblBottom = 2131100141;
            
            public const int lblBSW = 2131100126;
            
            public const int lblBytesSent = 2131100142;
            
            public const int lblBytesSentValue = 2131100143;
            
            public const int lblCapacity = 2131100146;
            
            public const int lblCardCVV = 2131100147;
            
            public const int lblCardHolder = 2131100148;
            
            public const int lblCardHolderFirst = 2131100149;
            
            public const int lblCardHolderLast = 2131100150;
            
            public const int lblCardNumber = 2131100151;
            
            public const int lblCardZip = 2131100152;
            
            public const int lblCarryOverDetail = 2131100153;
            
            public const int lblCarryOverHeader = 2131100154;
            
            public const int lblCashReceived = 2131100155;
            
            public const int lblChange = 2131100156;
            
            public const int lblCharged = 2131100159;
            
            public const int lblChargeTotal = 2131100157;
            
            public const int lblChargeTotalValue = 2131100158;
            
            public const int lblCheckedInDetail = 2131100161;
            
            public const int lblCheckedInHeader = 2131100162;
            
            public const int lblCheckedOutDetail = 2131100163;
            
            public const int lblCheckedOutHeader = 2131100164;
            
            public const int lblCheckerBrokenQuantity = 2131100165;
            
            public const int lblCheckerQuantity = 2131100166;
            
            public const int lblCheckNumber = 2131100160;
            
            public const int lblChooseLocation = 2131100167;
            
            public const int lblCity = 2131100168;
            
            public const int lblCityStateZIP = 2131100169;
            
            public const int lblClosed = 2131100170;
            
            public const int lblCOD = 2131100144;
            
            public const int lblCode = 2131100171;
            
            public const int lblCode2 = 2131100172;
            
            public const int lblCodeSecondary = 2131100173;
            
            public const int lblCodeStandard = 2131100174;
            
            public const int lblCODROA = 2131100145;
            
            public const int lblColumn1 = 2131100175;
            
            public const int lblColumn2 = 2131100176;
            
            public const int lblComment = 2131100177;
            
            public const int lblCompany = 2131100178;
            
            public const int lblCompartments = 2131100179;
            
            public const int lblConfirm = 2131100180;
            
            public const int lblConnectionStatus = 2131100181;
            
            public const int lblControlNumber = 2131100182;
            
            public const int lblCountry = 2131100184;
            
            public const int lblCountToday = 2131100183;
            
            public const int lblCreditButton = 2131100185;
            
            public const int lblCurrentLocation = 2131100186;
            
            public const int lblCurrentQty = 2131100187;
            
            public const int lblCurrentSetting = 2131100188;
            
            public const int lblCustomerName = 2131100189;
            
            public const int lblCustomerOwned = 2131100190;
            
            public const int lblCustomersLocation = 2131100192;
            
            public const int lblCustomerSurveys = 2131100191;
            
            public const int lblCylinderProduct = 2131100193;
            
            public const int lblCylinderQuantity = 2131100194;
            
            public const int lblDamaged = 2131100195;
            
            public const int lblDamagedCurrentQty = 2131100196;
            
            public const int lblDamagedTotal = 2131100197;
            
            public const int lblDate = 2131100198;
            
            public const int lblDateTime = 2131100199;
            
            public const int lblDay = 2131100200;
            
            public const int lblDefaultProducts = 2131100201;
            
            public const int lblDeliveries = 2131100202;
            
            public const int lblDeliveryAddress1 = 2131100203;
            
            public const int lblDeliveryAddress2 = 2131100204;
            
            public const int lblDeliveryAddress3 = 2131100205;
            
            public const int lblDeliveryName = 2131100206;
            
            public const int lblDeliveryOrderInformation = 2131100207;
            
            public const int lblDeposit = 2131100208;
            
            public const int lblDepositAndOnHand = 2131100209;
            
            public const int lblDeposits = 2131100210;
            
            public const int lblDescription = 2131100211;
            
            public const int lblDescription2 = 2131100212;
            
            public const int lblDeviceAddress = 2131100213;
            
            public const int lblDeviceName = 2131100214;
            
            public const int lblDeviceOther = 2131100215;
            
            public const int lblDiscount = 2131100216;
            
            public const int lblDiscountAmount = 2131100217;
            
            public const int lblDistance = 2131100218;
            
            public const int lblDownloadText = 2131100219;
            
            public const int lblDrag = 2131100220;
            
            public const int lblDriver = 2131100221;
            
            public const int lblDriverBrokenQuantity = 2131100222;
            
            public const int lblDriverName = 2131100223;
            
            public const int lblDriverQuantity = 2131100224;
            
            public const int lblEmail = 2131100225;
            
            public const int lblEnd = 2131100226;
            
            public const int lblEndingMileage = 2131100230;
            
            public const int lblEndingPercentage = 2131100231;
            
            public const int lblEndOfDayDetail = 2131100227;
            
            public const int lblEndOfDayHeader = 2131100228;
            
            public const int lblEndTime = 2131100229;
            
            public const int lblEquipment = 2131100232;
            
            public const int lblEquipmentDescription = 2131100233;
            
            public const int lblEquipmentFault = 2131100234;
            
            public const int lblEquipmentModel = 2131100235;
            
            public const int lblEquipmentModelValue = 2131100236;
            
            public const int lblEquipmentService = 2131100237;
            
            public const int lblEquipmentServiceCode = 2131100238;
            
            public const int lblEquipmentStyle = 2131100239;
            
            public const int lblEquipmentStyleValue = 2131100240;
            
            public const int lblEquipmentType = 2131100241;
            
            public const int lblEquipmentTypeStyle = 2131100242;
            
            public const int lblEquipmentTypeValue = 2131100243;
            
            public const int lblExpirationDate = 2131100245;
            
            public const int lblExpMonth = 2131100244;
            
            public const int lblFactoryDamaged = 2131100246;
            
            public const int lblFactoryDamagedDetail = 2131100247;
            
            public const int lblFaultCode = 2131100248;
            
            public const int lblFaultDescription = 2131100249;
            
            public const int lblFeeAmount = 2131100250;
            
            public const int lblFeeAmountValue = 2131100251;
            
            public const int lblFileName = 2131100252;
            
            public const int lblFileNameValue = 2131100253;
            
            public const int lblFileSize = 2131100254;
            
            public const int lblFileSizeValue = 2131100255;
            
            public const int lblFinal = 2131100256;
            
            public const int lblForm = 2131100257;
            
            public const int lblFreeCycles = 2131100258;
            
            public const int lblFrom = 2131100259;
            
            public const int lblFutureDate = 2131100260;
            
            public const int lblGenCode = 2131100262;
            
            public const int lblGPS = 2131100261;
            
            public const int lblGross = 2131100263;
            
            public const int lblGroup = 2131100264;
            
            public const int lblHeader1 = 2131100265;
            
            public const int lblHeader2 = 2131100266;
            
            public const int lblHeaderAccountNumber = 2131100267;
            
            public const int lblHeaderStop = 2131100268;
            
            public const int lblHourly = 2131100269;
            
            public const int lblHours = 2131100270;
            
            public const int lblID = 2131100271;
            
            public const int lblInstalled = 2131100272;
            
            public const int lblInstalledDate = 2131100273;
            
            public const int lblInstructions = 2131100274;
            
            public const int lblInventoryInvormation = 2131100275;
            
            public const int lblInvoiceAmount = 2131100276;
            
            public const int lblInvoiceAmounts = 2131100277;
            
            public const int lblInvoiceDate = 2131100278;
            
            public const int lblInvoiceDate2 = 2131100279;
            
            public const int lblInvoiceDetailDescription = 2131100280;
            
            public const int lblInvoiceDetailPrice = 2131100281;
            
            public const int lblInvoiceDetailQty = 2131100282;
            
            public const int lblInvoiceNumber = 2131100283;
            
            public const int lblInvoicePaymentAmount = 2131100284;
            
            public const int lblInvoicePaymentType = 2131100285;
            
            public const int lblInvoiceRequired = 2131100286;
            
            public const int lblInvoiceTotal = 2131100287;
            
            public const int lblInvoiceTotalAmount = 2131100288;
            
            public const int lblInvoiceTotalLabel = 2131100289;
            
            public const int lblKey = 2131100290;
            
            public const int lblLabel = 2131100293;
            
            public const int lblLastCount = 2131100294;
            
            public const int lblLastDeliveryDate = 2131100295;
            
            public const int lblLastFiveDeliveriesDate1 = 2131100296;
            
            public const int lblLastFiveDeliveriesDate2 = 2131100297;
            
            public const int lblLastFiveDeliveriesDate3 = 2131100298;
            
            public const int lblLastFiveDeliveriesDate4 = 2131100299;
            
            public const int lblLastFiveDeliveriesDate5 = 2131100300;
            
            public const int lblLastFiveDeliveriesHeader = 2131100301;
            
            public const int lblLastFiveDeliveriesQuantity1 = 2131100302;
            
            public const int lblLastFiveDeliveriesQuantity2 = 2131100303;
            
            public const int lblLastFiveDeliveriesQuantity3 = 2131100304;
            
            public const int lblLastFiveDeliveriesQuantity4 = 2131100305;
            
            public const int lblLastFiveDeliveriesQuantity5 = 2131100306;
            
            public const int lblLastFiveItems = 2131100307;
            
            public const int lblLastRentDate = 2131100308;
            
            public const int lblLastStopMileage = 2131100309;
            
            public const int lblLatitude = 2131100310;
            
            public const int lblLCRII = 2131100291;
            
            public const int lblLCRIIStatus = 2131100292;
            
            public const int lblLevel = 2131100311;
            
            public const int lblLicense = 2131100312;
            
            public const int lblLineTotal = 2131100313;
            
            public const int lblLoadDate = 2131100314;
            
            public const int lblLoadedTotal = 2131100316;
            
            public const int lblLoadOrder = 2131100315;
            
            public const int lblLocalIP = 2131100317;
            
            public const int lblLocalIPValue = 2131100318;
            
            public const int lblLocation = 2131100319;
            
            public const int lblLog = 2131100320;
            
            public const int lblLongitude = 2131100321;
            
            public const int lblMajorAccount = 2131100322;
            
            public const int lblMakeRoute = 2131100323;
            
            public const int lblManifold = 2131100324;
            
            public const int lblManufacturedYear = 2131100325;
            
            public const int lblManufacturer = 2131100326;
            
            public const int lblMaxAllowed = 2131100327;
            
            public const int lblMessageBox = 2131100328;
            
            public const int lblMessageEmployee = 2131100329;
            
            public const int lblMessageText = 2131100330;
            
            public const int lblMessageTime = 2131100331;
            
            public const int lblMeterTransfer = 2131100332;
            
            public const int lblMileage = 2131100333;
            
            public const int lblMiscellaneousItems = 2131100334;
            
            public const int lblModel = 2131100335;
            
            public const int lblModleNumber = 2131100336;
            
            public const int lblMonitor = 2131100337;
            
            public const int lblMultiplierWarning = 2131100338;
            
            public const int lblName = 2131100339;
            
            public const int lblNameHeader = 2131100340;
            
            public const int lblNet = 2131100341;
            
            public const int lblNetCycles = 2131100342;
            
            public const int lblNewDevies = 2131100343;
            
            public const int lblNewPAR = 2131100344;
            
            public const int lblNewVariance = 2131100345;
            
            public const int lblNewVarianceDetail = 2131100346;
            
            public const int lblNotice = 2131100347;
            
            public const int lblNumberOfCopiesToPrint = 2131100348;
            
            public const int lblOnHand = 2131100349;
            
            public const int lblOnRoute = 2131100350;
            
            public const int lblOnTruck = 2131100351;
            
            public const int lblOpenAmount = 2131100352;
            
            public const int lblOpenHours = 2131100353;
            
            public const int lblOpenInvoiceTotal = 2131100354;
            
            public const int lblOpenInvoiceTotalAmount = 2131100355;
            
            public const int lblOrderPhoneNumber = 2131100356;
            
            public const int lblOrderQuantity = 2131100357;
            
            public const int lblOriginalPAR = 2131100358;
            
            public const int lblOther = 2131100359;
            
            public const int lblOverage = 2131100360;
            
            public const int lblPackingGroup = 2131100361;
            
            public const int lblPairedDevices = 2131100362;
            
            public const int lblPallet = 2131100363;
            
            public const int lblPalletQuantity = 2131100364;
            
            public const int lblPallets = 2131100365;
            
            public const int lblPassedFailed = 2131100366;
            
            public const int lblPassword = 2131100367;
            
            public const int lblPayAmount = 2131100368;
            
            public const int lblPayDate = 2131100369;
            
            public const int lblPaymentAmount = 2131100370;
            
            public const int lblPayments = 2131100374;
            
            public const int lblPaymentTotal = 2131100371;
            
            public const int lblPaymentTotalAmount = 2131100372;
            
            public const int lblPaymentTotalLabel = 2131100373;
            
            public const int lblPercentFull = 2131100375;
            
            public const int lblPhone = 2131100376;
            
            public const int lblPhoneNumber = 2131100377;
            
            public const int lblPortNumber = 2131100378;
            
            public const int lblPresets = 2131100379;
            
            public const int lblPreviousPrice = 2131100380;
            
            public const int lblPreviousQuantity = 2131100381;
            
            public const int lblPrice = 2131100382;
            
            public const int lblPrinter = 2131100383;
            
            public const int lblPrinterStatus = 2131100384;
            
            public const int lblPrintingMessage = 2131100385;
            
            public const int lblProduct = 2131100386;
            
            public const int lblProductBatch = 2131100387;
            
            public const int lblProductCode = 2131100388;
            
            public const int lblProductDescription = 2131100389;
            
            public const int lblProductDescription1 = 2131100390;
            
            public const int lblProductDescription1_2 = 2131100391;
            
            public const int lblProductDescription2 = 2131100392;
            
            public const int lblProductDescription2_2 = 2131100393;
            
            public const int lblProductDescription3 = 2131100394;
            
            public const int lblProductDescription3_2 = 2131100395;
            
            public const int lblProductGroupDescription = 2131100396;
            
            public const int lblProductHeader = 2131100397;
            
            public const int lblProductionBatch = 2131100406;
            
            public const int lblProductReturnedDetail = 2131100398;
            
            public const int lblProductReturnedHeader = 2131100399;
            
            public const int lblProductSoldDetail = 2131100400;
            
            public const int lblProductSoldHeader = 2131100401;
            
            public const int lblProductUsedDetail = 2131100402;
            
            public const int lblProductUsedHeader = 2131100403;
            
            public const int lblProductVarianceDetail = 2131100404;
            
            public const int lblProductVarianceHeader = 2131100405;
            
            public const int lblPromiseTime = 2131100407;
            
            public const int lblPromotionDescription = 2131100408;
            
            public const int lblPurchaseOrderNumber = 2131100409;
            
            public const int lblQty = 2131100410;
            
            public const int lblQualifiedQuantity = 2131100411;
            
            public const int lblQuantity = 2131100412;
            
            public const int lblQuantityAvailable = 2131100413;
            
            public const int lblQuantityBatches = 2131100414;
            
            public const int lblQuantityLoaded = 2131100415;
            
            public const int lblQuantityTotal = 2131100416;
            
            public const int lblQuantityUsed = 2131100417;
            
            public const int lblQuantityValue = 2131100418;
            
            public const int lblRate = 2131100419;
            
            public const int lblReaderStatus = 2131100420;
            
            public const int lblReceived = 2131100421;
            
            public const int lblRegion = 2131100422;
            
            public const int lblRegulatorModel = 2131100423;
            
            public const int lblRegulators = 2131100426;
            
            public const int lblRegulatorSerialNumber = 2131100424;
            
            public const int lblRegulatorType = 2131100425;
            
            public const int lblReloadMileage = 2131100427;
            
            public const int lblRemaining = 2131100428;
            
            public const int lblRemainingPAR = 2131100429;
            
            public const int lblRemainingValue = 2131100430;
            
            public const int lblRentalRate1 = 2131100431;
            
            public const int lblRentalRate1_2 = 2131100432;
            
            public const int lblRentalRate2 = 2131100433;
            
            public const int lblRentalRate2_2 = 2131100434;
            
            public const int lblRentalRate3 = 2131100435;
            
            public const int lblRentalRate3_2 = 2131100436;
            
            public const int lblRents = 2131100437;
            
            public const int lblReplacementBags = 2131100438;
            
            public const int lblReplacementQuantity = 2131100439;
            
            public const int lblReportTitle = 2131100440;
            
            public const int lblReturnDetail = 2131100441;
            
            public const int lblReturned = 2131100443;
            
            public const int lblReturnedProduct = 2131100444;
            
            public const int lblReturnHeader = 2131100442;
            
            public const int lblRoute = 2131100445;
            
            public const int lblRouteCodeTitle = 2131100446;
            
            public const int lblRouteDate = 2131100447;
            
            public const int lblSaleNumber = 2131100448;
            
            public const int lblSaleNumberValue = 2131100449;
            
            public const int lblSalesTax = 2131100450;
            
            public const int lblSalesTotal = 2131100451;
            
            public const int lblSalesTotalValue = 2131100452;
            
            public const int lblScaleTicket = 2131100453;
            
            public const int lblScheduledStopID = 2131100456;
            
            public const int lblScheduleSpacer1 = 2131100454;
            
            public const int lblScheduleSpacer2 = 2131100455;
            
            public const int lblSearchFilter = 2131100457;
            
            public const int lblSelected = 2131100459;
            
            public const int lblSelectLoadOrder = 2131100458;
            
            public const int lblSeq = 2131100460;
            
            public const int lblSeqHeader = 2131100461;
            
            public const int lblSequence = 2131100462;
            
            public const int lblSequenceNumber = 2131100463;
            
            public const int lblSerialNumber = 2131100464;
            
            public const int lblSerialNumberValue = 2131100465;
            
            public const int lblServerAddress = 2131100466;
            
            public const int lblServerIP = 2131100467;
            
            public const int lblServerIPValue = 2131100468;
            
            public const int lblService = 2131100469;
            
            public const int lblServiceCode = 2131100470;
            
            public const int lblServiceDay = 2131100471;
            
            public const int lblServiceDescription = 2131100472;
            
            public const int lblShiftFinish = 2131100473;
            
            public const int lblShiftGross = 2131100474;
            
            public const int lblShiftNet = 2131100475;
            
            public const int lblShiftStart = 2131100476;
            
            public const int lblShortDescription = 2131100477;
            
            public const int lblSoldDetail = 2131100478;
            
            public const int lblSoldHeader = 2131100479;
            
            public const int lblSpacer = 2131100480;
            
            public const int lblSpacer1 = 2131100481;
            
            public const int lblSpacer4 = 2131100482;
            
            public const int lblSpacer5 = 2131100483;
            
            public const int lblSpecialOrders = 2131100484;
            
            public const int lblStart = 2131100485;
            
            public const int lblStartingMileage = 2131100488;
            
            public const int lblStartQty = 2131100486;
            
            public const int lblStartTime = 2131100487;
            
            public const int lblState = 2131100489;
            
            public const int lblStatus = 2131100490;
            
            public const int lblStopInfo = 2131100491;
            
            public const int lblStopMileage = 2131100492;
            
            public const int lblStopNumber = 2131100493;
            
            public const int lblSubArea = 2131100494;
            
            public const int lblSubItemData = 2131100495;
            
            public const int lblSurveyFilter = 2131100496;
            
            public const int lblSurveys = 2131100497;
            
            public const int lblSwitch = 2131100498;
            
            public const int lblSwitchPosition = 2131100499;
            
            public const int lblTank = 2131100500;
            
            public const int lblTankDistance = 2131100501;
            
            public const int lblTankManufacturer = 2131100502;
            
            public const int lblTanks = 2131100504;
            
            public const int lblTanks1 = 2131100505;
            
            public const int lblTanks2 = 2131100506;
            
            public const int lblTanks3 = 2131100507;
            
            public const int lblTankSerialNumber = 2131100503;
            
            public const int lblTare = 2131100508;
            
            public const int lblTaxLabel = 2131100509;
            
            public const int lblTaxRateA = 2131100510;
            
            public const int lblTaxRateB = 2131100511;
            
            public const int lblTaxRateC = 2131100512;
            
            public const int lblTaxRateD = 2131100513;
            
            public const int lblTemplates = 2131100514;
            
            public const int lblTenant = 2131100515;
            
            public const int lblText = 2131100516;
            
            public const int lblTicketNumber = 2131100517;
            
            public const int lblTimerStatus = 2131100519;
            
            public const int lblTimeToDownload = 2131100518;
            
            public const int lblTitle = 2131100520;
            
            public const int lblTitle2 = 2131100521;
            
            public const int lblTo = 2131100522;
            
            public const int lblTodaysDate = 2131100523;
            
            public const int lblTop = 2131100524;
            
            public const int lblTotal = 2131100525;
            
            public const int lblTotalCycles = 2131100526;
            
            public const int lblTotalDescription = 2131100527;
            
            public const int lblTotalGross = 2131100528;
            
            public const int lblTotalHours = 2131100529;
            
            public const int lblTotalNet = 2131100530;
            
            public const int lblTotalQty = 2131100531;
            
            public const int lblTotalQuantity = 2131100532;
            
            public const int lblTotalRents = 2131100533;
            
            public const int lblTotalSales = 2131100534;
            
            public const int lblTrailer = 2131100535;
            
            public const int lblTruck = 2131100536;
            
            public const int lblTruckInventory = 2131100537;
            
            public const int lblTruckNumber = 2131100538;
            
            public const int lblTruckQty = 2131100539;
            
            public const int lblTruckQuantity = 2131100540;
            
            public const int lblType = 2131100541;
            
            public const int lblUnitDetail = 2131100542;
            
            public const int lblUnitHeader = 2131100543;
            
            public const int lblUnits = 2131100544;
            
            public const int lblUnits2 = 2131100545;
            
            public const int lblUsedBatchNumber = 2131100546;
            
            public const int lblUsedQuantity = 2131100547;
            
            public const int lblUser = 2131100548;
            
            public const int lblVariance = 2131100549;
            
            public const int lblVented = 2131100550;
            
            public const int lblVerifiedIn = 2131100551;
            
            public const int lblVerifiedOut = 2131100552;
            
            public const int lblVersion = 2131100553;
            
            public const int lblViewDriver = 2131100554;
            
            public const int lblViewRoute = 2131100555;
            
            public const int lblViewRouteDateLabel = 2131100556;
            
            public const int lblViewTodaysDateLabel = 2131100557;
            
            public const int lblVolume = 2131100558;
            
            public const int lblVolumeGauge = 2131100559;
            
            public const int lblVolumeMeter = 2131100560;
            
            public const int lblVolumeValue = 2131100561;
            
            public const int lblWaitMessage = 2131100562;
            
            public const int lblWarehouse = 2131100563;
            
            public const int lblWarning = 2131100564;
            
            public const int lblWillCall = 2131100565;
            
            public const int lblWorkBillingCode = 2131100566;
            
            public const int lblZIP = 2131100567;
            
            public const int linearLayout0 = 2131100568;
            
            public const int linearLayout1 = 2131100569;
            
            public const int linearLayout10 = 2131100570;
            
            public const int linearLayout16 = 2131100571;
            
            public const int linearLayout17 = 2131100572;
            
            public const int linearLayout2 = 2131100573;
            
            public const int linearLayout3 = 2131100574;
            
            public const int linearLayout5 = 2131100575;
            
            public const int linearLayout6 = 2131100576;
            
            public const int linearLayout7 = 2131100577;
            
            public const int linearLayout8 = 2131100578;
            
            public const int linearLayout9 = 2131100579;
            
            public const int linearLayoutHeader = 2131100580;
            
            public const int linearLayoutNode = 2131100581;
            
            public const int linearLayoutNodeChoice = 2131100582;
            
            public const int linearLayoutTotal = 2131100583;
            
            public const int List = 2131099650;
            
            public const int llAccount = 2131100584;
            
            public const int llAccountBalance = 2131100585;
            
            public const int llArea = 2131100586;
            
            public const int llAvailableBatchNumbers = 2131100587;
            
            public const int llBatchHeader = 2131100588;
            
            public const int llBatchHeader2 = 2131100589;
            
            public const int llBatchNumbers = 2131100590;
            
            public const int llBrokenButton = 2131100591;
            
            public const int llBrokenQuantity = 2131100592;
            
            public const int llButtons = 2131100593;
            
            public const int llCapacity = 2131100594;
            
            public const int llCardCVV = 2131100595;
            
            public const int llCardZip = 2131100596;
            
            public const int llChargeNow = 2131100597;
            
            public const int llChargeTotal = 2131100598;
            
            public const int llControls = 2131100599;
            
            public const int llCustomerEquipment = 2131100600;
            
            public const int llCustomerSurveys = 2131100601;
            
            public const int llCylinders = 2131100602;
            
            public const int llDamaged = 2131100603;
            
            public const int llDamagedProduct = 2131100604;
            
            public const int llDefaultProducts = 2131100605;
            
            public const int llDepositAndOnHand = 2131100606;
            
            public const int llDeposits = 2131100607;
            
            public const int llDistance = 2131100608;
            
            public const int llEnhancedMovment = 2131100609;
            
            public const int llEquipmentHeader = 2131100610;
            
            public const int llEquipmentService = 2131100611;
            
            public const int llFactoryDamaged = 2131100612;
            
            public const int llFeeAmount = 2131100613;
            
            public const int llFlowFailedReason = 2131100614;
            
            public const int llFlowTimeHeld = 2131100615;
            
            public const int llForwardSales = 2131100616;
            
            public const int llForwardSalesLabels = 2131100617;
            
            public const int llGroup = 2131100618;
            
            public const int llHeader = 2131100619;
            
            public const int llInfo = 2131100620;
            
            public const int llInstalled = 2131100621;
            
            public const int llInvoiceDetail = 2131100622;
            
            public const int llInvoiceNumber = 2131100623;
            
            public const int llInvoicePayment = 2131100624;
            
            public const int llInvoiceTotal = 2131100625;
            
            public const int llKeepFull = 2131100626;
            
            public const int llList = 2131100627;
            
            public const int llListHeader = 2131100628;
            
            public const int llLockFailedReason = 2131100629;
            
            public const int llLockTimeHeld = 2131100630;
            
            public const int llMain = 2131100631;
            
            public const int llManifold = 2131100632;
            
            public const int llManufacturedDate = 2131100633;
            
            public const int llManufacturerText = 2131100634;
            
            public const int llMap = 2131100635;
            
            public const int llMenu = 2131100636;
            
            public const int llMeter = 2131100637;
            
            public const int llMiscellaneousItems = 2131100638;
            
            public const int llMonitor = 2131100639;
            
            public const int llMonitorIcon = 2131100640;
            
            public const int llNoProducsMessage = 2131100641;
            
            public const int llNoStopsMessage = 2131100642;
            
            public const int llNumberOfCopies = 2131100643;
            
            public const int lloDetailItem = 2131100678;
            
            public const int lloDiscount = 2131100679;
            
            public const int lloDottedLine = 2131100680;
            
            public const int lloEquipmentFooter = 2131100681;
            
            public const int lloEquipmentPart = 2131100682;
            
            public const int lloLine = 2131100683;
            
            public const int llOnMyWayHome = 2131100644;
            
            public const int llOnTruck = 2131100645;
            
            public const int lloTotalItem = 2131100684;
            
            public const int llPalletBatchFields = 2131100646;
            
            public const int llPalletBatchLabels = 2131100647;
            
            public const int llPalletCount = 2131100648;
            
            public const int llPaymentDetail = 2131100649;
            
            public const int llPaymentTotal = 2131100650;
            
            public const int llProduct = 2131100651;
            
            public const int llProductDetail = 2131100652;
            
            public const int llProductHeader = 2131100653;
            
            public const int llProgressBar = 2131100654;
            
            public const int llQuantityRow = 2131100655;
            
            public const int llReaderStatus = 2131100656;
            
            public const int llRents = 2131100657;
            
            public const int llReplacement = 2131100658;
            
            public const int llRouteListRow = 2131100659;
            
            public const int llSalesTotal = 2131100660;
            
            public const int llSave = 2131100661;
            
            public const int llSpacer = 2131100662;
            
            public const int llStockDetail = 2131100663;
            
            public const int llStockHeader = 2131100664;
            
            public const int llStopFlags = 2131100665;
            
            public const int llSubArea = 2131100666;
            
            public const int llSubItem = 2131100667;
            
            public const int llSurveyFilter = 2131100668;
            
            public const int llTabHolder = 2131100669;
            
            public const int llTanks = 2131100670;
            
            public const int llTemplates = 2131100671;
            
            public const int llText = 2131100672;
            
            public const int llTicketNumber = 2131100673;
            
            public const int llTruckInventory = 2131100674;
            
            public const int llType = 2131100675;
            
            public const int llUnavailableBatchNumbers = 2131100676;
            
            public const int llWillCallLastDelivery = 2131100677;
            
            public const int lstAppliances = 2131100685;
            
            public const int lstBatchNumbers = 2131100686;
            
            public const int lstCategory = 2131100687;
            
            public const int lstCompetitorPAR = 2131100688;
            
            public const int lstCustomerEquipment = 2131100689;
            
            public const int lstCustomerStartReason = 2131100690;
            
            public const int lstCustomerStartReasonGroup = 2131100691;
            
            public const int lstCustomerStops = 2131100692;
            
            public const int lstCustomerSurvey = 2131100693;
            
            public const int lstCustomerType = 2131100694;
            
            public const int lstDamagedProduct = 2131100695;
            
            public const int lstData = 2131100696;
            
            public const int lstDatabaseFiles = 2131100697;
            
            public const int lstDefaultProduct = 2131100698;
            
            public const int lstDeliveryTimes = 2131100699;
            
            public const int lstDespositTypes = 2131100700;
            
            public const int lstDetails = 2131100701;
            
            public const int lstDriverInstructions = 2131100702;
            
            public const int lstDunningMessage = 2131100703;
            
            public const int lstEquipment = 2131100704;
            
            public const int lstEquipmentFaultCodes = 2131100705;
            
            public const int lstEquipmentInformation = 2131100706;
            
            public const int lstEquipmentPartCodes = 2131100707;
            
            public const int lstEquipmentService = 2131100708;
            
            public const int lstEquipmentServiceCodes = 2131100709;
            
            public const int lstExtraParts = 2131100710;
            
            public const int lstForwardSales = 2131100711;
            
            public const int lstGratisReasons = 2131100712;
            
            public const int lstHistory = 2131100713;
            
            public const int lstInformation = 2131100714;
            
            public const int lstInstalled = 2131100715;
            
            public const int lstInventory = 2131100716;
            
            public const int lstInventoryCodes = 2131100717;
            
            public const int lstLastFiveItems = 2131100718;
            
            public const int lstLoadOrderDetails = 2131100719;
            
            public const int lstLoadOrders = 2131100720;
            
            public const int lstLocationInfo = 2131100721;
            
            public const int lstLocations = 2131100722;
            
            public const int lstManifold = 2131100723;
            
            public const int lstMonitor = 2131100724;
            
            public const int lstNewDevices = 2131100725;
            
            public const int lstOffrouteInvoices = 2131100726;
            
            public const int lstOnTruck = 2131100727;
            
            public const int lstOpenInvoices = 2131100728;
            
            public const int lstOrderReductionCodes = 2131100729;
            
            public const int lstPairedDevices = 2131100730;
            
            public const int lstPhotos = 2131100731;
            
            public const int lstPriceLevels = 2131100732;
            
            public const int lstProduct = 2131100733;
            
            public const int lstProductInventory = 2131100734;
            
            public const int lstProducts = 2131100735;
            
            public const int lstPromotions = 2131100736;
            
            public const int lstProviderInfo = 2131100737;
            
            public const int lstProviders = 2131100738;
            
            public const int lstReasons = 2131100739;
            
            public const int lstRegulators = 2131100740;
            
            public const int lstRejectReasons = 2131100741;
            
            public const int lstReload = 2131100742;
            
            public const int lstRentEquipment = 2131100743;
            
            public const int lstReplacementBags = 2131100744;
            
            public const int lstReturns = 2131100745;
            
            public const int lstSalesTax = 2131100746;
            
            public const int lstScheduledCustomers = 2131100747;
            
            public const int lstSequence = 2131100748;
            
            public const int lstSettings = 2131100749;
            
            public const int lstSkipReasons = 2131100750;
            
            public const int lstSpecialOrders = 2131100751;
            
            public const int lstStops = 2131100752;
            
            public const int lstSurvey = 2131100753;
            
            public const int lstTank = 2131100754;
            
            public const int lstTanks = 2131100755;
            
            public const int lstTemplates = 2131100756;
            
            public const int lstTruckEquipment = 2131100757;
            
            public const int lstTruckInventory = 2131100758;
            
            public const int lstTrucks = 2131100759;
            
            public const int lstUnavailableBatchNumbers = 2131100760;
            
            public const int lstUnloadLocations = 2131100761;
            
            public const int lstWarehouse = 2131100762;
            
            public const int lstWorkTime = 2131100763;
            
            public const int mapView = 2131100764;
            
            public const int miter = 2131100765;
            
            public const int none = 2131100766;
            
            public const int nudAlkalinity = 2131100767;
            
            public const int nudChloride = 2131100768;
            
            public const int nudDefaultProductQuantity = 2131100769;
            
            public const int nudEmptyReturnQuantity = 2131100771;
            
            public const int nudEWU = 2131100770;
            
            public const int nudGPM = 2131100772;
            
            public const int nudHardness = 2131100773;
            
            public const int nudHydSulfate = 2131100774;
            
            public const int nudIron = 2131100775;
            
            public const int nudIronBacteria = 2131100776;
            
            public const int nudManganese = 2131100777;
            
            public const int nudMaxDetour = 2131100778;
            
            public const int nudNitrates = 2131100779;
            
            public const int nudNumberOfCopiesToPrint = 2131100780;
            
            public const int nudOccupants = 2131100781;
            
            public const int nudOther = 2131100782;
            
            public const int nudPH = 2131100783;
            
            public const int nudPTSIn = 2131100784;
            
            public const int nudPTSOut = 2131100785;
            
            public const int nudRegenerationCycle = 2131100786;
            
            public const int nudTannins = 2131100788;
            
            public const int nudTDS = 2131100787;
            
            public const int nudTurbidity = 2131100789;
            
            public const int nudWellDepth = 2131100790;
            
            public const int optAccountBalance = 2131100791;
            
            public const int optCOD = 2131100792;
            
            public const int optCurrency = 2131100793;
            
            public const int optCurrency1 = 2131100794;
            
            public const int optCurrency2 = 2131100795;
            
            public const int optCylinder = 2131100796;
            
            public const int optFail = 2131100797;
            
            public const int optFill = 2131100798;
            
            public const int optFillOrCylinder = 2131100799;
            
            public const int optInvoiceOrAccountBalance = 2131100800;
            
            public const int optInvoiceTotal = 2131100801;
            
            public const int optPass = 2131100802;
            
            public const int optPassFail = 2131100803;
            
            public const int optROA = 2131100804;
            
            public const int optROACOD = 2131100805;
            
            public const int pbrSeparator = 2131100807;
            
            public const int pbrTransfer = 2131100808;
            
            public const int pbTransfer = 2131100806;
            
            public const int progressBar1 = 2131100809;
            
            public const int radPackingGroup = 2131100810;
            
            public const int radProduct = 2131100811;
            
            public const int radScale = 2131100812;
            
            public const int rdoFreezerBreakdown = 2131100813;
            
            public const int rdoServiceReferral = 2131100814;
            
            public const int rectangle = 2131100815;
            
            public const int RegulatorLayout = 2131099651;
            
            public const int rgpContactReason = 2131100816;
            
            public const int rootLayout = 2131100817;
            
            public const int round = 2131100818;
            
            public const int scrollMessages = 2131100819;
            
            public const int scrollView = 2131100820;
            
            public const int scrollView1 = 2131100821;
            
            public const int scrollViewDetails = 2131100822;
            
            public const int scrollViewStatus = 2131100823;
            
            public const int scvSignature = 2131100824;
            
            public const int segmentFourteen = 2131100825;
            
            public const int segmentSeven = 2131100826;
            
            public const int segmentSixteen = 2131100827;
            
            public const int sevensegment = 2131100828;
            
            public const int sixteensegment = 2131100829;
            
            public const int spnActiveServer = 2131100830;
            
            public const int spnArea = 2131100831;
            
            public const int spnBaseTierProduct = 2131100832;
            
            public const int spnBatchCode = 2131100833;
            
            public const int spnBatchNumber = 2131100834;
            
            public const int spnBillCard = 2131100835;
            
            public const int spnClarity = 2131100836;
            
            public const int spnColor = 2131100837;
            
            public const int spnControl = 2131100838;
            
            public const int spnCountry = 2131100839;
            
            public const int spnCylinderProduct = 2131100840;
            
            public const int spnDefaultProduct = 2131100841;
            
            public const int spnDistance = 2131100842;
            
            public const int spnEmployees = 2131100843;
            
            public const int spnEquipmentServiceCode = 2131100844;
            
            public const int spnEquipmentType = 2131100845;
            
            public const int spnExpMonth = 2131100846;
            
            public const int spnExpYear = 2131100847;
            
            public const int spnFlowPassed = 2131100848;
            
            public const int spnFlowUnit = 2131100849;
            
            public const int spnForm = 2131100850;
            
            public const int spnFutureRoute = 2131100851;
            
            public const int spnGroup = 2131100852;
            
            public const int spnHasPilotSafetySystem = 2131100853;
            
            public const int spnHazard = 2131100854;
            
            public const int spnInspectionPassed = 2131100855;
            
            public const int spnLeakUnit = 2131100856;
            
            public const int spnLocale = 2131100857;
            
            public const int spnLocation = 2131100858;
            
            public const int spnLockPassed = 2131100859;
            
            public const int spnLockUnit = 2131100860;
            
            public const int spnManufacturer = 2131100861;
            
            public const int spnPaymentNumber = 2131100862;
            
            public const int spnPaymentType = 2131100863;
            
            public const int spnPressureUnit = 2131100864;
            
            public const int spnProduct = 2131100865;
            
            public const int spnProductGroup = 2131100866;
            
            public const int spnRegenerationCycleType = 2131100867;
            
            public const int spnRegulator = 2131100868;
            
            public const int spnRoute = 2131100869;
            
            public const int spnSerialNumber = 2131100870;
            
            public const int spnServerType = 2131100871;
            
            public const int spnSubArea = 2131100872;
            
            public const int spnSubType = 2131100873;
            
            public const int spnSurveyFilter = 2131100874;
            
            public const int spnTruck = 2131100875;
            
            public const int spnType = 2131100876;
            
            public const int spnUN = 2131100877;
            
            public const int spnWorkBillingCode = 2131100878;
            
            public const int square = 2131100879;
            
            public const int start = 2131100880;
            
            public const int stroke = 2131100881;
            
            public const int svCustomerChecks = 2131100882;
            
            public const int swiTest = 2131100883;
            
            public const int TankLayout = 2131099652;
            
            public const int tbnLayer = 2131100884;
            
            public const int tbnTraffic = 2131100885;
            
            public const int Text1 = 2131099653;
            
            public const int triangle = 2131100886;
            
            public const int tvCount1 = 2131100887;
            
            public const int tvCount2 = 2131100888;
            
            public const int tvCount3 = 2131100889;
            
            public const int tvCount4 = 2131100890;
            
            public const int txtAccountBalance = 2131100891;
            
            public const int txtAccountNumber = 2131100892;
            
            public const int txtAddress = 2131100893;
            
            public const int txtAddress1 = 2131100894;
            
            public const int txtAddress2 = 2131100895;
            
            public const int txtAgreement = 2131100896;
            
            public const int txtAlternateServerAddress = 2131100897;
            
            public const int txtAmount = 2131100898;
            
            public const int txtAuthorizationCode = 2131100899;
            
            public const int txtBatch = 2131100901;
            
            public const int txtBatchValidation = 2131100902;
            
            public const int txtBillingEmail = 2131100903;
            
            public const int txtBillingFax = 2131100904;
            
            public const int txtBlankDeliveries = 2131100905;
            
            public const int txtBlankTotalNet = 2131100906;
            
            public const int txtBottom = 2131100907;
            
            public const int txtBottomMessage = 2131100908;
            
            public const int txtBSW = 2131100900;
            
            public const int txtCapacity = 2131100909;
            
            public const int txtCappedOpenings = 2131100910;
            
            public const int txtCardCVV = 2131100911;
            
            public const int txtCardHolder = 2131100912;
            
            public const int txtCardHolderFirst = 2131100913;
            
            public const int txtCardHolderLast = 2131100914;
            
            public const int txtCardNumber = 2131100915;
            
            public const int txtCardZip = 2131100916;
            
            public const int txtCharged1 = 2131100917;
            
            public const int txtCharged2 = 2131100918;
            
            public const int txtCharged3 = 2131100919;
            
            public const int txtCheckerQuantity = 2131100921;
            
            public const int txtCheckNumber = 2131100920;
            
            public const int txtCity = 2131100922;
            
            public const int txtCityStateZip = 2131100923;
            
            public const int txtCode = 2131100924;
            
            public const int txtCodeDate = 2131100925;
            
            public const int txtComments = 2131100926;
            
            public const int txtControl = 2131100927;
            
            public const int txtControlNumber = 2131100928;
            
            public const int txtCountToday = 2131100929;
            
            public const int txtCurrentLatitude = 2131100930;
            
            public const int txtCurrentLongitude = 2131100931;
            
            public const int txtCustomer = 2131100932;
            
            public const int txtCustomerAddress = 2131100933;
            
            public const int txtCustomerCityStateZIP = 2131100934;
            
            public const int txtCustomerName = 2131100935;
            
            public const int txtCustomersLatitude = 2131100936;
            
            public const int txtCustomersLongitude = 2131100937;
            
            public const int txtCylinderQuantity = 2131100938;
            
            public const int txtDamagedQty = 2131100939;
            
            public const int txtData = 2131100940;
            
            public const int txtDate = 2131100941;
            
            public const int txtDate1 = 2131100942;
            
            public const int txtDate2 = 2131100943;
            
            public const int txtDate3 = 2131100944;
            
            public const int txtDate4 = 2131100945;
            
            public const int txtDateSeparator = 2131100946;
            
            public const int txtDefaultProductPrice = 2131100947;
            
            public const int txtDefaultProducts = 2131100948;
            
            public const int txtDeliveries = 2131100949;
            
            public const int txtDeliveryAddress = 2131100950;
            
            public const int txtDeliveryName = 2131100951;
            
            public const int txtDeliveryOrder = 2131100952;
            
            public const int txtDeposits = 2131100953;
            
            public const int txtDescription = 2131100954;
            
            public const int txtDisclaimer = 2131100955;
            
            public const int txtDiscountAmount = 2131100956;
            
            public const int txtDistance = 2131100957;
            
            public const int txtDriver = 2131100958;
            
            public const int txtEditNote = 2131100959;
            
            public const int txtEmail = 2131100960;
            
            public const int txtEmailAddress = 2131100961;
            
            public const int txtEmployeeInitials = 2131100962;
            
            public const int txtEmployeeName = 2131100963;
            
            public const int txtEndDate = 2131100964;
            
            public const int txtEndingPercentage = 2131100969;
            
            public const int txtEndTime = 2131100965;
            
            public const int txtEndTime1 = 2131100966;
            
            public const int txtEndTime2 = 2131100967;
            
            public const int txtEndTime3 = 2131100968;
            
            public const int txtEnterSigneeName = 2131100970;
            
            public const int txtField = 2131100971;
            
            public const int txtFlowTest = 2131100972;
            
            public const int txtFlowTimeHeld = 2131100973;
            
            public const int txtFreeCycles = 2131100974;
            
            public const int txtGaugeFinal1 = 2131100975;
            
            public const int txtGaugeFinal2 = 2131100976;
            
            public const int txtGaugeFinal3 = 2131100977;
            
            public const int txtGaugeStart1 = 2131100978;
            
            public const int txtGaugeStart2 = 2131100979;
            
            public const int txtGaugeStart3 = 2131100980;
            
            public const int txtGaugeTotal = 2131100981;
            
            public const int txtGross = 2131100982;
            
            public const int txtHalogen = 2131100983;
            
            public const int txtHazard = 2131100984;
            
            public const int txtHourly = 2131100985;
            
            public const int txtHours = 2131100986;
            
            public const int txtInfo = 2131100987;
            
            public const int txtInput = 2131100988;
            
            public const int txtInvoiceAmount = 2131100989;
            
            public const int txtInvoicedDeliveries = 2131100991;
            
            public const int txtInvoicedTotalNet = 2131100992;
            
            public const int txtInvoiceTotal = 2131100990;
            
            public const int txtLast5Quantity = 2131100996;
            
            public const int txtLastCount = 2131100997;
            
            public const int txtLCRIIDeliveries = 2131100993;
            
            public const int txtLCRIITotalNet = 2131100994;
            
            public const int txtLCRIQControlPanel = 2131100995;
            
            public const int txtLeakTest = 2131100998;
            
            public const int txtLeakTimeHeld = 2131100999;
            
            public const int txtLeaseAgreement = 2131101000;
            
            public const int txtLineTotal = 2131101001;
            
            public const int txtLocation = 2131101002;
            
            public const int txtLocationDescription = 2131101003;
            
            public const int txtLockTest = 2131101004;
            
            public const int txtLockTimeHeld = 2131101005;
            
            public const int txtLockupPressure = 2131101006;
            
            public const int txtManufacturedYear = 2131101007;
            
            public const int txtManufacturer = 2131101008;
            
            public const int txtMessage = 2131101009;
            
            public const int txtMessages = 2131101010;
            
            public const int txtMileage = 2131101011;
            
            public const int txtMiscellaneousItems = 2131101012;
            
            public const int txtModelNumber = 2131101013;
            
            public const int txtName = 2131101014;
            
            public const int txtNet = 2131101015;
            
            public const int txtNetCycles = 2131101016;
            
            public const int txtNewPAR = 2131101017;
            
            public const int txtNoCardOnFile = 2131101018;
            
            public const int txtNote = 2131101019;
            
            public const int txtOrderInformation = 2131101020;
            
            public const int txtOtherCount = 2131101021;
            
            public const int txtOtherTotalNet = 2131101022;
            
            public const int txtOverage = 2131101023;
            
            public const int txtPallet = 2131101025;
            
            public const int txtPAR = 2131101024;
            
            public const int txtPassword = 2131101026;
            
            public const int txtPayments = 2131101027;
            
            public const int txtPermitNumber = 2131101028;
            
            public const int txtPhone = 2131101029;
            
            public const int txtPhotoDate = 2131101030;
            
            public const int txtPhysicalLocation = 2131101031;
            
            public const int txtPilotSafety = 2131101032;
            
            public const int txtPortNumber = 2131101033;
            
            public const int txtPressureTest = 2131101034;
            
            public const int txtPressureTimeHeld = 2131101035;
            
            public const int txtPrice = 2131101036;
            
            public const int txtProduct = 2131101037;
            
            public const int txtProductCode = 2131101038;
            
            public const int txtProductDesc = 2131101039;
            
            public const int txtPurchaseOrderNumber = 2131101040;
            
            public const int txtQty = 2131101041;
            
            public const int txtQuantity = 2131101042;
            
            public const int txtRate = 2131101043;
            
            public const int txtRemainingPAR = 2131101044;
            
            public const int txtRents = 2131101045;
            
            public const int txtRouteCode = 2131101046;
            
            public const int txtRouteDate = 2131101047;
            
            public const int txtRouteEmail = 2131101048;
            
            public const int txtRouteFax = 2131101049;
            
            public const int txtRouteMessage = 2131101050;
            
            public const int txtSalesTax = 2131101051;
            
            public const int txtScaleTicket = 2131101052;
            
            public const int txtScanned = 2131101054;
            
            public const int txtScanStatus = 2131101053;
            
            public const int txtSearch = 2131101055;
            
            public const int txtSediment = 2131101056;
            
            public const int txtSendMessage = 2131101057;
            
            public const int txtSequenceNumber = 2131101058;
            
            public const int txtSerialNumber = 2131101059;
            
            public const int txtServerAddress = 2131101060;
            
            public const int txtService = 2131101061;
            
            public const int txtShiftFinish = 2131101062;
            
            public const int txtShiftGross = 2131101063;
            
            public const int txtShiftNet = 2131101064;
            
            public const int txtShiftPrintOtherDetails = 2131101065;
            
            public const int txtShiftStart = 2131101066;
            
            public const int txtSignAbove = 2131101067;
            
            public const int txtSigneeName = 2131101068;
            
            public const int txtSize = 2131101069;
            
            public const int txtSpacer = 2131101070;
            
            public const int txtSpokeTo = 2131101071;
            
            public const int txtStartDate = 2131101072;
            
            public const int txtStartTime = 2131101073;
            
            public const int txtStartTime1 = 2131101074;
            
            public const int txtStartTime2 = 2131101075;
            
            public const int txtStartTime3 = 2131101076;
            
            public const int txtState = 2131101077;
            
            public const int txtStopMileage = 2131101078;
            
            public const int txtString = 2131101079;
            
            public const int txtTagNumber = 2131101080;
            
            public const int txtTank = 2131101081;
            
            public const int txtTare = 2131101082;
            
            public const int txtTemperature = 2131101083;
            
            public const int txtTemplateName = 2131101084;
            
            public const int txtTemplateType = 2131101085;
            
            public const int txtTenant = 2131101086;
            
            public const int txtTestDate = 2131101087;
            
            public const int txtTestLocation = 2131101088;
            
            public const int txtTitle = 2131101089;
            
            public const int txtTop = 2131101090;
            
            public const int txtTopMessage = 2131101091;
            
            public const int txtTopPadding = 2131101092;
            
            public const int txtTotal = 2131101093;
            
            public const int txtTotalCycles = 2131101094;
            
            public const int txtTotalEntered = 2131101095;
            
            public const int txtTotalGross = 2131101096;
            
            public const int txtTotalNet = 2131101097;
            
            public const int txtTotalRequired = 2131101098;
            
            public const int txtTransfer = 2131101099;
            
            public const int txtType = 2131101100;
            
            public const int txtUN = 2131101101;
            
            public const int txtUnlockCode = 2131101102;
            
            public const int txtUsage = 2131101103;
            
            public const int txtUser = 2131101104;
            
            public const int txtValue = 2131101105;
            
            public const int txtVarianceDeliveries = 2131101106;
            
            public const int txtVarianceTotalNet = 2131101107;
            
            public const int txtVolumeGauge = 2131101108;
            
            public const int txtVolumeMeter = 2131101109;
            
            public const int txtWater = 2131101110;
            
            public const int txtWaterSource = 2131101111;
            
            public const int txtZIP = 2131101112;
            
            public const int vertical = 2131101113;
        }
    }
}
