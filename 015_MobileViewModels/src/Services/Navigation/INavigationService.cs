/*
 * Public navigation contract: push, replace the back stack, close a view model, check whether
 * closing keeps the app alive, and events before navigation and after it ends.
 */
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation;

public interface INavigationService
{
    void Push(INavigatableViewModel viewModel);
    void Push(Type viewModelType, object? parameter = null);
    void SetBackStack(IBackStackConfiguration backStackConfiguration);
    void SetBackStack(Type viewModelType, object? parameter = null);
    void TryDisposeAndClose(INavigatableViewModel viewModel);
    bool CanCloseWithoutKillApp();
    event Action? BeforeNavigate;
    event Action? NavigationEnded;
}
