using System;
using System.ComponentModel;

namespace Mobile.Droid.ViewModels.Settings.Alerts
{
	/// <summary>
	/// Sound and vibration switches for push notifications on this device.
	/// </summary>
	public interface IDeviceCloudNotificationsSettingsViewModel : INotifyPropertyChanged, IDisposable
	{
		bool IsSoundEnabled { get; set; }

		bool IsVibrationEnabled { get; set; }

		bool IsVisible { get; }
	}
}
