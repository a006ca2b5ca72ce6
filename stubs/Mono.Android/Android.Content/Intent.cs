// Stands in for Android's Android.Content.Intent (no Android here): an action or a component, data, flags and extras kept as objects.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        readonly Bundle extras = new Bundle();
        internal Type ComponentType;
        internal readonly List<string> CategoryList = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        /// <summary>
        /// Only ComponentType is set, so Component stays null. Android's Intent(context, class)
        /// sets Component to a ComponentName for that class.
        /// </summary>
        public Intent(Context packageContext, Type type) { ComponentType = type; }
        public Intent(Context packageContext, Java.Lang.Class cls) { ComponentType = cls.Type; }
        public Intent(Intent o)
        {
            Action = o.Action; Data = o.Data; Type = o.Type; Flags = o.Flags; Component = o.Component; ComponentType = o.ComponentType;
            CategoryList.AddRange(o.CategoryList);
            foreach (var kv in o.extras.Values) extras.Values[kv.Key] = kv.Value;
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; set; }
        public ComponentName Component { get; private set; }
        public Bundle Extras { get { return extras.Values.Count == 0 ? null : new Bundle(extras); } }

        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);
        }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetComponent(ComponentName component) { Component = component; ComponentType = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        /// <summary>
        /// Duplicates are kept and appear twice in ToString, unlike Android, which keeps categories
        /// in a set.
        /// </summary>
        public Intent AddCategory(string category) { CategoryList.Add(category); return this; }

        Intent Put(string name, object value) { extras.Values[name] = value; return this; }
        public Intent PutExtra(string name, string value) { return Put(name, value); }
        public Intent PutExtra(string name, bool value) { return Put(name, value); }
        public Intent PutExtra(string name, int value) { return Put(name, value); }
        public Intent PutExtra(string name, long value) { return Put(name, value); }
        public Intent PutExtra(string name, float value) { return Put(name, value); }
        public Intent PutExtra(string name, double value) { return Put(name, value); }
        public Intent PutExtra(string name, string[] value) { return Put(name, value); }
        public Intent PutExtra(string name, long[] value) { return Put(name, value); }
        public Intent PutExtra(string name, byte[] value) { return Put(name, value); }
        public Intent PutExtra(string name, IParcelable value) { return Put(name, value); }
        public Intent PutExtra(string name, Java.IO.ISerializable value) { return Put(name, value); }
        internal Intent PutObject(string name, object value) { return Put(name, value); }
        internal System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>> ExtraValues { get { return extras.Values; } }

        public bool HasExtra(string name) { return extras.Values.ContainsKey(name); }
        public string GetStringExtra(string name) { return extras.Read<string>(name, null); }
        public bool GetBooleanExtra(string name, bool defaultValue) { return extras.Read(name, defaultValue); }
        public int GetIntExtra(string name, int defaultValue) { return extras.Read(name, defaultValue); }
        public long GetLongExtra(string name, long defaultValue) { return extras.Read(name, defaultValue); }
        public double GetDoubleExtra(string name, double defaultValue) { return extras.Read(name, defaultValue); }
        public long[] GetLongArrayExtra(string name) { return extras.Read<long[]>(name, null); }
        public byte[] GetByteArrayExtra(string name) { return extras.Read<byte[]>(name, null); }
        public Java.Lang.Object GetParcelableExtra(string name) { return extras.Read<IParcelable>(name, null) as Java.Lang.Object; }
        public Java.IO.ISerializable GetSerializableExtra(string name) { return extras.Read<Java.IO.ISerializable>(name, null); }

        /// <summary>
        /// Unlike Android, lists each extra's key and value instead of "(has extras)", and never
        /// shows the flags.
        /// </summary>
        public override string ToString()
        {
            var s = "Intent {";
            if (Action != null) s += " act=" + Action;
            if (CategoryList.Count > 0) s += " cat=[" + string.Join(",", CategoryList) + "]";
            if (Data != null) s += " dat=" + Data;
            if (Type != null) s += " typ=" + Type;
            if (Component != null) s += " cmp=" + Component.PackageName + "/" + Component.ClassName;
            else if (ComponentType != null) s += " cmp=" + ComponentType.FullName;
            foreach (var kv in extras.Values)
                s += " " + kv.Key + "=" + (kv.Value is Array a ? "[" + string.Join(",", (IEnumerable<object>)System.Linq.Enumerable.Cast<object>(a)) + "]" : kv.Value);
            return s + " }";
        }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public string PackageName { get; private set; }
        public string ClassName { get; private set; }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x4000000,
    }
}
