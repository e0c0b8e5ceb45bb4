/*
 * Sends deposit and withdrawal requests that move money into or out of a follower's copy
 * investment. Each call asserts it runs on the main thread and checks the ready state inherited
 * from ReadyStatusWrapper, which is built on the communicator. It then creates a per-call account
 * provider for the follower to read the deposit currency's digit count and formats the amount with
 * that precision. Finally it sends the request and maps the server reply onto a small result enum.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.FundsManagement;

namespace Mobile.Infrastructure.Copy.Followers.FundsManagement
{
    [Export(typeof(IFollowerFundsManagementRequestService))]
    public class FollowerFundsManagementRequestService : ReadyStatusWrapper, IFollowerFundsManagementRequestService
    {
        private readonly ICIdCommunicator _cIdCommunicator;
        /// <summary>
        /// Builds one disposable account provider per follower; each request method creates its own
        /// and disposes it through using when the method ends.
        /// </summary>
        private readonly Func<IFollower, IFollowerAccountProvider> _followerAccountProviderFactory;

        public FollowerFundsManagementRequestService(ICIdCommunicator cIdCommunicator, Func<IFollower, IFollowerAccountProvider> followerAccountProviderFactory) : base(cIdCommunicator)
        {
            _cIdCommunicator = cIdCommunicator;
            _followerAccountProviderFactory = followerAccountProviderFactory;
        }

        public async Task<DepositInvestmentResult> SendAddFundsRequestAsync(IFollower follower, decimal amount, IPublicCancellationToken cancellationToken)
        {
            ThreadAssert.IsMain();
            // When not ready this throws InvalidOperationException rather than waiting, so callers
            // must check readiness before calling.
            CheckIsReady();

            using var accountProvider = _followerAccountProviderFactory.Invoke(follower);

            // The account is read only for DepositCurrencyDigits, which sets how many decimal
            // places the amount keeps in the protobuf money value.
            var acc = await accountProvider.GetAsync(cancellationToken);

            var requestParams = new ProtoJMDepositInvestmentReq
            {
                Amount = amount.ToProtoMoneyWithPrecision(acc.DepositCurrencyDigits),
                StrategyFollowerId = follower.Id,
                NewWay = true
            };
            var result = await _cIdCommunicator.SendRequestAsTask<ProtoJMDepositInvestmentRes>(requestParams, cancellationToken.SystemThreadingToken);

            if (result.Succeed)
            {
                return DepositInvestmentResult.Success;
            }

            // Only this exact error code is singled out; any other failure becomes the generic
            // Error result.
            if (result.Error.ErrorCode == "JM_NOT_ENOUGH_MONEY")
            {
                return DepositInvestmentResult.NotEnoughMoney;
            }

            return DepositInvestmentResult.Error;
        }

        public async Task<WithdrawInvestmentResult> SendRemoveFundsRequestAsync(IFollower follower, decimal amount, IPublicCancellationToken cancellationToken)
        {
            ThreadAssert.IsMain();
            CheckIsReady();

            using var accountProvider = _followerAccountProviderFactory.Invoke(follower);
            var acc = await accountProvider.GetAsync(cancellationToken);

            var requestParams = new ProtoJMWithdrawInvestmentReq
            {
                Amount = amount.ToProtoMoneyWithPrecision(acc.DepositCurrencyDigits),
                StrategyFollowerId = follower.Id,
                NewWay = true
            };
            var result = await _cIdCommunicator.SendRequestAsTask<ProtoJMWithdrawInvestmentRes>(requestParams, cancellationToken.SystemThreadingToken);

            if (result.Succeed)
            {
                return WithdrawInvestmentResult.Success;
            }

            // Withdrawal failures are classified by searching the error description text, not a
            // code; a null error or description falls through to Error.
            if (result.Error?.Description != null && result.Error.Description.Contains("Insufficient funds"))
            {
                return WithdrawInvestmentResult.NotEnoughFundsExceptOpenPositions;
            }

            return WithdrawInvestmentResult.Error;
        }

        /// <summary>
        /// Guards both request methods, using IsReady from the base class.
        /// </summary>
        private void CheckIsReady()
        {
            if (!IsReady)
            {
                throw new InvalidOperationException("FollowerFundsManagementRequestService is not ready");
            }
        }
    }
}
