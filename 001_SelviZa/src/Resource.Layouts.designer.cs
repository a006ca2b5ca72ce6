#pragma warning disable 1591

namespace SelviZa
{
	public partial class Resource
	{

		public partial class Id
		{

			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
		}

		public partial class Integer
		{
			// aapt resource value: 0x7f070000
			public const int google_play_services_version = 2131165184;

			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Integer()
			{
			}
		}

		public partial class Layout
		{
			// aapt resource value: 0x7f080000
			public const int AfternoonMenu = 2131230720;

			// aapt resource value: 0x7f080001
			public const int AlertDialog = 2131230721;

			// aapt resource value: 0x7f080002
			public const int AlertMessage = 2131230722;

			// aapt resource value: 0x7f080003
			public const int AuthorizationReleaseCode = 2131230723;

			// aapt resource value: 0x7f080004
			public const int AxonChooseLocation = 2131230724;

			// aapt resource value: 0x7f080005
			public const int AxonChooseUnloadLocation = 2131230725;

			// aapt resource value: 0x7f080006
			public const int AxonInputPage1 = 2131230726;

			// aapt resource value: 0x7f080007
			public const int AxonInputPage2 = 2131230727;

			// aapt resource value: 0x7f080008
			public const int AxonInputWaitTimes = 2131230728;

			// aapt resource value: 0x7f080009
			public const int BarcodeScanner = 2131230729;

			// aapt resource value: 0x7f08000a
			public const int BarcodeScannerWedge = 2131230730;

			// aapt resource value: 0x7f08000b
			public const int BatchCodeAdd = 2131230731;

			// aapt resource value: 0x7f08000c
			public const int BatchCodesForDamagedQuantities = 2131230732;

			// aapt resource value: 0x7f08000d
			public const int BinLevel = 2131230733;

			// aapt resource value: 0x7f08000e
			public const int BluetoothDevices = 2131230734;

			// aapt resource value: 0x7f08000f
			public const int BluetoothDevicesMenu = 2131230735;

			// aapt resource value: 0x7f080010
			public const int BluetoothDevicesRow = 2131230736;

			// aapt resource value: 0x7f080011
			public const int BorderedList = 2131230737;

			// aapt resource value: 0x7f080012
			public const int ChooseEquipmentService = 2131230738;

			// aapt resource value: 0x7f080013
			public const int ChooseEquipmentServiceMango = 2131230739;

			// aapt resource value: 0x7f080014
			public const int ChooseGratisReason = 2131230740;

			// aapt resource value: 0x7f080015
			public const int ChooseGratisReasonRow = 2131230741;

			// aapt resource value: 0x7f080016
			public const int ChooseInventoryCode = 2131230742;

			// aapt resource value: 0x7f080017
			public const int ChooseInventoryCodeRow = 2131230743;

			// aapt resource value: 0x7f080018
			public const int ChooseOrderReductionCode = 2131230744;

			// aapt resource value: 0x7f080019
			public const int ChooseOrderRejectReason = 2131230745;

			// aapt resource value: 0x7f08001a
			public const int ChoosePriceLevel = 2131230746;

			// aapt resource value: 0x7f08001b
			public const int ChoosePriceLevelRow = 2131230747;

			// aapt resource value: 0x7f08001c
			public const int ChooseProduct = 2131230748;

			// aapt resource value: 0x7f08001d
			public const int ChooseProductionBatchCodeRow = 2131230749;

			// aapt resource value: 0x7f08001e
			public const int ChooseProductionBatchNumber = 2131230750;

			// aapt resource value: 0x7f08001f
			public const int ChooseProductionBatchNumberVerification = 2131230751;

			// aapt resource value: 0x7f080020
			public const int ChooseProductRow = 2131230752;

			// aapt resource value: 0x7f080021
			public const int ChooseSkipReason = 2131230753;

			// aapt resource value: 0x7f080022
			public const int ChooseSkipReasonRow = 2131230754;

			// aapt resource value: 0x7f080023
			public const int ChooseTank = 2131230755;

			// aapt resource value: 0x7f080024
			public const int ChooseTankRow = 2131230756;

			// aapt resource value: 0x7f080025
			public const int ChooseWarehouse = 2131230757;

			// aapt resource value: 0x7f080026
			public const int ChooseWarehouseRow = 2131230758;

