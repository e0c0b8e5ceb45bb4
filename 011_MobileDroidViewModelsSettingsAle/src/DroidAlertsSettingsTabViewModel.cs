/*
 * Extends the shared alerts tab with a child view model for device sound and vibration. The tab
 * creates that child once, from the injected factory, inside its constructor. Every other factory
 * and service passes unchanged to the base. The tab disposes the child itself before disposing the
 * base.
 */
using System;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.ViewModels.Accounts.EmailConfirmation;
using Mobile.ViewModels.Settings.Alerts;
using Mobile.ViewModels.ValueSources;

namespace Mobile.Droid.ViewModels.Settings.Alerts
{
	/// <summary>
	/// Registered as the alerts tab (one for each settings page), with the device sound and vibration settings added on
	/// top.
	/// </summary>
	[Export(InstanceKind.PerDependency, typeof(IAlertsSettingsTabViewModel))]
	public class DroidAlertsSettingsTabViewModel : AlertsSettingsTabViewModelBase, IDroidAlertsSettingsTabViewModel
	{
		public DroidAlertsSettingsTabViewModel(
			Func<IDeviceCloudNotificationsSettingsViewModel> generalCloudNotificationsSettingsViewModelFactory,
			Func<ICurrentTradeAccountNotificationsSettingsViewModel> currentTradeAccountNotificationsSettingsViewModelFactory,
			Func<IEmailConfirmationViewModel> emailConfirmationViewModelFactory,
			IBuildConfiguration buildConfiguration,
			ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
			Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory)
			: base(currentTradeAccountNotificationsSettingsViewModelFactory, emailConfirmationViewModelFactory, buildConfiguration, cIdMainConnectionStatusProvider, currentAccountIsSharedWithMeValueSourceFactory)
		{
			// Built once at construction. The getter-only property keeps this same instance for
			// the tab's lifetime.
			DeviceCloudNotificationsSettings = generalCloudNotificationsSettingsViewModelFactory();
		}

		public IDeviceCloudNotificationsSettingsViewModel DeviceCloudNotificationsSettings { get; }

		public override void Dispose()
		{
			// The tab disposes the child it created before the base tears down its own children.
			DeviceCloudNotificationsSettings.Dispose();

			base.Dispose();
		}
	}
}
