/*
 * Describes a notification as read-only data: title, subtitle and body text, a group name and a
 * default link. It also holds two action slots, each a link with a title, an image URL, and sound
 * and vibration flags.
 */
namespace Mobile.Infrastructure.Notifications
{
    public interface IPlatformNotification
    {
        string Title { get; }
        string Subtitle { get; }
        string Body { get; }
        string NotificationGroup { get; }
        string DefaultLink { get; }
        string FirstActionLink { get; }
        string FirstActionTitle { get; }
        string SecondActionLink { get; }
        string SecondActionTitle { get; }
        string ImageUrl { get; }
        bool IsSoundRequired { get; }
        bool IsVibrationRequired { get; }
    }
}
