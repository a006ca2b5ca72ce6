// Stand-in for Android.Widget.Toast (no Android here): a shown toast is handed to the device, which the host prints.
using System;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public partial class Toast : Java.Lang.Object
    {
        public Toast(Context context) { Context = context; }

        public Context Context { get; private set; }
        public string Text { get; private set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text };
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);

        public virtual void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }

        public virtual void Show()
        {
            lock (Android.Host.Device.Toasts) Android.Host.Device.Toasts.Add(Text);
        }
    }
}
