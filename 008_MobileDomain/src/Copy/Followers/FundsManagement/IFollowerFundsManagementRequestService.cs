/*
 * Request layer that adds funds to or removes funds from a follower's investment. It returns the
 * deposit or withdrawal result enums and reports readiness.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Copy.Followers.FundsManagement
{
    public interface IFollowerFundsManagementRequestService : IReadyStatusProvider
    {
        Task<DepositInvestmentResult> SendAddFundsRequestAsync(IFollower follower, decimal amount, IPublicCancellationToken cancellationToken);
        Task<WithdrawInvestmentResult> SendRemoveFundsRequestAsync(IFollower follower, decimal amount, IPublicCancellationToken cancellationToken);
    }
}
