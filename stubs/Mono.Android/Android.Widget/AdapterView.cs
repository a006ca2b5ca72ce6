// Stand-in for Android.Widget's adapter views, ListView and Spinner (no Android here): rows come from the adapter;
// picking a row raises ItemClick (lists) or selects it and raises ItemSelected (spinners).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }

    public abstract partial class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;

        protected AdapterView(Context context) : base(context) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;

        internal abstract IAdapter RawAdapter { get; }

        internal int selected = InvalidPosition;
        public int SelectedItemPosition => selected;
        public Java.Lang.Object SelectedItem => selected >= 0 && selected < Count ? RawAdapter.GetItem(selected) : null;
        public long SelectedItemId => selected >= 0 && selected < Count ? RawAdapter.GetItemId(selected) : long.MinValue;
        public int Count => RawAdapter?.Count ?? 0;

        public virtual void SetSelection(int position) { selected = position; }

        // --- rows ---
        List<View> rows = new List<View>();
        bool rowsStale;

        // Each row view the adapter gives, asked again after the adapter or its data changed.
        internal IReadOnlyList<View> Rows()
        {
            if (!rowsStale) return rows;
            rowsStale = false;
            var fresh = new List<View>();
            for (int i = 0; i < Count; i++)
            {
                // Android asks the adapter only for rows on screen and recycles views between
                // positions; here every position is asked, passing the old row at the same index
                // as convertView.
                var row = RowView(i, i < rows.Count ? rows[i] : null);
                if (row != null && row.Parent == null) row.Parent = this;
                fresh.Add(row);
            }
            rows = fresh;
            return rows;
        }

        internal virtual View RowView(int position, View convertView) => RawAdapter.GetView(position, convertView, this);

        internal override IEnumerable<View> Children() => base.Children().Concat(rows.Where(r => r != null));

        internal void AdapterChanging(IAdapter old, IAdapter adapter)
        {
            if (old is BaseAdapter o) o.Changed -= DataChanged;
            if (adapter is BaseAdapter a) a.Changed += DataChanged;
            rows = new List<View>();
            rowsStale = true;
        }

        internal virtual void DataChanged() { rowsStale = true; }

        // --- the host's acts on rows ---
        public bool PerformItemClick(View view, int position, long id)
        {
            // Android's lists also update their checked rows inside PerformItemClick; here only a
            // tap through TapRow checks rows, so calling this directly just raises ItemClick.
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        internal bool PerformItemLongClick(View view, int position, long id)
        {
            if (ItemLongClick == null) return false;
            var e = new ItemLongClickEventArgs(true, this, view, position, id);
            ItemLongClick(this, e);
            return e.Handled;
        }

        internal void RaiseItemSelected(int position)
        {
            if (position >= 0)
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, position < Rows().Count ? Rows()[position] : null, position, RawAdapter.GetItemId(position)));
            else
                NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
        }

        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public partial class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; }
            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public partial class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public partial class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; }
            public AdapterView Parent { get; private set; }
        }
    }

    public abstract partial class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T adapter;

        protected AdapterView(Context context) : base(context) { }

        internal override IAdapter RawAdapter => adapter;

        public virtual T Adapter
        {
            get => adapter;
            set { AdapterChanging(adapter, value); adapter = value; AdapterSet(); }
        }

        internal virtual void AdapterSet() { }
    }

    public abstract partial class AbsListView : AdapterView<IListAdapter>
    {
        readonly SortedSet<int> checkedItems = new SortedSet<int>();

        protected AbsListView(Context context) : base(context) { }

        public virtual ChoiceMode ChoiceMode { get; set; }
        public bool FastScrollEnabled { get; set; }

        public int CheckedItemPosition => ChoiceMode == ChoiceMode.Single && checkedItems.Count == 1 ? checkedItems.Min : InvalidPosition;
        public bool IsItemChecked(int position) => checkedItems.Contains(position);
        public void ClearChoices() => checkedItems.Clear();

        public void SetItemChecked(int position, bool value)
        {
            if (ChoiceMode == ChoiceMode.None) return;
            if (value && ChoiceMode == ChoiceMode.Single) checkedItems.Clear();
            if (value) checkedItems.Add(position); else checkedItems.Remove(position);
        }

        internal override void AdapterSet() { checkedItems.Clear(); }

        // A tap on a row checks it in the list's choice mode, then raises ItemClick.
        internal bool TapRow(int position)
        {
            if (!Adapter.IsEnabled(position)) return false;
            if (ChoiceMode == ChoiceMode.Multiple) SetItemChecked(position, !IsItemChecked(position));
            else if (ChoiceMode == ChoiceMode.Single) SetItemChecked(position, true);
            PerformItemClick(Rows()[position], position, Adapter.GetItemId(position));
            return true;
        }

        // In touch mode a list only scrolls to the row; nothing is selected.
        public override void SetSelection(int position) { }

        public void SetSelector(int resID) { }
        public void InvalidateViews() => DataChanged();
    }

    public partial class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }

        public void SetSelectionFromTop(int position, int y) => SetSelection(position);
    }

    public abstract partial class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        int notified = InvalidPosition;
        bool notifyPosted;

        protected AbsSpinner(Context context) : base(context) { }

        // Android selects the first row of a new adapter and tells of it on the next layout pass.
        internal override void AdapterSet()
        {
            notified = InvalidPosition;
            Select(Count > 0 ? 0 : InvalidPosition);
        }

        internal override void DataChanged()
        {
            base.DataChanged();
            if (selected >= Count || (selected < 0 && Count > 0)) Select(Count > 0 ? Math.Max(0, Math.Min(selected, Count - 1)) : InvalidPosition);
        }

        public override void SetSelection(int position) => Select(position);
        public void SetSelection(int position, bool animate) => Select(position);

        // As Android's layout pass does, a spinner with rows ignores a negative selection and keeps the one it has.
        void Select(int position)
        {
            selected = position < 0 && Count > 0 ? selected : position;
            if (notifyPosted) return;
            notifyPosted = true;
            Android.Host.Device.Post(() => { notifyPosted = false; NotifySelection(); });
        }

        // Raises ItemSelected (or NothingSelected) when the selection differs from the one last told.
        internal void NotifySelection()
        {
            if (selected == notified) return;
            notified = selected;
            RaiseItemSelected(selected);
        }

        // The host picks a row.
        internal bool PickRow(int position)
        {
            Select(position);
            // Android tells of a picked row on its next layout pass; here ItemSelected is raised
            // before this returns, so the notice Select posted then finds nothing new.
            NotifySelection();
            return true;
        }

        /// <summary>
        /// The rows here are the open list's; Android shows the selected item with GetView and uses
        /// GetDropDownView only for the drop-down list.
        /// </summary>
        internal override View RowView(int position, View convertView) => Adapter.GetDropDownView(position, convertView, this);
    }

    public partial class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
    }
}
