/*
 * Supplies the notification channel id used for alerts. The first time the id is requested on
 * Android 8.0 or later, it registers a high-importance channel with vibration and the default
 * notification sound under that id.
 */
using Android.App;
using Android.OS;
using Mobile.LocalizedStrings;

namespace Mobile.Droid.miriNex.Infrastructure.Notifications
{
    public class NotificationsDefaultChannelProvider : INotificationsDefaultChannelProvider
    {
        private const string CtraderDefaultNotificationsChannelId = "ctrader-alerts-notifications-channel";

        private bool _isRegistered;

        public string GetChannelId()
        {
            RegisterNotificationsChannel();

            return CtraderDefaultNotificationsChannelId;
        }

        private void RegisterNotificationsChannel()
        {
            if (_isRegistered)
            {
                return;
            }

            // The flag is set before the version check and before the channel is created, so
            // registration is attempted at most once per instance, even on older versions or when
            // the notification manager is unavailable.
            _isRegistered = true;

            // Channels do not exist before Android 8.0, so the id is still returned but nothing is
            // registered.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                return;
            }

            var channel = new NotificationChannel(CtraderDefaultNotificationsChannelId, MobileStrings.NotificationsDefaultChannel_Title, NotificationImportance.High)
            {
                Description = MobileStrings.NotificationsDefaultChannel_Description
            };

            channel.EnableVibration(true);
            channel.SetSound(Android.Provider.Settings.System.DefaultNotificationUri, null);
            
            var notificationManager = (NotificationManager?)Application.Context.GetSystemService(Application.NotificationService);
            notificationManager?.CreateNotificationChannel(channel);
        }
    }
}
