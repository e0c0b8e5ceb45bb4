namespace Mobile.ViewModels.Services.Navigation;

/// <summary>
/// Pushes a screen named by its type argument; the container gives the view model exported as that
/// type, which is initialized with the parameter.
/// </summary>
public static class NavigationServiceExtensions
{
    public static void Push<TViewModel>(this INavigationService navigationService, object? parameter = null) =>
        navigationService.Push(typeof(TViewModel), parameter);

    public static void Push<TViewModel, TParameter>(this INavigationService navigationService, TParameter parameter) =>
        navigationService.Push(typeof(TViewModel), parameter);
}
