/*
 * Applies a nullable equity stop-loss value to a follower asynchronously and cancellably, and
 * reports extended readiness.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss
{
    public interface ISetEquityStopLossService : IReadyStatusProviderExtended
    {
        Task<SetEquityThresholdResult> SetAsync(decimal? equityValue, IFollower follower, IPublicCancellationToken cancellationToken);
    }
}
