/*
 * Sends balance changes to the server. Each method converts the decimal amount to the protobuf
 * money format using the deposit asset's digit count, builds a change-balance request of withdraw
 * or deposit type, awaits the server reply and returns its success flag. Both methods share one
 * request shape and differ only in the balance change type.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Connection;
using Mobile.ViewModels.Apps.FundsManagementApp;

namespace Mobile.Infrastructure.FundsManagement
{
    [Export(typeof(IFundsManagementRequestService))]
    public class FundsManagementRequestService : ReadyStatusWrapper, IFundsManagementRequestService
    {
        private readonly IDepositAssetProvider _depositAssetProvider;
        private readonly IServerCommunicator _serverCommunicator;

        public FundsManagementRequestService(IServerCommunicator serverCommunicator,
            IDepositAssetProvider depositAssetProvider) : base(serverCommunicator, depositAssetProvider)
        {
            _serverCommunicator = serverCommunicator;
            _depositAssetProvider = depositAssetProvider;
        }

        public async Task<bool> SendWithdrawalDemoAsync(decimal amount, string comment)
        {
            // Read at call time, so a change of deposit asset between calls changes the precision
            // used for the amount.
            int digits = _depositAssetProvider.DepositAsset.Info.Digits;
            var serverRequest = new ProtoChangeBalanceByTraderReq
            {
                Amount = amount.ToProtoMoneyWithPrecision(digits), ExternalNote = comment,
                Type = ProtoChangeBalanceType.Withdraw, NewWay = true
            };
            // Sent with the none cancellation token, so a caller cannot cancel the wait from here.
            var serverResponse =
                await _serverCommunicator.SendRequestAsTask<ProtoChangeBalanceByTraderRes>(serverRequest,
                    PublicCancellationToken.None);

            // Only the server's success flag is returned; any other response details are dropped.
            return serverResponse.Succeed;
        }

        public async Task<bool> SendDepositDemoAsync(decimal amount, string comment)
        {
            int digits = _depositAssetProvider.DepositAsset.Info.Digits;
            var serverRequest = new ProtoChangeBalanceByTraderReq
            {
                Amount = amount.ToProtoMoneyWithPrecision(digits), ExternalNote = comment,
                Type = ProtoChangeBalanceType.Deposit, NewWay = true
            };
            var serverResponse =
                await _serverCommunicator.SendRequestAsTask<ProtoChangeBalanceByTraderRes>(serverRequest,
                    PublicCancellationToken.None);

            // Same as the withdrawal path: true only when the server reply reports success.
            return serverResponse.Succeed;
        }
    }
}
