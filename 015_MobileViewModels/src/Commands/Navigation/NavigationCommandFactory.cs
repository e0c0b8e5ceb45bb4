/*
 * Creates NavigationCommand instances, either from a caller's navigation delegate or from a view
 * model type pushed on the navigation service.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Commands.Navigation;

[Export(typeof(INavigationCommandFactory))]
public class NavigationCommandFactory : INavigationCommandFactory
{
    /// <summary>
    /// Lazy, so the navigation service is resolved only when a type-based command first executes,
    /// not when the factory is made.
    /// </summary>
    private readonly Lazy<INavigationService> _navigationService;

    public NavigationCommandFactory(Lazy<INavigationService> navigationService)
    {
        _navigationService = navigationService;
    }

    public INavigationCommand Create(Action navigate, Func<bool>? canExecute = null)
    {
        return new NavigationCommand(navigate, canExecute);
    }

    public INavigationCommand Create<TParameter>(Action navigate, Func<bool>? canExecute = null)
    {
        return new NavigationCommand(navigate, canExecute);
    }

    public INavigationCommand Create(Func<Task> navigate, Func<bool>? canExecute = null)
    {
        return new NavigationCommand(navigate, canExecute);
    }

    public INavigationCommand Create(Type viewModelType, object? parameter = null)
    {
        // The type and parameter are captured when the command is created, so each execution
        // pushes the same pair again.
        return new NavigationCommand(() => _navigationService.Value.Push(viewModelType, parameter));
    }

    public INavigationCommand Create(Type viewModelType, Func<bool> canExecute, object? parameter)
    {
        return new NavigationCommand(() => _navigationService.Value.Push(viewModelType, parameter), canExecute);
    }
}
