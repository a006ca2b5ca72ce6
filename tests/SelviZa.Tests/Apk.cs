/*
 * Writes the Android packages that tests place on the office: Write zips a single
 * AndroidManifest.xml entry whose bytes Compile builds from an XElement. The element comes from
 * App, which is the app's own manifest with a new versionName, or from Mapping, a small add-on
 * manifest. Compile walks the elements depth first and writes a start chunk, then the children,
 * then an end chunk into a body stream. Meanwhile S gathers every distinct name, namespace and
 * value into a list whose indexes the chunks refer to. The pool is known only after the walk, so
 * the headers, the offset table and the pool are written first into a second stream, and the body
 * is appended after them.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace SelviZa.Tests
{
    /// <summary>
    /// An Android package as the office serves it: a zip holding its AndroidManifest.xml in Android's
    /// compiled XML (a UTF-16 string pool, then a start and an end chunk for each element).
    /// </summary>
    public static class Apk
    {
        /// <summary>
        /// Attributes in this namespace are compiled with this URI as their namespace string.
        /// </summary>
        public static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";

        /// <summary>The app's own manifest (Properties/AndroidManifest.xml) with another versionName.</summary>
        public static XElement App(string versionName)
        {
            // The manifest has to be copied next to the test assembly. Only the root's
            // android:versionName is set; everything else stays as loaded.
            XElement manifest = XElement.Load(Path.Combine(System.AppContext.BaseDirectory, "Properties", "AndroidManifest.xml"));
            manifest.SetAttributeValue(Android + "versionName", versionName);
            return manifest;
        }

        /// <summary>The mapping add-on's manifest (its package, version 2.0, for the app's mapping version 1.0).</summary>
        public static XElement Mapping() => new XElement("manifest", new XAttribute("package", "com.priredex.mobile.mapping"), new XAttribute(Android + "versionName", "2.0"),
            new XElement("application", new XElement("meta-data", new XAttribute(Android + "name", "MangoMappingVersion"), new XAttribute(Android + "value", "1.0"))));

        /// <summary>
        /// The zip's folder is created first. The using declarations close the entry and then the
        /// archive when the method returns.
        /// </summary>
        public static void Write(string file, XElement manifest)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create);
            using Stream entry = zip.CreateEntry("AndroidManifest.xml").Open();
            entry.Write(Compile(manifest));
        }

        static byte[] Compile(XElement root)
        {
            var strings = new List<string>();
            // Returns a string's pool index and adds the string on first use, so a name or value
            // that occurs many times is stored once.
            int S(string s)
            {
                if (!strings.Contains(s))
                    strings.Add(s);
                return strings.IndexOf(s);
            }
            // -1 marks an element or attribute with no namespace.
            int N(XNamespace ns) => ns == XNamespace.None ? -1 : S(ns.NamespaceName);
            var body = new MemoryStream();
            var w = new BinaryWriter(body);
            void Element(XElement e)
            {
                // xmlns declarations are left out of the attribute list, and no namespace chunks
                // are written for them.
                List<XAttribute> attributes = e.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
                // The header is two shorts and three ints, 16 bytes. The chunk size is 36 plus 20
                // per attribute, so Mapping's root with its two attributes gives 76.
                w.Write((short)0x0102); w.Write((short)16); w.Write(36 + 20 * attributes.Count); w.Write(0); w.Write(-1);
                w.Write(N(e.Name.Namespace)); w.Write(S(e.Name.LocalName));
                // The 20 bytes after the header are the namespace and name indexes, then the
                // attribute start and size (both 20), the attribute count and three zero shorts.
                w.Write((short)20); w.Write((short)20); w.Write((short)attributes.Count); w.Write((short)0); w.Write((short)0); w.Write((short)0);
                foreach (XAttribute a in attributes)
                {
                    int value = S(a.Value);
                    w.Write(N(a.Name.Namespace)); w.Write(S(a.Name.LocalName)); w.Write(value);
                    // The value index appears twice, once as the raw string and once inside the
                    // 8-byte typed value.
                    w.Write((short)8); w.Write((byte)0); w.Write((byte)0x03); w.Write(value);
                }
                // Children are written between their parent's start and end chunks, so the nesting
                // follows the XML.
                foreach (XElement child in e.Elements())
                    Element(child);
                // The end chunk has the same 16-byte header and then the namespace and name, 24
                // bytes in all.
                w.Write((short)0x0103); w.Write((short)16); w.Write(24); w.Write(0); w.Write(-1);
                w.Write(N(e.Name.Namespace)); w.Write(S(e.Name.LocalName));
            }
            Element(root);
            var pool = new MemoryStream();
            foreach (string s in strings)
            {
                // Each pool entry is a 16-bit character count followed by the UTF-16 characters
                // and a two-byte terminator.
                pool.Write(System.BitConverter.GetBytes((short)s.Length));
                pool.Write(Encoding.Unicode.GetBytes(s + "\0"));
            }
            // The pool is padded so that the chunk ends on a 4-byte boundary.
            while (pool.Length % 4 != 0)
                pool.WriteByte(0);
            var file = new MemoryStream();
            var f = new BinaryWriter(file);
            // The pool chunk is a 28-byte header, a 4-byte offset per string and the padded pool
            // bytes.
            int poolSize = 28 + 4 * strings.Count + (int)pool.Length;
            // The 8-byte file header's size covers itself, the pool chunk and every element chunk.
            f.Write((short)0x0003); f.Write((short)8); f.Write(8 + poolSize + (int)body.Length);
            // The header holds the string count, no styles, zero flags, and the strings' start
            // right after the header and the offsets.
            f.Write((short)0x0001); f.Write((short)28); f.Write(poolSize); f.Write(strings.Count); f.Write(0); f.Write(0); f.Write(28 + 4 * strings.Count); f.Write(0);
            // Each string takes 2 + 2 × (length + 1) bytes. The root name "manifest" is the first
            // string, at offset 0, so the next one starts at 20.
            for (int i = 0, offset = 0; i < strings.Count; offset += 2 + 2 * (strings[i].Length + 1), i++)
                f.Write(offset);
            f.Write(pool.ToArray());
            f.Write(body.ToArray());
            return file.ToArray();
        }
    }
}
