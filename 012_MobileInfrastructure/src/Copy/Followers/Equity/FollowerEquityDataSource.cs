/*
 * Loads a follower's equity history for one ROI period and exposes it with readiness and an
 * Updated event. The factory builds one such source per call, each with a fresh currency value
 * source. Each Load cancels the previous load's private token and creates a new one, so only the
 * latest request may write Equities. Dispose cancels the current token as well, so a reply that
 * arrives after disposal is ignored.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Equity;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Copy.Roi;
using Mobile.ViewModels.Services.Copy;

namespace Mobile.Infrastructure.Copy.Followers.Equity
{
    /// <summary>
    /// A follower's equity over its ROI period, loaded at creation and again whenever the period changes; not ready
    /// while it loads, empty when the server gives none. The deposit currency is the follower's.
    /// </summary>
    public sealed class FollowerEquityDataSource : ReadyStatusProviderBase, IEquityDataSource
    {
        private readonly IFollower _follower;
        private readonly IFollowerFinancialHistoryRequestService _requestService;
        private readonly IFollowerCurrencyNameValueSource _currencyNameValueSource;
        private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
        /// <summary>
        /// Token of the latest load; each Load replaces it, and the local copy in Load tells
        /// whether that load is still current.
        /// </summary>
        private IPrivateCancellationToken? _loadToken;
        private StrategyRoiPeriod _strategyRoiPeriod;

        public FollowerEquityDataSource(IFollower follower, StrategyRoiPeriod strategyRoiPeriod, IFollowerFinancialHistoryRequestService requestService,
            IFollowerCurrencyNameValueSource currencyNameValueSource, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            _follower = follower;
            _strategyRoiPeriod = strategyRoiPeriod;
            _requestService = requestService;
            _currencyNameValueSource = currencyNameValueSource;
            _privateCancellationTokenFactory = privateCancellationTokenFactory;
            // Load is async void, so the constructor returns before the data arrives, with IsReady
            // false.
            Load();
        }

        /// <summary>
        /// Starts empty rather than null, so readers need no null check before the first load
        /// finishes.
        /// </summary>
        public IReadOnlyList<Domain.Copy.Equity.Equity> Equities { get; private set; } = Array.Empty<Domain.Copy.Equity.Equity>();

        public StrategyRoiPeriod StrategyRoiPeriod
        {
            get => _strategyRoiPeriod;
            set
            {
                // Setting the same period again does nothing, so it causes no reload and no
                // Updated.
                if (_strategyRoiPeriod == value)
                    return;
                _strategyRoiPeriod = value;
                Load();
            }
        }

        /// <summary>
        /// Compares the follower's environment string with the lowercase form of Live; any other
        /// value, null included, gives false, and the result is never null despite the bool? type.
        /// </summary>
        public bool? IsLive => _follower.Environment == EnvironmentType.Live.ToLowercaseNotLocalizedString();

        public string DepositCurrency => _currencyNameValueSource.Value;

        public event Action? Updated;

        private async void Load()
        {
            // Cancels the previous load, so a reply that arrives for it later is dropped by the
            // IsCanceled check below.
            _loadToken?.Cancel();
            // Kept in a local as well as the field, because a later Load may replace the field
            // while this load must still check its own token.
            var token = _loadToken = _privateCancellationTokenFactory.Create();
            IsReady = false;
            // The public side of the token lets the request stop early; if the request completes
            // anyway, the check below still drops its result.
            var equities = await _requestService.LoadFinancialHistoryAsync(_follower, _strategyRoiPeriod, token.PublicToken);
            // A newer load or Dispose took over.
            if (token.IsCanceled)
                return;
            // A null reply becomes an empty list, so Equities is never null.
            Equities = equities ?? Array.Empty<Domain.Copy.Equity.Equity>();
            // IsReady becomes true before Updated, so handlers see the new data as ready.
            IsReady = true;
            Updated.Raise();
        }

        public void Dispose()
        {
            // Cancelling the current token makes a load still in flight return without touching
            // Equities or raising Updated.
            _loadToken?.Cancel();
            (_currencyNameValueSource as IDisposable)?.Dispose();
        }
    }

    /// <summary>
    /// Makes the equity data source of one follower for one ROI period; the caller owns and disposes it.
    /// </summary>
    [Export(typeof(IFollowerEquityDataSourceFactory))]
    public class FollowerEquityDataSourceFactory : IFollowerEquityDataSourceFactory
    {
        private readonly IFollower _follower;
        private readonly StrategyRoiPeriod _strategyRoiPeriod;
        private readonly IFollowerFinancialHistoryRequestService _requestService;
        private readonly Func<IFollower, IFollowerCurrencyNameValueSource> _currencyNameValueSourceFactory;
        private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;

        public FollowerEquityDataSourceFactory(IFollower follower, StrategyRoiPeriod strategyRoiPeriod, IFollowerFinancialHistoryRequestService requestService,
            Func<IFollower, IFollowerCurrencyNameValueSource> currencyNameValueSourceFactory, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            _follower = follower;
            _strategyRoiPeriod = strategyRoiPeriod;
            _requestService = requestService;
            _currencyNameValueSourceFactory = currencyNameValueSourceFactory;
            _privateCancellationTokenFactory = privateCancellationTokenFactory;
        }

        /// <summary>
        /// Each Create builds a new currency value source through the delegate, and the data source
        /// disposes it if it is IDisposable. The period is the one fixed when the factory was made,
        /// so later changes go through the source's StrategyRoiPeriod setter.
        /// </summary>
        public IEquityDataSource Create() => new FollowerEquityDataSource(_follower, _strategyRoiPeriod, _requestService,
            _currencyNameValueSourceFactory(_follower), _privateCancellationTokenFactory);
    }
}
