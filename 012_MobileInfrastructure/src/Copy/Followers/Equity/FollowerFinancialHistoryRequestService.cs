/*
 * Fetches a follower's equity history from the server for a chosen return period. It waits for the
 * time service to be ready and derives the start time. For All, that is the follower's start of
 * copying; otherwise the period calculator applies the period to server now. It then sends a
 * trader financial history request for the follower's trader login and PlantId, and maps each
 * entry to a domain Equity. A cancel at either await, or a response not marked as succeeded, gives
 * null instead of an array.
 */
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Time;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Extensions;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Server.Copy;

namespace Mobile.Infrastructure.Copy.Followers.Equity
{
    /// <summary>
    /// Requests the equity history of a follower's trader account since the start of the period: the start of
    /// copying for all time. Null when the request fails or is cancelled.
    /// </summary>
    [Export(typeof(IFollowerFinancialHistoryRequestService))]
    public class FollowerFinancialHistoryRequestService : ReadyStatusWrapper, IFollowerFinancialHistoryRequestService
    {
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly ITimeService _timeService;
        private readonly IStrategyRoiPeriodDateCalculator _strategyRoiPeriodDateCalculator;

        public FollowerFinancialHistoryRequestService(ICIdCommunicator cIdCommunicator, ITimeService timeService,
            IStrategyRoiPeriodDateCalculator strategyRoiPeriodDateCalculator) : base(cIdCommunicator, timeService)
        {
            _cIdCommunicator = cIdCommunicator;
            _timeService = timeService;
            _strategyRoiPeriodDateCalculator = strategyRoiPeriodDateCalculator;
        }

        public async Task<Domain.Copy.Equity.Equity[]?> LoadFinancialHistoryAsync(IFollower follower, StrategyRoiPeriod strategyRoiPeriod, IPublicCancellationToken cancellationToken)
        {
            ThreadAssert.IsMain();

            // Server now is needed for the period start, so the time service must be ready first;
            // the check below catches a cancel during this wait.
            await _timeService.ReadyAsync(cancellationToken).HandleCancellation();
            if (cancellationToken.IsCanceled)
            {
                return null;
            }

            // For All, history starts exactly when the follower started copying; for other periods
            // the calculator works back from the server clock, not the device clock.
            var from = strategyRoiPeriod == StrategyRoiPeriod.All
                ? follower.StartCopyingUtcDateTime
                : _strategyRoiPeriodDateCalculator.CalculateStartDate(_timeService.ServerUtcNow.NotNull(), strategyRoiPeriod);

            // FromTimestamp carries the start as milliseconds since 1970.
            var request = new ProtoJMGetTraderFinancialHistoryReq
            {
                TraderLogin = follower.TraderLogin,
                PlantId = follower.PlantId,
                FromTimestamp = from.GetTotalMillisecondsFrom1970(),
            };
            var response = await _cIdCommunicator.SendRequestAsTask<ProtoJMGetTraderFinancialHistoryRes>(request, cancellationToken).HandleCancellation();

            // response?.Succeed != true treats a null response, a false flag and a missing flag
            // alike.
            if (cancellationToken.IsCanceled || response?.Succeed != true)
            {
                return null;
            }

            // Entries keep the order the server sent them in.
            return response.Response.FinancialHistory.Select(entry => entry.ToEquity()).ToArray();
        }
    }
}
