// Stands in for Android's Android.Content.ContentProvider, ContentResolver, ContentValues and UriMatcher (no Android here): a resolver reaches files and the app's own providers by authority.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Database;
using Android.Host;
using Uri = Android.Net.Uri;

namespace Android.Content
{
    public abstract class ContentProvider : Java.Lang.Object
    {
        public abstract bool OnCreate();
        public abstract ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder);
        public abstract Uri Insert(Uri uri, ContentValues values);
        public abstract int Update(Uri uri, ContentValues values, string selection, string[] selectionArgs);
        public abstract int Delete(Uri uri, string selection, string[] selectionArgs);
        public abstract string GetType(Uri uri);
    }

    public class ContentValues : Java.Lang.Object { }

    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
        readonly Dictionary<string, ContentProvider> providers = new Dictionary<string, ContentProvider>();

        public Stream OpenInputStream(Uri uri)
        {
            string path = Android.Support.V4.Content.FileProvider.PathOf(uri);
            if (path != null) return File.OpenRead(path);
            throw new FileNotFoundException("No content provider: " + uri);
        }

        // How another app (the mapping add-on) reads the app's exported provider.
        public ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            return Provider(uri.Authority).Query(uri, projection, selection, selectionArgs, sortOrder);
        }

        ContentProvider Provider(string authority)
        {
            lock (providers)
            {
                ContentProvider p;
                if (providers.TryGetValue(authority, out p)) return p;
                // An unknown authority throws here, while Android's ContentResolver.query returns
                // null. The provider is also built and given OnCreate on first use, not when the
                // app process starts.
                Type type = Device.App.GetTypes().FirstOrDefault(t => typeof(ContentProvider).IsAssignableFrom(t)
                    && t.GetCustomAttribute<ContentProviderAttribute>()?.Authorities.Contains(authority) == true)
                    ?? throw new Java.Lang.IllegalArgumentException("Unknown authority " + authority);
                p = (ContentProvider)Activator.CreateInstance(type, true);
                p.OnCreate();
                return providers[authority] = p;
            }
        }
    }

    public class UriMatcher : Java.Lang.Object
    {
        public const int NoMatch = -1;
        readonly int noMatchCode;
        readonly List<(string authority, string[] path, int code)> entries = new List<(string, string[], int)>();

        public UriMatcher(int code) { noMatchCode = code; }

        public void AddURI(string authority, string path, int code) { entries.Add((authority, path.Trim('/').Split('/'), code)); }

        // A path segment "#" matches digits and "*" matches any text, as on Android.
        public int Match(Uri uri)
        {
            string[] segments = (uri.Path ?? "").Trim('/').Split('/');
            foreach (var e in entries)
                if (e.authority == uri.Authority && e.path.Length == segments.Length
                    && e.path.Zip(segments, (p, s) => p == s || p == "*" || (p == "#" && s.Length > 0 && s.All(char.IsDigit))).All(ok => ok))
                    return e.code;
            return noMatchCode;
        }
    }
}
