/*
 * Sends create and update requests for an algo file and returns a RequestResult that wraps the
 * response. An update also needs the existing algo id and type.
 */
using Core.Protobuf.Social;
using Core.Tools.Cancellation;
using Mobile.Domain.Connection.Tasks;
using Mobile.Infrastructure.Algo.AlgoFileProcessing;

namespace Mobile.Infrastructure.Algo
{
    public interface IAlgoCrudRequester
    {
        Task<RequestResult<ProtoSLCrudAlgoRes>> SendCreateRequestAsync(AlgoFile algoFile, IPublicCancellationToken cancellationToken);
        Task<RequestResult<ProtoSLCrudAlgoRes>> SendUpdateRequestAsync(AlgoFile algoFile, long algoId, ProtoSLAlgoType algoType, IPublicCancellationToken cancellationToken);
    }
}
