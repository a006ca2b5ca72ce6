#pragma warning disable 1591

namespace SelviZa
{
	public partial class Resource
	{
		public partial class Id
		{
			public const int linearlayout_stopflags = 0x7f061000;
			public const int custStopDelTimesListView = 0x7f061001;
		}

		public partial class Layout
		{
			public const int FragmentDriverInstructions = 0x7f081000;
			public const int FragmentDriverInstructionsEdit = 0x7f081001;
		}

		public partial class String
		{
			public const int genericMapCode = 0x7f0a1000;
			public const int genericKeyNumber = 0x7f0a1001;
			public const int genericClientID = 0x7f0a1002;
			public const int genericStopNumber = 0x7f0a1003;
			public const int genericPhone = 0x7f0a1004;
			public const int orderPhoneNumbers = 0x7f0a1005;
			public const int driverInstrOpenHours = 0x7f0a1006;
			public const int genericAtTime = 0x7f0a1007;
			public const int genericPickup = 0x7f0a1008;
			public const int orderDelivery = 0x7f0a1009;
		}
	}
}
