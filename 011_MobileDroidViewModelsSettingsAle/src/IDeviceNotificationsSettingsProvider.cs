namespace Mobile.Droid.ViewModels.Settings.Alerts
{
	public interface IDeviceNotificationsSettingsProvider
	{
		/// <summary>
		/// Whether the app itself offers sound and vibration switches for notifications.
		/// </summary>
		bool IsSettingsAvailable { get; }
	}
}
