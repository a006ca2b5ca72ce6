// Placeholder (ma-views) for Android.Host.Ids; the owner's version replaces it.
namespace Android.Host
{
    public static partial class Ids
    {
        public static string NameOf(int id) => null;
        public static int IdOf(string kind, string name) => 0;
    }
}
