namespace SelviZa
{
    // Resources of the sale-extra and payment screens (range 0x4000-0x4FFF).
    public partial class Resource
    {
        public partial class Id
        {
            public const int lstLevel = 0x7f064000;
            public const int lstEquipmentType = 0x7f064001;
        }

        public partial class String
        {
            public const int ROAOpenItemRow = 0x7f0a4000;
            public const int ROAAppliedTotal = 0x7f0a4001;
            public const int InvalidNextDeliveryDate = 0x7f0a4002;
            public const int CylinderCountRow = 0x7f0a4003;
            public const int LeaseSignatureAndNameRequired = 0x7f0a4004;
            public const int DefaultProductRow = 0x7f0a4005;
            public const int SurveyDone = 0x7f0a4006;
            public const int NoEquipment = 0x7f0a4007;
        }
    }
}
