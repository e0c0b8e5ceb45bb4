/*
 * Sets or removes a follower's equity stop-loss threshold on the server and turns the reply into a
 * result code. SetAsync needs the service to be ready, loads the follower's account to learn its
 * deposit currency precision, sends the request, and classifies the response by its type. A null
 * threshold is sent as zero and reported as Removed.
 */
using System;
using System.Threading.Tasks;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss;
using Core.Container;
using Core.Protobuf.Common;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;

namespace Mobile.Infrastructure.Copy.Followers.FundsManagement.EquityStopLoss
{
    [Export(InstanceKind.Singleton, typeof(ISetEquityStopLossService))]
    public class SetEquityStopLossService : ReadyStatusWrapper, ISetEquityStopLossService
    {
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly Func<IFollower, IFollowerAccountProvider> _followerAccountProviderFactory;

        public SetEquityStopLossService(ICIdCommunicator cIdCommunicator,
            Func<IFollower, IFollowerAccountProvider> followerAccountProviderFactory) : base(cIdCommunicator)
        {
            ThreadAssert.IsMain();
            _cIdCommunicator = cIdCommunicator;
            _followerAccountProviderFactory = followerAccountProviderFactory;
        }

        public async Task<SetEquityThresholdResult> SetAsync(decimal? equityValue,
            IFollower follower,
            IPublicCancellationToken cancellationToken)
        {
            ThreadAssert.IsMain();

            // Throws instead of returning an error result, so callers must check IsReady before
            // calling.
            if (!IsReady)
            {
                throw new InvalidOperationException(
                    $"{nameof(SetEquityStopLossService)} is not Ready");
            }

            // The account provider lives only for this call; the using declaration disposes it
            // when the method exits.
            using var accountProvider = _followerAccountProviderFactory(follower);
            var account = await accountProvider.GetAsync(cancellationToken);
            var proto = new ProtoJMSetMirroringEquitySLReq
            {
                AccountSlEquityThreshold = equityValue?.ToProtoMoneyWithPrecision(account.DepositCurrencyDigits) ?? 0,
                PlantId = follower.PlantId,
                TraderLogin = follower.TraderLogin,
                NewWay = true
            };
            var requestResult =
                await _cIdCommunicator.SendRequestAsTask<object>(proto, cancellationToken);
            return GetResult(requestResult, equityValue);
        }

        private static SetEquityThresholdResult GetResult(RequestResult<object> requestResult,
            decimal? desiredEquityValue)
        {
            var resultCode = GetResultCode(requestResult, desiredEquityValue);
            return new SetEquityThresholdResult(resultCode, desiredEquityValue);
        }

        private static SetEquityThresholdResultCode GetResultCode(RequestResult<object> requestResult,
            decimal? desiredEquityValue)
        {
            PropertyExtension.ForcePropertyGetter(requestResult.Succeed);

            // The outcome depends on the response type, not on Succeed: the expected response type
            // means success, and anything else is an error.
            switch (requestResult.Response)
            {
                case ProtoJMSetMirroringEquitySLRes:
                    return desiredEquityValue == null ? SetEquityThresholdResultCode.Removed : SetEquityThresholdResultCode.Changed;
                // Only this exact description counts as invalid equity; any other error text falls
                // through to UndeterminedError.
                case ProtoErrorRes errorResponse when errorResponse.Description == "Invalid Equity Threshold was specified":
                    return SetEquityThresholdResultCode.InvalidEquity;
                default:
                    return SetEquityThresholdResultCode.UndeterminedError;
            }
        }
    }
}
