#pragma warning disable 1591

namespace SelviZa
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{

		public partial class String
		{
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Style
		{
			// aapt resource value: 0x7f0c0000
			public const int CustomEditText = 2131427328;
			
			// aapt resource value: 0x7f0c0001
			public const int CustomImageButton = 2131427329;
			
			// aapt resource value: 0x7f0c0002
			public const int CustomSpinner = 2131427330;
			
			// aapt resource value: 0x7f0c0003
			public const int CustomTabWidget = 2131427331;
			
			// aapt resource value: 0x7f0c0004
			public const int CustomTabWidgetText = 2131427332;
			
			// aapt resource value: 0x7f0c000a
			public const int largeText = 2131427338;
			
			// aapt resource value: 0x7f0c000b
			public const int largeTextBold = 2131427339;
			
			// aapt resource value: 0x7f0c0005
			public const int MangoMobileActionBar = 2131427333;
			
			// aapt resource value: 0x7f0c0006
			public const int MangoMobileDialogTheme = 2131427334;
			
			// aapt resource value: 0x7f0c0007
			public const int MangoMobileTheme = 2131427335;
			
			// aapt resource value: 0x7f0c0008
			public const int MangoMobileTheme_AlertDialog = 2131427336;
			
			// aapt resource value: 0x7f0c000c
			public const int mediumText = 2131427340;
			
			// aapt resource value: 0x7f0c000d
			public const int mediumTextBold = 2131427341;
			
			// aapt resource value: 0x7f0c000e
			public const int smallText = 2131427342;
			
			// aapt resource value: 0x7f0c000f
			public const int smallTextBold = 2131427343;
			
			// aapt resource value: 0x7f0c0009
			public const int SpinnerWithBorder = 2131427337;
			
			// aapt resource value: 0x7f0c0010
			public const int standardText = 2131427344;
			
			// aapt resource value: 0x7f0c0011
			public const int standardTextBold = 2131427345;
			
			// aapt resource value: 0x7f0c0012
			public const int tinyText = 2131427346;
			
			// aapt resource value: 0x7f0c0013
			public const int tinyTextBold = 2131427347;
			
			// aapt resource value: 0x7f0c0014
			public const int xlargeText = 2131427348;
			
			// aapt resource value: 0x7f0c0015
			public const int xlargeTextBold = 2131427349;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public partial class Styleable
		{
			// aapt resource value: { 0x7f030000 }
			public static int[] NumericUpDown = new int[] {
				2130837504};
			
			// aapt resource value: 0
			public const int NumericUpDown_Enabled = 0;
			
			// aapt resource value: { 0x7f03000c,0x7f03000d,0x7f03000e,0x7f03000f,0x7f030010,0x7f030011,0x7f030012,0x7f030013,0x7f030014,0x7f030015,0x7f030016,0x7f030017,0x7f030018,0x7f030019,0x7f03001a,0x7f03001b,0x7f03001c,0x7f03001d,0x7f03001e,0x7f030022,0x7f030023,0x7f030024,0x7f030025,0x7f030026,0x7f030027,0x7f030028,0x7f030029,0x7f03002a,0x7f03002b,0x7f03002c,0x7f03002d,0x7f03002e,0x7f030030,0x7f030031,0x7f030032,0x7f030033,0x7f030034,0x7f030035,0x7f030036,0x7f030037,0x7f030038,0x7f030039,0x7f03003a,0x7f03003b,0x7f03003c,0x7f030041,0x7f030042,0x7f030044,0x7f030045,0x7f030046,0x7f030047,0x7f030048,0x7f030049,0x7f03004a,0x7f03004b,0x7f03004c,0x7f03004d,0x7f030050,0x7f030051,0x7f030052,0x7f030059,0x7f03005a,0x7f03005b,0x7f030063,0x7f030066,0x7f030067,0x7f030069,0x7f03006d,0x7f030070,0x7f030071,0x7f030073,0x7f030075,0x7f030079,0x7f03007a,0x7f03007b,0x7f03007c,0x7f03007e,0x7f03007f,0x7f030081,0x7f030082,0x7f030083 }
			public static int[] SfCircularGauge = new int[] {
				2130837516,
				2130837517,
				2130837518,
				2130837519,
				2130837520,
				2130837521,
				2130837522,
				2130837523,
				2130837524,
				2130837525,
				2130837526,
				2130837527,
				2130837528,
				2130837529,
				2130837530,
				2130837531,
				2130837532,
				2130837533,
				2130837534,
				2130837538,
				2130837539,
				2130837540,
				2130837541,
				2130837542,
				2130837543,
				2130837544,
				2130837545,
				2130837546,
				2130837547,
				2130837548,
				2130837549,
				2130837550,
				2130837552,
				2130837553,
				2130837554,
				2130837555,
				2130837556,
				2130837557,
				2130837558,
				2130837559,
				2130837560,
				2130837561,
				2130837562,
				2130837563,
				2130837564,
				2130837569,
				2130837570,
				2130837572,
				2130837573,
				2130837574,
				2130837575,
				2130837576,
				2130837577,
				2130837578,
				2130837579,
				2130837580,
				2130837581,
				2130837584,
				2130837585,
				2130837586,
				2130837593,
				2130837594,
				2130837595,
				2130837603,
				2130837606,
				2130837607,
				2130837609,
				2130837613,
				2130837616,
				2130837617,
				2130837619,
				2130837621,
				2130837625,
				2130837626,
				2130837627,
				2130837628,
				2130837630,
				2130837631,
				2130837633,
				2130837634,
				2130837635};
			
			// aapt resource value: 0
			public const int SfCircularGauge_circularGaugeScaleDirection = 0;
			
			// aapt resource value: 1
			public const int SfCircularGauge_circularScaleInterval = 1;
			
			// aapt resource value: 2
			public const int SfCircularGauge_circularScaleLabelOffset = 2;
			
			// aapt resource value: 3
			public const int SfCircularGauge_circularScaleLabelPostfix = 3;
			
			// aapt resource value: 4
			public const int SfCircularGauge_circularScaleLabelPrefix = 4;
			
			// aapt resource value: 5
			public const int SfCircularGauge_circularScaleLabelTextColor = 5;
			
			// aapt resource value: 6
			public const int SfCircularGauge_circularScaleLabelTextSize = 6;
			
			// aapt resource value: 7
			public const int SfCircularGauge_circularScaleMajorTickColor = 7;
			
			// aapt resource value: 8
			public const int SfCircularGauge_circularScaleMajorTickOffset = 8;
			
			// aapt resource value: 9
			public const int SfCircularGauge_circularScaleMaximumLabels = 9;
			
			// aapt resource value: 10
			public const int SfCircularGauge_circularScaleMinorTickColor = 10;
			
			// aapt resource value: 11
			public const int SfCircularGauge_circularScaleMinorTickOffset = 11;
			
			// aapt resource value: 12
			public const int SfCircularGauge_circularScaleMinorTicksPerInterval = 12;
			
			// aapt resource value: 13
			public const int SfCircularGauge_circularScaleRangeColor = 13;
			
			// aapt resource value: 14
			public const int SfCircularGauge_circularScaleRangeEndValue = 14;
			
			// aapt resource value: 15
			public const int SfCircularGauge_circularScaleRangeOffset = 15;
			
			// aapt resource value: 16
			public const int SfCircularGauge_circularScaleRangeStartValue = 16;
			
			// aapt resource value: 17
			public const int SfCircularGauge_circularScaleShowLabels = 17;
			
			// aapt resource value: 18
			public const int SfCircularGauge_circularScaleShowTicks = 18;
			
			// aapt resource value: 19
			public const int SfCircularGauge_gaugeCircularCoefficient = 19;
			
			// aapt resource value: 20
			public const int SfCircularGauge_gaugeHeaderAlignment = 20;
			
			// aapt resource value: 21
			public const int SfCircularGauge_gaugeHorizontalHeaderPosition = 21;
			
			// aapt resource value: 22
			public const int SfCircularGauge_gaugeText = 22;
			
			// aapt resource value: 23
			public const int SfCircularGauge_gaugeTextColor = 23;
			
			// aapt resource value: 24
			public const int SfCircularGauge_gaugeTextSize = 24;
			
			// aapt resource value: 25
			public const int SfCircularGauge_gaugeVerticalHeaderPosition = 25;
			
			// aapt resource value: 26
			public const int SfCircularGauge_markerPointerColor = 26;
			
			// aapt resource value: 27
			public const int SfCircularGauge_markerPointerHeight = 27;
			
			// aapt resource value: 28
			public const int SfCircularGauge_markerPointerOffset = 28;
			
			// aapt resource value: 29
			public const int SfCircularGauge_markerPointerValue = 29;
			
			// aapt resource value: 30
			public const int SfCircularGauge_markerPointerWidth = 30;
			
			// aapt resource value: 31
			public const int SfCircularGauge_markerShape = 31;
			
			// aapt resource value: 32
			public const int SfCircularGauge_needlePointerColor = 32;
			
			// aapt resource value: 33
			public const int SfCircularGauge_needlePointerKnobColor = 33;
			
			// aapt resource value: 34
			public const int SfCircularGauge_needlePointerKnobRadius = 34;
			
			// aapt resource value: 35
			public const int SfCircularGauge_needlePointerKnobStrokeColor = 35;
			
			// aapt resource value: 36
			public const int SfCircularGauge_needlePointerKnobStrokeWidth = 36;
			
			// aapt resource value: 37
			public const int SfCircularGauge_needlePointerLengthFactor = 37;
			
			// aapt resource value: 38
			public const int SfCircularGauge_needlePointerTailColor = 38;
			
			// aapt resource value: 39
			public const int SfCircularGauge_needlePointerTailLengthFactor = 39;
			
			// aapt resource value: 40
			public const int SfCircularGauge_needlePointerTailStrokeColor = 40;
			
			// aapt resource value: 41
			public const int SfCircularGauge_needlePointerTailStrokeWidth = 41;
			
			// aapt resource value: 42
			public const int SfCircularGauge_needlePointerType = 42;
			
			// aapt resource value: 43
			public const int SfCircularGauge_needlePointerValue = 43;
			
			// aapt resource value: 44
			public const int SfCircularGauge_needlePointerWidth = 44;
			
			// aapt resource value: 45
			public const int SfCircularGauge_rangeInnerEndOffset = 45;
			
			// aapt resource value: 46
			public const int SfCircularGauge_rangeInnerStartOffset = 46;
			
			// aapt resource value: 47
			public const int SfCircularGauge_rangeOuterEndOffset = 47;
			
			// aapt resource value: 48
			public const int SfCircularGauge_rangeOuterStartOffset = 48;
			
			// aapt resource value: 49
			public const int SfCircularGauge_rangePointerCap = 49;
			
			// aapt resource value: 50
			public const int SfCircularGauge_rangePointerColor = 50;
			
			// aapt resource value: 51
			public const int SfCircularGauge_rangePointerEndOffset = 51;
			
			// aapt resource value: 52
			public const int SfCircularGauge_rangePointerOffset = 52;
			
			// aapt resource value: 53
			public const int SfCircularGauge_rangePointerStartOffset = 53;
			
			// aapt resource value: 54
			public const int SfCircularGauge_rangePointerStartValue = 54;
			
			// aapt resource value: 55
			public const int SfCircularGauge_rangePointerValue = 55;
			
			// aapt resource value: 56
			public const int SfCircularGauge_rangePointerWidth = 56;
			
			// aapt resource value: 57
			public const int SfCircularGauge_rangeWidth = 57;
			
			// aapt resource value: 58
			public const int SfCircularGauge_scaleAutoAngle = 58;
			
			// aapt resource value: 59
			public const int SfCircularGauge_scaleAutoInterval = 59;
			
			// aapt resource value: 60
			public const int SfCircularGauge_scaleEndAngle = 60;
			
			// aapt resource value: 61
			public const int SfCircularGauge_scaleEndOffset = 61;
			
			// aapt resource value: 62
			public const int SfCircularGauge_scaleEndValue = 62;
			
			// aapt resource value: 63
			public const int SfCircularGauge_scaleMajorTickEndOffset = 63;
			
			// aapt resource value: 64
			public const int SfCircularGauge_scaleMajorTickSize = 64;
			
			// aapt resource value: 65
			public const int SfCircularGauge_scaleMajorTickStartOffset = 65;
			
			// aapt resource value: 66
			public const int SfCircularGauge_scaleMajorTickWidth = 66;
			
			// aapt resource value: 67
			public const int SfCircularGauge_scaleMinorTickEndOffset = 67;
			
			// aapt resource value: 68
			public const int SfCircularGauge_scaleMinorTickSize = 68;
			
			// aapt resource value: 69
			public const int SfCircularGauge_scaleMinorTickStartOffset = 69;
			
			// aapt resource value: 70
			public const int SfCircularGauge_scaleMinorTickWidth = 70;
			
			// aapt resource value: 71
			public const int SfCircularGauge_scaleNumberofDecimalDigits = 71;
			
			// aapt resource value: 72
			public const int SfCircularGauge_scaleRadiusFactor = 72;
			
			// aapt resource value: 73
			public const int SfCircularGauge_scaleRimColor = 73;
			
			// aapt resource value: 74
			public const int SfCircularGauge_scaleRimWidth = 74;
			
			// aapt resource value: 75
			public const int SfCircularGauge_scaleShowFirstLabel = 75;
			
			// aapt resource value: 76
			public const int SfCircularGauge_scaleShowLastLabel = 76;
			
			// aapt resource value: 77
			public const int SfCircularGauge_scaleShowRim = 77;
			
			// aapt resource value: 78
			public const int SfCircularGauge_scaleStartAngle = 78;
			
			// aapt resource value: 79
			public const int SfCircularGauge_scaleStartOffset = 79;
			
			// aapt resource value: 80
			public const int SfCircularGauge_scaleStartValue = 80;
			
			// aapt resource value: { 0x7f030007,0x7f030008,0x7f030009,0x7f03000a,0x7f03000b,0x7f03001f,0x7f030020,0x7f030084 }
			public static int[] SfDigitalGauge = new int[] {
				2130837511,
				2130837512,
				2130837513,
				2130837514,
				2130837515,
				2130837535,
				2130837536,
				2130837636};
			
			// aapt resource value: 0
			public const int SfDigitalGauge_characterHeight = 0;
			
			// aapt resource value: 1
			public const int SfDigitalGauge_characterSpacing = 1;
			
			// aapt resource value: 2
			public const int SfDigitalGauge_characterStrokeColor = 2;
			
			// aapt resource value: 3
			public const int SfDigitalGauge_characterType = 3;
			
			// aapt resource value: 4
			public const int SfDigitalGauge_characterWidth = 4;
			
			// aapt resource value: 5
			public const int SfDigitalGauge_dimmedSegmentAlpha = 5;
			
			// aapt resource value: 6
			public const int SfDigitalGauge_dimmedSegmentColor = 6;
			
			// aapt resource value: 7
			public const int SfDigitalGauge_segmentStrokeWidth = 7;
			
			// aapt resource value: { 0x7f030002,0x7f030003,0x7f030004,0x7f030005,0x7f030006,0x7f03002f,0x7f03003e,0x7f03003f,0x7f030040,0x7f030043,0x7f03004e,0x7f03004f,0x7f030053,0x7f030054,0x7f030055,0x7f030056,0x7f030057,0x7f030058,0x7f03005c,0x7f03005d,0x7f03005e,0x7f03005f,0x7f030060,0x7f030061,0x7f030062,0x7f030064,0x7f030065,0x7f030068,0x7f03006a,0x7f03006b,0x7f03006c,0x7f03006e,0x7f03006f,0x7f030072,0x7f030074,0x7f030076,0x7f030077,0x7f030078,0x7f03007d,0x7f030080,0x7f030089,0x7f03008a,0x7f03008b,0x7f03008c,0x7f03008d }
			public static int[] SfLinearGauge = new int[] {
				2130837506,
				2130837507,
				2130837508,
				2130837509,
				2130837510,
				2130837551,
				2130837566,
				2130837567,
				2130837568,
				2130837571,
				2130837582,
				2130837583,
				2130837587,
				2130837588,
				2130837589,
				2130837590,
				2130837591,
				2130837592,
				2130837596,
				2130837597,
				2130837598,
				2130837599,
				2130837600,
				2130837601,
				2130837602,
				2130837604,
				2130837605,
				2130837608,
				2130837610,
				2130837611,
				2130837612,
				2130837614,
				2130837615,
				2130837618,
				2130837620,
				2130837622,
				2130837623,
				2130837624,
				2130837629,
				2130837632,
				2130837641,
				2130837642,
				2130837643,
				2130837644,
				2130837645};
			
			// aapt resource value: 0
			public const int SfLinearGauge_barPointerColor = 0;
			
			// aapt resource value: 1
			public const int SfLinearGauge_barPointerCornerRadius = 1;
			
			// aapt resource value: 2
			public const int SfLinearGauge_barPointerCornerRadiusType = 2;
			
			// aapt resource value: 3
			public const int SfLinearGauge_barPointerStrokeWidth = 3;
			
			// aapt resource value: 4
			public const int SfLinearGauge_barPointerValue = 4;
			
			// aapt resource value: 5
			public const int SfLinearGauge_maximumLabels = 5;
			
			// aapt resource value: 6
			public const int SfLinearGauge_rangeColor = 6;
			
			// aapt resource value: 7
			public const int SfLinearGauge_rangeEndValue = 7;
			
			// aapt resource value: 8
			public const int SfLinearGauge_rangeEndWidth = 8;
			
			// aapt resource value: 9
			public const int SfLinearGauge_rangeOffset = 9;
			
			// aapt resource value: 10
			public const int SfLinearGauge_rangeStartValue = 10;
			
			// aapt resource value: 11
			public const int SfLinearGauge_rangeStartWidth = 11;
			
			// aapt resource value: 12
			public const int SfLinearGauge_scaleBarColor = 12;
			
			// aapt resource value: 13
			public const int SfLinearGauge_scaleBarLength = 13;
			
			// aapt resource value: 14
			public const int SfLinearGauge_scaleBarSize = 14;
			
			// aapt resource value: 15
			public const int SfLinearGauge_scaleCornerRadius = 15;
			
			// aapt resource value: 16
			public const int SfLinearGauge_scaleCornerRadiusType = 16;
			
			// aapt resource value: 17
			public const int SfLinearGauge_scaleDirection = 17;
			
			// aapt resource value: 18
			public const int SfLinearGauge_scaleInterval = 18;
			
			// aapt resource value: 19
			public const int SfLinearGauge_scaleLabelColor = 19;
			
			// aapt resource value: 20
			public const int SfLinearGauge_scaleLabelFontSize = 20;
			
			// aapt resource value: 21
			public const int SfLinearGauge_scaleLabelOffset = 21;
			
			// aapt resource value: 22
			public const int SfLinearGauge_scaleLabelPostfix = 22;
			
			// aapt resource value: 23
			public const int SfLinearGauge_scaleLabelPrefix = 23;
			
			// aapt resource value: 24
			public const int SfLinearGauge_scaleMajorTickColor = 24;
			
			// aapt resource value: 25
			public const int SfLinearGauge_scaleMajorTickLength = 25;
			
			// aapt resource value: 26
			public const int SfLinearGauge_scaleMajorTickOffset = 26;
			
			// aapt resource value: 27
			public const int SfLinearGauge_scaleMajorTickStrokeWidth = 27;
			
			// aapt resource value: 28
			public const int SfLinearGauge_scaleMaximum = 28;
			
			// aapt resource value: 29
			public const int SfLinearGauge_scaleMinimum = 29;
			
			// aapt resource value: 30
			public const int SfLinearGauge_scaleMinorTickColor = 30;
			
			// aapt resource value: 31
			public const int SfLinearGauge_scaleMinorTickLength = 31;
			
			// aapt resource value: 32
			public const int SfLinearGauge_scaleMinorTickOffset = 32;
			
			// aapt resource value: 34
			public const int SfLinearGauge_scaleMinorTicksPerInterval = 34;
			
			// aapt resource value: 33
			public const int SfLinearGauge_scaleMinorTickStrokeWidth = 33;
			
			// aapt resource value: 35
			public const int SfLinearGauge_scaleOffset = 35;
			
			// aapt resource value: 36
			public const int SfLinearGauge_scaleOpposedPosition = 36;
			
			// aapt resource value: 37
			public const int SfLinearGauge_scaleOrientation = 37;
			
			// aapt resource value: 38
			public const int SfLinearGauge_scaleShowLabels = 38;
			
			// aapt resource value: 39
			public const int SfLinearGauge_scaleShowTicks = 39;
			
			// aapt resource value: 40
			public const int SfLinearGauge_symbolPointerColor = 40;
			
			// aapt resource value: 41
			public const int SfLinearGauge_symbolPointerOffset = 41;
			
			// aapt resource value: 42
			public const int SfLinearGauge_symbolPointerStrokeWidth = 42;
			
			// aapt resource value: 43
			public const int SfLinearGauge_symbolPointerValue = 43;
			
			// aapt resource value: 44
			public const int SfLinearGauge_symbolPosition = 44;
			
			// aapt resource value: { 0x7f030001,0x7f030021,0x7f03003d,0x7f030085,0x7f030086,0x7f030087,0x7f030088 }
			public static int[] signaturecapture = new int[] {
				2130837505,
				2130837537,
				2130837565,
				2130837637,
				2130837638,
				2130837639,
				2130837640};
			
			// aapt resource value: 0
			public const int signaturecapture_background_color = 0;
			
			// aapt resource value: 1
			public const int signaturecapture_draw_signature_line = 1;
			
			// aapt resource value: 2
			public const int signaturecapture_paint_color = 2;
			
			// aapt resource value: 3
			public const int signaturecapture_stroke_cap = 3;
			
			// aapt resource value: 4
			public const int signaturecapture_stroke_join = 4;
			
			// aapt resource value: 5
			public const int signaturecapture_stroke_style = 5;
			
			// aapt resource value: 6
			public const int signaturecapture_stroke_width = 6;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
		
		public partial class Xml
		{
			
			// aapt resource value: 0x7f050000
			public const int provider_paths = 2131558400;
			
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml()
			{
			}
		}
		
	}
}
#pragma warning restore 1591
