/*
 * Printer detection choices: 0 for none, 1 to auto-detect, and 2 to 8 for specific device models.
 */
namespace SelviZa.Data.Enum
{
    public enum PrinterDetectionType
    {
        None = 0,
        AutoDetect = 1,
        OneilMicroFlash2 = 2,
        StarDP8340 = 3,
        ONeilMicroflash4 = 4,
        ExtechS2000 = 5,
        IP55 = 6,
        Woosim2Inch = 7,
        BluetoothDongle = 8,
    }
}
