/*
 * Builds protobuf requests that create, stop and start a follower, sends them through the CId
 * communicator and maps each reply to a result. Money values are scaled with the copying account's
 * DepositCurrencyDigits, and that count is also sent as MoneyDigits alongside them. IsReady
 * follows the copy-request status reader. It is true only for Enabled or OnlyCopyTrading and is
 * recomputed whenever that status changes.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement;
using Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Copy.Followers.CopyingManagement
{
    /// <summary>
    /// Sends start (create follower), stop and restart (start following) requests to the account
    /// server. Money goes in units of 10^-DepositCurrencyDigits of the copying account.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ICopyingManagementRequestService))]
    public class CopyingManagementRequestService : ReadyStatusProviderBase, ICopyingManagementRequestService, IDisposable
    {
        private readonly ICopyAvailableRequestsStatusReader _availableRequestsStatusReader;
        private readonly ICIdCommunicator _cIdCommunicator;

        public CopyingManagementRequestService(ICIdCommunicator cIdCommunicator, ICopyAvailableRequestsStatusReader availableRequestsStatusReader)
            : base(ThreadKind.Main)
        {
            _cIdCommunicator = cIdCommunicator;
            _availableRequestsStatusReader = availableRequestsStatusReader;
            _availableRequestsStatusReader.StatusChanged += UpdateIsReady;
            // Evaluated once now, so IsReady reflects the current status before any StatusChanged
            // event arrives.
            UpdateIsReady();
        }

        public async Task<StartCopyingResult> SendStartCopyingAsync(
            IStrategyProvider strategyProvider,
            ICIdTraderAccount cIdTraderAccount,
            decimal deposit,
            decimal equityStopLossValue,
            IPublicCancellationToken cancellationToken)
        {
            // Cast to uint for the MoneyDigits field; the same count scales every money value in
            // this request.
            var moneyDigits = (uint)cIdTraderAccount.DepositCurrencyDigits;
            // Deposit and threshold share one scale; for example, with 2 digits a deposit of
            // 1000.50 goes out as 100050 units.
            var request = new ProtoJMCreateFollowerReq
            {
                CtidTraderAccountId = cIdTraderAccount.CtidTraderAccountId,
                StrategyProviderId = strategyProvider.Id,
                Deposit = deposit.ToProtoMoneyWithPrecision(moneyDigits),
                AccountSlEquityThreshold = equityStopLossValue.ToProtoMoneyWithPrecision(moneyDigits),
                MoneyDigits = moneyDigits,
            };
            // The caller's token is passed straight to the communicator; this method adds no
            // cancellation or error handling of its own.
            var result = await _cIdCommunicator.SendRequestAsTask<ProtoJMCreateFollowerRes>(request, cancellationToken);

            // On success the new follower's id comes from the response; on failure the error is
            // returned to the caller instead of thrown.
            return result.Succeed
                ? StartCopyingResult.Success(result.Response.StrategyFollowerId)
                : StartCopyingResult.Failure(result.Error);
        }

        public async Task<bool> SendStopCopyingAsync(IFollower follower, IPublicCancellationToken cancellationToken)
        {
            var request = new ProtoJMStopFollowingReq { StrategyFollowerId = follower.Id };
            var result = await _cIdCommunicator.SendRequestAsTask<ProtoJMStopFollowingRes>(request, cancellationToken);
            // Only the success flag is returned; the error of a failed stop is dropped.
            return result.Succeed;
        }

        public async Task<RestartCopyingResult> SendRestartCopyingAsync(
            IFollower follower,
            ICIdTraderAccount cIdTraderAccount,
            decimal equityStopLossValue,
            IPublicCancellationToken cancellationToken)
        {
            var moneyDigits = (uint)cIdTraderAccount.DepositCurrencyDigits;
            // Unlike start, restart sends no deposit, only the stop-loss threshold in the
            // account's digits.
            var request = new ProtoJMStartFollowingReq
            {
                StrategyFollowerId = follower.Id,
                CtidTraderAccountId = cIdTraderAccount.CtidTraderAccountId,
                AccountSlEquityThreshold = equityStopLossValue.ToProtoMoneyWithPrecision(moneyDigits),
                MoneyDigits = moneyDigits,
            };
            var result = await _cIdCommunicator.SendRequestAsTask<ProtoJMStartFollowingRes>(request, cancellationToken);

            // Success is a shared value, while a failure builds a new result that carries the
            // error.
            return result.Succeed ? RestartCopyingResult.Success : new RestartCopyingResult(result.Error);
        }

        private void UpdateIsReady()
        {
            // Every other AvailableStatus value makes the service not ready.
            IsReady = _availableRequestsStatusReader.Status == AvailableStatus.Enabled
                      || _availableRequestsStatusReader.Status == AvailableStatus.OnlyCopyTrading;
        }

        public void Dispose()
        {
            // Unsubscribes, so the status reader no longer calls back into this instance.
            _availableRequestsStatusReader.StatusChanged -= UpdateIsReady;
        }
    }
}
