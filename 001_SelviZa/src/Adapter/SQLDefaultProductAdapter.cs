/*
 * Binds a list of default-product items to an Android spinner, showing only empty-bottle products.
 * The dropdown rows for other product types are collapsed, and the closed spinner shows blank text
 * for them. Both view methods reuse a recycled view when Android passes one in, so every branch
 * sets visibility, padding and text again instead of relying on the inflated defaults. Labels use
 * the product's long description when the product flag or the handheld setting asks for it and
 * that description is non-empty. Quantities are formatted with each item's own decimal count.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using Java.Lang;
using System.Linq;

namespace SelviZa.Adapter
{
    public class SQLDefaultProductAdapter : BaseAdapter<DefaultProductListItem>
    {
        /// <summary>
        /// Backing list, held by reference from the constructor: changes the caller makes to it
        /// show up in Count and the views.
        /// </summary>
        List<DefaultProductListItem> defaultProducts;
        Activity context;

        public SQLDefaultProductAdapter(Activity activity, List<DefaultProductListItem> defaultProducts)
            : base()
        {
            this.context = activity;
            this.defaultProducts = defaultProducts;
        }
        public override int Count
        {
            get { return defaultProducts.Count; }
        }
        public override Java.Lang.Object GetItem(int position)
        {
            return defaultProducts[position].ToString();
        }

        /// <summary>
        /// The item id prefers DeliveryOrderDetailID, then DefaultProductID, then 0. For example,
        /// an item with no delivery detail and DefaultProductID 42 returns 42.
        /// </summary>
        public override long GetItemId(int position)
        {
            DefaultProductListItem item = defaultProducts.ElementAt(position);
            return item.DeliveryOrderDetailID ?? item.DefaultProductID ?? 0;
        }

        public override DefaultProductListItem this[int position]
        {
            get
            {
                // Out-of-range positions yield null here, whereas GetItem and the view methods
                // index the list directly.
                if (position < 0 || position >= defaultProducts.Count)
                    return null;

                return defaultProducts[position];
            }
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row may last have been hidden for a non-bottle product, so the
            // empty-bottle branch below restores visibility and padding explicitly.
            View view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.spinner_quantity_line_item, parent, false);
            }

            TextView lblLast5Qty = view.FindViewById<TextView>(Resource.Id.lblLast5Qty);

            // Only empty bottles are shown in the dropdown. Any other type is collapsed to Gone
            // with zero padding, so it takes no space in the list.
            if (defaultProducts[position].Product.Type == Common.DataLayer.Data.ProductType.EmptyBottle)
            {
                view.SetPadding(0, 0, 0, 3);
                view.Visibility = ViewStates.Visible;

                view.FindViewById<TextView>(Resource.Id.lblCylinderDescriptionSpinner).Visibility = ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.lblSpinnerCylinderQty).Visibility = ViewStates.Visible;

                // The long description wins when either the product flag or the global handheld
                // setting is on and the text is non-empty. Otherwise the list item's own
                // Description is used.
                if (defaultProducts[position].Product.ShowLongDescriptionForDefaultProducts || DataAccess.HandheldClassSettings.DisplayLongDescriptionForDefaultProducts)
                {
                    if (defaultProducts[position].Product.LongDescription.Length > 0)
                    {
                        view.FindViewById<TextView>(Resource.Id.lblCylinderDescriptionSpinner).Text = defaultProducts[position].Product.LongDescription;
                    }
                    else
                    {
                        view.FindViewById<TextView>(Resource.Id.lblCylinderDescriptionSpinner).Text = defaultProducts[position].Description;
                    }
                }
                else
                {
                    view.FindViewById<TextView>(Resource.Id.lblCylinderDescriptionSpinner).Text = defaultProducts[position].Description;
                }

                // The format string is built from QuantityDecimals. For example, 2 gives "N2", so
                // 1234.5 prints as 1,234.50 with group separators from the current culture.
                view.FindViewById<TextView>(Resource.Id.lblSpinnerCylinderQty).Text = defaultProducts[position].Quantity.ToString("N" + defaultProducts[position].QuantityDecimals.ToString());

                // The last-five-deliveries quantity appears only when the handheld setting is on.
                // Otherwise it is hidden, so recycled rows do not keep stale values.
                if (DataAccess.HandheldClassSettings.ShowLast5Deliveries)
                {
                    lblLast5Qty.Text = defaultProducts[position].Last5Quantity.ToString("N" + defaultProducts[position].QuantityDecimals.ToString());
                    lblLast5Qty.Visibility = ViewStates.Visible;
                }
                else
                {
                    lblLast5Qty.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.lblCylinderDescriptionSpinner).Visibility = ViewStates.Gone;
                view.FindViewById<TextView>(Resource.Id.lblSpinnerCylinderQty).Visibility = ViewStates.Gone;
                lblLast5Qty.Visibility = ViewStates.Gone;
                view.SetPadding(0, 0, 0, 0);
                view.Visibility = ViewStates.Gone;
            }

            return view;
        }
        /// <summary>
        /// The closed spinner uses a separate layout and only sets the description text. The
        /// fallback here is the Product's Description, not the list item's.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.spinner_quantity_line_item_selected, parent, false);
            }
            var product = defaultProducts[position].Product;
            if (product.Type == Common.DataLayer.Data.ProductType.EmptyBottle)
            {
                if (product.ShowLongDescriptionForDefaultProducts || DataAccess.HandheldClassSettings.DisplayLongDescriptionForDefaultProducts)
                {
                    if (product.LongDescription.Length > 0)
                    {
                        view.FindViewById<TextView>(Resource.Id.lblCylinderDescriptionSpinner).Text = product.LongDescription;
                    }
                    else
                    {
                        view.FindViewById<TextView>(Resource.Id.lblCylinderDescriptionSpinner).Text = product.Description;
                    }
                }
                else
                {
                    view.FindViewById<TextView>(Resource.Id.lblCylinderDescriptionSpinner).Text = product.Description;
                }
            }
            else
            {
                // Non-bottle products get empty text so a recycled view does not keep an earlier
                // label.
                view.FindViewById<TextView>(Resource.Id.lblCylinderDescriptionSpinner).Text = "";
            }

            return view;
        }
    }
}
