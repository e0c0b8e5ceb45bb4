/*
 * Internal navigation contract: push a view model instance or a type with a parameter, replace the
 * whole back stack, close a view model, and check whether closing keeps the app alive.
 */
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

public interface INavigationServiceInternal
{
    void Push(INavigatableViewModel viewModel);
    void Push(Type viewModelType, object? parameter = null);
    void SetBackStack(IBackStackConfiguration backStackConfiguration);
    void SetBackStack(Type viewModelType, object? parameter = null);
    void TryDisposeAndClose(INavigatableViewModel fullScreenViewModel);
    event Action? BeforeNavigate;
    bool CanCloseWithoutKillApp();
}
