/*
 * Declares a factory that builds an auto-close service for one screen from the screen's settings,
 * the navigatable screen view model and a provider of the follower.
 */
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AutoCloseFollowerScreen;

public interface IAutoCloseFollowerScreenServiceFactory
{
    IAutoCloseFollowerScreenService Create(
        AutoCloseFollowerScreenSettings autoCloseFollowerScreenSetting,
        INavigatableViewModel screenViewModel,
        IRepositoryItemProvider<IFollower> followerProvider);
}
