/*
 * Binds a list of default products to a row layout showing each product's code and description,
 * for use by a spinner or list view; the list is held by reference, not copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer;

namespace SelviZa.Presentation
{
    public class SedimentAndWaterBaseTierProductAdapter: BaseAdapter<DefaultProductListItem>
    {
        private List<DefaultProductListItem> baseTierProducts;

        private Activity context;
        public SedimentAndWaterBaseTierProductAdapter(Activity activity, List<DefaultProductListItem> baseTierProducts) : base()
        {
            this.context = activity;
            this.baseTierProducts = baseTierProducts;
        }

        public override int Count
        {
            get { return this.baseTierProducts.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns the item's ToString text rather than the item itself, as a Java object for
            // the Android API.
            return this.baseTierProducts[position].ToString();
        }

        public override long GetItemId(int position)
        {
            // A null DefaultProductID yields an id of 0.
            return baseTierProducts.ElementAt(position).DefaultProductID.GetValueOrDefault();
        }

        public override DefaultProductListItem this[int position]
        {
            get
            {
                // Out-of-range positions give null instead of throwing; GetView indexes the list
                // directly and has no such guard.
                if (position < 0 || position >= this.baseTierProducts.Count)
                    return null;

                return this.baseTierProducts[position];
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses the recycled row when one is given, otherwise inflates a new one without
            // attaching it, since the adapter view attaches it.
            View view = convertView ?? this.context.LayoutInflater.Inflate(Resource.Layout.SedimentAndWaterBaseTierListItem, parent, false);

            var code = view.FindViewById<TextView>(Resource.Id.textCode);
            code.Text = this.baseTierProducts[position].Code;

            var name = view.FindViewById<TextView>(Resource.Id.textProductName);
            name.Text = this.baseTierProducts[position].Description;

            return view;
        }
    }
}
