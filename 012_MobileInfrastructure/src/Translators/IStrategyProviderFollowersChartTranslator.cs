/*
 * Combines two server responses, the followers stats and the followers chart, into one
 * IStrategyProviderFollowersStatistic domain object.
 */
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Translators
{
    public interface IStrategyProviderFollowersChartTranslator
    {
        IStrategyProviderFollowersStatistic ToDomain(ProtoJMGetProviderFollowersStatsRes protoFollowersStatistic, ProtoJMGetFollowersChartRes protoFollowersChart);
    }
}
