/*
 * Groups small enums for pricing, calendars, history records, input rules, invoices, discounts,
 * mapping, open items, inspections, structures and warehouses; most start at 0 but several do not.
 */
using System.ComponentModel;

namespace SelviZa.Common.DataLayer.Data
{
    public enum AdvancedPricingType
    {
        None = 0,
        Default = 1,
        OverridePrice = 2,
        QuantityDiscount = 3,
        CostPlus = 4,
    }

    /// <summary>
    /// Apart from None, every member is negative and the values are not consecutive, so code must
    /// not assume a 0-to-n range.
    /// </summary>
    public enum CalendarType
    {
        None = 0,
        Standard = -2,
        Skip = -5,
        Special = -8,
        Drag = -9,
        Trip = -99,
    }

    public enum HistoryType
    {
        InvoiceHeader = 0,
        InvoiceDetail = 1,
        Payment = 2,
        Last5Header = 3,
        Last5Date = 4,
        Last5Quantities = 5,
        Total = 6,
    }

    public enum InputLevel
    {
        None = 0,
        Allowed = 1,
        Required = 2,
        /// <summary>
        /// NotDisplayed is an alias of None, so both are 0 and cannot be told apart after
        /// assignment.
        /// </summary>
        NotDisplayed = None,
    }

    public enum InvoiceDetailDiscountType
    {
        GroupQuantity = 0,
        FullPayment = 1,
    }

    public enum InvoiceEditType
    {
        Never = 0,
        AllowWithoutPayment = 1,
    }

    public enum InvoiceHeaderType
    {
        AllowAlternateHeading = 0,
        AllowInvoiceForReceiptCustomers = 1,
        NoOptions = 2,
        NotInvoice = 3,
    }

    public enum ItemDiscountType
    {
        /// <summary>
        /// Starts at 1; 0 names no discount type.
        /// </summary>
        Product = 1,
        ProductClass = 2,
        ProductGroup = 3,
    }

    public enum MappingMode
    {
        Stops = 0,
        Trucks = 1,
        Meters = 2,
        SelectedOffRoute = 3,
    }

    public enum OpenItemType
    {
        Invoice = 0,
        Payment = 1,
    }

    public enum PropaneInspectionCheckType
    {
        Customer = 0,
        Driver = 1,
    }

    public enum StructureType
    {
        [Description("")] None = 0,
        [Description("Building")] Building = 1,
        [Description("Home")] Home = 2,
        [Description("Mobile Home")] MobileHome = 3,
        [Description("Other")] Other = 4,
    }

    public enum WarehouseType
    {
        /// <summary>
        /// Values start at 3, so casting 0, 1 or 2 yields an unnamed warehouse type.
        /// </summary>
        Mobile = 3,
        Permanent = 4,
    }
}
