// Stand-in for java.lang.Iterable (no Java VM here).
using Android.Runtime;

namespace Java.Lang
{
    public interface IIterable : IJavaObject
    {
        Java.Util.IIterator Iterator();
    }
}
