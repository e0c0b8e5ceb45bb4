/*
 * Reports in-app notification settings as available only on Android versions older than 8.0 (API
 * 26).
 */
using Android.OS;
using Mobile.Droid.ViewModels.Settings.Alerts;

namespace Mobile.Droid.miriNex.Infrastructure.Notifications
{
    public class DeviceNotificationsSettingsProvider : IDeviceNotificationsSettingsProvider
    {
        public bool IsSettingsAvailable => Build.VERSION.SdkInt < BuildVersionCodes.O;
    }
}
