namespace SelviZa.Common.DataLayer.Data {
	/// <summary>
	/// Plain value holder with no table attributes; which of the two amount modes applies is chosen
	/// by DiscountPercent.
	/// </summary>
	public class TransactionInvoiceDetailDiscount {
        public TransactionInvoiceDetailDiscount() { }
		/// <summary>
		/// How was this discount added
		/// </summary>
		public InvoiceDetailDiscountType DiscountType { get; set; }
        /// <summary>
		/// The discount amount to use if this discount is NOT a percent discount
		/// </summary>
		public decimal DiscountAmount { get; set; }
		/// <summary>
		/// Is this discount a percent discount ?
		/// </summary>
		public bool DiscountPercent { get; set; }
	}
}
