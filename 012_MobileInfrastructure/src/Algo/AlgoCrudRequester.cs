/*
 * Builds protobuf create and update requests for an algorithm file and sends them through the
 * connection communicator. Both public methods fill a ProtoSLCrudAlgoReq from the AlgoFile's data,
 * metadata JSON, hash sum and protection flag. They differ in the operation code and in how the
 * algorithm id and type are chosen. Both pass the request to SendRequest, which waits for the
 * communicator to be ready and then awaits the response as a RequestResult.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Social;
using Core.Tools.Guid;
using Mobile.Domain.Algo;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Extensions;
using Mobile.Infrastructure.Algo.AlgoFileProcessing;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Algo
{
    [Export(typeof(IAlgoCrudRequester))]
    public class AlgoCrudRequester : IAlgoCrudRequester
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AlgoCrudRequester));

        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly IGuidService _guidService;

        public AlgoCrudRequester(ICIdCommunicator cIdCommunicator, IGuidService guidService)
        {
            _cIdCommunicator = cIdCommunicator;
            _guidService = guidService;
        }

        /// <summary>
        /// Uses AlgorithmId 0 because no server id exists yet, takes the type from the file itself,
        /// and sets a fresh GUID string as ProductTitle on every call, so two creates of the same
        /// file get different product titles.
        /// </summary>
        public async Task<RequestResult<ProtoSLCrudAlgoRes>> SendCreateRequestAsync(AlgoFile algoFile, IPublicCancellationToken cancellationToken)
        {
            _logger.Info("Send create request for algo file: " + algoFile.NameWithoutExtension);

            var request = new ProtoSLCrudAlgoReq
            {
                Operation = ProtoSLCrudOperation.Create,
                AlgoFile = algoFile.Data,
                Metadata = algoFile.MetadataJson,
                AlgoInfo = new ProtoSLUpdatableAlgoInfo
                {
                    AlgorithmId = 0,
                    Type = algoFile.Type.ToProto(),
                    LocalTitle = algoFile.NameWithoutExtension,
                    ProductTitle = _guidService.CreateNewGuidString(),
                    WithSourceCode = false,
                    HashSum = algoFile.DataWithoutMetadataHashSum,
                    ProtectedForUser = algoFile.ProtectedForUser
                }
            };
            return await SendRequest(request, cancellationToken);
        }

        /// <summary>
        /// Unlike create, the caller supplies the existing algorithm id and type, and ProductTitle
        /// and WithSourceCode are left unset on the request.
        /// </summary>
        public async Task<RequestResult<ProtoSLCrudAlgoRes>> SendUpdateRequestAsync(AlgoFile algoFile, long algoId, ProtoSLAlgoType algoType, IPublicCancellationToken cancellationToken)
        {
            _logger.Info($"Send update request for algo file: {algoFile.NameWithoutExtension}, algoId: {algoId}");

            var request = new ProtoSLCrudAlgoReq
            {
                Operation = ProtoSLCrudOperation.Update,
                AlgoFile = algoFile.Data,
                Metadata = algoFile.MetadataJson,
                AlgoInfo = new ProtoSLUpdatableAlgoInfo
                {
                    AlgorithmId = algoId,
                    Type = algoType,
                    LocalTitle = algoFile.NameWithoutExtension,
                    HashSum = algoFile.DataWithoutMetadataHashSum,
                    ProtectedForUser = algoFile.ProtectedForUser
                }
            };
            return await SendRequest(request, cancellationToken);
        }

        /// <summary>
        /// A canceled token gives a failed RequestResult holding an empty response and a "Canceled"
        /// error rather than an exception. The token is checked both before and after ReadyAsync,
        /// because cancellation can arrive while waiting for the connection.
        /// </summary>
        private async Task<RequestResult<ProtoSLCrudAlgoRes>> SendRequest(ProtoSLCrudAlgoReq request, IPublicCancellationToken cancellationToken)
        {
            if (cancellationToken.IsCanceled)
            {
                return new RequestResult<ProtoSLCrudAlgoRes>(false, new ProtoSLCrudAlgoRes(), new Error("Canceled"));
            }

            await _cIdCommunicator.ReadyAsync(cancellationToken);

            if (cancellationToken.IsCanceled)
            {
                return new RequestResult<ProtoSLCrudAlgoRes>(false, new ProtoSLCrudAlgoRes(), new Error("Canceled"));
            }

            return await _cIdCommunicator.SendRequestAsTask<ProtoSLCrudAlgoRes>(request, cancellationToken);
        }
    }
}
