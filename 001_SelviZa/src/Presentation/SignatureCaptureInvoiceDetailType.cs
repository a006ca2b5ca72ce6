/*
 * Row kinds in the invoice detail shown at signature capture.
 */
namespace SelviZa.Presentation
{
    public enum SignatureCaptureInvoiceDetailType
    {
        DetailHeader = 0,
        Detail = 1,
        EquipmentHeader = 2,
        EquipmentService = 3,
        Text = 4,
        Spacer = 5,
    }
}
