/*
 * Ways meter readings are transferred; some members carry Description display text.
 */
namespace SelviZa.Common.DataLayer.Data
{
    public enum MeterTransferType
    {
        /// <summary>
        /// Empty is 0, the default value, and is distinct from None at 1, so an unset field is not
        /// None.
        /// </summary>
        Empty = 0,
        None = 1,
        [System.ComponentModel.Description("LCR-II Blackbox")] LCRIIBlackbox = 2,
        [System.ComponentModel.Description("MID:COMM 8000")] MidComm8000 = 3,
        [System.ComponentModel.Description("TCS 3000")] TCS3000 = 4,
        [System.ComponentModel.Description("Manual Input")] Manual = 5,
        [System.ComponentModel.Description("LCR-II Direct")] LCRIIDirect = 6,
        [System.ComponentModel.Description("LCR-II Dual Dongle")] LCRIIDualDongle = 7,
        BTU3 = 8,
        Partial = 9,
    }
}
