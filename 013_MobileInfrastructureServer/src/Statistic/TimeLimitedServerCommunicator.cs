/*
 * Throttles statistics requests. Each call is queued with its own promise, and the timer restarts
 * each time. When the timer fires, only the latest request that is not cancelled is sent. Every
 * queued promise, including cancelled ones, is completed with that single response, or with a
 * failure if nothing can be sent. All requests waiting in one interval therefore share one server
 * round trip.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Timers.ActiveStateMainThreadTimer;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Statistic
{
    public class TimeLimitedServerCommunicator : TimeLimitedServerCommunicatorTimer, ITimeLimitedServerCommunicator
    {
        #region Fields

        private readonly IServerCommunicator _serverCommunicator;
        private readonly Queue<TimeLimitedRequest> _timeLimitedRequestList = new Queue<TimeLimitedRequest>();

        #endregion

        public TimeLimitedServerCommunicator(IActiveStateMainThreadTimerFactory timerFactory, IServerCommunicator serverCommunicator,
            int minimumIntervalBetweenReqInSeconds) : base(minimumIntervalBetweenReqInSeconds, timerFactory)
        {
            _serverCommunicator = serverCommunicator;
        }

        public IPromise<TimeLimitedServerPromiseResult> SendRequest(ProtoCalculateTradeStatisticsReq statisticsReq, IPublicCancellationToken cancellationToken)
        {
            var resultPromise = new Promise<TimeLimitedServerPromiseResult>(cancellationToken);
            // Queue then timer restart: CreateAndStartTimer drops any running timer, so a steady
            // stream of calls keeps putting the send back by one more interval.
            _timeLimitedRequestList.Enqueue(new TimeLimitedRequest(cancellationToken, statisticsReq, resultPromise));
            CreateAndStartTimer();
            return resultPromise;
        }

        protected override void OnTimerTick()
        {
            if (!_timeLimitedRequestList.Any())
                return;

            // The queue is copied and cleared before sending, so requests added during the send
            // start a new batch.
            var requests = _timeLimitedRequestList.ToArray();
            _timeLimitedRequestList.Clear();

            InternalSendRequest(requests);
        }

        private void InternalSendRequest(params TimeLimitedRequest[] requests)
        {
            var lastRequest = GetNearestRequest(requests);

            // If every request was cancelled or the server is not ready, the whole batch fails at
            // once instead of waiting.
            if (lastRequest == null || !_serverCommunicator.IsReady)
            {
                OnTradeStatisticsLoadFailed(requests);
                return;
            }

            _serverCommunicator.SendRequestAsPromise(lastRequest.StatisticsReq)
                .OnSuccess(response => OnTradeStatisticsLoadSucceed(response, requests))
                .OnFailure(response => OnTradeStatisticsLoadFailed(requests));
        }

        private static TimeLimitedRequest GetNearestRequest(IEnumerable<TimeLimitedRequest> requests)
        {
            // Last in queue order means the most recently made request wins. Its dates are used
            // for all callers.
            return requests.LastOrDefault(request => !request.CancellationToken.IsCanceled);
        }

        private static void OnTradeStatisticsLoadSucceed(IResultWithResponse response, IEnumerable<TimeLimitedRequest> requests)
        {
            var res = (ProtoCalculateTradeStatisticsRes) response.Response;

            var result = new TimeLimitedServerPromiseResult(true, res);
            // All callers receive the same result object and the same response, whatever dates
            // they asked for.
            foreach (var req in requests)
                req.ResultPromise.RaiseCompleted(result);
        }

        private static void OnTradeStatisticsLoadFailed(IEnumerable<TimeLimitedRequest> requests)
        {
            var result = new TimeLimitedServerPromiseResult(false, null);
            foreach (var req in requests)
                req.ResultPromise.RaiseCompleted(result);
        }
    }
}
