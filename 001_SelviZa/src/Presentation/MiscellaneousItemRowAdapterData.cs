/*
 * Holds the values for one miscellaneous item row as settable properties: the item's product,
 * quantity and price, an identifying GUID, and gratis and package-plan flags.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using static SelviZa.Common.BusinessLayer.Invoice;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Data.Enum;
using System;

namespace SelviZa.Presentation
{
    public class MiscellaneousItemRowAdapterData
    {
        #region Internal Variables

        public Guid GUID { get; set; }
        public Product Product { get; set; }
        /// <summary>
        /// Quantity and Price are not checked here, so any decimal, including zero or a negative,
        /// can be set.
        /// </summary>
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public bool Gratis { get; set; }
        public bool PackagePlanProduct { get; set; }
        public bool PackagePlanSale { get; set; }

        #endregion

    }
}
