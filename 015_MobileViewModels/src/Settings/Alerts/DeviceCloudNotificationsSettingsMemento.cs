/*
 * Persisted device notification preferences, with sound and vibration both on by default.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Settings.Alerts
{
	public class DeviceCloudNotificationsSettingsMemento : IRootMemento
	{
		public bool IsSoundEnabled { get; set; } = true;

		public bool IsVibrationEnabled { get; set; } = true;
	}
}
