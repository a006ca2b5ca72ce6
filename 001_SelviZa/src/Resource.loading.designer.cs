namespace SelviZa
{
    public partial class Resource
    {
        public partial class Layout
        {
            public const int LCRIIReconciliation = 2131251200;
        }
    }
}
