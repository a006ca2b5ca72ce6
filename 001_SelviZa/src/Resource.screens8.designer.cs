#pragma warning disable 1591

namespace SelviZa
{
	public partial class Resource
	{
		public partial class Id
		{
			public const int linearlayout_stopflags = 0x7f062000;
			public const int custStopDelTimesListView = 0x7f062001;
		}

		public partial class Layout
		{
			public const int FragmentDriverInstructions = 0x7f082000;
			public const int FragmentDriverInstructionsEdit = 0x7f082001;
		}

		public partial class String
		{
			public const int genericClientID = 0x7f0a2000;
			public const int genericStopNumber = 0x7f0a2001;
			public const int genericPhone = 0x7f0a2002;
			public const int orderPhoneNumbers = 0x7f0a2003;
			public const int genericMapCode = 0x7f0a2004;
			public const int genericKeyNumber = 0x7f0a2005;
			public const int driverInstrOpenHours = 0x7f0a2006;
			public const int genericAtTime = 0x7f0a2007;
			public const int genericPickup = 0x7f0a2008;
			public const int orderDelivery = 0x7f0a2009;
		}
	}
}