			// aapt resource value: 0x7f080027
			public const int circulargauge_layout = 2131230759;

			// aapt resource value: 0x7f080028
			public const int CMCTemplateRow = 2131230760;

			// aapt resource value: 0x7f080029
			public const int CompetitorPARAdd = 2131230761;

			// aapt resource value: 0x7f08002a
			public const int CompetitorPARList = 2131230762;

			// aapt resource value: 0x7f08002b
			public const int CompetitorPARListRow = 2131230763;

			// aapt resource value: 0x7f08002c
			public const int ConfigureRegister = 2131230764;

			// aapt resource value: 0x7f08002d
			public const int ConfirmSale = 2131230765;

			// aapt resource value: 0x7f08002e
			public const int CreateLoadOrder = 2131230766;

			// aapt resource value: 0x7f08002f
			public const int CreditButtonBillingInformationFragment = 2131230767;

			// aapt resource value: 0x7f080030
			public const int CreditButtonDeliveryInformationFragment = 2131230768;

			// aapt resource value: 0x7f080031
			public const int CreditButtonInformation = 2131230769;

			// aapt resource value: 0x7f080032
			public const int CreditButtonInformationListRow = 2131230770;

			// aapt resource value: 0x7f080033
			public const int CreditButtonOpenInvoicesFragment = 2131230771;

			// aapt resource value: 0x7f080034
			public const int CreditButtonOpenInvoicesListRow = 2131230772;

			// aapt resource value: 0x7f080035
			public const int CreditButtonPackagePlanInformationFragment = 2131230773;

			// aapt resource value: 0x7f080036
			public const int CreditButtonPackagePlanInformationRow = 2131230774;

			// aapt resource value: 0x7f080037
			public const int CreditButtonStatisticsAndAnalysisFragment = 2131230775;

			// aapt resource value: 0x7f080038
			public const int CustomerEquipment = 2131230776;

			// aapt resource value: 0x7f080039
			public const int CustomerEquipmentInstall = 2131230777;

			// aapt resource value: 0x7f08003a
			public const int CustomerEquipmentRow = 2131230778;

			// aapt resource value: 0x7f08003b
			public const int CustomerNotification = 2131230779;

			// aapt resource value: 0x7f08003c
			public const int CustomerPhotoDisplay = 2131230780;

			// aapt resource value: 0x7f08003d
			public const int CustomerPhotos = 2131230781;

			// aapt resource value: 0x7f08003e
			public const int CustomSimpleListItem1 = 2131230782;

			// aapt resource value: 0x7f08003f
			public const int CustomSimpleListItemRight1 = 2131230783;

			// aapt resource value: 0x7f080040
			public const int DatabaseManagement = 2131230784;

			// aapt resource value: 0x7f080041
			public const int DateAdapterRow = 2131230785;

			// aapt resource value: 0x7f080042
			public const int DayEndPaymentsRow = 2131230786;

			// aapt resource value: 0x7f080043
			public const int DefaultProductManagement = 2131230787;

			// aapt resource value: 0x7f080044
			public const int DefaultProductManagementRow = 2131230788;

			// aapt resource value: 0x7f080045
			public const int DefaultProductPricePopup = 2131230789;

			// aapt resource value: 0x7f080046
			public const int DefaultProductQuantityPopup = 2131230790;

			// aapt resource value: 0x7f080047
			public const int DefaultProductRow = 2131230791;

			// aapt resource value: 0x7f080048
			public const int DefaultProductSelectedItem = 2131230792;

			// aapt resource value: 0x7f080049
			public const int DeliveryAddressFragment = 2131230793;

			// aapt resource value: 0x7f08004a
			public const int DeliveryTimeRow = 2131230794;

			// aapt resource value: 0x7f08004b
			public const int DepositTypeDisplay = 2131230795;

			// aapt resource value: 0x7f08004c
			public const int DepositTypeDisplayRow = 2131230796;

			// aapt resource value: 0x7f08004d
			public const int digitalgauge_layout = 2131230797;

			// aapt resource value: 0x7f08004e
			public const int DriverInstructions = 2131230798;

			// aapt resource value: 0x7f08004f
			public const int DriverInstructionsEditNote = 2131230799;

			// aapt resource value: 0x7f080050
			public const int DriverInstructionsEditNoteFragment = 2131230800;

