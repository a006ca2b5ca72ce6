// Stands in for Android's Android.Content.PM.PackageManager (no Android here): the app's own package as its Properties/AndroidManifest.xml declares it,
// and the packages the package installer put on this device (their manifests kept in the data folder, the app's own update among them).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Host;
using Android.OS;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();
        static ManifestInfo manifest;
        static readonly Dictionary<string, ManifestInfo> installed = new Dictionary<string, ManifestInfo>();
        readonly PackageInstaller installer = new PackageInstaller();

        // The app's manifest: as an update installed it on this device, else as shipped beside the app.
        internal static ManifestInfo Manifest
        {
            get
            {
                manifest = manifest ?? new ManifestInfo(Path.Combine(Device.AppFolder, "Properties", "AndroidManifest.xml"));
                return Installed(manifest.Package) ?? manifest;
            }
        }

        static string ManifestFile(string package) { return Path.Combine(Device.DataFolder, "packages", package, "AndroidManifest.xml"); }

        internal static ManifestInfo Installed(string package)
        {
            lock (installed)
            {
                ManifestInfo m;
                if (!installed.TryGetValue(package, out m))
                    installed[package] = m = File.Exists(ManifestFile(package)) ? new ManifestInfo(ManifestFile(package)) : null;
                return m;
            }
        }

        // Installs an APK (a zip holding its compiled AndroidManifest.xml); an update of the app itself is told to it with MY_PACKAGE_REPLACED.
        internal static void Install(string apk)
        {
            XElement xml;
            using (ZipArchive zip = ZipFile.OpenRead(apk))
            using (var bytes = new MemoryStream())
            {
                using (Stream entry = (zip.GetEntry("AndroidManifest.xml") ?? throw new InvalidDataException("no AndroidManifest.xml in the package")).Open()) entry.CopyTo(bytes);
                xml = ReadCompiledXml(bytes.ToArray());
            }
            string package = (string)xml.Attribute("package");
            Directory.CreateDirectory(Path.GetDirectoryName(ManifestFile(package)));
            xml.Save(ManifestFile(package));
            lock (installed) installed.Remove(package);
            if (package == Manifest.Package) Device.Broadcast(new Intent("android.intent.action.MY_PACKAGE_REPLACED"));
        }

        internal static bool Uninstall(string package)
        {
            lock (installed) installed.Remove(package);
            if (!File.Exists(ManifestFile(package))) return false;
            Directory.Delete(Path.GetDirectoryName(ManifestFile(package)), true);
            return true;
        }

        // Android's compiled XML: a string pool, then start and end tag chunks (attributes by string index or typed value).
        static XElement ReadCompiledXml(byte[] x)
        {
            var strings = new List<string>();
            var open = new Stack<XElement>();
            XElement root = null;
            Func<int, int> int32 = at => BitConverter.ToInt32(x, at);
            Func<int, XName> name = at => int32(at) == -1 ? (XName)strings[int32(at + 4)] : XNamespace.Get(strings[int32(at)]) + strings[int32(at + 4)];
            for (int at = BitConverter.ToUInt16(x, 2); at + 8 <= x.Length; at += int32(at + 4))
            {
                int type = BitConverter.ToUInt16(x, at);
                if (type == 0x0001)
                {
                    bool utf8 = (int32(at + 16) & 0x100) != 0;
                    for (int i = 0, start = at + int32(at + 20); i < int32(at + 8); i++)
                    {
                        int s = start + int32(at + BitConverter.ToUInt16(x, at + 2) + i * 4);
                        if (utf8) { s += x[s] >= 0x80 ? 2 : 1; int n = x[s] >= 0x80 ? ((x[s] & 0x7F) << 8) | x[s + 1] : x[s]; strings.Add(System.Text.Encoding.UTF8.GetString(x, s + (x[s] >= 0x80 ? 2 : 1), n)); }
                        else strings.Add(System.Text.Encoding.Unicode.GetString(x, s + 2, BitConverter.ToUInt16(x, s) * 2));
                    }
                }
                else if (type == 0x0102)
                {
                    var e = new XElement(name(at + 16));
                    for (int i = 0, a = at + 16 + BitConverter.ToUInt16(x, at + 24); i < BitConverter.ToUInt16(x, at + 28); i++, a += BitConverter.ToUInt16(x, at + 26))
                        e.SetAttributeValue(name(a), int32(a + 8) != -1 ? strings[int32(a + 8)] : x[a + 15] == 0x03 ? strings[int32(a + 16)] : x[a + 15] == 0x12 ? (int32(a + 16) != 0 ? "true" : "false") : int32(a + 16).ToString());
                    if (open.Count > 0) open.Peek().Add(e); else root = e;
                    open.Push(e);
                }
                else if (type == 0x0103) open.Pop();
            }
            return root;
        }

        public PackageInstaller PackageInstaller { get { return installer; } }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // Fills only VersionName and ignores the flags; Android's PackageInfo also carries the
            // version code and, by flag, activities and more.
            return new PackageInfo { VersionName = Find(packageName).VersionName };
        }

        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
        {
            var meta = new Bundle();
            foreach (var kv in Find(packageName).MetaData) meta.Values[kv.Key] = kv.Value;
            return new ApplicationInfo { MetaData = (flags & PackageInfoFlags.MetaData) != 0 ? meta : null };
        }

        public Intent GetLaunchIntentForPackage(string packageName)
        {
            // Any other package gives null, even one installed here; Android returns the launcher
            // intent of any installed package that has one.
            if (packageName != Manifest.Package) return null;
            var intent = new Intent(Android.App.Application.Context, Device.FindLauncher(Device.App)).SetAction(Intent.ActionMain).AddCategory(Intent.CategoryLauncher);
            return intent.SetFlags(ActivityFlags.NewTask);
        }

        // The app's own activities that take the intent's action, and the device's own app for it (camera, browser, mail).
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            // Matches on the action alone, ignoring categories, data, type and flags, and returns
            // empty ResolveInfo objects. Android matches the whole intent filter and fills in the
            // activity's info.
            var found = Device.App.GetTypes().Where(t => t.GetCustomAttributes<Android.App.IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)))
                .Select(t => new ResolveInfo()).ToList();
            if (DeviceActions.Contains(intent.Action)) found.Add(new ResolveInfo());
            return found;
        }

        static readonly string[] DeviceActions = { Android.Provider.MediaStore.ActionImageCapture, Intent.ActionView, Intent.ActionSend };

        // The app itself, or a package installed since.
        static ManifestInfo Find(string packageName)
        {
            return packageName == Manifest.Package ? Manifest : Installed(packageName) ?? throw new NameNotFoundException(packageName);
        }

        public class NameNotFoundException : Android.Util.AndroidException
        {
            public NameNotFoundException(string name) : base(name) { }
        }

        internal sealed class ManifestInfo
        {
            static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
            public readonly string Package, VersionName, Label;
            public readonly Dictionary<string, string> MetaData;

            public ManifestInfo(string file)
            {
                XElement root = XDocument.Load(file).Root;
                XElement application = root.Element("application");
                Package = (string)root.Attribute("package");
                VersionName = (string)root.Attribute(A + "versionName");
                Label = (string)application?.Attribute(A + "label");
                MetaData = (application?.Elements("meta-data") ?? Enumerable.Empty<XElement>())
                    .ToDictionary(e => (string)e.Attribute(A + "name"), e => (string)e.Attribute(A + "value"));
            }
        }
    }

    public class ResolveInfo : Java.Lang.Object { }

    public class PackageItemInfo : Java.Lang.Object
    {
        public Bundle MetaData { get; set; }
    }

    public class ApplicationInfo : PackageItemInfo { }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
    }
}
