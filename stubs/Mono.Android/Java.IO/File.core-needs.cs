// Placeholder (ma-core needs it to compile; owner ma-interop): stands in for Java's java.io File and ISerializable (no Java VM here).
namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public string AbsolutePath { get; private set; }
        public override string ToString() { return AbsolutePath; }
    }
    public interface ISerializable : Android.Runtime.IJavaObject { }
}
