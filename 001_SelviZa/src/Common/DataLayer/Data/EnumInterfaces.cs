/*
 * Settings for out-of-stock handling, scanner and camera type, product fast find, product line
 * placement and skipped photos; each starts at 0.
 */
namespace SelviZa.Common.DataLayer.Data
{
    public enum OutOfStockValue
    {
        None = 0,
        Warning = 1,
        ProhibitSale = 2,
    }

    public enum ScannerType
    {
        Camera = 0,
        SX4 = 1,
        Wedge = 2,
    }

    public enum CameraResolutionType
    {
        None = 0,
        Low = 1,
        Medium = 2,
        High = 3,
    }

    public enum ProductFastFindType
    {
        Disabled = 0,
        SearchOnCode = 1,
        SearchOnDescription = 2,
    }

    public enum ShowProductLocation
    {
        /// <summary>
        /// Standard is 0, the value an unset field takes.
        /// </summary>
        Standard = 0,
        AboveSalesTax = 1,
        BelowSalesTax = 2,
        // Left out of the shipment lines of the invoice.
        Production = 3,
    }

    public enum SkipPhotoType
    {
        None = 0,
        Allowed = 1,
        Required = 2,
    }
}
