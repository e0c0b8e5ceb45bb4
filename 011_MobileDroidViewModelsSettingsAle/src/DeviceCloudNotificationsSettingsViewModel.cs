/*
 * Holds the device sound and vibration toggles for cloud notifications and keeps them in a
 * persisted memento. Each toggle is a thread-safe field. Its change callback copies the new value
 * into the memento and asks the persistence service to save, without awaiting the save. Visibility
 * comes straight from the settings provider's availability flag. The constructor asserts that it
 * runs on the main thread.
 */
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Persistence;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Settings.Alerts;

namespace Mobile.Droid.ViewModels.Settings.Alerts
{
	[Export(typeof(IDeviceCloudNotificationsSettingsViewModel))]
	public class DeviceCloudNotificationsSettingsViewModel : ViewModel, IDeviceCloudNotificationsSettingsViewModel
	{
		private readonly IDeviceNotificationsSettingsProvider _deviceNotificationsSettingsProvider;
		private readonly IThreadSafeField<bool> _isSoundEnabled;
		private readonly IThreadSafeField<bool> _isVibrationEnabled;
		private readonly IPersistenceService _persistenceService;
		private readonly DeviceCloudNotificationsSettingsMemento _settingsMemento;

		public DeviceCloudNotificationsSettingsViewModel(
			DeviceCloudNotificationsSettingsMemento settingsMemento,
			IPersistenceService persistenceService,
			IDeviceNotificationsSettingsProvider deviceNotificationsSettingsProvider)
		{
			ThreadAssert.IsMain();

			_settingsMemento = settingsMemento;
			_persistenceService = persistenceService;
			_deviceNotificationsSettingsProvider = deviceNotificationsSettingsProvider;

			// Starting values come from the memento, so the toggles open with what was last saved.
			// The callback handles later sets of the field.
			_isSoundEnabled = ThreadSafeFields.CreateMutable(this, _settingsMemento.IsSoundEnabled, OnIsSoundEnabledChanged);
			_isVibrationEnabled = ThreadSafeFields.CreateMutable(this, _settingsMemento.IsVibrationEnabled, OnIsVibrationEnabledChanged);
		}

		public bool IsSoundEnabled
		{
			get => _isSoundEnabled.Get();
			set => _isSoundEnabled.Set(value);
		}

		public bool IsVibrationEnabled
		{
			get => _isVibrationEnabled.Get();
			set => _isVibrationEnabled.Set(value);
		}

		public bool IsVisible => _deviceNotificationsSettingsProvider.IsSettingsAvailable;

		/// <summary>
		/// The memento is updated first so that the save that follows includes the new value.
		/// </summary>
		private void OnIsSoundEnabledChanged(bool latestValue)
		{
			_settingsMemento.IsSoundEnabled = latestValue;
			// The returned task is not awaited, so the setter returns before the save finishes and
			// this code observes no save failure.
			_persistenceService.SaveAsync();
		}

		private void OnIsVibrationEnabledChanged(bool latestValue)
		{
			// This mirrors the sound callback: the memento is written first, then a save is
			// requested without waiting for it.
			_settingsMemento.IsVibrationEnabled = latestValue;
			_persistenceService.SaveAsync();
		}

		/// <summary>
		/// Both fields are released before base disposal, and the memento and persistence service
		/// are left as they are.
		/// </summary>
		public override void Dispose()
		{
			_isSoundEnabled.Dispose();
			_isVibrationEnabled.Dispose();

			base.Dispose();
		}
	}
}
