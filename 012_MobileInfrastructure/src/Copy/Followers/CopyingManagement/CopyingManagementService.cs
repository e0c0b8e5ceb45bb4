/*
 * Wraps the request service. Each operation sends its request and announces the change on the
 * copying management event source only when the reply reports success, then returns the same
 * result. A failed reply or a thrown exception reaches the caller without any event, so listeners
 * hear only of changes the server accepted.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement;
using Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Copy.Followers.CopyingManagement
{
    /// <summary>
    /// Sends start, stop and restart through the request service and, when one succeeds, raises it
    /// on the event source for the monitors and the balance updating service.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ICopyingManagementService))]
    public class CopyingManagementService : ICopyingManagementService
    {
        private readonly ICopyingManagementEventSource _eventSource;
        private readonly ICopyingManagementRequestService _requestService;

        public CopyingManagementService(ICopyingManagementRequestService requestService, ICopyingManagementEventSource eventSource)
        {
            _requestService = requestService;
            _eventSource = eventSource;
        }

        public async Task<StartCopyingResult> StartCopyingAsync(
            IStrategyProvider strategyProvider,
            decimal deposit,
            decimal equityStopLossValue,
            ICIdTraderAccount cIdTraderAccount,
            IPublicCancellationToken cancellationToken)
        {
            var result = await _requestService.SendStartCopyingAsync(strategyProvider, cIdTraderAccount, deposit, equityStopLossValue, cancellationToken);
            if (result.Succeed)
            {
                // The event carries the new follower id from the reply and the deposit as the
                // decimal given, not the scaled value that was sent.
                _eventSource.RaiseCopyingStarted(result.StrategyFollowerId, deposit);
            }

            // Returned unchanged, whether or not it succeeded.
            return result;
        }

        public async Task<bool> StopCopyingAsync(IFollower follower, IPublicCancellationToken cancellationToken)
        {
            var succeed = await _requestService.SendStopCopyingAsync(follower, cancellationToken);
            if (succeed)
            {
                // The stop reply carries no id, so the id of the follower passed in is used.
                _eventSource.RaiseCopyingStopped(follower.Id);
            }

            return succeed;
        }

        public async Task<RestartCopyingResult> RestartCopyingAsync(
            IFollower follower,
            ICIdTraderAccount cIdTraderAccount,
            decimal equityStopLoss,
            IPublicCancellationToken cancellationToken)
        {
            var result = await _requestService.SendRestartCopyingAsync(follower, cIdTraderAccount, equityStopLoss, cancellationToken);
            if (result.Succeed)
            {
                // Only the follower id is raised; the new stop-loss value is not part of the
                // event.
                _eventSource.RaiseCopyingRestarted(follower.Id);
            }

            return result;
        }
    }
}
