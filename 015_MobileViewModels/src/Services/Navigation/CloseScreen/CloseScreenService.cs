using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation.CloseScreen;

/// <summary>
/// Closes the screen of its view model through the navigation service. Closing before Initialize,
/// or a second time, does nothing.
/// </summary>
public class CloseScreenService : ICloseScreenService
{
    private readonly INavigationService _navigationService;
    private INavigatableViewModel? _navigatableViewModel;

    public CloseScreenService(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    public void Initialize(INavigatableViewModel navigatableViewModel)
    {
        _navigatableViewModel = navigatableViewModel;
    }

    public void Close()
    {
        var viewModel = _navigatableViewModel;
        if (viewModel == null)
            return;

        _navigatableViewModel = null;
        _navigationService.TryDisposeAndClose(viewModel);
    }
}
