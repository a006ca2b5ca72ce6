namespace SelviZa.Common.BusinessLayer
{
    public partial class Invoice
    {
    }
}
