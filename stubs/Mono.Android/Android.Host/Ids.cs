// Stands in for Android's resource table (no Android here): resource id <-> kind and name, read by reflection from the app's Resource class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Host
{
    public static class Ids
    {
        static Dictionary<int, (string kind, string name)> byId;
        static Dictionary<(string, string), int> byName;

        // The Resource class's nested class names, as Android names the kinds in @kind/name.
        static string Kind(string nested)
        {
            switch (nested)
            {
                case "Attribute": return "attr";
                case "Boolean": return "bool";
                case "Dimension": return "dimen";
                case "Animation": return "anim";
                default: return nested.ToLowerInvariant();
            }
        }

        static void Load()
        {
            if (byId != null) return;
            var ids = new Dictionary<int, (string, string)>();
            var names = new Dictionary<(string, string), int>();
            Type resource = Device.App.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.Namespace == Device.App.GetName().Name)
                ?? Device.App.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            // The app's ids first, then the framework's own (Android.Resource.Id.Text1 ...).
            foreach (Type nested in resource.GetNestedTypes().Concat(typeof(Android.Resource).GetNestedTypes()))
                foreach (FieldInfo f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    string kind = Kind(nested.Name);
                    int value = (int)f.GetValue(null);
                    names.TryAdd((kind, f.Name), value);
                    if (kind != "styleable" && !ids.ContainsKey(value)) ids[value] = (kind, f.Name);
                }
            byName = names;
            byId = ids;
        }

        internal static (string kind, string name)? Find(int id)
        {
            Load();
            (string, string) found;
            return byId.TryGetValue(id, out found) ? found : ((string, string)?)null;
        }

        // The name of a resource id (Resource.Id.btnLogin -> "btnLogin"), or null for an id the app does not declare.
        public static string NameOf(int id) { return Find(id)?.name; }

        // The id of a resource by kind ("id", "string", "layout"; or the Resource class's own "Id", "String") and name; 0 when unknown.
        public static int IdOf(string kind, string name)
        {
            Load();
            int id;
            return byName.TryGetValue((Kind(kind), name), out id) ? id : 0;
        }
    }
}
