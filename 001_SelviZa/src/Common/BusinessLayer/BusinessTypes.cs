using SelviZa.Data.Enum;

namespace SelviZa.Common.BusinessLayer
{
    /// <summary>
    /// The progress percentage LCRII reports with a status text.
    /// </summary>
    public enum ReportProgressType
    {
        SetStatus = 0,
    }
}

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Names the pricing and promotion code reads the header's sale type under.
    /// </summary>
    public static class SaleType
    {
        public const TransactionType Sale = TransactionType.Sales;
        public const TransactionType V = TransactionType.Sales;
    }

    /// <summary>
    /// Note types of special requests, after those of NoteType.
    /// </summary>
    public enum SpecialRequestType
    {
        ForwardSales = 5,
    }

    public static class DataRecordTransaction
    {
        /// <summary>
        /// Invoice line types that move stock within the truck rather than off it.
        /// </summary>
        public enum DataRecordTransactionType
        {
            Mixdown = 111,
            CaseBreak = 112,
            Damaged = 113,
        }
    }

    public static class Constants
    {
        /// <summary>
        /// Vehicle inspection header kinds, as VehicleInspectionType: before and after the route.
        /// </summary>
        public enum InspectionHeaderType
        {
            Pre = 0,
            Post = 1,
        }
    }
}
