// Placeholder (ma-devices needs it to compile; owner: ma-interop): Java.Lang.IllegalArgumentException.
namespace Java.Lang
{
    public partial class IllegalArgumentException : System.Exception
    {
        public IllegalArgumentException(string message) : base(message) { }
    }
}
