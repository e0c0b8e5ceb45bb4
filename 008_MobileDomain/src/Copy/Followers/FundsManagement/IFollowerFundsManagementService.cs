/*
 * Readiness-reporting service that adds funds to and removes funds from a follower.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Copy.Followers.FundsManagement
{
    public interface IFollowerFundsManagementService : IReadyStatusProvider
    {
        /// <summary>
        /// Tells asynchronously whether a funds change of the given amount would require the
        /// follower's equity stop-loss to be deactivated. The explicit public modifier on this
        /// interface member has no effect on access.
        /// </summary>
        public Task<bool> CalculateEquityStopLossDeactivationRequiredAsync(IFollower follower, decimal amount, IPublicCancellationToken cancellationToken);
        Task<DepositInvestmentResult> AddFundsAsync(IFollower follower, decimal amount, IPublicCancellationToken cancellationToken);
        Task<WithdrawInvestmentResult> RemoveFundsAsync(IFollower follower, decimal amount, IPublicCancellationToken cancellationToken);
    }
}