			// aapt resource value: 0x7f080051
			public const int DriverInstructionsFragment = 2131230801;

			// aapt resource value: 0x7f080052
			public const int DriverInstructionsPropaneInspectionHistoryRow = 2131230802;

			// aapt resource value: 0x7f080053
			public const int DunningMessages = 2131230803;

			// aapt resource value: 0x7f080054
			public const int DunningMessageView = 2131230804;

			// aapt resource value: 0x7f080055
			public const int EmployeeListRow = 2131230805;

			// aapt resource value: 0x7f080056
			public const int EquipmentCounters = 2131230806;

			// aapt resource value: 0x7f080057
			public const int EquipmentCylinderExchange = 2131230807;

			// aapt resource value: 0x7f080058
			public const int EquipmentCylinderExchangeListRow = 2131230808;

			// aapt resource value: 0x7f080059
			public const int EquipmentGetType = 2131230809;

			// aapt resource value: 0x7f08005a
			public const int EquipmentInformation = 2131230810;

			// aapt resource value: 0x7f08005b
			public const int EquipmentInformationListRow = 2131230811;

			// aapt resource value: 0x7f08005c
			public const int EquipmentLastCylinderCount = 2131230812;

			// aapt resource value: 0x7f08005d
			public const int EquipmentLoad = 2131230813;

			// aapt resource value: 0x7f08005e
			public const int EquipmentLoadChecker = 2131230814;

			// aapt resource value: 0x7f08005f
			public const int EquipmentLoadCheckerRow = 2131230815;

			// aapt resource value: 0x7f080060
			public const int EquipmentLoadConfirmAdd = 2131230816;

			// aapt resource value: 0x7f080061
			public const int EquipmentLoadKeypad = 2131230817;

			// aapt resource value: 0x7f080062
			public const int EquipmentLoadList = 2131230818;

			// aapt resource value: 0x7f080063
			public const int EquipmentLoadListRow = 2131230819;

			// aapt resource value: 0x7f080064
			public const int EquipmentLoadView = 2131230820;

			// aapt resource value: 0x7f080065
			public const int EquipmentLoadViewRow = 2131230821;

			// aapt resource value: 0x7f080066
			public const int EquipmentManifoldAssignment = 2131230822;

			// aapt resource value: 0x7f080067
			public const int EquipmentMeterAssignment = 2131230823;

			// aapt resource value: 0x7f080068
			public const int EquipmentService = 2131230824;

			// aapt resource value: 0x7f080069
			public const int EquipmentServiceCodeRow = 2131230825;

			// aapt resource value: 0x7f08006a
			public const int EquipmentServiceFault = 2131230826;

			// aapt resource value: 0x7f08006b
			public const int EquipmentServiceFaultRow = 2131230827;

			// aapt resource value: 0x7f08006c
			public const int EquipmentServiceHistory = 2131230828;

			// aapt resource value: 0x7f08006d
			public const int EquipmentServiceHistoryRow = 2131230829;

			// aapt resource value: 0x7f08006e
			public const int EquipmentServicePartRow = 2131230830;

			// aapt resource value: 0x7f08006f
			public const int EquipmentTypeListRow = 2131230831;

			// aapt resource value: 0x7f080070
			public const int ForwardSales = 2131230832;

			// aapt resource value: 0x7f080071
			public const int ForwardSalesSpecialOrderRow = 2131230833;

			// aapt resource value: 0x7f080072
			public const int FuelCapacity = 2131230834;

			// aapt resource value: 0x7f080073
			public const int FutureRouteRow = 2131230835;

			// aapt resource value: 0x7f080074
			public const int GPSCapture = 2131230836;

			// aapt resource value: 0x7f080075
			public const int GPSCaptureProvider = 2131230837;

			// aapt resource value: 0x7f080076
			public const int GPSDistanceWarning = 2131230838;

			// aapt resource value: 0x7f080077
			public const int HalogenTest = 2131230839;

			// aapt resource value: 0x7f080078
			public const int InputBatchCodes = 2131230840;

			// aapt resource value: 0x7f080079
			public const int InputBatchCodesForDamagedQuantities = 2131230841;

			// aapt resource value: 0x7f08007a
			public const int InputCreditCardPaymentAmount = 2131230842;

