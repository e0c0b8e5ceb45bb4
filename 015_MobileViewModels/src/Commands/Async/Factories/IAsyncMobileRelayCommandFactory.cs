/*
 * Declares the factory for asynchronous relay commands built from a task-returning action, an
 * optional can-execute predicate and two behaviour flags.
 */
using System;
using System.Threading.Tasks;
using Mobile.ViewModels.Commands.Async;

namespace Mobile.ViewModels.Commands.Async.Factories;

public interface IAsyncMobileRelayCommandFactory
{
    IAsyncMobileRelayCommand Create(Func<Task> executeAction, Func<bool>? canExecuteAction = null,
        bool defaultCanExecuteValueBeforeCalculationInMainThread = true, bool modelessDialogCommand = false);
}
