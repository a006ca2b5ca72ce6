/*
 * Turns any list into one-line rows for a ListView or Spinner. TextListAdapter keeps the activity,
 * the list and a text function, and GetView fills the platform's simple one-line layout with that
 * function's result for the item at the position. The subclasses only fix the item type and the
 * text function; EnumAdapter builds its own list from every value of the enum type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// List and spinner rows of one line each, the text made from the item by the function given.
    /// </summary>
    public class TextListAdapter<T> : BaseAdapter<T>
    {
        private Activity activity;
        /// <summary>
        /// Held by reference, not copied; Count and the indexer read it on each call.
        /// </summary>
        private IList<T> items;
        private Func<T, string> text;

        public TextListAdapter(Activity activity, IList<T> items, Func<T, string> text)
        {
            this.activity = activity;
            this.items = items;
            this.text = text;
        }

        public override T this[int position] => items[position];

        public override int Count => items.Count;

        public override long GetItemId(int position)
        {
            // Positions serve as IDs, so an ID says nothing about which item sits at it once the
            // list changes.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused as it is and only its text is replaced; a new row is
            // inflated without a parent.
            View view = convertView ?? activity.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = text(items[position]);
            return view;
        }
    }

    public class EmployeeAdapter : TextListAdapter<Employee>
    {
        public EmployeeAdapter(Activity activity, List<Employee> employees) : base(activity, employees, d => d.Initials + " - " + d.Name) { }
    }

    public class ProductAdapter : TextListAdapter<Product>
    {
        public ProductAdapter(Activity activity, List<Product> products) : base(activity, products, d => d.Code + " - " + d.Description) { }
    }

    public class EquipmentAdapter : TextListAdapter<Equipment>
    {
        public EquipmentAdapter(Activity activity, List<Equipment> equipment) : base(activity, equipment, d => d.SerialNumber) { }
    }

    public class FutureRouteAdapter : TextListAdapter<RouteMaster>
    {
        /// <summary>
        /// Trim drops the space left when the code or description is empty: code R1 with an empty
        /// description gives R1.
        /// </summary>
        public FutureRouteAdapter(Activity activity, List<RouteMaster> routes) : base(activity, routes, d => (d.Code + " " + d.Description).Trim()) { }
    }

    public class ScheduleAreaAdapter : TextListAdapter<ScheduleArea>
    {
        public ScheduleAreaAdapter(Activity activity, List<ScheduleArea> areas) : base(activity, areas, d => d.Description) { }
    }

    public class ScheduleSubAreaAdapter : TextListAdapter<ScheduleSubArea>
    {
        public ScheduleSubAreaAdapter(Activity activity, List<ScheduleSubArea> subAreas) : base(activity, subAreas, d => d.Description) { }
    }

    /// <summary>
    /// The values of an enum, each shown by the string of its LanguageAttribute, else by its
    /// description.
    /// </summary>
    public class EnumAdapter<T> : TextListAdapter<T> where T : struct, Enum
    {
        /// <summary>
        /// A value with a string resource shows that string; a value whose resource ID is 0 falls
        /// back to its description text.
        /// </summary>
        public EnumAdapter(Activity activity) : base(activity, Enum.GetValues(typeof(T)).Cast<T>().ToList(),
            d => d.GetResourceId() != 0 ? activity.GetString(d.GetResourceId()) : d.ToDescription()) { }
    }
}
