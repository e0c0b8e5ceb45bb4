/*
 * Watches one follower provider on behalf of a screen and closes that screen through the
 * navigation service once the follower turns out to be missing. The constructor subscribes to the
 * provider's item and readiness events and checks right away, so a provider that is already ready
 * and has no follower closes the screen during construction. Closing calls Dispose first, which
 * unsubscribes, so later events do nothing.
 */
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AutoCloseFollowerScreen;

/// <summary>
/// Once the follower provider is ready, the screen is closed when the follower is missing or,
/// with CloseIfFollowerAndStrategyProviderDetailsIsMissing, when its strategy provider details are
/// missing. The screen is closed at most once.
/// </summary>
public sealed class AutoCloseFollowerScreenService : IAutoCloseFollowerScreenService
{
    private readonly AutoCloseFollowerScreenSettings _settings;
    private readonly INavigatableViewModel _screenViewModel;
    private readonly IRepositoryItemProvider<IFollower> _followerProvider;
    private readonly INavigationService _navigationService;
    /// <summary>
    /// Set by the first Dispose, whether the owner calls it or CloseIfNeeded does. After that,
    /// every check returns early.
    /// </summary>
    private bool _isClosedOrDisposed;

    public AutoCloseFollowerScreenService(AutoCloseFollowerScreenSettings settings,
        INavigatableViewModel screenViewModel,
        IRepositoryItemProvider<IFollower> followerProvider,
        INavigationService navigationService)
    {
        _settings = settings;
        _screenViewModel = screenViewModel;
        _followerProvider = followerProvider;
        _navigationService = navigationService;

        _followerProvider.ItemUpdatedOrReplaced += CloseIfNeeded;
        _followerProvider.IsReadyChanged += CloseIfNeeded;
        CloseIfNeeded();
    }

    private void CloseIfNeeded()
    {
        // Before the provider is ready, a null Item means the follower is not loaded yet rather
        // than missing, so no check is made.
        if (_isClosedOrDisposed || !_followerProvider.IsReady || !IsMissing(_followerProvider.Item))
            return;

        // Dispose runs before TryDisposeAndClose, so an event raised while the screen is closing
        // finds the flag set and cannot close the screen a second time.
        Dispose();
        _navigationService.TryDisposeAndClose(_screenViewModel);
    }

    private bool IsMissing(IFollower follower)
    {
        if (follower == null)
            return true;

        return _settings == AutoCloseFollowerScreenSettings.CloseIfFollowerAndStrategyProviderDetailsIsMissing
               && follower.StrategyProvider?.Details == null;
    }

    public void Dispose()
    {
        if (_isClosedOrDisposed)
            return;

        _isClosedOrDisposed = true;
        _followerProvider.ItemUpdatedOrReplaced -= CloseIfNeeded;
        _followerProvider.IsReadyChanged -= CloseIfNeeded;
    }
}
