/*
 * Computes aggregated statistics for a strategy provider and tells subscribers when that
 * provider's trades execute. Callbacks are grouped per provider id. The first callback for an id
 * sends a server subscription, and removing the last one sends an unsubscribe and drops the id.
 * Execution events from the communicator invoke the callbacks for their provider. Each time the
 * communicator becomes ready, every subscription is sent again and every callback is invoked so
 * subscribers can reload. Public methods and the event handler assert they run on the main thread.
 */
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Disposables;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Extensions;
using Mobile.Domain.Statistic;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Server.Statistic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders.Statistic
{
    /// <summary>
    /// Репозиторий статистик
    /// </summary>
    [Export(typeof(IStrategyProviderStatisticRepository))]
    public class StrategyProviderStatisticRepository : IStrategyProviderStatisticRepository, IDisposable
    {
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly IsReadyChangedEventListener _copyCommunicatorIsReadyChangedEventListener;
        private readonly IStrategyProviderStatisticLoader _loader;
        private readonly ISymbolDayStatisticCalculator _symbolDayStatisticCalculator;
        private readonly ITimeService _timeService;
        /// <summary>
        /// Provider id to callbacks. An id is a key exactly while at least one callback is
        /// registered and a server subscription has been requested for it.
        /// </summary>
        private readonly IDictionary<long, List<Action>> _updatesCallbacks = new Dictionary<long, List<Action>>();
        /// <summary>
        /// Handle for the execution event registration, disposed first in Dispose.
        /// </summary>
        private readonly IDisposable _tradingExecutionEventSubscription;

        public StrategyProviderStatisticRepository(IStrategyProviderStatisticLoader strategyProviderStatisticLoader, ISymbolDayStatisticCalculator symbolDayStatisticCalculator,
            ITimeService timeService, ICIdCommunicator cIdCommunicator)
        {
            _loader = strategyProviderStatisticLoader;
            _symbolDayStatisticCalculator = symbolDayStatisticCalculator;
            _timeService = timeService;
            _cIdCommunicator = cIdCommunicator;
            _tradingExecutionEventSubscription = _cIdCommunicator.RegisterCallback<ProtoJMTradingExecutionEvent>(TradingExecutionEventReceived);
            _copyCommunicatorIsReadyChangedEventListener = new IsReadyChangedEventListener(RefreshTradingExecutionEventSubscriptionsAndRaiseAllCallbacks);
            _cIdCommunicator.IsReadyChangedEvent.AddListener(_copyCommunicatorIsReadyChangedEventListener, true);
        }

        public async Task<IAggregatedSymbolDayStatistic> GetStatisticAsync(IStrategyProvider provider, DateTime fromDate, IPublicCancellationToken cancellationToken)
        {
            ThreadAssert.IsMain();
            // Deleted providers get null without any server request.
            if (provider.Status == StrategyProviderStatus.Deleted)
                return null;

            await _timeService.ReadyAsync(cancellationToken);
            // The period ends at the time service's current value, read only after that service is
            // ready.
            var toDate = _timeService.Future.NotNull(null);

            var period = new Period(fromDate, toDate);
            // Statistics and balance are loaded one after the other. ToArray forces the loader's
            // lazy translation to run once here.
            var statistic = (await _loader.LoadTradeStatisticAsync(provider, fromDate, toDate, cancellationToken)).ToArray();
            // A failed balance request counts as a zero initial balance in the calculation.
            var initialBalance = (await _loader.LoadInitialBalanceAsync(provider, cancellationToken)) ?? 0;

            return _symbolDayStatisticCalculator.GetCalculateStatistics(statistic.ToArray(), initialBalance, period);
        }

        public IDisposable SubscribeToStatisticsUpdates(IStrategyProvider provider, Action callback)
        {
            ThreadAssert.IsMain();
            var strategyProviderId = provider.Id;
            // Adding the same callback twice for one provider stores it once. Disposing either of
            // the two returned handles then removes it.
            if (_updatesCallbacks.TryGetValue(strategyProviderId, out List<Action> callbacks))
            {
                if (!callbacks.Contains(callback))
                    callbacks.Add(callback);
            }
            else
            {
                _updatesCallbacks[strategyProviderId] = new List<Action>{ callback };
                // Fire-and-forget: the subscribe task is not awaited, so its failures are not
                // observed here.
                _loader.SubscribeToExecutionEventsAsync(
                    strategyProviderId: strategyProviderId,
                    cancellationToken: PublicCancellationToken.None
                );
            }

            // Disposing this handle removes the callback. When it was the provider's last one, it
            // also sends the server unsubscribe and removes the id.
            var obj = new DisposableObject();
            obj.WhenDisposed(() =>
            {
                ThreadAssert.IsMain();
                // Handles disposed after the id was already removed do nothing.
                if (!_updatesCallbacks.TryGetValue(strategyProviderId, out List<Action> callbacks))
                    return;

                callbacks.Remove(callback);

                if (callbacks.Count > 0)
                    return;

                _loader.UnsubscribeFromExecutionEventsAsync(
                    strategyProviderId: strategyProviderId,
                    cancellationToken: PublicCancellationToken.None
                );
                _updatesCallbacks.Remove(strategyProviderId);
            });
            return obj;
        }

        /// <summary>
        /// Renews the server subscriptions for every tracked provider and invokes every callback.
        /// Transitions to not ready are ignored. For example, with two providers holding one and
        /// two callbacks, it sends two subscribe requests and makes three invocations.
        /// </summary>
        private void RefreshTradingExecutionEventSubscriptionsAndRaiseAllCallbacks(IReadyStatusProvider provider)
        {
            if (!provider.IsReady)
                return;

            _updatesCallbacks.Keys.ForEach(strategyProviderId =>
                _loader.SubscribeToExecutionEventsAsync(
                    strategyProviderId: strategyProviderId,
                    cancellationToken: PublicCancellationToken.None
                ));

            _updatesCallbacks.Values
                .SelectMany(callbacks => callbacks)
                .ForEach(callback => callback.Invoke());
        }

        /// <summary>
        /// async void, so Dispose cannot wait for it. The unsubscribes run one at a time, each
        /// awaited before the next.
        /// </summary>
        private async void UnsubscribeFromAllTradingExecutionEvents()
        {
            foreach (var strategyProviderId in _updatesCallbacks.Keys)
            {
                await _loader.UnsubscribeFromExecutionEventsAsync(
                    strategyProviderId: strategyProviderId,
                    cancellationToken: PublicCancellationToken.None
                );
            }
        }

        private void TradingExecutionEventReceived(ProtoJMTradingExecutionEvent tradingExecutionEvent, string cmdId)
        {
            ThreadAssert.IsMain();
            // Events without a positive provider id belong to no subscription and are skipped.
            if (tradingExecutionEvent.StrategyProviderId <= 0)
                return;

            // Events for providers with no registered callbacks are ignored.
            if (_updatesCallbacks.TryGetValue(tradingExecutionEvent.StrategyProviderId, out var callbacks))
            {
                callbacks.ForEach(callback => callback.Invoke());
            }
        }

        public void Dispose()
        {
            // Incoming events and readiness changes are detached before the unsubscribes are sent,
            // so no callback runs during disposal.
            _tradingExecutionEventSubscription.Dispose();
            _cIdCommunicator.IsReadyChangedEvent.RemoveListener(_copyCommunicatorIsReadyChangedEventListener);
            UnsubscribeFromAllTradingExecutionEvents();
        }
    }
}
