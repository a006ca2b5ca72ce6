// Stands in for Android's Android.Content.Res.Resources (no Android here): ids from the app's Resource class, values from Resources/values/*.xml beside the app.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Android.Host;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();
        Dictionary<(string, string), XElement> values;
        readonly Android.Util.DisplayMetrics metrics = new Android.Util.DisplayMetrics();

        public Android.Util.DisplayMetrics DisplayMetrics { get { return metrics; } }

        public string GetString(int id) { return Text(Value(id, "string")); }
        /// <summary>
        /// This formats with .NET's {0} placeholders, not Java's %1$s as on Android, so a %-style
        /// string comes back unformatted.
        /// </summary>
        public string GetString(int id, params Java.Lang.Object[] formatArgs) { return string.Format(GetString(id), formatArgs); }
        public string GetText(int id) { return GetString(id); }
        public string[] GetStringArray(int id) { return Value(id, "array").Elements("item").Select(Text).ToArray(); }
        public Android.Graphics.Color GetColor(int id) { return new Android.Graphics.Color(Argb(Value(id, "color"))); }
        /// <summary>
        /// The theme is ignored here.
        /// </summary>
        public Android.Graphics.Color GetColor(int id, Theme theme) { return GetColor(id); }
        public float GetDimension(int id) { return Dimension(Resolve(Value(id, "dimen")).Value.Trim()); }
        // Nothing is drawn here, so a picture resource's drawable is a transparent one.
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) { Name(id, "drawable"); return new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent); }
        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) { return GetDrawable(id); }

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            name = name.TrimStart('@');
            int colon = name.IndexOf(':');
            if (colon >= 0) name = name.Substring(colon + 1);
            int slash = name.IndexOf('/');
            if (slash >= 0) { defType = name.Substring(0, slash); name = name.Substring(slash + 1); }
            return defType == null ? 0 : Ids.IdOf(defType, name);
        }

        string Name(int id, string kind)
        {
            var found = Ids.Find(id);
            if (found == null || found.Value.kind != kind)
                throw new NotFoundException(kind + " resource ID #0x" + id.ToString("x"));
            return found.Value.name;
        }

        XElement Value(int id, string kind)
        {
            string name = Name(id, kind);
            XElement e;
            if (!Values.TryGetValue((kind, name), out e))
                throw new NotFoundException(kind + " resource " + name + " (#0x" + id.ToString("x") + ") is not in Resources/values");
            return e;
        }

        Dictionary<(string, string), XElement> Values
        {
            get
            {
                if (values != null) return values;
                var all = new Dictionary<(string, string), XElement>();
                string dir = Path.Combine(Device.AppFolder, "Resources", "values");
                if (Directory.Exists(dir))
                    foreach (string file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                        foreach (XElement e in XDocument.Load(file).Root.Elements())
                        {
                            string kind = e.Name.LocalName;
                            if (kind == "item") kind = (string)e.Attribute("type");
                            else if (kind.EndsWith("-array")) kind = "array";
                            all[(kind, (string)e.Attribute("name"))] = e;
                        }
                return values = all;
            }
        }

        // A value of the form @kind/name stands for that other value.
        XElement Resolve(XElement e)
        {
            string v = e.Value.Trim();
            for (int hops = 0; v.StartsWith("@") && v.Contains('/') && hops < 10; hops++)
            {
                string[] parts = v.Substring(1).Split('/');
                if (!Values.TryGetValue((parts[0], parts[1]), out e)) throw new NotFoundException("resource " + v);
                v = e.Value.Trim();
            }
            return e;
        }

        // Android's rules for string values: quotes keep spaces, otherwise runs of white space are one space; backslash escapes.
        string Text(XElement e)
        {
            string raw = Resolve(e).Value;
            var sb = new StringBuilder();
            bool quoted = false, space = false;
            for (int i = 0; i < raw.Length; i++)
            {
                char c = raw[i];
                if (c == '\\' && i + 1 < raw.Length)
                {
                    char n = raw[++i];
                    sb.Append(n == 'n' ? '\n' : n == 't' ? '\t' : n);
                    space = false;
                }
                else if (c == '"') quoted = !quoted;
                else if (!quoted && char.IsWhiteSpace(c)) { if (!space) sb.Append(' '); space = true; }
                else { sb.Append(c); space = false; }
            }
            return raw.TrimStart().StartsWith("\"") ? sb.ToString() : sb.ToString().Trim();
        }

        static int Argb(XElement e)
        {
            string v = e.Value.Trim().TrimStart('#');
            if (v.Length == 3 || v.Length == 4) v = string.Concat(v.Select(c => new string(c, 2)));
            if (v.Length == 6) v = "FF" + v;
            return unchecked((int)uint.Parse(v, NumberStyles.HexNumber));
        }

        float Dimension(string v)
        {
            string unit = new string(v.SkipWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            float n = float.Parse(v.Substring(0, v.Length - unit.Length), CultureInfo.InvariantCulture);
            // sp is scaled by Density rather than by the font scale, and pt, in and mm come back
            // unconverted, unlike Android.
            return unit == "dp" || unit == "dip" || unit == "sp" ? n * metrics.Density : n;
        }

        public sealed class Theme : Java.Lang.Object { }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    public class TypedArray : Java.Lang.Object
    {
        // No layout files ship with the app, so a view is never given styled attributes.
        public int IndexCount { get { return 0; } }
        public int GetIndex(int at) { throw new IndexOutOfRangeException(); }
        public bool GetBoolean(int index, bool defValue) { return defValue; }
        public void Recycle() { }
    }

    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();
        static string Dir { get { return Path.Combine(Device.AppFolder, "Assets"); } }

        public Stream Open(string fileName) { return File.OpenRead(Path.Combine(Dir, fileName)); }

        public string[] List(string path)
        {
            string d = Path.Combine(Dir, path);
            return Directory.Exists(d) ? Directory.GetFileSystemEntries(d).Select(Path.GetFileName).ToArray() : new string[0];
        }
    }
}
