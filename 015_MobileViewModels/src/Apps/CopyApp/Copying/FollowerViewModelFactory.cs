/*
 * Creates follower row view models. The container supplies the shared services once through the
 * constructor, and each Create call combines them with a follower, its deposit currency and its
 * digit count into a new FollowerViewModel. The factory keeps no per-follower state, so one
 * instance can serve any number of rows. Disposing each created view model is left to whoever
 * receives it.
 */
using Core.Container;
using JetBrains.Annotations;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Copy.Followers.Roi;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

[Export(typeof(IFollowerViewModelFactory))]
public class FollowerViewModelFactory : IFollowerViewModelFactory
{
    private readonly ICurrentCultureService _currentCultureService;
    private readonly IFollowerAccountAvailabilityProvider _followerAccountAvailabilityProvider;
    /// <summary>
    /// Delegate that builds the action menu provider for a follower and a menu location. It is
    /// passed on without being called, so each view model creates its own provider.
    /// </summary>
    private readonly Func<IFollower, ActionMenuLocation, IFollowerActionMenuItemsProvider> _followerActionMenuItemsProviderFactory;
    private readonly IFollowerAllTimeRoiValueSourceFactory _followerAllTimeRoiValueSourceFactory;
    private readonly IFollowerEquityValueSourceFactory _followerEquityValueSourceFactory;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly INavigationCommandFactory _navigationCommandFactory;
    private readonly INavigationService _navigationService;

    public FollowerViewModelFactory(
        IFollowerEquityValueSourceFactory followerEquityValueSourceFactory,
        IFollowerAllTimeRoiValueSourceFactory followerAllTimeRoiValueSourceFactory,
        Func<IFollower, ActionMenuLocation, IFollowerActionMenuItemsProvider> followerActionMenuItemsProviderFactory,
        INavigationService navigationService,
        INavigationCommandFactory navigationCommandFactory,
        IMoneyFormatter moneyFormatter,
        ICurrentCultureService currentCultureService,
        IFollowerAccountAvailabilityProvider followerAccountAvailabilityProvider
    )
    {
        _followerEquityValueSourceFactory = followerEquityValueSourceFactory;
        _followerAllTimeRoiValueSourceFactory = followerAllTimeRoiValueSourceFactory;
        _followerActionMenuItemsProviderFactory = followerActionMenuItemsProviderFactory;
        _navigationService = navigationService;
        _navigationCommandFactory = navigationCommandFactory;
        _moneyFormatter = moneyFormatter;
        _currentCultureService = currentCultureService;
        _followerAccountAvailabilityProvider = followerAccountAvailabilityProvider;
    }

    public IFollowerViewModel Create(
        IFollower follower,
        string depositCurrency,
        int depositCurrencyDigits)
    {
        // Arguments are matched by position to FollowerViewModel's constructor, whose order
        // differs from this class's own constructor, so a change to that signature must be
        // mirrored here. Each call returns a new instance, and nothing is cached.
        return new FollowerViewModel(follower, depositCurrency, depositCurrencyDigits,
            _followerEquityValueSourceFactory, _followerAllTimeRoiValueSourceFactory,
            _followerActionMenuItemsProviderFactory, _navigationService, _navigationCommandFactory,
            _moneyFormatter, _currentCultureService, _followerAccountAvailabilityProvider);
    }
}
