/*
 * Tracks the selected app kind as one shared instance; each real change is saved through the
 * last-shown-app persistence service before Changed is raised.
 */
using Core.Container;
using Core.Tools;
using Core.Tools.Extensions;
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;
using System;

namespace Mobile.ViewModels.Services.Navigation
{
	[Export(InstanceKind.SingleInstance, typeof(ICurrentAppService))]
	public class CurrentAppService : ICurrentAppService
	{
		private readonly ILastShownAppPersistenceService _lastShownAppPersistenceService;
		private AppKind _selectedApp;

		public CurrentAppService(
			ILastShownAppPersistenceService lastShownAppPersistenceService)
		{
			_lastShownAppPersistenceService = lastShownAppPersistenceService;
		}

		public event Action Changed;

		public AppKind SelectedApp
		{
			get => _selectedApp;
			set
			{
				// Assigning the current kind again returns early, so nothing is saved and Changed
				// does not fire.
				if (_selectedApp == value)
					return;

				_selectedApp = value;
				_lastShownAppPersistenceService.AppKind = value;
				Changed.Raise();
			}
		}
	}
}
