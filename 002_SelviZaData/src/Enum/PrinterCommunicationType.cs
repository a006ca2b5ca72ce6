namespace SelviZa.Data.Enum
{
    public enum PrinterCommunicationType
    {
        None = 0,
        Serial,
        IrDA,
        Bluetooth,
        Wifi,
        BuiltIn = 5,
        UsbLink = 6,
        BlueToothWifi = 7,
        USB = 8,
        Any = 9,
        Undefined = 10,
        /// <summary>
        /// Console is set to 999 so it stays apart from the link types before it.
        /// </summary>
        Console = 999,
    }
}
