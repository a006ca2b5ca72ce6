#pragma warning disable 1591

namespace SelviZa {
	public partial class Resource {
		
		public partial class Array {
			
			// aapt resource value: 0x7f010000
			public const int DriverInstructionsMappingAction = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int PassedFailed = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int PassedFailedBlank = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int YesNo = 2130771971;
			
			static Array() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array() {
			}
		}
		
		public class Attribute {
			
			// aapt resource value: 0x7f020001
			public const int background_color = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int barPointerColor = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int barPointerCornerRadius = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int barPointerCornerRadiusType = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int barPointerStrokeWidth = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int barPointerValue = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int characterHeight = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int characterSpacing = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int characterStrokeColor = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int characterType = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int characterWidth = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int circularGaugeScaleDirection = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int circularScaleInterval = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int circularScaleLabelOffset = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int circularScaleLabelPostfix = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int circularScaleLabelPrefix = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int circularScaleLabelTextColor = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int circularScaleLabelTextSize = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int circularScaleMajorTickColor = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int circularScaleMajorTickOffset = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int circularScaleMaximumLabels = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int circularScaleMinorTickColor = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int circularScaleMinorTickOffset = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int circularScaleMinorTicksPerInterval = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int circularScaleRangeColor = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int circularScaleRangeEndValue = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int circularScaleRangeOffset = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int circularScaleRangeStartValue = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int circularScaleShowLabels = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int circularScaleShowTicks = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int dimmedSegmentAlpha = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int dimmedSegmentColor = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int draw_signature_line = 2130837537;
			
			// aapt resource value: 0x7f020000
			public const int Enabled = 2130837504;
			
			// aapt resource value: 0x7f020022
			public const int gaugeCircularCoefficient = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int gaugeHeaderAlignment = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int gaugeHorizontalHeaderPosition = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int gaugeText = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int gaugeTextColor = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int gaugeTextSize = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int gaugeVerticalHeaderPosition = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int markerPointerColor = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int markerPointerHeight = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int markerPointerOffset = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int markerPointerValue = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int markerPointerWidth = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int markerShape = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int maximumLabels = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int needlePointerColor = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int needlePointerKnobColor = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int needlePointerKnobRadius = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int needlePointerKnobStrokeColor = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int needlePointerKnobStrokeWidth = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int needlePointerLengthFactor = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int needlePointerTailColor = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int needlePointerTailLengthFactor = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int needlePointerTailStrokeColor = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int needlePointerTailStrokeWidth = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int needlePointerType = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int needlePointerValue = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int needlePointerWidth = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int paint_color = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int rangeColor = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int rangeEndValue = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int rangeEndWidth = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int rangeInnerEndOffset = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int rangeInnerStartOffset = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int rangeOffset = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int rangeOuterEndOffset = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int rangeOuterStartOffset = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int rangePointerCap = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int rangePointerColor = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int rangePointerEndOffset = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int rangePointerOffset = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int rangePointerStartOffset = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int rangePointerStartValue = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int rangePointerValue = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int rangePointerWidth = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int rangeStartValue = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int rangeStartWidth = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int rangeWidth = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int scaleAutoAngle = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int scaleAutoInterval = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int scaleBarColor = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int scaleBarLength = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int scaleBarSize = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int scaleCornerRadius = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int scaleCornerRadiusType = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int scaleDirection = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int scaleEndAngle = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int scaleEndOffset = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int scaleEndValue = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int scaleInterval = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int scaleLabelColor = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int scaleLabelFontSize = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int scaleLabelOffset = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int scaleLabelPostfix = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int scaleLabelPrefix = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int scaleMajorTickColor = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int scaleMajorTickEndOffset = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int scaleMajorTickLength = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int scaleMajorTickOffset = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int scaleMajorTickSize = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int scaleMajorTickStartOffset = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int scaleMajorTickStrokeWidth = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int scaleMajorTickWidth = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int scaleMaximum = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int scaleMinimum = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int scaleMinorTickColor = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int scaleMinorTickEndOffset = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int scaleMinorTickLength = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int scaleMinorTickOffset = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int scaleMinorTickSize = 2130837616;
			
			// aapt resource value: 0x7f020074
			public const int scaleMinorTicksPerInterval = 2130837620;
			
			// aapt resource value: 0x7f020071
			public const int scaleMinorTickStartOffset = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int scaleMinorTickStrokeWidth = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int scaleMinorTickWidth = 2130837619;
			
