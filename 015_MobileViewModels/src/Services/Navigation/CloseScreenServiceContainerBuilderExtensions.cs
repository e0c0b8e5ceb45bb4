/*
 * Creates a close-screen service and binds it to a view model in one call.
 */
#nullable enable
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Services.Navigation;

public static class CloseScreenServiceContainerBuilderExtensions
{
    public static ICloseScreenService CreateAndInitializeCloseScreenService(this ICloseScreenServiceFactory closeScreenServiceFactory,
        INavigatableViewModel navigatableViewModel)
    {
        // Initialize must follow Create before the service is handed out, so callers never receive
        // an unbound service.
        var closeScreenService = closeScreenServiceFactory.Create();
        closeScreenService.Initialize(navigatableViewModel);

        return closeScreenService;
    }
}
