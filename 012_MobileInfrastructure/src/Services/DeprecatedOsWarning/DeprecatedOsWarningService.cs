/*
 * Shows an outdated-OS message box at most once per service instance, and no sooner than seven
 * days after the last showing. That time is kept in a persisted memento. If the checker says no at
 * construction, nothing is set up and the service stays inert. Otherwise one immediate attempt,
 * plus one on each IsReadyChanged from the update monitor, starts the singular async operation
 * running ShowWarningDialog, which rechecks every condition before showing.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;
using Mobile.Domain.Persistence;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Application.ApplicationVersion;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.Infrastructure.Services.DeprecatedOsWarning;

[Export(typeof(IDeprecatedOsWarningService))]
public sealed class DeprecatedOsWarningService: IDeprecatedOsWarningService, IDisposable
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DeprecatedOsWarningService));
	private static readonly TimeSpan _minimumTimeBetweenWarnings = TimeSpan.FromDays(7);
	private readonly IDialogService _dialogService;
	private readonly Lazy<LastTimeDeprecatedWarningWasShownMemento> _lastTimeDeprecatedWarningWasShownMementoLazy;
	private readonly ILocalTimeService _localTimeService;
	private readonly IPersistenceService _persistenceService;
	private readonly IShouldShowOsDeprecatedWarningChecker _shouldShowOsDeprecatedWarningChecker;
	private readonly ISingularAsyncOperation? _singularAsyncOperation;
	private readonly IUpdateAvailableMonitor _updateAvailableMonitor;
	private bool _didShowDialog;

	public DeprecatedOsWarningService(IDialogService dialogService,
		IUpdateAvailableMonitor updateAvailableMonitor,
		IShouldShowOsDeprecatedWarningChecker shouldShowOsDeprecatedWarningChecker,
		Lazy<LastTimeDeprecatedWarningWasShownMemento> lastTimeDeprecatedWarningWasShownMementoLazy,
		IPersistenceService persistenceService,
		ILocalTimeService localTimeService,
		ISingularAsyncOperationFactory singularAsyncOperationFactory)
	{
		_dialogService = dialogService;
		_updateAvailableMonitor = updateAvailableMonitor;
		_shouldShowOsDeprecatedWarningChecker = shouldShowOsDeprecatedWarningChecker;
		_lastTimeDeprecatedWarningWasShownMementoLazy = lastTimeDeprecatedWarningWasShownMementoLazy;
		_persistenceService = persistenceService;
		_localTimeService = localTimeService;

		// This early return leaves _singularAsyncOperation null and skips the subscription.
		// TryShowWarning and Dispose cope through their null-conditional calls, and removing a
		// handler that was never added has no effect.
		if (!_shouldShowOsDeprecatedWarningChecker.ShouldShow)
		{
			return;
		}

		_singularAsyncOperation = singularAsyncOperationFactory.Create(nameof(DeprecatedOsWarningService), ShowWarningDialog);

		_updateAvailableMonitor.IsReadyChanged += TryShowWarning;

		TryShowWarning();
	}

	private void TryShowWarning()
	{
		_singularAsyncOperation?.Start();
	}

	private async Task ShowWarningDialog(IPublicCancellationToken cancellationToken)
	{
		if (_didShowDialog)
		{
			return;
		}

		if (!_updateAvailableMonitor.IsReady)
		{
			return;
		}

		if (!_shouldShowOsDeprecatedWarningChecker.ShouldShow)
		{
			// Do not cache to enable performing re-check
			return;
		}

		var lastShownTime = _lastTimeDeprecatedWarningWasShownMementoLazy.Value.LastShownTime;

		// Example: if the warning was shown three days ago, the gap is under seven days, so the
		// method returns. If it was shown eight days ago, or never (null), the dialog is shown.
		if (lastShownTime.HasValue && _localTimeService.LocalNow - lastShownTime.Value < _minimumTimeBetweenWarnings)
		{
			return;
		}

		// Set before the dialog is awaited, so any attempt that runs while the dialog is open, or
		// afterwards, stops at the first check.
		_didShowDialog = true;

		_logger.Info("Showing deprecated OS version warning dialog");

		await _dialogService.ShowMessageBoxAsync("Outdated OS Version", "Your device is using an outdated system version that will soon no longer be supported by cTrader. Please update your device software to continue using the app.", "OK");

		// The time is recorded after the dialog is dismissed and then persisted, so the seven-day
		// gap also holds across app restarts.
		_lastTimeDeprecatedWarningWasShownMementoLazy.Value.LastShownTime = _localTimeService.LocalNow;

		await _persistenceService.SaveMementoAsync<LastTimeDeprecatedWarningWasShownMemento>();
	}

	private void Unsubscribe()
	{
		_updateAvailableMonitor.IsReadyChanged -= TryShowWarning;
	}

	public void Dispose()
	{
		Unsubscribe();
		_singularAsyncOperation?.Dispose();
	}
}
