/*
 * Builds AutoCloseFollowerScreenService instances and supplies its own navigation service, so
 * callers pass only the setting, the screen and the follower provider. Each Create returns a new
 * service that has already subscribed and may already have closed the screen. The caller owns that
 * service and must dispose it.
 */
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AutoCloseFollowerScreen;

[Export(typeof(IAutoCloseFollowerScreenServiceFactory))]
public class AutoCloseFollowerScreenServiceFactory : IAutoCloseFollowerScreenServiceFactory
{
    private readonly INavigationService _navigationService;

    public AutoCloseFollowerScreenServiceFactory(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    public IAutoCloseFollowerScreenService Create(
        AutoCloseFollowerScreenSettings autoCloseFollowerScreenSetting,
        INavigatableViewModel screenViewModel,
        IRepositoryItemProvider<IFollower> followerProvider)
    {
        return new AutoCloseFollowerScreenService(autoCloseFollowerScreenSetting, screenViewModel, followerProvider, _navigationService);
    }
}
