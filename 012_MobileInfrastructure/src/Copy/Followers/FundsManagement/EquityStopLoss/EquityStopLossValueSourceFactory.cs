/*
 * Creates the lower and upper bounds of a follower's equity stop loss as watchable nullable
 * decimals. The upper bound follows the follower held by an item provider and reads that
 * follower's equity from the shared per-follower equity source. It swaps that source when the
 * follower Id changes. The lower bound takes an account from a delegate, loads the account's
 * conversion rate to USD and multiplies CopyConstants.MinEquityStopLossInUsd by it. Two factory
 * methods feed it either the follower's parent account or the selected account, each with its own
 * subscribe and unsubscribe actions. Every created source must be disposed to detach from its
 * events.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy;
using Mobile.Domain.Copy.Conversions;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss;
using Mobile.Domain.Repositories;
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Copy.Followers.FundsManagement.EquityStopLoss
{
    /// <summary>
    /// The lowest equity stop loss is CopyConstants.MinEquityStopLossInUsd in the account's currency;
    /// the highest is the follower's current equity.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IEquityStopLossValueSourceFactory))]
    public class EquityStopLossValueSourceFactory : IEquityStopLossValueSourceFactory
    {
        private readonly IConversionRateService _conversionRateService;
        private readonly IFollowerEquityValueSourceFactory _followerEquityValueSourceFactory;
        private readonly IParentAccountsRepository _parentAccountsRepository;
        private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;

        public EquityStopLossValueSourceFactory(IConversionRateService conversionRateService, IFollowerEquityValueSourceFactory followerEquityValueSourceFactory,
            IParentAccountsRepository parentAccountsRepository, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            _conversionRateService = conversionRateService;
            _followerEquityValueSourceFactory = followerEquityValueSourceFactory;
            _parentAccountsRepository = parentAccountsRepository;
            _privateCancellationTokenFactory = privateCancellationTokenFactory;
        }

        /// <summary>
        /// A new source on each call, each holding its own view of the follower's equity.
        /// </summary>
        public IMaxEquityStopLossValueSource CreateMaxEquityStopLossValueSource(IRepositoryItemProvider<IFollower> followerProvider) =>
            new MaxEquityStopLossValueSource(followerProvider, _followerEquityValueSourceFactory);

        /// <summary>
        /// The account delegate gives null while there is no follower or the repository is not
        /// ready, which keeps the value null.
        /// </summary>
        public IMinEquityStopLossValueSource CreateMinEquityStopLossValueSourceForFollower(IRepositoryItemProvider<IFollower> followerProvider) =>
            new MinEquityStopLossValueSource(
                () => followerProvider.Item is { } follower && _parentAccountsRepository.IsReady ? _parentAccountsRepository.FindParentAccount(follower) : null,
                refresh =>
                {
                    // All three events run the same Refresh, which returns early when the account
                    // object is unchanged, so extra calls cost only a lookup.
                    followerProvider.ItemUpdatedOrReplaced += refresh;
                    followerProvider.IsReadyChanged += refresh;
                    _parentAccountsRepository.IsReadyChanged += refresh;
                },
                refresh =>
                {
                    // These must remove the same three events with the same delegate, or Refresh
                    // keeps running after Dispose.
                    followerProvider.ItemUpdatedOrReplaced -= refresh;
                    followerProvider.IsReadyChanged -= refresh;
                    _parentAccountsRepository.IsReadyChanged -= refresh;
                },
                _conversionRateService, _privateCancellationTokenFactory);

        /// <summary>
        /// Only a change of selected account triggers a reload of the rate.
        /// </summary>
        public IMinEquityStopLossValueSource CreateMinEquityStopLossValueSourceForSelectedAccount(ISelectedAccountProvider selectedAccountProvider) =>
            new MinEquityStopLossValueSource(
                () => selectedAccountProvider.SelectedAccount,
                refresh => selectedAccountProvider.SelectedAccountChanged += refresh,
                refresh => selectedAccountProvider.SelectedAccountChanged -= refresh,
                _conversionRateService, _privateCancellationTokenFactory);

        private sealed class MinEquityStopLossValueSource : AbstractValueSource<decimal?>, IMinEquityStopLossValueSource
        {
            /// <summary>
            /// Asked on each Refresh for the current account; null means no account.
            /// </summary>
            private readonly Func<ICIdTraderAccount> _account;
            private readonly IConversionRateService _conversionRateService;
            private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
            /// <summary>
            /// Kept so Dispose can detach Refresh from whatever events the caller wired up.
            /// </summary>
            private readonly Action<Action> _unsubscribe;
            /// <summary>
            /// The account of the current or last load, compared by reference to skip repeat loads.
            /// </summary>
            private ICIdTraderAccount _loadedAccount;
            /// <summary>
            /// Token of the newest load; once it is replaced, an older load's result no longer
            /// counts.
            /// </summary>
            private IPrivateCancellationToken _loadToken;
            private decimal? _value;

            public MinEquityStopLossValueSource(Func<ICIdTraderAccount> account, Action<Action> subscribe, Action<Action> unsubscribe,
                IConversionRateService conversionRateService, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
            {
                _account = account;
                _unsubscribe = unsubscribe;
                _conversionRateService = conversionRateService;
                _privateCancellationTokenFactory = privateCancellationTokenFactory;
                // Subscribing before the first Refresh means an event raised during the first load
                // is not lost.
                subscribe(Refresh);
                Refresh();
            }

            public override decimal? Value => _value;

            /// <summary>
            /// Loads the rate again only when the account changes; the value is null until it comes.
            /// </summary>
            private async void Refresh()
            {
                var account = _account();
                // A different object for the same account counts as a change and reloads the rate;
                // null followed by null does nothing.
                if (ReferenceEquals(account, _loadedAccount))
                    return;

                _loadedAccount = account;
                // The previous load is cancelled and the value cleared with an Invalidated, so
                // watchers never see a bound computed for the old account.
                _loadToken?.Cancel();
                _value = null;
                Invalidate();
                if (account is null)
                    return;

                // The token is stored before awaiting, so the check after the await can tell
                // whether a later Refresh replaced it.
                var token = _loadToken = _privateCancellationTokenFactory.Create();
                var rate = await _conversionRateService.LoadConversionRateToUsdAsync(account.ToConversionRateDepositInfo(), token.PublicToken)
                    .HandleCancellationForValueTypeResult();
                // The result is dropped when the rate is null or another account took over
                // meanwhile. Example: account A's load is pending and then B is selected. When A's
                // rate arrives, token != _loadToken, so B's value is not overwritten.
                if (rate is null || token != _loadToken)
                    return;

                // The value is the constant times the rate; for example, a rate of 2 gives twice
                // MinEquityStopLossInUsd.
                _value = CopyConstants.MinEquityStopLossInUsd * rate.Value;
                Invalidate();
            }

            public void Dispose()
            {
                // Uses the same Refresh method group as the subscribe call; delegates match by
                // target and method.
                _unsubscribe(Refresh);
                // Cancelling is what stops a pending load, since after Dispose the token
                // comparison still matches.
                _loadToken?.Cancel();
            }
        }

        private sealed class MaxEquityStopLossValueSource : AbstractValueSource<decimal?>, IMaxEquityStopLossValueSource
        {
            private readonly IRepositoryItemProvider<IFollower> _followerProvider;
            private readonly IFollowerEquityValueSourceFactory _followerEquityValueSourceFactory;
            /// <summary>
            /// The follower whose equity is held; only its Id is compared on change.
            /// </summary>
            private IFollower _follower;
            /// <summary>
            /// A per-caller view from the equity factory, disposed and replaced whenever the
            /// follower Id changes.
            /// </summary>
            private IFollowerEquityValueSource _equity;

            public MaxEquityStopLossValueSource(IRepositoryItemProvider<IFollower> followerProvider, IFollowerEquityValueSourceFactory followerEquityValueSourceFactory)
            {
                _followerProvider = followerProvider;
                _followerEquityValueSourceFactory = followerEquityValueSourceFactory;
                _followerProvider.ItemUpdatedOrReplaced += OnFollowerChanged;
                OnFollowerChanged();
            }

            /// <summary>
            /// Read straight from the equity view: null with no follower or before the equity
            /// arrives.
            /// </summary>
            public override decimal? Value => _equity?.Value;

            private void OnFollowerChanged()
            {
                var follower = _followerProvider.Item;
                // Comparing Ids makes an update to the same follower a no-op that keeps the
                // current view; null to null also returns.
                if (follower?.Id == _follower?.Id)
                    return;

                // The old view is detached and disposed before the new one is created, so at most
                // one view is held.
                DisposeEquity();
                _follower = follower;
                _equity = follower is null ? null : _followerEquityValueSourceFactory.Create(follower);
                if (_equity != null)
                    _equity.Invalidated += Invalidate;
                // Invalidates even when the new view has no value yet, so watchers see the switch
                // as null.
                Invalidate();
            }

            private void DisposeEquity()
            {
                if (_equity is null)
                    return;

                _equity.Invalidated -= Invalidate;
                _equity.Dispose();
            }

            public void Dispose()
            {
                _followerProvider.ItemUpdatedOrReplaced -= OnFollowerChanged;
                DisposeEquity();
            }
        }
    }
}
