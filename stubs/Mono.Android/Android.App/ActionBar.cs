// Stands in for Android's Android.App.ActionBar (no Android here): the title bar and its tabs; the first tab added is selected.
using System;
using System.Collections.Generic;
using Android.Host;

namespace Android.App
{
    public class ActionBar : Java.Lang.Object
    {
        readonly Activity activity;
        internal readonly List<Tab> Tabs = new List<Tab>();
        internal Tab Selected;
        internal ActionBar(Activity activity) { this.activity = activity; }

        public string Title { get { return activity.Title; } set { activity.Title = value; } }
        public Java.Lang.ICharSequence SubtitleFormatted { get; set; }
        public ActionBarNavigationMode NavigationMode { get; set; }
        public Tab NewTab() { return new Tab(activity); }

        public void AddTab(Tab tab)
        {
            Tabs.Add(tab);
            if (Tabs.Count == 1) tab.Select();
        }

        public class Tab : Java.Lang.Object
        {
            readonly Activity activity;
            internal string Text;
            internal Tab(Activity activity) { this.activity = activity; }

            public event EventHandler<TabEventArgs> TabSelected;
            public Tab SetText(int resId) { Text = activity.GetString(resId); return this; }

            internal void Select()
            {
                activity.ActionBar.Selected = this;
                var ft = activity.FragmentManager.BeginTransaction();
                TabSelected?.Invoke(this, new TabEventArgs(ft));
                // The transaction runs as soon as the listener returns, where Android commits it
                // to run later on the main thread.
                ft.Run();
            }
        }

        public class TabEventArgs : EventArgs
        {
            public TabEventArgs(FragmentTransaction ft) { FragmentTransaction = ft; }
            public FragmentTransaction FragmentTransaction { get; private set; }
        }
    }

    public enum ActionBarNavigationMode
    {
        Standard = 0,
        List = 1,
        Tabs = 2,
    }
}
