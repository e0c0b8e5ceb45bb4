using System;
using Core.Binding.Core;
using Core.Container;

namespace Mobile.ViewModels.Commands;

/// <summary>
/// Each call returns a new, caller-owned command. A null predicate yields an always-executable
/// command.
/// </summary>
[Export(InstanceKind.SingleInstancePerTopLevelResolve, typeof(IMobileRelayCommandFactory))]
public class MobileRelayCommandFactory : IMobileRelayCommandFactory
{
    public IMobileCommand Create(Action executeAction, Func<bool>? canExecuteAction = null, bool disableWhileExecuting = false)
    {
        return new MobileRelayCommand(executeAction, canExecuteAction, disableWhileExecuting);
    }
}