			// aapt resource value: 0x7f08007b
			public const int InputDate = 2131230843;

			// aapt resource value: 0x7f08007c
			public const int InputString = 2131230844;

			// aapt resource value: 0x7f08007d
			public const int InventoryItemRow = 2131230845;

			// aapt resource value: 0x7f08007e
			public const int InventoryMenu = 2131230846;

			// aapt resource value: 0x7f08007f
			public const int InvoiceReconciliation = 2131230847;

			// aapt resource value: 0x7f080080
			public const int InvoiceReconciliationRow = 2131230848;

			// aapt resource value: 0x7f080081
			public const int LCRII = 2131230849;

			// aapt resource value: 0x7f080082
			public const int LCRIIShiftPrint = 2131230850;

			// aapt resource value: 0x7f080083
			public const int LeaseAgreement = 2131230851;

			// aapt resource value: 0x7f080084
			public const int LeaseAgreementSignature = 2131230852;

			// aapt resource value: 0x7f080085
			public const int LoadOrderRow = 2131230853;

			// aapt resource value: 0x7f080086
			public const int Login = 2131230854;

			// aapt resource value: 0x7f080087
			public const int MainMenu = 2131230855;

			// aapt resource value: 0x7f080088
			public const int MappingMap = 2131230856;

			// aapt resource value: 0x7f080089
			public const int MappingMenu = 2131230857;

			// aapt resource value: 0x7f08008a
			public const int MessageBox = 2131230858;

			// aapt resource value: 0x7f08008b
			public const int MessageHeaderRow = 2131230859;

			// aapt resource value: 0x7f08008c
			public const int Messaging = 2131230860;

			// aapt resource value: 0x7f08008d
			public const int MeterTransfer = 2131230861;

			// aapt resource value: 0x7f08008e
			public const int MiscellaneousItem = 2131230862;

			// aapt resource value: 0x7f08008f
			public const int MiscellaneousItemAdd = 2131230863;

			// aapt resource value: 0x7f080090
			public const int MiscellaneousItemMultiUnitPricing = 2131230864;

			// aapt resource value: 0x7f080091
			public const int MiscellaneousItemMultiUnitPricingRow = 2131230865;

			// aapt resource value: 0x7f080092
			public const int MiscellaneousItemRow = 2131230866;

			// aapt resource value: 0x7f080093
			public const int MorningLoadMenu = 2131230867;

			// aapt resource value: 0x7f080094
			public const int NewCustomerSalesTax = 2131230868;

			// aapt resource value: 0x7f080095
			public const int NewCustomerSalesTaxRow = 2131230869;

			// aapt resource value: 0x7f080096
			public const int NewCustomerStartReason = 2131230870;

			// aapt resource value: 0x7f080097
			public const int NewCustomerStartReasonGroup = 2131230871;

			// aapt resource value: 0x7f080098
			public const int NewCustomerStartReasonGroupRow = 2131230872;

			// aapt resource value: 0x7f080099
			public const int NewCustomerStartReasonRow = 2131230873;

			// aapt resource value: 0x7f08009a
			public const int NewCustomerString = 2131230874;

			// aapt resource value: 0x7f08009b
			public const int NewCustomerType = 2131230875;

			// aapt resource value: 0x7f08009c
			public const int NewCustomerTypeRow = 2131230876;

			// aapt resource value: 0x7f08009d
			public const int Notes = 2131230877;

			// aapt resource value: 0x7f08009e
			public const int NotificationCapture = 2131230878;

			// aapt resource value: 0x7f08009f
			public const int NotificationCaptureEmailFragment = 2131230879;

			// aapt resource value: 0x7f0800a0
			public const int NotificationCaptureFaxFragment = 2131230880;

			// aapt resource value: 0x7f0800a1
			public const int NumericUpDown = 2131230881;

			// aapt resource value: 0x7f0800a2
			public const int OffRoute = 2131230882;

			// aapt resource value: 0x7f0800a3
			public const int OffRouteBuildRoute = 2131230883;

			// aapt resource value: 0x7f0800a4
			public const int OffRouteConfirmSelection = 2131230884;

			// aapt resource value: 0x7f0800a5
			public const int OffRouteCustomerSelectRow = 2131230885;

			// aapt resource value: 0x7f0800a6
			public const int OffrouteInvoices = 2131230886;

