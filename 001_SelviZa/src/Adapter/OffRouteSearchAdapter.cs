/*
 * Searches customer stops in the local database as the user types, with Type choosing the column
 * to search. Each match is shown as one line, and the line's text also depends on Type.
 * PerformFiltering runs a substring query on a worker thread and stores the typed text in
 * filterText. PublishResults swaps in the rows and refreshes the list. GetItemText later reads the
 * same filterText to pick which phone numbers to show. StopComaparer compares stops by one text
 * property chosen from the same field enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Java.Lang;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;

namespace SelviZa.Adapter
{
    /// <summary>
    /// Searches customer stops in the database by the field chosen in Type. Until the first filter
    /// results are published, _items is empty.
    /// </summary>
    public class OffRouteSearchAdapter : BaseAdapter<CustomerStop>, IFilterable
    {
        private Activity context;
        private OffRouteSearchFilter mFilter;
        private List<CustomerStop> _items = new List<CustomerStop>();
        /// <summary>
        /// Keep Type unchanged from the start of filtering until the rows are shown. Both the SQL
        /// chosen in PerformFiltering and the text built in GetItemText switch on it, and changing
        /// it in between would format rows with columns the query never loaded.
        /// </summary>
        public OffRouteSearchField Type { get; set; }
        public OffRouteSearchAdapter(Activity context)
        {
            this.context = context;
            mFilter = new OffRouteSearchFilter(this);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override CustomerStop this[int position] => _items[position];

        public override int Count => _items.Count;

        public Filter Filter => mFilter ?? new OffRouteSearchFilter(this);

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = GetItemText(position);
            return view;
        }

        public string GetItemText(int position)
        {
            var item = _items[position];

            string text;

            switch (Type)
            {
                case OffRouteSearchField.Phone:
                    // Lists every phone field whose lowercased value contains the search text,
                    // mirroring the four OR conditions of the Phone query. With the text "555", a
                    // Phone of "555-0100" and a MobilePhone of "0800 5551", the row reads "Name
                    // [555-0100, 0800 5551]".
                    var phoneGroup = new List<string>();
                    if (item.Phone.ToLower().Contains(mFilter.filterText))
                        phoneGroup.Add(item.Phone);
                    if (item.ContactPhone.ToLower().Contains(mFilter.filterText))
                        phoneGroup.Add(item.ContactPhone);
                    if (item.MobilePhone.ToLower().Contains(mFilter.filterText))
                        phoneGroup.Add(item.MobilePhone);
                    if (item.WorkPhone.ToLower().Contains(mFilter.filterText))
                        phoneGroup.Add(item.WorkPhone);
                    text = item.Name + " [" + string.Join(", ", phoneGroup) + "]";
                    break;
                // City, Address1 and Address2 rows show only that one value, because their queries
                // load that column alone, as distinct values.
                case OffRouteSearchField.City:
                    text = item.City;
                    break;
                case OffRouteSearchField.Address1:
                    text = item.Address1;
                    break;
                case OffRouteSearchField.Address2:
                    text = item.Address2;
                    break;
                case OffRouteSearchField.AccountNumber:
                    // The account column shown follows the branch setting and matches the column
                    // the AccountNumber query searched, for example "A123 [Name]" when the
                    // additional number is in use.
                    if (DataAccess.BranchSettings.UseAdditionalAccountNumber)
                        text = item.AdditionalAccountNumber + " [" + item.Name + "]";
                    else
                        text = item.RouteId + " [" + item.Name + "]";
                    break;
                case OffRouteSearchField.Name:
                default:
                    if (DataAccess.BranchSettings.UseAdditionalAccountNumber)
                        text = item.Name + " [" + item.AdditionalAccountNumber + "]";
                    else
                        text = item.Name + " [" + item.RouteId + "]";
                    break;
            }

            return text;
        }

        class OffRouteSearchFilter : Filter
        {
            readonly OffRouteSearchAdapter _adapter;
            /// <summary>
            /// PerformFiltering writes this and GetItemText reads it. It is reset to empty when the
            /// constraint is null.
            /// </summary>
            internal string filterText = "";
            public OffRouteSearchFilter(OffRouteSearchAdapter adapter)
            {
                _adapter = adapter;
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                FilterResults results = new FilterResults();

                try
                {

                    if (constraint != null)
                    {
                        // The text is bound as a query parameter and wrapped as '%' || ? || '%'.
                        // So "ma" matches any lowercased column value that contains "ma".
                        this.filterText = constraint.ToString();

                        System.Collections.Generic.IEnumerable<CustomerStop> results2;

                        switch (_adapter.Type)
                        {
                            case OffRouteSearchField.Phone:
                                // Selects only the fields that GetItemText uses for phones. A stop
                                // matches when any of its four numbers contains the text.
                                results2 = DataAccess.Database.Query<CustomerStop>(@"SELECT ID, Name, Phone, ContactPhone, MobilePhone, WorkPhone FROM CustomerStop WHERE ((lower(""Phone"")) like ('%' || ? || '%')) OR ((lower(""ContactPhone"")) like ('%' || ? || '%')) OR ((lower(""MobilePhone"")) like ('%' || ? || '%')) OR ((lower(""WorkPhone"")) like ('%' || ? || '%')) ORDER BY Name", filterText, filterText, filterText, filterText);
                                break;
                            case OffRouteSearchField.City:
                                // DISTINCT on a single column gives one row per different city.
                                // Each CustomerStop here therefore carries only City and stands
                                // for a value rather than a specific stop.
                                results2 = DataAccess.Database.Query<CustomerStop>(@"SELECT DISTINCT City FROM CustomerStop WHERE ((lower(""City"")) like ('%' || ? || '%')) ORDER BY City", filterText);
                                break;
                            case OffRouteSearchField.Address1:
                                results2 = DataAccess.Database.Query<CustomerStop>(@"SELECT DISTINCT Address1 FROM CustomerStop WHERE ((lower(""Address1"")) like ('%' || ? || '%')) ORDER BY Address1", filterText);
                                break;
                            case OffRouteSearchField.Address2:
                                results2 = DataAccess.Database.Query<CustomerStop>(@"SELECT DISTINCT Address2 FROM CustomerStop WHERE ((lower(""Address2"")) like ('%' || ? || '%')) ORDER BY Address2", filterText);
                                break;
                            case OffRouteSearchField.AccountNumber:
                                // The searched and ordered column follows the same branch setting
                                // that GetItemText checks, so the number searched is the one
                                // displayed.
                                if (DataAccess.BranchSettings.UseAdditionalAccountNumber)
                                    results2 = DataAccess.Database.Query<CustomerStop>(@"SELECT ID, RouteId, Name, AdditionalAccountNumber FROM CustomerStop WHERE ((lower(""AdditionalAccountNumber"")) like ('%' || ? || '%')) ORDER BY AdditionalAccountNumber", filterText);
                                else
                                    results2 = DataAccess.Database.Query<CustomerStop>(@"SELECT ID, RouteId, Name, AdditionalAccountNumber FROM CustomerStop WHERE ((lower(""RouteId"")) like ('%' || ? || '%')) ORDER BY RouteId", filterText);
                                break;
                            case OffRouteSearchField.Name:
                            default:
                                results2 = DataAccess.Database.Query<CustomerStop>(@"SELECT ID, RouteId, Name, AdditionalAccountNumber FROM CustomerStop WHERE ((lower(""Name"")) like ('%' || ? || '%')) ORDER BY Name", filterText);
                                break;
                        }

                        // Rows are wrapped as Java objects because FilterResults crosses into
                        // Java; PublishResults unwraps them with ToNetObject.
                        results.Values = Java.Lang.Object.FromArray(results2.Select(r => r.ToJavaObject()).ToArray());

                        // Store the amount of results we've found too
                        results.Count = results2.Count();

                        constraint.Dispose();
                    }
                    else
                    {
                        // Clearing the text keeps GetItemText from matching phones against an old
                        // search. Values stays null, so PublishResults leaves the current rows in
                        // place.
                        this.filterText = "";
                    }
                }
                catch (System.Exception)
                {
                }

                return results;
            }
            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                // Null Values, from a null constraint or from an exception thrown before Values
                // was set, keep the previous list on screen.
                if (results.Values != null)
                {
                    _adapter._items = results.Values.ToArray<Java.Lang.Object>()
                        .Select(r => r.ToNetObject<CustomerStop>()).ToList();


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

    /// <summary>
    /// Compares stops by the text of City, Address1 or Address2, as chosen by the field passed in,
    /// for uses such as LINQ's Distinct. Two stops with the same City text are equal and hash
    /// alike. No property is picked for any other field value.
    /// </summary>
    public class StopComaparer : IEqualityComparer<CustomerStop>
    {
        PropertyInfo property;
        public StopComaparer(OffRouteSearchField type)
        {
            switch (type)
            {
                case OffRouteSearchField.City:
                    property = typeof(CustomerStop).GetProperty("City");
                    break;
                case OffRouteSearchField.Address1:
                    property = typeof(CustomerStop).GetProperty("Address1");
                    break;
                case OffRouteSearchField.Address2:
                    property = typeof(CustomerStop).GetProperty("Address2");
                    break;

                default:
                    //do nothing..
                    break;
            }
        }
        public bool Equals(CustomerStop x, CustomerStop y)
        {
            return (property.GetValue(x).ToString() == property.GetValue(y).ToString());
        }

        public int GetHashCode(CustomerStop obj)
        {
            return property.GetValue(obj).ToString().GetHashCode();
        }
    }
}
