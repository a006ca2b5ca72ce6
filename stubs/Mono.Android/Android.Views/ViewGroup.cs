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

        // The layout this container was inflated from (0 when made in code).
        internal int LayoutId;

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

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

        public virtual void RemoveAllViews()
        {
            foreach (var c in children) c.Parent = null;
            children.Clear();
        }

        // A view this container lacks is made in it, or in the container the layout file puts it in, of the type asked
        // (or the layout file's type when that is more specific, or the layout file's type for an untyped lookup).
        internal override View Locate(int id, Type type)
        {
            var found = Search(id, type);
            // An id the code gave a view of its own (no resource names it) is found, never made.
            if (found != null || id == 0 || Android.Host.Ids.NameOf(id) == null) return found;
            var (xmlType, parentName) = LayoutInflater.FromXml(this, id);
            var where = this;
            int parentId = parentName == null ? 0 : Android.Host.Ids.IdOf("id", parentName);
            if (parentId != 0 && parentId != id && Locate(parentId, null) is ViewGroup g) where = g;
            var view = LayoutInflater.Create(Context, type != null && (xmlType == null || !type.IsAssignableFrom(xmlType)) ? type : xmlType ?? typeof(View));
            view.Id = id;
            where.AddView(view);
            return view;
        }

        // The view with that id in this tree, without making one; rows of lists are searched last.
        internal View Search(int id, Type type) => Search(id, type, false) ?? Search(id, type, true);

        View Search(int id, Type type, bool rows)
        {
            if (id == Id && id != 0) return Checked(this, type);
            foreach (var c in rows ? Children() : children.ToArray())
            {
                var found = c is ViewGroup g ? g.Search(id, type, rows) : (c.Id == id ? Checked(c, type) : null);
                if (found != null) return found;
            }
            return null;
        }

        // The children a search walks; lists add their rows.
        internal virtual IEnumerable<View> Children() => children.ToArray();

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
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

            public void SetMargins(int left, int top, int right, int bottom) { }
        }
    }
}
