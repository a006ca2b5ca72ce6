// Stand-in for java.io.Serializable (no Java VM here): a marker, as in Java.
using Android.Runtime;

namespace Java.IO
{
    public interface ISerializable : IJavaObject { }
}
