// Stands in for Android's Android.OS.BaseBundle and Bundle (no Android here): keyed values kept as the objects themselves.
using System.Collections.Generic;

namespace Android.OS
{
    public abstract class BaseBundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        internal T Read<T>(string key, T defaultValue)
        {
            object v;
            return key != null && Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        /// <summary>
        /// PutInt and PutString store values that are not Java.Lang.Object, so Get gives null for
        /// them here, unlike Android, which returns whatever value is stored.
        /// </summary>
        public Java.Lang.Object Get(string key) { object v; Values.TryGetValue(key, out v); return v as Java.Lang.Object; }
        public int GetInt(string key) { return Read(key, 0); }
        public int GetInt(string key, int defaultValue) { return Read(key, defaultValue); }
        public void PutInt(string key, int value) { Values[key] = value; }
        public void PutString(string key, string value) { Values[key] = value; }
        public string GetString(string key) { return Read<string>(key, null); }
        public string GetString(string key, string defaultValue) { return Read<string>(key, null) ?? defaultValue; }
    }

    public sealed class Bundle : BaseBundle, IParcelable
    {
        public Bundle() { }
        public Bundle(Bundle b) { if (b != null) foreach (var kv in b.Values) Values[kv.Key] = kv.Value; }
    }

    public interface IParcelable : Android.Runtime.IJavaObject { }
}