			// aapt resource value: 0x7f0800a7
			public const int OffrouteInvoicesRow = 2131230887;

			// aapt resource value: 0x7f0800a8
			public const int OffRouteSearch = 2131230888;

			// aapt resource value: 0x7f0800a9
			public const int OnMyWayHome = 2131230889;

			// aapt resource value: 0x7f0800aa
			public const int OutOfStock = 2131230890;

			// aapt resource value: 0x7f0800ab
			public const int OutOfStockRow = 2131230891;

			// aapt resource value: 0x7f0800ac
			public const int PARInput = 2131230892;

			// aapt resource value: 0x7f0800ad
			public const int Payment = 2131230893;

			// aapt resource value: 0x7f0800ae
			public const int PaymentApplyROAOpenItems = 2131230894;

			// aapt resource value: 0x7f0800af
			public const int PaymentApplyROAOpenItemsRow = 2131230895;

			// aapt resource value: 0x7f0800b0
			public const int PaymentChange = 2131230896;

			// aapt resource value: 0x7f0800b1
			public const int PaymentCreditCardAdd = 2131230897;

			// aapt resource value: 0x7f0800b2
			public const int PaymentCreditCardAdd2 = 2131230898;

			// aapt resource value: 0x7f0800b3
			public const int PaymentCreditCardAdd3 = 2131230899;

			// aapt resource value: 0x7f0800b4
			public const int PaymentCreditCardAuthorization = 2131230900;

			// aapt resource value: 0x7f0800b5
			public const int PaymentCreditCardChargeNow = 2131230901;

			// aapt resource value: 0x7f0800b6
			public const int PaymentCreditCardMenu = 2131230902;

			// aapt resource value: 0x7f0800b7
			public const int PaymentDiscount = 2131230903;

			// aapt resource value: 0x7f0800b8
			public const int PaymentEnterCheckNumber = 2131230904;

			// aapt resource value: 0x7f0800b9
			public const int PhotoList = 2131230905;

			// aapt resource value: 0x7f0800ba
			public const int PhotoListRow = 2131230906;

			// aapt resource value: 0x7f0800bb
			public const int PhotoView = 2131230907;

			// aapt resource value: 0x7f0800bc
			public const int Preferences = 2131230908;

			// aapt resource value: 0x7f0800bd
			public const int Printing = 2131230909;

			// aapt resource value: 0x7f0800be
			public const int ProductCategory = 2131230910;

			// aapt resource value: 0x7f0800bf
			public const int ProductCategoryListRow = 2131230911;

			// aapt resource value: 0x7f0800c0
			public const int ProductGroup = 2131230912;

			// aapt resource value: 0x7f0800c1
			public const int ProductGroupProductListRow = 2131230913;

			// aapt resource value: 0x7f0800c2
			public const int ProductGroupRow = 2131230914;

			// aapt resource value: 0x7f0800c3
			public const int ProductionBatchEndOfDay = 2131230915;

			// aapt resource value: 0x7f0800c4
			public const int ProductionBatchEndOfDayRow = 2131230916;

			// aapt resource value: 0x7f0800c5
			public const int ProductionBatchNumberRow = 2131230917;

			// aapt resource value: 0x7f0800c6
			public const int ProductionBatchNumbers = 2131230918;

			// aapt resource value: 0x7f0800c7
			public const int ProductionBatchNumberVerificationRow = 2131230919;

			// aapt resource value: 0x7f0800c8
			public const int ProductionBatchProductRow = 2131230920;

			// aapt resource value: 0x7f0800c9
			public const int ProductionBatchRow = 2131230921;

			// aapt resource value: 0x7f0800ca
			public const int ProductSearch = 2131230922;

			// aapt resource value: 0x7f0800cb
			public const int ProductSearchRow = 2131230923;

			// aapt resource value: 0x7f0800cc
			public const int PromotionalAvailable = 2131230924;

			// aapt resource value: 0x7f0800cd
			public const int PromotionalAvailableDetailsRow = 2131230925;

			// aapt resource value: 0x7f0800ce
			public const int PromotionalAvailableRow = 2131230926;

			// aapt resource value: 0x7f0800cf
			public const int PromotionalGetClassProductQuantities = 2131230927;

