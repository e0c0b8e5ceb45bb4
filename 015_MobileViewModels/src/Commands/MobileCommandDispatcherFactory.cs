using System;
using System.Threading.Tasks;
using Core.Container;

namespace Mobile.ViewModels.Commands;

/// <summary>
/// Creates the dispatchers of the commands. Commands reach the factory through <see cref="Instance"/>,
/// which start-up replaces with the exported one (<see cref="SetInstance"/>); until then a factory
/// of this class serves, so commands built early work the same way.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IMobileCommandDispatcherFactory))]
public class MobileCommandDispatcherFactory : IMobileCommandDispatcherFactory
{
    public static IMobileCommandDispatcherFactory Instance { get; private set; } = new MobileCommandDispatcherFactory();

    public static void SetInstance(IMobileCommandDispatcherFactory instance)
    {
        Instance = instance ?? throw new ArgumentNullException(nameof(instance));
    }

    public ICommandDispatcher CreateCommandDispatcher(object command, Func<bool> canExecuteForMainThread,
        Action executeForMainThread, bool defaultCanExecuteValueBeforeCalculationInMainThread = true)
    {
        if (executeForMainThread == null)
            throw new ArgumentNullException(nameof(executeForMainThread));

        return new MainThreadCommandDispatcher(command, canExecuteForMainThread, () =>
        {
            executeForMainThread();
            return Task.CompletedTask;
        }, defaultCanExecuteValueBeforeCalculationInMainThread);
    }

    public ICommandDispatcher CreateAsyncCommandDispatcher(object command, Func<bool> canExecuteForMainThread,
        Func<Task> executeForMainThread, bool defaultCanExecuteValueBeforeCalculationInMainThread = true)
    {
        return new MainThreadCommandDispatcher(command, canExecuteForMainThread, executeForMainThread,
            defaultCanExecuteValueBeforeCalculationInMainThread);
    }
}
