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
        /// <summary>
        /// BlueToothWifi is the Bluetooth link (the Bluetooth devices menu reads the saved printer's name through it).
        /// </summary>
        BlueToothWifi = Bluetooth,
        USB = 8,
        /// <summary>
        /// Any and Undefined ask for no link of their own: the handheld class's link is used, as for None.
        /// </summary>
        Any = None,
        Undefined = None,
        /// <summary>
        /// Console is set to 999 so it stays apart from the link types before it.
        /// </summary>
        Console = 999,
    }
}
