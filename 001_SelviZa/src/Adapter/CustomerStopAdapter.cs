/*
 * Shows customer stops as "account number - name" rows and filters them by text through Android's
 * Filter mechanism. PerformFiltering keeps the first list it sees in _originalData and filters
 * from that list on every later call, so the text can both narrow and widen the results.
 * PublishResults then swaps _items for the matches and refreshes the list. Results cross the Java
 * boundary as wrapped Java objects and are unwrapped again in PublishResults.
 */
using Android.App;
using Android.Views;
using Android.Widget;

using Java.Lang;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;

using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviZa.Adapter
{
    public class CustomerStopAdapter : BaseAdapter<CustomerStop>, IFilterable
    {
        Activity context;
        CustomerStopFilter mFilter;
        List<CustomerStop> _originalData;
        List<CustomerStop> _items;
        public CustomerStopAdapter(Activity context, List<CustomerStop> items)
        {
            this.context = context;
            this._items = items;
            mFilter = new CustomerStopFilter(this);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override CustomerStop this[int position] => _items[position];

        public override int Count => _items.Count;

        public Filter Filter => mFilter ?? new CustomerStopFilter(this);

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null)
                view = context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = _items[position].AccountNumber + " - " + _items[position].Name;
            return view;
        }
        class CustomerStopFilter : Filter
        {
            readonly CustomerStopAdapter _adapter;
            public CustomerStopFilter(CustomerStopAdapter adapter)
            {
                _adapter = adapter;
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                FilterResults results = new FilterResults();
                List<CustomerStop> filterResults = new List<CustomerStop>();

                try
                {
                    // The first call saves the unfiltered list. Later calls replace _items with
                    // the matches, so without this step each search would narrow the previous
                    // result instead of the full list.
                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    // A null constraint, or an exception thrown before Values is set, leaves
                    // Values null. PublishResults then keeps the current items unchanged.
                    if (constraint != null)
                    {
                        if (_adapter._originalData != null && _adapter._originalData.Any())
                        {
                            // Name matches ignore case, while account numbers must match case
                            // exactly. With the text "ab", a stop named "Abbey" matches, and so
                            // does account "X-ab1", but "X-AB1" does not.
                            filterResults.AddRange(_adapter._originalData.Where(customer => customer.Name.ToLower().Contains(constraint.ToString().ToLower()) || customer.AccountNumber.Contains(constraint.ToString())));
                        }

                        results.Values = Java.Lang.Object.FromArray(filterResults.Select(r => r.ToJavaObject()).ToArray());

                        // Store the amount of results we've found too
                        results.Count = filterResults.Count;

                        constraint.Dispose();
                    }
                }
                catch (System.Exception)
                {
                }

                return results;
            }
            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                if (results.Values != null)
                {
                    _adapter._items = results.Values.ToArray<Java.Lang.Object>()
                        .Select(r => r.ToNetObject<CustomerStop>()).ToList();


                    // NotifyDataSetChanged makes the list call Count and GetView again against the
                    // new _items.
                    _adapter.NotifyDataSetChanged();
                }

                if (constraint != null)
                {
                    constraint.Dispose();
                }
                results.Dispose();
            }
        }
    }
}
