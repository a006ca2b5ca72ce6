// Stand-in for Android.Widget's adapters (no Android here): the rows of lists and spinners come from their GetView,
// and NotifyDataSetChanged tells the views showing them to ask again.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public interface IFilterable : IJavaObject
    {
        Filter Filter { get; }
    }

    public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        // The views showing this adapter hear of its changes here.
        internal event Action Changed;

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual bool IsEnabled(int position) => true;
        public virtual void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public abstract partial class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => ItemPeer.Of(this[position]);
    }

    // A Java peer for a .NET item, which shows as the item's text.
    class ItemPeer : Java.Lang.Object
    {
        readonly object value;
        ItemPeer(object value) { this.value = value; }
        public static Java.Lang.Object Of(object value) => value as Java.Lang.Object ?? (value == null ? null : new ItemPeer(value));
        public override string ToString() => value.ToString();
    }

    public partial class ArrayAdapter<T> : BaseAdapter<T>, IFilterable
    {
        readonly Context context;
        readonly int resource;
        readonly List<T> items;

        public ArrayAdapter(Context context, int resource, IList<T> objects)
        {
            this.context = context;
            this.resource = resource;
            items = objects.ToList();
        }

        public ArrayAdapter(Context context, int resource, T[] objects) : this(context, resource, (IList<T>)objects) { }

        public override int Count => items.Count;
        public override T this[int position] => items[position];
        public new T GetItem(int position) => items[position];
        public override long GetItemId(int position) => position;
        // A row shows ToString() of its item in the row's text view.
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false);
            // Android's ArrayAdapter, built without a text view id, requires the inflated row
            // itself to be a TextView and throws IllegalStateException otherwise; this stub falls
            // back to the row's child with the Android.Resource.Id.Text1 id. A null item shows as
            // an empty row here, where Android fails on it.
            var text = view as TextView ?? view.FindViewById<TextView>(Android.Resource.Id.Text1);
            text.Text = items[position]?.ToString() ?? "";
            return view;
        }

        Filter filter;
        public Filter Filter => filter ??= new ArrayFilter(this);

        // Keeps the items whose text starts with what was typed, as Android's array filter does.
        class ArrayFilter : Filter
        {
            readonly ArrayAdapter<T> adapter;
            List<T> all;
            public ArrayFilter(ArrayAdapter<T> adapter) { this.adapter = adapter; }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                all ??= adapter.items.ToList();
                var prefix = constraint?.ToString().ToLowerInvariant() ?? "";
                // Splitting on spaces checks each word, the first word included, so "yo" keeps
                // "New York". Android also tests the prefix against the whole text, so a prefix
                // that holds a space, such as "new y", matches there but never here.
                var kept = all.Where(i => (i?.ToString() ?? "").ToLowerInvariant().Split(' ').Any(w => w.StartsWith(prefix))).ToList();
                return new FilterResults { Count = kept.Count, Values = new Kept(kept) };
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                adapter.items.Clear();
                adapter.items.AddRange((List<T>)((Kept)results.Values).Value);
                // This stub always calls NotifyDataSetChanged, even when nothing is kept;
                // Android's ArrayFilter calls notifyDataSetInvalidated when the result is empty.
                adapter.NotifyDataSetChanged();
            }

            class Kept : Java.Lang.Object
            {
                public Kept(object value) { Value = value; }
                public readonly object Value;
            }
        }
    }

    public partial class ArrayAdapter : ArrayAdapter<Java.Lang.Object>
    {
        public ArrayAdapter(Context context, int resource, IList<Java.Lang.Object> objects) : base(context, resource, objects) { }

        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId) =>
            new ArrayAdapter(context, textViewResId, context.Resources.GetStringArray(textArrayResId).Select(ItemPeer.Of).ToList());
    }

    public abstract partial class BaseExpandableListAdapter : Java.Lang.Object
    {
        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract int GetChildrenCount(int groupPosition);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
    }

    public abstract partial class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(ICharSequence constraint);
        protected abstract void PublishResults(ICharSequence constraint, FilterResults results);

        // Android filters on a worker thread and publishes on the UI thread; here both run at once, on the caller's thread.
        public void InvokeFilter(ICharSequence constraint) => PublishResults(constraint, PerformFiltering(constraint));

        public partial class FilterResults : Java.Lang.Object
        {
            public int Count;
            public Java.Lang.Object Values;
        }
    }
}
