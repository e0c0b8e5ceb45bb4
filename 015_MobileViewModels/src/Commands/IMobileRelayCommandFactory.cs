using System;
using Core.Binding.Core;

namespace Mobile.ViewModels.Commands;

public interface IMobileRelayCommandFactory
{
    /// <summary>
    /// A new command that runs <paramref name="executeAction"/> when <paramref name="canExecuteAction"/>
    /// (if any) allows it. The caller owns and disposes it.
    /// </summary>
    IMobileCommand Create(Action executeAction, Func<bool>? canExecuteAction = null, bool disableWhileExecuting = false);

    /// <summary>
    /// A new always-executable command; with <paramref name="showProgress"/> the full-screen loader
    /// is shown while <paramref name="executeAction"/> runs.
    /// </summary>
    IMobileCommand Create(Action executeAction, bool showProgress);
}