			// aapt resource value: 0x7f020075
			public const int scaleNumberofDecimalDigits = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int scaleOffset = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int scaleOpposedPosition = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int scaleOrientation = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int scaleRadiusFactor = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int scaleRimColor = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int scaleRimWidth = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int scaleShowFirstLabel = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int scaleShowLabels = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int scaleShowLastLabel = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int scaleShowRim = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int scaleShowTicks = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int scaleStartAngle = 2130837633;
			
			// aapt resource value: 0x7f020082
			public const int scaleStartOffset = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int scaleStartValue = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int segmentStrokeWidth = 2130837636;
			
			// aapt resource value: 0x7f020085
			public const int stroke_cap = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int stroke_join = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int stroke_style = 2130837639;
			
			// aapt resource value: 0x7f020088
			public const int stroke_width = 2130837640;
			
			// aapt resource value: 0x7f020089
			public const int symbolPointerColor = 2130837641;
			
			// aapt resource value: 0x7f02008a
			public const int symbolPointerOffset = 2130837642;
			
			// aapt resource value: 0x7f02008b
			public const int symbolPointerStrokeWidth = 2130837643;
			
			// aapt resource value: 0x7f02008c
			public const int symbolPointerValue = 2130837644;
			
			// aapt resource value: 0x7f02008d
			public const int symbolPosition = 2130837645;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f030000
			public const int radio_button_color = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int signaturecapture_black = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int signaturecapture_white = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int toggleButtonDisabledColor = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int toggleButtonEnabledColor = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int topBarBackground = 2130903045;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Dimension {
			
			// aapt resource value: 0x7f040000
			public const int historyMargin = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int pading_bottom = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int pading_top = 2130968578;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f050000
			public const int accept = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int Account = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int Account_Balance = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int add = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int AlertIcon = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int AlternateInvoiceLabel = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int antenna = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int antenna_icon = 2131034119;
			
			// aapt resource value: 0x7f050008
			public const int antenna_icon_32 = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int Area = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int Barcode = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public const int Beginning_And_Ending_Truck_Capacity = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int Bin_Empty = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int Bin_Full = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public const int bin_level_1 = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public const int bin_level_2 = 2131034127;
			
			// aapt resource value: 0x7f050010
			public const int bin_level_3 = 2131034128;
			
			// aapt resource value: 0x7f050011
			public const int bin_level_4 = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int bin_level_5 = 2131034130;
			
			// aapt resource value: 0x7f050013
			public const int bluetooth = 2131034131;
			
			// aapt resource value: 0x7f050014
			public const int BluetoothScan = 2131034132;
			
			// aapt resource value: 0x7f050015
			public const int BorderWithArrowBottomLeftMiddle = 2131034133;
			
			// aapt resource value: 0x7f050016
			public const int BorderWithArrowLowerRight = 2131034134;
			
			// aapt resource value: 0x7f050017
			public const int btn_dropdown_normal = 2131034135;
			
			// aapt resource value: 0x7f050018
			public const int btn_dropdown_pressed = 2131034136;
			
			// aapt resource value: 0x7f050019
			public const int btn_dropdown_selected = 2131034137;
			
			// aapt resource value: 0x7f05001a
			public const int buttonbackgroundblueenabled = 2131034138;
			
			// aapt resource value: 0x7f05001b
			public const int buttonbackgrounddisabled = 2131034139;
			
			// aapt resource value: 0x7f05001c
			public const int buttonbackgroundenabled = 2131034140;
			
			// aapt resource value: 0x7f05001d
			public const int buttonbackgroundgreenenabled = 2131034141;
			
			// aapt resource value: 0x7f05001e
			public const int buttonbackgroundselected = 2131034142;
			
			// aapt resource value: 0x7f05001f
			public const int buttonbackgroundtoggleoff = 2131034143;
			
			// aapt resource value: 0x7f050020
			public const int buttonbackgroundtoggleon = 2131034144;
			
			// aapt resource value: 0x7f050021
			public const int buttonbackgroundyellowenabled = 2131034145;
			
			// aapt resource value: 0x7f050022
			public const int ButtonHighlightWithBackground = 2131034146;
			
			// aapt resource value: 0x7f050023
			public const int ButtonHighlightWithBackgroundBlue = 2131034147;
			
			// aapt resource value: 0x7f050024
			public const int ButtonHighlightWithBackgroundGreen = 2131034148;
			
			// aapt resource value: 0x7f050025
			public const int ButtonHighlightWithBackgroundSelected = 2131034149;
			
			// aapt resource value: 0x7f050026
			public const int ButtonHighlightWithBackgroundYellow = 2131034150;
			
			// aapt resource value: 0x7f050027
			public const int camera = 2131034151;
			
			// aapt resource value: 0x7f050028
			public const int Cancel = 2131034152;
			
			// aapt resource value: 0x7f050029
			public const int Cash_Customer = 2131034153;
			
			// aapt resource value: 0x7f05002a
			public const int Change = 2131034154;
			
			// aapt resource value: 0x7f05002b
			public const int Change_Small = 2131034155;
			
			// aapt resource value: 0x7f05002c
			public const int cio_card_io_logo = 2131034156;
			
			// aapt resource value: 0x7f05002d
			public const int cio_ic_amex = 2131034157;
			
			// aapt resource value: 0x7f05002e
			public const int cio_ic_discover = 2131034158;
			
			// aapt resource value: 0x7f05002f
			public const int cio_ic_jcb = 2131034159;
			
			// aapt resource value: 0x7f050030
			public const int cio_ic_mastercard = 2131034160;
			
			// aapt resource value: 0x7f050031
			public const int cio_ic_paypal_monogram = 2131034161;
			
			// aapt resource value: 0x7f050032
			public const int cio_ic_visa = 2131034162;
			
			// aapt resource value: 0x7f050033
			public const int cio_paypal_logo = 2131034163;
			
			// aapt resource value: 0x7f050034
			public const int circle = 2131034164;
			
			// aapt resource value: 0x7f050035
			public const int City_Address = 2131034165;
			
			// aapt resource value: 0x7f050036
			public const int Clear = 2131034166;
			
			// aapt resource value: 0x7f050037
			public const int ClockEmpty = 2131034167;
			
			// aapt resource value: 0x7f050038
			public const int ClockRunning = 2131034168;
			
			// aapt resource value: 0x7f050039
			public const int ClockSchedule_32 = 2131034169;
			
			// aapt resource value: 0x7f05003a
			public const int ClockSchedule_64 = 2131034170;
			
			// aapt resource value: 0x7f05003b
			public const int ClockStopped = 2131034171;
			
			// aapt resource value: 0x7f05003c
			public const int Code = 2131034172;
			
			// aapt resource value: 0x7f05003d
			public const int comment = 2131034173;
			
			// aapt resource value: 0x7f05003e
			public const int ContactlessSym_blk_rgb = 2131034174;
			
			// aapt resource value: 0x7f05003f
			public const int ContinueButton = 2131034175;
			
			// aapt resource value: 0x7f050040
			public const int CustomEditText = 2131034176;
			
			// aapt resource value: 0x7f050041
			public const int CustomListSelector = 2131034177;
			
			// aapt resource value: 0x7f050042
			public const int CustomSeekBar = 2131034178;
			
			// aapt resource value: 0x7f050043
			public const int CustomSeekBarThumb = 2131034179;
			
			// aapt resource value: 0x7f050044
			public const int CustomSpinner = 2131034180;
			
			// aapt resource value: 0x7f050045
			public const int CustomToggleButton = 2131034181;
			
			// aapt resource value: 0x7f050046
			public const int Default_Products = 2131034182;
			
			// aapt resource value: 0x7f050047
			public const int DefaultProductManagement = 2131034183;
			
			// aapt resource value: 0x7f050048
			public const int Delete = 2131034184;
			
			// aapt resource value: 0x7f050049
			public const int Deposits = 2131034185;
			
			// aapt resource value: 0x7f05004a
			public const int diamond = 2131034186;
			
			// aapt resource value: 0x7f05004b
			public const int DottedLine = 2131034187;
			
			// aapt resource value: 0x7f05004c
			public const int DriverCloseoutCash = 2131034188;
			
			// aapt resource value: 0x7f05004d
			public const int DriverCloseoutMenuButton = 2131034189;
			
			// aapt resource value: 0x7f05004e
			public const int DriverCloseoutVariance = 2131034190;
			
			// aapt resource value: 0x7f05004f
			public const int Edit = 2131034191;
			
			// aapt resource value: 0x7f050050
			public const int EditText = 2131034192;
			
			// aapt resource value: 0x7f050051
			public const int email_capture = 2131034193;
			
			// aapt resource value: 0x7f050052
			public const int Equipment = 2131034194;
			
			// aapt resource value: 0x7f050053
			public const int Equipment2 = 2131034195;
			
			// aapt resource value: 0x7f050054
			public const int EquipmentExchange = 2131034196;
			
			// aapt resource value: 0x7f050055
			public const int EquipmentMovement = 2131034197;
			
			// aapt resource value: 0x7f050056
			public const int exit = 2131034198;
			
			// aapt resource value: 0x7f050057
			public const int ForwardSales = 2131034199;
			
			// aapt resource value: 0x7f050058
			public const int GoBottom = 2131034200;
			
			// aapt resource value: 0x7f050059
			public const int GoTop = 2131034201;
			
			// aapt resource value: 0x7f05005a
			public const int GPSCapture = 2131034202;
			
			// aapt resource value: 0x7f05005b
			public const int help = 2131034203;
			
			// aapt resource value: 0x7f05005c
			public const int hexagon = 2131034204;
			
			// aapt resource value: 0x7f05005d
			public const int History = 2131034205;
			
			// aapt resource value: 0x7f05005e
			public const int ice_bin = 2131034206;
			
			// aapt resource value: 0x7f05005f
			public const int Icon = 2131034207;
			
			// aapt resource value: 0x7f050060
			public const int Information = 2131034208;
			
			// aapt resource value: 0x7f050061
			public const int Invoice_Total = 2131034209;
			
			// aapt resource value: 0x7f050062
			public const int InvoiceReconciliation = 2131034210;
			
			// aapt resource value: 0x7f050063
			public const int lease = 2131034211;
			
			// aapt resource value: 0x7f050064
			public const int List = 2131034212;
			
			// aapt resource value: 0x7f050065
			public const int Load_Unload_Truck = 2131034213;
			
			// aapt resource value: 0x7f050066
			public const int LoadAfternoon = 2131034214;
			
			// aapt resource value: 0x7f050067
			public const int LoadChecker = 2131034215;
			
			// aapt resource value: 0x7f050068
			public const int LoadDriver = 2131034216;
			
			// aapt resource value: 0x7f050069
			public const int LoadMorning = 2131034217;
			
			// aapt resource value: 0x7f05006a
			public const int LoadReload = 2131034218;
			
			// aapt resource value: 0x7f05006b
			public const int LoadVerify = 2131034219;
			
			// aapt resource value: 0x7f05006c
			public const int login = 2131034220;
			
			// aapt resource value: 0x7f05006d
			public const int logout = 2131034221;
			
			// aapt resource value: 0x7f05006e
			public const int MainMenu_InventoryModule = 2131034222;
			
			// aapt resource value: 0x7f05006f
			public const int MainMenu_Load = 2131034223;
			
			// aapt resource value: 0x7f050070
			public const int MainMenu_Login = 2131034224;
			
			// aapt resource value: 0x7f050071
			public const int MainMenu_Mapping = 2131034225;
			
			// aapt resource value: 0x7f050072
			public const int MainMenu_Notes = 2131034226;
			
			// aapt resource value: 0x7f050073
			public const int MainMenu_Preferences = 2131034227;
			
			// aapt resource value: 0x7f050074
			public const int MainMenu_Resequence = 2131034228;
			
			// aapt resource value: 0x7f050075
			public const int MainMenu_RouteInput = 2131034229;
			
			// aapt resource value: 0x7f050076
			public const int MainMenu_TruckStatus = 2131034230;
			
			// aapt resource value: 0x7f050077
			public const int MainMenu_Utilities = 2131034231;
			
			// aapt resource value: 0x7f050078
			public const int MangoSurvey = 2131034232;
			
			// aapt resource value: 0x7f05007a
			public const int Mapping = 2131034234;
			
			// aapt resource value: 0x7f050079
			public const int map_marker = 2131034233;
			
			// aapt resource value: 0x7f05007b
			public const int Meter = 2131034235;
			
			// aapt resource value: 0x7f05007c
			public const int meter_128 = 2131034236;
			
			// aapt resource value: 0x7f05007d
			public const int Miscellaneous_Items = 2131034237;
			
			// aapt resource value: 0x7f05007e
			public const int Name = 2131034238;
			
			// aapt resource value: 0x7f05007f
			public const int Near_Me = 2131034239;
			
			// aapt resource value: 0x7f050080
			public const int New_Customer = 2131034240;
			
			// aapt resource value: 0x7f050081
			public const int notes = 2131034241;
			
			// aapt resource value: 0x7f050082
			public const int notes_exist = 2131034242;
			
			// aapt resource value: 0x7f050083
			public const int NumericUpDownButton = 2131034243;
			
			// aapt resource value: 0x7f050084
			public const int octogon = 2131034244;
			
			// aapt resource value: 0x7f050085
			public const int Odometer = 2131034245;
			
			// aapt resource value: 0x7f050086
			public const int off_route_128 = 2131034246;
			
			// aapt resource value: 0x7f050087
			public const int OffRoute = 2131034247;
			
			// aapt resource value: 0x7f050088
			public const int On_My_Way_Home = 2131034248;
			
			// aapt resource value: 0x7f050089
			public const int oto_icon = 2131034249;
			
			// aapt resource value: 0x7f05008a
			public const int oval = 2131034250;
			
			// aapt resource value: 0x7f05008b
			public const int PAR = 2131034251;
			
			// aapt resource value: 0x7f05008c
			public const int PaymentDiscount = 2131034252;
			
			// aapt resource value: 0x7f05008d
			public const int Payments = 2131034253;
			
			// aapt resource value: 0x7f05008e
			public const int pentagon = 2131034254;
			
			// aapt resource value: 0x7f05008f
			public const int PermanentPriceOverride = 2131034255;
			
			// aapt resource value: 0x7f050090
			public const int Phone_Lookup = 2131034256;
			
			// aapt resource value: 0x7f050091
			public const int preferences = 2131034257;
			
			// aapt resource value: 0x7f050092
			public const int PreviousButton = 2131034258;
			
			// aapt resource value: 0x7f050093
			public const int PriceOverride = 2131034259;
			
			// aapt resource value: 0x7f050094
			public const int Printer = 2131034260;
			
			// aapt resource value: 0x7f050095
			public const int Propane = 2131034261;
			
			// aapt resource value: 0x7f050096
			public const int Propane_Inspection = 2131034262;
			
			// aapt resource value: 0x7f050097
			public const int PurchaseOrderInput = 2131034263;
			
			// aapt resource value: 0x7f050098
			public const int QuickEntryE = 2131034264;
			
			// aapt resource value: 0x7f050099
			public const int QuickEntryH = 2131034265;
			
			// aapt resource value: 0x7f05009a
			public const int QuickEntryI = 2131034266;
			
			// aapt resource value: 0x7f05009b
			public const int QuickEntryN = 2131034267;
			
			// aapt resource value: 0x7f05009c
			public const int QuickEntryP = 2131034268;
			
			// aapt resource value: 0x7f05009d
			public const int rectangle = 2131034269;
			
			// aapt resource value: 0x7f05009e
			public const int Rents = 2131034270;
			
			// aapt resource value: 0x7f05009f
			public const int ReplyButton = 2131034271;
			
			// aapt resource value: 0x7f0500a0
			public const int Reprint_Order_Invoice = 2131034272;
			
			// aapt resource value: 0x7f0500a1
			public const int Route_Input = 2131034273;
			
			// aapt resource value: 0x7f0500a2
			public const int route_list = 2131034274;
			
			// aapt resource value: 0x7f0500a4
			public const int salesdetail = 2131034276;
			
			// aapt resource value: 0x7f0500a3
			public const int Sales_Notes = 2131034275;
			
			// aapt resource value: 0x7f0500a5
			public const int Save = 2131034277;
			
			// aapt resource value: 0x7f0500a6
			public const int SaveMore = 2131034278;
			
			// aapt resource value: 0x7f0500a7
			public const int Search = 2131034279;
			
			// aapt resource value: 0x7f0500a8
			public const int SedimentAndWater = 2131034280;
			
			// aapt resource value: 0x7f0500a9
			public const int service_0 = 2131034281;
			
			// aapt resource value: 0x7f0500aa
			public const int service_1 = 2131034282;
			
			// aapt resource value: 0x7f0500ab
			public const int service_2 = 2131034283;
			
			// aapt resource value: 0x7f0500ac
			public const int service_3 = 2131034284;
			
			// aapt resource value: 0x7f0500ad
			public const int service_4 = 2131034285;
			
			// aapt resource value: 0x7f0500ae
			public const int service_x = 2131034286;
			
			// aapt resource value: 0x7f0500af
			public const int share = 2131034287;
			
			// aapt resource value: 0x7f0500b0
			public const int ShoppingCart = 2131034288;
			
			// aapt resource value: 0x7f0500b1
			public const int Signature = 2131034289;
			
			// aapt resource value: 0x7f0500b2
			public const int SiteInspection = 2131034290;
			
			// aapt resource value: 0x7f0500b3
			public const int Skip = 2131034291;
			
			// aapt resource value: 0x7f0500b4
			public const int SkipRemainingStops = 2131034292;
			
			// aapt resource value: 0x7f0500b5
			public const int SkipStop = 2131034293;
			
			// aapt resource value: 0x7f0500b6
			public const int sms = 2131034294;
			
			// aapt resource value: 0x7f0500b7
			public const int sortarrow = 2131034295;
			
			// aapt resource value: 0x7f0500b8
			public const int SpinnerArrow = 2131034296;
			
			// aapt resource value: 0x7f0500b9
			public const int SpinnerMinus = 2131034297;
			
			// aapt resource value: 0x7f0500ba
			public const int SpinnerPlus = 2131034298;
			
			// aapt resource value: 0x7f0500bb
			public const int SpinnerWithBorder = 2131034299;
			
			// aapt resource value: 0x7f0500bc
			public const int square = 2131034300;
			
			// aapt resource value: 0x7f0500bd
			public const int StandardInvoiceLabel = 2131034301;
			
			// aapt resource value: 0x7f0500be
			public const int StandardInvoiceLabel2 = 2131034302;
			
			// aapt resource value: 0x7f0500bf
			public const int star = 2131034303;
			
			// aapt resource value: 0x7f0500c0
			public const int subtract = 2131034304;
			
			// aapt resource value: 0x7f0500c1
			public const int survey = 2131034305;
			
			// aapt resource value: 0x7f0500c2
			public const int TakeMeThere = 2131034306;
			
			// aapt resource value: 0x7f0500c3
			public const int TankLevelToggleButtonCritical = 2131034307;
			
			// aapt resource value: 0x7f0500c4
			public const int TankLevelToggleButtonHigh = 2131034308;
			
			// aapt resource value: 0x7f0500c5
			public const int TankLevelToggleButtonLow = 2131034309;
			
			// aapt resource value: 0x7f0500c6
			public const int Ticket = 2131034310;
			
			// aapt resource value: 0x7f0500c7
			public const int Ticket2 = 2131034311;
			
			// aapt resource value: 0x7f0500c8
			public const int tools = 2131034312;
			
			// aapt resource value: 0x7f0500c9
			public const int Transfer = 2131034313;
			
			// aapt resource value: 0x7f0500ca
			public const int TransferDownload = 2131034314;
			
			// aapt resource value: 0x7f0500cb
			public const int TransferParameters = 2131034315;
			
			// aapt resource value: 0x7f0500cc
			public const int TransferSettings = 2131034316;
			
			// aapt resource value: 0x7f0500cd
			public const int TransferUpload = 2131034317;
			
			// aapt resource value: 0x7f0500ce
			public const int trapezoid = 2131034318;
			
			// aapt resource value: 0x7f0500cf
			public const int triangle = 2131034319;
			
			// aapt resource value: 0x7f0500d0
			public const int truck = 2131034320;
			
			// aapt resource value: 0x7f0500d1
			public const int truck_32 = 2131034321;
			
			// aapt resource value: 0x7f0500d2
			public const int truck_icon = 2131034322;
			
			// aapt resource value: 0x7f0500d3
			public const int truck_icon_32 = 2131034323;
			
			// aapt resource value: 0x7f0500d4
			public const int truck_in_out = 2131034324;
			
			// aapt resource value: 0x7f0500d5
			public const int truck_map_icon = 2131034325;
			
			// aapt resource value: 0x7f0500d6
			public const int Truck_Status = 2131034326;
			
			// aapt resource value: 0x7f0500d7
			public const int UnlockCode = 2131034327;
			
			// aapt resource value: 0x7f0500d8
			public const int Utilities_Settings = 2131034328;
			
			// aapt resource value: 0x7f0500d9
			public const int VehicleInspection = 2131034329;
			
			// aapt resource value: 0x7f0500da
			public const int view_border = 2131034330;
			
			// aapt resource value: 0x7f0500db
			public const int view_border_dark = 2131034331;
			
			// aapt resource value: 0x7f0500dc
			public const int warehouse = 2131034332;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
	}
}
#pragma warning restore 1591
