/*
 * Note and photo kinds, numbered 0 to 5 in declaration order.
 */
namespace SelviZa.Data.Enum
{
    public enum NoteType
    {
        Note = 0,
        Photo,
        Text,
        CustomerPhoto,
        SkipPhoto,
        Image = 5,
    }
}
