/*
 * Declares the creation of command dispatchers for a command object, one for a synchronous execute
 * callback and one for a task-returning one. Each dispatcher gets a main-thread can-execute
 * predicate.
 */
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Commands;

public interface IMobileCommandDispatcherFactory
{
    ICommandDispatcher CreateCommandDispatcher(object command, Func<bool> canExecuteForMainThread,
        Action executeForMainThread, bool defaultCanExecuteValueBeforeCalculationInMainThread = true);

    ICommandDispatcher CreateAsyncCommandDispatcher(object command, Func<bool> canExecuteForMainThread,
        Func<Task> executeForMainThread, bool defaultCanExecuteValueBeforeCalculationInMainThread = true);
}
