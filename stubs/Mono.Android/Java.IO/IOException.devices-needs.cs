// Placeholder (ma-devices needs it to compile; owner: ma-interop): Java.IO.IOException.
namespace Java.IO
{
    public partial class IOException : System.Exception
    {
        public IOException(string message) : base(message) { }
    }
}
