/*
 * Display styles for a driver name and product kinds; both start at 0, making FullName and
 * Standard the defaults.
 */
using SelviZa.BusinessLayer;
using SelviZa.Data;

namespace SelviZa.Common.DataLayer.Data
{
    public enum DriverNameDisplayType
    {
        FullName = 0,
        Initials = 1,
        FirstNameAndLastInitial = 2,
    }

    public enum ProductType
    {
        Standard = 0,
        Rent = 1,
        Redemption = 2,
        Deposit = 3,
        Skip = 4,
        EmptyBottle = 5,
    }
}
