/*
 * Builds aggregated statistics for a follower and notifies subscribers when that follower's
 * account trades. The period runs from the caller's start date to the time service's Future value.
 * The loaded statistics and initial balance go to the calculator. Callbacks are keyed by plant id
 * and trader login and fire on trading execution events that are not copy trading. The callback
 * dictionary has no lock, and the event handler asserts it runs on the main thread.
 */
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Disposables;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Core.Tools.Time;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Extensions;
using Mobile.Domain.Statistic;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Copy.Followers.Equity;
using Mobile.Infrastructure.Server.Statistic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Repositories.Copy.Followers.Statistic
{
    [Export(typeof(IFollowerStatisticRepository))]
    public class FollowerStatisticRepository : IFollowerStatisticRepository
    {
        /// <summary>
        /// Each key holds its callbacks in subscription order, and a key stays in the dictionary
        /// after its list empties.
        /// </summary>
        private readonly IDictionary<PlantTraderLoginKey, List<Action>> _updatesCallbacks =
            new Dictionary<PlantTraderLoginKey, List<Action>>();

        private readonly IFollowerStatisticLoader _loader;
        private readonly ISymbolDayStatisticCalculator _symbolDayStatisticCalculator;
        private readonly ITimeService _timeService;
        private readonly IDisposable _tradingExecutionEventSubscription;

        public FollowerStatisticRepository(
            IFollowerStatisticLoader followerStatisticLoader,
            ISymbolDayStatisticCalculator symbolDayStatisticCalculator,
            ITimeService timeService,
            ICIdCommunicator cIdCommunicator)
        {
            _loader = followerStatisticLoader;
            _symbolDayStatisticCalculator = symbolDayStatisticCalculator;
            _timeService = timeService;
            _tradingExecutionEventSubscription = cIdCommunicator
                .RegisterCallback<ProtoJMTradingExecutionEvent>(TradingExecutionEventReceived);
        }

        public async Task<IAggregatedSymbolDayStatistic> GetStatisticAsync(
            IFollower follower,
            DateTime fromDate,
            IPublicCancellationToken cancellationToken)
        {
            await _timeService.ReadyAsync(cancellationToken);
            // The server-synced Future time is the end of the range, so the time service must be
            // ready first.
            var toDate = _timeService.Future.NotNull();
            
            // Period gets the caller's original start date, while the server request below uses
            // the corrected one.
            var period = new Period(fromDate, toDate);
            fromDate = UnixTimeFormatHelper.CorrectMinMaxUnixDateTime(fromDate);
            
            var statistics = (await _loader.LoadTradeStatisticAsync(follower, fromDate, toDate, cancellationToken)).ToArray();

            // A failed balance request is treated as a balance of 0.
            var initialBalance = (await _loader.LoadInitialBalanceAsync(follower, cancellationToken)) ?? 0;

            var tradeStatistics = _symbolDayStatisticCalculator.GetCalculateStatistics(
                statistics.ToArray(),
                initialBalance,
                period);
            
            return tradeStatistics;
        }

        public IDisposable SubscribeToStatisticsUpdates(IFollower follower, Action callback)
        {
            var key = new PlantTraderLoginKey(follower.PlantId, follower.TraderLogin);
            
            if (_updatesCallbacks.TryGetValue(key, out var callbacks))
            {
                // Delegate equality means the same method on the same target is stored once.
                // Disposing either of two such subscriptions removes it for both.
                if (callbacks.Contains(callback) == false)
                {
                    callbacks.Add(callback);
                }
            }
            else
            {
                _updatesCallbacks[key] = new List<Action> { callback };
            }

            var subscription = new DisposableObject();
            // Disposal removes only the callback and leaves the key in place, even with an empty
            // list.
            subscription.WhenDisposed(() =>
            {
                if (_updatesCallbacks.TryGetValue(key, out var callbacks))
                {
                    callbacks.Remove(callback);
                }
            });

            return subscription;
        }

        private void TradingExecutionEventReceived(ProtoJMTradingExecutionEvent tradingExecutionEvent, string cmdId)
        {
            ThreadAssert.IsMain();

            // A positive StrategyProviderId marks a copy-trading execution; these never trigger
            // statistic callbacks.
            var isCopyTradingEvent = tradingExecutionEvent.StrategyProviderId > 0;
            if (isCopyTradingEvent)
            {
                return;
            }
            
            var key = new PlantTraderLoginKey(tradingExecutionEvent.PlantId, tradingExecutionEvent.TraderLogin);
            
            if (_updatesCallbacks.TryGetValue(key, out var callbacks))
            {
                // Callbacks run synchronously, in subscription order, on the main thread.
                callbacks.ForEach(callback => callback());
            }
        }

        public void Dispose()
        {
            // Only the server subscription is released; registered callbacks stay stored but are
            // no longer invoked.
            _tradingExecutionEventSubscription.Dispose();
        }
    }
}
