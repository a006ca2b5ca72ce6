using SelviZa.Common.DataLayer.Data;

namespace SelviZa.Presentation
{
    /// <summary>
    /// One shopping cart row: an invoice line, or with no line a total with its description
    /// ("---" and "....." draw separator lines).
    /// </summary>
    public class ShoppingCartRowAdapterData
    {
        public TransactionInvoiceDetail Detail { get; set; }
        public bool Scanned { get; set; }
        public bool OnlyDescription { get; set; }
        public string TotalDescription { get; set; } = "";
        public decimal Total { get; set; }
        public bool UnitCodeSummary { get; set; }
    }
}
