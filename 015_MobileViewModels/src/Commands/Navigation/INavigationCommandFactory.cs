using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Commands.Navigation;

public interface INavigationCommandFactory
{
    INavigationCommand Create(Action navigate, Func<bool>? canExecute = null);

    /// <summary>
    /// TParameter names the parameter type of the screen that <paramref name="navigate"/> opens.
    /// </summary>
    INavigationCommand Create<TParameter>(Action navigate, Func<bool>? canExecute = null);

    /// <summary>
    /// The command stays disabled until the returned task completes.
    /// </summary>
    INavigationCommand Create(Func<Task> navigate, Func<bool>? canExecute = null);

    /// <summary>
    /// Pushes a screen of the given view model type with the parameter.
    /// </summary>
    INavigationCommand Create(Type viewModelType, object? parameter = null);

    INavigationCommand Create(Type viewModelType, Func<bool> canExecute, object? parameter);
}
