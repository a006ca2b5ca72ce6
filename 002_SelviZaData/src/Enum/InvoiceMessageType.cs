/*
 * Invoice message sections 0 to 8 under several alternate names, plus print markers from 9 up.
 */
namespace SelviZa.Data.Enum
{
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
        DTRFooter,
        Customer_Sales = Header,
        Invoice = Header,
        Trailer = Footer,
        PostReceiptMessage = PostReceipt,
        Printed = PostReceipt,
        RemitToMessage = RemitTo,
        Remittance = RemitTo,
        /// <summary>
        /// The explicit 9 is needed: after Remittance (4), the next value would be 5, the same as
        /// PostReceipt.
        /// </summary>
        BeginPrinting = 9,
        EndPrinting,
        Undefined,
    }
}