			// aapt resource value: 0x7f0800d0
			public const int PromotionalGetClassProductQuantitiesRow = 2131230928;

			// aapt resource value: 0x7f0800d1
			public const int PromotionalTakePromotion = 2131230929;

			// aapt resource value: 0x7f0800d2
			public const int PropaneInspection = 2131230930;

			// aapt resource value: 0x7f0800d3
			public const int PropaneInspectionApplianceDetailFragment = 2131230931;

			// aapt resource value: 0x7f0800d4
			public const int PropaneInspectionApplianceListFragment = 2131230932;

			// aapt resource value: 0x7f0800d5
			public const int PropaneInspectionApplianceListFragmentRow = 2131230933;

			// aapt resource value: 0x7f0800d6
			public const int PropaneInspectionCappedOpeningsFragment = 2131230934;

			// aapt resource value: 0x7f0800d7
			public const int PropaneInspectionCappedOpeningsLocationFragment = 2131230935;

			// aapt resource value: 0x7f0800d8
			public const int PropaneInspectionCappedOpeningsLocationRow = 2131230936;

			// aapt resource value: 0x7f0800d9
			public const int PropaneInspectionCommentPreviewRow = 2131230937;

			// aapt resource value: 0x7f0800da
			public const int PropaneInspectionCustomerChecksFragment = 2131230938;

			// aapt resource value: 0x7f0800db
			public const int PropaneInspectionCustomerSignatureFragment = 2131230939;

			// aapt resource value: 0x7f0800dc
			public const int PropaneInspectionDetailFragment = 2131230940;

			// aapt resource value: 0x7f0800dd
			public const int PropaneInspectionDriverSignatureFragment = 2131230941;

			// aapt resource value: 0x7f0800de
			public const int PropaneInspectionExtraPartDetailFragment = 2131230942;

			// aapt resource value: 0x7f0800df
			public const int PropaneInspectionExtraPartListFragment = 2131230943;

			// aapt resource value: 0x7f0800e0
			public const int PropaneInspectionExtraPartListFragmentRow = 2131230944;

			// aapt resource value: 0x7f0800e1
			public const int PropaneInspectionLeakPressureCheckFragment = 2131230945;

			// aapt resource value: 0x7f0800e2
			public const int PropaneInspectionRegulatorDetailFragment = 2131230946;

			// aapt resource value: 0x7f0800e3
			public const int PropaneInspectionRegulatorDetailFragmentTypeRow = 2131230947;

			// aapt resource value: 0x7f0800e4
			public const int PropaneInspectionRegulatorDetailFragmentTypeSelectedItem = 2131230948;

			// aapt resource value: 0x7f0800e5
			public const int PropaneInspectionRegulatorListFragment = 2131230949;

			// aapt resource value: 0x7f0800e6
			public const int PropaneInspectionRegulatorListFragmentRow = 2131230950;

			// aapt resource value: 0x7f0800e7
			public const int PropaneInspectionStartFragment = 2131230951;

			// aapt resource value: 0x7f0800e8
			public const int PropaneInspectionTankDetailFragment = 2131230952;

			// aapt resource value: 0x7f0800e9
			public const int PropaneInspectionTankDetailFragmentSerialNumberRow = 2131230953;

			// aapt resource value: 0x7f0800ea
			public const int PropaneInspectionTankDetailFragmentSerialNumberSelectedItem = 2131230954;

			// aapt resource value: 0x7f0800eb
			public const int PropaneInspectionTankListFragment = 2131230955;

			// aapt resource value: 0x7f0800ec
			public const int PropaneInspectionTankListFragmentRow = 2131230956;

			// aapt resource value: 0x7f0800ed
			public const int PurchaseOrderNumber = 2131230957;

			// aapt resource value: 0x7f0800ee
			public const int QuickEntry = 2131230958;

			// aapt resource value: 0x7f0800ef
			public const int ReportPreview = 2131230959;

			// aapt resource value: 0x7f0800f0
			public const int ReturnedItemRow = 2131230960;

			// aapt resource value: 0x7f0800f1
			public const int Returns = 2131230961;

			// aapt resource value: 0x7f0800f2
			public const int RMLiveMessage = 2131230962;

			// aapt resource value: 0x7f0800f3
			public const int RMLiveOrder = 2131230963;

