namespace SelviZa.Data.Enum
{
    /// <summary>
    /// Printer paper widths in inches, as PrinterSettings.PrintWidth gives them.
    /// </summary>
    public enum ReceiptPrintWidth
    {
        W3Column = 3,
        WHalfSheet = 4,
    }
}
