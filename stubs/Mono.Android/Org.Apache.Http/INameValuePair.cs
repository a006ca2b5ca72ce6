// Stand-in for org.apache.http.NameValuePair (no Java VM here): the type the card SDK binding's signatures name.
using Android.Runtime;

namespace Org.Apache.Http
{
    public interface INameValuePair : IJavaObject { }
}