			// aapt resource value: 0x7f0800f4
			public const int RouteList = 2131230964;

			// aapt resource value: 0x7f0800f5
			public const int RouteListRow = 2131230965;

			// aapt resource value: 0x7f0800f6
			public const int RouteSequence = 2131230966;

			// aapt resource value: 0x7f0800f7
			public const int RouteSequenceRow = 2131230967;

			// aapt resource value: 0x7f0800f8
			public const int SalesDetailReportCriteria = 2131230968;

			// aapt resource value: 0x7f0800f9
			public const int SedimentAndWater = 2131230969;

			// aapt resource value: 0x7f0800fa
			public const int SedimentAndWaterBaseTierProduct = 2131230970;

			// aapt resource value: 0x7f0800fb
			public const int SedimentAndWaterCapture = 2131230971;

			// aapt resource value: 0x7f0800fc
			public const int ServicedStopOptions = 2131230972;

			// aapt resource value: 0x7f0800fd
			public const int SetLevel = 2131230973;

			// aapt resource value: 0x7f0800fe
			public const int ShoppingCart = 2131230974;

			// aapt resource value: 0x7f0800ff
			public const int ShoppingCartRow = 2131230975;

			// aapt resource value: 0x7f080100
			public const int SignatureCapture = 2131230976;

			// aapt resource value: 0x7f080101
			public const int SignatureCaptureInvoiceDetailRow = 2131230977;

			// aapt resource value: 0x7f080102
			public const int SignatureCaptureProductsRow = 2131230978;

			// aapt resource value: 0x7f080103
			public const int SignatureSignee = 2131230979;

			// aapt resource value: 0x7f080104
			public const int SiteInspection = 2131230980;

			// aapt resource value: 0x7f080105
			public const int SiteInspectionDrawNoteFragment = 2131230981;

			// aapt resource value: 0x7f080106
			public const int SiteInspectionReasonsFragment = 2131230982;

			// aapt resource value: 0x7f080107
			public const int SiteInspectionReasonsFragmentRow = 2131230983;

			// aapt resource value: 0x7f080108
			public const int SiteInspectionTextNoteFragment = 2131230984;

			// aapt resource value: 0x7f080109
			public const int SpecialRequestNotes = 2131230985;

			// aapt resource value: 0x7f08010a
			public const int StockSummaryRow = 2131230986;

			// aapt resource value: 0x7f08010b
			public const int StopMileage = 2131230987;

			// aapt resource value: 0x7f08010c
			public const int Survey = 2131230988;

			// aapt resource value: 0x7f08010d
			public const int SurveyDisclaimer = 2131230989;

			// aapt resource value: 0x7f08010e
			public const int SurveyList = 2131230990;

			// aapt resource value: 0x7f08010f
			public const int SurveyListRow = 2131230991;

			// aapt resource value: 0x7f080110
			public const int TakeInventory = 2131230992;

			// aapt resource value: 0x7f080111
			public const int TankMeasurement = 2131230993;

			// aapt resource value: 0x7f080112
			public const int TransferDelayedDownload = 2131230994;

			// aapt resource value: 0x7f080113
			public const int TransferEnterRouteCode = 2131230995;

			// aapt resource value: 0x7f080114
			public const int TransferMenu = 2131230996;

			// aapt resource value: 0x7f080115
			public const int TransferParameters = 2131230997;

			// aapt resource value: 0x7f080116
			public const int TransferStatus = 2131230998;

			// aapt resource value: 0x7f080117
			public const int TransferUnlockCode = 2131230999;

			// aapt resource value: 0x7f080118
			public const int TransferUpdateStatus = 2131231000;

			// aapt resource value: 0x7f080119
			public const int TransferUploadMenu = 2131231001;

			// aapt resource value: 0x7f08011a
			public const int TripSummary = 2131231002;

			// aapt resource value: 0x7f08011b
			public const int TripSummaryRow = 2131231003;

			// aapt resource value: 0x7f08011c
			public const int TruckBays = 2131231004;

			// aapt resource value: 0x7f08011d
			public const int TruckCheckIn = 2131231005;

			// aapt resource value: 0x7f08011e
			public const int TruckCheckOut = 2131231006;

			// aapt resource value: 0x7f08011f
			public const int TruckControlNumber = 2131231007;

