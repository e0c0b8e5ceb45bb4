/*
 * Combines a provider followers-statistics response and a followers-chart response into one domain
 * statistic: a current count, an all-time count and a per-day chart.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Time;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Translators
{
    [Export(typeof (IStrategyProviderFollowersChartTranslator))]
    public class StrategyProviderFollowersChartTranslator : IStrategyProviderFollowersChartTranslator
    {
        public IStrategyProviderFollowersStatistic ToDomain(ProtoJMGetProviderFollowersStatsRes protoFollowersStatistic, ProtoJMGetFollowersChartRes protoFollowersChart)
        {
            // Live and demo followers are summed. For example, 12 active live and 3 active demo
            // give 15, while the all-time count is passed through unchanged.
            var currentFollowersCount = protoFollowersStatistic.ActiveLiveFollowersCount + protoFollowersStatistic.ActiveDemoFollowersCount;
            var allTimeActiveFollowersCount = protoFollowersStatistic.AllTimeActiveFollowersCount;
            var followersChart = ToDomain(protoFollowersChart);

            return new StrategyProviderFollowersStatistic(currentFollowersCount,
                                                          allTimeActiveFollowersCount,
                                                          followersChart);
        }

        /// <summary>
        /// Each chart point keeps the server order and becomes one day, with its millisecond
        /// timestamp converted and its live and demo counts summed (4 live + 1 demo gives 5). The
        /// Cast fits the interface element type, and ToList materializes the projection before it
        /// is wrapped read-only.
        /// </summary>
        private IStrategyProviderFollowersChart ToDomain(ProtoJMGetFollowersChartRes response)
        {
            return new StrategyProviderFollowerChart(
                response.FollowersChart.Select(protoFollowersChart => new StrategyProviderFollowersChartDay(
                                                   protoFollowersChart.Timestamp.GetDateTimeFromMilliseconds(),
                                                   protoFollowersChart.LiveFollowersCount + protoFollowersChart.DemoFollowersCount))
                                       .Cast<IStrategyProviderFollowersChartDay>()
                                       .ToList()
                                       .AsReadOnly());
        }
    }
}
