// Stand-in for Android.Text.Style.UnderlineSpan (no Android here): a span that draws nothing.
namespace Android.Text.Style
{
    public partial class UnderlineSpan : Java.Lang.Object
    {
    }
}
