/*
 * Builds a followers statistic for one strategy provider from two server responses. The first is a
 * stats request. The second is a chart request spanning from a month boundary two months back up
 * to the server's current time. GetFollowersStatisticAsync waits for the communicator to be ready,
 * starts both requests at once, awaits them together and hands both responses to the translator.
 * Either request yields null on an unsuccessful result, and the chart request also yields null
 * when the time service has no server time; any null makes the whole result null.
 */
using Core.Protobuf.JavaMirror.Messages;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Time;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Extensions;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Translators;
using System;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders.Statistic
{
    [Export(InstanceKind.Singleton, typeof(IStrategyProviderFollowersStatisticService))]
    public class StrategyProviderFollowersStatisticService : IStrategyProviderFollowersStatisticService
    {
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly ITimeService _timeService;
        private readonly IStrategyProviderFollowersChartTranslator _translator;

        public StrategyProviderFollowersStatisticService(ICIdCommunicator cIdCommunicator,
                                                         ITimeService timeService,
                                                         IStrategyProviderFollowersChartTranslator translator)
        {
            _cIdCommunicator = cIdCommunicator;
            _timeService = timeService;
            _translator = translator;
        }

        public async Task<IStrategyProviderFollowersStatistic> GetFollowersStatisticAsync(long strategyProviderId, IPublicCancellationToken cancellationToken)
        {
            // Both requests go through the communicator, so its readiness is awaited once here
            // before either is started.
            await _cIdCommunicator.ReadyAsync(cancellationToken);

            // Both tasks are created before any await, so the two requests run concurrently rather
            // than one after the other.
            Task<ProtoJMGetProviderFollowersStatsRes> getFollowersStatisticTask = GetFollowersStatistic(strategyProviderId, cancellationToken);
            Task<ProtoJMGetFollowersChartRes> getFollowersChartTask = GetFollowersChart(strategyProviderId, cancellationToken);

            await Task.WhenAll(getFollowersStatisticTask, getFollowersChartTask);

            // Result does not block here because WhenAll has already completed both tasks; if
            // either task faulted, WhenAll would have thrown first.
            ProtoJMGetProviderFollowersStatsRes followersStatistic = getFollowersStatisticTask.Result;
            ProtoJMGetFollowersChartRes followersChart = getFollowersChartTask.Result;

            // A partial statistic is never produced: the translator only ever receives both
            // responses together.
            if (followersStatistic == null || followersChart == null)
            {
                return null;
            }

            return _translator.ToDomain(followersStatistic, followersChart);
        }

        private async Task<ProtoJMGetProviderFollowersStatsRes> GetFollowersStatistic(long strategyProviderId, IPublicCancellationToken publicCancellationToken)
        {
            var request = new ProtoJMGetProviderFollowersStatsReq
                          {
                                  StrategyProviderId = strategyProviderId
                          };

            var requestResult = await _cIdCommunicator.SendRequestAsTask<ProtoJMGetProviderFollowersStatsRes>(request, publicCancellationToken);

            if (!requestResult.Succeed)
            {
                return null;
            }

            return requestResult.Response;
        }

        private async Task<ProtoJMGetFollowersChartRes> GetFollowersChart(long strategyProviderId, IPublicCancellationToken cancellationToken)
        {
            await _timeService.ReadyAsync(cancellationToken);

            // Without a known server time the chart window cannot be anchored, so this case is
            // treated like a failed request.
            if (!_timeService.ServerUtcNow.HasValue)
            {
                return null;
            }

            DateTime serverUtcNow = _timeService.ServerUtcNow.Value;
            ProtoJMGetFollowersChartReq request = CreateGetFollowersChartRequest(strategyProviderId, serverUtcNow);

            var requestResult = await _cIdCommunicator.SendRequestAsTask<ProtoJMGetFollowersChartRes>(request, cancellationToken);

            if (!requestResult.Succeed)
            {
                return null;
            }

            return requestResult.Response;
        }

        /// <summary>
        /// The window starts at TruncateToMonth of the date two months earlier and ends at the
        /// current server time. Both bounds go through the same GetTotalMillisecondsFrom1970
        /// extension, so they share one scale. AddMonths keeps the time of day and clamps the day:
        /// from the 31st it lands on the 31st, or on the last day of the earlier month when that
        /// month is shorter.
        /// </summary>
        private static ProtoJMGetFollowersChartReq CreateGetFollowersChartRequest(long strategyProviderId, DateTime serverUtcNow)
        {
            DateTime monthFrameBegin = serverUtcNow.AddMonths(-2);
            long fromTimestamp = monthFrameBegin.TruncateToMonth().GetTotalMillisecondsFrom1970();
            long toTimestamp = serverUtcNow.GetTotalMillisecondsFrom1970();

            return new ProtoJMGetFollowersChartReq
                   {
                           StrategyProviderId = strategyProviderId,
                           FromTimestamp = fromTimestamp,
                           ToTimestamp = toTimestamp
                   };
        }
    }
}
