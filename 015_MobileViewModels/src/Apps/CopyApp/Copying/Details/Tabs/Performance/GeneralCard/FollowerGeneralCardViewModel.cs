/*
 * Gathers the follower's figures for one card. Each property is read fresh on every get from the
 * follower, the copy accounts repository, or one of four value sources. The constructor builds
 * those value sources for this follower. Change notification is wired by hand: the follower's
 * Updated event re-raises the properties that read the follower, and each value source's
 * Invalidated event re-raises the properties it feeds. Dispose removes the same four handlers
 * before releasing the value sources it disposes.
 */
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Copy.Followers.Roi;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Copy;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.GeneralCard;

/// <summary>
/// The follower's figures: deposit currency, login and leverage of its account (a copy sub-account,
/// which the linked accounts leave out), all-time ROI,
/// equity, equity stop loss and copying status. Values are read from the follower and its value
/// sources each time; an update or an invalidated source raises the changed properties.
/// </summary>
[Export(InstanceKind.Transient, typeof(IFollowerGeneralCardViewModel))]
public sealed class FollowerGeneralCardViewModel : ViewModel, IFollowerGeneralCardViewModel
{
    private readonly IFollower _follower;
    private readonly IFollowerFormattedEquityValueSource _equityValueSource;
    private readonly IFollowerAllTimeRoiValueSource _allTimeRoiValueSource;
    private readonly IFollowerCurrencyNameValueSource _currencyNameValueSource;
    private readonly IFollowerCurrencyDigitsValueSource _currencyDigitsValueSource;
    private readonly ICopyAccountsRepository _accountRepository;
    private readonly IMoneyFormatter _moneyFormatter;

    public FollowerGeneralCardViewModel(IFollower follower,
        IFollowerFormattedEquityValueSourceFactory equityValueSourceFactory,
        IFollowerAllTimeRoiValueSourceFactory allTimeRoiValueSourceFactory,
        Func<IFollower, IFollowerCurrencyNameValueSource> currencyNameValueSourceFactory,
        Func<IFollower, IFollowerCurrencyDigitsValueSource> currencyDigitsValueSourceFactory,
        ICopyAccountsRepository accountRepository,
        IMoneyFormatter moneyFormatter)
    {
        _follower = follower;
        _accountRepository = accountRepository;
        _moneyFormatter = moneyFormatter;
        // The value sources are made for this follower only and belong to this instance, so
        // Dispose is the place that releases them.
        _equityValueSource = equityValueSourceFactory.Create(follower);
        _allTimeRoiValueSource = allTimeRoiValueSourceFactory.Create(follower);
        _currencyNameValueSource = currencyNameValueSourceFactory(follower);
        _currencyDigitsValueSource = currencyDigitsValueSourceFactory(follower);

        // The handlers are attached only after every value source exists. Dispose detaches the
        // same four handlers, so add or remove a subscription in both places. A handler left
        // attached keeps this view model reachable from the follower or value source.
        _follower.Updated += OnFollowerUpdated;
        _equityValueSource.Invalidated += OnEquityInvalidated;
        _allTimeRoiValueSource.Invalidated += OnAllTimeRoiInvalidated;
        _currencyNameValueSource.Invalidated += OnCurrencyInvalidated;
    }

    public string FollowerDepositCurrency => _currencyNameValueSource.Value;

    public long TraderLogin => _follower.TraderLogin;

    /// <summary>
    /// The lookup runs on every read and matches the follower's trader login against the
    /// repository's accounts. It gives null when no account matches. Only a follower update raises
    /// a change for it; a change in the repository alone raises nothing.
    /// </summary>
    public decimal? Leverage => _accountRepository.Accounts.FirstOrDefault(a => a.TraderLogin == _follower.TraderLogin)?.Leverage;

    public decimal? AllTimeRoi => _allTimeRoiValueSource.Value;

    public string Equity => _equityValueSource.Value;

    /// <summary>
    /// Empty while no equity stop loss is set.
    /// </summary>
    public string EquityStopLoss => _follower.EquityStopLossThreshold is { } threshold
        ? _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(threshold, FollowerDepositCurrency, _currencyDigitsValueSource.Value)
        : string.Empty;

    public FollowerStatus FollowerStatus => _follower.FollowerStatus;

    public bool IsCollateralOver => _follower.IsCollateralOver;

    /// <summary>
    /// The copying status is worked out from the follower on each read. It is therefore raised
    /// together with the other follower-based properties on Updated.
    /// </summary>
    public string FollowerStatusDescription => _follower.CalculateCopyingStatus().GetDescription();

    private void OnFollowerUpdated()
    {
        // Leverage is raised here because its lookup key comes from the follower, even though the
        // value itself lives in the accounts repository.
        RaisePropertyChanged(nameof(Leverage));
        RaisePropertyChanged(nameof(EquityStopLoss));
        RaisePropertyChanged(nameof(FollowerStatus));
        RaisePropertyChanged(nameof(IsCollateralOver));
        RaisePropertyChanged(nameof(FollowerStatusDescription));
    }

    private void OnEquityInvalidated() => RaisePropertyChanged(nameof(Equity));

    private void OnAllTimeRoiInvalidated() => RaisePropertyChanged(nameof(AllTimeRoi));

    private void OnCurrencyInvalidated()
    {
        // The stop-loss text is formatted with the currency name, so a currency change must raise
        // it as well as the currency property.
        RaisePropertyChanged(nameof(FollowerDepositCurrency));
        RaisePropertyChanged(nameof(EquityStopLoss));
    }

    public override void Dispose()
    {
        _follower.Updated -= OnFollowerUpdated;
        _equityValueSource.Invalidated -= OnEquityInvalidated;
        _allTimeRoiValueSource.Invalidated -= OnAllTimeRoiInvalidated;
        _currencyNameValueSource.Invalidated -= OnCurrencyInvalidated;
        _equityValueSource.Dispose();
        _allTimeRoiValueSource.Dispose();
        _currencyDigitsValueSource.Dispose();
        base.Dispose();
    }
}
