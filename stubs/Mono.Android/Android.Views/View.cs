// Stand-in for Android.Views.View (no Android here): a headless view that keeps its state and raises its events when the host acts.
using System;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
        static long lastOrder;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
        protected View(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Context Context { get; private set; }
        public virtual int Id { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Selected { get; set; }
        public virtual Java.Lang.Object Tag { get; set; }
        public virtual bool Clickable { get; set; }
        public virtual bool LongClickable { get; set; }
        public virtual bool Focusable { get; set; }
        public virtual bool FocusableInTouchMode { get; set; }
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IViewParent Parent { get; internal set; }
        public Android.Content.Res.Resources Resources => Context.Resources;
        public virtual float Rotation { get; set; }
        public virtual float ScaleX { get; set; } = 1;
        public virtual float ScaleY { get; set; } = 1;
        public virtual Drawable Background { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        // Nothing is laid out: every view sits at 0,0, as wide as the 720x1280 screen and a fifth of its height.
        public int Width => 720;
        public int Height => 256;
        public int Bottom => 0;
        public Android.OS.IBinder WindowToken => null;

        // When the host first looked this view up (0: never); Screen lists views in this order.
        internal long LookupOrder;
        internal void MarkLookedUp() { if (LookupOrder == 0) LookupOrder = Interlocked.Increment(ref lastOrder); }

        public bool IsShown
        {
            get
            {
                for (View v = this; v != null; v = v.Parent as View)
                    if (v.Visibility != ViewStates.Visible) return false;
                // Android also returns false when the chain ends without being attached to a
                // window; here a detached tree is shown if all its views are Visible.
                return true;
            }
        }

        public T FindViewById<T>(int id) where T : View => (T)LookedUp(Locate(id, typeof(T)));
        public View FindViewById(int id) => LookedUp(Locate(id, null));

        static View LookedUp(View v) { v?.MarkLookedUp(); return v; }

        // The view with that id in this view (this one or none; containers look among their children and make it).
        internal virtual View Locate(int id, Type type) => id == Id && id != 0 ? Checked(this, type) : null;

        internal static View Checked(View view, Type type) =>
            type == null || type.IsInstanceOfType(view) ? view : throw new InvalidCastException($"view {view.Id} is a {view.GetType().Name}, not a {type.Name}");

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left; PaddingTop = top; PaddingRight = right;
        }

        public virtual void SetBackgroundColor(Color color) { Background = new ColorDrawable(color); }
        /// <summary>
        /// Android loads the drawable the resource id names, clearing only for 0; this stub always
        /// clears the background.
        /// </summary>
        public virtual void SetBackgroundResource(int resid) { Background = null; }
        public void SetBackgroundDrawable(Drawable d) { Background = d; }
        public void SetMinimumWidth(int minWidth) { }
        public void Invalidate() { }
        public void RefreshDrawableState() { }
        public virtual void RequestLayout() { }

        public bool Post(Action action) { Android.Host.Device.Post(action); return true; }
        public bool Post(Java.Lang.IRunnable action) => Post(action.Run);

        protected virtual void OnDraw(Canvas canvas) { }

        // --- click ---
        public event EventHandler Click;
        IOnClickListener clickListener;
        public void SetOnClickListener(IOnClickListener l) { clickListener = l; Clickable = true; }

        internal bool HasClickHandlers => Click != null || clickListener != null;

        public virtual bool PerformClick()
        {
            if (!HasClickHandlers) return false;
            // Android keeps one click listener, which Xamarin's Click event also sets, so one
            // replaces the other; here both run, listener first.
            clickListener?.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public bool CallOnClick() => PerformClick();

        public event EventHandler<LongClickEventArgs> LongClick;
        internal bool HasLongClickHandlers => LongClick != null;

        public virtual bool PerformLongClick()
        {
            if (LongClick == null) return false;
            var e = new LongClickEventArgs(true);
            LongClick(this, e);
            return e.Handled;
        }

        // --- touch and keys ---
        public event EventHandler<TouchEventArgs> Touch;
        internal bool HasTouchHandlers => Touch != null;

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Touch != null && Enabled)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled) return true;
            }
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled) return Clickable;
            // Android clicks on Up only for a clickable view after a press, and returns false if
            // enabled but neither clickable nor long-clickable; here every Up tries a click and
            // returns true.
            if (e.Action == MotionEventActions.Up) PerformClick();
            return true;
        }

        // --- focus ---
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        internal View focused;   // on the root view: the view that has the focus in its tree

        View Root
        {
            get { View v = this; while (v.Parent is View p) v = p; return v; }
        }

        // The view of this tree that has the focus, if any.
        public View FindFocus()
        {
            var f = Root.focused;
            for (var v = f; v != null; v = v.Parent as View)
                if (v == this) return f;
            return null;
        }

        public bool RequestFocus()
        {
            // Android also refuses a view that is not focusable, or not focusable in touch mode
            // while in touch mode; this stub ignores Focusable.
            if (!IsShown || !Enabled) return false;
            var root = Root;
            var old = root.focused;
            if (old == this) return true;
            root.focused = this;
            old?.FocusChange?.Invoke(old, new FocusChangeEventArgs(false));
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; private set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; private set; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode) { Handled = handled; KeyCode = keyCode; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; private set; }
        }
    }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
    }
}