			// aapt resource value: 0x7f080120
			public const int TruckLevelBatchCodes = 2131231008;

			// aapt resource value: 0x7f080121
			public const int TruckLevelBatchCodesAdd = 2131231009;

			// aapt resource value: 0x7f080122
			public const int TruckList = 2131231010;

			// aapt resource value: 0x7f080123
			public const int TruckListRow = 2131231011;

			// aapt resource value: 0x7f080124
			public const int TruckLoadOrderReceive = 2131231012;

			// aapt resource value: 0x7f080125
			public const int TruckLoadOrderReceiveRow = 2131231013;

			// aapt resource value: 0x7f080126
			public const int TruckLoadUnloadMenu = 2131231014;

			// aapt resource value: 0x7f080127
			public const int TruckLoadVerificationError = 2131231015;

			// aapt resource value: 0x7f080128
			public const int TruckMileage = 2131231016;

			// aapt resource value: 0x7f080129
			public const int TruckProductCode = 2131231017;

			// aapt resource value: 0x7f08012a
			public const int TruckProductList = 2131231018;

			// aapt resource value: 0x7f08012b
			public const int TruckProductListEnterQuantity = 2131231019;

			// aapt resource value: 0x7f08012c
			public const int TruckProductListRow = 2131231020;

			// aapt resource value: 0x7f08012d
			public const int TruckReloadList = 2131231021;

			// aapt resource value: 0x7f08012e
			public const int TruckReloadListRow = 2131231022;

			// aapt resource value: 0x7f08012f
			public const int TruckReloadMileage = 2131231023;

			// aapt resource value: 0x7f080130
			public const int TruckReloadWarehouseList = 2131231024;

			// aapt resource value: 0x7f080131
			public const int TruckReloadWarehouseListRow = 2131231025;

			// aapt resource value: 0x7f080132
			public const int TruckReloadWarehouseMenu = 2131231026;

			// aapt resource value: 0x7f080133
			public const int TruckStatus = 2131231027;

			// aapt resource value: 0x7f080134
			public const int TruckStatusEquipment = 2131231028;

			// aapt resource value: 0x7f080135
			public const int TruckStatusEquipmentRow = 2131231029;

			// aapt resource value: 0x7f080136
			public const int TruckStatusProductInventoryRow = 2131231030;

			// aapt resource value: 0x7f080137
			public const int Utilities = 2131231031;

			// aapt resource value: 0x7f080138
			public const int UtilitiesTransfer = 2131231032;

			// aapt resource value: 0x7f080139
			public const int UtilitiesTransferLogin = 2131231033;

			// aapt resource value: 0x7f08013a
			public const int VarianceReportRow = 2131231034;

			// aapt resource value: 0x7f08013b
			public const int VehicleInspection = 2131231035;

			// aapt resource value: 0x7f08013c
			public const int ViewHistory = 2131231036;

			// aapt resource value: 0x7f08013d
			public const int ViewHistoryRow = 2131231037;

			// aapt resource value: 0x7f08013e
			public const int ViewRemainingStops = 2131231038;

			// aapt resource value: 0x7f08013f
			public const int ViewRemainingStopsRow = 2131231039;

			// aapt resource value: 0x7f080140
			public const int ViewRents = 2131231040;

			// aapt resource value: 0x7f080141
			public const int ViewRentsRow = 2131231041;

			// aapt resource value: 0x7f080142
			public const int ViewRouteMessage = 2131231042;

			// aapt resource value: 0x7f080143
			public const int WorkTime = 2131231043;

			// aapt resource value: 0x7f080144
			public const int WorkTimeEntries = 2131231044;

			// aapt resource value: 0x7f080145
			public const int WorkTimeEquipmentRow = 2131231045;

			// aapt resource value: 0x7f080146
			public const int WorkTimeRow = 2131231046;

			// aapt resource value: 0x7f080147
			public const int zxingscanneractivitylayout = 2131231047;

			// aapt resource value: 0x7f080148
			public const int zxingscannerfragmentlayout = 2131231048;

			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
		}

		public partial class Raw
		{
			// aapt resource value: 0x7f090000
			public const int beep = 2131296256;

			// aapt resource value: 0x7f090001
			public const int buzzer = 2131296257;

			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Raw()
			{
			}
		}
	}
}
#pragma warning restore 1591
