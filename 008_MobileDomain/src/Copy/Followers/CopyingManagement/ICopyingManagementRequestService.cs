/*
 * Request layer for starting, stopping and restarting the copying of a strategy, reporting
 * readiness through IReadyStatusProvider.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Domain.Copy.Followers.CopyingManagement
{
    public interface ICopyingManagementRequestService : IReadyStatusProvider
    {
        /// <summary>
        /// Starts copying a strategy provider from a trader account with a deposit and an equity
        /// stop-loss value. The argument order (account, deposit, stop-loss) differs from
        /// ICopyingManagementService.StartCopyingAsync.
        /// </summary>
        Task<StartCopyingResult> SendStartCopyingAsync(
            IStrategyProvider strategyProvider,
            ICIdTraderAccount cIdTraderAccount,
            decimal deposit,
            decimal equityStopLossValue,
            IPublicCancellationToken cancellationToken);

        /// <summary>
        /// Stops copying for an existing follower and returns the outcome as a bool.
        /// </summary>
        Task<bool> SendStopCopyingAsync(IFollower follower, IPublicCancellationToken cancellationToken);

        /// <summary>
        /// Restarts an existing follower from a trader account with an equity stop-loss value.
        /// </summary>
        Task<RestartCopyingResult> SendRestartCopyingAsync(
            IFollower follower,
            ICIdTraderAccount cIdTraderAccount,
            decimal equityStopLossValue,
            IPublicCancellationToken cancellationToken);
    }
}
