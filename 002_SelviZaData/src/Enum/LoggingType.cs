namespace SelviZa.Data.Enum
{
    /// <summary>
    /// Explicit numbers; append new categories with the next free value.
    /// </summary>
    public enum LoggingType
    {
        Data = 0,
        Printing = 1,
        Communications = 2,
        RMLive = 3,
        Other = 4,
        ReportOutput = 5,
        CompressionUtility = 6,
        SerialCommunications = 7,
        Invoice = 8,
        Meter = 9,
        Scanning = 10,
        ApplicationCrash = 11,
        InstallError = 12
    }
}
