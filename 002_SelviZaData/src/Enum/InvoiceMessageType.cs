namespace SelviZa.Data.Enum
{
    /// <summary>
    /// Implicit numbering from zero; append new message kinds at the end.
    /// </summary>
    public enum InvoiceMessageType
    {
        Header = 0,
        Footer,
        Prepay,
        PrepayWarning,
        RemitTo,
        PostReceipt,
        LeaseReceipt,
        DTRHeader,
        DTRFooter
    }
}
