/*
 * Holds one queued statistics request together with its cancellation token and the promise that
 * its caller awaits. The communicator uses the token to pick which request to send and the promise
 * to deliver the shared result.
 */
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Statistic
{
    public class TimeLimitedRequest
    {
        public TimeLimitedRequest(IPublicCancellationToken cancellationToken,
                                  ProtoCalculateTradeStatisticsReq statisticsReq,
                                  Promise<TimeLimitedServerPromiseResult> resultPromise)
        {
            CancellationToken = cancellationToken;
            StatisticsReq = statisticsReq;
            ResultPromise = resultPromise;
        }

        internal IPublicCancellationToken CancellationToken { get; }
        internal ProtoCalculateTradeStatisticsReq StatisticsReq { get; }
        internal Promise<TimeLimitedServerPromiseResult> ResultPromise { get; }
    }
}
