/*
 * Runs a one-time initializer for an app kind the first time it is the selected app when the
 * current app changes or InitializeCurrentAppIfNeeded is called. Only the blotter has an
 * initializer, and its service is resolved lazily inside the action.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;
using Mobile.Infrastructure.Blotter.Initialize;

namespace Mobile.Infrastructure.Application;

[Export(typeof(ICurrentAppAutomaticInitializationService))]
public class CurrentAppAutomaticInitializationService : ICurrentAppAutomaticInitializationService
{
	private readonly ICurrentAppService _currentAppService;
	
	private readonly Dictionary<AppKind, Action> _pendingInitializations;

	public CurrentAppAutomaticInitializationService(
		ICurrentAppService currentAppService,
		Lazy<IBlotterAppInitializationService> blotterAppInitializationServiceLazy)
	{
		_currentAppService = currentAppService;

		_pendingInitializations = new Dictionary<AppKind, Action>
		{
			[AppKind.Blotter] = () => { blotterAppInitializationServiceLazy.Value.Initialize(); },
		};
		
		_currentAppService.Changed += InitializeCurrentAppIfNeeded;
	}

	public void InitializeCurrentAppIfNeeded()
	{
		var selectedApp = _currentAppService.SelectedApp;

		if (!_pendingInitializations.TryGetValue(selectedApp, out var initializeApp))
		{
			return;
		}

		// The entry is removed before the action runs, so each initializer runs at most once, even
		// if it throws or the app is selected again.
		_pendingInitializations.Remove(selectedApp);

		initializeApp();
	}

	public void Dispose()
	{
		_currentAppService.Changed -= InitializeCurrentAppIfNeeded;
	}
}
