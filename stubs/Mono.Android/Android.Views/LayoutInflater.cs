// Stand-in for Android.Views.LayoutInflater (no Android here): there are no compiled layouts, so a layout inflates to a container
// whose views are made on their first lookup; an optional Resources/layout/<name>.xml names the widget types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public partial class LayoutInflater : Java.Lang.Object
    {
        public LayoutInflater(Context context) { Context = context; }

        public Context Context { get; private set; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public static LayoutInflater FromContext(Context context) => From(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            View view;
            if (resource == Android.Resource.Layout.SimpleListItem1 || resource == Android.Resource.Layout.SimpleSpinnerItem
                || resource == Android.Resource.Layout.SimpleSpinnerDropDownItem || resource == Android.Resource.Layout.SimpleDropDownItem1Line)
                view = new TextView(Context) { Id = Android.Resource.Id.Text1 };
            else
            {
                var file = Layout(resource);
                var type = file?.Root;
                var group = (ViewGroup)Create(Context, type != null && typeof(ViewGroup).IsAssignableFrom(type) ? type : typeof(LinearLayout));
                group.LayoutId = resource;
                if (file?.RootId != null) group.Id = Android.Host.Ids.IdOf("id", file.RootId);
                view = group;
            }
            if (root != null && attachToRoot)
            {
                // A view that inflates its layout into itself looks its views up in that layout's file.
                if (root.LayoutId == 0) root.LayoutId = resource;
                root.AddView(view);
                return root;
            }
            return view;
        }

        internal static View Create(Context context, Type type)
        {
            if (type.IsAbstract && type.IsAssignableFrom(typeof(FrameLayout))) type = typeof(FrameLayout);
            if (type.GetConstructor(new[] { typeof(Context) }) != null) return (View)Activator.CreateInstance(type, context);
            if (type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) }) != null) return (View)Activator.CreateInstance(type, context, null);
            return (View)Activator.CreateInstance(type);
        }

        // The widget type that the layout file of this container (or of the nearest inflated one above it) gives the id,
        // and the id name of the element the file puts it in, if any.
        internal static (Type, string) FromXml(View container, int id)
        {
            var name = Android.Host.Ids.NameOf(id);
            for (var v = container; v != null && name != null; v = v.Parent as View)
                if (v is ViewGroup g && g.LayoutId != 0 && Layout(g.LayoutId) is LayoutFile f && f.Views.TryGetValue(name, out var t))
                    return t;
            return (null, null);
        }

        class LayoutFile
        {
            public Type Root;
            public string RootId;
            public readonly Dictionary<string, (Type, string)> Views = new Dictionary<string, (Type, string)>();
        }

        static readonly Dictionary<int, LayoutFile> layouts = new Dictionary<int, LayoutFile>();

        static LayoutFile Layout(int resource)
        {
            lock (layouts)
            {
                if (layouts.TryGetValue(resource, out var f)) return f;
                var name = Android.Host.Ids.NameOf(resource);
                var path = name == null ? null : Path.Combine(Android.Host.Device.AppFolder, "Resources", "layout", name + ".xml");
                if (path != null && File.Exists(path))
                {
                    XNamespace android = "http://schemas.android.com/apk/res/android";
                    var doc = XDocument.Load(path);
                    string IdName(XElement e) => ((string)e.Attribute(android + "id"))?.Split('/').Last();
                    f = new LayoutFile { Root = WidgetType(doc.Root.Name.LocalName), RootId = IdName(doc.Root) };
                    foreach (var e in doc.Root.Descendants().Where(e => IdName(e) != null))
                        f.Views[IdName(e)] = (WidgetType(e.Name.LocalName), e.Ancestors().Select(IdName).FirstOrDefault(n => n != null));
                }
                return layouts[resource] = f;
            }
        }

        // An element name: a widget class (TextView) or a full class name of the app.
        static Type WidgetType(string element)
        {
            if (!element.Contains('.'))
                return typeof(View).Assembly.GetType("Android.Widget." + element) ?? typeof(View).Assembly.GetType("Android.Views." + element);
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => typeof(View).IsAssignableFrom(t) && string.Equals(t.FullName, element, StringComparison.OrdinalIgnoreCase));
        }
    }
}
