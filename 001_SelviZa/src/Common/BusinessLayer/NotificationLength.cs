/*
 * Choices of notification length; Short is 0, the default.
 */
namespace SelviZa.Common.BusinessLayer
{
    public enum NotificationLength
    {
        Short = 0,
        Long = 1,
    }
}
