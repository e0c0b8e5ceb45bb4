/*
 * Asks the user to confirm leaving the app and, on a yes, saves state and then kills the process.
 * Start does not show the dialog itself. It starts a singular async operation that runs
 * ShowConfirmation, and Dispose releases that operation.
 */
#nullable enable
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Services;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Async;
using Mobile.Domain.Persistence;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Services.Navigation;

/// <inheritdoc />
[Export(typeof(IConfirmApplicationExitService))]
public sealed class ConfirmApplicationExitService : IConfirmApplicationExitService, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ConfirmApplicationExitService));

    private readonly IDialogService _dialogService;
    private readonly IKillApplicationService _killApplicationService;
    private readonly IPersistenceService _persistenceService;
    private readonly ISingularAsyncOperation _singularAsyncOperation;

    public ConfirmApplicationExitService(
        IDialogService dialogService,
        ISingularAsyncOperationFactory singularAsyncOperationFactory,
        IKillApplicationService killApplicationService,
        IPersistenceService persistenceService)
    {
        // Construction is asserted to happen on the main thread.
        ThreadAssert.IsMain();

        _dialogService = dialogService;
        _killApplicationService = killApplicationService;
        _persistenceService = persistenceService;
        // ShowConfirmation is registered here as the operation's body, and each Start call goes
        // through this operation.
        _singularAsyncOperation = singularAsyncOperationFactory.Create(nameof(ConfirmApplicationExitService), ShowConfirmation);
    }

    public void Start()
    {
        _singularAsyncOperation.Start();
    }

    private async Task ShowConfirmation(IPublicCancellationToken arg)
    {
        var taskCompletionSource = new TaskCompletionSource<DialogResult<bool>>();
        // The dialog result has already been awaited when it is set, so awaiting the completion
        // source's Task just yields that same value.
        taskCompletionSource.SetResult(await _dialogService.ShowConfirmationAsync(
            MobileStrings.ExitApplication,
            MobileStrings.AreYouSureYouWantToExitApplication,
            MobileStrings.Yes,
            MobileStrings.No));
        var confirm = await taskCompletionSource.Task;

        _logger.Info("Exit was " + (confirm.SucceededWith(true) ? string.Empty : "not ") + "confirmed");

        // Only a dialog that succeeded with true goes on. A "No", or any result that did not
        // succeed with true, returns without saving.
        if (!confirm.SucceededWith(true))
        {
            return;
        }

        _logger.Info("Saving mementoes before exit.");

        // Saving is awaited before the kill, so persisted state is written before the process
        // ends.
        await _persistenceService.SaveAsync("ShowConfirmation");

        _killApplicationService.KillApplication();
    }

    public void Dispose()
    {
        _singularAsyncOperation.Dispose();
    }
}
