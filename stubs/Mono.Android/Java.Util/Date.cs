// Stand-in for java.util.Date (no Java VM here): the type the card SDK binding's signatures name.
namespace Java.Util
{
    public class Date : Java.Lang.Object { }
}
