// Stand-in for java.util.ResourceBundle (no Java VM here): named by a using static only.
namespace Java.Util
{
    public abstract class ResourceBundle : Java.Lang.Object { }
}
