/*
 * Two fragments inflate the same list layout and fill it with adapters that read the current stop
 * of the shared QuickEntryInvoice instance's customer invoice. The package plan adapter reads the
 * stop's PackagePlanProducts on every call, so its count and rows follow that list as it stands at
 * each call. The prepay adapter instead copies the stop's DefaultProducts that have a
 * DefaultProductID once, when it is built, and looks up each one's stored prepay balance as rows
 * are drawn. Both show each row's label as "[code] description", or a deleted-name string when the
 * record is not found.
 */
using System;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using Android.Widget;
using Android.Graphics;
using Android.Views;
using Android.OS;
using Android.Content.PM;
using Android.Views.InputMethods;
using System.Linq;

namespace SelviZa.Presentation
{
    [Android.App.Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PackagePlanFragment : Android.App.Fragment
    {
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // The layout's list view gets the adapter; the inflater is passed on so rows can be
            // inflated with it.
            var frag = inflater.Inflate(Resource.Layout.QuickEntryInvoicePackagePlanFragment, container, false);

            var listView = frag.FindViewById<Android.Widget.ListView>(Resource.Id.listView);
            listView.Adapter = new PackagePlanListAdapter(inflater);

            return frag;
        }
    }

    [Android.App.Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrePayFragment : Android.App.Fragment
    {
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var frag = inflater.Inflate(Resource.Layout.QuickEntryInvoicePackagePlanFragment, container, false);

            // Visibility = ViewStates.Invisible prevents freeing up space.
            var prePayText = frag.FindViewById<TextView>(Resource.Id.qtyPackagePlanTextView);
            // This view is the package-quantity column, which the prepay list never fills.
            prePayText.Visibility = ViewStates.Gone;

            var listView = frag.FindViewById<Android.Widget.ListView>(Resource.Id.listView);
            listView.Adapter = new PrePayListAdapter(inflater);

            return frag;
        }
    }

    class PackagePlanListAdapter : BaseAdapter<CustomerPackagePlanProduct>
    {
        /// <summary>
        /// Kept from OnCreateView so GetView can inflate row layouts.
        /// </summary>
        Android.Views.LayoutInflater parentInflater;

        public PackagePlanListAdapter(Android.Views.LayoutInflater inflater)
        {
            parentInflater = inflater;
        }

        public override CustomerPackagePlanProduct this[int position]
        {
            // The list is not copied, so every access indexes the stop's list as it is at that
            // moment.
            get { return QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.PackagePlanProducts[position]; }
        }

        public override int Count => QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.PackagePlanProducts.Count;

        public override long GetItemId(int position)
        {
            return QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.PackagePlanProducts[position].ID;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var view = convertView;
            // A recycled row is reused as is; every text below is overwritten, so nothing from its
            // last position stays.
            if (view == null)
                view = parentInflater.Inflate(Resource.Layout.QuickEntryInvoicePackagePlanFragmentListItem, null);

            var pkgProduct = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.PackagePlanProducts[position];

            // Group entries are named from the PackagePlanGroup table by group ID; any other type
            // is named from the Product table by product ID.
            if (pkgProduct.Type == PackagePlanDetailType.Group)
            {
                var group = DataAccess.Database.Find<PackagePlanGroup>(pkgProduct.PackagePlanGroupID);
                if (group != null)
                    view.FindViewById<TextView>(Resource.Id.productTextView).Text = "[" + group.Code + "] " + group.Description;
                else
                    view.FindViewById<TextView>(Resource.Id.productTextView).Text = view.Context.GetString(Resource.String.PackagePlan_Name_DeletedGroup);
            }
            else
            {
                var item = DataAccess.Database.Find<Product>(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.PackagePlanProducts[position].ProductID);

                if (item != null)
                    view.FindViewById<TextView>(Resource.Id.productTextView).Text = "[" + item.DisplayCode + "] " + item.Description;
                else
                    view.FindViewById<TextView>(Resource.Id.productTextView).Text = view.Context.GetString(Resource.String.PackagePlan_Name_DeletedProduct);
            }

            // Looks for the first entry of the same product (for product entries) or the same
            // group (for group entries); when none is found the quantity column shows "0".
            var stopProductData = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.PackagePlanProducts.Find(data => (data.Type == PackagePlanDetailType.Product && data.ProductID == pkgProduct.ProductID)
                                                                                                                        || (data.Type == PackagePlanDetailType.Group && data.PackagePlanGroupID == pkgProduct.PackagePlanGroupID));

            // Adds up Quantity over invoice detail lines that carry a PackagePlanID and whose
            // product ID equals this entry's ProductID. For example, such lines of 2 and 3 give
            // "5"; lines without a package plan are left out.
            var quantityRemovedFromPackage = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Details.Where(invoice => invoice.PackagePlanID.HasValue && invoice.Product.ID == pkgProduct.ProductID).Sum(q => q.Quantity);

            view.FindViewById<TextView>(Resource.Id.quantityTextView).Text = stopProductData == null ? "0" : pkgProduct.QuantityAvailable.ToString();
            view.FindViewById<TextView>(Resource.Id.qtyPackagePlanTextView).Text = quantityRemovedFromPackage.ToString();

            return view;
        }
    }

