/*
 * Holds quantities split between an original product and the product it is counted under, as
 * returned by Product.GetLoadReference.
 */
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SelviZa.Data;

namespace SelviZa.Common.DataLayer.Data
{
    public class LoadReference
    {
        /// <summary>
        /// The OriginalProduct fields are the part left on the original product; the variance
        /// report gives them their own row when they are non-zero.
        /// </summary>
        public Product OriginalProduct {get; set;}
        public decimal OriginalProductRemainingQuantity {get; set;}
        public decimal OriginalProductRemainingStartingQuantity {get; set;}
        public decimal OriginalProductRemainingBrokenQuantity {get; set;}
        public decimal OriginalProductRemainingQuantityIn { get; set; }
        public decimal OriginalProductRemainingQuantityInDamaged { get; set; }
        public decimal OriginalProductRemainingQuantitySold { get; set; }
        /// <summary>
        /// The LoadReference fields are the part converted to the reference product.
        /// </summary>
        public Product LoadReferenceProduct {get; set;}
        public decimal LoadReferenceQuantity {get; set;}
        public decimal LoadReferenceStartingQuantity {get; set;}
        public decimal LoadReferenceBrokenQuantity {get; set;}
        public decimal LoadReferenceQuantityIn { get; set; }
        public decimal LoadReferenceQuantityInDamaged { get; set; }
        public decimal LoadReferenceQuantitySold { get; set; }
    }
}
