// Stands in for Android's Android.Content.PM.PackageManager (no Android here): the app's own package as its Properties/AndroidManifest.xml declares it.
using System;
using System.Collections.Generic;
using System.IO;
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
        readonly PackageInstaller installer = new PackageInstaller();

        internal static ManifestInfo Manifest { get { return manifest ?? (manifest = new ManifestInfo(Path.Combine(Device.AppFolder, "Properties", "AndroidManifest.xml"))); } }

        public PackageInstaller PackageInstaller { get { return installer; } }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            Own(packageName);
            return new PackageInfo { VersionName = Manifest.VersionName };
        }

        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
        {
            Own(packageName);
            var meta = new Bundle();
            foreach (var kv in Manifest.MetaData) meta.Values[kv.Key] = kv.Value;
            return new ApplicationInfo { MetaData = (flags & PackageInfoFlags.MetaData) != 0 ? meta : null };
        }

        public Intent GetLaunchIntentForPackage(string packageName)
        {
            if (packageName != Manifest.Package) return null;
            var intent = new Intent(Android.App.Application.Context, Device.FindLauncher(Device.App)).SetAction(Intent.ActionMain).AddCategory(Intent.CategoryLauncher);
            return intent.SetFlags(ActivityFlags.NewTask);
        }

        // The app's own activities that take the intent's action, and the device's own app for it (camera, browser, mail).
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var found = Device.App.GetTypes().Where(t => t.GetCustomAttributes<Android.App.IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)))
                .Select(t => new ResolveInfo()).ToList();
            if (DeviceActions.Contains(intent.Action)) found.Add(new ResolveInfo());
            return found;
        }

        static readonly string[] DeviceActions = { Android.Provider.MediaStore.ActionImageCapture, Intent.ActionView, Intent.ActionSend };

        // Only the app itself is installed on this device.
        static void Own(string packageName)
        {
            if (packageName != Manifest.Package) throw new NameNotFoundException(packageName);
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