    class PrePayListAdapter : BaseAdapter<DefaultProductListItem>
    {
        /// <summary>
        /// Kept from the constructor so GetView can inflate row layouts.
        /// </summary>
        Android.Views.LayoutInflater parentInflater;
        /// <summary>
        /// Snapshot taken at construction; later changes to the stop's DefaultProducts are not
        /// reflected here.
        /// </summary>
        System.Collections.Generic.List<DefaultProductListItem> itemList;

        public PrePayListAdapter(Android.Views.LayoutInflater inflater)
        {
            parentInflater = inflater;
            // Entries with a null DefaultProductID are dropped here, so the casts in GetItemId and
            // GetView always find a value.
            itemList = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.DefaultProducts.Where(d => d.DefaultProductID != null).ToList();
        }

        public override DefaultProductListItem this[int position]
        {
            get { return itemList[position]; }
        }

        public override int Count => itemList.Count;

        public override long GetItemId(int position)
        {
            var item = itemList[position];
            // The row ID is the DefaultProductID rather than the list position.
            return (long)item.DefaultProductID;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var view = convertView;
            if (view == null)
                view = parentInflater.Inflate(Resource.Layout.QuickEntryInvoicePackagePlanFragmentListItem, null);

            var defaultProductListItem = itemList[position];
            // The stored record is fetched again on each draw, so the balance shown is the current
            // one.
            var defaultPrepayProduct = DefaultProduct.Get((long)defaultProductListItem.DefaultProductID);
            // Rows with no stored record or a zero balance keep their place in the list but hide
            // all three texts, so they show up empty.
            if (defaultPrepayProduct == null || defaultPrepayProduct.PrePayBalance == 0)
            {
                view.FindViewById<TextView>(Resource.Id.productTextView).Visibility = ViewStates.Gone;
                view.FindViewById<TextView>(Resource.Id.quantityTextView).Visibility = ViewStates.Gone;
                view.FindViewById<TextView>(Resource.Id.qtyPackagePlanTextView).Visibility = ViewStates.Gone;
            }
            else
            {
                // Visibility is set in both branches because a recycled row may come from a hidden
                // one.
                view.FindViewById<TextView>(Resource.Id.productTextView).Visibility = ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.quantityTextView).Visibility = ViewStates.Visible;
                // The package-quantity column stays hidden, matching the header hidden in
                // PrePayFragment.
                view.FindViewById<TextView>(Resource.Id.qtyPackagePlanTextView).Visibility = ViewStates.Gone;

                // The product comes from the snapshot entry, while the balance comes from the
                // fetched record.
                var item = itemList[position].Product;
                if (item != null)
                    view.FindViewById<TextView>(Resource.Id.productTextView).Text = "[" + item.DisplayCode + "] " + item.Description;
                else
                    view.FindViewById<TextView>(Resource.Id.productTextView).Text = view.Context.GetString(Resource.String.PackagePlan_Name_DeletedProduct);

                // The balance is formatted by ToQuantityString, which is handed the product.
                view.FindViewById<TextView>(Resource.Id.quantityTextView).Text = defaultPrepayProduct.PrePayBalance.ToQuantityString(item);
            }

            return view;
        }
    }
}
