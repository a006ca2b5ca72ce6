// Stand-in for java.util.Iterator (no Java VM here).
using Android.Runtime;

namespace Java.Util
{
    public interface IIterator : IJavaObject
    {
        bool HasNext { get; }
        Java.Lang.Object Next();
    }
}
