namespace SelviZa.Data.Enum
{
    /// <summary>
    /// How a piece of equipment went to the customer (Equipment.SoldAs): sold, or rented on its
    /// first rent line. 0 is neither.
    /// </summary>
    public enum EquipmentMovementInvoiceType
    {
        Sale = 1,
        Rental1 = 2,
    }
}
