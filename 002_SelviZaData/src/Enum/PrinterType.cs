namespace SelviZa.Data.Enum
{
    /// <summary>
    /// Values are explicit and 4 is skipped, so a stored 4 maps to no member.
    /// </summary>
    public enum PrinterType
    {
        /// <summary>
        /// Zero means no printer configured.
        /// </summary>
        None = 0,
        PTB3 = 1,
        BT4 = 2,
        Zebra4Inch = 3,
        FieldProRT43 = 5,
        ONeil4Inch = 6,
        CMP = 7,
        PTB2 = 8,
        /// <summary>
        /// Meter, MeterV2, MeterIQ, CardReader and POSTerminal share this enum though they are not
        /// printers.
        /// </summary>
        Meter = 9,
        StarMicronicsWSPi350 = 10,
        SeikoDPUS445 = 11,
        StarMicronicsSMS220 = 12,
        CMP30 = 13,
        MTPIII = 14,
        Zebra3Inch = 15,
        IntermecPB42 = 16,
        IntermecPB21 = 17,
        DPP350 = 18,
        IntermecPB51 = 19,
        MiniThermal3Inch = 20,
        L51 = 21,
        L52 = 22,
        BB3 = 23,
        BB2 = 24,
        MTP400 = 25,
        IPCDPP250 = 26,
        TMT20II = 27,
        MeterV2 = 28,
        MeterIQ = 29,
        CardReader = 30,
        BTU3 = 31,
        WSPMC350 = 32,
        POSTerminal = 33,
    }
}
