// Stands in for Android's Android.Net.Uri (no Android here): an unchecked URI split into scheme, authority, path and query.
using System;

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;
        internal string Scheme, Authority, Path, Query;

        Uri(string text)
        {
            this.text = text;
            string rest = text;
            int hash = rest.IndexOf('#');
            if (hash >= 0) rest = rest.Substring(0, hash);
            int colon = rest.IndexOf(':');
            if (colon > 0 && rest.IndexOfAny(new[] { '/', '?' }) is int s && (s < 0 || s > colon))
            {
                Scheme = rest.Substring(0, colon);
                rest = rest.Substring(colon + 1);
            }
            int q = rest.IndexOf('?');
            if (q >= 0) { Query = rest.Substring(q + 1); rest = rest.Substring(0, q); }
            if (rest.StartsWith("//"))
            {
                int slash = rest.IndexOf('/', 2);
                Authority = slash < 0 ? rest.Substring(2) : rest.Substring(2, slash - 2);
                rest = slash < 0 ? "" : rest.Substring(slash);
            }
            Path = System.Uri.UnescapeDataString(rest);
        }

        public static Uri Parse(string uriString) { return new Uri(uriString); }

        // Percent-encodes UTF-8 text, leaving letters, digits and _-!.~'()* as they are.
        public static string Encode(string s)
        {
            return s == null ? null : System.Uri.EscapeDataString(s).Replace("%21", "!").Replace("%27", "'").Replace("%28", "(").Replace("%29", ")").Replace("%2A", "*");
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri("file://" + string.Join("/", Array.ConvertAll(file.AbsolutePath.Split('/'), System.Uri.EscapeDataString)));
        }

        /// <summary>
        /// A '+' stays '+' here, whereas Android decodes it to a space; Android also throws for a
        /// URI that is not hierarchical, such as "mailto:a?b", where this parses a query anyway.
        /// </summary>
        public string GetQueryParameter(string key)
        {
            if (Query == null) return null;
            foreach (string pair in Query.Split('&'))
            {
                int eq = pair.IndexOf('=');
                string name = eq < 0 ? pair : pair.Substring(0, eq);
                if (System.Uri.UnescapeDataString(name) == key)
                    return eq < 0 ? "" : System.Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            return null;
        }

        public override string ToString() { return text; }
    }
}
