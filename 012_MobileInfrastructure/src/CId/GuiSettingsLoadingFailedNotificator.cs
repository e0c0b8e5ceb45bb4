/*
 * Shows a toast message each time the remote GUI settings loader raises its loading-failed event.
 * It subscribes in the constructor and unsubscribes in Dispose.
 */
using System;
using Core.Container;
using Mobile.Infrastructure.Server.Connection.CId.GuiSettings;
using Mobile.ViewModels.Services;

namespace Mobile.Infrastructure.CId
{
	[Export(InstanceKind.Implementation)]
	public class GuiSettingsLoadingFailedNotificator : IDisposable
	{
		private readonly IRemoteGuiSettingsLoader _remoteGuiSettingsLoader;
		/// <summary>
		/// Lazy, so the toast service is resolved only when a failure first happens.
		/// </summary>
		private readonly Lazy<IToastService> _toastService;

		public GuiSettingsLoadingFailedNotificator(IRemoteGuiSettingsLoader remoteGuiSettingsLoader, Lazy<IToastService> toastService)
		{
			_remoteGuiSettingsLoader = remoteGuiSettingsLoader;
			_toastService = toastService;
			_remoteGuiSettingsLoader.GuiSettingsLoadingFailed += OnRemoteGuiSettingsLoaderGuiSettingsLoadingFailed;
		}

		private void OnRemoteGuiSettingsLoaderGuiSettingsLoadingFailed()
		{
			_toastService.Value.ShowSingleToastIfTestToolsEnabled("Failed to load GUI settings");
		}

		public void Dispose()
		{
			// Detaches the handler so the loader no longer holds a reference to this instance.
			_remoteGuiSettingsLoader.GuiSettingsLoadingFailed -= OnRemoteGuiSettingsLoaderGuiSettingsLoadingFailed;
		}
	}
}
