/*
 * Completion value of a throttled statistics request: the success flag and, on success, the server
 * response, which is otherwise null.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Statistic
{
    public class TimeLimitedServerPromiseResult : PromiseResult
    {
        public TimeLimitedServerPromiseResult(bool succeed, ProtoCalculateTradeStatisticsRes statisticsRes) : base(succeed)
        {
            StatisticsRes = statisticsRes;
        }

        public ProtoCalculateTradeStatisticsRes StatisticsRes { get; }
    }
}
