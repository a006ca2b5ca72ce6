/*
 * Options for mileage entry timing, dunning message age and customer release code kind, each
 * numbered from 0.
 */
using SelviZa.Data.Enum;

namespace SelviZa.Common.DataLayer.Data
{
    public enum EndOfDayMileageEntryType
    {
        None = 0,
        NoMileageEntry = 1,
        AfterEachStop = 2,
        BeforeEachStop = 3,
        EndOfDay = 4,
    }

    public enum DunningMessageType
    {
        SixtyDays = 0,
        NinetyDays = 1,
        OneHundredTwentyDays = 2,
    }

    public enum CustomerReleaseCodeType
    {
        Sales = 0,
        Price = 1,
    }
}
