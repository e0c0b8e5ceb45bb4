/*
 * Holds the data of one device notification, fixed at construction: grouping, texts, a default
 * link, two optional actions, an image link, and whether sound and vibration are wanted.
 */
namespace Mobile.Infrastructure.Notifications
{
    /// <summary>
    /// One notification to show on the device, with its texts, the link opened on tap and up to two
    /// actions, each a link and a title.
    /// </summary>
    public class PlatformNotification : IPlatformNotification
    {
        /// <summary>
        /// Each argument is stored exactly as given, with no checks, so null or empty values pass
        /// through to whoever shows the notification.
        /// </summary>
        public PlatformNotification(string notificationGroup, string title, string subtitle, string body, string defaultLink,
            string firstActionLink, string firstActionTitle, string secondActionLink, string secondActionTitle, string imageUrl,
            bool isSoundRequired, bool isVibrationRequired)
        {
            NotificationGroup = notificationGroup;
            Title = title;
            Subtitle = subtitle;
            Body = body;
            DefaultLink = defaultLink;
            FirstActionLink = firstActionLink;
            FirstActionTitle = firstActionTitle;
            SecondActionLink = secondActionLink;
            SecondActionTitle = secondActionTitle;
            ImageUrl = imageUrl;
            IsSoundRequired = isSoundRequired;
            IsVibrationRequired = isVibrationRequired;
        }

        public string Title { get; }

        public string Subtitle { get; }

        public string Body { get; }

        public string NotificationGroup { get; }

        public string DefaultLink { get; }

        /// <summary>
        /// A first and second action each need a link and a title; both are stored as given, with
        /// no check that they come in pairs.
        /// </summary>
        public string FirstActionLink { get; }

        public string FirstActionTitle { get; }

        public string SecondActionLink { get; }

        public string SecondActionTitle { get; }

        public string ImageUrl { get; }

        /// <summary>
        /// These flags only record what is wanted; this class does nothing with them.
        /// </summary>
        public bool IsSoundRequired { get; }

        public bool IsVibrationRequired { get; }
    }
}
