namespace SelviZa.Presentation
{
    /// <summary>
    /// Different reports that can be previewed on the Mobile Device.
    /// </summary>
    public enum PreviewReport
    {
        /// <summary>
        /// None has an empty Description.
        /// </summary>
        [System.ComponentModel.Description("")] None = 0,
        [System.ComponentModel.Description("Day End Payments")] DayEndPayments = 1,
        /// <summary>
        /// A switch can list StockSummary or PerpetualInventory, not both, since both are 2.
        /// </summary>
        [System.ComponentModel.Description("Stock Summary")] StockSummary = 2,
        [System.ComponentModel.Description("Variance Report")] Variance = 3,
        [System.ComponentModel.Description("Propane Inspection Comments")] PropaneInspectionComments = 4,
        // With the perpetual inventory module the stock summary is previewed under this name.
        [System.ComponentModel.Description("Stock Summary")] PerpetualInventory = StockSummary,
    }
}
