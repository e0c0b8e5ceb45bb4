/*
 * Each Create call builds a new CloseScreenService over the one navigation service injected into
 * this single-instance factory, so close services share the navigation service but no other state.
 */
using Core.Container;

namespace Mobile.ViewModels.Services.Navigation.CloseScreen;

[Export(InstanceKind.SingleInstance, typeof(ICloseScreenServiceFactory))]
public class CloseScreenServiceFactory : ICloseScreenServiceFactory
{
    private readonly INavigationService _navigationService;

    public CloseScreenServiceFactory(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    /// <summary>
    /// Returns a new instance on each call; callers never share one.
    /// </summary>
    public ICloseScreenService Create()
    {
        return new CloseScreenService(_navigationService);
    }
}
