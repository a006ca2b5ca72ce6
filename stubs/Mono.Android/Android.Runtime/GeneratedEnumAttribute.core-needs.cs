// Placeholder (ma-core needs it to compile; owner ma-interop): stands in for Xamarin.Android's GeneratedEnumAttribute (no Android here).
namespace Android.Runtime
{
    [System.AttributeUsage(System.AttributeTargets.Parameter | System.AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : System.Attribute { }
}
