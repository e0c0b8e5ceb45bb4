/*
 * Creates relay commands, either plain ones or ones that show a full-screen loader while their
 * action runs.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Services.Progress;

namespace Mobile.ViewModels.Commands;

/// <summary>
/// Each call returns a new, caller-owned command. A null predicate yields an always-executable
/// command.
/// </summary>
[Export(InstanceKind.SingleInstancePerTopLevelResolve, typeof(IMobileRelayCommandFactory))]
public class MobileRelayCommandFactory : IMobileRelayCommandFactory
{
    /// <summary>
    /// Lazy, so the progress service is resolved only when a progress command first executes.
    /// </summary>
    private readonly Lazy<IFullScreenProgressService> _fullScreenProgressService;

    public MobileRelayCommandFactory(Lazy<IFullScreenProgressService> fullScreenProgressService)
    {
        _fullScreenProgressService = fullScreenProgressService;
    }

    public IMobileCommand Create(Action executeAction, Func<bool>? canExecuteAction = null, bool disableWhileExecuting = false)
    {
        return new MobileRelayCommand(executeAction, canExecuteAction, disableWhileExecuting);
    }

    public IMobileCommand Create(Action executeAction, bool showProgress)
    {
        if (!showProgress)
        {
            return new MobileRelayCommand(executeAction);
        }

        return new MobileRelayCommand(() =>
        {
            // The loader is disposed when the action returns or throws, so a failing action does
            // not leave it shown. It covers only the synchronous work inside the action.
            using var progressItem = _fullScreenProgressService.Value.DisplayLoader();
            executeAction();
        });
    }
}
