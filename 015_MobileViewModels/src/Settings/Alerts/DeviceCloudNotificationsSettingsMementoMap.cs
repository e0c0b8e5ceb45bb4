/*
 * Maps each memento property by name to a getter and setter pair so the mapper can read and write
 * it. A property added to the memento needs its own Map call here.
 */
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Settings.Alerts
{
	public class DeviceCloudNotificationsSettingsMementoMap : ClassMap<DeviceCloudNotificationsSettingsMemento>
	{
		public DeviceCloudNotificationsSettingsMementoMap()
		{
			Map(
				nameof(DeviceCloudNotificationsSettingsMemento.IsSoundEnabled),
				t => t.IsSoundEnabled,
				(t, value) => t.IsSoundEnabled = value);
			Map(
				nameof(DeviceCloudNotificationsSettingsMemento.IsVibrationEnabled),
				t => t.IsVibrationEnabled,
				(t, value) => t.IsVibrationEnabled = value);
		}
	}
}
