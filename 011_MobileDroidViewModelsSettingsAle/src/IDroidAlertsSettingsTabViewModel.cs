namespace Mobile.Droid.ViewModels.Settings.Alerts
{
	/// <summary>
	/// The alerts settings tab on Android: the shared tab plus this device's notification switches.
	/// </summary>
	public interface IDroidAlertsSettingsTabViewModel
	{
		IDeviceCloudNotificationsSettingsViewModel DeviceCloudNotificationsSettings { get; }
	}
}
