// Stand-in for org.apache.http.NameValuePair (no Java VM here): a name and a value.
using Android.Runtime;

namespace Org.Apache.Http
{
    public interface INameValuePair : IJavaObject
    {
        string Name { get; }
        string Value { get; }
    }
}
