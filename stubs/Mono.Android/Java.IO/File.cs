// Stand-in for java.io.File (no Java VM here): a path on the host's file system.
using System.IO;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname) { Path = pathname; }
        public File(string parent, string child) { Path = System.IO.Path.Combine(parent ?? "", child); }
        public File(File parent, string child) : this(parent?.Path, child) { }

        public string Path { get; }
        public string Name => System.IO.Path.GetFileName(Path);
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public File AbsoluteFile => new File(AbsolutePath);
        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);
        public bool CanWrite() => Exists() && (System.IO.File.GetUnixFileMode(Path) & UnixFileMode.UserWrite) != 0;

        /// <summary>Read permission for everyone (ownerOnly false) or the owner, as chmod does.</summary>
        public bool SetReadable(bool readable, bool ownerOnly)
        {
            if (!Exists()) return false;
            var bits = ownerOnly ? UnixFileMode.UserRead : UnixFileMode.UserRead | UnixFileMode.GroupRead | UnixFileMode.OtherRead;
            var mode = System.IO.File.GetUnixFileMode(Path);
            System.IO.File.SetUnixFileMode(Path, readable ? mode | bits : mode & ~bits);
            return true;
        }

        public override string ToString() => Path;
    }
}
