namespace SelviZa.Data.Enum
{
    public enum PrinterCommunicationType
    {
        None = 0,
        Serial,
        IrDA,
        Bluetooth,
        Wifi,
        /// <summary>
        /// Console is set to 999 so it stays apart from the link types before it.
        /// </summary>
        Console = 999,
    }
}
