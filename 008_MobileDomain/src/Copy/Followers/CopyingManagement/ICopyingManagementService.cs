/*
 * Entry point for starting, stopping and restarting copying. It has the same result types as
 * ICopyingManagementRequestService but no readiness reporting.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Domain.Copy.Followers.CopyingManagement
{
    public interface ICopyingManagementService
    {
        /// <summary>
        /// Deposit and equity stop-loss come before the trader account here, whereas the request
        /// service takes the account first. Positional calls between the two are therefore not
        /// interchangeable.
        /// </summary>
        Task<StartCopyingResult> StartCopyingAsync(
            IStrategyProvider strategyProvider,
            decimal deposit,
            decimal equityStopLossValue,
            ICIdTraderAccount cIdTraderAccount,
            IPublicCancellationToken cancellationToken);

        Task<bool> StopCopyingAsync(IFollower follower, IPublicCancellationToken cancellationToken);

        /// <summary>
        /// Restarting needs only the follower, the account and the equity stop-loss; no new deposit
        /// is passed.
        /// </summary>
        Task<RestartCopyingResult> RestartCopyingAsync(
            IFollower follower,
            ICIdTraderAccount cIdTraderAccount,
            decimal equityStopLoss,
            IPublicCancellationToken cancellationToken);
    }
}
