// Stand-in for Android.Views.ViewGroup (no Android here): a container of views; a lookup of an id it lacks creates that view in it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public abstract partial class ViewGroup : View, IViewParent
    {
        internal readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }
        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewGroup(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        // The layout this container was inflated from (0 when made in code).
        internal int LayoutId;

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public int IndexOfChild(View child) => children.IndexOf(child);

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, ViewGroup.LayoutParams lp) { child.LayoutParameters = lp; AddView(child, -1); }
        public virtual void AddView(View child, int index, ViewGroup.LayoutParams lp) { child.LayoutParameters = lp; AddView(child, index); }

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null) throw new InvalidOperationException("The specified child already has a parent.");
            child.Parent = this;
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
            // A widget made in code and added is shown like one looked up; bare layouts are not.
            if (!(child is ViewGroup) || child is Android.Widget.AdapterView) child.MarkLookedUp();
        }

        public virtual void RemoveView(View child)
        {
            if (children.Remove(child)) child.Parent = null;
        }

        public virtual void RemoveViewAt(int index) => RemoveView(children[index]);

        public virtual void RemoveAllViews()
        {
            foreach (var c in children) c.Parent = null;
            children.Clear();
        }

        internal override View Find(int id, Type type)
        {
            var found = Search(id, type);
            if (found != null || id == 0) return found;
            var view = LayoutInflater.Create(Context, type ?? LayoutInflater.XmlType(this, id) ?? typeof(View));
            view.Id = id;
            AddView(view);
            view.MarkLookedUp();
            return view;
        }

        // The view with that id in this tree, without creating one.
        internal View Search(int id, Type type)
        {
            if (id == Id && id != 0) return Upgrade(this, type);
            foreach (var c in Children())
            {
                var found = c is ViewGroup g ? g.Search(id, type) : (c.Id == id ? Upgrade(c, type) : null);
                if (found != null) return found;
            }
            return null;
        }

        // The children a search walks; lists add their rows.
        internal virtual IEnumerable<View> Children() => children.ToArray();

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source) { }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom;
            }
        }
    }
}
