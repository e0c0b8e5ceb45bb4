using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Copy.Followers.FundsManagement;

namespace Mobile.Infrastructure.Copy.Followers.FundsManagement
{
    /// <summary>
    /// Adds and removes a follower's funds through the request service, and tells whether removing an
    /// amount would take the follower's equity down to its equity stop loss. Ready while the request
    /// service is.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IFollowerFundsManagementService))]
    public class FollowerFundsManagementService : ReadyStatusWrapper, IFollowerFundsManagementService
    {
        private readonly IFollowerEquityProvider _followerEquityProvider;
        private readonly IFollowerFundsManagementRequestService _requestService;

        public FollowerFundsManagementService(IFollowerFundsManagementRequestService requestService, IFollowerEquityProvider followerEquityProvider)
            : base(requestService)
        {
            _requestService = requestService;
            _followerEquityProvider = followerEquityProvider;
        }

        /// <summary>
        /// False when the follower has no equity stop loss or its equity is unknown.
        /// </summary>
        public async Task<bool> CalculateEquityStopLossDeactivationRequiredAsync(IFollower follower, decimal amount, IPublicCancellationToken cancellationToken)
        {
            if (follower.EquityStopLossThreshold is not { } threshold)
                return false;

            var equity = await _followerEquityProvider.GetFollowerEquityAsync(follower, cancellationToken);
            return equity.HasValue && equity.Value - amount <= threshold;
        }

        public Task<DepositInvestmentResult> AddFundsAsync(IFollower follower, decimal amount, IPublicCancellationToken cancellationToken) =>
            _requestService.SendAddFundsRequestAsync(follower, amount, cancellationToken);

        public Task<WithdrawInvestmentResult> RemoveFundsAsync(IFollower follower, decimal amount, IPublicCancellationToken cancellationToken) =>
            _requestService.SendRemoveFundsRequestAsync(follower, amount, cancellationToken);
    }
}
