/*
 * Shows the update dialog at most once per monitor instance, and only when the algo file delay
 * dialog service is ready, a newer version is available, and that version differs from the one
 * stored in the persisted memento. It re-evaluates whenever the new-version source is invalidated
 * or the delay service's readiness changes, and once during construction. IsReady is true when the
 * delay service is ready and the dialog has been shown, is not needed, or was already shown for
 * this version.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading;
using Mobile.Domain.Application.ApplicationVersion;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Persistence;
using Mobile.Infrastructure.Algo;

namespace Mobile.Infrastructure.Application.ApplicationVersion
{
  [Export(InstanceKind.SingleInstance, typeof(IUpdateAvailableMonitor))]
  public class UpdateAvailableMonitor: ReadyStatusProviderBase, IUpdateAvailableMonitor
  {
    public UpdateAvailableMonitor(
      IIsNewVersionAvailableValueSource isNewVersionAvailableValueSource,
      IShowDialogOnUpdateAvailableService showDialogOnUpdateAvailableService,
      IAlgoFileDelayDialogIfNeededService algoFileDelayDialogIfNeededService,
      IAvailableApplicationVersionValueSource availableApplicationVersionValueSource,
      Lazy<LastAvailableApplicationVersionMemento> lastAvailableApplicationVersionMementoLazy,
      IPersistenceService persistenceService)
      : base(ThreadKind.Main)
    {
      _isNewVersionAvailableValueSource = isNewVersionAvailableValueSource;
      _showDialogOnUpdateAvailableService = showDialogOnUpdateAvailableService;
      _algoFileDelayDialogIfNeededService = algoFileDelayDialogIfNeededService;
      _availableApplicationVersionValueSource = availableApplicationVersionValueSource;
      _lastAvailableApplicationVersionMementoLazy = lastAvailableApplicationVersionMementoLazy;
      _persistenceService = persistenceService;

      _isNewVersionAvailableValueSource.Invalidated += ShowDialogIfNeeded;
      _algoFileDelayDialogIfNeededService.IsReadyChanged += ShowDialogIfNeeded;

      // Both calls run right away, so readiness and a possible dialog reflect the values present
      // at construction and not only later events.
      UpdateReadyStatus();
      ShowDialogIfNeeded();
    }

    private void ShowDialogIfNeeded()
    {
      if (!_algoFileDelayDialogIfNeededService.IsReady)
      {
        UpdateReadyStatus();
        return;
      }

      if (_didShowDialog)
      {
        UpdateReadyStatus();
        return;
      }

      if (!_isNewVersionAvailableValueSource.Value)
      {
        UpdateReadyStatus();
        return;
      }

      // Skipping a version that is already recorded keeps the dialog from reappearing for the same
      // release across launches; the Lazy memento is created on first access here.
      if (_availableApplicationVersionValueSource.Value == _lastAvailableApplicationVersionMementoLazy.Value.Version)
      {
        UpdateReadyStatus();
        return;
      }

      // The flag is set and the shown version is stored and saved, so after 3.2 has been shown, a
      // later check with 3.2 available finds it recorded. The save is not awaited.
      _didShowDialog = true;
      _showDialogOnUpdateAvailableService.ShowDialog();
      _lastAvailableApplicationVersionMementoLazy.Value.Version = _availableApplicationVersionValueSource.Value;
      _persistenceService.SaveMementoAsync<LastAvailableApplicationVersionMemento>();
      UpdateReadyStatus();
    }

    private void UpdateReadyStatus()
    {
      // Mirrors the early-return conditions of ShowDialogIfNeeded, so IsReady is false only while
      // the delay service is not ready or a dialog is still due.
      IsReady = _algoFileDelayDialogIfNeededService.IsReady
        && (_didShowDialog
          || !_isNewVersionAvailableValueSource.Value
          || _availableApplicationVersionValueSource.Value == _lastAvailableApplicationVersionMementoLazy.Value.Version);
    }

    public void Dispose()
    {
      _isNewVersionAvailableValueSource.Invalidated -= ShowDialogIfNeeded;
      _algoFileDelayDialogIfNeededService.IsReadyChanged -= ShowDialogIfNeeded;
    }

    private bool _didShowDialog;

    private readonly IAlgoFileDelayDialogIfNeededService _algoFileDelayDialogIfNeededService;
    private readonly IAvailableApplicationVersionValueSource _availableApplicationVersionValueSource;
    private readonly IIsNewVersionAvailableValueSource _isNewVersionAvailableValueSource;
    private readonly Lazy<LastAvailableApplicationVersionMemento> _lastAvailableApplicationVersionMementoLazy;
    private readonly IPersistenceService _persistenceService;
    private readonly IShowDialogOnUpdateAvailableService _showDialogOnUpdateAvailableService;
  }
}
